/*
 * Lets COM test a .NET query expression against a hierarchical data object. The matches method
 * checks the incoming interface id, unwraps the pointer through PureDotnetWrapperFactory, calls
 * Matches on the wrapped object and returns the boolean as an integer. Errors follow the same
 * catch, convert, log and rethrow sequence as the factory wrappers.
 */
using System;
using Zentevik.EvvaVex.Public.Exceptions;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Query;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Query
{
    internal class IPMSDataQueryExpressionMatchImpl : IPMSDataQueryExpressionMatch
{


		//Private pure inner object
		private Object pureInnerObject = null;

        public IPMSDataQueryExpressionMatchImpl(Object passedObject)
         {
             this.pureInnerObject = passedObject;
        } 

		//To be referred by all dotnet supported interface methods

         private IDataQueryExpressionMatch IDataQueryExpressionMatchRef
         {
             get { return this.pureInnerObject as IDataQueryExpressionMatch; }
         }




        
    	public void matches(	
    	
    		ref Guid riid,
    		IntPtr pIHierarchicalDataObject,
             out Int32 matches)
        {
			// Starts at 0 so any failed call reports no match rather than an unassigned value.
			matches = 0;

			
			bool returnValueof_matches = false;
            System.Exception exceptionOut = null;
	 		bool isEntryExitLogEnabled = ComUtils.EntryExitLogging("IPMSDataQueryExpressionMatch");
	 		try
			{
				if (isEntryExitLogEnabled)
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionMatch.matches");

	 			

    	 		//Check for unsupported types. These will be unrecoverable data corruptions
	 			ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSHierarchicalDataObjectGuid);

	 			                // Unwrapped only after the id check against the
	 			                // hierarchical-object id returns; an object that is not an
	 			                // IHierarchicalDataObject reaches Matches as null.
	 			                object pureObject1 = 
		 		PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIHierarchicalDataObject, "CPMSHierarchicalDataObject");	

				//Make the internal Call

                        if (IDataQueryExpressionMatchRef != null)
                        {
    						// COM receives the result as an integer: true becomes 1 and false 0.
    						// It is set only when the inner call returns, so an exception leaves
    						// 0.
    						returnValueof_matches = IDataQueryExpressionMatchRef
                            .Matches(		pureObject1 as IHierarchicalDataObject
    	);matches = returnValueof_matches ? 1 : 0;                        }
                        else
                        {
                            throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryExpressionMatchRef ");
                        }
    			
            }	
	 		catch(System.Exception e)
	 		{
                exceptionOut = ComUtils.ParseException (e);
	 		}
	 		finally
	 		{
	 			if (isEntryExitLogEnabled)
	 				ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryExpressionMatch.matches", exceptionOut);	
	 		}

            // Unlike the factory methods, nothing is marshalled back through a pointer; on failure
            // the converted exception is thrown after the exit log.
            if (exceptionOut != null)
                throw exceptionOut;
    	}                


}//class
}//namespace
