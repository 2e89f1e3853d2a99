/*
 * Adapts an external COM data source connection to the public IDataSourceConnection interface,
 * reading objects from it and closing it. PullObjects returns an ordered collection wrapped as an
 * IList. PullObject returns a single wrapped IDataObject. Both also pass back parentSequenceNumber
 * and transferControl straight from the COM call. Each method logs entry and exit when enabled for
 * "IDataSourceConnection" and rethrows failures after ComUtils.ParseException.
 */
using System;
using System.Collections;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using IPMSDataSourceConnection      = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataSourceConnection;
using IDataSourceConnection         = Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSourceConnection;
using IDataObject                   = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    //--------------------------------------------------------------------------------
    internal class IDataSourceConnectionImpl : 
          IDataSourceConnection 
    {
        //----------------------------------------------------------------------------
        private             object                              comExternObject;
        //----------------------------------------------------------------------------
        public                                                  IDataSourceConnectionImpl(
                object      passedObject
            ) 
        {
            comExternObject = passedObject;
            return;
        }
        //----------------------------------------------------------------------------
        private IPMSDataSourceConnection IPMSDataSourceConnectionRef
        {
            get
            {
                return comExternObject as IPMSDataSourceConnection;
            }
        }

        #region IDataSourceConnection
        /// <summary>
        /// Has no pointer to release, so its finally block only logs the exit. An exception from
        /// closeSourceConnection is still translated and rethrown after that log.
        /// </summary>
        void IDataSourceConnection.CloseSourceConnection() 
        {
            Exception __ex = null;
  /*<CS_CORELOG>*/bool __entryExitLogging = ComUtils.EntryExitLogging("IDataSourceConnection");
            try
            {
                if(__entryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,"IDataSourceConnection.CloseSourceConnection");
  /*</CS_CORELOG>*/

                IPMSDataSourceConnectionRef.closeSourceConnection();

  /*<CS_CORELOG>*/}catch (Exception __exception){__ex = ComUtils.ParseException(__exception);}finally{if(__entryExitLogging)ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,"IDataSourceConnection.CloseSourceConnection",__ex);}if( (null != __ex) )throw __ex;/*</CS_CORELOG>*/
        }
        System.Collections.IList IDataSourceConnection.PullObjects(out int parentSequenceNumber, out int transferControl) 
        {
            System.Collections.IList _RV = null;
            // The out parameters are zeroed before the try because the catch path reaches the
            // normal return without the COM call having assigned them. The compiler requires them
            // assigned on every path, and callers see 0 and 0 if a rethrow is ever skipped.
            parentSequenceNumber = 0;
            transferControl = 0;
            IntPtr _rv = IntPtr.Zero;
            Exception __ex = null;
  /*<CS_CORELOG>*/bool __entryExitLogging = ComUtils.EntryExitLogging("IDataSourceConnection");
            try
            {
                if(__entryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,"IDataSourceConnection.PullObjects");
  /*</CS_CORELOG>*/

                IPMSDataSourceConnectionRef.pullObjects(ref ComUtils.IPMSOrderedCollectionGuid, out _rv, out parentSequenceNumber, out transferControl);
                // "CPMSOrderedCollection" picks the wrapper class. The result is cast to
                // System.Collections.IList, so the caller gets null if the wrapper does not
                // implement it.
                _RV = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(_rv, "CPMSOrderedCollection") as System.Collections.IList;

  /*<CS_CORELOG>*/}catch (Exception __exception){__ex = ComUtils.ParseException(__exception);}finally{if(__entryExitLogging)ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,"IDataSourceConnection.PullObjects",__ex);ComUtils.Release(_rv);}if( (null != __ex) )throw __ex;/*</CS_CORELOG>*/
            return _RV;

        }
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject IDataSourceConnection.PullObject(out int parentSequenceNumber, out int transferControl) 
        {
            Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject _RV = null;
            // Same reason as in PullObjects: both outs must be definitely assigned before the try,
            // since the COM call may throw before setting them.
            transferControl = 0;
            parentSequenceNumber = 0;
            IntPtr _rv = IntPtr.Zero;
            Exception __ex = null;
  /*<CS_CORELOG>*/bool __entryExitLogging = ComUtils.EntryExitLogging("IDataSourceConnection");
            try
            {
                if(__entryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,"IDataSourceConnection.PullObject");
  /*</CS_CORELOG>*/

                IPMSDataSourceConnectionRef.pullObject(ref ComUtils.IPMSDataObjectGuid, out _rv, out parentSequenceNumber, out transferControl);
                // Passes "unknown" instead of a concrete class name, so which wrapper is built
                // rests on GetPureDotnetWrapperFor alone. A result that is not an IDataObject
                // comes back as null.
                _RV = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(_rv, "unknown") as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject;
                ;
  /*<CS_CORELOG>*/}catch (Exception __exception){__ex = ComUtils.ParseException(__exception);}finally{if(__entryExitLogging)ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,"IDataSourceConnection.PullObject",__ex);ComUtils.Release(_rv);}if( (null != __ex) )throw __ex;/*</CS_CORELOG>*/
            return _RV;

        }
        #endregion IDataSourceConnection
    }
}
