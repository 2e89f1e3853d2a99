/*
 * Exposes a wrapped .NET object to COM callers as IPMSInteractive and forwards each call to the
 * object's IInteractive implementation. Every method runs the same sequence. It logs entry when
 * logging is enabled, checks that the inner object supports IInteractive, and makes the forwarded
 * call. It then converts any exception through ComUtils.ParseException, logs exit with that
 * exception, and rethrows it only after the finally block. Booleans go back as 0 or 1 Int32
 * values. Data objects arrive as raw interface pointers that are wrapped as .NET objects, and
 * results go back as the COM interface the caller asked for.
 */
using System;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job
{
	/// <summary>
	/// Implementation of IPMSInteractive over IInteractive.
	/// </summary>
	internal class IPMSInteractiveImpl : IPMSInteractive
	{
		/// <summary>
		/// Held as object and cast on every access, so a wrapped object that lacks IInteractive is
		/// still accepted here; each call then fails with FailException.
		/// </summary>
		private object pureInnerObject=null;
		public IPMSInteractiveImpl(object passedObject)
		{
			pureInnerObject=passedObject;
		}

		/// <summary>
		/// Re-cast on each read; yields null when the inner object does not implement IInteractive,
		/// which routes every method to its FailException branch.
		/// </summary>
		private IInteractive IInteractiveRef
		{
			get
			{
				return pureInnerObject as IInteractive;
			}
		}
		void IPMSInteractive.isWaitingForInput (out Int32 pWaitingForInput)
		{
			// Set before the try so the out parameter holds a defined 0 even when the call fails
			// and the exception is rethrown.
			pWaitingForInput = 0;
			Exception ex = null;
			// Read once per call so the LogEntry and LogExit calls below stay paired for the same
			// invocation.
			bool shouldLog = ComUtils.EntryExitLogging ("IPMSInteractive");
			try
			{
				if (shouldLog)
				{
					ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name, "IPMSInteractive.isWaitingForInput");
				}
				if (IInteractiveRef != null) {
					// Converts the .NET boolean to the COM-style integer: true gives 1, false
					// gives 0.
					pWaitingForInput = (IInteractiveRef.IsWaitingForInput ? 1 : 0);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
				}
			}
			catch (Exception e)
			{
				// Stored rather than rethrown here so the finally block can hand the converted
				// exception to LogExit before it propagates.
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (shouldLog)
				{
					ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name, "IPMSInteractive.isWaitingForInput", ex);
				}
			}
			if (null != ex)
			{
				// Rethrows the converted exception after exit logging has run; the out value stays
				// at 0.
				throw ex;
			}
		}
		void IPMSInteractive.getInteractiveDone (out Int32 pInteractiveDone)
		{
			pInteractiveDone = 0;
			Exception ex = null;
			bool shouldLog = ComUtils.EntryExitLogging ("IPMSInteractive");
			try
			{
				if (shouldLog)
				{
					ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name, "IPMSInteractive.getInteractiveDone");
				}
				if (IInteractiveRef != null) {
					pInteractiveDone = (IInteractiveRef.InteractiveDone ? 1 : 0);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
				}
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (shouldLog)
				{
					ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name, "IPMSInteractive.getInteractiveDone", ex);
				}
			}
			if (null != ex)
			{
				throw ex;
			}
		}
		void IPMSInteractive.setInteractiveDone ()
		{
			Exception ex = null;
			bool shouldLog = ComUtils.EntryExitLogging ("IPMSInteractive");
			try
			{
				if (shouldLog)
				{
					ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name, "IPMSInteractive.setInteractiveDone");
				}
				if (IInteractiveRef != null) {
					 IInteractiveRef.SetInteractiveDone ();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
				}
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (shouldLog)
				{
					ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name, "IPMSInteractive.setInteractiveDone", ex);
				}
			}
			if (null != ex)
			{
				throw ex;
			}
		}
		void IPMSInteractive.getData (ref Guid riid1, IntPtr controlDataObject, ref Guid riid2, out IntPtr ppDataObject)
		{
			// Defaults to a null pointer so a failed call hands back no interface.
			ppDataObject = IntPtr.Zero;
			Exception ex = null;
			bool shouldLog = ComUtils.EntryExitLogging ("IPMSInteractive");
			try
			{
				if (shouldLog)
				{
					ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name, "IPMSInteractive.getData");
				}
				// riid1 must name IPMSDataObject because controlDataObject is wrapped as that
				// type; riid2 only selects the interface for the result and is not checked here.
				ComUtils.CheckGUIDAndThrowException (riid1, ComUtils.IPMSDataObjectGuid);
				// Wraps the incoming COM pointer as a .NET object; if that wrapper is not an
				// IDataObject, the 'as' cast below passes null to GetData.
				object controlDataObjectPure = PureDotnetWrapperFactory.GetPureDotnetWrapperFor (controlDataObject, "CPMSDataObject");
				object ppDataObjectPure = null;
				if (IInteractiveRef != null) {
					ppDataObjectPure = IInteractiveRef.GetData (controlDataObjectPure as IDataObject);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
				}
				// Turns the .NET result into the COM interface named by riid2 and writes its
				// pointer into ppDataObject.
				ComUtils.returnPureAsRequestedCOMInterface (ppDataObjectPure, riid2, ref ppDataObject);
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (shouldLog)
				{
					ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name, "IPMSInteractive.getData", ex);
				}
			}
			if (null != ex)
			{
				throw ex;
			}
		}
		void IPMSInteractive.setData (ref Guid riid1, IntPtr controlDataObject, ref Guid riid2, IntPtr valueDataObject)
		{
			Exception ex = null;
			bool shouldLog = ComUtils.EntryExitLogging ("IPMSInteractive");
			// Declared outside the try because GetPureDotnetWrappersFor fills them through ref
			// arguments.
			object controlDataObjectPure = null;
			object valueDataObjectPure = null;
			try
			{
				if (shouldLog)
				{
					ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name, "IPMSInteractive.setData");
				}
				ComUtils.CheckGUIDAndThrowException (riid1, ComUtils.IPMSDataObjectGuid);
				// Unlike getData, both pointers are inputs here, so both identifiers must name
				// IPMSDataObject.
				ComUtils.CheckGUIDAndThrowException (riid2, ComUtils.IPMSDataObjectGuid);
				// Wraps both pointers in one call and writes each .NET wrapper into its matching
				// ref argument.
				PureDotnetWrapperFactory.GetPureDotnetWrappersFor (
					controlDataObject, "CPMSDataObject",
					ref controlDataObjectPure,
					valueDataObject, "CPMSDataObject",
					ref valueDataObjectPure);
				if (IInteractiveRef != null) {
					IInteractiveRef.SetData (controlDataObjectPure as IDataObject, valueDataObjectPure as IDataObject);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
				}
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (shouldLog)
				{
					ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name, "IPMSInteractive.setData", ex);
				}
			}
			if (null != ex)
			{
				throw ex;
			}
		}
	}
}
