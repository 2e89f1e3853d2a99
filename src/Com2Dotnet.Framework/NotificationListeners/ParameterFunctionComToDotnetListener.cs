/*
 * Passes a COM parameter function's proxy-changed callback to one delegate field, with the name
 * unchanged and the finished flag made a bool.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.FSF;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.Controller;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>Sink of a parameter function's IPMSParameterFunctionNotify: raises ParameterFunctionEventDelegate.</summary>
    public class ParameterFunctionComToDotnetListener : ComToDotnetListener, IPMSParameterFunctionNotify
    {
        private IParameterFunctionEvents parameterFunction;

        public ParameterFunctionEventHandler ParameterFunctionEventDelegate;

        /// <summary>
        /// sinkIid is a by-value copy, so the base constructor's ref works on this copy.
        /// </summary>
        public ParameterFunctionComToDotnetListener(object comObject, Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public void SetParameterFunction(IParameterFunctionEvents parameterFunction)
        {
            this.parameterFunction = parameterFunction;
        }

        public override bool CanUnadvise()
        {
            // True only while ParameterFunctionEventDelegate is null.
            return ParameterFunctionEventDelegate == null;
        }

        public void OnParameterFunctionProxyChanged(string psiName, int finished)
        {
            // ?.Invoke reads the field once; finished 0 becomes false and any other value true.
            // psiName is passed on as received, null included.
            ParameterFunctionEventDelegate?.Invoke(psiName, finished != 0);
        }
    }
}
