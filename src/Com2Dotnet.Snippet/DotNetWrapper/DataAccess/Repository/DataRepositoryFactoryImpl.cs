using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;using System;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    /// <summary>
    /// Wrapper class for Interface - 'IDataRepositoryFactory'
    /// This interface is provided by the service provider and supplies access to the RepositoryFactory class. 
    /// </summary> 
    internal class IDataRepositoryFactoryImpl : IDataRepositoryFactory
    {
        /// <summary>
        /// External object that is being wrapped.
        /// </summary>
        private Object comExternObject = null;
        public IDataRepositoryFactoryImpl(Object passedObject)
        {
            comExternObject = passedObject;
        }
        /// <summary>
        /// Method returns a COM interface IPMSDataRepositoryFactory.
        /// </summary>
        private IPMSDataRepositoryFactory IPMSDataRepositoryFactoryRef
        {
            // Yields null when the wrapped object does not implement IPMSDataRepositoryFactory.
            // The call below then fails inside the try and surfaces through ParseException.
            get { return comExternObject as IPMSDataRepositoryFactory; }
        }
        /// <summary>
        /// This method creates a DataRepository object based on the passed repositoryId 
        /// </summary>
        IDataRepository IDataRepositoryFactory.CreateDataRepository(System.String repositoryId)
        {
            Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataRepository returnValue = null;
            IntPtr repositoryPointer = IntPtr.Zero;
            Exception exceptionParsed = null;

            bool entryExitInd = ComUtils.EntryExitLogging("IDataRepositoryFactory");

            try
            {
                if (entryExitInd)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryFactory.CreateDataRepository");
                }

                // repositoryPointer stays IntPtr.Zero unless the COM call fills it. The finally
                // block releases it on every path, after the wrapper has been built from it.
                IPMSDataRepositoryFactoryRef.createDataRepository(repositoryId, ref ComUtils.IPMSDataRepositoryGuid, out repositoryPointer);

                returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(repositoryPointer, "CPMSDataRepository") as IDataRepository;
            }
            catch (Exception e)
            {
                exceptionParsed = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitInd)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryFactory.CreateDataRepository", exceptionParsed);
                }
                ComUtils.Release(repositoryPointer);
            }
            // The exception is rethrown only after the finally block, so the exit log and the
            // release happen before the caller sees the parsed exception.
            if (exceptionParsed != null)
            {
                throw exceptionParsed;
            }
            return returnValue;
        }
    }
}
