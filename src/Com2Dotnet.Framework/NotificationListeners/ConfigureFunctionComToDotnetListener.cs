/*
 * Receives configure function status changes from COM and raises the .NET delegate, with the COM
 * int flag turned into a bool.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF.Controller;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.Controller;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>Sink of a configure function's IPMSConfigureFunctionNotify: raises ConfigureFunctionEventDelegate.</summary>
    public class ConfigureFunctionComToDotnetListener : ComToDotnetListener, IPMSConfigureFunctionNotify
    {
        private IConfigureFunctionEvents configureFunction;

        public ConfigureFunctionEventHandler ConfigureFunctionEventDelegate;

        /// <summary>
        /// sinkIid is taken by value and then passed by reference, so the base receives this
        /// parameter's copy and the caller's Guid is left untouched.
        /// </summary>
        public ConfigureFunctionComToDotnetListener(object comObject, Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public void SetConfigureFunction(IConfigureFunctionEvents configureFunction)
        {
            this.configureFunction = configureFunction;
        }

        public override bool CanUnadvise()
        {
            return ConfigureFunctionEventDelegate == null;
        }

        public void OnConfigureFunctionStatusChanged(uint setID, string status, int finished)
        {
            // Any non-zero finished counts as true, for example 1 or -1; setID and status pass
            // through unchanged.
            ConfigureFunctionEventDelegate?.Invoke(setID, status, finished != 0);
        }
    }
}
