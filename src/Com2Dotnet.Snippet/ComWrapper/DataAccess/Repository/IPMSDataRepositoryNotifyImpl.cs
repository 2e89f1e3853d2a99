/*
 * Relays data created, updated and deleted events from the wrapped object's IDataRepositoryEvents
 * to handlers attached through three custom events. Subscription to the source is lazy: the first
 * add of any handler creates a DataRepositoryNotifyAdapter and hooks its three Adopted handlers to
 * the source. The handler is then stored on that adapter. Each remove detaches its handler, but
 * the source is released only once all three adapter delegates are empty. So the three events
 * share one adapter and one source subscription.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;



namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository

{
	/// <summary>
	/// Interface			: IPMSDataRepositoryNotifyImpl
	/// File					: IPMSDataRepositoryNotifyImpl.cs
	/// Version				: 0.0.0.1 
	/// Date					: 2007-09-07
	/// Description		: Receiver component for datrepository events
	/// </summary>
	internal class IPMSDataRepositoryNotifyImpl
	{
		private Object pureInnerObject;


		/// <summary>
		/// If the wrapped object lacks IDataRepositoryEvents, no adapter exists and an added
		/// handler is silently dropped.
		/// </summary>
		public event COMDataRepositoryEventHandler onDataCreated

		{
			add
			{
				ConnectToDataRepositoryNotify();
				if (dataRepositoryNotifyAdapter != null)
					dataRepositoryNotifyAdapter.DataCreatedDelegate += value;
			} // add

			remove
			{
				if (dataRepositoryNotifyAdapter != null)
					dataRepositoryNotifyAdapter.DataCreatedDelegate -= value;
				// Called after the handler is detached so the emptiness check in the disconnect
				// sees the updated delegate.
				DisconnectFromDataRepositoryNotify();
			} // remove
		} // onDataCreated

		public event COMDataRepositoryEventHandler onDataUpdated
		{
			add
			{
				ConnectToDataRepositoryNotify();
				if (dataRepositoryNotifyAdapter != null)
					dataRepositoryNotifyAdapter.DataUpdatedDelegate += value;
			} // add

			remove
			{
				if (dataRepositoryNotifyAdapter != null)
					dataRepositoryNotifyAdapter.DataUpdatedDelegate -= value;
				DisconnectFromDataRepositoryNotify();
			} // remove
		} // onDataUpdated

		public event COMDataRepositoryEventHandler onDataDeleted
		{
			add
			{
				ConnectToDataRepositoryNotify();
				if (dataRepositoryNotifyAdapter != null)
					dataRepositoryNotifyAdapter.DataDeletedDelegate += value;
			} // add

			remove
			{
				if (dataRepositoryNotifyAdapter != null)
					dataRepositoryNotifyAdapter.DataDeletedDelegate -= value;
				DisconnectFromDataRepositoryNotify();
			} // remove
		} // onDataDeleted

		#region support methods
		/// <summary>
		/// Created on the first connection and set back to null on disconnection, so a later add
		/// builds a fresh one.
		/// </summary>
		DataRepositoryNotifyAdapter dataRepositoryNotifyAdapter = null;
		/// <summary>
		/// Guards against hooking the source events twice when several handlers or events are
		/// added.
		/// </summary>
		bool dataRepositoryConnected = false;


		public IPMSDataRepositoryNotifyImpl(Object passedObject)

		{
			pureInnerObject = passedObject;
		} // IPMSDataRepositoryNotifyImpl

		private void ConnectToDataRepositoryNotify()
		{
			if (!dataRepositoryConnected)
			{
				IDataRepositoryEvents dataRepositoryEvents = pureInnerObject as IDataRepositoryEvents;
				if (dataRepositoryEvents != null)
				{
					dataRepositoryNotifyAdapter = new DataRepositoryNotifyAdapter();
					dataRepositoryEvents.DataCreated += dataRepositoryNotifyAdapter.AdoptedDataCreatedEvent;
					dataRepositoryEvents.DataUpdated += dataRepositoryNotifyAdapter.AdoptedDataUpdatedEvent;
					dataRepositoryEvents.DataDeleted += dataRepositoryNotifyAdapter.AdoptedDataDeletedEvent;
					dataRepositoryConnected = true;
				} // if
			} // if
		} // ConnectToDataRepositoryNotify

		private void DisconnectFromDataRepositoryNotify()
		{
			// Suppose handlers are attached to onDataCreated and onDataDeleted. Removing the
			// created one leaves DataDeletedDelegate set, so nothing is unhooked. Removing the
			// deleted one empties all three delegates, and the source is released. The flag is
			// tested first, so the adapter is only dereferenced while connected.
			if ((dataRepositoryConnected) && (dataRepositoryNotifyAdapter.DataCreatedDelegate == null) && (dataRepositoryNotifyAdapter.DataUpdatedDelegate == null) && (dataRepositoryNotifyAdapter.DataDeletedDelegate == null))
			{
				IDataRepositoryEvents dataRepositoryEvents = pureInnerObject as IDataRepositoryEvents;
				if (dataRepositoryEvents != null)
				{
					dataRepositoryEvents.DataCreated -= dataRepositoryNotifyAdapter.AdoptedDataCreatedEvent;
					dataRepositoryEvents.DataUpdated -= dataRepositoryNotifyAdapter.AdoptedDataUpdatedEvent;
					dataRepositoryEvents.DataDeleted -= dataRepositoryNotifyAdapter.AdoptedDataDeletedEvent;
					dataRepositoryNotifyAdapter = null;
					dataRepositoryConnected = false;
				} // if
			} // if
			// Runs on every remove, whether or not the source was released.
			GarbageCollector.SuggestCleanup();
		} // DisconnectFromDataRepositoryNotify

		#endregion
	} // IPMSDataRepositoryNotifyImpl class
} // Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
