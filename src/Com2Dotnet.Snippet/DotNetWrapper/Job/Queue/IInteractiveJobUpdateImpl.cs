/*
 * Forwards a .NET IInteractive performer to the startInteractive call of a COM job update object.
 * The performer is converted to a raw pointer for the IPMSInteractive interface and sent together
 * with that interface identifier. The pointer is released in finally whether or not the call
 * succeeds, and failures are logged on exit and rethrown after conversion by
 * ComUtils.ParseException.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using System;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job.Queue
{
	// service implementation of .Net interface IInteractiveJobUpdate
	internal class IInteractiveJobUpdateImpl : IInteractiveJobUpdate
	{
		private object comExternObject;

		// constructor, storing reference to com object
		public IInteractiveJobUpdateImpl(object passedObject)
		{
			comExternObject = passedObject;
		}


		// reference to com object
		private Ipms.Job.Queue.IPMSInteractiveJobUpdate IPMSInteractiveJobUpdateRef
		{
			// The as cast gives null if the stored object is not an IPMSInteractiveJobUpdate; the
			// call below then throws inside the try and is handled like a COM failure.
			get { return comExternObject as Ipms.Job.Queue.IPMSInteractiveJobUpdate; }
		}


		#region IPMSInteractiveJobUpdate implementation

		void IInteractiveJobUpdate.StartInteractive(IInteractive interactivePerformer)
		{
			IntPtr o_interactivePerformer = IntPtr.Zero;
			Exception exceptionDuringFunction = null;

			bool entryExitLogging = ComUtils.EntryExitLogging("IInteractiveJobUpdate");
			try
			{

				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IInteractiveJobUpdate.StartInteractive");
				}
				// The pointer is obtained for the same GUID that is passed to startInteractive on
				// the next call.
				ComUtils.returnPureAsRequestedCOMInterface(interactivePerformer, ComUtils.IPMSInteractiveGuid, ref o_interactivePerformer);

				IPMSInteractiveJobUpdateRef.startInteractive(ref ComUtils.IPMSInteractiveGuid, o_interactivePerformer);
			}
			catch (Exception ex)
			{
				exceptionDuringFunction = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IInteractiveJobUpdate.StartInteractive", exceptionDuringFunction);
				}
				ComUtils.Release(o_interactivePerformer);
			}
			if (exceptionDuringFunction != null)
			{
				throw exceptionDuringFunction;
			}
		}
		#endregion
	}
}
