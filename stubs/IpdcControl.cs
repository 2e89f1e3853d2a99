// Stand-in for the native IPDC viewing control behind IInitialize (a COM object: the ComWrapper half of the pair
// lives in src/PMS.aggregated1.cs, not built yet): keeps its name and the object its control model pointer names.
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Viewing.IPDC;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Stubs
{
    public class IpdcControl : IPMSInitialize
    {
        private string name;
        private object controlModel;

        public void setName(string name)
        {
            this.name = name;
        }

        public void getName(out string name)
        {
            if (this.name == null)
                throw new NotPresentException("control not named");
            name = this.name;
        }

        public void setControlModel(ref Guid resriid, IntPtr ppIResult)
        {
            ComUtils.CheckGUIDAndThrowException(resriid, ComUtils.IPMSDataObjectGuid);
            controlModel = ppIResult == IntPtr.Zero ? null : GCHandle.FromIntPtr(ppIResult).Target;
        }

        public void getControlModel(ref Guid resriid, out IntPtr ppIResult)
        {
            ppIResult = controlModel == null ? IntPtr.Zero : ComUtils.GetIUnknownForObject(controlModel);
        }
    }
}
