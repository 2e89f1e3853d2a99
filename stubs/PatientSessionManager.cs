// Stand-in for the platform's patient session manager behind IPatientSessionManager: numbers the sessions and
// worklists it starts and answers each with a session control result naming it and its task.
using System;
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Applications.WorkflowManager;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Stubs
{
    public class PatientSessionManager : IPatientSessionManager
    {
        private int started;

        /// <summary>The clinical context and selection constraint of each started session.</summary>
        public List<IDataObject[]> Sessions { get; } = new List<IDataObject[]>();

        private IDataObject Start(string kind, IDataObject task)
        {
            if (task == null)
                throw new NotPresentException("no task to start");
            return StringData.Of("SessionControlResult", kind + ++started, task.Type);
        }

        public IDataObject StartWorklist(IDataObject startWorklist)
        {
            return Start("worklist", startWorklist);
        }

        public IDataObject StartPatientSession(IDataObject clinicalContext, IDataObject selectionConstraint, IDataObject taskToStart)
        {
            IDataObject result = Start("session", taskToStart);
            Sessions.Add(new[] { clinicalContext, selectionConstraint });
            return result;
        }

        public IList<IPatientSession> PatientSessions { get { throw new NotSupportedException(); } }
        public IPatientSession GetPatientSession(string sessionID) { throw new NotSupportedException(); }
    }
}
