/*
 * Splits a service's int status into a read interface, a write-only interface and a change event
 * carrying an int status.
 */
namespace Zentevik.EvvaVex.Public.Interfaces.Job.Service
{
    public interface IServiceStatus
    {
        int Status { get; }
    }

    public interface IServiceStatusUpdate
    {
        int Status { set; }
    }

    public delegate void ServiceStatusEventHandler(int status);

    public interface IServiceStatusEvents
    {
        event ServiceStatusEventHandler ServiceStatusChanged;
    }
}
