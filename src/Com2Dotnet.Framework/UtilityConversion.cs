using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>Types the .NET wrappers of a COM pointer array: the first count objects, each as the interface (null where it lacks it).</summary>
    public static class UtilityConversion
    {
        public static void GetDataObjectArray(object[] wrappers, int count, IDataObject[] dataObjects)
        {
            Cast(wrappers, count, dataObjects);
        }

        public static void GetBulkDataArray(object[] wrappers, int count, IBulkData[] bulkData)
        {
            Cast(wrappers, count, bulkData);
        }

        private static void Cast<T>(object[] wrappers, int count, T[] typed) where T : class
        {
            for (int i = 0; i < count; i++)
                typed[i] = wrappers[i] as T;
        }
    }
}
