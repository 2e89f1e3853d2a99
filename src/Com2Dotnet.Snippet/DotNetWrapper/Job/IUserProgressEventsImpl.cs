/*
 * Exposes user progress notifications from a wrapped COM object as the .NET event
 * UserProgressChanged. The first subscription creates a UserProgressComToDotnetListener for the
 * object and the user-progress notify id, then hands it to
 * PureDotnetWrapperFactory.CacheNotifyListener. Each added handler is combined into that
 * listener's delegate. Removing a handler takes it out of the delegate, and when CanUnadvise
 * reports true, the listener is unadvised through the factory and dropped, so the next
 * subscription starts a new one. Both accessors lock on this instance, log entry and exit, and
 * rethrow converted exceptions after the exit log.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;
using Zentevik.EvvaVex.Public.Interfaces.Job;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job
{
    /// <summary>
    /// Interface to handle Event subscriptions.
    /// </summary>
    internal class IUserProgressEventsImpl : IUserProgressEvents, IDotnetWrapper
    {
        /// <summary>
        /// COM object handed to the listener on first subscription; this class makes no calls on it
        /// directly.
        /// </summary>
        private object comExternObject;
        /// <summary>
        /// Null before the first subscription and again after unadvising; read and written only
        /// inside lock(this).
        /// </summary>
        private UserProgressComToDotnetListener userProgressNotify;

        public IUserProgressEventsImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

        /// <summary>
        /// Event for IUserProgressEvents.changed
        /// </summary>
        public event UserProgressEventHandler UserProgressChanged
        {
            add
            {
                Exception theException = null;
                // Entry logging runs before the try, so an exception thrown by it is not converted
                // or exit-logged.
                var entryExitLogging = ComUtils.EntryExitLogging("IUserProgressEvents");
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
                        $"IUserProgressEvents.{nameof(UserProgressChanged)}");
                }
                try
                {
                    // The lock makes the null check, listener creation and delegate update one
                    // step, so two concurrent subscribers cannot create two listeners.
                    lock (this)
                    {
                        if (userProgressNotify == null)
                        {
                            // create a com to .net listener for IUserProgress dedicated to this Imp only
                            userProgressNotify = new UserProgressComToDotnetListener(
                                comExternObject, ComUtils.IPMSUserProgressNotifyGuid);
                            // Passes the new listener together with this wrapper to the factory
                            // cache.
                            PureDotnetWrapperFactory.CacheNotifyListener(userProgressNotify, this);
                        }

                        // Delegate.Combine with a null current delegate returns value itself, so
                        // the first handler becomes the whole list; adding the same handler twice
                        // puts it in the list twice.
                        userProgressNotify.
                            UserProgressEventDelegate = (UserProgressEventHandler)
                            System.Delegate.Combine(userProgressNotify.UserProgressEventDelegate, value);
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
                            $"IUserProgressEvents.{nameof(UserProgressChanged)}", theException);
                    }
                }
                // Throw the exception.
                if (theException != null)
                    throw theException;
            }
            remove
            {
                Exception theException = null;
                var entryExitLogging = ComUtils.EntryExitLogging("IUserProgressEvents");
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
                        $"IUserProgressEvents.{nameof(UserProgressChanged)}");
                }
                try
                {
                    lock (this)
                    {
                        // With no listener there is nothing to remove; this return still runs
                        // finally, so the exit log is written.
                        if (userProgressNotify == null)
                            return;
                        // Delegate.Remove drops the last occurrence of value and returns null once
                        // the list is empty; removing a handler that was never added leaves the
                        // list unchanged.
                        userProgressNotify.
                            UserProgressEventDelegate = (UserProgressEventHandler)
                            System.Delegate.Remove(userProgressNotify.UserProgressEventDelegate, value);

                        // Check to remove the NotifyListener
                        if (userProgressNotify
                            .CanUnadvise())
                        {
                            // Clearing the field after unadvising makes a later add build and
                            // cache a fresh listener.
                            PureDotnetWrapperFactory.UnadviseNotifyListener(userProgressNotify);
                            userProgressNotify = null;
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
                            $"IUserProgressEvents.{nameof(UserProgressChanged)}", theException);
                    }
                }
                // Throw the exception.
                if (theException != null)
                    throw theException;
            }
        }
    }
}
