/*
 * Passes a service status integer from a COM caller to a wrapped .NET object that implements
 * IServiceStatusUpdate. Entry and exit logging are optional, and any exception goes through
 * ComUtils.ParseException and is rethrown after exit logging.
 */
using System;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces;
using Zentevik.EvvaVex.Public.Interfaces.Job.Service;
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job.Service
{
    class IPMSServiceStatusUpdateImpl : Ipms.Job.Service.IPMSServiceStatusUpdate
    {
        private object pureInnerObject;

        /// <summary>
        /// Runs the as-cast again on each access and gives null when the wrapped object lacks
        /// IServiceStatusUpdate.
        /// </summary>
        private IServiceStatusUpdate IServiceStatusUpdateRef
        {
            get
            {
                return this.pureInnerObject as IServiceStatusUpdate;
            }
        }
        
        void Ipms.Job.Service.IPMSServiceStatusUpdate.setStatus(Int32 status)
        {
            System.Exception exThrown = null;
            bool methodlogging = Framework.ComUtils.EntryExitLogging("IPMSServiceStatusUpdate");
            try
            {
                if (methodlogging) { Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSServiceStatusUpdate.setStatus"); }

                

                // The integer is assigned unchanged; a null reference skips the assignment and
                // raises a FailException naming the wrapped object's type.
                if (IServiceStatusUpdateRef != null) IServiceStatusUpdateRef.Status = status;
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IServiceStatusUpdateRef ");
            }
            catch (System.Exception ex)
            {
                exThrown = Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (methodlogging) { Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSServiceStatusUpdate.setStatus", exThrown); }
            }
            
            // Rethrown only after exit logging, so a failed update is logged before the caller
            // sees it.
            if (exThrown != null) { throw exThrown; }
        }

        #region constructor
 
        /// <summary>
        /// Stores the object unchecked; support for IServiceStatusUpdate is tested only when
        /// setStatus runs.
        /// </summary>
        public IPMSServiceStatusUpdateImpl(object passedObject)
        {
            pureInnerObject = passedObject; 
        }
               
        #endregion constructor
    }
}
