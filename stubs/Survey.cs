// Stand-in for the platform's native survey (IPMSSurveyEx with its IPMSSurveyExNotify connection point):
// parameter sets with filters, continued and cancelled as NativeParameterSets does.
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.FSF;

namespace Zentevik.EvvaVex.Stubs
{
    public class Survey : NativeParameterSets, IPMSSurveyEx
    {
        public Survey() : base(typeof(IPMSSurveyExNotify))
        {
        }

        protected override void StatusChanged(uint setID, string status, bool finished)
        {
            Raise<IPMSSurveyExNotify>(s => s.OnSurveyStatusChanged(setID, status, finished ? 1 : 0));
        }
    }
}
