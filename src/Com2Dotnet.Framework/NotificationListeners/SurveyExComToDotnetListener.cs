/*
 * Passes a COM survey's status callback to one delegate field, keeping the set id and status text
 * and making the finished flag a bool.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.FSF;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.Controller;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>Sink of a survey's IPMSSurveyExNotify: raises SurveyExEventDelegate.</summary>
    public class SurveyExComToDotnetListener : ComToDotnetListener, IPMSSurveyExNotify
    {
        private ISurveyExEvents surveyEx;

        public SurveyEventHandler SurveyExEventDelegate;

        /// <summary>
        /// sinkIid is a by-value copy, so the base constructor's ref works on this copy.
        /// </summary>
        public SurveyExComToDotnetListener(object comObject, Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public void SetSurveyEx(ISurveyExEvents surveyEx)
        {
            this.surveyEx = surveyEx;
        }

        public override bool CanUnadvise()
        {
            // True only while SurveyExEventDelegate is null.
            return SurveyExEventDelegate == null;
        }

        public void OnSurveyStatusChanged(uint setID, string status, int finished)
        {
            // ?.Invoke reads the field once; finished 0 becomes false and any other value true.
            SurveyExEventDelegate?.Invoke(setID, status, finished != 0);
        }
    }
}
