/*
 * Forwards COM subscriptions to the wrapped inner object's IActiveDataObjectEvents events for
 * transient data attributes that are added, changed or removed. When the inner object raises these
 * events, the first add on any of the three events creates one shared
 * DataAttributeTransientNotifyAdapter and attaches its three handlers to the inner events. Each
 * add then combines the COM delegate into the matching adapter field. Each remove takes its
 * delegate out, and the adapter is detached only once all three of its delegate fields are null,
 * so the inner subscription lasts while any COM listener remains.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Utilities;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
  class IPMSDataAttributeTransientNotifyImpl
  {
    /// <summary>
    /// The wrapped object is set once in the constructor, and every connect and disconnect tests it
    /// for IActiveDataObjectEvents.
    /// </summary>
    private System.Object pureInnerObject;
    /// <summary>
    /// All three events share this adapter; it is null before the first successful add and again
    /// after a full disconnect, so the accessors check it before touching its delegates.
    /// </summary>
    private DataAttributeTransientNotifyAdapter dataAttributeTransientNotifyAdapter;
    /// <summary>
    /// True exactly while the adapter's handlers are attached to the inner events, which stops a
    /// second add from attaching them twice.
    /// </summary>
    private bool dataAttributeTransientConnected;
    public IPMSDataAttributeTransientNotifyImpl(object passedObject)
    {
      pureInnerObject = passedObject;
    }
    /// <summary>
    /// Connect to inner data attribute transient notify (one way: from wrapper to inner object)
    /// </summary>
    private void ConnectToDataAttributeTransientNotify()
    {
      if (!dataAttributeTransientConnected)
      {
        // If the inner object does not raise these events, nothing is created and the flag stays
        // false; the calling add accessor then finds the adapter null and drops the delegate
        // without error.
        if (pureInnerObject is IActiveDataObjectEvents)
        {
          dataAttributeTransientNotifyAdapter = new DataAttributeTransientNotifyAdapter();
          IActiveDataObjectEvents activeDataObjectEvents = (IActiveDataObjectEvents)pureInnerObject;
          activeDataObjectEvents.DataAttributeTransientAdded += dataAttributeTransientNotifyAdapter.AdoptedDataAttributeTransientAddedEvent;
          activeDataObjectEvents.DataAttributeTransientChanged += dataAttributeTransientNotifyAdapter.AdoptedDataAttributeTransientChangedEvent;
          activeDataObjectEvents.DataAttributeTransientRemoved += dataAttributeTransientNotifyAdapter.AdoptedDataAttributeTransientRemovedEvent;
          dataAttributeTransientConnected = true;
        }
      }
    }
    /// <summary>
    /// Disconnect from inner data attribute transient notify
    /// </summary>
    private void DisconnectFromDataAttributeTransientNotify()
    {
      if (dataAttributeTransientConnected)
      {
        // The unsubscribe waits for the last listener of all three kinds; for example, with one
        // added and one changed listener, removing the added listener leaves the changed delegate
        // non-null and the inner subscription stays.
        if ((dataAttributeTransientNotifyAdapter.DataAttributeTransientAddedDelegate == null)
        && (dataAttributeTransientNotifyAdapter.DataAttributeTransientChangedDelegate == null)
        && (dataAttributeTransientNotifyAdapter.DataAttributeTransientRemovedDelegate == null))
        {
          if (pureInnerObject is IActiveDataObjectEvents)
          {
            IActiveDataObjectEvents activeDataObjectEvents = (IActiveDataObjectEvents)pureInnerObject;
            activeDataObjectEvents.DataAttributeTransientAdded -= dataAttributeTransientNotifyAdapter.AdoptedDataAttributeTransientAddedEvent;
            activeDataObjectEvents.DataAttributeTransientChanged -= dataAttributeTransientNotifyAdapter.AdoptedDataAttributeTransientChangedEvent;
            activeDataObjectEvents.DataAttributeTransientRemoved -= dataAttributeTransientNotifyAdapter.AdoptedDataAttributeTransientRemovedEvent;
            dataAttributeTransientConnected = false;
            // Dropping the adapter lets the next add build a fresh one through
            // ConnectToDataAttributeTransientNotify.
            dataAttributeTransientNotifyAdapter = null;
          }
        }
      }
      // This runs on every remove, including when nothing was detached.
      GarbageCollector.SuggestCleanup();
    }
    /// <summary>
    ///  Receive delegates from COM to attach (one way: from COM to inner object)
    /// </summary>
    public event COMDataAttributeTransientEventHandler onDataAttributeTransientAdded
    {
      add
      {
        // The connect comes first so the adapter exists before the delegate is combined into it;
        // Delegate.Combine with a null current value simply returns value.
        ConnectToDataAttributeTransientNotify();
        if (dataAttributeTransientNotifyAdapter != null)
          dataAttributeTransientNotifyAdapter.DataAttributeTransientAddedDelegate = (COMDataAttributeTransientEventHandler)System.Delegate.Combine(dataAttributeTransientNotifyAdapter.DataAttributeTransientAddedDelegate, value);
      }
      remove
      {
        // Delegate.Remove returns null after the last handler goes and leaves the list unchanged
        // when value is not in it; the null check covers a remove with no earlier successful add.
        if (dataAttributeTransientNotifyAdapter != null)
          dataAttributeTransientNotifyAdapter.DataAttributeTransientAddedDelegate = (COMDataAttributeTransientEventHandler)System.Delegate.Remove(dataAttributeTransientNotifyAdapter.DataAttributeTransientAddedDelegate, value);
        // This must come after the removal so that the all-null test sees the updated delegate.
        DisconnectFromDataAttributeTransientNotify();
      }
    }
    /// <summary>
    ///  Receive delegates from COM to attach (one way: from COM to inner object)
    /// </summary>
    public event COMDataAttributeTransientEventHandler onDataAttributeTransientRemoved
    {
      add
      {
        // Same connect-then-combine order as onDataAttributeTransientAdded, writing to the removed
        // delegate field.
        ConnectToDataAttributeTransientNotify();
        if (dataAttributeTransientNotifyAdapter != null)
          dataAttributeTransientNotifyAdapter.DataAttributeTransientRemovedDelegate = (COMDataAttributeTransientEventHandler)System.Delegate.Combine(dataAttributeTransientNotifyAdapter.DataAttributeTransientRemovedDelegate, value);
      }
      remove
      {
        if (dataAttributeTransientNotifyAdapter != null)
          dataAttributeTransientNotifyAdapter.DataAttributeTransientRemovedDelegate = (COMDataAttributeTransientEventHandler)System.Delegate.Remove(dataAttributeTransientNotifyAdapter.DataAttributeTransientRemovedDelegate, value);
        DisconnectFromDataAttributeTransientNotify();
      }
    }
    /// <summary>
    ///  Receive delegates from COM to attach (one way: from COM to inner object)
    /// </summary>
    public event COMDataAttributeTransientEventHandler onDataAttributeTransientChanged
    {
      add
      {
        // Same connect-then-combine order as onDataAttributeTransientAdded, writing to the changed
        // delegate field.
        ConnectToDataAttributeTransientNotify();
        if (dataAttributeTransientNotifyAdapter != null)
          dataAttributeTransientNotifyAdapter.DataAttributeTransientChangedDelegate = (COMDataAttributeTransientEventHandler)System.Delegate.Combine(dataAttributeTransientNotifyAdapter.DataAttributeTransientChangedDelegate, value);
      }
      remove
      {
        if (dataAttributeTransientNotifyAdapter != null)
          dataAttributeTransientNotifyAdapter.DataAttributeTransientChangedDelegate = (COMDataAttributeTransientEventHandler)System.Delegate.Remove(dataAttributeTransientNotifyAdapter.DataAttributeTransientChangedDelegate, value);
        DisconnectFromDataAttributeTransientNotify();
      }
    }
  }
}
