/*
 * Adapts an external COM data sink to the public IDataSink interface. ConnectToSink asks for
 * IPMSDataSinkConnectionGuid and wraps the result as an IDataSinkConnection. Init converts a
 * managed IDataObject into a pointer for IPMSDataObjectGuid and hands it to init. Both methods
 * share one pattern: optional entry and exit logging keyed on "IDataSink", exception translation
 * through ComUtils.ParseException, and release of every raw pointer in finally.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using IPMSDataSink                  = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataSink;
using IDataObject                   = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject;
using IDataSink                     = Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSink;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    //--------------------------------------------------------------------------------
    internal class IDataSinkImpl : 
          IDataSink 
    {
        //----------------------------------------------------------------------------
        private             object                              comExternObject;
        //----------------------------------------------------------------------------
        public                                                  IDataSinkImpl(
                object      passedObject
            ) 
        {
            // Stored untyped; no check happens here, so a wrong object first shows up as a null
            // from IPMSDataSinkRef when a method runs.
            comExternObject = passedObject;
            return;
        }
        //----------------------------------------------------------------------------
        private IPMSDataSink IPMSDataSinkRef
        {
            get
            {
                return comExternObject as IPMSDataSink;
            }
        }

        #region IDataSink
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSinkConnection IDataSink.ConnectToSink() 
        {
            Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSinkConnection _RV = null;
            IntPtr _rv = IntPtr.Zero;
            Exception __ex = null;
  /*<CS_CORELOG>*/bool __entryExitLogging = ComUtils.EntryExitLogging("IDataSink");
            try
            {
                if(__entryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,"IDataSink.ConnectToSink");
  /*</CS_CORELOG>*/

                IPMSDataSinkRef.connectToSink(ref ComUtils.IPMSDataSinkConnectionGuid, out _rv);
                // "CPMSDataSinkConnection" selects the wrapper class. A wrapper that is not an
                // IDataSinkConnection becomes null through the as cast, and _rv is still released
                // in finally.
                _RV = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(_rv, "CPMSDataSinkConnection") as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSinkConnection;

  /*<CS_CORELOG>*/}catch (Exception __exception){__ex = ComUtils.ParseException(__exception);}finally{if(__entryExitLogging)ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,"IDataSink.ConnectToSink",__ex);ComUtils.Release(_rv);}if( (null != __ex) )throw __ex;/*</CS_CORELOG>*/
            return _RV;

        }
        void IDataSink.Init(Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject initData) 
        {
            // Starts as IntPtr.Zero, so the finally release sees that value if conversion throws
            // before filling it.
            IntPtr p_initData = IntPtr.Zero;
            Exception __ex = null;
  /*<CS_CORELOG>*/bool __entryExitLogging = ComUtils.EntryExitLogging("IDataSink");
            try
            {
                if(__entryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,"IDataSink.Init");
  /*</CS_CORELOG>*/

                ;ComUtils.returnPureAsRequestedCOMInterface(initData, ComUtils.IPMSDataObjectGuid, ref p_initData);
                // The same IPMSDataObjectGuid passed to the conversion above is passed here, so
                // the pointer and the declared interface id agree. Changing one without the other
                // would describe the pointer wrongly to init.
                IPMSDataSinkRef.init(ref ComUtils.IPMSDataObjectGuid, p_initData);

  /*<CS_CORELOG>*/}catch (Exception __exception){__ex = ComUtils.ParseException(__exception);}finally{if(__entryExitLogging)ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,"IDataSink.Init",__ex);ComUtils.Release(p_initData);}if( (null != __ex) )throw __ex;/*</CS_CORELOG>*/
        }
        #endregion IDataSink
    }
}
