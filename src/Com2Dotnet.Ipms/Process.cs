/*
 * Declares image processors. A single-frame processor is initialised with a presentation state and
 * images, then yields images and a presentation state. A multi-frame processor also takes frames
 * and yields them. A print preview processor is initialised with an available width and height and
 * renders pages by number.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Process
{
    [Guid("e831affc-ec94-435e-8541-dfd7b5c02b66")]
    public interface IPMSProcessSFImage
    {
        void getNextSFImage(ref Guid riid, out IntPtr ppDataObject);
        void getSFPresentationState(ref Guid riid, out IntPtr ppDataObject);
        /// <summary>
        /// nrOfImages gives the length of imagesIn, and riid2 names the interface of every pointer
        /// in that array. The context cookie is passed as a pointer with its own Guid.
        /// </summary>
        void initSFProcessor(ref Guid riid1, IntPtr presentationStateIn, int nrOfImages, ref Guid riid2, IntPtr[] imagesIn, ref Guid riid3, IntPtr contextCookie);
    }

    [Guid("908bd94e-cbd9-4668-aae6-87bdd69ad361")]
    public interface IPMSProcessMFImage
    {
        void getNextFrame(ref Guid riid, out IntPtr ppDataObject);
        void getNextMFImage(ref Guid riid, out IntPtr ppDataObject);
        void getMFPresentationState(ref Guid riid, out IntPtr ppDataObject);
        /// <summary>
        /// Like initSFProcessor, with a second counted array: nrOfFrames gives the length of
        /// framesIn, whose pointers share the interface named by riid3.
        /// </summary>
        void initMFProcessor(ref Guid riid1, IntPtr presentationStateIn, int nrOfImages, ref Guid riid2, IntPtr[] imagesIn, int nrOfFrames,
            ref Guid riid3, IntPtr[] framesIn, ref Guid riid4, IntPtr contextCookie);
    }

    [Guid("6f7df0e9-d06b-4b3b-8e39-4a73d8fec52c")]
    public interface IPMSPrintPreviewProcessor
    {
        void renderPage(int pageNumber, ref Guid riid, out IntPtr ppDataObject);
        void getNumberOfPages(out int pNumberOfPages);
        void initialize(int availableWidth, int availableHeight, ref Guid riid, IntPtr dataObject);
    }
}
