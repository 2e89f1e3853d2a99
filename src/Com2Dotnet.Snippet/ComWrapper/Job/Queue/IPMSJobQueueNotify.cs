/*
 * Lets COM-side handlers subscribe to a .NET job queue's added, removed and status-changed events.
 * The first handler added, of any kind, hooks a single JobQueueNotifyAdapter onto the wrapped
 * object's three events. Handlers are then stored on that adapter. Each removal checks whether all
 * three adapter delegates are now empty, and only then unhooks from the wrapped events and drops
 * the adapter.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Generic;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Viewing;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Interfaces;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Private.Base.Utilities;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job.Queue {
  class IPMSJobQueueNotifyImpl {

    public IPMSJobQueueNotifyImpl(object passedObject) {
      this.pureInnerObject = passedObject;
    }
    private object pureInnerObject;
    /// <summary>
    /// The adapter and the connected flag are shared by all three events, so they connect and
    /// disconnect together.
    /// </summary>
    JobQueueNotifyAdapter jobQueueNotifyAdapter;
    bool jobQueueConnected = false;

    #region Connect/Disconnect 

    private void ConnectToJobQueueNotify() {
      if (!jobQueueConnected) {
        // If the wrapped object does not implement IJobQueueEvents, the adapter stays null and the
        // add accessors store nothing.
        IJobQueueEvents jobQueue = pureInnerObject as IJobQueueEvents;
        if (jobQueue != null) {
          jobQueueNotifyAdapter = new JobQueueNotifyAdapter();
          jobQueue.JobQueueJobAdded +=
            new JobQueueEventHandler(jobQueueNotifyAdapter.AdoptedJobAddedEvent);
          jobQueue.JobQueueJobRemoved +=
            new JobQueueEventHandler(jobQueueNotifyAdapter.AdoptedJobRemovedEvent);
          jobQueue.JobQueueStatusChanged +=
            new JobQueueStatusEventHandler(jobQueueNotifyAdapter.AdoptedJobStatusEvent);
          jobQueueConnected = true;
        }
      }
    }

    private void DisconnectToJobQueueNotify() {
      if (jobQueueConnected) {
        // Delegate.Remove returns null once the last handler is gone, so this holds only when no
        // handler of any kind remains.
        if ((jobQueueNotifyAdapter.JobQueueJobAddedDelegate == null) &&
            (jobQueueNotifyAdapter.JobQueueJobRemovedDelegate == null) &&
            (jobQueueNotifyAdapter.JobQueueStatusDelegate == null)) {
          IJobQueueEvents jobQueue = pureInnerObject as IJobQueueEvents;
          if (jobQueue != null) {
            // Unhooking with new delegate instances works because delegates compare equal when
            // they share the same target and method.
            jobQueue.JobQueueJobAdded -=
              new JobQueueEventHandler(jobQueueNotifyAdapter.AdoptedJobAddedEvent);
            jobQueue.JobQueueJobRemoved -=
              new JobQueueEventHandler(jobQueueNotifyAdapter.AdoptedJobRemovedEvent);
            jobQueue.JobQueueStatusChanged -=
              new JobQueueStatusEventHandler(jobQueueNotifyAdapter.AdoptedJobStatusEvent);
            jobQueueNotifyAdapter = null;
            jobQueueConnected = false;
            GarbageCollector.SuggestCleanupNow();
          }
        }
      }
      // Runs on every removal, whether or not the wrapped events were unhooked.
      GarbageCollector.SuggestCleanup();
    }

    #endregion

    public event COMJobQueueStatusEventHandler onJobQueueStatusChanged {
      add {
        // Connects before combining, so the adapter exists when the handler is stored on it.
        ConnectToJobQueueNotify();
        if (jobQueueNotifyAdapter != null)
          jobQueueNotifyAdapter.JobQueueStatusDelegate = (COMJobQueueStatusEventHandler)
            Delegate.Combine(jobQueueNotifyAdapter.JobQueueStatusDelegate, value);
      }
      remove {
        if (jobQueueNotifyAdapter != null)
          jobQueueNotifyAdapter.JobQueueStatusDelegate = (COMJobQueueStatusEventHandler)
            Delegate.Remove(jobQueueNotifyAdapter.JobQueueStatusDelegate, value);
        // Runs after the handler is removed, so the check for empty delegates sees the updated
        // state.
        DisconnectToJobQueueNotify();
      }
    }

    public event COMJobQueueJobEventHandler onJobQueueJobAdded {
      add {
        ConnectToJobQueueNotify();
        if (jobQueueNotifyAdapter != null)
          jobQueueNotifyAdapter.JobQueueJobAddedDelegate = (COMJobQueueJobEventHandler)
            Delegate.Combine(jobQueueNotifyAdapter.JobQueueJobAddedDelegate, value);
      }
      remove {
        if (jobQueueNotifyAdapter != null)
          jobQueueNotifyAdapter.JobQueueJobAddedDelegate = (COMJobQueueJobEventHandler)
            Delegate.Remove(jobQueueNotifyAdapter.JobQueueJobAddedDelegate, value);
        DisconnectToJobQueueNotify();
      }
    }

    public event COMJobQueueJobEventHandler onJobQueueJobRemoved {
      add {
        ConnectToJobQueueNotify();
        if (jobQueueNotifyAdapter != null)
          jobQueueNotifyAdapter.JobQueueJobRemovedDelegate = (COMJobQueueJobEventHandler)
            Delegate.Combine(jobQueueNotifyAdapter.JobQueueJobRemovedDelegate, value);
      }
      remove {
        if (jobQueueNotifyAdapter != null)
          jobQueueNotifyAdapter.JobQueueJobRemovedDelegate = (COMJobQueueJobEventHandler)
            Delegate.Remove(jobQueueNotifyAdapter.JobQueueJobRemovedDelegate, value);
        DisconnectToJobQueueNotify();
      }
    }
  }
}
