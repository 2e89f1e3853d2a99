using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Public.Exceptions
{
    /// <summary>Base of every public exception: a COMException that carries its own HRESULT (ErrorCode).</summary>
    [Serializable]
    public abstract class MipException : COMException
    {
        protected MipException(string message, ResultCodes errorCode, Exception innerException)
            : base(message ?? errorCode.ToString(), innerException)
        {
            HResult = (int)errorCode;
        }
    }
}
