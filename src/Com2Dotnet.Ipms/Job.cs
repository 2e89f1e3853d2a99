/*
 * Declares three job-side interfaces. One is a sink for progress messages to the user, including
 * an int flag telling whether user input is needed. One carries abort and cancel requests. One
 * lets an interactive step wait for input, exchange data objects and be marked done.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job
{
    /// <summary>Sink of the progress shown to the user (IPMSUserProgressNotifyImpl.onUserProgress).</summary>
    [Guid("0ebfbc3f-cc84-4f3a-bda0-b464cd687f0a")]
    public interface IPMSUserProgressNotify
    {
        void onUserProgress(string message, int progress, int userInputRequired);
    }

    [Guid("3f8366b2-30ab-4468-8dfb-03118d2fae2b")]
    public interface IPMSCancel
    {
        /// <summary>
        /// Abort and cancel are separate requests, and each has its own flag getter.
        /// </summary>
        void abortRequest();
        void getAbortFlag(out int pAbortFlag);
        void cancelRequest();
        void getCancelFlag(out int pCancelFlag);
    }

    [Guid("bb2d51b0-308c-4ff7-ae51-6a102f9f11ad")]
    public interface IPMSInteractive
    {
        void isWaitingForInput(out int pWaitingForInput);
        void getInteractiveDone(out int pInteractiveDone);
        void setInteractiveDone();
        /// <summary>
        /// riid1 names the interface of the control object given, and riid2 names the interface
        /// wanted for the returned data object.
        /// </summary>
        void getData(ref Guid riid1, IntPtr controlDataObject, ref Guid riid2, out IntPtr ppDataObject);
        void setData(ref Guid riid1, IntPtr controlDataObject, ref Guid riid2, IntPtr valueDataObject);
    }
}
