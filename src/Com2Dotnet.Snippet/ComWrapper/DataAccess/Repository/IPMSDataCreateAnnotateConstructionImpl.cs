using System;
using System.Collections;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;

using Zentevik.EvvaVex.Public.Exceptions;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

using IDataCreateAnnotateConstructionRef = Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataCreateAnnotateConstruction;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
    /// <summary>
    /// Implements IPMSDataCreateAnnotateConstruction interface exposed to COM by wrapping IDataCreateAnnotateConstruction dotnet interface.
    /// </summary>
    internal class IPMSDataCreateAnnotateConstructionImpl : IPMSDataCreateAnnotateConstruction
    {
        /// <summary>
        /// Each method returns an HRESULT and never throws to COM. A failure is converted by
        /// ParseException and its ErrorCode is returned. The out pointer stays IntPtr.Zero unless
        /// the wrapped object produced an object.
        /// </summary>
        private object pureInnerObject;

        public IPMSDataCreateAnnotateConstructionImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// COM interface proxy for dotnet interface. Used to directly invoke corresponding functionality of contained dotnet object.
        /// </summary>
        private IDataCreateAnnotateConstructionRef IDataCreateAnnotateConstructionRef
        {
            get
            {
                return this.pureInnerObject as IDataCreateAnnotateConstructionRef;
            }
        }

        /// <summary>
        /// GEN Method: Create a data object with bulk data object, containing an ordered collection of persistent data objects. The bulk data object attached to the first persistent object.
        /// </summary>
        /// <param name="riid1">Interface requested for the input ordered collection.</param>
        /// <param name="pIOrderedCollection">Persistent ordered collection for which a data object has to be created.</param>
        /// <param name="riid2">Interface requested for the input persistent data object.</param>
        /// <param name="pIPersistentDataObject">Persistent object acting as the master.</param>
        /// <param name="riid3">Interface requested for the input bulk data cluster.</param>
        /// <param name="pIBulkDataCluster">Bulk data to be attached to the master.</param>
        /// <param name="riid4">Interface requested for the output ordered collection.</param>
        /// <param name="ppIOrderedCollection">Collection of objects created.</param>
        /// <returns>HRESULT COM_ERROR HRESULT returned.</returns>
        int IPMSDataCreateAnnotateConstruction.createObjectsWithBulkAnnotateUnderConstruction(
            ref System.Guid riid1, IntPtr pIOrderedCollection,
            ref System.Guid riid2, IntPtr pIPersistentDataObject,
            ref System.Guid riid3, IntPtr pIBulkDataCluster,
            ref System.Guid riid4, out IntPtr ppIOrderedCollection)
        {
            // The out pointer is zeroed first, so any failure before the output conversion leaves
            // the caller with a null interface pointer.
            ppIOrderedCollection = System.IntPtr.Zero;

            // hr starts as the FailException code and becomes S_OK only as the last step of the
            // try block. Every exception path replaces it below with the converted error code.
            int hr = (int)ResultCodes.FailException;
            object adoptedObject4 = null; // for output except the last just create temporary object and discard it
            Exception retException = null;

            bool EntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSDataCreateAnnotateConstruction" );
            try
            {
                if( EntryExitLoggingEnabled )
                {
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataCreateAnnotateConstruction.createObjectsWithBulkAnnotateUnderConstruction" );
                }

                //// Check the expected interface for all the in interfaces

                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSOrderedCollectionGuid);
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSPersistentDataObjectGuid);
                ComUtils.CheckGUIDAndThrowException(riid3, ComUtils.IPMSBulkDataClusterGuid);

                // Pointer conversion comes after the interface-id checks, so a mismatched riid1 to
                // riid3 fails before any incoming object is touched. riid4 is not checked here; it
                // only reaches the output conversion.
                object adoptedObject1 = null, adoptedObject2 = null, adoptedObject3 = null;

                // for .net parameters that have.net interfaces, take the incoming IntPtrs and try to turn them into .net interface representatives
                // for .net parameters that do not have .net interfaces, just upcast the incoming .net object IntPtrs to .net representative
                // this call will throw if any strings fails to cast into proper representative
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(
                    pIOrderedCollection, "CPMSOrderedCollection", ref adoptedObject1,
                    pIPersistentDataObject, "CPMSPersistentDataObject", ref adoptedObject2,
                    pIBulkDataCluster, "CPMSBulkDataCluster", ref adoptedObject3);

                if (this.IDataCreateAnnotateConstructionRef != null)
                {
                    IList returnedObject4 = null; // for .net output parameters that have .net interfaces, have auto bind the result with an out

                    try
                    {
                        // The adopted inputs are passed through as casts, so an input without the
                        // expected .NET type reaches the wrapped object as null instead of failing
                        // here.
                        this.IDataCreateAnnotateConstructionRef.CreateObjectsWithBulkAnnotateUnderConstruction(adoptedObject1 as IList, adoptedObject2 as IPersistentDataObject, adoptedObject3 as IBulkDataCluster, out returnedObject4);
                    }
                    catch (OutAlreadyPresentException)
                    {
                        // to ensure creation requests returns appropriate return type as requested
                        // adoptAsRequestedType with validate the created underConstruction item can be upcasted to the known return 
                        ComUtils.returnPureAsRequestedCOMInterface(returnedObject4, riid4, ref ppIOrderedCollection);
                        // The rethrow comes after the pointer is written. The outer catch
                        // therefore still returns an error HRESULT, while the caller also receives
                        // the object delivered with the exception through the out pointer.
                        throw;
                    }

                    // This is reached only when the call returned normally.
                    adoptedObject4 = returnedObject4;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataCreateAnnotateConstructionRef or IPMSDataCreateAnnotateConstructionRef");
                }

                // for .net parameters that have.net interfaces, get the IntPtr representations of their underlying .net object and pass it out with the known requested type,
                ComUtils.returnPureAsRequestedCOMInterface(adoptedObject4, riid4, ref ppIOrderedCollection);

                // S_OK is set only after the output pointer is written, so a failure in the output
                // conversion still returns a failure code.
                hr = ComUtils.S_OK;
            }
            catch (Exception ex)
            {
               // This converted exception is the one logged by LogExit and the one whose ErrorCode
               // is returned below.
               retException = ComUtils.ParseException(ex);
            }
            finally
            {
                if( EntryExitLoggingEnabled )
                {
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataCreateAnnotateConstruction.createObjectsWithBulkAnnotateUnderConstruction", retException );
                }
            }

            if (retException != null)
            {
                // The error is returned as an HRESULT instead of being rethrown, because COM
                // callers of this method read the return value.
                hr = ((System.Runtime.InteropServices.COMException)retException).ErrorCode;
            }

            return hr;
        }

        /// <summary>
        /// GEN Method: Create a single data object with bulk data object, containing persistent data object. The bulk data object attached to this first persistent object.
        /// </summary>
        /// <param name="riid1">Interface requested for the input data object.</param>
        /// <param name="pIDataObject">Transient object for which a persistent object has to be created.</param>
        /// <param name="riid2">Interface requested for the input persistent data object.</param>
        /// <param name="pIPersistentDataObject">Persistent object acting as the master.</param>
        /// <param name="riid3">Interface requested for the input bulk data cluster.</param>
        /// <param name="pIBulkDataCluster">Bulk data to be attached to the master.</param>
        /// <param name="riid4">Interface requested for the output persistent data object.</param>
        /// <param name="ppIPersistentDataObject">Persistent object created.</param>
        /// <returns>HRESULT COM_ERROR HRESULT returned.</returns>
        int IPMSDataCreateAnnotateConstruction.createObjectWithBulkAnnotateUnderConstruction(
            ref System.Guid riid1, IntPtr pIDataObject,
            ref System.Guid riid2, IntPtr pIPersistentDataObject,
            ref System.Guid riid3, IntPtr pIBulkDataCluster,
            ref System.Guid riid4, out IntPtr ppIPersistentDataObject)
        {
            // This follows the same steps as the collection variant. The difference is that riid1
            // must be the data-object interface, and the single persistent object is returned.
            ppIPersistentDataObject = System.IntPtr.Zero;

            int hr = (int)ResultCodes.FailException;
            object adoptedObject4 = null; // for output except the last just create temporary object and discard it
            Exception retException = null;

            bool EntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSDataCreateAnnotateConstruction" );
            try
            {
                if( EntryExitLoggingEnabled )
                {
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataCreateAnnotateConstruction.createObjectWithBulkAnnotateUnderConstruction" );
                }

                //// Check the expected interface for all the in interfaces

                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSPersistentDataObjectGuid);
                ComUtils.CheckGUIDAndThrowException(riid3, ComUtils.IPMSBulkDataClusterGuid);

                object adoptedObject1 = null, adoptedObject2 = null, adoptedObject3 = null;

                // for .net parameters that have.net interfaces, take the incoming IntPtrs and try to turn them into .net interface representatives
                // for .net parameters that do not have .net interfaces, just upcast the incoming .net object IntPtrs to .net representative
                // this call will throw if any strings fails to cast into proper representative
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(
                    pIDataObject, "CPMSDataObject", ref adoptedObject1,
                    pIPersistentDataObject, "CPMSPersistentDataObject", ref adoptedObject2,
                    pIBulkDataCluster, "CPMSBulkDataCluster", ref adoptedObject3);

                if (this.IDataCreateAnnotateConstructionRef != null)
                {
                    IPersistentDataObject returnedObject4 = null; // for .net output parameters that have .net interfaces, have auto bind the result with an out

                    try
                    {
                        // As in the collection variant, inputs of the wrong .NET type arrive at
                        // the wrapped object as null.
                        this.IDataCreateAnnotateConstructionRef.CreateObjectWithBulkAnnotateUnderConstruction(adoptedObject1 as IDataObject, adoptedObject2 as IPersistentDataObject, adoptedObject3 as IBulkDataCluster, out returnedObject4);
                    }
                    catch (OutAlreadyPresentException)
                    {
                        // to ensure creation requests returns appropriate return type as requested
                        // adoptAsRequestedType with validate the created underConstruction item can be upcasted to the known return 
                        ComUtils.returnPureAsRequestedCOMInterface(returnedObject4, riid4, ref ppIPersistentDataObject);
                        // The out pointer already holds the object delivered with the exception
                        // when the error HRESULT is returned.
                        throw;
                    }

                    adoptedObject4 = returnedObject4;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataCreateAnnotateConstructionRef or IPMSDataCreateAnnotateConstructionRef");
                }

                // for .net parameters that have.net interfaces, get the IntPtr representations of their underlying .net object and pass it out with the known requested type,
                ComUtils.returnPureAsRequestedCOMInterface(adoptedObject4, riid4, ref ppIPersistentDataObject);

                // S_OK is set only after the output pointer is filled.
                hr = ComUtils.S_OK;
            }
            catch (Exception ex)
            {
               retException = ComUtils.ParseException(ex);
            }
            finally
            {
                if( EntryExitLoggingEnabled )
                {
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataCreateAnnotateConstruction.createObjectWithBulkAnnotateUnderConstruction", retException );
                }
            }

            if (retException != null)
            {
                hr = ((System.Runtime.InteropServices.COMException)retException).ErrorCode;
            }

            return hr;
        }

        /// <summary>
        /// GEN Method: Create data objects, containing an ordered collection of persistent data objects.
        /// </summary>
        /// <param name="riid1">Interface requested for the input ordered collection.</param>
        /// <param name="pIOrderedCollection">Persistent ordered collection for which a data object has to be created.</param>
        /// <param name="riid2">Interface requested for the input persistent data object.</param>
        /// <param name="pIPersistentDataObject">Persistent object acting as the master.</param>
        /// <param name="riid3">Interface requested for the output ordered collection.</param>
        /// <param name="ppIOrderedCollection">Collection of objects created.</param>
        /// <returns>HRESULT COM_ERROR HRESULT returned.</returns>
        int IPMSDataCreateAnnotateConstruction.createObjectsAnnotateUnderConstruction(
            ref System.Guid riid1, IntPtr pIOrderedCollection,
            ref System.Guid riid2, IntPtr pIPersistentDataObject,
            ref System.Guid riid3, out IntPtr ppIOrderedCollection)
        {
            // This has the same steps as the bulk variant but no bulk cluster. The output
            // interface id is riid3, and it is not checked before the call.
            ppIOrderedCollection = System.IntPtr.Zero;

            int hr = (int)ResultCodes.FailException;
            object adoptedObject3 = null; // for output except the last just create temporary object and discard it
            Exception retException = null;

            bool EntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSDataCreateAnnotateConstruction" );
            try
            {
                if( EntryExitLoggingEnabled )
                {
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataCreateAnnotateConstruction.createObjectsAnnotateUnderConstruction" );
                }

                //// Check the expected interface for all the in interfaces

                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSOrderedCollectionGuid);
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSPersistentDataObjectGuid);

                object adoptedObject1 = null, adoptedObject2 = null;

                // for .net parameters that have.net interfaces, take the incoming IntPtrs and try to turn them into .net interface representatives
                // for .net parameters that do not have .net interfaces, just upcast the incoming .net object IntPtrs to .net representative
                // this call will throw if any strings fails to cast into proper representative
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(
                    pIOrderedCollection, "CPMSOrderedCollection", ref adoptedObject1,
                    pIPersistentDataObject, "CPMSPersistentDataObject", ref adoptedObject2);

                if (this.IDataCreateAnnotateConstructionRef != null)
                {
                    IList returnedObject3 = null; // for .net output parameters that have .net interfaces, have auto bind the result with an out

                    try
                    {
                        this.IDataCreateAnnotateConstructionRef.CreateObjectsAnnotateUnderConstruction(adoptedObject1 as IList, adoptedObject2 as IPersistentDataObject, out returnedObject3);
                    }
                    catch (OutAlreadyPresentException)
                    {
                        // to ensure creation requests returns appropriate return type as requested
                        // adoptAsRequestedType with validate the created underConstruction item can be upcasted to the known return 
                        ComUtils.returnPureAsRequestedCOMInterface(returnedObject3, riid3, ref ppIOrderedCollection);
                        // The out pointer is written before the rethrow, so the caller gets both
                        // the object and the error HRESULT.
                        throw;
                    }

                    adoptedObject3 = returnedObject3;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataCreateAnnotateConstructionRef or IPMSDataCreateAnnotateConstructionRef");
                }

                // for .net parameters that have.net interfaces, get the IntPtr representations of their underlying .net object and pass it out with the known requested type,
                ComUtils.returnPureAsRequestedCOMInterface(adoptedObject3, riid3, ref ppIOrderedCollection);

                // S_OK is reached only after the output conversion succeeds.
                hr = ComUtils.S_OK;
            }
            catch (Exception ex)
            {
               retException = ComUtils.ParseException(ex);
            }
            finally
            {
                if( EntryExitLoggingEnabled )
                {
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataCreateAnnotateConstruction.createObjectsAnnotateUnderConstruction", retException );
                }
            }

            if (retException != null)
            {
                hr = ((System.Runtime.InteropServices.COMException)retException).ErrorCode;
            }

            return hr;
        }

        /// <summary>
        /// GEN Method: Create data object, containing a persistent data object.
        /// </summary>
        /// <param name="riid1">Interface requested for the input data object.</param>
        /// <param name="pIDataObject">Transient object for which a persistent object has to be created.</param>
        /// <param name="riid2">Interface requested for the input persistent data object.</param>
        /// <param name="pIPersistentDataObject">Persistent object acting as the master.</param>
        /// <param name="riid3">Interface requested for the output persistent data object.</param>
        /// <param name="ppIPersistentDataObject">Persistent object created.</param>
        /// <returns>HRESULT COM_ERROR HRESULT returned.</returns>
        int IPMSDataCreateAnnotateConstruction.createObjectAnnotateUnderConstruction(
            ref System.Guid riid1, IntPtr pIDataObject,
            ref System.Guid riid2, IntPtr pIPersistentDataObject,
            ref System.Guid riid3, out IntPtr ppIPersistentDataObject)
        {
            // This has the same steps as the single bulk variant without a bulk cluster. riid1
            // must be the data-object interface, and riid3 is used only for the output.
            ppIPersistentDataObject = System.IntPtr.Zero;

            int hr = (int)ResultCodes.FailException;
            object adoptedObject3 = null; // for output except the last just create temporary object and discard it
            Exception retException = null;

            bool EntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSDataCreateAnnotateConstruction" );
            try
            {
                if( EntryExitLoggingEnabled )
                {
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataCreateAnnotateConstruction.createObjectAnnotateUnderConstruction" );
                }

                //// Check the expected interface for all the in interfaces

                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSPersistentDataObjectGuid);

                object adoptedObject1 = null, adoptedObject2 = null;

                // for .net parameters that have.net interfaces, take the incoming IntPtrs and try to turn them into .net interface representatives
                // for .net parameters that do not have .net interfaces, just upcast the incoming .net object IntPtrs to .net representative
                // this call will throw if any strings fails to cast into proper representative
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(
                    pIDataObject, "CPMSDataObject", ref adoptedObject1,
                    pIPersistentDataObject, "CPMSPersistentDataObject", ref adoptedObject2);

                if (this.IDataCreateAnnotateConstructionRef != null)
                {
                    IPersistentDataObject returnedObject3 = null; // for .net output parameters that have .net interfaces, have auto bind the result with an out

                    try
                    {
                        this.IDataCreateAnnotateConstructionRef.CreateObjectAnnotateUnderConstruction(adoptedObject1 as IDataObject, adoptedObject2 as IPersistentDataObject, out returnedObject3);
                    }
                    catch (OutAlreadyPresentException)
                    {
                        // to ensure creation requests returns appropriate return type as requested
                        // adoptAsRequestedType with validate the created underConstruction item can be upcasted to the known return 
                        ComUtils.returnPureAsRequestedCOMInterface(returnedObject3, riid3, ref ppIPersistentDataObject);
                        // As in the other methods, the out pointer holds the delivered object
                        // while the returned HRESULT reports the error.
                        throw;
                    }

                    adoptedObject3 = returnedObject3;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataCreateAnnotateConstructionRef or IPMSDataCreateAnnotateConstructionRef");
                }

                // for .net parameters that have.net interfaces, get the IntPtr representations of their underlying .net object and pass it out with the known requested type,
                ComUtils.returnPureAsRequestedCOMInterface(adoptedObject3, riid3, ref ppIPersistentDataObject);

                // S_OK is reached only after the output conversion succeeds.
                hr = ComUtils.S_OK;
            }
            catch (Exception ex)
            {
               retException = ComUtils.ParseException(ex);
            }
            finally
            {
                if( EntryExitLoggingEnabled )
                {
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataCreateAnnotateConstruction.createObjectAnnotateUnderConstruction", retException );
                }
            }

            if (retException != null)
            {
                hr = ((System.Runtime.InteropServices.COMException)retException).ErrorCode;
            }

            return hr;
        }
    } // IPMSDataCreateAnnotateConstructionImpl
}
