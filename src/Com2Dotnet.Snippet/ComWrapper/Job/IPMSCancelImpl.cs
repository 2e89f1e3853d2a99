/*
 * Exposes an inner ICancel object to COM through IPMSCancel, with separate abort and cancel
 * requests and a flag to read for each. Requests are forwarded as calls; flags are read from the
 * inner object and returned as 1 for true and 0 for false. Every method throws FailException when
 * the inner object lacks ICancel and logs entry and exit when logging is enabled for this
 * interface. Any captured error is rethrown only after the exit log.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Job;
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job
{
	internal class IPMSCancelImpl : IPMSCancel
	{
		private object pureInnerObject;

		public IPMSCancelImpl(object passedObject)
		{
			pureInnerObject = passedObject;
		}

		/// <summary>
		/// Cast on each call, so the wrapper holds no typed reference, and an inner object without
		/// ICancel makes every method fail.
		/// </summary>
		private ICancel ICancelRef => pureInnerObject as ICancel;

		void IPMSCancel.abortRequest()
		{
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest");
				}
				if (ICancelRef != null)
				{
					// Forwards the abort request; its effect on the inner state is decided by the
					// ICancel implementation.
					ICancelRef.AbortRequest();
					return;
				}
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest", ex);
				}
			}
			if (ex != null)
			{
				throw ex;
			}
		}

		void IPMSCancel.getAbortFlag(out int pAbortFlag)
		{
			// Set to 0 first, so a failed call reports the abort flag as not set.
			pAbortFlag = 0;
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag");
				}
				if (ICancelRef != null)
				{
					pAbortFlag = (ICancelRef.AbortFlag ? 1 : 0);
					return;
				}
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag", ex);
				}
			}
			if (ex != null)
			{
				throw ex;
			}
		}

		void IPMSCancel.cancelRequest()
		{
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest");
				}
				if (ICancelRef != null)
				{
					// Cancel is a separate request from abort, with its own flag read by
					// getCancelFlag.
					ICancelRef.CancelRequest();
					return;
				}
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest", ex);
				}
			}
			if (ex != null)
			{
				throw ex;
			}
		}

		void IPMSCancel.getCancelFlag(out int pCancelFlag)
		{
			// Defaults to 0, so the cancel flag reads as not set when the call fails.
			pCancelFlag = 0;
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag");
				}
				if (ICancelRef != null)
				{
					pCancelFlag = (ICancelRef.CancelFlag ? 1 : 0);
					return;
				}
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag", ex);
				}
			}
			if (ex != null)
			{
				throw ex;
			}
		}
	}
}
