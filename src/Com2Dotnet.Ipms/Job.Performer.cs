using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer
{
    [Guid("2be79c81-8393-45e8-8950-4fdffe8e98c3")]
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
        void setStartValues(ref Guid riid, IntPtr pIDataObject, int progress, int mode);
        void init(ref Guid riid, IntPtr pIDataObject);
    }
}
