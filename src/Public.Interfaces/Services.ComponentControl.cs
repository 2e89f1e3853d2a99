/*
 * Declares how a component and its tasks are controlled, each in a blocking form and an
 * asynchronous form. IComponentControl moves a component through ComponentState with Initialize,
 * Activate, Deactivate and Shutdown, each taking and returning an IDataObject.
 * IComponentControlAsync has the same calls returning void, and their results arrive through
 * IComponentControlEvents. ITaskControl and ITaskControlAsync do the same for validating,
 * executing, suspending, resuming and stopping a task, reported through ITaskControlEvents.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl
{
    /// <summary>
    /// Explicit ints fix each state's number; ComponentControlEventHandler passes two of these, the
    /// state left and the state entered.
    /// </summary>
    public enum ComponentState
    {
        Uninitialized = 0,
        Initialized = 1,
        Active = 2,
        Inactive = 3,
        ShutDown = 4,
        Exited = 5,
    }

    /// <summary>
    /// Stopped and Suspended have events that carry a from and to TaskState, but the Validated
    /// event uses TaskControlEventHandler and carries the task and result instead.
    /// </summary>
    public enum TaskState
    {
        Idle = 0,
        Validated = 1,
        Executing = 2,
        Suspended = 3,
        Stopped = 4,
    }

    /// <summary>A component moved from one state to another; result is what the asynchronous call gave.</summary>
    public delegate void ComponentControlEventHandler(ComponentState fromState, ComponentState toState, IDataObject result);

    /// <summary>A task was validated or executed; result is what the asynchronous call gave.</summary>
    public delegate void TaskControlEventHandler(IDataObject task, IDataObject result);

    /// <summary>A task was stopped, suspended or resumed.</summary>
    public delegate void TaskExecutionControlEventHandler(TaskState fromState, TaskState toState);

    public interface IComponentControl
    {
        ComponentState GetComponentState();
        IDataObject Initialize(IDataObject dataset);
        IDataObject Activate(IDataObject dataset);
        IDataObject Deactivate(IDataObject dataset);
        IDataObject Shutdown(IDataObject dataset);
    }

    public interface IComponentConfig
    {
        IDataObject GetDetails(IDataObject details);
        string Name { get; }
        ulong Version { get; }
    }

    public interface IComponentControlAsync
    {
        /// <summary>
        /// Returns one state and gives another through fromState, the same pair the component
        /// events carry, while the blocking GetComponentState returns only one.
        /// </summary>
        ComponentState GetComponentState(out ComponentState fromState);
        void Initialize(IDataObject dataset);
        void Activate(IDataObject dataset);
        void Deactivate(IDataObject dataset);
        void Shutdown(IDataObject dataset);
    }

    public interface IComponentControlEvents
    {
        event ComponentControlEventHandler Initialized;
        event ComponentControlEventHandler Activated;
        event ComponentControlEventHandler Deactivated;
        event ComponentControlEventHandler ShutdownCompleted;
        event ComponentControlEventHandler ComponentExited;
    }

    public interface ITaskControl
    {
        IDataObject StopTask();
        IDataObject Resume();
        IDataObject Suspend();
        IDataObject ExecuteTask(IDataObject task, IDataObject dataset, IDataObject context);
        IDataObject ValidateTask(IDataObject task, IDataObject dataset, IDataObject context);
        TaskState TaskState { get; }
    }

    public interface ITaskConfig
    {
        IDataObject TaskTypes { get; }
    }

    public interface ITaskControlAsync
    {
        TaskState GetTaskState(out TaskState fromState);
        void StopTask();
        void Resume();
        void Suspend();
        void ExecuteTask(IDataObject task, IDataObject dataset, IDataObject context);
        void ValidateTask(IDataObject task, IDataObject dataset, IDataObject context);
    }

    public interface ITaskControlEvents
    {
        event TaskControlEventHandler Validated;
        event TaskControlEventHandler Executed;
        event TaskExecutionControlEventHandler Stopped;
        event TaskExecutionControlEventHandler Suspended;
        event TaskExecutionControlEventHandler Resumed;
    }
}
