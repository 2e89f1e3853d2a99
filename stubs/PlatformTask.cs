// Stand-in for a platform task under task control: it is given its task types, is validated and executed on a
// task object, suspended, resumed and stopped, synchronously or not, raising the event of each step. A step that
// needs a running (or suspended) task throws NotPresentException where there is none.
using System;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;

namespace Zentevik.EvvaVex.Stubs
{
    public class PlatformTask : ITaskControl, ITaskControlAsync, ITaskConfig, ITaskControlEvents
    {
        private TaskState state, fromState;

        public PlatformTask(IDataObject taskTypes = null)
        {
            TaskTypes = taskTypes;
        }

        public IDataObject TaskTypes { get; }

        /// <summary>The task validated or executed last.</summary>
        public IDataObject Task { get; private set; }

        public event TaskControlEventHandler Validated, Executed;
        public event TaskExecutionControlEventHandler Stopped, Suspended, Resumed;

        /// <summary>True while anyone listens to any of the task's events.</summary>
        public bool HasListeners
        {
            get { return Validated != null || Executed != null || Stopped != null || Suspended != null || Resumed != null; }
        }

        public TaskState TaskState
        {
            get { return state; }
        }

        public TaskState GetTaskState(out TaskState from)
        {
            from = fromState;
            return state;
        }

        public IDataObject ValidateTask(IDataObject task, IDataObject dataset, IDataObject context)
        {
            return Start(TaskState.Validated, Validated, task, dataset);
        }

        public IDataObject ExecuteTask(IDataObject task, IDataObject dataset, IDataObject context)
        {
            return Start(TaskState.Executing, Executed, task, dataset);
        }

        public IDataObject Suspend()
        {
            return Move(TaskState.Suspended, Suspended, TaskState.Executing);
        }

        public IDataObject Resume()
        {
            return Move(TaskState.Executing, Resumed, TaskState.Suspended);
        }

        public IDataObject StopTask()
        {
            return Move(TaskState.Stopped, Stopped, TaskState.Executing, TaskState.Suspended);
        }

        void ITaskControlAsync.ValidateTask(IDataObject task, IDataObject dataset, IDataObject context)
        {
            ValidateTask(task, dataset, context);
        }

        void ITaskControlAsync.ExecuteTask(IDataObject task, IDataObject dataset, IDataObject context)
        {
            ExecuteTask(task, dataset, context);
        }

        void ITaskControlAsync.Suspend()
        {
            Suspend();
        }

        void ITaskControlAsync.Resume()
        {
            Resume();
        }

        void ITaskControlAsync.StopTask()
        {
            StopTask();
        }

        /// <summary>Validation and execution take a new task (not while one runs); the result is the dataset worked on.</summary>
        private IDataObject Start(TaskState to, TaskControlEventHandler done, IDataObject newTask, IDataObject dataset)
        {
            if (state == TaskState.Executing || state == TaskState.Suspended)
                throw new InvalidOperationException("a task is " + state);
            Task = newTask;
            fromState = state;
            state = to;
            if (done != null)
                done(newTask, dataset);
            return dataset;
        }

        /// <summary>Moves the current task on where its state allows it; the result is the task.</summary>
        private IDataObject Move(TaskState to, TaskExecutionControlEventHandler moved, params TaskState[] allowedFrom)
        {
            if (Array.IndexOf(allowedFrom, state) < 0)
                throw new NotPresentException("no " + string.Join(" or ", allowedFrom).ToLowerInvariant() + " task to make " + to);
            fromState = state;
            state = to;
            if (moved != null)
                moved(fromState, to);
            return Task;
        }
    }
}
