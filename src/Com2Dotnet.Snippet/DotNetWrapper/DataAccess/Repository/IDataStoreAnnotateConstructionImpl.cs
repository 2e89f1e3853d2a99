/*
 * Hands managed data objects to an external COM store and returns the stored results as managed
 * wrappers, for a batch given as an IList or for a single IDataObject. Each input, and the parent,
 * is turned into a COM pointer for a named interface id, and the COM result code goes into rcode.
 * The output pointer is wrapped as an IList or IPersistentDataObject. Unlike the other wrappers
 * here, neither method rethrows the parsed exception. The finally block passes rcode to
 * ComUtils.ScreenHresultAndThrowException, and the parsed exception serves only the exit log.
 */
using System;
using System.Collections;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using IPMSDataStoreAnnotateConstruction = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataStoreAnnotateConstruction;
using IDataStoreAnnotateConstruction= Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataStoreAnnotateConstruction;
using IPersistentDataObject         = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject;
using IDataObject                   = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    //--------------------------------------------------------------------------------
    internal class IDataStoreAnnotateConstructionImpl : 
          IDataStoreAnnotateConstruction 
    {
        //----------------------------------------------------------------------------
        private             object                              comExternObject;
        //----------------------------------------------------------------------------
        public                                                  IDataStoreAnnotateConstructionImpl(
                object      passedObject
            ) 
        {
            comExternObject = passedObject;
            return;
        }
        //----------------------------------------------------------------------------
        private IPMSDataStoreAnnotateConstruction IPMSDataStoreAnnotateConstructionRef
        {
            get
            {
                return comExternObject as IPMSDataStoreAnnotateConstruction;
            }
        }

        #region IDataStoreAnnotateConstruction
        void IDataStoreAnnotateConstruction.StoreObjectsAnnotateUnderConstruction(System.Collections.IList dataObjectCltn, Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject parent, out System.Collections.IList storedObjectCltn) 
        {
            // Assigned before the try so the out parameter is set even when conversion or the COM
            // call fails. It stays null unless wrapping completes.
            storedObjectCltn = null;
            Exception __ex = null;
            IntPtr p_dataObjectCltn = IntPtr.Zero;
            IntPtr p_parent = IntPtr.Zero;
            IntPtr _storedObjectCltn = IntPtr.Zero;
            // Holds the COM return code on success and ResultCodes.FailException after any caught
            // exception. ScreenHresultAndThrowException reads this single value in finally.
            int rcode = 0;
  /*<CS_CORELOG>*/bool __entryExitLogging = ComUtils.EntryExitLogging("IDataStoreAnnotateConstruction");
            try
            {
                if(__entryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,"IDataStoreAnnotateConstruction.StoreObjectsAnnotateUnderConstruction");
  /*</CS_CORELOG>*/

                ;ComUtils.returnPureAsRequestedCOMInterface(dataObjectCltn, ComUtils.IPMSOrderedCollectionGuid, ref p_dataObjectCltn);
                // The parent is converted with IPMSPersistentDataObjectGuid while the collection
                // uses IPMSOrderedCollectionGuid. Each pointer must match the id passed beside it
                // in the call below.
                ComUtils.returnPureAsRequestedCOMInterface(parent, ComUtils.IPMSPersistentDataObjectGuid, ref p_parent);
                // The arguments come as interface id and pointer pairs, and the last pair names
                // the interface wanted for the stored collection. The return value is kept rather
                // than ignored because the finally screen decides from it.
                rcode = IPMSDataStoreAnnotateConstructionRef.storeObjectsAnnotateUnderConstruction(ref ComUtils.IPMSOrderedCollectionGuid, p_dataObjectCltn, ref ComUtils.IPMSPersistentDataObjectGuid, p_parent, ref ComUtils.IPMSOrderedCollectionGuid, out _storedObjectCltn);
                // Wrapped before the finally block runs, so a caller sees this collection only if
                // ScreenHresultAndThrowException lets the method return. All three raw pointers
                // are released after wrapping.
                storedObjectCltn = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(_storedObjectCltn, "CPMSOrderedCollection") as System.Collections.IList;

  /*<CS_CORELOG>*/}catch (Exception __exception){__ex = ComUtils.ParseException(__exception);rcode = (int)ResultCodes.FailException;}finally{if(__entryExitLogging)ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,"IDataStoreAnnotateConstruction.StoreObjectsAnnotateUnderConstruction",__ex);ComUtils.Release(p_dataObjectCltn);ComUtils.Release(p_parent);ComUtils.Release(_storedObjectCltn);ComUtils.ScreenHresultAndThrowException(rcode);}/*</CS_CORELOG>*/
        }
        /// <summary>
        /// Single-object form of the method above. The data object is converted with
        /// IPMSDataObjectGuid, the parent and the requested result both use
        /// IPMSPersistentDataObjectGuid, and the result is wrapped as "CPMSPersistentDataObject".
        /// Errors follow the same rcode screen in finally.
        /// </summary>
        void IDataStoreAnnotateConstruction.StoreObjectAnnotateUnderConstruction(Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject dataObject, Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject parent, out Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject storedObject) 
        {
            storedObject = null;
            IntPtr p_dataObject = IntPtr.Zero;
            IntPtr p_parent = IntPtr.Zero;
            IntPtr _storedObject = IntPtr.Zero;
            int rcode = 0;
            // Used only for the exit log. The exception that reaches the caller comes from
            // screening rcode, which the catch block sets to ResultCodes.FailException.
            Exception __ex = null;
  /*<CS_CORELOG>*/bool __entryExitLogging = ComUtils.EntryExitLogging("IDataStoreAnnotateConstruction");
            try
            {
                if(__entryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,"IDataStoreAnnotateConstruction.StoreObjectAnnotateUnderConstruction");
  /*</CS_CORELOG>*/

                ;ComUtils.returnPureAsRequestedCOMInterface(dataObject, ComUtils.IPMSDataObjectGuid, ref p_dataObject);
                ComUtils.returnPureAsRequestedCOMInterface(parent, ComUtils.IPMSPersistentDataObjectGuid, ref p_parent);
                rcode = IPMSDataStoreAnnotateConstructionRef.storeObjectAnnotateUnderConstruction(ref ComUtils.IPMSDataObjectGuid, p_dataObject, ref ComUtils.IPMSPersistentDataObjectGuid, p_parent, ref ComUtils.IPMSPersistentDataObjectGuid, out _storedObject);
                storedObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(_storedObject, "CPMSPersistentDataObject") as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject;

  /*<CS_CORELOG>*/}catch (Exception __exception){__ex = ComUtils.ParseException(__exception);rcode = (int)ResultCodes.FailException;}finally{if(__entryExitLogging)ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,"IDataStoreAnnotateConstruction.StoreObjectAnnotateUnderConstruction",__ex);ComUtils.Release(p_dataObject);ComUtils.Release(p_parent);ComUtils.Release(_storedObject);ComUtils.ScreenHresultAndThrowException(rcode);}/*</CS_CORELOG>*/
        }
        #endregion IDataStoreAnnotateConstruction
    }
}
