using System;
using System.Collections.Generic;
using Xunit;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    /// <summary>
    /// Component and task control across the bridge. Data objects cross as null here: the IDataObject/IPMSDataObject
    /// pair belongs to the dataobject area and is not joined yet, so only the null pointer path of datasets and
    /// results runs.
    /// </summary>
    public class ComponentsTests
    {
        private static ComponentControlEventHandler Record(List<string> heard, string name)
        {
            return (from, to, result) => heard.Add(name + ":" + from + ">" + to + (result == null ? "" : "+result"));
        }

        private static TaskExecutionControlEventHandler RecordTask(List<string> heard, string name)
        {
            return (from, to) => heard.Add(name + ":" + from + ">" + to);
        }

        [Fact]
        public void ComponentControlGoesThroughTheBridge()
        {
            PlatformComponent viewer = new PlatformComponent("Viewer", 0x500000002UL);
            object wrapper = NativeContainer.Wrap<object>(viewer, "CPMSComponentControl");

            IComponentConfig config = (IComponentConfig)wrapper;
            Assert.Equal("Viewer", config.Name);
            Assert.Equal(0x500000002UL, config.Version);
            Assert.Null(config.GetDetails(null));

            IComponentControl control = (IComponentControl)wrapper;
            Assert.Equal(ComponentState.Uninitialized, control.GetComponentState());
            Assert.Null(control.Initialize(null));
            control.Activate(null);
            Assert.Equal(ComponentState.Active, control.GetComponentState());
            control.Deactivate(null);
            Assert.Equal(ComponentState.Inactive, viewer.GetComponentState());
            control.Shutdown(null);
            Assert.Equal(ComponentState.ShutDown, control.GetComponentState());

            // a refusal that is no public exception arrives as FailException, its message kept
            FailException refused = Assert.Throws<FailException>(() => control.Activate(null));
            Assert.Equal("Viewer cannot go from ShutDown to Active", refused.Message);
            Assert.Equal(ComponentState.ShutDown, viewer.GetComponentState());

            PlatformComponent service = new PlatformComponent("Service", 1);
            IComponentControlAsync async = NativeContainer.Wrap<IComponentControlAsync>(service, "CPMSComponentControl");
            async.Initialize(null);
            async.Activate(null);
            ComponentState from;
            Assert.Equal(ComponentState.Active, async.GetComponentState(out from));
            Assert.Equal(ComponentState.Initialized, from);
            async.Deactivate(null);
            async.Shutdown(null);
            Assert.Equal(ComponentState.ShutDown, async.GetComponentState(out from));
            Assert.Equal(ComponentState.Inactive, from);
            Assert.Throws<FailException>(() => async.Deactivate(null));
        }

        [Fact]
        public void ComponentEventsReachADotnetSubscriber()
        {
            PlatformComponent viewer = new PlatformComponent("Viewer", 2);
            IComponentControlEvents events = NativeContainer.Wrap<IComponentControlEvents>(viewer, "CPMSComponentControl");
            List<string> heard = new List<string>();
            ComponentControlEventHandler initialized = Record(heard, "Initialized"), activated = Record(heard, "Activated"),
                deactivated = Record(heard, "Deactivated"), shutdown = Record(heard, "ShutdownCompleted"), exited = Record(heard, "ComponentExited");
            events.Initialized += initialized;
            events.Activated += activated;
            events.Deactivated += deactivated;
            events.ShutdownCompleted += shutdown;
            events.ComponentExited += exited;

            viewer.Initialize(null);
            viewer.Activate(null);
            viewer.Deactivate(null);
            viewer.Shutdown(null);
            viewer.Initialize(null);
            viewer.Exit();
            Assert.Equal(new[] { "Initialized:Uninitialized>Initialized", "Activated:Initialized>Active", "Deactivated:Active>Inactive",
                "ShutdownCompleted:Inactive>ShutDown", "Initialized:ShutDown>Initialized", "ComponentExited:Initialized>Exited" }, heard);

            events.Initialized -= initialized;
            events.Activated -= activated;
            events.Deactivated -= deactivated;
            events.ShutdownCompleted -= shutdown;
            events.ComponentExited -= exited;
            Assert.False(viewer.HasListeners);
            viewer.Initialize(null);
            viewer.Exit();
            Assert.Equal(6, heard.Count);
        }

        [Fact]
        public void TaskControlGoesThroughTheBridge()
        {
            PlatformTask scan = new PlatformTask();
            object wrapper = NativeContainer.Wrap<object>(scan, "CPMSTaskControl");
            Assert.Null(((ITaskConfig)wrapper).TaskTypes);

            ITaskControl control = (ITaskControl)wrapper;
            Assert.Equal(TaskState.Idle, control.TaskState);
            Assert.Null(control.ValidateTask(null, null, null));
            Assert.Equal(TaskState.Validated, control.TaskState);
            control.ExecuteTask(null, null, null);
            Assert.Equal(TaskState.Executing, control.TaskState);
            Assert.Null(control.Suspend());
            Assert.Equal(TaskState.Suspended, scan.TaskState);
            control.Resume();
            Assert.Equal(TaskState.Executing, control.TaskState);
            control.StopTask();
            Assert.Equal(TaskState.Stopped, control.TaskState);

            NotPresentException none = Assert.Throws<NotPresentException>(() => control.Resume());
            Assert.Equal("no suspended task to make Executing", none.Message);
            Assert.Equal(TaskState.Stopped, scan.TaskState);

            PlatformTask print = new PlatformTask();
            ITaskControlAsync async = NativeContainer.Wrap<ITaskControlAsync>(print, "CPMSTaskControl");
            async.ValidateTask(null, null, null);
            async.ExecuteTask(null, null, null);
            async.Suspend();
            TaskState from;
            Assert.Equal(TaskState.Suspended, async.GetTaskState(out from));
            Assert.Equal(TaskState.Executing, from);
            async.Resume();
            async.StopTask();
            Assert.Equal(TaskState.Stopped, async.GetTaskState(out from));
            Assert.Equal(TaskState.Executing, from);
            Assert.Throws<NotPresentException>(() => async.Suspend());
        }

        [Fact]
        public void TaskEventsReachADotnetSubscriber()
        {
            PlatformTask scan = new PlatformTask();
            ITaskControlEvents events = NativeContainer.Wrap<ITaskControlEvents>(scan, "CPMSTaskControl");
            List<string> heard = new List<string>();
            TaskControlEventHandler validated = (task, result) => heard.Add("Validated" + (task == null && result == null ? "" : "+objects"));
            TaskControlEventHandler executed = (task, result) => heard.Add("Executed" + (task == null && result == null ? "" : "+objects"));
            TaskExecutionControlEventHandler suspended = RecordTask(heard, "Suspended"), resumed = RecordTask(heard, "Resumed"), stopped = RecordTask(heard, "Stopped");
            events.Validated += validated;
            events.Executed += executed;
            events.Suspended += suspended;
            events.Resumed += resumed;
            events.Stopped += stopped;

            scan.ValidateTask(null, null, null);
            scan.ExecuteTask(null, null, null);
            scan.Suspend();
            scan.Resume();
            scan.Suspend();
            scan.StopTask();
            Assert.Equal(new[] { "Validated", "Executed", "Suspended:Executing>Suspended", "Resumed:Suspended>Executing",
                "Suspended:Executing>Suspended", "Stopped:Suspended>Stopped" }, heard);

            events.Validated -= validated;
            events.Executed -= executed;
            events.Suspended -= suspended;
            events.Resumed -= resumed;
            events.Stopped -= stopped;
            Assert.False(scan.HasListeners);
            scan.ExecuteTask(null, null, null);
            scan.StopTask();
            Assert.Equal(6, heard.Count);
        }

        [Fact]
        public void AnEventStaysAdvisedUntilItsLastHandlerLeaves()
        {
            PlatformComponent viewer = new PlatformComponent("Viewer", 2);
            IComponentControlEvents events = NativeContainer.Wrap<IComponentControlEvents>(viewer, "CPMSComponentControl");
            List<string> heard = new List<string>();
            ComponentControlEventHandler first = Record(heard, "first"), second = Record(heard, "second"), initialized = Record(heard, "Initialized");
            events.Activated += first;
            events.Activated += second;
            events.Initialized += initialized;

            events.Initialized -= initialized;
            viewer.Initialize(null);
            events.Activated -= first;
            viewer.Activate(null);
            Assert.Equal(new[] { "second:Initialized>Active" }, heard);
            Assert.True(viewer.HasListeners);

            events.Activated -= second;
            Assert.False(viewer.HasListeners);
        }

        [Fact]
        public void ExitedComesThroughItsOwnConnectionPointAndEventsCanBeAdvisedAgain()
        {
            PlatformComponent viewer = new PlatformComponent("Viewer", 2);
            IComponentControlEvents events = NativeContainer.Wrap<IComponentControlEvents>(viewer, "CPMSComponentControl");
            List<string> heard = new List<string>();
            ComponentControlEventHandler exited = Record(heard, "ComponentExited"), initialized = Record(heard, "Initialized");

            events.ComponentExited += exited;
            viewer.Initialize(null);
            viewer.Exit();
            events.ComponentExited -= exited;
            Assert.False(viewer.HasListeners);

            events.Initialized += initialized;
            events.Initialized -= initialized;
            events.Initialized += initialized;
            events.ComponentExited += exited;
            viewer.Initialize(null);
            viewer.Exit();
            Assert.Equal(new[] { "ComponentExited:Initialized>Exited", "Initialized:Exited>Initialized", "ComponentExited:Initialized>Exited" }, heard);
        }
    }
}
