using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job
{
    /// <summary>Sink of the progress shown to the user (IPMSUserProgressNotifyImpl.onUserProgress).</summary>
    [Guid("0ebfbc3f-cc84-4f3a-bda0-b464cd687f0a")]
    public interface IPMSUserProgressNotify
    {
        void onUserProgress(string message, int progress, int userInputRequired);
    }
}
