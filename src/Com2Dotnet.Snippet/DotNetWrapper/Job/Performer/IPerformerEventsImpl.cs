/*
 * Exposes performer notifications from a wrapped COM object as the .NET event PerformerChanged.
 * The first subscription creates a PerformerComToDotnetListener for the object and the performer
 * notify id and passes it to PureDotnetWrapperFactory.CacheNotifyListener. Later subscriptions
 * only combine their handler into that listener's delegate. Removing a handler takes it out of the
 * delegate and, once CanUnadvise reports true, unadvises the listener and clears it. Both
 * accessors run under lock(this), log entry and exit, and rethrow the converted exception after
 * the exit log.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job.Performer
{
    /// <summary>
    /// Interface to handle Event subscriptions.
    /// </summary>
    internal class IPerformerEventsImpl : IPerformerEvents, IDotnetWrapper
    {
        /// <summary>
        /// COM object handed to the listener on first subscription; this class makes no calls on it
        /// directly.
        /// </summary>
        private object comExternObject;
        /// <summary>
        /// Null before the first subscription and after unadvising; touched only under lock(this).
        /// </summary>
        private PerformerComToDotnetListener performerNotify;

        public IPerformerEventsImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

        /// <summary>
        /// Event for IPerformerEvents.changed
        /// </summary>
        public event PerformerEventHandler PerformerChanged
        {
            add
            {
                Exception theException = null;
                // The entry log is written before the try, so a failure while logging it is
                // neither converted nor exit-logged.
                var entryExitLogging = ComUtils.EntryExitLogging("IPerformerEvents");
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
                        $"IPerformerEvents.{nameof(PerformerChanged)}");
                }
                try
                {
                    // Holding the lock across check, creation and combine keeps concurrent
                    // subscribers from creating a second listener.
                    lock (this)
                    {
                        if (performerNotify == null)
                        {
                            // create a com to .net listener for IPerformer dedicated to this Imp only
                            performerNotify = new PerformerComToDotnetListener(comExternObject, ComUtils.IPMSPerformerNotifyGuid);
                            // Passes the new listener together with this wrapper to the factory
                            // cache.
                            PureDotnetWrapperFactory.CacheNotifyListener(performerNotify, this);
                        }

                        // With no current delegate, Combine returns value itself; a handler added
                        // twice is invoked twice.
                        performerNotify.PerformerEventDelegate = (PerformerEventHandler)
                            System.Delegate.Combine(performerNotify.PerformerEventDelegate, value);
                    }  // lock
                }
                catch (Exception exception)
                {
                    theException = ComUtils.ParseException(exception);
                }
                finally
                {
                    if (entryExitLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                            $"IPerformerEvents.{nameof(PerformerChanged)}", theException);
                    }
                }
                // Throw the exception.
                if (theException != null)
                    throw theException;
            }
            remove
            {
                Exception theException = null;
                var entryExitLogging = ComUtils.EntryExitLogging("IPerformerEvents");
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
                        $"IPerformerEvents.{nameof(PerformerChanged)}");
                }
                try
                {
                    lock (this)
                    {
                        // Nothing was ever subscribed; the return still runs finally, so the exit
                        // log is written.
                        if (performerNotify == null)
                            return;
                        // Remove drops the last occurrence of value, yields null once no handlers
                        // remain, and leaves the list unchanged for an unknown handler.
                        performerNotify.PerformerEventDelegate = (PerformerEventHandler)
                            System.Delegate.Remove(performerNotify.PerformerEventDelegate, value);

                        // Check to remove the NotifyListener
                        if (performerNotify
                            .CanUnadvise())
                        {
                            // After unadvising, the field is cleared so the next add starts a new
                            // listener.
                            PureDotnetWrapperFactory.UnadviseNotifyListener(performerNotify);
                            performerNotify = null;
                        }
                    }  // lock
                }
                catch (Exception exception)
                {
                    theException = ComUtils.ParseException(exception);
                }
                finally
                {
                    if (entryExitLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                            $"IPerformerEvents.{nameof(PerformerChanged)}", theException);
                    }
                }
                // Throw the exception.
                if (theException != null)
                    throw theException;
            }
        }
    }
}
