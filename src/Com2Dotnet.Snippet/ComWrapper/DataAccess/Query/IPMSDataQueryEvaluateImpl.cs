/*
 * Exposes a wrapped .NET object's IDataQueryEvaluate implementation through the synchronous COM
 * query evaluation interface. Each call checks the riid of every incoming pointer, wraps the
 * pointers with PureDotnetWrapperFactory, evaluates at once, and writes the result through
 * ComUtils as the interface named by the last riid. Errors are converted, logged at exit and
 * rethrown, in the same way as in the asynchronous wrapper.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Query;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Query
{
	internal class IPMSDataQueryEvaluateImpl: IPMSDataQueryEvaluate
	{
		private Object pureInnerObject = null; 

		public IPMSDataQueryEvaluateImpl(Object passedObject)
		{
			pureInnerObject=passedObject;
		}

		/// <summary>
		/// Returns null when the wrapped object does not implement IDataQueryEvaluate, which leads
		/// to the FailException branch.
		/// </summary>
		private IDataQueryEvaluate IDataQueryEvaluateRef
		{
			get
			{
				return pureInnerObject as IDataQueryEvaluate;
			}
		}

        /// <summary>
        /// Evaluates the query and returns its result in one call. riid1 describes the input
        /// pointer and must be the IPMSDataQuery GUID; riid2 chooses the interface of the returned
        /// collection.
        /// </summary>
        public void evaluate(ref Guid riid1, IntPtr pIDataQuery, ref Guid riid2, out IntPtr ppIOrderedCollection)
        {
            // Set first, so the caller gets a null pointer if anything fails before the result is
            // converted.
            ppIOrderedCollection = IntPtr.Zero;

            Exception ex = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataQueryEvaluate");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryEvaluate.evaluate");
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataQueryGuid);

                var dataQuery = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataQuery, "CPMSDataQuery");
                // Kept as object because the result is only passed on to ComUtils for conversion,
                // not used here.
                object resultExpression = null;
                if (IDataQueryEvaluateRef != null)
                {
                    resultExpression = IDataQueryEvaluateRef.Evaluate(dataQuery as IDataQuery);
                }
                else
                {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryEvaluateRef " );
				}

                // The conversion runs inside the try, so a failure while converting is logged and
                // rethrown like any other error.
                ComUtils.returnPureAsRequestedCOMInterface(resultExpression, riid2, ref ppIOrderedCollection);
            }
            catch (Exception e)
            {
                ex = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryEvaluate.evaluate", ex);
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Evaluates the query over the given domain collection. riid1 and riid2 are checked
        /// against the query and ordered-collection GUIDs, and riid3 chooses the interface of the
        /// result.
        /// </summary>
        public void evaluateRestrictedDomain(ref Guid riid1, IntPtr pIDataQuery, ref Guid riid2, IntPtr pIOrderedCollection, ref Guid riid3, out IntPtr ppIOrderedCollection)
        {
            ppIOrderedCollection = IntPtr.Zero;

            Exception ex = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataQueryEvaluate");
            object dataQuery = null, domain = null;
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryEvaluate.evaluateRestrictedDomain");
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataQueryGuid);
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSOrderedCollectionGuid);

				// Fills dataQuery and domain together; if a wrapper lacks the needed type, the
				// later casts pass null to the inner call.
				PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIDataQuery, "CPMSDataQuery", ref dataQuery, pIOrderedCollection, "CPMSOrderedCollection", ref domain);
                object resultExpression = null;
                if (IDataQueryEvaluateRef != null)
                {
                    resultExpression = IDataQueryEvaluateRef.EvaluateRestrictedDomain(dataQuery as IDataQuery, domain as IList);
                }
                else
                {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataQueryEvaluateRef " );
				}

                // The result is written through riid3, not riid2, because riid2 describes the
                // input domain.
                ComUtils.returnPureAsRequestedCOMInterface(resultExpression, riid3, ref ppIOrderedCollection);
            }
            catch (Exception e)
            {
                ex = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataQueryEvaluate.evaluateRestrictedDomain", ex);
            }
            // Rethrown only after the finally block, so the exit log always comes before the error
            // reaches the COM caller.
            if (ex != null) throw ex;
        }
	}
}
