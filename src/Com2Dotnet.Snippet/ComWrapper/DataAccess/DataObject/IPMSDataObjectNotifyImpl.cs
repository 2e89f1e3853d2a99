/*
 * Bridges the wrapped object's DataUpdated and DataDeleted .NET events to COM-style handlers
 * through one shared DataObjectNotifyAdapter. The adapter is created and subscribed lazily on the
 * first handler added to either event. It is unsubscribed and dropped once a removal leaves both
 * adapter delegates empty. If the wrapped object does not implement IDataObjectEvents, no adapter
 * exists and added handlers are ignored.
 */
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
  using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
  using Zentevik.EvvaVex.Private.Base.Utilities;
  using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

  internal class IPMSDataObjectNotifyImpl
  {
    private object pureInnerObject;
    private DataObjectNotifyAdapter dataObjectNotifyAdapter = null;
    /// <summary>
    /// Guards against subscribing the adapter to the wrapped object more than once.
    /// </summary>
    private bool dataObjectConnected = false;

    public IPMSDataObjectNotifyImpl( object passedObject )
    {
      this.pureInnerObject = passedObject;
    }

    /// <summary>
    /// Creates one adapter for both events, so updated and deleted handlers share a single
    /// subscription lifetime.
    /// </summary>
    private void ConnectToDataObjectNotify()
    {
      if ( !this.dataObjectConnected )
      {
        IDataObjectEvents dataObjectRef = this.pureInnerObject as IDataObjectEvents;
        if ( dataObjectRef != null )
        {
          this.dataObjectNotifyAdapter = new DataObjectNotifyAdapter();
          dataObjectRef.DataUpdated += this.dataObjectNotifyAdapter.AdoptedDataObjectUpdatedEvent;
          dataObjectRef.DataDeleted += this.dataObjectNotifyAdapter.AdoptedDataObjectDeletedEvent;
          this.dataObjectConnected = true;
        }
      }
    }


    /// <summary>
    /// Tears down only when both adapter delegates are null, so removing the last deleted handler
    /// keeps the connection while updated handlers remain. GarbageCollector.SuggestCleanup runs on
    /// every removal, whether or not a disconnect happened.
    /// </summary>
    private void DisconnectFromDataObjectNotify()
    {
      if ( this.dataObjectConnected &&
        ( this.dataObjectNotifyAdapter.DataObjectUpdatedDelegate == null ) &&
        ( this.dataObjectNotifyAdapter.DataObjectDeletedDelegate == null ) )
      {
        IDataObjectEvents dataObjectRef = this.pureInnerObject as IDataObjectEvents;
        if ( dataObjectRef != null )
        {
          dataObjectRef.DataUpdated -= this.dataObjectNotifyAdapter.AdoptedDataObjectUpdatedEvent;
          dataObjectRef.DataDeleted -= this.dataObjectNotifyAdapter.AdoptedDataObjectDeletedEvent;
          this.dataObjectConnected = false;
          this.dataObjectNotifyAdapter = null;
        }
      }
      GarbageCollector.SuggestCleanup();
    }

    public event COMDataObjectEventHandler onDataDeleted
    {
      add
      {
        // Connects before adding, because the adapter that receives the handler is created by the
        // connect step.
        ConnectToDataObjectNotify();
        if (this.dataObjectNotifyAdapter != null)
          this.dataObjectNotifyAdapter.DataObjectDeletedDelegate += value;
      }
      remove
      {
        if (this.dataObjectNotifyAdapter != null)
          this.dataObjectNotifyAdapter.DataObjectDeletedDelegate -= value;
        DisconnectFromDataObjectNotify();
      }
    }

    public event COMDataObjectEventHandler onDataUpdated
    {
      add
      {
        ConnectToDataObjectNotify();
        if (this.dataObjectNotifyAdapter != null)
          this.dataObjectNotifyAdapter.DataObjectUpdatedDelegate += value;
      }
      remove
      {
        if (this.dataObjectNotifyAdapter != null)
          this.dataObjectNotifyAdapter.DataObjectUpdatedDelegate -= value;
        DisconnectFromDataObjectNotify();
      }
    }
  }
}
