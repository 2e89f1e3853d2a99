/*
 * Three interfaces around one int service status: reading it, setting it, and being told when it
 * changes.
 */
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Service
{
    [Guid("978f7da9-14a6-4366-890b-b96bb30367f1")]
    public interface IPMSServiceStatus
    {
        void getStatus(out int status);
    }

    [Guid("72137e55-3638-4c01-ba09-b0e5f74bbc8c")]
    public interface IPMSServiceStatusUpdate
    {
        void setStatus(int status);
    }

    [Guid("cc9cf6bf-b684-4c67-ae1f-0fa5491ff078")]
    public interface IPMSServiceStatusNotify
    {
        void onServiceStatusChanged(int status);
    }
}
