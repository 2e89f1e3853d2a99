/*
 * Wraps a .NET IDataDictionaryFactory so COM callers can create data dictionaries, either
 * standalone from a directory and file name or as an extension of a parent dictionary passed in as
 * a COM pointer. Both methods check the requested interface IDs before doing any work, call the
 * factory, and marshal the new dictionary back for the requested interface. Exceptions are
 * converted by ComUtils.ParseException, logged at exit, and rethrown afterwards.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.InformationModels
{
    /**
     * @copydoc IPMSDataDictionaryFactory
     */
    [ComVisible(true)]
    internal class IPMSDataDictionaryFactoryImpl : IPMSDataDictionaryFactory
    {
        /// <summary>
        /// Held as object; whether it supports IDataDictionaryFactory is checked on each call
        /// through the as-cast below.
        /// </summary>
        private object pureInnerObject;

        public IPMSDataDictionaryFactoryImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }


        /// <summary>
        /// Null when the wrapped object is not a factory, which both methods turn into a
        /// FailException.
        /// </summary>
        private IDataDictionaryFactory IDataDictionaryFactoryRef
        {
            get
            {
                return pureInnerObject as IDataDictionaryFactory;
            }
        }

        void IPMSDataDictionaryFactory.createDataDictionary(string directoryName, string fileName, ref Guid riid, out IntPtr ppIDataObjectDictionary)
        {
            ppIDataObjectDictionary = IntPtr.Zero;

            Exception lException = null;
            bool lIsLogging = ComUtils.EntryExitLogging("IPMSDataDictionaryFactory");

            try
            {

                if (lIsLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionaryFactory.createDataDictionary");
                }

                // The GUID check comes first, so a request for any interface other than
                // IPMSDataDictionaryGuid fails before any dictionary is created from the files.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataDictionaryGuid);

                object result = null;

                if (this.IDataDictionaryFactoryRef != null)
                {
                    result = IDataDictionaryFactoryRef.CreateDataDictionary(directoryName, fileName);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName
                                    + " does not support interfaces IDataDictionaryFactory");

                }

                // Marshals for the caller's riid, which the check above has already tied to the
                // data dictionary interface.
                ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataObjectDictionary);

            }
            catch (Exception ex)
            {
                // handle exception
                lException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (lIsLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionaryFactory.createDataDictionary", lException);
                }
            }
            if (lException != null) throw lException;
        }

        void IPMSDataDictionaryFactory.createExtendedDataDictionary(string directoryName, string fileName, ref Guid riid1, IntPtr pIDataObjectDictionary, ref Guid riid2, out IntPtr ppIDataObjectDictionary)
        {
            ppIDataObjectDictionary = IntPtr.Zero;

            Exception lException = null;
            bool lIsLogging = ComUtils.EntryExitLogging("IPMSDataDictionaryFactory");

            try
            {

                if (lIsLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionaryFactory.createExtendedDataDictionary");
                }

                // Both the incoming parent's riid1 and the outgoing riid2 must name the data
                // dictionary interface, and either mismatch aborts before the parent pointer is
                // used.
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataDictionaryGuid);
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSDataDictionaryGuid);

                // Turns the incoming COM pointer into its .NET counterpart. This runs before the
                // factory check, so the conversion happens even when the wrapped object turns out
                // not to be a factory.
                object parent = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObjectDictionary, "CPMSDataDictionary");

                object result = null;

                if (this.IDataDictionaryFactoryRef != null)
                {
                    // The as-cast passes null as the parent if the converted object does not
                    // implement IDataDictionary; no exception is raised here in that case.
                    result = IDataDictionaryFactoryRef.CreateExtendedDataDictionary(parent as IDataDictionary, directoryName, fileName);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName
                                    + " does not support interfaces IDataDictionaryFactory");
                }

                ComUtils.returnPureAsRequestedCOMInterface(result, riid2, ref ppIDataObjectDictionary);

            }
            catch (Exception ex)
            {
                // handle exception
                lException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (lIsLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionaryFactory.createExtendedDataDictionary", lException);
                }
            }
            // Rethrown only after the finally block has logged the exit together with the
            // exception.
            if (lException != null) throw lException;
        }
    }
}
