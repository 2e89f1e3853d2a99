/*
 * Wraps a COM object that evaluates data queries asynchronously behind the .NET
 * IAsynchronousDataQueryEvaluate interface. The two start methods turn the .NET query, and for the
 * restricted variant the domain list, into COM interface pointers with
 * returnPureAsRequestedCOMInterface. They pass these pointers with their GUIDs to the COM object
 * and release them in finally. GetTimedOutQueryResult waits up to the given milliseconds and
 * returns both a wrapped collection of results and a completion flag; StopEvaluate forwards a stop
 * request. Each member logs entry and exit when enabled, converts failures with
 * ComUtils.ParseException and rethrows only after the exit log.
 */
using System;
using System.Collections;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Query;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Query
{
	internal class IAsynchronousDataQueryEvaluateImpl : IAsynchronousDataQueryEvaluate
	{
		private object comExternObject;

		/// <summary>
		/// This is recast on every access; a failed cast gives null, and the resulting
		/// NullReferenceException is handled by the same catch as other failures.
		/// </summary>
		private IPMSAsynchronousDataQueryEvaluate IPMSAsynchronousDataQueryEvaluateRef => comExternObject as IPMSAsynchronousDataQueryEvaluate;

	    public IAsynchronousDataQueryEvaluateImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

		bool IAsynchronousDataQueryEvaluate.GetTimedOutQueryResult(int milliseconds, out IList resultsSincePreviousCall)
		{
			int bHasCompleted = 0;
            // The out parameter is set before the try because the assignment inside it may not
            // run. C# requires an out parameter to be assigned on every path that returns
            // normally.
            resultsSincePreviousCall = null;
			IntPtr resultsPtr = System.IntPtr.Zero;
			Exception ex = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IAsynchronousDataQueryEvaluate");
			try
			{
				if (entryExitLogging)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IAsynchronousDataQueryEvaluate.GetTimedOutQueryResult");

                // milliseconds goes to the COM call unchanged. Results come back as a raw
                // ordered-collection pointer, and completion comes back as an integer flag.
                IPMSAsynchronousDataQueryEvaluateRef.getTimedOutQueryResult(milliseconds, ref ComUtils.IPMSOrderedCollectionGuid, out resultsPtr, out bHasCompleted);
                resultsSincePreviousCall = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(resultsPtr, "CPMSOrderedCollection") as IList;
			}
			catch (Exception ee)
			{
				ex = ComUtils.ParseException(ee);
			}
			finally
			{
				if (entryExitLogging)
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IAsynchronousDataQueryEvaluate.GetTimedOutQueryResult", ex);
				// The results pointer is released after wrapping, or while still IntPtr.Zero if
				// the call failed first.
				ComUtils.Release(resultsPtr);
			}
			if (ex != null)
				throw ex;
			// Nonzero means evaluation has completed; zero means it is still running when the wait
			// ends.
			return (bHasCompleted != 0);  		
		}

		void IAsynchronousDataQueryEvaluate.StopEvaluate()
		{
			Exception ex = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IAsynchronousDataQueryEvaluate");
			try
			{
				if (entryExitLogging)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IAsynchronousDataQueryEvaluate.StopEvaluate");

				this.IPMSAsynchronousDataQueryEvaluateRef.stopEvaluate();
			}
			catch (Exception ee)
			{
				ex = ComUtils.ParseException(ee);
			}
			finally
			{
				if (entryExitLogging)
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IAsynchronousDataQueryEvaluate.StopEvaluate", ex);
			}
			if (ex != null)
				throw ex;
		}

		void IAsynchronousDataQueryEvaluate.StartEvaluateRestrictedDomain(IDataQuery dataQuery, IList domain)
		{
			Exception ex = null;
			IntPtr dataQueryPtr = System.IntPtr.Zero;
			IntPtr domainPtr = System.IntPtr.Zero;
			bool entryExitLogging = ComUtils.EntryExitLogging("IAsynchronousDataQueryEvaluate");
			try
			{
				if (entryExitLogging)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IAsynchronousDataQueryEvaluate.StartEvaluateRestrictedDomain");

			    // The .NET query is converted to a COM pointer for the data-query GUID, written
			    // into dataQueryPtr.
			    ComUtils.returnPureAsRequestedCOMInterface(dataQuery, ComUtils.IPMSDataQueryGuid, ref dataQueryPtr);
                // The domain list is converted the same way, for the ordered-collection GUID.
                ComUtils.returnPureAsRequestedCOMInterface(domain, ComUtils.IPMSOrderedCollectionGuid, ref domainPtr);
                IPMSAsynchronousDataQueryEvaluateRef.startEvaluateRestrictedDomain(ref ComUtils.IPMSDataQueryGuid, dataQueryPtr, ref ComUtils.IPMSOrderedCollectionGuid, domainPtr);
			}
			catch (Exception ee)
			{
				ex = ComUtils.ParseException(ee);
			}
			finally
			{
				if (entryExitLogging)
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IAsynchronousDataQueryEvaluate.StartEvaluateRestrictedDomain", ex);
				// Both pointers are released even if only the first conversion succeeded; the
				// other is still IntPtr.Zero.
				ComUtils.Release(dataQueryPtr);
				ComUtils.Release(domainPtr);
			}
			if (ex != null)
				throw ex;
		}

        void IAsynchronousDataQueryEvaluate.StartEvaluate(IDataQuery dataQuery)
		{
			IntPtr dataQueryPtr = System.IntPtr.Zero;
			Exception ex = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IAsynchronousDataQueryEvaluate");
			try
			{
				if (entryExitLogging)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IAsynchronousDataQueryEvaluate.StartEvaluate");
                // The query pointer is released in finally after startEvaluate returns or fails.
                ComUtils.returnPureAsRequestedCOMInterface(dataQuery, ComUtils.IPMSDataQueryGuid, ref dataQueryPtr);
				this.IPMSAsynchronousDataQueryEvaluateRef.startEvaluate(ref ComUtils.IPMSDataQueryGuid, dataQueryPtr);
			}
			catch (Exception ee)
			{
				ex = ComUtils.ParseException(ee);
			}
			finally
			{
				if (entryExitLogging)
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IAsynchronousDataQueryEvaluate.StartEvaluate", ex);
				ComUtils.Release(dataQueryPtr);
			}
			if (ex != null)
				throw ex;
		}
	}
}
