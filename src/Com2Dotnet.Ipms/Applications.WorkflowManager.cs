/*
 * Declares a session interface whose Guid attribute sets its Type.GUID. Inputs pass as raw IntPtr
 * interface pointers with a ref Guid naming each interface, and the result pointer comes back
 * through out.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Applications.WorkflowManager
{
    [Guid("b31f2d47-3283-41fc-917f-f7549e61ec28")]
    public interface IPMSSessionManager
    {
        void startWorklist(ref Guid startWorklistRiid, IntPtr startWorklist, ref Guid sessionControlResultRiid, out IntPtr sessionControlResult);
        void startPatientSession(ref Guid clinicalContextRiid, IntPtr clinicalContext, ref Guid selectionConstraintRiid, IntPtr selectionConstraint,
            ref Guid taskToStartRiid, IntPtr taskToStart, ref Guid sessionControlResultRiid, out IntPtr sessionControlResult);
    }
}
