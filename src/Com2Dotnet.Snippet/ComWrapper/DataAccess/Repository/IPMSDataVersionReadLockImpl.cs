/*
 * Forwards read locks on data versions from the IPMSDataVersionReadLock interface to a managed
 * IDataVersionReadLock object. The single lock and unlock pass one string straight through, and
 * the batch forms pass a string array. The batch lock copies the returned lock strings into an
 * array the caller supplies and reports how many it filled, and it is the only method here that
 * returns an error code; the other three rethrow the parsed exception after exit logging.
 */
using System;
using System.Runtime.InteropServices;

using SystemCW = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
	internal class IPMSDataVersionReadLockImpl : Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataVersionReadLock
	{		
		private Object pureInnerObject;

		public IPMSDataVersionReadLockImpl(Object passedObject)
		{
		  pureInnerObject = passedObject;
		}
		
        /// <summary>
        /// Null if the wrapped object does not implement IDataVersionReadLock, which makes every
        /// method throw FailException.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataVersionReadLock IDataVersionReadLockRef
        {
            get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataVersionReadLock; }
        }
        
		/// <summary>
		/// Passes the array x of lock strings to VersionReadUnlocks in one call.
		/// </summary>
		public void versionReadUnLocks(int n, string[ ] x)
		{
		  Exception exc = null;
		  bool doTrace = SystemCW.EntryExitLogging("IPMSDataVersionReadLock");
		  try
		  {
		    if (doTrace)
		      SystemCW.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataVersionReadLock.versionReadUnLocks");

		    if (this.IDataVersionReadLockRef != null) 
		    {
		      IDataVersionReadLockRef.VersionReadUnlocks(x);
		    }
		    else
		    {
		      throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataVersionReadLockRef or IPMSDataVersionReadLockRef");
		    }
		  }
		  catch (Exception e)
		  {
		    exc = SystemCW.ParseException(e);
		  }
		  finally
		  {
		    if (doTrace)
		      SystemCW.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataVersionReadLock.versionReadUnLocks", exc);
		  }
		  
		  if (exc != null)
		  {
		    throw exc;
		  }
		}

		/// <summary>
		/// Requests locks for x and fills the caller-owned y with the returned strings; a receives
		/// the count, and the return value is 0 or the parsed error code.
		/// </summary>
		public int versionReadLocks(int n, string[ ] x, string[ ] y, out int a)
		{
		  a = default(int);
		  
		  Int32 returnResult = (int)Framework.ResultCodes.FailException;
		  
		  Exception exc = null;
		  bool doTrace = SystemCW.EntryExitLogging("IPMSDataVersionReadLock");
		  try
		  {
		    if (doTrace)
		      SystemCW.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataVersionReadLock.versionReadLocks");

		    if (this.IDataVersionReadLockRef != null) 
		    {
		      string[] varYOut;
		      IDataVersionReadLockRef.VersionReadLocks(x, out varYOut);
		      // A null result counts as zero locks, so nothing is copied.
		      a = (varYOut != null) ? varYOut.Length : 0;
		      // y must already hold at least a slots; for example, three returned strings give a =
		      // 3 and fill y[0] to y[2].
		      for (int i = 0; i < a; i++) y[i] = varYOut[i];
		    }
		    else
		    {
		      throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataVersionReadLockRef or IPMSDataVersionReadLockRef");
		    }

		    returnResult = 0;
		  }
		  catch (Exception e)
		  {
		    // On any failure a is set to the full length of y rather than to the number copied.
		    a = y.Length;
		    exc = SystemCW.ParseException(e);
		  }
		  finally
		  {
		    if (doTrace)
		      SystemCW.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataVersionReadLock.versionReadLocks", exc);
		  }
		  
		  if (exc != null)
		  {
		    // The parsed exception's error code replaces the default failure result.
		    returnResult = ((COMException)exc).ErrorCode;
		  }
		  
		  return returnResult;
		}

		/// <summary>
		/// Releases the one lock identified by l and rethrows any parsed exception after exit
		/// logging.
		/// </summary>
		public void versionReadUnLock(string l)
		{
		  Exception exc = null;
		  bool doTrace = SystemCW.EntryExitLogging("IPMSDataVersionReadLock");
		  try
		  {
		    if (doTrace)
		      SystemCW.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataVersionReadLock.versionReadUnLock");

		    if (this.IDataVersionReadLockRef != null) 
		    {
		      IDataVersionReadLockRef.VersionReadUnlock(l);
		    }
		    else
		    {
		      throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataVersionReadLockRef or IPMSDataVersionReadLockRef");
		    }
		  }
		  catch (Exception e)
		  {
		    exc = SystemCW.ParseException(e);
		  }
		  finally
		  {
		    if (doTrace)
		      SystemCW.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataVersionReadLock.versionReadUnLock", exc);
		  }
		  
		  if (exc != null)
		  {
		    throw exc;
		  }
		}

		/// <summary>
		/// Passes k to VersionReadLock and returns the lock string in l, which stays null if the
		/// call fails.
		/// </summary>
		public void versionReadLock(string k, out string l)
		{
		  l = null;

		  Exception exc = null;
		  bool doTrace = SystemCW.EntryExitLogging("IPMSDataVersionReadLock");
		  try
		  {
		    if (doTrace)
		      SystemCW.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataVersionReadLock.versionReadLock");

		    if (this.IDataVersionReadLockRef != null) 
		    {
		      l = IDataVersionReadLockRef.VersionReadLock(k);
		    }
		    else
		    {
		      throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataVersionReadLockRef or IPMSDataVersionReadLockRef");
		    }
		  }
		  catch (Exception e)
		  {
		    exc = SystemCW.ParseException(e);
		  }
		  finally
		  {
		    if (doTrace)
		      SystemCW.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataVersionReadLock.versionReadLock", exc);
		  }
		  
		  if (exc != null)
		  {
		    throw exc;
		  }
		}
    }
}
