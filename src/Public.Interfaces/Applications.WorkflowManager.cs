/*
 * Declares patient-session contracts: a session interface with no members, and a manager that
 * starts worklists and sessions from data objects, lists the sessions and looks one up by a string
 * ID.
 */
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.Applications.WorkflowManager
{
    public interface IPatientSession
    {
    }

    public interface IPatientSessionManager
    {
        IDataObject StartWorklist(IDataObject startWorklist);
        IDataObject StartPatientSession(IDataObject clinicalContext, IDataObject selectionConstraint, IDataObject taskToStart);
        IList<IPatientSession> PatientSessions { get; }
        IPatientSession GetPatientSession(string sessionID);
    }
}
