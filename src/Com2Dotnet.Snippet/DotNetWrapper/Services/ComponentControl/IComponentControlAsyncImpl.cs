/*
 * Exposes a COM component's lifecycle control through the .NET IComponentControlAsync interface.
 * Initialize, Activate, Deactivate and Shutdown share one shape. Each converts the dataset to a
 * COM pointer for IPMSDataObjectGuid and calls the matching COM method. It then releases the
 * pointer in finally and rethrows any exception converted by ComUtils.ParseException once exit
 * logging has recorded it. GetComponentState passes no data objects and instead maps two integer
 * out values onto ComponentState.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using System.Resources;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Services.ComponentControl
{
	internal class IComponentControlAsyncImpl : IComponentControlAsync
	{
		private System.Object comExternObject;
		public IComponentControlAsyncImpl(System.Object passedObject)
		{
			comExternObject = passedObject;
		}
     
		/// <summary>
		/// Cast with 'as' on every use. If the object lacks IPMSComponentControlAsync, every member
		/// fails with a NullReferenceException that goes through the same parse-and-rethrow path.
		/// </summary>
		private IPMSComponentControlAsync IPMSComponentControlAsyncRef
		{
			get { return comExternObject as IPMSComponentControlAsync; }
		}

		/// <summary>
		/// Deactivate, Activate and Initialize below follow exactly these steps, each with its own
		/// COM method.
		/// </summary>
		void IComponentControlAsync.Shutdown(IDataObject dataset)
		{
			// Starts at zero so Release in finally can be called unconditionally, even when the
			// conversion throws before setting it.
			IntPtr datasetIntPtr = IntPtr.Zero;
			Exception theException = null;
			// Read once per call so the entry and exit log lines stay paired.
			bool doEntryExitLogging = ComUtils.EntryExitLogging(@"IComponentControlAsync");
			try
			{
                if(doEntryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, @"IComponentControlAsync.Shutdown" );
                }
				ComUtils.returnPureAsRequestedCOMInterface( dataset, ComUtils.IPMSDataObjectGuid, ref datasetIntPtr );
				IPMSComponentControlAsyncRef.shutdown(ref ComUtils.IPMSDataObjectGuid, datasetIntPtr);
			}
			catch ( Exception e )
			{
				// The exception is held rather than thrown at once, so the finally block can log
				// it and release the pointer before the rethrow.
				theException = ComUtils.ParseException(e);
			}
			finally
			{
                if(doEntryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, @"IComponentControlAsync.Shutdown", theException);
                }
				ComUtils.Release(datasetIntPtr);
			}
			if ( theException != null )
			{
				throw theException;
			}
		}

		void IComponentControlAsync.Deactivate(IDataObject dataset)
		{
			IntPtr datasetIntPtr = IntPtr.Zero;
			Exception theException = null;
			bool doEntryExitLogging = ComUtils.EntryExitLogging(@"IComponentControlAsync");
			try
			{
                if(doEntryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, @"IComponentControlAsync.Deactivate" );
                }
				ComUtils.returnPureAsRequestedCOMInterface( dataset, ComUtils.IPMSDataObjectGuid, ref datasetIntPtr );
				IPMSComponentControlAsyncRef.deactivate(ref ComUtils.IPMSDataObjectGuid, datasetIntPtr);
			}
			catch ( Exception e )
			{
				theException = ComUtils.ParseException(e);
			}
			finally
			{
                if(doEntryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, @"IComponentControlAsync.Deactivate", theException);
                }
				ComUtils.Release(datasetIntPtr);
			}
			if ( theException != null )
			{
				throw theException;
			}
		}

		void IComponentControlAsync.Activate(IDataObject dataset)
		{
			IntPtr datasetIntPtr = IntPtr.Zero;
			Exception theException = null;
			bool doEntryExitLogging = ComUtils.EntryExitLogging(@"IComponentControlAsync");
			try
			{
                if(doEntryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, @"IComponentControlAsync.Activate" );
                }
				ComUtils.returnPureAsRequestedCOMInterface( dataset, ComUtils.IPMSDataObjectGuid, ref datasetIntPtr );
				IPMSComponentControlAsyncRef.activate(ref ComUtils.IPMSDataObjectGuid, datasetIntPtr);
			}
			catch ( Exception e )
			{
				theException = ComUtils.ParseException(e);
			}
			finally
			{
                if(doEntryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, @"IComponentControlAsync.Activate", theException);
                }
				ComUtils.Release(datasetIntPtr);
			}
			if ( theException != null )
			{
				throw theException;
			}
		}


		void IComponentControlAsync.Initialize(IDataObject dataset)
		{
			IntPtr datasetIntPtr = IntPtr.Zero;
			Exception theException = null;
			bool doEntryExitLogging = ComUtils.EntryExitLogging(@"IComponentControlAsync");
			try
			{
                if(doEntryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, @"IComponentControlAsync.Initialize" );
                }
				ComUtils.returnPureAsRequestedCOMInterface( dataset, ComUtils.IPMSDataObjectGuid, ref datasetIntPtr );
				IPMSComponentControlAsyncRef.initialize(ref ComUtils.IPMSDataObjectGuid, datasetIntPtr);
			}
			catch ( Exception e )
			{
				theException = ComUtils.ParseException(e);
			}
			finally
			{
                if(doEntryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, @"IComponentControlAsync.Initialize", theException);
                }
				ComUtils.Release(datasetIntPtr);
			}
			if ( theException != null )
			{
				throw theException;
			}
		}

        /// <summary>
        /// Returns the component's current state and reports, through fromState, the first value
        /// the COM call yields. Both arrive as int and are cast to ComponentState with no range
        /// check, so a value with no named member passes through unchanged. For example, ints 2 and
        /// 3 give fromState (ComponentState)2 and a return value of (ComponentState)3.
        /// </summary>
        ComponentState IComponentControlAsync.GetComponentState(
            out
            ComponentState fromState
            )
        {
            ComponentState getComponentState = 0;
			int fromStateInt = 0;
			int getComponentStateInt = 0;
			
			// Assigned before the try because the compiler cannot tell that a caught exception
			// always leads to the rethrow below. Without it, the out parameter would not be
			// definitely assigned at the return.
			fromState = 0;
			
			Exception theException = null;
			bool doEntryExitLogging = ComUtils.EntryExitLogging(@"IComponentControlAsync");
			try
			{
                if(doEntryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, @"IComponentControlAsync.GetComponentState" );
                }
				// The first out value becomes fromState and the second becomes the return value.
				// Both are plain ints, so swapping them would not be caught by the compiler.
				IPMSComponentControlAsyncRef.getComponentState( out fromStateInt, out getComponentStateInt );
				fromState = (ComponentState) fromStateInt;
				getComponentState = (ComponentState) getComponentStateInt;
			}
			catch ( Exception e )
			{
				theException = ComUtils.ParseException(e);
			}
			finally
			{
                if(doEntryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, @"IComponentControlAsync.GetComponentState", theException);
                }
			}
			if ( theException != null )
			{
				throw theException;
			}
			return getComponentState;
		}

	}
}
