/*
 * Reports whether a managed IVerifyUsability object is usable and converts its results to the
 * integer and string outputs of IPMSVerifyUsability. Failures are parsed, logged on exit and
 * rethrown.
 */
using System;

using SystemCW = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
	internal class IPMSVerifyUsabilityImpl : Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSVerifyUsability
	{		
		private Object pureInnerObject;

		public IPMSVerifyUsabilityImpl(Object passedObject)
		{
		  pureInnerObject = passedObject;
		}
		
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IVerifyUsability IVerifyUsabilityRef
        {
            get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IVerifyUsability; }
        }
        
		public void verifyUsability(out int pUsableResult, out int pStatusCode, out string pStatusText)
		{
		  // All three outputs start at null or zero before any work is done.
		  pStatusText = null;
		  pStatusCode = default(int);
		  pUsableResult = default(int);
		  
		  Exception exc = null;
		  bool doTrace = SystemCW.EntryExitLogging("IPMSVerifyUsability");
		  try
		  {
		    if (doTrace)
		      SystemCW.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSVerifyUsability.verifyUsability");

		    uint statusCode = 0;
		    bool usableResult = false;
		    if (this.IVerifyUsabilityRef != null) 
		    {
		      // The inner call fills pStatusText directly, while the status code comes back as a
		      // uint in a local variable.
		      usableResult = IVerifyUsabilityRef.VerifyUsability(out statusCode, out pStatusText);
		    }
		    else
		    {
		      throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IVerifyUsabilityRef or IPMSVerifyUsabilityRef");
		    }

		    // The bool result becomes 1 or 0.
		    pUsableResult = (usableResult) ? 1 : 0;
		    // In the default unchecked context a status above int.MaxValue turns negative; for
		    // example, 0x80000000 becomes -2147483648.
		    pStatusCode = (int)statusCode;
		  }
		  catch (Exception e)
		  {
		    exc = SystemCW.ParseException(e);
		  }
		  finally
		  {
		    if (doTrace)
		      SystemCW.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSVerifyUsability.verifyUsability", exc);
		  }
		  
		  if (exc != null)
		  {
		    throw exc;
		  }
		}
    }
}
