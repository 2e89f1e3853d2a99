/*
 * Wraps one inner object in three internal classes that expose its job events and its auto-disable
 * flag. The two event wrappers share one adapter per instance: adding the first handler creates
 * the adapter and subscribes it to the inner object's event, and removing the last handler
 * unsubscribes it again. The auto-disable wrapper converts between the inner boolean property and
 * 1/0 integers. Each of its calls can log entry and exit through ComUtils, and it rethrows the
 * exception returned by ComUtils.ParseException only after the exit log is written.
 */
#pragma warning disable 1591
// ------------------------------------------------------------
// This is auto-generated code by Zentevik.EvvaVex.Com2Dotnet.
// Please do not change anything in this file.
// Change made in this file will be overwritten by next
// generation of code.
// Code Generated Time : 2015-3-27 0:34:47
// ------------------------------------------------------------


using System;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Applications;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.Services;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF;
using Zentevik.EvvaVex.Public.Interfaces.Viewing;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job.Queue
{
   /// <summary>
   /// Forwards the inner object's JobChanged event to handlers of onJobChanged through one
   /// JobNotifyAdapter, which holds all of those handlers.
   /// </summary>
   internal class IPMSJobNotifyImpl 
   {
      private object pureInnerObject;
      private JobNotifyAdapter jobNotifyAdapter = null;
      /// <summary>
      /// True only while the adapter is subscribed to JobChanged, so repeated adds never subscribe
      /// the adapter twice.
      /// </summary>
      private bool jobConnected = false;

      public IPMSJobNotifyImpl(object passedObject) {
         this.pureInnerObject = passedObject;
      }

      /// <summary>
      /// Runs on every add, but only the first call that finds IJobEvents subscribes. If the inner
      /// object lacks IJobEvents, the adapter stays null and the add accessor drops the handler
      /// without error.
      /// </summary>
      private void ConnectToJobNotify()
      {
        if (!this.jobConnected)
        {
            IJobEvents eventInterface = this.pureInnerObject as IJobEvents;
            if (eventInterface != null)
            {
                this.jobNotifyAdapter = new JobNotifyAdapter();
                eventInterface.JobChanged += this.jobNotifyAdapter.AdoptedEvent;
                this.jobConnected = true;
            }
        }
      }

      private void DisconnectFromJobNotify()
      {
        // Unsubscribes only once the adapter's delegate is empty. For example, with two handlers
        // added and one removed, the delegate is still non-null and the subscription stays.
        if ( this.jobConnected && this.jobNotifyAdapter.ValueChangedDelegate == null)
        {
            IJobEvents eventInterface = this.pureInnerObject as IJobEvents;
            if (eventInterface != null)
            {
              eventInterface.JobChanged -= this.jobNotifyAdapter.AdoptedEvent;
              this.jobNotifyAdapter = null;
              this.jobConnected = false;
            }
        }

        // Called on every remove, including when the subscription is kept.
        GarbageCollector.SuggestCleanup();
      }

      /// <summary>
      /// Add connects before attaching so the adapter exists to receive the handler. Remove
      /// detaches before disconnecting so the disconnect check sees the delegate after this handler
      /// is gone.
      /// </summary>
      public event COMJobEventHandler onJobChanged
      {
         add
         {
             this.ConnectToJobNotify();
             if (this.jobNotifyAdapter != null)
                 this.jobNotifyAdapter.ValueChangedDelegate += value;
         }
         remove
         {
             if (this.jobNotifyAdapter != null)
                 this.jobNotifyAdapter.ValueChangedDelegate -= value;
             this.DisconnectFromJobNotify();
         }
      }
   }

   /// <summary>
   /// Exposes the inner object's IJobQueueAutoDisable.AutoDisabled property as integer-valued get
   /// and set calls.
   /// </summary>
   internal class IPMSJobQueueAutoDisableImpl : IPMSJobQueueAutoDisable
   {
      private object pureInnerObject;

      public IPMSJobQueueAutoDisableImpl(object passedObject) {
         this.pureInnerObject = passedObject;
      }

      /// <summary>
      /// Casts again on each access and yields null when the inner object does not implement
      /// IJobQueueAutoDisable. The null result leads to the FailException below.
      /// </summary>
      private IJobQueueAutoDisable IJobQueueAutoDisableRef {
         get { return this.pureInnerObject as IJobQueueAutoDisable; }
      }// END IJobQueueAutoDisableRef

 
       void IPMSJobQueueAutoDisable.isAutoDisabled(out 
                                                              int pIsAutoDisabled)
         {
            // Assigned before the try so the out value is set on every path. It stays 0 when the
            // call fails.
            pIsAutoDisabled =0;
      
            Exception exceptionOccurred = null;
            // Read once per call, so the same setting controls both the entry log and the exit
            // log.
            Boolean bEntryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueueAutoDisable");

            try
            {
               if (bEntryExitLogging)
               {
                  ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueueAutoDisable.isAutoDisabled");
               }

               if (this.IJobQueueAutoDisableRef != null)
               {
                  // Maps true to 1 and false to 0.
                  pIsAutoDisabled = this.IJobQueueAutoDisableRef.AutoDisabled ? 1 /*true*/: 0 /*false */;               
               }
               else
               {
                  // Thrown inside the try, so it is caught and goes through
                  // ComUtils.ParseException like any other failure.
                  throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueAutoDisableRef ");
               }

            }
            catch (Exception ex)
            {
              exceptionOccurred = ComUtils.ParseException(ex);

            }
            finally
            {
              if (bEntryExitLogging)
              {
                ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueueAutoDisable.isAutoDisabled", exceptionOccurred);
              }

               // Rethrown here rather than in the catch so that LogExit above has already recorded
               // the exception.
               if (exceptionOccurred != null)
               {
                  throw exceptionOccurred;
               }
            }//END  finally
         }//END IPMSJobQueueAutoDisable.isAutoDisabled

 	
       void IPMSJobQueueAutoDisable.setAutoDisabled(int b)
         {
            
            Exception exceptionOccurred = null;
            Boolean bEntryExitLogging = ComUtils.EntryExitLogging("IPMSJobQueueAutoDisable");

            try
            {
               if (bEntryExitLogging)
               {
                  ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueueAutoDisable.setAutoDisabled");
               }


              bool isAutoDisabled= false;

              // Any nonzero value means true. For example, 1, 2 and -1 all set AutoDisabled to
              // true, and only 0 sets it to false.
              if (b != 0)
              {
                 isAutoDisabled = true;
              }
            

               if (this.IJobQueueAutoDisableRef != null)
               {
                  // The conversion above runs before the interface check, so the value is computed
                  // even when the inner object lacks the interface.
                  this.IJobQueueAutoDisableRef.AutoDisabled = isAutoDisabled;
                  
               }
               else
               {
                  throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueAutoDisableRef ");
               }

            }
            catch (Exception ex)
            {
               exceptionOccurred = ComUtils.ParseException(ex);

            }
            finally
            {
               if (bEntryExitLogging)
               {
                  ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueueAutoDisable.setAutoDisabled", exceptionOccurred);
               }

               if (exceptionOccurred != null)
               {
                  throw exceptionOccurred;
               }
            }//END  finally


         }//END IPMSJobQueueAutoDisable.setAutoDisabled

      
   }

   /// <summary>
   /// Forwards the inner object's JobQueueEligibleJob event to onJobQueueEligibleJobAvailable
   /// handlers, using one JobQueueEligibleJobNotifyAdapter per wrapper in the same pattern as the
   /// job-changed wrapper.
   /// </summary>
   internal class IPMSJobQueueEligibleJobNotifyImpl 
   {
      private object pureInnerObject;
      private JobQueueEligibleJobNotifyAdapter eligibleJobNotifyAdapter = null;
      private bool eligibleConnected = false;

      public IPMSJobQueueEligibleJobNotifyImpl(object passedObject) {
         this.pureInnerObject = passedObject;
      }

      /// <summary>
      /// Subscribes only on the first add that finds IJobQueueEligibleJobEvents. Without that
      /// interface the adapter stays null and added handlers are dropped.
      /// </summary>
      private void ConnectToJobQueueEligibleJobNotify()
      {
        if (!this.eligibleConnected)
        {
            IJobQueueEligibleJobEvents eventInterface = this.pureInnerObject as IJobQueueEligibleJobEvents;
            if (eventInterface != null)
            {
                this.eligibleJobNotifyAdapter = new JobQueueEligibleJobNotifyAdapter();
                eventInterface.JobQueueEligibleJob += this.eligibleJobNotifyAdapter.AdoptedEvent;
                this.eligibleConnected = true;
            }
        }
      }

      private void DisconnectToJobQueueEligibleJobNotify()
      {
        // Keeps the subscription while EligibleJobDelegate still has handlers, and detaches only
        // after the last one is removed.
        if(this.eligibleConnected && this.eligibleJobNotifyAdapter.EligibleJobDelegate == null)
        {
            IJobQueueEligibleJobEvents eventInterface = this.pureInnerObject as IJobQueueEligibleJobEvents;
            if (eventInterface != null)
            {
              eventInterface.JobQueueEligibleJob -= this.eligibleJobNotifyAdapter.AdoptedEvent;
              this.eligibleJobNotifyAdapter = null;
              this.eligibleConnected = false;
            }
        }

        // Runs on each remove, whether or not the adapter was detached.
        GarbageCollector.SuggestCleanup();
      }

      public event COMJobQueueEligibleJobEventHandler onJobQueueEligibleJobAvailable
      {
         add
         {
            // Connecting first guarantees the adapter exists before the handler is combined into
            // its delegate.
            this.ConnectToJobQueueEligibleJobNotify();
            if (this.eligibleJobNotifyAdapter != null)
               this.eligibleJobNotifyAdapter.EligibleJobDelegate += value;
         }
         remove
         {
             if (this.eligibleJobNotifyAdapter != null)
                 this.eligibleJobNotifyAdapter.EligibleJobDelegate -= value;
             // Runs after the handler is removed so the emptiness check in the disconnect method
             // reflects this removal.
             this.DisconnectToJobQueueEligibleJobNotify();
         }
      }
   }
}
#pragma warning restore 1591
