/*
 * Declares the DICOM-side contracts. They write a data object to an IByteOutputStream, turn a data
 * object plus a second one and a processing mode into a list, and read uint tags from a
 * System.IO.Stream into a data object.
 */
using System.Collections;
using System.IO;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Interfaces.Dicom
{
    /// <summary>
    /// This enum declares no members, so only its default value 0, or a value cast from an int, can
    /// be passed to Transform.
    /// </summary>
    public enum PIIM2DICOMProcessingMode
    {
    }

    public interface IDICOMConverter
    {
        void Convert(IDataObject dataObject, IByteOutputStream outputStream);
    }

    public interface IPIIMToDICOMTransform
    {
        IList Transform(IDataObject dataObject, IDataObject presentationStateToApply, PIIM2DICOMProcessingMode processingMode);
    }

    public interface IDICOMTagExtractor
    {
        IDataObject ExtractFromDICOM(Stream dicomStream, uint[] tags);
    }
}
