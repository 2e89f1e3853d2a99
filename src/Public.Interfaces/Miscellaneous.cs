/*
 * Declares small service contracts that pass their data as IDataObject or IDataObjectReadAccess:
 * auditing with a context record, context data, conversion, paged print preview, and single-frame
 * and multi-frame image processors that are initialised and then asked for the next item.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.Miscellaneous
{
    public interface IAuditTrail
    {
        void Audit(IDataObjectReadAccess AuditRecord);
        IDataObjectReadAccess Context { get; set; }
        bool IsAuditEnabled { get; }
    }

    public interface IContextData
    {
        IDataObject ContextData { get; set; }
    }

    public interface IConversion
    {
        IDataObject Convert(IDataObject dataObjectIn);
    }

    public interface IPrintPreviewProcessor
    {
        IDataObject RenderPage(int pageNumber);
        void Initialize(int availableWidth, int availableHeight, IDataObject inPars);
        int NumberOfPages { get; }
    }

    public interface IProcessSFImage
    {
        IDataObject GetNextSFImage();
        void InitSFProcessor(IDataObject presentationStateIn, IDataObject[] imagesIn, IDataObject contextCookie);
        IDataObject SFPresentationState { get; }
    }

    public interface IProcessMFImage
    {
        IDataObject GetNextFrame();
        IDataObject GetNextMFImage();
        /// <summary>
        /// Takes frames along with images and offers both GetNextFrame and GetNextMFImage, while
        /// the single-frame processor has only GetNextSFImage.
        /// </summary>
        void InitMFProcessor(IDataObject presentationStateIn, IDataObject[] imagesIn, IDataObject[] framesIn, IDataObject contextCookie);
        IDataObject MFPresentationState { get; }
    }
}
