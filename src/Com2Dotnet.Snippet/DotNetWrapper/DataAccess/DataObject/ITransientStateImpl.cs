/*
 * Lets callers switch a COM object into and out of its transient state through ITransientState,
 * forwarding Enter to enterTransientState and Leave to leaveTransientState. Unlike the data-value
 * wrappers, it does not derive from IDataAttributeValueImpl and stores the COM reference itself.
 * Each call is forwarded on its own, and the wrapper records nothing about whether Enter was
 * called, so pairing the two is left to the caller.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    class ITransientStateImpl : ITransientState
    {
        /// <summary>
        /// Assigned once by the constructor and never changed; the object is stored as given, with
        /// no type check until first use.
        /// </summary>
        private object comExternObject = null;
        public ITransientStateImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

        /// <summary>
        /// If the passed object is not an IPMSTransientState this returns null, so Enter and Leave
        /// then fail inside their try blocks and surface as parsed exceptions.
        /// </summary>
        private IPMSTransientState IPMSTransientStateRef
        {
            get
            {
                return (comExternObject as IPMSTransientState);
            }
        }
        #region ITransientState Members

        void ITransientState.Leave()
        {
            // Kept in a local so the finally block can hand it to LogExit before it is rethrown
            // below.
            Exception exception = null;
            bool loggingEnabled =
                ComUtils.EntryExitLogging("ITransientState");

            try
            {
                if (loggingEnabled) 
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ITransientState.Leave");
                }
                this.IPMSTransientStateRef.leaveTransientState();
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (loggingEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ITransientState.Leave", exception);
                }
            }
            if (exception != null)
            {
                // The caller receives the exception returned by ParseException, raised only after
                // exit logging has run.
                throw (exception);
            }
        }

        void ITransientState.Enter()
        {
            Exception exception = null;
            bool loggingEnabled =
                ComUtils.EntryExitLogging("ITransientState");

            try
            {
                if (loggingEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ITransientState.Enter");
                }
                this.IPMSTransientStateRef.enterTransientState();
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (loggingEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ITransientState.Enter", exception);
                }
            }
            if (exception != null)
            {
                throw (exception);
            }
        }

        #endregion
    }
}
