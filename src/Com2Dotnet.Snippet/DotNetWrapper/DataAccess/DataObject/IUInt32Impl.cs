/*
 * Exposes one unsigned 32-bit value held by a wrapped object through the public IUInt32 interface.
 * Value reads it via getValue and writes it via setValue on the IPMSUnsignedLong view of that
 * object. Each accessor checks once whether entry/exit logging is on for "IUInt32", logs entry,
 * makes the call and converts any exception with ComUtils.ParseException. It logs exit with that
 * exception and throws it only after the finally block. The constructor gives the wrapped object
 * to the base class.
 */
using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    # region Class - IUInt32Impl

    internal class IUInt32Impl : IDataAttributeValueImpl, Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IUInt32
    {
        /// <summary>
        /// An as cast on every access: an object that is not an IPMSUnsignedLong gives null. The
        /// call that follows then fails inside the try and is converted like any other error.
        /// </summary>
        private IPMSUnsignedLong IPMSUnsignedLongRef
        { 
            get
            { 
                return (this.comExternObject as IPMSUnsignedLong); 
            }
        }

        #region Constructors

        public IUInt32Impl(object passedObject)
            : base(passedObject)
        {
        }

        #endregion

        #region IUInt32 Members

        uint Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IUInt32.Value 
        { 
            get 
            {
                Exception myException = null;
                // Initialised only so it is definitely assigned at the return; a failed read
                // throws the stored exception instead of returning this 0.
                System.UInt32 outValue = 0;
                
                bool entryExitLogging = ComUtils.EntryExitLogging("IUInt32");

                try
                {
                    #region Debugger Entry Trace
                    
                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IUInt32.Value");

                    #endregion

                    this.IPMSUnsignedLongRef.getValue(out outValue);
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
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IUInt32.Value", myException);

                    #endregion
                }
                
                //Rethrow outside
                if (myException != null)
                {
                    throw myException;
                }
                
                return outValue;
            }

            set 
            {
                Exception myException = null;

                bool entryExitLogging = ComUtils.EntryExitLogging("IUInt32");

                try
                {
                    #region Debugger Entry Trace

                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IUInt32.Value");

                    #endregion

                    // The uint is passed through unchanged; no check of value is made on this
                    // side.
                    this.IPMSUnsignedLongRef.setValue(value);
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
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IUInt32.Value", myException);

                    #endregion
                }
                
                //Rethrow outside
                if (myException != null)
                {
                    // Thrown after finally, so the exit log already holds this exception.
                    throw myException;
                }
            }
        }

        #endregion
    }

    #endregion
}
