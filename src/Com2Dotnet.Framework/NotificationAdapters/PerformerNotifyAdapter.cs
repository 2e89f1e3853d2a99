using System;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>Hangs on IPerformerEvents.PerformerChanged and calls ValueChangedDelegate with the performer as IPMSPerformer.</summary>
    public class PerformerNotifyAdapter
    {
        public COMPerformerEventHandler ValueChangedDelegate;

        public void AdoptedEvent(IPerformer performer, PerformerStatus status)
        {
            COMPerformerEventHandler handler = ValueChangedDelegate;
            if (handler != null)
                PerformerPointer.Pass(performer, p => handler(p, (int)status));
        }
    }

    /// <summary>Hands a performer to a COM call as an IPMSPerformer pointer, released after the call.</summary>
    internal static class PerformerPointer
    {
        internal static void Pass(IPerformer performer, Action<IntPtr> call)
        {
            IntPtr p = IntPtr.Zero;
            try
            {
                ComUtils.returnPureAsRequestedCOMInterface(performer, ComUtils.IPMSPerformerGuid, ref p);
                call(p);
            }
            finally
            {
                ComUtils.Release(p);
            }
        }
    }
}
