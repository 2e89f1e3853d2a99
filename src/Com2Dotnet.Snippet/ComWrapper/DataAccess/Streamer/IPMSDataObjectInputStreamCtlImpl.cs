/*
 * Exposes a .NET data-object input-stream control object to COM callers through
 * IPMSDataObjectInputStreamCtl, forwarding its data object factory and dictionary properties. Each
 * method follows one pattern: read the logging switch, log entry, cast the wrapped object to
 * IDataObjectInputStreamCtl, then either read the property and hand it back as the COM interface
 * named by riid, or wrap the incoming COM pointer as a .NET object and assign it. Any exception is
 * converted by ComUtils.ParseException, recorded in the exit log, and rethrown only after the
 * finally block has run. The wrapped object is set once in the constructor and shared by all four
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Streamer
{
    /// <summary>
    /// IPMSDataObjectInputStreamCtl interface implementation.
    /// </summary>
   [ClassInterface(ClassInterfaceType.None),
    ComVisible(true)]
    class IPMSDataObjectInputStreamCtlImpl : IPMSDataObjectInputStreamCtl
    {
        /// <summary>
        /// pure inner object reference.
        /// </summary>
        private object pureInnerObject = null;

        /// <summary>
        /// The only constructor. Recevies an object that will be wrapped.
        /// </summary>
        /// <param name="passedObject">The object to be wrapped.</param>
        public IPMSDataObjectInputStreamCtlImpl(object passedObject)
        {
            // The object is stored as given, with no check that it implements
            // IDataObjectInputStreamCtl, so a mismatch only shows up when a method is called and
            // throws FailException.
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// Casts the wrapped object again on every access and yields null when it does not
        /// implement IDataObjectInputStreamCtl; each method tests this before using it.
        /// </summary>
        private IDataObjectInputStreamCtl IDataObjectInputStreamCtlRef
        {
            get{return pureInnerObject as IDataObjectInputStreamCtl;}
        }

        void IPMSDataObjectInputStreamCtl.getDataObjectFactory(ref Guid riid, out IntPtr ppIDataObjectFactory)
        {
            // The out pointer starts as zero, so a call that fails before
            // ComUtils.returnPureAsRequestedCOMInterface writes it leaves a zero pointer.
            ppIDataObjectFactory = IntPtr.Zero;
            Exception toThrowException = null;
            // The switch is read once, keyed by the interface name, so entry and exit logging are
            // either both done or both skipped for this call.
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectInputStreamCtl");
            try
            { 
                if(logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStreamCtl.getDataObjectFactory");

                object retVal = null;
                if (IDataObjectInputStreamCtlRef != null)
                {
                    retVal = IDataObjectInputStreamCtlRef.DataObjectFactory;
                }
                else
                {
                    // Reached when the wrapped object lacks the .NET interface; this FailException
                    // is caught below and converted like any other error.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectInputStreamCtlRef" + " or " + "IPMSDataObjectInputStreamCtlRef");
                }
                // Converts the .NET factory into the COM interface identified by riid and writes
                // it to the out pointer.
                ComUtils.returnPureAsRequestedCOMInterface(retVal, riid, ref ppIDataObjectFactory);
            }
            catch (Exception e)
            {
                // The converted exception is held rather than thrown here, so the finally block
                // can pass it to LogExit first.
                toThrowException = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                    GetType().Name, 
                                    "IPMSDataObjectInputStreamCtl.getDataObjectFactory", 
                                    toThrowException);
                
            }
            // Rethrowing after finally means the exit log already records the failure; a null here
            // means success.
            if (toThrowException != null)
                throw (toThrowException);
        }

        void IPMSDataObjectInputStreamCtl.setDataObjectFactory(ref Guid riid, IntPtr pIDataObjectFactory) 
        {
            Exception toThrowException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectInputStreamCtl");
            try
            { 
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStreamCtl.setDataObjectFactory");
                
                // The caller's riid is checked against ComUtils.IPMSDataObjectFactoryGuid before
                // the pointer is touched.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectFactoryGuid);
                // Wraps the incoming COM pointer as a .NET object under the CPMSDataObjectFactory
                // name so it can be handed to the .NET setter.
                object retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObjectFactory,
                                                                                 "CPMSDataObjectFactory");

                if (IDataObjectInputStreamCtlRef != null)
                {
                    // The as cast assigns null when the wrapper does not implement
                    // IDataObjectFactory, rather than throwing.
                    IDataObjectInputStreamCtlRef.DataObjectFactory = retVal as Public.Interfaces.DataAccess.DataObject.IDataObjectFactory;
                }
                else
                {
                    // Reached only after the GUID check and the wrapping have succeeded, so an
                    // unsupported wrapped object is reported last.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectInputStreamCtlRef" + " or " + "IPMSDataObjectInputStreamCtlRef");
                }
            }
            catch (Exception e)
            {
                toThrowException = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                    GetType().Name, 
                                    "IPMSDataObjectInputStreamCtl.setDataObjectFactory", 
                                    toThrowException);
                
            }
            if (toThrowException != null)
                throw (toThrowException);
        }

        /// <summary>
        /// Same shape as getDataObjectFactory, but returns the Dictionary property; riid chooses
        /// the COM interface the dictionary is returned as.
        /// </summary>
        void IPMSDataObjectInputStreamCtl.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
        {
            ppIDataDictionary = IntPtr.Zero;
            Exception toThrowException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectInputStreamCtl");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStreamCtl.getDictionary");

                object retVal = null;
                if (IDataObjectInputStreamCtlRef != null)
                {
                    retVal = IDataObjectInputStreamCtlRef.Dictionary;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectInputStreamCtlRef" + " or " + "IPMSDataObjectInputStreamCtlRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(retVal, riid, ref ppIDataDictionary);
            }
            catch (Exception e)
            {
                toThrowException = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                    GetType().Name,
                                    "IPMSDataObjectInputStreamCtl.getDictionary",
                                    toThrowException);

            }
            if (toThrowException != null)
                throw (toThrowException);
        }

        void IPMSDataObjectInputStreamCtl.setDictionary(ref Guid riid, IntPtr pIDataDictionary)
        {
            Exception toThrowException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectInputStreamCtl");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStreamCtl.setDictionary");

                // riid is checked against ComUtils.IPMSDataDictionaryGuid, and the pointer is then
                // wrapped under the CPMSDataDictionary name.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataDictionaryGuid);
                object retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataDictionary, "CPMSDataDictionary");

                if (IDataObjectInputStreamCtlRef != null)
                {
                    // As with the factory setter, a wrapper that is not an IDataDictionary is
                    // assigned as null.
                    IDataObjectInputStreamCtlRef.Dictionary = retVal as Public.Interfaces.DataAccess.InformationModels.IDataDictionary;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectInputStreamCtlRef" + " or " + "IPMSDataObjectInputStreamCtlRef");
                }
            }
            catch (Exception e)
            {
                toThrowException = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                    GetType().Name,
                                    "IPMSDataObjectInputStreamCtl.setDictionary",
                                    toThrowException);

            }
            if (toThrowException != null)
                throw (toThrowException);
        }
    }
}
