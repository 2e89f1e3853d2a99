using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>Hangs on IPerformerProgressEvents.PerformerProgressChanged and calls ValueChangedDelegate with the performer as IPMSPerformer.</summary>
    public class PerformerProgressNotifyAdapter
    {
        public COMPerformerProgressEventHandler ValueChangedDelegate;

        public void AdoptedEvent(IPerformer performer, int progress, int completion)
        {
            COMPerformerProgressEventHandler handler = ValueChangedDelegate;
            if (handler != null)
                PerformerPointer.Pass(performer, p => handler(p, progress, completion));
        }
    }
}
