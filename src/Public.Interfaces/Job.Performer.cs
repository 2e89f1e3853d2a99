/*
 * Declares a performer. IPerformerFactory creates one from a type name, and it takes configuration
 * through Init and inputs, a starting progress and a PerformerRunMode through SetStartValues. It
 * is driven by Start, Resume and the enable and disable calls. It reports status, progress and
 * completion as properties and through two events.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.Job.Performer
{
    /// <summary>
    /// Explicit values pin each status to a fixed int, so stored or compared numbers stay the same
    /// if members are reordered.
    /// </summary>
    public enum PerformerStatus
    {
        Idle = 0,
        Initialized = 1,
        Running = 2,
        Suspended = 3,
        Finished = 4,
        Failed = 5,
    }

    public enum PerformerRunMode
    {
        Automatic = 0,
        Interactive = 1,
    }

    public delegate void PerformerEventHandler(IPerformer performer, PerformerStatus status);

    public delegate void PerformerProgressEventHandler(IPerformer performer, int progress, int completion);

    public interface IPerformer
    {
        void Destroy();
        void EnabledMode();
        void DisabledMode();
        void Resume();
        void Start();
        void SetStartValues(IDataObject inParameters, int progress, PerformerRunMode runMode);
        void Init(IDataObject configurationData);
        IDataObject InParameters { get; }
        IDataObject OutParameters { get; }
        PerformerStatus Status { get; }
        bool IsDisabled { get; }
        bool IsHanging { get; }
        int Progress { get; }
        int Completion { get; }
        PerformerRunMode RunMode { get; set; }
    }

    public interface IPerformerFactory
    {
        IPerformer CreatePerformerOfType(string performerType);
    }

    public interface IPerformerEvents
    {
        event PerformerEventHandler PerformerChanged;
    }

    public interface IPerformerProgressEvents
    {
        event PerformerProgressEventHandler PerformerProgressChanged;
    }
}
