/*
 * Adapts an external COM data source factory to the public IDataSourceFactory interface.
 * CreateDataSource passes the repository id and IPMSDataSourceGuid to createDataSource and wraps
 * the returned pointer as a managed IDataSource. Entry and exit logging for "IDataSourceFactory"
 * is switched by ComUtils.EntryExitLogging. Errors are translated by ComUtils.ParseException and
 * rethrown only after the exit log and pointer release.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using IPMSDataSourceFactory         = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataSourceFactory;
using IDataSourceFactory            = Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSourceFactory;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    //--------------------------------------------------------------------------------
    internal class IDataSourceFactoryImpl : 
          IDataSourceFactory 
    {
        //----------------------------------------------------------------------------
        private             object                              comExternObject;
        //----------------------------------------------------------------------------
        public                                                  IDataSourceFactoryImpl(
                object      passedObject
            ) 
        {
            comExternObject = passedObject;
            return;
        }
        //----------------------------------------------------------------------------
        private IPMSDataSourceFactory IPMSDataSourceFactoryRef
        {
            get
            {
                // Cast on every access rather than once, so each call re-checks the stored object.
                // A mismatch gives null and fails inside the caller's try block.
                return comExternObject as IPMSDataSourceFactory;
            }
        }

        #region IDataSourceFactory
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSource IDataSourceFactory.CreateDataSource(string repositoryId) 
        {
            Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSource _RV = null;
            IntPtr _rv = IntPtr.Zero;
            Exception __ex = null;
  /*<CS_CORELOG>*/bool __entryExitLogging = ComUtils.EntryExitLogging("IDataSourceFactory");
            try
            {
                if(__entryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,"IDataSourceFactory.CreateDataSource");
  /*</CS_CORELOG>*/

                IPMSDataSourceFactoryRef.createDataSource(repositoryId, ref ComUtils.IPMSDataSourceGuid, out _rv);
                // "CPMSDataSource" names the wrapper to build. If it is not an IDataSource the
                // method returns null, and _rv is released in finally either way.
                _RV = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(_rv, "CPMSDataSource") as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSource;

  /*<CS_CORELOG>*/}catch (Exception __exception){__ex = ComUtils.ParseException(__exception);}finally{if(__entryExitLogging)ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,"IDataSourceFactory.CreateDataSource",__ex);ComUtils.Release(_rv);}if( (null != __ex) )throw __ex;/*</CS_CORELOG>*/
            return _RV;

        }
        #endregion IDataSourceFactory
    }
}
