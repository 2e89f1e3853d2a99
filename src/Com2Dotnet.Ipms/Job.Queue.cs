/*
 * Declares the job queue interfaces. IPMSJob reads a job's times, priority, retry count, progress,
 * flags, parameters and identity. IPMSJobUpdate and IPMSInteractiveJobUpdate drive its state
 * changes. IPMSJobQueue submits, lists and deletes jobs and holds the queue's limits and disabling
 * mode. IPMSJobQueueSchedule hands out the next eligible job. Notify interfaces, and delegates
 * with matching signatures, carry job, queue and eligibility events. Objects cross as raw IntPtr
 * interface pointers paired with the Guid of their interface.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue
{
    [Guid("33094c51-5106-4afd-aaf4-2f5493035866")]
    public interface IPMSJob
    {
        void redo();
        void cancel();
        void enabledMode();
        void disabledMode();
        /// <summary>
        /// Every time on a job is passed as a string, both in these getters and in the
        /// setLatestStartTime and setEarliestStartTime setters.
        /// </summary>
        void getStopTime(out string pDateTime);
        void getStartTime(out string pDateTime);
        void getSubmitTime(out string pDateTime);
        void setRetainTime(int time);
        void getRetainTime(out int pTime);
        void getRetryCount(out int pCount);
        /// <summary>
        /// Returns the queue that holds this job as the interface named by riid.
        /// </summary>
        void getQueue(ref Guid riid, out IntPtr ppIJobQueue);
        void setLatestStartTime(string dateTime);
        void getLatestStartTime(out string pDateTime);
        void setEarliestStartTime(string dateTime);
        void getEarliestStartTime(out string pDateTime);
        void getSubmitter(out string pName);
        void setPriority(int priority);
        void getPriority(out int pPriority);
        void getCompletion(out int pCompletion);
        void getProgress(out int pProgress);
        void isHanging(out int pFlag);
        void isCancelled(out int pFlag);
        void isDisabled(out int pFlag);
        void getStatus(out int pStatus);
        void getOutParameters(ref Guid riid, out IntPtr ppIDataObject);
        void getInParameters(ref Guid riid, out IntPtr ppIDataObject);
        void getType(out string pType);
        void getJobName(out string pName);
        void getID(out string pId);
    }

    /// <summary>
    /// The write side of a job: IPMSJob only reads state, while these calls move the job between
    /// states and set its retry count, hanging flag and output parameters.
    /// </summary>
    [Guid("c5837439-6ff2-4db0-a4e2-006433f1a812")]
    public interface IPMSJobUpdate
    {
        void stop();
        void fail();
        void complete();
        void retry();
        void resume();
        void suspend();
        void start();
        void setRetryCount(int count);
        void setHanging(int flag);
        void setOutParameters(ref Guid riid, IntPtr pIDataObject);
    }

    [Guid("1ec4e679-2f2d-4de0-9d1b-4caaf526db49")]
    public interface IPMSInteractiveJobUpdate
    {
        /// <summary>
        /// The performer handed in is a raw pointer whose interface is named by iid.
        /// </summary>
        void startInteractive(ref Guid iid, IntPtr interactivePerformer);
    }

    [Guid("08f0333f-5502-41c1-a817-1bd1ea28362f")]
    public interface IPMSJobQueue
    {
        void deleteJob(ref Guid riid, IntPtr pIJob);
        /// <summary>
        /// riid1 names the interface of pIDataObject and riid2 names the interface wanted for the
        /// returned job. Its remaining arguments are the same as submitJob's: a priority, a
        /// submitter, the earliest and latest start times as strings, and a retain time.
        /// </summary>
        void submitContextJob(string name, string type, ref Guid riid1, IntPtr pIDataObject, int priority, string submitter, string earliestDT, string latestDT, int retainTime, ref Guid riid2, out IntPtr ppIJob);
        void submitJob(string name, string type, ref Guid riid1, IntPtr pIDataObject, int priority, string submitter, string earliestDT, string latestDT, int retainTime, ref Guid riid2, out IntPtr ppIJob);
        void enabledMode();
        void disabledMode();
        void setDisablingMode(int mode);
        void getMaxNrCancelledJobs(out int pNrJobs);
        void getMaxNrFailedJobs(out int pNrJobs);
        void getMaxNrCompletedJobs(out int pNrJobs);
        /// <summary>
        /// Each array travels with its element count: nrJobTypes gives the length of types and
        /// nrJobStates the length of states, so a caller has to keep each count in step with its
        /// array.
        /// </summary>
        void getJobs(int nrJobTypes, string[] types, int nrJobStates, int[] states, ref Guid riid, out IntPtr ppIOrderedCollection);
        void getAllJobs(ref Guid riid, out IntPtr ppIOrderedCollection);
        void getDisablingMode(out int pMode);
        void isDisabled(out int pFlag);
        void getJobQueueName(out string pName);
        void getID(out string pId);
        /// <summary>
        /// Sets the queue's name, three limits with the same names as the getMaxNr getters, a
        /// persistency directory, and redoCompletedJobs, which is passed as an int flag.
        /// </summary>
        void init(string name, int maxNrCompletedJobs, int maxNrCancelledJobs, int maxNrFailedJobs, string persistencyDir, int redoCompletedJobs);
    }

    [Guid("8e677368-2649-4651-8699-d95b548f3ef2")]
    public interface IPMSJobQueueSchedule
    {
        /// <summary>
        /// ppIJobOut is returned as the interface named by riid.
        /// </summary>
        void getEligibleJob(ref Guid riid, out IntPtr ppIJobOut);
    }

    [Guid("684c67e1-91c7-43ee-9b91-34b330cffb92")]
    public interface IPMSJobQueueAutoDisable
    {
        void isAutoDisabled(out int pIsAutoDisabled);
        void setAutoDisabled(int b);
    }

    /// <summary>
    /// Has the same signature as IPMSJobNotify.onJobChanged.
    /// </summary>
    public delegate void COMJobEventHandler(IntPtr pIJob, int status);

    /// <summary>
    /// Has the same signature as onJobQueueJobAdded and onJobQueueJobRemoved.
    /// </summary>
    public delegate void COMJobQueueJobEventHandler(IntPtr pIJobQueue, IntPtr pIJob);

    /// <summary>
    /// Has the same signature as onJobQueueStatusChanged, which takes a job pointer, not a queue
    /// pointer.
    /// </summary>
    public delegate void COMJobQueueStatusEventHandler(IntPtr pIJob, int status);

    /// <summary>
    /// Has the same signature as onJobQueueEligibleJobAvailable.
    /// </summary>
    public delegate void COMJobQueueEligibleJobEventHandler(IntPtr pIJobQueue);

    [Guid("d1aa56b1-f88c-4da0-8f00-b0967f8144ed")]
    public interface IPMSJobNotify
    {
        void onJobChanged(IntPtr pIJob, int status);
    }

    [Guid("06862114-135b-4de7-b02d-5033b371bd13")]
    public interface IPMSJobQueueNotify
    {
        void onJobQueueStatusChanged(IntPtr pIJob, int status);
        void onJobQueueJobAdded(IntPtr pIJobQueue, IntPtr pIJob);
        void onJobQueueJobRemoved(IntPtr pIJobQueue, IntPtr pIJob);
    }

    [Guid("46891f24-bed6-49db-a7cd-5a562e1a5f6d")]
    public interface IPMSJobQueueEligibleJobNotify
    {
        void onJobQueueEligibleJobAvailable(IntPtr pIJobQueue);
    }
}
