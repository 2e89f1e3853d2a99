namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Log
{
    /// <summary>The HRESULTs that the native side's snippets name through NativeMethods.</summary>
    internal static class NativeMethods
    {
        internal const int S_OK = 0;
        internal const int E_FAIL = unchecked((int)0x80004005);
    }
}
