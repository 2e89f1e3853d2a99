// Stand-in for the platform's native configure function (IPMSConfigureFunction with its
// IPMSConfigureFunctionNotify connection point): a parameter set is applied once a filter is selected on it,
// validated by whether it has one, accepted (also to the service) once applied, and undone; data objects are set
// on it; continue and cancel as NativeParameterSets does.
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.FSF;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF.Controller;

namespace Zentevik.EvvaVex.Stubs
{
    public class ConfigureFunction : NativeParameterSets, IPMSConfigureFunction
    {
        public ConfigureFunction() : base(typeof(IPMSConfigureFunctionNotify))
        {
        }

        protected override void StatusChanged(uint setID, string status, bool finished)
        {
            Raise<IPMSConfigureFunctionNotify>(s => s.OnConfigureFunctionStatusChanged(setID, status, finished ? 1 : 0));
        }

        public void Apply(uint setID, out int pRetVal)
        {
            ParameterSet set = Find(setID);
            set.Applied = set.Filter != null;
            pRetVal = set.Applied ? 1 : 0;
        }

        /// <summary>Nothing for a set with a filter; else a ValidationError data object.</summary>
        public void Validate(uint setID, out IntPtr ppIDataObject)
        {
            ParameterSet set = Find(setID);
            ppIDataObject = set.Filter != null ? IntPtr.Zero : Data("ValidationError", set.Name + " has no filter");
        }

        public void Accept(uint setID, out int pRetVal)
        {
            ParameterSet set = Find(setID);
            pRetVal = set.Applied ? 1 : 0;
            if (set.Applied)
                StatusChanged(setID, "accepted", true);
        }

        public void AcceptToService(uint setID, out int pRetVal)
        {
            ParameterSet set = Find(setID);
            pRetVal = set.Applied ? 1 : 0;
            if (set.Applied)
                StatusChanged(setID, "accepted to service", true);
        }

        public void Undo(uint setID, out int pRetVal)
        {
            ParameterSet set = Find(setID);
            pRetVal = set.Applied ? 1 : 0;
            set.Applied = false;
        }

        public void SetData(uint setID, IntPtr pIDataObject)
        {
            Find(setID).Data = GCHandle.FromIntPtr(pIDataObject).Target;
        }
    }
}
