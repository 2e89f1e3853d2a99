/*
 * Declares one logging interface with twelve level-named methods. Every method takes the same four
 * arguments: an int originator, an int event id, a thread name and a description.
 */
namespace Zentevik.EvvaVex.Public.Interfaces.Log
{
    public interface ILogging
    {
        /// <summary>
        /// Since all twelve methods share one signature, the level can be chosen at run time by
        /// binding an Action&lt;int, int, string, string&gt; to any of them.
        /// </summary>
        void LogStatistics(int originator, int eventId, string threadName, string description);
        void LogTestError(int originator, int eventId, string threadName, string description);
        void LogTestSuccess(int originator, int eventId, string threadName, string description);
        void LogFailed(int originator, int eventId, string threadName, string description);
        void LogCancelled(int originator, int eventId, string threadName, string description);
        void LogSuccess(int originator, int eventId, string threadName, string description);
        void LogWarning(int originator, int eventId, string threadName, string description);
        void LogUserRecoverableError(int originator, int eventId, string threadName, string description);
        void LogNonRecoverableError(int originator, int eventId, string threadName, string description);
        void LogFatalError(int originator, int eventId, string threadName, string description);
        void LogInfoAlways(int originator, int eventId, string threadName, string description);
        void LogInfo(int originator, int eventId, string threadName, string description);
    }
}
