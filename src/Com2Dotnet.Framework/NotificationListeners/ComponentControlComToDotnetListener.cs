/*
 * Receives the four component state notifications from COM and raises the matching .NET delegate.
 * Both int states become ComponentState and the result pointer becomes a data object wrapper. The
 * shared static Raise is also used by ComponentControlExComToDotnetListener, so both sinks convert
 * arguments the same way. CanUnadvise reports whether any delegate is still set.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>
    /// Sink of IPMSComponentControlNotify: turns the states into ComponentState and the result pointer into its .NET
    /// wrapper, and raises the component's .NET delegate of the same event.
    /// </summary>
    public class ComponentControlComToDotnetListener : ComToDotnetListener, IPMSComponentControlNotify
    {
        public ComponentControlEventHandler ComponentControlInitializedEventDelegate;
        public ComponentControlEventHandler ComponentControlActivatedEventDelegate;
        public ComponentControlEventHandler ComponentControlDeactivatedEventDelegate;
        public ComponentControlEventHandler ComponentControlShutdownCompletedEventDelegate;

        /// <summary>
        /// The sink interface id is passed by reference straight to the base constructor.
        /// </summary>
        public ComponentControlComToDotnetListener(object comObject, ref Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public override bool CanUnadvise()
        {
            // Returns true only when all four delegates are null; setting any one of them keeps it
            // false.
            return ComponentControlInitializedEventDelegate == null && ComponentControlActivatedEventDelegate == null
                && ComponentControlDeactivatedEventDelegate == null && ComponentControlShutdownCompletedEventDelegate == null;
        }

        /// <summary>
        /// Each COM callback maps one-to-one to its delegate field.
        /// </summary>
        public void initialized(int eFromState, int eToState, IntPtr pIResult)
        {
            Raise(ComponentControlInitializedEventDelegate, eFromState, eToState, pIResult);
        }

        public void activated(int eFromState, int eToState, IntPtr pIResult)
        {
            Raise(ComponentControlActivatedEventDelegate, eFromState, eToState, pIResult);
        }

        public void deactivated(int eFromState, int eToState, IntPtr pIResult)
        {
            Raise(ComponentControlDeactivatedEventDelegate, eFromState, eToState, pIResult);
        }

        public void shutdownCompleted(int eFromState, int eToState, IntPtr pIResult)
        {
            Raise(ComponentControlShutdownCompletedEventDelegate, eFromState, eToState, pIResult);
        }

        /// <summary>Converts one component event's COM arguments and raises handler (the caller keeps its pointer).</summary>
        internal static void Raise(ComponentControlEventHandler handler, int eFromState, int eToState, IntPtr pIResult)
        {
            // The casts do no range check: a state of 7 becomes (ComponentState)7 even if no
            // member has that value. A wrapper that is not an IDataObject reaches the handler as
            // null through as.
            if (handler != null)
                handler((ComponentState)eFromState, (ComponentState)eToState, PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIResult, "CPMSDataObject") as IDataObject);
        }
    }
}
