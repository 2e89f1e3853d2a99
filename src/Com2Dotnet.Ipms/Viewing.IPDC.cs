/*
 * Declares an initialisation interface that sets and gets a control model object and a string
 * name.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Viewing.IPDC
{
    [Guid("c3e15e6c-3489-4f69-93c2-7b2700de90d6")]
    public interface IPMSInitialize
    {
        void setControlModel(ref Guid resriid, IntPtr ppIResult);
        void getControlModel(ref Guid resriid, out IntPtr ppIResult);
        void setName(string name);
        void getName(out string name);
    }
}
