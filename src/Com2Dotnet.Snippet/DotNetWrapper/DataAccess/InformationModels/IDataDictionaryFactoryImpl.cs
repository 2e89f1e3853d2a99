/*
 * Creates data dictionary objects through the IPMSDataDictionaryFactory view of a stored object
 * and hands them back as public IDataDictionary wrappers. CreateDataDictionary passes a directory
 * and a file name. CreateExtendedDataDictionary first turns the given base dictionary into a raw
 * COM pointer as well. In both, the factory returns a raw pointer that PureDotnetWrapperFactory
 * wraps under "CPMSDataDictionary" and that is released in finally. Any exception is converted by
 * ComUtils.ParseException, logged on exit and thrown afterwards.
 */
using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.InformationModels
{
    # region Class - IDataDictionaryFactoryImpl

    /// <summary>
    /// This interface is used to create instances of Data Dictionary objects.
    /// 
    /// [PMS_INTERFACE]
    /// [IDL_NAME: IPMSDataDictionaryFactory]
    /// </summary>
    internal class IDataDictionaryFactoryImpl : Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataDictionaryFactory
    {
        private object comExternObject;
        /// <summary>
        /// Cache for the cast of comExternObject, filled on first use of
        /// IPMSDataDictionaryFactoryRef.
        /// </summary>
        private IPMSDataDictionaryFactory innerAsDataDictionaryFactory = null;
        
        private IPMSDataDictionaryFactory IPMSDataDictionaryFactoryRef
        {
            get
            {
                // The cast runs only while the cache is null, so a successful cast happens once.
                // If the object is not an IPMSDataDictionaryFactory, the cast gives null and is
                // tried again on every access.
                if (this.innerAsDataDictionaryFactory == null)
                {
                    this.innerAsDataDictionaryFactory = this.comExternObject as IPMSDataDictionaryFactory;
                }

                return this.innerAsDataDictionaryFactory;
            }
        }
 

        #region Constructors

        public IDataDictionaryFactoryImpl(object passedObject)
        {
            this.comExternObject = passedObject;
        }

        #endregion

        #region IDataDictionaryFactory Members

        Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataDictionary Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataDictionaryFactory.CreateDataDictionary(string directoryName, string fileName)
        {
            Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataDictionary outObject = null;
            
            // Starts as IntPtr.Zero so Release in finally has a defined argument when
            // createDataDictionary fails before writing it.
            IntPtr outPtr = IntPtr.Zero;
            
            Exception myException = null;
            
            bool entryExitLogging = ComUtils.EntryExitLogging("IDataDictionaryFactory");

            try
            {
                #region Debugger Entry Trace
                
                if (entryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDictionaryFactory.CreateDataDictionary");

                #endregion

                this.IPMSDataDictionaryFactoryRef.createDataDictionary(directoryName, fileName, ref ComUtils.IPMSDataDictionaryGuid, out outPtr);
                // The as cast leaves outObject null if the wrapper built for the pointer is not an
                // IDataDictionary.
                outObject = Framework.PureDotnetWrapperFactory.GetPureDotnetWrapperFor(outPtr, "CPMSDataDictionary") as Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataDictionary;
            }
            catch (Exception ex)
            {
                #region Throw Exception back

                myException = ComUtils.ParseException(ex);

                #endregion
            }
            finally
            {
                #region Exit Debug trace

                if (entryExitLogging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataDictionaryFactory.CreateDataDictionary", myException);
                
                #endregion

                // Runs after LogExit on every path, success or failure, and after the wrapper has
                // been built from outPtr.
                ComUtils.Release(outPtr);
            }

            //Rethrow outside
            if (myException != null)
            {
                throw myException;
            }
            
            return outObject;
        }


        Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataDictionary Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataDictionaryFactory.CreateExtendedDataDictionary(Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataDictionary baseDictionary, string directoryName, string fileName)
        {
            Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataDictionary outObject = null;
            
            IntPtr outPtr = IntPtr.Zero;
            IntPtr baseDictionaryPtr = IntPtr.Zero;
            
            Exception myException = null;
            
            bool entryExitLogging = ComUtils.EntryExitLogging("IDataDictionaryFactory");

            try
            {
                #region Debugger Entry Trace

                if (entryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDictionaryFactory.CreateExtendedDataDictionary");

                #endregion

                // The base dictionary is converted into a pointer for the IPMSDataDictionaryGuid
                // interface and written into baseDictionaryPtr before the factory is called,
                // because createExtendedDataDictionary takes the base as a raw pointer.
                ComUtils.returnPureAsRequestedCOMInterface(baseDictionary, ComUtils.IPMSDataDictionaryGuid, ref baseDictionaryPtr);
                // The same GUID is passed twice, once next to baseDictionaryPtr and once next to
                // outPtr, where the new dictionary is returned.
                IPMSDataDictionaryFactoryRef.createExtendedDataDictionary(directoryName, fileName, ref ComUtils.IPMSDataDictionaryGuid, baseDictionaryPtr, ref ComUtils.IPMSDataDictionaryGuid, out outPtr);
                outObject = Framework.PureDotnetWrapperFactory.GetPureDotnetWrapperFor(outPtr, "CPMSDataDictionary") as Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataDictionary;
            }
            catch (Exception ex)
            {
                #region Throw Exception back

                myException = ComUtils.ParseException(ex);

                #endregion
            }
            finally
            {
                #region Exit Debug trace

                if (entryExitLogging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataDictionaryFactory.CreateExtendedDataDictionary", myException);
                
                #endregion
                
                // Released after the wrapper has been built and after the exit log, on success and
                // failure alike.
                ComUtils.Release(outPtr);
            }

            //Rethrow outside
            if (myException != null)
            {
                throw myException;
            } 
            
            // Null only when the wrapper was not an IDataDictionary; any failure throws above
            // instead.
            return outObject;
        }                                                
        #endregion
    }

    #endregion
}
