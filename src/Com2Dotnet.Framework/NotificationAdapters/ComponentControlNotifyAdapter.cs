using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>The COM form of a component event (IPMSComponentControlNotify); the notify snippets find it here.</summary>
    public delegate void COMComponentControlEventHandler(int eFromState, int eToState, IntPtr pIResult);

    /// <summary>
    /// Hangs on a component's IComponentControlEvents: each event's states go to COM as ints, its result as an
    /// IPMSDataObject pointer (released after the call), to the COM delegate of the same event.
    /// </summary>
    public class ComponentControlNotifyAdapter
    {
        public COMComponentControlEventHandler ValueChangedInitializedDelegate;
        public COMComponentControlEventHandler ValueChangedActivatedDelegate;
        public COMComponentControlEventHandler ValueChangedDeactivatedDelegate;
        public COMComponentControlEventHandler ValueChangedShutdownCompletedDelegate;

        public void AdoptedInitializedEvent(ComponentState fromState, ComponentState toState, IDataObject result)
        {
            Raise(ValueChangedInitializedDelegate, fromState, toState, result);
        }

        public void AdoptedActivatedEvent(ComponentState fromState, ComponentState toState, IDataObject result)
        {
            Raise(ValueChangedActivatedDelegate, fromState, toState, result);
        }

        public void AdoptedDeactivatedEvent(ComponentState fromState, ComponentState toState, IDataObject result)
        {
            Raise(ValueChangedDeactivatedDelegate, fromState, toState, result);
        }

        public void AdoptedShutdownCompletedEvent(ComponentState fromState, ComponentState toState, IDataObject result)
        {
            Raise(ValueChangedShutdownCompletedDelegate, fromState, toState, result);
        }

        private static void Raise(COMComponentControlEventHandler comEvent, ComponentState fromState, ComponentState toState, IDataObject result)
        {
            if (comEvent != null)
                Convert(comEvent.Invoke, fromState, toState, result);
        }

        /// <summary>Converts one component event's .NET arguments and invokes comEvent; the result pointer is released after.</summary>
        internal static void Convert(Action<int, int, IntPtr> comEvent, ComponentState fromState, ComponentState toState, IDataObject result)
        {
            NotifyArguments.WithPointer(result, ComUtils.IPMSDataObjectGuid, pIResult => comEvent((int)fromState, (int)toState, pIResult));
        }
    }
}
