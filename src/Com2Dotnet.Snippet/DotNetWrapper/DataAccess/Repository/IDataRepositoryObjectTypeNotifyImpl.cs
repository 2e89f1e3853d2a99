/*
 * Forwards repository change notifications from the .NET notify interface to a COM-side notify
 * object. For a created, updated or deleted event it passes the object type, the number of ids and
 * the id array to the matching COM on-method. When enabled, each call logs entry and exit; a
 * failure is captured through ComUtils.ParseException and rethrown after the exit log.
 */
using System;
using System.Runtime.InteropServices;
using GuidAttribute = System.Runtime.InteropServices.GuidAttribute;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{

	/// <summary>
	/// Holds only the wrapped COM-side object and keeps no state of its own between notifications.
	/// </summary>
	internal class IDataRepositoryObjectTypeNotifyImpl : IDataRepositoryObjectTypeNotify
	{

		/// <summary>
		/// Set once by the constructor and only read afterwards, through the cast property.
		/// </summary>
		private object comExternObject = null;

		public IDataRepositoryObjectTypeNotifyImpl(object passedObject)
		{
			comExternObject = passedObject;
		}

		/// <summary>
		/// An object without the COM notify interface gives null here, so the forwarding call
		/// throws and the failure is rethrown through ParseException.
		/// </summary>
		private IPMSDataRepositoryObjectTypeNotify IPMSDataRepositoryObjectTypeNotifyRef
		{
			get
			{
				return comExternObject as IPMSDataRepositoryObjectTypeNotify;
			}
		}


		#region IDataRepositoryObjectTypeNotify Members

		/// <summary>
		/// Forwards a deletion of the given ids for objectType. The array itself is passed
		/// unchanged.
		/// </summary>
		void IDataRepositoryObjectTypeNotify.DataDeletedOfObjectTypeEvent(System.String objectType,
                                                                          System.String[] roidCltn)
		{
            Exception exCaught = null;
            Boolean bEntryExitLogging = ComUtils.EntryExitLogging("IDataRepositoryObjectTypeNotify");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeNotify.DataDeletedOfObjectTypeEvent");
                }

                // The COM method takes the element count separately from the array. For {"a","b"}
                // it gets 2 and for an empty array 0. A null array throws here before any COM call
                // is made and ends in the rethrow below.
                int amountOfElements = roidCltn.Length;

                //cannot use OrderedCollectionForCOMObject due to the string implementation
                IPMSDataRepositoryObjectTypeNotifyRef.onDataDeleted(objectType,
                                                                    amountOfElements,
                                                                    roidCltn);
            }
            catch (Exception e)
            {
                // Kept for LogExit in finally and thrown only after that log has been written.
                exCaught = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeNotify.DataDeletedOfObjectTypeEvent", exCaught);
                }
            }
            if (exCaught != null)
            {
                throw exCaught;
            }
		}

		/// <summary>
		/// Same path as the deleted case, forwarding to onDataUpdated.
		/// </summary>
		void IDataRepositoryObjectTypeNotify.DataUpdatedOfObjectTypeEvent(System.String objectType,
                                                                         System.String[] roidCltn)
		{
            Exception exCaught = null;
            Boolean bEntryExitLogging = ComUtils.EntryExitLogging("IDataRepositoryObjectTypeNotify");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeNotify.DataUpdatedOfObjectTypeEvent");
                }

                //cannot use OrderedCollectionForCOMObject due to the string implementation
                int amountOfElements = roidCltn.Length;
                // Count and array travel together, as in the deleted case, so they always describe
                // the same array.
                IPMSDataRepositoryObjectTypeNotifyRef.onDataUpdated(objectType,
                                                                    amountOfElements,
                                                                    roidCltn);
            }
            catch (Exception e)
            {
                // Any failure, including a null roidCltn, is parsed here and rethrown after the
                // exit log.
                exCaught = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeNotify.DataUpdatedOfObjectTypeEvent", exCaught);
                }
            }
            if (exCaught != null)
            {
                throw exCaught;
            }
		}

		/// <summary>
		/// Same path again, forwarding newly created ids to onDataCreated.
		/// </summary>
		void IDataRepositoryObjectTypeNotify.DataCreatedOfObjectTypeEvent(System.String objectType,
                                                                         System.String[] roidCltn)
		{
            Exception exCaught = null;
            Boolean bEntryExitLogging = ComUtils.EntryExitLogging("IDataRepositoryObjectTypeNotify");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeNotify.DataCreatedOfObjectTypeEvent");
                }

                //cannot use OrderedCollectionForCOMObject due to the string implementation
                int amountOfElements = roidCltn.Length;
                // The count taken just above from the array is passed along with it.
                IPMSDataRepositoryObjectTypeNotifyRef.onDataCreated(objectType,
                                                                    amountOfElements,
                                                                    roidCltn);
            }
            catch (Exception e)
            {
                exCaught = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeNotify.DataCreatedOfObjectTypeEvent", exCaught);
                }
            }
            if (exCaught != null)
            {
                throw exCaught;
            }
		}

		#endregion
	}
}
