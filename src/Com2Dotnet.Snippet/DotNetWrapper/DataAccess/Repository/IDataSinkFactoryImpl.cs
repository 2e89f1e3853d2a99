/*
 * Adapts an external COM data sink factory to the public IDataSinkFactory interface. The
 * constructor keeps the raw object, and CreateDataSink casts it to IPMSDataSinkFactory. It passes
 * the repository id and IPMSDataSinkGuid to createDataSink, then wraps the returned pointer as a
 * managed IDataSink. Entry and exit are logged only when ComUtils.EntryExitLogging enables it for
 * "IDataSinkFactory".
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using IPMSDataSinkFactory   = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataSinkFactory;
using IDataSinkFactory      = Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSinkFactory;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    //--------------------------------------------------------------------------------
    internal class IDataSinkFactoryImpl : 
          IDataSinkFactory 
    {
        //----------------------------------------------------------------------------
        private             object                              comExternObject;
        //----------------------------------------------------------------------------
        public                                                  IDataSinkFactoryImpl(
                object      passedObject
            ) 
        {
            comExternObject = passedObject;
            return;
        }
        //----------------------------------------------------------------------------
        private IPMSDataSinkFactory IPMSDataSinkFactoryRef
        {
            get
            {
                // The as cast gives null instead of throwing when the object lacks the interface,
                // so the call in CreateDataSink then throws a NullReferenceException inside its
                // try block.
                return comExternObject as IPMSDataSinkFactory;
            }
        }

        #region IDataSinkFactory
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSink IDataSinkFactory.CreateDataSink(string repositoryId) 
        {
            Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSink _RV = null;
            IntPtr _rv = IntPtr.Zero;
            Exception __ex = null;
  /*<CS_CORELOG>*/bool __entryExitLogging = ComUtils.EntryExitLogging("IDataSinkFactory");
            // Any exception is caught and replaced by ComUtils.ParseException's result. The
            // finally block logs the exit with it and releases _rv before it is rethrown, so
            // logging and release run on success and failure alike.
            try
            {
                if(__entryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,"IDataSinkFactory.CreateDataSink");
  /*</CS_CORELOG>*/

                IPMSDataSinkFactoryRef.createDataSink(repositoryId, ref ComUtils.IPMSDataSinkGuid, out _rv);
                // The wrapper is chosen by the name "CPMSDataSink". If it is not an IDataSink, the
                // as cast yields null and null is returned.
                _RV = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(_rv, "CPMSDataSink") as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSink;

  /*<CS_CORELOG>*/}catch (Exception __exception){__ex = ComUtils.ParseException(__exception);}finally{if(__entryExitLogging)ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,"IDataSinkFactory.CreateDataSink",__ex);ComUtils.Release(_rv);}if( (null != __ex) )throw __ex;/*</CS_CORELOG>*/
            return _RV;

        }
        #endregion IDataSinkFactory
    }
}
