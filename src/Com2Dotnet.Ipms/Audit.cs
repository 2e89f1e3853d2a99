/*
 * Declares audit calls with a Guid attribute. Data objects travel as IntPtr beside a ref Guid
 * naming their interface, and the enabled flag returns as an out int.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Audit
{
    [Guid("754b28f3-fb82-459b-a40d-85ac2d851899")]
    public interface IPMSAuditTrail
    {
        void isAuditEnabled(out int pIsAuditEnabled);
        void audit(ref Guid iid, IntPtr dataObjectReadAccess);
        void getContext(ref Guid iid, out IntPtr ppDataObjectContext);
        void setContext(ref Guid iid, IntPtr dataObjectReadAccess);
    }
}
