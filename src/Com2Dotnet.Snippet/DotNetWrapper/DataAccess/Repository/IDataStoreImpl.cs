/*
 * Adapts a COM data-store object to IDataStore, storing one data object or an ordered collection
 * of them under a parent. Each method converts its managed arguments to raw COM interface pointers
 * requested by GUID. It passes each pointer beside its GUID to the COM store and wraps the
 * returned pointer as a managed object. All pointers are released in finally. Failures reach the
 * caller only through the HRESULT in stat, which is screened as the last step.
 */
using System;
using System.Collections;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    /// <summary>
    /// Summary description for IDataStore.
    /// </summary>
    internal class IDataStoreImpl : IDataStore
    {
        private const string LF_NAME = "IDataStore";
        /// <summary>
        /// Generic COM failure HRESULT, put in place of the call's status when a managed exception
        /// is caught, so the final status check sees a failure.
        /// </summary>
        private const int E_FAIL = unchecked((int)0x80004005);

        private Object comExternObject;

        public IDataStoreImpl(Object passedObject)
        {
            this.comExternObject = passedObject;
        }

        private IPMSDataStore IPMSDataStoreRef
        {
            get
            {
                return comExternObject as IPMSDataStore;
            }
        }

        #region IDataStore Members

        void IDataStore.StoreObjects(IList dataObjectCltn, IPersistentDataObject parent, out IList storedObjectCltn)
        {
			storedObjectCltn  = null;
            // Pointers start at IntPtr.Zero, so the Release calls in finally get a defined value
            // even when a conversion or the COM call throws before assigning them.
            IntPtr dataObjectCltnItf = IntPtr.Zero;
            IntPtr parentItf = IntPtr.Zero;
            IntPtr storedObjectCltnItf = IntPtr.Zero;
			Exception ex = null;
            int stat = 0;
			bool lfLocal = ComUtils.EntryExitLogging( LF_NAME);
			try
			{
				if( lfLocal) ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IDataStore.StoreObjects");
	            // Each argument becomes a raw pointer for the interface named by the GUID, and
	            // that same GUID accompanies the pointer in the call below.
	            ComUtils.returnPureAsRequestedCOMInterface(dataObjectCltn, ComUtils.IPMSOrderedCollectionGuid, ref dataObjectCltnItf);
	            ComUtils.returnPureAsRequestedCOMInterface(parent,         ComUtils.IPMSPersistentDataObjectGuid, ref parentItf);
	            // The HRESULT is kept in stat, and the stored collection comes back as a raw
	            // pointer requested under the ordered-collection GUID.
	            stat = IPMSDataStoreRef.storeObjects(
	                ref ComUtils.IPMSOrderedCollectionGuid,
	                dataObjectCltnItf,
	                ref ComUtils.IPMSPersistentDataObjectGuid,
	                parentItf,
	                ref ComUtils.IPMSOrderedCollectionGuid,
	                out storedObjectCltnItf);
	            // Wrapped under the class name CPMSOrderedCollection and cast with as, so a
	            // wrapper that is not an IList leaves the out value null.
	            storedObjectCltn = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(storedObjectCltnItf, "CPMSOrderedCollection") as IList;
			}
			catch ( Exception e)
			{
				// The parsed exception is only logged, not rethrown; the failure reaches the
				// caller through stat alone.
				ex = ComUtils.ParseException( e);
				stat = E_FAIL;
			}
			finally
			{
				if( lfLocal) ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IDataStore.StoreObjects", ex);
	            ComUtils.Release(dataObjectCltnItf);
	            ComUtils.Release(parentItf);
	            ComUtils.Release(storedObjectCltnItf);
				// Runs last in finally, so logging and all three releases happen before any
				// exception the status screening raises.
				ComUtils.ScreenHresultAndThrowException( stat);
			}
		}

        void IDataStore.StoreObject(IDataObject dataObject, IPersistentDataObject parent, out IPersistentDataObject storedObject)
        {
			storedObject = null;
			Exception ex = null;
            IntPtr dataObjectItf = IntPtr.Zero;
            IntPtr parentItf = IntPtr.Zero;
            IntPtr storedObjectItf = IntPtr.Zero;
            int stat = 0;
			bool lfLocal = ComUtils.EntryExitLogging( LF_NAME);
			try
			{
				if( lfLocal) ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IDataStore.StoreObject");
	            ComUtils.returnPureAsRequestedCOMInterface(dataObject, ComUtils.IPMSDataObjectGuid, ref dataObjectItf);
	            ComUtils.returnPureAsRequestedCOMInterface(parent, ComUtils.IPMSPersistentDataObjectGuid, ref parentItf);
	            stat = IPMSDataStoreRef.storeObject(
	                ref ComUtils.IPMSDataObjectGuid,
	                dataObjectItf,
	                ref ComUtils.IPMSPersistentDataObjectGuid,
	                parentItf,
	                ref ComUtils.IPMSPersistentDataObjectGuid,
	                out storedObjectItf);
	            // Same sequence as StoreObjects, but the result is requested under the
	            // persistent-data-object GUID and wrapped as CPMSPersistentDataObject.
	            storedObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(storedObjectItf, "CPMSPersistentDataObject") as IPersistentDataObject;
			}
			catch ( Exception e)
			{
				ex = ComUtils.ParseException( e);
				stat = E_FAIL;
			}
			finally
			{
				if( lfLocal) ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IDataStore.StoreObject", ex);
	            ComUtils.Release(dataObjectItf);
	            ComUtils.Release(parentItf);
	            ComUtils.Release(storedObjectItf);
				ComUtils.ScreenHresultAndThrowException( stat);
			}
		}

        #endregion // IDataStore
    }
}
