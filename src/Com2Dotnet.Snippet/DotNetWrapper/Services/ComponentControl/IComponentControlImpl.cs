/*
 * Wraps a COM component-control object behind the .NET IComponentControl interface, so that
 * callers work with .NET types while each call goes on to the COM object. Every method follows one
 * pattern. It decides once whether to log and logs entry. It converts any IDataObject argument to
 * a COM interface pointer, calls the COM method and wraps the returned pointer or integer as a
 * .NET value. In finally it logs exit and releases the pointers. A caught exception is turned by
 * ComUtils.ParseException into the one that is thrown, but only after the finally block has run.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Services.ComponentControl
{
   class IComponentControlImpl : IComponentControl
   {
      #region private vars

      /// <summary>
      /// Set once by the constructor and never replaced; every method reaches it only through the
      /// typed property below.
      /// </summary>
      private Object comExternObject;

      #endregion

      #region private access to external COM object

      /// <summary>
      /// The as cast runs on each access. If the stored object does not implement
      /// IPMSComponentControl, this yields null, and the call made through it throws
      /// NullReferenceException, which takes the same catch and ParseException path as a COM
      /// failure.
      /// </summary>
      private IPMSComponentControl IPMSComponentControlRef
      {
         get {return comExternObject as IPMSComponentControl;}
      }
      #endregion


      #region  IComponentControl  Members

      /// <summary>
      /// Explicit interface implementation, so this method and the three below can be reached only
      /// through an IComponentControl reference, not through the class type.
      /// </summary>
      ComponentState Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl.IComponentControl.GetComponentState()
      {
         ComponentState returnValue = (Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl.ComponentState)0;

         int thisreturnValue = 0;
         System.Exception com2dotnetException = null;

         // Read once per call, so the entry and exit log lines are written or skipped together
         // even if the setting changes while the COM call runs.
         bool logging = ComUtils.EntryExitLogging("IComponentControl");

         try
         {

            if (logging)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "IComponentControl.GetComponentState");
            }

            // The COM method reports the state through an out int rather than a return value.
            IPMSComponentControlRef.getComponentState(
               out thisreturnValue);
            // Casting an int to an enum does no range check, so a value with no matching
            // ComponentState member, say 7, comes back as (ComponentState)7 unchanged.
            returnValue = (ComponentState)thisreturnValue;
         }
         catch (System.Exception e)
         {
            // Stored rather than thrown here so that the finally block can log exit with the
            // failure first.
            com2dotnetException = ComUtils.ParseException(e);
         }
         finally
         {
            if (logging)
            {
               ComUtils.LogExit(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "IComponentControl.GetComponentState", com2dotnetException);
            }
         }


         // Thrown only after finally, so the exit log already records the failure when the caller
         // sees it.
         if (com2dotnetException != null) { throw com2dotnetException; }



         return returnValue;
      }

      /// <summary>
      /// Passes the dataset to the COM shutdown method and returns the data object it sends back.
      /// </summary>
      IDataObject Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl.IComponentControl.Shutdown(IDataObject dataset)
      {
         IDataObject returnValue = null;
         // Both pointers start at IntPtr.Zero, so finally has a defined value to pass to
         // ComUtils.Release even when the conversion or the call throws before they are filled.
         IntPtr thisdataset = IntPtr.Zero;
         IntPtr thisreturnValue = IntPtr.Zero;

         System.Exception com2dotnetException = null;

         bool logging = ComUtils.EntryExitLogging("IComponentControl");

         try
         {

            if (logging)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "IComponentControl.Shutdown");
            }
            // Writes into thisdataset, through ref, a COM pointer for the IPMSDataObjectGuid
            // interface made from the .NET data object.
            ComUtils.returnPureAsRequestedCOMInterface(dataset,
                    ComUtils.IPMSDataObjectGuid, ref thisdataset);


            // The same interface GUID goes before the input pointer and before the output pointer.
            // It is passed by ref, so ComUtils.IPMSDataObjectGuid has to be a field, because C#
            // cannot pass a property by ref.
            IPMSComponentControlRef.shutdown(
               ref ComUtils.IPMSDataObjectGuid, thisdataset,
               ref ComUtils.IPMSDataObjectGuid, out thisreturnValue);
            // Wraps the returned pointer under the name "CPMSDataObject"; the as cast yields null
            // instead of throwing if the wrapper is not an IDataObject.
            returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(thisreturnValue, "CPMSDataObject") as IDataObject;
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
                  , "IComponentControl.Shutdown", com2dotnetException);
            }
            // Both releases run on every path, and on success they come after the returned pointer
            // has been wrapped.
            ComUtils.Release(thisdataset);
            ComUtils.Release(thisreturnValue);
         }


         if (com2dotnetException != null) { throw com2dotnetException; }



         return returnValue;
      }

      /// <summary>
      /// Same steps as Shutdown, but calls the COM deactivate method.
      /// </summary>
      IDataObject Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl.IComponentControl.Deactivate(IDataObject dataset)
      {
         IDataObject returnValue = null;
         IntPtr thisdataset = IntPtr.Zero;
         IntPtr thisreturnValue = IntPtr.Zero;

         System.Exception com2dotnetException = null;

         bool logging = ComUtils.EntryExitLogging("IComponentControl");

         try
         {

            if (logging)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "IComponentControl.Deactivate");
            }
            ComUtils.returnPureAsRequestedCOMInterface(dataset,
                    ComUtils.IPMSDataObjectGuid, ref thisdataset);


            IPMSComponentControlRef.deactivate(
               ref ComUtils.IPMSDataObjectGuid, thisdataset,
               ref ComUtils.IPMSDataObjectGuid, out thisreturnValue);
            returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(thisreturnValue, "CPMSDataObject") as IDataObject;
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
                  , "IComponentControl.Deactivate", com2dotnetException);
            }
            ComUtils.Release(thisdataset);
            ComUtils.Release(thisreturnValue);
         }


         if (com2dotnetException != null) { throw com2dotnetException; }



         return returnValue;
      }

      /// <summary>
      /// Same steps as Shutdown, but calls the COM activate method.
      /// </summary>
      IDataObject Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl.IComponentControl.Activate(IDataObject dataset)
      {
         IDataObject returnValue = null;
         IntPtr thisdataset = IntPtr.Zero;
         IntPtr thisreturnValue = IntPtr.Zero;

         System.Exception com2dotnetException = null;

         bool logging = ComUtils.EntryExitLogging("IComponentControl");

         try
         {

            if (logging)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "IComponentControl.Activate");
            }
            ComUtils.returnPureAsRequestedCOMInterface(dataset,
                    ComUtils.IPMSDataObjectGuid, ref thisdataset);


            IPMSComponentControlRef.activate(
               ref ComUtils.IPMSDataObjectGuid, thisdataset,
               ref ComUtils.IPMSDataObjectGuid, out thisreturnValue);
            returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(thisreturnValue, "CPMSDataObject") as IDataObject;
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
                  , "IComponentControl.Activate", com2dotnetException);
            }
            ComUtils.Release(thisdataset);
            ComUtils.Release(thisreturnValue);
         }


         if (com2dotnetException != null) { throw com2dotnetException; }



         return returnValue;
      }

      /// <summary>
      /// Same steps as Shutdown, but calls the COM initialize method.
      /// </summary>
      IDataObject Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl.IComponentControl.Initialize(IDataObject dataset)
      {
         IDataObject returnValue = null;
         IntPtr thisdataset = IntPtr.Zero;
         IntPtr thisreturnValue = IntPtr.Zero;

         System.Exception com2dotnetException = null;

         bool logging = ComUtils.EntryExitLogging("IComponentControl");

         try
         {

            if (logging)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName
                  , this.GetType().Name
                  , "IComponentControl.Initialize");
            }
            ComUtils.returnPureAsRequestedCOMInterface(dataset,
                    ComUtils.IPMSDataObjectGuid, ref thisdataset);


            IPMSComponentControlRef.initialize(
               ref ComUtils.IPMSDataObjectGuid, thisdataset,
               ref ComUtils.IPMSDataObjectGuid, out thisreturnValue);
            returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(thisreturnValue, "CPMSDataObject") as IDataObject;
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
                  , "IComponentControl.Initialize", com2dotnetException);
            }
            ComUtils.Release(thisdataset);
            ComUtils.Release(thisreturnValue);
         }


         if (com2dotnetException != null) { throw com2dotnetException; }



         return returnValue;
      }

      #endregion

      public IComponentControlImpl(Object passedObject)
      {
         this.comExternObject = passedObject;
      }
   }
}
