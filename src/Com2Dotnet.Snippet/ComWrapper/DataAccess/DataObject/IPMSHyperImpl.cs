/*
 * Adapts a wrapped object to the IPMSHyper interface by reading and writing a 64-bit value through
 * the object's IInt64 implementation. Both methods follow the same steps. They ask ComUtils
 * whether entry/exit logging is on for "IPMSHyper" and log entry if so. They then either forward
 * the call or throw FailException when the object lacks IInt64. Any caught exception goes through
 * ComUtils.ParseException, the exit is logged with that result, and only then is the exception
 * thrown. The wrapped object is fixed at construction and cast again on every access.
 */
using System;

using Zentevik.EvvaVex.Public.Exceptions;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet
{
    namespace ComWrapper.DataAccess.DataObject
    {
        #region default namespace statements

        #endregion default namespace statements

        /// <summary>
        /// Generated implementation class for IPMSHyper.
        /// </summary>
        internal class IPMSHyperImpl : IPMSHyper
        {
            ///<summary>field for inner pure object.</summary>
            private Object pureInnerObject;
        
            ///<summary>constructor for impl.</summary>
            public IPMSHyperImpl(Object passedObject)
            {
                // Stored as given with no check; with a null object the cast yields null and the
                // GetType() call in the error message throws NullReferenceException, which goes
                // through the same catch.
                pureInnerObject = passedObject;
            }
            /// <summary>
            /// Cast reference to interface.
            /// </summary>
            private IInt64 IInt64Ref
            {
                get
                {
                    // The as cast returns null instead of throwing when the object does not
                    // implement IInt64, and the methods test that null to choose the FailException
                    // path.
                    return pureInnerObject as IInt64;
                }
            }

            /// <summary>

            /// Sets the value.

            /// </summary>

            /// <param name="valueRenamed">The value renamed.</param>
            void IPMSHyper.setValue(Int64 valueRenamed)
            {
                Exception e = null;
                // Read once per call, so the entry and exit logs stay paired even if the setting
                // changes while the call runs.
                bool bLogFlag = ComUtils.EntryExitLogging("IPMSHyper");
                try
                {
                    if (bLogFlag)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSHyper.setValue");
                    }
                    if (IInt64Ref != null)
                    {
                        IInt64Ref.Value = valueRenamed;
                    }
                    else
                    {
                        throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt64Ref or IPMSInt64Ref");
                    }
                }
                catch (Exception exc)
                {
                    // Every failure, including the FailException thrown just above, is converted
                    // here and held rather than thrown, so the exit log in finally can record it.
                    e = ComUtils.ParseException(exc);
                }
                finally
                {
                    if (bLogFlag)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSHyper.setValue", e);
                    }
                }
                if (e != null)
                {
                    // Thrown only after finally, so the caller gets the converted exception once
                    // the exit has been logged.
                    throw e;
                }
            }

            /// <summary>

            /// Gets the value.

            /// </summary>

            /// <param name="valueRenamed">The value renamed.</param>
            void IPMSHyper.getValue(out Int64 valueRenamed)
            {
                // Set before the try because an exception can leave the try before the assignment
                // below, and the out parameter must be definitely assigned wherever the method can
                // end.
                valueRenamed = 0;
                Exception e = null;
                bool bLogFlag = ComUtils.EntryExitLogging("IPMSHyper");
                try
                {
                    if (bLogFlag)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSHyper.getValue");
                    }
                    if (IInt64Ref != null)
                    {
                        valueRenamed = IInt64Ref.Value;
                    }
                    else
                    {
                        throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt64Ref or IPMSInt64Ref");
                    }
                }
                catch (Exception exc)
                {
                    e = ComUtils.ParseException(exc);
                }
                finally
                {
                    if (bLogFlag)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSHyper.getValue", e);
                    }
                }
                if (e != null)
                {
                    throw e;
                }
            }
        }
    }
}
