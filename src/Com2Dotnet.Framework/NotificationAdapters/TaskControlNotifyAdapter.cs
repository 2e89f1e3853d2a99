using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>The COM forms of the task events (IPMSTaskControlNotify); the notify snippet finds them here.</summary>
    public delegate void COMTaskControlEventHandler(IntPtr pITask, IntPtr pIResult);
    public delegate void COMTaskExecutionControlEventHandler(int eFromState, int eToState);

    /// <summary>
    /// Hangs on a task's ITaskControlEvents: task and result go to COM as IPMSDataObject pointers (released after
    /// the call), states as ints, to the COM delegate of the same event.
    /// </summary>
    public class TaskControlNotifyAdapter
    {
        public COMTaskControlEventHandler TaskValidatedDelegate;
        public COMTaskControlEventHandler TaskExecutedDelegate;
        public COMTaskExecutionControlEventHandler TaskStoppedDelegate;
        public COMTaskExecutionControlEventHandler TaskSuspendedDelegate;
        public COMTaskExecutionControlEventHandler TaskResumedDelegate;

        public void AdoptedValidatedEvent(IDataObject task, IDataObject result)
        {
            Raise(TaskValidatedDelegate, task, result);
        }

        public void AdoptedExecutedEvent(IDataObject task, IDataObject result)
        {
            Raise(TaskExecutedDelegate, task, result);
        }

        public void AdoptedStoppedEvent(TaskState fromState, TaskState toState)
        {
            Raise(TaskStoppedDelegate, fromState, toState);
        }

        public void AdoptedSuspendedEvent(TaskState fromState, TaskState toState)
        {
            Raise(TaskSuspendedDelegate, fromState, toState);
        }

        public void AdoptedResumedEvent(TaskState fromState, TaskState toState)
        {
            Raise(TaskResumedDelegate, fromState, toState);
        }

        private static void Raise(COMTaskControlEventHandler comEvent, IDataObject task, IDataObject result)
        {
            if (comEvent != null)
                NotifyArguments.WithPointers(task, ComUtils.IPMSDataObjectGuid, result, ComUtils.IPMSDataObjectGuid, comEvent.Invoke);
        }

        private static void Raise(COMTaskExecutionControlEventHandler comEvent, TaskState fromState, TaskState toState)
        {
            if (comEvent != null)
                comEvent((int)fromState, (int)toState);
        }
    }
}
