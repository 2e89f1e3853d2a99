/*
 * Adapts a wrapped object to the IPMSPerformer COM-style interface by forwarding each call to the
 * object's IPerformer implementation. Every member follows the same pattern: optional entry
 * logging, a cast of the stored object to IPerformer, then either the forwarded call or a
 * FailException when the cast fails. Exit logging records any captured exception before it is
 * rethrown. Enum and bool results leave as ints. Data objects cross as raw interface pointers:
 * outgoing ones go through ComUtils.returnPureAsRequestedCOMInterface, and incoming ones are
 * checked against IPMSDataObjectGuid and wrapped by PureDotnetWrapperFactory.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job.Performer {

	/// <description>Platform independant implementation of a C++ interface given by .h-File.</description>
	internal class IPMSPerformerImpl : IPMSPerformer {

		/// <summary>
		/// Set only by the constructor and never reassigned in this class, so every IPerformerRef
		/// cast within one call sees the same object; it also supplies the type name for the
		/// failure message.
		/// </summary>
		private object pureInnerObject;

		/// <description>Constructor for implementation of C++ interface given by .h-File.</description>
		/// <param name="passedObject">passed object</param>
		public IPMSPerformerImpl(object passedObject) {
			// The passed object is stored without any check; whether it implements IPerformer only
			// shows when a member is called.
			pureInnerObject = passedObject;
		}

		/// <description>
		/// Returns the reference of (contave of, decorated with) IPerformerRef Interface if passed object
		/// supports it, otherwise null.
		/// </description>
		private IPerformer IPerformerRef {
			get {
				// The as cast yields null instead of throwing when the object lacks IPerformer,
				// which lets each member turn that case into a FailException. The cast is redone
				// on every access, so a member that checks and then calls performs it twice.
				return pureInnerObject as IPerformer;
			}
		}

		#region IPMSPerformer Members

		void IPMSPerformer.destroy() {
			// Holds the processed exception from the try block so the finally block can hand it to
			// LogExit before it is rethrown below.
			Exception exc = null;
			// Read once into a local, so entry and exit logging within one call are always both
			// written or both skipped.
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try {
				if (entryExitLogging) {
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy");
				}
				if (IPerformerRef != null) {
					IPerformerRef.Destroy();
				} else {
					// Reached when the wrapped object does not implement IPerformer; this
					// exception is caught just below like any failure of the forwarded call.
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			} catch (Exception ex) {
				// Every exception, the FailException above included, is replaced by what
				// ComUtils.ParseException returns, and that replacement is what the caller sees.
				exc = ComUtils.ParseException(ex);
			} finally {
				if (entryExitLogging) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy", exc);
				}
			}
			// Rethrowing only after the finally block means the exit log entry is written before
			// the caller sees the exception; a successful call returns normally.
			if (exc != null) {
				throw exc;
			}
		}

		/// <summary>
		/// Same forward-and-log pattern as destroy; disabledMode, resume and start below differ
		/// only in the IPerformer member they call and the name they log.
		/// </summary>
		void IPMSPerformer.enabledMode() {
			Exception exc = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try {
				if (entryExitLogging) {
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode");
				}
				if (IPerformerRef != null) {
					IPerformerRef.EnabledMode();
				} else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			} catch (Exception ex) {
				exc = ComUtils.ParseException(ex);
			} finally {
				if (entryExitLogging) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode", exc);
				}
			}
			if (exc != null) {
				throw exc;
			}
		}

		void IPMSPerformer.disabledMode() {
			Exception exc = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try {
				if (entryExitLogging) {
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode");
				}
				if (IPerformerRef != null) {
					IPerformerRef.DisabledMode();
				} else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			} catch (Exception ex) {
				exc = ComUtils.ParseException(ex);
			} finally {
				if (entryExitLogging) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode", exc);
				}
			}
			if (exc != null) {
				throw exc;
			}
		}

		void IPMSPerformer.resume() {
			Exception exc = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try {
				if (entryExitLogging) {
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume");
				}
				if (IPerformerRef != null) {
					IPerformerRef.Resume();
				} else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			} catch (Exception ex) {
				exc = ComUtils.ParseException(ex);
			} finally {
				if (entryExitLogging) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume", exc);
				}
			}
			if (exc != null) {
				throw exc;
			}
		}

		void IPMSPerformer.start() {
			Exception exc = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try {
				if (entryExitLogging) {
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start");
				}
				if (IPerformerRef != null) {
					IPerformerRef.Start();
				} else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			} catch (Exception ex) {
				exc = ComUtils.ParseException(ex);
			} finally {
				if (entryExitLogging) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start", exc);
				}
			}
			if (exc != null) {
				throw exc;
			}
		}

		void IPMSPerformer.setRunMode(int mode) {
			Exception exc = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try {
				if (entryExitLogging) {
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode");
				}
				if (IPerformerRef != null) {
					// C# does not range-check an int cast to an enum, so any value, for example 7,
					// reaches RunMode as (PerformerRunMode)7 whether or not such a member exists;
					// nothing here validates it.
					IPerformerRef.RunMode = (PerformerRunMode) mode;
				} else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			} catch (Exception ex) {
				exc = ComUtils.ParseException(ex);
			} finally {
				if (entryExitLogging) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode", exc);
				}
			}
			if (exc != null) {
				throw exc;
			}
		}

		void IPMSPerformer.getRunMode(out int pMode) {
			// Assigned first so the out value is definitely assigned on every path, as C#
			// requires, and holds 0 until the getter succeeds.
			pMode = 0;
			Exception exc = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try {
				if (entryExitLogging) {
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode");
				}
				if (IPerformerRef != null) {
					// The enum's underlying value is returned, so an int stored through setRunMode
					// reads back as the same int.
					pMode = (int)IPerformerRef.RunMode;
				} else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			} catch (Exception ex) {
				exc = ComUtils.ParseException(ex);
			} finally {
				if (entryExitLogging) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode", exc);
				}
			}
			if (exc != null) {
				throw exc;
			}
		}

		void IPMSPerformer.getCompletion(out int pCompletion) {
			// Same zero default as in getRunMode; Completion is passed out without conversion.
			pCompletion = 0;
			Exception exc = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try {
				if (entryExitLogging) {
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion");
				}
				if (IPerformerRef != null) {
					pCompletion = IPerformerRef.Completion;
				} else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			} catch (Exception ex) {
				exc = ComUtils.ParseException(ex);
			} finally {
				if (entryExitLogging) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion", exc);
				}
			}
			if (exc != null) {
				throw exc;
			}
		}

		void IPMSPerformer.getProgress(out int pProgress) {
			// Defaults to 0 like the other getters; Progress is copied out unchanged.
			pProgress = 0;
			Exception exc = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try {
				if (entryExitLogging) {
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress");
				}
				if (IPerformerRef != null) {
					pProgress = IPerformerRef.Progress;
				} else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			} catch (Exception ex) {
				exc = ComUtils.ParseException(ex);
			} finally {
				if (entryExitLogging) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress", exc);
				}
			}
			if (exc != null) {
				throw exc;
			}
		}

		void IPMSPerformer.isHanging(out int pFlag) {
			// The flag is 0 unless IsHanging returns true.
			pFlag = 0;
			Exception exc = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try {
				if (entryExitLogging) {
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging");
				}
				if (IPerformerRef != null) {
					pFlag = IPerformerRef.IsHanging ? 1 : 0; // Converting BOOL to int, TRUE->1, FALSE->0
				} else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			} catch (Exception ex) {
				exc = ComUtils.ParseException(ex);
			} finally {
				if (entryExitLogging) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging", exc);
				}
			}
			if (exc != null) {
				throw exc;
			}
		}

		void IPMSPerformer.isDisabled(out int pFlag) {
			// The flag is 0 unless IsDisabled returns true.
			pFlag = 0;
			Exception exc = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try {
				if (entryExitLogging) {
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled");
				}
				if (IPerformerRef != null) {
					pFlag = IPerformerRef.IsDisabled ? 1 : 0; // Converting BOOL to int, TRUE->1, FALSE->0
				} else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			} catch (Exception ex) {
				exc = ComUtils.ParseException(ex);
			} finally {
				if (entryExitLogging) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled", exc);
				}
			}
			if (exc != null) {
				throw exc;
			}
		}

		void IPMSPerformer.getStatus(out int pStatus) {
			pStatus = 0;
			Exception exc = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try {
				if (entryExitLogging) {
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus");
				}
				if (IPerformerRef != null) {
					// The caller receives the numeric value of Status, not a name.
					pStatus = (int)IPerformerRef.Status;
				} else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			} catch (Exception ex) {
				exc = ComUtils.ParseException(ex);
			} finally {
				if (entryExitLogging) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus", exc);
				}
			}
			if (exc != null) {
				throw exc;
			}
		}

		void IPMSPerformer.getOutParameters(ref Guid riid, out IntPtr ppIDataObject) {
			// Starts as IntPtr.Zero so the pointer stays zero if the performer is missing or
			// anything fails before the conversion writes it.
			ppIDataObject = IntPtr.Zero;
			Exception exc = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try {
				if (entryExitLogging) {
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters");
				}
				// Declared outside the branch so the conversion below receives whatever
				// OutParameters returned, null included.
				object innerObject = null;
				if (IPerformerRef != null) {
					innerObject = IPerformerRef.OutParameters;
				} else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
				// riid names the COM interface the caller wants; the conversion writes the
				// resulting pointer into ppIDataObject by ref, and any failure there lands in the
				// same catch block.
				ComUtils.returnPureAsRequestedCOMInterface(innerObject, riid, ref ppIDataObject);
			} catch (Exception ex) {
				exc = ComUtils.ParseException(ex);
			} finally {
				if (entryExitLogging) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters", exc);
				}
			}
			if (exc != null) {
				throw exc;
			}
		}

		void IPMSPerformer.getInParameters(ref Guid riid, out IntPtr ppIDataObject) {
			ppIDataObject = IntPtr.Zero;
			Exception exc = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try {
				if (entryExitLogging) {
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters");
				}
				object innerObject = null;
				if (IPerformerRef != null) {
					innerObject = IPerformerRef.InParameters;
				} else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
				// Same conversion as in getOutParameters, applied to InParameters.
				ComUtils.returnPureAsRequestedCOMInterface(innerObject, riid, ref ppIDataObject);
			} catch (Exception ex) {
				exc = ComUtils.ParseException(ex);
			} finally {
				if (entryExitLogging) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters", exc);
				}
			}
			if (exc != null) {
				throw exc;
			}
		}

		void IPMSPerformer.setStartValues(ref Guid riid, IntPtr pIDataObject, int progress, int mode) {
			Exception exc = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try {
				if (entryExitLogging) {
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues");
				}
				// The interface id is verified before the pointer is used, so a request for any
				// other interface fails before a wrapper is built.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				// The raw pointer is wrapped as a CPMSDataObject and cast with as, so targetObject
				// is null if the wrapper does not implement IDataObject; the wrapping happens
				// before IPerformerRef is checked.
				IDataObject targetObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject") as IDataObject;
				if (IPerformerRef != null) {
					// progress is passed through as is, and mode gets the same unchecked enum cast
					// as in setRunMode.
					IPerformerRef.SetStartValues(targetObject, progress, (PerformerRunMode) mode);
				} else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			} catch (Exception ex) {
				exc = ComUtils.ParseException(ex);
			} finally {
				if (entryExitLogging) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues", exc);
				}
			}
			if (exc != null) {
				throw exc;
			}
		}

		void IPMSPerformer.init(ref Guid riid, IntPtr pIDataObject) {
			Exception exc = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try {
				if (entryExitLogging) {
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init");
				}
				// Same guid check and wrapping as in setStartValues; the wrapped data object is
				// then handed to Init.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				IDataObject targetObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject") as IDataObject;
				if (IPerformerRef != null) {
					IPerformerRef.Init(targetObject);
				} else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			} catch (Exception ex) {
				exc = ComUtils.ParseException(ex);
			} finally {
				if (entryExitLogging) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init", exc);
				}
			}
			if (exc != null) {
				throw exc;
			}
		}

		#endregion
	}
}
