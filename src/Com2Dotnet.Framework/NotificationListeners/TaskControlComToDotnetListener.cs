/*
 * Forwards a COM task's five callbacks to delegate fields. Validation and execution pass the task
 * and its result as IDataObject wrappers; stop, suspend and resume pass the old and new states as
 * TaskState. Two private Raise overloads, picked by the delegate type of the field passed in, do
 * the conversion, and nothing is built when that field is null.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>
    /// Sink of IPMSTaskControlNotify: turns task and result pointers into their .NET wrappers and states into
    /// TaskState, and raises the task's .NET delegate of the same event.
    /// </summary>
    public class TaskControlComToDotnetListener : ComToDotnetListener, IPMSTaskControlNotify
    {
        public TaskControlEventHandler TaskValidatedEventDelegate;
        public TaskControlEventHandler TaskExecutedEventDelegate;
        public TaskExecutionControlEventHandler TaskStoppedEventDelegate;
        public TaskExecutionControlEventHandler TaskSuspendedEventDelegate;
        public TaskExecutionControlEventHandler TaskResumedEventDelegate;

        /// <summary>
        /// sinkIid is passed by ref, so the base constructor works on the caller's variable.
        /// </summary>
        public TaskControlComToDotnetListener(object comObject, ref Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public override bool CanUnadvise()
        {
            // True only when all five delegate fields are null.
            return TaskValidatedEventDelegate == null && TaskExecutedEventDelegate == null && TaskStoppedEventDelegate == null
                && TaskSuspendedEventDelegate == null && TaskResumedEventDelegate == null;
        }

        /// <summary>
        /// Picks the pointer overload of Raise, since TaskValidatedEventDelegate is a
        /// TaskControlEventHandler.
        /// </summary>
        public void taskValidated(IntPtr pITask, IntPtr pIResult)
        {
            Raise(TaskValidatedEventDelegate, pITask, pIResult);
        }

        public void taskExecuted(IntPtr pITask, IntPtr pIResult)
        {
            Raise(TaskExecutedEventDelegate, pITask, pIResult);
        }

        /// <summary>
        /// Picks the state overload of Raise, since the stop, suspend and resume fields are
        /// TaskExecutionControlEventHandler.
        /// </summary>
        public void taskStopped(int eFromState, int eToState)
        {
            Raise(TaskStoppedEventDelegate, eFromState, eToState);
        }

        /// <summary>
        /// suspended and resumed carry the same from/to pair as taskStopped and differ only in the
        /// field they feed.
        /// </summary>
        public void suspended(int eFromState, int eToState)
        {
            Raise(TaskSuspendedEventDelegate, eFromState, eToState);
        }

        public void resumed(int eFromState, int eToState)
        {
            Raise(TaskResumedEventDelegate, eFromState, eToState);
        }

        private static void Raise(TaskControlEventHandler handler, IntPtr pITask, IntPtr pIResult)
        {
            // Both pointers are looked up under "CPMSDataObject"; the task is wrapped before the
            // result, and either comes out null if its wrapper is not an IDataObject.
            if (handler != null)
                handler(PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pITask, "CPMSDataObject") as IDataObject,
                    PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIResult, "CPMSDataObject") as IDataObject);
        }

        private static void Raise(TaskExecutionControlEventHandler handler, int eFromState, int eToState)
        {
            // Both states are cast to TaskState with no range check, so an int that names no
            // member still comes through.
            if (handler != null)
                handler((TaskState)eFromState, (TaskState)eToState);
        }
    }
}
