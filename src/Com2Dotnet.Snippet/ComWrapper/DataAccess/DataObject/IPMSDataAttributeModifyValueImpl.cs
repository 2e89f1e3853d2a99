/*
 * Exposes a wrapped .NET object to COM callers as IPMSDataAttributeModifyValue, which lets them
 * clear or replace a data attribute's value. Both methods share the flow used by the other
 * attribute wrappers. They log entry when logging is enabled, forward to the inner object's
 * IDataAttributeModifyValue, convert any exception with ComUtils.ParseException, log exit in
 * finally and then rethrow. setValue also checks the interface id and turns the incoming COM
 * pointer into a .NET object before assigning it.
 */
using System;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    class IPMSDataAttributeModifyValueImpl : IPMSDataAttributeModifyValue
    {
        private object pureInnerObject;

        public IPMSDataAttributeModifyValueImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// Null when the inner object lacks IDataAttributeModifyValue; both methods then throw a
        /// FailException that names the inner object's type.
        /// </summary>
        private IDataAttributeModifyValue IDataAttributeModifyValueRef => pureInnerObject as IDataAttributeModifyValue;

        /// <summary>
        /// Clears the value by forwarding to SetNoValue. It takes no arguments, so it fails only
        /// when the interface is missing or the inner object throws.
        /// </summary>
        void IPMSDataAttributeModifyValue.setNoValue()
        {
            Exception exc = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeModifyValue");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeModifyValue.setNoValue");
                }

                if (IDataAttributeModifyValueRef != null)
                {
                    IDataAttributeModifyValueRef.SetNoValue();
                }
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeModifyValueRef or IPMSDataAttributeModifyValueRef");
            }
            catch (Exception ex)
            {
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeModifyValue.setNoValue", exc);
                }
            }

            if (exc != null)
                throw exc;
        }


        /// <summary>
        /// The riid check happens before the pointer is wrapped, so an unexpected interface id
        /// fails without touching the inner object.
        /// </summary>
        void IPMSDataAttributeModifyValue.setValue(ref Guid riid, System.IntPtr pIDataAttributeValue)
        {
            Exception exc = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeModifyValue");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeModifyValue.setValue");

                }

                // Check interface version
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataAttributeValueGuid);

                // Wrapped with the type hint "unknown"; if the result is not an
                // IDataAttributeValue, the as cast assigns null to Value.
                object aIDataAttributeValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataAttributeValue, "unknown");
                if (IDataAttributeModifyValueRef != null) IDataAttributeModifyValueRef.Value = aIDataAttributeValue as IDataAttributeValue;
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeModifyValueRef or IPMSDataAttributeModifyValueRef");
            }
            catch (Exception ex)
            {
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeModifyValue.setValue", exc);
                }
            }

            if (exc != null)
                throw exc;
        }
    }

}
