/*
 * Declares the job scheduler, which is set up with a maximum concurrency and a maximum retry
 * count. Queues are added to it, and it lists its queues and performers as ordered collections,
 * counts jobs by status, and has enabled and disabled modes. A notify interface reports its
 * disabled flag as an int.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Scheduler
{
    [Guid("05c9d7c2-58f3-437a-bdee-6dffa6b3f6d9")]
    public interface IPMSJobScheduler
    {
        void enabledMode();
        void disabledMode();
        void setDisablingMode(int mode);
        void getNrJobs(int status, out int pNrJobs);
        void getMaxConcurrency(out int pMaxConcur);
        void getDisablingMode(out int pMode);
        void isDisabled(out int pFlag);
        /// <summary>
        /// Maps a performer to its job, and getPerformer maps the other way. Both take the Guid of
        /// the object given and the Guid of the interface wanted back.
        /// </summary>
        void getJob(ref Guid riid1, IntPtr pIPerformer, ref Guid riid2, out IntPtr ppIJob);
        void getPerformer(ref Guid riid1, IntPtr pIJob, ref Guid riid2, out IntPtr ppIPerformer);
        void getPerformers(ref Guid riid, out IntPtr ppIOrderedCollection);
        void getQueues(ref Guid riid, out IntPtr ppIOrderedCollection);
        void addQueue(ref Guid riid, IntPtr pIJobQueue);
        void init(int maxConcurrency, int maxRetryCount);
    }

    [Guid("52f37f99-4867-47ac-9d56-66f0d1a416a7")]
    public interface IPMSJobSchedulerNotify
    {
        void onJobSchedulerChanged(IntPtr pIJobScheduler, int isDisabled);
    }
}
