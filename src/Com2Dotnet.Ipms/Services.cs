/*
 * Declares getting and setting a data value chosen by a data type info pointer, each with its own
 * Guid.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services
{
    [Guid("805be32d-579b-478c-8f50-27ffab448a0c")]
    public interface IPMSDataControl
    {
        void GetData(ref Guid riid, IntPtr pIDataTypeInfo, ref Guid resriid, out IntPtr ppIResult);
        void SetData(ref Guid riid, IntPtr pIDataTypeInfo, ref Guid resriid, IntPtr pIDataValue);
    }
}
