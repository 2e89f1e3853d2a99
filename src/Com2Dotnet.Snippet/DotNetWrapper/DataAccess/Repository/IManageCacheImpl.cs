/*
 * Adapts a COM object to IManageCache. ClearCache forwards a single call to the COM object, logs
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
    /// Summary description for IManageCache.
    /// </summary>
    internal class IManageCacheImpl : IManageCache
    {
        private const string LF_NAME = "IManageCache";

        private Object comExternObject;
        public IManageCacheImpl(Object passedObject)
        {
            this.comExternObject = passedObject;
        }

        private IPMSManageCache IPMSManageCacheRef
        {
            get
            {
                // Cast with as, so an object lacking IPMSManageCache yields null and the call
                // throws into the catch block.
                return comExternObject  as IPMSManageCache;
            }
        }

        #region IManageCache Members
        void IManageCache.ClearCache()
        {
            System.Exception ex = null;
            bool lfLocal = ComUtils.EntryExitLogging( LF_NAME);
            try
            {
                if(lfLocal) ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IManageCache.ClearCache");
                 // No status is read from this call; only an exception signals failure.
                 IPMSManageCacheRef.clearCache();
            }
            catch( System.Exception e)
            {
                ex = ComUtils.ParseException( e);
            }
            finally
            {
                if(lfLocal) ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IManageCache.ClearCache", ex);
            }
            if ( ex != null)
                throw ex;
        }
        #endregion
    }
}
