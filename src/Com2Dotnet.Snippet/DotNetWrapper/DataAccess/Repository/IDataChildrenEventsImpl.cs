/*
 * Bridges one COM source of data-children notifications to three .NET events: created, updated and
 * deleted. All three events share a single listener object. Whichever add runs first creates that
 * listener under a lock and registers it with PureDotnetWrapperFactory together with this wrapper.
 * Each add or remove then combines or removes the handler on the listener's matching delegate. A
 * remove that leaves the listener able to unadvise hands it back to the factory and clears the
 * field, so a later add builds a new listener. When logging is enabled, each accessor logs entry
 * and exit, and it rethrows any converted exception only after the exit log.
 */
using System;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    /// <summary>Implements IDataChildrenEvents</summary>
    /// \ingroup WrappersDataAccess
    internal class IDataChildrenEventsImpl : IDataChildrenEvents, IDotnetWrapper
    {
        /// <summary>
        /// The COM-side object passed to the constructor; it is kept unchanged and is used only as
        /// the source when a listener is created.
        /// </summary>
        private Object comExternObject;
        /// <summary>
        /// Shared by all three events and null whenever no listener is active; it is created on the
        /// first add of any event and set back to null once it reports it can be unadvised, always
        /// under lock (this).
        /// </summary>
        DataChildrenComToDotnetListener dataChildrenNotifyListener;

        /// <summary>Constructor</summary>
        public IDataChildrenEventsImpl(Object passedObject)
        {
            comExternObject = passedObject;
        }

        /// <summary>Notifies when children objects are created</summary>
        public event DataChildrenEventHandler DataChildrenCreated
        {
            add
            {
                Exception exception = null;
                // The flag is read once into a local, so LogEntry and LogExit are both decided by
                // the same value even if the setting changes while the accessor runs.
                bool entryExitLogging = ComUtils.EntryExitLogging("IDataChildrenEvents");
                if (entryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataChildrenEvents.DataChildrenCreated");

                try
                {
                    // Locking on this serialises every add and remove of all three events, so two
                    // first subscribers cannot both create a listener, and the null check and
                    // reset stay consistent.
                    lock (this)
                    {
                        if (dataChildrenNotifyListener == null)
                        {
                            // Created only when no listener exists; since the field is shared, the
                            // first add of any of the three events creates it, and later adds to
                            // any event reuse it.
                            dataChildrenNotifyListener = new DataChildrenComToDotnetListener(comExternObject, ComUtils.IPMSDataChildrenNotifyGuid);
                            // The listener is registered with the factory, together with this
                            // wrapper, before any handler is attached to it.
                            PureDotnetWrapperFactory.CacheNotifyListener(dataChildrenNotifyListener, this);
                        }
                        // Delegate.Combine appends to the invocation list, so adding the same
                        // handler twice makes it run twice per notification; a null value leaves
                        // the list as it was.
                        dataChildrenNotifyListener.DataChildrenCreatedEventDelegate = (DataChildrenEventHandler)Delegate.Combine(dataChildrenNotifyListener.DataChildrenCreatedEventDelegate, value);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is converted and kept rather than thrown here, so the exit log
                    // in finally can record it before it is rethrown below.
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataChildrenEvents.DataChildrenCreated", exception);
                }
                // Thrown only after finally has logged the exit; the caller sees the converted
                // exception, not the original one.
                if (exception != null) throw exception;
            }
            remove
            {
                Exception exception = null;
                bool entryExitLogging = ComUtils.EntryExitLogging("IDataChildrenEvents");
                if (entryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataChildrenEvents.DataChildrenCreated");

                try
                {
                    lock (this)
                    {
                        // With no listener there is nothing to detach from; this return still
                        // passes through finally, so the exit is logged with no exception.
                        if (dataChildrenNotifyListener == null)
                            return;
                        // Delegate.Remove drops the last occurrence of this handler: if it was
                        // added twice, one copy stays, and a handler that was never added leaves
                        // the list unchanged.
                        dataChildrenNotifyListener.DataChildrenCreatedEventDelegate = (DataChildrenEventHandler)Delegate.Remove(dataChildrenNotifyListener.DataChildrenCreatedEventDelegate, value);
                        // Checked after every removal from any of the three events, because one
                        // listener serves them all; only when it reports true is it released, so
                        // removing the last created handler alone does not free it.
                        if (dataChildrenNotifyListener.CanUnadvise())
                        {
                            PureDotnetWrapperFactory.UnadviseNotifyListener(dataChildrenNotifyListener);
                            // Clearing the field makes the next add of any event create and
                            // register a fresh listener instead of reusing the unadvised one.
                            dataChildrenNotifyListener = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataChildrenEvents.DataChildrenCreated", exception);
                }
                if (exception != null) throw exception;
            }
        }

        /// <summary>Notifies when children objects are updated</summary>
        public event DataChildrenEventHandler DataChildrenUpdated
        {
            add
            {
                Exception exception = null;
                bool entryExitLogging = ComUtils.EntryExitLogging("IDataChildrenEvents");
                if (entryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataChildrenEvents.DataChildrenUpdated");

                try
                {
                    lock (this)
                    {
                        if (dataChildrenNotifyListener == null)
                        {
                            dataChildrenNotifyListener = new DataChildrenComToDotnetListener(comExternObject, ComUtils.IPMSDataChildrenNotifyGuid);
                            PureDotnetWrapperFactory.CacheNotifyListener(dataChildrenNotifyListener, this);
                        }
                        // Same path as DataChildrenCreated, except the handler goes on the
                        // listener's updated delegate; the listener may already exist from a
                        // created or deleted subscription.
                        dataChildrenNotifyListener.DataChildrenUpdatedEventDelegate = (DataChildrenEventHandler)Delegate.Combine(dataChildrenNotifyListener.DataChildrenUpdatedEventDelegate, value);
                    }
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataChildrenEvents.DataChildrenUpdated", exception);
                }
                if (exception != null) throw exception;
            }
            remove
            {
                Exception exception = null;
                bool entryExitLogging = ComUtils.EntryExitLogging("IDataChildrenEvents");
                if (entryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataChildrenEvents.DataChildrenUpdated");

                try
                {
                    lock (this)
                    {
                        if (dataChildrenNotifyListener == null)
                            return;
                        // Only the updated delegate changes here; handlers on the created and
                        // deleted delegates of the same listener stay attached.
                        dataChildrenNotifyListener.DataChildrenUpdatedEventDelegate = (DataChildrenEventHandler)Delegate.Remove(dataChildrenNotifyListener.DataChildrenUpdatedEventDelegate, value);
                        if (dataChildrenNotifyListener.CanUnadvise())
                        {
                            PureDotnetWrapperFactory.UnadviseNotifyListener(dataChildrenNotifyListener);
                            dataChildrenNotifyListener = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataChildrenEvents.DataChildrenUpdated", exception);
                }
                if (exception != null) throw exception;
            }
        }

        /// <summary>Notifies when children objects are deleted</summary>
        public event DataChildrenEventHandler DataChildrenDeleted
        {
            add
            {
                Exception exception = null;
                bool entryExitLogging = ComUtils.EntryExitLogging("IDataChildrenEvents");
                if (entryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataChildrenEvents.DataChildrenDeleted");

                try
                {
                    lock (this)
                    {
                        if (dataChildrenNotifyListener == null)
                        {
                            dataChildrenNotifyListener = new DataChildrenComToDotnetListener(comExternObject, ComUtils.IPMSDataChildrenNotifyGuid);
                            PureDotnetWrapperFactory.CacheNotifyListener(dataChildrenNotifyListener, this);
                        }
                        // Same path as the other two events, with the handler stored on the
                        // listener's deleted delegate.
                        dataChildrenNotifyListener.DataChildrenDeletedEventDelegate = (DataChildrenEventHandler)Delegate.Combine(dataChildrenNotifyListener.DataChildrenDeletedEventDelegate, value);
                    }
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataChildrenEvents.DataChildrenDeleted", exception);
                }
                if (exception != null) throw exception;
            }
            remove
            {
                Exception exception = null;
                bool entryExitLogging = ComUtils.EntryExitLogging("IDataChildrenEvents");
                if (entryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataChildrenEvents.DataChildrenDeleted");

                try
                {
                    lock (this)
                    {
                        if (dataChildrenNotifyListener == null)
                            return;
                        // Removal is followed by the same shared CanUnadvise check, so the last
                        // remove of any event may be the one that unadvises the listener.
                        dataChildrenNotifyListener.DataChildrenDeletedEventDelegate = (DataChildrenEventHandler)Delegate.Remove(dataChildrenNotifyListener.DataChildrenDeletedEventDelegate, value);
                        if (dataChildrenNotifyListener.CanUnadvise())
                        {
                            PureDotnetWrapperFactory.UnadviseNotifyListener(dataChildrenNotifyListener);
                            dataChildrenNotifyListener = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataChildrenEvents.DataChildrenDeleted", exception);
                }
                if (exception != null) throw exception;
            }
        }
    }
}
