/*
 * Lets managed code change the value of a COM data attribute through its
 * IPMSDataAttributeModifyValue view. SetNoValue forwards directly. The write-only Value property
 * first converts the managed IDataAttributeValue into a COM interface pointer and then passes it
 * on. Both members log entry and exit under the "IDataAttributeModifyValue" switch and rethrow a
 * ParseException-converted error only after the exit log.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using System;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    internal class IDataAttributeModifyValueImpl : IDataAttributeModifyValue
    {
        /// <summary>
        /// Stored as object and cast at each use, so an object without IPMSDataAttributeModifyValue
        /// fails on the first member call with a NullReferenceException that goes through
        /// ParseException.
        /// </summary>
        private object comExternObject;

        public IDataAttributeModifyValueImpl(object passedObject)
        {
            this.comExternObject = passedObject;
        }

        // get the correct ref from the external Com object
        private IPMSDataAttributeModifyValue IPMSDataAttributeModifyValueRef
        {
            get
            {
                return comExternObject as IPMSDataAttributeModifyValue;
            }
        }

        #region IDataAttributeModifyValue Member

        void IDataAttributeModifyValue.SetNoValue()
        {
            Exception externalException = null;

            bool EntryExitLoggingActive = ComUtils.EntryExitLogging("IDataAttributeModifyValue");
            try
            {
                if (EntryExitLoggingActive)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttributeModifyValue.SetNoValue");

                IPMSDataAttributeModifyValueRef.setNoValue();
            }
            catch (Exception ex)
            {
                externalException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (EntryExitLoggingActive)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttributeModifyValue.SetNoValue", externalException);
            }

            if (externalException != null)
            {
                throw externalException;
            }
        }

        /// <summary>
        /// Write-only: this member provides only a setter.
        /// </summary>
        IDataAttributeValue IDataAttributeModifyValue.Value
        {
            set
            {
                Exception externalException = null;
                IntPtr comPtrValue = System.IntPtr.Zero;

                bool EntryExitLoggingActive = ComUtils.EntryExitLogging("IDataAttributeModifyValue");
                try
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttributeModifyValue.Value");

                    // Converts the managed value to a pointer for the IPMSDataAttributeValue GUID,
                    // and the same GUID is passed to setValue so both sides name the same
                    // interface; if this conversion throws, setValue is never called.
                    ComUtils.returnPureAsRequestedCOMInterface(((value)), ComUtils.IPMSDataAttributeValueGuid, ref comPtrValue);

                    IPMSDataAttributeModifyValueRef.setValue(ref ComUtils.IPMSDataAttributeValueGuid, comPtrValue);
                }
                catch (Exception ex)
                {
                    externalException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttributeModifyValue.Value", externalException);

                    // Placed in finally so the converted pointer is released whether setValue
                    // succeeds or throws; it is still IntPtr.Zero if the conversion itself failed.
                    ComUtils.Release(comPtrValue);
                }

                if (externalException != null)
                {
                    throw externalException;
                }
            }
        }

        #endregion
    }
}
