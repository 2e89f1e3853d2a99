/*
 * Wraps a COM IPMSDataROID object as the .NET IDataROID interface, exposing one string Value. The
 * getter and setter each make a single COM call inside the usual logging and exception-conversion
 * pattern: an optional entry log, conversion with ComUtils.ParseException, an exit log, then a
 * throw after finally. The COM interface is cast again from comExternObject on every access.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.Services;
using Zentevik.EvvaVex.Public.Interfaces.Viewing;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Interfaces.Applications;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    /// <summary>
    /// Takes the COM object reference from IDataAttributeValueImpl and adds only the explicitly
    /// implemented Value property.
    /// </summary>
    class IDataROIDImpl : IDataAttributeValueImpl, IDataROID
    {
        #region Constructors

        public IDataROIDImpl(Object passedObject) : base( passedObject)
        {
            //skeleton
        }

        #endregion Constructors

        #region Internal Properties

        /// <summary>
        /// Casts on every access with no caching; a COM object without IPMSDataROID gives null each
        /// time.
        /// </summary>
        Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataROID IPMSDataROIDRef {
            get {
                return this.comExternObject as Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataROID;
            }
        }

        #endregion Internal Properties

#pragma warning disable 0108
        #region Public Properties
        /// <summary>
        /// The getter and setter share the log name "IDataROID.Value", so in the log entries and
        /// exits of reads and writes are told apart only by order.
        /// </summary>
        String IDataROID.Value
        {
            get
            {
            Exception newOrWrappedException = null;
                // The empty-string start value is always replaced by the out parameter on success;
                // on failure the exception is thrown instead.
                string valueOut = @"";
                bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataROID");
                try
                {
                    if(skeletonDefaultLogging)
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IDataROID.Value");
#pragma warning disable 0162
                this.IPMSDataROIDRef.getValue(out valueOut);

#pragma warning restore 0162
                }
                catch(Exception exc)
                {
                    newOrWrappedException = ComUtils.ParseException(exc);
                }
                finally
                {
                    if(skeletonDefaultLogging)
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IDataROID.Value" , newOrWrappedException);
                }

                if(newOrWrappedException != null)
                    throw newOrWrappedException;

                return valueOut;
            
            }
            set {
                Exception newOrWrappedException = null;
                bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataROID");
                try
                {
                    if(skeletonDefaultLogging)
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IDataROID.Value");
#pragma warning disable 0162
                // Passes value to COM unchanged, including null; no check is made here.
                this.IPMSDataROIDRef.setValue(value);

#pragma warning restore 0162
                }
                catch(Exception exc)
                {
                    newOrWrappedException = ComUtils.ParseException(exc);
                }
                finally
                {
                    if(skeletonDefaultLogging)
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IDataROID.Value" , newOrWrappedException);
                }

                if(newOrWrappedException != null)
                    throw newOrWrappedException;
                
                return;
            }
        }
        #endregion Public Properties
#pragma warning restore 0108
    }
}
