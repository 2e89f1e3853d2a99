// Stand-in for a performer plug-in, the .NET component that the job manager runs on a job's data: configured by Init
// (it does not start without configuration data), it runs a fixed number of steps from the progress it is started at,
// hands its in parameters on as out parameters once finished, reports status, progress and user progress through its
// events, and in interactive run mode stops halfway for the user until it is resumed.
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Zentevik.EvvaVex.Stubs
{
    public class Performer : IPerformer, IPerformerEvents, IPerformerProgressEvents, IUserProgressEvents
    {
        private readonly int steps;
        private int stepsDone;
        private bool askedUser;
        private PerformerStatus status;

        public Performer(string type, int steps)
        {
            Type = type;
            this.steps = steps;
        }

        public string Type { get; private set; }

        public event PerformerEventHandler PerformerChanged;
        public event PerformerProgressEventHandler PerformerProgressChanged;
        public event UserProgressEventHandler UserProgressChanged;

        /// <summary>The configuration data given by Init.</summary>
        public IDataObject Configuration { get; private set; }

        public IDataObject InParameters { get; private set; }

        /// <summary>What the run hands on: its input, once it has finished.</summary>
        public IDataObject OutParameters
        {
            get { return status == PerformerStatus.Finished ? InParameters : null; }
        }

        public PerformerStatus Status
        {
            get { return status; }
        }

        public PerformerRunMode RunMode { get; set; }
        public bool IsDisabled { get; private set; }

        /// <summary>Hanging: stopped, waiting for the user.</summary>
        public bool IsHanging
        {
            get { return status == PerformerStatus.Suspended; }
        }

        /// <summary>Percent of the steps done.</summary>
        public int Progress
        {
            get { return stepsDone * 100 / steps; }
        }

        /// <summary>Steps done.</summary>
        public int Completion
        {
            get { return stepsDone; }
        }

        public void Init(IDataObject configurationData)
        {
            Configuration = configurationData;
            SetStatus(PerformerStatus.Initialized);
        }

        public void SetStartValues(IDataObject inParameters, int progress, PerformerRunMode runMode)
        {
            InParameters = inParameters;
            stepsDone = progress * steps / 100;
            RunMode = runMode;
        }

        public void Start()
        {
            if (Configuration == null)
                throw new NotPresentException("performer " + Type + " has no configuration");
            if (IsDisabled)
                return;
            askedUser = false;
            SetStatus(PerformerStatus.Running);
            Run();
        }

        public void Resume()
        {
            if (status != PerformerStatus.Suspended)
                return;
            Raise(UserProgressChanged, Type + " resumed by the user", false);
            SetStatus(PerformerStatus.Running);
            Run();
        }

        public void EnabledMode()
        {
            IsDisabled = false;
        }

        public void DisabledMode()
        {
            IsDisabled = true;
        }

        public void Destroy()
        {
            Configuration = null;
            stepsDone = 0;
            InParameters = null;
            SetStatus(PerformerStatus.Idle);
        }

        private void Run()
        {
            while (stepsDone < steps)
            {
                if (RunMode == PerformerRunMode.Interactive && !askedUser && stepsDone * 2 >= steps)
                {
                    askedUser = true;
                    SetStatus(PerformerStatus.Suspended);
                    Raise(UserProgressChanged, Type + " waits for the user", true);
                    return;
                }
                stepsDone++;
                PerformerProgressEventHandler progressChanged = PerformerProgressChanged;
                if (progressChanged != null)
                    progressChanged(this, Progress, Completion);
            }
            SetStatus(PerformerStatus.Finished);
        }

        private void Raise(UserProgressEventHandler handler, string message, bool userInputRequired)
        {
            if (handler != null)
                handler(message, Progress, userInputRequired);
        }

        private void SetStatus(PerformerStatus newStatus)
        {
            status = newStatus;
            PerformerEventHandler changed = PerformerChanged;
            if (changed != null)
                changed(this, newStatus);
        }
    }
}
