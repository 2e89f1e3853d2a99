/*
 * Exposes a .NET data object to COM callers through IPMSDataObject by forwarding each call to the
 * wrapped object's IDataObject implementation. Every method follows the same shape. Out parameters
 * get defaults first. Entry is logged when ComUtils.EntryExitLogging enables it for
 * "IPMSDataObject". The work runs inside try, and any exception is passed through
 * ComUtils.ParseException and kept. The exit log in finally receives that exception or null, and
 * only afterwards is the parsed exception thrown. Object results go back through
 * ComUtils.returnPureAsRequestedCOMInterface with the caller's interface id, and incoming native
 * pointers are wrapped by PureDotnetWrapperFactory.
 */
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
  using System;
  using Zentevik.EvvaVex.Private.Interfaces;
  using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
  using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
  using Zentevik.EvvaVex.Private.Base.Utilities;
  using Zentevik.EvvaVex.Public.Exceptions;
  using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
  using INativeInterface = System.IntPtr;


  /// <summary>
  /// Holds no state beyond the wrapped object and re-reads it through IDataObjectRef on every call.
  /// The wrapper works as long as that object implements IDataObject and reports a FailException
  /// otherwise.
  /// </summary>
  internal class IPMSDataObjectImpl : IPMSDataObject
  {
    /// <summary>
    /// Set once at construction and never replaced; only its IDataObject side is used here.
    /// </summary>
    private object pureInnerObject;

    /// <summary>
    /// Evaluates an as-cast on every access, so it yields null rather than throwing when the
    /// wrapped object does not implement IDataObject; each method checks it before use.
    /// </summary>
    private IDataObject IDataObjectRef
    {
      get
      {
        return this.pureInnerObject as IDataObject;
      }
    }


    /// <summary>
    /// Stores the object as given with no check, so a missing IDataObject implementation only shows
    /// up on the first method call.
    /// </summary>
    public IPMSDataObjectImpl( object passedObject )
    {
      this.pureInnerObject = passedObject;
    }



    #region Implementation of IPMSDataObject

    /// <summary>
    /// Returns the value of one attribute as the COM interface named by riid. The tag is
    /// reinterpreted as uint in the default unchecked context, so -1 becomes 4294967295. Presence
    /// is tested with HasAttribute before reading, so an absent tag raises NotPresentException. A
    /// present attribute whose value is null is still passed on to
    /// returnPureAsRequestedCOMInterface.
    /// </summary>
    void IPMSDataObject.getAttributeValue( int dataAttributeTag, ref Guid riid, out INativeInterface ppIDataAttributeValue )
    {
      // Assigned first so the out pointer has a defined value on every path, including when the
      // call fails.
      ppIDataAttributeValue = INativeInterface.Zero;
      Exception exception = null;
      // Read once per call, so the same decision controls both the entry and the exit log.
      bool logging = ComUtils.EntryExitLogging( "IPMSDataObject" );
      try
      {
        if ( logging )
        {
          ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.getAttributeValue" );
        }
        object pureDotnet = null;
        if ( this.IDataObjectRef != null )
        {
          if ( !this.IDataObjectRef.HasAttribute( ( uint )dataAttributeTag ) )
          {
            throw new NotPresentException();
          }
          pureDotnet = this.IDataObjectRef.GetAttributeValue( ( uint )dataAttributeTag );
        }
        else
        {
          throw new FailException( this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectRef or IPMSDataObjectRef" );
        }
        ComUtils.returnPureAsRequestedCOMInterface( pureDotnet, riid, ref ppIDataAttributeValue );
      }
      catch ( Exception exc )
      {
        // Kept instead of rethrown here so that the finally block can log the exit together with
        // the failure before the exception leaves the method.
        exception = ComUtils.ParseException( exc );
      }
      finally
      {
        if ( logging )
        {
          ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.getAttributeValue", exception );
        }
      }
      if ( exception != null )
      {
        throw exception;
      }
    }


    /// <summary>
    /// Unlike getAttributeValue, this fetches the attribute object itself and detects absence by a
    /// null result from GetAttribute rather than by a prior HasAttribute call; both cases surface
    /// as NotPresentException.
    /// </summary>
    void IPMSDataObject.getAttribute( int dataAttributeTag, ref Guid riid, out INativeInterface ppIDataAttribute )
    {
      ppIDataAttribute = INativeInterface.Zero;
      Exception exception = null;
      bool logging = ComUtils.EntryExitLogging( "IPMSDataObject" );
      try
      {
        if ( logging )
        {
          ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.getAttribute" );
        }
        object pureDotnet = null;
        if ( this.IDataObjectRef != null )
        {
          pureDotnet = this.IDataObjectRef.GetAttribute( ( uint )dataAttributeTag );
          if ( pureDotnet == null )
          {
            throw new NotPresentException();
          }
        }
        else
        {
          throw new FailException( this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectRef or IPMSDataObjectRef" );
        }
        ComUtils.returnPureAsRequestedCOMInterface( pureDotnet, riid, ref ppIDataAttribute );
      }
      catch ( Exception exc )
      {
        exception = ComUtils.ParseException( exc );
      }
      finally
      {
        if ( logging )
        {
          ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.getAttribute", exception );
        }
      }
      if ( exception != null )
      {
        throw exception;
      }
    }


    /// <summary>
    /// Fills a caller-owned array of nrOfElements slots. Only Math.Min(nrOfElements, total) tags
    /// are copied. pActualNrElements reports that count and pMaxNrElements the full number, so a
    /// short buffer is truncated rather than rejected. Example: a buffer of 4 against 10 tags
    /// copies 4 and returns 4 and 10. A buffer of 0 copies nothing and still reports 10, which lets
    /// a caller size its array.
    /// </summary>
    void IPMSDataObject.getAttributeTags( int nrOfElements, Int32[] ppTags, out int pActualNrElements, out int pMaxNrElements )
    {
      pActualNrElements = 0;
      pMaxNrElements = 0;
      Exception exception = null;
      bool logging = ComUtils.EntryExitLogging( "IPMSDataObject" );
      try
      {
        if ( logging )
        {
          ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.getAttributeTags" );
        }
        if ( this.IDataObjectRef != null )
        {
          uint[] tags = null;
          tags = this.IDataObjectRef.AttributeTags;
          int nrToCopy = Math.Min( nrOfElements, tags.Length );
          // Converts the uint tags into the int array the COM signature uses; only the first
          // nrToCopy slots of ppTags are written.
          NativeUtilities.Copy.UInt32sToInt32s( tags, ppTags, nrToCopy );
          pActualNrElements = nrToCopy;
          pMaxNrElements = tags.Length;
        }
        else
        {
          throw new FailException( this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectRef or IPMSDataObjectRef" );
        }
      }
      catch ( Exception exc )
      {
        exception = ComUtils.ParseException( exc );
      }
      finally
      {
        if ( logging )
        {
          ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.getAttributeTags", exception );
        }
      }
      if ( exception != null )
      {
        throw exception;
      }
    }


    /// <summary>
    /// Returns the boolean as 1 or 0 because the COM signature carries it as an int.
    /// </summary>
    void IPMSDataObject.hasAttribute( int Tag, out int pbResult )
    {
      pbResult = 0;
      Exception exception = null;
      bool logging = ComUtils.EntryExitLogging( "IPMSDataObject" );
      try
      {
        if ( logging )
        {
          ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.hasAttribute" );
        }
        if ( this.IDataObjectRef != null )
        {
          pbResult = this.IDataObjectRef.HasAttribute( ( uint )Tag ) ? 1 : 0;
        }
        else
        {
          throw new FailException( this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectRef or IPMSDataObjectRef" );
        }
      }
      catch ( Exception exc )
      {
        exception = ComUtils.ParseException( exc );
      }
      finally
      {
        if ( logging )
        {
          ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.hasAttribute", exception );
        }
      }

      if ( exception != null )
      {
        throw exception;
      }
    }


    /// <summary>
    /// Returns the whole Attributes collection converted to the interface the caller names in riid;
    /// the collection is forwarded as returned, with no presence test like the single-attribute
    /// getters have.
    /// </summary>
    void IPMSDataObject.getAttributes( ref Guid riid, out INativeInterface ppIOrderedCollection )
    {
      ppIOrderedCollection = INativeInterface.Zero;
      Exception exception = null;
      bool logging = ComUtils.EntryExitLogging( "IPMSDataObject" );
      try
      {
        if ( logging )
        {
          ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.getAttributes" );
        }
        object pureDotnet = null;
        if ( this.IDataObjectRef != null )
        {
          pureDotnet = this.IDataObjectRef.Attributes;
        }
        else
        {
          throw new FailException( this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectRef or IPMSDataObjectRef" );
        }
        ComUtils.returnPureAsRequestedCOMInterface( pureDotnet, riid, ref ppIOrderedCollection );
      }
      catch ( Exception exc )
      {
        exception = ComUtils.ParseException( exc );
      }
      finally
      {
        if ( logging )
        {
          ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.getAttributes", exception );
        }
      }
      if ( exception != null )
      {
        throw exception;
      }
    }



    /// <summary>
    /// Copies the data object's Type string straight into the out parameter; it stays null if the
    /// call fails.
    /// </summary>
    void IPMSDataObject.getType( out String dataObjectType )
    {
      dataObjectType = null;
      Exception exception = null;
      bool logging = ComUtils.EntryExitLogging( "IPMSDataObject" );
      try
      {
        if ( logging )
        {
          ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.getType" );
        }
        if ( this.IDataObjectRef != null )
        {
          dataObjectType = this.IDataObjectRef.Type;
        }
        else
        {
          throw new FailException( this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectRef or IPMSDataObjectRef" );
        }
      }
      catch ( Exception exc )
      {
        exception = ComUtils.ParseException( exc );
      }
      finally
      {
        if ( logging )
        {
          ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.getType", exception );
        }
      }
      if ( exception != null )
      {
        throw exception;
      }
    }



    /// <summary>
    /// Reports NumberOfAttributes as read from the wrapped object; the out value stays 0 on
    /// failure.
    /// </summary>
    void IPMSDataObject.getNumberOfAttributes( out int pElements )
    {
      pElements = 0;
      Exception exception = null;
      bool logging = ComUtils.EntryExitLogging( "IPMSDataObject" );
      try
      {
        if ( logging )
        {
          ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.getNumberOfAttributes" );
        }
        if ( this.IDataObjectRef != null )
        {
          pElements = this.IDataObjectRef.NumberOfAttributes;
        }
        else
        {
          throw new FailException( this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectRef or IPMSDataObjectRef" );
        }
      }
      catch ( Exception exc )
      {
        exception = ComUtils.ParseException( exc );
      }
      finally
      {
        if ( logging )
        {
          ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.getNumberOfAttributes", exception );
        }
      }
      if ( exception != null )
      {
        throw exception;
      }
    }


    /// <summary>
    /// Asks the wrapped object whether it is of the given type name and maps the answer to 1 or 0
    /// for COM.
    /// </summary>
    void IPMSDataObject.isKindOfType( String type, out int pbResult )
    {
      pbResult = 0;
      Exception exception = null;
      bool logging = ComUtils.EntryExitLogging( "IPMSDataObject" );
      try
      {
        if ( logging )
        {
          ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.isKindOfType" );
        }
        if ( this.IDataObjectRef != null )
        {
          pbResult = this.IDataObjectRef.IsKindOfType( type ) ? 1 : 0;
        }
        else
        {
          throw new FailException( this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectRef or IPMSDataObjectRef" );
        }
      }
      catch ( Exception exc )
      {
        exception = ComUtils.ParseException( exc );
      }
      finally
      {
        if ( logging )
        {
          ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.isKindOfType", exception );
        }
      }

      if ( exception != null )
      {
        throw exception;
      }
    }


    /// <summary>
    /// Initialises the wrapped object from another data object that arrives as a native interface
    /// pointer.
    /// </summary>
    void IPMSDataObject.initFrom( ref Guid riid, INativeInterface ppIDataObject )
    {
      Exception exception = null;
      bool logging = ComUtils.EntryExitLogging( "IPMSDataObject" );
      try
      {
        if ( logging )
        {
          ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.initFrom" );
        }
        // Rejects the call unless riid is the IPMSDataObject interface id, before any wrapping of
        // the pointer is attempted.
        ComUtils.CheckGUIDAndThrowException( riid, ComUtils.IPMSDataObjectGuid );
        // Wrapping happens before the IDataObject check, so a wrapper is built even when the call
        // later fails for lack of that interface.
        object pureDotnet = PureDotnetWrapperFactory.GetPureDotnetWrapperFor( ppIDataObject, "CPMSDataObject" );
        if ( this.IDataObjectRef != null )
        {
          // The as-cast passes null to InitFrom if the wrapper does not implement IDataObject.
          this.IDataObjectRef.InitFrom( pureDotnet as IDataObject );
        }
        else
        {
          throw new FailException( this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectRef or IPMSDataObjectRef" );
        }
      }
      catch ( Exception exc )
      {
        exception = ComUtils.ParseException( exc );
      }
      finally
      {
        if ( logging )
        {
          ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.initFrom", exception );
        }
      }
      if ( exception != null )
      {
        throw exception;
      }
    }



    /// <summary>
    /// Initialises the wrapped object with a type name, passing the string through unchanged.
    /// </summary>
    void IPMSDataObject.init( String dataObjectType )
    {
      Exception exception = null;
      bool logging = ComUtils.EntryExitLogging( "IPMSDataObject" );
      try
      {
        if ( logging )
        {
          ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.init" );
        }
        if ( this.IDataObjectRef != null )
        {
          this.IDataObjectRef.Init( dataObjectType );
        }
        else
        {
          throw new FailException( this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectRef or IPMSDataObjectRef" );
        }
      }
      catch ( Exception exc )
      {
        exception = ComUtils.ParseException( exc );
      }
      finally
      {
        if ( logging )
        {
          ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObject.init", exception );
        }
      }
      if ( exception != null )
      {
        throw exception;
      }
    }
    #endregion
  }
}
