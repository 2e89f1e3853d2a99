/*
 * Exposes a COM object's configure-function status notifications as a .NET event. The first
 * subscription creates one ConfigureFunctionComToDotnetListener for the COM object and the
 * configure-function notify GUID, points it back at this wrapper and caches it in
 * PureDotnetWrapperFactory. Later subscriptions only add handlers to that listener's delegate.
 * Removing a handler detaches it, and when the listener reports CanUnadvise the listener is
 * unadvised and dropped, so the next subscription builds a fresh one.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF.Controller;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.Controller;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Services.FSF.Controller
{
    internal class IConfigureFunctionEventsImpl : IConfigureFunctionEvents, IDotnetWrapper
    {
        private Object comExternObject;

        public IConfigureFunctionEventsImpl(Object passedObject)
        {
            this.comExternObject = passedObject;
        }

        #region IConfigureFunctionEvents Members

        /// <summary>
        /// Null before the first add and again after the listener is unadvised. Both accessors read
        /// and write it under lock(this).
        /// </summary>
        private ConfigureFunctionComToDotnetListener configureFunctionNotify;
        public event ConfigureFunctionEventHandler ConfigureFunctionStatusChangedEvent
        {
            add
            {
                Exception pureComParsedException = null;
                bool entryExitLoggingEnabled = ComUtils.EntryExitLogging("IConfigureFunctionEvents");
                if (entryExitLoggingEnabled)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IConfigureFunctionEvents.ConfigureFunctionStatusChangedEvent");
                }
                try
                {
                    // The lock keeps two concurrent adds from each creating and caching a
                    // listener, and keeps an add from racing a remove that is clearing the field.
                    lock (this)
                    {
                        if (null == configureFunctionNotify)
                        {
                            // Created only when no listener exists, so only one listener is active
                            // for this wrapper at a time.
                            configureFunctionNotify = new ConfigureFunctionComToDotnetListener(comExternObject, ComUtils.IPMSConfigureFunctionNotifyGuid);
                            configureFunctionNotify.SetConfigureFunction(this);
                            PureDotnetWrapperFactory.CacheNotifyListener(configureFunctionNotify, this);
                        }
                        // Runs on every add, including the one that created the listener.
                        configureFunctionNotify.ConfigureFunctionEventDelegate += value;
                    }
                }
                catch (Exception exception)
                {
                    pureComParsedException = ComUtils.ParseException(exception);
                }
                finally
                {
                    if (entryExitLoggingEnabled)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IConfigureFunctionEvents.ConfigureFunctionStatusChangedEvent", pureComParsedException);
                    }
                }
                if (pureComParsedException != null)
                {
                    throw pureComParsedException; ;
                }
            }

            remove
            {
                Exception pureComParsedException = null;
                bool entryExitLoggingEnabled = ComUtils.EntryExitLogging("IConfigureFunctionEvents");
                if (entryExitLoggingEnabled)
                {
                    // Logged under the same member name as add, so entry and exit logs do not show
                    // whether a handler was added or removed.
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IConfigureFunctionEvents.ConfigureFunctionStatusChangedEvent");
                }
                try
                {
                    lock (this)
                    {
                        // Returning inside the try still runs the finally block, so exit is
                        // logged; removing with no listener does nothing.
                        if (configureFunctionNotify == null)
                            return;
                        configureFunctionNotify.ConfigureFunctionEventDelegate -= value;
                        // Unadvising happens only when the listener itself allows it; until then
                        // it stays cached and attached.
                        if (configureFunctionNotify.CanUnadvise())
                        {
                            PureDotnetWrapperFactory.UnadviseNotifyListener(configureFunctionNotify);
                            // Clearing the field makes the next add create and cache a new
                            // listener instead of reusing the unadvised one.
                            configureFunctionNotify = null;
                        }
                    }
                }
                catch (Exception exception)
                {
                    pureComParsedException = ComUtils.ParseException(exception);
                }
                finally
                {
                    if (entryExitLoggingEnabled)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IConfigureFunctionEvents.ConfigureFunctionStatusChangedEvent", pureComParsedException);
                    }
                }
                if (pureComParsedException != null)
                {
                    throw pureComParsedException; ;
                }
            }
        }

        #endregion

    }
}
