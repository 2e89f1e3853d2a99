using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.Job
{
    public interface ICancel
    {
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
