// Stand-in for a user model's .NET parameter function proxy (IParameterFunctionProxy with its status events):
// it holds the current settings of one parameter set and loads them from, or stores them to, the service by role.
using System;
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

        public void LoadFromFile(string rsFileName) { throw new NotSupportedException(); }
        public void StoreToFile(string rsFileName) { throw new NotSupportedException(); }
        public void ValidateInService() { throw new NotSupportedException(); }
        public void Cancel() { throw new NotSupportedException(); }
        public void Dispose() { throw new NotSupportedException(); }
    }
}
