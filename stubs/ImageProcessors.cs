// Stand-in for the platform's image processors over data objects: a single-frame and a multi-frame processor that
// hand out the images (and frames) they were initialised with, each with the presentation state applied, and a
// print preview that lays a data object's attributes out on pages of the available height.
using System;
using System.Collections.Generic;
using System.Linq;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;

namespace Zentevik.EvvaVex.Stubs
{
    public class ImageProcessor : IProcessSFImage, IProcessMFImage
    {
        private Queue<IDataObject> images, frames;

        public IDataObject ContextCookie { get; private set; }
        public IDataObject SFPresentationState { get; private set; }
        public IDataObject MFPresentationState { get { return SFPresentationState; } }

        public void InitSFProcessor(IDataObject presentationStateIn, IDataObject[] imagesIn, IDataObject contextCookie)
        {
            InitMFProcessor(presentationStateIn, imagesIn, new IDataObject[0], contextCookie);
        }

        public void InitMFProcessor(IDataObject presentationStateIn, IDataObject[] imagesIn, IDataObject[] framesIn, IDataObject contextCookie)
        {
            SFPresentationState = presentationStateIn;
            ContextCookie = contextCookie;
            images = new Queue<IDataObject>(imagesIn);
            frames = new Queue<IDataObject>(framesIn);
        }

        /// <summary>The next image with the presentation state applied (its type appended); null when none is left.</summary>
        private IDataObject Next(Queue<IDataObject> queue)
        {
            if (queue == null)
                throw new FailException("processor not initialised");
            if (queue.Count == 0)
                return null;
            IDataObject image = queue.Dequeue();
            return StringData.Of(image.Type + (SFPresentationState == null ? "" : "+" + SFPresentationState.Type), StringData.Values(image));
        }

        public IDataObject GetNextSFImage() { return Next(images); }
        public IDataObject GetNextMFImage() { return Next(images); }
        public IDataObject GetNextFrame() { return Next(frames); }
    }

    public class PrintPreview : IPrintPreviewProcessor
    {
        private readonly int lineHeight;
        private string[][] pages = new string[0][];

        public PrintPreview(int lineHeight)
        {
            this.lineHeight = lineHeight;
        }

        public int NumberOfPages { get { return pages.Length; } }

        public void Initialize(int availableWidth, int availableHeight, IDataObject inPars)
        {
            int linesPerPage = Math.Max(1, availableHeight / lineHeight);
            string[] lines = StringData.Values(inPars).Select(v => v.Length > availableWidth ? v.Substring(0, availableWidth) : v).ToArray();
            pages = Enumerable.Range(0, (lines.Length + linesPerPage - 1) / linesPerPage)
                .Select(p => lines.Skip(p * linesPerPage).Take(linesPerPage).ToArray()).ToArray();
        }

        public IDataObject RenderPage(int pageNumber)
        {
            if (pageNumber < 1 || pageNumber > pages.Length)
                throw new NotPresentException("no page " + pageNumber);
            return StringData.Of("Page" + pageNumber, pages[pageNumber - 1]);
        }
    }
}
