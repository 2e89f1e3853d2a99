namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    using System;
    using System.Collections;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

    /// <summary>
    /// Interface used to create IDataCreateImpl
    /// </summary>
    /// <remarks>
    /// This class provides the implementation of the IDataCreate interface.
    /// </remarks>
    internal class IDataCreateImpl : IDataCreate
    {
        #region Private Members

        /// <summary>
        /// HRESULT E_FAIL, reported when the call fails with an exception
        /// </summary>
        private const int HResultFail = unchecked((int)0x80004005);

        /// <summary>
        /// Reference for the Extern object
        /// </summary>
        private object comExternObject;

        #endregion

        #region Constructing and Destructing

        /// <summary>
        /// Constructor method to class IDataCreateImpl
        /// </summary>
        /// <remarks>
        /// Constructs the object.
        /// </remarks> 
        /// <param name="passedObject">
        /// Reference to the Extern object
        /// </param>
        public IDataCreateImpl(object passedObject)
        {
            this.comExternObject = passedObject;
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Property for Extern object
        /// </summary>
        /// <value>The reference of the IPMSDataCreate object</value>
        private IPMSDataCreate IPMSDataCreateRef
        {
            // Yields null when the wrapped object does not implement IPMSDataCreate. The calls
            // below then fail inside their try blocks and report E_FAIL.
            get { return this.comExternObject as IPMSDataCreate; }
        }

        #endregion

        #region IDataCreate Members

        /// <summary>
        /// Either creates new data objects within a database enhanced with bulk data or
        /// adds existing references.
        /// </summary>
        /// <param name="dataObjectCltn">
        ///     The dataObjects to create in the database
        /// </param>
        /// <param name="parent">The parent of the objects to create</param>
        /// <param name="bulkDataCluster">
        ///     The cluster where the objects can
        ///     use bulk data to store their data
        /// </param>
        /// <param name="createdObjectCltn">
        ///     The created objects after successful creation
        /// </param>
        void IDataCreate.CreateObjectsWithBulk(
            IList dataObjectCltn,
            IPersistentDataObject parent,
            IBulkDataCluster bulkDataCluster,
            out IList createdObjectCltn)
        {
            // Set first so the out parameter is definitely assigned on every path, including when
            // the method ends by throwing.
            createdObjectCltn = null;
            IntPtr dataObjectCltnIntPtr = IntPtr.Zero;
            IntPtr parentIntPtr = IntPtr.Zero;
            IntPtr bulkDataClusterIntPtr = IntPtr.Zero;
            IntPtr createdObjectCltnIntPtr = IntPtr.Zero;

            // Starts at S_OK. It is replaced by the COM call's result, or by E_FAIL when anything
            // in the try throws.
            int hresult = 0;
            Exception exceptionThrown = null;

            bool isEntryExit = ComUtils.EntryExitLogging("IDataCreate");

            try
            {
                if (isEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataCreate.CreateObjectsWithBulk");
                }

                // Each argument is converted to a COM pointer of the requested interface. If one
                // conversion throws, the pointers not yet filled stay IntPtr.Zero and are still
                // passed to Release.
                ComUtils.returnPureAsRequestedCOMInterface(
                    dataObjectCltn,
                    ComUtils.IPMSOrderedCollectionGuid,
                    ref dataObjectCltnIntPtr);

                ComUtils.returnPureAsRequestedCOMInterface(
                    parent,
                    ComUtils.IPMSPersistentDataObjectGuid,
                    ref parentIntPtr);

                ComUtils.returnPureAsRequestedCOMInterface(
                    bulkDataCluster,
                    ComUtils.IPMSBulkDataClusterGuid,
                    ref bulkDataClusterIntPtr);

                // Each IID is passed beside its pointer so the COM side knows which interface the
                // pointer is. The last IID names the interface the created collection is returned
                // as.
                hresult = this.IPMSDataCreateRef.createObjectsWithBulk(
                    ref ComUtils.IPMSOrderedCollectionGuid,
                    dataObjectCltnIntPtr,
                    ref ComUtils.IPMSPersistentDataObjectGuid,
                    parentIntPtr,
                    ref ComUtils.IPMSBulkDataClusterGuid,
                    bulkDataClusterIntPtr,
                    ref ComUtils.IPMSOrderedCollectionGuid,
                    out createdObjectCltnIntPtr);

                // The raw pointer is wrapped as CPMSOrderedCollection before it is released below,
                // and the cast yields null if the wrapper is not an IList. The COM result is
                // screened only at the end of the finally block, after this wrapping.
                createdObjectCltn =
                    PureDotnetWrapperFactory.GetPureDotnetWrapperFor(createdObjectCltnIntPtr, "CPMSOrderedCollection") as
                    IList;
            }
            catch (Exception ex)
            {
                exceptionThrown = ComUtils.ParseException(ex);
                // The parsed exception is only logged, never thrown; the caller sees what
                // ScreenHresultAndThrowException raises for E_FAIL. Setting E_FAIL also covers a
                // failure that happens after the COM call returned success.
                hresult = HResultFail;
            }
            finally
            {
                if (isEntryExit)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName,
                        GetType().Name,
                        "IDataCreate.CreateObjectsWithBulk",
                        exceptionThrown);
                }

                // Every pointer is released on every path before screening, so a failing hresult
                // never skips cleanup.
                ComUtils.Release(bulkDataClusterIntPtr);

                ComUtils.Release(dataObjectCltnIntPtr);

                ComUtils.Release(parentIntPtr);

                ComUtils.Release(createdObjectCltnIntPtr);

                // Screening runs last so that logging and all releases are done before any
                // exception leaves the method.
                ComUtils.ScreenHresultAndThrowException(hresult);
            }
        }

        /// <summary>
        /// Either creates a new data object within a database enhanced with bulk data or
        /// adds an existing reference.
        /// </summary>
        /// <param name="dataObject">The dataObject to create in the database</param>
        /// <param name="parent">The parent of the object to create</param>
        /// <param name="bulkDataCluster">
        /// The cluster where the object can  use bulk data to store its data
        /// </param>
        /// <param name="createdObject">The created object after successful creation</param>
        void IDataCreate.CreateObjectWithBulk(
            IDataObject dataObject,
            IPersistentDataObject parent,
            IBulkDataCluster bulkDataCluster,
            out IPersistentDataObject createdObject)
        {
            createdObject = null;

            Exception exceptionThrown = null;
            IntPtr dataObjectIntPtr = IntPtr.Zero;
            IntPtr parentIntPtr = IntPtr.Zero;
            IntPtr bulkDataClusterIntPtr = IntPtr.Zero;
            IntPtr createdObjectIntPtr = IntPtr.Zero;
            bool isEntryExit = ComUtils.EntryExitLogging("IDataCreate");

            int hresult = 0;

            try
            {
                if (isEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataCreate.CreateObjectWithBulk");
                }

                ComUtils.returnPureAsRequestedCOMInterface(
                    dataObject,
                    ComUtils.IPMSDataObjectGuid,
                    ref dataObjectIntPtr);

                ComUtils.returnPureAsRequestedCOMInterface(
                    parent,
                    ComUtils.IPMSPersistentDataObjectGuid,
                    ref parentIntPtr);

                ComUtils.returnPureAsRequestedCOMInterface(
                    bulkDataCluster,
                    ComUtils.IPMSBulkDataClusterGuid,
                    ref bulkDataClusterIntPtr);

                // The final IID asks for the created object as IPMSPersistentDataObject, matching
                // the wrapper class used below.
                hresult = this.IPMSDataCreateRef.createObjectWithBulk(
                    ref ComUtils.IPMSDataObjectGuid,
                    dataObjectIntPtr,
                    ref ComUtils.IPMSPersistentDataObjectGuid,
                    parentIntPtr,
                    ref ComUtils.IPMSBulkDataClusterGuid,
                    bulkDataClusterIntPtr,
                    ref ComUtils.IPMSPersistentDataObjectGuid,
                    out createdObjectIntPtr);

                // Wrapped as CPMSPersistentDataObject. The cast yields null if the wrapper does
                // not implement IPersistentDataObject.
                createdObject =
                    PureDotnetWrapperFactory.GetPureDotnetWrapperFor(createdObjectIntPtr, "CPMSPersistentDataObject") as
                    IPersistentDataObject;
            }
            catch (Exception exception)
            {
                exceptionThrown = ComUtils.ParseException(exception);
                // As in CreateObjectsWithBulk, the parsed exception goes only to the exit log. The
                // failure is raised by screening E_FAIL.
                hresult = HResultFail;
            }
            finally
            {
                if (isEntryExit)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName, GetType().Name, "IDataCreate.CreateObjectWithBulk", exceptionThrown);
                }

                ComUtils.Release(bulkDataClusterIntPtr);
                ComUtils.Release(dataObjectIntPtr);
                ComUtils.Release(parentIntPtr);
                ComUtils.Release(createdObjectIntPtr);
                // Raised from the finally block after all four releases.
                ComUtils.ScreenHresultAndThrowException(hresult);
            }
        }

        /// <summary>
        /// Creates new data objects within a database or adds existing references.
        /// </summary>
        /// <param name="dataObjectCltn">
        /// The dataObjects to create in the database
        /// </param>
        /// <param name="parent">The parent of the objects to create</param>
        /// <param name="createdObjectCltn">The created objects after successful creation</param>
        void IDataCreate.CreateObjects(IList dataObjectCltn, IPersistentDataObject parent, out IList createdObjectCltn)
        {
            createdObjectCltn = null;
            IntPtr dataObjectCltnIntPtr = IntPtr.Zero;
            IntPtr parentIntPtr = IntPtr.Zero;
            IntPtr createdObjectCltnIntPtr = IntPtr.Zero;
            int hresult = 0;
            Exception exceptionThrown = null;
            bool isEntryExit = ComUtils.EntryExitLogging("IDataCreate");

            try
            {
                if (isEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataCreate.CreateObjects");
                }

                ComUtils.returnPureAsRequestedCOMInterface(
                    dataObjectCltn,
                    ComUtils.IPMSOrderedCollectionGuid,
                    ref dataObjectCltnIntPtr);

                ComUtils.returnPureAsRequestedCOMInterface(
                    parent, ComUtils.IPMSPersistentDataObjectGuid, ref parentIntPtr);

                // Same pattern without a bulk data cluster: two input pointers, and the created
                // collection comes back as IPMSOrderedCollection.
                hresult = this.IPMSDataCreateRef.createObjects(
                    ref ComUtils.IPMSOrderedCollectionGuid,
                    dataObjectCltnIntPtr,
                    ref ComUtils.IPMSPersistentDataObjectGuid,
                    parentIntPtr,
                    ref ComUtils.IPMSOrderedCollectionGuid,
                    out createdObjectCltnIntPtr);

                createdObjectCltn =
                    PureDotnetWrapperFactory.GetPureDotnetWrapperFor(createdObjectCltnIntPtr, "CPMSOrderedCollection") as
                    IList;
            }
            catch (Exception ex)
            {
                exceptionThrown = ComUtils.ParseException(ex);
                // E_FAIL replaces whatever the COM call returned, so screening always reports a
                // caught exception.
                hresult = HResultFail;
            }
            finally
            {
                if (isEntryExit)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName, GetType().Name, "IDataCreate.CreateObjects", exceptionThrown);
                }

                ComUtils.Release(dataObjectCltnIntPtr);
                ComUtils.Release(parentIntPtr);
                ComUtils.Release(createdObjectCltnIntPtr);
                ComUtils.ScreenHresultAndThrowException(hresult);
            }
        }

        /// <summary>
        /// Creates a new data object within a database or adds an existing reference.
        /// </summary>
        /// <param name="dataObject">The dataObject to create</param>
        /// <param name="parent">The parent of the object to create</param>
        /// <param name="createdObject">The created object after successful creation</param>
        void IDataCreate.CreateObject(IDataObject dataObject, IPersistentDataObject parent, out IPersistentDataObject createdObject)
        {
            createdObject = null;

            Exception exceptionThrown = null;
            IntPtr dataObjectIntPtr = IntPtr.Zero;
            IntPtr parentIntPtr = IntPtr.Zero;
            IntPtr createdObjectIntPtr = IntPtr.Zero;
            bool isEntryExit = ComUtils.EntryExitLogging("IDataCreate");

            int hresult = 0;

            try
            {
                if (isEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataCreate.CreateObject");
                }

                ComUtils.returnPureAsRequestedCOMInterface(
                    dataObject, ComUtils.IPMSDataObjectGuid, ref dataObjectIntPtr);

                ComUtils.returnPureAsRequestedCOMInterface(
                    parent, ComUtils.IPMSPersistentDataObjectGuid, ref parentIntPtr);

                // Same pattern as CreateObjectWithBulk without the cluster. The created object
                // comes back as IPMSPersistentDataObject.
                hresult = this.IPMSDataCreateRef.createObject(
                    ref ComUtils.IPMSDataObjectGuid,
                    dataObjectIntPtr,
                    ref ComUtils.IPMSPersistentDataObjectGuid,
                    parentIntPtr,
                    ref ComUtils.IPMSPersistentDataObjectGuid,
                    out createdObjectIntPtr);

                createdObject =
                    PureDotnetWrapperFactory.GetPureDotnetWrapperFor(createdObjectIntPtr, "CPMSPersistentDataObject") as
                    IPersistentDataObject;
            }
            catch (Exception exception)
            {
                exceptionThrown = ComUtils.ParseException(exception);
                // As above, the caller sees the screened E_FAIL, not the parsed exception.
                hresult = HResultFail;
            }
            finally
            {
                if (isEntryExit)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName, GetType().Name, "IDataCreate.CreateObject", exceptionThrown);
                }

                ComUtils.Release(dataObjectIntPtr);
                ComUtils.Release(parentIntPtr);
                ComUtils.Release(createdObjectIntPtr);
                // Screening comes after the three releases, so a failure never skips them.
                ComUtils.ScreenHresultAndThrowException(hresult);
            }
        }

        #endregion
    }
}
