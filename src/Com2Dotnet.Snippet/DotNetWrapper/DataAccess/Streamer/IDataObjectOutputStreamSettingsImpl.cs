/*
 * Exposes two on/off settings of a COM-side output-stream settings object as .NET boolean
 * properties: one for writing tag numbers and one for writing the representation. Each getter and
 * setter forwards one call on the wrapped object and converts between bool and the integer flag
 * that the COM side uses. All accessors share the same pattern: optional entry logging, exception
 * capture through ComUtils.ParseException, exit logging in finally, and a rethrow afterwards. The
 * getter and setter of a property log under the same name, so the log lines do not tell reads from
 * writes.
 */
using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Utilities.IO;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;

using IDataObjectOutputStreamSettingsinterface = Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer.IDataObjectOutputStreamSettings;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Streamer
{
	/// <summary>
	/// Auto generated dotnet wrapper class for interface IDataObjectOutputStreamSettings
	///	
	///	Description:
	///	Interface implementation for the DataObjectOutputStreamSettings. To change the default stream settings call the
	///	methods of this interface.
	///	
	///	@ingroup DataObjectOutputStreamClassFramework
	/// </summary>
    internal class IDataObjectOutputStreamSettingsImpl : IDataObjectOutputStreamSettingsinterface
    {
		/// <summary>
		/// Object used for forwarding function calls to.
		/// Normally this will be a COM object, but because of COM-interop this object can appear to be
        /// a .NET object. For furter comments see CPMSDataImpl.
		/// </summary>
		
		private object comExternObject;

        /// <summary>
        /// Stores the object unchecked. Its type is only tested by the as cast in
        /// IPMSDataObjectOutputStreamSettingsRef.
        /// </summary>
        public IDataObjectOutputStreamSettingsImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

		/// <summary>
		/// Convenience method for creating a typed reference on the comExternObject object.
		/// </summary>
        private IPMSDataObjectOutputStreamSettings IPMSDataObjectOutputStreamSettingsRef
		{
			// Returns null when the stored object lacks the settings interface, so each accessor's
			// forwarded call then throws NullReferenceException and goes through its catch.
			get{return comExternObject as IPMSDataObjectOutputStreamSettings;}
		}

		/// <summary>
		/// Implementation of IDataObjectOutputStreamSettings.IsWritingTagNumber	
		/// </summary>

        bool IDataObjectOutputStreamSettingsinterface.IsWritingTagNumber
		{
			get
			{
				System.Exception tmpEx = null;
				// Starts at 0 and is filled through the out parameter. If the call throws, the
				// exception is rethrown before ret is read.
				int ret = 0;
                bool logging = ComUtils.EntryExitLogging("IDataObjectOutputStreamSettings");
				try
				{
					if ( logging ) 
					{
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamSettings.IsWritingTagNumber");
					}

                    IPMSDataObjectOutputStreamSettingsRef.isWritingTagNumber(out ret);
				}
				catch (System.Exception e)
				{
					tmpEx = ComUtils.ParseException(e);
				}
				finally
				{
					if ( logging ) 
					{
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamSettings.IsWritingTagNumber", tmpEx);
					}
				}
				if(tmpEx != null)
				{
					throw tmpEx;
				}
				// Any nonzero flag counts as true: 1 gives true, 0 gives false, and -1 would also
				// give true.
				return ret != 0;
			}
			set
			{
				System.Exception tmpEx = null;
				int tmpValue = 0;
                bool logging = ComUtils.EntryExitLogging("IDataObjectOutputStreamSettings");
				try
				{
					if ( logging ) 
					{
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamSettings.IsWritingTagNumber");
					}
                    // Maps true to 1 and false to 0, the integer form that the COM setter takes.
                    tmpValue = value ? 1 : 0;
					IPMSDataObjectOutputStreamSettingsRef.setWriteTagNumber(tmpValue);
				}
				catch (System.Exception e)
				{
					// Held until exit logging has recorded it, then rethrown after the finally
					// block.
					tmpEx = ComUtils.ParseException(e);
				}
				finally
				{
					if ( logging ) 
					{
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamSettings.IsWritingTagNumber", tmpEx);
					}
				}
				if(tmpEx != null)
				{
					throw tmpEx;
				}
			}
		}

		/// <summary>
		/// Implementation of IDataObjectOutputStreamSettings.IsWritingRepresentation
		/// </summary>
		
		bool IDataObjectOutputStreamSettingsinterface.IsWritingRepresentation
		{
			get
			{
				System.Exception tmpEx = null;
				int ret = 0;
                bool logging = ComUtils.EntryExitLogging("IDataObjectOutputStreamSettings");
				try
				{
					if ( logging ) 
					{
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamSettings.IsWritingRepresentation");
					}

                    // Reads the representation flag. The result becomes bool the same way as in
                    // IsWritingTagNumber, with nonzero meaning true.
                    IPMSDataObjectOutputStreamSettingsRef.isWritingPMSRepresentation(out ret);
				}
				catch (System.Exception e)
				{
					tmpEx = ComUtils.ParseException(e);
				}
				finally
				{
					if ( logging ) 
					{
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamSettings.IsWritingRepresentation", tmpEx);
					}
				}
				if(tmpEx != null)
				{
					throw tmpEx;
				}
				return ret != 0;
			}
			set
			{
				System.Exception tmpEx = null;
				int inValue = 0;
                bool logging = ComUtils.EntryExitLogging("IDataObjectOutputStreamSettings");
				try
				{
					if ( logging ) 
					{
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamSettings.IsWritingRepresentation");
					}
                    // true is sent as 1 and false as 0.
                    inValue = value ? 1 : 0;
					IPMSDataObjectOutputStreamSettingsRef.setWritePMSRepresentation(inValue);
				}
				catch (System.Exception e)
				{
					tmpEx = ComUtils.ParseException(e);
				}
				finally
				{
					if ( logging ) 
					{
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamSettings.IsWritingRepresentation", tmpEx);
					}
				}
				// As in every accessor here, the failure reaches the caller only after the exit
				// log line has been written.
				if(tmpEx != null)
				{
					throw tmpEx;
				}
			}
		}
	}
}
