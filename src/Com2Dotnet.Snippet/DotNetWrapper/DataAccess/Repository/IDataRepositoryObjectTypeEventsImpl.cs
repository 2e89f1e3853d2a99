/*
 * Adapts the .NET object-type event interface onto a COM-side events object. Each Add or Remove
 * call picks a notifier for the object type, turns it into a raw interface pointer for the notify
 * GUID, passes that pointer and the type name to the matching COM add or remove call, and releases
 * the pointer in finally. Notifiers live in a lock-guarded Hashtable keyed only by object type, so
 * the created, updated and deleted registrations for one type share a single notifier, which tells
 * them apart by event code. When enabled, every method logs entry and exit, and it rethrows
 * whatever ComUtils.ParseException makes of a failure.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using GuidAttribute = System.Runtime.InteropServices.GuidAttribute;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{

	/// <summary>
	/// Holds one COM-side events object and the notifier cache. The six interface methods differ
	/// only in the event code, the role and which COM method they call.
	/// </summary>
	internal class IDataRepositoryObjectTypeEventsImpl : IDataRepositoryObjectTypeEvents
	{

        #region Class privates

        /// <summary>
        /// Event codes handed to a notifier so it knows which kind of change a handler serves. They
        /// share values with the role codes below but are a separate set, so the two must not be
        /// swapped in calls.
        /// </summary>
        private const Int32 dataCreated = 0;
        private const Int32 dataUpdated = 1;
        private const Int32 dataDeleted = 2;
        /// <summary>
        /// Roles for GetObjectBasedOnType. Creation finds or makes a notifier and sets its handler;
        /// deletion only looks one up.
        /// </summary>
        private const Int32 objectNeededForCreation = 0;
        private const Int32 objectNeededForDeletion = 1;

		/// <summary>
		/// The wrapped COM-side object given to the constructor. It is only read, through the cast
		/// property below.
		/// </summary>
		private object comExternObject = null;
		/// <summary>
		/// Maps an object-type string to its DataRepositoryObjectTypeNotifier. Entries are added by
		/// the Add methods and never taken out, because the Remove methods only read. All access is
		/// done under a lock on this table.
		/// </summary>
		private Hashtable innerToNotifierCache = new Hashtable(10);

        #endregion

		public IDataRepositoryObjectTypeEventsImpl(object passedObject)
		{
			comExternObject = passedObject;
		}

		/// <summary>
		/// Cast with as, so an object that lacks the COM interface yields null. The call that
		/// follows then throws a NullReferenceException, which the method's catch captures and
		/// rethrows through ParseException.
		/// </summary>
		private IPMSDataRepositoryObjectTypeEvents IPMSDataRepositoryObjectTypeEventsRef
		{
			get
			{
				return comExternObject as IPMSDataRepositoryObjectTypeEvents;
			}
		}

		#region IDataRepositoryObjectTypeEvents Members
		/// <summary>
		/// Unregisters the deleted-data handler. The type's cached notifier is looked up, not
		/// created, and the eventHandler argument plays no part in finding it.
		/// </summary>
		void IDataRepositoryObjectTypeEvents.RemoveDataObjectTypeDeletedEventHandler(System.String objectType, DataRepositoryObjectTypeEventHandler eventHandler)
		{
            // Filled by returnPureAsRequestedCOMInterface and handed to ComUtils.Release in
            // finally, whether or not the COM call ran.
            IntPtr dispPtr = System.IntPtr.Zero;
            System.Object interObjectBasedOnAddRemoveEvent = null;

            Exception exCaught = null;
            // Read once, so the entry log and the exit log of this call follow the same decision.
            Boolean bEntryExitLogging = ComUtils.EntryExitLogging("IDataRepositoryObjectTypeEvents");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeEvents.RemoveDataObjectTypeDeletedEventHandler");
                }
                // Deletion role: if no Add has run for this objectType, the lookup yields null and
                // that null is what goes on to the pointer conversion.
                interObjectBasedOnAddRemoveEvent = GetObjectBasedOnType(objectType, dataDeleted, eventHandler, objectNeededForDeletion);
                ComUtils.returnPureAsRequestedCOMInterface(interObjectBasedOnAddRemoveEvent,  // gets an object, which is based on the object type
                                                      ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid,
                                                      ref dispPtr);
                // The COM side receives the interface GUID, the raw pointer and the type name. It
                // identifies the registration by these, not by the .NET delegate.
                IPMSDataRepositoryObjectTypeEventsRef.removeDataObjectTypeDeletedEventHandler(ref ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid,
                                                                               dispPtr,      // IPMSDataRepositoryObjectTypeNotify
                                                                               objectType);
            }
            catch (Exception e)
            {
                // Stored rather than thrown here so that finally can hand it to LogExit. The
                // caller later receives what ParseException returned, which need not be the
                // original exception.
                exCaught = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeEvents.RemoveDataObjectTypeDeletedEventHandler", exCaught);
                }
                // Runs on success and on failure alike, so the reference held in dispPtr does not
                // outlive the call.
                ComUtils.Release(dispPtr);
            }
            // Thrown only after finally has logged the exit and released the pointer.
            if (exCaught != null)
            {
                throw exCaught;
            }
		}

		/// <summary>
		/// Registers a deleted-data handler. With the creation role, the type's notifier is made or
		/// reused and given eventHandler under code dataDeleted before it is passed to COM.
		/// </summary>
		void IDataRepositoryObjectTypeEvents.AddDataObjectTypeDeletedEventHandler(System.String objectType,
                                                                                  DataRepositoryObjectTypeEventHandler eventHandler)
		{
			IntPtr dispPtr = System.IntPtr.Zero;
            System.Object interObjectBasedOnAddRemoveEvent = null;
            Exception exCaught = null;
            Boolean bEntryExitLogging = ComUtils.EntryExitLogging("IDataRepositoryObjectTypeEvents");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeEvents.AddDataObjectTypeDeletedEventHandler");
                }
                // Example: a first Add for "Order" stores new notifier(2, eventHandler). If a
                // created handler had already been added for "Order", that notifier would instead
                // get SetEventHandler(2, eventHandler).
                interObjectBasedOnAddRemoveEvent = GetObjectBasedOnType(objectType, dataDeleted, eventHandler, objectNeededForCreation);
                ComUtils.returnPureAsRequestedCOMInterface(interObjectBasedOnAddRemoveEvent,  // gets an object, which is based on the object type
                                                      ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid,
                                                      ref dispPtr);
                IPMSDataRepositoryObjectTypeEventsRef.addDataObjectTypeDeletedEventHandler(ref ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid,
                                                                               dispPtr,      // IPMSDataRepositoryObjectTypeNotify
                                                                               objectType);
            }
            catch (Exception e)
            {
                exCaught = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeEvents.AddDataObjectTypeDeletedEventHandler", exCaught);
                }
                ComUtils.Release(dispPtr);
            }
            if (exCaught != null)
            {
                throw exCaught;
            }
		}

		/// <summary>
		/// Same path as the deleted remover, but the lookup carries code dataUpdated and the COM
		/// update-removal method is called.
		/// </summary>
		void IDataRepositoryObjectTypeEvents.RemoveDataObjectTypeUpdatedEventHandler(System.String objectType, DataRepositoryObjectTypeEventHandler eventHandler)
		{
            IntPtr dispPtr = System.IntPtr.Zero;

            System.Object interObjectBasedOnAddRemoveEvent = null;

            Exception exCaught = null;
            Boolean bEntryExitLogging = ComUtils.EntryExitLogging("IDataRepositoryObjectTypeEvents");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeEvents.RemoveDataObjectTypeUpdatedEventHandler");
                }
                // Lookup only; the cached notifier keeps the updated handler it was given.
                interObjectBasedOnAddRemoveEvent = GetObjectBasedOnType(objectType, dataUpdated, eventHandler, objectNeededForDeletion);
                ComUtils.returnPureAsRequestedCOMInterface(interObjectBasedOnAddRemoveEvent,  // gets an object, which is based on the object type
                                                      ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid,
                                                      ref dispPtr);
                IPMSDataRepositoryObjectTypeEventsRef.removeDataObjectTypeUpdatedEventHandler(ref ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid,
                                                                               dispPtr,      // IPMSDataRepositoryObjectTypeNotify
                                                                               objectType);
            }
            catch (Exception e)
            {
                exCaught = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeEvents.RemoveDataObjectTypeUpdatedEventHandler", exCaught);
                }
                ComUtils.Release(dispPtr);
            }
            if (exCaught != null)
            {
                throw exCaught;
            }
		}

		/// <summary>
		/// Same path as the deleted adder, but it registers under code dataUpdated.
		/// </summary>
		void IDataRepositoryObjectTypeEvents.AddDataObjectTypeUpdatedEventHandler(System.String objectType, DataRepositoryObjectTypeEventHandler eventHandler)
		{
			IntPtr dispPtr = System.IntPtr.Zero;

            System.Object interObjectBasedOnAddRemoveEvent = null;

            Exception exCaught = null;
            Boolean bEntryExitLogging = ComUtils.EntryExitLogging("IDataRepositoryObjectTypeEvents");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeEvents.AddDataObjectTypeUpdatedEventHandler");
                }
                // Creates the notifier with code 1, or sets code 1 on the notifier already cached
                // for this type.
                interObjectBasedOnAddRemoveEvent = GetObjectBasedOnType(objectType, dataUpdated, eventHandler, objectNeededForCreation);
                ComUtils.returnPureAsRequestedCOMInterface(interObjectBasedOnAddRemoveEvent,  // gets an object, which is based on the object type
                                                      ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid,
                                                      ref dispPtr);
                IPMSDataRepositoryObjectTypeEventsRef.addDataObjectTypeUpdatedEventHandler(ref ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid,
                                                                               dispPtr,      // IPMSDataRepositoryObjectTypeNotify
                                                                               objectType);
            }
            catch (Exception e)
            {
                exCaught = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeEvents.AddDataObjectTypeUpdatedEventHandler", exCaught);
                }
                ComUtils.Release(dispPtr);
            }
            if (exCaught != null)
            {
                throw exCaught;
            }
		}

		/// <summary>
		/// Same path as the other removers, for the created event.
		/// </summary>
		void IDataRepositoryObjectTypeEvents.RemoveDataObjectTypeCreatedEventHandler(System.String objectType, DataRepositoryObjectTypeEventHandler eventHandler)
		{
			IntPtr dispPtr = System.IntPtr.Zero;
            System.Object interObjectBasedOnAddRemoveEvent = null;

            Exception exCaught = null;
            Boolean bEntryExitLogging = ComUtils.EntryExitLogging("IDataRepositoryObjectTypeEvents");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeEvents.RemoveDataObjectTypeCreatedEventHandler");
                }
                // Returns the shared notifier for the type, or null if nothing was ever added for
                // it.
                interObjectBasedOnAddRemoveEvent = GetObjectBasedOnType(objectType, dataCreated, eventHandler, objectNeededForDeletion);
                ComUtils.returnPureAsRequestedCOMInterface(interObjectBasedOnAddRemoveEvent,  // gets an object, which is based on the object type
                                                      ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid,
                                                      ref dispPtr);
                IPMSDataRepositoryObjectTypeEventsRef.removeDataObjectTypeCreatedEventHandler(ref ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid,
                                                                               dispPtr,      // IPMSDataRepositoryObjectTypeNotify
                                                                               objectType);
            }
            catch (Exception e)
            {
                exCaught = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeEvents.RemoveDataObjectTypeCreatedEventHandler", exCaught);
                }
                ComUtils.Release(dispPtr);
            }
            if (exCaught != null)
            {
                throw exCaught;
            }
		}

		/// <summary>
		/// Same path as the other adders, for the created event.
		/// </summary>
		void IDataRepositoryObjectTypeEvents.AddDataObjectTypeCreatedEventHandler(System.String objectType, DataRepositoryObjectTypeEventHandler eventHandler)
		{
			IntPtr dispPtr = System.IntPtr.Zero;

            System.Object interObjectBasedOnAddRemoveEvent = null;

            Exception exCaught = null;
            Boolean bEntryExitLogging = ComUtils.EntryExitLogging("IDataRepositoryObjectTypeEvents");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeEvents.AddDataObjectTypeCreatedEventHandler");
                }
                // Creates the notifier with code 0, or sets code 0 on the one already cached for
                // this type.
                interObjectBasedOnAddRemoveEvent = GetObjectBasedOnType(objectType, dataCreated, eventHandler, objectNeededForCreation);
                ComUtils.returnPureAsRequestedCOMInterface(interObjectBasedOnAddRemoveEvent,  // gets an object, which is based on the object type
                                                      ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid,
                                                      ref dispPtr);
                IPMSDataRepositoryObjectTypeEventsRef.addDataObjectTypeCreatedEventHandler(ref ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid,
                                                                               dispPtr,      // IPMSDataRepositoryObjectTypeNotify
                                                                               objectType);
            }
            catch (Exception e)
            {
                exCaught = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataRepositoryObjectTypeEvents.AddDataObjectTypeCreatedEventHandler", exCaught);
                }
                ComUtils.Release(dispPtr);
            }
            if (exCaught != null)
            {
                throw exCaught;
            }
		}
		#endregion

        /// <summary>
        ///  Caches the notifier objects
        /// </summary>
        private Object GetObjectBasedOnType(String objectType,
                                            Int32 type,
                                            DataRepositoryObjectTypeEventHandler eventHandler,
                                            Int32 role)
        {

            // Under the creation role the result is never null: it is either the cached notifier
            // or a new one. Under the deletion role it is whatever is cached, possibly null. Any
            // other role value leaves it null.
            DataRepositoryObjectTypeNotifier retVal = null;
            // The lock makes the lookup and the Add one atomic step. Without it, two threads
            // adding handlers for the same new type could both create a notifier, and the second
            // Hashtable.Add would throw for a duplicate key.
            lock (innerToNotifierCache)
            {
                if (role == objectNeededForCreation)
                {
                    // Hashtable's indexer returns null for a missing key, which is how a type seen
                    // for the first time is recognised. A null objectType throws
                    // ArgumentNullException here.
                    retVal = (DataRepositoryObjectTypeNotifier)innerToNotifierCache[objectType];
                    if (retVal == null)
                    {
                        // The first registration for a type decides which event code the new
                        // notifier starts with.
                        retVal = new DataRepositoryObjectTypeNotifier(type, eventHandler);
                        innerToNotifierCache.Add(objectType, retVal);
                    }
                    else
                    {
                        // Reusing the notifier sends later handlers for the same type, of any
                        // event code, to that one object through SetEventHandler rather than into
                        // new cache entries.
                        retVal.SetEventHandler(type, eventHandler);
                    }
                }
                else if (role == objectNeededForDeletion)
                {
                    // Nothing is removed from the cache, so a later Add for this type finds and
                    // reuses the same notifier.
                    retVal = (DataRepositoryObjectTypeNotifier)innerToNotifierCache[objectType];
                }
            }
            // The caller converts this object into a COM pointer, so a null result on the removal
            // path reaches that conversion unchanged.
            return retVal;
        }

	}
}
