namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    using System;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

    /// <summary>
    /// Interface used to create IDataDeleteProtectImpl
    /// </summary>
    /// <remarks>
    /// This class provides the implementation of the IDataDeleteProtect interface.
    /// </remarks>
    internal class IDataDeleteProtectImpl : IDataDeleteProtect
    {
        #region Private Members

        /// <summary>
        /// Reference for the Extern object
        /// </summary>
        private object comExternObject;

        #endregion

        #region Constructing and Destructing

        /// <summary>
        /// Constructor method to class IDataDeleteProtectImpl
        /// </summary>
        /// <remarks>
        /// Constructs the object.
        /// </remarks> 
        /// <param name="passedObject">
        /// Reference to the Extern object
        /// </param>
        public IDataDeleteProtectImpl(object passedObject)
        {
            // No null or type check is made here. A null or unsuitable object is accepted and only
            // fails on the first member call.
            this.comExternObject = passedObject;
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Property for Extern object
        /// </summary>
        /// <value>The reference of the IPMSDataDeleteProtect object</value>
        private IPMSDataDeleteProtect IPMSDataDeleteProtectRef
        {
            // The 'as' cast yields null when the stored object does not implement
            // IPMSDataDeleteProtect. Every member call then throws NullReferenceException inside
            // its try block, so that error goes through the same ParseException and exit-logging
            // path as errors from the wrapped object.
            get { return this.comExternObject as IPMSDataDeleteProtect; }
        }

        #endregion

        #region IDataDeleteProtect Members

        /// <summary>
        /// Sets the delete protect of one object referenced by roid.
        /// </summary>
        /// <param name="inROID">ROID of object to set to be deleted</param>
        public void DeleteProtectObject(string inROID)
        {
            // Every method below follows the same pattern: optional entry log, one call on the
            // wrapped object, exception capture, optional exit log, then rethrow. A change to one
            // method's error or logging handling should be made in all of them.
            Exception exceptionThrown = null;
            // The flag is read once per call, so the entry and exit log lines are always both
            // written or both skipped for that call. This holds even if the setting changes while
            // the call runs.
            bool isEntryExit = ComUtils.EntryExitLogging("IDataDeleteProtect");

            try
            {
                if (isEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDeleteProtect.DeleteProtectObject");
                }

                this.IPMSDataDeleteProtectRef.deleteProtectObject(inROID);
            }
            catch (Exception exception)
            {
                // The exception is stored rather than thrown here so that the finally block can
                // pass it to LogExit. What reaches the caller is the result of ParseException, not
                // the raw exception.
                exceptionThrown = ComUtils.ParseException(exception);
            }
            finally
            {
                // Exit is logged on success with a null exception and on failure with the parsed
                // one.
                if (isEntryExit)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName,
                        GetType().Name,
                        "IDataDeleteProtect.DeleteProtectObject",
                        exceptionThrown);
                }
            }

            // The rethrow happens after finally, so the exit entry is already written when the
            // caller sees the exception. Without this check a failure would be swallowed and the
            // method would return normally.
            if (exceptionThrown != null)
            {
                throw exceptionThrown;
            }
        }

        /// <summary>
        /// Sets the delete protect of one object, locking the complete database until it is done.
        /// </summary>
        /// <param name="inROID">ROID of object to set to be deleted</param>
        public void DeleteProtectObjectExclusive(string inROID)
        {
            Exception exceptionThrown = null;
            bool isEntryExit = ComUtils.EntryExitLogging("IDataDeleteProtect");

            try
            {
                if (isEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDeleteProtect.DeleteProtectObjectExclusive");
                }

                // This differs from DeleteProtectObject only in the member called on the wrapped
                // object.
                this.IPMSDataDeleteProtectRef.deleteProtectObjectExclusive(inROID);
            }
            catch (Exception exception)
            {
                exceptionThrown = ComUtils.ParseException(exception);
            }
            finally
            {
                if (isEntryExit)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName,
                        GetType().Name,
                        "IDataDeleteProtect.DeleteProtectObjectExclusive",
                        exceptionThrown);
                }
            }

            if (exceptionThrown != null)
            {
                throw exceptionThrown;
            }
        }

        /// <summary>
        /// Sets the delete protect of one or multiple objects.
        /// </summary>
        /// <param name="inROIDs">ROIDs of objects to set to be deleted</param>
        public void DeleteProtectObjects(string[] inROIDs)
        {
            Exception exceptionThrown = null;
            bool isEntryExit = ComUtils.EntryExitLogging("IDataDeleteProtect");

            try
            {
                if (isEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDeleteProtect.DeleteProtectObjects");
                }

                // The count is taken from the array itself, so it always matches the number of
                // ROIDs passed. A null array throws inside the try block and is reported like any
                // other failure. An empty array is forwarded with a count of 0.
                this.IPMSDataDeleteProtectRef.deleteProtectObjects(inROIDs.Length, inROIDs);
            }
            catch (Exception exception)
            {
                exceptionThrown = ComUtils.ParseException(exception);
            }
            finally
            {
                if (isEntryExit)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName,
                        GetType().Name,
                        "IDataDeleteProtect.DeleteProtectObjects",
                        exceptionThrown);
                }
            }

            if (exceptionThrown != null)
            {
                throw exceptionThrown;
            }
        }

        /// <summary>
        /// Sets the delete protect of one or multiple objects, locking the complete database
        /// until it is done.
        /// </summary>
        /// <param name="inROIDs">ROIDs of objects to set to be deleted</param>
        public void DeleteProtectObjectsExclusive(string[] inROIDs)
        {
            Exception exceptionThrown = null;
            bool isEntryExit = ComUtils.EntryExitLogging("IDataDeleteProtect");

            try
            {
                if (isEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDeleteProtect.DeleteProtectObjectsExclusive");
                }

                // The count and array are forwarded the same way as in DeleteProtectObjects; only
                // the member called differs.
                this.IPMSDataDeleteProtectRef.deleteProtectObjectsExclusive(inROIDs.Length, inROIDs);
            }
            catch (Exception exception)
            {
                exceptionThrown = ComUtils.ParseException(exception);
            }
            finally
            {
                if (isEntryExit)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName,
                        GetType().Name,
                        "IDataDeleteProtect.DeleteProtectObjectsExclusive",
                        exceptionThrown);
                }
            }

            if (exceptionThrown != null)
            {
                throw exceptionThrown;
            }
        }

        /// <summary>
        /// Release the delete protect of one object.
        /// </summary>
        /// <param name="inROID">ROID of object to set to be deleted</param>
        public void DeleteUnprotectObject(string inROID)
        {
            Exception exceptionThrown = null;
            bool isEntryExit = ComUtils.EntryExitLogging("IDataDeleteProtect");

            try
            {
                if (isEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDeleteProtect.DeleteUnprotectObject");
                }

                // Releasing uses the same error and logging path as setting the protection, so a
                // failed release is rethrown to the caller rather than ignored.
                this.IPMSDataDeleteProtectRef.deleteUnprotectObject(inROID);
            }
            catch (Exception exception)
            {
                exceptionThrown = ComUtils.ParseException(exception);
            }
            finally
            {
                if (isEntryExit)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName,
                        GetType().Name,
                        "IDataDeleteProtect.DeleteUnprotectObject",
                        exceptionThrown);
                }
            }

            if (exceptionThrown != null)
            {
                throw exceptionThrown;
            }
        }

        /// <summary>
        /// Release the delete protect of one object, locking the complete database until it is done.
        /// </summary>
        /// <param name="inROID">ROID of object to set to be deleted</param>
        public void DeleteUnprotectObjectExclusive(string inROID)
        {
            Exception exceptionThrown = null;
            bool isEntryExit = ComUtils.EntryExitLogging("IDataDeleteProtect");

            try
            {
                if (isEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDeleteProtect.DeleteUnprotectObjectExclusive");
                }

                // This differs from DeleteUnprotectObject only in the member called on the wrapped
                // object.
                this.IPMSDataDeleteProtectRef.deleteUnprotectObjectExclusive(inROID);
            }
            catch (Exception exception)
            {
                exceptionThrown = ComUtils.ParseException(exception);
            }
            finally
            {
                if (isEntryExit)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName,
                        GetType().Name,
                        "IDataDeleteProtect.DeleteUnprotectObjectExclusive",
                        exceptionThrown);
                }
            }

            if (exceptionThrown != null)
            {
                throw exceptionThrown;
            }
        }

        /// <summary>
        /// Release the delete protect of one or multiple objects.
        /// </summary>
        /// <param name="inROIDs">ROIDs of objects to set to be deleted</param>
        public void DeleteUnprotectObjects(string[] inROIDs)
        {
            Exception exceptionThrown = null;
            bool isEntryExit = ComUtils.EntryExitLogging("IDataDeleteProtect");

            try
            {
                if (isEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDeleteProtect.DeleteUnprotectObjects");
                }

                // The count and array are forwarded the same way as in DeleteProtectObjects; only
                // the member called differs.
                this.IPMSDataDeleteProtectRef.deleteUnprotectObjects(inROIDs.Length, inROIDs);
            }
            catch (Exception exception)
            {
                exceptionThrown = ComUtils.ParseException(exception);
            }
            finally
            {
                if (isEntryExit)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName,
                        GetType().Name,
                        "IDataDeleteProtect.DeleteUnprotectObjects",
                        exceptionThrown);
                }
            }

            if (exceptionThrown != null)
            {
                throw exceptionThrown;
            }
        }

        /// <summary>
        /// Release the delete protect of one or multiple objects, locking the complete database
        /// until it is done.
        /// </summary>
        /// <param name="inROIDs">ROIDs of objects to set to be deleted</param>
        public void DeleteUnprotectObjectsExclusive(string[] inROIDs)
        {
            Exception exceptionThrown = null;
            bool isEntryExit = ComUtils.EntryExitLogging("IDataDeleteProtect");

            try
            {
                if (isEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDeleteProtect.DeleteUnprotectObjectsExclusive");
                }

                // The count and array are forwarded the same way as in DeleteProtectObjects; only
                // the member called differs.
                this.IPMSDataDeleteProtectRef.deleteUnprotectObjectsExclusive(inROIDs.Length, inROIDs);
            }
            catch (Exception exception)
            {
                exceptionThrown = ComUtils.ParseException(exception);
            }
            finally
            {
                if (isEntryExit)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName,
                        GetType().Name,
                        "IDataDeleteProtect.DeleteUnprotectObjectsExclusive",
                        exceptionThrown);
                }
            }

            if (exceptionThrown != null)
            {
                throw exceptionThrown;
            }
        }

        /// <summary>
        /// Determines whether the DeleteProtect is set.
        /// </summary>
        /// <param name="inROID">ROID of the object to check the IsDeleteProtected status</param>
        /// <returns>
        /// A flag indicating whether the type of the dataobject is deletetProtected or not
        /// </returns>
        public bool IsDeleteProtected(string inROID)
        {
            // Both defaults only matter on success. If isDeleteProtected throws, the exception is
            // rethrown below and retVal is never returned.
            int isProtect = 0;
            bool retVal = false;
            Exception exceptionThrown = null;
            bool isEntryExit = ComUtils.EntryExitLogging("IDataDeleteProtect");

            try
            {
                if (isEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDeleteProtect.IsDeleteProtected");
                }

                this.IPMSDataDeleteProtectRef.isDeleteProtected(inROID, out isProtect);
                // Only an exact 1 counts as protected. 0 gives false, and so does any other value
                // such as 2 or -1.
                retVal = isProtect == 1 ? true : false;
            }
            catch (Exception exception)
            {
                exceptionThrown = ComUtils.ParseException(exception);
            }
            finally
            {
                if (isEntryExit)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName,
                        GetType().Name,
                        "IDataDeleteProtect.IsDeleteProtected",
                        exceptionThrown);
                }
            }

            // The same rethrow applies here, and it comes before the return so that a failed check
            // never reports false as a valid answer.
            if (exceptionThrown != null)
            {
                throw exceptionThrown;
            }

            return retVal;
        }

        #endregion
    }
}
