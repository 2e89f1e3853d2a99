/*
 * Passes a request to clear the cache from the IPMSManageCache interface to a managed IManageCache
 * object. If the wrapped object does not implement IManageCache, a FailException naming its
 * runtime type is raised. That exception, or any error from ClearCache, is parsed, recorded by
 * exit logging and then rethrown.
 */
using System;

using SystemCW = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
	internal class IPMSManageCacheImpl : Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSManageCache
	{		
		private Object pureInnerObject;

		public IPMSManageCacheImpl(Object passedObject)
		{
		  pureInnerObject = passedObject;
		}
		
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IManageCache IManageCacheRef
        {
            get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IManageCache; }
        }
        
		public void clearCache()
		{
		  // Holds the parsed exception so it can be thrown after the finally block has logged the
		  // exit.
		  Exception exc = null;
		  bool doTrace = SystemCW.EntryExitLogging("IPMSManageCache");
		  try
		  {
		    if (doTrace)
		      SystemCW.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSManageCache.clearCache");

		    if (this.IManageCacheRef != null) 
		    {
		      IManageCacheRef.ClearCache();
		    }
		    else
		    {
		      throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IManageCacheRef or IPMSManageCacheRef");
		    }
		  }
		  catch (Exception e)
		  {
		    exc = SystemCW.ParseException(e);
		  }
		  finally
		  {
		    if (doTrace)
		      SystemCW.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSManageCache.clearCache", exc);
		  }
		  
		  if (exc != null)
		  {
		    throw exc;
		  }
		}
    }
}
