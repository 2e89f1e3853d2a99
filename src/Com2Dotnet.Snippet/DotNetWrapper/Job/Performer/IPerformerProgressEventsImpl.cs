/*
 * Exposes the progress notifications of a COM performer as the .NET PerformerProgressChanged
 * event. Handlers are not stored in this class; they are attached to one lazily created
 * PerformerProgressComToDotnetListener, which is registered with PureDotnetWrapperFactory together
 * with this wrapper. Add and remove share a lock on this instance, and remove gives the listener
 * back to the factory once the listener reports it can be unadvised.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using System;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job.Performer
{
	// service implementation of .Net interface IPerformerProgressEvents
	internal class IPerformerProgressEventsImpl : IPerformerProgressEvents, IDotnetWrapper
	{
		private object comExternObject;
		/// <summary>
		/// Null until the first handler is added and again after the listener has been unadvised;
		/// while set, every added handler is attached to it.
		/// </summary>
		private PerformerProgressComToDotnetListener performerProgressNotify = null;

		public IPerformerProgressEventsImpl(object passedObject)
		{
			comExternObject = passedObject;
		}


		#region IPMSPerformerProgressEvents implementation

		public event PerformerProgressEventHandler PerformerProgressChanged
		{
			add
			{
				Exception exceptionDuringFunction = null;

				bool entryExitLogging = ComUtils.EntryExitLogging("IPerformerProgressEvents");
				// parameter logging
				if (entryExitLogging)
				{
					// Entry is logged before the try block, so an exception from LogEntry itself
					// is not caught and converted here.
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformerProgressEvents.PerformerProgressChanged");
				}

				try
				{
					// Lock the event as described in ECMA-335 Standard (C# Version 4), section 8.12.
					lock (this)
					{
						// base components for notify mechanism
						// create notify listener object and init it
						if (performerProgressNotify == null)
						{
							// Built only when no listener exists, bound to the COM object and the
							// progress notify interface identifier, then cached by the factory
							// against this wrapper.
							performerProgressNotify = new PerformerProgressComToDotnetListener(comExternObject, ComUtils.IPMSPerformerProgressNotifyGuid);
							PureDotnetWrapperFactory.CacheNotifyListener(performerProgressNotify, this);
						}

						// hook .Net event to listener
						performerProgressNotify.ProgressEventDelegate += value;
					}
				}
				catch (Exception ex)
				{
					exceptionDuringFunction = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformerProgressEvents.PerformerProgressChanged", exceptionDuringFunction);
					}
				}
				if (exceptionDuringFunction != null)
				{
					throw exceptionDuringFunction;
				}
			}
			remove
			{
				Exception exceptionDuringFunction = null;

				bool entryExitLogging = ComUtils.EntryExitLogging("IPerformerProgressEvents");
				// parameter logging
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPerformerProgressEvents.PerformerProgressChanged");
				}

				try
				{
					lock (this)
					{
						// With no listener there is nothing to detach; the return still runs
						// finally, so the exit is logged with no exception and nothing is
						// rethrown.
						if (performerProgressNotify == null)
							return;
						// un-hook .Net event from listener
						performerProgressNotify.ProgressEventDelegate -= value;
						// remove notify listener
						if (performerProgressNotify.CanUnadvise())
						{
							// Once CanUnadvise approves, the factory disconnects the listener and
							// the field is cleared, so a later add builds a new listener instead
							// of reusing the old one.
							PureDotnetWrapperFactory.UnadviseNotifyListener(performerProgressNotify);
							performerProgressNotify = null;
						}
					}
				}
				catch (Exception ex)
				{
					exceptionDuringFunction = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPerformerProgressEvents.PerformerProgressChanged", exceptionDuringFunction);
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
