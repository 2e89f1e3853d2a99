/*
 * Exposes a .NET IDataSinkConnection to COM as IPMSDataSinkConnection, so that COM code can push
 * single data objects or ordered collections, with or without a bulk data cluster, and close the
 * sink. Each push method first checks every interface GUID it receives and wraps each raw pointer
 * through PureDotnetWrapperFactory under a fixed class name. Only after that does it test whether
 * the inner object is an IDataSinkConnection, and it raises FailException naming the inner type
 * when it is not. The wrappers are cast with as to IList, IDataObject or IBulkDataCluster,
 * sequenceNumber and control pass through unchanged, and all failures are converted by
 * ComUtils.ParseException and thrown after the exit log.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using CDataCarrier = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Guid = System.Guid;
using IntPtr = System.IntPtr;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
    internal class IPMSDataSinkConnectionImpl : CDataCarrier.IPMSDataSinkConnection
    {
        /// <summary>
        /// Used for the logging switch lookup and as the prefix of each logged method name.
        /// </summary>
        private const string COMINTERFACE_NAME = "IPMSDataSinkConnection";

        /// <summary>
        /// Set once by the constructor; every method reads it through IDataSinkConnectionRef, and
        /// the failure messages read its runtime type.
        /// </summary>
        private object pureInnerObject;

        public IPMSDataSinkConnectionImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        private IDataSinkConnection IDataSinkConnectionRef
        {
            // Yields null, which every method tests for, when the inner object is not an
            // IDataSinkConnection.
            get { return (this.pureInnerObject) as IDataSinkConnection; }
        }

        #region CDataCarrier.IPMSDataSinkConnection Members

        void CDataCarrier.IPMSDataSinkConnection.closeSinkConnection()
        {


            Exception localException = null;
            bool localEntryExitLoggingVariable = ComUtils.EntryExitLogging(COMINTERFACE_NAME);

            try
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".closeSinkConnection");
                // The property is read again for the call, which is fine because the inner object
                // never changes after construction.
                if (null != IDataSinkConnectionRef)
                {
                    IDataSinkConnectionRef.CloseSinkConnection();
                }
                else
                {
                    // The message carries the inner object's full type name, so the log shows
                    // which object could not act as a sink.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSinkConnectionRef or IPMSDataSinkConnectionRef");
                }

            }
            catch (Exception e)
            {
                localException = ComUtils.ParseException(e);
            }
            finally
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".closeSinkConnection", localException);

            }
            if (localException != null)
                throw localException;
        }

        /// <param name="riid1">see PMSAPI documentation for details</param>
        /// <param name="sequenceNumber">see PMSAPI documentation for details</param>
        /// <param name="pIBulkDataCluster">see PMSAPI documentation for details</param>
        /// <param name="control">see PMSAPI documentation for details</param>
        /// <param name="riid2">see PMSAPI documentation for details</param>
        /// <param name="pIOrderedCollection">see PMSAPI documentation for details</param>
        void CDataCarrier.IPMSDataSinkConnection.pushObjectsWithBulk(ref Guid riid1, IntPtr pIOrderedCollection, int sequenceNumber, int control, ref Guid riid2, IntPtr pIBulkDataCluster)
        {


            Exception localException = null;
            bool localEntryExitLoggingVariable = ComUtils.EntryExitLogging(COMINTERFACE_NAME);

            try
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".pushObjectsWithBulk");
                // GUIDs are checked in parameter order: if riid1 is not IPMSOrderedCollectionGuid,
                // the riid2 check never runs and neither pointer is wrapped.
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSOrderedCollectionGuid);
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSBulkDataClusterGuid);
                // Both variables start as null because ref arguments must be definitely assigned
                // before the call; the code after it reads them as the two wrappers.
                object wrappedIPMSOrderedCollection = null, wrappedIPMSBulkDataCluster = null;
                // Wraps the collection and the bulk cluster in one factory call, under the class
                // names "CPMSOrderedCollection" and "CPMSBulkDataCluster".
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIOrderedCollection, "CPMSOrderedCollection", ref wrappedIPMSOrderedCollection, pIBulkDataCluster, "CPMSBulkDataCluster", ref wrappedIPMSBulkDataCluster);
                // This test comes after wrapping, so wrappers are built even when the inner object
                // turns out not to be a sink.
                if (null != IDataSinkConnectionRef)
                {
                    // The as-casts pass null for a wrapper of another type instead of throwing
                    // here; sequenceNumber and control are forwarded as they were received.
                    IDataSinkConnectionRef.PushObjectsWithBulk(wrappedIPMSOrderedCollection as IList, sequenceNumber, control, wrappedIPMSBulkDataCluster as IBulkDataCluster);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSinkConnectionRef or IPMSDataSinkConnectionRef");
                }

            }
            catch (Exception e)
            {
                // A failed GUID check, a failed wrap, the FailException and any error from the
                // sink all end up here and are converted the same way.
                localException = ComUtils.ParseException(e);
            }
            finally
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".pushObjectsWithBulk", localException);

            }
            if (localException != null)
                throw localException;
        }

        /// <param name="riid">see PMSAPI documentation for details</param>
        /// <param name="sequenceNumber">see PMSAPI documentation for details</param>
        /// <param name="control">see PMSAPI documentation for details</param>
        /// <param name="pIOrderedCollection">see PMSAPI documentation for details</param>
        void CDataCarrier.IPMSDataSinkConnection.pushObjects(ref Guid riid, IntPtr pIOrderedCollection, int sequenceNumber, int control)
        {


            Exception localException = null;
            bool localEntryExitLoggingVariable = ComUtils.EntryExitLogging(COMINTERFACE_NAME);

            try
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".pushObjects");
                // Only one GUID is checked here, because this variant carries no bulk data
                // cluster.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSOrderedCollectionGuid);
                // A single pointer is wrapped with the single-result factory method instead of the
                // paired one used by the bulk variants.
                object wrappedIPMSOrderedCollection = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIOrderedCollection, "CPMSOrderedCollection");
                if (null != IDataSinkConnectionRef)
                {
                    // The collection reaches the sink as an IList, or as null if the wrapper is
                    // not one.
                    IDataSinkConnectionRef.PushObjects(wrappedIPMSOrderedCollection as IList, sequenceNumber, control);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSinkConnectionRef or IPMSDataSinkConnectionRef");
                }

            }
            catch (Exception e)
            {
                // Conversion happens before the finally block runs, so the exit log records the
                // converted exception.
                localException = ComUtils.ParseException(e);
            }
            finally
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".pushObjects", localException);

            }
            if (localException != null)
                throw localException;
        }

        /// <param name="riid1">see PMSAPI documentation for details</param>
        /// <param name="sequenceNumber">see PMSAPI documentation for details</param>
        /// <param name="pIBulkDataCluster">see PMSAPI documentation for details</param>
        /// <param name="control">see PMSAPI documentation for details</param>
        /// <param name="riid2">see PMSAPI documentation for details</param>
        /// <param name="pIDataObject">see PMSAPI documentation for details</param>
        void CDataCarrier.IPMSDataSinkConnection.pushObjectWithBulk(ref Guid riid1, IntPtr pIDataObject, int sequenceNumber, int control, ref Guid riid2, IntPtr pIBulkDataCluster)
        {


            Exception localException = null;
            bool localEntryExitLoggingVariable = ComUtils.EntryExitLogging(COMINTERFACE_NAME);

            try
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".pushObjectWithBulk");
                // Single-object pushes expect IPMSDataObjectGuid for riid1, where the collection
                // variants expect IPMSOrderedCollectionGuid.
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
                // The bulk cluster GUID is checked second, so it is reached only when riid1 has
                // passed.
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSBulkDataClusterGuid);
                object wrappedIPMSDataObject = null, wrappedIPMSBulkDataCluster = null;
                // Wraps the data object under "CPMSDataObject" and the cluster under
                // "CPMSBulkDataCluster" in one factory call.
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIDataObject, "CPMSDataObject", ref wrappedIPMSDataObject, pIBulkDataCluster, "CPMSBulkDataCluster", ref wrappedIPMSBulkDataCluster);
                if (null != IDataSinkConnectionRef)
                {
                    // The object is cast to IDataObject and the cluster to IBulkDataCluster;
                    // either becomes null if its wrapper does not implement that interface.
                    IDataSinkConnectionRef.PushObjectWithBulk(wrappedIPMSDataObject as IDataObject, sequenceNumber, control, wrappedIPMSBulkDataCluster as IBulkDataCluster);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSinkConnectionRef or IPMSDataSinkConnectionRef");
                }

            }
            catch (Exception e)
            {
                // Any failure in the steps above is converted here before the exit log is written.
                localException = ComUtils.ParseException(e);
            }
            finally
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".pushObjectWithBulk", localException);

            }
            if (localException != null)
                throw localException;
        }

        /// <param name="riid">see PMSAPI documentation for details</param>
        /// <param name="sequenceNumber">see PMSAPI documentation for details</param>
        /// <param name="control">see PMSAPI documentation for details</param>
        /// <param name="pIDataObject">see PMSAPI documentation for details</param>
        void CDataCarrier.IPMSDataSinkConnection.pushObject(ref Guid riid, IntPtr pIDataObject, int sequenceNumber, int control)
        {

            Exception localException = null;
            bool localEntryExitLoggingVariable = ComUtils.EntryExitLogging(COMINTERFACE_NAME);

            try
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".pushObject");
                // A riid other than IPMSDataObjectGuid stops the call here, before pIDataObject is
                // wrapped.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // The single data object is wrapped under "CPMSDataObject", the same class name
                // that pushObjectWithBulk uses.
                object wrappedIPMSDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                if (null != IDataSinkConnectionRef)
                {
                    // Forwards the wrapped object as an IDataObject together with sequenceNumber
                    // and control, unchanged.
                    IDataSinkConnectionRef.PushObject(wrappedIPMSDataObject as IDataObject, sequenceNumber, control);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSinkConnectionRef or IPMSDataSinkConnectionRef");
                }

            }
            catch (Exception e)
            {
                localException = ComUtils.ParseException(e);
            }
            finally
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".pushObject", localException);

            }
            // Thrown only after the exit log, as in every other method of this adapter.
            if (localException != null)
                throw localException;
        }

        #endregion

    }
}
