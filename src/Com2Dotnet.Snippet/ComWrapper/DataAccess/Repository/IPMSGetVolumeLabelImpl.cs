/*
 * Exposes the volume label of a managed IGetVolumeLabel object through the IPMSGetVolumeLabel
 * interface. The single method reads the VolumeLabel property. Failures, including a wrapped
 * object without that interface, are logged on exit and then rethrown as the parsed exception.
 */
using System;

using SystemCW = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
	internal class IPMSGetVolumeLabelImpl : Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSGetVolumeLabel
	{		
		private Object pureInnerObject;

		public IPMSGetVolumeLabelImpl(Object passedObject)
		{
		  pureInnerObject = passedObject;
		}
		
        /// <summary>
        /// The cast runs again on each access; a null result selects the FailException branch.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IGetVolumeLabel IGetVolumeLabelRef
        {
            get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IGetVolumeLabel; }
        }
        
		public void getVolumeLabel(out string bstrVolLabel)
		{
		  // bstrVolLabel stays null unless the property read succeeds.
		  bstrVolLabel = null;

		  Exception exc = null;
		  bool doTrace = SystemCW.EntryExitLogging("IPMSGetVolumeLabel");
		  try
		  {
		    if (doTrace)
		      SystemCW.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetVolumeLabel.getVolumeLabel");

		    if (this.IGetVolumeLabelRef != null) 
		    {
		      bstrVolLabel = IGetVolumeLabelRef.VolumeLabel;
		    }
		    else
		    {
		      throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetVolumeLabelRef or IPMSGetVolumeLabelRef");
		    }
		  }
		  catch (Exception e)
		  {
		    exc = SystemCW.ParseException(e);
		  }
		  finally
		  {
		    if (doTrace)
		      SystemCW.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetVolumeLabel.getVolumeLabel", exc);
		  }
		  
		  if (exc != null)
		  {
		    // Thrown only after the finally block, so the exit log has already seen it.
		    throw exc;
		  }
		}
    }
}
