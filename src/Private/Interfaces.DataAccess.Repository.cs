/*
 * Declares a contract that maps an array of ROID strings to a non-generic list.
 */
using System.Collections;

namespace Zentevik.EvvaVex.Private.Interfaces.DataAccess.Repository
{
    public interface IDICOMROIDToFileName
    {
        IList ConvertROIDToFileName(string[] ROIDs);
    }
}
