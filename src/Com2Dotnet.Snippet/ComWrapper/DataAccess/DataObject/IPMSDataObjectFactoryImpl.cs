/*
 * Lets COM callers create data objects by type name through an inner IDataObjectFactory, returning
 * each new object as the COM interface the caller names by riid, inside the shared logging and
 * exception-conversion frame.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    internal class IPMSDataObjectFactoryImpl : IPMSDataObjectFactory
    {
        private object pureInnerObject;
        public IPMSDataObjectFactoryImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        private IDataObjectFactory IDataObjectFactoryRef => this.pureInnerObject as IDataObjectFactory;

        void IPMSDataObjectFactory.createDataObject(string type, ref System.Guid riid, ref System.IntPtr ppIDataObject)
        {
            // Passed by ref but cleared at once, so any incoming value is ignored and the caller
            // gets zero on failure.
            ppIDataObject = System.IntPtr.Zero;
            System.Exception retException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject");
                object DataObject = null;
                //check compatibility in order to proceed
                if (IDataObjectFactoryRef != null)
                {
                    // The type string is passed through unchecked, and a null result is not turned
                    // into an error here but handed to returnPureAsRequestedCOMInterface.
                    DataObject = IDataObjectFactoryRef.CreateDataObject(type);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(DataObject, riid, ref ppIDataObject);
            }
            catch (System.Exception e)
            {
                retException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject", retException);
            }
            // Rethrown only after the exit log, matching the other wrappers.
            if (retException != null) throw retException;
        }
    }
}
