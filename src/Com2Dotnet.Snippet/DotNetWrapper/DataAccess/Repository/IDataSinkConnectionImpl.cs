/*
 * Forwards sink-connection calls from .NET to a COM-side sink connection object. Each push method
 * first turns its .NET arguments into raw interface pointers for the GUIDs the COM side expects: a
 * list of data objects or a single data object, plus a data cluster for the bulk variants. It then
 * passes each GUID with its pointer, forwards the sequence and transfer-control numbers unchanged,
 * and releases every pointer in finally. Closing takes no arguments and needs no pointers. All
 * calls share the same entry and exit logging and the same capture, parse and rethrow of failures.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using GuidAttribute = System.Runtime.InteropServices.GuidAttribute;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{

	/// <summary>
	/// Holds only the wrapped COM-side object. It does not record whether the connection was
	/// closed, so calls made after CloseSinkConnection still go straight to the COM side.
	/// </summary>
	internal class IDataSinkConnectionImpl : IDataSinkConnection
	{

		/// <summary>
		/// Set once by the constructor; every method reaches it through the cast property.
		/// </summary>
		private object comExternObject = null;

		public IDataSinkConnectionImpl(object passedObject)
		{
			comExternObject = passedObject;
		}

		/// <summary>
		/// Null when the wrapped object lacks the COM sink interface. Each call then fails inside
		/// its try and rethrows through ParseException.
		/// </summary>
		private IPMSDataSinkConnection IPMSDataSinkConnectionRef
		{
			get
			{
				return comExternObject as IPMSDataSinkConnection;
			}
		}



		#region IDataSinkConnection Members

		/// <summary>
		/// Only forwards the close, so there are no pointers to release in finally.
		/// </summary>
		void IDataSinkConnection.CloseSinkConnection()
		{
            Exception exCaught = null;
            Boolean bEntryExitLogging = ComUtils.EntryExitLogging("IDataSinkConnection");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataSinkConnection.CloseSinkConnection");
                }
                // A failure here is captured, logged at exit and then rethrown in parsed form.
                IPMSDataSinkConnectionRef.closeSinkConnection();
            }
            catch (Exception e)
            {
                exCaught = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataSinkConnection.CloseSinkConnection", exCaught);
                }
            }
            if (exCaught != null)
            {
                throw exCaught;
            }
		}

		/// <summary>
		/// Pushes a list of data objects together with a bulk data cluster. Both are converted to
		/// pointers before the single COM call, and each pointer is sent next to the GUID it was
		/// requested for.
		/// </summary>
		void IDataSinkConnection.PushObjectsWithBulk(System.Collections.IList dataObjects,
                                                     System.Int32 parentSequenceNumber,
                                                     System.Int32 transferControl,
                                                     IBulkDataCluster dataCluster)
		{
            // pure .NET object references that have to be released...
            IntPtr objectPtr = System.IntPtr.Zero;
            // Both pointers start at Zero, and finally releases both even if a conversion or the
            // COM call failed.
            IntPtr dataClusterPtr = System.IntPtr.Zero;

            Exception exCaught = null;
            Boolean bEntryExitLogging = ComUtils.EntryExitLogging("IDataSinkConnection");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataSinkConnection.PushObjectsWithBulk");
                }

                // get pure .NET references from wrapping objects
                ComUtils.returnPureAsRequestedCOMInterface(dataObjects,   // any kind of collection derived from .NET IList
                                                      ComUtils.IPMSOrderedCollectionGuid,
                                                      ref objectPtr);
                // Second conversion. If the first one threw, this never runs and dataClusterPtr is
                // still Zero when finally releases it.
                ComUtils.returnPureAsRequestedCOMInterface(dataCluster,
                                                      ComUtils.IPMSBulkDataClusterGuid,
                                                      ref dataClusterPtr);

                // forward to wrapped object
                IPMSDataSinkConnectionRef.pushObjectsWithBulk(ref ComUtils.IPMSOrderedCollectionGuid,
                                                              objectPtr,  // pureAsRequested .NET reference
                                                              parentSequenceNumber,
                                                              transferControl,
                                                              ref ComUtils.IPMSBulkDataClusterGuid,
                                                              dataClusterPtr);  // pureAsRequested .NET reference
            }
            catch (Exception e)
            {
                // The parsed exception is kept so that LogExit can record it before it is
                // rethrown.
                exCaught = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataSinkConnection.PushObjectsWithBulk", exCaught);
                }
                // Released in the reverse order of acquisition: the cluster first, then the
                // objects.
                ComUtils.Release(dataClusterPtr);
                ComUtils.Release(objectPtr);
            }
            // The caller sees the parsed exception only after the exit log and both releases have
            // run.
            if (exCaught != null)
            {
                throw exCaught;
            }
		}

		/// <summary>
		/// List variant without a cluster: one conversion under the ordered-collection GUID and one
		/// pointer to release.
		/// </summary>
		void IDataSinkConnection.PushObjects(System.Collections.IList dataObjects, System.Int32 parentSequenceNumber, System.Int32 transferControl)
		{
            // pure .NET object references that have to be released...
            IntPtr objectPtr = System.IntPtr.Zero;

            // Captured in catch so that finally can pass it to LogExit.
            Exception exCaught = null;
            Boolean bEntryExitLogging = ComUtils.EntryExitLogging("IDataSinkConnection");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataSinkConnection.PushObjects");
                }

                // get pure .NET references from wrapping objects
                ComUtils.returnPureAsRequestedCOMInterface(dataObjects,   // any kind of collection derived from .NET IList
                                                      ComUtils.IPMSOrderedCollectionGuid,
                                                      ref objectPtr);

                // forward to wrapped object
                IPMSDataSinkConnectionRef.pushObjects(ref ComUtils.IPMSOrderedCollectionGuid,
                                                      objectPtr,  // pureAsRequested .NET reference
                                                      parentSequenceNumber,
                                                      transferControl);
            }
            catch (Exception e)
            {
                // Covers both a failed conversion and a failed COM call, since both sit in the
                // same try.
                exCaught = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataSinkConnection.PushObjects", exCaught);
                }
                // Released after the COM call returns or fails, so the reference is never kept
                // past this call.
                ComUtils.Release(objectPtr);
            }
            if (exCaught != null)
            {
                throw exCaught;
            }
		}

		/// <summary>
		/// Single-object form of the bulk push. It converts the object under the data-object GUID
		/// instead of the ordered-collection GUID.
		/// </summary>
		void IDataSinkConnection.PushObjectWithBulk(IDataObject dataObject, System.Int32 parentSequenceNumber, System.Int32 transferControl, IBulkDataCluster dataCluster)
		{
            // pure .NET object references that have to be released...
            IntPtr objectPtr = System.IntPtr.Zero;
            // Zero until the cluster conversion succeeds; released in finally either way.
            IntPtr dataClusterPtr = System.IntPtr.Zero;

            Exception exCaught = null;
            Boolean bEntryExitLogging = ComUtils.EntryExitLogging("IDataSinkConnection");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataSinkConnection.PushObjectWithBulk");
                }

                // get pure .NET references from wrapping objects
                ComUtils.returnPureAsRequestedCOMInterface(dataObject,
                                                      ComUtils.IPMSDataObjectGuid,
                                                      ref objectPtr);
                // Runs after the data object has been converted, so a failure here leaves
                // objectPtr filled for finally to release.
                ComUtils.returnPureAsRequestedCOMInterface(dataCluster,
                                                      ComUtils.IPMSBulkDataClusterGuid,
                                                      ref dataClusterPtr);

                // forward to wrapped object
                IPMSDataSinkConnectionRef.pushObjectWithBulk(ref ComUtils.IPMSDataObjectGuid,
                                                             objectPtr,  // pureAsRequested .NET reference
                                                             parentSequenceNumber,
                                                             transferControl,
                                                             ref ComUtils.IPMSBulkDataClusterGuid,
                                                             dataClusterPtr);  // pureAsRequested .NET reference
            }
            catch (Exception e)
            {
                // Kept until after finally, so the exit log sees it before the caller does.
                exCaught = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataSinkConnection.PushObjectWithBulk", exCaught);
                }
                // Reverse order of acquisition again, matching the list-based bulk push.
                ComUtils.Release(dataClusterPtr);
                ComUtils.Release(objectPtr);
            }
            if (exCaught != null)
            {
                throw exCaught;
            }
		}

		/// <summary>
		/// Simplest push: one data object, no cluster, and a single pointer.
		/// </summary>
		void IDataSinkConnection.PushObject(IDataObject dataObject, System.Int32 parentSequenceNumber, System.Int32 transferControl)
		{
			// pure .NET object references that have to be released...
			IntPtr objectPtr = System.IntPtr.Zero;

			// Set only by the catch and tested after finally to decide whether to rethrow.
			Exception exCaught = null;
			Boolean bEntryExitLogging = ComUtils.EntryExitLogging("IDataSinkConnection");
			try
			{
				if (bEntryExitLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataSinkConnection.PushObject");
				}

				// get pure .NET references from wrapping objects
				ComUtils.returnPureAsRequestedCOMInterface(dataObject,
					ComUtils.IPMSDataObjectGuid,
					ref objectPtr);

				// forward to wrapped object
				IPMSDataSinkConnectionRef.pushObject(ref ComUtils.IPMSDataObjectGuid,
					objectPtr,  // pureAsRequested .NET reference
					parentSequenceNumber,
					transferControl);
			}
			catch (Exception e)
			{
				// Conversion errors and COM errors both end up here and are parsed the same way.
				exCaught = ComUtils.ParseException(e);
			}
			finally
			{
				if (bEntryExitLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataSinkConnection.PushObject", exCaught);
				}
				// Runs whether or not pushObject succeeded.
				ComUtils.Release(objectPtr);
			}
			// The rethrow comes after the exit log and the release of objectPtr.
			if (exCaught != null)
			{
				throw exCaught;
			}
		}
		
		#endregion
	}
}
