/*
 * Exposes one unsigned 16-bit value held by a wrapped object through the public IUInt16 interface.
 * Value reads it with getValue and writes it with setValue on the IPMSUnsignedShort view of that
 * object. Each accessor checks once whether entry/exit logging is on for "IUInt16", logs entry,
 * makes the call and converts any exception with ComUtils.ParseException. It then logs exit with
 * that exception (or null) and only then throws it. The constructor hands the wrapped object to
 * the base class, and it is read back through comExternObject.
 */
using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    # region Class - IUInt16Impl

    internal class IUInt16Impl : IDataAttributeValueImpl, Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IUInt16
    {
        /// <summary>
        /// Casts with as on every access, so an object that does not implement IPMSUnsignedShort
        /// yields null. The call that follows then throws a NullReferenceException, which the
        /// accessor's catch converts like any other failure.
        /// </summary>
        private IPMSUnsignedShort IPMSUnsignedShortRef
        { 
            get
            { 
                return (this.comExternObject as IPMSUnsignedShort); 
            }
        }

        #region Constructors

        public IUInt16Impl(object passedObject)
            : base(passedObject)
        {
        }

        #endregion

        #region IUInt16 Members

        ushort Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IUInt16.Value 
        { 
            get 
            {
                Exception myException = null;
                // Starting at 0 makes outValue definitely assigned at the return, which the
                // compiler requires after the try/catch. On failure this value is never returned,
                // because the stored exception is thrown first.
                System.UInt16 outValue = 0;
                
                bool entryExitLogging = ComUtils.EntryExitLogging("IUInt16");

                try
                {
                    #region Debugger Entry Trace
                    
                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IUInt16.Value");

                    #endregion

                    this.IPMSUnsignedShortRef.getValue(out outValue);
                }
                catch (Exception ex)
                {
                    #region Throw Exception back

                    myException = ComUtils.ParseException(ex);

                    #endregion
                }
                finally
                {
                    #region Exit Debug trace
                        
                    if (entryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IUInt16.Value", myException);

                    #endregion
                }
                
                //Rethrow outside
                if (myException != null)
                {
                    // Throwing after finally means the exit log line, which already records this
                    // exception, is written before the caller sees it.
                    throw myException;
                }
                
                return outValue;
            }

            set 
            {
                Exception myException = null;

                bool entryExitLogging = ComUtils.EntryExitLogging("IUInt16");

                try
                {
                    #region Debugger Entry Trace

                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IUInt16.Value");

                    #endregion

                    this.IPMSUnsignedShortRef.setValue(value);
                }
                catch (Exception ex)
                {
                    #region Throw Exception back

                    myException = ComUtils.ParseException(ex);

                    #endregion
                }
                finally
                {
                    #region Exit Debug trace
                        
                    if (entryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IUInt16.Value", myException);

                    #endregion
                }
                
                //Rethrow outside
                if (myException != null)
                {
                    throw myException;
                }
            }
        }

        #endregion
    }

    #endregion
}
