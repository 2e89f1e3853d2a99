/*
 * Adapts a COM object to IVerifyUsability. It returns whether the object reports itself usable,
 * along with a status code and text. The COM call fills an integer result, an integer status, and
 * the text. The status is reinterpreted as unsigned, and the result is mapped to a bool. A caught
 * exception is parsed, logged on exit, and rethrown.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    /// <summary>
    /// Summary description for IVerifyUsability.
    /// </summary>
    internal class IVerifyUsabilityImpl : IVerifyUsability
    {
        private const string LF_NAME = "IVerifyUsability";

        private Object comExternObject;

        public IVerifyUsabilityImpl(Object passedObject)
        {
            this.comExternObject = passedObject;
        }


        private IPMSVerifyUsability IPMSVerifyUsabilityRef
        {
            get
            {
                return comExternObject  as IPMSVerifyUsability;
            }
        }

        #region IVerifyUsability Members

        bool IVerifyUsability.VerifyUsability(out uint statusCode, out string statusText)
        {
            // Assigned up front for definite assignment, since the compiler cannot see that every
            // path after a failed call ends in throw.
            statusText = null;
            statusCode = 0;
            int Result = 0, passedStatusCode = 0;

            System.Exception ex = null;
            bool lfLocal = ComUtils.EntryExitLogging( LF_NAME);
            try
            {
                if(lfLocal) ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IVerifyUsability.VerifyUsability");
                IPMSVerifyUsabilityRef.verifyUsability(out Result, out passedStatusCode, out statusText);
                // The int status is cast to uint. In an unchecked context a negative value wraps,
                // so -1 becomes 4294967295.
                statusCode = (uint) passedStatusCode;
            }
            catch( System.Exception e)
            {
                ex = ComUtils.ParseException( e);
            }
            finally
            {
                if(lfLocal) ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IVerifyUsability.VerifyUsability", ex);
            }

            if ( ex != null)
                throw ex;

            // Any nonzero Result counts as usable: 1 and -1 both give true, and only 0 gives
            // false.
            return (Result == 0) ? false : true;
        }

        #endregion
    }
}
