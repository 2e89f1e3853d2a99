/*
 * Declares job-wide helpers: progress messages to the user, cancel and abort requests with flags
 * to read back, and data exchange with an interactive performer.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
namespace Zentevik.EvvaVex.Public.Interfaces.Job
{
    public delegate void UserProgressEventHandler(string message, int progress, bool userInputRequired);

    public interface IUserProgressEvents
    {
        event UserProgressEventHandler UserProgressChanged;
    }

    public interface ICancel
    {
        /// <summary>
        /// Abort and cancel are separate requests, each with its own flag.
        /// </summary>
        void AbortRequest();
        void CancelRequest();
        bool CancelFlag { get; }
        bool AbortFlag { get; }
    }

    public interface IInteractive
    {
        void SetInteractiveDone();
        IDataObject GetData(IDataObject controlData);
        void SetData(IDataObject controlData, IDataObject valueData);
        bool InteractiveDone { get; }
        bool IsWaitingForInput { get; }
    }
}
