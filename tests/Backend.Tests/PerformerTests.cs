/*
 * Runs job performers through the bridge. A factory creates them by type name, the IPerformer
 * wrapper drives their lifecycle, and the event interfaces of the same wrapper deliver status,
 * progress and user progress to .NET handlers. The assertions follow each performer's state across
 * ordered calls: init, start values, start, resume and destroy. The last test calls the COM side
 * directly to check that it refuses a pointer under the wrong IID and leaves the performer
 * untouched.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Xunit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    public class PerformerTests
    {
        [Fact]
        public void PerformersAreCreatedByNameAndRunThroughTheBridge()
        {
            PerformerFactory plugIns = new PerformerFactory();
            // The number given at registration is the completion total the performer reaches when
            // finished: 4 for Reconstruct, 2 for Review.
            plugIns.Register("Reconstruct", 4);
            plugIns.Register("Review", 2);
            IPerformerFactory factory = NativeContainer.Wrap<IPerformerFactory>(plugIns, "CPMSPerformerFactory");

            // The factory hands back the Performer object itself rather than a wrapper, which the
            // type assertion checks.
            Performer reconstruct = Assert.IsType<Performer>(factory.CreatePerformerOfType("Reconstruct"));
            Performer review = Assert.IsType<Performer>(factory.CreatePerformerOfType("Review"));
            Assert.Equal("Reconstruct", reconstruct.Type);
            Assert.Equal("Review", review.Type);
            Assert.Throws<NotPresentException>(() => factory.CreatePerformerOfType("Print"));

            IPerformer automatic = NativeContainer.Wrap<IPerformer>(reconstruct, "CPMSPerformer");
            DataObject configuration = new DataObject("Configuration"), series = new DataObject("Series");
            automatic.Init(configuration);
            Assert.Same(configuration, reconstruct.Configuration);
            // Starting at progress 50 with a total of 4 gives Completion 2. The automatic run then
            // ends at 100 and 4, and the in parameters come back as the out parameters.
            automatic.SetStartValues(series, 50, PerformerRunMode.Automatic);
            Assert.Equal(50, automatic.Progress);
            Assert.Equal(2, automatic.Completion);
            Assert.Same(series, automatic.InParameters);
            Assert.Null(automatic.OutParameters);
            automatic.Start();
            Assert.Equal(PerformerStatus.Finished, automatic.Status);
            Assert.Equal(100, automatic.Progress);
            Assert.Equal(4, automatic.Completion);
            Assert.Same(series, automatic.OutParameters);

            IPerformer interactive = NativeContainer.Wrap<IPerformer>(review, "CPMSPerformer");
            interactive.Init(null);
            // Start on a performer initialised with null throws, and the message names the
            // performer's type.
            NotPresentException unconfigured = Assert.Throws<NotPresentException>(() => interactive.Start());
            Assert.Equal("performer Review has no configuration", unconfigured.Message);
            interactive.Init(configuration);
            interactive.RunMode = PerformerRunMode.Interactive;
            Assert.Equal(PerformerRunMode.Interactive, review.RunMode);
            // In interactive mode Start stops at Suspended half way, at progress 50, and IsHanging
            // stays true until Resume finishes the run.
            interactive.Start();
            Assert.Equal(PerformerStatus.Suspended, interactive.Status);
            Assert.True(interactive.IsHanging);
            Assert.Equal(50, interactive.Progress);
            interactive.Resume();
            Assert.Equal(PerformerStatus.Finished, interactive.Status);
            Assert.False(interactive.IsHanging);
            Assert.Equal(PerformerRunMode.Interactive, interactive.RunMode);

            interactive.DisabledMode();
            Assert.True(interactive.IsDisabled);
            interactive.EnabledMode();
            Assert.False(interactive.IsDisabled);
            interactive.Destroy();
            // Destroy returns the performer to Idle.
            Assert.Equal(PerformerStatus.Idle, review.Status);
        }

        [Fact]
        public void PerformerEventsProgressAndUserProgressReachDotnetSubscribers()
        {
            Performer review = new Performer("Review", 4);
            // Wrapped as object so that the same wrapper can be cast to IPerformer and to each of
            // the three event interfaces.
            object wrapper = NativeContainer.Wrap<object>(review, "CPMSPerformer");
            IPerformer performer = (IPerformer)wrapper;
            List<string> seen = new List<string>();
            PerformerEventHandler onStatus = (p, status) => seen.Add(((Performer)p).Type + " " + status);
            // The handler checks that the sender is the very Performer object, so anything else in
            // its place would show in the text.
            PerformerProgressEventHandler onProgress = (p, progress, completion) => seen.Add(progress + "% " + completion + (p == review ? "" : " from another performer"));
            UserProgressEventHandler onUser = (message, progress, userInputRequired) => seen.Add(message + " at " + progress + "%" + (userInputRequired ? ", input required" : ""));

            ((IPerformerEvents)wrapper).PerformerChanged += onStatus;
            ((IPerformerProgressEvents)wrapper).PerformerProgressChanged += onProgress;
            ((IUserProgressEvents)wrapper).UserProgressChanged += onUser;
            performer.Init(new DataObject("Configuration"));
            performer.RunMode = PerformerRunMode.Interactive;
            performer.Start();
            performer.Resume();
            // With a total of 4, each step adds 25% and 1 to completion. The interactive run
            // suspends at 50%, reports user progress on suspending and on resuming, and raises
            // status events around each phase.
            Assert.Equal(new[]
            {
                "Review Initialized", "Review Running", "25% 1", "50% 2", "Review Suspended", "Review waits for the user at 50%, input required",
                "Review resumed by the user at 50%", "Review Running", "75% 3", "100% 4", "Review Finished",
            }, seen);

            ((IPerformerEvents)wrapper).PerformerChanged -= onStatus;
            ((IPerformerProgressEvents)wrapper).PerformerProgressChanged -= onProgress;
            ((IUserProgressEvents)wrapper).UserProgressChanged -= onUser;
            // With every handler removed, a whole destroy, init and start cycle must add nothing
            // to seen.
            seen.Clear();
            performer.Destroy();
            performer.Init(new DataObject("Configuration"));
            performer.Start();
            Assert.Empty(seen);

            // A throwing handler's NotPresentException comes back out of Destroy, the call that
            // raised the status event.
            PerformerEventHandler refusing = (p, status) => { throw new NotPresentException("no display for " + status); };
            ((IPerformerEvents)wrapper).PerformerChanged += refusing;
            Assert.Throws<NotPresentException>(() => performer.Destroy());
            ((IPerformerEvents)wrapper).PerformerChanged -= refusing;
        }

        [Fact]
        public void AListenerStaysWhileASubscriberIsLeftAndIsAdvisedAgainAfterTheLastLeaves()
        {
            Performer reconstruct = new Performer("Reconstruct", 2);
            IPerformerProgressEvents events = NativeContainer.Wrap<IPerformerProgressEvents>(reconstruct, "CPMSPerformer");
            IPerformer performer = (IPerformer)events;
            List<string> seen = new List<string>();
            PerformerProgressEventHandler first = (p, progress, completion) => seen.Add("first " + progress);
            PerformerProgressEventHandler second = (p, progress, completion) => seen.Add("second " + progress);
            performer.Init(new DataObject("Configuration"));

            events.PerformerProgressChanged += first;
            events.PerformerProgressChanged += second;
            // Removing first while second remains keeps delivery going. With a total of 2, the run
            // has steps at 50 and 100, and only second hears them.
            events.PerformerProgressChanged -= first;
            performer.SetStartValues(new DataObject("Series"), 0, PerformerRunMode.Automatic);
            performer.Start();
            Assert.Equal(new[] { "second 50", "second 100" }, seen);

            // After the last handler leaves and one is added again, events must flow once more.
            // Starting at 50 leaves only the 100 step.
            events.PerformerProgressChanged -= second;
            events.PerformerProgressChanged += first;
            seen.Clear();
            performer.SetStartValues(new DataObject("Series"), 50, PerformerRunMode.Automatic);
            performer.Start();
            Assert.Equal(new[] { "first 100" }, seen);
            events.PerformerProgressChanged -= first;
        }

        [Fact]
        public void TheComSideRefusesDataObjectsPassedAsAnotherInterface()
        {
            Performer reconstruct = new Performer("Reconstruct", 4);
            // The CCW is called directly, with no .NET wrapper in between, so its IID check is all
            // that stands before the performer.
            IPMSPerformer com = (IPMSPerformer)ComWrapperFactory.GetWrapperForObject(reconstruct);
            // A performer IID rather than a data object IID, so both calls below must refuse the
            // series pointer.
            Guid other = ComUtils.IPMSPerformerGuid;
            IntPtr series = ComUtils.GetIUnknownForObject(ComWrapperFactory.GetWrapperForObject(new DataObject("Series")));

            // The refusal comes back as FailException with E_NOINTERFACE. The performer keeps its
            // defaults: progress 0, Automatic and no in parameters.
            FailException refused = Assert.Throws<FailException>(() => com.setStartValues(ref other, series, 75, (int)PerformerRunMode.Interactive));
            Assert.Equal(unchecked((int)0x80004002), refused.ErrorCode);
            Assert.Equal(0, reconstruct.Progress);
            Assert.Equal(PerformerRunMode.Automatic, reconstruct.RunMode);
            Assert.Null(reconstruct.InParameters);
            refused = Assert.Throws<FailException>(() => com.init(ref other, series));
            Assert.Equal(unchecked((int)0x80004002), refused.ErrorCode);
            Assert.Equal(PerformerStatus.Idle, reconstruct.Status);
            Assert.Null(reconstruct.Configuration);
            // Drops the reference that GetIUnknownForObject gave the test.
            ComUtils.Release(series);
        }
    }
}
