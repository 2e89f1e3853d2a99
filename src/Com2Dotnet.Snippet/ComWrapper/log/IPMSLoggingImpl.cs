/*
 * Forwards COM-side IPMSLogging calls to the wrapped object's ILogging implementation, mapping the
 * integer codes from COM onto separate ILogging methods. logTestResult treats 1 as success and
 * every other value as an error. logCompleted maps 1, 2 and 3 to success, cancelled and failed,
 * and logError maps 1 to 4 from fatal down to warning. Unlike the process wrappers, these members
 * write no entry or exit log; they only convert any exception through
 * Framework.ComUtils.ParseException and rethrow it.
 */
using System;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Log;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.log
{

	class IPMSLoggingImpl : Ipms.log.IPMSLogging
	{

#region private member variables
		//keep a reference if it is not owned by another object
		private object pureInnerObject;
#endregion

#region Construction and Destruction
		public IPMSLoggingImpl
				(
				object passedObject
				)
		{
			// Stored unchecked; ILoggingRef tests the type every time it is read.
			pureInnerObject = passedObject;
		}
#endregion

#region private helper functions
		private ILogging ILoggingRef
		{
			get
			{
				// Each read of the property repeats this test, so a wrapped object without
				// ILogging makes every member fail with FailException, which the member's catch
				// then passes through ParseException.
				if (!(pureInnerObject is ILogging))
				{
					throw new FailException(pureInnerObject.GetType().FullName + "does not support Interface ILogging");
				}
				return pureInnerObject as ILogging;
			}
		}
#endregion
#region IPMSLogging - Members
		void Ipms.log.IPMSLogging.logStatistics(int originator, int eventId, string threadName, string description)
		{
			System.Exception exception = null;
			try
			{
				// The property is read twice here, once for the check and once for the call, and
				// its type test runs each time.
				if (ILoggingRef != null)
				{
					ILoggingRef.LogStatistics(originator, eventId, threadName, description);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ILogging");
				}
			}
			catch (System.Exception exc)
			{
				exception = Framework.ComUtils.ParseException(exc);
			}

			// Rethrown outside the try, so the converted exception rather than the original
			// reaches the caller.
			if (exception != null) throw exception;
		}
		void Ipms.log.IPMSLogging.logTestResult(int originator, int eventId, string threadName, string description, int result)
		{
			System.Exception exception = null;
			try
			{
				//PMSTestResultType::PRR_SUCCESS
				if (ILoggingRef != null)
				{
					// Example: result 0 or 2 both go to LogTestError; only 1 is logged as a test
					// success.
					switch (result)
					{
						case 1:
							ILoggingRef.LogTestSuccess(originator, eventId, threadName, description);
							break;
						default:
							ILoggingRef.LogTestError (originator, eventId, threadName, description);
							break;
					}
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ILogging");
				}
			}
			catch (System.Exception exc)
			{
				exception = Framework.ComUtils.ParseException(exc);
			}

			if (exception != null) throw exception;
		}
		void Ipms.log.IPMSLogging.logCompleted(int originator, int eventId, string threadName, string description, int resultType)
		{
			System.Exception exception = null;
			try
			{
				if (ILoggingRef != null)
				{
					switch (resultType)
					{
						case 1: //PMSCompletedType.PCT_SUCCESS
							ILoggingRef.LogSuccess(originator, eventId, threadName, description);
							break;
						case 2: //PMSCompletedType.PCT_CANCELLED
							ILoggingRef.LogCancelled(originator, eventId, threadName, description);
							break;
						case 3: //PMSCompletedType.PCT_FAILED
							ILoggingRef.LogFailed(originator, eventId, threadName, description);
							break;
						// Any value outside 1 to 3, such as 0 or 4, is logged the same way as
						// failed.
						default:
							ILoggingRef.LogFailed(originator, eventId, threadName, description);
							break;
					}
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ILogging");
				}
			}
			catch (System.Exception exc)
			{
				exception = Framework.ComUtils.ParseException(exc);
			}

			if (exception != null) throw exception;
		}
		void Ipms.log.IPMSLogging.logError(int severity, int originator, int eventId, string threadName, string description)
		{
			System.Exception exception = null;
			try
			{
				if (ILoggingRef != null)
				{
					switch (severity)
					{
						case 1: //PMSErrorSeverity.PESEV_FATAL
							ILoggingRef.LogFatalError(originator, eventId, threadName, description);
							break;
						case 2: //PMSErrorSeverity.PESEV_NONRECOVERABLE
							ILoggingRef.LogNonRecoverableError(originator, eventId, threadName, description);
							break;
						case 3: //PMSErrorSeverity.PESEV_USERECOVERABLE
							ILoggingRef.LogUserRecoverableError(originator, eventId, threadName, description);
							break;
						case 4: //PMSErrorSeverity.PESEV_WARNING
							ILoggingRef.LogWarning(originator, eventId, threadName, description);
							break;
						// Severity values outside 1 to 4, for example 0 or 5, are logged as
						// warnings.
						default:
							ILoggingRef.LogWarning(originator, eventId, threadName, description);
							break;
					}
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ILogging");
				}
			}
			catch (System.Exception exc)
			{
				exception = Framework.ComUtils.ParseException(exc);
			}

			if (exception != null) throw exception;
		}
		void Ipms.log.IPMSLogging.logInfoAlways(int originator, int eventId, string threadName, string description)
		{
			System.Exception exception = null;
			try
			{
				if (ILoggingRef != null)
				{
					// Same shape as logStatistics, with no code mapping: the arguments go straight
					// to LogInfoAlways.
					ILoggingRef.LogInfoAlways(originator, eventId, threadName, description);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ILogging");
				}
			}
			catch (System.Exception exc)
			{
				exception = Framework.ComUtils.ParseException(exc);
			}

			if (exception != null) throw exception;
		}
		void Ipms.log.IPMSLogging.logInfo(int originator, int eventId, string threadName, string description)
		{
			System.Exception exception = null;
			try
			{
				if (ILoggingRef != null)
				{
					ILoggingRef.LogInfo(originator, eventId, threadName, description);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ILogging");
				}
			}
			catch (System.Exception exc)
			{
				exception = Framework.ComUtils.ParseException(exc);
			}

			if (exception != null) throw exception;
		}
#endregion
	};
}
