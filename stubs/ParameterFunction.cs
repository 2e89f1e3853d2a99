// Stand-in for the platform's native parameter function (IPMSParameterFunction): it works through the COM
// object of a parameter function proxy (IPMSParameterFunctionProxy) for one role, and offers the proxy's
// IPMSParameterFunctionNotify connection point as its own.
using System;
using System.Runtime.InteropServices.ComTypes;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.FSF;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF;

namespace Zentevik.EvvaVex.Stubs
{
    public class ParameterFunction : IPMSParameterFunction, IConnectionPointContainer
    {
        private readonly object proxy;
        private readonly string psiName, fscName, psName;
        private readonly int role;
        private string sessionId;

        public ParameterFunction(object proxyComObject, string psiName, string fscName, string psName, int role)
        {
            proxy = proxyComObject;
            this.psiName = psiName;
            this.fscName = fscName;
            this.psName = psName;
            this.role = role;
        }

        private IPMSParameterFunctionProxy Proxy
        {
            get { return (IPMSParameterFunctionProxy)proxy; }
        }

        public void SetSessionContext(string sessionId)
        {
            this.sessionId = sessionId;
        }

        public void Init()
        {
            Proxy.Init(psiName, fscName, psName, sessionId);
        }

        public void Activate(out int pRetVal)
        {
            Proxy.LoadFromService(role);
            pRetVal = 1;
        }

        public void AcceptSettings(out int pRetVal)
        {
            Proxy.StoreToService(role);
            pRetVal = 1;
        }

        public void Continue(out int pRetVal)
        {
            Proxy.Continue();
            pRetVal = 1;
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ((IConnectionPointContainer)proxy).FindConnectionPoint(ref riid, out ppCP);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }
        public void RejectSettings(out int pRetVal) { throw new NotSupportedException(); }
        public void RemovePreLoadedSettings(out int pRetVal) { throw new NotSupportedException(); }
        public void Cancel(int typeOfUser, out int pRetVal) { throw new NotSupportedException(); }
        public void GetData(string dataObjectType, out IntPtr ppIDataObject) { throw new NotSupportedException(); }
    }
}
