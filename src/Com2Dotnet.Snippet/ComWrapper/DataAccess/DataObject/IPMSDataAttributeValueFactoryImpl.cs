/*
 * Exposes the inner object's IDataAttributeValueFactory to COM callers through
 * IPMSDataAttributeValueFactory. createDataAttributeValue forwards the call, then returns the
 * created value as a raw pointer to the interface the caller asked for. Any exception is converted
 * by ComUtils.ParseException, passed to the exit log when tracing is on, and thrown again only
 * after the finally block.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
  class IPMSDataAttributeValueFactoryImpl : IPMSDataAttributeValueFactory
  {
    private System.Object pureInnerObject;
    public IPMSDataAttributeValueFactoryImpl(object passedObject)
    {
      pureInnerObject = passedObject;
    }
    /// <summary>
    /// The as cast runs on every access, so this yields null rather than throwing when the inner
    /// object lacks the interface.
    /// </summary>
    private IDataAttributeValueFactory IDataAttributeValueFactoryRef
    {
      get { return pureInnerObject as IDataAttributeValueFactory; }
    }
    void IPMSDataAttributeValueFactory.createDataAttributeValue(int pmsRepresentation, int Tag, string type, [In] ref Guid riid, ref IntPtr ppIDataAttributeValue)
    {
      // Cleared first so the out pointer holds IntPtr.Zero if the call fails before a value is
      // written.
      ppIDataAttributeValue = IntPtr.Zero;
      object dataAttributeValue = null;
      Exception exception = null;
      bool traceEnabled = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
      try
      {
        if (traceEnabled)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
        }
        if (IDataAttributeValueFactoryRef != null)
        {
          // Tag is cast to uint; in the default unchecked context a negative Tag such as -1
          // becomes 4294967295.
          dataAttributeValue = IDataAttributeValueFactoryRef.CreateDataAttributeValue(pmsRepresentation, (uint)Tag, type);
        }
        else
        {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
        }
        ComUtils.returnPureAsRequestedCOMInterface(dataAttributeValue, riid, ref ppIDataAttributeValue);
      }
      catch (Exception e)
      {
        exception = ComUtils.ParseException(e);
      }
      finally
      {
        if (traceEnabled)
        {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", exception);
        }
      }
      // The exception is thrown here, outside the try, so the exit log above has already received
      // the converted exception.
      if (exception != null)
      {
        throw exception;
      }
    }
  }
}
