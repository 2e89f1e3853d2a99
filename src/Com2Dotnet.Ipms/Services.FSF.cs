/*
 * Declares field service interfaces. A parameter function proxy loads and stores parameters from a
 * service by role or from a file, validates them in the service, and can be continued, cancelled
 * and disposed. A state machine manages field service commands and answers whether a command is
 * allowed. A sink reports a session's field service active flag as an int.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF
{
    [Guid("63e6c656-d4e7-4d92-8698-1996ee73ef07")]
    public interface IPMSParameterFunctionProxy
    {
        /// <summary>
        /// Takes four name and id strings, including the session id that OnFieldServiceStateChanged
        /// also reports.
        /// </summary>
        void Init(string psiName, string fscName, string psName, string sessionId);
        void LoadFromService(int eRole);
        void StoreToService(int eRole);
        void LoadFromFile(string rsFileName);
        void StoreToFile(string rsFileName);
        void ValidateInService();
        void Continue();
        void Cancel();
        void Dispose();
    }

    [Guid("33b34eab-97dc-48cf-9f9e-2bd145123816")]
    public interface IPMSFSSystemStateMachine
    {
        void ManageFieldServiceCommand(ref Guid riid, IntPtr pIFSCommand);
        /// <summary>
        /// The answer is returned as a result object of the interface named by resriid, not as a
        /// flag.
        /// </summary>
        void IsCommandAllowed(ref Guid riid, IntPtr pIFSCommand, ref Guid resriid, out IntPtr ppIResult);
    }

    /// <summary>Sink of the field service state changes (IPMSFieldServiceStateChangedNotifyImpl).</summary>
    [Guid("21fe75b2-d4c1-4470-aebb-62e34ffa0d62")]
    public interface IPMSFieldServiceStateChangedNotify
    {
        void OnFieldServiceStateChanged(string sessionId, int fieldServiceActive);
    }
}
