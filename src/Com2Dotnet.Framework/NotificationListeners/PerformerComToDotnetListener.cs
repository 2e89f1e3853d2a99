/*
 * Passes a COM performer's change callback to PerformerEventDelegate as the performer's wrapper
 * and a PerformerStatus.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>Sink of IPMSPerformerNotify: raises PerformerEventDelegate with the performer's wrapper and status.</summary>
    public class PerformerComToDotnetListener : ComToDotnetListener, IPMSPerformerNotify
    {
        public PerformerEventHandler PerformerEventDelegate;

        /// <summary>
        /// sinkIid is a by-value copy, so the base constructor's ref works on this copy.
        /// </summary>
        public PerformerComToDotnetListener(object comObject, Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public override bool CanUnadvise()
        {
            // True only while PerformerEventDelegate is null.
            return PerformerEventDelegate == null;
        }

        /// <summary>
        /// An explicit interface implementation: it can be called only through an
        /// IPMSPerformerNotify reference, not on the class.
        /// </summary>
        void IPMSPerformerNotify.onPerformerChanged(IntPtr pIPerformer, int status)
        {
            PerformerEventHandler handler = PerformerEventDelegate;
            // status is cast to PerformerStatus with no range check; the performer is null if its
            // wrapper is not an IPerformer.
            if (handler != null)
                handler(PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIPerformer, "CPMSPerformer") as IPerformer, (PerformerStatus)status);
        }
    }
}
