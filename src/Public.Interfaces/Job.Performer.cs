using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.Job.Performer
{
    public enum PerformerStatus
    {
        Idle = 0,
        Running = 1,
        Suspended = 2,
        Done = 3,
        Failed = 4
    }

    public enum PerformerRunMode
    {
        Normal = 0,
        Restart = 1,
        Resume = 2
    }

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
}
