/*
 * Exposes the repository's created, updated and deleted notifications as .NET events over a
 * wrapped COM object, and routes every subscription through one shared
 * DataRepositoryComToDotnetListener. The first add on any of the three events creates that
 * listener for the wrapped object and registers it with PureDotnetWrapperFactory together with
 * this wrapper. Each later add or remove only changes the listener's delegate for the matching
 * event. A remove hands the listener back to the factory and clears the field once the listener's
 * CanUnadvise check passes, so the next add builds a fresh one. All six accessors share the same
 * logging, locking and exception-translation steps.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;using System;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    /// <summary>
    /// Wrapper class for Interface - 'IDataRepositoryEvents'
    /// This interface represents the connection point interface for receiving events from IDataRepository interface.
    /// </summary> 
    internal class IDataRepositoryEventsImpl : IDataRepositoryEvents, Private.Interfaces.Utilities.Wrapper.IDotnetWrapper
    {
        /// <summary>
        /// External object that is being wrapped.
        /// </summary>
        private object comExternObject = null;
        /// <summary>
        /// Type - DataRepositoryComToDotnetListener
        /// Holds notify listener object.
        /// </summary>
        private DataRepositoryComToDotnetListener repositoryNotifyListener = null;
        /// <summary>
        /// The passed object is stored as given and is first used when a handler is added, where it
        /// is handed to the listener's constructor as the source to listen on.
        /// </summary>
        public IDataRepositoryEventsImpl(Object passedObject)
        {
            comExternObject = passedObject;
        }
        /// <summary>
        /// This method can be called to specify whether an item has been created.
        /// </summary>
        public event DataRepositoryEventHandler DataCreated
        {
            // Subscribing here creates the shared listener if none exists, so a listener created
            // for DataCreated also serves handlers later added to DataUpdated or DataDeleted.
            add
            {
                Exception exceptionParsed = null;

                // Logging is decided once per call under the interface name, so LogEntry and
                // LogExit are either both written or both skipped for this call.
                bool entryExitInd = ComUtils.EntryExitLogging("IDataRepositoryEvents");
                if (entryExitInd)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryEvents.DataCreated");
                }

                try
                {
                    // Locking on this serializes all six accessors, which read and replace the
                    // same listener field; without it two first subscriptions running together
                    // could each create and cache a listener, and one of them would be
                    // overwritten.
                    lock (this)
                    {
                        if (repositoryNotifyListener == null)
                        {
                            repositoryNotifyListener = new DataRepositoryComToDotnetListener(comExternObject, ComUtils.IPMSDataRepositoryNotifyGuid);
                            // The listener is cached with this wrapper before any handler is
                            // attached, and the remove path hands this same object back through
                            // UnadviseNotifyListener.
                            PureDotnetWrapperFactory.CacheNotifyListener(repositoryNotifyListener, this);
                        }
                        repositoryNotifyListener.DataRepositoryDataCreatedEventDelegate += value;
                    }
                }
                catch (Exception e)
                {
                    // Any failure, including one from the listener constructor or the factory, is
                    // converted by ParseException and held, so that LogExit can record it.
                    exceptionParsed = ComUtils.ParseException(e);
                }
                finally
                {
                    if (entryExitInd)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryEvents.DataCreated", exceptionParsed);
                    }
                }
                // The rethrow comes after finally, so callers receive the parsed exception rather
                // than the original one, and only after the exit log has been written.
                if (exceptionParsed != null)
                {
                    throw exceptionParsed;
                }
            }
            // Removing a handler detaches it from the created delegate and may release the shared
            // listener, which is rebuilt on the next add.
            remove
            {
                Exception exceptionParsed = null;

                bool entryExitInd = ComUtils.EntryExitLogging("IDataRepositoryEvents");
                if (entryExitInd)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryEvents.DataCreated");
                }

                try
                {
                    lock (this)
                    {
                        // The early return sits inside try, so finally still runs and the exit log
                        // is written even when there is nothing to detach.
                        if (repositoryNotifyListener == null)
                            return;
                        repositoryNotifyListener.DataRepositoryDataCreatedEventDelegate -= value;
                        // This check runs after every removal, including removal of a handler that
                        // was never added, and the shared listener is released only when
                        // CanUnadvise allows it.
                        if (repositoryNotifyListener.CanUnadvise())
                        {
                            PureDotnetWrapperFactory.UnadviseNotifyListener(repositoryNotifyListener);
                            // Clearing the field makes the next add on any of the three events
                            // create and cache a new listener instead of reusing the unadvised
                            // one.
                            repositoryNotifyListener = null;
                        }
                    }
                }
                catch (Exception e)
                {
                    exceptionParsed = ComUtils.ParseException(e);
                }
                finally
                {
                    if (entryExitInd)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryEvents.DataCreated", exceptionParsed);
                    }
                }
                if (exceptionParsed != null)
                {
                    throw exceptionParsed;
                }
            }
        }
        /// <summary>
        /// This method can be called to specify whether an item has been updated.
        /// </summary>
        public event DataRepositoryEventHandler DataUpdated
        {
            // Follows the same steps as the DataCreated add, differing only in the logged member
            // name and in the listener delegate the handler joins.
            add
            {
                Exception exceptionParsed = null;

                bool entryExitInd = ComUtils.EntryExitLogging("IDataRepositoryEvents");
                if (entryExitInd)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryEvents.DataUpdated");
                }

                try
                {
                    lock (this)
                    {
                        if (repositoryNotifyListener == null)
                        {
                            repositoryNotifyListener = new DataRepositoryComToDotnetListener(comExternObject, ComUtils.IPMSDataRepositoryNotifyGuid);
                            PureDotnetWrapperFactory.CacheNotifyListener(repositoryNotifyListener, this);
                        }
                        // If the listener already exists from a DataCreated or DataDeleted
                        // subscription, it is reused here and only gains this handler.
                        repositoryNotifyListener.DataRepositoryDataUpdatedEventDelegate += value;
                    }
                }
                catch (Exception e)
                {
                    exceptionParsed = ComUtils.ParseException(e);
                }
                finally
                {
                    if (entryExitInd)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryEvents.DataUpdated", exceptionParsed);
                    }
                }
                if (exceptionParsed != null)
                {
                    throw exceptionParsed;
                }
            }
            // Mirrors the DataCreated remove, detaching from the updated delegate and using the
            // same release rule for the shared listener.
            remove
            {
                Exception exceptionParsed = null;

                bool entryExitInd = ComUtils.EntryExitLogging("IDataRepositoryEvents");
                if (entryExitInd)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryEvents.DataUpdated");
                }

                try
                {
                    lock (this)
                    {
                        if (repositoryNotifyListener == null)
                            return;
                        repositoryNotifyListener.DataRepositoryDataUpdatedEventDelegate -= value;
                        // Handlers still attached to the created or deleted delegates share this
                        // listener, so whether it is released depends on what CanUnadvise reports,
                        // not on this event alone.
                        if (repositoryNotifyListener.CanUnadvise())
                        {
                            PureDotnetWrapperFactory.UnadviseNotifyListener(repositoryNotifyListener);
                            repositoryNotifyListener = null;
                        }
                    }
                }
                catch (Exception e)
                {
                    exceptionParsed = ComUtils.ParseException(e);
                }
                finally
                {
                    if (entryExitInd)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryEvents.DataUpdated", exceptionParsed);
                    }
                }
                // As in the other accessors, the parsed exception is raised only after the exit
                // log.
                if (exceptionParsed != null)
                {
                    throw exceptionParsed;
                }
            }
        }
        /// <summary>
        /// This method can be called to specify whether an item has been deleted.
        /// </summary>
        public event DataRepositoryEventHandler DataDeleted
        {
            // Same steps as the other add accessors, with the handler joining the listener's
            // deleted delegate.
            add
            {
                Exception exceptionParsed = null;

                bool entryExitInd = ComUtils.EntryExitLogging("IDataRepositoryEvents");
                if (entryExitInd)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryEvents.DataDeleted");
                }

                try
                {
                    lock (this)
                    {
                        if (repositoryNotifyListener == null)
                        {
                            repositoryNotifyListener = new DataRepositoryComToDotnetListener(comExternObject, ComUtils.IPMSDataRepositoryNotifyGuid);
                            PureDotnetWrapperFactory.CacheNotifyListener(repositoryNotifyListener, this);
                        }
                        repositoryNotifyListener.DataRepositoryDataDeletedEventDelegate += value;
                    }
                }
                catch (Exception e)
                {
                    exceptionParsed = ComUtils.ParseException(e);
                }
                finally
                {
                    if (entryExitInd)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryEvents.DataDeleted", exceptionParsed);
                    }
                }
                if (exceptionParsed != null)
                {
                    throw exceptionParsed;
                }
            }
            // Same steps as the other remove accessors; a null listener returns without error, so
            // removing from an event that never had a handler is harmless.
            remove
            {
                Exception exceptionParsed = null;

                bool entryExitInd = ComUtils.EntryExitLogging("IDataRepositoryEvents");
                if (entryExitInd)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryEvents.DataDeleted");
                }

                try
                {
                    lock (this)
                    {
                        if (repositoryNotifyListener == null)
                            return;
                        repositoryNotifyListener.DataRepositoryDataDeletedEventDelegate -= value;
                        if (repositoryNotifyListener.CanUnadvise())
                        {
                            PureDotnetWrapperFactory.UnadviseNotifyListener(repositoryNotifyListener);
                            // Once this runs, no handler remains registered for any of the three
                            // events, because all three delegates lived on this one listener.
                            repositoryNotifyListener = null;
                        }
                    }
                }
                catch (Exception e)
                {
                    exceptionParsed = ComUtils.ParseException(e);
                }
                finally
                {
                    if (entryExitInd)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryEvents.DataDeleted", exceptionParsed);
                    }
                }
                if (exceptionParsed != null)
                {
                    throw exceptionParsed;
                }
            }
        }
    }
}
