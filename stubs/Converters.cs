// Stand-in for the platform's converters: a data object converter that re-types a data object, a DICOM converter
// that writes a data object's attributes to a byte stream, and a PIIM to DICOM transform that makes one DICOM
// object per attribute of a PIIM object (none: no list).
using System.Collections;
using System.Linq;
using System.Text;
using Zentevik.EvvaVex.Private.Interfaces.Dicom;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;

namespace Zentevik.EvvaVex.Stubs
{
    public class Converters : IConversion, IDICOMConverter, IPIIMToDICOMTransform
    {
        private readonly string targetType;

        public Converters(string targetType)
        {
            this.targetType = targetType;
        }

        private static string[] ValuesOf(IDataObject dataObject)
        {
            if (dataObject == null)
                throw new NotPresentException("no data object");
            return dataObject.AttributeTags.Select(tag => ((IDataObjectReadAccess)dataObject).GetString(tag)[0]).ToArray();
        }

        public IDataObject Convert(IDataObject dataObjectIn)
        {
            return new SimpleDataObject(targetType, ValuesOf(dataObjectIn));
        }

        /// <summary>Writes one line "tag=value" per attribute, then ends the stream.</summary>
        public void Convert(IDataObject dataObject, IByteOutputStream outputStream)
        {
            foreach (uint tag in dataObject.AttributeTags)
            {
                byte[] line = Encoding.ASCII.GetBytes(tag + "=" + ((IDataObjectReadAccess)dataObject).GetString(tag)[0] + "\n");
                outputStream.WriteBytes(line.Length, 0, line);
            }
            outputStream.WriteFinalBytes(0, 0, new byte[0]);
        }

        public IList Transform(IDataObject dataObject, IDataObject presentationStateToApply, PIIM2DICOMProcessingMode processingMode)
        {
            LastProcessingMode = processingMode;
            string[] values = ValuesOf(dataObject);
            if (values.Length == 0)
                return null;
            string applied = presentationStateToApply == null ? "" : "+" + presentationStateToApply.Type;
            return values.Select(v => (object)new SimpleDataObject("DICOM" + applied, v)).ToList();
        }

        public PIIM2DICOMProcessingMode LastProcessingMode { get; private set; }
    }
}
