/*
 * Receives .NET user progress notifications through a delegate built once at construction and
 * passes message and progress on unchanged to the COM delegate.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.Job;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    public delegate void COMUserProgressEventHandler(string message, int progress, int userInputRequired);

    /// <summary>Hangs on IUserProgressEvents.UserProgressChanged (as innerDelegate) and calls UserProgressDelegate, the bool made a COM flag.</summary>
    public class UserProgressNotifyAdapter
    {
        public COMUserProgressEventHandler UserProgressDelegate;
        /// <summary>
        /// It is bound to AdoptedEvent in the constructor and is readonly, so it stays the same
        /// instance for the adapter's whole life.
        /// </summary>
        public readonly UserProgressEventHandler innerDelegate;

        public UserProgressNotifyAdapter()
        {
            innerDelegate = AdoptedEvent;
        }

        public void AdoptedEvent(string message, int progress, bool userInputRequired)
        {
            COMUserProgressEventHandler handler = UserProgressDelegate;
            if (handler != null)
                handler(message, progress, userInputRequired ? 1 : 0);
        }
    }
}
