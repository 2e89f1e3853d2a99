/*
 * Adapts a COM object to ISaveCache. SaveCache forwards a single call to the COM object, logs
 * entry and exit when EntryExitLogging allows, and rethrows the parsed exception after the exit
 * log.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    /// <summary>
    /// Summary description for ISaveCache.
    /// </summary>
    internal class ISaveCacheImpl : ISaveCache
    {
        private const string LF_NAME = "ISaveCache";

        private Object comExternObject;

        public ISaveCacheImpl(Object passedObject)
        {
            this.comExternObject = passedObject;
        }

        private IPMSSaveCache IPMSSaveCacheRef
        {
            get
            {
                // Cast with as, so a non-matching object gives null and the call throws into the
                // catch block.
                return comExternObject  as IPMSSaveCache;
            }
        }
        #region ISaveCache Members

        void ISaveCache.SaveCache()
        {
            System.Exception ex = null;
            bool lfLocal = ComUtils.EntryExitLogging( LF_NAME);
            try
            {
                if(lfLocal) ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "ISaveCache.SaveCache");
                 // Failure is seen only as an exception; no return value is checked.
                 IPMSSaveCacheRef.saveCache();
            }
            catch( System.Exception e)
            {
                ex = ComUtils.ParseException( e);
            }
            finally
            {
                if(lfLocal) ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "ISaveCache.SaveCache", ex);
            }
            if ( ex != null)
                throw ex;
        }

        #endregion
    }
}
