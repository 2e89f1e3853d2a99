/*
 * Adapts a wrapped .NET object to the COM-facing asynchronous query evaluation interface. Each
 * method forwards to the object's IAsynchronousDataQueryEvaluate implementation. Incoming COM
 * pointers are turned into .NET wrappers through PureDotnetWrapperFactory, and the result list is
 * returned as a COM interface pointer through ComUtils. Every method uses the same pattern:
 * optional entry logging, the call, exception conversion, exit logging, and then a rethrow. The
 * intended order is a start call, then polling with getTimedOutQueryResult, with stopEvaluate to
 * end evaluation.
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
	internal class IPMSAsynchronousDataQueryEvaluateImpl: IPMSAsynchronousDataQueryEvaluate
	{
		/// <summary>
		/// The wrapped .NET object, kept as a plain object so that its interface support is only
		/// checked when a method is called.
		/// </summary>
		private Object pureInnerObject = null; 

		public IPMSAsynchronousDataQueryEvaluateImpl(Object passedObject)
		{
			pureInnerObject=passedObject;
		}

		/// <summary>
		/// Recast on every access; it yields null when the wrapped object does not implement
		/// IAsynchronousDataQueryEvaluate, and that null selects the FailException branch in each
		/// method.
		/// </summary>
		private IAsynchronousDataQueryEvaluate IAsynchronousDataQueryEvaluateRef
		{
			get
			{
				return pureInnerObject as IAsynchronousDataQueryEvaluate;
			}
		}

        /// <summary>
        /// Polls for the result of an evaluation started earlier, waiting up to timeout. The list
        /// the inner object returns is handed back as the interface named by riid. pCompleted
        /// reports whether the inner call said evaluation finished.
        /// </summary>
        public void getTimedOutQueryResult(int timeout, ref Guid riid, out IntPtr ppIOrderedCollection, out int pCompleted)
        {
            // These out values start as a null pointer and not-completed, so a failure before the
            // inner call leaves them in that state.
            ppIOrderedCollection = IntPtr.Zero;
            pCompleted = 0;

            var resultExpressionEvaluated = false;

            Exception ex = null;
            // Read once per call, so the entry log and the exit log are both written or both
            // skipped.
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSAsynchronousDataQueryEvaluate");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSAsynchronousDataQueryEvaluate.getTimedOutQueryResult");
                if (IAsynchronousDataQueryEvaluateRef != null)
                {
                    IList resultExpression;
                    resultExpressionEvaluated = IAsynchronousDataQueryEvaluateRef.GetTimedOutQueryResult(timeout, out resultExpression);

                    // A true result from the inner call becomes 1 and false becomes 0, the integer
                    // flag the COM signature uses.
                    pCompleted = (resultExpressionEvaluated) ? 1 : 0;
                    // riid is not checked here; it only selects which interface of
                    // resultExpression is written to ppIOrderedCollection.
                    ComUtils.returnPureAsRequestedCOMInterface(resultExpression, riid, ref ppIOrderedCollection);
                }
                else
                {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IAsynchronousDataQueryEvaluateRef " );
				}
            }
            catch (Exception e)
            {
                // Every exception is held and converted instead of leaving at once, so the finally
                // block can log the exit together with the error.
                ex = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSAsynchronousDataQueryEvaluate.getTimedOutQueryResult", ex);
            }
            // The rethrow comes after the finally block, so the exit log is already written when
            // the caller sees the exception.
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Forwards a stop request to the wrapped object; it takes no arguments and returns
        /// nothing.
        /// </summary>
        public void stopEvaluate()
        {
            Exception ex = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSAsynchronousDataQueryEvaluate");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSAsynchronousDataQueryEvaluate.stopEvaluate");
                if (IAsynchronousDataQueryEvaluateRef != null)
                {
                    IAsynchronousDataQueryEvaluateRef.StopEvaluate();
                }
                else
                {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IAsynchronousDataQueryEvaluateRef " );
				}
            }
            catch (Exception e)
            {
                ex = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSAsynchronousDataQueryEvaluate.stopEvaluate", ex);
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Starts an asynchronous evaluation of the query passed as a COM pointer; results are
        /// collected later through getTimedOutQueryResult.
        /// </summary>
        public void startEvaluate(ref Guid riid, IntPtr pIDataQuery)
        {
            Exception ex = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSAsynchronousDataQueryEvaluate");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSAsynchronousDataQueryEvaluate.startEvaluate");
                // riid must name the IPMSDataQuery interface, and this check runs before
                // pIDataQuery is used.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataQueryGuid);

                // The wrapper is created before the interface check, so a bad pointer fails here
                // even when the wrapped object lacks the interface.
                var dataQuery = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataQuery, "CPMSDataQuery");
                if (IAsynchronousDataQueryEvaluateRef != null)
                {
                    // If the wrapper does not implement IDataQuery, the `as` cast passes null to
                    // StartEvaluate.
                    IAsynchronousDataQueryEvaluateRef.StartEvaluate(dataQuery as IDataQuery);
                }
                else
                {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IAsynchronousDataQueryEvaluateRef " );
				}
            }
            catch (Exception e)
            {
                ex = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSAsynchronousDataQueryEvaluate.startEvaluate", ex);
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Like startEvaluate, but it also takes an ordered collection that limits the domain the
        /// query runs over. Each pointer has its own riid, checked against its own interface GUID.
        /// </summary>
        public void startEvaluateRestrictedDomain(ref Guid riid1, IntPtr pIDataQuery, ref Guid riid2, IntPtr pIOrderedCollection)
        {
            Exception ex = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSAsynchronousDataQueryEvaluate");
            object dataQuery = null, domain = null;
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSAsynchronousDataQueryEvaluate.startEvaluateRestrictedDomain");
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataQueryGuid);
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSOrderedCollectionGuid);

                // One call fills both dataQuery and domain through their ref parameters, taking
                // them in the same order as the pointers.
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIDataQuery, "CPMSDataQuery", ref dataQuery, pIOrderedCollection, "CPMSOrderedCollection", ref domain);
                if (IAsynchronousDataQueryEvaluateRef != null)
                {
                    // The domain wrapper is cast to IList, and either cast yields null if the
                    // wrapper lacks that type.
                    IAsynchronousDataQueryEvaluateRef.StartEvaluateRestrictedDomain(dataQuery as IDataQuery, domain as IList);
                }
                else
                {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IAsynchronousDataQueryEvaluateRef " );
				}
            }
            catch (Exception e)
            {
                ex = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSAsynchronousDataQueryEvaluate.startEvaluateRestrictedDomain", ex);
            }
            if (ex != null) throw ex;
        }
	}
}
