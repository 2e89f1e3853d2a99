/*
 * Passes a COM user-progress callback to UserProgressEventDelegate, with the message and progress
 * unchanged and the input-required flag made a bool.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>Sink of IPMSUserProgressNotify: raises UserProgressEventDelegate, the COM flag made a bool.</summary>
    public class UserProgressComToDotnetListener : ComToDotnetListener, IPMSUserProgressNotify
    {
        public UserProgressEventHandler UserProgressEventDelegate;

        /// <summary>
        /// sinkIid is a by-value copy, so the base constructor's ref works on this copy.
        /// </summary>
        public UserProgressComToDotnetListener(object comObject, Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public override bool CanUnadvise()
        {
            // True only while UserProgressEventDelegate is null.
            return UserProgressEventDelegate == null;
        }

        /// <summary>
        /// An explicit interface implementation, reachable only through an IPMSUserProgressNotify
        /// reference.
        /// </summary>
        void IPMSUserProgressNotify.onUserProgress(string message, int progress, int userInputRequired)
        {
            UserProgressEventHandler handler = UserProgressEventDelegate;
            // The handler copy keeps the check and the call on one delegate; userInputRequired 0
            // becomes false and any other value true.
            if (handler != null)
                handler(message, progress, userInputRequired != 0);
        }
    }
}
