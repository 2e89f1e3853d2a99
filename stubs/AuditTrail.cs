// Stand-in for the platform's audit trail service behind IAuditTrail: while enabled, it records each audit record
// with the context it was given; a record cannot be audited without a context (NotPresentException).
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;

namespace Zentevik.EvvaVex.Stubs
{
    public class AuditTrail : IAuditTrail
    {
        public AuditTrail(bool enabled)
        {
            IsAuditEnabled = enabled;
        }

        public bool IsAuditEnabled { get; }
        public IDataObjectReadAccess Context { get; set; }

        /// <summary>Each audited record with the context it was audited in.</summary>
        public List<KeyValuePair<IDataObjectReadAccess, IDataObjectReadAccess>> Records { get; } = new List<KeyValuePair<IDataObjectReadAccess, IDataObjectReadAccess>>();

        public void Audit(IDataObjectReadAccess AuditRecord)
        {
            if (Context == null)
                throw new NotPresentException("no audit context");
            if (IsAuditEnabled)
                Records.Add(new KeyValuePair<IDataObjectReadAccess, IDataObjectReadAccess>(AuditRecord, Context));
        }
    }
}
