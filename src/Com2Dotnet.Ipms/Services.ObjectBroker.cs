/*
 * Declares an object broker that returns an object for a data object info pointer, as the
 * interface named by resriid.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ObjectBroker
{
    [Guid("a83f2943-6492-4361-9f3b-8d2b2e654c82")]
    public interface IPMSObjectBroker
    {
        void getObject(ref Guid riid, IntPtr pDataObjectInfo, ref Guid resriid, out IntPtr ppObject);
    }
}
