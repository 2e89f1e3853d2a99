/*
 * Adapts an external COM data source to the public IDataSource interface. ConnectToSource requests
 * IPMSDataSourceConnectionGuid and wraps the result as an IDataSourceConnection, which
 * IDataSourceConnectionImpl's pull methods can then serve. Init converts a managed IDataObject to
 * a pointer for IPMSDataObjectGuid and passes it to init. Every pointer is released in finally.
 * Failures are translated by ComUtils.ParseException and rethrown after logging.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using IPMSDataSource                = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataSource;
using IDataObject                   = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject;
using IDataSource                   = Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSource;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    //--------------------------------------------------------------------------------
    internal class IDataSourceImpl : 
          IDataSource 
    {
        //----------------------------------------------------------------------------
        private             object                              comExternObject;
        //----------------------------------------------------------------------------
        public                                                  IDataSourceImpl(
                object      passedObject
            ) 
        {
            comExternObject = passedObject;
            return;
        }
        //----------------------------------------------------------------------------
        private IPMSDataSource IPMSDataSourceRef
        {
            get
            {
                return comExternObject as IPMSDataSource;
            }
        }

        #region IDataSource
        /// <summary>
        /// Returns null, not an exception, when the wrapped result is not an IDataSourceConnection.
        /// A COM or cast failure rethrows the parsed exception after releasing _rv.
        /// </summary>
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSourceConnection IDataSource.ConnectToSource() 
        {
            Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSourceConnection _RV = null;
            Exception __ex = null;
            IntPtr _rv = IntPtr.Zero;
  /*<CS_CORELOG>*/bool __entryExitLogging = ComUtils.EntryExitLogging("IDataSource");
            try
            {
                if(__entryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,"IDataSource.ConnectToSource");
  /*</CS_CORELOG>*/

                IPMSDataSourceRef.connectToSource(ref ComUtils.IPMSDataSourceConnectionGuid, out _rv);
                _RV = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(_rv, "CPMSDataSourceConnection") as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSourceConnection;

  /*<CS_CORELOG>*/}catch (Exception __exception){__ex = ComUtils.ParseException(__exception);}finally{if(__entryExitLogging)ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,"IDataSource.ConnectToSource",__ex);ComUtils.Release(_rv);}if( (null != __ex) )throw __ex;/*</CS_CORELOG>*/
            return _RV;

        }
        void IDataSource.Init(Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject initData) 
        {
            // Zero-initialised so the finally release has a defined value even when conversion
            // throws before assigning it.
            IntPtr p_initData = IntPtr.Zero;
            Exception __ex = null;
  /*<CS_CORELOG>*/bool __entryExitLogging = ComUtils.EntryExitLogging("IDataSource");
            try
            {
                if(__entryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,"IDataSource.Init");
  /*</CS_CORELOG>*/

                ;ComUtils.returnPureAsRequestedCOMInterface(initData, ComUtils.IPMSDataObjectGuid, ref p_initData);
                // The interface id matches the one used for the conversion just above, so the
                // pointer handed to init has the interface init is told it has.
                IPMSDataSourceRef.init(ref ComUtils.IPMSDataObjectGuid, p_initData);

  /*<CS_CORELOG>*/}catch (Exception __exception){__ex = ComUtils.ParseException(__exception);}finally{if(__entryExitLogging)ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,"IDataSource.Init",__ex);ComUtils.Release(p_initData);}if( (null != __ex) )throw __ex;/*</CS_CORELOG>*/
        }
        #endregion IDataSource
    }
}
