/*
 * Exposes a COM job scheduler's change notifications as the .NET event JobSchedulerChanged. The
 * first subscription creates a JobSchedulerComToDotnetListener for the stored COM object and the
 * scheduler notify GUID, and registers it with PureDotnetWrapperFactory. Later handlers are
 * combined onto that listener's delegate. Removing handlers shrinks the delegate, and once the
 * listener reports CanUnadvise it is unadvised through the factory and dropped. Both accessors
 * lock this instance, and any failure is converted by ParseException and rethrown after exit
 * logging.
 */
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job.Scheduler
{
    using System;

    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;
    using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;
    using Zentevik.EvvaVex.Public.Interfaces.Job.Scheduler;

    /// <summary>IJobSchedulerEventsImpl Class</summary>
    internal class IJobSchedulerEventsImpl : IJobSchedulerEvents, IDotnetWrapper
    {
        /// <summary>Field for COM external object</summary>
        private object comExternObject;

        /// <summary>Field for JobSchedulerComToDotnetListener object</summary>
        private JobSchedulerComToDotnetListener jobSchedulerNotify = null;

        /// <summary>Initializes a new instance of the IJobSchedulerEventsImpl class</summary>
        /// <param name= "passedObject">object</param>
        public IJobSchedulerEventsImpl(object passedObject)
        {
            // Nothing is connected to COM here; the notification link is only set up when the
            // first handler subscribes.
            this.comExternObject = passedObject;
        }

        /// <summary>Defining an Event and its Delegate</summary>
        public event JobSchedulerEventHandler JobSchedulerChanged
        {
            // subscribe to the JobSchedulerChanged Event
            add
            {
                Exception exception = null;
                bool bTraceEntryExit = ComUtils.EntryExitLogging("IJobSchedulerEvents");
                if (bTraceEntryExit) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IJobSchedulerEvents.JobSchedulerChanged");

                try
                {
                    // The lock serializes the check-then-create step with the remove-and-unadvise
                    // step. Without it, two concurrent subscribers could create two listeners, or
                    // a remove could null the listener while an add is combining onto it.
                    lock (this)
                    {
                        // A null listener means there is no live connection: either no one has
                        // subscribed yet, or a remove has already torn it down.
                        if (this.jobSchedulerNotify == null)
                        {
                            this.jobSchedulerNotify = new JobSchedulerComToDotnetListener(this.comExternObject, ref ComUtils.IPMSJobSchedulerNotifyGuid);

                            // Need to cache notification interface so that it will not be gc'ed.
                            // Once IUnknown reference reaches zero, cached interface must be unadvised.
                            PureDotnetWrapperFactory.CacheNotifyListener(this.jobSchedulerNotify, this);
                        }
                        // Delegate.Combine appends the handler. Subscribing the same handler twice
                        // adds it twice, and each remove takes off one occurrence.
                        this.jobSchedulerNotify.JobSchedulerEventDelegate = (JobSchedulerEventHandler)Delegate.Combine(this.jobSchedulerNotify.JobSchedulerEventDelegate, value);
                    }                   
                }
                catch (Exception e)
                {
                    exception = ComUtils.ParseException(e);
                }
                finally
                {
                    if (bTraceEntryExit) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IJobSchedulerEvents.JobSchedulerChanged", exception);
                }

                if (exception != null) throw exception;
            }

            // unsubscribe from the JobSchedulerChanged Event
            remove 
            {
                Exception exception = null;
                bool bTraceEntryExit = ComUtils.EntryExitLogging("IJobSchedulerEvents");
                if (bTraceEntryExit) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IJobSchedulerEvents.JobSchedulerChanged");

                try
                {
                    lock (this)
                    {
                        // Removing when no listener exists does nothing and raises no error.
                        if (this.jobSchedulerNotify != null)
                        {
                            // Delegate.Remove leaves the list unchanged when the handler is not in
                            // it, so removing an unknown handler is harmless.
                            this.jobSchedulerNotify.JobSchedulerEventDelegate = (JobSchedulerEventHandler)Delegate.Remove(this.jobSchedulerNotify.JobSchedulerEventDelegate, value);

                            // The decision to disconnect belongs to the listener. This code only
                            // acts on its answer and keeps the listener while it says no.
                            if (this.jobSchedulerNotify.CanUnadvise())
                            {
                                PureDotnetWrapperFactory.UnadviseNotifyListener(this.jobSchedulerNotify);
                                // Cleared so the next add builds a fresh listener instead of
                                // combining handlers onto one that has already been unadvised.
                                this.jobSchedulerNotify = null;
                            }
                        }
                    }              
                }
                catch (Exception e)
                {
                    exception = ComUtils.ParseException(e);
                }
                finally
                {
                    if (bTraceEntryExit) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IJobSchedulerEvents.JobSchedulerChanged", exception);
                }

                if (exception != null) throw exception;
            }
        }
    }
}
