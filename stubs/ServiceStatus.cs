// Stand-in for the platform's service status: the status of a service, set through IServiceStatusUpdate and read
// through IServiceStatus, with ServiceStatusChanged raised on each change; a negative status is refused.
using System;
using Zentevik.EvvaVex.Public.Interfaces.Job.Service;

namespace Zentevik.EvvaVex.Stubs
{
    public class ServiceStatus : IServiceStatus, IServiceStatusUpdate, IServiceStatusEvents
    {
        private int status;

        public event ServiceStatusEventHandler ServiceStatusChanged;

        public int Status
        {
            get { return status; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", value, "A service status is not negative");
                if (value == status)
                    return;
                status = value;
                ServiceStatusEventHandler changed = ServiceStatusChanged;
                if (changed != null)
                    changed(value);
            }
        }
    }
}
