using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>Typed arrays from the untyped ones that GetPureDotnetWrappersFor fills.</summary>
    public static class UtilityConversion
    {
        /// <summary>The first count objects as data objects (null where one is not a data object).</summary>
        public static void GetDataObjectArray(object[] objects, int count, IDataObject[] dataObjects)
        {
            for (int i = 0; i < count; i++)
                dataObjects[i] = objects[i] as IDataObject;
        }

        /// <summary>The first count objects as bulk data (null where one is not bulk data).</summary>
        public static void GetBulkDataArray(object[] objects, int count, IBulkData[] bulkData)
        {
            for (int i = 0; i < count; i++)
                bulkData[i] = objects[i] as IBulkData;
        }
    }
}
