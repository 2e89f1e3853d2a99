/*
 * Exposes a .NET task-control object to COM callers through IPMSTaskControlImpl, and relays its
 * task events to COM subscribers through IPMSTaskControlNotifyImpl. Each COM method re-tests the
 * wrapped object for ITaskControl on every call and wraps any incoming interface pointers as
 * CPMSDataObject wrappers. It then calls the matching .NET member and writes the result back as
 * the COM interface named by the caller's GUID. Every method has the same shape: an optional entry
 * trace, the work inside try, the caught exception replaced by ComUtils.ParseException's result,
 * an exit trace in finally, and a rethrow after that trace. The notify class attaches one adapter
 * to all five task events on the first subscription and detaches it once every handler list is
 * empty.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using System;
using Guid = System.Guid;
using IntPtr = System.IntPtr;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Services.ComponentControl
{

    /// <summary>
    /// Pure Dotnet Component for Interface IPMSTaskControl.
    /// </summary>
    internal class IPMSTaskControlImpl : IPMSTaskControl
    {
        #region private-members

        /// <summary>
        /// Object supplied at construction and never replaced; the typed property below re-tests it
        /// on every access instead of caching a cast reference.
        /// </summary>
        private Object pureInnerObject = null;

        #endregion private-members

        #region internal-properties

        /// <summary>
        /// Typed view used by every COM method. A failed cast throws FailException inside the
        /// calling method's try block, so it is translated, traced and rethrown like any other
        /// error.
        /// </summary>
        private ITaskControl ITaskControlRef
        {
            get
            {
                if (!(this.pureInnerObject is ITaskControl))
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + "does not support Interface ITaskControl");
                }
                return this.pureInnerObject as ITaskControl;
            }
        }

        #endregion internal-properties

        #region Constructors

        /// <summary>
        /// Stores the object without checking its type; a wrong type shows up only when a COM
        /// method first reads ITaskControlRef.
        /// </summary>
        public IPMSTaskControlImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        #endregion Constructors

        #region IPMSTaskControl Members

        /// <summary>
        /// Reads TaskState and casts it to int for the COM out parameter.
        /// </summary>
        void IPMSTaskControl.getTaskState(out int ptaskState)
        {
            // Out parameters must be assigned on every path, so zero is what ptaskState holds when
            // reading the state throws.
            ptaskState = 0;
            // Holds the translated exception so that it can be rethrown after the exit trace has
            // recorded it.
            Exception exception = null;
            // check if entry/exit logging is enabled.
            bool isEntryExitLoggingEnabled = ComUtils.EntryExitLogging("IPMSTaskControl");

            try
            {
                // Entry traces.
                if (isEntryExitLoggingEnabled)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSTaskControl.getTaskState");

                // incomingParameter evaluation
                ptaskState = (int)ITaskControlRef.TaskState;

            }
            catch (Exception e)
            {
                // The original exception is replaced by whatever ParseException returns; that
                // returned object, not e, is both logged and rethrown.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                //  Exit traces
                if (isEntryExitLoggingEnabled)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSTaskControl.getTaskState", exception);
            }
            // The rethrow sits after finally so LogExit always runs first with the same exception
            // object, and the trace records the failure before the caller sees it.
            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Calls StopTask and returns its result as the COM interface identified by riid; here riid
        /// is used only for that output conversion and is not compared to any expected GUID.
        /// </summary>
        void IPMSTaskControl.stopTask(ref Guid riid, out System.IntPtr ppIResult)
        {
            // ppIResult stays zero if StopTask or the conversion fails.
            ppIResult = IntPtr.Zero;
            Object returnvalue = null;
            Exception exception = null;
            // check if entry/exit logging is enabled.
            bool isEntryExitLoggingEnabled = ComUtils.EntryExitLogging("IPMSTaskControl");

            try
            {
                // Entry traces.
                if (isEntryExitLoggingEnabled)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSTaskControl.stopTask");

                // incomingParameter evaluation

                returnvalue = ITaskControlRef.StopTask();
                // Converts the .NET result into a pointer for the interface riid names and writes
                // it through ppIResult; a failure in this step is caught below like a failure of
                // StopTask itself.
                ComUtils.returnPureAsRequestedCOMInterface(returnvalue, riid, ref ppIResult);

            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                //  Exit traces
                if (isEntryExitLoggingEnabled)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSTaskControl.stopTask", exception);
            }
            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Follows the same path as stopTask but calls Resume; riid again only selects the
        /// interface of the returned object.
        /// </summary>
        void IPMSTaskControl.resume(ref Guid riid, out System.IntPtr ppIResult)
        {
            ppIResult = IntPtr.Zero;
            Object returnvalue = null;
            Exception exception = null;
            // check if entry/exit logging is enabled.
            bool isEntryExitLoggingEnabled = ComUtils.EntryExitLogging("IPMSTaskControl");

            try
            {
                // Entry traces.
                if (isEntryExitLoggingEnabled)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSTaskControl.resume");

                // incomingParameter evaluation

                returnvalue = ITaskControlRef.Resume();
                // The pointer written here is the only output; if Resume throws, this line is
                // skipped and ppIResult keeps its zero value.
                ComUtils.returnPureAsRequestedCOMInterface(returnvalue, riid, ref ppIResult);

            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                //  Exit traces
                if (isEntryExitLoggingEnabled)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSTaskControl.resume", exception);
            }
            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Follows the same path as stopTask but calls Suspend, with riid selecting the interface
        /// of the returned object.
        /// </summary>
        void IPMSTaskControl.suspend(ref Guid riid, out System.IntPtr ppIResult)
        {
            ppIResult = IntPtr.Zero;
            Object returnvalue = null;
            Exception exception = null;
            // check if entry/exit logging is enabled.
            bool isEntryExitLoggingEnabled = ComUtils.EntryExitLogging("IPMSTaskControl");

            try
            {
                // Entry traces.
                if (isEntryExitLoggingEnabled)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSTaskControl.suspend");

                // incomingParameter evaluation

                returnvalue = ITaskControlRef.Suspend();
                // Skipped when Suspend throws, leaving ppIResult at zero.
                ComUtils.returnPureAsRequestedCOMInterface(returnvalue, riid, ref ppIResult);

            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                //  Exit traces
                if (isEntryExitLoggingEnabled)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSTaskControl.suspend", exception);
            }
            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Runs a task with three inputs that arrive as raw COM pointers. riid1 to riid3 describe
        /// those inputs and are each passed to CheckGUIDAndThrowException together with
        /// IPMSDataObjectGuid before any wrapping; riid4 only selects the interface of the result.
        /// </summary>
        void IPMSTaskControl.executeTask(ref Guid riid1, System.IntPtr task, ref Guid riid2, System.IntPtr dataset, ref Guid riid3, System.IntPtr context, ref Guid riid4, out System.IntPtr ppIResult)
        {
            ppIResult = IntPtr.Zero;
            Object returnvalue = null;
            Exception exception = null;
            // check if entry/exit logging is enabled.
            bool isEntryExitLoggingEnabled = ComUtils.EntryExitLogging("IPMSTaskControl");

            try
            {
                // Entry traces.
                if (isEntryExitLoggingEnabled)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSTaskControl.executeTask");

                // incomingParameter evaluation
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSDataObjectGuid);
                ComUtils.CheckGUIDAndThrowException(riid3, ComUtils.IPMSDataObjectGuid);
                // The three pointers are wrapped only after all GUID checks; if a check throws, no
                // wrapper is built and control goes straight to the catch block.
                Object task1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(task, "CPMSDataObject");
                Object dataset1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(dataset, "CPMSDataObject");
                Object context1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(context, "CPMSDataObject");

                // The 'as' casts give null for any wrapper that is not an IDataObject, so
                // ExecuteTask can be handed null arguments rather than this line throwing.
                returnvalue = ITaskControlRef.ExecuteTask(task1 as IDataObject, dataset1 as IDataObject, context1 as IDataObject);
                // The result is converted for riid4, which is not passed to
                // CheckGUIDAndThrowException the way the three input GUIDs are.
                ComUtils.returnPureAsRequestedCOMInterface(returnvalue, riid4, ref ppIResult);

            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                //  Exit traces
                if (isEntryExitLoggingEnabled)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSTaskControl.executeTask", exception);
            }
            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Matches executeTask step for step, with ValidateTask as the call; a change to how
        /// arguments are checked or wrapped in one method needs the same change in the other to
        /// keep their COM behaviour alike.
        /// </summary>
        void IPMSTaskControl.validateTask(ref Guid riid1, System.IntPtr task, ref Guid riid2, System.IntPtr dataset, ref Guid riid3, System.IntPtr context, ref Guid riid4, out System.IntPtr ppIResult)
        {
            ppIResult = IntPtr.Zero;
            Object returnvalue = null;
            Exception exception = null;
            // check if entry/exit logging is enabled.
            bool isEntryExitLoggingEnabled = ComUtils.EntryExitLogging("IPMSTaskControl");

            try
            {
                // Entry traces.
                if (isEntryExitLoggingEnabled)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSTaskControl.validateTask");

                // incomingParameter evaluation
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSDataObjectGuid);
                ComUtils.CheckGUIDAndThrowException(riid3, ComUtils.IPMSDataObjectGuid);
                // Wrapping happens after all three GUID checks, so a check that throws leaves no
                // wrappers behind.
                Object task1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(task, "CPMSDataObject");
                Object dataset1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(dataset, "CPMSDataObject");
                Object context1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(context, "CPMSDataObject");

                // As in executeTask, an input whose wrapper is not an IDataObject reaches
                // ValidateTask as null.
                returnvalue = ITaskControlRef.ValidateTask(task1 as IDataObject, dataset1 as IDataObject, context1 as IDataObject);
                ComUtils.returnPureAsRequestedCOMInterface(returnvalue, riid4, ref ppIResult);

            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                //  Exit traces
                if (isEntryExitLoggingEnabled)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSTaskControl.validateTask", exception);
            }
            if (exception != null)
            {
                throw exception;
            }
        }
        #endregion IPMSTaskControl Members
    }

    /// <summary>
    /// Pure Dotnet Component for Interface IPMSTaskControl. This Class is used to
    /// support events/notification. 
    /// </summary>
    internal class IPMSTaskControlNotifyImpl
    {
        #region private-members

        /// <summary>
        /// Event source; if it does not implement ITaskControlEvents, the adapter is never attached
        /// to it and no event from it reaches COM subscribers.
        /// </summary>
        private Object pureInnerObject = null;
        /// <summary>
        /// Holds one handler list per event. Subscriber handlers are combined into these lists,
        /// while the adapter's Adopted methods are what get attached to the source's events.
        /// </summary>
        private TaskControlNotifyAdapter taskControlNotifyAdapter = null;
        /// <summary>
        /// True only while the adapter's five Adopted methods are attached to the source; it keeps
        /// repeated subscriptions from attaching them a second time.
        /// </summary>
        private bool taskControlChangedConnected = false;

        #endregion private-members

        #region Constructors

        public IPMSTaskControlNotifyImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        #endregion Constructors

        #region private-methods

        /// <summary>
        /// Called by every add accessor. While unconnected it builds a new adapter and, if the
        /// source exposes ITaskControlEvents, attaches all five Adopted methods at once, so a first
        /// subscription to any one event wires up all five.
        /// </summary>
        private void ConnectToTaskControlChangedNotify()
        {
            if (!this.taskControlChangedConnected)
            {
                // The adapter is created before the events cast, so the add accessors find a
                // non-null adapter and store handlers on it even when the source has no events.
                this.taskControlNotifyAdapter = new TaskControlNotifyAdapter();
                ITaskControlEvents notifier = this.pureInnerObject as ITaskControlEvents;
                if (notifier != null)
                {
                    notifier.Validated += this.taskControlNotifyAdapter.AdoptedValidatedEvent;
                    notifier.Executed += this.taskControlNotifyAdapter.AdoptedExecutedEvent;
                    notifier.Stopped += this.taskControlNotifyAdapter.AdoptedStoppedEvent;
                    notifier.Suspended += this.taskControlNotifyAdapter.AdoptedSuspendedEvent;
                    notifier.Resumed += this.taskControlNotifyAdapter.AdoptedResumedEvent;
                    this.taskControlChangedConnected = true;
                }
            }
        }

        /// <summary>
        /// Called after every removal. It detaches only when connected and all five handler lists
        /// are null; for example, removing the last taskValidated handler while a taskStopped
        /// handler remains keeps all five attached.
        /// </summary>
        private void DisconnectToTaskControlChangedNotify()
        {
            if (this.taskControlChangedConnected &&
                   (this.taskControlNotifyAdapter.TaskStoppedDelegate == null) &&
                   (this.taskControlNotifyAdapter.TaskSuspendedDelegate == null) &&
                   (this.taskControlNotifyAdapter.TaskResumedDelegate == null) &&
                   (this.taskControlNotifyAdapter.TaskExecutedDelegate == null) &&
                   (this.taskControlNotifyAdapter.TaskValidatedDelegate == null))
            {
                ITaskControlEvents notifier = this.pureInnerObject as ITaskControlEvents;
                if (notifier != null)
                {
                    notifier.Validated -= this.taskControlNotifyAdapter.AdoptedValidatedEvent;
                    notifier.Executed -= this.taskControlNotifyAdapter.AdoptedExecutedEvent;
                    notifier.Stopped -= this.taskControlNotifyAdapter.AdoptedStoppedEvent;
                    notifier.Suspended -= this.taskControlNotifyAdapter.AdoptedSuspendedEvent;
                    notifier.Resumed -= this.taskControlNotifyAdapter.AdoptedResumedEvent;
                    // Clearing the adapter lets the next subscription build a fresh one and
                    // reattach it.
                    this.taskControlNotifyAdapter = null;
                    this.taskControlChangedConnected = false;
                }
            }
        }

        #endregion private-methods

        /// <summary>
        /// Custom accessors route subscriptions into the adapter rather than a backing field.
        /// Delegate.Combine appends, so adding the same handler twice leaves two entries that both
        /// run.
        /// </summary>
        public event COMTaskControlEventHandler taskValidated 
        { 
            add
            {
                this.ConnectToTaskControlChangedNotify();
                if (this.taskControlNotifyAdapter != null)
                    this.taskControlNotifyAdapter.TaskValidatedDelegate = (COMTaskControlEventHandler)Delegate.Combine(this.taskControlNotifyAdapter.TaskValidatedDelegate, value);
            } 
            // Delegate.Remove drops the last matching entry and yields null once the list is
            // empty, which is the state the disconnect check looks for.
            remove
            {
                if (this.taskControlNotifyAdapter != null)
                    this.taskControlNotifyAdapter.TaskValidatedDelegate = (COMTaskControlEventHandler)Delegate.Remove(this.taskControlNotifyAdapter.TaskValidatedDelegate, value);
                this.DisconnectToTaskControlChangedNotify();
            }
        }

        /// <summary>
        /// Same connect-then-combine pattern as taskValidated, applied to the executed handler
        /// list.
        /// </summary>
        public event COMTaskControlEventHandler taskExecuted 
        { 
            add
            {
                this.ConnectToTaskControlChangedNotify();
                if (this.taskControlNotifyAdapter != null)
                    this.taskControlNotifyAdapter.TaskExecutedDelegate = (COMTaskControlEventHandler)Delegate.Combine(this.taskControlNotifyAdapter.TaskExecutedDelegate, value);
            } 
            // Removes from the executed list and then lets the disconnect check decide whether all
            // five lists are now empty.
            remove
            {
                if (this.taskControlNotifyAdapter != null)
                    this.taskControlNotifyAdapter.TaskExecutedDelegate = (COMTaskControlEventHandler)Delegate.Remove(this.taskControlNotifyAdapter.TaskExecutedDelegate, value);
                this.DisconnectToTaskControlChangedNotify();
            }
        }

        /// <summary>
        /// Uses the COMTaskExecutionControlEventHandler delegate type rather than
        /// COMTaskControlEventHandler; the adapter's suspended list has that type too.
        /// </summary>
        public event COMTaskExecutionControlEventHandler suspended 
        { 
            add
            {
                this.ConnectToTaskControlChangedNotify();
                if (this.taskControlNotifyAdapter != null)
                    this.taskControlNotifyAdapter.TaskSuspendedDelegate = (COMTaskExecutionControlEventHandler)Delegate.Combine(this.taskControlNotifyAdapter.TaskSuspendedDelegate, value);
            } 
            // Removing a handler that was never added leaves the list unchanged, so the disconnect
            // check stays false while any other handler is present.
            remove
            {
                if (this.taskControlNotifyAdapter != null)
                    this.taskControlNotifyAdapter.TaskSuspendedDelegate = (COMTaskExecutionControlEventHandler)Delegate.Remove(this.taskControlNotifyAdapter.TaskSuspendedDelegate, value);
                this.DisconnectToTaskControlChangedNotify();
            }
        }

        /// <summary>
        /// Same pattern, feeding the resumed handler list.
        /// </summary>
        public event COMTaskExecutionControlEventHandler resumed 
        { 
            add
            {
                this.ConnectToTaskControlChangedNotify();
                if (this.taskControlNotifyAdapter != null)
                    this.taskControlNotifyAdapter.TaskResumedDelegate = (COMTaskExecutionControlEventHandler)Delegate.Combine(this.taskControlNotifyAdapter.TaskResumedDelegate, value);
            } 
            // The disconnect attempt runs even when the adapter is null, and then does nothing
            // because the connected flag is false.
            remove
            {
                if (this.taskControlNotifyAdapter != null)
                    this.taskControlNotifyAdapter.TaskResumedDelegate = (COMTaskExecutionControlEventHandler)Delegate.Remove(this.taskControlNotifyAdapter.TaskResumedDelegate, value);
                this.DisconnectToTaskControlChangedNotify();
            }
        }

        /// <summary>
        /// Same pattern, feeding the stopped handler list.
        /// </summary>
        public event COMTaskExecutionControlEventHandler taskStopped 
        { 
            add
            {
                this.ConnectToTaskControlChangedNotify();
                if (this.taskControlNotifyAdapter != null)
                    this.taskControlNotifyAdapter.TaskStoppedDelegate = (COMTaskExecutionControlEventHandler)Delegate.Combine(this.taskControlNotifyAdapter.TaskStoppedDelegate, value);
            } 
            // Removing the last stopped handler detaches the adapter only if the other four lists
            // are already empty.
            remove
            {
                if (this.taskControlNotifyAdapter != null)
                    this.taskControlNotifyAdapter.TaskStoppedDelegate = (COMTaskExecutionControlEventHandler)Delegate.Remove(this.taskControlNotifyAdapter.TaskStoppedDelegate, value);
                this.DisconnectToTaskControlChangedNotify();
            }
        }
    }

}
