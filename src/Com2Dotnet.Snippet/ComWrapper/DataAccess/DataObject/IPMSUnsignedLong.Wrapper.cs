/*
 * Makes a wrapped object usable through the Ipms IPMSUnsignedLong interface by mapping setValue
 * and getValue onto the Value property of IUInt32. Each call checks whether entry and exit logging
 * is on, logs entry, and forwards the call. Any exception is converted with
 * ComUtils.ParseException and logged at exit before it is rethrown. The value is held by the
 * wrapped object, not here, so a getValue returns whatever that object's Value currently reports.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using IPMSUnsignedLong = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSUnsignedLong;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    internal class IPMSUnsignedLongImpl : Ipms.DataAccess.DataObject.IPMSUnsignedLong
    {
        private object pureInnerObject;

        public IPMSUnsignedLongImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Casts with as on each read, giving null rather than an exception when the wrapped object
        /// does not implement IUInt32.
        /// </summary>
        private IUInt32 IUInt32Ref
        {
            get
            {
                return this.pureInnerObject as IUInt32;
            } // get
        }

        /// <summary>
        /// Writes the uint directly to IUInt32.Value with no range check or conversion, since both
        /// sides are 32-bit unsigned.
        /// </summary>
        void IPMSUnsignedLong.setValue(uint valueRenamed)
        {
            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSUnsignedLong");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedLong.setValue");

                // A wrapped object without IUInt32 becomes a FailException, which is converted,
                // logged at exit and rethrown like any other error.
                if (this.IUInt32Ref != null)
                    this.IUInt32Ref.Value = valueRenamed;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IUInt32Ref or IPMSUInt32Ref");
            }
            catch (Exception exception)
            {
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedLong.setValue", comThrownException);
            } // finally
            if (comThrownException != null)
                throw comThrownException;

        } // setValue

        void IPMSUnsignedLong.getValue(out uint valueRenamed)
        {
            // C# requires the out parameter to be assigned on every path, so it starts at 0 before
            // the try. It keeps that value if the lookup fails before assignment.
            valueRenamed = 0;
            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSUnsignedLong");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedLong.getValue");

                // Reads the current value at call time, so two getValue calls can differ if
                // something else changes the wrapped object in between.
                if (this.IUInt32Ref != null)
                    valueRenamed = this.IUInt32Ref.Value;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IUInt32Ref or IPMSUInt32Ref");
            }
            catch (Exception exception)
            {
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedLong.getValue", comThrownException);
            } // finally
            if (comThrownException != null)
                throw comThrownException;

        } // getValue
    } // IPMSUnsignedLongImpl
} // namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
