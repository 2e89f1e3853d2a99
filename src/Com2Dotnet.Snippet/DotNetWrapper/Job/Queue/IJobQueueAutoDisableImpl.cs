/*
 * Exposes a job queue's auto-disable flag to .NET by forwarding each get and set to a COM object,
 * cast to IPMSJobQueueAutoDisable on every call. Both accessors follow one pattern: optional entry
 * logging, the COM call inside try, any exception converted by ComUtils.ParseException, exit
 * logging in finally, and then the converted exception thrown. Because the throw comes after the
 * finally block, the exit record, which receives the exception, is written before the caller sees
 * the failure.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job.Queue
{
	internal class IJobQueueAutoDisableImpl : IJobQueueAutoDisable
	{
		#region Private Declarations
		// data members
		private object comExternObject;

		#endregion // end of Private Declarations

		#region Constructor
		// constructor
		public IJobQueueAutoDisableImpl(object passedObject)
		{
			comExternObject = passedObject;
		}
		#endregion // end of Constructor
		
		//*           External Wrapper Interfaces           *//
		private IPMSJobQueueAutoDisable IPMSJobQueueAutoDisableRef { get { return comExternObject as IPMSJobQueueAutoDisable; } }

		//*             Implemented Functionality           *//
		#region IJobQueueAutoDisable Members
		// properties
		bool IJobQueueAutoDisable.AutoDisabled
		{ 
			get
			{
				Exception comException = null; int comRetVal = 0;
				bool entryExitLogging = ComUtils.EntryExitLogging("IJobQueueAutoDisable");
				try
				{
					if (entryExitLogging)
						 ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, 
							"IJobQueueAutoDisable.AutoDisabled");
					
					// The flag comes back as an int out value; any nonzero value, such as 1 or -1,
					// reads as true, and 0 reads as false.
					IPMSJobQueueAutoDisableRef.isAutoDisabled(out comRetVal);
				}
				catch(Exception ex)
				{
					comException = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, 
							"IJobQueueAutoDisable.AutoDisabled", comException);
				}
				if (comException != null)			// if an exception occurred
					throw comException;				// rethrow it to the caller

				// if no exception, then returned the wrapped called value
				return (comRetVal != 0);
			}
			set
			{
				Exception comException = null; int comRetVal = 0;
				bool entryExitLogging = ComUtils.EntryExitLogging("IJobQueueAutoDisable");
				try
				{
					if (entryExitLogging)
						 ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, 
							"IJobQueueAutoDisable.AutoDisabled");
					
					// Maps the bool to the int form the COM setter takes: true sends 1 and false
					// sends 0.
					comRetVal = value ? 1 : 0;
					IPMSJobQueueAutoDisableRef.setAutoDisabled(comRetVal);	// last line of the try block
				}
				catch(Exception ex)
				{
					comException = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, 
							"IJobQueueAutoDisable.AutoDisabled", comException);
				}
				if (comException != null)			// if an exception occurred
					throw comException;				// rethrow it to the caller
			}
		}
		#endregion
	}
}
