/*
 * Declares utility interfaces: mapping DICOM object ids to file names, reading and writing context
 * data, creating a component by a string, extracting DICOM tags from a sequential stream, a byte
 * stream that reads and writes through caller arrays, and an enumerator and ordered collection
 * over interface pointers. Arrays travel with an explicit element count.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities
{
    [Guid("c6376751-3190-4317-b73a-e6c29dd329fc")]
    public interface IPMSDICOMROIDToFileName
    {
        /// <summary>
        /// nrROIDs gives the length of ROIDs, and nrOfElements gives the length of the caller's
        /// pBuffer. The call reports the number of elements actually filled and a maximum number of
        /// elements separately.
        /// </summary>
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

    [Guid("a2fe890f-e306-4013-8f50-5ca2dacec0fc")]
    public interface IPMSDICOMTagExtractor
    {
        /// <summary>
        /// nrOfElements gives the length of pBuffer, and the extracted values come back as a data
        /// object of the interface named by riid2.
        /// </summary>
        void extractFromDICOM(ref Guid riid1, IntPtr pIPMSSequentialStream, int nrOfElements, uint[] pBuffer, ref Guid riid2, out IntPtr ppIDataObject);
    }

    [Guid("1444dbed-aaf2-4948-97fb-64f031d24260")]
    public interface IPMSSequentialStream
    {
        /// <summary>
        /// cbSize is the number of bytes asked for, and the out parameter gives how many bytes were
        /// actually moved.
        /// </summary>
        void write(int cbSize, byte[] pBuffer, out int pcbWritten);
        void read(int cbSize, byte[] pBuffer, out int pcbRead);
    }

    [Guid("a3f17ef0-8a33-4a9d-b63d-ff9da159dcc5")]
    public interface IPMSEnumerator
    {
        void copy(ref Guid riid, out IntPtr pIEnumerator);
        void reset();
        void skip(int nrOfElements);
        /// <summary>
        /// Fills ppIUnknown with up to nrOfElements pointers of the interface named by riid, and
        /// pActualMembers gives how many were returned.
        /// </summary>
        void next(int nrOfElements, ref Guid riid, IntPtr[] ppIUnknown, out int pActualMembers);
    }

    [Guid("62487b6d-bbe5-4ed6-93ca-7298c168638b")]
    public interface IPMSOrderedCollection
    {
        void contains(IntPtr pIUnknown, out int result);
        void getEnum(ref Guid riid, out IntPtr ppIEnum);
        void getSize(out int nrOfElements);
        /// <summary>
        /// Returns the element at index i as the interface named by riid.
        /// </summary>
        void get(int i, ref Guid riid, out IntPtr ppIUnknown);
    }
}
