/*
 * Exposes a 64-bit integer attribute value to .NET callers by forwarding reads and writes of Value
 * to the wrapped native IPMSHyper held in the base class's comExternObject. Both accessors follow
 * one sequence: read the ComUtils.EntryExitLogging flag once, log entry if set, make the native
 * call, replace any exception with ComUtils.ParseException's result, log exit with that exception,
 * and only then rethrow it.
 */
using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    /// <summary>
    /// IInt64Impl is COM/MIP Wrapper implementation of IInt64 interface. 
    /// Base Class : IDataAttributeValueImpl 
    /// </summary>
    internal class IInt64Impl : IDataAttributeValueImpl, IInt64
    {
        #region Constructors
        /// <summary>
        /// Wrapper constructor which takes native COM object in constructor argument.
        /// </summary>
        /// <param name="passedObject">Object of COM native object of IPMSHyper </param>
        public IInt64Impl(System.Object passedObject) : base(passedObject) { }
        #endregion
        
        #region Private member variable
        /// <summary>
        /// Read only property to get COM object of IPMSHyper
        /// </summary>
        private IPMSHyper IPMSHyperRef
        {
            // The as cast yields null when the wrapped object is not an IPMSHyper; the
            // NullReferenceException from the next native call is caught and converted like any
            // other failure.
            get { return (comExternObject as IPMSHyper); }
        }
        #endregion
        
        #region IInt64 interface Members

        #region Value Property
        /// <summary>
        /// Gets/sets value.
        /// </summary>
        long IInt64.Value 
        {
            set
            {
                Exception Excp = null;
                // Read once per call and reused in finally, so an exit line is written exactly
                // when an entry line was.
                bool IsLogEnable = ComUtils.EntryExitLogging("IInt64");
                try
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName,
                            this.GetType().Name, 
                            "IInt64.Value"); 
                    }
                   
                    IPMSHyperRef.setValue(value);                    
                }
                catch (Exception ex) { Excp = ComUtils.ParseException(ex); }
                finally
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IInt64.Value", Excp);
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
                System.Int64 result = 0;
                Exception Excp = null;
                bool IsLogEnable = ComUtils.EntryExitLogging("IInt64");
                try
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName,
                            this.GetType().Name, 
                            "IInt64.Value");
                    }
                    
                    IPMSHyperRef.getValue(out result);                    
                }
                catch (Exception ex) { Excp = ComUtils.ParseException(ex); }
                finally
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IInt64.Value", Excp);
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
