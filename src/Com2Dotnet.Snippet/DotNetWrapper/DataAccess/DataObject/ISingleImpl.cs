/*
 * Wraps a COM single-float value so it can be read and written through ISingle.Value, forwarding
 * to getValue and setValue on the IPMSFloat reference held in the base class. Both accessors log
 * entry and exit when logging for ISingle is switched on. Each collects any COM failure through
 * ComUtils.ParseException and rethrows it only after the exit log has recorded it.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    class ISingleImpl : IDataAttributeValueImpl, ISingle
    {
        public ISingleImpl(object passedObject): base (passedObject)
        {
        }

        /// <summary>
        /// Cast anew on every use; if the wrapped object is not an IPMSFloat this is null, and the
        /// call below fails inside the try, reaching the caller as a parsed exception.
        /// </summary>
        private IPMSFloat IPMSFloatRef
        {
            get
            {
                return (comExternObject as IPMSFloat);
            }
        }
        #region ISingle Members

        float ISingle.Value
        {
            get
            {
                float prValue = 0;
                Exception exception = null;
                // Looked up per accessor call, so enabling logging takes effect on the next read
                // or write.
                bool loggingEnabled =
                    ComUtils.EntryExitLogging("ISingle");

                try
                {
                    if (loggingEnabled)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ISingle.Value");
                    }
                    // On failure the getter throws, so the zero assigned above never reaches the
                    // caller.
                    this.IPMSFloatRef.getValue(out prValue);
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (loggingEnabled)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ISingle.Value", exception);
                    }
                }
                if (exception != null)
                {
                    throw (exception);
                }
                return prValue;
            }
            set
            {
                Exception exception = null;
                bool loggingEnabled =
                    ComUtils.EntryExitLogging("ISingle");

                try
                {
                    if (loggingEnabled) 
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ISingle.Value");
                    }
                    // The value goes straight to COM with no range or NaN checks on this side.
                    this.IPMSFloatRef.setValue(value);
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (loggingEnabled) 
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"ISingle.Value", exception);
                    }
                }
                if (exception != null)
                {
                    throw (exception);
                }
            }
        }

        #endregion
    }
}
