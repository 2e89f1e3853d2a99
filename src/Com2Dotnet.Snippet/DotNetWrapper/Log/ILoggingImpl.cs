using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.log;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.Viewing;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Log
{
	/// <summary>
	/// Forwards log calls to the COM logging object. Every method swallows all exceptions, so a
	/// failing or missing logger never interrupts the caller and no failure is reported back.
	/// </summary>
	internal class ILoggingImpl : ILogging
	{
		object comExternObject;

		public ILoggingImpl(Object passedObject)
		{
			comExternObject = passedObject;
		}

		IPMSLogging IPMSLoggingRef
		{
			get
			{
				return ( comExternObject as IPMSLogging );
			}
		}

		#region ILogging Members

		void ILogging.LogStatistics(int originator, int eventId, string threadName, string description)
		{
			try
			{
				IPMSLoggingRef.logStatistics(originator, eventId, threadName, description);
			}
			catch(Exception)
			{
				//no meningful return value is expected -> do nothing
			}
		}

		void ILogging.LogTestError(int originator, int eventId, string threadName, string description)
		{
			try
			{
				// LogTestError and LogTestSuccess call the same COM method and differ only in the
				// final argument: 0 here and 1 in LogTestSuccess.
				IPMSLoggingRef.logTestResult(originator, eventId, threadName, description, 0);
			}
			catch(Exception)
			{
				//no meningful return value is expected -> do nothing
			}
		}

		void ILogging.LogTestSuccess(int originator, int eventId, string threadName, string description)
		{
			try
			{
				IPMSLoggingRef.logTestResult(originator, eventId, threadName, description, 1);
			}
			catch(Exception)
			{
				//no meningful return value is expected -> do nothing
			}
		}

		void ILogging.LogFailed(int originator, int eventId, string threadName, string description)
		{
			try
			{
				// LogFailed, LogCancelled and LogSuccess all call logCompleted, passing 3, 2 and 1
				// as the last argument. Keep these values in step with the COM side when editing.
				IPMSLoggingRef.logCompleted(originator, eventId, threadName, description, 3);
			}
			catch(Exception)
			{
				//no meningful return value is expected -> do nothing
			}
		}

		void ILogging.LogCancelled(int originator, int eventId, string threadName, string description)
		{
			try
			{
				IPMSLoggingRef.logCompleted(originator, eventId, threadName, description, 2);
			}
			catch(Exception)
			{
				//no meningful return value is expected -> do nothing
			}
		}

		void ILogging.LogSuccess(int originator, int eventId, string threadName, string description)
		{
			try
			{
				IPMSLoggingRef.logCompleted(originator, eventId, threadName, description, 1);
			}
			catch(Exception)
			{
				//no meningful return value is expected -> do nothing
			}
		}

		void ILogging.LogWarning(int originator, int eventId, string threadName, string description)
		{
			try
			{
				// For logError the level comes first rather than last. LogWarning passes 4,
				// LogUserRecoverableError 3, LogNonRecoverableError 2 and LogFatalError 1.
				IPMSLoggingRef.logError(4, originator, eventId, threadName, description);
			}
			catch(Exception)
			{
				//no meningful return value is expected -> do nothing
			}
		}

		void ILogging.LogUserRecoverableError(int originator, int eventId, string threadName, string description)
		{
			try
			{
				IPMSLoggingRef.logError(3, originator, eventId, threadName, description);
			}
			catch(Exception)
			{
				//no meningful return value is expected -> do nothing
			}
		}

		void ILogging.LogNonRecoverableError(int originator, int eventId, string threadName, string description)
		{
			try
			{
				IPMSLoggingRef.logError(2, originator, eventId, threadName, description);
			}
			catch(Exception)
			{
				//no meningful return value is expected -> do nothing
			}
		}

		void ILogging.LogFatalError(int originator, int eventId, string threadName, string description)
		{
			try
			{
				IPMSLoggingRef.logError(1, originator, eventId, threadName, description);
			}
			catch(Exception)
			{
				//no meningful return value is expected -> do nothing
			}
		}

		void ILogging.LogInfoAlways(int originator, int eventId, string threadName, string description)
		{
			try
			{
				IPMSLoggingRef.logInfoAlways(originator, eventId, threadName, description);
			}
			catch(Exception)
			{
				//no meningful return value is expected -> do nothing
			}
		}

		void ILogging.LogInfo(int originator, int eventId, string threadName, string description)
		{
			try
			{
				IPMSLoggingRef.logInfo(originator, eventId, threadName, description);
			}
			catch(Exception)
			{
				//no meningful return value is expected -> do nothing
			}
		}


		#endregion
	}
}
