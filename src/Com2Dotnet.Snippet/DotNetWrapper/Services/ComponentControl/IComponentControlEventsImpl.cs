/*
 * Turns notifications from a COM object into five .NET events. The code creates listener objects
 * bound to that object only when they are first needed, and forwards subscribed handlers to the
 * listeners' delegates. Initialized, Activated, Deactivated and ShutdownCompleted share one
 * listener built with the component-control notify GUID. ComponentExited uses a separate listener
 * built with the extended notify GUID. Each add creates and caches the needed listener if it is
 * missing, and each remove detaches the handler and releases the listener through the factory once
 * the listener reports that it can unadvise. Every accessor follows the same order: optional entry
 * logging, work under a lock on the instance, exception conversion, exit logging, and then a
 * rethrow.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;
using Zentevik.EvvaVex.Public.Interfaces.Services;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Services.ComponentControl
{
    ///////////////////////////////////////////////////////////////////////////////////
    /////////////============ IComponentControlEventsImpl ======//////////////////
    ///////////////////////////////////////////////////////////////////////////////////
    internal class IComponentControlEventsImpl : IComponentControlEvents, IDotnetWrapper
    {
        /// <summary>
        /// The COM object whose notifications are relayed. The constructor stores it once and every
        /// listener created later is built around it; no accessor checks it for null before passing
        /// it on.
        /// </summary>
        private object comExternObject = null;




        /// <summary>
        /// Only stores the object. No listener is built until the first handler is added to one of
        /// the events.
        /// </summary>
        public IComponentControlEventsImpl(object passedObject)
        {
            comExternObject = passedObject;
        }


        

        #region IComponentControlEvents Members


        /// <summary>
        /// Listener shared by the Initialized, Activated, Deactivated and ShutdownCompleted events.
        /// Null means none of those four has a live listener; the first add to any of them creates
        /// it, and a remove that finds it can unadvise clears it.
        /// </summary>
        private ComponentControlComToDotnetListener componentControlNotify = null;
        /// <summary>
        /// Separate listener for ComponentExited only, built with the extended notify GUID, so it
        /// is created and released independently of the shared listener above.
        /// </summary>
        private ComponentControlExComToDotnetListener componentControlExNotify = null;


        /// <summary>
        /// Handlers added here are stored on the shared listener's Initialized delegate rather than
        /// in a field of this class.
        /// </summary>
        public event ComponentControlEventHandler Initialized
        {
            add
            {
                Exception theExceptionRaised = null;
                // The logging switch is read once per call and kept in a local, so the entry and
                // exit records for this call are either both written or both skipped.
                bool bEntryExitLogging = ComUtils.EntryExitLogging("IComponentControlEvents");

                if (bEntryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.Initialized");

                // Exceptions are captured here rather than left to propagate, so the finally block
                // can log the exit together with the converted exception before it is thrown
                // below.
                try
                {
                    // Locking on the instance serializes all ten accessors, because they all test
                    // and replace the same two listener fields. Without the lock, two concurrent
                    // first subscriptions could each build a listener, and one of them would be
                    // overwritten while still cached.
                    lock (this)
                    {
                        // Example: adding a handler to Initialized and then one to Deactivated
                        // builds and caches one listener on the first call and reuses it on the
                        // second, so both handlers hang off the same object.
                        if (componentControlNotify == null)
                        {
                            // The GUID field is passed by reference because the listener
                            // constructor takes a ref parameter.
                            componentControlNotify = new ComponentControlComToDotnetListener(comExternObject, ref ComUtils.IPMSComponentControlNotifyGuid);

                            // Registers the new listener with the factory together with this
                            // wrapper. The remove accessors undo this with UnadviseNotifyListener.
                            PureDotnetWrapperFactory.CacheNotifyListener(componentControlNotify, this);
                        }

                        // Runs on every add, whether the listener was just built or reused. A null
                        // handler still causes the listener to be built on the first add.
                        componentControlNotify.ComponentControlInitializedEventDelegate += value;
                    }
                }
                catch (Exception e)
                {
                    // ParseException produces the exception that is logged and later thrown. The
                    // caught exception itself is not rethrown.
                    theExceptionRaised = ComUtils.ParseException(e);
                }
                finally
                {
                    if (bEntryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.Initialized", theExceptionRaised);
                }

                // Throwing after the finally block makes sure the exit record is written first. On
                // success the local stays null and the accessor returns normally.
                if (theExceptionRaised != null)
                    throw theExceptionRaised;

            }


            // Removing while no listener exists, or removing a handler that was never added,
            // changes no state; the call only logs.
            remove
            {
                Exception theExceptionRaised = null;
                bool bEntryExitLogging = ComUtils.EntryExitLogging("IComponentControlEvents");

                if (bEntryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.Initialized");

                try
                {
                    lock (this)
                    {
                        // A null listener means nothing is attached, so there is nothing to detach
                        // or release.
                        if (componentControlNotify != null)
                        {
                            componentControlNotify.ComponentControlInitializedEventDelegate -= value;

                            // The check comes after the handler has been removed, so the listener
                            // answers with that handler already gone. Only a true answer releases
                            // the listener.
                            if (componentControlNotify.CanUnadvise())
                            {
                                // Release goes through the factory, the counterpart of
                                // CacheNotifyListener in the add accessors, and happens before the
                                // field is cleared.
                                PureDotnetWrapperFactory.UnadviseNotifyListener(componentControlNotify);

                                // Clearing the field makes the next add to any of the four shared
                                // events build and cache a new listener.
                                componentControlNotify = null;
                            }

                        }
                    }
                }
                catch (Exception e)
                {
                    // Same conversion as in the add accessor. The exception is held until the exit
                    // log has been written.
                    theExceptionRaised = ComUtils.ParseException(e);
                }
                finally
                {
                    if (bEntryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.Initialized", theExceptionRaised);
                }

                if (theExceptionRaised != null)
                    throw theExceptionRaised;
            }
        }

        /// <summary>
        /// Activated uses the same shared listener and the same steps as Initialized. Only the
        /// target delegate and the logged member name differ.
        /// </summary>
        public event ComponentControlEventHandler Activated
        {
            add
            {
                Exception theExceptionRaised = null;
                bool bEntryExitLogging = ComUtils.EntryExitLogging("IComponentControlEvents");

                if (bEntryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.Activated");

                try
                {
                    lock (this)
                    {
                        // Whichever of the four shared events is subscribed first creates the
                        // listener; here that can be Activated.
                        if (componentControlNotify == null)
                        {
                            componentControlNotify = new ComponentControlComToDotnetListener(comExternObject, ref ComUtils.IPMSComponentControlNotifyGuid);

                            PureDotnetWrapperFactory.CacheNotifyListener(componentControlNotify, this);
                        }

                        // Attaches only to the Activated delegate. Handlers on the other three
                        // events are untouched.
                        componentControlNotify.ComponentControlActivatedEventDelegate += value;
                    }
                }
                catch (Exception e)
                {
                    theExceptionRaised = ComUtils.ParseException(e);
                }
                finally
                {
                    if (bEntryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.Activated", theExceptionRaised);
                }

                if (theExceptionRaised != null)
                    throw theExceptionRaised;
            }

            remove
            {
                Exception theExceptionRaised = null;
                bool bEntryExitLogging = ComUtils.EntryExitLogging("IComponentControlEvents");

                if (bEntryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.Activated");

                try
                {
                    lock (this)
                    {
                        if (componentControlNotify != null)
                        {
                            // Detaches only from the Activated delegate. The listener itself
                            // survives unless the check below says it can be released.
                            componentControlNotify.ComponentControlActivatedEventDelegate -= value;

                            if (componentControlNotify.CanUnadvise())
                            {
                                PureDotnetWrapperFactory.UnadviseNotifyListener(componentControlNotify);

                                // After this, handlers the caller still believes are attached to
                                // the other three events are no longer reachable through this
                                // field.
                                componentControlNotify = null;
                            }

                        }
                    }
                }
                catch (Exception e)
                {
                    theExceptionRaised = ComUtils.ParseException(e);
                }
                finally
                {
                    if (bEntryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.Activated", theExceptionRaised);
                }

                if (theExceptionRaised != null)
                    throw theExceptionRaised;
            }
        }

        /// <summary>
        /// Deactivated repeats the Initialized pattern on its own delegate of the shared listener.
        /// </summary>
        public event ComponentControlEventHandler Deactivated
        {
            add
            {
                Exception theExceptionRaised = null;
                bool bEntryExitLogging = ComUtils.EntryExitLogging("IComponentControlEvents");

                if (bEntryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.Deactivated");

                try
                {
                    lock (this)
                    {
                        if (componentControlNotify == null)
                        {
                            componentControlNotify = new ComponentControlComToDotnetListener(comExternObject, ref ComUtils.IPMSComponentControlNotifyGuid);

                            PureDotnetWrapperFactory.CacheNotifyListener(componentControlNotify, this);
                        }

                        // Adds to the Deactivated delegate of whichever listener instance is
                        // current, new or reused.
                        componentControlNotify.ComponentControlDeactivatedEventDelegate += value;
                    }
                }
                catch (Exception e)
                {
                    theExceptionRaised = ComUtils.ParseException(e);
                }
                finally
                {
                    if (bEntryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.Deactivated", theExceptionRaised);
                }

                if (theExceptionRaised != null)
                    throw theExceptionRaised;
            }

            remove
            {
                Exception theExceptionRaised = null;
                bool bEntryExitLogging = ComUtils.EntryExitLogging("IComponentControlEvents");

                if (bEntryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.Deactivated");

                try
                {
                    lock (this)
                    {
                        if (componentControlNotify != null)
                        {
                            componentControlNotify.ComponentControlDeactivatedEventDelegate -= value;

                            // Same release rule as the other shared events: the listener decides
                            // whether it can unadvise.
                            if (componentControlNotify.CanUnadvise())
                            {
                                PureDotnetWrapperFactory.UnadviseNotifyListener(componentControlNotify);

                                componentControlNotify = null;
                            }

                        }
                    }
                }
                catch (Exception e)
                {
                    theExceptionRaised = ComUtils.ParseException(e);
                }
                finally
                {
                    if (bEntryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.Deactivated", theExceptionRaised);
                }

                if (theExceptionRaised != null)
                    throw theExceptionRaised;
            }
        }

        /// <summary>
        /// ShutdownCompleted is the last event on the shared listener and follows the same add and
        /// remove steps.
        /// </summary>
        public event ComponentControlEventHandler ShutdownCompleted
        {
            add
            {
                Exception theExceptionRaised = null;
                bool bEntryExitLogging = ComUtils.EntryExitLogging("IComponentControlEvents");

                if (bEntryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.ShutdownCompleted");

                try
                {
                    lock (this)
                    {
                        if (componentControlNotify == null)
                        {
                            // Built with the same GUID as the other three events, so all four
                            // share one connection to the COM object.
                            componentControlNotify = new ComponentControlComToDotnetListener(comExternObject, ref ComUtils.IPMSComponentControlNotifyGuid);

                            PureDotnetWrapperFactory.CacheNotifyListener(componentControlNotify, this);
                        }

                        componentControlNotify.ComponentControlShutdownCompletedEventDelegate += value;
                    }
                }
                catch (Exception e)
                {
                    theExceptionRaised = ComUtils.ParseException(e);
                }
                finally
                {
                    if (bEntryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.ShutdownCompleted", theExceptionRaised);
                }

                if (theExceptionRaised != null)
                    throw theExceptionRaised;
            }

            remove
            {
                Exception theExceptionRaised = null;
                bool bEntryExitLogging = ComUtils.EntryExitLogging("IComponentControlEvents");

                if (bEntryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.ShutdownCompleted");

                try
                {
                    lock (this)
                    {
                        if (componentControlNotify != null)
                        {
                            componentControlNotify.ComponentControlShutdownCompletedEventDelegate -= value;

                            // Removing a ShutdownCompleted handler can release the listener that
                            // the other three events also use, if it reports that it can unadvise.
                            if (componentControlNotify.CanUnadvise())
                            {
                                PureDotnetWrapperFactory.UnadviseNotifyListener(componentControlNotify);

                                componentControlNotify = null;
                            }

                        }
                    }
                }
                catch (Exception e)
                {
                    theExceptionRaised = ComUtils.ParseException(e);
                }
                finally
                {
                    if (bEntryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.ShutdownCompleted", theExceptionRaised);
                }

                if (theExceptionRaised != null)
                    throw theExceptionRaised;
            }
        }

        

        /// <summary>
        /// ComponentExited follows the same pattern but works only on the second listener field, so
        /// its add and remove never create or release the shared listener.
        /// </summary>
        public event ComponentControlEventHandler ComponentExited
        {
            add
            {
                Exception theExceptionRaised = null;
                bool bEntryExitLogging = ComUtils.EntryExitLogging("IComponentControlEvents");

                if (bEntryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.ComponentExited");

                try
                {
                    lock (this)
                    {
                        // Checks the extended listener field, independent of whether the shared
                        // listener exists.
                        if (componentControlExNotify == null)
                        {
                            // Uses the extended notify GUID, which is the only difference from how
                            // the shared listener is built.
                            componentControlExNotify = new ComponentControlExComToDotnetListener(comExternObject, ref ComUtils.IPMSComponentControlNotifyExGuid);

                            // Cached with the same wrapper as the shared listener, so the factory
                            // can hold two entries for one instance.
                            PureDotnetWrapperFactory.CacheNotifyListener(componentControlExNotify, this);
                        }

                        // Example: a single subscription to ComponentExited with no other handlers
                        // creates only this listener; the shared listener field stays null.
                        componentControlExNotify.ComponentControlComponentExitedEventDelegate += value;
                    }
                }
                catch (Exception e)
                {
                    theExceptionRaised = ComUtils.ParseException(e);
                }
                finally
                {
                    if (bEntryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.ComponentExited", theExceptionRaised);
                }

                if (theExceptionRaised != null)
                    throw theExceptionRaised;

            }


            remove
            {
                Exception theExceptionRaised = null;
                bool bEntryExitLogging = ComUtils.EntryExitLogging("IComponentControlEvents");

                if (bEntryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.ComponentExited");

                try
                {
                    lock (this)
                    {
                        // Null means no ComponentExited handler was ever attached or the listener
                        // was already released, so the call is a no-op.
                        if (componentControlExNotify != null)
                        {
                            componentControlExNotify.ComponentControlComponentExitedEventDelegate -= value;

                            // Only the extended listener is asked here, and the shared listener's
                            // state is unaffected.
                            if (componentControlExNotify.CanUnadvise())
                            {
                                PureDotnetWrapperFactory.UnadviseNotifyListener(componentControlExNotify);

                                // Clearing the field lets a later ComponentExited subscription
                                // build a new extended listener.
                                componentControlExNotify = null;
                            }

                        }
                    }
                }
                catch (Exception e)
                {
                    theExceptionRaised = ComUtils.ParseException(e);
                }
                finally
                {
                    if (bEntryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IComponentControlEvents.ComponentExited", theExceptionRaised);
                }

                // As in every other accessor, the converted exception is thrown only after the
                // exit record has been written.
                if (theExceptionRaised != null)
                    throw theExceptionRaised;
            }
        }

        #endregion
    }
}
