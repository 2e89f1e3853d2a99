/*
 * Forwards COM calls that save, load or force-load an ordered collection of objects to a wrapped
 * .NET object implementing IDataLoadSave. Each of the three methods checks that iid names the
 * ordered-collection interface and wraps the raw pointer as a CPMSOrderedCollection wrapper. It
 * then casts the wrapper to IList and hands it to the matching inner method. Exceptions are
 * converted by ComUtils.ParseException, passed to the exit log in a finally block and rethrown
 * afterwards, so the COM caller sees the converted error.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
    internal class IPMSDataLoadSaveImpl : IPMSDataLoadSave
    {
        /// <summary>
        /// The object from the constructor; IDataLoadSaveRef re-casts it on every use.
        /// </summary>
        private object pureInnerObject;

        public IPMSDataLoadSaveImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// Null when the wrapped object lacks IDataLoadSave, which each method turns into
        /// FailException.
        /// </summary>
        private IDataLoadSave IDataLoadSaveRef => pureInnerObject as IDataLoadSave;

        /// <summary>
        /// Passes the collection to SaveObjects; forceLoadObjects and loadObjects use the identical
        /// envelope and differ only in the inner call.
        /// </summary>
        void IPMSDataLoadSave.saveObjects(ref Guid iid, IntPtr pIOrderedCollection)
        {
            Exception lastException = null;
            bool entryExitLogFlag = ComUtils.EntryExitLogging("IPMSDataLoadSave");
            try
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataLoadSave.saveObjects");
                }
                // The interface id is checked before the pointer is wrapped, so the raw pointer is
                // only read as an ordered collection after the check.
                ComUtils.CheckGUIDAndThrowException(iid, ComUtils.IPMSOrderedCollectionGuid);
                object pstIOrderedCollection = null;
                pstIOrderedCollection = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIOrderedCollection, "CPMSOrderedCollection");
                if (this.IDataLoadSaveRef != null)
                {
                    // If the wrapper does not implement IList, the as cast hands null to
                    // SaveObjects rather than failing here.
                    this.IDataLoadSaveRef.SaveObjects(pstIOrderedCollection as System.Collections.IList);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataLoadSaveRef or IPMSDataLoadSaveRef");
                }
            }
            catch (Exception ex)
            {
                // Holding the converted exception lets LogExit record it before the method
                // rethrows.
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataLoadSave.saveObjects", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Calls ForceLoadObjects with the same GUID check and IList conversion as saveObjects.
        /// </summary>
        void IPMSDataLoadSave.forceLoadObjects(ref Guid iid, IntPtr pIOrderedCollection)
        {
            Exception lastException = null;
            bool entryExitLogFlag = ComUtils.EntryExitLogging("IPMSDataLoadSave");
            try
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataLoadSave.forceLoadObjects");
                }
                ComUtils.CheckGUIDAndThrowException(iid, ComUtils.IPMSOrderedCollectionGuid);
                object pstIOrderedCollection = null;
                pstIOrderedCollection = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIOrderedCollection, "CPMSOrderedCollection");
                if (this.IDataLoadSaveRef != null)
                {
                    this.IDataLoadSaveRef.ForceLoadObjects(pstIOrderedCollection as System.Collections.IList);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataLoadSaveRef or IPMSDataLoadSaveRef");
                }
            }
            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataLoadSave.forceLoadObjects", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Calls LoadObjects; logging and error handling follow saveObjects step for step.
        /// </summary>
        void IPMSDataLoadSave.loadObjects(ref Guid iid, IntPtr pIOrderedCollection)
        {
            Exception lastException = null;
            bool entryExitLogFlag = ComUtils.EntryExitLogging("IPMSDataLoadSave");
            try
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataLoadSave.loadObjects");
                }
                ComUtils.CheckGUIDAndThrowException(iid, ComUtils.IPMSOrderedCollectionGuid);
                object pstIOrderedCollection = null;
                pstIOrderedCollection = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIOrderedCollection, "CPMSOrderedCollection");
                if (this.IDataLoadSaveRef != null)
                {
                    this.IDataLoadSaveRef.LoadObjects(pstIOrderedCollection as System.Collections.IList);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataLoadSaveRef or IPMSDataLoadSaveRef");
                }
            }
            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataLoadSave.loadObjects", lastException);
                }
            }

            if (lastException != null)
            {
                // Rethrown only after the exit log, so a failed load is logged before the COM
                // caller sees it.
                throw lastException;
            }
        }
    }
}
