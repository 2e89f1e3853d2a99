using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities
{
    [Guid("c6376751-3190-4317-b73a-e6c29dd329fc")]
    public interface IPMSDICOMROIDToFileName
    {
        void convertROIDToFileName(int nrROIDs, string[] ROIDs, int nrOfElements, string[] pBuffer, out int pActualNrElements, out int pMaxNrElements);
    }

    [Guid("a2fe890f-e306-4013-8f50-5ca2dacec0fc")]
    public interface IPMSDICOMTagExtractor
    {
        void extractFromDICOM(ref Guid riid1, IntPtr pIPMSSequentialStream, int nrOfElements, uint[] pBuffer, ref Guid riid2, out IntPtr ppIDataObject);
    }

    [Guid("1444dbed-aaf2-4948-97fb-64f031d24260")]
    public interface IPMSSequentialStream
    {
        void write(int cbSize, byte[] pBuffer, out int pcbWritten);
        void read(int cbSize, byte[] pBuffer, out int pcbRead);
    }

    [Guid("a3f17ef0-8a33-4a9d-b63d-ff9da159dcc5")]
    public interface IPMSEnumerator
    {
        void copy(ref Guid riid, out IntPtr pIEnumerator);
        void reset();
        void skip(int nrOfElements);
        void next(int nrOfElements, ref Guid riid, IntPtr[] ppIUnknown, out int pActualMembers);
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
