/*
 * Adapts a .NET object that implements IDataCreate to the IPMSDataCreate COM interface, turning
 * incoming interface pointers into .NET wrappers and the .NET result back into a pointer of the
 * interface the caller asks for. Every method follows one sequence: optional entry logging,
 * checking each input interface id against its expected GUID, wrapping the pointers with
 * PureDotnetWrapperFactory, calling the matching IDataCreate method, and converting the out value.
 * Exceptions do not leave these methods; ComUtils.ParseException maps them to a COMException whose
 * ErrorCode is returned, and 0 means success. The wrapped object, set once at construction, is the
 * only state.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
	internal class IPMSDataCreateImpl : IPMSDataCreate
	{
		/// <summary>
		/// The wrapped .NET object; any type is accepted here, and whether it implements
		/// IDataCreate is checked on each call through IDataCreateRef.
		/// </summary>
		private object pureInnerObject;

		public IPMSDataCreateImpl(object passedObject)
		{
			pureInnerObject = passedObject;
		}

		/// <summary>
		/// Re-evaluated with an as-cast on every access, so it yields null rather than throwing
		/// when the wrapped object lacks IDataCreate; each method turns that null into a
		/// FailException.
		/// </summary>
		Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataCreate IDataCreateRef { get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataCreate; } }

		/// <summary>
		/// Bulk creation of a collection: riid1 to riid3 name the interfaces of the three incoming
		/// pointers and riid4 the interface wanted for the returned collection. riid4 is not
		/// checked here but handed to returnPureAsRequestedCOMInterface.
		/// </summary>
		int IPMSDataCreate.createObjectsWithBulk(ref Guid riid1, IntPtr pIOrderedCollection, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, IntPtr pIBulkDataCluster, ref Guid riid4, out IntPtr ppIOrderedCollection)
		{
			object newOrderedCollection1 = null, inPersistentObject2 = null, bulkDataCluster3 = null;
			// Preset to the FailException code; it is replaced by 0 at the end of the try or by
			// the mapped exception's ErrorCode.
			int result = (int)ResultCodes.FailException;
			// Cleared first so the COM caller sees a null pointer on failure, except after
			// OutAlreadyPresentException, whose handler fills it before rethrowing.
			ppIOrderedCollection = IntPtr.Zero;

			object	newOrderedCollection = null;
			Exception	ex = null;
			// Read once, so the entry and exit log calls are decided by the same value.
			bool entryExitLoggingEnabled = ComUtils.EntryExitLogging("IPMSDataCreate");

			try	
			{
				if (entryExitLoggingEnabled)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataCreate.createObjectsWithBulk"); 
				}

				// Each incoming interface id must equal the GUID its pointer is wrapped as; a
				// mismatch throws before any wrapping or creation, and the outer catch turns it
				// into an error HRESULT.
				ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSOrderedCollectionGuid); 
				ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSPersistentDataObjectGuid); 
				ComUtils.CheckGUIDAndThrowException(riid3, ComUtils.IPMSBulkDataClusterGuid); 

				// Wraps all three pointers in one call, pairing each with a class name and filling
				// the matching ref variable; the results are then cast with as, so a wrapper of an
				// unexpected type reaches CreateObjectsWithBulk as null.
				PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIOrderedCollection, "CPMSOrderedCollection", ref newOrderedCollection1, pIPersistentDataObject, "CPMSPersistentDataObject", ref inPersistentObject2, pIBulkDataCluster, "CPMSBulkDataCluster", ref bulkDataCluster3); 

				if (IDataCreateRef != null)
				{
					IList	pureNewOrderedCollection = null;
					try
					{
						IDataCreateRef.CreateObjectsWithBulk(newOrderedCollection1 as IList, inPersistentObject2 as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject, bulkDataCluster3 as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk.IBulkDataCluster, out pureNewOrderedCollection);
					}
					catch (OutAlreadyPresentException)
					{
						// The collection assigned to the out parameter before the exception is
						// still returned, so the caller receives it together with the error
						// HRESULT produced by the outer catch.
						ComUtils.returnPureAsRequestedCOMInterface(pureNewOrderedCollection, riid4, ref ppIOrderedCollection);
						throw;	// Since error repesentation changes depending upon the exception type, the exception is thrown back. Typical usage - CreateIfAbsent
					}
					finally 
					{
						// Runs on success and on every exception, but only the success path goes
						// on to use the copied value.
						newOrderedCollection = pureNewOrderedCollection;
					}
				}
				else
				{
					throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataCreateRef or IPMSDataCreateRef");
				}
				// Only reached when creation succeeded, so on this path the out pointer is set
				// just before result becomes 0.
				ComUtils.returnPureAsRequestedCOMInterface(newOrderedCollection, riid4, ref ppIOrderedCollection);
	
				result = 0;

			}
			catch (Exception e)
			{
				// Every exception, including OutAlreadyPresentException and GUID mismatches, ends
				// here and is converted instead of propagating to the COM caller.
				ex = ComUtils.ParseException(e);
			}
			finally 
			{
				if (entryExitLoggingEnabled)
				{
					// Being in finally, the exit line is written on both paths, carrying the
					// mapped exception or null on success.
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataCreate.createObjectsWithBulk", ex); 
				}
			}
  
			if (ex != null)
			{
				// The mapped exception is cast to COMException, so ParseException must return one
				// for its ErrorCode to become the returned HRESULT.
				result = ((COMException)ex).ErrorCode;
			}

			return result;
		}

		/// <summary>
		/// Single-object form of the bulk method: a data object, a persistent data object and a
		/// bulk cluster come in, and the created persistent data object goes out as the interface
		/// named by riid4, with the same checks, error mapping and partial-result rule.
		/// </summary>
		int IPMSDataCreate.createObjectWithBulk(ref Guid riid1, IntPtr pIDataObject, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, IntPtr pIBulkDataCluster, ref Guid riid4, out IntPtr ppIPersistentDataObject)
		{
			object inDataObject1 = null, inPersistentObject2 = null, bulkDataCluster3 = null;
			int result = (int)ResultCodes.FailException;
			ppIPersistentDataObject = IntPtr.Zero;

			object	inPersistentDataObject = null;
			Exception	ex = null;
			bool entryExitLoggingEnabled = ComUtils.EntryExitLogging("IPMSDataCreate");

			try	
			{
				if (entryExitLoggingEnabled)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataCreate.createObjectWithBulk"); 
 				}

				// The first pointer is a single data object here, so it is checked against
				// IPMSDataObjectGuid rather than the collection GUID.
				ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid); 
				ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSPersistentDataObjectGuid); 
				ComUtils.CheckGUIDAndThrowException(riid3, ComUtils.IPMSBulkDataClusterGuid); 

				PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIDataObject, "CPMSDataObject", ref inDataObject1, pIPersistentDataObject, "CPMSPersistentDataObject", ref inPersistentObject2, pIBulkDataCluster, "CPMSBulkDataCluster", ref bulkDataCluster3); 

				if (IDataCreateRef != null)
				{
					Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject	persistentDataObject = null;
					try
					{
						IDataCreateRef.CreateObjectWithBulk(inDataObject1 as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject, inPersistentObject2 as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject, bulkDataCluster3 as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk.IBulkDataCluster, out persistentDataObject);
					}
					catch (OutAlreadyPresentException)
					{
						// Hands back the persistent data object already set before the exception,
						// alongside the error code.
						ComUtils.returnPureAsRequestedCOMInterface(persistentDataObject, riid4, ref ppIPersistentDataObject);
						throw;	// Since error repesentation changes depending upon the exception type, the exception is thrown back. Typical usage - CreateIfAbsent
					}
					finally 
					{
						inPersistentDataObject = persistentDataObject;
					}
				}
				else
				{
					throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataCreateRef or IPMSDataCreateRef");
				}
				ComUtils.returnPureAsRequestedCOMInterface(inPersistentDataObject, riid4, ref ppIPersistentDataObject);
	
				result = 0;

			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally 
			{
				if (entryExitLoggingEnabled)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataCreate.createObjectWithBulk", ex); 
				}
			}
  
			if (ex != null)
			{
				result = ((COMException)ex).ErrorCode;
			}

			return result;
		}

		/// <summary>
		/// Non-bulk collection form: with only two input pointers, riid3 names the output interface
		/// and no cluster is checked or wrapped.
		/// </summary>
		int IPMSDataCreate.createObjects(ref Guid riid1, IntPtr pIOrderedCollection, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIOrderedCollection)
		{
			object newOrderedCollection1 = null, inPersistentDataObject2 = null;
			int result = (int)ResultCodes.FailException;
			ppIOrderedCollection = IntPtr.Zero;

			object	newOrderedCollection = null;
			Exception	ex = null;
			bool entryExitLoggingEnabled = ComUtils.EntryExitLogging("IPMSDataCreate");

			try	
			{
				if (entryExitLoggingEnabled)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataCreate.createObjects"); 
				}

				ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSOrderedCollectionGuid); 
				ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSPersistentDataObjectGuid); 

				// Two-pointer overload of GetPureDotnetWrappersFor, since no bulk cluster takes
				// part.
				PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIOrderedCollection, "CPMSOrderedCollection", ref newOrderedCollection1, pIPersistentDataObject, "CPMSPersistentDataObject", ref inPersistentDataObject2); 

				if (IDataCreateRef != null)
				{
					IList	pureNewOrderedCollection = null;
					try
					{
						IDataCreateRef.CreateObjects(newOrderedCollection1 as IList, inPersistentDataObject2 as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject, out pureNewOrderedCollection);
					}
					catch (OutAlreadyPresentException)
					{
						// riid3, not riid4, selects the output interface in this overload.
						ComUtils.returnPureAsRequestedCOMInterface(pureNewOrderedCollection, riid3, ref ppIOrderedCollection);
						throw;	// Since error repesentation changes depending upon the exception type, the exception is thrown back. Typical usage - CreateIfAbsent
					}
					finally 
					{
						newOrderedCollection = pureNewOrderedCollection;
					}
				}
				else
				{
					throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataCreateRef or IPMSDataCreateRef");
				}
				ComUtils.returnPureAsRequestedCOMInterface(newOrderedCollection, riid3, ref ppIOrderedCollection);
	
				result = 0;

			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally 
			{
				if (entryExitLoggingEnabled)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataCreate.createObjects", ex); 
				}
			}
  
			if (ex != null)
			{
				result = ((COMException)ex).ErrorCode;
			}

			return result;
		}

		/// <summary>
		/// Non-bulk single-object form; riid3 names the interface for the created persistent data
		/// object.
		/// </summary>
		int IPMSDataCreate.createObject(ref Guid riid1, IntPtr pIDataObject, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIPersistentDataObject)
		{
			object inDataObject1 = null, inPersistentDataObject2 = null;
			int result = (int)ResultCodes.FailException;
			ppIPersistentDataObject = IntPtr.Zero;

			object	inPersistentDataObject = null;
			Exception	ex = null;
			bool entryExitLoggingEnabled = ComUtils.EntryExitLogging("IPMSDataCreate");

			try	
			{
				if (entryExitLoggingEnabled)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataCreate.createObject"); 
				}

				ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid); 
				ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSPersistentDataObjectGuid); 

				PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIDataObject, "CPMSDataObject", ref inDataObject1, pIPersistentDataObject, "CPMSPersistentDataObject", ref inPersistentDataObject2); 

				if (IDataCreateRef != null)
				{
					Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject	persistentDataObject = null;
					try
					{
						IDataCreateRef.CreateObject(inDataObject1 as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject, inPersistentDataObject2 as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject, out persistentDataObject);
					}
					catch (OutAlreadyPresentException)
					{
						ComUtils.returnPureAsRequestedCOMInterface(persistentDataObject, riid3, ref ppIPersistentDataObject);
						throw;	// Since error repesentation changes depending upon the exception type, the exception is thrown back. Typical usage - CreateIfAbsent
					}
					finally 
					{
						inPersistentDataObject = persistentDataObject;
					}
				}
				else
				{
					throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataCreateRef or IPMSDataCreateRef");
				}
				// Converts the created object to the interface named by riid3 only after
				// CreateObject returned normally.
				ComUtils.returnPureAsRequestedCOMInterface(inPersistentDataObject, riid3, ref ppIPersistentDataObject);
	
				result = 0;

			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally 
			{
				if (entryExitLoggingEnabled)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataCreate.createObject", ex); 
				}
			}
  
			if (ex != null)
			{
				// Same mapping as the other methods: the ErrorCode of the parsed COMException
				// overrides the preset failure code.
				result = ((COMException)ex).ErrorCode;
			}

			return result;
		}

	}   
}
