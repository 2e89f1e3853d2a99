/*
 * Adapts a COM object to IDataTransactionUIDToROID, converting a transaction UID to a ROID and
 * back. Each method calls the matching COM method, which returns its result through an out string.
 * A caught exception is parsed by ComUtils.ParseException, logged on exit, and then rethrown. The
 * wrapper's only state is the stored COM object, which each call casts again.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
  /// <summary>
  /// Summary description for IDataTransactionUIDToROID.
  /// </summary>
  internal class IDataTransactionUIDToROIDImpl : IDataTransactionUIDToROID
  {
    private const string LF_NAME = "IDataTransactionUIDToROID";

    #region Constructor, Destructor and other Initialization & Cleanup methods

    public IDataTransactionUIDToROIDImpl(Object passedObject)
    {
      this.comExternObject = passedObject;
    }
    #endregion // Constructor, Destructor and other Initialization & Cleanup methods

    #region "private" data members and their access functions
    private Object comExternObject;

    /// <summary>
    /// Cast with as, so an object lacking this interface gives null and the call through it throws
    /// into the catch block.
    /// </summary>
    private IPMSDataTransactionUIDToROID IPMSDataTransactionUIDToROIDRef
    {
      get
      {
        return comExternObject as IPMSDataTransactionUIDToROID;
      }
    }

    #endregion // "private" data members and their access functions

    #region IDataTransactionUIDToROID Members
    string IDataTransactionUIDToROID.ComputeROIDFromTransactionUid ( string uid)
    {
      string aROID = "";
      System.Exception ex = null;
      bool lfLocal = ComUtils.EntryExitLogging ( LF_NAME);
      try
      {
        if ( lfLocal) ComUtils.LogEntry ( GetType ( ).Assembly.FullName, GetType ( ).Name, "IDataTransactionUIDToROID.ComputeROIDFromTransactionUid");
        IPMSDataTransactionUIDToROIDRef.computeROIDFromTransactionUid( uid, out aROID);
      }
      catch ( System.Exception e)
      {
        ex = ComUtils.ParseException ( e);
      }
      finally
      {
        if ( lfLocal) ComUtils.LogExit ( GetType ( ).Assembly.FullName, GetType ( ).Name, "IDataTransactionUIDToROID.ComputeROIDFromTransactionUid", ex);
      }
      // Thrown only after finally has logged the exit, so callers get the exception returned by
      // ParseException rather than the one caught.
      if ( ex != null)
        throw ex;
      return aROID;
    }

    /// <summary>
    /// Inverse of ComputeROIDFromTransactionUid, with the same logging and error handling.
    /// </summary>
    string IDataTransactionUIDToROID.ComputeTransactionUidFromROID ( string aROID)
    {
      string uid = "";
      System.Exception ex = null;
      bool lfLocal = ComUtils.EntryExitLogging ( LF_NAME);
      try
      {
        if ( lfLocal) ComUtils.LogEntry ( GetType ( ).Assembly.FullName, GetType ( ).Name, "IDataTransactionUIDToROID.ComputeTransactionUidFromROID");
        IPMSDataTransactionUIDToROIDRef.computeTransactionUidFromROID( aROID, out uid);
      }
      catch ( System.Exception e)
      {
        ex = ComUtils.ParseException ( e);
      }
      finally
      {
        if ( lfLocal) ComUtils.LogExit ( GetType ( ).Assembly.FullName, GetType ( ).Name, "IDataTransactionUIDToROID.ComputeTransactionUidFromROID", ex);
      }
      if ( ex != null)
        throw ex;
      return uid;
    }
    #endregion
    }
}
