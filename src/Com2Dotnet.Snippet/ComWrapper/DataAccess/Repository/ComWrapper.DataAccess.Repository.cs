/*
 * Makes a plain .NET data-access object callable through the IPMSDataAccess COM-style interface.
 * IPMSDataAccessImpl keeps the inner object, casts it to IDataAccess on each call, and forwards
 * either a lookup of several objects or a lookup of one object by key. The result goes back
 * through ComUtils.returnPureAsRequestedCOMInterface as the interface named by riid. Each call is
 * framed by optional entry and exit logging, with any exception converted by
 * ComUtils.ParseException and rethrown after the exit log.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Query;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
    using COMException = System.Runtime.InteropServices.COMException;

	/// <summary>
	/// Holds no state besides the inner object reference; both lookups go straight to IDataAccess.
	/// </summary>
	internal class IPMSDataAccessImpl : IPMSDataAccess 
    {
        private object pureInnerObject;

		public IPMSDataAccessImpl(object passedObject) 
		{
			pureInnerObject = passedObject;
		}

		/// <summary>
		/// The as cast runs again on each access; null leads to the FailException in each method.
		/// </summary>
		private IDataAccess IDataAccessRef
		{
		    get
		    {
		        return pureInnerObject as IDataAccess;
		    }
		}

	    /// <summary>
	    /// Implements the accessObjects method.
	    /// 
	    /// Gets a collection of objects from the data source.
	    /// </summary>
	    void IPMSDataAccess.accessObjects(int n, String[] x, ref Guid riid, out IntPtr ppIOrderedCollection)
	    {
	        // Zeroed because it is passed by ref to returnPureAsRequestedCOMInterface, and it must
	        // stay zero if the lookup fails.
	        ppIOrderedCollection = IntPtr.Zero;
	        Exception Ex = null;
	        bool DoLogging = ComUtils.EntryExitLogging("IPMSDataAccess");

	        try
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAccess.accessObjects");
	            }
	            Object result = null;
	            if (null != IDataAccessRef)
	            {
	                // Only the string array is handed to the inner object. The result's type is
	                // not checked here; riid alone decides which interface the caller receives.
	                result = IDataAccessRef.AccessObjects(x);
	            }
	            else
	            {
	                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAccessRef or IPMSDataAccessRef");
	            }
	            ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIOrderedCollection);
	        }
	        catch (Exception e)
	        {
	            Ex = ComUtils.ParseException(e);
	        }
	        finally
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAccess.accessObjects", Ex);
	            }
	        }
	        if (null != Ex)
	    	{
	    		throw Ex;
	    	}
	    }
	    /// <summary>
	    /// Implements the accessObject method.
	    /// 
	    /// Gets databaseobject from the data source.
	    /// </summary>
	    /// <param name="k">The primary key of object to be accessed.</param>
	    void IPMSDataAccess.accessObject(String k, ref Guid riid, out IntPtr ppIPersistentDataObject)
	    {
	        ppIPersistentDataObject = IntPtr.Zero;
	        Exception Ex = null;
	        bool DoLogging = ComUtils.EntryExitLogging("IPMSDataAccess");

	        try
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAccess.accessObject");
	            }
	            Object result = null;
	            if (null != IDataAccessRef)
	            {
	                // The key is passed through unchanged, null included; any error the inner
	                // object raises is caught and converted like the rest.
	                result = IDataAccessRef.AccessObject(k);
	            }
	            else
	            {
	                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAccessRef or IPMSDataAccessRef");
	            }
	            ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIPersistentDataObject);
	        }
	        catch (Exception e)
	        {
	            Ex = ComUtils.ParseException(e);
	        }
	        finally
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAccess.accessObject", Ex);
	            }
	        }
	        // Thrown only after the exit log has recorded it, matching accessObjects.
	        if (null != Ex)
	    	{
	    		throw Ex;
	    	}
	    }
	}
}
