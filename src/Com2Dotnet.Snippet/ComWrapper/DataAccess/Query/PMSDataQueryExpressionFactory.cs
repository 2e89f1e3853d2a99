/*
 * Exposes a .NET query-expression factory to COM callers. Each method takes COM-style arguments,
 * unwraps any incoming interface pointers into .NET objects through PureDotnetWrapperFactory, and
 * forwards them to the matching IDataQueryExpressionFactory method on the wrapped object. The
 * result goes back through an out IntPtr, for the interface id the caller asked for. Every method
 * runs the same sequence: clear the out pointer, optionally log entry, check the incoming
 * interface ids, unwrap, call, and marshal the result. It then catches and converts any exception
 * with ComUtils.ParseException, logs exit, and rethrows. The only state is the object given to the
 * constructor, which no method changes.
 */
using System;
using Zentevik.EvvaVex.Public.Exceptions;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Query;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Query
{
    /// <summary>
    /// Holds no query logic itself; every result comes from the wrapped object, so changes here
    /// concern only argument conversion, interface-id checks, logging and the error path.
    /// </summary>
    internal class IPMSDataQueryExpressionFactoryImpl : IPMSDataQueryExpressionFactory
{


		//Private pure inner object
		private Object pureInnerObject = null;

        /// <summary>
        /// Stores the object as given, with no type or null check; whether it supports
        /// IDataQueryExpressionFactory is discovered only per call, when a method reaches its else
        /// branch and throws FailException.
        /// </summary>
        public IPMSDataQueryExpressionFactoryImpl(Object passedObject)
         {
             this.pureInnerObject = passedObject;
        } 

		//To be referred by all dotnet supported interface methods

         private IDataQueryExpressionFactory IDataQueryExpressionFactoryRef
         {
             // Uses an as cast, so an object that does not implement the interface yields null
             // rather than an InvalidCastException; the cast is re-run on every access, which each
             // method does twice, once for the null test and once for the call.
             get { return this.pureInnerObject as IDataQueryExpressionFactory; }
         }




        
    	/// <summary>
    	/// Builds a contains expression from an attribute tag and an existing query expression;
    	/// riid1 describes the incoming pointer and riid2 names the interface the caller wants
    	/// back. The other pointer-taking methods below repeat these steps, differing only in which
    	/// arguments are checked, unwrapped and passed on.
    	/// </summary>
    	public void contains(	int dataAttributeTag,
    	
    		ref Guid riid1,
    		IntPtr pIDataQueryExpression1,
             ref Guid riid2,
             out IntPtr ppIDataQueryExpressionOut)
        {
			// Assigned before anything can throw, so the out parameter is definitely assigned and
			// reads as a null pointer whenever no result is marshalled.
			ppIDataQueryExpressionOut = IntPtr.Zero;
            // Holds the converted exception so the finally block can log it before it is rethrown
            // after the try.
            System.Exception exceptionOut = null;
	 		// Read once per call, so the entry and exit log lines are written together or not at
	 		// all, even if the setting changes while the call runs.
	 		bool isEntryExitLogEnabled = ComUtils.EntryExitLogging("IPMSDataQueryExpressionFactory");
	 		try
			{
				if (isEntryExitLogEnabled)
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.contains");

	 			

    	 		//Check for unsupported types. These will be unrecoverable data corruptions
	 			ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataQueryExpressionGuid);

	 			                // Unwrapping runs only after the interface-id check above returns,
	 			                // so if that check throws, the raw pointer is never handed to the
	 			                // wrapper factory; the second argument is the type name given to
	 			                // the factory for this pointer.
	 			                object pureObject1 = 
		 		PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataQueryExpression1, "CPMSDataQueryExpression");	

				//Make the internal Call
		         object returnValueof_contains = null;

                        // A null here means the wrapped object is not an
                        // IDataQueryExpressionFactory; if the wrapped object is itself null, the
                        // GetType call in the else branch throws NullReferenceException instead,
                        // which the catch below handles the same way.
                        if (IDataQueryExpressionFactoryRef != null)
                        {
    						// The tag is cast with (UInt32) in the default unchecked context, so a
    						// negative tag wraps rather than failing: -1 arrives as 4294967295.
    						// The as cast passes null to Contains when the unwrapped object is not
    						// an IDataQueryExpression, including when the wrapper factory returned
    						// null.
    						returnValueof_contains = IDataQueryExpressionFactoryRef
                            .Contains(		(UInt32)dataAttributeTag,
                                			pureObject1 as IDataQueryExpression
    	);
                        }
                        else
                        {
                            // Thrown inside the try, so it is caught by this method's own catch
                            // and goes through ParseException like any failure from the inner
                            // call.
                            throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryExpressionFactoryRef ");
                        }
    			//Returning the object as the request COM Guid interface
                ComUtils.returnPureAsRequestedCOMInterface(returnValueof_contains, riid2, ref ppIDataQueryExpressionOut);
            }	
	 		catch(System.Exception e)
	 		{
                // Whatever ParseException returns is what the COM caller finally sees, not
                // necessarily the original exception; if it returns null, the method completes
                // normally with the out pointer still zero.
                exceptionOut = ComUtils.ParseException (e);
	 		}
	 		finally
	 		{
	 			// Runs on both paths, passing the converted exception or null, so the exit line
	 			// records the outcome before any exception leaves the method.
	 			if (isEntryExitLogEnabled)
	 				ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.contains", exceptionOut);	
	 		}

            // Rethrowing here instead of inside the catch lets the finally block log first;
            // throwing an existing exception object restarts its stack trace at this statement.
            if (exceptionOut != null)
                throw exceptionOut;
    	}                



    	/// <summary>
    	/// Takes no interface pointer, so there is nothing to check or unwrap: the wildcard string
    	/// goes to Matches unchanged, null included, and only riid decides how the result is
    	/// returned.
    	/// </summary>
    	public void matches(	int dataAttributeTag,
    	String wildCardExpression,
    	
    	
    		ref Guid riid,
             out IntPtr ppIDataQueryExpression)
        {
			ppIDataQueryExpression = IntPtr.Zero;
            System.Exception exceptionOut = null;
	 		bool isEntryExitLogEnabled = ComUtils.EntryExitLogging("IPMSDataQueryExpressionFactory");
	 		try
			{
				if (isEntryExitLogEnabled)
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.matches");

	 			

	 			

				//Make the internal Call
		         object returnValueof_matches = null;

                        if (IDataQueryExpressionFactoryRef != null)
                        {
    						// Same unchecked tag cast as in contains; the wildcard syntax is
    						// whatever the inner Matches accepts, since nothing here validates it.
    						returnValueof_matches = IDataQueryExpressionFactoryRef
                            .Matches(		(UInt32)dataAttributeTag,
                                			wildCardExpression
    	);
                        }
                        else
                        {
                            throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryExpressionFactoryRef ");
                        }
    			//Returning the object as the request COM Guid interface
                ComUtils.returnPureAsRequestedCOMInterface(returnValueof_matches, riid, ref ppIDataQueryExpression);
            }	
	 		catch(System.Exception e)
	 		{
                exceptionOut = ComUtils.ParseException (e);
	 		}
	 		finally
	 		{
	 			if (isEntryExitLogEnabled)
	 				ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.matches", exceptionOut);	
	 		}

            if (exceptionOut != null)
                throw exceptionOut;
    	}                



    	/// <summary>
    	/// Unlike contains, the second operand is an attribute value, so riid1 is checked against
    	/// the attribute-value id; greaterEqual, lessEqual, greater, less and equals share this
    	/// shape and differ only in the inner method called.
    	/// </summary>
    	public void greaterEqual(	int dataAttributeTag,
    	
    		ref Guid riid1,
    		IntPtr pIDataAttributeValue,
             ref Guid riid2,
             out IntPtr ppIDataQueryExpression)
        {
			ppIDataQueryExpression = IntPtr.Zero;
            System.Exception exceptionOut = null;
	 		bool isEntryExitLogEnabled = ComUtils.EntryExitLogging("IPMSDataQueryExpressionFactory");
	 		try
			{
				if (isEntryExitLogEnabled)
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.greaterEqual");

	 			

    	 		//Check for unsupported types. These will be unrecoverable data corruptions
	 			ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataAttributeValueGuid);

	 			                // Passes the literal "unknown" as the type name for attribute
	 			                // values, where expression operands pass
	 			                // "CPMSDataQueryExpression"; this string is what the wrapper
	 			                // factory is given for this pointer.
	 			                object pureObject1 = 
		 		PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataAttributeValue, "unknown");	

				//Make the internal Call
		         object returnValueof_greaterEqual = null;

                        if (IDataQueryExpressionFactoryRef != null)
                        {
    						// A value that unwraps to something other than IDataAttributeValue
    						// reaches GreaterEqual as null.
    						returnValueof_greaterEqual = IDataQueryExpressionFactoryRef
                            .GreaterEqual(		(UInt32)dataAttributeTag,
                                			pureObject1 as IDataAttributeValue
    	);
                        }
                        else
                        {
                            throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryExpressionFactoryRef ");
                        }
    			//Returning the object as the request COM Guid interface
                ComUtils.returnPureAsRequestedCOMInterface(returnValueof_greaterEqual, riid2, ref ppIDataQueryExpression);
            }	
	 		catch(System.Exception e)
	 		{
                exceptionOut = ComUtils.ParseException (e);
	 		}
	 		finally
	 		{
	 			if (isEntryExitLogEnabled)
	 				ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.greaterEqual", exceptionOut);	
	 		}

            if (exceptionOut != null)
                throw exceptionOut;
    	}                



    	/// <summary>
    	/// riid2 is not checked against any id here; it is only passed on when the result is
    	/// marshalled back to the caller.
    	/// </summary>
    	public void lessEqual(	int dataAttributeTag,
    	
    		ref Guid riid1,
    		IntPtr pIDataAttributeValue,
             ref Guid riid2,
             out IntPtr ppIDataQueryExpression)
        {
			ppIDataQueryExpression = IntPtr.Zero;
            System.Exception exceptionOut = null;
	 		bool isEntryExitLogEnabled = ComUtils.EntryExitLogging("IPMSDataQueryExpressionFactory");
	 		try
			{
				if (isEntryExitLogEnabled)
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.lessEqual");

	 			

    	 		//Check for unsupported types. These will be unrecoverable data corruptions
	 			ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataAttributeValueGuid);

	 			                object pureObject1 = 
		 		PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataAttributeValue, "unknown");	

				//Make the internal Call
		         object returnValueof_lessEqual = null;

                        if (IDataQueryExpressionFactoryRef != null)
                        {
    						returnValueof_lessEqual = IDataQueryExpressionFactoryRef
                            .LessEqual(		(UInt32)dataAttributeTag,
                                			pureObject1 as IDataAttributeValue
    	);
                        }
                        else
                        {
                            throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryExpressionFactoryRef ");
                        }
    			//Returning the object as the request COM Guid interface
                ComUtils.returnPureAsRequestedCOMInterface(returnValueof_lessEqual, riid2, ref ppIDataQueryExpression);
            }	
	 		catch(System.Exception e)
	 		{
                exceptionOut = ComUtils.ParseException (e);
	 		}
	 		finally
	 		{
	 			if (isEntryExitLogEnabled)
	 				ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.lessEqual", exceptionOut);	
	 		}

            if (exceptionOut != null)
                throw exceptionOut;
    	}                



    	/// <summary>
    	/// Forwards to Greater, leaving the comparison entirely to the inner factory; tag and value
    	/// are passed with no range or null checks.
    	/// </summary>
    	public void greater(	int dataAttributeTag,
    	
    		ref Guid riid1,
    		IntPtr pIDataAttributeValue,
             ref Guid riid2,
             out IntPtr ppIDataQueryExpression)
        {
			ppIDataQueryExpression = IntPtr.Zero;
            System.Exception exceptionOut = null;
	 		bool isEntryExitLogEnabled = ComUtils.EntryExitLogging("IPMSDataQueryExpressionFactory");
	 		try
			{
				if (isEntryExitLogEnabled)
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.greater");

	 			

    	 		//Check for unsupported types. These will be unrecoverable data corruptions
	 			ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataAttributeValueGuid);

	 			                object pureObject1 = 
		 		PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataAttributeValue, "unknown");	

				//Make the internal Call
		         object returnValueof_greater = null;

                        if (IDataQueryExpressionFactoryRef != null)
                        {
    						returnValueof_greater = IDataQueryExpressionFactoryRef
                            .Greater(		(UInt32)dataAttributeTag,
                                			pureObject1 as IDataAttributeValue
    	);
                        }
                        else
                        {
                            throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryExpressionFactoryRef ");
                        }
    			//Returning the object as the request COM Guid interface
                ComUtils.returnPureAsRequestedCOMInterface(returnValueof_greater, riid2, ref ppIDataQueryExpression);
            }	
	 		catch(System.Exception e)
	 		{
                exceptionOut = ComUtils.ParseException (e);
	 		}
	 		finally
	 		{
	 			if (isEntryExitLogEnabled)
	 				ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.greater", exceptionOut);	
	 		}

            if (exceptionOut != null)
                throw exceptionOut;
    	}                



    	/// <summary>
    	/// Argument handling matches greater exactly, so a change to one of the five comparison
    	/// wrappers usually needs the same change in the other four.
    	/// </summary>
    	public void less(	int dataAttributeTag,
    	
    		ref Guid riid1,
    		IntPtr pIDataAttributeValue,
             ref Guid riid2,
             out IntPtr ppIDataQueryExpression)
        {
			ppIDataQueryExpression = IntPtr.Zero;
            System.Exception exceptionOut = null;
	 		bool isEntryExitLogEnabled = ComUtils.EntryExitLogging("IPMSDataQueryExpressionFactory");
	 		try
			{
				if (isEntryExitLogEnabled)
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.less");

	 			

    	 		//Check for unsupported types. These will be unrecoverable data corruptions
	 			ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataAttributeValueGuid);

	 			                object pureObject1 = 
		 		PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataAttributeValue, "unknown");	

				//Make the internal Call
		         object returnValueof_less = null;

                        if (IDataQueryExpressionFactoryRef != null)
                        {
    						returnValueof_less = IDataQueryExpressionFactoryRef
                            .Less(		(UInt32)dataAttributeTag,
                                			pureObject1 as IDataAttributeValue
    	);
                        }
                        else
                        {
                            throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryExpressionFactoryRef ");
                        }
    			//Returning the object as the request COM Guid interface
                ComUtils.returnPureAsRequestedCOMInterface(returnValueof_less, riid2, ref ppIDataQueryExpression);
            }	
	 		catch(System.Exception e)
	 		{
                exceptionOut = ComUtils.ParseException (e);
	 		}
	 		finally
	 		{
	 			if (isEntryExitLogEnabled)
	 				ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.less", exceptionOut);	
	 		}

            if (exceptionOut != null)
                throw exceptionOut;
    	}                



    	public void equals(	int dataAttributeTag,
    	
    		ref Guid riid1,
    		IntPtr pIDataAttributeValue,
             ref Guid riid2,
             out IntPtr ppIDataQueryExpression)
        {
			ppIDataQueryExpression = IntPtr.Zero;
            System.Exception exceptionOut = null;
	 		bool isEntryExitLogEnabled = ComUtils.EntryExitLogging("IPMSDataQueryExpressionFactory");
	 		try
			{
				if (isEntryExitLogEnabled)
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.equals");

	 			

    	 		//Check for unsupported types. These will be unrecoverable data corruptions
	 			ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataAttributeValueGuid);

	 			                object pureObject1 = 
		 		PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataAttributeValue, "unknown");	

				//Make the internal Call
		         object returnValueof_equals = null;

                        if (IDataQueryExpressionFactoryRef != null)
                        {
    						// The two-argument call binds to the factory interface's
    						// Equals(UInt32, IDataAttributeValue), not to object.Equals, whose
    						// instance form takes a single argument.
    						returnValueof_equals = IDataQueryExpressionFactoryRef
                            .Equals(		(UInt32)dataAttributeTag,
                                			pureObject1 as IDataAttributeValue
    	);
                        }
                        else
                        {
                            throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryExpressionFactoryRef ");
                        }
    			//Returning the object as the request COM Guid interface
                ComUtils.returnPureAsRequestedCOMInterface(returnValueof_equals, riid2, ref ppIDataQueryExpression);
            }	
	 		catch(System.Exception e)
	 		{
                exceptionOut = ComUtils.ParseException (e);
	 		}
	 		finally
	 		{
	 			if (isEntryExitLogEnabled)
	 				ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.equals", exceptionOut);	
	 		}

            if (exceptionOut != null)
                throw exceptionOut;
    	}                



    	/// <summary>
    	/// Needs only the tag, so there are no incoming interface ids to check; riid alone governs
    	/// the returned interface.
    	/// </summary>
    	public void exists(	int dataAttributeTag,
    	
    	
    		ref Guid riid,
             out IntPtr ppIDataQueryExpression)
        {
			ppIDataQueryExpression = IntPtr.Zero;
            System.Exception exceptionOut = null;
	 		bool isEntryExitLogEnabled = ComUtils.EntryExitLogging("IPMSDataQueryExpressionFactory");
	 		try
			{
				if (isEntryExitLogEnabled)
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.exists");

	 			

	 			

				//Make the internal Call
		         object returnValueof_exists = null;

                        if (IDataQueryExpressionFactoryRef != null)
                        {
    						returnValueof_exists = IDataQueryExpressionFactoryRef
                            .Exists(		(UInt32)dataAttributeTag
    	);
                        }
                        else
                        {
                            throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryExpressionFactoryRef ");
                        }
    			//Returning the object as the request COM Guid interface
                ComUtils.returnPureAsRequestedCOMInterface(returnValueof_exists, riid, ref ppIDataQueryExpression);
            }	
	 		catch(System.Exception e)
	 		{
                exceptionOut = ComUtils.ParseException (e);
	 		}
	 		finally
	 		{
	 			if (isEntryExitLogEnabled)
	 				ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.exists", exceptionOut);	
	 		}

            if (exceptionOut != null)
                throw exceptionOut;
    	}                



    	/// <summary>
    	/// Takes one expression and returns whatever the inner Not builds from it; the operand is
    	/// checked and unwrapped exactly as in contains.
    	/// </summary>
    	public void not(
    	
    		ref Guid riid1,
    		IntPtr pIDataQueryExpression,
             ref Guid riid2,
             out IntPtr ppIDataQueryExpression)
        {
			ppIDataQueryExpression = IntPtr.Zero;
            System.Exception exceptionOut = null;
	 		bool isEntryExitLogEnabled = ComUtils.EntryExitLogging("IPMSDataQueryExpressionFactory");
	 		try
			{
				if (isEntryExitLogEnabled)
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.not");

	 			

    	 		//Check for unsupported types. These will be unrecoverable data corruptions
	 			ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataQueryExpressionGuid);

	 			                object pureObject1 = 
		 		PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataQueryExpression, "CPMSDataQueryExpression");	

				//Make the internal Call
		         object returnValueof_not = null;

                        // An operand that does not unwrap to IDataQueryExpression reaches Not as
                        // null.
                        if (IDataQueryExpressionFactoryRef != null)
                        {
    						returnValueof_not = IDataQueryExpressionFactoryRef
                            .Not(		pureObject1 as IDataQueryExpression
    	);
                        }
                        else
                        {
                            throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryExpressionFactoryRef ");
                        }
    			//Returning the object as the request COM Guid interface
                ComUtils.returnPureAsRequestedCOMInterface(returnValueof_not, riid2, ref ppIDataQueryExpression);
            }	
	 		catch(System.Exception e)
	 		{
                exceptionOut = ComUtils.ParseException (e);
	 		}
	 		finally
	 		{
	 			if (isEntryExitLogEnabled)
	 				ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.not", exceptionOut);	
	 		}

            if (exceptionOut != null)
                throw exceptionOut;
    	}                



    	/// <summary>
    	/// Combines two expressions; riid1 and riid2 describe the inputs and riid3 the requested
    	/// result, so the result id comes third here rather than second.
    	/// </summary>
    	public void or(
    	
    		ref Guid riid1,
    		IntPtr pIDataQueryExpression1,
             ref Guid riid2,
             IntPtr pIDataQueryExpression2,
             ref Guid riid3,
             out IntPtr ppIDataQueryExpression)
        {
			ppIDataQueryExpression = IntPtr.Zero;
            System.Exception exceptionOut = null;
	 		bool isEntryExitLogEnabled = ComUtils.EntryExitLogging("IPMSDataQueryExpressionFactory");
	 		try
			{
				if (isEntryExitLogEnabled)
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.or");

	 			

    	 		//Check for unsupported types. These will be unrecoverable data corruptions
	 			ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataQueryExpressionGuid);

    	 		//Check for unsupported types. These will be unrecoverable data corruptions
	 			ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSDataQueryExpressionGuid);

	 			                // Both ids are checked before either pointer is unwrapped, and
	 			                // both pointers go to GetPureDotnetWrappersFor in one call, which
	 			                // fills the two locals by reference; they start as null so they
	 			                // are definitely assigned before being passed by ref.
	 			                object pureObject1 = null;
			                object pureObject2 = null;
		 		PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIDataQueryExpression1, "CPMSDataQueryExpression", ref pureObject1,pIDataQueryExpression2, "CPMSDataQueryExpression", ref pureObject2);	

				//Make the internal Call
		         object returnValueof_or = null;

                        if (IDataQueryExpressionFactoryRef != null)
                        {
    						returnValueof_or = IDataQueryExpressionFactoryRef
                            .Or(		pureObject1 as IDataQueryExpression,
                                			pureObject2 as IDataQueryExpression
    	);
                        }
                        else
                        {
                            throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryExpressionFactoryRef ");
                        }
    			//Returning the object as the request COM Guid interface
                ComUtils.returnPureAsRequestedCOMInterface(returnValueof_or, riid3, ref ppIDataQueryExpression);
            }	
	 		catch(System.Exception e)
	 		{
                exceptionOut = ComUtils.ParseException (e);
	 		}
	 		finally
	 		{
	 			if (isEntryExitLogEnabled)
	 				ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.or", exceptionOut);	
	 		}

            if (exceptionOut != null)
                throw exceptionOut;
    	}                



    	/// <summary>
    	/// Same sequence as or, forwarding the two unwrapped operands to And in the order received.
    	/// </summary>
    	public void and(
    	
    		ref Guid riid1,
    		IntPtr pIDataQueryExpression1,
             ref Guid riid2,
             IntPtr pIDataQueryExpression2,
             ref Guid riid3,
             out IntPtr ppIDataQueryExpression)
        {
			ppIDataQueryExpression = IntPtr.Zero;
            System.Exception exceptionOut = null;
	 		bool isEntryExitLogEnabled = ComUtils.EntryExitLogging("IPMSDataQueryExpressionFactory");
	 		try
			{
				if (isEntryExitLogEnabled)
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.and");

	 			

    	 		//Check for unsupported types. These will be unrecoverable data corruptions
	 			ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataQueryExpressionGuid);

    	 		//Check for unsupported types. These will be unrecoverable data corruptions
	 			ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSDataQueryExpressionGuid);

	 			                object pureObject1 = null;
			                object pureObject2 = null;
		 		PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIDataQueryExpression1, "CPMSDataQueryExpression", ref pureObject1,pIDataQueryExpression2, "CPMSDataQueryExpression", ref pureObject2);	

				//Make the internal Call
		         object returnValueof_and = null;

                        if (IDataQueryExpressionFactoryRef != null)
                        {
    						returnValueof_and = IDataQueryExpressionFactoryRef
                            .And(		pureObject1 as IDataQueryExpression,
                                			pureObject2 as IDataQueryExpression
    	);
                        }
                        else
                        {
                            throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryExpressionFactoryRef ");
                        }
    			//Returning the object as the request COM Guid interface
                ComUtils.returnPureAsRequestedCOMInterface(returnValueof_and, riid3, ref ppIDataQueryExpression);
            }	
	 		catch(System.Exception e)
	 		{
                exceptionOut = ComUtils.ParseException (e);
	 		}
	 		finally
	 		{
	 			if (isEntryExitLogEnabled)
	 				ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.and", exceptionOut);	
	 		}

            if (exceptionOut != null)
                throw exceptionOut;
    	}                



    	/// <summary>
    	/// Takes no operands, so beyond the shared logging and error handling the only work is
    	/// marshalling the AlwaysTrue result to the interface named by riid.
    	/// </summary>
    	public void alwaysTrue(
    	
    	
    		ref Guid riid,
             out IntPtr ppIDataQueryExpression)
        {
			ppIDataQueryExpression = IntPtr.Zero;
            System.Exception exceptionOut = null;
	 		bool isEntryExitLogEnabled = ComUtils.EntryExitLogging("IPMSDataQueryExpressionFactory");
	 		try
			{
				if (isEntryExitLogEnabled)
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.alwaysTrue");

	 			

	 			

				//Make the internal Call
		         object returnValueof_alwaysTrue = null;

                        if (IDataQueryExpressionFactoryRef != null)
                        {
    						returnValueof_alwaysTrue = IDataQueryExpressionFactoryRef
                            .AlwaysTrue();
                        }
                        else
                        {
                            throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryExpressionFactoryRef ");
                        }
    			//Returning the object as the request COM Guid interface
                ComUtils.returnPureAsRequestedCOMInterface(returnValueof_alwaysTrue, riid, ref ppIDataQueryExpression);
            }	
	 		catch(System.Exception e)
	 		{
                exceptionOut = ComUtils.ParseException (e);
	 		}
	 		finally
	 		{
	 			if (isEntryExitLogEnabled)
	 				ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionFactory.alwaysTrue", exceptionOut);	
	 		}

            if (exceptionOut != null)
                throw exceptionOut;
    	}                


}//class
}//namespace
