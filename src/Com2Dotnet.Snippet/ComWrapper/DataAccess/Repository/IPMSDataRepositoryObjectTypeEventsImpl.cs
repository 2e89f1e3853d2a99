/*
 * Adapts a .NET IDataRepositoryObjectTypeEvents object so that COM callers can add and remove
 * created, updated and deleted handlers for one object type at a time. Each of the six methods
 * follows the same sequence. It writes an optional entry log, checks riid against the repository
 * notify GUID, and wraps the raw pIUnk pointer as an IDataRepositoryObjectTypeNotify. It then
 * calls the inner object and passes one of the wrapper's three event methods as the handler. Any
 * exception is converted by ComUtils.ParseException, the exit log is written, and only then is the
 * converted exception thrown back to the COM caller.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using ComDataRepository = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
    /// <summary>
    /// The members are explicit interface implementations, so they can be reached only through a
    /// reference of the COM interface type, not through a reference typed as this class.
    /// </summary>
    internal class IPMSDataRepositoryObjectTypeEventsImpl : ComDataRepository.IPMSDataRepositoryObjectTypeEvents
    {
        /// <summary>
        /// Used both to ask ComUtils whether entry and exit logging is on and as the prefix of each
        /// logged method name, for example
        /// "IPMSDataRepositoryObjectTypeEvents.addDataObjectTypeCreatedEventHandler".
        /// </summary>
        private const string COMINTERFACE_NAME = "IPMSDataRepositoryObjectTypeEvents";

        /// <summary>
        /// Kept as object and cast on each use; it is set only in the constructor and never
        /// reassigned.
        /// </summary>
        private object pureInnerObject;

        /// <summary>
        /// No type check is made here, so a passedObject of the wrong type shows up only when a
        /// method reads IDataRepositoryObjectTypeEventsRef.
        /// </summary>
        public IPMSDataRepositoryObjectTypeEventsImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        private IDataRepositoryObjectTypeEvents IDataRepositoryObjectTypeEventsRef
        {
            // The as-cast yields null instead of throwing when the inner object does not implement
            // IDataRepositoryObjectTypeEvents.
            get { return pureInnerObject as IDataRepositoryObjectTypeEvents; }
        }

        #region IPMSDataRepositoryObjectTypeEvents Members

        /// <param name="riid">see PMSAPI documentation for details</param>
        /// <param name="pIUnk">see PMSAPI documentation for details</param>
        /// <param name="objectType">see PMSAPI documentation for details</param>
        void ComDataRepository.IPMSDataRepositoryObjectTypeEvents.removeDataObjectTypeDeletedEventHandler(ref Guid riid,
                                                                                                          IntPtr pIUnk,
                                                                                                          string objectType)
        {


            // Holds the converted failure so that it can be thrown after the finally block has
            // logged the exit; it stays null on success.
            Exception localException = null;
            // Read once before the try, so the entry log and the exit log are either both written
            // or both skipped, whatever EntryExitLogging would return later in the call.
            bool localEntryExitLoggingVariable = ComUtils.EntryExitLogging(COMINTERFACE_NAME);

            try
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".removeDataObjectTypeDeletedEventHandler");
                // riid is checked before pIUnk is touched, so if this check throws, no wrapper is
                // built and the inner object is not called.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid);
                // Wraps the raw COM pointer under the "CPMSDataRepositoryNotifyObject" class name
                // and casts the result with as, so a wrapper that is not an
                // IDataRepositoryObjectTypeNotify comes back as null rather than throwing here.
                var handler = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIUnk,
                                                                            "CPMSDataRepositoryNotifyObject") as
                            IDataRepositoryObjectTypeNotify;
                // The method group becomes a delegate whose target is the wrapper for pIUnk. This
                // removal names DataDeletedOfObjectTypeEvent, the same method that
                // addDataObjectTypeDeletedEventHandler registers, so the deleted pair stays
                // matched by method.
                IDataRepositoryObjectTypeEventsRef.RemoveDataObjectTypeDeletedEventHandler(objectType,
                                                                                           handler.
                                                                                               DataDeletedOfObjectTypeEvent);
                
            }
            catch (Exception e)
            {
                // Any failure, including one from the GUID check or the wrapper factory, is
                // replaced by whatever ParseException returns instead of being rethrown as it was
                // caught.
                localException = ComUtils.ParseException(e);
            }
            finally
            {
                // The exit is logged together with the converted exception, or with null on
                // success, before anything is thrown.
                if (localEntryExitLoggingVariable)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".removeDataObjectTypeDeletedEventHandler", localException);

            }
            // Because the throw comes after the finally block, the caller receives the converted
            // exception, and its stack trace starts at this throw statement.
            if (localException != null)
                throw localException;
        }

        /// <param name="riid">see PMSAPI documentation for details</param>
        /// <param name="pIUnk">see PMSAPI documentation for details</param>
        /// <param name="objectType">see PMSAPI documentation for details</param>
        void ComDataRepository.IPMSDataRepositoryObjectTypeEvents.addDataObjectTypeDeletedEventHandler(ref Guid riid,
                                                                                                       IntPtr pIUnk,
                                                                                                       string objectType)
        {


            // Same failure slot as in the other methods: null means success, and any other value
            // is thrown once logging has finished.
            Exception localException = null;
            bool localEntryExitLoggingVariable = ComUtils.EntryExitLogging(COMINTERFACE_NAME);

            try
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".addDataObjectTypeDeletedEventHandler");
                // The add methods expect the same notify GUID as the remove methods: every one of
                // the six expects pIUnk to be a repository notify object, whatever kind of event
                // it registers.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid);
                // The wrapper is built freshly from pIUnk on every call; this class keeps no table
                // of handlers of its own between add and remove.
                var handler = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIUnk,
                                                                            "CPMSDataRepositoryNotifyObject") as
                            IDataRepositoryObjectTypeNotify;
                // Registers DataDeletedOfObjectTypeEvent for objectType. A later
                // removeDataObjectTypeDeletedEventHandler call with the same objectType and
                // pointer passes the same event method on a wrapper for that pointer.
                IDataRepositoryObjectTypeEventsRef.AddDataObjectTypeDeletedEventHandler(objectType,
                                                                                        handler.DataDeletedOfObjectTypeEvent);

            }
            catch (Exception e)
            {
                // Conversion happens inside the catch so that the finally block can log the
                // converted exception rather than the raw one.
                localException = ComUtils.ParseException(e);
            }
            finally
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".addDataObjectTypeDeletedEventHandler", localException);

            }
            // Rethrown only after the exit log, so a failing add still leaves a complete entry and
            // exit pair in the log.
            if (localException != null)
                throw localException;
        }

        /// <param name="riid">see PMSAPI documentation for details</param>
        /// <param name="pIUnk">see PMSAPI documentation for details</param>
        /// <param name="objectType">see PMSAPI documentation for details</param>
        void ComDataRepository.IPMSDataRepositoryObjectTypeEvents.removeDataObjectTypeUpdatedEventHandler(ref Guid riid,
                                                                                                          IntPtr pIUnk,
                                                                                                          string objectType)
        {


            Exception localException = null;
            bool localEntryExitLoggingVariable = ComUtils.EntryExitLogging(COMINTERFACE_NAME);

            try
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".removeDataObjectTypeUpdatedEventHandler");
                // A riid that does not match IPMSDataRepositoryObjectTypeNotifyGuid fails here,
                // before the inner object's updated handlers are touched.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid);
                // Uses the same wrapper class name as the other five methods; only the event
                // method taken from the wrapper differs between them.
                var handler = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIUnk,
                                                                            "CPMSDataRepositoryNotifyObject") as
                            IDataRepositoryObjectTypeNotify;
                // The updated pair routes to DataUpdatedOfObjectTypeEvent. Naming another event
                // method here would unregister a handler the matching add never registered.
                IDataRepositoryObjectTypeEventsRef.RemoveDataObjectTypeUpdatedEventHandler(objectType,
                                                                                           handler.DataUpdatedOfObjectTypeEvent);

            }
            catch (Exception e)
            {
                // Any exception from the inner removal ends up here and is converted like every
                // other failure.
                localException = ComUtils.ParseException(e);
            }
            finally
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".removeDataObjectTypeUpdatedEventHandler", localException);

            }
            // The converted exception is thrown only after the exit log, as in every method of
            // this class.
            if (localException != null)
                throw localException;
        }

        /// <param name="riid">see PMSAPI documentation for details</param>
        /// <param name="pIUnk">see PMSAPI documentation for details</param>
        /// <param name="objectType">see PMSAPI documentation for details</param>
        void ComDataRepository.IPMSDataRepositoryObjectTypeEvents.addDataObjectTypeUpdatedEventHandler(ref Guid riid,
                                                                                                       IntPtr pIUnk,
                                                                                                       string objectType)
        {


            Exception localException = null;
            bool localEntryExitLoggingVariable = ComUtils.EntryExitLogging(COMINTERFACE_NAME);

            try
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".addDataObjectTypeUpdatedEventHandler");
                // The check comes first, so a wrong riid stops the call before pIUnk is wrapped.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid);
                var handler = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIUnk,
                                                                            "CPMSDataRepositoryNotifyObject") as
                            IDataRepositoryObjectTypeNotify;
                // Registers DataUpdatedOfObjectTypeEvent for objectType, the same method that
                // removeDataObjectTypeUpdatedEventHandler later names for the same pointer.
                IDataRepositoryObjectTypeEventsRef.AddDataObjectTypeUpdatedEventHandler(objectType,
                                                                                        handler.DataUpdatedOfObjectTypeEvent);

            }
            catch (Exception e)
            {
                localException = ComUtils.ParseException(e);
            }
            finally
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".addDataObjectTypeUpdatedEventHandler", localException);

            }
            if (localException != null)
                throw localException;
        }

        /// <param name="riid">see PMSAPI documentation for details</param>
        /// <param name="pIUnk">see PMSAPI documentation for details</param>
        /// <param name="objectType">see PMSAPI documentation for details</param>
        void ComDataRepository.IPMSDataRepositoryObjectTypeEvents.removeDataObjectTypeCreatedEventHandler(ref Guid riid,
                                                                                                          IntPtr pIUnk,
                                                                                                          string objectType)
        {


            Exception localException = null;
            bool localEntryExitLoggingVariable = ComUtils.EntryExitLogging(COMINTERFACE_NAME);

            try
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".removeDataObjectTypeCreatedEventHandler");
                // As in the other methods, the GUID check runs before the pointer is wrapped.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid);
                var handler = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIUnk,
                                                                            "CPMSDataRepositoryNotifyObject") as
                            IDataRepositoryObjectTypeNotify;
                // The created pair uses DataCreatedOfObjectTypeEvent, so created, updated and
                // deleted subscriptions for one pointer stay separate from each other.
                IDataRepositoryObjectTypeEventsRef.RemoveDataObjectTypeCreatedEventHandler(objectType,
                                                                                           handler.
                                                                                               DataCreatedOfObjectTypeEvent);

            }
            catch (Exception e)
            {
                localException = ComUtils.ParseException(e);
            }
            finally
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".removeDataObjectTypeCreatedEventHandler", localException);

            }
            if (localException != null)
                throw localException;
        }

        /// <param name="riid">see PMSAPI documentation for details</param>
        /// <param name="pIUnk">see PMSAPI documentation for details</param>
        /// <param name="objectType">see PMSAPI documentation for details</param>
        void ComDataRepository.IPMSDataRepositoryObjectTypeEvents.addDataObjectTypeCreatedEventHandler(ref Guid riid,
                                                                                                       IntPtr pIUnk,
                                                                                                       string objectType)
        {


            Exception localException = null;
            bool localEntryExitLoggingVariable = ComUtils.EntryExitLogging(COMINTERFACE_NAME);

            try
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".addDataObjectTypeCreatedEventHandler");
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid);
                var handler = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIUnk,
                                                                            "CPMSDataRepositoryNotifyObject") as
                            IDataRepositoryObjectTypeNotify;
                // Registers DataCreatedOfObjectTypeEvent for objectType;
                // removeDataObjectTypeCreatedEventHandler must be called with the same objectType
                // to address this registration.
                IDataRepositoryObjectTypeEventsRef.AddDataObjectTypeCreatedEventHandler(objectType,
                                                                                        handler.DataCreatedOfObjectTypeEvent);

            }
            catch (Exception e)
            {
                localException = ComUtils.ParseException(e);
            }
            finally
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".addDataObjectTypeCreatedEventHandler", localException);

            }
            // Null here means the inner add returned normally.
            if (localException != null)
                throw localException;
        }
        #endregion



    }
}
