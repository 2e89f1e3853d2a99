/*
 * Declares a sink for a configure function's status, passed as text together with a set id and an
 * int finished flag.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF.Controller
{
    /// <summary>Sink of a configure function's status changes.</summary>
    [Guid("7a3428bb-f1f8-4171-8ffd-fb8b0619e571")]
    public interface IPMSConfigureFunctionNotify
    {
        void OnConfigureFunctionStatusChanged(uint setID, string status, int finished);
    }
}
