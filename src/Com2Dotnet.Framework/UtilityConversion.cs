using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>Types the .NET wrappers that a ComWrapper snippet got for an array of pointers.</summary>
    public static class UtilityConversion
    {
        public static void GetDataObjectArray(object[] wrappers, int count, IDataObject[] dataObjects)
        {
            for (int i = 0; i < count; i++)
                dataObjects[i] = wrappers[i] as IDataObject;
        }

        public static void GetBulkDataArray(object[] wrappers, int count, IBulkData[] bulkData)
        {
            for (int i = 0; i < count; i++)
                bulkData[i] = wrappers[i] as IBulkData;
        }
    }
}
