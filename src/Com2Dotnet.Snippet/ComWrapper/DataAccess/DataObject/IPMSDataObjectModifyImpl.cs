/*
 * Exposes the modify side of a .NET data object to COM through IPMSDataObjectModify, letting COM
 * callers add and remove attributes. Both methods share one logging and error pattern. Entry
 * logging is gated by ComUtils.EntryExitLogging for "IPMSDataObjectModify". Exceptions go through
 * ComUtils.ParseException, the exit is logged in finally, and then the parsed exception is thrown.
 * Each incoming attribute pointer is checked against the IPMSDataAttribute interface id and
 * wrapped through PureDotnetWrapperFactory before it reaches the wrapped object.
 */
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
  using System;

  using Interfaces;
  using Framework;
  using Ipms.DataAccess.DataObject;
  using Public.Exceptions;
  using Public.Interfaces.DataAccess.DataObject;
  using INativeInterface = System.IntPtr;



  internal class IPMSDataObjectModifyImpl : IPMSDataObjectModify
  {
    private object pureInnerObject;

    /// <summary>
    /// Re-evaluates an as-cast each time; null means the wrapped object cannot be modified, which
    /// both methods report as FailException.
    /// </summary>
    private IDataObjectModify IDataObjectModifyRef
    {
      get
      {
        return this.pureInnerObject as IDataObjectModify;
      }
    }


    public IPMSDataObjectModifyImpl( object passedObject )
    {
      this.pureInnerObject = passedObject;
    }
    /// <summary>
    /// Removes one attribute, given as a native pointer that is first validated by riid and then
    /// wrapped as a .NET attribute.
    /// </summary>
    void IPMSDataObjectModify.removeAttribute( ref Guid riid, INativeInterface pIDataAttribute )
    {
      Exception exception = null;
      bool logging = ComUtils.EntryExitLogging( "IPMSDataObjectModify" );
      try
      {
        if ( logging )
        {
          ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectModify.removeAttribute" );
        }
        ComUtils.CheckGUIDAndThrowException( riid, ComUtils.IPMSDataAttributeGuid );
        // The as-cast below hands null to RemoveAttribute if the wrapper does not implement
        // IDataAttribute.
        object pureDotnet = PureDotnetWrapperFactory.GetPureDotnetWrapperFor( pIDataAttribute, "CPMSDataAttribute" );
        if ( this.IDataObjectModifyRef != null )
        {
          this.IDataObjectModifyRef.RemoveAttribute( pureDotnet as IDataAttribute );
        }
        else
        {
          throw new FailException( this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectModifyRef or IPMSDataObjectModifyRef" );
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
          ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectModify.removeAttribute", exception );
        }
      }
      if ( exception != null )
      {
        throw exception;
      }
    }


    /// <summary>
    /// Mirrors removeAttribute step for step, ending in AddAttribute. The riid check runs first, so
    /// a wrong interface id fails before the pointer is wrapped.
    /// </summary>
    void IPMSDataObjectModify.addAttribute( ref Guid riid, INativeInterface pIDataAttribute )
    {
      Exception exception = null;
      bool logging = ComUtils.EntryExitLogging( "IPMSDataObjectModify" );
      try
      {
        if ( logging )
        {
          ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectModify.addAttribute" );
        }
        ComUtils.CheckGUIDAndThrowException( riid, ComUtils.IPMSDataAttributeGuid );
        object pureDotnet = PureDotnetWrapperFactory.GetPureDotnetWrapperFor( pIDataAttribute, "CPMSDataAttribute" );
        if ( this.IDataObjectModifyRef != null )
        {
          this.IDataObjectModifyRef.AddAttribute( pureDotnet as IDataAttribute );
        }
        else
        {
          throw new FailException( this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectModifyRef or IPMSDataObjectModifyRef" );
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
          ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectModify.addAttribute", exception );
        }
      }
      if ( exception != null )
      {
        throw exception;
      }
    }
  }
}
