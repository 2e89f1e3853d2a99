using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities
{
    [Guid("c6376751-3190-4317-b73a-e6c29dd329fc")]
    public interface IPMSDICOMROIDToFileName
    {
        void convertROIDToFileName(int nrROIDs, string[] ROIDs, int nrOfElements, string[] pBuffer, out int pActualNrElements, out int pMaxNrElements);
    }
}
