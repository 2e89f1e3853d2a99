using System;
using System.Runtime.InteropServices.ComTypes;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>
    /// What every notification listener shares: it is the sink of one COM event interface, advised on the COM
    /// object's connection point for that IID from its creation until UnadviseNotifyListener.
    /// </summary>
    public abstract class ComToDotnetListener
    {
        private IConnectionPoint connectionPoint;
        private int cookie;

        protected ComToDotnetListener(object comObject, ref Guid sinkIid)
        {
            ((IConnectionPointContainer)comObject).FindConnectionPoint(ref sinkIid, out connectionPoint);
            connectionPoint.Advise(this, out cookie);
        }

        internal IDotnetWrapper Wrapper { get; set; }

        /// <summary>True when no .NET delegate is left on the listener.</summary>
        public abstract bool CanUnadvise();

        internal void Unadvise()
        {
            if (connectionPoint != null)
                connectionPoint.Unadvise(cookie);
            connectionPoint = null;
        }
    }
}
