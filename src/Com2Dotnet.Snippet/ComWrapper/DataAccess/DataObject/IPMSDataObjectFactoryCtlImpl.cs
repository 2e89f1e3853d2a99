/*
 * Lets COM callers read and replace the data object factory held by an inner
 * IDataObjectFactoryCtl. The getter returns the current factory as the COM interface named by
 * riid. The setter accepts only an IPMSDataObjectFactory pointer, wraps it as a .NET object and
 * assigns it to the inner property. Both use the shared logging and exception frame and raise
 * FailException when the inner object lacks the interface.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    internal class IPMSDataObjectFactoryCtlImpl : IPMSDataObjectFactoryCtl
    {
        private object pureInnerObject;
        public IPMSDataObjectFactoryCtlImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Recast with as on each access, so it is null rather than an exception when the inner
        /// object lacks IDataObjectFactoryCtl.
        /// </summary>
        private IDataObjectFactoryCtl IDataObjectFactoryCtlRef => this.pureInnerObject as IDataObjectFactoryCtl;

        void IPMSDataObjectFactoryCtl.getDataObjectFactory(ref System.Guid riid, out System.IntPtr ppIDataObjectFactory)
        {
            // Zeroed first so the out pointer has a defined value on every failure path.
            ppIDataObjectFactory = System.IntPtr.Zero;
            System.Exception retException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectFactoryCtl");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactoryCtl.getDataObjectFactory");
                object DataObjectFactory = null;
                //check compatibility in order to proceed
                if (IDataObjectFactoryCtlRef != null)
                {
                    DataObjectFactory = IDataObjectFactoryCtlRef.DataObjectFactory;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryCtlRef or IPMSDataObjectFactoryCtlRef");
                }
                // Reached only through the if branch. A null factory is passed on unchanged, and
                // the resulting pointer depends on returnPureAsRequestedCOMInterface.
                ComUtils.returnPureAsRequestedCOMInterface(DataObjectFactory, riid, ref ppIDataObjectFactory);
            }
            catch (System.Exception e)
            {
                retException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactoryCtl.getDataObjectFactory", retException);
            }
            if (retException != null) throw retException;
        }

        void IPMSDataObjectFactoryCtl.setDataObjectFactory(ref System.Guid riid, System.IntPtr pIDataObjectFactory)
        {
            System.Exception retException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectFactoryCtl");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactoryCtl.setDataObjectFactory");
                // Only the IPMSDataObjectFactory interface id is accepted; any other riid fails
                // before the pointer is wrapped.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectFactoryGuid);

                // Unlike the other wrappers shown, which pass "unknown", this call passes a
                // specific name to the wrapper factory.
                object passedObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObjectFactory, "CPMSDataObjectFactory");

                //check compatibility in order to proceed
                if (IDataObjectFactoryCtlRef != null)
                {
                    // A wrapper that is not an IDataObjectFactory is assigned as null because of
                    // the as cast.
                    IDataObjectFactoryCtlRef.DataObjectFactory = passedObject as IDataObjectFactory;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryCtlRef or IPMSDataObjectFactoryCtlRef");
                }
            }
            catch (System.Exception e)
            {
                retException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactoryCtl.setDataObjectFactory", retException);
            }
            if (retException != null) throw retException;
        }
    }
}
