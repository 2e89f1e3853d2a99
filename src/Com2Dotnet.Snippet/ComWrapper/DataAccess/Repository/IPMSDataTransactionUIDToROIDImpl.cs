/*
 * Bridges the IPMSDataTransactionUIDToROID interface to a managed IDataTransactionUIDToROID
 * object, converting a transaction UID to a ROID and back. Each method checks that the wrapped
 * object supports the interface, forwards the string unchanged and returns the result through its
 * out parameter. Failures are not returned as a code here: the parsed exception is rethrown, but
 * only after exit logging has run.
 */
using System;

using SystemCW = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
	internal class IPMSDataTransactionUIDToROIDImpl : Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataTransactionUIDToROID
	{		
		private Object pureInnerObject;

		public IPMSDataTransactionUIDToROIDImpl(Object passedObject)
		{
		  pureInnerObject = passedObject;
		}
		
        /// <summary>
        /// Null when the wrapped object lacks the managed interface; both methods then throw
        /// FailException naming the object's runtime type.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataTransactionUIDToROID IDataTransactionUIDToROIDRef
        {
            get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataTransactionUIDToROID; }
        }
        
		public void computeROIDFromTransactionUid(string transUID, out string roid)
		{
		  // Cleared first so a failed call leaves roid null.
		  roid = null;

		  Exception exc = null;
		  bool doTrace = SystemCW.EntryExitLogging("IPMSDataTransactionUIDToROID");
		  try
		  {
		    if (doTrace)
		      SystemCW.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataTransactionUIDToROID.computeROIDFromTransactionUid");

		    if (this.IDataTransactionUIDToROIDRef != null) 
		    {
		      roid = IDataTransactionUIDToROIDRef.ComputeROIDFromTransactionUid(transUID);
		    }
		    else
		    {
		      throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataTransactionUIDToROIDRef or IPMSDataTransactionUIDToROIDRef");
		    }
		  }
		  catch (Exception e)
		  {
		    exc = SystemCW.ParseException(e);
		  }
		  finally
		  {
		    if (doTrace)
		      SystemCW.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataTransactionUIDToROID.computeROIDFromTransactionUid", exc);
		  }
		  
		  if (exc != null)
		  {
		    // The parsed exception is held until after the finally block so exit logging has
		    // recorded it before it is thrown.
		    throw exc;
		  }
		}

		/// <summary>
		/// Inverse of computeROIDFromTransactionUid with the same error handling; transUID stays
		/// null on failure.
		/// </summary>
		public void computeTransactionUidFromROID(string roid, out string transUID)
		{
		  transUID = null;

		  Exception exc = null;
		  bool doTrace = SystemCW.EntryExitLogging("IPMSDataTransactionUIDToROID");
		  try
		  {
		    if (doTrace)
		      SystemCW.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataTransactionUIDToROID.computeTransactionUidFromROID");

		    if (this.IDataTransactionUIDToROIDRef != null) 
		    {
		      transUID = IDataTransactionUIDToROIDRef.ComputeTransactionUidFromROID(roid);
		    }
		    else
		    {
		      throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataTransactionUIDToROIDRef or IPMSDataTransactionUIDToROIDRef");
		    }
		  }
		  catch (Exception e)
		  {
		    exc = SystemCW.ParseException(e);
		  }
		  finally
		  {
		    if (doTrace)
		      SystemCW.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataTransactionUIDToROID.computeTransactionUidFromROID", exc);
		  }
		  
		  if (exc != null)
		  {
		    throw exc;
		  }
		}
    }
}
