/*
 * Exposes one COM configuration repository object through five .NET interfaces: attribute,
 * attribute-value and data-object factories, the repository itself, and data dictionary access.
 * The constructor reads the COM class identifier from the registry and hands it to the base
 * wrapper, and the wrapped object is the inherited comExternObject, read through one private
 * as-cast accessor per COM interface. Each member runs the same sequence: optional entry logging,
 * the COM call, wrapping any returned interface pointer with PureDotnetWrapperFactory, exception
 * conversion through ComUtils.ParseException, exit logging and pointer release in finally, then
 * rethrow.
 */
using System;
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.DynamicWrapper.DotNetWrapper.DataRepository
{
    /// <summary>
    /// Marked invisible to COM, so the class is not exported as a COM type.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class PureDotnetConfigurationRepository : PureDotnetBaseWrapper, 
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory, 
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory, 
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory, 
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataRepository, 
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary
    {
        private Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory IPMSDataAttributeFactoryRef
        { 
            // Like every other accessor in this class, the as cast gives null when the COM object
            // lacks that interface, so the later call throws NullReferenceException inside a try
            // block and reaches the caller through ParseException.
            get { return this.comExternObject as Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory; }
        }

        #region IDataAttributeFactory Members

        /// <summary>
        /// Creates a data attribute on the COM side and returns it as a .NET IDataAttribute
        /// wrapper.
        /// </summary>
        IDataAttribute IDataAttributeFactory.CreateDataAttribute(uint tag, int pmsRepresentation, int dicomRepresentation, string objectType)
        {
            IDataAttribute retVal = null;
            IntPtr dataAttributePtr = IntPtr.Zero;
            Exception exceptionEncountered = null;
            bool logging = ComUtils.EntryExitLogging("IDataAttributeFactory");
            try
            {
                if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataAttributeFactory.CreateDataAttribute");

                // The uint tag is cast to int; in the default unchecked context the bits are kept,
                // so a tag of 0x80000000 arrives as -2147483648. The attribute GUID fixes which
                // interface is written to dataAttributePtr.
                IPMSDataAttributeFactoryRef.createDataAttribute((int)tag, pmsRepresentation, dicomRepresentation, objectType, ref ComUtils.IPMSDataAttributeGuid, ref dataAttributePtr);
                // The "CPMSDataAttribute" hint goes to the factory, and the as cast yields null
                // rather than throwing if the wrapper is not an IDataAttribute.
                retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(dataAttributePtr, "CPMSDataAttribute") as IDataAttribute;
            }
            catch (Exception ex)
            {
                exceptionEncountered = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataAttributeFactory.CreateDataAttribute", exceptionEncountered);
                // Released on every path; the pointer is still IntPtr.Zero when
                // createDataAttribute threw before filling it.
                ComUtils.Release(dataAttributePtr);
            }
            if (exceptionEncountered != null) throw exceptionEncountered;
            return retVal;
        }

        #endregion

        private Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory IPMSDataAttributeValueFactoryRef
        {
            get { return this.comExternObject as Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory; }
        }

        #region IDataAttributeValueFactory Members

        /// <summary>
        /// Takes the representation before the tag, the reverse of CreateDataAttribute, and passes
        /// them to the COM call in that same order with the tag cast to int.
        /// </summary>
        IDataAttributeValue IDataAttributeValueFactory.CreateDataAttributeValue(int pmsRepresentation, uint tag, string objectType)
        {
            IDataAttributeValue retVal = null;
            IntPtr dataAttributeValuePtr = IntPtr.Zero;
            Exception exceptionEncountered = null;
            bool logging = ComUtils.EntryExitLogging("IDataAttributeValueFactory");
            try
            {
                if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataAttributeValueFactory.CreateDataAttributeValue");

                IPMSDataAttributeValueFactoryRef.createDataAttributeValue(pmsRepresentation, (int)tag, objectType, ref ComUtils.IPMSDataAttributeValueGuid, ref dataAttributeValuePtr);
                // The factory receives "unknown" as the type hint here, unlike the attribute,
                // connection and dictionary calls, which name a class.
                retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(dataAttributeValuePtr, "unknown") as IDataAttributeValue;
            }
            catch (Exception ex)
            {
                exceptionEncountered = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataAttributeValueFactory.CreateDataAttributeValue", exceptionEncountered);
                // The raw pointer is released once the wrapper has been built, and also when
                // creation fails.
                ComUtils.Release(dataAttributeValuePtr);
            }
            if (exceptionEncountered != null) throw exceptionEncountered;
            return retVal;
        }

        #endregion

        private Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectFactory IPMSDataObjectFactoryRef
        {
            get { return this.comExternObject as Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectFactory; }
        }

        #region IDataObjectFactory Members

        /// <summary>
        /// Creates a data object of the given type string and returns it as an IDataObject wrapper.
        /// </summary>
        IDataObject IDataObjectFactory.CreateDataObject(string type)
        {
            IDataObject retVal = null;
            IntPtr dataObjectPtr = IntPtr.Zero;
            Exception exceptionEncountered = null;
            bool logging = ComUtils.EntryExitLogging("IDataObjectFactory");
            try
            {
                if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectFactory.CreateDataObject");

                // The type string is passed through unchanged; the GUID selects the data object
                // interface for dataObjectPtr.
                IPMSDataObjectFactoryRef.createDataObject(type, ref ComUtils.IPMSDataObjectGuid, ref dataObjectPtr);
                // Wrapped with the "unknown" hint and cast with as, so a non-matching wrapper
                // yields null.
                retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(dataObjectPtr, "unknown") as IDataObject;
            }
            catch (Exception ex)
            {
                exceptionEncountered = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectFactory.CreateDataObject", exceptionEncountered);
                ComUtils.Release(dataObjectPtr);
            }
            if (exceptionEncountered != null) throw exceptionEncountered;
            return retVal;
        }

        #endregion

        private Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataRepository IPMSDataRepositoryRef
        {
            get { return this.comExternObject as Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataRepository; }
        }

        #region IDataRepository Members

        /// <summary>
        /// Opens a repository connection and returns it wrapped as IDataRepositoryConnection.
        /// </summary>
        IDataRepositoryConnection IDataRepository.ConnectToRepository()
        {
            IDataRepositoryConnection retVal = null;
            IntPtr connectionPtr = IntPtr.Zero;
            Exception exceptionEncountered = null;
            bool logging = ComUtils.EntryExitLogging("IDataRepository");
            try
            {
                if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepository.ConnectToRepository");

                IPMSDataRepositoryRef.connectToRepository(ref ComUtils.IPMSDataRepositoryConnectionGuid, ref connectionPtr);
                // Wrapped with the "CPMSDataRepositoryConnection" hint; a wrapper of another type
                // gives null through the as cast.
                retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(connectionPtr, "CPMSDataRepositoryConnection") as IDataRepositoryConnection;
            }
            catch (Exception ex)
            {
                exceptionEncountered = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepository.ConnectToRepository", exceptionEncountered);
                ComUtils.Release(connectionPtr);
            }
            if (exceptionEncountered != null) throw exceptionEncountered;
            return retVal;
        }

        /// <summary>
        /// Hands a .NET data object to the COM repository's init call as an interface pointer.
        /// </summary>
        void IDataRepository.Init(IDataObject initializationData)
        {
            IntPtr initializationDataPtr = IntPtr.Zero;
            Exception exceptionEncountered = null;
            bool logging = ComUtils.EntryExitLogging("IDataRepository");
            try
            {
                if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepository.Init");

                // Builds the interface pointer for the data object GUID from the .NET object, and
                // init receives the same GUID with it.
                ComUtils.returnPureAsRequestedCOMInterface(initializationData, ComUtils.IPMSDataObjectGuid, ref initializationDataPtr);
                IPMSDataRepositoryRef.init(ref ComUtils.IPMSDataObjectGuid, initializationDataPtr);
            }
            catch (Exception ex)
            {
                exceptionEncountered = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepository.Init", exceptionEncountered);
                // Releases the pointer built for the call, whether init succeeded or threw.
                ComUtils.Release(initializationDataPtr);
            }
            if (exceptionEncountered != null) throw exceptionEncountered;
        }

        #endregion

        private Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary IPMSGetDataDictionaryRef
        {
            get { return this.comExternObject as Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary; }
        }

        #region IGetDataDictionary Members

        /// <summary>
        /// Each of the three DataDictionaryId properties makes its own getDataDictionaryId call,
        /// which returns version, issuer and modality together, and keeps only one of them, so
        /// reading all three costs three COM calls.
        /// </summary>
        string IGetDataDictionary.DataDictionaryIdVersion
        {
            get 
            {
                String retVal = "";
                String issuer;
                String modality;
                Exception exceptionEncountered = null;
                bool logging = ComUtils.EntryExitLogging("IGetDataDictionary");
                try
                {
                    if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IGetDataDictionary.DataDictionaryIdVersion");

                    // Version is the first out argument; issuer and modality are discarded.
                    IPMSGetDataDictionaryRef.getDataDictionaryId(out retVal, out issuer, out modality);
                }
                catch (Exception ex)
                {
                    exceptionEncountered = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IGetDataDictionary.DataDictionaryIdVersion", exceptionEncountered);
                }
                if (exceptionEncountered != null) throw exceptionEncountered;
                return retVal; 
            }
        }

        string IGetDataDictionary.DataDictionaryIdIssuer
        {
            get 
            {
                Exception exceptionEncountered = null;
                String version;
                String retVal = "";
                String modality;
                bool logging = ComUtils.EntryExitLogging("IGetDataDictionary");
                try
                {
                    if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IGetDataDictionary.DataDictionaryIdIssuer");

                    // Issuer is the second out argument; version and modality are discarded.
                    IPMSGetDataDictionaryRef.getDataDictionaryId(out version, out retVal, out modality);
                }
                catch (Exception ex)
                {
                    exceptionEncountered = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IGetDataDictionary.DataDictionaryIdIssuer", exceptionEncountered);
                }
                if (exceptionEncountered != null) throw exceptionEncountered;
                return retVal;
            }
        }

        string IGetDataDictionary.DataDictionaryIdModality
        {
            get 
            {
                Exception exceptionEncountered = null;
                String version;
                String issuer;
                String retVal = "";
                bool logging = ComUtils.EntryExitLogging("IGetDataDictionary");
                try
                {
                    if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IGetDataDictionary.DataDictionaryIdModality");

                    // Modality is the third out argument; version and issuer are discarded.
                    IPMSGetDataDictionaryRef.getDataDictionaryId(out version, out issuer, out retVal);
                }
                catch (Exception ex)
                {
                    exceptionEncountered = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IGetDataDictionary.DataDictionaryIdModality", exceptionEncountered);
                }
                if (exceptionEncountered != null) throw exceptionEncountered;
                return retVal;
            }
        }

        IDataDictionary IGetDataDictionary.Dictionary
        {
            get 
            {
                Exception exceptionEncountered = null;
                IDataDictionary retVal = null;
                IntPtr dictionaryPtr = IntPtr.Zero;
                bool logging = ComUtils.EntryExitLogging("IGetDataDictionary");
                try
                {
                    if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IGetDataDictionary.Dictionary");

                    // The dictionary GUID selects the interface written to dictionaryPtr, which is
                    // then wrapped with the "CPMSDataDictionary" hint.
                    IPMSGetDataDictionaryRef.getDictionary(ref ComUtils.IPMSDataDictionaryGuid, ref dictionaryPtr);
                    retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(dictionaryPtr, "CPMSDataDictionary") as IDataDictionary;
                }
                catch (Exception ex)
                {
                    exceptionEncountered = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IGetDataDictionary.Dictionary", exceptionEncountered);
                    // Released after wrapping, or while still IntPtr.Zero if getDictionary threw.
                    ComUtils.Release(dictionaryPtr);
                }
                if (exceptionEncountered != null) throw exceptionEncountered;
                return retVal;
            }
        }
        #endregion

        /// <summary>
        /// Fails construction unless the registry supplies a class identifier that
        /// SetDecoratedClassIdentifier accepts.
        /// </summary>
        public PureDotnetConfigurationRepository()
        {
            try
            {
                // Walks the nested keys read-only; OpenSubKey returns null for a missing key, so
                // the next call on it throws NullReferenceException and lands in the catch below.
                Microsoft.Win32.RegistryKey localMachineKey = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey softwareKey = localMachineKey.OpenSubKey("SOFTWARE", false);
                Microsoft.Win32.RegistryKey pmsKey = softwareKey.OpenSubKey("PMS", false);
                Microsoft.Win32.RegistryKey mipKey = pmsKey.OpenSubKey("MIP", false);
                Microsoft.Win32.RegistryKey configRepositoryKey = mipKey.OpenSubKey("ConfigRepository", false);
                // A missing value gives null, and a value that is not a string makes the cast
                // throw InvalidCastException.
                String valueString = (String)configRepositoryKey.GetValue("CLSID");
                SetDecoratedClassIdentifier(valueString);
                // Keys are closed innermost first once the identifier has been passed on.
                configRepositoryKey.Close();
                mipKey.Close();
                pmsKey.Close();
                softwareKey.Close();

            }
            catch (Exception e)
            {
                // Any failure in the lookup, including an exception from
                // SetDecoratedClassIdentifier, is logged at info level and rethrown as a plain
                // Exception that keeps the original as its inner exception.
                Zentevik.EvvaVex.Private.Base.Utilities.Logging.Log.LogInfo(Zentevik.EvvaVex.Private.Base.Utilities.Logging.LogEvent.Com, "Error accessing registry", e);
                throw new Exception("No CLSID registry entry for ConfigRepository", e);
            }
        }
    }
}
