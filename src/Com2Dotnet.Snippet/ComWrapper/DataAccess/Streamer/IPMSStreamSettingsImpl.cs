/*
 * Exposes an inner object's IStreamSettings to COM through IPMSStreamSettings: a string for the
 * lowest object type and a boolean for streaming bulk data. The string passes through unchanged in
 * both directions. The bulk flag is mapped between bool and int, with true as 1, false as 0 and
 * any nonzero input as true. Each method forwards to the inner object, throws FailException when
 * it lacks IStreamSettings, and logs entry and exit when logging is enabled, rethrowing any
 * captured error after the exit log.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer;
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Streamer
{
	internal class IPMSStreamSettingsImpl : IPMSStreamSettings
	{
		private object pureInnerObject;

		public IPMSStreamSettingsImpl(object passedObject)
		{
			pureInnerObject = passedObject;
		}

		/// <summary>
		/// Cast on each access, so null here means the inner object does not implement
		/// IStreamSettings.
		/// </summary>
		private IStreamSettings IStreamSettingsRef => pureInnerObject as IStreamSettings;

		void IPMSStreamSettings.getLowestObjectType(out string pLowestObjectType)
		{
			// Defaults to null so the out string is assigned even when the call fails.
			pLowestObjectType = null;
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSStreamSettings");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSStreamSettings.getLowestObjectType");
				}
				if (IStreamSettingsRef != null)
				{
					pLowestObjectType = IStreamSettingsRef.LowestObjectType;
					return;
				}
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IStreamSettingsRef or IPMSStreamSettingsRef");
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSStreamSettings.getLowestObjectType", ex);
				}
			}
			if (ex != null)
			{
				throw ex;
			}
		}

		void IPMSStreamSettings.setLowestObjectType(string objectType)
		{
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSStreamSettings");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSStreamSettings.setLowestObjectType");
				}
				if (IStreamSettingsRef != null)
				{
					// The string is stored as given, with no check here for null or empty values.
					IStreamSettingsRef.LowestObjectType = objectType;
					return;
				}
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IStreamSettingsRef or IPMSStreamSettingsRef");
			}
			catch (Exception e)
			{
				// Errors from the inner setter, including the FailException below, are converted
				// and held until after the exit log.
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSStreamSettings.setLowestObjectType", ex);
				}
			}
			if (ex != null)
			{
				throw ex;
			}
		}

		void IPMSStreamSettings.isStreamingIPMSBulkData(out int pIsStreamingIPMSBulkData)
		{
			// Starts at 0 so a failed call leaves the flag reading false.
			pIsStreamingIPMSBulkData = 0;
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSStreamSettings");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSStreamSettings.isStreamingIPMSBulkData");
				}
				if (IStreamSettingsRef != null)
				{
					// The bulk data flag is read from IsStreamingIBulkData and returned as 1 or 0.
					pIsStreamingIPMSBulkData = (IStreamSettingsRef.IsStreamingIBulkData ? 1 : 0);
					return;
				}
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IStreamSettingsRef or IPMSStreamSettingsRef");
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSStreamSettings.isStreamingIPMSBulkData", ex);
				}
			}
			if (ex != null)
			{
				throw ex;
			}
		}

		void IPMSStreamSettings.setStreamIPMSBulkData(int streamBulk)
		{
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSStreamSettings");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSStreamSettings.setStreamIPMSBulkData");
				}
				var isStreamingIBulkData = false;
				// Any nonzero value, not just 1, turns bulk streaming on.
				if (streamBulk != 0)
				{
					isStreamingIBulkData = true;
				}
				if (IStreamSettingsRef != null)
				{
					IStreamSettingsRef.IsStreamingIBulkData = isStreamingIBulkData;
					return;
				}
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IStreamSettingsRef or IPMSStreamSettingsRef");
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSStreamSettings.setStreamIPMSBulkData", ex);
				}
			}
			if (ex != null)
			{
				throw ex;
			}
		}
	}
}
