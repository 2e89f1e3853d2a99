/*
 * Exposes a .NET DataRepositoryObjectTypeNotifier to COM as IPMSDataRepositoryObjectTypeNotify. It
 * turns the three COM callbacks for deleted, updated and created data into calls on the notifier's
 * DataDeletedOfObjectTypeEvent, DataUpdatedOfObjectTypeEvent and DataCreatedOfObjectTypeEvent
 * methods. These are the same three event methods that the events adapter passes as handlers. Each
 * callback forwards objectType and the pROIDs array in the same optional entry and exit logging,
 * and failures are converted by ComUtils.ParseException and thrown after the exit log.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Utilities.DataAccess;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{

    internal class IPMSDataRepositoryObjectTypeNotifyImpl :IPMSDataRepositoryObjectTypeNotify
    {
        /// <summary>
        /// Used for the logging switch lookup and as the prefix of the logged callback names.
        /// </summary>
        private const string COMINTERFACE_NAME = "IPMSDataRepositoryObjectTypeNotify";

        /// <summary>
        /// Set only by the constructor and read only through the casting property.
        /// </summary>
        private object pureInnerObject;

        public IPMSDataRepositoryObjectTypeNotifyImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        private DataRepositoryObjectTypeNotifier IDataRepositoryObjectTypeNotifyRef
        {
            // The cast is to the concrete DataRepositoryObjectTypeNotifier class, not to an
            // interface, so an inner object of any other class yields null.
            get { return (this.pureInnerObject) as DataRepositoryObjectTypeNotifier; }
        }


        #region IPMSDataRepositoryObjectTypeNotify Members

        /// <param name="n">see PMSAPI documentation for details</param>
        /// <param name="pROIDs">see PMSAPI documentation for details</param>
        /// <param name="objectType">see PMSAPI documentation for details</param>
        void IPMSDataRepositoryObjectTypeNotify.onDataDeleted(string objectType, int n, string[] pROIDs)
        {


            Exception localException = null;
            // Captured once per callback, so the entry log and the exit log stay consistent within
            // one call.
            bool localEntryExitLoggingVariable = ComUtils.EntryExitLogging(COMINTERFACE_NAME);

            try
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".onDataDeleted");
                // Runs the notifier's deleted method directly, so its handlers execute inside this
                // COM call. Their exceptions are caught below and reach the COM side only as what
                // ParseException returns.
                IDataRepositoryObjectTypeNotifyRef.DataDeletedOfObjectTypeEvent(objectType, pROIDs);

            }
            catch (Exception e)
            {
                localException = ComUtils.ParseException(e);
            }
            finally
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".onDataDeleted", localException);

            }
            // Thrown after the exit log has been written.
            if (localException != null)
                throw localException;
        }

        /// <param name="n">see PMSAPI documentation for details</param>
        /// <param name="pROIDs">see PMSAPI documentation for details</param>
        /// <param name="objectType">see PMSAPI documentation for details</param>
        void IPMSDataRepositoryObjectTypeNotify.onDataUpdated(string objectType, int n, string[] pROIDs)
        {


            Exception localException = null;
            bool localEntryExitLoggingVariable = ComUtils.EntryExitLogging(COMINTERFACE_NAME);

            try
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".onDataUpdated");
                // objectType and pROIDs are passed as they were received; this adapter does not
                // check or filter them.
                IDataRepositoryObjectTypeNotifyRef.DataUpdatedOfObjectTypeEvent(objectType, pROIDs);

            }
            catch (Exception e)
            {
                // Handler failures during an update notification are converted here, in the same
                // way as for the other callbacks.
                localException = ComUtils.ParseException(e);
            }
            finally
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".onDataUpdated", localException);

            }
            if (localException != null)
                throw localException;
        }

        /// <param name="n">see PMSAPI documentation for details</param>
        /// <param name="pROIDs">see PMSAPI documentation for details</param>
        /// <param name="objectType">see PMSAPI documentation for details</param>
        void IPMSDataRepositoryObjectTypeNotify.onDataCreated(string objectType, int n, string[] pROIDs)
        {


            Exception localException = null;
            bool localEntryExitLoggingVariable = ComUtils.EntryExitLogging(COMINTERFACE_NAME);

            try
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".onDataCreated");
                // Created callbacks go to DataCreatedOfObjectTypeEvent; each COM callback maps to
                // exactly one notifier method.
                IDataRepositoryObjectTypeNotifyRef.DataCreatedOfObjectTypeEvent(objectType, pROIDs);

            }
            catch (Exception e)
            {
                localException = ComUtils.ParseException(e);
            }
            finally
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".onDataCreated", localException);

            }
            // Null here means the notifier's created method returned normally.
            if (localException != null)
                throw localException;
        }

        #endregion

    }
}
