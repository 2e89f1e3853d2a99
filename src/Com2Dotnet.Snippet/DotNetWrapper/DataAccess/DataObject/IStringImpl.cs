/*
 * Wraps a COM string value so it can be read and written through IString.Value, forwarding to
 * getValue and setValue on the IPMSString reference kept by the base class. Each accessor logs
 * entry and exit when logging for IString is on. It captures any COM failure through
 * ComUtils.ParseException and rethrows it only after the exit has been logged with it.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    class IStringImpl : IDataAttributeValueImpl, IString
    {
        public IStringImpl(object passedObject): base (passedObject)
        {
        }

        /// <summary>
        /// Re-cast on each use; a wrapped object that is not an IPMSString gives null here, and the
        /// COM call below then fails inside the try and is reported as a parsed exception.
        /// </summary>
        private IPMSString IPMSStringRef
        {
            get
            {
                return (comExternObject as IPMSString);
            }
        }
        #region IString Members

        string IString.Value
        {
            get
            {
                Exception exception = null;
                string prValue = "";
                // Read per accessor call, so a change to the logging setting applies from the next
                // access onward.
                bool loggingEnabled =
                    ComUtils.EntryExitLogging("IString");

                try
                {
                    if (loggingEnabled)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IString.Value");
                    }
                    // If getValue fails the getter throws, so the initial value set above is never
                    // handed back.
                    this.IPMSStringRef.getValue(out prValue);
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (loggingEnabled)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IString.Value", exception);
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
                    ComUtils.EntryExitLogging("IString");

                try
                {
                    if (loggingEnabled) 
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IString.Value");
                    }
                    // The string is passed to COM as given; no checks are made on it on this side.
                    this.IPMSStringRef.setValue(value);
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (loggingEnabled) 
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IString.Value", exception);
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
