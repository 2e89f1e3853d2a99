/*
 * Bridges IPMSDataStoreAnnotateConstruction to a .NET IDataStoreAnnotateConstruction, reporting
 * the outcome as a returned HRESULT-style int rather than by throwing. Each method checks the
 * first two interface ids, wraps both raw input pointers in one PureDotnetWrapperFactory call, and
 * calls the .NET store method. It then converts the store method's out value into a pointer of the
 * interface named by riid3. An OutAlreadyPresentException is handled specially: the out value is
 * still converted for the caller before the exception is rethrown, so the caller gets both a
 * result pointer and an error code.
 */
using System;
using System.Collections;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Log;

using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
    /// <summary>
    /// IPMSDataStoreAnnotateConstruction wrapper class
    /// </summary>
    internal class IPMSDataStoreAnnotateConstructionImpl : IPMSDataStoreAnnotateConstruction
    {
        /// <summary>
        /// Untyped; it is cast to IDataStoreAnnotateConstruction on each call through the property
        /// below.
        /// </summary>
        private Object pureInnerObject;
        public IPMSDataStoreAnnotateConstructionImpl(Object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        private IDataStoreAnnotateConstruction IDataStoreAnnotateConstructionRef
        {
            get { return this.pureInnerObject as IDataStoreAnnotateConstruction; }
        }


        #region IPMSDataStoreAnnotateConstruction Members
       
        #region storeObjectsAnnotateUnderConstruction method ---------------------------------
        //-- IPMSDataStoreAnnotateConstruction -----------------------------------------------
        int IPMSDataStoreAnnotateConstruction.storeObjectsAnnotateUnderConstruction(ref System.Guid riid1,
                                                                            System.IntPtr pIOrderedCollection,
                                                                            ref System.Guid riid2,
                                                                            System.IntPtr pIPersistentDataObject,
                                                                            ref System.Guid riid3,
                                                                            out System.IntPtr ppIOrderedCollection)
        {
            // Starts at zero so the out pointer is defined on every return, including failures
            // before any conversion.
            ppIOrderedCollection = System.IntPtr.Zero;
            // Pessimistic default: only the last step of a fully successful call sets S_OK, and
            // any exception overwrites this value with its own code.
            int result = NativeMethods.E_FAIL;
            // Declared outside the try so the inner OutAlreadyPresentException handler and the
            // final conversion share the same variable.
            IList pOutI = null;
            Exception comEx = null;
            bool EntryExitLoggingFlag = ComUtils.EntryExitLogging("IPMSDataStoreAnnotateConstruction");
            try
            {
                // Log
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataStoreAnnotateConstruction.storeObjectsAnnotateUnderConstruction");

                // riid1 must name the ordered collection interface and riid2 the persistent data
                // object interface. riid3 is not checked here and only selects the output
                // interface.
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSOrderedCollectionGuid);
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSPersistentDataObjectGuid);

                // Conversion
                object pOC = null;
                object pPDO = null;
                // Both pointers are wrapped in a single call, which fills pOC and pPDO by
                // reference using the class names CPMSOrderedCollection and
                // CPMSPersistentDataObject.
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIOrderedCollection, "CPMSOrderedCollection", ref pOC,
                                                         pIPersistentDataObject, "CPMSPersistentDataObject", ref pPDO);
                // Call the dotnet class
                if (this.IDataStoreAnnotateConstructionRef != null)
                {
                    // Reset before the call. Because out arguments alias this variable, a value
                    // the callee assigned before throwing is still visible in the handler below.
                    pOutI = null;
                    try
                    {
                        // The as casts give null for a wrapper of the wrong type, so the store
                        // method may receive null inputs.
                        this.IDataStoreAnnotateConstructionRef.StoreObjectsAnnotateUnderConstruction(pOC as IList, pPDO as IPersistentDataObject, out pOutI);
                    }
                    catch (OutAlreadyPresentException)
                    {
                        // Converts the partial result so the caller receives it alongside the
                        // error. Rethrowing lets the outer catch turn the exception into the
                        // returned code.
                        ComUtils.returnPureAsRequestedCOMInterface(pOutI,
                                                               riid3,
                                                               ref ppIOrderedCollection);
                        throw;
                    }
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName
                        + " does not support interfaces IDataStoreAnnotateConstructionRef or IPMSDataStoreAnnotateConstructionRef");
                }


                // Return the COM object
                ComUtils.returnPureAsRequestedCOMInterface(pOutI,
                                                       riid3,
                                                       ref ppIOrderedCollection);
                // Done
                result = NativeMethods.S_OK;
            }
            catch (Exception e)
            {
                // This method keeps the parsed exception so it can return the exception's code
                // instead of throwing it.
                comEx = ComUtils.ParseException(e);
            }
            finally
            {
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataStoreAnnotateConstruction.storeObjectsAnnotateUnderConstruction", comEx);
            }
            // If Com exception return its error code
            if (comEx != null)
            {
                // Requires ParseException to have produced a COMException, whose ErrorCode
                // replaces E_FAIL as the return value. For example, an OutAlreadyPresentException
                // yields a filled output pointer together with that exception's code.
                result = ((System.Runtime.InteropServices.COMException)comEx).ErrorCode;
            }
            // S_OK when the store and the final conversion both completed; otherwise the parsed
            // exception's code.
            return result;
        }
        #endregion

        #region storeObjectAnnotateUnderConstruction method ---------------------------------
        // DataStoreAnnotateConstruction ------------------------------------------------
        int IPMSDataStoreAnnotateConstruction.storeObjectAnnotateUnderConstruction(ref System.Guid riid1,
                                                                            System.IntPtr pIDataObject,
                                                                            ref System.Guid riid2,
                                                                            System.IntPtr pIPersistentDataObject,
                                                                            ref System.Guid riid3,
                                                                            out System.IntPtr ppIPersistentDataObject)
        {
            // Mirrors the collection variant for a single data object: riid1 must be the data
            // object interface, and the out pointer is zeroed up front.
            ppIPersistentDataObject = System.IntPtr.Zero; 
            int result = NativeMethods.E_FAIL;
            // Typed as IPersistentDataObject to match the .NET out parameter, and kept outside the
            // try for the handler below.
            IPersistentDataObject pOutI = null;
            Exception comEx = null;
            bool EntryExitLoggingFlag = ComUtils.EntryExitLogging("IPMSDataStoreAnnotateConstruction");
            try
            {
                // Log
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataStoreAnnotateConstruction.storeObjectAnnotateUnderConstruction");

                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSPersistentDataObjectGuid);

                // Conversion
                object pDO = null;
                object pPDO = null;

                // Wraps the data object and persistent data object pointers together, filling pDO
                // and pPDO.
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIDataObject, "CPMSDataObject", ref pDO,
                                                          pIPersistentDataObject, "CPMSPersistentDataObject", ref pPDO);
                // Call the dotnet class
                if (this.IDataStoreAnnotateConstructionRef != null)
                {
                    pOutI = null;
                    try
                    {
                        // Out-argument writes go straight into pOutI, so a persistent object set
                        // before OutAlreadyPresentException is thrown is what the handler
                        // converts.
                        this.IDataStoreAnnotateConstructionRef.StoreObjectAnnotateUnderConstruction(pDO as IDataObject, pPDO as IPersistentDataObject, out pOutI);
                    }
                    catch (OutAlreadyPresentException)
                    {
                        ComUtils.returnPureAsRequestedCOMInterface(pOutI,
                                                               riid3,
                                                               ref ppIPersistentDataObject);
                        // A bare throw keeps the original exception for ParseException. The
                        // returned code therefore reflects OutAlreadyPresentException, while
                        // ppIPersistentDataObject is already filled.
                        throw;
                    }
                }
                else
                {
                    // Reached when the wrapped object lacks the interface, and like every
                    // exception here it ends as a returned error code.
                    throw new FailException(this.pureInnerObject.GetType().FullName
                        + " does not support interfaces IDataStoreAnnotateConstructionRef or IPMSDataStoreAnnotateConstructionRef");
                }

                // Return the COM object
                ComUtils.returnPureAsRequestedCOMInterface(pOutI,
                                                       riid3,
                                                       ref ppIPersistentDataObject);
                // Done
                result = NativeMethods.S_OK;
            }
            catch (Exception e)
            {
                comEx = ComUtils.ParseException(e);
            }
            finally
            {
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataStoreAnnotateConstruction.storeObjectAnnotateUnderConstruction", comEx);
            }
            // If Com exception return its error code
            if (comEx != null)
            {
                // Same conversion as the collection method: the COMException's ErrorCode becomes
                // the return value.
                result = ((System.Runtime.InteropServices.COMException)comEx).ErrorCode;
            }
            return result;
        }
        #endregion
        #endregion
    }
}
