// Stand-in for a platform component under component control (a viewer, a service, ...): it is given a name, a
// version and its details, and moves through the states that its control calls ask for, synchronously or not,
// raising the event of each move (a component that was shut down or has exited may be initialized again). An
// illegal move throws, as a component refuses one.
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;

namespace Zentevik.EvvaVex.Stubs
{
    public class PlatformComponent : IComponentControl, IComponentControlAsync, IComponentConfig, IComponentControlEvents
    {
        private readonly IDataObject details;
        private ComponentState state, fromState;

        public PlatformComponent(string name, ulong version, IDataObject details = null)
        {
            Name = name;
            Version = version;
            this.details = details;
        }

        public string Name { get; }
        public ulong Version { get; }

        /// <summary>The dataset of the last move.</summary>
        public IDataObject Dataset { get; private set; }

        public event ComponentControlEventHandler Initialized, Activated, Deactivated, ShutdownCompleted, ComponentExited;

        /// <summary>True while anyone listens to any of the component's events.</summary>
        public bool HasListeners
        {
            get { return Initialized != null || Activated != null || Deactivated != null || ShutdownCompleted != null || ComponentExited != null; }
        }

        /// <summary>The details asked for: the configured ones where the caller names none.</summary>
        public IDataObject GetDetails(IDataObject asked)
        {
            return asked ?? details;
        }

        public ComponentState GetComponentState()
        {
            return state;
        }

        public ComponentState GetComponentState(out ComponentState from)
        {
            from = fromState;
            return state;
        }

        public IDataObject Initialize(IDataObject dataset)
        {
            return Move(ComponentState.Initialized, Initialized, dataset, ComponentState.Uninitialized, ComponentState.ShutDown, ComponentState.Exited);
        }

        public IDataObject Activate(IDataObject dataset)
        {
            return Move(ComponentState.Active, Activated, dataset, ComponentState.Initialized, ComponentState.Inactive);
        }

        public IDataObject Deactivate(IDataObject dataset)
        {
            return Move(ComponentState.Inactive, Deactivated, dataset, ComponentState.Active);
        }

        public IDataObject Shutdown(IDataObject dataset)
        {
            return Move(ComponentState.ShutDown, ShutdownCompleted, dataset, ComponentState.Initialized, ComponentState.Inactive);
        }

        /// <summary>The component ends by itself (a crash, a close from its own window).</summary>
        public void Exit()
        {
            Move(ComponentState.Exited, ComponentExited, null, ComponentState.Initialized, ComponentState.Active, ComponentState.Inactive);
        }

        void IComponentControlAsync.Initialize(IDataObject dataset)
        {
            Initialize(dataset);
        }

        void IComponentControlAsync.Activate(IDataObject dataset)
        {
            Activate(dataset);
        }

        void IComponentControlAsync.Deactivate(IDataObject dataset)
        {
            Deactivate(dataset);
        }

        void IComponentControlAsync.Shutdown(IDataObject dataset)
        {
            Shutdown(dataset);
        }

        /// <summary>Moves to state `to` where the current state allows it, raises `moved`; the dataset applied is the result.</summary>
        private IDataObject Move(ComponentState to, ComponentControlEventHandler moved, IDataObject dataset, params ComponentState[] allowedFrom)
        {
            if (Array.IndexOf(allowedFrom, state) < 0)
                throw new InvalidOperationException(Name + " cannot go from " + state + " to " + to);
            fromState = state;
            state = to;
            Dataset = dataset;
            if (moved != null)
                moved(fromState, to, dataset);
            return dataset;
        }
    }
}
