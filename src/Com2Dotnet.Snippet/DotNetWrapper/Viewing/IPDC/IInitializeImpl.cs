/*
 * Wraps a COM initialization object behind the .NET IInitialize interface, exposing a Name string
 * and a ControlModel data object as read-write properties. Every accessor logs entry and exit when
 * enabled, converts exceptions with ComUtils.ParseException and rethrows them after exit logging.
 * ControlModel crosses the boundary as a raw interface pointer: the getter wraps the returned
 * pointer with PureDotnetWrapperFactory, the setter builds a pointer from the .NET value, and both
 * pass that pointer to ComUtils.Release in finally.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Viewing.IPDC
{
    internal class IInitializeImpl : Zentevik.EvvaVex.Public.Interfaces.Viewing.IPDC.IInitialize
    {
        /// <summary>
        /// The wrapped COM object; every accessor reaches it through the as cast below, which gives
        /// null if it does not implement the initialization interface, so calls then fail with
        /// NullReferenceException inside the try blocks.
        /// </summary>
        private Object comExternObject;

        public IInitializeImpl(Object passedObject)
        {
            comExternObject = passedObject;
        }

        private Ipms.Viewing.IPDC.IPMSInitialize IPMSInitializeRef { 
            get { return this.comExternObject as Ipms.Viewing.IPDC.IPMSInitialize; }
        }

        /// <summary>
        /// Gets and sets the Name property, see Zentevik.EvvaVex.Public.Interfaces.Viewing.IPDC.IInitialize
        /// </summary>
        public String Name 
        {
            get 
            {
                // Overwritten by the out argument of getName; the empty string is only the value
                // before the call.
                String retVal = "";
                Exception exceptionEncountered = null;
                bool logging = ComUtils.EntryExitLogging("IInitialize");
                try
                {
                    if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IInitialize.Name");

                    IPMSInitializeRef.getName(out retVal);
                }
                catch (Exception ex)
                {
                    exceptionEncountered = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IInitialize.Name", exceptionEncountered);
                }
                if (exceptionEncountered != null) throw exceptionEncountered;
                return retVal;
            }
            set 
            {
                Exception exceptionEncountered = null;
                bool logging = ComUtils.EntryExitLogging("IInitialize");
                try
                {
                    if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IInitialize.Name");

                    // The value is passed to setName as given, with no check for null or empty.
                    IPMSInitializeRef.setName(value);
                }
                catch (Exception ex)
                {
                    exceptionEncountered = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IInitialize.Name", exceptionEncountered);
                }
                if (exceptionEncountered != null) throw exceptionEncountered;
            }
        }

        /// <summary>
        /// Gets and sets the ControlModel property, see Zentevik.EvvaVex.Public.Interfaces.Viewing.IPDC.IInitialize
        /// </summary>
        public IDataObject ControlModel 
        { 
            get 
            {
                Exception exceptionEncountered = null;
                IDataObject retVal = null;
                IntPtr controlModelPtr = IntPtr.Zero;
                bool logging = ComUtils.EntryExitLogging("IInitialize");
                try
                {
                    if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IInitialize.ControlModel");

                    // The data object GUID chooses which interface the COM side returns through
                    // controlModelPtr.
                    IPMSInitializeRef.getControlModel(ref Framework.ComUtils.IPMSDataObjectGuid, out controlModelPtr);
                    // The "CPMSDataObject" hint goes to the factory with the pointer, and the
                    // result is cast with as, so a wrapper of another type yields null instead of
                    // an exception.
                    retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(controlModelPtr, "CPMSDataObject") as IDataObject;
                }
                catch (Exception ex)
                {
                    exceptionEncountered = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IInitialize.ControlModel", exceptionEncountered);
                    // Runs whether or not the call succeeded; if getControlModel threw,
                    // controlModelPtr is still IntPtr.Zero.
                    ComUtils.Release(controlModelPtr);
                }
                if (exceptionEncountered != null) throw exceptionEncountered;
                return retVal; 
            }
            set 
            {
                Exception exceptionEncountered = null;
                IntPtr controlModelPtr = IntPtr.Zero;
                bool logging = ComUtils.EntryExitLogging("IInitialize");
                try
                {
                    if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IInitialize.ControlModel");

                    // Converts the .NET value into an interface pointer for the data object GUID,
                    // and setControlModel receives it together with that same GUID.
                    ComUtils.returnPureAsRequestedCOMInterface(value, ComUtils.IPMSDataObjectGuid, ref controlModelPtr);
                    IPMSInitializeRef.setControlModel(ref Framework.ComUtils.IPMSDataObjectGuid, controlModelPtr);
                }
                catch (Exception ex)
                {
                    exceptionEncountered = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IInitialize.ControlModel", exceptionEncountered);
                    // The pointer built for this call is released after setControlModel returns or
                    // throws.
                    ComUtils.Release(controlModelPtr);
                }
                if (exceptionEncountered != null) throw exceptionEncountered;
            }
        }


    } // class IInitializeImpl
} // namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Viewing.IPDC
