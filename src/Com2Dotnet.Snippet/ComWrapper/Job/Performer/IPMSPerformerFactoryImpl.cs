/*
 * Exposes a wrapped .NET object to COM as IPMSPerformerFactory and forwards createPerformerOfType
 * to its IPerformerFactory implementation. The call logs entry and exit when logging is enabled.
 * It converts any exception through ComUtils.ParseException, logs that exception on exit, and
 * rethrows it after the finally block.
 */
using System;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;

using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job.Performer
{
	/// <summary>
	/// Implementation of IPMSPerformerFactory over IPerformerFactory. 
	/// </summary>
	internal class IPMSPerformerFactoryImpl : IPMSPerformerFactory
	{
		private object pureInnerObject=null;
		public IPMSPerformerFactoryImpl(object passedObject)
		{
			pureInnerObject=passedObject;
		}

		private IPerformerFactory IPerformerFactoryRef
		{
			get
			{
				return pureInnerObject as IPerformerFactory;
			}
		}
		void IPMSPerformerFactory.createPerformerOfType (string performerType, ref Guid riid, out IntPtr ppIPerformer)
		{
			// Starts as a null pointer, so a failed call returns no interface.
			ppIPerformer = IntPtr.Zero;
			Exception ex = null;
			bool shouldLog = ComUtils.EntryExitLogging ("IPMSPerformerFactory");
			try
			{
				if (shouldLog)
				{
					ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name, "IPMSPerformerFactory.createPerformerOfType");
				}
				object ppIPerformerPure=null;
				if (IPerformerFactoryRef != null) {
					// Passes the type string through unchanged; the created performer comes back
					// as a .NET object.
					ppIPerformerPure = IPerformerFactoryRef.CreatePerformerOfType (performerType);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerFactoryRef ");
				}
				// Converts the performer into the COM interface named by riid and writes its
				// pointer into ppIPerformer; riid is not checked before this step.
				ComUtils.returnPureAsRequestedCOMInterface (ppIPerformerPure, riid, ref ppIPerformer);
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (shouldLog)
				{
					ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name, "IPMSPerformerFactory.createPerformerOfType", ex);
				}
			}
			if (null != ex)
			{
				throw ex;
			}
		}
	}
}
