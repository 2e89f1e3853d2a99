namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Utilities
{
    using System;
    using System.Runtime.InteropServices;

    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities;
    using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

    /// <summary>
    /// IPMSContextDataImpl.
    /// </summary>
    [ComVisible(false)]
    internal class IPMSContextDataImpl : IPMSContextData
    {
        private object pureInnerObject;

        public IPMSContextDataImpl(object passedObject)
        {
            // This follows the same delegate pattern as the other wrappers. The inner object is
            // expected to implement IContextData, and the as cast yields null otherwise.
            pureInnerObject = passedObject;
        }

        private IContextData IContextDataRef
        {
            get
            {
                return pureInnerObject as IContextData;
            }
        }            //IContextDataRef

        /// To get a reference to the generic Context Data.
        void IPMSContextData.getContextData(ref Guid iid,
                                                      out IntPtr ppcontextDataObject)
                                                      //[out] IUnknown**		
        {
            // The out pointer is cleared before the try, so the caller gets null on every failure
            // raised before the final conversion.
            ppcontextDataObject = IntPtr.Zero;
            object result = null;
            Exception exception = null;
            bool doLogging = ComUtils.EntryExitLogging("IPMSContextData");

            try
            {
                // getContextData does not check iid against a fixed GUID. The requested interface
                // is resolved only by returnPureAsRequestedCOMInterface at the end.
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSContextData.getContextData");
                }

                // Function: IPMSContextData::getContextData
                // If a IPMS user calls my public function, the arguments
                // could be string's, IUnknown's, ... .

                /*
                 * Call the delegate implementation
                 */
                if (this.IContextDataRef != null)
                {
                    // The ContextData property value is handed on as is; a null value goes
                    // straight to the interface lookup.
                    result = this.IContextDataRef.ContextData;
                }
                else
                {
                    throw new FailException(
                        this.pureInnerObject.GetType().FullName + " does not support interfaces " +
                        "IContextDataRef" );
                }
            
                /*
                 *
                 * Now we have to retrieve the interface the user wants. This is a QueryInterface indeed.
                 * You may have to retrieve the correct wrapper class from the COM-Dotnet-Wrapper
                 * for the returned interface.
                 *
                 */                     
                ComUtils.returnPureAsRequestedCOMInterface(result,
                                                                   iid,
                                                                   ref ppcontextDataObject);
            }
    
            // exception handing
            catch (Exception comCatchedException)
            {
                // Errors from the getter and from the interface lookup are converted here.
                exception = ComUtils.ParseException(comCatchedException);
            }
            finally
            {
                if (doLogging)
                {
                    /*
                     * At this point we have to differentate between the error cases:
                     * 1. exception == null: Successful.
                     * 2. exception.GetType() == typeof(MipException)
                     *      A MIP exception has occured. A HRESULT number (of enumeration
                     *      type ResultCodes is assigned.
                     * 3. Not a MIP exception has occured. A HRESULT number of type
                     *    ResultCodes.E_FAIL is assigned.
                     */
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSContextData.getContext", exception);
                }
            }

            // now since this method has been called by COM,
            // we must be sure to return all errors that happened, correctly.
            if (exception != null)
            {
                throw exception;
            }
        }
            
        /// To set a new Context Data Object.
        void IPMSContextData.setContextData(ref Guid iid,
                                                      IntPtr contextDataObject)
                                                      //[in] IUnknown*			pcontextDataObject
        {
            Exception exception = null;
            bool doLogging = ComUtils.EntryExitLogging("IPMSContextData");

            try
            {
                // Unlike getContextData, setContextData requires iid to be IPMSDataObjectGuid,
                // because contextDataObject is wrapped as CPMSDataObject.
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSContextData.setContextData");
                }

                // Function: IPMSContextData.setContextData
                // If a IPMS user calls my public functions, the additional arguments
                // would be string's, IUnknown's, ... .
                ComUtils.CheckGUIDAndThrowException(iid, ComUtils.IPMSDataObjectGuid);
                    
                /*
                 *
                 * the developer should convert the iid and contextDataObject prameters
                 * to an interface or Type as defined in the platform or other systems, using existing
                 * created wrapper classes for the objects. Use name of the wrapper of each object.
                 * Let me guess the name is IPMSDataObject here.
                 *
                 */
                object tmpLocal1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(
                    contextDataObject,
                    "CPMSDataObject");

                /*
                 * Call the delegate implementation
                 */
                if (this.IContextDataRef != null)
                {
                    // The pointer is wrapped before the IContextData test, so a missing interface
                    // is reported only after wrapping. If the wrapper does not implement
                    // IDataObject, ContextData is set to null.
                    this.IContextDataRef.ContextData = tmpLocal1 as IDataObject;
                }
                else
                {
                    throw new FailException(
                        this.pureInnerObject.GetType().FullName + " does not support interfaces " +
                        "IContextDataRef " );
                }
            }
    
            // exception handing
            catch (Exception comCatchedException)
            {
                exception = ComUtils.ParseException(comCatchedException);
            }
            finally
            {
                if (doLogging)
                {
                    /*
                     * At this point we have to differentate between the error cases:
                     * 1. exception == null: Successful.
                     * 2. exception.GetType() == typeof(MipException)
                     *      A MIP exception has occured. A HRESULT number (of enumeration
                     *      type ResultCodes is assigned.
                     * 3. Not a MIP exception has occured. A HRESULT number of type
                     *    ResultCodes.E_FAIL is assigned.
                     */
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSContextData.setContextData", exception);
                }
            }

            // now since this method has been called by COM,
            // we must be sure to return all errors that happened, correctly.
            if (exception != null)
            {
                // A failed set leaves the property as whatever the delegate holds. Only the
                // converted exception is reported.
                throw exception;
            }
        }

    }            //IPMSContextDataImpl class
}            //namespace
