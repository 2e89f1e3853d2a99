namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Services
{
    using System;
    using System.Runtime.InteropServices;

    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Zentevik.EvvaVex.Public.Interfaces.Services;

    #region Implementation of IPMSDataControl
    
    /// <summary>
    /// IPMSDataControl.
    /// </summary>
    [ComVisible(false)]
    internal class IPMSDataControlImpl : IPMSDataControl
    {
        //You can pass the object that your class is Wrapping here
        private object pureInnerObject;
            
        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="passedObject">to delegate</param>
        public IPMSDataControlImpl(object passedObject)
        {
            // Unlike the other wrappers, the support check lives in IDataControlRef itself, which
            // throws FailException instead of returning null. The property is only read inside try
            // blocks, so that throw is converted and logged like any other failure.
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Parent Ipms Interface 2 Dotnet interface ref
        /// </summary>
        private IDataControl IDataControlRef
        {
            get
            {
                // A null inner object also fails this test. GetType below then throws
                // NullReferenceException instead of FailException, and the caller's catch converts
                // that as well.
                if (!(this.pureInnerObject is IDataControl))
                {
                    throw new FailException(
                        this.pureInnerObject.GetType().FullName + "does not support Interface IDataControl");
                }
                return this.pureInnerObject as IDataControl;
            }
        }
            
        /// <summary>
        /// This function gets data from the service, and
        /// returns the results within an DataObject that conforms to the
        /// result type.
        /// </summary>
        /// <param name="riid">interface ID of the data type info</param>
        /// <param name="pIDataTypeInfo">data type info</param>
        /// <param name="resriid">requested interface ID of the result</param>
        /// <param name="ppIResult">requested result interface</param>
        /// <seealso cref="IPMSDataControl.GetData"/>
        void IPMSDataControl.GetData(ref Guid riid,
                                                      IntPtr pIDataTypeInfo,
                                                      ref Guid resriid,
                                                      out System.IntPtr ppIResult)
        {
            // initilization
            ppIResult = IntPtr.Zero;
            // ppIResult is cleared first so the out parameter is assigned on every path. The
            // caller then gets a null pointer whenever a step before the final conversion fails.
            object result = null;
            Exception exception = null;
            bool doLogging = ComUtils.EntryExitLogging("IPMSDataControl");
            
            // This sample the wrapper does not know anything about any additional interfaces
            // that might be implemented by the wrapped object.
            try
            {
                // Only riid is compared against IPMSDataObjectGuid. resriid is handed unchecked to
                // returnPureAsRequestedCOMInterface, which decides whether the result can be given
                // out as that interface. pIDataTypeInfo is wrapped as CPMSDataObject; if that
                // wrapper does not implement IDataObject, the as cast passes null on to GetData.
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataControl.GetData");
                }
                
                // If a IPMS user calls my State:: function, the additional arguments
                // would be string's, IUnknown's, ... .
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                /*
                 *
                 * the developer should convert the riid, pIDataTypeInfo and resriid prameters
                 * to an interface or Type as defined in the platform or other systems, using existing
                 * created wrapper classes for the objects. Use name of the wrapper of each object.
                 * Let me guess the name is IPMSDataObject here.
                 *
                 */
                object tmp = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(
                    pIDataTypeInfo,
                    "CPMSDataObject");
                /*
                 *
                 * Now we have to call the GetData, to return and a place to store the values within
                 * the object given as second passed argument.
                 *
                 */
                result = this.IDataControlRef.GetData(tmp as Public.Interfaces.DataAccess.DataObject.IDataObject);
                /*
                 *
                 * Now we have to retrieve the interface the user wants. This is a QueryInterface indeed.
                 * You may have to retrieve the correct wrapper class from the COM-Dotnet-Wrapper
                 * for the returned interface. E.g.
                 *
                 * IPMSDataObject* ppIResult = this.result as IPMSDataObjectImpl;
                 *
                 * Cause the passed interface is not an interface, but a generic IUnknown, we use generic
                 * ComUtils implementation of QueryInterface.
                 *
                 *
                 */                     
                ComUtils.returnPureAsRequestedCOMInterface(result,
                                                                   resriid,
                                                                   ref ppIResult);
                
            }
    
            // exception handing
            catch (Exception comCatchedException)
            {
                // Errors from the GUID check, the wrapping, the delegate and the final interface
                // lookup all end up here.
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
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataControl.GetData", exception);
                }
            }

            // now since this method has been called by COM,
            // we must be sure to return all errors that happened, correctly.
            if (exception != null)
            {
                // On any failure raised before the last step, ppIResult is still IntPtr.Zero at
                // this point.
                throw exception;
            }

        }

        /// <summary>
        /// This function submits the DataObject passed as riid to the
        /// service.
        /// </summary>
        /// <param name="riid">interface ID of the data type info</param>
        /// <param name="pIDataTypeInfo">data type info</param>
        /// <param name="resriid">interface ID of the data value</param>
        /// <param name="pIDataValue">data value</param>
        /// <seealso cref="IPMSDataControl.SetData"/>
        void IPMSDataControl.SetData(ref Guid riid,
                                                      IntPtr pIDataTypeInfo,
                                                      ref Guid resriid,
                                                      IntPtr pIDataValue)
        {
            // initilization
            Exception exception = null;
            bool doLogging = ComUtils.EntryExitLogging("IPMSDataControl");
        
            // This sample the wrapper does not know anything about any additional interfaces
            // that might be implemented by the wrapped object.
            try
            {
                // Both riid and resriid must equal IPMSDataObjectGuid, because both pointers are
                // wrapped as CPMSDataObject. The checks run before any wrapping, so a mismatched
                // GUID fails before either pointer is used.
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataControl.SetData");
                }

                // If a IPMS user calls my State:: function, the additional arguments
                // would be string's, IUnknown's, ... .
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                ComUtils.CheckGUIDAndThrowException(resriid, ComUtils.IPMSDataObjectGuid);

                /*
                 *
                 * the developer should convert the riid, pIDataTypeInfo and resriid prameters
                 * to an interface or Type as defined in the platform or other systems, using existing
                 * created wrapper classes for the objects. Use name of the wrapper of each object.
                 * Let me guess the name is IPMSDataObject here.
                 *
                 */
                object tmp = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(
                    pIDataTypeInfo,
                    "CPMSDataObject");
                // The value pointer is wrapped the same way as the type info. Either as cast may
                // yield null, and that null is passed to SetData unchecked.
                object tmp2 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(
                    pIDataValue,
                    "CPMSDataObject");

                /*
                 *
                 * Now we have to call the SetData, passing the type info and the values to store
                 * as arguments.
                 *
                 */
                this.IDataControlRef.SetData(tmp as Public.Interfaces.DataAccess.DataObject.IDataObject, tmp2 as Public.Interfaces.DataAccess.DataObject.IDataObject);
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
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataControl.SetData", exception);
                }
            }

            // now since this method has been called by COM,
            // we must be sure to return all errors that happened, correctly.
            if (exception != null)
            {
                // SetData returns nothing, so the COM caller sees only success or the converted
                // exception.
                throw exception;
            }

        }
    }
    #endregion
}
