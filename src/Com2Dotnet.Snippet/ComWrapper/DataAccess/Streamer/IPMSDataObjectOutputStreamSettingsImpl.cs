/*
 * Lets COM callers read and set two boolean output options, writing the representation and writing
 * the tag number, on an inner object that implements IDataObjectOutputStreamSettings. COM sees
 * each flag as an int: getters return 1 for true and 0 for false, and setters treat any nonzero
 * value as true. Each method forwards to the inner object and raises FailException when it lacks
 * the interface. When logging is on for this interface, each method logs entry and exit, and any
 * captured error is rethrown after the exit log.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer;
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Streamer
{
	internal class IPMSDataObjectOutputStreamSettingsImpl : IPMSDataObjectOutputStreamSettings
	{
		/// <summary>
		/// Held for the wrapper's lifetime; the settings interface is looked up by cast on each
		/// call.
		/// </summary>
		private object pureInnerObject;

		public IPMSDataObjectOutputStreamSettingsImpl(object passedObject)
		{
			pureInnerObject = passedObject;
		}

		private IDataObjectOutputStreamSettings IDataObjectOutputStreamSettingsRef => pureInnerObject as IDataObjectOutputStreamSettings;

		void IPMSDataObjectOutputStreamSettings.isWritingPMSRepresentation(out int pIsWritingPMSRepresentation)
		{
			// The out value is set to 0 first so it is defined on every path, including the one
			// where an exception is rethrown.
			pIsWritingPMSRepresentation = 0;
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamSettings");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamSettings.isWritingPMSRepresentation");
				}
				if (IDataObjectOutputStreamSettingsRef != null)
				{
					pIsWritingPMSRepresentation = (IDataObjectOutputStreamSettingsRef.IsWritingRepresentation ? 1 : 0);
					return;
				}
				// Reached when the inner object does not implement
				// IDataObjectOutputStreamSettings; converted and rethrown like any other failure.
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamSettingsRef or IPMSDataObjectOutputStreamSettingsRef");
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamSettings.isWritingPMSRepresentation", ex);
				}
			}
			if (ex != null)
			{
				throw ex;
			}
		}

		void IPMSDataObjectOutputStreamSettings.setWritePMSRepresentation(int writePMSrepresentation)
		{
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamSettings");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamSettings.setWritePMSRepresentation");
				}
				var isWritingRepresentation = false;
				// Any nonzero int counts as true, so 1, -1 and 42 all enable the representation;
				// only 0 disables it.
				if (writePMSrepresentation != 0)
				{
					isWritingRepresentation = true;
				}
				if (IDataObjectOutputStreamSettingsRef != null)
				{
					IDataObjectOutputStreamSettingsRef.IsWritingRepresentation = isWritingRepresentation;
					return;
				}
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamSettingsRef or IPMSDataObjectOutputStreamSettingsRef");
			}
			catch (Exception e)
			{
				// Exceptions from the inner setter and the FailException alike are converted here
				// and rethrown after the exit log.
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamSettings.setWritePMSRepresentation", ex);
				}
			}
			if (ex != null)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Same pattern as isWritingPMSRepresentation, for the tag number flag; pIsWritingTagNumber
		/// stays 0 when the call fails.
		/// </summary>
		void IPMSDataObjectOutputStreamSettings.isWritingTagNumber(out int pIsWritingTagNumber)
		{
			pIsWritingTagNumber = 0;
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamSettings");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamSettings.isWritingTagNumber");
				}
				if (IDataObjectOutputStreamSettingsRef != null)
				{
					pIsWritingTagNumber = (IDataObjectOutputStreamSettingsRef.IsWritingTagNumber ? 1 : 0);
					return;
				}
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamSettingsRef or IPMSDataObjectOutputStreamSettingsRef");
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamSettings.isWritingTagNumber", ex);
				}
			}
			if (ex != null)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Stores the tag number flag on the inner object; as with the representation setter, 0
		/// means false and any other value means true.
		/// </summary>
		void IPMSDataObjectOutputStreamSettings.setWriteTagNumber(int writeTagNumber)
		{
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamSettings");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamSettings.setWriteTagNumber");
				}
				var isWritingTagNumber = false;
				if (writeTagNumber != 0)
				{
					isWritingTagNumber = true;
				}
				if (IDataObjectOutputStreamSettingsRef != null)
				{
					IDataObjectOutputStreamSettingsRef.IsWritingTagNumber = isWritingTagNumber;
					return;
				}
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamSettingsRef or IPMSDataObjectOutputStreamSettingsRef");
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamSettings.setWriteTagNumber", ex);
				}
			}
			if (ex != null)
			{
				throw ex;
			}
		}
	}
}
