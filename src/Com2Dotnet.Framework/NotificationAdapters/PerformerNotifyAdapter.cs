/*
 * Forwards a performer's status change to COM, with the performer as a temporary IPMSPerformer
 * pointer and the status as an int.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    public delegate void COMPerformerEventHandler(IntPtr pIPerformer, int status);

    /// <summary>Hangs on IPerformerEvents.PerformerChanged and calls ValueChangedDelegate with the performer as IPMSPerformer.</summary>
    public class PerformerNotifyAdapter
    {
        public COMPerformerEventHandler ValueChangedDelegate;

        public void AdoptedEvent(IPerformer performer, PerformerStatus status)
        {
            // The lambda captures this local, so the delegate it calls is the one that passed the
            // null check.
            COMPerformerEventHandler handler = ValueChangedDelegate;
            if (handler != null)
                NotifyArguments.WithPointer(performer, ComUtils.IPMSPerformerGuid, p => handler(p, (int)status));
        }
    }
}
