using System.IO;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Interfaces.Dicom
{
    public interface IDICOMTagExtractor
    {
        IDataObject ExtractFromDICOM(Stream dicomStream, uint[] tags);
    }
}
