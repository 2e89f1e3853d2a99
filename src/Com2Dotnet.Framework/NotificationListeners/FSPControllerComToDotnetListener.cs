/*
 * Passes a COM FSP controller's status callbacks to one delegate field, turning the integer
 * finished flag into a bool.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.FSF;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.Controller;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>Sink of an FSP controller's IPMSFSPControllerNotify: raises FSPControllerEventDelegate.</summary>
    public class FSPControllerComToDotnetListener : ComToDotnetListener, IPMSFSPControllerNotify
    {
        private IFSPControllerEvents fspController;

        public FSPControllerEventHandler FSPControllerEventDelegate;

        /// <summary>
        /// sinkIid is a by-value copy, so the base constructor's ref works on this constructor's
        /// copy.
        /// </summary>
        public FSPControllerComToDotnetListener(object comObject, Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public void SetFSPController(IFSPControllerEvents fspController)
        {
            this.fspController = fspController;
        }

        /// <summary>
        /// True only while FSPControllerEventDelegate is null.
        /// </summary>
        public override bool CanUnadvise()
        {
            return FSPControllerEventDelegate == null;
        }

        public void OnFSPStatusChanged(uint procedureID, string status, int finished)
        {
            // ?.Invoke reads the field once; any nonzero finished, such as 1 or -1, arrives as
            // true, and 0 as false.
            FSPControllerEventDelegate?.Invoke(procedureID, status, finished != 0);
        }
    }
}
