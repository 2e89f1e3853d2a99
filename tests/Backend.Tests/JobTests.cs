/*
 * Checks that job queues, queued jobs, interactive performers, the job scheduler and service
 * status, all built in .NET, behave through NativeContainer.Wrap wrappers as they do directly.
 * Setters and calls on a wrapper reach the wrapped object, and that object's events reach handlers
 * added through the wrapper. NewQueue and Submit build queues and jobs with fixed settings, and
 * each test uses a queue ID of its own. Event tests add and remove handlers, then compare the
 * recorded sequence, which pins both the order and which changes raise events. The last test calls
 * the COM-facing queue directly to check that mismatched IIDs are refused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Xunit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Job.Scheduler;
using Zentevik.EvvaVex.Public.Interfaces.Job.Service;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    /// <summary>
    /// Each test creates its own queue, scheduler or status object, so nothing carries from one
    /// test to the next.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Init gets the queue name (the ID plus "-queue"), limits of 5 for completed, cancelled
        /// and failed jobs, a directory, and whether completed jobs may be redone.
        /// </summary>
        private static JobQueue NewQueue(string id, bool redoCompletedJobs = false)
        {
            JobQueue queue = new JobQueue(id);
            queue.Init(id + "-queue", 5, 5, 5, "/var/pms/" + id, redoCompletedJobs);
            return queue;
        }

        /// <summary>
        /// SubmitJob takes name, type, in parameters, priority, submitter, earliest and latest
        /// start time, and retain time. The cast relies on the queue returning QueuedJob objects.
        /// </summary>
        private static QueuedJob Submit(JobQueue queue, string name, string type, int priority, IDataObject inParameters = null)
        {
            return (QueuedJob)queue.SubmitJob(name, type, inParameters, priority, "alice", "2026-01-01T08:00:00", "2026-01-01T20:00:00", 60);
        }

        [Fact]
        public void AJobLivesThroughTheBridge()
        {
            JobQueue queue = NewQueue("q1");
            // Submitted first so the job under test is the queue's second and gets the ID "q1/2".
            Submit(queue, "warm-up", "import", 1);
            DataObject request = new DataObject("ImportRequest"), result = new DataObject("ImportResult");
            QueuedJob stub = Submit(queue, "import CT", "import", 3, request);
            // Wrapped as object so one wrapper can be cast to IJob, IJobUpdate and IJobEvents.
            object wrapper = NativeContainer.Wrap<object>(stub, "CPMSJob");
            IJob job = (IJob)wrapper;
            IJobUpdate update = (IJobUpdate)wrapper;
            List<JobStatus> seen = new List<JobStatus>();
            // The handler receives the queued job itself, not the wrapper.
            JobEventHandler handler = (changed, status) => { Assert.Same(stub, changed); seen.Add(status); };
            ((IJobEvents)wrapper).JobChanged += handler;

            Assert.Equal(new[] { "q1/2", "import CT", "import", "alice" }, new[] { job.ID, job.JobName, job.Type, job.Submitter });
            Assert.Same(queue, job.Queue);
            Assert.Same(request, job.InParameters);
            // Each setter goes through the wrapper and lands on the queued job, as the reads of
            // stub show.
            job.Priority = 7;
            job.LatestStartTime = "2026-01-02T06:00:00";
            job.RetainTime = 120;
            Assert.Equal(7, stub.Priority);
            Assert.Equal("2026-01-02T06:00:00", job.LatestStartTime);
            Assert.Equal("2026-01-01T08:00:00", job.EarliestStartTime);
            Assert.Equal(120, stub.RetainTime);

            // Start, Suspend, Resume and Fail each raise one JobChanged. Setting Progress,
            // IsHanging and RetryCount raises none, so seen ends up with exactly four statuses.
            update.Start();
            update.Suspend();
            update.Resume();
            stub.Progress = 40;
            update.IsHanging = true;
            update.RetryCount = 2;
            Assert.True(job.IsHanging);
            Assert.Equal(40, job.Progress);
            update.Fail();
            Assert.Equal(JobStatus.Failed, job.Status);
            Assert.Equal("Running Suspended Running Failed", string.Join(" ", seen));

            ((IJobEvents)wrapper).JobChanged -= handler;
            // The handler is already removed, so seen does not grow. Retry lifts RetryCount from 2
            // to 3 and puts the job back to Submitted.
            update.Retry();
            update.IsHanging = false;
            Assert.Equal(3, job.RetryCount);
            Assert.Equal(JobStatus.Submitted, job.Status);
            Assert.False(job.IsHanging);
            // Redo is refused for a Submitted job, and StartTime from the earlier run is kept.
            Assert.Throws<JobException>(() => job.Redo());
            Assert.NotNull(job.StartTime);
            update.Start();
            update.Stop();
            Assert.Equal(JobStatus.Stopped, job.Status);
            // Cancel is refused for a Stopped job and leaves CancelFlag unset, while Redo on the
            // same Stopped job is allowed.
            Assert.Throws<JobException>(() => job.Cancel());
            Assert.False(stub.CancelFlag);
            job.Redo();
            update.Start();
            update.Complete();
            // Still four, because the handler was removed before these transitions.
            Assert.Equal(4, seen.Count);
            Assert.Equal(100, job.Completion);
            Assert.Equal(stub.SubmitTime, job.SubmitTime);
            Assert.NotNull(job.StartTime);
            Assert.NotNull(job.StopTime);
            // OutParameters set through IJobUpdate reads back the same on the job and through
            // IJob.
            update.OutParameters = result;
            Assert.Same(result, stub.OutParameters);
            Assert.Same(result, job.OutParameters);
            job.DisabledMode();
            Assert.True(stub.IsDisabled);
            job.EnabledMode();
            Assert.False(stub.IsDisabled);

            // queue q1 was not set up to redo completed jobs
            JobException refused = Assert.Throws<JobException>(() => job.Redo());
            // The message names the queue by the name given to Init, "q1-queue", not by its ID,
            // and the job stays Completed.
            Assert.Contains("q1-queue", refused.Message);
            Assert.Equal(JobStatus.Completed, stub.Status);
        }

        [Fact]
        public void InteractiveJobsAndCancelGoThroughTheBridge()
        {
            QueuedJob stub = Submit(NewQueue("q2"), "annotate", "review", 2);
            object wrapper = NativeContainer.Wrap<object>(stub, "CPMSJob");
            InteractivePerformer performer = new InteractivePerformer();

            // StartInteractive is refused while the job is still Submitted. Once the job runs the
            // call is accepted, and it stores the performer on the job.
            Assert.Throws<JobException>(() => ((IInteractiveJobUpdate)wrapper).StartInteractive(performer));
            stub.Start();
            ((IInteractiveJobUpdate)wrapper).StartInteractive(performer);
            Assert.Same(performer, stub.Interactive);

            // The performer gets its own wrapper under the class name "CPMSPerformer".
            IInteractive interactive = NativeContainer.Wrap<IInteractive>(performer, "CPMSPerformer");
            DataObject window = new DataObject("Window"), windowValue = new DataObject("WindowValue");
            // The performer waits for input until SetData has been called.
            Assert.True(interactive.IsWaitingForInput);
            interactive.SetData(window, windowValue);
            interactive.SetData(new DataObject("Level"), null);
            Assert.False(interactive.IsWaitingForInput);
            // A new DataObject of the same type finds the stored value, so keys are not matched by
            // reference.
            Assert.Same(windowValue, interactive.GetData(new DataObject("Window")));
            // A value stored as null reads back as null, while a key that was never set throws
            // NotPresentException.
            Assert.Null(interactive.GetData(new DataObject("Level")));
            Assert.Throws<NotPresentException>(() => interactive.GetData(new DataObject("Zoom")));
            Assert.False(interactive.InteractiveDone);
            interactive.SetInteractiveDone();
            Assert.True(interactive.InteractiveDone);
            // After SetInteractiveDone, further SetData calls are refused.
            Assert.Throws<JobException>(() => interactive.SetData(window, null));

            ICancel cancel = (ICancel)wrapper;
            Assert.False(cancel.CancelFlag);
            // CancelRequest and AbortRequest only raise their flags. IsCancelled stays false until
            // Cancel runs, and after that a new CancelRequest is refused.
            cancel.CancelRequest();
            Assert.True(cancel.CancelFlag);
            Assert.False(cancel.AbortFlag);
            cancel.AbortRequest();
            Assert.True(cancel.AbortFlag);
            Assert.False(((IJob)wrapper).IsCancelled);
            ((IJob)wrapper).Cancel();
            Assert.True(((IJob)wrapper).IsCancelled);
            Assert.Throws<JobException>(() => cancel.CancelRequest());
        }

        [Fact]
        public void JobQueuesGoThroughTheBridge()
        {
            // Built without NewQueue so that Init runs through the wrapper.
            JobQueue stub = new JobQueue("q3");
            IJobQueue queue = NativeContainer.Wrap<IJobQueue>(stub, "CPMSJobQueue");
            queue.Init("exports", 1, 2, 3, "/var/pms/exports", true);
            // The three limits follow the order of Init's numeric arguments.
            Assert.Equal(new[] { 1, 2, 3 }, new[] { queue.MaxNrCompletedJobs, queue.MaxNrCancelledJobs, queue.MaxNrFailedJobs });
            // JobQueueName is the name given to Init, while ID stays the constructor argument.
            Assert.Equal("exports", queue.JobQueueName);
            Assert.Equal("q3", queue.ID);
            Assert.True(stub.RedoCompletedJobs);

            List<string> events = new List<string>();
            // Each queue handler receives the queue object itself, not the wrapper.
            JobQueueEventHandler added = (q, j) => { Assert.Same(stub, q); events.Add("+" + j.JobName); };
            JobQueueEventHandler removed = (q, j) => { Assert.Same(stub, q); events.Add("-" + j.JobName); };
            JobQueueStatusEventHandler status = (j, s) => events.Add(j.JobName + ":" + s);
            JobQueueEligibleJobEventHandler eligible = q => { Assert.Same(stub, q); events.Add("eligible"); };
            IJobQueueEvents queueEvents = (IJobQueueEvents)queue;
            queueEvents.JobQueueJobAdded += added;
            queueEvents.JobQueueJobRemoved += removed;
            queueEvents.JobQueueStatusChanged += status;
            ((IJobQueueEligibleJobEvents)queue).JobQueueEligibleJob += eligible;

            DataObject request = new DataObject("ExportRequest");
            // Null start times are accepted.
            IJob a = queue.SubmitJob("a", "export", request, 1, "bob", null, null, 10);
            Assert.Same(request, a.InParameters);
            IJob b = queue.SubmitJob("b", "export", null, 5, "bob", null, null, 10);
            // c is eligible first even though its priority 0 is the lowest. Once c runs, b with 5
            // comes next, ahead of a with 1.
            IJob c = queue.SubmitContextJob("c", "export", null, 0, "bob", null, null, 10);
            Assert.Same(c, ((IJobQueueSchedule)queue).EligibleJob);
            ((IJobUpdate)c).Start();
            Assert.Same(b, ((IJobQueueSchedule)queue).EligibleJob);

            // A disabled queue offers no eligible job.
            queue.DisablingMode = DisablingMode.AfterRunningJobs;
            queue.DisabledMode();
            Assert.True(queue.IsDisabled);
            Assert.Equal(DisablingMode.AfterRunningJobs, stub.DisablingMode);
            Assert.Null(((IJobQueueSchedule)queue).EligibleJob);
            queue.EnabledMode();

            IJobQueueAutoDisable autoDisable = (IJobQueueAutoDisable)queue;
            // With AutoDisabled set, a failing job disables the queue by itself and AutoDisabled
            // stays true.
            autoDisable.AutoDisabled = true;
            Assert.True(stub.AutoDisabled);
            ((IJobUpdate)b).Start();
            ((IJobUpdate)b).Fail();
            Assert.True(queue.IsDisabled);
            Assert.True(autoDisable.AutoDisabled);

            queue.DeleteJob(a);
            // Deleting a job that is already gone throws NotPresentException.
            Assert.Throws<NotPresentException>(() => queue.DeleteJob(a));
            // b is Failed and c is Running, so both match; a was already deleted.
            IList started = queue.GetJobs(new[] { "export" }, new[] { JobStatus.Running, JobStatus.Failed });
            Assert.Equal(2, started.Count);
            Assert.Same(b, started[0]);
            Assert.Same(c, started[1]);
            Assert.Equal(2, queue.AllJobs.Count);
            // Each submission raised added then eligible. c's start raised its status then
            // eligible, b's start and failure raised only status events, and deleting a raised
            // removed. The disable and enable calls added nothing.
            Assert.Equal(new[] { "+a", "eligible", "+b", "eligible", "+c", "eligible", "c:Running", "eligible", "b:Running", "b:Failed", "-a" }, events);

            queueEvents.JobQueueJobAdded -= added;
            queueEvents.JobQueueJobRemoved -= removed;
            queueEvents.JobQueueStatusChanged -= status;
            ((IJobQueueEligibleJobEvents)queue).JobQueueEligibleJob -= eligible;
            // The auto-disable left the queue disabled, so it is enabled again before d is
            // submitted.
            queue.EnabledMode();
            IJob d = queue.SubmitJob("d", "export", null, 1, "bob", null, null, 10);
            ((IJobUpdate)d).Start();
            ((IJobUpdate)d).Complete();
            ((IJobUpdate)c).Complete();
            // one completed job is kept: the one that finished last
            Assert.Same(c, Assert.Single(queue.GetJobs(new[] { "export" }, new[] { JobStatus.Completed })));
            // DeleteJob accepts a wrapped job and still finds b in the queue.
            queue.DeleteJob(NativeContainer.Wrap<IJob>(b, "CPMSJob"));
            // d is gone as well, trimmed by the limit of one completed job set in Init.
            Assert.Same(c, Assert.Single(queue.AllJobs));
            // Still eleven, because the handlers were removed before these calls.
            Assert.Equal(11, events.Count);
        }

        [Fact]
        public void TheJobSchedulerGoesThroughTheBridge()
        {
            JobScheduler stub = new JobScheduler();
            IJobScheduler scheduler = NativeContainer.Wrap<IJobScheduler>(stub, "CPMSJobScheduler");
            // Init takes the maximum concurrency and the maximum retry count.
            scheduler.Init(1, 3);
            Assert.Equal(1, scheduler.MaxConcurrency);
            Assert.Equal(3, stub.MaxRetryCount);
            JobQueue low = NewQueue("q4"), high = NewQueue("q5");
            scheduler.AddQueue(low);
            scheduler.AddQueue(high);
            // Queues are kept in the order they were added.
            Assert.Same(high, scheduler.Queues[1]);
            QueuedJob routine = Submit(low, "routine", "print", 2);
            QueuedJob urgent = Submit(high, "urgent", "print", 8);

            // A job not yet handed out has no performer, and asking for one throws
            // NotPresentException.
            Assert.Throws<NotPresentException>(() => scheduler.GetPerformer(urgent));
            Performer printer = new Performer("print", 3);
            // GetJob hands out the urgent job, priority 8 ahead of 2, and starts it.
            Assert.Same(urgent, scheduler.GetJob(printer));
            Assert.Equal(JobStatus.Running, urgent.Status);
            // With MaxConcurrency 1 and one job running, GetJob returns null instead of a second
            // job.
            Assert.Null(scheduler.GetJob(printer));
            // The scheduler recognizes the job behind a wrapper and reports the performer it went
            // to.
            Assert.Same(printer, scheduler.GetPerformer(NativeContainer.Wrap<IJob>(urgent, "CPMSJob")));
            Assert.Same(printer, scheduler.Performers[0]);
            // The counts span both queues: urgent is running and routine is still submitted.
            Assert.Equal(1, scheduler.get_NrJobs((int)JobStatus.Running));
            Assert.Equal(1, scheduler.get_NrJobs((int)JobStatus.Submitted));
            urgent.Complete();
            // A null performer can still take a job. That job then reports a null performer rather
            // than throwing NotPresentException.
            Assert.Same(routine, scheduler.GetJob(null));
            Assert.Null(scheduler.GetPerformer(routine));
            routine.Complete();
            // With no submitted job left, GetJob throws, unlike the null it returns when
            // concurrency is used up.
            Assert.Throws<NotPresentException>(() => scheduler.GetJob(null));

            List<bool> changes = new List<bool>();
            JobSchedulerEventHandler handler = (s, disabled) => { Assert.Same(stub, s); changes.Add(disabled); };
            ((IJobSchedulerEvents)scheduler).JobSchedulerChanged += handler;
            // DisabledMode raises JobSchedulerChanged with true and EnabledMode raises it with
            // false. The last DisabledMode runs after the handler is removed and records nothing.
            scheduler.DisablingMode = DisablingMode.AfterAllJobs;
            scheduler.DisabledMode();
            Assert.True(scheduler.IsDisabled);
            Assert.Equal(DisablingMode.AfterAllJobs, scheduler.DisablingMode);
            scheduler.EnabledMode();
            ((IJobSchedulerEvents)scheduler).JobSchedulerChanged -= handler;
            scheduler.DisabledMode();
            Assert.Equal(new[] { true, false }, changes);
        }

        [Fact]
        public void ServiceStatusGoesThroughTheBridge()
        {
            ServiceStatus stub = new ServiceStatus();
            // Wrapped as object so it can be cast to the status, update and event interfaces.
            object wrapper = NativeContainer.Wrap<object>(stub, "CPMSServiceStatus");
            List<int> changes = new List<int>();
            ServiceStatusEventHandler handler = changes.Add;
            ((IServiceStatusEvents)wrapper).ServiceStatusChanged += handler;

            ((IServiceStatusUpdate)wrapper).Status = 2;
            ((IServiceStatusUpdate)wrapper).Status = 2;
            ((IServiceStatusUpdate)wrapper).Status = 3;
            Assert.Equal(3, ((IServiceStatus)wrapper).Status);
            ((IServiceStatusEvents)wrapper).ServiceStatusChanged -= handler;
            ((IServiceStatusUpdate)wrapper).Status = 1;
            // Setting 2 twice raised only one event, so only changes of value are reported. The
            // final 1 came after the handler was removed.
            Assert.Equal(new[] { 2, 3 }, changes);

            // not a public exception: the ComWrapper hands it on as a FailException
            FailException refused = Assert.Throws<FailException>(() => ((IServiceStatusUpdate)wrapper).Status = -1);
            // The refused -1 leaves Status at 1.
            Assert.IsType<ArgumentOutOfRangeException>(refused.InnerException);
            Assert.Equal(1, stub.Status);
        }

        [Fact]
        public void GetJobsHandsOnExactlyTheStatusesAsked()
        {
            JobQueue stub = NewQueue("q6");
            // The one job is an export job left Submitted, the status that stale zeros in the
            // array would match.
            Submit(stub, "waiting export", "export", 1);
            IJobQueue queue = NativeContainer.Wrap<IJobQueue>(stub, "CPMSJobQueue");

            // each call borrows its status array from a cache that may hand out a longer (cleared) one, left from the
            // call before: its zeros past the statuses asked are Submitted
            Assert.Throws<NotPresentException>(() => queue.GetJobs(new[] { "import" }, new[] { JobStatus.Failed, JobStatus.Cancelled, JobStatus.Stopped }));
            // Only Completed is asked for. If leftover zeros counted as Submitted, the waiting
            // export job would match and no exception would be thrown. No match shows as
            // NotPresentException rather than an empty list.
            Assert.Throws<NotPresentException>(() => queue.GetJobs(new[] { "export" }, new[] { JobStatus.Completed }));
        }

        [Fact]
        public void TheQueueEventsShareOneListenerThatGoesWithTheLastHandler()
        {
            JobQueue stub = NewQueue("q7");
            // Only the queue event interface is needed, so the wrapper is made for it alone.
            IJobQueueEvents events = NativeContainer.Wrap<IJobQueueEvents>(stub, "CPMSJobQueue");
            List<string> seen = new List<string>();
            JobQueueEventHandler added = (q, j) => seen.Add("+" + j.JobName);
            JobQueueStatusEventHandler status = (j, s) => seen.Add(j.JobName + ":" + s);

            events.JobQueueStatusChanged += status;
            events.JobQueueJobAdded += added;
            events.JobQueueStatusChanged -= status;
            Submit(stub, "a", "print", 1).Start();
            events.JobQueueJobAdded -= added;
            Submit(stub, "b", "print", 1).Start();
            events.JobQueueStatusChanged += status;
            Submit(stub, "c", "print", 1).Start();
            events.JobQueueStatusChanged -= status;
            Submit(stub, "d", "print", 1).Start();

            // Trace: once status and added are attached and status is removed, the listener stays
            // for added, so a records "+a" but not its Running. Removing added drops the listener,
            // and b records nothing. Adding status back records c's Running but not its addition,
            // and after status is removed d records nothing.
            Assert.Equal(new[] { "+a", "c:Running" }, seen);
        }

        [Fact]
        public void TheComSideRefusesInterfacesItWasNotAskedFor()
        {
            JobQueue stub = NewQueue("q8");
            IJob job = Submit(stub, "a", "print", 1);
            // The COM-facing queue takes jobs as raw pointers, each with an IID naming its
            // interface.
            IPMSJobQueue comQueue = (IPMSJobQueue)ComWrapperFactory.GetWrapperForObject(stub);
            IntPtr p = IntPtr.Zero;
            // p receives the job as an IPMSJob pointer and holds a reference that has to be
            // released.
            ComUtils.returnPureAsRequestedCOMInterface(job, ComUtils.IPMSJobGuid, ref p);
            try
            {
                Guid wrongIid = ComUtils.IPMSDataObjectGuid;
                // The pointer is a job but the IID names a data object, so deleteJob fails with
                // E_NOINTERFACE, surfaced as FailException (a COMException), and the job stays in
                // the queue.
                COMException wrongIn = Assert.Throws<FailException>(() => comQueue.deleteJob(ref wrongIid, p));
                Assert.Equal(unchecked((int)0x80004002), wrongIn.ErrorCode);
                Assert.Single(stub.AllJobs);

                Guid dataObjectIid = ComUtils.IPMSDataObjectGuid, wrongOut = ComUtils.IPMSDataObjectGuid;
                IntPtr submitted;
                // The result IID names a data object rather than a job, so submitJob fails with
                // E_NOINTERFACE.
                COMException wrongResult = Assert.Throws<FailException>(() => comQueue.submitJob("b", "print", ref dataObjectIid, IntPtr.Zero, 1, "bob", null, null, 10, ref wrongOut, out submitted));
                Assert.Equal(unchecked((int)0x80004002), wrongResult.ErrorCode);
            }
            finally
            {
                // Released in finally so the reference in p is given back even when an assertion
                // fails.
                ComUtils.Release(p);
            }
        }
    }
}
