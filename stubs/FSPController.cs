// Stand-in for the platform's native FSP controller (IPMSFSPController with its IPMSFSPControllerNotify
// connection point): it hands out procedure IDs, selects and deselects field service procedures and a part of
// one, starts, stops, continues with the next and cancels them, keeps, validates, applies and undoes their data
// by type, keeps the multiple test parameters, cleans up, and reports each change of a procedure's state to the
// advised sinks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.FSF;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Stubs
{
    public class FSPController : NativeConnectionPoints, IPMSFSPController
    {
        private sealed class Procedure
        {
            internal string Name, Part;
            internal bool Selected, Running;
            internal readonly Dictionary<string, object> Data = new Dictionary<string, object>();
            internal readonly HashSet<string> Applied = new HashSet<string>();

            /// <summary>The name, with the selected part where there is one.</summary>
            internal string Label
            {
                get { return Part == null ? Name : Name + "/" + Part; }
            }
        }

        private readonly SortedDictionary<uint, Procedure> procedures = new SortedDictionary<uint, Procedure>();
        private readonly uint version;
        private uint lastId;

        public FSPController(uint version) : base(typeof(IPMSFSPControllerNotify))
        {
            this.version = version;
        }

        public bool Initialized { get; private set; }

        /// <summary>Who cancelled, and how, the last time Cancel stopped anything.</summary>
        public string LastCancel { get; private set; }

        /// <summary>The multiple test parameters as last set.</summary>
        public string MultipleTest { get; private set; }

        private Procedure Find(uint procedureID)
        {
            Procedure procedure;
            if (!procedures.TryGetValue(procedureID, out procedure))
                throw new NotPresentException("No procedure " + procedureID);
            return procedure;
        }

        private void Run(uint procedureID, Procedure procedure, bool running)
        {
            procedure.Running = running;
            Raise<IPMSFSPControllerNotify>(s => s.OnFSPStatusChanged(procedureID, procedure.Label + (running ? " running" : " stopped"), running ? 0 : 1));
        }

        public void Init()
        {
            Initialized = true;
        }

        public void GetProcedureID(string fieldServiceComponentName, string procedureName, ref uint pProcedureID)
        {
            procedures[pProcedureID = ++lastId] = new Procedure { Name = fieldServiceComponentName + "/" + procedureName };
        }

        public void ReleaseProcedureID(uint procedureID, ref int pRetVal)
        {
            pRetVal = procedures.Remove(procedureID) ? 1 : 0;
        }

        public void GetVersion(ref uint pVersion)
        {
            pVersion = version;
        }

        public void Select(uint procedureID, ref int pRetVal)
        {
            Procedure procedure = Find(procedureID);
            pRetVal = procedure.Selected ? 0 : 1;
            procedure.Selected = true;
        }

        public void Start(uint procedureID, ref int pRetVal)
        {
            Procedure procedure = Find(procedureID);
            pRetVal = procedure.Selected && !procedure.Running ? 1 : 0;
            if (pRetVal == 1)
                Run(procedureID, procedure, true);
        }

        public void Stop(uint procedureID, ref int pRetVal)
        {
            Procedure procedure = Find(procedureID);
            pRetVal = procedure.Running ? 1 : 0;
            if (pRetVal == 1)
                Run(procedureID, procedure, false);
        }

        public void Cancel(int typeOfUser, int typeOfCancel, ref int pRetVal)
        {
            List<KeyValuePair<uint, Procedure>> running = procedures.Where(p => p.Value.Running).ToList();
            foreach (KeyValuePair<uint, Procedure> procedure in running)
                Run(procedure.Key, procedure.Value, false);
            if (running.Count > 0)
                LastCancel = "user " + typeOfUser + ", cancel " + typeOfCancel;
            pRetVal = running.Count > 0 ? 1 : 0;
        }

        /// <summary>The first selected procedure that is not running.</summary>
        public void GetNextProcedureName(ref string pName)
        {
            pName = procedures.Values.Where(p => p.Selected && !p.Running).Select(p => p.Name).FirstOrDefault() ?? "";
        }

        /// <summary>The data object set for the type, else the procedure's status as a data object of the type.</summary>
        public void GetData(uint procedureID, string dataObjectType, ref IntPtr ppIDataObject)
        {
            Procedure procedure = Find(procedureID);
            object data;
            if (procedure.Data.TryGetValue(dataObjectType, out data))
                ppIDataObject = ComUtils.GetIUnknownForObject(data);
            else
                ComUtils.returnPureAsRequestedCOMInterface(new FieldServiceData(dataObjectType, procedure.Label + (procedure.Running ? " running" : " idle")), ComUtils.IID_IUNKNOWN, ref ppIDataObject);
        }

        public void SetData(uint procedureID, string dataObjectType, IntPtr pIDataObject)
        {
            Find(procedureID).Data[dataObjectType] = GCHandle.FromIntPtr(pIDataObject).Target;
        }

        /// <summary>Applies the data set for the type, once.</summary>
        public void Apply(uint procedureID, string dataObjectType, ref int pRetVal)
        {
            Procedure procedure = Find(procedureID);
            pRetVal = procedure.Data.ContainsKey(dataObjectType) && procedure.Applied.Add(dataObjectType) ? 1 : 0;
        }

        public void Undo(uint procedureID, string dataObjectType, ref int pRetVal)
        {
            pRetVal = Find(procedureID).Applied.Remove(dataObjectType) ? 1 : 0;
        }

        /// <summary>Nothing where data of the type is set; else a ValidationError data object.</summary>
        public void Validate(uint procedureID, string dataObjectType, ref IntPtr ppIDataObject)
        {
            Procedure procedure = Find(procedureID);
            if (procedure.Data.ContainsKey(dataObjectType))
                ppIDataObject = IntPtr.Zero;
            else
                ComUtils.returnPureAsRequestedCOMInterface(new FieldServiceData("ValidationError", procedure.Name + " has no " + dataObjectType), ComUtils.IID_IUNKNOWN, ref ppIDataObject);
        }

        public void Deselect(uint procedureID, ref int pRetVal)
        {
            Procedure procedure = Find(procedureID);
            pRetVal = procedure.Selected ? 1 : 0;
            procedure.Selected = false;
        }

        /// <summary>The part that Start runs, for a selected procedure that is not running.</summary>
        public void SelectPart(uint procedureID, string partName, ref int pRetVal)
        {
            Procedure procedure = Find(procedureID);
            pRetVal = procedure.Selected && !procedure.Running ? 1 : 0;
            if (pRetVal == 1)
                procedure.Part = partName;
        }

        /// <summary>Starts the next procedure (see GetNextProcedureName).</summary>
        public void Continue(ref int pRetVal)
        {
            KeyValuePair<uint, Procedure> next = procedures.FirstOrDefault(p => p.Value.Selected && !p.Value.Running);
            pRetVal = next.Value != null ? 1 : 0;
            if (next.Value != null)
                Run(next.Key, next.Value, true);
        }

        /// <summary>Refused while a procedure runs.</summary>
        public void SetMultipleTestParameters(int stopCriterion, uint loopCount, int allFullAuto, ref int pRetVal)
        {
            pRetVal = procedures.Values.Any(p => p.Running) ? 0 : 1;
            if (pRetVal == 1)
                MultipleTest = "stop " + stopCriterion + ", " + loopCount + " loops, all full auto " + allFullAuto;
        }

        /// <summary>Stops the running procedures and releases every procedure ID.</summary>
        public void CleanUp()
        {
            foreach (KeyValuePair<uint, Procedure> procedure in procedures.Where(p => p.Value.Running).ToList())
                Run(procedure.Key, procedure.Value, false);
            procedures.Clear();
        }
    }
}
