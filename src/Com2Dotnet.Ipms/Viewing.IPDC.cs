using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Viewing.IPDC
{
    [Guid("6e458214-7205-4261-b1c3-65c65eac97c1")]
    public interface IPMSInitialize
    {
        void setControlModel(ref Guid resriid, IntPtr ppIResult);
        void getControlModel(ref Guid resriid, out IntPtr ppIResult);
        void setName(string name);
        void getName(out string name);
    }
}
