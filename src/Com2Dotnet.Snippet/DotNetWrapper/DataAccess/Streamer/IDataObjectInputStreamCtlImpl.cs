/*
 * Exposes a COM stream-control object through the .NET IDataObjectInputStreamCtl interface, so
 * callers can read or replace the data dictionary and the data object factory it holds. Each
 * accessor casts the stored COM object to IPMSDataObjectInputStreamCtl and calls the matching get
 * or set method, passing the interface GUID from ComUtils. Results come back as raw interface
 * pointers and are turned into .NET wrappers by PureDotnetWrapperFactory; values being set go the
 * other way through ComUtils.returnPureAsRequestedCOMInterface. All four accessors share one
 * order: optional entry logging, the COM call, capture of any exception through
 * ComUtils.ParseException, exit logging with that exception, release of the pointer, and only then
 * the rethrow.
 */
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Streamer
{
  using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
  using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
  using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer;

  using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
  using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
  using Zentevik.EvvaVex.Public.Exceptions;

  using System;

  internal class IDataObjectInputStreamCtlImpl : IDataObjectInputStreamCtl
  {
    /// <summary>
    /// Stores the COM object without checking it, so an object that lacks the expected interface
    /// only fails on the first accessor call.
    /// </summary>
    public IDataObjectInputStreamCtlImpl(object passedObject)
    {
      comExternObject = passedObject;
    }

    /// <summary>
    /// The as cast yields null when the stored object does not implement
    /// IPMSDataObjectInputStreamCtl; the call made through it then throws a NullReferenceException,
    /// which the catch blocks hand to ComUtils.ParseException like any other failure.
    /// </summary>
    private IPMSDataObjectInputStreamCtl IPMSDataObjectInputStreamCtlRef
    {
      get { return comExternObject as IPMSDataObjectInputStreamCtl; }
    }

    #region IDataObjectInputStreamCtl Members

    IDataDictionary IDataObjectInputStreamCtl.Dictionary
    {
      get
      {
        Exception actualException = null;
        IDataDictionary retVal = null;
        IntPtr retVal_pointer = IntPtr.Zero;

        // The logging switch is read once, before the try, so the entry and exit log calls of one
        // invocation always agree with each other.
        bool logIt = ComUtils.EntryExitLogging("IDataObjectInputStreamCtl");

        try
        {
          if (logIt)
          {
            ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectInputStreamCtl.Dictionary");
          }

          // The GUID names the interface the COM side must return in retVal_pointer; it is passed
          // by ref because the COM signature declares it that way.
          IPMSDataObjectInputStreamCtlRef.getDictionary(
               ref ComUtils.IPMSDataDictionaryGuid,
               out retVal_pointer);

          // The wrapper is built from the pointer before finally releases that pointer; the string
          // names the COM class the factory wraps. If the wrapper is not an IDataDictionary, the
          // as cast gives null and the getter returns null without throwing.
          retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(retVal_pointer, "CPMSDataDictionary") as IDataDictionary;
        }
        catch (Exception ex)
        {
          // The exception is kept instead of rethrown here so that exit logging and pointer
          // release in finally run first; what is finally thrown is whatever ParseException
          // returns.
          actualException = ComUtils.ParseException(ex);
        }
        finally
        {
          if (logIt)
          {
            ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectInputStreamCtl.Dictionary", actualException);
          }

          // Runs on success and failure alike; retVal_pointer keeps its IntPtr.Zero start value if
          // the COM call never assigned it.
          ComUtils.Release(retVal_pointer);
        }

        if (actualException != null)
        {
          throw actualException;
        }

        return retVal;
      }

      set
      {
        Exception actualException = null;
        IntPtr value_pointer = System.IntPtr.Zero;

        bool logIt = ComUtils.EntryExitLogging("IDataObjectInputStreamCtl");

        try
        {
          if (logIt)
          {
            ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectInputStreamCtl.Dictionary");
          }

          // Converts the incoming .NET dictionary into a COM pointer for the data dictionary
          // interface, written into value_pointer, which setDictionary receives next and finally
          // releases afterwards.
          ComUtils.returnPureAsRequestedCOMInterface(value, ComUtils.IPMSDataDictionaryGuid,
                     ref value_pointer);

          IPMSDataObjectInputStreamCtlRef.setDictionary(
               ref ComUtils.IPMSDataDictionaryGuid,
               value_pointer);
        }
        catch (Exception ex)
        {
          actualException = ComUtils.ParseException(ex);
        }
        finally
        {
          if (logIt)
          {
            ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectInputStreamCtl.Dictionary", actualException);
          }

          ComUtils.Release(value_pointer);
        }

        if (actualException != null)
        {
          throw actualException;
        }
      }
    }

    IDataObjectFactory IDataObjectInputStreamCtl.DataObjectFactory
    {
      get
      {
        Exception actualException = null;
        IDataObjectFactory retVal = null;
        IntPtr retVal_pointer = IntPtr.Zero;

        bool logIt = ComUtils.EntryExitLogging("IDataObjectInputStreamCtl");

        try
        {
          if (logIt)
          {
            ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectInputStreamCtl.DataObjectFactory");
          }

          IPMSDataObjectInputStreamCtlRef.getDataObjectFactory(
               ref ComUtils.IPMSDataObjectFactoryGuid,
               out retVal_pointer);

          // Same flow as the Dictionary getter, but with the factory interface GUID and the
          // factory class name; a wrapper of the wrong type again gives null.
          retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(retVal_pointer, "CPMSDataObjectFactory") as IDataObjectFactory;
        }
        catch (Exception ex)
        {
          actualException = ComUtils.ParseException(ex);
        }
        finally
        {
          if (logIt)
          {
            ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectInputStreamCtl.DataObjectFactory", actualException);
          }

          ComUtils.Release(retVal_pointer);
        }

        if (actualException != null)
        {
          throw actualException;
        }

        return retVal;
      }

      set
      {
        Exception actualException = null;
        IntPtr value_pointer = System.IntPtr.Zero;

        bool logIt = ComUtils.EntryExitLogging("IDataObjectInputStreamCtl");

        try
        {
          if (logIt)
          {
            ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectInputStreamCtl.DataObjectFactory");
          }

          // Same conversion as the Dictionary setter, requesting the data object factory interface
          // for the pointer handed to setDataObjectFactory.
          ComUtils.returnPureAsRequestedCOMInterface(value, ComUtils.IPMSDataObjectFactoryGuid,
                     ref value_pointer);

          IPMSDataObjectInputStreamCtlRef.setDataObjectFactory(
               ref ComUtils.IPMSDataObjectFactoryGuid,
               value_pointer);
        }
        catch (Exception ex)
        {
          actualException = ComUtils.ParseException(ex);
        }
        finally
        {
          if (logIt)
          {
            ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectInputStreamCtl.DataObjectFactory", actualException);
          }

          ComUtils.Release(value_pointer);
        }

        if (actualException != null)
        {
          throw actualException;
        }
      }
    }

    #endregion

    /// <summary>
    /// The COM object given to the constructor; every accessor reaches it only through the cast
    /// property above.
    /// </summary>
    private object comExternObject;
  }
}
