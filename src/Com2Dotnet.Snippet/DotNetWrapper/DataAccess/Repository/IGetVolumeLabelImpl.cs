/*
 * Adapts a COM object to IGetVolumeLabel, exposing its label as a read-only property. The getter
 * asks the COM object for the label through an out string. A caught exception is parsed, logged on
 * exit, and rethrown, so a failed lookup never returns a label.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
	/// <summary>
	/// Summary description for IGetVolumeLabel.
	/// </summary>
	internal class IGetVolumeLabelImpl : IGetVolumeLabel
	{
		private const string LF_NAME = "IGetVolumeLabel";

		private Object comExternObject;

		public IGetVolumeLabelImpl(Object passedObject)
		{
			this.comExternObject = passedObject;
		}


		private IPMSGetVolumeLabel IPMSGetVolumeLabelRef
		{
			get
			{
				// Cast with as, so a non-matching object gives null and the getter's call throws
				// into its catch block.
				return comExternObject  as IPMSGetVolumeLabel;
			}
		}
        #region IGetVolumeLabel Members
        string IGetVolumeLabel.VolumeLabel
        {
            get
            {
                System.Exception ex = null;
                String volLabel = "";
                bool lfLocal = ComUtils.EntryExitLogging( LF_NAME);
                try
                {
                    if(lfLocal) ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IGetVolumeLabel.VolumeLabel");
                    // The label arrives through the out argument and is returned only if no
                    // exception was caught.
                    IPMSGetVolumeLabelRef.getVolumeLabel(out volLabel);
                }
                catch( System.Exception e)
                {
                    ex = ComUtils.ParseException( e);
                }
                finally
                {
                    if(lfLocal) ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IGetVolumeLabel.VolumeLabel", ex);
                }
                if ( ex != null)
                    throw ex;
                return volLabel; 
            }
        }
        #endregion
    }
}
