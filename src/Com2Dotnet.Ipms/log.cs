/*
 * Declares logging entry points that each take an originator, an event id, a thread name and a
 * description. Some add a result, a result type or a severity.
 */
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.log
{
    [Guid("5b1d1586-dc94-4627-a4f7-3c736217283f")]
    public interface IPMSLogging
    {
        void logStatistics(int originator, int eventId, string threadName, string description);
        void logTestResult(int originator, int eventId, string threadName, string description, int result);
        void logCompleted(int originator, int eventId, string threadName, string description, int resultType);
        /// <summary>
        /// logError is the only method with severity, and it comes before the originator.
        /// </summary>
        void logError(int severity, int originator, int eventId, string threadName, string description);
        void logInfoAlways(int originator, int eventId, string threadName, string description);
        void logInfo(int originator, int eventId, string threadName, string description);
    }
}
