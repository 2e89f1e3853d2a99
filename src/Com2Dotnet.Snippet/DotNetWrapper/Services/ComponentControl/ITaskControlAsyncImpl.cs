/*
 * Wraps a COM task-control object behind the .NET ITaskControlAsync interface. Each method decides
 * once whether to log and logs entry. It converts any IDataObject arguments to COM interface
 * pointers and calls the matching COM method. In finally it logs exit and releases the pointers it
 * created. A caught exception goes through ComUtils.ParseException and is thrown only after
 * finally has run, so the exit log records it first. GetTaskState is the only method that passes
 * results back.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Services.ComponentControl
{
   class ITaskControlAsyncImpl : ITaskControlAsync
   {
      #region private vars

      /// <summary>
      /// Held as a plain object; only the typed property below casts it.
      /// </summary>
      private Object comExternObject;

      #endregion

      #region private access to external COM object

      /// <summary>
      /// The as cast yields null when the stored object is not an IPMSTaskControlAsync, which turns
      /// each later call into a NullReferenceException that follows the normal catch path.
      /// </summary>
      private IPMSTaskControlAsync IPMSTaskControlAsyncRef
      {
         get { return comExternObject as IPMSTaskControlAsync; }
      }
      #endregion


      #region ITaskControlAsync Members

      /// <summary>
      /// Returns one state and reports a second one through fromState, both from a single COM call.
      /// </summary>
      public TaskState GetTaskState(out TaskState fromState)
      {
         TaskState returnValue = (TaskState)0;
         int thisreturnValue = 0;
         int thisfromState = 0;
         // Set before the try so the out parameter is definitely assigned on every path the
         // compiler checks.
         fromState = (TaskState)0;

         System.Exception com2dotnetException = null;

         bool logging = ComUtils.EntryExitLogging("ITaskControlAsync");

         try
         {

            if (logging)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "ITaskControlAsync.GetTaskState");
            }

            // The COM method writes the fromState value first and the returned state second, so
            // swapping the arguments would swap the two results. Neither cast checks the range: 5
            // from COM becomes (TaskState)5 whether or not such a member exists.
            IPMSTaskControlAsyncRef.getTaskState(
               out thisfromState, out thisreturnValue);
            fromState = (TaskState)thisfromState;
            returnValue = (TaskState)thisreturnValue;

         }
         catch (System.Exception e)
         {
            com2dotnetException = ComUtils.ParseException(e);
         }
         finally
         {
            if (logging)
            {
               ComUtils.LogExit(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "ITaskControlAsync.GetTaskState", com2dotnetException);
            }
         }

         if (com2dotnetException != null) { throw com2dotnetException; }

         return returnValue;
      }

      /// <summary>
      /// Takes no arguments and creates no pointers, so nothing is released; only logging and
      /// exception handling wrap the COM call.
      /// </summary>
      public void StopTask()
      {
         System.Exception com2dotnetException = null;

         bool logging = ComUtils.EntryExitLogging("ITaskControlAsync");

         try
         {

            if (logging)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "ITaskControlAsync.StopTask");
            }

            IPMSTaskControlAsyncRef.stopTask();
         }
         catch (System.Exception e)
         {
            com2dotnetException = ComUtils.ParseException(e);
         }
         finally
         {
            if (logging)
            {
               ComUtils.LogExit(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "ITaskControlAsync.StopTask", com2dotnetException);
            }
         }

         if (com2dotnetException != null) { throw com2dotnetException; }


      }

      /// <summary>
      /// Same shape as StopTask, forwarding to the COM resume method.
      /// </summary>
      public void Resume()
      {

         System.Exception com2dotnetException = null;

         bool logging = ComUtils.EntryExitLogging("ITaskControlAsync");

         try
         {

            if (logging)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "ITaskControlAsync.Resume");
            }
            IPMSTaskControlAsyncRef.resume();
         }
         catch (System.Exception e)
         {
            com2dotnetException = ComUtils.ParseException(e);
         }
         finally
         {
            if (logging)
            {
               ComUtils.LogExit(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "ITaskControlAsync.Resume", com2dotnetException);
            }
         }

         if (com2dotnetException != null) { throw com2dotnetException; }
      }

      /// <summary>
      /// Same shape as StopTask, forwarding to the COM suspend method.
      /// </summary>
      public void Suspend()
      {
         System.Exception com2dotnetException = null;

         bool logging = ComUtils.EntryExitLogging("ITaskControlAsync");

         try
         {

            if (logging)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "ITaskControlAsync.Suspend");
            }
            IPMSTaskControlAsyncRef.suspend();
         }
         catch (System.Exception e)
         {
            com2dotnetException = ComUtils.ParseException(e);
         }
         finally
         {
            if (logging)
            {
               ComUtils.LogExit(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "ITaskControlAsync.Suspend", com2dotnetException);
            }
         }

         if (com2dotnetException != null) { throw com2dotnetException; }

      }

      /// <summary>
      /// All three data objects are converted before the call, so if any conversion throws,
      /// executeTask is never called, and the pointers already filled are still released in
      /// finally.
      /// </summary>
      public void ExecuteTask(
           IDataObject task, 
           IDataObject dataset,
           IDataObject context)
      {
         // Starting at IntPtr.Zero lets finally pass all three to Release even when an earlier
         // step threw before some were filled.
         IntPtr thistask = IntPtr.Zero;
         IntPtr thisdataset = IntPtr.Zero;
         IntPtr thiscontext = IntPtr.Zero;

         System.Exception com2dotnetException = null;

         bool logging = ComUtils.EntryExitLogging("ITaskControlAsync");

         try
         {

            if (logging)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "ITaskControlAsync.ExecuteTask");
            }


            ComUtils.returnPureAsRequestedCOMInterface(task,
                    ComUtils.IPMSDataObjectGuid, ref thistask);
            ComUtils.returnPureAsRequestedCOMInterface(dataset,
                    ComUtils.IPMSDataObjectGuid, ref thisdataset);
            ComUtils.returnPureAsRequestedCOMInterface(context,
                    ComUtils.IPMSDataObjectGuid, ref thiscontext);
            // Each of the three pointers is paired with IPMSDataObjectGuid, passed by ref as the
            // COM signature requires.
            IPMSTaskControlAsyncRef.executeTask(
               ref ComUtils.IPMSDataObjectGuid, thistask,
               ref ComUtils.IPMSDataObjectGuid, thisdataset,
               ref ComUtils.IPMSDataObjectGuid, thiscontext);
         }
         catch (System.Exception e)
         {
            com2dotnetException = ComUtils.ParseException(e);
         }
         finally
         {
            if (logging)
            {
               ComUtils.LogExit(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "ITaskControlAsync.ExecuteTask", com2dotnetException);
            }
            // Each pointer is released once on every path, in a different order from conversion
            // (context before dataset).
            ComUtils.Release(thistask);
            ComUtils.Release(thiscontext);
            ComUtils.Release(thisdataset);
         }

         if (com2dotnetException != null) { throw com2dotnetException; }

      }

      /// <summary>
      /// Same conversion, call and release steps as ExecuteTask, with the same three arguments, but
      /// calls the COM validateTask method.
      /// </summary>
      public void ValidateTask(
          IDataObject task,
          IDataObject dataset,
          IDataObject context)
      {
         IntPtr thistask = IntPtr.Zero;
         IntPtr thisdataset = IntPtr.Zero;
         IntPtr thiscontext = IntPtr.Zero;

         System.Exception com2dotnetException = null;

         bool logging = ComUtils.EntryExitLogging("ITaskControlAsync");

         try
         {

            if (logging)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "ITaskControlAsync.ValidateTask");
            }


            ComUtils.returnPureAsRequestedCOMInterface(task,
                    ComUtils.IPMSDataObjectGuid, ref thistask);
            ComUtils.returnPureAsRequestedCOMInterface(dataset,
                    ComUtils.IPMSDataObjectGuid, ref thisdataset);
            ComUtils.returnPureAsRequestedCOMInterface(context,
                    ComUtils.IPMSDataObjectGuid, ref thiscontext);
            IPMSTaskControlAsyncRef.validateTask(
               ref ComUtils.IPMSDataObjectGuid, thistask,
               ref ComUtils.IPMSDataObjectGuid, thisdataset,
               ref ComUtils.IPMSDataObjectGuid, thiscontext);
         }
         catch (System.Exception e)
         {
            com2dotnetException = ComUtils.ParseException(e);
         }
         finally
         {
            if (logging)
            {
               ComUtils.LogExit(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "ITaskControlAsync.ValidateTask", com2dotnetException);
            }
            ComUtils.Release(thistask);
            ComUtils.Release(thiscontext);
            ComUtils.Release(thisdataset);
         }


         if (com2dotnetException != null) { throw com2dotnetException; }

      }

      #endregion

      /// <summary>
      /// Stores the object without a type check, so a wrong type shows up only when a method is
      /// first called.
      /// </summary>
      public ITaskControlAsyncImpl(Object passedObject)
      {
         this.comExternObject = passedObject;
      }
   }
}
