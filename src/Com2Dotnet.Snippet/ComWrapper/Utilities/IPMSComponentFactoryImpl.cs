namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Utilities
{
    using System;
    using System.Runtime.InteropServices;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities;
    using Zentevik.EvvaVex.Private.Interfaces.Utilities;
    using Zentevik.EvvaVex.Private.Interfaces;
    using Zentevik.EvvaVex.Public.Exceptions;

    #region Implementation of IPMSComponentFactory

    /// <summary>
    /// IPMSComponentFactoryImpl
    /// </summary>
    [ComVisible(false)]
    internal class IPMSComponentFactoryImpl : IPMSComponentFactory
    {
        //You can pass the object that your class is Wrapping here
        private object pureInnerObject;
            
        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="passedObject">to delegate</param>
        public IPMSComponentFactoryImpl(object passedObject)
        {
            // This follows the same delegate pattern as the other wrappers. The inner object is
            // expected to implement IFactory, and the as cast yields null otherwise.
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Parent Ipms Interface 2 Dotnet interface ref
        /// </summary>
        private IFactory IFactoryRef
        {
            get
            {
                return this.pureInnerObject as IFactory;
            }
        }

        /// <summary>
        ///      Create an instance of the specified component. 
        /// </summary>
        /// <param name="ucl">UCL</param>
        /// <param name="riid">requested interface ID</param>
        /// <param name="ppICompFactory">requested interface instance</param>
        /// <seealso cref="IPMSComponentFactory.CreateInstance"/>
        void IPMSComponentFactory.CreateInstance(string ucl,
                                                      ref Guid riid,
                                                      out System.IntPtr ppICompFactory)
        {
            // initilization
            ppICompFactory = IntPtr.Zero;
            // ppICompFactory was cleared above so the out parameter is assigned on every path,
            // including failures.
            Exception exception = null;
            bool doLogging = ComUtils.EntryExitLogging("IPMSComponentFactory");
            
            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSComponentFactory.CreateInstance");
                }

                // result is set only by the delegate. riid is not checked up front;
                // returnPureAsRequestedCOMInterface decides whether the created object can be
                // handed out as riid.
                object result = null;

                // Function: IPMSComponentFactory::CreateInstance
                // If a IPMS user calls my CreateInstance function, the additional arguments
                // would be string's, IUnknown's, ... .
                /*
                 * Call the delegate implementation
                 */
                if (this.IFactoryRef != null)
                {
                    // ucl is passed through unchanged, with no check for null or empty input.
                    result = this.IFactoryRef.CreateInstance(ucl );
                }
                else
                {
                    // This is raised inside the try, so it is converted and logged like a failure
                    // from CreateInstance itself.
                    throw new FailException(
                        this.pureInnerObject.GetType().FullName + " does not support interfaces " +
                        "IFactoryRef " +
                        "or IPMSComponentFactoryRef");
                }

                /*
                 *
                 * Now we have to retrieve the interface the user wants. This is a QueryInterface indeed.
                 * You may have to retrieve the correct wrapper class from the COM-Dotnet-Wrapper
                 * for the returned interface.
                 *
                 */                     
                ComUtils.returnPureAsRequestedCOMInterface(result,
                                                                   riid,
                                                                   ref ppICompFactory);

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
                     ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSComponentFactory.CreateInstance", exception);
                }
            }

            // now since this method has been called by COM,
            // we must be sure to return all errors that happened, correctly.
            if (exception != null)
            {
                // On failure before the final step, ppICompFactory remains IntPtr.Zero.
                throw exception;
            }
        }
    }
    #endregion
}
