/*
 * Declares conversion interfaces, each with a Guid attribute that sets its Type.GUID. Objects pass
 * as raw IntPtr pointers, each preceded by a ref Guid naming its interface.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Convert
{
    /// <summary>
    /// The enum has no named members, so any int can still be cast to it and its default is zero.
    /// </summary>
    public enum PMSPIIM2DICOMProcessingMode
    {
    }

    [Guid("a69ba33f-e0da-46f0-a952-05722a52eb39")]
    public interface IPMSDataObjectConversion
    {
        void convertDataObject(ref Guid riid1, IntPtr pDataObjectIn, ref Guid riid2, out IntPtr ppDataObjectOut);
    }

    [Guid("2fdf6f5b-e868-49e3-8369-78538ab52850")]
    public interface IPMSDICOMConverter
    {
        void convert(ref Guid riid1, IntPtr pIDataObject, ref Guid riid2, IntPtr pIPMSSequentialStream);
    }

    [Guid("3855dbe4-65fb-4bae-918f-dfe6ab750a6d")]
    public interface IPMSPIIMToDICOMTransform
    {
        void transform(ref Guid riid1, IntPtr pDataObject, ref Guid riid2, IntPtr pPresentationStateToApply, PMSPIIM2DICOMProcessingMode processingMode, ref Guid riid3, out IntPtr ppIOrderedCollection);
    }
}
