/*
 * Exposes a .NET job queue object to COM callers by implementing the COM-facing IPMSJobQueue
 * interface as a thin forwarding wrapper. Each method follows the same pattern: it may log entry,
 * converts incoming COM arguments (interface GUIDs, raw interface pointers, integer flags and enum
 * values) into .NET values, calls the wrapped IJobQueue, and turns any result back into a COM
 * pointer for the interface the caller asked for. Every exception is caught, passed through
 * ComUtils.ParseException, written to the exit log and then rethrown. The exit log therefore
 * records both successful and failed calls.
 */
using System;
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job.Queue {
  /// <summary>
  /// Implements IPMSJobQueue explicitly, so its members can only be called through an IPMSJobQueue
  /// reference and never through the class type itself.
  /// </summary>
  class IPMSJobQueueImpl : Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobQueue {

    /// <summary>
    /// Stores the wrapped object as it is, without checking its type. Whether it supports IJobQueue
    /// is only checked later, on each call.
    /// </summary>
    public IPMSJobQueueImpl(object passedObject) {
      this.pureInnerObject = passedObject;
    }
    /// <summary>
    /// The wrapped .NET object, kept untyped. Every interface method reaches it through
    /// IJobQueueRef.
    /// </summary>
    private object pureInnerObject;

    #region IPMSJobQueue realization

    /// <summary>
    /// Casts with "as" on every access, so the result is null rather than an exception when the
    /// wrapped object does not implement IJobQueue. Each method checks for null and throws
    /// FailException instead.
    /// </summary>
    IJobQueue IJobQueueRef {
      get { return pureInnerObject as IJobQueue; }
    }

    /// <summary>
    /// Deletes a job that the COM caller passes as a raw interface pointer, after checking that
    /// riid names the job interface.
    /// </summary>
    void IPMSJobQueue.deleteJob(ref Guid riid, System.IntPtr pIJob) {
      // Holds the converted exception until the finally block, so LogExit can record the outcome
      // before the exception is rethrown.
      Exception exceptionWASthrown = null;
      // Reads the logging switch once per call, so the entry and exit log lines always agree even
      // if the setting changes while the call is running.
      bool entryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueue");
      try {
        if (entryExitLogging) {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSJobQueue.deleteJob");
        }
        // Checks the GUID before the pointer is wrapped. A pointer declared as some other
        // interface is rejected with an exception before anything uses it.
        ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSJobGuid);
        // Turns the raw COM pointer into a .NET wrapper object, so the queue receives a managed
        // job rather than an IntPtr.
        Object pureObject_pIJobObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIJob, "CPMSJob");
        if (IJobQueueRef != null) {
          // The "as IJob" cast yields null when the wrapper is not an IJob, and that null is what
          // DeleteJob then receives.
          IJobQueueRef.DeleteJob(pureObject_pIJobObject as IJob);
        }
        else {
          // The message includes the runtime type of the wrapped object, so the log shows which
          // object lacked IJobQueue.
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
        }
      }
      catch (Exception e) {
        // Every exception, including the FailException thrown just above, is converted here before
        // it goes back to the COM caller.
        exceptionWASthrown = ComUtils.ParseException(e);
      }
      finally {
        if (entryExitLogging) {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
            "IPMSJobQueue.deleteJob", exceptionWASthrown);
        }
        // The exception is rethrown only after exit logging, so a failed call still produces its
        // exit log line.
        if (exceptionWASthrown != null) {
          throw exceptionWASthrown;
        }
      }//finally
    }

    /// <summary>
    /// Submits a context job. riid1 checks the interface of the incoming data object, while riid2
    /// chooses which COM interface the new job is returned as in ppIJob.
    /// </summary>
    void IPMSJobQueue.submitContextJob(string name, string type, ref Guid riid1, System.IntPtr pIDataObject, int priority, string submitter, string earliestDT, string latestDT, int retainTime, ref Guid riid2, out System.IntPtr ppIJob) {
      // C# requires an out parameter to be assigned on every path, including the exception path. A
      // zero pointer is the value left in place if the call fails before the result is written.
      ppIJob = System.IntPtr.Zero;
      Exception exceptionWASthrown = null;
      bool entryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueue");
      try {
        if (entryExitLogging) {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSJobQueue.submitContextJob");
        }
        // Only the data object interface is accepted here. Any other riid1 fails before the
        // pointer is wrapped or the queue is called.
        ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
        Object pureObject_pIDataObjectObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
        Object obj = null;
        if (IJobQueueRef != null) {
          // The name, type, priority, submitter, both date-time strings and the retain time are
          // passed through unchanged. Only the data object is converted.
          obj = IJobQueueRef.SubmitContextJob(name,
type, pureObject_pIDataObjectObject as IDataObject, priority, submitter,
earliestDT, latestDT, retainTime);
        }
        else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
        }
        // Exposes the returned .NET job as the COM interface named by riid2 and writes the
        // resulting pointer into ppIJob.
        ComUtils.returnPureAsRequestedCOMInterface(obj, riid2, ref ppIJob);
      }
      catch (Exception e) {
        exceptionWASthrown = ComUtils.ParseException(e);
      }
      finally {
        if (entryExitLogging) {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
            "IPMSJobQueue.submitContextJob", exceptionWASthrown);
        }
        if (exceptionWASthrown != null) {
          throw exceptionWASthrown;
        }
      }//finally
    }

    /// <summary>
    /// Follows the same steps as submitContextJob, including both GUID roles, but calls SubmitJob
    /// on the queue instead of SubmitContextJob.
    /// </summary>
    void IPMSJobQueue.submitJob(string name, string type, ref Guid riid1, System.IntPtr pIDataObject, int priority, string submitter, string earliestDT, string latestDT, int retainTime, ref Guid riid2, out System.IntPtr ppIJob) {
      ppIJob = System.IntPtr.Zero;
      Exception exceptionWASthrown = null;
      bool entryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueue");
      try {
        if (entryExitLogging) {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSJobQueue.submitJob");
        }
        ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
        Object pureObject_pIDataObjectObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
        Object obj = null;
        if (IJobQueueRef != null) {
          obj = IJobQueueRef.SubmitJob(name,
type, pureObject_pIDataObjectObject as IDataObject, priority, submitter,
earliestDT, latestDT, retainTime);
        }
        else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
        }
        ComUtils.returnPureAsRequestedCOMInterface(obj, riid2, ref ppIJob);
      }
      catch (Exception e) {
        exceptionWASthrown = ComUtils.ParseException(e);
      }
      finally {
        if (entryExitLogging) {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
            "IPMSJobQueue.submitJob", exceptionWASthrown);
        }
        if (exceptionWASthrown != null) {
          throw exceptionWASthrown;
        }
      }//finally
    }

    /// <summary>
    /// Forwards to EnabledMode on the wrapped queue. It takes no arguments and returns nothing.
    /// </summary>
    void IPMSJobQueue.enabledMode() {
      Exception exceptionWASthrown = null;
      bool entryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueue");
      try {
        if (entryExitLogging) {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSJobQueue.enabledMode");
        }
        if (IJobQueueRef != null) {
          IJobQueueRef.EnabledMode();
        }
        else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
        }
      }
      catch (Exception e) {
        exceptionWASthrown = ComUtils.ParseException(e);
      }
      finally {
        if (entryExitLogging) {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
            "IPMSJobQueue.enabledMode", exceptionWASthrown);
        }
        if (exceptionWASthrown != null) {
          throw exceptionWASthrown;
        }
      }//finally
    }

    /// <summary>
    /// Forwards to DisabledMode on the wrapped queue, with the same error handling and logging as
    /// every other method.
    /// </summary>
    void IPMSJobQueue.disabledMode() {
      Exception exceptionWASthrown = null;
      bool entryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueue");
      try {
        if (entryExitLogging) {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSJobQueue.disabledMode");
        }
        if (IJobQueueRef != null) {
          IJobQueueRef.DisabledMode();
        }
        else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
        }
      }
      catch (Exception e) {
        exceptionWASthrown = ComUtils.ParseException(e);
      }
      finally {
        if (entryExitLogging) {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
            "IPMSJobQueue.disabledMode", exceptionWASthrown);
        }
        if (exceptionWASthrown != null) {
          throw exceptionWASthrown;
        }
      }//finally
    }

    /// <summary>
    /// Sets the queue's disabling mode from a plain integer supplied by the COM caller.
    /// </summary>
    void IPMSJobQueue.setDisablingMode(int mode) {
      Exception exceptionWASthrown = null;
      bool entryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueue");
      try {
        if (entryExitLogging) {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSJobQueue.setDisablingMode");
        }
        if (IJobQueueRef != null) {
          // A C# enum cast does not check the value, so any integer, including one that matches no
          // DisablingMode member, is passed straight to the queue.
          IJobQueueRef.DisablingMode = (DisablingMode)mode;
        }
        else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
        }
      }
      catch (Exception e) {
        exceptionWASthrown = ComUtils.ParseException(e);
      }
      finally {
        if (entryExitLogging) {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
            "IPMSJobQueue.setDisablingMode", exceptionWASthrown);
        }
        if (exceptionWASthrown != null) {
          throw exceptionWASthrown;
        }
      }//finally
    }

    /// <summary>
    /// Returns the queue's MaxNrCancelledJobs limit. pNrJobs stays 0 if the call fails.
    /// </summary>
    void IPMSJobQueue.getMaxNrCancelledJobs(out int pNrJobs) {
      pNrJobs = 0;
      Exception exceptionWASthrown = null;
      bool entryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueue");
      try {
        if (entryExitLogging) {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSJobQueue.getMaxNrCancelledJobs");
        }
        if (IJobQueueRef != null) {
          pNrJobs = IJobQueueRef.MaxNrCancelledJobs;
        }
        else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
        }
      }
      catch (Exception e) {
        exceptionWASthrown = ComUtils.ParseException(e);
      }
      finally {
        if (entryExitLogging) {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
            "IPMSJobQueue.getMaxNrCancelledJobs", exceptionWASthrown);
        }
        if (exceptionWASthrown != null) {
          throw exceptionWASthrown;
        }
      }//finally
    }

    /// <summary>
    /// Returns the queue's MaxNrFailedJobs limit. pNrJobs stays 0 if the call fails.
    /// </summary>
    void IPMSJobQueue.getMaxNrFailedJobs(out int pNrJobs) {
      pNrJobs = 0;
      Exception exceptionWASthrown = null;
      bool entryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueue");
      try {
        if (entryExitLogging) {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSJobQueue.getMaxNrFailedJobs");
        }
        if (IJobQueueRef != null) {
          pNrJobs = IJobQueueRef.MaxNrFailedJobs;
        }
        else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
        }
      }
      catch (Exception e) {
        exceptionWASthrown = ComUtils.ParseException(e);
      }
      finally {
        if (entryExitLogging) {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
            "IPMSJobQueue.getMaxNrFailedJobs", exceptionWASthrown);
        }
        if (exceptionWASthrown != null) {
          throw exceptionWASthrown;
        }
      }//finally
    }

    /// <summary>
    /// Returns the queue's MaxNrCompletedJobs limit. pNrJobs stays 0 if the call fails.
    /// </summary>
    void IPMSJobQueue.getMaxNrCompletedJobs(out int pNrJobs) {
      pNrJobs = 0;
      Exception exceptionWASthrown = null;
      bool entryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueue");
      try {
        if (entryExitLogging) {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSJobQueue.getMaxNrCompletedJobs");
        }
        if (IJobQueueRef != null) {
          pNrJobs = IJobQueueRef.MaxNrCompletedJobs;
        }
        else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
        }
      }
      catch (Exception e) {
        exceptionWASthrown = ComUtils.ParseException(e);
      }
      finally {
        if (entryExitLogging) {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
            "IPMSJobQueue.getMaxNrCompletedJobs", exceptionWASthrown);
        }
        if (exceptionWASthrown != null) {
          throw exceptionWASthrown;
        }
      }//finally
    }

    /// <summary>
    /// Returns the jobs that match the given type names and states as a COM collection pointer,
    /// exposed through the interface named by riid.
    /// </summary>
    void IPMSJobQueue.getJobs(int nrJobTypes, string[] types, int nrJobStates, int[] states, ref Guid riid, out System.IntPtr ppIOrderedCollection) {
      ppIOrderedCollection = System.IntPtr.Zero;
      Exception exceptionWASthrown = null;
      bool entryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueue");
      try {
        if (entryExitLogging) {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSJobQueue.getJobs");
        }
        Object obj = null;
        if (IJobQueueRef != null) {
          // convert to JobStatus[]
          JobStatus[] jobStateArray = new JobStatus[nrJobStates];
          // Copies the first nrJobStates integers from states into JobStatus values, so
          // nrJobStates must not exceed the length of states. For example, nrJobStates 2 with
          // states {1, 3} gives {(JobStatus)1, (JobStatus)3}. A count of 0 gives an empty array,
          // and a negative count makes the array allocation throw.
          for (int i = 0; i < nrJobStates; ++i) {
            jobStateArray[i] = (JobStatus)(states[i]);
          }
          // The types array is passed on as the COM caller supplied it. Only the states need
          // converting.
          obj = IJobQueueRef.GetJobs(types, jobStateArray);
        }
        else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
        }
        // Wraps the collection returned by GetJobs as the interface requested by riid and writes
        // the pointer into ppIOrderedCollection.
        ComUtils.returnPureAsRequestedCOMInterface(obj, riid, ref ppIOrderedCollection);
      }
      catch (Exception e) {
        exceptionWASthrown = ComUtils.ParseException(e);
      }
      finally {
        if (entryExitLogging) {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
            "IPMSJobQueue.getJobs", exceptionWASthrown);
        }
        if (exceptionWASthrown != null) {
          throw exceptionWASthrown;
        }
      }//finally
    }

    /// <summary>
    /// Returns the queue's AllJobs collection, exposed through the interface named by riid.
    /// </summary>
    void IPMSJobQueue.getAllJobs(ref Guid riid, out System.IntPtr ppIOrderedCollection) {
      ppIOrderedCollection = System.IntPtr.Zero;
      Exception exceptionWASthrown = null;
      bool entryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueue");
      try {
        if (entryExitLogging) {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSJobQueue.getAllJobs");
        }
        Object obj = null;
        if (IJobQueueRef != null) {
          obj = IJobQueueRef.AllJobs;
        }
        else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
        }
        ComUtils.returnPureAsRequestedCOMInterface(obj, riid, ref ppIOrderedCollection);
      }
      catch (Exception e) {
        exceptionWASthrown = ComUtils.ParseException(e);
      }
      finally {
        if (entryExitLogging) {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
            "IPMSJobQueue.getAllJobs", exceptionWASthrown);
        }
        if (exceptionWASthrown != null) {
          throw exceptionWASthrown;
        }
      }//finally
    }

    /// <summary>
    /// Returns the current disabling mode as its underlying integer, which is the reverse of the
    /// cast in setDisablingMode.
    /// </summary>
    void IPMSJobQueue.getDisablingMode(out int pMode) {
      pMode = 0;
      Exception exceptionWASthrown = null;
      bool entryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueue");
      try {
        if (entryExitLogging) {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSJobQueue.getDisablingMode");
        }
        if (IJobQueueRef != null) {
          // Casting the enum back to int keeps its numeric value, so any integer set through
          // setDisablingMode reads back unchanged.
          pMode = (int)IJobQueueRef.DisablingMode;
        }
        else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
        }
      }
      catch (Exception e) {
        exceptionWASthrown = ComUtils.ParseException(e);
      }
      finally {
        if (entryExitLogging) {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
            "IPMSJobQueue.getDisablingMode", exceptionWASthrown);
        }
        if (exceptionWASthrown != null) {
          throw exceptionWASthrown;
        }
      }//finally
    }

    /// <summary>
    /// Reports whether the queue is disabled as a COM-style integer flag rather than a bool.
    /// </summary>
    void IPMSJobQueue.isDisabled(out int pFlag) {
      pFlag = 0;
      Exception exceptionWASthrown = null;
      bool entryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueue");
      try {
        if (entryExitLogging) {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSJobQueue.isDisabled");
        }
        if (IJobQueueRef != null) {
          // true becomes 1 and false becomes 0.
          pFlag = IJobQueueRef.IsDisabled ? 1 : 0;
        }
        else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
        }
      }
      catch (Exception e) {
        exceptionWASthrown = ComUtils.ParseException(e);
      }
      finally {
        if (entryExitLogging) {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
            "IPMSJobQueue.isDisabled", exceptionWASthrown);
        }
        if (exceptionWASthrown != null) {
          throw exceptionWASthrown;
        }
      }//finally
    }

    /// <summary>
    /// Returns the queue name. pName stays null if the call fails.
    /// </summary>
    void IPMSJobQueue.getJobQueueName(out string pName) {
      pName = null;
      Exception exceptionWASthrown = null;
      bool entryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueue");
      try {
        if (entryExitLogging) {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSJobQueue.getJobQueueName");
        }
        if (IJobQueueRef != null) {
          pName = IJobQueueRef.JobQueueName;
        }
        else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
        }
      }
      catch (Exception e) {
        exceptionWASthrown = ComUtils.ParseException(e);
      }
      finally {
        if (entryExitLogging) {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
            "IPMSJobQueue.getJobQueueName", exceptionWASthrown);
        }
        if (exceptionWASthrown != null) {
          throw exceptionWASthrown;
        }
      }//finally
    }

    /// <summary>
    /// Returns the queue's ID string. pId stays null if the call fails.
    /// </summary>
    void IPMSJobQueue.getID(out string pId) {
      pId = null;
      Exception exceptionWASthrown = null;
      bool entryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueue");
      try {
        if (entryExitLogging) {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSJobQueue.getID");
        }
        if (IJobQueueRef != null) {
          pId = IJobQueueRef.ID;
        }
        else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
        }
      }
      catch (Exception e) {
        exceptionWASthrown = ComUtils.ParseException(e);
      }
      finally {
        if (entryExitLogging) {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
            "IPMSJobQueue.getID", exceptionWASthrown);
        }
        if (exceptionWASthrown != null) {
          throw exceptionWASthrown;
        }
      }//finally
    }

    /// <summary>
    /// Initializes the queue with its name, the three retention limits, a persistence directory and
    /// a redo flag that arrives as an integer.
    /// </summary>
    void IPMSJobQueue.init(string name, int maxNrCompletedJobs, int maxNrCancelledJobs, int maxNrFailedJobs, string persistencyDir, int redoCompletedJobs) {
      Exception exceptionWASthrown = null;
      bool entryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueue");
      try {
        if (entryExitLogging) {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSJobQueue.init");
        }
        // Any nonzero integer counts as true. For example, 1 and 2 both become true, and only 0
        // becomes false.
        bool redoCompletedJobsFlag = false;
        if (redoCompletedJobs != 0) {
          redoCompletedJobsFlag = true;
        }
        if (IJobQueueRef != null) {
          IJobQueueRef.Init(name, maxNrCompletedJobs, maxNrCancelledJobs, maxNrFailedJobs, persistencyDir, redoCompletedJobsFlag);
        }
        else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
        }
      }
      catch (Exception e) {
        exceptionWASthrown = ComUtils.ParseException(e);
      }
      finally {
        if (entryExitLogging) {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
            "IPMSJobQueue.init", exceptionWASthrown);
        }
        if (exceptionWASthrown != null) {
          throw exceptionWASthrown;
        }
      }//finally
    }
    #endregion
  }
}
