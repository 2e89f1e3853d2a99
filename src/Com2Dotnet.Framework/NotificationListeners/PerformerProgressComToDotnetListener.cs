/*
 * Passes a COM performer's progress callback to ProgressEventDelegate with the performer's wrapper
 * and the two counters.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>Sink of IPMSPerformerProgressNotify: raises ProgressEventDelegate with the performer's wrapper, progress and completion.</summary>
    public class PerformerProgressComToDotnetListener : ComToDotnetListener, IPMSPerformerProgressNotify
    {
        public PerformerProgressEventHandler ProgressEventDelegate;

        /// <summary>
        /// sinkIid is a by-value copy, so the base constructor's ref works on this copy.
        /// </summary>
        public PerformerProgressComToDotnetListener(object comObject, Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public override bool CanUnadvise()
        {
            return ProgressEventDelegate == null;
        }

        /// <summary>
        /// An explicit interface implementation, reachable only through an
        /// IPMSPerformerProgressNotify reference.
        /// </summary>
        void IPMSPerformerProgressNotify.onPerformerProgressChanged(IntPtr pIPerformer, int progress, int completion)
        {
            PerformerProgressEventHandler handler = ProgressEventDelegate;
            // progress and completion pass through as plain ints, unscaled and unchecked; the
            // handler copy keeps the check and the call on one delegate.
            if (handler != null)
                handler(PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIPerformer, "CPMSPerformer") as IPerformer, progress, completion);
        }
    }
}
