namespace Zentevik.EvvaVex.Public.Interfaces.Job
{
    public delegate void UserProgressEventHandler(string message, int progress, bool userInputRequired);

    public interface IUserProgressEvents
    {
        event UserProgressEventHandler UserProgressChanged;
    }
}
