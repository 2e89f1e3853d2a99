/*
 * Exposes the COM survey notifications as a .NET event by attaching handlers to a single
 * SurveyExComToDotnetListener that is created on demand. The first subscriber creates the listener
 * for the wrapped COM object and the IPMSSurveyExNotify interface ID, points the listener back at
 * this wrapper, and registers it with PureDotnetWrapperFactory. Later subscribers only add to the
 * listener's delegate. When a removal leaves the listener able to unadvise, it is detached and a
 * later subscriber starts a fresh one. Both accessors lock on this instance, so adds and removes
 * cannot interleave.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.FSF;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.Controller;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Services.FSF.Controller
{
    [ComVisible(false)]
    internal class ISurveyExEventsImpl : ISurveyExEvents, IDotnetWrapper
    {
        /// <summary>
        /// COM object which "wrapped" in this class
        /// </summary>
        private object comExternObject;

        /// <summary>
        /// Null until the first subscription and again after the listener is unadvised; guarded by
        /// lock(this) in both accessors.
        /// </summary>
        private SurveyExComToDotnetListener surveyExNotify;

		/// <summary>
		/// Constructor:
		/// </summary>
		/// <param name="passedObject">The COM object this class will represent.</param>
		public ISurveyExEventsImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

        #region ISurveyExEvents Members

        public event SurveyEventHandler SurveyStatusChangedEvent
        {
            add
            {
                Exception exc = null;
                bool enteredLogging = ComUtils.EntryExitLogging("ISurveyExEvents");
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "ISurveyExEvents.SurveyStatusChangedEvent");
                try
                {
                    // The lock makes the null test and the creation a single step, so two
                    // concurrent subscribers cannot create two listeners.
                    lock (this)
                    {
                        if (surveyExNotify == null)
                        {
                            surveyExNotify = new SurveyExComToDotnetListener(comExternObject, ComUtils.IPMSSurveyExNotifyGuid);
                            // Gives the listener a reference back to this wrapper before it is
                            // cached with the factory.
                            surveyExNotify.SetSurveyEx(this);
                            PureDotnetWrapperFactory.CacheNotifyListener(surveyExNotify, this);
                        }
                        // Every handler is chained onto the one listener's delegate, so all
                        // subscribers share the same COM connection.
                        surveyExNotify.SurveyExEventDelegate += value;

                    }
                }
                catch (Exception e)
                {
                    exc = ComUtils.ParseException(e);
                }
                finally
                {
                    if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "ISurveyExEvents.SurveyExStatusChangedEvent", exc);
                }
                if (exc != null) throw exc;
            }

            remove
            {
                Exception exc = null;
                bool enteredLogging = ComUtils.EntryExitLogging("ISurveyExEvents");
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "ISurveyExEvents.SurveyStatusChangedEvent");
                try
                {
                    lock (this)
                    {
                        // Removing a handler when nothing was ever subscribed does nothing; the
                        // return still runs the finally block, so the exit log is written.
                        if (surveyExNotify == null)
                            return;
                        surveyExNotify.SurveyExEventDelegate -= value;
                        // Only when the listener reports it can unadvise is it detached and the
                        // field cleared, so the next add builds a new listener instead of reusing
                        // a detached one.
                        if (surveyExNotify.CanUnadvise())
                        {
                            PureDotnetWrapperFactory.UnadviseNotifyListener(surveyExNotify);
                            surveyExNotify = null;
                        }
                    }
                }
                catch (Exception e)
                {
                    exc = ComUtils.ParseException(e);
                }
                finally
                {
                    if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "ISurveyExEvents.SurveyStatusChangedEvent", exc);
                }
                if (exc != null) throw exc;
            }
        }
        #endregion
    }
}
