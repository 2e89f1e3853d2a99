/*
 * Exposes a COM object's task notifications as five .NET events: Validated, Executed, Stopped,
 * Suspended and Resumed. All five share one TaskControlComToDotnetListener held in
 * taskControlNotify. The first add on any event creates it and registers it with
 * PureDotnetWrapperFactory. Each add or remove then attaches or detaches the handler on the
 * listener delegate that matches the event. When a remove finds that the listener's CanUnadvise
 * returns true, the listener is handed to UnadviseNotifyListener and the field is cleared, so a
 * later add builds a fresh one. Every accessor repeats the same logging, locking and
 * exception-relay pattern.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Services.ComponentControl
{
    /// <summary>
    /// Also implements IDotnetWrapper, and the instance is passed to CacheNotifyListener, so the
    /// factory receives this wrapper together with its listener.
    /// </summary>
    class ITaskControlEventsImpl : ITaskControlEvents, Private.Interfaces.Utilities.Wrapper.IDotnetWrapper
    {
        /// <summary>
        /// The COM object that the constructor receives; it is stored unchanged and only read when
        /// a listener is created.
        /// </summary>
        private object comExternObject;

        /// <summary>
        /// The shared listener is null until the first subscription to any of the five events, and
        /// null again after a remove leads to an unadvise. Only code holding the lock on this
        /// instance reads or writes it after construction.
        /// </summary>
        private TaskControlComToDotnetListener taskControlNotify = null;

        /// <summary>
        /// No COM call or listener setup happens here, so constructing the wrapper does not
        /// subscribe to anything until an event handler is added.
        /// </summary>
        public ITaskControlEventsImpl(Object passedObject)
        {
            this.comExternObject = passedObject;
        }

        public event TaskControlEventHandler Validated
        {
            add
            {
                // Holds any failure from the try block so it can be rethrown only after the exit
                // log in finally has recorded it.
                Exception exceptionCaught = null;
                // Logging is checked per call against the "ITaskControlEvents" key, so turning it
                // on or off takes effect on the next add or remove. Entry logging runs outside the
                // try, so a failure there is not passed through ParseException.
                bool isLoggingEnabled = ComUtils.EntryExitLogging("ITaskControlEvents");
                if (isLoggingEnabled == true) {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Validated");
                }
                try
                {
                    // The lock makes the null check, the creation and the delegate change one
                    // atomic step across all five events. Without it, two threads making a first
                    // subscription at the same time could each create and cache a separate
                    // listener, and one of them would be lost when the field is overwritten.
                    lock (this)
                    {
                        // Lazy creation: only the first add, or the first add after an unadvise,
                        // builds a listener. For example, adding Validated and then Executed
                        // creates one listener and reuses it for the second handler.
                        if (taskControlNotify == null)
                        {
                            // The GUID is passed by ref, so it must be a variable such as a static
                            // field, not a constant expression. Every listener built here receives
                            // the same field.
                            taskControlNotify = new TaskControlComToDotnetListener(comExternObject, ref ComUtils.IPMSTaskControlNotifyGuid);
                            // Caching happens right after creation and before the first handler is
                            // attached, so the factory holds the listener from the moment it
                            // exists.
                            PureDotnetWrapperFactory.CacheNotifyListener(taskControlNotify, this);
                        }
                        // Each event feeds exactly one listener delegate; Validated handlers go
                        // only to TaskValidatedEventDelegate.
                        taskControlNotify.TaskValidatedEventDelegate += value;
                    }
                }
                catch (Exception exception)
                {
                    // The caught exception is replaced by whatever ParseException returns, and
                    // that value is what is logged and rethrown.
                    exceptionCaught = ComUtils.ParseException(exception);
                }
                finally {
                    // The exit log runs on success and failure alike. It receives exceptionCaught,
                    // which is null when the work succeeded.
                    if (isLoggingEnabled == true) {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Validated", exceptionCaught);
                    }
                }
                // Rethrowing after finally means the caller sees the exception returned by
                // ParseException, not the one originally caught.
                if (exceptionCaught != null)
                {
                    throw exceptionCaught;
                }
            }
            remove
            {
                // Removal mirrors add: the same log key, lock and exception relay.
                Exception exceptionCaught = null;
                bool isLoggingEnabled = ComUtils.EntryExitLogging("ITaskControlEvents");
                if (isLoggingEnabled == true) {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Validated");
                }
                try
                {
                    lock (this)
                    {
                        // If no listener exists, because nothing was added or it was already
                        // unadvised, the remove does nothing beyond logging and raises no error.
                        // Nothing here checks that value was added before.
                        if (taskControlNotify != null)
                        {
                            // The handler is detached before CanUnadvise is asked, so the
                            // listener's answer reflects the state after this removal.
                            taskControlNotify.TaskValidatedEventDelegate -= value;

                            // The class acts only on the listener's answer; which combination of
                            // remaining handlers permits an unadvise is decided inside
                            // TaskControlComToDotnetListener.
                            if (taskControlNotify.CanUnadvise())
                            {
                                PureDotnetWrapperFactory.UnadviseNotifyListener(taskControlNotify);
                                // Clearing the field under the same lock keeps a concurrent add
                                // from attaching to a listener that has just been unadvised; that
                                // add will create a new one instead.
                                taskControlNotify = null;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    exceptionCaught = ComUtils.ParseException(exception);
                }
                finally {
                    if (isLoggingEnabled == true) {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Validated", exceptionCaught);
                    }
                }
                if (exceptionCaught != null)
                {
                    throw exceptionCaught;
                }
            }
        }

        /// <summary>
        /// Same structure as Validated, but bound to the listener's TaskExecutedEventDelegate.
        /// </summary>
        public event TaskControlEventHandler Executed
        {
            add
            {
                Exception exceptionCaught = null;
                bool isLoggingEnabled = ComUtils.EntryExitLogging("ITaskControlEvents");
                if (isLoggingEnabled == true) {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Executed");
                }
                try
                {
                    lock (this)
                    {
                        if (taskControlNotify == null)
                        {
                            taskControlNotify = new TaskControlComToDotnetListener(comExternObject, ref ComUtils.IPMSTaskControlNotifyGuid);
                            PureDotnetWrapperFactory.CacheNotifyListener(taskControlNotify, this);
                        }
                        // Executed uses the same TaskControlEventHandler type as Validated, so a
                        // single handler can be added to both events.
                        taskControlNotify.TaskExecutedEventDelegate += value;
                    }
                }
                catch (Exception exception)
                {
                    exceptionCaught = ComUtils.ParseException(exception);
                }
                finally {
                    if (isLoggingEnabled == true) {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Executed", exceptionCaught);
                    }
                }
                if (exceptionCaught != null)
                {
                    throw exceptionCaught;
                }
            }
            remove
            {
                Exception exceptionCaught = null;
                bool isLoggingEnabled = ComUtils.EntryExitLogging("ITaskControlEvents");
                if (isLoggingEnabled == true) {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Executed");
                }
                try
                {
                    lock (this)
                    {
                        // The shared field is checked, so removing an Executed handler works
                        // whichever event first created the listener.
                        if (taskControlNotify != null)
                        {
                            taskControlNotify.TaskExecutedEventDelegate -= value;

                            // A remove on any of the five events can trigger the unadvise, since
                            // all five share one listener and one CanUnadvise check.
                            if (taskControlNotify.CanUnadvise())
                            {
                                PureDotnetWrapperFactory.UnadviseNotifyListener(taskControlNotify);
                                taskControlNotify = null;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    exceptionCaught = ComUtils.ParseException(exception);
                }
                finally {
                    if (isLoggingEnabled == true) {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Executed", exceptionCaught);
                    }
                }
                if (exceptionCaught != null)
                {
                    throw exceptionCaught;
                }
            }
        }

        /// <summary>
        /// Stopped, Suspended and Resumed use TaskExecutionControlEventHandler instead of
        /// TaskControlEventHandler, but the add and remove logic is unchanged.
        /// </summary>
        public event TaskExecutionControlEventHandler Stopped
        {
            add
            {
                Exception exceptionCaught = null;
                bool isLoggingEnabled = ComUtils.EntryExitLogging("ITaskControlEvents");
                if (isLoggingEnabled == true) {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Stopped");
                }
                try
                {
                    lock (this)
                    {
                        if (taskControlNotify == null)
                        {
                            taskControlNotify = new TaskControlComToDotnetListener(comExternObject, ref ComUtils.IPMSTaskControlNotifyGuid);
                            PureDotnetWrapperFactory.CacheNotifyListener(taskControlNotify, this);
                        }
                        // Stopped handlers are kept only in TaskStoppedEventDelegate and are not
                        // mixed with the Validated or Executed handler lists.
                        taskControlNotify.TaskStoppedEventDelegate += value;
                    }
                }
                catch (Exception exception)
                {
                    exceptionCaught = ComUtils.ParseException(exception);
                }
                finally {
                    if (isLoggingEnabled == true) {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Stopped", exceptionCaught);
                    }
                }
                if (exceptionCaught != null)
                {
                    throw exceptionCaught;
                }
            }

            remove
            {
                Exception exceptionCaught = null;
                bool isLoggingEnabled = ComUtils.EntryExitLogging("ITaskControlEvents");
                if (isLoggingEnabled == true) {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Stopped");
                }
                try
                {
                    lock (this)
                    {
                        if (taskControlNotify != null)
                        {
                            // Once the listener is cleared, every handler still attached to the
                            // old listener stays with that object and is not carried over to the
                            // next listener created.
                            taskControlNotify.TaskStoppedEventDelegate -= value;

                            if (taskControlNotify.CanUnadvise())
                            {
                                PureDotnetWrapperFactory.UnadviseNotifyListener(taskControlNotify);
                                // After this, the next add on any of the five events takes the
                                // creation branch again and caches a new listener.
                                taskControlNotify = null;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    exceptionCaught = ComUtils.ParseException(exception);
                }
                finally {
                    if (isLoggingEnabled == true) {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Stopped", exceptionCaught);
                    }
                }
                if (exceptionCaught != null)
                {
                    throw exceptionCaught;
                }
            }
        }

        /// <summary>
        /// Suspended follows the Stopped pattern with the listener's TaskSuspendedEventDelegate.
        /// </summary>
        public event TaskExecutionControlEventHandler Suspended
        {
            add
            {
                Exception exceptionCaught = null;
                bool isLoggingEnabled = ComUtils.EntryExitLogging("ITaskControlEvents");
                if (isLoggingEnabled == true) {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Suspended");
                }
                try
                {
                    lock (this)
                    {
                        if (taskControlNotify == null)
                        {
                            taskControlNotify = new TaskControlComToDotnetListener(comExternObject, ref ComUtils.IPMSTaskControlNotifyGuid);
                            PureDotnetWrapperFactory.CacheNotifyListener(taskControlNotify, this);
                        }
                        // An add that fails inside the lock, for example in creation or caching,
                        // leaves the handler unattached, and the caller gets the exception after
                        // the exit log.
                        taskControlNotify.TaskSuspendedEventDelegate += value;
                    }
                }
                catch (Exception exception)
                {
                    exceptionCaught = ComUtils.ParseException(exception);
                }
                finally {
                    if (isLoggingEnabled == true) {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Suspended", exceptionCaught);
                    }
                }
                if (exceptionCaught != null)
                {
                    throw exceptionCaught;
                }
            }
            remove
            {
                Exception exceptionCaught = null;
                bool isLoggingEnabled = ComUtils.EntryExitLogging("ITaskControlEvents");
                if (isLoggingEnabled == true) {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Suspended");
                }
                try
                {
                    lock (this)
                    {
                        if (taskControlNotify != null)
                        {
                            // Only TaskSuspendedEventDelegate changes here; handlers on the other
                            // four events are untouched by this remove.
                            taskControlNotify.TaskSuspendedEventDelegate -= value;

                            if (taskControlNotify.CanUnadvise())
                            {
                                PureDotnetWrapperFactory.UnadviseNotifyListener(taskControlNotify);
                                taskControlNotify = null;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    exceptionCaught = ComUtils.ParseException(exception);
                }
                finally {
                    if (isLoggingEnabled == true) {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Suspended", exceptionCaught);
                    }
                }
                if (exceptionCaught != null)
                {
                    throw exceptionCaught;
                }
            }
        }

        /// <summary>
        /// Resumed is the last of the five events, bound to TaskResumedEventDelegate, with the same
        /// lazy creation and unadvise behaviour.
        /// </summary>
        public event TaskExecutionControlEventHandler Resumed
        {
            add
            {
                Exception exceptionCaught = null;
                bool isLoggingEnabled = ComUtils.EntryExitLogging("ITaskControlEvents");
                if (isLoggingEnabled == true) {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Resumed");
                }
                try
                {
                    lock (this)
                    {
                        if (taskControlNotify == null)
                        {
                            taskControlNotify = new TaskControlComToDotnetListener(comExternObject, ref ComUtils.IPMSTaskControlNotifyGuid);
                            PureDotnetWrapperFactory.CacheNotifyListener(taskControlNotify, this);
                        }
                        // If this is the first subscription on the wrapper, the listener is
                        // created and cached just above, before this handler is attached.
                        taskControlNotify.TaskResumedEventDelegate += value;
                    }
                }
                catch (Exception exception)
                {
                    exceptionCaught = ComUtils.ParseException(exception);
                }
                finally {
                    if (isLoggingEnabled == true) {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Resumed", exceptionCaught);
                    }
                }
                if (exceptionCaught != null)
                {
                    throw exceptionCaught;
                }
            }

            remove
            {
                Exception exceptionCaught = null;
                bool isLoggingEnabled = ComUtils.EntryExitLogging("ITaskControlEvents");
                if (isLoggingEnabled == true) {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Resumed");
                }
                try
                {
                    lock (this)
                    {
                        if (taskControlNotify != null)
                        {
                            // The same shared-listener rule applies: the remove works on whichever
                            // listener is current, even if another event created it.
                            taskControlNotify.TaskResumedEventDelegate -= value;

                            if (taskControlNotify.CanUnadvise())
                            {
                                PureDotnetWrapperFactory.UnadviseNotifyListener(taskControlNotify);
                                // Setting the field to null is the only step that lets later adds
                                // start a fresh listener.
                                taskControlNotify = null;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    exceptionCaught = ComUtils.ParseException(exception);
                }
                finally {
                    if (isLoggingEnabled == true) {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ITaskControlEvents.Resumed", exceptionCaught);
                    }
                }
                if (exceptionCaught != null)
                {
                    // As in every accessor, the exception thrown here has already been through
                    // ParseException and, when logging is enabled, has been recorded by LogExit.
                    throw exceptionCaught;
                }
            }
        }
    }
}
