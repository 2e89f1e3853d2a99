/*
 * Wraps a COM data-repository object behind the .NET IDataRepository interface and turns each call
 * into a call on IPMSDataRepository. Interface pointers that cross the boundary are requested by
 * interface GUID and are produced or wrapped through ComUtils and PureDotnetWrapperFactory. They
 * are released in finally once the call ends. Errors are converted by ComUtils.ParseException,
 * logged on exit and rethrown after logging.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;using System;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    /// <summary>
    /// Wrapper class for Interface - 'IDataRepository'
    /// This interface contains methods that allow the caller to  to initialize the repository, connect to the repository in order to do updates.
    /// </summary> 
    internal class IDataRepositoryImpl : IDataRepository
    {
        /// <summary>
        /// External object that is being wrapped.
        /// </summary>
        private Object comExternObject = null;
        public IDataRepositoryImpl(Object passedObject)
        {
            comExternObject = passedObject;
        }
        /// <summary>
        /// Method returns a COM interface IPMSDataRepository.
        /// </summary>
        private IPMSDataRepository IPMSDataRepositoryRef
        {
            // The as cast yields null when the wrapped object does not implement
            // IPMSDataRepository. The methods below would then throw a NullReferenceException
            // inside their try blocks, and it is parsed and rethrown like any other error.
            get { return comExternObject as IPMSDataRepository; }
        }
        /// <summary>
        /// This method connects to an existing repository.
        /// </summary>
        IDataRepositoryConnection IDataRepository.ConnectToRepository()
        {
            Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataRepositoryConnection returnValue = null;
            IntPtr connectionPointer = IntPtr.Zero;
            Exception exceptionParsed = null;

            bool entryExitInd = ComUtils.EntryExitLogging("IDataRepository");

            try
            {
                if (entryExitInd)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepository.ConnectToRepository");
                }

                // The connection GUID is passed by ref to say which interface connectToRepository
                // should write into connectionPointer.
                IPMSDataRepositoryRef.connectToRepository(ref ComUtils.IPMSDataRepositoryConnectionGuid, ref connectionPointer);

                // The factory chooses the wrapper by the class-name string. The as cast returns
                // null rather than throwing if that wrapper does not implement
                // IDataRepositoryConnection.
                returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(connectionPointer, "CPMSDataRepositoryConnection") as IDataRepositoryConnection;
            }
            catch (Exception e)
            {
                exceptionParsed = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitInd)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepository.ConnectToRepository", exceptionParsed);
                }
                // The raw pointer from connectToRepository is released on success and failure
                // alike, and it is not touched again after this point.
                ComUtils.Release(connectionPointer);
            }
            if (exceptionParsed != null)
            {
                throw exceptionParsed;
            }
            // Reached only when no exception was parsed, so a null result here comes from the as
            // cast and not from a failed call.
            return returnValue;
        }
        /// <summary>
        /// This method initializes the DataRepository object.
        /// </summary>
        void IDataRepository.Init(IDataObject initializationData)
        {
            IntPtr initializationDataPointer = IntPtr.Zero;
            Exception exceptionParsed = null;

            bool entryExitInd = ComUtils.EntryExitLogging("IDataRepository");

            try
            {
                if (entryExitInd)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepository.Init");
                }

                // The .NET data object is turned into a COM pointer for the IPMSDataObject
                // interface so that it can cross to the COM side.
                ComUtils.returnPureAsRequestedCOMInterface(initializationData, ComUtils.IPMSDataObjectGuid, ref initializationDataPointer);

                // The same GUID used to produce the pointer is passed again so that init knows
                // which interface the pointer carries.
                IPMSDataRepositoryRef.init(ref ComUtils.IPMSDataObjectGuid, initializationDataPointer);
            }
            catch (Exception e)
            {
                exceptionParsed = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitInd)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepository.Init", exceptionParsed);
                }
                // The pointer made for the call is released whether init succeeded or failed, so
                // it does not outlive this method.
                ComUtils.Release(initializationDataPointer);
            }
            if (exceptionParsed != null)
            {
                throw exceptionParsed;
            }
        }
    }
}
