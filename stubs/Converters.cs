// Stand-in for the platform's converters: a data object converter that re-types a data object, a DICOM converter
// that writes a data object's attributes to a byte stream, and a PIIM to DICOM transform that makes one DICOM
// object per attribute of a PIIM object. StringData: the data objects the misc stand-ins take and give, a type and
// one string per attribute.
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

        public IDataObject Convert(IDataObject dataObjectIn)
        {
            return StringData.Of(targetType, StringData.Values(dataObjectIn));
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
            string applied = presentationStateToApply == null ? "" : "+" + presentationStateToApply.Type;
            return StringData.Values(dataObject).Select(v => (object)StringData.Of("DICOM" + applied, v)).ToList();
        }

        public PIIM2DICOMProcessingMode LastProcessingMode { get; private set; }
    }

    /// <summary>The data objects the misc stand-ins take and give: a type and one string per attribute, tagged 1, 2, ...</summary>
    public static class StringData
    {
        public static DataObject Of(string type, params string[] values)
        {
            DataObject made = new DataObject(type);
            for (int i = 0; i < values.Length; i++)
                made.SetString((uint)i + 1, 7, 0, new[] { values[i] });
            return made;
        }

        /// <summary>The strings in tag order; no data object is NotPresentException.</summary>
        public static string[] Values(IDataObject dataObject)
        {
            if (dataObject == null)
                throw new NotPresentException("no data object");
            return dataObject.AttributeTags.Select(tag => ((IDataObjectReadAccess)dataObject).GetString(tag)[0]).ToArray();
        }
    }
}
