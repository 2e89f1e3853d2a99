/*
 * Forwards a performer's progress change to COM, passing progress and completion on unchanged
 * beside a temporary IPMSPerformer pointer.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    public delegate void COMPerformerProgressEventHandler(IntPtr pIPerformer, int progress, int completion);

    /// <summary>Hangs on IPerformerProgressEvents.PerformerProgressChanged and calls ValueChangedDelegate with the performer as IPMSPerformer.</summary>
    public class PerformerProgressNotifyAdapter
    {
        public COMPerformerProgressEventHandler ValueChangedDelegate;

        public void AdoptedEvent(IPerformer performer, int progress, int completion)
        {
            // The field is copied before the check so the captured delegate is the one tested.
            // With no delegate, no pointer is made.
            COMPerformerProgressEventHandler handler = ValueChangedDelegate;
            if (handler != null)
                NotifyArguments.WithPointer(performer, ComUtils.IPMSPerformerGuid, p => handler(p, progress, completion));
        }
    }
}
