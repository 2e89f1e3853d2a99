/*
 * Declares the performer side of the job system. A factory creates a performer of a named type.
 * The performer is initialised with a parameter object, can be given start values, is started,
 * resumed and switched between enabled and disabled modes, and reports its run mode, progress,
 * completion, hanging state and status. Two notify interfaces receive its status changes and its
 * progress changes. Objects cross as raw IntPtr interface pointers paired with a Guid naming the
 * interface, and flags are ints rather than bools.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer
{
    [Guid("c85dc3d6-1bfc-480d-954f-7aab9ff99857")]
    public interface IPMSPerformer
    {
        void destroy();
        void enabledMode();
        void disabledMode();
        void resume();
        void start();
        void setRunMode(int mode);
        void getRunMode(out int pMode);
        void getCompletion(out int pCompletion);
        void getProgress(out int pProgress);
        void isHanging(out int pFlag);
        void isDisabled(out int pFlag);
        void getStatus(out int pStatus);
        void getOutParameters(ref Guid riid, out IntPtr ppIDataObject);
        void getInParameters(ref Guid riid, out IntPtr ppIDataObject);
        /// <summary>
        /// Takes the same Guid and pointer pair as init, plus a progress value and a run mode given
        /// together with the parameter object.
        /// </summary>
        void setStartValues(ref Guid riid, IntPtr pIDataObject, int progress, int mode);
        void init(ref Guid riid, IntPtr pIDataObject);
    }

    [Guid("aacb5439-f64d-4341-a3cf-ac2064713108")]
    public interface IPMSPerformerFactory
    {
        /// <summary>
        /// The performer type is chosen by the string, and riid names the interface that
        /// ppIPerformer is returned as.
        /// </summary>
        void createPerformerOfType(string performerType, ref Guid riid, out IntPtr ppIPerformer);
    }

    /// <summary>Sink of a performer's status changes (IPMSPerformerNotifyImpl.onPerformerChanged).</summary>
    [Guid("74fc9849-b131-45b5-a749-f679262ad782")]
    public interface IPMSPerformerNotify
    {
        void onPerformerChanged(IntPtr pIPerformer, int status);
    }

    /// <summary>Sink of a performer's progress (IPMSPerformerProgressNotifyImpl.onPerformerProgressChanged).</summary>
    [Guid("bbf97a07-fb89-4b66-8d98-90b9f72e3c2d")]
    public interface IPMSPerformerProgressNotify
    {
        /// <summary>
        /// Progress and completion arrive together in one call, matching the separate getProgress
        /// and getCompletion getters on the performer.
        /// </summary>
        void onPerformerProgressChanged(IntPtr pIPerformer, int progress, int completion);
    }
}
