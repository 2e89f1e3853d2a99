using System;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    // COM event delegates: the notify snippets name them through this namespace; each has the signature of its
    // sink interface's method.

    // performer
    public delegate void COMPerformerEventHandler(IntPtr pIPerformer, int status);
    public delegate void COMPerformerProgressEventHandler(IntPtr pIPerformer, int progress, int completion);
    public delegate void COMUserProgressEventHandler(string message, int progress, int userInputRequired);
}
