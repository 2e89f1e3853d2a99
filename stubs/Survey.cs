// Stand-in for the platform's native survey (IPMSSurveyEx with its IPMSSurveyExNotify connection point):
// parameter sets with filters; a cancel drops every selected filter and reports each set as finished.
using System;
using System.Linq;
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

        public void Cancel(int typeOfUser, out int pRetVal)
        {
            uint[] filtered = Sets.Where(s => s.Value.Filter != null).Select(s => s.Key).ToArray();
            foreach (uint setID in filtered)
            {
                Sets[setID].Filter = null;
                StatusChanged(setID, "cancelled by user " + typeOfUser, true);
            }
            pRetVal = filtered.Length > 0 ? 1 : 0;
        }
    }
}
