// Stand-in for a user model's .NET parameter function proxy (IParameterFunctionProxy with its status events):
// it holds the current settings of one parameter set and loads them from, or stores them to, the service by role
// or a file of an in-memory file store; it validates that it has settings, drops them on a cancel (reported as
// finished) and drops them and its identity when disposed.
using System.Collections.Generic;
using Zentevik.EvvaVex.Private.Interfaces.Services.FSF;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF;

namespace Zentevik.EvvaVex.Stubs
{
    public class ParameterFunctionProxy : IParameterFunctionProxy, IParameterFunctionProxyEvents
    {
        /// <summary>The settings the service keeps, by role.</summary>
        public readonly Dictionary<int, string> Service = new Dictionary<int, string>();

        /// <summary>The file store: settings by file name.</summary>
        public readonly Dictionary<string, string> Files = new Dictionary<string, string>();

        public string Settings { get; set; }

        /// <summary>PSI/FSC/PS@session, as Init was given them.</summary>
        public string Identity { get; private set; }

        private string psiName;

        public event ParameterFunctionProxyChangedEventHandler ParameterFunctionProxyStatusChangedEvent;

        public int HandlerCount
        {
            get { return ParameterFunctionProxyStatusChangedEvent == null ? 0 : ParameterFunctionProxyStatusChangedEvent.GetInvocationList().Length; }
        }

        public void Init(string psiName, string fscName, string psName, string sessionId)
        {
            this.psiName = psiName;
            Identity = psiName + "/" + fscName + "/" + psName + "@" + sessionId;
        }

        public void LoadFromService(int eRole)
        {
            string settings;
            if (!Service.TryGetValue(eRole, out settings))
                throw new NotPresentException("No settings for role " + eRole);
            Settings = settings;
        }

        public void StoreToService(int eRole)
        {
            Service[eRole] = Settings;
            ParameterFunctionProxyStatusChangedEvent?.Invoke(psiName, true);
        }

        public void Continue()
        {
            ParameterFunctionProxyStatusChangedEvent?.Invoke(psiName, false);
        }

        public void LoadFromFile(string rsFileName)
        {
            string settings;
            if (!Files.TryGetValue(rsFileName, out settings))
                throw new NotPresentException("No settings file " + rsFileName);
            Settings = settings;
        }

        public void StoreToFile(string rsFileName)
        {
            Files[rsFileName] = Settings;
        }

        public void ValidateInService()
        {
            if (Settings == null)
                throw new NotPresentException("No settings to validate for " + psiName);
        }

        public void Cancel()
        {
            Settings = null;
            ParameterFunctionProxyStatusChangedEvent?.Invoke(psiName, true);
        }

        public void Dispose()
        {
            Settings = null;
            Identity = psiName = null;
        }
    }
}
