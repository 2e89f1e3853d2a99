// Stand-in for the platform's field service system state machine (IFSSystemStateMachine) of one session: it
// takes StartFieldService and StopFieldService commands, says whether a command is allowed in the current state,
// and reports each change of state (IFieldServiceStateChangedEvent).
using Zentevik.EvvaVex.Private.Interfaces.Services.FSF;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.SessionManagement;

namespace Zentevik.EvvaVex.Stubs
{
    public class FieldServiceSession : IFSSystemStateMachine, IFieldServiceStateChangedEvent
    {
        private readonly string sessionId;

        public FieldServiceSession(string sessionId)
        {
            this.sessionId = sessionId;
        }

        public bool Active { get; private set; }

        public event FieldServiceStateChangedEventHandler FieldServiceStateChanged;

        public int HandlerCount
        {
            get { return FieldServiceStateChanged == null ? 0 : FieldServiceStateChanged.GetInvocationList().Length; }
        }

        /// <summary>The state a command leads to; NotPresentException for a command the machine does not know.</summary>
        private static bool Target(IDataObject command)
        {
            if (command.Type == "StartFieldService" || command.Type == "StopFieldService")
                return command.Type == "StartFieldService";
            throw new NotPresentException("Unknown field service command " + command.Type);
        }

        public void ManageFieldServiceCommand(IDataObject fsCommand)
        {
            bool target = Target(fsCommand);
            if (target == Active)
                return;
            Active = target;
            FieldServiceStateChanged?.Invoke(sessionId, Active);
        }

        public IDataObject IsCommandAllowed(IDataObject fsCommand)
        {
            return new FieldServiceData(Target(fsCommand) != Active ? "CommandAllowed" : "CommandRefused", fsCommand.Type);
        }
    }
}
