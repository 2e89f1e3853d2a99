/*
 * Receives the component-exited notification from COM and raises its .NET delegate through
 * ComponentControlComToDotnetListener.Raise. States and result are therefore converted exactly as
 * for the other component events.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>Sink of IPMSComponentControlNotifyEx: raises ComponentExited as the other component events are raised.</summary>
    public class ComponentControlExComToDotnetListener : ComToDotnetListener, IPMSComponentControlNotifyEx
    {
        public ComponentControlEventHandler ComponentControlComponentExitedEventDelegate;

        public ComponentControlExComToDotnetListener(object comObject, ref Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public override bool CanUnadvise()
        {
            // With a single delegate, the sink reports it can unadvise as soon as that delegate is
            // null.
            return ComponentControlComponentExitedEventDelegate == null;
        }

        public void componentExited(int eFromState, int eToState, IntPtr pIResult)
        {
            // A null delegate makes Raise return without converting anything.
            ComponentControlComToDotnetListener.Raise(ComponentControlComponentExitedEventDelegate, eFromState, eToState, pIResult);
        }
    }
}
