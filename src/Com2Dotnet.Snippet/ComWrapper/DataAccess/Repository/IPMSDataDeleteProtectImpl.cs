/*
 * Forwards COM calls on IPMSDataDeleteProtect to a wrapped .NET object that implements
 * IDataDeleteProtect. It covers protecting and unprotecting single ROIDs and ROID arrays, each in
 * a normal and an exclusive variant, plus a query for the protected state. Every method runs the
 * same envelope: read the logging flag for the interface, log entry, cast the wrapped object and
 * call the matching method. Any exception is converted with ComUtils.ParseException and passed to
 * LogExit in a finally block, and only then rethrown. Arguments pass through unchanged, except
 * that the boolean result of isDeleteProtected becomes an int for COM.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
    internal class IPMSDataDeleteProtectImpl : IPMSDataDeleteProtect
    {
        /// <summary>
        /// The object given at construction; it is never replaced, and each method checks through
        /// IDataDeleteProtectRef whether it supports the needed interface.
        /// </summary>
        private object pureInnerObject;

        public IPMSDataDeleteProtectImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// Evaluated with as on each access, so a wrapped object without IDataDeleteProtect gives
        /// null and leads to FailException rather than an InvalidCastException.
        /// </summary>
        private IDataDeleteProtect IDataDeleteProtectRef => pureInnerObject as IDataDeleteProtect;

        /// <summary>
        /// roid is passed through unchanged; any handling of an empty or null roid is left to the
        /// inner implementation.
        /// </summary>
        public void deleteProtectObject(
            /*[in, string, unique]*/ string roid)
        {
            Exception lastException = null;
            // The flag is taken once per call, so the LogEntry and LogExit calls below are either
            // both made or both skipped.
            bool entryExitLogFlag = ComUtils.EntryExitLogging("IPMSDataDeleteProtect");
            try
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.deleteProtectObject");
                }

                if (IDataDeleteProtectRef != null)
                {
                    IDataDeleteProtectRef.DeleteProtectObject(roid);
                }
                else
                {
                    // The message names the wrapped object's runtime type, showing which object
                    // lacked the interface.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataDeleteProtect or IPMSDataDeleteProtect");
                }
            }
            catch (Exception ex)
            {
                // Converting here, instead of letting the exception escape, lets the finally block
                // hand it to LogExit before it is rethrown.
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogFlag)
                {
                    // Runs on success and failure alike; on success lastException is still null
                    // and LogExit receives it as is.
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.deleteProtectObject", lastException);
                }
            }
            if (lastException != null)
            {
                // Throws the converted exception from ParseException rather than the one
                // originally caught.
                throw lastException;
            }
        }

        /// <summary>
        /// Same envelope as deleteProtectObject; only the inner call differs, going to
        /// DeleteProtectObjectExclusive.
        /// </summary>
        public void deleteProtectObjectExclusive(
            /*[in, string, unique]*/ string roid)
        {
            Exception lastException = null;
            bool entryExitLogFlag = ComUtils.EntryExitLogging("IPMSDataDeleteProtect");
            try
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.deleteProtectObjectExclusive");
                }

                if (IDataDeleteProtectRef != null)
                {
                    IDataDeleteProtectRef.DeleteProtectObjectExclusive(roid);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataDeleteProtect or IPMSDataDeleteProtect");
                }
            }
            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.deleteProtectObjectExclusive", lastException);
                }
            }
            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Array form of deleteProtectObject; the array is forwarded as a whole to
        /// DeleteProtectObjects inside the same logging and conversion envelope.
        /// </summary>
        public void deleteProtectObjects(
            /*[in]*/ int nrElements, // OBJECTCOUNT,
            /*[in, size_is(nrElements), string]*/ string[] roidArray)
        {
            Exception lastException = null;
            bool entryExitLogFlag = ComUtils.EntryExitLogging("IPMSDataDeleteProtect");
            try
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.deleteProtectObjects");
                }

                if (IDataDeleteProtectRef != null)
                {
                    // An empty or null array is handed on unchanged, and whatever the inner object
                    // does with it is reported through the same exception path.
                    IDataDeleteProtectRef.DeleteProtectObjects(roidArray);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataDeleteProtect or IPMSDataDeleteProtect");
                }
            }
            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.deleteProtectObjects", lastException);
                }
            }
            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Array form of the exclusive variant; roidArray goes to DeleteProtectObjectsExclusive
        /// with the same error handling as the other methods.
        /// </summary>
        public void deleteProtectObjectsExclusive(
            /*[in]*/ int nrElements, // OBJECTCOUNT,
            /*[in, size_is(nrElements), string]*/ string[] roidArray)
        {
            Exception lastException = null;
            bool entryExitLogFlag = ComUtils.EntryExitLogging("IPMSDataDeleteProtect");
            try
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.deleteProtectObjectsExclusive");
                }

                if (IDataDeleteProtectRef != null)
                {
                    IDataDeleteProtectRef.DeleteProtectObjectsExclusive(roidArray);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataDeleteProtect or IPMSDataDeleteProtect");
                }
            }
            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.deleteProtectObjectsExclusive", lastException);
                }
            }
            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Reverses deleteProtectObject by calling DeleteUnprotectObject; logging and error
        /// handling match the protect methods.
        /// </summary>
        public void deleteUnprotectObject(
            /*[in, string, unique]*/ string roid)
        {
            Exception lastException = null;
            bool entryExitLogFlag = ComUtils.EntryExitLogging("IPMSDataDeleteProtect");
            try
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.deleteUnprotectObject");
                }

                if (IDataDeleteProtectRef != null)
                {
                    IDataDeleteProtectRef.DeleteUnprotectObject(roid);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataDeleteProtect or IPMSDataDeleteProtect");
                }
            }
            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.deleteUnprotectObject", lastException);
                }
            }
            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Exclusive counterpart of deleteUnprotectObject, forwarding the roid to
        /// DeleteUnprotectObjectExclusive.
        /// </summary>
        public void deleteUnprotectObjectExclusive(
            /*[in, string, unique]*/ string roid)
        {
            Exception lastException = null;
            bool entryExitLogFlag = ComUtils.EntryExitLogging("IPMSDataDeleteProtect");
            try
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.deleteUnprotectObjectExclusive");
                }

                if (IDataDeleteProtectRef != null)
                {
                    IDataDeleteProtectRef.DeleteUnprotectObjectExclusive(roid);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataDeleteProtect or IPMSDataDeleteProtect");
                }
            }
            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.deleteUnprotectObjectExclusive", lastException);
                }
            }
            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Array form of deleteUnprotectObject; roidArray goes to DeleteUnprotectObjects unchanged.
        /// </summary>
        public void deleteUnprotectObjects(
            /*[in]*/ int nrElements, // OBJECTCOUNT,
            /*[in, size_is(nrElements), string]*/ string[] roidArray)
        {
            Exception lastException = null;
            bool entryExitLogFlag = ComUtils.EntryExitLogging("IPMSDataDeleteProtect");
            try
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.deleteUnprotectObjects");
                }

                if (IDataDeleteProtectRef != null)
                {
                    IDataDeleteProtectRef.DeleteUnprotectObjects(roidArray);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataDeleteProtect or IPMSDataDeleteProtect");
                }
            }
            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.deleteUnprotectObjects", lastException);
                }
            }
            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Array form of deleteUnprotectObjectExclusive, calling DeleteUnprotectObjectsExclusive
        /// inside the same envelope.
        /// </summary>
        public void deleteUnprotectObjectsExclusive(
            /*[in]*/ int nrElements, // OBJECTCOUNT,
            /*[in, size_is(nrElements), string]*/ string[] roidArray)
        {
            Exception lastException = null;
            bool entryExitLogFlag = ComUtils.EntryExitLogging("IPMSDataDeleteProtect");
            try
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.deleteUnprotectObjectsExclusive");
                }

                if (IDataDeleteProtectRef != null)
                {
                    IDataDeleteProtectRef.DeleteUnprotectObjectsExclusive(roidArray);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataDeleteProtect or IPMSDataDeleteProtect");
                }
            }
            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.deleteUnprotectObjectsExclusive", lastException);
                }
            }
            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Reports the protection state as an int because the COM signature carries no bool: true
        /// becomes 1 and false becomes 0.
        /// </summary>
        public void isDeleteProtected(
            /*[in, string, unique]*/ string roid,
            /*[out]*/ out int pResult)
        {
            // Preset to 0 so the out parameter is assigned even when the call fails and the method
            // ends by throwing.
            pResult = 0;
            Exception lastException = null;
            bool entryExitLogFlag = ComUtils.EntryExitLogging("IPMSDataDeleteProtect");
            try
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.isDeleteProtected");
                }

                if (IDataDeleteProtectRef != null)
                {
                    // For example, an ROID for which IsDeleteProtected returns true gives pResult
                    // 1; false gives 0.
                    pResult = IDataDeleteProtectRef.IsDeleteProtected(roid) ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataDeleteProtect or IPMSDataDeleteProtect");
                }
            }
            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDeleteProtect.isDeleteProtected", lastException);
                }
            }
            if (lastException != null)
            {
                // On this path pResult still holds the preset 0.
                throw lastException;
            }
        }
    }
}
