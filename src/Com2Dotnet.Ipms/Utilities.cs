using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities
{
    [Guid("c6376751-3190-4317-b73a-e6c29dd329fc")]
    public interface IPMSDICOMROIDToFileName
    {
        void convertROIDToFileName(int nrROIDs, string[] ROIDs, int nrOfElements, string[] pBuffer, out int pActualNrElements, out int pMaxNrElements);
    }

    [Guid("62487b6d-bbe5-4ed6-93ca-7298c168638b")]
    public interface IPMSOrderedCollection
    {
        void contains(IntPtr pIUnknown, out int result);
        void getEnum(ref Guid riid, out IntPtr ppIEnum);
        void getSize(out int nrOfElements);
        void get(int i, ref Guid riid, out IntPtr ppIUnknown);
    }
}
