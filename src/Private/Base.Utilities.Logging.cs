using System;
using System.Diagnostics;

namespace Zentevik.EvvaVex.Private.Base.Utilities.Logging
{
    public enum LogEvent
    {
        Com
    }

    /// <summary>The back end's log: one line a call, written to System.Diagnostics.Trace.</summary>
    public static class Log
    {
        public static void LogInfo(LogEvent logEvent, string message, Exception exception)
        {
            Trace.WriteLine(exception == null ? message : message + ": " + exception.GetType().FullName + ": " + exception.Message, logEvent.ToString());
        }
    }
}
