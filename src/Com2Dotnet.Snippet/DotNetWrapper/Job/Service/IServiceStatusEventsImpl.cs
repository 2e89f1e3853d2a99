/*
 * Exposes a COM object's service-status notifications as the .NET ServiceStatusChanged event. The
 * first handler added creates a ServiceStatusComToDotnetListener on the wrapped object for the
 * interface named by IPMSServiceStatusNotifyGuid and registers it with PureDotnetWrapperFactory
 * alongside this wrapper. Later handlers join the same listener's delegate. Removing a handler
 * detaches it, and once the listener reports it can be unadvised, the factory unadvises it and the
 * field is cleared, so a later add starts a fresh listener. Both accessors log entry and exit and
 * rethrow failures in converted form.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Service;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Viewing;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;
using Zentevik.EvvaVex.Public.Interfaces.Applications;
using Zentevik.EvvaVex.Public.Interfaces.Job.Service;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.Viewing;
using ApplyStylusSettingsException=Zentevik.EvvaVex.Public.Exceptions.ApplyStylusSettingsException;
using ChangeStylusObjectException=Zentevik.EvvaVex.Public.Exceptions.ChangeStylusObjectException;
using DatabaseAccessException=Zentevik.EvvaVex.Public.Exceptions.DatabaseAccessException;
using DeleteStylusException=Zentevik.EvvaVex.Public.Exceptions.DeleteStylusException;
using DuplicateCommentException=Zentevik.EvvaVex.Public.Exceptions.DuplicateCommentException;
using DuplicateIExaminationViewingStylusComponentCategoryException=Zentevik.EvvaVex.Public.Exceptions.DuplicateIExaminationViewingStylusComponentCategoryException;
using DuplicateIObjectViewingStylusComponentException=Zentevik.EvvaVex.Public.Exceptions.DuplicateIObjectViewingStylusComponentException;
using DuplicateIOperationActivityStyleComponentType=Zentevik.EvvaVex.Public.Exceptions.DuplicateIOperationActivityStyleComponentType;
using DuplicateIOperationViewingStylusComponentAction=Zentevik.EvvaVex.Public.Exceptions.DuplicateIOperationViewingStylusComponentAction;
using DuplicateIPointViewingStylusComponentType=Zentevik.EvvaVex.Public.Exceptions.DuplicateIPointViewingStylusComponentType;
using DuplicateIPreferenceException=Zentevik.EvvaVex.Public.Exceptions.DuplicateIPreferenceException;
using DuplicateIRootSettingException=Zentevik.EvvaVex.Public.Exceptions.DuplicateIRootSettingException;
using DuplicateIStylus=Zentevik.EvvaVex.Public.Exceptions.DuplicateIStylus;
using DuplicateIStylusPlugInAction=Zentevik.EvvaVex.Public.Exceptions.DuplicateIStylusPlugInAction;
using DuplicateIStylusViewingStylusComponentType=Zentevik.EvvaVex.Public.Exceptions.DuplicateIStylusViewingStylusComponentType;
using DuplicateIViewingStylus=Zentevik.EvvaVex.Public.Exceptions.DuplicateIViewingStylus;
using DuplicateIViewingStylusComponent=Zentevik.EvvaVex.Public.Exceptions.DuplicateIViewingStylusComponent;
using FlushingException=Zentevik.EvvaVex.Public.Exceptions.FlushingException;
using GetStylusException=Zentevik.EvvaVex.Public.Exceptions.GetStylusException;
using GetStylusSettingsException=Zentevik.EvvaVex.Public.Exceptions.GetStylusSettingsException;
using InfrastructureException=Zentevik.EvvaVex.Public.Exceptions.InfrastructureException;
using InvalidCommentException=Zentevik.EvvaVex.Public.Exceptions.InvalidCommentException;
using InvalidIExaminationViewingStylusComponentCategoryException=Zentevik.EvvaVex.Public.Exceptions.InvalidIExaminationViewingStylusComponentCategoryException;
using InvalidIObjectViewingStylusComponentException=Zentevik.EvvaVex.Public.Exceptions.InvalidIObjectViewingStylusComponentException;
using InvalidIOperationActivityStyleComponentTypeException=Zentevik.EvvaVex.Public.Exceptions.InvalidIOperationActivityStyleComponentTypeException;
using InvalidIOperationViewingStylusComponentActionException=Zentevik.EvvaVex.Public.Exceptions.InvalidIOperationViewingStylusComponentActionException;
using InvalidIPointViewingStylusComponentTypeException=Zentevik.EvvaVex.Public.Exceptions.InvalidIPointViewingStylusComponentTypeException;
using InvalidIPreferenceException=Zentevik.EvvaVex.Public.Exceptions.InvalidIPreferenceException;
using InvalidIRootSettingException=Zentevik.EvvaVex.Public.Exceptions.InvalidIRootSettingException;
using InvalidIStylusException=Zentevik.EvvaVex.Public.Exceptions.InvalidIStylusException;
using InvalidIStylusPlugInActionException=Zentevik.EvvaVex.Public.Exceptions.InvalidIStylusPlugInActionException;
using InvalidIStylusViewingStylusComponentTypeException=Zentevik.EvvaVex.Public.Exceptions.InvalidIStylusViewingStylusComponentTypeException;
using InvalidIViewingStylusComponentException=Zentevik.EvvaVex.Public.Exceptions.InvalidIViewingStylusComponentException;
using LoggingMghWriteFailureException=Zentevik.EvvaVex.Public.Exceptions.LoggingMghWriteFailureException;
using PerformerLoadFailureException=Zentevik.EvvaVex.Public.Exceptions.PerformerLoadFailureException;
using PerformOperationStyleException=Zentevik.EvvaVex.Public.Exceptions.PerformOperationStyleException;
using PerformPlugInActionException=Zentevik.EvvaVex.Public.Exceptions.PerformPlugInActionException;
using PerformViewingStylusException=Zentevik.EvvaVex.Public.Exceptions.PerformViewingStylusException;
using PersistChangedComponentsException=Zentevik.EvvaVex.Public.Exceptions.PersistChangedComponentsException;
using PersistencySaveFailedException=Zentevik.EvvaVex.Public.Exceptions.PersistencySaveFailedException;
using UnknowIStylusViewingStylusComponentTypeException=Zentevik.EvvaVex.Public.Exceptions.UnknowIStylusViewingStylusComponentTypeException;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job.Service
{
	/// <summary>
	/// The only state is the COM object and the lazily created listener, and both event accessors
	/// work on them under one lock.
	/// </summary>
	internal class IServiceStatusEventsImpl : IServiceStatusEvents, IDotnetWrapper
	{
		object comExternObject;
		/// <summary>
		/// Null until the first handler is added, and set back to null once the listener can be
		/// unadvised; it is read and written only under lock(this).
		/// </summary>
		Private.Base.Com2Dotnet.Framework.NotificationListeners.ServiceStatusComToDotnetListener serviceStatusNotify;

		public IServiceStatusEventsImpl(Object passedObject)
		{
			// Stored without a type check; it is first used when the first handler is added and
			// the listener is built on it.
			comExternObject = passedObject;
		}


		#region IServiceStatusEvents Members

		public event ServiceStatusEventHandler ServiceStatusChanged
		{
			add
			{
				Exception pmsException = null;
				bool bEntryExitLogging = ComUtils.EntryExitLogging("IServiceStatusEvents");
				// Entry is logged before the try, so a failure in LogEntry itself reaches the
				// caller unconverted and with no exit log.
				if (bEntryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IServiceStatusEvents.ServiceStatusChanged");
				try
				{
					// The lock makes the null check, listener creation and handler addition one
					// step, so two threads adding at once cannot each create a listener.
					lock (this)
					{
						if (serviceStatusNotify == null)
						{
							serviceStatusNotify = new Private.Base.Com2Dotnet.Framework.NotificationListeners.ServiceStatusComToDotnetListener(comExternObject, ComUtils.IPMSServiceStatusNotifyGuid);
							// The listener is registered together with this wrapper right after
							// creation, before any handler is attached to it.
							PureDotnetWrapperFactory.CacheNotifyListener(serviceStatusNotify, this);
						}
						// Handlers are combined with +=, so adding the same handler twice makes it
						// run twice until it is removed twice.
						serviceStatusNotify.ServiceStatusEventDelegate += value;
					}
				}
				catch(Exception ex)
				{
					pmsException = ComUtils.ParseException(ex);
				}
				finally
				{
					if (bEntryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IServiceStatusEvents.ServiceStatusChanged", pmsException);
				}

				// The converted exception is thrown only after the exit log has recorded it.
				if (pmsException != null) throw pmsException;
			}

			remove
			{
				Exception pmsException = null;
				bool bEntryExitLogging = ComUtils.EntryExitLogging("IServiceStatusEvents");
				if (bEntryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IServiceStatusEvents.ServiceStatusChanged");
				try
				{
					lock (this)
					{
						// Removing when no listener exists does nothing; returning here still runs
						// the finally block, so the exit log is written.
						if (serviceStatusNotify == null)
							return;
						serviceStatusNotify.ServiceStatusEventDelegate -= value;
						
						// The listener is torn down only when it reports it can be unadvised;
						// otherwise it stays attached and the next add reuses it.
						if (serviceStatusNotify.CanUnadvise())
						{
							PureDotnetWrapperFactory.UnadviseNotifyListener(serviceStatusNotify);
							// Clearing the field makes the next add create and register a new
							// listener instead of reusing the unadvised one.
							serviceStatusNotify = null;
						}
					}
				}
				catch(Exception ex)
				{
					pmsException = ComUtils.ParseException(ex);
				}
				finally
				{
					if (bEntryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IServiceStatusEvents.ServiceStatusChanged", pmsException);
				}

				if (pmsException != null) throw pmsException;
			}
		}

		#endregion
	}
}
