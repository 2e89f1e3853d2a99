/*
 * Exposes a single COM short value as the .NET IInt16 interface by forwarding the Value property
 * to the IPMSShort cast from the base class's comExternObject. Both accessors log entry and exit
 * under "IInt16.Value" when ComUtils enables logging for "IInt16". They convert any COM exception
 * with ComUtils.ParseException and rethrow it only after the exit log in finally has run.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    #region IInt16 Impl

    internal class IInt16Impl : IDataAttributeValueImpl, IInt16
    {
        public IInt16Impl(object passedObject)
            : base(passedObject)
        {
        }

        #region IInt16 Member
        /// <summary>
        /// The as-cast gives null when the held object is not an IPMSShort. The accessors then fail
        /// with NullReferenceException inside their try blocks, and that exception is converted
        /// like any COM failure.
        /// </summary>
        private IPMSShort IPMSShortRef
        {
            get
            {
                return (comExternObject as IPMSShort);
            }
        }

        short IInt16.Value
        {
            get
            {
                System.Exception displayException = null;
                // Returned only when getValue succeeds; a failure throws the converted exception
                // instead, so this 0 never reaches the caller.
                short retValue = (short)0;

                bool IsComLogEnabled = ComUtils.EntryExitLogging("IInt16");
                try
                {
                    if (IsComLogEnabled)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IInt16.Value");
                    IPMSShortRef.getValue(out retValue);
                }
                catch (System.Exception ex)
                {
                    displayException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (IsComLogEnabled)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IInt16.Value", displayException);
                }

                // Throwing after the finally block guarantees the exit log records the failure
                // first.
                if (displayException != null)
                    throw displayException;
                return retValue;
            }
            set
            {
                System.Exception displayException = null;

                bool IsComLogEnabled = ComUtils.EntryExitLogging("IInt16");
                try
                {
                    if (IsComLogEnabled)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IInt16.Value");
                    IPMSShortRef.setValue(value);
                }
                catch (System.Exception ex)
                {
                    displayException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (IsComLogEnabled)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IInt16.Value", displayException);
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
