// Stand-in for what the platform's native configure function and survey share: parameter sets handed out by
// ID, each with the filter selected on it and the data set on it, reported to the advised sinks as it changes;
// continue applies each set with a filter, cancel drops every filter and application and reports those sets as
// finished.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Stubs
{
    public abstract class NativeParameterSets : NativeConnectionPoints
    {
        protected sealed class ParameterSet
        {
            internal string Name, Filter;
            internal bool Applied;
            internal object Data;
        }

        protected readonly SortedDictionary<uint, ParameterSet> Sets = new SortedDictionary<uint, ParameterSet>();
        private uint lastId;

        protected NativeParameterSets(Type sinkInterface) : base(sinkInterface)
        {
        }

        public bool Initialized { get; private set; }

        protected abstract void StatusChanged(uint setID, string status, bool finished);

        protected ParameterSet Find(uint setID)
        {
            ParameterSet set;
            if (!Sets.TryGetValue(setID, out set))
                throw new NotPresentException("No parameter set " + setID);
            return set;
        }

        /// <summary>A new pointer to a data object of the type and content.</summary>
        protected static IntPtr Data(string type, string content)
        {
            IntPtr p = IntPtr.Zero;
            ComUtils.returnPureAsRequestedCOMInterface(new FieldServiceData(type, content), ComUtils.IID_IUNKNOWN, ref p);
            return p;
        }

        public void Init()
        {
            Initialized = true;
        }

        public void GetParameterSetID(string psiName, string componentName, string setName, out uint pSetID)
        {
            Sets[pSetID = ++lastId] = new ParameterSet { Name = psiName + "/" + componentName + "/" + setName };
        }

        public void ReleaseParameterSetID(uint setID, out int pRetVal)
        {
            pRetVal = Sets.Remove(setID) ? 1 : 0;
        }

        public void SelectFilter(uint setID, string filterType, out IntPtr ppIDataObject)
        {
            ParameterSet set = Find(setID);
            set.Filter = filterType;
            StatusChanged(setID, filterType + " selected", false);
            ppIDataObject = Data(filterType, set.Name);
        }

        /// <summary>Selects the filter of the type of the filter data object, read through its IPMSDataObject.</summary>
        public void ApplyFilter(uint setID, IntPtr pIFilterData, out int pRetVal)
        {
            ParameterSet set = Find(setID);
            string filterType;
            ((IPMSDataObject)GCHandle.FromIntPtr(pIFilterData).Target).getType(out filterType);
            pRetVal = set.Filter == filterType ? 0 : 1;
            set.Filter = filterType;
        }

        public void ClearFilter(uint setID, out int pRetVal)
        {
            ParameterSet set = Find(setID);
            pRetVal = set.Filter != null ? 1 : 0;
            set.Filter = null;
        }

        /// <summary>The data object set on the set, else the set as a ParameterSet data object.</summary>
        public void GetData(uint setID, out IntPtr ppIDataObject)
        {
            ParameterSet set = Find(setID);
            ppIDataObject = set.Data != null ? ComUtils.GetIUnknownForObject(set.Data) : Data("ParameterSet", set.Name + (set.Filter == null ? "" : " filtered by " + set.Filter));
        }

        /// <summary>Applies each set that has a filter and is not applied yet.</summary>
        public void Continue(out int pRetVal)
        {
            uint[] filtered = Sets.Where(s => s.Value.Filter != null && !s.Value.Applied).Select(s => s.Key).ToArray();
            foreach (uint setID in filtered)
            {
                Sets[setID].Applied = true;
                StatusChanged(setID, Sets[setID].Filter + " applied", false);
            }
            pRetVal = filtered.Length > 0 ? 1 : 0;
        }

        public void Cancel(int typeOfUser, out int pRetVal)
        {
            uint[] cancelled = Sets.Where(s => s.Value.Filter != null || s.Value.Applied).Select(s => s.Key).ToArray();
            foreach (uint setID in cancelled)
            {
                Sets[setID].Filter = null;
                Sets[setID].Applied = false;
                StatusChanged(setID, "cancelled by user " + typeOfUser, true);
            }
            pRetVal = cancelled.Length > 0 ? 1 : 0;
        }
    }
}
