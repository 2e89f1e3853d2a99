/*
 * Adapts a COM object to IDataVersionReadLock, taking and releasing version read locks on one ROID
 * or on an array of them. The two unlock methods and the single lock pass the parsed exception
 * back by rethrowing it after the exit log. VersionReadLocks instead takes the HRESULT route. It
 * keeps the COM status, swaps in E_FAIL on a managed exception, and screens that status at the end
 * of finally.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    /// <summary>
    /// Summary description for IDataVersionReadLock.
    /// </summary>
    internal class IDataVersionReadLockImpl : IDataVersionReadLock
    {
        private const string LF_NAME = "IDataVersionReadLock";
        /// <summary>
        /// Used only by VersionReadLocks, to turn a caught managed exception into a failing status.
        /// </summary>
        private const int E_FAIL = unchecked((int)0x80004005);

        private Object comExternObject;

        public IDataVersionReadLockImpl(Object passedObject)
        {
            this.comExternObject = passedObject;
        }

        private IPMSDataVersionReadLock IPMSDataVersionReadLockRef
        {
            get
            {
                return comExternObject as IPMSDataVersionReadLock;
            }
        }

        #region IDataVersionReadLock Members
        void IDataVersionReadLock.VersionReadUnlocks(String[] inROIDs)
        {
            // Read before the try block, so a null array throws NullReferenceException straight to
            // the caller, without entry or exit logging.
            int inROIDCount = inROIDs.Length;
            System.Exception ex = null;
            bool lfLocal = ComUtils.EntryExitLogging( LF_NAME);
            try
            {
                if(lfLocal) ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IDataVersionReadLock.VersionReadUnlocks");
                // The element count is passed separately, along with the array itself.
                IPMSDataVersionReadLockRef.versionReadUnLocks(inROIDCount, inROIDs);
            }
            catch( System.Exception e)
            {
                ex = ComUtils.ParseException( e);
            }
            finally
            {
                if(lfLocal) ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IDataVersionReadLock.VersionReadUnlocks", ex);
            }
            if ( ex != null)
                throw ex;
        }

        void IDataVersionReadLock.VersionReadLocks(String[] inROIDs, out String[] lockedROIDs)
        {
            System.Exception ex = null;
            int stat = 0;
            bool lfLocal = ComUtils.EntryExitLogging( LF_NAME);
            try 
            { 
                // Sized to match the input, one slot per ROID for the COM call to fill. Because
                // this is inside try, a null inROIDs is caught and becomes E_FAIL.
                lockedROIDs = new String[inROIDs.Length];
                if(lfLocal) ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IDataVersionReadLock.VersionReadLocks");
                int lockSuccessCount = inROIDs.Length;
                // The HRESULT is kept in stat so the finally block can screen it.
                stat = IPMSDataVersionReadLockRef.versionReadLocks(inROIDs.Length, inROIDs, lockedROIDs, out lockSuccessCount);
            }
            catch( System.Exception e)
            {
                ex = ComUtils.ParseException( e);
                stat = E_FAIL;
                // A managed exception resets the out array to null, so no partly filled array is
                // handed back on that path.
                lockedROIDs = null;
            }
            finally
            {
                if(lfLocal) ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IDataVersionReadLock.VersionReadLocks", ex);
				 // Screened after logging, and the status may be E_FAIL from the catch block. The
				 // parsed exception itself is only logged.
				 ComUtils.ScreenHresultAndThrowException( stat);
            }
        }

        /// <summary>
        /// Single-ROID form of VersionReadUnlocks, with the parsed exception rethrown after
        /// logging.
        /// </summary>
        void IDataVersionReadLock.VersionReadUnlock(String inROID)
        {
            System.Exception ex = null;
            bool lfLocal = ComUtils.EntryExitLogging( LF_NAME);
            try
            {
                if(lfLocal) ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IDataVersionReadLock.VersionReadUnlock");
                IPMSDataVersionReadLockRef.versionReadUnLock(inROID);
            }
            catch( System.Exception e)
            {
                ex = ComUtils.ParseException( e);
            }
            finally
            {
                if(lfLocal) ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IDataVersionReadLock.VersionReadUnlock", ex);
            }
            if ( ex != null)
                throw ex;
        }

        /// <summary>
        /// Single-ROID lock that returns the ROID string the COM call reports through its out
        /// argument.
        /// </summary>
        String IDataVersionReadLock.VersionReadLock(string inROID)
        {
            String lockedROID = "";
            System.Exception ex = null;
            bool lfLocal = ComUtils.EntryExitLogging( LF_NAME);
            try
            {
                if(lfLocal) ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IDataVersionReadLock.VersionReadLock");
                IPMSDataVersionReadLockRef.versionReadLock(inROID, out lockedROID);
            }
            catch( System.Exception e)
            {
                ex = ComUtils.ParseException( e);
            }
            finally
            {
                if(lfLocal) ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IDataVersionReadLock.VersionReadLock", ex);
            }
            if ( ex != null)
                throw ex;
            return lockedROID;
        }
        #endregion
    }
}
