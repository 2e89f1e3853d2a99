/*
 * Exposes a 32-bit integer attribute value to .NET callers by forwarding reads and writes of Value
 * to the wrapped native IPMSLong held in the base class's comExternObject. Both accessors run the
 * same sequence: read the ComUtils.EntryExitLogging flag once, log entry if it is set, make the
 * native call, turn any exception into ComUtils.ParseException's result, log exit with that
 * exception, and only then rethrow it.
 */
using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    /// <summary>
    /// IInt32Impl is COM/MIP Wrapper implementation of IInt32 interface. 
    /// Base Class : IDataAttributeValueImpl 
    /// </summary>
    internal class IInt32Impl : IDataAttributeValueImpl, IInt32
    {
        #region Constructors
        /// <summary>
        /// Wrapper constructor which takes native COM object in constructor argument.
        /// </summary>
        /// <param name="passedObject">Object of COM native object of IPMSLong </param>
        public IInt32Impl(System.Object passedObject) : base(passedObject) { }
        #endregion
        
        #region Private member variable
        /// <summary>
        /// Read only property to get COM object of IPMSLong
        /// </summary>
        private IPMSLong IPMSLongRef
        {
            // The as cast yields null when the wrapped object is not an IPMSLong; the
            // NullReferenceException from the following native call is then caught and converted
            // like any other failure.
            get { return (comExternObject as IPMSLong); }
        }
        #endregion
        
        #region IInt32 interface Members

        #region Value Property
        /// <summary>
        /// Gets/sets value.
        /// </summary>
        int IInt32.Value 
        {
            set
            {
                Exception Excp = null;
                // Read once per call and reused in finally, so an exit line is written exactly
                // when an entry line was.
                bool IsLogEnable = ComUtils.EntryExitLogging("IInt32");
                try
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName,
                            this.GetType().Name, 
                            "IInt32.Value"); 
                    }
                   
                    IPMSLongRef.setValue(value);                    
                }
                catch (Exception ex) { Excp = ComUtils.ParseException(ex); }
                finally
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IInt32.Value", Excp);
                    }
                }
                // Thrown outside finally so the exit log, which receives Excp, is written before
                // the caller sees the failure; on success Excp stays null and the setter just
                // returns.
                if (Excp != null) throw Excp;
            }
            get 
            {
                // Initialised because the compiler cannot prove the out call inside try completed;
                // this 0 never reaches a caller, since any failure is rethrown below.
                System.Int32 result = 0;
                Exception Excp = null;
                bool IsLogEnable = ComUtils.EntryExitLogging("IInt32");
                try
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName,
                            this.GetType().Name, 
                            "IInt32.Value");
                    }
                    
                    IPMSLongRef.getValue(out result);                    
                }
                catch (Exception ex) { Excp = ComUtils.ParseException(ex); }
                finally
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IInt32.Value", Excp);
                    }
                }
                if (Excp != null) throw Excp;
                return result;
            }
        }
        #endregion
        
        #endregion
    }
}
