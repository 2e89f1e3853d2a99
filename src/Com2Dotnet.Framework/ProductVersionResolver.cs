namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>Maps a COM class name to the class of the installed product version.</summary>
    public static class ProductVersionResolver
    {
        /// <summary>One product version is installed here, so a class name resolves to itself.</summary>
        public static string ResolveProductClassName(string className)
        {
            return className;
        }
    }
}
