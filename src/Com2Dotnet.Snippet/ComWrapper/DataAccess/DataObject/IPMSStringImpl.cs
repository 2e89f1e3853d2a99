/*
 * Adapts an arbitrary inner object to IPMSString by casting it to IString on each call and
 * forwarding reads and writes of its Value. Each method logs entry and exit depending on a
 * per-call flag. It reports a failed cast as FailException, converts any exception with
 * ComUtils.ParseException, and throws it only once the exit has been logged.
 */
using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    internal class IPMSStringImpl : IPMSString
    {
        public IPMSStringImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Evaluated per access; a non-IString inner object gives null, and the methods answer that
        /// with FailException.
        /// </summary>
        private IString IStringRef
        {
            get { return this.pureInnerObject as IString; }
        }
        
        
        /// <summary>
        /// Assigns the string, including null, to the inner object's Value. Any failure is
        /// converted and logged before it propagates.
        /// </summary>
        void IPMSString.setValue(string valueRenamed)
        {
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSString");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSString.setValue");

                if (this.IStringRef != null)
                {
                    this.IStringRef.Value = valueRenamed;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IStringRef or IPMSStringRef");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSString.setValue", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// valueRenamed is set to null first, so it is null both after a failure and when the inner
        /// Value itself is null.
        /// </summary>
        void IPMSString.getValue(out string valueRenamed)
        {
            valueRenamed = null;
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSString");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSString.getValue");

                if (this.IStringRef != null)
                {
                    valueRenamed = this.IStringRef.Value;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IStringRef or IPMSStringRef");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSString.getValue", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// Set only by the constructor; both methods reach it through IStringRef.
        /// </summary>
        private object pureInnerObject = null;
    
    }
}
