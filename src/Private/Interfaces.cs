namespace Zentevik.EvvaVex.Private.Interfaces
{
    /// <summary>The COM class names the DotNetWrapper snippets pass as hints to PureDotnetWrapperFactory.</summary>
    public static class Consts
    {
        public const string CPMSBulkData = "CPMSBulkData";
        public const string CPMSBulkDataCluster = "CPMSBulkDataCluster";
    }
}
