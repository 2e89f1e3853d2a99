/*
 * Exposes a COM-side stream settings object as the .NET IStreamSettings interface with two
 * properties: a switch for streaming bulk data and the lowest object type as a string. Every
 * accessor forwards one call on the wrapped object inside the same wrapper: optional entry
 * logging, exception capture through ComUtils.ParseException, exit logging in finally, then a
 * rethrow. The boolean property converts to and from the COM side's integer flag, while the string
 * property passes values through unchanged.
 */
using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Utilities.IO;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;

using IStreamSettingsInterface = Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer.IStreamSettings;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Streamer
{
	/// <summary>
	/// Auto generated dotnet wrapper class for interface IStreamSettings
	///	
	///	Description:
	///	Class implementation for the %IStreamSettings interface.
	///	@ingroup StreamerClassFramework
	/// </summary>
    internal class IStreamSettingsImpl : IStreamSettingsInterface
    {
		/// <summary>
		/// Object used for forwarding function calls to.
		/// Normally this will be a COM object, but because of COM-interop this object can appear to be
        /// a .NET object. For furter comments see CPMSDataImpl.
		/// </summary>
		
		private object comExternObject;

        /// <summary>
        /// The object is kept unchecked; its type is tested only when IPMSStreamSettingsRef casts
        /// it.
        /// </summary>
        public IStreamSettingsImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

		/// <summary>
		/// Convenience method for creating a typed reference on the comExternObject object.
		/// </summary>
        private IPMSStreamSettings IPMSStreamSettingsRef
		{
			// Yields null if the stored object lacks IPMSStreamSettings, so the forwarded call in
			// any accessor then throws NullReferenceException and is handled by that accessor's
			// catch.
			get{return comExternObject as IPMSStreamSettings;}
		}
				
		/// <summary>
		/// Implementation of IStreamSettings.IsStreamingIBulkData
		/// </summary>

        bool IStreamSettingsInterface.IsStreamingIBulkData
		{
			get
			{
				System.Exception tmpEx = null;
				// Filled by isStreamingIPMSBulkData. On return, nonzero becomes true, so 0 gives
				// false and 1 or any other value gives true.
				int isStreaming = 0;
                bool logging = ComUtils.EntryExitLogging("IStreamSettings");
				try
				{
					if ( logging ) 
					{
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IStreamSettings.IsStreamingIBulkData");
					}

                    IPMSStreamSettingsRef.isStreamingIPMSBulkData(out isStreaming);
				}
				catch (System.Exception e)
				{
					tmpEx = ComUtils.ParseException(e);
				}
				finally
				{
					if ( logging ) 
					{
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IStreamSettings.IsStreamingIBulkData", tmpEx);
					}
				}
				// Rethrown only after finally has logged the exit, so the log records the failure
				// before callers see it.
				if(tmpEx != null)
				{
					throw tmpEx;
				}
				return isStreaming != 0;
			}
			set
			{
				System.Exception tmpEx = null;
                bool logging = ComUtils.EntryExitLogging("IStreamSettings");
				int inValue = 0;
				try
				{
					if ( logging ) 
					{
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IStreamSettings.IsStreamingIBulkData");
					}
                    // true is sent as 1 and false as 0.
                    inValue = value ? 1 : 0;
					IPMSStreamSettingsRef.setStreamIPMSBulkData(inValue);
				}
				catch (System.Exception e)
				{
					tmpEx = ComUtils.ParseException(e);
				}
				finally
				{
					if ( logging ) 
					{
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IStreamSettings.IsStreamingIBulkData", tmpEx);
					}
				}
				if(tmpEx != null)
				{
					throw tmpEx;
				}
			}
		}

		/// <summary>
		/// Implementation of IStreamSettings.LowestObjectType
		/// </summary>

        string IStreamSettingsInterface.LowestObjectType
		{
			get
			{
				System.Exception tmpEx = null;
                bool logging = ComUtils.EntryExitLogging("IStreamSettings");
                string lowestType = "";
				try
				{
					if ( logging ) 
					{
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IStreamSettings.LowestObjectType");
					}

                    // The string from the out parameter is returned as received, with no trimming
                    // or checking in this wrapper.
                    IPMSStreamSettingsRef.getLowestObjectType(out lowestType);
				}
				catch (System.Exception e)
				{
					tmpEx = ComUtils.ParseException(e);
				}
				finally
				{
					if ( logging ) 
					{
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IStreamSettings.LowestObjectType", tmpEx);
					}
				}
				if(tmpEx != null)
				{
					throw tmpEx;
				}
				return lowestType;
			}
			set
			{
				System.Exception tmpEx = null;
				bool logging = ComUtils.EntryExitLogging("IStreamSettings");
				try
				{
					if ( logging ) 
					{
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IStreamSettings.LowestObjectType");
					}
					// value is forwarded unchanged; this wrapper performs no checking of its own.
					this.IPMSStreamSettingsRef.setLowestObjectType(value);
				}
				catch (System.Exception e) 
				{
					tmpEx = ComUtils.ParseException(e);
				}
				finally
				{
					if ( logging ) 
					{
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IStreamSettings.LowestObjectType", tmpEx);
					}
				}
				if(tmpEx != null)
				{
					throw tmpEx;
				}
			}
		}
	}
}
