using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities
{
    [Guid("c6376751-3190-4317-b73a-e6c29dd329fc")]
    public interface IPMSDICOMROIDToFileName
    {
        void convertROIDToFileName(int nrROIDs, string[] ROIDs, int nrOfElements, string[] pBuffer, out int pActualNrElements, out int pMaxNrElements);
    }

    [Guid("1a4aa024-83b8-49d1-9f52-c8e0b7fb13f6")]
    public interface IPMSContextData
    {
        void getContextData(ref Guid iid, out IntPtr ppcontextDataObject);
        void setContextData(ref Guid iid, IntPtr contextDataObject);
    }

    [Guid("375772c8-3e30-4fb0-82b6-a7a2459a8566")]
    public interface IPMSComponentFactory
    {
        void CreateInstance(string ucl, ref Guid riid, out IntPtr ppICompFactory);
    }

    [Guid("de63af83-a0ca-4233-8f17-e9c39e0e87c5")]
    public interface IPMSDICOMTagExtractor
    {
        void extractFromDICOM(ref Guid riid1, IntPtr pIPMSSequentialStream, int nrOfElements, uint[] pBuffer, ref Guid riid2, out IntPtr ppIDataObject);
    }

    [Guid("66797b93-cadf-4db8-89f5-1bdece71f8fc")]
    public interface IPMSSequentialStream
    {
        void write(int cbSize, byte[] pBuffer, out int pcbWritten);
        void read(int cbSize, byte[] pBuffer, out int pcbRead);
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
