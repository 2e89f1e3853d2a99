namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Services.ObjectBroker
{
    using System;
    using System.Runtime.InteropServices;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ObjectBroker;
    using Zentevik.EvvaVex.Public.Interfaces.Services.ObjectBroker;

    #region Implementation of IPMSObjectBroker

    /// <summary>
    /// IPMSObjectBroker
    /// </summary>
    [ComVisible(false)]
    internal class IPMSObjectBroker : Ipms.Services.ObjectBroker.IPMSObjectBroker
    {
        //You can pass the object that your class is Wrapping here
        private object pureInnerObject;
            
        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="passedObject">to delegate</param>
        public IPMSObjectBroker(object passedObject)
        {
            // This class has the same simple name as the interface it implements. The interface is
            // therefore always written with its Ipms.Services.ObjectBroker qualifier, including in
            // the explicit member name below.
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Parent Ipms Interface 2 Dotnet interface ref
        /// </summary>
        private IObjectBroker IObjectBrokerRef
        {
            get
            {
                // The as cast yields null when the inner object lacks IObjectBroker.
                return this.pureInnerObject as IObjectBroker;
            }
        }
            
        /// <summary>
        /// Gets an object from the object broker for the passed data object info.
        /// </summary>
        /// <param name="riid">interface ID of the data object info</param>
        /// <param name="pDataObjectInfo">data object info</param>
        /// <param name="resriid">requested interface ID of the result</param>
        /// <param name="ppObject">requested object interface</param>
        /// <seealso cref="Ipms.Services.ObjectBroker.IPMSObjectBroker.getObject"/>
        void Ipms.Services.ObjectBroker.IPMSObjectBroker.getObject(ref Guid riid,
                                                      IntPtr pDataObjectInfo,
                                                      ref Guid resriid,
                                                      out System.IntPtr ppObject)
        {
            // initilization
            ppObject = IntPtr.Zero;
            // ppObject was cleared just above, so it stays a null pointer unless the final
            // conversion step assigns it.
            Exception exception = null;
            bool doLogging = ComUtils.EntryExitLogging("IPMSObjectBroker");
            
            // This sample the wrapper does not know anything about any additional interfaces
            // that might be implemented by the wrapped object.
            try
            {
                // riid must be IPMSDataObjectGuid because pDataObjectInfo is wrapped as
                // CPMSDataObject. resriid is not checked here and is left to
                // returnPureAsRequestedCOMInterface. If the wrapper does not implement
                // IDataObject, GetObject receives null.
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSObjectBroker.GetObject");
                }
                
                // If a IPMS user calls my State:: function, the additional arguments
                // would be string's, IUnknown's, ... .
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                /*
                 *
                 * the developer should convert the riid, pDataObjectInfo and resriid prameters
                 * to an interface or Type as defined in the platform or other systems, using existing
                 * created wrapper classes for the objects. Use name of the wrapper of each object.
                 * Let me guess the name is IPMSDataObject here.
                 *
                 */
                object tmp = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(
                    pDataObjectInfo,
                    "CPMSDataObject");
                /*
                 *
                 * Now we have to call the GetObject, to return and a place to store the values within
                 * the object given as second passed argument.
                 *
                 */
                object result = this.IObjectBrokerRef.GetObject(tmp as Public.Interfaces.DataAccess.DataObject.IDataObject);
                /*
                 *
                 * Now we have to retrieve the interface the user wants. This is a QueryInterface indeed.
                 * You may have to retrieve the correct wrapper class from the COM-Dotnet-Wrapper
                 * for the returned interface. E.g.
                 *
                 * IPMSDataObject* ppObject = this.result as IPMSDataObjectImpl;
                 *
                 * Cause the passed interface is not an interface, but a generic IUnknown, we use generic
                 * ComUtils implementation of QueryInterface.
                 *
                 *
                 */                     
                ComUtils.returnPureAsRequestedCOMInterface(result,
                                                                   resriid,
                                                                   ref ppObject);
                
            }
    
            // exception handing
            catch (Exception comCatchedException)
            {
                // Every failure from the GUID check through to the final interface lookup is
                // converted here.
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
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSObjectBroker.GetObject", exception);
                }
            }

            // now since this method has been called by COM,
            // we must be sure to return all errors that happened, correctly.
            if (exception != null)
            {
                // When this throw is reached by a failure before the final step, ppObject is still
                // IntPtr.Zero.
                throw exception;
            }

        }
    }
    #endregion
}
