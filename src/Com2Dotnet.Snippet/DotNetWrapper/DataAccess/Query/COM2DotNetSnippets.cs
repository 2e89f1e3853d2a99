/*
 * Wraps COM objects for data queries, sort attributes, query factories, repository access and
 * under-construction marks behind .NET interfaces. Each class holds one untyped COM reference and
 * casts it to its COM interface on every call. Every member runs the same sequence: read the
 * logging switch once, log entry, call the COM method, and turn any returned interface pointer
 * into a .NET wrapper through PureDotnetWrapperFactory. A finally block then logs exit and
 * releases any pointer. Exceptions are converted by ComUtils.ParseException and held until the
 * finally block has run, and only then thrown. Integer truth values become bool by comparing with
 * zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.Services;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF;
using Zentevik.EvvaVex.Public.Interfaces.Viewing;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Query;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using System.Reflection;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet {
namespace DotNetWrapper {
namespace DataAccess {
namespace Query  {
/// <summary>
/// Calls IDataQueryExpressionMatch COM object methods in .NET
/// </summary>
internal class IDataQueryExpressionMatchImpl : Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQueryExpressionMatch {

    /// <summary>
    /// Untyped COM reference from the constructor. It is never reassigned, so every call on this
    /// wrapper reaches the same COM object.
    /// </summary>
    private object comExternObject;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="passedObject">Passed COM Object</param>
    public IDataQueryExpressionMatchImpl(object passedObject)
    {
        // No check is made here. A null or wrongly typed object is accepted and only fails when a
        // member is first used.
        comExternObject = passedObject;
    }

	/// <summary>
	/// Typed reference
	/// </summary>
    private IPMSDataQueryExpressionMatch IPMSDataQueryExpressionMatchRef
    {
        get
        {
            // The as cast gives null when the object does not implement
            // IPMSDataQueryExpressionMatch. A call through that null then throws
            // NullReferenceException inside the member's try block, where it goes through
            // ParseException like any COM failure.
            return (comExternObject as IPMSDataQueryExpressionMatch);
        }
    }


    /// <summary>
    /// matches
    /// </summary>
    /// <param name="dataObject">boo.dataObject</param>
    /// <returns>out.matches</returns>
    bool Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQueryExpressionMatch.Matches( Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IHierarchicalDataObject dataObject) {
        // The COM method reports the match as an int. If the call throws before writing it, the
        // method rethrows instead of returning this initial 0.
        int retmatches = 0;
        Exception throw_me = null;
            // Starts at IntPtr.Zero so the Release in finally always has a defined value, even
            // when converting the argument fails before a pointer is produced.
            IntPtr dataObjectInterfacePointer = IntPtr.Zero;
        // Read once per call, so the entry and exit log lines are both written or both skipped
        // even if the setting changes during the call.
        bool entryExitLogging = ComUtils.EntryExitLogging("IDataQueryExpressionMatch");
        try {
            if (entryExitLogging)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionMatch.Matches");
            }

            //ensuring pure .net object is passed to COM dll
            ComUtils.returnPureAsRequestedCOMInterface(dataObject, ComUtils.IPMSHierarchicalDataObjectGuid, ref dataObjectInterfacePointer);

            // The interface identifier is passed by reference alongside the pointer, so the COM
            // side is told which interface the pointer carries.
            IPMSDataQueryExpressionMatchRef.matches(ref ComUtils.IPMSHierarchicalDataObjectGuid, dataObjectInterfacePointer, out retmatches);

        } catch (Exception ex) {
            // The exception is only stored here. Throwing is delayed so the finally block can log
            // it and release the pointer first.
            throw_me = ComUtils.ParseException(ex);
        } finally{
        	if (entryExitLogging)
        	{
        		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionMatch.Matches", throw_me); 
        	}
            // Releases the pointer this method obtained for the argument, on success and on
            // failure alike.
            ComUtils.Release(dataObjectInterfacePointer);
        }
        if (throw_me != null) {
            // Throws whatever ParseException returned, which may be a different object from the
            // one caught.
            throw throw_me;
        }
        // Any nonzero value counts as a match: 1 and -1 both give true, and only 0 gives false.
        return retmatches != 0;
    }
    

}// internal class IDataQueryExpressionMatchImpl 

/// <summary>
/// Calls IDataQuery COM object methods in .NET
/// </summary>
internal class IDataQueryImpl : Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQuery {

    /// <summary>
    /// Same role as in the other wrappers: the one COM object all members of IDataQueryImpl call
    /// into.
    /// </summary>
    private object comExternObject;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="passedObject">Passed COM Object</param>
    public IDataQueryImpl(object passedObject)
    {
        // Stored as given. Whether it supports IPMSDataQuery is only found out when a property is
        // used.
        comExternObject = passedObject;
    }

	/// <summary>
	/// Typed reference
	/// </summary>
    private IPMSDataQuery IPMSDataQueryRef
    {
        get
        {
            // Re-cast on every access, so no typed reference is cached that could drift from
            // comExternObject.
            return (comExternObject as IPMSDataQuery);
        }
    }


    /// <summary>
    /// Object type of the query to be satisfied.  
    ///     All persisent Data Objects created by the repository 
    ///     are of type PMSDataObject; this is the default type if nothing 
    ///     else is specified here.
    /// </summary>
    string Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQuery.ObjectType {
        get {
            Exception throw_me = null;
        // getObjectType writes this through out before any normal return, so the empty string is
        // never what a successful call returns.
        string retval = "";
            bool entryExitLogging = ComUtils.EntryExitLogging("IDataQuery");
            try {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQuery.ObjectType");
                }

                // The string comes back from COM with no conversion or trimming.
                IPMSDataQueryRef.getObjectType(out retval);

            } catch (Exception ex) {
                throw_me = ComUtils.ParseException(ex);
            } finally{
            	if (entryExitLogging)
            	{
            		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQuery.ObjectType", throw_me); 
            	}
            }
            if (throw_me != null) {
                throw throw_me;
            }
            return retval;
        }
        set {
            Exception throw_me = null;
                    bool entryExitLogging = ComUtils.EntryExitLogging("IDataQuery");
                try {
                    if (entryExitLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQuery.ObjectType");
                    }

                    // The value is passed on unchanged. A null or empty string reaches the COM
                    // object as given, and no default type name is substituted here.
                    IPMSDataQueryRef.setObjectType(value);

                } catch (Exception ex) {
                    throw_me = ComUtils.ParseException(ex);
                } finally{
                	if (entryExitLogging)
                	{
                		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQuery.ObjectType", throw_me); 
                	}
                }
                if (throw_me != null) {
                    throw throw_me;
            }
        }
    }
    /// <summary>
    /// (Boolean) expression used to evaluate Data Objects: those 
    ///     that satisfy the expression are in the intersection of 
    ///     the Data Object results,
    /// </summary>
    Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQueryExpression Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQuery.Expression {
        get {
            Exception throw_me = null;
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQueryExpression retval =  null;
            // Receives the raw pointer for the expression. Wrapping happens inside try, before
            // finally releases this method's pointer.
            IntPtr retvalInterfacePointer = IntPtr.Zero;
            bool entryExitLogging = ComUtils.EntryExitLogging("IDataQuery");
            try {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQuery.Expression");
                }

                IPMSDataQueryRef.getExpression(ref ComUtils.IPMSDataQueryExpressionGuid, out retvalInterfacePointer);
                // The class name "CPMSDataQueryExpression" tells the factory which wrapper to
                // build. If the result does not implement IDataQueryExpression, the as cast yields
                // null, which is returned without error.
                retval = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(retvalInterfacePointer, "CPMSDataQueryExpression") as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQueryExpression;

            } catch (Exception ex) {
                throw_me = ComUtils.ParseException(ex);
            } finally{
            	if (entryExitLogging)
            	{
            		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQuery.Expression", throw_me); 
            	}
                // Runs after wrapping on success, and also on failure, when the pointer may still
                // be IntPtr.Zero.
                ComUtils.Release(retvalInterfacePointer);
            }
            if (throw_me != null) {
                throw throw_me;
            }
            return retval;
        }
        set {
            Exception throw_me = null;
            // Filled by the conversion call below and released in finally, whether or not
            // setExpression succeeds.
            IntPtr valueInterfacePointer = IntPtr.Zero;
            bool entryExitLogging = ComUtils.EntryExitLogging("IDataQuery");
            try {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQuery.Expression");
                }

                //ensuring pure .net object is passed to COM dll
                ComUtils.returnPureAsRequestedCOMInterface(value, ComUtils.IPMSDataQueryExpressionGuid, ref valueInterfacePointer);

                // The same identifier field is used to convert the value and to tell setExpression
                // what the pointer is, so the two stay in step.
                IPMSDataQueryRef.setExpression(ref ComUtils.IPMSDataQueryExpressionGuid, valueInterfacePointer);

            } catch (Exception ex) {
                throw_me = ComUtils.ParseException(ex);
            } finally{
            	if (entryExitLogging)
            	{
            		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQuery.Expression", throw_me); 
            	}
                // This method does not keep its pointer to the expression beyond the call.
                ComUtils.Release(valueInterfacePointer);
            }
            if (throw_me != null) {
                throw throw_me;
            }
        }
    }
    /// <summary>
    /// (IList). Attribute used to sort objects obtained as a 
    ///     query results (from the IDataAccess service): the 
    ///     results placed in the collection are in sequence by 
    ///     the first sort attribute, then within the groups of 
    ///     objects in sequence by the second sort attribute and 
    ///     so on.
    /// </summary>
    System.Collections.IList Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQuery.SortAttributes {
        get {
            Exception throw_me = null;
        System.Collections.IList retval =  null;
            // Sort attributes travel as an ordered-collection interface pointer, not as a .NET
            // list.
            IntPtr retvalInterfacePointer = IntPtr.Zero;
            bool entryExitLogging = ComUtils.EntryExitLogging("IDataQuery");
            try {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQuery.SortAttributes");
                }

                // Asks for the IPMSOrderedCollection interface, whose wrapper is built from the
                // class name "CPMSOrderedCollection" on the next line.
                IPMSDataQueryRef.getSortAttributes(ref ComUtils.IPMSOrderedCollectionGuid, out retvalInterfacePointer);
                // A wrapper that does not implement IList gives null here rather than an error.
                // The list's order is the sort priority.
                retval = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(retvalInterfacePointer, "CPMSOrderedCollection") as System.Collections.IList;

            } catch (Exception ex) {
                throw_me = ComUtils.ParseException(ex);
            } finally{
            	if (entryExitLogging)
            	{
            		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQuery.SortAttributes", throw_me); 
            	}
                // Released after wrapping, so the getter holds no pointer once it returns.
                ComUtils.Release(retvalInterfacePointer);
            }
            if (throw_me != null) {
                throw throw_me;
            }
            return retval;
        }
        set {
            Exception throw_me = null;
            // Pointer for the caller's list after conversion to the ordered-collection interface.
            // It stays IntPtr.Zero if that conversion throws.
            IntPtr valueInterfacePointer = IntPtr.Zero;
            bool entryExitLogging = ComUtils.EntryExitLogging("IDataQuery");
            try {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQuery.SortAttributes");
                }

                //ensuring pure .net object is passed to COM dll
                ComUtils.returnPureAsRequestedCOMInterface(value, ComUtils.IPMSOrderedCollectionGuid, ref valueInterfacePointer);

                // Uses the same ordered-collection identifier as the getter, so a list read from
                // one query can be assigned to another in the same form.
                IPMSDataQueryRef.setSortAttributes(ref ComUtils.IPMSOrderedCollectionGuid, valueInterfacePointer);

            } catch (Exception ex) {
                throw_me = ComUtils.ParseException(ex);
            } finally{
            	if (entryExitLogging)
            	{
            		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQuery.SortAttributes", throw_me); 
            	}
                // Released on every path. The conversion's pointer never outlives the setter.
                ComUtils.Release(valueInterfacePointer);
            }
            if (throw_me != null) {
                throw throw_me;
            }
        }
    }
    

}// internal class IDataQueryImpl 

/// <summary>
/// Calls IDataQueryItemsFactory COM object methods in .NET
/// </summary>
internal class IDataQueryItemsFactoryImpl : Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQueryItemsFactory {

    private object comExternObject;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="passedObject">Passed COM Object</param>
    public IDataQueryItemsFactoryImpl(object passedObject)
    {
        // Stores the COM factory. Each create method below asks it for a new object on every call.
        comExternObject = passedObject;
    }

	/// <summary>
	/// Typed reference
	/// </summary>
    private IPMSDataQueryItemsFactory IPMSDataQueryItemsFactoryRef
    {
        get
        {
            return (comExternObject as IPMSDataQueryItemsFactory);
        }
    }


    /// <summary>
    /// createDataSortAttribute
    /// </summary>
    /// <returns>ret.createDataSortAttribute</returns>
    Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataSortAttribute Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQueryItemsFactory.CreateDataSortAttribute() {
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataSortAttribute retval = null;
        Exception throw_me = null;
        IntPtr retvalInterfacePointer = IntPtr.Zero;
        bool entryExitLogging = ComUtils.EntryExitLogging("IDataQueryItemsFactory");
        try {
            if (entryExitLogging)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQueryItemsFactory.CreateDataSortAttribute");
            }

            // Requests an IPMSDataSortAttribute pointer from the COM factory. Nothing is cached,
            // so two calls yield two separate attributes.
            IPMSDataQueryItemsFactoryRef.createDataSortAttribute( ref ComUtils.IPMSDataSortAttributeGuid, out retvalInterfacePointer);
            // The returned IDataSortAttribute exposes Tag and SortOrder, which can be set before
            // the attribute is put into a query's SortAttributes list.
            retval = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(retvalInterfacePointer, "CPMSDataSortAttribute") as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataSortAttribute;
        } catch (Exception ex) {
            throw_me = ComUtils.ParseException(ex);
        } finally{
        	if (entryExitLogging)
        	{
        		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQueryItemsFactory.CreateDataSortAttribute", throw_me); 
        	}
            // Released after wrapping. A failure in createDataSortAttribute still reaches this
            // with the pointer possibly still IntPtr.Zero.
            ComUtils.Release(retvalInterfacePointer);
        }
        if (throw_me != null) {
            throw throw_me;
        }
        return retval;
    }
    
    /// <summary>
    /// createDataQuery
    /// </summary>
    /// <returns>ret.createDataQuery</returns>
    Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQuery Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQueryItemsFactory.CreateDataQuery() {
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQuery retval = null;
        IntPtr retvalInterfacePointer = IntPtr.Zero;
        Exception throw_me = null;
        bool entryExitLogging = ComUtils.EntryExitLogging("IDataQueryItemsFactory");
        try {
            if (entryExitLogging)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQueryItemsFactory.CreateDataQuery");
            }

            // Same sequence as CreateDataSortAttribute, with the query's interface identifier in
            // place of the sort attribute's.
            IPMSDataQueryItemsFactoryRef.createDataQuery( ref ComUtils.IPMSDataQueryGuid, out retvalInterfacePointer);
            // Wraps as "CPMSDataQuery". A wrapper that is not an IDataQuery makes this method
            // return null.
            retval = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(retvalInterfacePointer, "CPMSDataQuery") as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQuery;
        } catch (Exception ex) {
            throw_me = ComUtils.ParseException(ex);
        } finally{
        	if (entryExitLogging)
        	{
        		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQueryItemsFactory.CreateDataQuery", throw_me); 
        	}
            // The pointer is released whether the query was created or the call failed.
            ComUtils.Release(retvalInterfacePointer);
        }
        if (throw_me != null) {
            throw throw_me;
        }
        return retval;
    }
    

}// internal class IDataQueryItemsFactoryImpl 

/// <summary>
/// Calls IDataSortAttribute COM object methods in .NET
/// </summary>
internal class IDataSortAttributeImpl : Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataSortAttribute {

    private object comExternObject;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="passedObject">Passed COM Object</param>
    public IDataSortAttributeImpl(object passedObject)
    {
        // The wrapped COM object backs both Tag and SortOrder.
        comExternObject = passedObject;
    }

	/// <summary>
	/// Typed reference
	/// </summary>
    private IPMSDataSortAttribute IPMSDataSortAttributeRef
    {
        get
        {
            return (comExternObject as IPMSDataSortAttribute);
        }
    }


    /// <summary>
    /// Class tag number of attribute to sort on.
    /// </summary>
    uint Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataSortAttribute.Tag {
        get {
            Exception throw_me = null;
        uint retval = 0;
            // The COM side holds the tag as a signed int, so it is read into an int and converted
            // afterwards.
            int tagTR = 0;
            bool entryExitLogging = ComUtils.EntryExitLogging("IDataSortAttribute");
            try {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataSortAttribute.Tag");
                }

                // After this call the int is cast to uint. In an unchecked context a negative
                // value wraps, for example -1 becomes 4294967295, while 5 stays 5.
                IPMSDataSortAttributeRef.getTag(out tagTR);

                // Translate Type

                retval = (uint) tagTR;

            } catch (Exception ex) {
                throw_me = ComUtils.ParseException(ex);
            } finally{
            	if (entryExitLogging)
            	{
            		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataSortAttribute.Tag", throw_me); 
            	}
            }
            if (throw_me != null) {
                throw throw_me;
            }
            return retval;
        }
        set {
            Exception throw_me = null;
                    bool entryExitLogging = ComUtils.EntryExitLogging("IDataSortAttribute");
                try {
                    if (entryExitLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataSortAttribute.Tag");
                    }

                    // Cast back to int for COM. In an unchecked context tags above 2147483647 wrap
                    // to negative, for example 4294967295 becomes -1, which the getter turns back
                    // into 4294967295.
                    IPMSDataSortAttributeRef.setTag((int) value);

                } catch (Exception ex) {
                    throw_me = ComUtils.ParseException(ex);
                } finally{
                	if (entryExitLogging)
                	{
                		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataSortAttribute.Tag", throw_me); 
                	}
                }
                if (throw_me != null) {
                    throw throw_me;
            }
        }
    }
    /// <summary>
    /// Ascending, descending or unspecified sort order.
    /// </summary>
    int Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataSortAttribute.SortOrder {
        get {
            Exception throw_me = null;
        int retval = 0;
            bool entryExitLogging = ComUtils.EntryExitLogging("IDataSortAttribute");
            try {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataSortAttribute.SortOrder");
                }

                // Returned as a raw int with no range check or mapping. Which numbers mean
                // ascending, descending or unspecified is not decided in this wrapper.
                IPMSDataSortAttributeRef.getSortOrder(out retval);

            } catch (Exception ex) {
                throw_me = ComUtils.ParseException(ex);
            } finally{
            	if (entryExitLogging)
            	{
            		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataSortAttribute.SortOrder", throw_me); 
            	}
            }
            if (throw_me != null) {
                throw throw_me;
            }
            return retval;
        }
        set {
            Exception throw_me = null;
                    bool entryExitLogging = ComUtils.EntryExitLogging("IDataSortAttribute");
                try {
                    if (entryExitLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataSortAttribute.SortOrder");
                    }

                    // Any int is forwarded, including values outside the intended sort orders.
                    // Rejection, if any, would come from the COM side as an exception.
                    IPMSDataSortAttributeRef.setSortOrder(value);

                } catch (Exception ex) {
                    throw_me = ComUtils.ParseException(ex);
                } finally{
                	if (entryExitLogging)
                	{
                		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataSortAttribute.SortOrder", throw_me); 
                	}
                }
                if (throw_me != null) {
                    throw throw_me;
            }
        }
    }
    

}// internal class IDataSortAttributeImpl 

/// <summary>
/// Calls IGetDataQueryExpressionFactory COM object methods in .NET
/// </summary>
internal class IGetDataQueryExpressionFactoryImpl : Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IGetDataQueryExpressionFactory {

    private object comExternObject;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="passedObject">Passed COM Object</param>
    public IGetDataQueryExpressionFactoryImpl(object passedObject)
    {
        // Holds the object that hands out the query expression factory through the read-only
        // property below.
        comExternObject = passedObject;
    }

	/// <summary>
	/// Typed reference
	/// </summary>
    private IPMSGetDataQueryExpressionFactory IPMSGetDataQueryExpressionFactoryRef
    {
        get
        {
            return (comExternObject as IPMSGetDataQueryExpressionFactory);
        }
    }


    /// <summary>
    /// A reference to the repository factory for other services.
    /// </summary>
    Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQueryExpressionFactory Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IGetDataQueryExpressionFactory.DataQueryExpressionFactory {
        get {
            Exception throw_me = null;
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQueryExpressionFactory retval =  null;
            IntPtr retvalInterfacePointer = IntPtr.Zero;
            bool entryExitLogging = ComUtils.EntryExitLogging("IGetDataQueryExpressionFactory");
            try {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IGetDataQueryExpressionFactory.DataQueryExpressionFactory");
                }

                // Read-only. Each read calls COM and the wrapper factory again, and nothing is
                // cached in this class.
                IPMSGetDataQueryExpressionFactoryRef.getDataQueryExpressionFactory( ref ComUtils.IPMSDataQueryExpressionFactoryGuid, out retvalInterfacePointer);
                // Wrapped as "CPMSDataQueryExpressionFactory". A wrapper not implementing
                // IDataQueryExpressionFactory makes the property return null.
                retval = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(retvalInterfacePointer, "CPMSDataQueryExpressionFactory") as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQueryExpressionFactory;

            } catch (Exception ex) {
                throw_me = ComUtils.ParseException(ex);
            } finally{
            	if (entryExitLogging)
            	{
            		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IGetDataQueryExpressionFactory.DataQueryExpressionFactory", throw_me); 
            	}
                // The pointer is released whether or not wrapping succeeded.
                ComUtils.Release(retvalInterfacePointer);
            }
            if (throw_me != null) {
                throw throw_me;
            }
            return retval;
        }
    }
    

}// internal class IGetDataQueryExpressionFactoryImpl 

}// namespace Query 

}// namespace DataAccess 

}// namespace DotNetWrapper 


}// namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet 
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet {
namespace DotNetWrapper {
namespace DataAccess {
namespace Repository  {

/// <summary>
/// Calls IDataAccess COM object methods in .NET
/// </summary>
internal class IDataAccessImpl : Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataAccess {

    private object comExternObject;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="passedObject">Passed COM Object</param>
    public IDataAccessImpl(object passedObject)
    {
        // Stores the repository access object used by AccessObjects and AccessObject.
        comExternObject = passedObject;
    }

	/// <summary>
	/// Typed reference
	/// </summary>
    private IPMSDataAccess IPMSDataAccessRef
    {
        get
        {
            return (comExternObject as IPMSDataAccess);
        }
    }


    /// <summary>
    /// accessObjects
    /// </summary>
    /// <param name="roidCltn">boo.roidCltn</param>
    /// <returns>ret.accessObjects</returns>
    System.Collections.IList Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataAccess.AccessObjects( System.Collections.IList roidCltn) {
        System.Collections.IList retval = null;
        // Count is read before the try block. A null roidCltn therefore throws
        // NullReferenceException directly, without going through ParseException or exit logging.
        int roidCltn_size = roidCltn.Count;
        // The array is taken from a shared cache, not newly allocated, and must be handed back
        // with Free in finally. The count, not the array's length, says how many entries are in
        // use.
        String[] roidCltn_stringArray = StringArrayCacheLargeEnough.Cache.Alloc(roidCltn_size);
            IntPtr retvalInterfacePointer = IntPtr.Zero;
        Exception throw_me = null;
        bool entryExitLogging = ComUtils.EntryExitLogging("IDataAccess");
        try {
            if (entryExitLogging)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAccess.AccessObjects");
            }

            //converting to stringArray
            for ( int i = 0; i < roidCltn_size; i++ ) {
            // Each element must be a string or null, and any other type throws
            // InvalidCastException, which is caught and parsed. For a list of two roids, size is 2
            // and entries 0 and 1 are filled.
            roidCltn_stringArray[i] = (string) roidCltn[i];
            }

            // The count is passed ahead of the array, so the COM method is told to read exactly
            // roidCltn_size entries. An empty list sends 0.
            IPMSDataAccessRef.accessObjects( roidCltn_size , roidCltn_stringArray, ref ComUtils.IPMSOrderedCollectionGuid, out retvalInterfacePointer);
            // The result is wrapped as an ordered collection, so the objects come back as an
            // IList, or null if the wrapper is not one.
            retval = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(retvalInterfacePointer, "CPMSOrderedCollection") as System.Collections.IList;
        } catch (Exception ex) {
            throw_me = ComUtils.ParseException(ex);
        } finally{
        	if (entryExitLogging)
        	{
        		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAccess.AccessObjects", throw_me); 
        	}
            ComUtils.Release(retvalInterfacePointer);
            // Returns the array to the cache by ref. This also runs when a cast or the COM call
            // fails, so the cached array is not lost.
            StringArrayCacheLargeEnough.Cache.Free(ref roidCltn_stringArray);
        }
        if (throw_me != null) {
            throw throw_me;
        }
        return retval;
    }
    
    /// <summary>
    /// accessObject
    /// </summary>
    /// <param name="roid">boo.roid</param>
    /// <returns>ret.accessObject</returns>
    Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataAccess.AccessObject( string roid) {
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject retval = null;
        Exception throw_me = null;
        IntPtr retvalInterfacePointer = IntPtr.Zero;
        bool entryExitLogging = ComUtils.EntryExitLogging("IDataAccess");
        try {
            if (entryExitLogging)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAccess.AccessObject");
            }

            // The roid string goes to COM unchanged, and the returned pointer is requested as a
            // persistent data object.
            IPMSDataAccessRef.accessObject( roid, ref ComUtils.IPMSPersistentDataObjectGuid, out retvalInterfacePointer);
            // Wrapped as "CPMSPersistentDataObject". If the wrapper is not an
            // IPersistentDataObject, the method returns null.
            retval = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(retvalInterfacePointer, "CPMSPersistentDataObject") as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject;
        } catch (Exception ex) {
            throw_me = ComUtils.ParseException(ex);
        } finally{
        	if (entryExitLogging)
        	{
        		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAccess.AccessObject", throw_me); 
        	}
            ComUtils.Release(retvalInterfacePointer);
        }
        if (throw_me != null) {
            throw throw_me;
        }
        return retval;
    }
    

}// internal class IDataAccessImpl 

/// <summary>
/// Calls IDataAnnotateConstruction COM object methods in .NET
/// </summary>
internal class IDataAnnotateConstructionImpl : Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataAnnotateConstruction {

    private object comExternObject;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="passedObject">Passed COM Object</param>
    public IDataAnnotateConstructionImpl(object passedObject)
    {
        // Stores the COM object used by all three under-construction members.
        comExternObject = passedObject;
    }

	/// <summary>
	/// Typed reference
	/// </summary>
    private IPMSDataAnnotateConstruction IPMSDataAnnotateConstructionRef
    {
        get
        {
            return (comExternObject as IPMSDataAnnotateConstruction);
        }
    }


    /// <summary>
    /// isUnderConstruction
    /// </summary>
    /// <param name="dataRoid">boo.dataRoid</param>
    /// <returns>out.isUnderConstruction</returns>
    bool Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataAnnotateConstruction.IsUnderConstruction( string dataRoid) {
        // The COM method reports the mark as an int, which is converted to bool at the end.
        int retisUnderConstruction = 0;
        Exception throw_me = null;
        bool entryExitLogging = ComUtils.EntryExitLogging("IDataAnnotateConstruction");
        try {
            if (entryExitLogging)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAnnotateConstruction.IsUnderConstruction");
            }

            // The roid is passed unchanged. Null or empty strings are not checked here.
            IPMSDataAnnotateConstructionRef.isUnderConstruction( dataRoid, out retisUnderConstruction);

        } catch (Exception ex) {
            throw_me = ComUtils.ParseException(ex);
        } finally{
        	if (entryExitLogging)
        	{
        		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAnnotateConstruction.IsUnderConstruction", throw_me); 
        	}
        }
        if (throw_me != null) {
            throw throw_me;
        }
        // Nonzero means under construction: 1 gives true and 0 gives false.
        return retisUnderConstruction != 0;
    }
    
    /// <summary>
    /// deannotateUnderConstruction
    /// </summary>
    /// <param name="dataRoid">boo.dataRoid</param>
    void Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataAnnotateConstruction.DeannotateUnderConstruction( string dataRoid) {
        Exception throw_me = null;
        bool entryExitLogging = ComUtils.EntryExitLogging("IDataAnnotateConstruction");
        try {
            if (entryExitLogging)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAnnotateConstruction.DeannotateUnderConstruction");
            }

            // Nothing is returned, so a failure shows only as the exception rethrown after
            // logging.
            IPMSDataAnnotateConstructionRef.deannotateUnderConstruction( dataRoid);
        } catch (Exception ex) {
            throw_me = ComUtils.ParseException(ex);
        } finally{
        	if (entryExitLogging)
        	{
        		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAnnotateConstruction.DeannotateUnderConstruction", throw_me); 
        	}
        }
        if (throw_me != null) {
            throw throw_me;
        }
    }
    
    /// <summary>
    /// annotateUnderConstruction
    /// </summary>
    /// <param name="dataRoid">boo.dataRoid</param>
    void Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataAnnotateConstruction.AnnotateUnderConstruction( string dataRoid) {
        Exception throw_me = null;
        bool entryExitLogging = ComUtils.EntryExitLogging("IDataAnnotateConstruction");
        try {
            if (entryExitLogging)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAnnotateConstruction.AnnotateUnderConstruction");
            }

            // Same shape as DeannotateUnderConstruction: the roid goes through unchanged and only
            // an exception signals failure.
            IPMSDataAnnotateConstructionRef.annotateUnderConstruction( dataRoid);
        } catch (Exception ex) {
            throw_me = ComUtils.ParseException(ex);
        } finally{
        	if (entryExitLogging)
        	{
        		ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAnnotateConstruction.AnnotateUnderConstruction", throw_me); 
        	}
        }
        if (throw_me != null) {
            throw throw_me;
        }
    }
    

}// internal class IDataAnnotateConstructionImpl 

}// namespace Repository 

}// namespace DataAccess 

}// namespace DotNetWrapper 


}// namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet 
