namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Services.FSF
{
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
    using Zentevik.EvvaVex.Private.Interfaces.Services.FSF;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF;
    using Zentevik.EvvaVex.Private.Base.Utilities;
    using System;
    using System.Runtime.InteropServices;
    using Zentevik.EvvaVex.Public.Exceptions;

    #region Implementation of IPMSParameterFunctionProxy

    /// <summary>
    /// IPMSParameterFunctionProxy
    /// </summary>
    [ComVisible(false)]
    internal class IPMSParameterFunctionProxyImpl : IPMSParameterFunctionProxy
    {
        //You can pass the object that your class is Wrapping here
        private object pureInnerObject;

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="passedObject">to delegate</param>
        public IPMSParameterFunctionProxyImpl(object passedObject)
        {
            // Every interface member of this class follows the same pattern. It resolves the inner
            // object as IParameterFunctionProxy and forwards the call with its arguments
            // unchanged. It converts any failure with ComUtils.ParseException, writes the exit
            // log, and then throws the converted exception. The stored object is only set here, so
            // whether the cast succeeds stays the same for the wrapper's lifetime.
            this.pureInnerObject = passedObject;
        }           

        /// <summary>
        /// Parent Ipms Interface 2 Dotnet interface ref
        /// </summary>
        private IParameterFunctionProxy IParameterFunctionProxyRef
        {
            get
            {
                // The as cast yields null instead of throwing when the inner object lacks the
                // interface. Each caller tests for null and raises FailException itself, so that
                // case takes the same conversion and logging path as a failing delegate. The cast
                // runs again on every read, which is twice per call.
                return this.pureInnerObject as IParameterFunctionProxy;
            }
        }
             
        /// <summary>
        /// This method will be called by usermodels to initilize parameter function proxy.
        /// This function will be called after creating new instance of parameter function
        /// proxy.
        /// </summary>
        /// <param name="psiName">PS Id</param>
        /// <param name="fscName">FSC Name</param>
        /// <param name="psName">PS Name</param>
        /// <param name="sessionId">Session Id, should be set to FSC context if applicable,
        /// otherwise should be set to null</param>
        /// <seealso cref="IPMSParameterFunctionProxy.Init"/>
        void IPMSParameterFunctionProxy.Init(string psiName, 
                                                                 string fscName, 
                                                                 string psName, 
                                                                 string sessionId)
        {
            Exception exception = null;
            // This is read once per call, so a call logs both entry and exit or neither, and the
            // two records always agree.
            bool doLogging = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");
            
            // The entry log, the support check and the delegate all sit inside this try, so any
            // failure from them goes through the same conversion below.
            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSParameterFunctionProxy.Init");
                }
                            
                // call delegate...
                if (this.IParameterFunctionProxyRef != null)
                {
                    // sessionId may be null, as the contract above allows, and it is passed on
                    // without a check.
                    this.IParameterFunctionProxyRef.Init(psiName,
                                                                               fscName,
                                                                               psName,
                                                                               sessionId);
                }
                else
                {
                    // This is thrown inside the try on purpose, so the catch below converts it
                    // exactly like an error coming from the delegate. The message carries the
                    // runtime type name of the inner object to show which wrapped object lacked
                    // the interface. A null inner object also reaches this branch, and its GetType
                    // call then throws NullReferenceException, which is converted the same way.
                    throw new FailException(
                        this.pureInnerObject.GetType().FullName + " does not support interfaces " +
                        "IParameterFunctionProxyRef");
                }
             }
    
            // exception handing
            catch (Exception comCatchedException)
            {
                // The converted exception, not the caught one, is kept. It is the one passed to
                // LogExit and later thrown to the COM caller.
                exception = ComUtils.ParseException(comCatchedException);
            }
            finally
            {
                // LogExit runs in finally, so an exit record is written on success and on failure
                // alike. On success exception is null.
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
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSParameterFunctionProxy.Init", exception);
                }
            }

            // now since this method has been called by COM,
            // we must be sure to return all errors that happened, correctly.
            if (exception != null)
            {
                // The throw comes after the finally block rather than from inside the catch, so
                // the exit record is written first. A bare rethrow would raise the caught
                // exception instead of the converted one.
                throw exception;
            }
        }

        /// <summary>
        /// Loads values from Service.
        /// </summary>
        /// <param name="eRole">Role</param>
        /// <seealso cref="IPMSParameterFunctionProxy.LoadFromService"/>
        void IPMSParameterFunctionProxy.LoadFromService(int eRole)
        {
            Exception exception = null;
            // The same pattern as Init applies here. The component name given here and the method
            // name passed to LogEntry and LogExit are what identify this call in the log.
            bool doLogging = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");

            try
            {                      
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName,
                        GetType().Name,
                        "IPMSParameterFunctionProxy.LoadFromService");
                }

                // call delegate...
                if (this.IParameterFunctionProxyRef != null)
                {
                    // eRole is forwarded as a plain int, with no range check in this wrapper.
                    this.IParameterFunctionProxyRef.LoadFromService(eRole);
                }
                else
                {
                    // As in Init, this is raised inside the try, so a missing interface is logged
                    // and converted like a delegate failure.
                    throw new FailException(
                        this.pureInnerObject.GetType().FullName + " does not support interfaces " +
                        "IParameterFunctionProxyRef");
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
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                     GetType().Name,
                                     "IPMSParameterFunctionProxy.LoadFromService",
                                     exception);
                }
            }

            // now since this method has been called by COM,
            // we must be sure to return all errors that happened, correctly.
            if (exception != null)
            {
                // Nothing is returned, so the COM caller sees only success or the converted
                // exception.
                throw exception;
            }
        }

        /// <summary>
        /// Stores (Writes) values in Service.
        /// </summary>
        /// <param name="eRole">Role</param>
        /// <seealso cref="IPMSParameterFunctionProxy.StoreToService"/>
        void IPMSParameterFunctionProxy.StoreToService(
                                                        int eRole)
        {
            Exception exception = null;
            // This mirrors LoadFromService, with the same logging component name and the same
            // failure path.
            bool doLogging = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, 
                        GetType().Name, 
                        "IPMSParameterFunctionProxy.StoreToService");
                }

                // call delegate...
                if (this.IParameterFunctionProxyRef != null)
                {
                    // eRole is forwarded unchanged, as in LoadFromService.
                    this.IParameterFunctionProxyRef.StoreToService(eRole);
                }
                else
                {
                    throw new FailException(
                        this.pureInnerObject.GetType().FullName + " does not support interfaces " +
                        "IParameterFunctionProxyRef");
                }
            }

            // exception handling
            catch (Exception comCatchedException)
            {
                // An error from the store step is converted here; no partial result is reported
                // back separately.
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
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                     GetType().Name,
                                     "IPMSParameterFunctionProxy.StoreToService",
                                     exception);
                }
            }

            // now since this method has been called by COM,
            // we must be sure to return all errors that happened, correctly.
            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Loads values from a file.
        /// </summary>
        /// <param name="rsFileName">Name of the File</param>
        /// <seealso cref="IPMSParameterFunctionProxy.LoadFromFile"/>
        void IPMSParameterFunctionProxy.LoadFromFile(
                                                      string rsFileName)
        {
            Exception exception = null;
            // This follows the same pattern. The file name is the only argument.
            bool doLogging = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, 
                        GetType().Name, 
                        "IPMSParameterFunctionProxy.LoadFromFile");
                }

                // call delegate...
                if (this.IParameterFunctionProxyRef != null)
                {
                    // rsFileName is forwarded as given. Null or empty names are not checked in
                    // this wrapper.
                    this.IParameterFunctionProxyRef.LoadFromFile(rsFileName);
                }
                else
                {
                throw new FailException(
                    this.pureInnerObject.GetType().FullName + " does not support interfaces " +
                    "IParameterFunctionProxyRef " );
                }
            }

            // exception handling
            catch (Exception comCatchedException)
            {
                // Errors from file access inside the delegate arrive here and are converted like
                // any other failure.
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
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                     GetType().Name,
                                     "IPMSParameterFunctionProxy.LoadFromFile",
                                     exception);
                }
            }

            // now since this method has been called by COM,
            // we must be sure to return all errors that happened, correctly.
            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Stores (Writes) values to a file.
        /// </summary>
        /// <seealso cref="IPMSParameterFunctionProxy.StoreToFile"/>
        void IPMSParameterFunctionProxy.StoreToFile(
                                                    string rsFileName)
        {
            Exception exception = null;
            // This mirrors LoadFromFile, taking the same single file name argument.
            bool doLogging = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName,
                        GetType().Name,
                        "IPMSParameterFunctionProxy.StoreToFile");
                }

                // call delegate...
                if (this.IParameterFunctionProxyRef != null)
                {
                    // rsFileName is forwarded unchanged, with no check on null or empty input.
                    this.IParameterFunctionProxyRef.StoreToFile(rsFileName);
                }
                else
                {
                    throw new FailException(
                        this.pureInnerObject.GetType().FullName + " does not support interfaces " +
                        "IParameterFunctionProxyRef " );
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
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                     GetType().Name,
                                     "IPMSParameterFunctionProxy.StoreToFile",
                                     exception);
                }
            }

            // now since this method has been called by COM,
            // we must be sure to return all errors that happened, correctly.
            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Validates (checks) the values contained in the usermodel 
        /// using the service parameter function.
        /// </summary>
        /// <seealso cref="IPMSParameterFunctionProxy.ValidateInService"/>
        void IPMSParameterFunctionProxy.ValidateInService()
        {
            Exception exception = null;
            // ValidateInService takes no arguments. Apart from the delegate's own errors, the only
            // failure raised here is the missing interface.
            bool doLogging = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName,
                            GetType().Name,
                                   "IPMSParameterFunctionProxy.ValidateInService");
                }

                // call delegate...
                if (this.IParameterFunctionProxyRef != null)
                {
                    // Any validation failure reported by the delegate as an exception is converted
                    // below, not swallowed.
                    this.IParameterFunctionProxyRef.ValidateInService();
                }
                else
                {
                    throw new FailException(
                        this.pureInnerObject.GetType().FullName + " does not support interfaces " +
                        "IParameterFunctionProxyRef");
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
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                     GetType().Name,
                                     "IPMSParameterFunctionProxy.ValidateInService",
                                     exception);
                }
            }

            // now since this method has been called by COM,
            // we must be sure to return all errors that happened, correctly.
            if (exception != null)
            {
                throw exception;
            }
        }
               
        /// <summary>
        /// The Service starts the parameter function.
        /// </summary>
        /// <seealso cref="IPMSParameterFunctionProxy.Continue"/>
        void IPMSParameterFunctionProxy.Continue()
        {
            Exception exception = null;
            // Continue and Cancel take no arguments and share the same wrapping as the other
            // members.
            bool doLogging = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, 
                        GetType().Name, 
                        "IPMSParameterFunctionProxy.Continue");
                }

                // call delegate...
                if (this.IParameterFunctionProxyRef != null)
                {
                    // The call is forwarded as is. The wrapper keeps no state about whether the
                    // parameter function is running.
                    this.IParameterFunctionProxyRef.Continue();
                }
                else
                {
                    throw new FailException(
                        this.pureInnerObject.GetType().FullName + " does not support interfaces " +
                        "IParameterFunctionProxyRef " );
                }
            }

            // exception handling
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
                    ComUtils.LogExit(GetType().Assembly.FullName, 
                                     GetType().Name, 
                                     "IPMSParameterFunctionProxy.Continue", 
                                     exception);
                }
            }

            // now since this method has been called by COM,
            // we must be sure to return all errors that happened, correctly.
            if (exception != null)
            {
                throw exception;
            }
        }
             
        /// <summary>
        /// The Service stops a parameter function.
        /// </summary>
        /// <seealso cref="IPMSParameterFunctionProxy.Cancel"/>
        void IPMSParameterFunctionProxy.Cancel()
        {
            Exception exception = null;
            // Cancel follows the same path as Continue. A failure while cancelling reaches the COM
            // caller as a converted exception.
            bool doLogging = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName,
                        GetType().Name,
                        "IPMSParameterFunctionProxy.Cancel");
                }

                // call delegate...
                if (this.IParameterFunctionProxyRef != null)
                {
                    // The call is forwarded as is, with no state kept in the wrapper.
                    this.IParameterFunctionProxyRef.Cancel();
                }
                else
                {
                    throw new FailException(
                        this.pureInnerObject.GetType().FullName + " does not support interfaces " +
                        "IParameterFunctionProxyRef");
                }
            }

            // exception handling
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
                    ComUtils.LogExit(GetType().Assembly.FullName, 
                                     GetType().Name, 
                                     "IPMSParameterFunctionProxy.Cancel", 
                                     exception);
                }
            }

            // now since this method has been called by COM,
            // we must be sure to return all errors that happened, correctly.
            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// This funtion disposes all associated objects with the
        /// parameter function proxy.
        /// </summary>
        /// <seealso cref="IPMSParameterFunctionProxy.Dispose"/>
        void IPMSParameterFunctionProxy.Dispose()
        {
            Exception exception = null;
            // Dispose is wrapped like every other member. A failure during disposal is converted
            // and rethrown rather than ignored.
            bool doLogging = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, 
                        GetType().Name, 
                        "IPMSParameterFunctionProxy.Dispose");
                }

                // call delegate...
                if (this.IParameterFunctionProxyRef != null)
                {
                    // This forwards to the delegate's Dispose only. The wrapper keeps its
                    // reference to the inner object afterwards, so later calls still reach that
                    // object.
                    this.IParameterFunctionProxyRef.Dispose();
                }
                else
                {
                    throw new FailException(
                        this.pureInnerObject.GetType().FullName + " does not support interfaces " +
                        "IParameterFunctionProxyRef");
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
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                     GetType().Name, 
                                     "IPMSParameterFunctionProxy.Dispose", 
                                     exception);
                }
            }

            // now since this method has been called by COM,
            // we must be sure to return all errors that happened, correctly.
            if (exception != null)
            {
                // A failed Dispose leaves the out-of-band cleanup state up to the delegate. Only
                // the converted exception is reported.
                throw exception;
            }
        }
           
    }
    #endregion
}
