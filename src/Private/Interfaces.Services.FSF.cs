/*
 * Declares three field-service contracts. The first is a proxy that is set up from four strings
 * and loads or stores by int role or by file name. The second raises the proxy's status event, and
 * the third takes command data objects and answers IsCommandAllowed with another data object.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF;

namespace Zentevik.EvvaVex.Private.Interfaces.Services.FSF
{
    public interface IParameterFunctionProxy
    {
        void Init(string psiName, string fscName, string psName, string sessionId);
        void LoadFromService(int eRole);
        void StoreToService(int eRole);
        void LoadFromFile(string rsFileName);
        void StoreToFile(string rsFileName);
        void ValidateInService();
        void Continue();
        void Cancel();
        /// <summary>
        /// Dispose is declared directly here rather than inherited from IDisposable, so a using
        /// statement cannot call it on a variable of this interface type.
        /// </summary>
        void Dispose();
    }

    public interface IParameterFunctionProxyEvents
    {
        event ParameterFunctionProxyChangedEventHandler ParameterFunctionProxyStatusChangedEvent;
    }

    public interface IFSSystemStateMachine
    {
        void ManageFieldServiceCommand(IDataObject fsCommand);
        IDataObject IsCommandAllowed(IDataObject fsCommand);
    }
}
