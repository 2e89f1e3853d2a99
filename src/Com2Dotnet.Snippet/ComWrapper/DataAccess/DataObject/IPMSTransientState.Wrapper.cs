/*
 * Makes a wrapped object usable through the Ipms IPMSTransientState interface by forwarding
 * enterTransientState and leaveTransientState to Enter and Leave on ITransientState. Both methods
 * work the same way. Each checks whether entry and exit logging is on, logs entry, and forwards
 * the call. Any exception is converted with ComUtils.ParseException and logged at exit, and only
 * then rethrown. Apart from the wrapped object, nothing is kept between calls.
 */
using System;
using System.Reflection;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using IPMSTransientState = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSTransientState;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    internal class IPMSTransientStateImpl : Ipms.DataAccess.DataObject.IPMSTransientState
    {
        /// <summary>
        /// Set once in the constructor and never replaced. Its runtime type decides whether a call
        /// can be forwarded or fails.
        /// </summary>
        private object pureInnerObject;

        public IPMSTransientStateImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Casts again on every read with as, so it yields null instead of throwing when the object
        /// lacks ITransientState. Each method checks it for null before use.
        /// </summary>
        private ITransientState ITransientStateRef
        {
            get
            {
                return this.pureInnerObject as ITransientState;
            } // get
        }

        void IPMSTransientState.leaveTransientState()
        {
            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSTransientState");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSTransientState.leaveTransientState");

                // A wrapped object without ITransientState becomes a FailException. It goes
                // through the same conversion and exit logging as an error thrown by Leave.
                if (this.ITransientStateRef != null)
                    this.ITransientStateRef.Leave();
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces ITransientStateRef or IPMSTransientStateRef");
            }
            catch (Exception exception)
            {
                // Every caught exception is stored, not allowed to escape, so the finally block
                // can hand it to LogExit. On success it stays null.
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSTransientState.leaveTransientState", comThrownException);
            } // finally
            // Thrown only after the finally block, so the exit log entry already records the
            // converted exception.
            if (comThrownException != null)
                throw comThrownException;
        } // leaveTransientState

        /// <summary>
        /// Same steps as leaveTransientState, but calls Enter; it uses the same logging category
        /// and failure path.
        /// </summary>
        void IPMSTransientState.enterTransientState()
        {
            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSTransientState");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSTransientState.enterTransientState");

                if (this.ITransientStateRef != null)
                    this.ITransientStateRef.Enter();
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces ITransientStateRef or IPMSTransientStateRef");
            }
            catch (Exception exception)
            {
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSTransientState.enterTransientState", comThrownException);
            } // finally
            if (comThrownException != null)
                throw comThrownException;
        } // enterTransientState
    } // IPMSTransientStateImpl
} // namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
