/*
 * Adapts a .NET object implementing IDataDelete to the IPMSDataDelete COM interface by checking
 * the interface id of each incoming pointer, wrapping it with PureDotnetWrapperFactory and
 * forwarding to the matching IDataDelete method. deleteObjects reports errors as a returned
 * HRESULT and hands back a result collection, while deleteObject returns nothing and rethrows the
 * mapped exception instead. Both log entry and exit when logging is enabled for IPMSDataDelete.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
	internal class IPMSDataDeleteImpl : IPMSDataDelete
	{
		private object pureInnerObject;

		public IPMSDataDeleteImpl(object passedObject)
		{
			pureInnerObject = passedObject;
		}

		/// <summary>
		/// As-cast on each access; null when the wrapped object lacks IDataDelete, which both
		/// methods turn into a FailException.
		/// </summary>
		Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataDelete IDataDeleteRef { get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataDelete; } }

		/// <summary>
		/// Deletes the objects of the incoming collection and returns the collection produced by
		/// DeleteObjects as the interface named by riid2; only riid1 is checked here. Returns 0 or
		/// the mapped exception's ErrorCode.
		/// </summary>
		int IPMSDataDelete.deleteObjects(ref Guid riid1, IntPtr pIOrderedCollectionIn, ref Guid riid2, out IntPtr ppIOrderedCollectionOut)
		{
			int result = (int)ResultCodes.FailException;
			ppIOrderedCollectionOut = IntPtr.Zero;

			object	pureOrderedCollectionOut = null;
			Exception	ex = null;
			bool entryExitLoggingEnabled = ComUtils.EntryExitLogging("IPMSDataDelete");

			try	
			{
				if (entryExitLoggingEnabled)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataDelete.deleteObjects"); 
				}

				ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSOrderedCollectionGuid); 

				// Single-pointer overload; the result is cast with as below, so a wrapper that is
				// not an IList reaches DeleteObjects as null.
				object newOrderedCollectionIn = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIOrderedCollectionIn, "CPMSOrderedCollection"); 

				if (IDataDeleteRef != null)
				{
					IList	pureNewOrderedCollection = null;
					try
					{
						IDataDeleteRef.DeleteObjects(newOrderedCollectionIn as IList, out pureNewOrderedCollection);
					}
					catch (OutAlreadyPresentException)
					{
						// As in the create methods, the out collection set before this exception
						// is returned together with the error HRESULT.
						ComUtils.returnPureAsRequestedCOMInterface(pureNewOrderedCollection, riid2, ref ppIOrderedCollectionOut);
						throw;	// Since error repesentation changes depending upon the exception type, the exception is thrown back. Typical usage - CreateIfAbsent
					}
					finally 
					{
						pureOrderedCollectionOut = pureNewOrderedCollection;
					}
				}
				else
				{
					throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataDeleteRef or IPMSDataDeleteRef");
				}
				ComUtils.returnPureAsRequestedCOMInterface(pureOrderedCollectionOut, riid2, ref ppIOrderedCollectionOut);
	
				result = 0;

			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally 
			{
				if (entryExitLoggingEnabled)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataDelete.deleteObjects", ex); 
				}
			}
  
			if (ex != null)
			{
				result = ((COMException)ex).ErrorCode;
			}

			return result;
		}

		/// <summary>
		/// With no HRESULT return value, failures leave this method as an exception after exit
		/// logging rather than as a code.
		/// </summary>
		void IPMSDataDelete.deleteObject(ref Guid riid, IntPtr pIPersistentDataObject)
		{
			Exception	ex = null;
			bool entryExitLoggingEnabled = ComUtils.EntryExitLogging("IPMSDataDelete");

			try	
			{
				if (entryExitLoggingEnabled)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataDelete.deleteObject"); 
				}
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSPersistentDataObjectGuid); 

				object persistentDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIPersistentDataObject, "CPMSPersistentDataObject");

				if (IDataDeleteRef != null)
				{
						IDataDeleteRef.DeleteObject(persistentDataObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataDeleteRef or IPMSDataDeleteRef");
				}
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);

			}
			finally 
			{
				if (entryExitLoggingEnabled)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataDelete.deleteObject", ex); 
				}
			}
  
			if (ex != null)
			{
				// Rethrown only after the finally has logged the exit, so the log carries the same
				// mapped exception the caller gets; COM interop then reports it to the COM caller
				// as a failed HRESULT.
				throw ex;
			}
		
		}

	}
}
