/*
 * Exposes a managed data store through the IPMSDataStore interface by turning each call that
 * arrives as interface ids plus raw pointers into a call on the wrapped object. Both store methods
 * run in the same order: check the ids of the incoming pointers, wrap the pointers as managed
 * objects, forward them to the inner IDataStore, then hand the managed result back as a pointer of
 * the interface the caller asked for by riid3. Failures are turned into the integer result rather
 * than thrown: 0 means success, anything else is the error code of the parsed exception.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

using SystemCW = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
	internal class IPMSDataStoreImpl : Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataStore
	{		
		/// <summary>
		/// Wrapped object supplied at construction; every call reaches it only through the
		/// IDataStoreRef cast.
		/// </summary>
		private Object pureInnerObject;

		public IPMSDataStoreImpl(Object passedObject)
		{
		  pureInnerObject = passedObject;
		}
		
        /// <summary>
        /// Yields null when the wrapped object does not implement IDataStore, which sends both
        /// methods into their FailException branch.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataStore IDataStoreRef
        {
            get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataStore; }
        }
        
		/// <summary>
		/// Stores the collection with the persistent object and returns the resulting collection
		/// through ppIOrderedCollection, with 0 on success or the parsed exception's error code.
		/// </summary>
		public int storeObjects(ref Guid riid1, IntPtr pIOrderedCollection, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIOrderedCollection)
		{
		  // The out pointer starts as zero, so a failing call leaves the caller with a null
		  // pointer, except on the OutAlreadyPresentException path below.
		  ppIOrderedCollection = new IntPtr(0);
		  
		  Int32 returnResult = (int)Framework.ResultCodes.FailException;
		  Object pVarOutOrderedCollection = null;
		  
		  Exception exc = null;
		  // Read once before the try so the finally block logs exit exactly when entry was logged.
		  bool doTrace = SystemCW.EntryExitLogging("IPMSDataStore");
		  try
		  {
		    if (doTrace)
		      SystemCW.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataStore.storeObjects");

		    // Both incoming ids are checked before any pointer is wrapped; an exception from a
		    // check lands in the outer catch and becomes the returned code.
		    SystemCW.CheckGUIDAndThrowException(riid1, SystemCW.IPMSOrderedCollectionGuid);
		    SystemCW.CheckGUIDAndThrowException(riid2, SystemCW.IPMSPersistentDataObjectGuid);

			Object pOrderedCollection = null;
			Object pIPersistentDataObject_1 = null;

			// Turns the two raw pointers into managed objects; the as-casts below pass null to the
			// store if a wrapper is not of the expected type.
			Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIOrderedCollection, "CPMSOrderedCollection",
				ref pOrderedCollection,
				pIPersistentDataObject, "CPMSPersistentDataObject",
				ref pIPersistentDataObject_1);

		    if (this.IDataStoreRef != null) 
		    {
		      IList varOutOrderedCollection = null;
			  try
			  {
		        IDataStoreRef.StoreObjects(pOrderedCollection as IList, pIPersistentDataObject_1 as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject, out varOutOrderedCollection);
			  }
			  catch (Zentevik.EvvaVex.Public.Exceptions.OutAlreadyPresentException)
			  {
			    // On OutAlreadyPresentException the output collection is still marshalled to the
			    // caller before rethrowing, so the caller gets both the object and the error code.
			    SystemCW.returnPureAsRequestedCOMInterface(varOutOrderedCollection, riid3, ref ppIOrderedCollection);
				throw;
			  }
			  finally 
			  {
			    // Copies the out value whether or not the call threw; only the success path uses
			    // it afterwards.
			    pVarOutOrderedCollection = varOutOrderedCollection;
			  }
		    }
		    else
		    {
		      throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataStoreRef or IPMSDataStoreRef");
		    }

			// riid3 decides which interface the returned pointer exposes.
			SystemCW.returnPureAsRequestedCOMInterface(pVarOutOrderedCollection, riid3, ref ppIOrderedCollection);

		    returnResult = 0;
		  }
		  catch (Exception e)
		  {
		    exc = SystemCW.ParseException(e);
		  }
		  finally
		  {
		    if (doTrace)
		      SystemCW.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataStore.storeObjects", exc);
		  }
		  
		  if (exc != null)
		  {
		    // The parsed exception is cast to COMException and its ErrorCode replaces the default
		    // failure code as the return value.
		    returnResult = ((COMException)exc).ErrorCode;
		  }
		  
		  return returnResult;
		}

		/// <summary>
		/// Same sequence as storeObjects for a single data object: riid1 must match the data object
		/// id, and the stored persistent object goes back through ppIPersistentDataObject.
		/// </summary>
		public int storeObject(ref Guid riid1, IntPtr pIDataObject, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIPersistentDataObject)
		{
		  ppIPersistentDataObject = new IntPtr(0);
		  
		  Int32 returnResult = (int)Framework.ResultCodes.FailException;
		  Object pVarOutPersistentDataObject = null;
		  
		  Exception exc = null;
		  bool doTrace = SystemCW.EntryExitLogging("IPMSDataStore");
		  try
		  {
		    if (doTrace)
		      SystemCW.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataStore.storeObject");

		    SystemCW.CheckGUIDAndThrowException(riid1, SystemCW.IPMSDataObjectGuid);
		    SystemCW.CheckGUIDAndThrowException(riid2, SystemCW.IPMSPersistentDataObjectGuid);

			Object pIDataObject_1 = null;
			Object pIPersistentDataObject_2 = null;

			Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIDataObject, "CPMSDataObject",
				ref pIDataObject_1,
				pIPersistentDataObject, "CPMSPersistentDataObject",
				ref pIPersistentDataObject_2);

		    if (this.IDataStoreRef != null) 
		    {
			  Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject varOutPersistentDataObject = null;
			  try
			  {
		        IDataStoreRef.StoreObject(pIDataObject_1 as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject, pIPersistentDataObject_2 as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject, out varOutPersistentDataObject);
			  }
			  catch (Zentevik.EvvaVex.Public.Exceptions.OutAlreadyPresentException)
			  {
			    // As in storeObjects, the output object reaches the caller before the exception is
			    // rethrown.
			    SystemCW.returnPureAsRequestedCOMInterface(varOutPersistentDataObject, riid3, ref ppIPersistentDataObject);
				throw;
			  }
			  finally 
			  {
			    pVarOutPersistentDataObject = varOutPersistentDataObject;
			  }
		    }
		    else
		    {
		      throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataStoreRef or IPMSDataStoreRef");
		    }

			SystemCW.returnPureAsRequestedCOMInterface(pVarOutPersistentDataObject, riid3, ref ppIPersistentDataObject);

		    returnResult = 0;
		  }
		  catch (Exception e)
		  {
		    exc = SystemCW.ParseException(e);
		  }
		  finally
		  {
		    if (doTrace)
		      SystemCW.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataStore.storeObject", exc);
		  }
		  
		  if (exc != null)
		  {
		    returnResult = ((COMException)exc).ErrorCode;
		  }
		  
		  return returnResult;
		}
    }
}
