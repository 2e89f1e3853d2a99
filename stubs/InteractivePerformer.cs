// Stand-in for the interactive part of a performer that runs a job: the value data a user gave for each kind of
// control data (by data object type), in memory. It waits for input until it has a value and is not done.
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Job;

namespace Zentevik.EvvaVex.Stubs
{
    public class InteractivePerformer : IInteractive
    {
        private readonly Dictionary<string, IDataObject> values = new Dictionary<string, IDataObject>();

        public bool InteractiveDone { get; private set; }
        public bool IsWaitingForInput { get { return !InteractiveDone && values.Count == 0; } }

        private static string KeyOf(IDataObject controlData)
        {
            return controlData == null ? "" : controlData.Type;
        }

        public IDataObject GetData(IDataObject controlData)
        {
            IDataObject value;
            if (!values.TryGetValue(KeyOf(controlData), out value))
                throw new NotPresentException("No data for control " + KeyOf(controlData));
            return value;
        }

        public void SetData(IDataObject controlData, IDataObject valueData)
        {
            if (InteractiveDone)
                throw new JobException("Interaction is done");
            values[KeyOf(controlData)] = valueData;
        }

        public void SetInteractiveDone()
        {
            InteractiveDone = true;
        }
    }
}
