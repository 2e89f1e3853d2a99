/*
 * Drives PlatformComponent and PlatformTask objects through wrappers from NativeContainer.Wrap and
 * checks that calls, return values, refusals and events pass between the .NET caller and the
 * wrapped object. The synchronous interfaces return a data object from each call. The async
 * interfaces return nothing, so those tests read Dataset or Task on the wrapped object instead,
 * and they ask GetComponentState or GetTaskState for the state left behind. Event tests subscribe
 * handlers made by Record and RecordTask, drive the object directly and compare the recorded
 * strings in order. They then unsubscribe and check that HasListeners is false and that nothing
 * more is heard.
 */
using System;
using System.Collections.Generic;
using Xunit;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    /// <summary>
    /// Component and task control across the bridge. The data objects handed across (datasets, results, details, tasks)
    /// are stand-in DataObjects: each comes back as itself.
    /// </summary>
    public class ComponentsTests
    {
        /// <summary>
        /// Builds a handler that records the event name, the old and new states, and the result's
        /// Type when a result is passed. A null result adds nothing, which the expected strings
        /// rely on.
        /// </summary>
        private static ComponentControlEventHandler Record(List<string> heard, string name)
        {
            return (from, to, result) => heard.Add(name + ":" + from + ">" + to + (result == null ? "" : " " + ((DataObject)result).Type));
        }

        /// <summary>
        /// Task execution events carry only the two states, so the recorded line is the name
        /// followed by from&gt;to.
        /// </summary>
        private static TaskExecutionControlEventHandler RecordTask(List<string> heard, string name)
        {
            return (from, to) => heard.Add(name + ":" + from + ">" + to);
        }

        [Fact]
        public void ComponentControlGoesThroughTheBridge()
        {
            DataObject details = new DataObject("Details"), asked = new DataObject("Layout");
            PlatformComponent viewer = new PlatformComponent("Viewer", 0x500000002UL, details);
            object wrapper = NativeContainer.Wrap<object>(viewer, "CPMSComponentControl");

            IComponentConfig config = (IComponentConfig)wrapper;
            Assert.Equal("Viewer", config.Name);
            Assert.Equal(0x500000002UL, config.Version);
            // A null argument returns the details given to the constructor. A non-null argument
            // comes back as itself.
            Assert.Same(details, config.GetDetails(null));
            Assert.Same(asked, config.GetDetails(asked));

            IComponentControl control = (IComponentControl)wrapper;
            DataObject patient = new DataObject("Patient"), study = new DataObject("Study"), series = new DataObject("Series");
            Assert.Equal(ComponentState.Uninitialized, control.GetComponentState());
            // Each synchronous transition returns the data object it was given, and Shutdown(null)
            // returns null.
            Assert.Same(patient, control.Initialize(patient));
            Assert.Same(study, control.Activate(study));
            Assert.Equal(ComponentState.Active, control.GetComponentState());
            Assert.Same(series, control.Deactivate(series));
            Assert.Equal(ComponentState.Inactive, viewer.GetComponentState());
            Assert.Null(control.Shutdown(null));
            Assert.Equal(ComponentState.ShutDown, control.GetComponentState());

            // a refusal that is no public exception arrives as FailException, its message kept
            FailException refused = Assert.Throws<FailException>(() => control.Activate(study));
            Assert.Equal("Viewer cannot go from ShutDown to Active", refused.Message);
            // The refused transition changes neither the state nor Dataset. Dataset is still null
            // from Shutdown(null).
            Assert.Equal(ComponentState.ShutDown, viewer.GetComponentState());
            Assert.Null(viewer.Dataset);

            PlatformComponent service = new PlatformComponent("Service", 1);
            IComponentControlAsync async = NativeContainer.Wrap<IComponentControlAsync>(service, "CPMSComponentControl");
            // Async calls return nothing, so Dataset on the object shows the argument each call
            // received.
            async.Initialize(patient);
            Assert.Same(patient, service.Dataset);
            async.Activate(study);
            Assert.Same(study, service.Dataset);
            ComponentState from;
            // The out value is the state before the last transition: Active was reached from
            // Initialized.
            Assert.Equal(ComponentState.Active, async.GetComponentState(out from));
            Assert.Equal(ComponentState.Initialized, from);
            async.Deactivate(series);
            Assert.Same(series, service.Dataset);
            async.Shutdown(patient);
            Assert.Same(patient, service.Dataset);
            Assert.Equal(ComponentState.ShutDown, async.GetComponentState(out from));
            Assert.Equal(ComponentState.Inactive, from);
            // Deactivate from ShutDown is refused, and Dataset keeps the patient from Shutdown.
            Assert.Throws<FailException>(() => async.Deactivate(series));
            Assert.Same(patient, service.Dataset);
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

            viewer.Initialize(new DataObject("Patient"));
            viewer.Activate(new DataObject("Study"));
            viewer.Deactivate(null);
            viewer.Shutdown(new DataObject("Series"));
            // Initialize is accepted again after ShutDown, and Exit from Initialized yields
            // Exited. Calls with null carry no Type in the recorded line.
            viewer.Initialize(null);
            viewer.Exit();
            Assert.Equal(new[] { "Initialized:Uninitialized>Initialized Patient", "Activated:Initialized>Active Study", "Deactivated:Active>Inactive",
                "ShutdownCompleted:Inactive>ShutDown Series", "Initialized:ShutDown>Initialized", "ComponentExited:Initialized>Exited" }, heard);

            events.Initialized -= initialized;
            events.Activated -= activated;
            events.Deactivated -= deactivated;
            events.ShutdownCompleted -= shutdown;
            events.ComponentExited -= exited;
            // With every handler removed, HasListeners is false, and the calls below add nothing,
            // so the count stays 6.
            Assert.False(viewer.HasListeners);
            viewer.Initialize(null);
            viewer.Exit();
            Assert.Equal(6, heard.Count);
        }

        [Fact]
        public void TaskControlGoesThroughTheBridge()
        {
            DataObject types = new DataObject("TaskTypes"), task = new DataObject("Scan"), dataset = new DataObject("Series"), context = new DataObject("Context");
            // The data object given here is what TaskTypes returns.
            PlatformTask scan = new PlatformTask(types);
            object wrapper = NativeContainer.Wrap<object>(scan, "CPMSTaskControl");
            Assert.Same(types, ((ITaskConfig)wrapper).TaskTypes);

            ITaskControl control = (ITaskControl)wrapper;
            Assert.Equal(TaskState.Idle, control.TaskState);
            // ValidateTask returns its second argument, the dataset, not the task.
            Assert.Same(dataset, control.ValidateTask(task, dataset, context));
            Assert.Equal(TaskState.Validated, control.TaskState);
            DataObject rescan = new DataObject("Rescan"), image = new DataObject("Image");
            Assert.Same(image, control.ExecuteTask(rescan, image, context));
            Assert.Equal(TaskState.Executing, control.TaskState);
            // Suspend, Resume and StopTask each return the task given to ExecuteTask, here rescan.
            Assert.Same(rescan, control.Suspend());
            Assert.Equal(TaskState.Suspended, scan.TaskState);
            Assert.Same(rescan, control.Resume());
            Assert.Equal(TaskState.Executing, control.TaskState);
            Assert.Same(rescan, control.StopTask());
            Assert.Equal(TaskState.Stopped, control.TaskState);

            NotPresentException none = Assert.Throws<NotPresentException>(() => control.Resume());
            Assert.Equal("no suspended task to make Executing", none.Message);
            // The failed Resume leaves the state at Stopped.
            Assert.Equal(TaskState.Stopped, scan.TaskState);

            PlatformTask print = new PlatformTask();
            ITaskControlAsync async = NativeContainer.Wrap<ITaskControlAsync>(print, "CPMSTaskControl");
            async.ValidateTask(task, dataset, context);
            // The async calls return nothing, so Task on the object shows the task each call
            // received.
            Assert.Same(task, print.Task);
            async.ExecuteTask(rescan, dataset, context);
            Assert.Same(rescan, print.Task);
            async.Suspend();
            TaskState from;
            Assert.Equal(TaskState.Suspended, async.GetTaskState(out from));
            Assert.Equal(TaskState.Executing, from);
            async.Resume();
            async.StopTask();
            // Stopped is reported as coming from Executing, because Resume put the task back into
            // Executing before StopTask.
            Assert.Equal(TaskState.Stopped, async.GetTaskState(out from));
            Assert.Equal(TaskState.Executing, from);
            // Suspend after StopTask is refused with NotPresentException, like Resume in the
            // synchronous case.
            Assert.Throws<NotPresentException>(() => async.Suspend());
        }

        [Fact]
        public void TaskEventsReachADotnetSubscriber()
        {
            PlatformTask scan = new PlatformTask();
            ITaskControlEvents events = NativeContainer.Wrap<ITaskControlEvents>(scan, "CPMSTaskControl");
            List<string> heard = new List<string>();
            // These handlers cast both arguments and read Type, so they must be removed before any
            // call passes null.
            TaskControlEventHandler validated = (task, result) => heard.Add("Validated " + ((DataObject)task).Type + " on " + ((DataObject)result).Type);
            TaskControlEventHandler executed = (task, result) => heard.Add("Executed " + ((DataObject)task).Type + " on " + ((DataObject)result).Type);
            TaskExecutionControlEventHandler suspended = RecordTask(heard, "Suspended"), resumed = RecordTask(heard, "Resumed"), stopped = RecordTask(heard, "Stopped");
            events.Validated += validated;
            events.Executed += executed;
            events.Suspended += suspended;
            events.Resumed += resumed;
            events.Stopped += stopped;

            scan.ValidateTask(new DataObject("Scan"), new DataObject("Series"), null);
            scan.ExecuteTask(new DataObject("Rescan"), new DataObject("Image"), null);
            scan.Suspend();
            scan.Resume();
            scan.Suspend();
            scan.StopTask();
            // Stopping is accepted from Suspended, as the last entry shows.
            Assert.Equal(new[] { "Validated Scan on Series", "Executed Rescan on Image", "Suspended:Executing>Suspended", "Resumed:Suspended>Executing",
                "Suspended:Executing>Suspended", "Stopped:Suspended>Stopped" }, heard);

            events.Validated -= validated;
            events.Executed -= executed;
            events.Suspended -= suspended;
            events.Resumed -= resumed;
            events.Stopped -= stopped;
            Assert.False(scan.HasListeners);
            // The handlers are gone, so the null arguments are never cast. The calls are accepted,
            // and nothing is recorded.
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

            // Initialized is removed before Initialize runs, so it records nothing.
            events.Initialized -= initialized;
            viewer.Initialize(null);
            events.Activated -= first;
            viewer.Activate(null);
            // Only second remains on Activated, so only one entry is recorded.
            Assert.Equal(new[] { "second:Initialized>Active" }, heard);
            // One remaining handler keeps HasListeners true. Removing it turns it false.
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
            // ComponentExited alone kept the object listening, so removing it leaves no listeners.
            Assert.False(viewer.HasListeners);

            events.Initialized += initialized;
            events.Initialized -= initialized;
            // Adding, removing and adding Initialized again leaves one handler. The list below
            // shows Initialize accepted from Exited and heard once.
            events.Initialized += initialized;
            events.ComponentExited += exited;
            viewer.Initialize(null);
            viewer.Exit();
            Assert.Equal(new[] { "ComponentExited:Initialized>Exited", "Initialized:Exited>Initialized", "ComponentExited:Initialized>Exited" }, heard);
        }
    }
}
