/*
 * Bridges a component's exit event to COM. AdoptedExitedEvent reuses
 * ComponentControlNotifyAdapter.Convert, so the states reach the COM delegate as ints and the
 * result as an IPMSDataObject pointer released after the call; with no delegate set, nothing is
 * sent.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>The COM form of componentExited (IPMSComponentControlNotifyEx).</summary>
    public delegate void COMComponentControlExEventHandler(int eFromState, int eToState, IntPtr pIResult);

    /// <summary>Hangs on a component's ComponentExited event and raises the IPMSComponentControlNotifyEx delegate.</summary>
    public class ComponentControlExNotifyAdapter
    {
        public COMComponentControlExEventHandler ValueChangedExitedDelegate;

        public void AdoptedExitedEvent(ComponentState fromState, ComponentState toState, IDataObject result)
        {
            // Copied once, so the null check and the call see the same delegate.
            COMComponentControlExEventHandler comEvent = ValueChangedExitedDelegate;
            if (comEvent != null)
                ComponentControlNotifyAdapter.Convert(comEvent.Invoke, fromState, toState, result);
        }
    }
}
