/*
 * Exposes a wrapped .NET object through the IPMSComponentConfig COM interface, forwarding
 * getVersion and getName to the Version and Name properties of IComponentConfig. Both methods
 * share one frame. They read the trace switch for IPMSComponentConfig and log entry. They then
 * read the property through the checked IComponentConfigRef accessor. Any exception is converted
 * with ComUtils.ParseException, passed to LogExit and then rethrown.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Services.ComponentControl
{
    internal class IPMSComponentConfigImpl : IPMSComponentConfig
    {
        private object pureInnerObject;

        public IPMSComponentConfigImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        #region IPMSComponentConfig implementation
        /// <summary>
        /// Checked on each property read, so an inner object lacking IComponentConfig fails with
        /// FailException inside the caller's try and is logged and rethrown like other errors.
        /// </summary>
        private IComponentConfig IComponentConfigRef
        {
            get
            {
                if (!(pureInnerObject is IComponentConfig))
                {
                    throw new FailException(pureInnerObject.GetType().FullName + "does not support Interface IComponentConfig");
                }
                return pureInnerObject as IComponentConfig;
            }
        }

        public void getVersion(out UInt64 version)
        {
            // Assigned before the try because the compiler requires the out parameter to be
            // definitely assigned on the path that falls through the catch, even though that path
            // ends in a throw.
            version = 0;
            Exception localException = null;

            bool biEntryExitTraceSetting = ComUtils.EntryExitLogging("IPMSComponentConfig");
            try
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getVersion");
                }

                version = IComponentConfigRef.Version;
            }
            catch (Exception ex)
            {
                localException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getVersion", localException);
                }
            }

            if (localException != null)
            {
                throw localException;
            }
        }

        public void getName(out string name)
        {
            // Same reason as in getVersion: the empty string satisfies definite assignment when
            // reading Name throws.
            name = "";
            Exception localException = null;

            bool biEntryExitTraceSetting = ComUtils.EntryExitLogging("IPMSComponentConfig");
            try
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getName");
                }

                name = IComponentConfigRef.Name;
            }
            catch (Exception ex)
            {
                // Storing the parsed exception lets the finally block pass it to LogExit, so the
                // exit record shows whether the call failed.
                localException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getName", localException);
                }
            }

            // Thrown only after the finally block has run, so the exit has already been logged
            // with this exception.
            if (localException != null)
            {
                throw localException;
            }
        }
        #endregion
    }
}
