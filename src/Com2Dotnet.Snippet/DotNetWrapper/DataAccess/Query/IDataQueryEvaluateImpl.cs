/*
 * Wraps a COM object that evaluates data queries synchronously behind the .NET IDataQueryEvaluate
 * interface. Both methods convert the .NET query, and for the restricted variant the domain list,
 * into COM pointers with returnPureAsRequestedCOMInterface. They call the COM evaluation and wrap
 * the returned ordered-collection pointer as an IList. In finally they release every pointer they
 * created or received. Failures are converted by ComUtils.ParseException, recorded by the optional
 * exit log and then rethrown.
 */
using System;
using System.Collections;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Query;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Query
{
	internal class IDataQueryEvaluateImpl : IDataQueryEvaluate
	{
		private object comExternObject;

		/// <summary>
		/// This is recast on each access; a null cast result surfaces as an exception from the
		/// evaluate call and goes through ParseException.
		/// </summary>
		private IPMSDataQueryEvaluate IPMSDataQueryEvaluateRef => comExternObject as IPMSDataQueryEvaluate;

	    public IDataQueryEvaluateImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

        IList IDataQueryEvaluate.EvaluateRestrictedDomain(IDataQuery dataQuery, IList domain)
		{
            IList resultCollection = null;
			IntPtr dataQueryPtr = System.IntPtr.Zero;
			IntPtr domainPtr = System.IntPtr.Zero;
			IntPtr resultsPtr = System.IntPtr.Zero;
			Exception ex = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IDataQueryEvaluate");
			try
			{
				if (entryExitLogging)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQueryEvaluate.EvaluateRestrictedDomain");
			    // The query and domain are converted to COM pointers in this order before the
			    // evaluation call, which needs both.
			    ComUtils.returnPureAsRequestedCOMInterface(dataQuery, ComUtils.IPMSDataQueryGuid, ref dataQueryPtr);
			    ComUtils.returnPureAsRequestedCOMInterface(domain, ComUtils.IPMSOrderedCollectionGuid, ref domainPtr);
			    // Each pointer travels with its interface GUID, and the result is requested by the
			    // ordered-collection GUID.
			    IPMSDataQueryEvaluateRef.evaluateRestrictedDomain(ref ComUtils.IPMSDataQueryGuid, dataQueryPtr, ref ComUtils.IPMSOrderedCollectionGuid, domainPtr, ref ComUtils.IPMSOrderedCollectionGuid, out resultsPtr);
				// If the wrapper is not an IList, the `as` cast makes the method return null
				// without an error.
				resultCollection = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(resultsPtr, "CPMSOrderedCollection") as IList;
			}
			catch (Exception ee)
			{
				ex = ComUtils.ParseException(ee);
			}
			finally
			{
				if (entryExitLogging)
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQueryEvaluate.EvaluateRestrictedDomain", ex);
				// All three pointers are released, including any still at IntPtr.Zero because an
				// earlier step threw.
				ComUtils.Release(dataQueryPtr);
				ComUtils.Release(domainPtr);
				ComUtils.Release(resultsPtr);
			}
			if (ex != null)
				throw ex;
			return resultCollection;  		
		}

		IList IDataQueryEvaluate.Evaluate(IDataQuery dataQuery)
		{
            IList resultCollection = null;
			IntPtr dataQueryPtr = System.IntPtr.Zero;
			IntPtr resultsPtr = System.IntPtr.Zero;
			Exception ex = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IDataQueryEvaluate");
			try
			{
				if (entryExitLogging)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQueryEvaluate.Evaluate");

			    // The query pointer exists only for the duration of this call and is released in
			    // finally.
			    ComUtils.returnPureAsRequestedCOMInterface(dataQuery, ComUtils.IPMSDataQueryGuid, ref dataQueryPtr);
			    this.IPMSDataQueryEvaluateRef.evaluate(ref ComUtils.IPMSDataQueryGuid, dataQueryPtr, ref ComUtils.IPMSOrderedCollectionGuid, out resultsPtr);
				resultCollection = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(resultsPtr, "CPMSOrderedCollection") as IList;
			}
			catch (Exception ee)
			{
				ex = ComUtils.ParseException(ee);
			}
			finally
			{
				if (entryExitLogging)
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQueryEvaluate.Evaluate", ex);
				ComUtils.Release(dataQueryPtr);
				// The result pointer is released after the wrapper has been built from it, and
				// also when evaluation failed.
				ComUtils.Release(resultsPtr);
			}
			if (ex != null)
				throw ex;
			return resultCollection;  		
		}
	}
}
