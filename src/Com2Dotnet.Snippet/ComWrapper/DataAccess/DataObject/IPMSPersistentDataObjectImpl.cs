/*
 * Adapts an arbitrary inner object to IPMSPersistentDataObject by casting it to
 * IPersistentDataObject on each call and forwarding reads of the parent ROID and ROID, and calls
 * to Save, Load and ForceLoad. Every method follows the same sequence. It reads a per-call logging
 * flag and logs entry. It then forwards the call, or throws FailException when the cast fails. Any
 * exception is caught and passed through ComUtils.ParseException, and exit is logged with that
 * result in finally. Only after logging is the parsed exception thrown. The only state is the
 * inner object given to the constructor, and the class imposes no call order of its own.
 */
using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    internal class IPMSPersistentDataObjectImpl : IPMSPersistentDataObject
    {
        /// <summary>
        /// Stores the object without checking its type, so an object that does not implement
        /// IPersistentDataObject is accepted here and only reported, as a FailException, when a
        /// method is called.
        /// </summary>
        public IPMSPersistentDataObjectImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Evaluated afresh on every access with an `as` cast, so it yields null instead of
        /// throwing when the inner object lacks the interface; each method tests it for null before
        /// using it.
        /// </summary>
        private IPersistentDataObject IPersistentDataObjectRef
        {
            get { return this.pureInnerObject as IPersistentDataObject; }
        }
        
        
        /// <summary>
        /// Passes ParentROID back unchanged, including null, unlike getROID below. roid is set to
        /// null first so the out parameter has a defined value when the call fails.
        /// </summary>
        void IPMSPersistentDataObject.getParentROID(out string roid)
        {
            roid = null;
            Exception exceptionChecker = null;
            // The flag is read once per call and reused in finally, so an exit log line is written
            // only when an entry log line was written for the same call.
            bool doLog = ComUtils.EntryExitLogging("IPMSPersistentDataObject");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPersistentDataObject.getParentROID");

                if (this.IPersistentDataObjectRef != null)
                {
                    roid = this.IPersistentDataObjectRef.ParentROID;
                }
                else
                {
                    // Thrown inside the try, so this failure takes the same path as one from the
                    // inner object: through ParseException, into the exit log, then rethrown.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPersistentDataObjectRef or IPMSPersistentDataObjectRef");
                }

                
            }
            catch (Exception e)
            {
                // The exception is held instead of thrown here so that the finally block can hand
                // it to LogExit before it leaves the method.
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPersistentDataObject.getParentROID", exceptionChecker);
            }
            
            // Runs after the finally block has logged exit. If ParseException produced null, the
            // method returns normally.
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// Forwards to Save on the inner object, with the same entry/exit logging and exception
        /// conversion as getParentROID.
        /// </summary>
        void IPMSPersistentDataObject.save()
        {
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSPersistentDataObject");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPersistentDataObject.save");

                if (this.IPersistentDataObjectRef != null)
                {
                    this.IPersistentDataObjectRef.Save();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPersistentDataObjectRef or IPMSPersistentDataObjectRef");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPersistentDataObject.save", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// Forwards to ForceLoad on the inner object. Logging and failure handling are as in save.
        /// </summary>
        void IPMSPersistentDataObject.forceLoad()
        {
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSPersistentDataObject");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPersistentDataObject.forceLoad");

                if (this.IPersistentDataObjectRef != null)
                {
                    this.IPersistentDataObjectRef.ForceLoad();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPersistentDataObjectRef or IPMSPersistentDataObjectRef");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPersistentDataObject.forceLoad", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// Forwards to Load on the inner object. It shares the logging and exception path of the
        /// other methods.
        /// </summary>
        void IPMSPersistentDataObject.load()
        {
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSPersistentDataObject");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPersistentDataObject.load");

                if (this.IPersistentDataObjectRef != null)
                {
                    this.IPersistentDataObjectRef.Load();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPersistentDataObjectRef or IPMSPersistentDataObjectRef");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPersistentDataObject.load", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// Reads ROID, but unlike getParentROID it treats a null ROID as absent and reports that as
        /// NotPresentException rather than returning null.
        /// </summary>
        void IPMSPersistentDataObject.getROID(out string roid)
        {
            roid = null;
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSPersistentDataObject");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPersistentDataObject.getROID");

                if (this.IPersistentDataObjectRef != null)
                {
                    roid = this.IPersistentDataObjectRef.ROID;
                    // The NotPresentException is raised inside the try, so it is also converted by
                    // ParseException and recorded by LogExit. roid is still null when it
                    // propagates.
                    if (roid == null)
                    {
                        throw new NotPresentException();
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPersistentDataObjectRef or IPMSPersistentDataObjectRef");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPersistentDataObject.getROID", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// Set only by the constructor and never reassigned; the property above casts it on each
        /// use.
        /// </summary>
        private object pureInnerObject = null;
    
    }
}
