using System;
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.DynamicWrapper.DotNetWrapper.DataRepository
{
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
            get { return this.comExternObject as Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory; }
        }

        #region IDataAttributeFactory Members

        IDataAttribute IDataAttributeFactory.CreateDataAttribute(uint tag, int pmsRepresentation, int dicomRepresentation, string objectType)
        {
            IDataAttribute retVal = null;
            IntPtr p = IntPtr.Zero;
            Exception exceptionEncountered = null;
            bool logging = ComUtils.EntryExitLogging("IDataAttributeFactory");
            try
            {
                if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataAttributeFactory.CreateDataAttribute");

                IPMSDataAttributeFactoryRef.createDataAttribute((int)tag, pmsRepresentation, dicomRepresentation, objectType, ref ComUtils.IPMSDataAttributeGuid, ref p);
                retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p, "CPMSDataAttribute") as IDataAttribute;
            }
            catch (Exception ex)
            {
                exceptionEncountered = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataAttributeFactory.CreateDataAttribute", exceptionEncountered);
                ComUtils.Release(p);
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

        IDataAttributeValue IDataAttributeValueFactory.CreateDataAttributeValue(int pmsRepresentation, uint tag, string objectType)
        {
            IDataAttributeValue retVal = null;
            IntPtr p = IntPtr.Zero;
            Exception exceptionEncountered = null;
            bool logging = ComUtils.EntryExitLogging("IDataAttributeValueFactory");
            try
            {
                if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataAttributeValueFactory.CreateDataAttributeValue");

                IPMSDataAttributeValueFactoryRef.createDataAttributeValue(pmsRepresentation, (int)tag, objectType, ref ComUtils.IPMSDataAttributeValueGuid, ref p);
                retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p, "unknown") as IDataAttributeValue;
            }
            catch (Exception ex)
            {
                exceptionEncountered = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataAttributeValueFactory.CreateDataAttributeValue", exceptionEncountered);
                ComUtils.Release(p);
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

        IDataObject IDataObjectFactory.CreateDataObject(string type)
        {
            IDataObject retVal = null;
            IntPtr p = IntPtr.Zero;
            Exception exceptionEncountered = null;
            bool logging = ComUtils.EntryExitLogging("IDataObjectFactory");
            try
            {
                if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectFactory.CreateDataObject");

                IPMSDataObjectFactoryRef.createDataObject(type, ref ComUtils.IPMSDataObjectGuid, ref p);
                retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p, "unknown") as IDataObject;
            }
            catch (Exception ex)
            {
                exceptionEncountered = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectFactory.CreateDataObject", exceptionEncountered);
                ComUtils.Release(p);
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

        IDataRepositoryConnection IDataRepository.ConnectToRepository()
        {
            IDataRepositoryConnection retVal = null;
            IntPtr p = IntPtr.Zero;
            Exception exceptionEncountered = null;
            bool logging = ComUtils.EntryExitLogging("IDataRepository");
            try
            {
                if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepository.ConnectToRepository");

                IPMSDataRepositoryRef.connectToRepository(ref ComUtils.IPMSDataRepositoryConnectionGuid, ref p);
                retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p, "CPMSDataRepositoryConnection") as IDataRepositoryConnection;
            }
            catch (Exception ex)
            {
                exceptionEncountered = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepository.ConnectToRepository", exceptionEncountered);
                ComUtils.Release(p);
            }
            if (exceptionEncountered != null) throw exceptionEncountered;
            return retVal;
        }

        void IDataRepository.Init(IDataObject initializationData)
        {
            IntPtr p = IntPtr.Zero;
            Exception exceptionEncountered = null;
            bool logging = ComUtils.EntryExitLogging("IDataRepository");
            try
            {
                if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepository.Init");

                ComUtils.returnPureAsRequestedCOMInterface(initializationData, ComUtils.IPMSDataObjectGuid, ref p);
                IPMSDataRepositoryRef.init(ref ComUtils.IPMSDataObjectGuid, p);
            }
            catch (Exception ex)
            {
                exceptionEncountered = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepository.Init", exceptionEncountered);
                ComUtils.Release(p);
            }
            if (exceptionEncountered != null) throw exceptionEncountered;
        }

        #endregion

        private Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary IPMSGetDataDictionaryRef
        {
            get { return this.comExternObject as Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary; }
        }

        #region IGetDataDictionary Members

        string IGetDataDictionary.DataDictionaryIdVersion
        {
            get 
            {
                String retVal = "";
                String i;
                String m;
                Exception exceptionEncountered = null;
                bool logging = ComUtils.EntryExitLogging("IGetDataDictionary");
                try
                {
                    if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IGetDataDictionary.DataDictionaryIdVersion");

                    IPMSGetDataDictionaryRef.getDataDictionaryId(out retVal, out i, out m);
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
                String v;
                String retVal = "";
                String m;
                bool logging = ComUtils.EntryExitLogging("IGetDataDictionary");
                try
                {
                    if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IGetDataDictionary.DataDictionaryIdIssuer");

                    IPMSGetDataDictionaryRef.getDataDictionaryId(out v, out retVal, out m);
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
                String v;
                String i;
                String retVal = "";
                bool logging = ComUtils.EntryExitLogging("IGetDataDictionary");
                try
                {
                    if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IGetDataDictionary.DataDictionaryIdModality");

                    IPMSGetDataDictionaryRef.getDataDictionaryId(out v, out i, out retVal);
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
                IntPtr p = IntPtr.Zero;
                bool logging = ComUtils.EntryExitLogging("IGetDataDictionary");
                try
                {
                    if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IGetDataDictionary.Dictionary");

                    IPMSGetDataDictionaryRef.getDictionary(ref ComUtils.IPMSDataDictionaryGuid, ref p);
                    retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p, "CPMSDataDictionary") as IDataDictionary;
                }
                catch (Exception ex)
                {
                    exceptionEncountered = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IGetDataDictionary.Dictionary", exceptionEncountered);
                    ComUtils.Release(p);
                }
                if (exceptionEncountered != null) throw exceptionEncountered;
                return retVal;
            }
        }
        #endregion

        public PureDotnetConfigurationRepository()
        {
            try
            {
                Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey r1 = k.OpenSubKey("SOFTWARE", false);
                Microsoft.Win32.RegistryKey r2 = r1.OpenSubKey("PMS", false);
                Microsoft.Win32.RegistryKey r3 = r2.OpenSubKey("MIP", false);
                Microsoft.Win32.RegistryKey r4 = r3.OpenSubKey("ConfigRepository", false);
                String valueString = (String)r4.GetValue("CLSID");
                SetDecoratedClassIdentifier(valueString);
                r4.Close();
                r3.Close();
                r2.Close();
                r1.Close();

            }
            catch (Exception e)
            {
                Zentevik.EvvaVex.Private.Base.Utilities.Logging.Log.LogInfo(Zentevik.EvvaVex.Private.Base.Utilities.Logging.LogEvent.Com, "Error accessing registry", e);
                throw new Exception("No CLSID registry entry for ConfigRepository", e);
            }
        }
    }
}
