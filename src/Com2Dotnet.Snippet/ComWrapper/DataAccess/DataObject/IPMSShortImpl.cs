/*
 * Adapts an arbitrary inner object to IPMSShort by casting it to IInt16 on each call and
 * forwarding reads and writes of its Value. Both methods log entry and exit when the per-call flag
 * is set. A failed cast becomes FailException. Any exception is converted by
 * ComUtils.ParseException and thrown only after the exit has been logged.
 */
using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    internal class IPMSShortImpl : IPMSShort
    {
        public IPMSShortImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// An `as` cast, so an inner object that is not IInt16 yields null and leads to
        /// FailException rather than an invalid cast exception.
        /// </summary>
        private IInt16 IInt16Ref
        {
            get { return this.pureInnerObject as IInt16; }
        }
        
        
        /// <summary>
        /// Assigns the value to the inner object's Value property. Failures there go through the
        /// same ParseException and logging path.
        /// </summary>
        void IPMSShort.setValue(short valueRenamed)
        {
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSShort");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSShort.setValue");

                if (this.IInt16Ref != null)
                {
                    this.IInt16Ref.Value = valueRenamed;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt16Ref or IPMSInt16Ref");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSShort.setValue", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// valueRenamed is set to 0 first so that it still has a defined value when an exception is
        /// converted and thrown.
        /// </summary>
        void IPMSShort.getValue(out short valueRenamed)
        {
            valueRenamed = 0;
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSShort");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSShort.getValue");

                if (this.IInt16Ref != null)
                {
                    valueRenamed = this.IInt16Ref.Value;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt16Ref or IPMSInt16Ref");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSShort.getValue", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// Set only by the constructor; both methods reach it through IInt16Ref.
        /// </summary>
        private object pureInnerObject = null;
    
    }
}
