/*
 * Reads a service status integer from a wrapped .NET object that implements IServiceStatus and
 * hands it to a COM caller. Entry and exit logging are optional, and any exception goes through
 * ComUtils.ParseException and is rethrown after exit logging.
 */
using System;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces;
using Zentevik.EvvaVex.Public.Interfaces.Job.Service;
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job.Service
{
    class IPMSServiceStatusImpl : Ipms.Job.Service.IPMSServiceStatus
    {
        private object pureInnerObject;

        /// <summary>
        /// Runs the as-cast again on each access; a null result leads to a FailException naming the
        /// wrapped object's type.
        /// </summary>
        private IServiceStatus IServiceStatusRef
        {
            get
            {
                return this.pureInnerObject as IServiceStatus;
            }
        }
        
        void Ipms.Job.Service.IPMSServiceStatus.getStatus(out Int32 status)
        {
            // Zeroed so that the out parameter is assigned before any return; it changes only when
            // the Status read succeeds.
            status = 0;
            System.Exception exThrown = null;
            bool methodlogging = Framework.ComUtils.EntryExitLogging("IPMSServiceStatus");
            try
            {
                if (methodlogging) { Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSServiceStatus.getStatus"); }

                

                if (IServiceStatusRef != null) status = IServiceStatusRef.Status;
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IServiceStatusRef ");
            }
            catch (System.Exception ex)
            {
                // Every failure, the FailException included, reaches the caller in the form
                // ParseException returns.
                exThrown = Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (methodlogging) { Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSServiceStatus.getStatus", exThrown); }
            }
            
            if (exThrown != null) { throw exThrown; }
        }

        #region constructor
 
        /// <summary>
        /// Stores the object unchecked; support for IServiceStatus is tested on each call.
        /// </summary>
        public IPMSServiceStatusImpl(object passedObject)
        {
            pureInnerObject = passedObject; 
        }
               
        #endregion constructor
    }
}
