/*
 * Exposes a single COM double value as the .NET IDouble interface by forwarding the Value property
 * to the IPMSDouble cast from the base class's comExternObject. Both accessors log entry and exit
 * under "IDouble.Value" when ComUtils enables logging for "IDouble". They convert any COM
 * exception with ComUtils.ParseException and rethrow it only after the exit log in finally has
 * run.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    #region IDouble Impl

    internal class IDoubleImpl : IDataAttributeValueImpl, IDouble
    {
        public IDoubleImpl(object passedObject)
            : base(passedObject)
        {
        }

        #region IDouble Member
        /// <summary>
        /// The as-cast gives null when the held object is not an IPMSDouble. The accessors' calls
        /// then raise NullReferenceException inside their try blocks, which is converted like any
        /// COM failure.
        /// </summary>
        private IPMSDouble IPMSDoubleRef
        {
            get
            {
                return (comExternObject as IPMSDouble);
            }
        }

        double IDouble.Value
        {
            get
            {
                System.Exception displayException = null;
                // Returned only when getValue succeeds; on failure the converted exception is
                // thrown instead, so this 0 never reaches the caller.
                var retValue = (double)0;

                bool IsComLogEnabled = ComUtils.EntryExitLogging("IDouble");
                try
                {
                    if (IsComLogEnabled)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDouble.Value");
                    IPMSDoubleRef.getValue(out retValue);
                }
                catch (System.Exception ex)
                {
                    displayException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (IsComLogEnabled)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDouble.Value", displayException);
                }

                // Throwing after the finally block guarantees the exit log records the failure
                // before the caller sees it.
                if (displayException != null)
                    throw displayException;
                return retValue;
            }
            set
            {
                System.Exception displayException = null;

                bool IsComLogEnabled = ComUtils.EntryExitLogging("IDouble");
                try
                {
                    if (IsComLogEnabled)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDouble.Value");
                    IPMSDoubleRef.setValue(value);
                }
                catch (System.Exception ex)
                {
                    displayException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (IsComLogEnabled)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDouble.Value", displayException);
                }

                // The caller receives the result of ParseException, not the exception the COM call
                // raised.
                if (displayException != null)
                    throw displayException;
            }
        }

        #endregion
    }

    #endregion
}
