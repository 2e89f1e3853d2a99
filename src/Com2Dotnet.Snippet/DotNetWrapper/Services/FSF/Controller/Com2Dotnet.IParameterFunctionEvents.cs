using System;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.Controller;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.FSF;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Services.FSF.Controller
    {
    /// <summary>
    /// Wraps a COM object and exposes its parameter-function notifications as a .NET event. One
    /// listener is created on the first subscription and released once its handler chain is empty.
    /// </summary>
    internal class IParameterFunctionEventsImpl : IParameterFunctionEvents, IDotnetWrapper
        {
        /// <summary>
        /// The COM object given to the constructor; the listener is built on it when the first
        /// handler is added.
        /// </summary>
        private object comExternObject;
        /// <summary>
        /// Null while no handler is subscribed. It is set by the first add and cleared when the
        /// last handler is removed.
        /// </summary>
        private ParameterFunctionComToDotnetListener parameterFunctionNotify;

        public IParameterFunctionEventsImpl(object passedObject)
            {
            comExternObject = passedObject;
            }

        #region IParameterFunctionEvents Members

        /// <summary>
        /// Exposes the observed events specified by the namesake member of the underlying
        ///  software/component's IDL.
        /// </summary>
        public event ParameterFunctionEventHandler ParameterFunctionStatusChangedEvent
            {
            #region the add bit

            #region initialization

            // The listener is created, linked to this wrapper and cached before the handler is
            // combined, so a listener exists whenever a handler is subscribed.
            add
                {
                #region instrumentation

                // get if we have trace enabled for our internal method entry and exit
                Exception lastException = null;
                // The trace flag is read once per call, so the entry and exit logs are written
                // together or not at all.
                bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IParameterFunctionEvents");
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,
                        "IParameterFunctionEvents.ParameterFunctionStatusChangedEvent");
                    }

                #endregion instrumentation

                try
                    {
                    // make sure that only one thread per object can execute the code that is about to follow
                    lock (this)
                        {
                        // The null check and the creation run under the same lock, so two
                        // concurrent first subscribers cannot create two listeners.
                        if (parameterFunctionNotify == null)
                            {
                            // first add to the chain
                            parameterFunctionNotify = new ParameterFunctionComToDotnetListener(comExternObject,
                                Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.IPMSParameterFunctionNotifyGuid);
                            // pass the creator reference for later use in the pure calling pure method
                            parameterFunctionNotify.SetParameterFunction(this);
                            // save until IPMSParameterFunction.Function.RemoveParameterFunctionEvents is called
                            PureDotnetWrapperFactory.CacheNotifyListener(parameterFunctionNotify, this);
                            }

                        // finally combine the passed in value
                        parameterFunctionNotify.ParameterFunctionEventDelegate =
                            (ParameterFunctionEventHandler)Delegate.Combine(
                            parameterFunctionNotify.ParameterFunctionEventDelegate,
                            value);
                        }
                    }
                #region exception - finalization code path

                catch (Exception ex)
                    {
                    // The caller gets the exception returned by ComUtils.ParseException, not the
                    // original one.
                    lastException = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
                    }
                finally
                    {
                    if (traceFlag)
                        {
                        Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,
                            "IParameterFunctionEvents.ParameterFunctionStatusChangedEvent", lastException);
                        }
                    }

                // This is rethrown only after the finally block has written the exit log, so the
                // log records the failure.
                if (lastException != null)
                    {
                    throw lastException;
                    }

                #endregion exception - finalization code path
                }

            #endregion initialization

            #endregion the add bit

            #region the remove bit

            #region finalization

            // Removes the handler and releases the listener once its chain is empty.
            remove
                {
                #region instrumentation

                // get if we have trace enabled for our internal method entry and exit
                Exception lastException = null;
                bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IParameterFunctionEvents");
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,
                        "IParameterFunctionEvents.ParameterFunctionStatusChangedEvent");
                    }

                #endregion instrumentation

                try
                    {
                    // make sure that only one thread per object can execute the code that is about to follow
                    lock (this)
                        {
                        // Removing when nothing was added does nothing. Returning here still runs
                        // the finally block, so the exit trace is written.
                        if (parameterFunctionNotify == null)
                            return;
                        // first remove registered reference passed in
                        parameterFunctionNotify.ParameterFunctionEventDelegate =
                            (ParameterFunctionEventHandler)Delegate.Remove(
                            parameterFunctionNotify.ParameterFunctionEventDelegate,
                            value);

                        // do we have empty chain of references
                        if (parameterFunctionNotify.CanUnadvise())
                            {
                            // release from notify list the active sink, ensuring that the list reference is cut
                            PureDotnetWrapperFactory.UnadviseNotifyListener(parameterFunctionNotify);
                            // Clearing the field makes the next add create and cache a new
                            // listener instead of reusing the released one.
                            parameterFunctionNotify = null;
                            }
                        }
                    }
                #region exception - finalization code path

                catch (Exception ex)
                    {
                    lastException = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
                    }
                finally
                    {
                    if (traceFlag)
                        {
                        Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,
                            "IParameterFunctionEvents.ParameterFunctionStatusChangedEvent", lastException);
                        }
                    }

                if (lastException != null)
                    {
                    throw lastException;
                    }

                #endregion exception - finalization code path
                #endregion the remove bit
                }
            #endregion finalization
            }

        #endregion IParameterFunctionEvents Members
        }
    }
