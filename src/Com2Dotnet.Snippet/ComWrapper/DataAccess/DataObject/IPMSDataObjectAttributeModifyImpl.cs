/*
 * Presents an inner object's IDataObjectAttributeModify implementation to COM callers as
 * IPMSDataObjectAttributeModify, forwarding attribute writes inside the same logging,
 * exception-conversion and late-rethrow frame used by the other wrappers. Tags arrive as signed
 * ints and are reinterpreted as uint before forwarding. Attribute values arrive as COM pointers
 * and are wrapped as .NET objects before the inner call.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    internal class IPMSDataObjectAttributeModifyImpl : IPMSDataObjectAttributeModify
    {
        private object pureInnerObject;
        public IPMSDataObjectAttributeModifyImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// The as cast yields null when the inner object lacks IDataObjectAttributeModify, which
        /// sends both methods into their FailException branch.
        /// </summary>
        private IDataObjectAttributeModify IDataObjectAttributeModifyRef => this.pureInnerObject as IDataObjectAttributeModify;

        void IPMSDataObjectAttributeModify.setAttributeNoValue(int dataAttributeTag, int pmsRepresentation, int dicomRepresentation)
        {
            System.Exception retException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectAttributeModify");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectAttributeModify.setAttributeNoValue");

                //check compatibility in order to proceed
                if (IDataObjectAttributeModifyRef != null)
                {
                    // Under default unchecked arithmetic the (uint) cast keeps the bit pattern, so
                    // a tag of -2147483648 arrives as 0x80000000 instead of failing.
                    this.IDataObjectAttributeModifyRef.SetAttributeNoValue((uint)dataAttributeTag, pmsRepresentation, dicomRepresentation);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectAttributeModifyRef or IPMSDataObjectAttributeModifyRef");
                }
            }
            catch (System.Exception e)
            {
                retException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectAttributeModify.setAttributeNoValue", retException);
            }
            if (retException != null) throw retException;
        }

        void IPMSDataObjectAttributeModify.setAttributeValue(int dataAttributeTag, int pmsRepresentation, int dicomRepresentation, ref System.Guid riid, System.IntPtr pIDataAttributeValue)
        {
            System.Exception retException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectAttributeModify");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectAttributeModify.setAttributeValue");
                // Only the IPMSDataAttributeValue interface id is accepted for the value pointer;
                // any other riid ends the call before the pointer is wrapped.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataAttributeValueGuid);

                // A wrapper that is not an IDataAttributeValue reaches SetAttributeValue as null
                // because of the as cast below.
                object passedObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataAttributeValue, "unknown");

                //check compatibility in order to proceed
                if (IDataObjectAttributeModifyRef != null)
                {
                    this.IDataObjectAttributeModifyRef.SetAttributeValue((uint)dataAttributeTag, pmsRepresentation, dicomRepresentation, passedObject as IDataAttributeValue);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectAttributeModifyRef or IPMSDataObjectAttributeModifyRef");
                }
            }
            catch (System.Exception e)
            {
                retException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectAttributeModify.setAttributeValue", retException);
            }
            if (retException != null) throw retException;
        }
    }
}
