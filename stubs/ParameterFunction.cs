// Stand-in for the platform's native parameter function (IPMSParameterFunction): it works through the COM
// object of a parameter function proxy (IPMSParameterFunctionProxy) for one role, and offers the proxy's
// IPMSParameterFunctionNotify connection point as its own. Activate loads the role's settings into the proxy;
// until a cancel or the removal of those pre-loaded settings it is active: it accepts the settings to the service,
// rejects them (loads them again), continues, and answers 0 to these calls when it is not active.
using System;
using System.Runtime.InteropServices.ComTypes;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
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
        private bool active;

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
            pRetVal = active ? 0 : 1;
            if (!active)
                Proxy.LoadFromService(role);
            active = true;
        }

        public void AcceptSettings(out int pRetVal)
        {
            pRetVal = active ? 1 : 0;
            if (active)
                Proxy.StoreToService(role);
        }

        public void RejectSettings(out int pRetVal)
        {
            pRetVal = active ? 1 : 0;
            if (active)
                Proxy.LoadFromService(role);
        }

        public void Continue(out int pRetVal)
        {
            pRetVal = active ? 1 : 0;
            if (active)
                Proxy.Continue();
        }

        public void Cancel(int typeOfUser, out int pRetVal)
        {
            pRetVal = active ? 1 : 0;
            if (active)
                Proxy.Cancel();
            active = false;
        }

        /// <summary>Disposes the proxy, where Activate had loaded settings into it.</summary>
        public void RemovePreLoadedSettings(out int pRetVal)
        {
            pRetVal = active ? 1 : 0;
            if (active)
                Proxy.Dispose();
            active = false;
        }

        /// <summary>A data object of the type about this function: PSI/FSC/PS@session, active or idle.</summary>
        public void GetData(string dataObjectType, out IntPtr ppIDataObject)
        {
            ppIDataObject = IntPtr.Zero;
            ComUtils.returnPureAsRequestedCOMInterface(new FieldServiceData(dataObjectType, psiName + "/" + fscName + "/" + psName + "@" + sessionId + (active ? " active" : " idle")), ComUtils.IID_IUNKNOWN, ref ppIDataObject);
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ((IConnectionPointContainer)proxy).FindConnectionPoint(ref riid, out ppCP);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }
    }
}
