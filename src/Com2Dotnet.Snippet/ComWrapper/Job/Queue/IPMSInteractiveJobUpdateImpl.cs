/*
 * Adapts a wrapped object to the IPMSInteractiveJobUpdate COM-style interface, forwarding
 * startInteractive to its IInteractiveJobUpdate implementation. The call checks the interface id,
 * wraps the incoming performer pointer, forwards it, and logs entry and exit. Any exception is
 * turned into a captured one that is rethrown after the exit log.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job.Queue {

	/// <description>Platform independant implementation of a C++ interface given by .h-File.</description>
	internal class IPMSInteractiveJobUpdateImpl : IPMSInteractiveJobUpdate {

		/// <summary>
		/// Set once in the constructor and never reassigned in this class.
		/// </summary>
		private object pureInnerObject;

		/// <description>Constructor for implementation of C++ interface given by .h-File.</description>
		/// <param name="passedObject">passed object</param>
		public IPMSInteractiveJobUpdateImpl(object passedObject) {
			pureInnerObject = passedObject;
		}

		/// <description>
		/// Returns the reference of (contave of, decorated with) IInteractiveJobUpdateRef Interface if passed object
		/// supports it, otherwise null.
		/// </description>
		private IInteractiveJobUpdate IInteractiveJobUpdateRef {
			get {
				// Null rather than an exception when the object lacks IInteractiveJobUpdate, which
				// the member turns into a FailException.
				return pureInnerObject as IInteractiveJobUpdate;
			}
		}

		#region IPMSInteractiveJobUpdate Members

		void IPMSInteractiveJobUpdate.startInteractive(ref System.Guid iid, IntPtr interactivePerformer) {
			Exception exc = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSInteractiveJobUpdate");
			try {
				if (entryExitLogging) {
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSInteractiveJobUpdate.startInteractive");
				}
				// Only pointers declared as IPMSInteractiveGuid are accepted; any other iid fails
				// here before the pointer is wrapped.
				ComUtils.CheckGUIDAndThrowException(iid, ComUtils.IPMSInteractiveGuid);
				// The pointer is wrapped as a CPMSPerformer and cast with as, so targetObject is
				// null if that wrapper does not implement IInteractive.
				IInteractive targetObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(interactivePerformer, "CPMSPerformer") as IInteractive;
				if (IInteractiveJobUpdateRef != null) {
					IInteractiveJobUpdateRef.StartInteractive(targetObject);
				} else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveJobUpdateRef ");
				}
			} catch (Exception ex) {
				exc = ComUtils.ParseException(ex);
			} finally {
				if (entryExitLogging) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSInteractiveJobUpdate.startInteractive", exc);
				}
			}
			// The exception is rethrown only after the finally block has logged it as the exit
			// result.
			if (exc != null) {
				throw exc;
			}
		}

		#endregion
	}
}
