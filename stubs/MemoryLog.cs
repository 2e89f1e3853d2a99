// Stand-in for the platform's log service behind ILogging: keeps each entry it is given, with its level, up to a
// capacity; past that a write fails as the platform's log does (LoggingMghWriteFailureException).
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Log;

namespace Zentevik.EvvaVex.Stubs
{
    public class MemoryLog : ILogging
    {
        private readonly int capacity;

        public MemoryLog(int capacity)
        {
            this.capacity = capacity;
        }

        /// <summary>Each entry as "level originator/eventId thread: description".</summary>
        public List<string> Entries { get; } = new List<string>();

        private void Write(string level, int originator, int eventId, string threadName, string description)
        {
            if (Entries.Count == capacity)
                throw new LoggingMghWriteFailureException("log full");
            Entries.Add(level + " " + originator + "/" + eventId + " " + threadName + ": " + description);
        }

        public void LogStatistics(int o, int e, string t, string d) { Write("Statistics", o, e, t, d); }
        public void LogTestError(int o, int e, string t, string d) { Write("TestError", o, e, t, d); }
        public void LogTestSuccess(int o, int e, string t, string d) { Write("TestSuccess", o, e, t, d); }
        public void LogFailed(int o, int e, string t, string d) { Write("Failed", o, e, t, d); }
        public void LogCancelled(int o, int e, string t, string d) { Write("Cancelled", o, e, t, d); }
        public void LogSuccess(int o, int e, string t, string d) { Write("Success", o, e, t, d); }
        public void LogWarning(int o, int e, string t, string d) { Write("Warning", o, e, t, d); }
        public void LogUserRecoverableError(int o, int e, string t, string d) { Write("UserRecoverableError", o, e, t, d); }
        public void LogNonRecoverableError(int o, int e, string t, string d) { Write("NonRecoverableError", o, e, t, d); }
        public void LogFatalError(int o, int e, string t, string d) { Write("FatalError", o, e, t, d); }
        public void LogInfoAlways(int o, int e, string t, string d) { Write("InfoAlways", o, e, t, d); }
        public void LogInfo(int o, int e, string t, string d) { Write("Info", o, e, t, d); }
    }
}
