/*
 * Adapts a COM performer object to the .NET IPerformer interface by forwarding each member to the
 * matching IPMSPerformer call. Every member has the same shape. It reads once whether entry/exit
 * logging is on for "IPerformer", logs entry, and makes the COM call. Any exception is passed
 * through ComUtils.ParseException and held, then logged on exit and rethrown only after that.
 * Outgoing IDataObject arguments become raw IPMSDataObject interface pointers that are released
 * after the call, and incoming pointers are wrapped by PureDotnetWrapperFactory and then released;
 * integer results are mapped to enums, booleans or returned as is.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using System;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job.Performer
{
	// service implementation of .Net interface IPerformer
	internal class IPerformerImpl : IPerformer
	{
		/// <summary>
		/// Untyped COM object received at construction; it is assigned only in the constructor and
		/// every member reaches it through IPMSPerformerRef.
		/// </summary>
		private object comExternObject;

		// constructor, storing reference to com object
		public IPerformerImpl(object passedObject)
		{
			comExternObject = passedObject;
		}


		// reference to com object
		private Ipms.Job.Performer.IPMSPerformer IPMSPerformerRef
		{
			// Casts with as, so a stored object that does not implement IPMSPerformer gives null;
			// the member calls then throw NullReferenceException inside their try block, which is
			// caught and handled like any COM failure.
			get { return comExternObject as Ipms.Job.Performer.IPMSPerformer; }
		}


		#region IPMSPerformer implementation

		/// <summary>
		/// Forwards to the COM destroy call. The exception is held instead of being thrown from
		/// catch so that the exit log in finally can record it before it reaches the caller.
		/// </summary>
		void IPerformer.Destroy()
		{
			Exception exceptionDuringFunction = null;
			// Read into a local once per call, so the entry log and the exit log in finally are
			// both written or both skipped.
			bool entryExitLogging = ComUtils.EntryExitLogging("IPerformer");
			try
			{
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformer.Destroy");
				}
				IPMSPerformerRef.destroy();
			}
			catch (Exception ex)
			{
				// The caller receives the result of ComUtils.ParseException, not the original
				// exception object.
				exceptionDuringFunction = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformer.Destroy", exceptionDuringFunction);
				}
			}
			// Rethrowing only after finally means a failing call is logged once with its exception
			// and then surfaces to the caller.
			if (exceptionDuringFunction != null)
			{
				throw exceptionDuringFunction;
			}
		}

		/// <summary>
		/// Same pattern as Destroy, forwarding to enabledMode with no arguments and no result.
		/// </summary>
		void IPerformer.EnabledMode()
		{
			Exception exceptionDuringFunction = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPerformer");
			try
			{
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformer.EnabledMode");
				}
				IPMSPerformerRef.enabledMode();
			}
			catch (Exception ex)
			{
				exceptionDuringFunction = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformer.EnabledMode", exceptionDuringFunction);
				}
			}
			if (exceptionDuringFunction != null)
			{
				throw exceptionDuringFunction;
			}
		}

		/// <summary>
		/// Same pattern as Destroy, forwarding to disabledMode.
		/// </summary>
		void IPerformer.DisabledMode()
		{
			Exception exceptionDuringFunction = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPerformer");
			try
			{
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformer.DisabledMode");
				}
				IPMSPerformerRef.disabledMode();
			}
			catch (Exception ex)
			{
				exceptionDuringFunction = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformer.DisabledMode", exceptionDuringFunction);
				}
			}
			if (exceptionDuringFunction != null)
			{
				throw exceptionDuringFunction;
			}
		}

		/// <summary>
		/// Same pattern as Destroy, forwarding to resume.
		/// </summary>
		void IPerformer.Resume()
		{
			Exception exceptionDuringFunction = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPerformer");
			try
			{
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformer.Resume");
				}
				IPMSPerformerRef.resume();
			}
			catch (Exception ex)
			{
				exceptionDuringFunction = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformer.Resume", exceptionDuringFunction);
				}
			}
			if (exceptionDuringFunction != null)
			{
				throw exceptionDuringFunction;
			}
		}

		/// <summary>
		/// Same pattern as Destroy, forwarding to start.
		/// </summary>
		void IPerformer.Start()
		{
			Exception exceptionDuringFunction = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPerformer");
			try
			{
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformer.Start");
				}
				IPMSPerformerRef.start();
			}
			catch (Exception ex)
			{
				exceptionDuringFunction = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformer.Start", exceptionDuringFunction);
				}
			}
			if (exceptionDuringFunction != null)
			{
				throw exceptionDuringFunction;
			}
		}

		/// <summary>
		/// Passes the input data object, progress and run mode to the COM performer; the run mode
		/// enum is cast to int, so the COM side receives its numeric value.
		/// </summary>
		void IPerformer.SetStartValues(IDataObject inParameters, int progress, PerformerRunMode runMode)
		{
			// Starts as IntPtr.Zero so the variable has a defined value when finally runs, even if
			// the conversion below throws before filling it.
			IntPtr o_inParameters = IntPtr.Zero;
			Exception exceptionDuringFunction = null;

			bool entryExitLogging = ComUtils.EntryExitLogging("IPerformer");
			try
			{
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformer.SetStartValues");
				}
				// Obtains from the .NET data object a raw pointer to its IPMSDataObject interface,
				// written into o_inParameters; this pointer is what the COM method receives.
				ComUtils.returnPureAsRequestedCOMInterface(inParameters, ComUtils.IPMSDataObjectGuid, ref o_inParameters);

				// The interface identifier travels by reference next to the raw pointer, matching
				// the GUID the pointer was obtained for above.
				IPMSPerformerRef.setStartValues(ref ComUtils.IPMSDataObjectGuid, o_inParameters, progress, (int)runMode);
			}
			catch (Exception ex)
			{
				exceptionDuringFunction = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformer.SetStartValues", exceptionDuringFunction);
				}
				// Releasing in finally hands the pointer back whether the COM call succeeded or
				// threw.
				ComUtils.Release(o_inParameters);
			}
			if (exceptionDuringFunction != null)
			{
				throw exceptionDuringFunction;
			}
		}

		/// <summary>
		/// Same conversion, call and release steps as SetStartValues, but sends only the
		/// configuration data object to init.
		/// </summary>
		void IPerformer.Init(IDataObject configurationData)
		{
			IntPtr o_configurationData = IntPtr.Zero;
			Exception exceptionDuringFunction = null;

			bool entryExitLogging = ComUtils.EntryExitLogging("IPerformer");
			try
			{
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformer.Init");
				}
				ComUtils.returnPureAsRequestedCOMInterface(configurationData, ComUtils.IPMSDataObjectGuid, ref o_configurationData);

				IPMSPerformerRef.init(ref ComUtils.IPMSDataObjectGuid, o_configurationData);
			}
			catch (Exception ex)
			{
				exceptionDuringFunction = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformer.Init", exceptionDuringFunction);
				}
				ComUtils.Release(o_configurationData);
			}
			if (exceptionDuringFunction != null)
			{
				throw exceptionDuringFunction;
			}
		}

		/// <summary>
		/// Asks the COM performer for its input data object and returns a .NET wrapper around the
		/// pointer it hands back.
		/// </summary>
		IDataObject IPerformer.InParameters
		{
			get
			{
				Exception exceptionDuringFunction = null;
				IDataObject wrapper = null;
				IntPtr o_ipmsData = IntPtr.Zero;

				bool entryExitLogging = ComUtils.EntryExitLogging("IPerformer");
				try
				{
					if (entryExitLogging)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformer.InParameters");
					}

					// The COM call fills o_ipmsData with a raw pointer for the IPMSDataObject
					// interface.
					IPMSPerformerRef.getInParameters(ref ComUtils.IPMSDataObjectGuid, out o_ipmsData);
					// The wrapper class is picked by the product class name resolved from
					// "CPMSDataObject"; the as cast yields null if the factory returns something
					// that is not an IDataObject.
					wrapper = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(o_ipmsData, ProductVersionResolver.ResolveProductClassName("CPMSDataObject")) as IDataObject;
				}
				catch (Exception ex)
				{
					exceptionDuringFunction = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformer.InParameters", exceptionDuringFunction);
					}
					// The raw pointer from getInParameters is released after wrapping, also when
					// wrapping threw.
					ComUtils.Release(o_ipmsData);
				}
				if (exceptionDuringFunction != null)
				{
					throw exceptionDuringFunction;
				}

				// Null here only comes from the factory result not being an IDataObject; COM or
				// wrapping failures throw instead.
				return wrapper;
			}
		}


		/// <summary>
		/// Same flow as InParameters, reading the output data object through getOutParameters.
		/// </summary>
		IDataObject IPerformer.OutParameters
		{
			get
			{
				Exception exceptionDuringFunction = null;
				IDataObject wrapper = null;
				IntPtr o_ipmsData = IntPtr.Zero;

				bool entryExitLogging = ComUtils.EntryExitLogging("IPerformer");
				try
				{
					if (entryExitLogging)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformer.OutParameters");
					}

					IPMSPerformerRef.getOutParameters(ref ComUtils.IPMSDataObjectGuid, out o_ipmsData);
					wrapper = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(o_ipmsData, ProductVersionResolver.ResolveProductClassName("CPMSDataObject")) as IDataObject;
				}
				catch (Exception ex)
				{
					exceptionDuringFunction = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformer.OutParameters", exceptionDuringFunction);
					}
					ComUtils.Release(o_ipmsData);
				}
				if (exceptionDuringFunction != null)
				{
					throw exceptionDuringFunction;
				}

				return wrapper;
			}
		}


		/// <summary>
		/// Reads the status as an int from COM and casts it directly to PerformerStatus.
		/// </summary>
		PerformerStatus IPerformer.Status
		{
			get
			{
				Exception exceptionDuringFunction = null;
				int value = 0;

				bool entryExitLogging = ComUtils.EntryExitLogging("IPerformer");
				try
				{
					if (entryExitLogging)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformer.Status");
					}
					IPMSPerformerRef.getStatus(out value);
				}
				catch (Exception ex)
				{
					exceptionDuringFunction = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformer.Status", exceptionDuringFunction);
					}
				}
				if (exceptionDuringFunction != null)
				{
					throw exceptionDuringFunction;
				}

				// There is no range check, so an int the enum does not define is returned as that
				// raw enum value rather than rejected.
				return (PerformerStatus)value;
			}
		}


		/// <summary>
		/// COM reports the flag as an int, which is mapped to bool below.
		/// </summary>
		bool IPerformer.IsDisabled
		{
			get
			{
				Exception exceptionDuringFunction = null;
				int value = 0;

				bool entryExitLogging = ComUtils.EntryExitLogging("IPerformer");
				try
				{
					if (entryExitLogging)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformer.IsDisabled");
					}
					IPMSPerformerRef.isDisabled(out value);
				}
				catch (Exception ex)
				{
					exceptionDuringFunction = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformer.IsDisabled", exceptionDuringFunction);
					}
				}
				if (exceptionDuringFunction != null)
				{
					throw exceptionDuringFunction;
				}

				// Any nonzero value counts as true, so 1 and -1 both give true; only 0 gives
				// false.
				return (0 == value) ? false : true;
			}

		}

		/// <summary>
		/// Same int-to-bool mapping as IsDisabled, read through isHanging.
		/// </summary>
		bool IPerformer.IsHanging
		{
			get
			{
				Exception exceptionDuringFunction = null;
				int value = 0;

				bool entryExitLogging = ComUtils.EntryExitLogging("IPerformer");
				try
				{
					if (entryExitLogging)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformer.IsHanging");
					}
					IPMSPerformerRef.isHanging(out value);
				}
				catch (Exception ex)
				{
					exceptionDuringFunction = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformer.IsHanging", exceptionDuringFunction);
					}
				}
				if (exceptionDuringFunction != null)
				{
					throw exceptionDuringFunction;
				}

				return (value == 0) ? false : true;
			}

		}

		/// <summary>
		/// Returns the COM progress value unchanged, with no scaling or range check.
		/// </summary>
		int IPerformer.Progress
		{
			get
			{
				Exception exceptionDuringFunction = null;
				int value = 0;

				bool entryExitLogging = ComUtils.EntryExitLogging("IPerformer");
				try
				{
					if (entryExitLogging)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformer.Progress");
					}
					IPMSPerformerRef.getProgress(out value);
				}
				catch (Exception ex)
				{
					exceptionDuringFunction = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformer.Progress", exceptionDuringFunction);
					}
				}
				if (exceptionDuringFunction != null)
				{
					throw exceptionDuringFunction;
				}

				return value;
			}
		}


		/// <summary>
		/// Like Progress, the completion value from COM is returned unchanged.
		/// </summary>
		int IPerformer.Completion
		{
			get
			{
				Exception exceptionDuringFunction = null;
				int value = 0;

				bool entryExitLogging = ComUtils.EntryExitLogging("IPerformer");
				try
				{
					if (entryExitLogging)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformer.Completion");
					}
					IPMSPerformerRef.getCompletion(out value);
				}
				catch (Exception ex)
				{
					exceptionDuringFunction = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformer.Completion", exceptionDuringFunction);
					}
				}
				if (exceptionDuringFunction != null)
				{
					throw exceptionDuringFunction;
				}

				return value;
			}
		}


		/// <summary>
		/// Getter and setter log under the same name "IPerformer.RunMode", so the log entries do
		/// not show whether a read or a write happened.
		/// </summary>
		PerformerRunMode IPerformer.RunMode
		{
			get
			{
				Exception exceptionDuringFunction = null;
				int value = 0;

				bool entryExitLogging = ComUtils.EntryExitLogging("IPerformer");
				try
				{
					if (entryExitLogging)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformer.RunMode");
					}
					IPMSPerformerRef.getRunMode(out value);
				}
				catch (Exception ex)
				{
					exceptionDuringFunction = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformer.RunMode", exceptionDuringFunction);
					}
				}
				if (exceptionDuringFunction != null)
				{
					throw exceptionDuringFunction;
				}

				// Cast without a range check, as with Status.
				return (PerformerRunMode)value;
			}
			set
			{
				Exception exceptionDuringFunction = null;

				bool entryExitLogging = ComUtils.EntryExitLogging("IPerformer");
				try
				{
					if (entryExitLogging)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformer.RunMode");
					}
					// The setter sends the enum's numeric value, whether or not it is a defined
					// member.
					IPMSPerformerRef.setRunMode((int)value);
				}
				catch (Exception ex)
				{
					exceptionDuringFunction = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformer.RunMode", exceptionDuringFunction);
					}
				}
				if (exceptionDuringFunction != null)
				{
					throw exceptionDuringFunction;
				}
			}
		}
										#endregion
	}
}
