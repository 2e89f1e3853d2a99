/*
 * Makes a wrapped object usable through the Ipms IPMSUnsignedShort interface by mapping setValue
 * and getValue onto the Value property of IUInt16. Each call checks whether entry and exit logging
 * is on, logs entry, and forwards the call. Any exception is converted with
 * ComUtils.ParseException and logged at exit, and only then rethrown. The value lives only in the
 * wrapped object, so this class holds no copy that could go stale.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using IPMSUnsignedShort = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSUnsignedShort;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    internal class IPMSUnsignedShortImpl : Ipms.DataAccess.DataObject.IPMSUnsignedShort
    {
        private object pureInnerObject;

        public IPMSUnsignedShortImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Casts with as on every read, so a wrapped object without IUInt16 yields null and the
        /// methods report a FailException instead of an invalid cast.
        /// </summary>
        private IUInt16 IUInt16Ref
        {
            get
            {
                return this.pureInnerObject as IUInt16;
            } // get
        }

        /// <summary>
        /// Assigns the ushort directly to IUInt16.Value. Both are 16-bit unsigned, so no range
        /// check or conversion is needed.
        /// </summary>
        void IPMSUnsignedShort.setValue(ushort valueRenamed)
        {
            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSUnsignedShort");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedShort.setValue");

                // The missing-interface failure is thrown inside the try, so it is converted and
                // logged at exit like errors from the wrapped object.
                if (this.IUInt16Ref != null)
                    this.IUInt16Ref.Value = valueRenamed;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IUInt16Ref or IPMSUInt16Ref");
            }
            catch (Exception exception)
            {
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedShort.setValue", comThrownException);
            } // finally
            if (comThrownException != null)
                throw comThrownException;

        } // setValue

        void IPMSUnsignedShort.getValue(out ushort valueRenamed)
        {
            // The out parameter must be assigned on every path, so it starts at 0. It stays 0 if
            // the read never happens.
            valueRenamed = 0;
            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSUnsignedShort");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedShort.getValue");

                if (this.IUInt16Ref != null)
                    valueRenamed = this.IUInt16Ref.Value;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IUInt16Ref or IPMSUInt16Ref");
            }
            catch (Exception exception)
            {
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedShort.getValue", comThrownException);
            } // finally
            // Thrown after the finally block, so the exit log already holds this converted
            // exception.
            if (comThrownException != null)
                throw comThrownException;

        } // getValue
    } // IPMSUnsignedShortImpl
} // namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
