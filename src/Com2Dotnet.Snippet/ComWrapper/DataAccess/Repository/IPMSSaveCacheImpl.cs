/*
 * Relays a save-cache request from the IPMSSaveCache interface to a managed ISaveCache object. The
 * call takes no arguments and returns nothing, so it either succeeds or ends in a parsed
 * exception, which is rethrown once exit logging has recorded it.
 */
using System;

using SystemCW = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
	internal class IPMSSaveCacheImpl : Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSSaveCache
	{		
		private Object pureInnerObject;

		public IPMSSaveCacheImpl(Object passedObject)
		{
		  pureInnerObject = passedObject;
		}
		
        /// <summary>
        /// Null for an inner object without ISaveCache, which produces the FailException below.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.ISaveCache ISaveCacheRef
        {
            get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.ISaveCache; }
        }
        
		public void saveCache()
		{
		  Exception exc = null;
		  bool doTrace = SystemCW.EntryExitLogging("IPMSSaveCache");
		  try
		  {
		    if (doTrace)
		      SystemCW.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSSaveCache.saveCache");

		    if (this.ISaveCacheRef != null) 
		    {
		      ISaveCacheRef.SaveCache();
		    }
		    else
		    {
		      throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ISaveCacheRef or IPMSSaveCacheRef");
		    }
		  }
		  catch (Exception e)
		  {
		    exc = SystemCW.ParseException(e);
		  }
		  finally
		  {
		    if (doTrace)
		      SystemCW.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSSaveCache.saveCache", exc);
		  }
		  
		  if (exc != null)
		  {
		    throw exc;
		  }
		}
    }
}
