/*
 * Exposes a COM output-stream control object through the .NET IDataObjectOutputStreamCtl
 * interface: its data dictionary and three on/off output options. The dictionary property moves
 * interface pointers between .NET and COM, calling getDictionary and setDictionary with the data
 * dictionary GUID. Each bool property maps to a pair of separate COM methods, a query that returns
 * an int flag and a setter that takes one. Every accessor reads the logging switch once, logs
 * entry, makes the COM call, keeps any exception from ComUtils.ParseException, logs exit with it,
 * releases a pointer where one was used, and rethrows only at the end.
 */
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Streamer
{
  using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
  using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer;

  using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
  using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
  using Zentevik.EvvaVex.Public.Exceptions;
  using System;

  internal class IDataObjectOutputStreamCtlImpl : IDataObjectOutputStreamCtl
  {
    /// <summary>
    /// Stores the COM object untyped; nothing checks it until an accessor casts it.
    /// </summary>
    public IDataObjectOutputStreamCtlImpl(object passedObject)
    {
      comExternObject = passedObject;
    }

    /// <summary>
    /// When the stored object lacks IPMSDataObjectOutputStreamCtl the as cast yields null, and the
    /// call through it throws a NullReferenceException that the catch blocks route through
    /// ParseException.
    /// </summary>
    private IPMSDataObjectOutputStreamCtl IPMSDataObjectOutputStreamCtlRef
    {
      get { return comExternObject as IPMSDataObjectOutputStreamCtl; }
    }

    #region IDataObjectOutputStreamCtl Members

    IDataDictionary IDataObjectOutputStreamCtl.Dictionary
    {
      get
      {
        Exception actualException = null;
        IDataDictionary retVal = null;
        IntPtr retVal_pointer = IntPtr.Zero;

        // The switch is read once before the try so the entry and exit logs of one call always
        // agree.
        bool logIt = ComUtils.EntryExitLogging("IDataObjectOutputStreamCtl");

        try
        {
          if (logIt)
          {
            ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamCtl.Dictionary");
          }

          // The GUID tells the COM side which interface to place in retVal_pointer.
          IPMSDataObjectOutputStreamCtlRef.getDictionary(
               ref ComUtils.IPMSDataDictionaryGuid,
               out retVal_pointer);

          // Wrapped before finally releases the raw pointer; a wrapper that is not an
          // IDataDictionary gives null rather than an exception.
          retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(retVal_pointer, "CPMSDataDictionary") as IDataDictionary;
        }
        catch (Exception ex)
        {
          // Held until after finally so exit logging and pointer release happen before the
          // rethrow.
          actualException = ComUtils.ParseException(ex);
        }
        finally
        {
          if (logIt)
          {
            ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamCtl.Dictionary", actualException);
          }

          // Runs on every path; retVal_pointer still holds IntPtr.Zero if the COM call never
          // assigned it.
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
        IntPtr value_pointer = IntPtr.Zero;

        bool logIt = ComUtils.EntryExitLogging("IDataObjectOutputStreamCtl");

        try
        {
          if (logIt)
          {
            ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamCtl.Dictionary");
          }

          // Turns the .NET dictionary into a COM pointer for the data dictionary interface, which
          // setDictionary receives and finally releases.
          ComUtils.returnPureAsRequestedCOMInterface(value, ComUtils.IPMSDataDictionaryGuid,
                     ref value_pointer);

          IPMSDataObjectOutputStreamCtlRef.setDictionary(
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
            ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamCtl.Dictionary", actualException);
          }

          ComUtils.Release(value_pointer);
        }

        if (actualException != null)
        {
          throw actualException;
        }
      }
    }

    /// <summary>
    /// The COM side keeps this option as an int; the getter reads it through isUsingHexForBulk and
    /// the setter writes it through useHexForBulk, two distinct COM methods.
    /// </summary>
    bool IDataObjectOutputStreamCtl.IsUsingHexForBulk
    {
      get
      {
        Exception actualException = null;
        // Starts at 0, but is only returned when the COM call raised no exception, so the 0
        // default never reaches the caller after a failure.
        int retVal = 0;

        bool logIt = ComUtils.EntryExitLogging("IDataObjectOutputStreamCtl");

        try
        {
          if (logIt)
          {
            ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamCtl.IsUsingHexForBulk");
          }

          // No interface pointer is involved here, so the finally block below only logs and
          // releases nothing.
          IPMSDataObjectOutputStreamCtlRef.isUsingHexForBulk(
               out retVal);
        }
        catch (Exception ex)
        {
          actualException = ComUtils.ParseException(ex);
        }
        finally
        {
          if (logIt)
          {
            ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamCtl.IsUsingHexForBulk", actualException);
          }
        }

        if (actualException != null)
        {
          throw actualException;
        }

        // Any nonzero int counts as true: 1, 2 or -1 all give true, and only 0 gives false.
        return ((retVal == 0) ? false : true);
      }

      set
      {
        Exception actualException = null;
        int workValue = 0;

        bool logIt = ComUtils.EntryExitLogging("IDataObjectOutputStreamCtl");

        try
        {
          if (logIt)
          {
            ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamCtl.IsUsingHexForBulk");
          }

          // true becomes 1 and false becomes 0, the only two values this setter ever passes to
          // COM.
          workValue = (value ? 1 : 0);

          IPMSDataObjectOutputStreamCtlRef.useHexForBulk(
               workValue);
        }
        catch (Exception ex)
        {
          actualException = ComUtils.ParseException(ex);
        }
        finally
        {
          if (logIt)
          {
            ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamCtl.IsUsingHexForBulk", actualException);
          }
        }

        if (actualException != null)
        {
          throw actualException;
        }
      }
    }

    /// <summary>
    /// Read through isWritingAttributeNames and written through writeAttributeNames, with the same
    /// int mapping as IsUsingHexForBulk.
    /// </summary>
    bool IDataObjectOutputStreamCtl.IsWritingAttributeNames
    {
      get
      {
        Exception actualException = null;
        int retVal = 0;

        bool logIt = ComUtils.EntryExitLogging("IDataObjectOutputStreamCtl");

        try
        {
          if (logIt)
          {
            ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamCtl.IsWritingAttributeNames");
          }

          // The flag arrives as an int in retVal and is converted to bool only after the exception
          // check below.
          IPMSDataObjectOutputStreamCtlRef.isWritingAttributeNames(
               out retVal);
        }
        catch (Exception ex)
        {
          actualException = ComUtils.ParseException(ex);
        }
        finally
        {
          if (logIt)
          {
            ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamCtl.IsWritingAttributeNames", actualException);
          }
        }

        if (actualException != null)
        {
          throw actualException;
        }

        // Nonzero means true; for example a reported 5 gives true and 0 gives false.
        return ((retVal == 0) ? false : true);
      }

      set
      {
        Exception actualException = null;
        int workValue = 0;

        bool logIt = ComUtils.EntryExitLogging("IDataObjectOutputStreamCtl");

        try
        {
          if (logIt)
          {
            ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamCtl.IsWritingAttributeNames");
          }

          // Maps the bool to 1 or 0 before writeAttributeNames receives it.
          workValue = (value ? 1 : 0);

          IPMSDataObjectOutputStreamCtlRef.writeAttributeNames(
               workValue);
        }
        catch (Exception ex)
        {
          actualException = ComUtils.ParseException(ex);
        }
        finally
        {
          if (logIt)
          {
            ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamCtl.IsWritingAttributeNames", actualException);
          }
        }

        if (actualException != null)
        {
          throw actualException;
        }
      }
    }

    /// <summary>
    /// Read through isWritingDICOMRepresentation and written through writeDICOMRepresentation,
    /// using the same int encoding as the other two options.
    /// </summary>
    bool IDataObjectOutputStreamCtl.IsWritingDICOMRepresentation
    {
      get
      {
        Exception actualException = null;
        int retVal = 0;

        bool logIt = ComUtils.EntryExitLogging("IDataObjectOutputStreamCtl");

        try
        {
          if (logIt)
          {
            ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamCtl.IsWritingDICOMRepresentation");
          }

          // Like the other flag getters, no pointer is involved, so failure leaves nothing to
          // release.
          IPMSDataObjectOutputStreamCtlRef.isWritingDICOMRepresentation(
               out retVal);
        }
        catch (Exception ex)
        {
          actualException = ComUtils.ParseException(ex);
        }
        finally
        {
          if (logIt)
          {
            ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamCtl.IsWritingDICOMRepresentation", actualException);
          }
        }

        if (actualException != null)
        {
          throw actualException;
        }

        // Any nonzero value from COM reads as true, only 0 as false.
        return ((retVal == 0) ? false : true);
      }

      set
      {
        Exception actualException = null;
        int workValue = 0;

        bool logIt = ComUtils.EntryExitLogging("IDataObjectOutputStreamCtl");

        try
        {
          if (logIt)
          {
            ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamCtl.IsWritingDICOMRepresentation");
          }

          // Sends 1 for true and 0 for false to writeDICOMRepresentation.
          workValue = (value ? 1 : 0);

          IPMSDataObjectOutputStreamCtlRef.writeDICOMRepresentation(
               workValue);
        }
        catch (Exception ex)
        {
          actualException = ComUtils.ParseException(ex);
        }
        finally
        {
          if (logIt)
          {
            ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStreamCtl.IsWritingDICOMRepresentation", actualException);
          }
        }

        if (actualException != null)
        {
          throw actualException;
        }
      }
    }

    #endregion

    /// <summary>
    /// The COM control object from the constructor, reached by every accessor only through
    /// IPMSDataObjectOutputStreamCtlRef.
    /// </summary>
    private object comExternObject;
  }
}
