/*
 * Exposes the construction calls of a COM object through the .NET IDataCreateAnnotateConstruction
 * interface, creating one or many persistent objects under a parent, optionally with a bulk data
 * cluster. Every method follows the same order. It turns each .NET argument into a COM interface
 * pointer for a given GUID, calls the COM method, and wraps the returned pointer through
 * PureDotnetWrapperFactory. In finally it then logs the exit, releases every pointer and passes
 * the final hresult to ScreenHresultAndThrowException. Any exception raised along the way is
 * converted, logged and replaced by a FailException hresult, so it goes through that same
 * screening step.
 */
using System;
using System.Collections;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    /// <summary>Implements IDataCreateAnnotateConstruction</summary>
    /// \ingroup WrappersDataAccess
    internal class IDataCreateAnnotateConstructionImpl : IDataCreateAnnotateConstruction
    {
        /// <summary>
        /// The COM object given to the constructor; each method reaches it only through the typed
        /// property below.
        /// </summary>
        private Object comExternObject;

        /// <summary>Constructor</summary>
        public IDataCreateAnnotateConstructionImpl(Object passedObject)
        {
            comExternObject = passedObject;
        }

        /// <summary>Wrapped object reference</summary>
        private IPMSDataCreateAnnotateConstruction IPMSDataCreateAnnotateConstructionRef
        {
            // The as cast yields null when the stored object does not implement the COM interface;
            // the call in each method then throws a NullReferenceException, which the catch turns
            // into a FailException hresult.
            get { return comExternObject as IPMSDataCreateAnnotateConstruction; }
        }

        /// <summary>Refer to IDataCreateAnnotateConstruction.CreateObjectsWithBulkAnnotateUnderConstruction</summary>
        void IDataCreateAnnotateConstruction.CreateObjectsWithBulkAnnotateUnderConstruction(IList dataObjectCltn, IPersistentDataObject parent, IBulkDataCluster bulkDataCluster, out IList createdObjectCltn)
        {
            // Set before anything can fail, so the out parameter is null on any path where no
            // wrapper was obtained.
            createdObjectCltn = null;

            Exception exception = null;
            // All pointers start as IntPtr.Zero, so any not yet filled when a step fails still
            // hold a defined value when finally releases them.
            IntPtr dataObjectCltnIntPtr = IntPtr.Zero;
            IntPtr parentIntPtr = IntPtr.Zero;
            IntPtr bulkDataClusterIntPtr = IntPtr.Zero;
            IntPtr createdObjectCltnIntPtr = IntPtr.Zero;
            // Starts at zero and is overwritten by the COM call's own result or, on an exception,
            // by FailException; this value is what the screening call in finally receives.
            Int32 hresult = 0;
            bool entryExitLogging = ComUtils.EntryExitLogging("IDataCreateAnnotateConstruction");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataCreateAnnotateConstruction.CreateObjectsWithBulkAnnotateUnderConstruction");

                // Each .NET argument is converted to a pointer for the interface the COM method
                // expects: the list as an ordered collection, the parent as a persistent data
                // object, and the cluster as a bulk data cluster.
                ComUtils.returnPureAsRequestedCOMInterface(dataObjectCltn, ComUtils.IPMSOrderedCollectionGuid, ref dataObjectCltnIntPtr);
                ComUtils.returnPureAsRequestedCOMInterface(parent, ComUtils.IPMSPersistentDataObjectGuid, ref parentIntPtr);
                ComUtils.returnPureAsRequestedCOMInterface(bulkDataCluster, ComUtils.IPMSBulkDataClusterGuid, ref bulkDataClusterIntPtr);

                // Every input pointer travels with the GUID of the interface it holds, and the
                // last GUID names the interface in which the created collection is returned.
                hresult = IPMSDataCreateAnnotateConstructionRef.createObjectsWithBulkAnnotateUnderConstruction(
                    ref ComUtils.IPMSOrderedCollectionGuid, dataObjectCltnIntPtr, ref ComUtils.IPMSPersistentDataObjectGuid, parentIntPtr, ref ComUtils.IPMSBulkDataClusterGuid, bulkDataClusterIntPtr, ref ComUtils.IPMSOrderedCollectionGuid, out createdObjectCltnIntPtr);

                // The wrapper is built while this method still holds the returned pointer, which
                // finally then releases; if the wrapper is not an IList, the out value is null.
                createdObjectCltn = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(createdObjectCltnIntPtr, "CPMSOrderedCollection") as IList;
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
                // The parsed exception is only logged; the FailException hresult is what carries
                // the failure into the screening call.
                hresult = (int)ResultCodes.FailException;
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataCreateAnnotateConstruction.CreateObjectsWithBulkAnnotateUnderConstruction", exception);
                // All four pointers are released whether or not the call succeeded, and before the
                // hresult is screened, so a failing hresult cannot skip the cleanup.
                ComUtils.Release(dataObjectCltnIntPtr);
                ComUtils.Release(bulkDataClusterIntPtr);
                ComUtils.Release(parentIntPtr);
                ComUtils.Release(createdObjectCltnIntPtr);

                // Screening runs inside finally, after logging and releases, on whichever hresult
                // the COM call or the catch block left.
                ComUtils.ScreenHresultAndThrowException(hresult);
            }
        }

        /// <summary>Refer to IDataCreateAnnotateConstruction.CreateObjectWithBulkAnnotateUnderConstruction</summary>
        void IDataCreateAnnotateConstruction.CreateObjectWithBulkAnnotateUnderConstruction(IDataObject dataObject, IPersistentDataObject parent, IBulkDataCluster bulkDataCluster, out IPersistentDataObject createdObject)
        {
            // Single-object variant of the method above: the data object goes in as an
            // IPMSDataObject pointer, and one persistent data object comes back instead of a
            // collection.
            createdObject = null;

            Exception exception = null;
            IntPtr dataObjectIntPtr = IntPtr.Zero;
            IntPtr parentIntPtr = IntPtr.Zero;
            IntPtr bulkDataClusterIntPtr = IntPtr.Zero;
            IntPtr createdObjectIntPtr = IntPtr.Zero;
            Int32 hresult = 0;
            bool entryExitLogging = ComUtils.EntryExitLogging("IDataCreateAnnotateConstruction");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataCreateAnnotateConstruction.CreateObjectWithBulkAnnotateUnderConstruction");

                ComUtils.returnPureAsRequestedCOMInterface(dataObject, ComUtils.IPMSDataObjectGuid, ref dataObjectIntPtr);
                ComUtils.returnPureAsRequestedCOMInterface(parent, ComUtils.IPMSPersistentDataObjectGuid, ref parentIntPtr);
                ComUtils.returnPureAsRequestedCOMInterface(bulkDataCluster, ComUtils.IPMSBulkDataClusterGuid, ref bulkDataClusterIntPtr);

                hresult = IPMSDataCreateAnnotateConstructionRef.createObjectWithBulkAnnotateUnderConstruction(
                    ref ComUtils.IPMSDataObjectGuid, dataObjectIntPtr, ref ComUtils.IPMSPersistentDataObjectGuid, parentIntPtr, ref ComUtils.IPMSBulkDataClusterGuid, bulkDataClusterIntPtr, ref ComUtils.IPMSPersistentDataObjectGuid, out createdObjectIntPtr);

                // The requested wrapper type matches the persistent data object GUID passed as the
                // return interface; a wrapper that is not an IPersistentDataObject gives null.
                createdObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(createdObjectIntPtr, "CPMSPersistentDataObject") as IPersistentDataObject;
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
                hresult = (int)ResultCodes.FailException;
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataCreateAnnotateConstruction.CreateObjectWithBulkAnnotateUnderConstruction", exception);
                ComUtils.Release(dataObjectIntPtr);
                ComUtils.Release(createdObjectIntPtr);
                ComUtils.Release(parentIntPtr);
                ComUtils.Release(bulkDataClusterIntPtr);

                ComUtils.ScreenHresultAndThrowException(hresult);
            }
        }

        /// <summary>Refer to IDataCreateAnnotateConstruction.CreateObjectsAnnotateUnderConstruction</summary>
        IList IDataCreateAnnotateConstruction.CreateObjectsAnnotateUnderConstruction(IList dataObjectCltn, IPersistentDataObject parent, out IList createdObjects)
        {
            // Holds the same list that is written to the out parameter, so callers receive it both
            // as the return value and through createdObjects.
            IList result = null;

            createdObjects = null;

            IntPtr dataObjectCltnIntPtr = IntPtr.Zero;
            IntPtr parentIntPtr = IntPtr.Zero;
            IntPtr createdObjectsIntPtr = IntPtr.Zero;
            Int32 hresult = 0;
            Exception exception = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IDataCreateAnnotateConstruction");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataCreateAnnotateConstruction.CreateObjectsAnnotateUnderConstruction");

                ComUtils.returnPureAsRequestedCOMInterface(dataObjectCltn, ComUtils.IPMSOrderedCollectionGuid, ref dataObjectCltnIntPtr);
                ComUtils.returnPureAsRequestedCOMInterface(parent, ComUtils.IPMSPersistentDataObjectGuid, ref parentIntPtr);

                // Unlike the bulk variants, this call takes no cluster, so only two pointers are
                // converted in, and three in total are released in finally.
                hresult = IPMSDataCreateAnnotateConstructionRef.createObjectsAnnotateUnderConstruction(ref ComUtils.IPMSOrderedCollectionGuid, dataObjectCltnIntPtr, ref ComUtils.IPMSPersistentDataObjectGuid, parentIntPtr, ref ComUtils.IPMSOrderedCollectionGuid, out createdObjectsIntPtr);

                createdObjects = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(createdObjectsIntPtr, "CPMSOrderedCollection") as IList;
                result = createdObjects;
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
                hresult = (int)ResultCodes.FailException;
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataCreateAnnotateConstruction.CreateObjectsAnnotateUnderConstruction", exception);
                ComUtils.Release(dataObjectCltnIntPtr);
                ComUtils.Release(parentIntPtr);
                ComUtils.Release(createdObjectsIntPtr);

                ComUtils.ScreenHresultAndThrowException(hresult);
            }

            // Reached only if the screening in finally does not throw; the result is null when no
            // IList wrapper was obtained.
            return result;
        }

        /// <summary>Refer to IDataCreateAnnotateConstruction.CreateObjectAnnotateUnderConstruction</summary>
        void IDataCreateAnnotateConstruction.CreateObjectAnnotateUnderConstruction(IDataObject dataObject, IPersistentDataObject parent, out IPersistentDataObject createdObject)
        {
            // Non-bulk single-object variant: a data object and a parent go in and one persistent
            // object comes out, with the same convert, call, wrap and release order.
            createdObject = null;

            IntPtr dataObjectIntPtr = IntPtr.Zero;
            IntPtr parentIntPtr = IntPtr.Zero;
            IntPtr createdObjectIntPtr = IntPtr.Zero;
            Int32 hresult = 0;
            Exception exception = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IDataCreateAnnotateConstruction");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataCreateAnnotateConstruction.CreateObjectAnnotateUnderConstruction");

                ComUtils.returnPureAsRequestedCOMInterface(dataObject, ComUtils.IPMSDataObjectGuid, ref dataObjectIntPtr);
                ComUtils.returnPureAsRequestedCOMInterface(parent, ComUtils.IPMSPersistentDataObjectGuid, ref parentIntPtr);

                hresult = IPMSDataCreateAnnotateConstructionRef.createObjectAnnotateUnderConstruction(ref ComUtils.IPMSDataObjectGuid, dataObjectIntPtr, ref ComUtils.IPMSPersistentDataObjectGuid, parentIntPtr, ref ComUtils.IPMSPersistentDataObjectGuid, out createdObjectIntPtr);

                createdObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(createdObjectIntPtr, "CPMSPersistentDataObject") as IPersistentDataObject;
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
                hresult = (int)ResultCodes.FailException;
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataCreateAnnotateConstruction.CreateObjectAnnotateUnderConstruction", exception);
                ComUtils.Release(dataObjectIntPtr);
                ComUtils.Release(parentIntPtr);
                // The created pointer is released here even on success; what the caller keeps is
                // the wrapper obtained from it above.
                ComUtils.Release(createdObjectIntPtr);

                ComUtils.ScreenHresultAndThrowException(hresult);
            }
        }
    }
}
