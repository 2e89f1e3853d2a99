/*
 * Reads data objects from a .NET Stream by delegating to a COM IPMSDataObjectInputStream. Each
 * read method converts the Stream into a COM sequential-stream pointer, asks the COM reader for a
 * result under a given interface GUID, and wraps the returned pointer in a .NET object via
 * PureDotnetWrapperFactory. The three methods differ only in the requested GUID, the wrapper class
 * name and the .NET type the result is cast to. Both the input and the output pointer are released
 * in finally, and any exception is converted by ComUtils.ParseException and thrown only after exit
 * logging has run.
 */
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Streamer
{
  using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
  using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer;

  using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
  using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
  using Zentevik.EvvaVex.Public.Exceptions;
  using System;
  using System.IO;

  internal class IDataObjectInputStreamImpl : IDataObjectInputStream
  {
    /// <summary>
    /// Keeps the COM reader untyped; the interface check happens only when a read method casts it.
    /// </summary>
    public IDataObjectInputStreamImpl(object passedObject)
    {
      comExternObject = passedObject;
    }

    /// <summary>
    /// A null from this as cast makes the read call throw a NullReferenceException, which is caught
    /// and passed through ParseException like any COM failure.
    /// </summary>
    private IPMSDataObjectInputStream IPMSDataObjectInputStreamRef
    {
      get { return comExternObject as IPMSDataObjectInputStream; }
    }

    #region IDataObjectInputStream Members

    /// <summary>
    /// Returns null instead of throwing when the wrapper built for the returned pointer is not an
    /// IPersistentDataObject, because of the as cast.
    /// </summary>
    IPersistentDataObject IDataObjectInputStream.ReadPersistentDataObject(Stream inStream)
    {
      IPersistentDataObject retVal = null;
      Exception actualException = null;
      IntPtr inStream_pointer = IntPtr.Zero;
      IntPtr retVal_pointer = IntPtr.Zero;

      // Read once before the try so entry and exit logging of one call always match.
      bool logIt = ComUtils.EntryExitLogging("IDataObjectInputStream");

      try
      {
        if (logIt)
        {
          ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectInputStream.ReadPersistentDataObject");
        }

        // The .NET stream must become a COM pointer for the sequential-stream interface before the
        // read call, which takes that pointer as its source.
        ComUtils.returnPureAsRequestedCOMInterface(inStream, ComUtils.IPMSSequentialStreamGuid,
                   ref inStream_pointer);

        // The first GUID describes the interface behind inStream_pointer; the second names the
        // interface the reader must return in retVal_pointer.
        IPMSDataObjectInputStreamRef.readPersistentDataObject(
             ref ComUtils.IPMSSequentialStreamGuid,
             inStream_pointer,
             ref ComUtils.IPMSPersistentDataObjectGuid,
             out retVal_pointer);

        retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(retVal_pointer, "CPMSPersistentDataObject") as IPersistentDataObject;
      }
      catch (Exception ex)
      {
        // Saving the exception lets finally log it and release both pointers before it is thrown
        // below.
        actualException = ComUtils.ParseException(ex);
      }
      finally
      {
        if (logIt)
        {
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectInputStream.ReadPersistentDataObject", actualException);
        }

        // Both pointers are released whether the call succeeded or not; a pointer that was never
        // assigned still holds IntPtr.Zero.
        ComUtils.Release(inStream_pointer);
        ComUtils.Release(retVal_pointer);
      }

      if (actualException != null)
      {
        throw actualException;
      }

      return retVal;
    }

    /// <summary>
    /// Same flow as ReadPersistentDataObject, requesting the hierarchical data object interface and
    /// wrapping with the hierarchical class name.
    /// </summary>
    IHierarchicalDataObject IDataObjectInputStream.ReadHierarchicalDataObject(Stream inStream)
    {
      IHierarchicalDataObject retVal = null;
      IntPtr inStream_pointer = IntPtr.Zero;
      IntPtr retVal_pointer = IntPtr.Zero;
      Exception actualException = null;

      bool logIt = ComUtils.EntryExitLogging("IDataObjectInputStream");

      try
      {
        if (logIt)
        {
          ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectInputStream.ReadHierarchicalDataObject");
        }

        ComUtils.returnPureAsRequestedCOMInterface(inStream, ComUtils.IPMSSequentialStreamGuid,
                ref inStream_pointer);

        IPMSDataObjectInputStreamRef.readHierarchicalDataObject(
             ref ComUtils.IPMSSequentialStreamGuid,
             inStream_pointer,
             ref ComUtils.IPMSHierarchicalDataObjectGuid,
             out retVal_pointer);

        retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(retVal_pointer, "CPMSHierarchicalDataObject") as IHierarchicalDataObject;
      }
      catch (Exception ex)
      {
        actualException = ComUtils.ParseException(ex);
      }
      finally
      {
        if (logIt)
        {
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectInputStream.ReadHierarchicalDataObject", actualException);
        }

        ComUtils.Release(inStream_pointer);
        ComUtils.Release(retVal_pointer);
      }

      if (actualException != null)
      {
        throw actualException;
      }

      return retVal;
    }

    /// <summary>
    /// Same flow again for the plain data object interface; a wrapper that is not an IDataObject
    /// yields null.
    /// </summary>
    IDataObject IDataObjectInputStream.ReadDataObject(Stream inStream)
    {
      IDataObject retVal = null;
      Exception actualException = null;
      IntPtr inStream_pointer = IntPtr.Zero;
      IntPtr retVal_pointer = IntPtr.Zero;

      bool logIt = ComUtils.EntryExitLogging("IDataObjectInputStream");

      try
      {
        if (logIt)
        {
          ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectInputStream.ReadDataObject");
        }

        ComUtils.returnPureAsRequestedCOMInterface(inStream, ComUtils.IPMSSequentialStreamGuid,
                   ref inStream_pointer);

        IPMSDataObjectInputStreamRef.readDataObject(
             ref ComUtils.IPMSSequentialStreamGuid,
             inStream_pointer,
             ref ComUtils.IPMSDataObjectGuid,
             out retVal_pointer);

        retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(retVal_pointer, "CPMSDataObject") as IDataObject;
      }
      catch (Exception ex)
      {
        actualException = ComUtils.ParseException(ex);
      }
      finally
      {
        if (logIt)
        {
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectInputStream.ReadDataObject", actualException);
        }

        ComUtils.Release(inStream_pointer);
        ComUtils.Release(retVal_pointer);
      }

      if (actualException != null)
      {
        throw actualException;
      }

      return retVal;
    }

    #endregion

    /// <summary>
    /// The COM reader passed to the constructor, used only through IPMSDataObjectInputStreamRef.
    /// </summary>
    private object comExternObject;
  }
}
