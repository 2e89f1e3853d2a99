/*
 * Makes plain .NET data-query objects callable through the IPMS COM-style interfaces. Each Impl
 * class holds one inner object, casts it to the matching .NET interface on every call, and
 * forwards a property get or set, or a factory call. Incoming interface pointers have their riid
 * checked against an expected interface GUID, then PureDotnetWrapperFactory turns them into .NET
 * wrappers. Outgoing values go to ComUtils.returnPureAsRequestedCOMInterface together with the
 * caller's riid. Every method uses the same frame: optional entry log, work inside try, the
 * exception converted by ComUtils.ParseException, the exit log in finally with that exception,
 * then a rethrow.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using System.Collections;
using Zentevik.EvvaVex.Public.Exceptions;
using System.Collections.Generic;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Query;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Query
{
    using COMException = System.Runtime.InteropServices.COMException;

	/// <summary>
	/// Exposes an object that implements IDataQuery through IPMSDataQuery; the sort attributes,
	/// expression and object type are read from and written to the inner object, so this class
	/// keeps no state besides that reference.
	/// </summary>
	internal class IPMSDataQueryImpl : IPMSDataQuery 
    {
        /// <summary>
        /// The object handed in at construction; nothing here replaces it, and every member reaches
        /// the .NET interface through it.
        /// </summary>
        private object pureInnerObject;

		public IPMSDataQueryImpl(object passedObject) 
		{
			pureInnerObject = passedObject;
		}

		/// <summary>
		/// Re-evaluated on every read: the as cast yields null when the inner object does not
		/// implement IDataQuery, and each method then throws a FailException naming the inner type
		/// instead of dereferencing null.
		/// </summary>
		private IDataQuery IDataQueryRef
		{
		    get
		    {
		        return pureInnerObject as IDataQuery;
		    }
		}

	    /// <summary>
	    /// Sets value of SortAttributes property
	    /// </summary>
	    /// <param name="riid">Interface GUID of new SortAttributes value</param>
	    /// <param name="pIOrderedCollection">Interface to new SortAttributes value</param>
	    void IPMSDataQuery.setSortAttributes(ref Guid riid, IntPtr pIOrderedCollection)
	    {
	        // Holds the converted exception so it can be passed to LogExit in the finally block
	        // and rethrown only after logging is done.
	        Exception Ex = null;
	        // Read once per call, so the entry and exit log calls are either both made or both
	        // skipped.
	        bool DoLogging = ComUtils.EntryExitLogging("IPMSDataQuery");

	        try
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataQuery.setSortAttributes");
	            }
	            // The caller's riid is checked against the ordered-collection GUID before the
	            // pointer is touched; if this call throws, the pointer is never wrapped and
	            // SortAttributes is left as it was.
	            ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSOrderedCollectionGuid);
	            // Turns the raw interface pointer into a .NET object; the string names the wrapper
	            // kind requested from the factory.
	            Object temp = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIOrderedCollection, "CPMSOrderedCollection");
	            if (null != IDataQueryRef)
	            {
	                // Hard cast: a wrapper that is not an IList raises InvalidCastException, which
	                // is caught below like any other failure. setExpression instead uses as and
	                // would store null.
	                IDataQueryRef.SortAttributes = (IList)temp;
	            }
	            else
	            {
	                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryRef ");
	            }
	        }
	        catch (Exception e)
	        {
	            // Every exception, including the FailException thrown just above, goes through
	            // ParseException, and the object it returns is what the caller finally receives.
	            Ex = ComUtils.ParseException(e);
	        }
	        finally
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataQuery.setSortAttributes", Ex);
	            }
	        }
	        // Rethrown after the finally block, so the exit log already records the failure; on
	        // success Ex stays null and the method simply returns.
	        if (null != Ex)
	    	{
	    		throw Ex;
	    	}
	    }

	    /// <summary>
	    /// Gets value of SortAttributes property
	    /// </summary>
	    /// <param name="riid">Interface GUID of SortAttributes property</param>
	    /// <param name="ppIOrderedCollection">Interface to SortAttributes property value</param>
	    void IPMSDataQuery.getSortAttributes(ref Guid riid, out IntPtr ppIOrderedCollection)
	    {
	        // Must be assigned before it can be passed by ref below; it also stays a zero pointer
	        // when any step before the conversion fails.
	        ppIOrderedCollection = IntPtr.Zero;
	        Exception Ex = null;
	        bool DoLogging = ComUtils.EntryExitLogging("IPMSDataQuery");
	        try
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataQuery.getSortAttributes");
	            }
                Object property = null;
	            if (null != IDataQueryRef)
	            {
	                // The value is passed on exactly as read, so a null property goes to the
	                // conversion unchanged.
	                property = IDataQueryRef.SortAttributes;
	            }
	            else
	            {
	                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryRef ");
	            }
	            // Converts the .NET value into the interface named by riid and writes it into the
	            // out pointer; this getter makes no GUID check of its own, and the caller's riid
	            // is passed straight through.
	            ComUtils.returnPureAsRequestedCOMInterface(property, riid, ref ppIOrderedCollection);
	        }
	        catch (Exception e)
	        {
	            Ex = ComUtils.ParseException(e);
	        }
	        finally
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataQuery.getSortAttributes", Ex);
	            }
	        }
	        if (null != Ex)
	    	{
	    		throw Ex;
	    	}
	    }

	    /// <summary>
	    /// Sets value of Expression property
	    /// </summary>
	    /// <param name="riid">Interface GUID of new Expression value</param>
	    /// <param name="pIDataQueryExpression">Interface to new Expression value</param>
	    void IPMSDataQuery.setExpression(ref Guid riid, IntPtr pIDataQueryExpression)
	    {
	        Exception Ex = null;
	        bool DoLogging = ComUtils.EntryExitLogging("IPMSDataQuery");

	        try
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataQuery.setExpression");
	            }
	            // Same order as setSortAttributes: riid must pass the data-query-expression GUID
	            // check before the pointer is wrapped.
	            ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataQueryExpressionGuid);
	            Object temp = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataQueryExpression, "CPMSDataQueryExpression");
	            if (null != IDataQueryRef)
	            {
	                // as cast: a wrapper that is not an IDataQueryExpression is stored as null
	                // rather than raising an error.
	                IDataQueryRef.Expression = temp as IDataQueryExpression;
	            }
	            else
	            {
	                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryRef ");
	            }
	        }
	        catch (Exception e)
	        {
	            Ex = ComUtils.ParseException(e);
	        }
	        finally
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataQuery.setExpression", Ex);
	            }
	        }
	        if (null != Ex)
	    	{
	    		throw Ex;
	    	}
	    }

	    /// <summary>
	    /// Gets value of Expression property
	    /// </summary>
	    /// <param name="riid">Interface GUID of Expression property</param>
	    /// <param name="ppIDataQueryExpression">Interface to Expression property value</param>
	    void IPMSDataQuery.getExpression(ref Guid riid, out IntPtr ppIDataQueryExpression)
	    {
	        // Zeroed for the same reason as in getSortAttributes: it is passed by ref later and
	        // stays zero on failure.
	        ppIDataQueryExpression = IntPtr.Zero;
	        Exception Ex = null;
	        bool DoLogging = ComUtils.EntryExitLogging("IPMSDataQuery");
	        try
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataQuery.getExpression");
	            }
                Object property = null;
	            if (null != IDataQueryRef)
	            {
	                property = IDataQueryRef.Expression;
	            }
	            else
	            {
	                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryRef ");
	            }
	            // Same conversion path as getSortAttributes, with the caller's riid choosing the
	            // interface.
	            ComUtils.returnPureAsRequestedCOMInterface(property, riid, ref ppIDataQueryExpression);
	        }
	        catch (Exception e)
	        {
	            Ex = ComUtils.ParseException(e);
	        }
	        finally
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataQuery.getExpression", Ex);
	            }
	        }
	        if (null != Ex)
	    	{
	    		throw Ex;
	    	}
	    }

	    /// <summary>
	    /// Sets value of ObjectType property
	    /// </summary>
	    /// <param name="dataObjectType">new ObjectType value</param>
	    void IPMSDataQuery.setObjectType(string dataObjectType)
	    {
	        Exception Ex = null;
	        bool DoLogging = ComUtils.EntryExitLogging("IPMSDataQuery");

	        try
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataQuery.setObjectType");
	            }
	            if (null != IDataQueryRef)
	            {
	                // A plain string, so no GUID check or wrapper is involved; the incoming value,
	                // null included, goes straight to the inner object.
	                IDataQueryRef.ObjectType = dataObjectType;
	            }
	            else
	            {
	                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryRef ");
	            }
	        }
	        catch (Exception e)
	        {
	            Ex = ComUtils.ParseException(e);
	        }
	        finally
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataQuery.setObjectType", Ex);
	            }
	        }
	        if (null != Ex)
	    	{
	    		throw Ex;
	    	}
	    }

	    /// <summary>
	    /// Gets value of ObjectType property
	    /// </summary>
	    /// <param name="pDataObjectType">ObjectType property value</param>
	    void IPMSDataQuery.getObjectType(out string pDataObjectType)
	    {
	        // Assigned before anything can throw, so the out parameter has a defined value on
	        // every path.
	        pDataObjectType = null;
	        Exception Ex = null;
	        bool DoLogging = ComUtils.EntryExitLogging("IPMSDataQuery");
	        try
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataQuery.getObjectType");
	            }
	            if (null != IDataQueryRef)
	            {
	                // The string is returned as is, with no conversion to a COM interface.
	                pDataObjectType = IDataQueryRef.ObjectType;
	            }
	            else
	            {
	                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryRef ");
	            }
	        }
	        catch (Exception e)
	        {
	            Ex = ComUtils.ParseException(e);
	        }
	        finally
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataQuery.getObjectType", Ex);
	            }
	        }
	        if (null != Ex)
	    	{
	    		throw Ex;
	    	}
	    }
	}

	/// <summary>
	/// Exposes an IDataQueryItemsFactory through IPMSDataQueryItemsFactory: each create call asks
	/// the inner factory for an object and hands it back as the interface named by riid.
	/// </summary>
	internal class IPMSDataQueryItemsFactoryImpl : IPMSDataQueryItemsFactory 
    {
        private object pureInnerObject;

		public IPMSDataQueryItemsFactoryImpl(object passedObject) 
		{
			pureInnerObject = passedObject;
		}

		/// <summary>
		/// Same per-call as-cast pattern as IDataQueryRef; null means the inner object is not a
		/// factory of this kind.
		/// </summary>
		private IDataQueryItemsFactory IDataQueryItemsFactoryRef
		{
		    get
		    {
		        return pureInnerObject as IDataQueryItemsFactory;
		    }
		}

	    /// <summary>
	    /// Implements the createDataSortAttribute method.
	    /// Creates a data sort attribute
	    /// </summary>
	    /// <returns>returns: Returns the created attribute.</returns>
        void IPMSDataQueryItemsFactory.createDataSortAttribute(ref Guid riid, out IntPtr ppIDataSortAttribute)
	    {
	        // Zeroed before the try because it is passed by ref to
	        // returnPureAsRequestedCOMInterface.
	        ppIDataSortAttribute = IntPtr.Zero;
	        Exception Ex = null;
	        bool DoLogging = ComUtils.EntryExitLogging("IPMSDataQueryItemsFactory");

	        try
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataQueryItemsFactory.createDataSortAttribute");
	            }
                Object result = null;
	            if (null != IDataQueryItemsFactoryRef)
	            {
	                // Nothing is cached in the wrapper; every call goes to the inner factory.
	                result = IDataQueryItemsFactoryRef.CreateDataSortAttribute();
	            }
	            else
	            {
	                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryItemsFactoryRef ");
	            }
	            // The caller's riid picks the returned interface; unlike the setters, no GUID
	            // check happens here.
	            ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataSortAttribute);
	        }
	        catch (Exception e)
	        {
	            Ex = ComUtils.ParseException(e);
	        }
	        finally
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataQueryItemsFactory.createDataSortAttribute", Ex);
	            }
	        }
	        if (null != Ex)
	    	{
	    		throw Ex;
	    	}
	    }
	    /// <summary>
	    /// Implements the createDataQuery method.
	    /// Creates a data query.
	    /// </summary>
	    /// <returns>returns: Returns the created data query.</returns>
	    void IPMSDataQueryItemsFactory.createDataQuery(ref Guid riid, out IntPtr ppIDataQuery)
	    {
	        ppIDataQuery = IntPtr.Zero;
	        Exception Ex = null;
	        bool DoLogging = ComUtils.EntryExitLogging("IPMSDataQueryItemsFactory");

	        try
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataQueryItemsFactory.createDataQuery");
	            }
	            Object result = null;
	            if (null != IDataQueryItemsFactoryRef)
	            {
	                // Forwarded the same way as createDataSortAttribute, again with no caching in
	                // the wrapper.
	                result = IDataQueryItemsFactoryRef.CreateDataQuery();
	            }
	            else
	            {
	                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryItemsFactoryRef ");
	            }
	            ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataQuery);
	        }
	        catch (Exception e)
	        {
	            Ex = ComUtils.ParseException(e);
	        }
	        finally
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataQueryItemsFactory.createDataQuery", Ex);
	            }
	        }
	        if (null != Ex)
	    	{
	    		throw Ex;
	    	}
	    }
	}

	/// <summary>
	/// Exposes an IDataSortAttribute through IPMSDataSortAttribute, passing SortOrder and Tag
	/// through as integers.
	/// </summary>
	internal class IPMSDataSortAttributeImpl : IPMSDataSortAttribute 
    {
        private object pureInnerObject;

		public IPMSDataSortAttributeImpl(object passedObject) 
		{
			pureInnerObject = passedObject;
		}

		private IDataSortAttribute IDataSortAttributeRef
		{
		    get
		    {
		        return pureInnerObject as IDataSortAttribute;
		    }
		}

	    /// <summary>
	    /// Sets value of SortOrder property
	    /// </summary>
	    /// <param name="sortOrder">new SortOrder value</param>
	    void IPMSDataSortAttribute.setSortOrder(int sortOrder)
	    {
	        Exception Ex = null;
	        bool DoLogging = ComUtils.EntryExitLogging("IPMSDataSortAttribute");

	        try
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataSortAttribute.setSortOrder");
	            }
	            if (null != IDataSortAttributeRef)
	            {
	                // The int is passed on unchanged; no range check is made here, so whatever the
	                // inner object accepts is stored.
	                IDataSortAttributeRef.SortOrder = sortOrder;
	            }
	            else
	            {
	                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSortAttributeRef ");
	            }
	        }
	        catch (Exception e)
	        {
	            Ex = ComUtils.ParseException(e);
	        }
	        finally
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataSortAttribute.setSortOrder", Ex);
	            }
	        }
	        if (null != Ex)
	    	{
	    		throw Ex;
	    	}
	    }

	    /// <summary>
	    /// Gets value of SortOrder property
	    /// </summary>
	    /// <param name="sortOrder">SortOrder property value</param>
	    void IPMSDataSortAttribute.getSortOrder(out int sortOrder)
	    {
	        // Zeroed so the out parameter is assigned before anything can throw.
	        sortOrder = 0;
	        Exception Ex = null;
	        bool DoLogging = ComUtils.EntryExitLogging("IPMSDataSortAttribute");
	        try
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataSortAttribute.getSortOrder");
	            }
	            if (null != IDataSortAttributeRef)
	            {
	                sortOrder = IDataSortAttributeRef.SortOrder;
	            }
	            else
	            {
	                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSortAttributeRef ");
	            }
	        }
	        catch (Exception e)
	        {
	            Ex = ComUtils.ParseException(e);
	        }
	        finally
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataSortAttribute.getSortOrder", Ex);
	            }
	        }
	        if (null != Ex)
	    	{
	    		throw Ex;
	    	}
	    }

	    /// <summary>
	    /// Sets value of Tag property
	    /// </summary>
	    /// <param name="dataAttributeTag">new Tag value</param>
	    void IPMSDataSortAttribute.setTag(int dataAttributeTag)
	    {
	        Exception Ex = null;
	        bool DoLogging = ComUtils.EntryExitLogging("IPMSDataSortAttribute");

	        try
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataSortAttribute.setTag");
	            }
	            if (null != IDataSortAttributeRef)
	            {
	                // The COM side uses a signed int while the inner Tag is uint. In the default
	                // unchecked context the bits are reinterpreted, so -1 is stored as 4294967295.
	                IDataSortAttributeRef.Tag = (uint)dataAttributeTag;
	            }
	            else
	            {
	                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSortAttributeRef ");
	            }
	        }
	        catch (Exception e)
	        {
	            Ex = ComUtils.ParseException(e);
	        }
	        finally
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataSortAttribute.setTag", Ex);
	            }
	        }
	        if (null != Ex)
	    	{
	    		throw Ex;
	    	}
	    }

	    /// <summary>
	    /// Gets value of Tag property
	    /// </summary>
	    /// <param name="pDataAttributeTag">Tag property value</param>
	    void IPMSDataSortAttribute.getTag(out int pDataAttributeTag)
	    {
	        pDataAttributeTag = 0;
	        Exception Ex = null;
	        bool DoLogging = ComUtils.EntryExitLogging("IPMSDataSortAttribute");
	        try
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataSortAttribute.getTag");
	            }
	            if (null != IDataSortAttributeRef)
	            {
	                // Reverses the cast in setTag: 4294967295 comes back as -1, so a value written
	                // through setTag reads back unchanged.
	                pDataAttributeTag = (int)IDataSortAttributeRef.Tag;
	            }
	            else
	            {
	                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSortAttributeRef ");
	            }
	        }
	        catch (Exception e)
	        {
	            Ex = ComUtils.ParseException(e);
	        }
	        finally
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataSortAttribute.getTag", Ex);
	            }
	        }
	        if (null != Ex)
	    	{
	    		throw Ex;
	    	}
	    }
	}

	/// <summary>
	/// Exposes an IGetDataQueryExpressionFactory through IPMSGetDataQueryExpressionFactory,
	/// returning its DataQueryExpressionFactory as whatever interface the caller requests.
	/// </summary>
	internal class IPMSGetDataQueryExpressionFactoryImpl : IPMSGetDataQueryExpressionFactory 
    {
        private object pureInnerObject;

		public IPMSGetDataQueryExpressionFactoryImpl(object passedObject) 
		{
			pureInnerObject = passedObject;
		}

		/// <summary>
		/// Same per-call as-cast pattern as in the other wrappers; null leads to the FailException
		/// below.
		/// </summary>
		private IGetDataQueryExpressionFactory IGetDataQueryExpressionFactoryRef
		{
		    get
		    {
		        return pureInnerObject as IGetDataQueryExpressionFactory;
		    }
		}

	    /// <summary>
	    /// Gets value of DataQueryExpressionFactory property
	    /// </summary>
	    /// <returns>DataQueryExpressionFactory property value</returns>
	    void IPMSGetDataQueryExpressionFactory.getDataQueryExpressionFactory(ref Guid riid, out IntPtr ppIDataQueryExpressionFactory)
	    {
	        ppIDataQueryExpressionFactory = IntPtr.Zero;
	        Exception Ex = null;
	        bool DoLogging = ComUtils.EntryExitLogging("IPMSGetDataQueryExpressionFactory");
	        try
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataQueryExpressionFactory.getDataQueryExpressionFactory");
	            }
                Object property = null;
	            if (null != IGetDataQueryExpressionFactoryRef)
	            {
	                // Read from the inner object on each request; the wrapper keeps no copy.
	                property = IGetDataQueryExpressionFactoryRef.DataQueryExpressionFactory;
	            }
	            else
	            {
	                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces DataQueryExpressionFactory ");
	            }
	            // Converted through the same path used by the other interface-typed getters in
	            // this file.
	            ComUtils.returnPureAsRequestedCOMInterface(property, riid, ref ppIDataQueryExpressionFactory);
	        }
	        catch (Exception e)
	        {
	            Ex = ComUtils.ParseException(e);
	        }
	        finally
	        {
	            if (DoLogging)
	            {
	                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataQueryExpressionFactory.getDataQueryExpressionFactory", Ex);
	            }
	        }
	        if (null != Ex)
	    	{
	    		throw Ex;
	    	}
	    }
	}
}
