namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

    /// <summary>
    /// Interface used to create IDataDeleteImpl
    /// </summary>
    /// <remarks>
    /// This class provides the implementation of the IDataDelete interface.
    /// </remarks>
    internal class IDataDeleteImpl : IDataDelete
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
        /// Constructor method to class IDataDeleteImpl
        /// </summary>
        /// <remarks>
        /// Constructs the object.
        /// </remarks> 
        /// <param name="passedObject">
        /// Reference to the Extern object
        /// </param>
        public IDataDeleteImpl(object passedObject)
        {
            // Stored as given. IPMSDataDeleteRef casts it each time it is used.
            this.comExternObject = passedObject;
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Property for Extern object
        /// </summary>
        /// <value>The reference of the IPMSDataDelete object</value>
        private Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataDelete IPMSDataDeleteRef
        {
            // Null when the object lacks IPMSDataDelete, so calls fail inside their try block and
            // go through the usual catch.
            get { return this.comExternObject as Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataDelete; }
        }

        #endregion

        #region IDataDelete Members

        /// <summary>
        /// Deletes the set of objects passed in the collection
        /// </summary>
        /// <param name="dataObjectCltn">
        ///     The collecton containing the objects
        ///     that need to be deleted
        /// </param>
        /// <param name="deletedObjectCltn">
        ///     A reference to the ordered
        ///     collection of the deleted objects.
        /// </param>
        void IDataDelete.DeleteObjects(IList dataObjectCltn, out IList deletedObjectCltn)
        {
            // Set first so the out parameter is assigned on every normal return. It stays null
            // unless the wrapper below is an IList.
            deletedObjectCltn = null;
            IntPtr dataObjectCltnIntPtr = IntPtr.Zero;
            IntPtr deletedObjectCltnIntPtr = IntPtr.Zero;
            int hresult = 0;
            Exception exceptionThrown = null;
            bool isEntryExit = ComUtils.EntryExitLogging("IDataDelete");

            try
            {
                if (isEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDelete.DeleteObjects");
                }

                ComUtils.returnPureAsRequestedCOMInterface(
                    dataObjectCltn,
                    ComUtils.IPMSOrderedCollectionGuid,
                    ref dataObjectCltnIntPtr);

                // The HRESULT is not checked here. It is screened at the end of the finally block,
                // after both pointers are released.
                hresult = this.IPMSDataDeleteRef.deleteObjects(
                    ref ComUtils.IPMSOrderedCollectionGuid,
                    dataObjectCltnIntPtr,
                    ref ComUtils.IPMSOrderedCollectionGuid,
                    out deletedObjectCltnIntPtr);

                // Built before the finally block releases deletedObjectCltnIntPtr.
                deletedObjectCltn =
                    PureDotnetWrapperFactory.GetPureDotnetWrapperFor(deletedObjectCltnIntPtr, "CPMSOrderedCollection") as
                    IList;
            }
            catch (Exception exception)
            {
                exceptionThrown = ComUtils.ParseException(exception);
                // Forces the screening to throw. The parsed exception itself only reaches the exit
                // log.
                hresult = HResultFail;
            }
            finally
            {
                if (isEntryExit)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName, GetType().Name, "IDataDelete.DeleteObjects", exceptionThrown);
                }

                ComUtils.Release(dataObjectCltnIntPtr);
                ComUtils.Release(deletedObjectCltnIntPtr);
                // Runs after the releases, so a failing HRESULT or a caught exception is raised
                // only once the pointers are let go.
                ComUtils.ScreenHresultAndThrowException(hresult);
            }
        }

        /// <summary>
        /// Deletes the object passed
        /// </summary>
        /// <param name="dataObject">The object to be deleted</param>
        void IDataDelete.DeleteObject(IPersistentDataObject dataObject)
        {
            IntPtr dataObjectIntPtr = IntPtr.Zero;
            Exception exceptionThrown = null;
            bool isEntryExit = ComUtils.EntryExitLogging("IDataDelete");

            try
            {
                if (isEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDelete.DeleteObject");
                }

                ComUtils.returnPureAsRequestedCOMInterface(
                    dataObject, ComUtils.IPMSPersistentDataObjectGuid, ref dataObjectIntPtr);

                // Unlike DeleteObjects, no HRESULT is used here, so failures surface only as
                // exceptions.
                IPMSDataDeleteRef.deleteObject(ref ComUtils.IPMSPersistentDataObjectGuid, dataObjectIntPtr);
            }
            catch (Exception exception)
            {
                exceptionThrown = ComUtils.ParseException(exception);
            }
            finally
            {
                if (isEntryExit)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataDelete.DeleteObject", exceptionThrown);
                }

                ComUtils.Release(dataObjectIntPtr);
            }

            // Thrown after the finally block, so logging and release have already happened.
            if (exceptionThrown != null)
            {
                throw exceptionThrown;
            }
        }

        #endregion
    }
}
