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

        public void LogStatistics(int originator, int eventId, string threadName, string description) { Write("Statistics", originator, eventId, threadName, description); }
        public void LogTestError(int originator, int eventId, string threadName, string description) { Write("TestError", originator, eventId, threadName, description); }
        public void LogTestSuccess(int originator, int eventId, string threadName, string description) { Write("TestSuccess", originator, eventId, threadName, description); }
        public void LogFailed(int originator, int eventId, string threadName, string description) { Write("Failed", originator, eventId, threadName, description); }
        public void LogCancelled(int originator, int eventId, string threadName, string description) { Write("Cancelled", originator, eventId, threadName, description); }
        public void LogSuccess(int originator, int eventId, string threadName, string description) { Write("Success", originator, eventId, threadName, description); }
        public void LogWarning(int originator, int eventId, string threadName, string description) { Write("Warning", originator, eventId, threadName, description); }
        public void LogUserRecoverableError(int originator, int eventId, string threadName, string description) { Write("UserRecoverableError", originator, eventId, threadName, description); }
        public void LogNonRecoverableError(int originator, int eventId, string threadName, string description) { Write("NonRecoverableError", originator, eventId, threadName, description); }
        public void LogFatalError(int originator, int eventId, string threadName, string description) { Write("FatalError", originator, eventId, threadName, description); }
        public void LogInfoAlways(int originator, int eventId, string threadName, string description) { Write("InfoAlways", originator, eventId, threadName, description); }
        public void LogInfo(int originator, int eventId, string threadName, string description) { Write("Info", originator, eventId, threadName, description); }
    }
}
