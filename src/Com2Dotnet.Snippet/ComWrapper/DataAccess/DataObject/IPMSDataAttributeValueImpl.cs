/*
 * Exposes the inner object's IDataAttributeValue to COM callers through IPMSDataAttributeValue:
 * its element count, initialisation from another value, and comparison with another value. Each
 * method has the same shape: it logs entry when tracing is on, then forwards to the inner object
 * or throws FailException when the inner object lacks the interface. Any exception is converted
 * with ComUtils.ParseException, logged on exit, and thrown again after the finally block. initFrom
 * and compare first require riid to equal ComUtils.IPMSDataAttributeValueGuid, then turn the
 * incoming COM pointer into a .NET object with PureDotnetWrapperFactory before passing it on.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
  class IPMSDataAttributeValueImpl : IPMSDataAttributeValue
  {
    private System.Object pureInnerObject;
    public IPMSDataAttributeValueImpl(object passedObject)
    {
      pureInnerObject = passedObject;
    }
    private IDataAttributeValue IDataAttributeValueRef
    {
      get { return pureInnerObject as IDataAttributeValue; }
    }
    void IPMSDataAttributeValue.getNrOfElements(out int pMultiplicity)
    {
      // Gives the out parameter a definite value on every path, so a failed call still leaves 0
      // before the exception is thrown again.
      pMultiplicity = 0;
      Exception exception = null;
      bool traceEnabled = ComUtils.EntryExitLogging("IPMSDataAttributeValue");
      try
      {
        if (traceEnabled)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValue.getNrOfElements");
        }
        if (IDataAttributeValueRef != null)
        {
          pMultiplicity = IDataAttributeValueRef.NrOfElements;
        }
        else
        {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueRef or IPMSDataAttributeValueRef");
        }
      }
      catch (Exception e)
      {
        exception = ComUtils.ParseException(e);
      }
      finally
      {
        if (traceEnabled)
        {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValue.getNrOfElements", exception);
        }
      }
      // The throw is deferred to this point so the exit log has already seen the converted
      // exception.
      if (exception != null)
      {
        throw exception;
      }
    }
    void IPMSDataAttributeValue.initFrom([In] ref Guid riid, IntPtr pIDataAttributeValue)
    {
      Exception exception = null;
      bool traceEnabled = ComUtils.EntryExitLogging("IPMSDataAttributeValue");
      try
      {
        if (traceEnabled)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValue.initFrom");
        }
        // Rejects any interface id other than IPMSDataAttributeValue before the pointer is used,
        // because the wrapper lookup below is not given riid.
        ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataAttributeValueGuid);
        // The other value arrives as a raw COM pointer and is wrapped into a .NET object here; the
        // as cast below passes null to InitFrom when that wrapper does not implement
        // IDataAttributeValue.
        object pureDotnet = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataAttributeValue, "unknown");
        if (IDataAttributeValueRef != null)
        {
          IDataAttributeValueRef.InitFrom(pureDotnet as IDataAttributeValue);
        }
        else
        {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueRef or IPMSDataAttributeValueRef");
        }
      }
      catch (Exception e)
      {
        exception = ComUtils.ParseException(e);
      }
      finally
      {
        if (traceEnabled)
        {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValue.initFrom", exception);
        }
      }
      if (exception != null)
      {
        throw exception;
      }
    }
    void IPMSDataAttributeValue.compare([In] ref Guid riid, IntPtr pIDataAttributeValue, out int result)
    {
      // Defaults to 0 so the out value is defined even when the guid check, the wrapping or the
      // comparison throws.
      result = 0;
      Exception exception = null;
      bool traceEnabled = ComUtils.EntryExitLogging("IPMSDataAttributeValue");
      try
      {
        if (traceEnabled)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValue.compare");
        }
        ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataAttributeValueGuid);
        object pureDotnet = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataAttributeValue, "unknown");
        if (IDataAttributeValueRef != null)
        {
          // The other value is wrapped and cast exactly as in initFrom, and the inner comparison
          // result is cast to int for the COM out parameter.
          result = (int)IDataAttributeValueRef.Compare(pureDotnet as IDataAttributeValue);
        }
        else
        {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueRef or IPMSDataAttributeValueRef");
        }
      }
      catch (Exception e)
      {
        exception = ComUtils.ParseException(e);
      }
      finally
      {
        if (traceEnabled)
        {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValue.compare", exception);
        }
      }
      if (exception != null)
      {
        throw exception;
      }
    }
  }
}
