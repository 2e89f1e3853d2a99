/*
 * Exposes COM status notifications from the FSP controller as the .NET FSPStatusChangedEvent. The
 * first subscription lazily creates one COM-to-.NET listener bound to the wrapped COM object and
 * registers it with the wrapper factory, and later subscriptions only add handlers to that
 * listener's delegate. Unsubscribing removes a handler. Once the listener reports it can be
 * unadvised, it is handed back to the factory and dropped, so a later subscription builds a fresh
 * listener.
 */
using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;


using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.Controller;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners; 
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Services.FSF.Controller
{
   using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.FSF;

    class IFSPControllerEventsImpl : IFSPControllerEvents, IDotnetWrapper
    {
        /// <summary>
        /// Null until the first add and again after unadvise; all handlers live on this listener's
        /// delegate, not on a field of this class.
        /// </summary>
        FSPControllerComToDotnetListener fspControllerNotify = null;

        private object comExternObject = null;

        public IFSPControllerEventsImpl(Object passedObject) 
        {
            this.comExternObject = passedObject;
        } 
                               
        #region IFSPControllerEvents Members
        
        public event FSPControllerEventHandler FSPStatusChangedEvent 
        { 
            add 
            { 
                Exception oTheException = null;       
				bool logging = ComUtils.EntryExitLogging("IFSPControllerEvents"); 
				if(logging)  
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IFSPControllerEvents.FSPStatusChangedEvent");  		 
				}     
                try 
                {  
                    // Locking serializes add and remove on this instance, so two concurrent first
                    // subscriptions cannot each create and cache a listener.
                    lock (this)
                    {
                        if (fspControllerNotify == null)
                        {
                            this.fspControllerNotify = new FSPControllerComToDotnetListener(this.comExternObject, ComUtils.IPMSFSPControllerNotifyGuid);
                            // Gives the listener a back-reference to this wrapper before it is
                            // cached.
                            fspControllerNotify.SetFSPController(this);

					        PureDotnetWrapperFactory.CacheNotifyListener(fspControllerNotify, this);
                        }

                        // Delegate.Combine appends the handler, so adding the same handler twice
                        // registers it twice and each copy needs its own remove.
                        fspControllerNotify.FSPControllerEventDelegate = (FSPControllerEventHandler)Delegate.Combine(fspControllerNotify.FSPControllerEventDelegate, value);   
                    }
                } 
                catch (Exception pmex) 
                {
					oTheException = ComUtils.ParseException(pmex);
                }
                finally
				{
					if(logging)
					{
						ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IFSPControllerEvents.FSPStatusChangedEvent", oTheException);
					}
					if (oTheException != null)
					{
						throw oTheException;
					}

				}
				
				return;

            } 
            remove 
            { 
                Exception oTheException = null;       
				bool logging = ComUtils.EntryExitLogging("IFSPControllerEvents"); 
				if(logging)  
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IFSPControllerEvents.FSPStatusChangedEvent");  		 
				}     
                try 
                {
                    lock (this)
                    {
                        // With no listener there is nothing to remove; returning here still runs
                        // the finally block, so exit logging happens.
                        if (fspControllerNotify == null)
                            return;
                        // Delegate.Remove drops the last matching occurrence of the handler;
                        // removing one that was never added leaves the delegate unchanged.
                        fspControllerNotify.FSPControllerEventDelegate = (FSPControllerEventHandler)Delegate.Remove(fspControllerNotify.FSPControllerEventDelegate, value);

                        if (fspControllerNotify.CanUnadvise())
                        {
                            PureDotnetWrapperFactory.UnadviseNotifyListener(fspControllerNotify);
                            // Clearing the field makes the next add create and cache a new
                            // listener.
                            fspControllerNotify = null;
                        }
                    }
                } 
                catch (Exception pmex) 
                {
					oTheException = ComUtils.ParseException(pmex);
                } 
				finally
				{
					if (logging)
					{
						ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IFSPControllerEvents.FSPStatusChangedEvent", oTheException);
					}

					if (oTheException != null)
					{
						throw oTheException;
					}
				}

				return;

            } 
        } 
        
        #endregion
    }   
}
