/*
 * Bridges twelve .NET events onto the COM object passed to the constructor, in four groups of
 * three (Added, Removed, Changed): data attributes, transient data attributes, nested data
 * objects, and transient nested data objects. Each group shares one listener field. The first add
 * accessor of a group builds that listener from the COM object and the group's notify GUID,
 * registers it with PureDotnetWrapperFactory together with this wrapper, and then attaches the
 * handler to one of the listener's delegates. A remove accessor detaches the handler, and when
 * CanUnadvise returns true it unadvises the listener and clears the field. Every accessor runs
 * inside optional entry/exit logging, and any exception is passed through ComUtils.ParseException
 * and rethrown only after the exit is logged.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject {
  /// <summary>
  /// Implements IActiveDataObjectEvents and IDotnetWrapper with hand-written event accessors
  /// instead of field-like events, so subscriptions are forwarded to the listeners rather than
  /// stored here. All four listener fields are read and written only inside lock(this), which makes
  /// the check-create-attach and detach-unadvise-clear sequences atomic with respect to each other.
  /// </summary>
  class IActiveDataObjectEventsImpl : IActiveDataObjectEvents, IDotnetWrapper {
    /// <summary>
    /// COM object given at construction and never reassigned here. Every listener constructor
    /// receives it, so all four groups watch the same object.
    /// </summary>
    private object comExternObject;
    /// <summary>
    /// Stores the reference without validation. Nothing touches the COM object until the first add
    /// accessor of some group builds a listener from it.
    /// </summary>
    public IActiveDataObjectEventsImpl(object passedObject) {
      this.comExternObject = passedObject;
    }

    #region Events

    #region DataAttribute Events

    /// <summary>
    /// Listener shared by DataAttributeAdded, DataAttributeRemoved and DataAttributeChanged. Null
    /// means the group has no live listener: it starts null, is set by whichever of the three add
    /// accessors runs first, and goes back to null after an unadvise.
    /// </summary>
    private DataAttributeComToDotnetListener dataAttributeNotifyListener;
    /// <summary>
    /// Example of the shared listener: adding a handler here and then one to DataAttributeChanged
    /// creates one listener with two attached delegates. Removing only this handler detaches it,
    /// and the listener stays unless CanUnadvise returns true at that point.
    /// </summary>
    public event DataAttributeEventHandler DataAttributeAdded
    {
      add
      {
        Exception exc = null;
        // The flag is read once per call under the "IActiveDataObjectEvents" key. The same value
        // decides both the entry log and the exit log, so they come as a pair even if the setting
        // changes during the call.
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeAdded"); 
        }

        try
        {
          // Without this lock, two concurrent adds could both see null, build two listeners and
          // cache both, and one handler would end up on a listener the field no longer references.
          lock (this)
          {
	          if (dataAttributeNotifyListener == null)
	          {
	            // The field is assigned only after the constructor returns. If construction
	            // throws, the field stays null and the next add of any event in this group tries
	            // again.
	            dataAttributeNotifyListener = new DataAttributeComToDotnetListener(comExternObject,ComUtils.IPMSDataAttributeNotifyGuid);
	            // Registration happens once per listener instance, not once per handler, and pairs
	            // the listener with this wrapper object.
	            PureDotnetWrapperFactory.CacheNotifyListener(dataAttributeNotifyListener, this);
	          }
	          // The Added event maps to the listener's delegate named Created; the other two
	          // events in this group use Removed and Changed.
	          dataAttributeNotifyListener.DataAttributeCreatedEventDelegate += value;
          }
        }
        catch(Exception ex) 
        { 
           // The exception is kept instead of propagating, so the finally block can pass it to
           // LogExit. Callers receive whatever ParseException returns, not the original exception.
           exc = ComUtils.ParseException(ex);
        }
	      finally
               {
                  // On success exc is still null, so the exit entry records no error.
                  if(loggingStatus)
                  {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeAdded", exc); 
                  }
               }

        if(exc != null)
        {
          // The exception is thrown only after the finally block has logged the exit.
          throw exc;
        }
      }
      
      // This accessor logs under the same "DataAttributeAdded" name as the add accessor, so
      // entry/exit lines for both operations appear under that name.
      remove
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeAdded"); 
        }

        try
        {
          lock (this)
          {
            // A null field means nothing is attached, or the listener was already unadvised. The
            // return still runs the finally block, so the exit is logged with a null exception and
            // the caller sees no error.
            if (dataAttributeNotifyListener == null)
              return;
            // Subtracting a handler that was never attached leaves the delegate unchanged, so a
            // repeated or unmatched removal is harmless.
            dataAttributeNotifyListener.DataAttributeCreatedEventDelegate -= value;
            // CanUnadvise is checked after every detach. The listener is kept while it returns
            // false, which can be the case while handlers from the sibling events are still
            // attached.
            if (dataAttributeNotifyListener.CanUnadvise())
            {
              // Unadvise runs before the field is cleared, so the factory is handed the same
              // listener instance that was cached when it was created.
              PureDotnetWrapperFactory.UnadviseNotifyListener(dataAttributeNotifyListener);
              // Clearing the field makes the next add of any of the three data attribute events
              // build and cache a new listener rather than reuse the unadvised one.
              dataAttributeNotifyListener = null;
            }
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                 if(loggingStatus)
                 {
                   ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeAdded", exc); 
                 }
               }
        if(exc != null)
        {
          throw exc;
        }
      }
    }

    /// <summary>
    /// Uses the same listener and the same lazy creation as DataAttributeAdded, but attaches to the
    /// listener's Removed delegate.
    /// </summary>
    public event DataAttributeEventHandler DataAttributeRemoved
    {
      add
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeRemoved"); 
        }

        try
        {
          lock (this)
          {
	          if (dataAttributeNotifyListener == null)
	          {
	            // Second creation site for the same field. Whichever of the three add accessors
	            // runs first under the lock creates the listener, and later ones only attach.
	            dataAttributeNotifyListener = new DataAttributeComToDotnetListener(comExternObject,ComUtils.IPMSDataAttributeNotifyGuid);
	            PureDotnetWrapperFactory.CacheNotifyListener(dataAttributeNotifyListener, this);
	          }
	          // Attaches to the Removed delegate. Handlers added to the Added or Changed events of
	          // this group are on separate delegates of the same listener.
	          dataAttributeNotifyListener.DataAttributeRemovedEventDelegate += value;
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                  if(loggingStatus)
                  {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeRemoved", exc); 
                  }
               }
        if(exc != null)
        {
          throw exc;
        }
      }

      remove
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeRemoved"); 
        }

        try
        {
          lock (this)
          {
            if (dataAttributeNotifyListener == null)
              return;
            // Only the Removed delegate changes. The Created and Changed delegates of the shared
            // listener keep their handlers.
            dataAttributeNotifyListener.DataAttributeRemovedEventDelegate -= value;
            // A removal here can tear down the listener used by DataAttributeAdded and
            // DataAttributeChanged as well, but only when CanUnadvise returns true.
            if (dataAttributeNotifyListener.CanUnadvise())
            {
              PureDotnetWrapperFactory.UnadviseNotifyListener(dataAttributeNotifyListener);
              dataAttributeNotifyListener = null;
            }
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                 if(loggingStatus)
                 {
                   ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeRemoved", exc); 
                 }
               }
        if(exc != null)
        {
          throw exc;
        }
      }
    }

   
    /// <summary>
    /// Third event on the data attribute listener. Its handlers go to the Changed delegate.
    /// </summary>
    public event DataAttributeEventHandler DataAttributeChanged
    {
      add
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeChanged"); 
        }

        try
        {
          lock (this)
    	  {
	          if (dataAttributeNotifyListener == null)
	          {
	            dataAttributeNotifyListener = new DataAttributeComToDotnetListener(comExternObject,ComUtils.IPMSDataAttributeNotifyGuid);
	            PureDotnetWrapperFactory.CacheNotifyListener(dataAttributeNotifyListener, this);
	          }
	          // Runs under the same lock as the creation check above, so the listener cannot be
	          // cleared by a concurrent remove between the null test and this attach.
	          dataAttributeNotifyListener.DataAttributeChangedEventDelegate += value;
   		}
        }
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                  if(loggingStatus)
                  {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeChanged", exc); 
                  }
               }
        if(exc != null)
        {
          throw exc;
        }
      }

      remove
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeChanged"); 
        }

        try
        {
          lock (this)
          {
            if (dataAttributeNotifyListener == null)
              return;
            dataAttributeNotifyListener.DataAttributeChangedEventDelegate -= value;
            // Same teardown rule as the other removals in this group: detach first, then unadvise
            // and clear only if CanUnadvise returns true.
            if (dataAttributeNotifyListener.CanUnadvise())
            {
              PureDotnetWrapperFactory.UnadviseNotifyListener(dataAttributeNotifyListener);
              dataAttributeNotifyListener = null;
            }
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                 if(loggingStatus)
                 {
                   ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeChanged", exc); 
                 }
               }
        if(exc != null)
        {
          throw exc;
        }
      }
    }

    #endregion

    #region DataAttribute Transient Events

    /// <summary>
    /// Listener for the transient data attribute group. It is separate from
    /// dataAttributeNotifyListener and uses its own notify GUID, so subscribing to a transient
    /// event never creates or reuses the non-transient listener, and the reverse holds too.
    /// </summary>
    private DataAttributeTransientComToDotnetListener dataAttributeTransientNotifyListener;
    /// <summary>
    /// Maps to the transient listener's Created delegate. Lazy creation, caching and logging follow
    /// the same pattern as DataAttributeAdded, applied to the transient field.
    /// </summary>
    public event DataAttributeEventHandler DataAttributeTransientAdded
    {
      add
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeTransientAdded"); 
        }

        try
        {
          lock (this)
          {
	          if (dataAttributeTransientNotifyListener == null)
	          {
	            // Constructed with the same COM object as the other groups, but with
	            // ComUtils.IPMSDataAttributeTransientNotifyGuid.
	            dataAttributeTransientNotifyListener = new DataAttributeTransientComToDotnetListener(comExternObject, ComUtils.IPMSDataAttributeTransientNotifyGuid);
	            PureDotnetWrapperFactory.CacheNotifyListener(dataAttributeTransientNotifyListener, this);
	          }
	          // The handler type is the same DataAttributeEventHandler as the non-transient
	          // events. Only the listener and the delegate differ.
	          dataAttributeTransientNotifyListener.DataAttributeTransientCreatedEventDelegate += value;
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                  if(loggingStatus)
                  {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeTransientAdded", exc); 
                  }
               }
        if(exc != null)
        {
          throw exc;
        }
      }
      
      // Logs under the "DataAttributeTransientAdded" name, the same name as the matching add
      // accessor.
      remove
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeTransientAdded"); 
        }

        try
        {
          lock (this)
          {
            // With no transient listener, the call returns quietly after the exit is logged, even
            // when the non-transient listener exists.
            if (dataAttributeTransientNotifyListener == null)
              return;
            dataAttributeTransientNotifyListener.DataAttributeTransientCreatedEventDelegate -= value;
            // Only the transient listener is considered here. The non-transient data attribute
            // listener is unaffected by this removal.
            if (dataAttributeTransientNotifyListener.CanUnadvise())
            {
              PureDotnetWrapperFactory.UnadviseNotifyListener(dataAttributeTransientNotifyListener);
              dataAttributeTransientNotifyListener = null;
            }
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                 if(loggingStatus)
                 {
                   ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeTransientAdded", exc); 
                 }
               }
        if(exc != null)
        {
          throw exc;
        }
      }
    }

    /// <summary>
    /// Second transient data attribute event. It shares dataAttributeTransientNotifyListener and
    /// attaches to its Removed delegate.
    /// </summary>
    public event DataAttributeEventHandler DataAttributeTransientRemoved
    {
      add
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeTransientRemoved"); 
        }

        try
        {
          lock (this)
          {
	          if (dataAttributeTransientNotifyListener == null)
	          {
	            // If DataAttributeTransientAdded already created the listener, this branch is
	            // skipped and only the attach below runs.
	            dataAttributeTransientNotifyListener = new DataAttributeTransientComToDotnetListener(comExternObject, ComUtils.IPMSDataAttributeTransientNotifyGuid);
	            PureDotnetWrapperFactory.CacheNotifyListener(dataAttributeTransientNotifyListener, this);
	          }
	          // Attaching only changes the delegate. The listener stays registered with the
	          // factory exactly once, however many handlers it holds.
	          dataAttributeTransientNotifyListener.DataAttributeTransientRemovedEventDelegate += value;
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                  if(loggingStatus)
                  {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeTransientRemoved", exc); 
                  }
               }
        if(exc != null)
        {
          throw exc;
        }
      }

      remove
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeTransientRemoved"); 
        }

        try
        {
          lock (this)
          {
            if (dataAttributeTransientNotifyListener == null)
              return;
            dataAttributeTransientNotifyListener.DataAttributeTransientRemovedEventDelegate -= value;
            // If CanUnadvise returns false, the transient listener stays cached and assigned,
            // ready for further attaches without being rebuilt.
            if (dataAttributeTransientNotifyListener.CanUnadvise())
            {
              PureDotnetWrapperFactory.UnadviseNotifyListener(dataAttributeTransientNotifyListener);
              // After this reset, the next add to any of the three transient data attribute events
              // runs the creation branch again.
              dataAttributeTransientNotifyListener = null;
            }
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                 if(loggingStatus)
                 {
                   ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeTransientRemoved", exc); 
                 }
               }
        if(exc != null)
        {
          throw exc;
        }
      }
    }

   
    /// <summary>
    /// Third transient data attribute event. Its handlers go to the transient listener's Changed
    /// delegate.
    /// </summary>
    public event DataAttributeEventHandler DataAttributeTransientChanged
    {
      add
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeTransientChanged"); 
        }

        try
        {
          lock (this)
    	  {
	          if (dataAttributeTransientNotifyListener == null)
	          {
	            dataAttributeTransientNotifyListener = new DataAttributeTransientComToDotnetListener(comExternObject,ComUtils.IPMSDataAttributeTransientNotifyGuid);
	            PureDotnetWrapperFactory.CacheNotifyListener(dataAttributeTransientNotifyListener, this);
	          }
	          // Attached inside the lock, so a concurrent remove on a sibling transient event
	          // cannot unadvise the listener between creation and attach.
	          dataAttributeTransientNotifyListener.DataAttributeTransientChangedEventDelegate += value;
   		}
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                  if(loggingStatus)
                  {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeTransientChanged", exc); 
                  }
               }
        if(exc != null)
        {
          throw exc;
        }
      }

      remove
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeTransientChanged"); 
        }

        try
        {
          lock (this)
          {
            if (dataAttributeTransientNotifyListener == null)
              return;
            dataAttributeTransientNotifyListener.DataAttributeTransientChangedEventDelegate -= value;
            // Same detach-then-check order as the other removals. Reversing it would ask
            // CanUnadvise before the handler is actually gone.
            if (dataAttributeTransientNotifyListener.CanUnadvise())
            {
              PureDotnetWrapperFactory.UnadviseNotifyListener(dataAttributeTransientNotifyListener);
              dataAttributeTransientNotifyListener = null;
            }
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                 if(loggingStatus)
                 {
                   ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.DataAttributeTransientChanged", exc); 
                 }
               }
        if(exc != null)
        {
          throw exc;
        }
      }
    }

    #endregion

    #region NestedDataObject Events

    /// <summary>
    /// Listener for the nested data object group. Its three events use NestedDataObjectEventHandler
    /// rather than DataAttributeEventHandler, and it is independent of both data attribute
    /// listeners.
    /// </summary>
    private NestedDataObjectComToDotnetListener nestedDataObjectNotifyListener;
    /// <summary>
    /// Maps to the nested listener's Created delegate. The lock, caching and exception handling
    /// match the data attribute events.
    /// </summary>
    public event NestedDataObjectEventHandler NestedDataObjectAdded
    {
      add
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectAdded"); 
        }

        try
        {
          lock (this)
          {
	          if (nestedDataObjectNotifyListener == null)
	          {
	            // Built from the COM object with ComUtils.IPMSNestedDataObjectNotifyGuid, then
	            // cached with this wrapper on the next line.
	            nestedDataObjectNotifyListener = new NestedDataObjectComToDotnetListener(comExternObject,ComUtils.IPMSNestedDataObjectNotifyGuid);
	            PureDotnetWrapperFactory.CacheNotifyListener(nestedDataObjectNotifyListener, this);
	          }
	          // A handler added twice is attached twice, so it must be removed twice before the
	          // delegate no longer holds it.
	          nestedDataObjectNotifyListener.NestedDataObjectCreatedEventDelegate += value;
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                  if(loggingStatus)
                  {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectAdded", exc); 
                  }
               }
        if(exc != null)
        {
          throw exc;
        }
      }
      
      remove
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectAdded"); 
        }

        try
        {
          lock (this)
          {
            // The null check has to stay inside the lock. Checked outside, a concurrent remove
            // could clear the field between the check and the detach.
            if (nestedDataObjectNotifyListener == null)
              return;
            nestedDataObjectNotifyListener.NestedDataObjectCreatedEventDelegate -= value;
            // The nested listener is unadvised only when CanUnadvise returns true after this
            // detach.
            if (nestedDataObjectNotifyListener.CanUnadvise())
            {
              PureDotnetWrapperFactory.UnadviseNotifyListener(nestedDataObjectNotifyListener);
              nestedDataObjectNotifyListener = null;
            }
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                 if(loggingStatus)
                 {
                   ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectAdded", exc); 
                 }
               }
        if(exc != null)
        {
          throw exc;
        }
      }
    }

    /// <summary>
    /// Second nested data object event. It shares nestedDataObjectNotifyListener and uses its
    /// Removed delegate.
    /// </summary>
    public event NestedDataObjectEventHandler NestedDataObjectRemoved
    {
      add
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectRemoved"); 
        }

        try
        {
          lock (this)
          {
	          if (nestedDataObjectNotifyListener == null)
	          {
	            nestedDataObjectNotifyListener = new NestedDataObjectComToDotnetListener(comExternObject,ComUtils.IPMSNestedDataObjectNotifyGuid);
	            PureDotnetWrapperFactory.CacheNotifyListener(nestedDataObjectNotifyListener, this);
	          }
	          // Attaches to the Removed delegate of the shared nested listener.
	          nestedDataObjectNotifyListener.NestedDataObjectRemovedEventDelegate += value;
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                  if(loggingStatus)
                  {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectRemoved", exc); 
                  }
               }
        if(exc != null)
        {
          throw exc;
        }
      }

      remove
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectRemoved"); 
        }

        try
        {
          lock (this)
          {
            if (nestedDataObjectNotifyListener == null)
              return;
            nestedDataObjectNotifyListener.NestedDataObjectRemovedEventDelegate -= value;
            // Teardown here also affects NestedDataObjectAdded and NestedDataObjectChanged,
            // because they hold handlers on the same listener instance.
            if (nestedDataObjectNotifyListener.CanUnadvise())
            {
              PureDotnetWrapperFactory.UnadviseNotifyListener(nestedDataObjectNotifyListener);
              nestedDataObjectNotifyListener = null;
            }
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                 if(loggingStatus)
                 {
                   ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectRemoved", exc); 
                 }
               }
        if(exc != null)
        {
          throw exc;
        }
      }
    }

   
    /// <summary>
    /// Third nested data object event. It attaches to the nested listener's Changed delegate.
    /// </summary>
    public event NestedDataObjectEventHandler NestedDataObjectChanged
    {
      add
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectChanged"); 
        }

        try
        {
          lock (this)
    	  {
	          if (nestedDataObjectNotifyListener == null)
	          {
	            nestedDataObjectNotifyListener = new NestedDataObjectComToDotnetListener(comExternObject,ComUtils.IPMSNestedDataObjectNotifyGuid);
	            PureDotnetWrapperFactory.CacheNotifyListener(nestedDataObjectNotifyListener, this);
	          }
	          // Whether this call created the listener or reused one, the handler lands on the
	          // same field's Changed delegate.
	          nestedDataObjectNotifyListener.NestedDataObjectChangedEventDelegate += value;
   		}
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                  if(loggingStatus)
                  {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectChanged", exc); 
                  }
               }
        if(exc != null)
        {
          throw exc;
        }
      }

      remove
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectChanged"); 
        }

        try
        {
          lock (this)
          {
            if (nestedDataObjectNotifyListener == null)
              return;
            nestedDataObjectNotifyListener.NestedDataObjectChangedEventDelegate -= value;
            // Detach, check, and then unadvise-and-clear, matching every other remove accessor in
            // this class.
            if (nestedDataObjectNotifyListener.CanUnadvise())
            {
              PureDotnetWrapperFactory.UnadviseNotifyListener(nestedDataObjectNotifyListener);
              nestedDataObjectNotifyListener = null;
            }
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                 if(loggingStatus)
                 {
                   ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectChanged", exc); 
                 }
               }
        if(exc != null)
        {
          throw exc;
        }
      }
    }

    #endregion

    #region NestedDataObject Transient Events

    /// <summary>
    /// Listener for transient nested data object events, with its own field and GUID. A
    /// subscription here leaves the other three listener fields untouched.
    /// </summary>
    private NestedDataObjectTransientComToDotnetListener nestedDataObjectTransientNotifyListener;
    /// <summary>
    /// Maps to the transient nested listener's Created delegate, using the same accessor pattern as
    /// the other eleven events.
    /// </summary>
    public event NestedDataObjectEventHandler NestedDataObjectTransientAdded
    {
      add
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectTransientAdded"); 
        }

        try
        {
          lock (this)
          {
	          if (nestedDataObjectTransientNotifyListener == null)
	          {
	            // Created with ComUtils.IPMSNestedDataObjectTransientNotifyGuid and the shared COM
	            // object.
	            nestedDataObjectTransientNotifyListener = new NestedDataObjectTransientComToDotnetListener(comExternObject, ComUtils.IPMSNestedDataObjectTransientNotifyGuid);
	            PureDotnetWrapperFactory.CacheNotifyListener(nestedDataObjectTransientNotifyListener, this);
	          }
	          // The handler is attached only after the listener exists and has been cached, so
	          // every attached handler sits on a registered listener.
	          nestedDataObjectTransientNotifyListener.NestedDataObjectTransientCreatedEventDelegate += value;
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                  if(loggingStatus)
                  {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectTransientAdded", exc); 
                  }
               }
        if(exc != null)
        {
          throw exc;
        }
      }
      
      remove
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectTransientAdded"); 
        }

        try
        {
          lock (this)
          {
            // A remove with no transient nested listener returns without error and without
            // creating one.
            if (nestedDataObjectTransientNotifyListener == null)
              return;
            nestedDataObjectTransientNotifyListener.NestedDataObjectTransientCreatedEventDelegate -= value;
            // The listener is unadvised only when CanUnadvise returns true after the detach.
            if (nestedDataObjectTransientNotifyListener.CanUnadvise())
            {
              PureDotnetWrapperFactory.UnadviseNotifyListener(nestedDataObjectTransientNotifyListener);
              nestedDataObjectTransientNotifyListener = null;
            }
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                 if(loggingStatus)
                 {
                   ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectTransientAdded", exc); 
                 }
               }
        if(exc != null)
        {
          throw exc;
        }
      }
    }

    /// <summary>
    /// Second transient nested data object event. It attaches to the Removed delegate of the shared
    /// transient nested listener.
    /// </summary>
    public event NestedDataObjectEventHandler NestedDataObjectTransientRemoved
    {
      add
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectTransientRemoved"); 
        }

        try
        {
          lock (this)
          {
	          if (nestedDataObjectTransientNotifyListener == null)
	          {
	            nestedDataObjectTransientNotifyListener = new NestedDataObjectTransientComToDotnetListener(comExternObject, ComUtils.IPMSNestedDataObjectTransientNotifyGuid);
	            PureDotnetWrapperFactory.CacheNotifyListener(nestedDataObjectTransientNotifyListener, this);
	          }
	          // Attaches to the Removed delegate. The Created and Changed delegates of this
	          // listener are left as they are.
	          nestedDataObjectTransientNotifyListener.NestedDataObjectTransientRemovedEventDelegate += value;
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                  if(loggingStatus)
                  {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectTransientRemoved", exc); 
                  }
               }
        if(exc != null)
        {
          throw exc;
        }
      }

      remove
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectTransientRemoved"); 
        }

        try
        {
          lock (this)
          {
            if (nestedDataObjectTransientNotifyListener == null)
              return;
            nestedDataObjectTransientNotifyListener.NestedDataObjectTransientRemovedEventDelegate -= value;
            // If this was the last handler the listener required, CanUnadvise returning true leads
            // to unadvise and a cleared field.
            if (nestedDataObjectTransientNotifyListener.CanUnadvise())
            {
              PureDotnetWrapperFactory.UnadviseNotifyListener(nestedDataObjectTransientNotifyListener);
              nestedDataObjectTransientNotifyListener = null;
            }
          }
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                 if(loggingStatus)
                 {
                   ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectTransientRemoved", exc); 
                 }
               }
        if(exc != null)
        {
          throw exc;
        }
      }
    }

   
    /// <summary>
    /// Third transient nested data object event. Its handlers go to the listener's Changed
    /// delegate.
    /// </summary>
    public event NestedDataObjectEventHandler NestedDataObjectTransientChanged
    {
      add
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectTransientChanged"); 
        }

        try
        {
          lock (this)
    	  {
	          if (nestedDataObjectTransientNotifyListener == null)
	          {
	            nestedDataObjectTransientNotifyListener = new NestedDataObjectTransientComToDotnetListener(comExternObject,ComUtils.IPMSNestedDataObjectTransientNotifyGuid);
	            PureDotnetWrapperFactory.CacheNotifyListener(nestedDataObjectTransientNotifyListener, this);
	          }
	          // Attached under the lock, like every other add accessor, so creation and attach
	          // cannot be split by a concurrent remove.
	          nestedDataObjectTransientNotifyListener.NestedDataObjectTransientChangedEventDelegate += value;
   		}
	}
        catch(Exception ex) 
        { 
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                  if(loggingStatus)
                  {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectTransientChanged", exc); 
                  }
               }
        if(exc != null)
        {
          throw exc;
        }
      }

      remove
      {
        Exception exc = null;
        bool loggingStatus = ComUtils.EntryExitLogging("IActiveDataObjectEvents");

        if(loggingStatus)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectTransientChanged"); 
        }

        try
        {
          lock (this)
          {
            // An early return leaves exc null, so the code after the finally block throws nothing.
            if (nestedDataObjectTransientNotifyListener == null)
              return;
            nestedDataObjectTransientNotifyListener.NestedDataObjectTransientChangedEventDelegate -= value;
            // The last event of the fourth group follows the same teardown rule as all the others.
            if (nestedDataObjectTransientNotifyListener.CanUnadvise())
            {
              PureDotnetWrapperFactory.UnadviseNotifyListener(nestedDataObjectTransientNotifyListener);
              // Resetting the field lets a later add to any transient nested event build a new
              // listener and register it again with the factory.
              nestedDataObjectTransientNotifyListener = null;
            }
          }
  	}
        catch(Exception ex) 
        { 
           // Any failure from the detach, CanUnadvise or the unadvise call is converted here and
           // recorded in the exit log before it is rethrown.
           exc = ComUtils.ParseException(ex);
        }
	finally
               {
                 if(loggingStatus)
                 {
                   ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IActiveDataObjectEvents.NestedDataObjectTransientChanged", exc); 
                 }
               }
        if(exc != null)
        {
          // Reached only after the finally block, so the exit log entry always comes before the
          // exception reaches the caller.
          throw exc;
        }
      }
    }

    #endregion
    #endregion
  }
}
