/*
 * Forwards each managed IFSPController call to the IPMSFSPController interface of the object
 * handed to the constructor, and converts what comes back. Every forwarding method reads the trace
 * flag, logs entry, makes the call, captures any exception, logs exit in a finally block, and only
 * then rethrows. Integer status results become bools, where zero is false and anything else is
 * true. Data objects cross the boundary as IntPtr values: the result pointer is wrapped through
 * PureDotnetWrapperFactory, or a managed IDataObject is converted to a pointer with ComUtils, and
 * then ComUtils.Release is called on that pointer. The class keeps no state beyond the wrapped
 * object and enforces no call order; it passes each call straight through.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.Controller;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.FSF;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Services.FSF.Controller
    {
    /// <summary>
    /// IFSPController is implemented explicitly, so these members can only be called through an
    /// IFSPController reference, not through a variable typed as IFSPControllerImpl.
    /// </summary>
    internal class IFSPControllerImpl : IFSPController
        {
        /// <summary>
        /// Kept untyped and never reassigned after construction; every call reaches it through
        /// IPMSFSPControllerRef.
        /// </summary>
        private object comExternObject;

        /// <summary>
        /// No type or null check happens here, so an object without the expected interface is
        /// accepted and only fails on the first forwarded call.
        /// </summary>
        public IFSPControllerImpl(object passedObject)
            {
            comExternObject = passedObject;
            }

        #region private properties

        /// <summary>
        /// The 'as' cast runs again on every access and yields null when the object does not
        /// implement IPMSFSPController; the next member call then throws NullReferenceException
        /// inside the caller's try block, which its catch turns into lastException and rethrows.
        /// </summary>
        private IPMSFSPController  IPMSFSPControllerRef
            {
            get
                {
                return comExternObject as IPMSFSPController;
                }
            }

        #endregion private properties

        #region methods

        #region IFSPController Members

        /// <summary>
        /// Takes no arguments and returns nothing, so the only way a failure reaches the caller is
        /// the rethrown exception.
        /// </summary>
        void IFSPController.Init()
            {
            #region trace code block

            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            // The flag is read once per call and the same value controls both LogEntry and
            // LogExit, so within one call entry and exit records are either both written or both
            // skipped.
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    // Entry logging sits inside the try, so an exception thrown while logging is
                    // captured and rethrown like a failure of the forwarded call.
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Init");
                    }

            #endregion trace code block

                // Any exception from the wrapped object, including the NullReferenceException from
                // a failed cast, lands in the catch below.
                IPMSFSPControllerRef.Init();

            #region exception handling code block

                }
            catch(Exception e)
                {
                // The exception is stored rather than rethrown here so that the finally block can
                // pass it to LogExit before the caller sees it.
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    // Runs on both paths; lastException is null on success, so the exit record
                    // shows whether the call failed.
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name, "IFSPController.Init",
                        lastException);
                    }
                }

            if (lastException != null)
                {
                // Thrown after the finally block, so the exit record is already written by the
                // time the caller receives whatever exception ParseException returned.
                throw lastException;
                }

            #endregion exception handling code block
            }

        /// <summary>
        /// Asks the wrapped object for the numeric ID of a procedure, identified by a component
        /// name and a procedure name; the ID is what the other per-procedure methods take as
        /// procedureID.
        /// </summary>
        uint IFSPController.GetProcedureID(string FieldServiceComponentName,string procedureName)
            {
            // Must be assigned before it can be passed by ref; the wrapped object writes the ID
            // into it.
            uint ulPID = 0;

            #region trace code block
            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.GetProcedureID");
                    }
            #endregion trace code block

                // Both names are passed unchanged, with no null or empty check on this side.
                IPMSFSPControllerRef.GetProcedureID(FieldServiceComponentName,procedureName,ref ulPID);

            #region exception handling code block

                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.GetProcedureID", lastException);
                    }
                }

            if (lastException != null)
                {
                throw lastException;
                }

            #endregion exception handling code block

            // Reached only when nothing was captured; a failed lookup surfaces as an exception,
            // not as a special return value.
            return ulPID;
            }

        /// <summary>
        /// Passes a previously obtained procedure ID back to the wrapped object and reports its
        /// integer status as a bool.
        /// </summary>
        bool IFSPController.ReleaseProcedureID(uint procedureID)
            {
            // Starts at 0, so the result stays false unless the wrapped object writes a nonzero
            // value.
            int iRetVal = 0;

            #region trace code block

            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.ReleaseParameterSetID");
                    }
            #endregion trace code block

                // The status arrives through the ref argument and is only read after the exception
                // check below.
                IPMSFSPControllerRef.ReleaseProcedureID(procedureID, ref iRetVal);

            #region exception handling code block

                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.ReleaseParameterSetID", lastException);
                    }
                }

            if (lastException != null)
                {
                throw lastException;
                }

            #endregion exception handling code block

            // Any nonzero status counts as success: 1 and -1 both return true, and only 0 returns
            // false.
            if (iRetVal == 0)
                {
                return false;
                }
            else
                {
                return true;
                }
            }


        /// <summary>
        /// Reads a version number from the wrapped object through a ref argument.
        /// </summary>
        uint IFSPController.GetVersion()
            {
            #region exception handling code block

            Exception lastException = null;
            // Starts at 0 and is overwritten through ref by the call below.
            uint version = 0;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.GetVersion");
                    }
            #endregion trace code block

                // The value written here is returned unchanged, with no range check on this side.
                IPMSFSPControllerRef.GetVersion(ref version);

            #region exception handling code block
                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.ReleaseParameterSetID", lastException);
                    }
                }

            if (lastException != null)
                {
                throw lastException;
                }

            #endregion exception handling code block
            // Returned only when no exception was captured.
            return version;
            }

        /// <summary>
        /// Forwards a procedure ID and a data-object type string, and maps the integer status to a
        /// bool the same way as every status-returning method here.
        /// </summary>
        bool IFSPController.Apply(uint procedureID, string dataObjectType)
            {
            int iRetVal = 0;

            #region trace code block
            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Apply");
                    }
            #endregion trace code block

                // dataObjectType is passed through unchanged; this wrapper does not interpret it.
                IPMSFSPControllerRef.Apply(procedureID, dataObjectType, ref iRetVal);

            #region exception handling code block

                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Apply", lastException);
                    }
                }

            if (lastException != null)
                {
                throw lastException;
                }

            #endregion exception handling code block

            // Same mapping as the other status calls: a status of 0 gives false, 5 gives true.
            if (iRetVal == 0)
                {
                return false;
                }
            else
                {
                return true;
                }

            }

        /// <summary>
        /// Forwards the procedure ID for selection and reports the status as a bool.
        /// </summary>
        bool IFSPController.Select(uint procedureID)
            {
            int iRetVal = 0;

            #region trace code block

            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Select");
                    }
            #endregion trace code block

                // A call that fails by exception never reaches the bool mapping below; it throws
                // instead of returning false.
                IPMSFSPControllerRef.Select(procedureID, ref iRetVal);

            #region exception handling code block

                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Apply", lastException);
                    }
                }

            if (lastException != null)
                {
                throw lastException;
                }

            #endregion exception handling code block

            if (iRetVal == 0)
                {
                return false;
                }
            else
                {
                return true;
                }

            }

        /// <summary>
        /// The mirror call of Select: it forwards the same procedure ID to Deselect and maps the
        /// status the same way.
        /// </summary>
        bool IFSPController.Deselect(uint procedureID)
            {
            int iRetVal = 0;

            #region trace code block

            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Select");
                    }
            #endregion trace code block

                // The returned status is the only success signal; no local state records whether a
                // procedure is selected.
                IPMSFSPControllerRef.Deselect(procedureID, ref iRetVal);

            #region exception handling code block

                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Apply", lastException);
                    }
                }

            if (lastException != null)
                {
                throw lastException;
                }

            #endregion exception handling code block

            if (iRetVal == 0)
                {
                return false;
                }
            else
                {
                return true;
                }

            }

        /// <summary>
        /// Forwards a start request for the given procedure and converts the status to a bool.
        /// </summary>
        bool IFSPController.Start(uint procedureID)
            {
            int iRetVal = 0;

            #region trace code block

            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Start");
                    }
            #endregion trace code block

                // Returns once the wrapped object's Start returns; this wrapper does not wait for
                // anything beyond that call.
                IPMSFSPControllerRef.Start(procedureID, ref iRetVal);

            #region exception handling code block
                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Start", lastException);
                    }
                }

            if (lastException != null)
                {
                throw lastException;
                }

            #endregion exception handling code block

            if (iRetVal == 0)
                {
                return false;
                }
            else
                {
                return true;
                }
            }

        /// <summary>
        /// Forwards a stop request for the given procedure and converts the status to a bool.
        /// </summary>
        bool IFSPController.Stop(uint procedureID)
            {
            int iRetVal = 0;

            #region trace code block

            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Stop");
                    }
            #endregion trace code block

                // Same pattern as Start, so a false result means a zero status, while a failure by
                // exception rethrows.
                IPMSFSPControllerRef.Stop(procedureID, ref iRetVal);

            #region exception handling code block
                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Stop", lastException);
                    }
                }

            if (lastException != null)
                {
                throw lastException;
                }

            #endregion exception handling code block

            if (iRetVal == 0)
                {
                return false;
                }
            else
                {
                return true;
                }
            }

        /// <summary>
        /// Returns the validation result as a managed IDataObject wrapper, or null when the wrapped
        /// object hands back no pointer.
        /// </summary>
        IDataObject IFSPController.Validate(uint procedureID, string dataObjectType)
            {
            // variables used for dotnet to dotnet marshalling for Success and exception calling 
            IntPtr ptrPassedPure = IntPtr.Zero;
            // Stays null on the zero-pointer path and on the path where the wrapper is not an
            // IDataObject.
            IDataObject validateResultPure = null;

            #region trace code block
            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Validate");
                    }
            #endregion trace code block

                // The result pointer comes back through ref; the IntPtr.Zero set above is what
                // remains if nothing is written.
                IPMSFSPControllerRef.Validate(procedureID, dataObjectType, ref ptrPassedPure);

                // A zero pointer skips wrapping, so the method returns null without an error.
                if (ptrPassedPure != IntPtr.Zero)
                    {
                    // The 'as' cast yields null instead of throwing when the factory's object does
                    // not implement IDataObject, so a mismatch also ends in a null result.
                    validateResultPure = PureDotnetWrapperFactory.GetPureDotnetWrapperFor (ptrPassedPure, "CPMSDataObject" ) as IDataObject;
                    }

            #region exception handling code block
                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Validate", lastException);
                    }

                // Called in finally on every path, including when the pointer is still IntPtr.Zero
                // or the call threw; the wrapper is built above, while the pointer is still held.
                ComUtils.Release (ptrPassedPure);
                }

            if (lastException != null)
                {
                throw lastException;
                }

            #endregion exception handling code block

            // Either the wrapper or null; a failure has already been rethrown above.
            return validateResultPure;
            }

        /// <summary>
        /// Forwards an undo request for a procedure and data-object type, and converts the status
        /// to a bool.
        /// </summary>
        bool IFSPController.Undo(uint procedureID, string dataObjectType)
            {
            int iRetVal = 0;

            #region trace code block
            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Undo");
                    }
            #endregion trace code block

                // Same argument order as Apply: procedure ID, type string, then the ref status.
                IPMSFSPControllerRef.Undo(procedureID, dataObjectType, ref iRetVal);

            #region exception handling code block
                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Undo", lastException);
                    }
                }

            if (lastException != null)
                {
                throw lastException;
                }

            #endregion exception handling code block

            // A status of 0 gives false and any other value gives true.
            if (iRetVal == 0)
                {
                return false;
                }
            else
                {
                return true;
                }
             }

        /// <summary>
        /// Forwards a part name for the given procedure and converts the status to a bool.
        /// </summary>
        bool IFSPController.SelectPart(uint procedureID, string partName)
            {
            int iRetVal = 0;

            #region trace code block

            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.SelectPart");
                    }
            #endregion trace code block

                // partName goes through unchanged, with no null check on this side.
                IPMSFSPControllerRef.SelectPart(procedureID, partName, ref iRetVal);

            #region exception handling code block
                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.SelectPart", lastException);
                    }
                }

            if (lastException != null)
                {
                throw lastException;
                }

            #endregion exception handling code block

            if (iRetVal == 0)
                {
                return false;
                }
            else
                {
                return true;
                }


            }

        /// <summary>
        /// Passes the two enum arguments as plain integers and converts the status to a bool.
        /// </summary>
        bool IFSPController.Cancel(FSAUserType typeOfUser, FSACancelType typeOfCancel)
            {
            int iRetVal = 0;

            #region trace code block

            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Accept");
                    }
            #endregion trace code block

                // The casts pass each enum's underlying numeric value, so a member defined as 2
                // reaches the wrapped object as 2; values outside the defined members are passed
                // along as well.
                IPMSFSPControllerRef.Cancel((int)typeOfUser,(int) typeOfCancel, ref iRetVal);

            #region exception handling code block
                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Accept", lastException);
                    }
                }

            if (lastException != null)
                {
                throw lastException;
                }

            #endregion exception handling code block

            if (iRetVal == 0)
                {
                return false;
                }
            else
                {
                return true;
                }
            }

        /// <summary>
        /// Takes no procedure ID, so it acts on whatever state the wrapped object currently holds.
        /// </summary>
        bool IFSPController.Continue()
            {
            int iRetVal = 0;

            #region trace code block

            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Continue");
                    }
            #endregion trace code block

                // Only the ref status comes back; it is mapped to a bool below.
                IPMSFSPControllerRef.Continue(ref iRetVal);

            #region exception handling code block
                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.Continue", lastException);
                    }
                }

            if (lastException != null)
                {
                throw lastException;
                }

            #endregion exception handling code block

            if (iRetVal == 0)
                {
                return false;
                }
            else
                {
                return true;
                }
            }

        IDataObject IFSPController.GetResult(uint procedureID)
            {
            return null;
            }

        /// <summary>
        /// Forwards a stop criterion, a loop count and an integer flag, and converts the status to
        /// a bool.
        /// </summary>
        bool IFSPController.SetMultipleTestParameters(FSAStopCriterionCode pStopCriterion, uint pLoopCount, int pAllFullAuto)
            {
            int iRetVal = 0;

            #region trace code block

            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.SetMultipleTestParameters");
                    }
            #endregion trace code block

                // Only the enum is cast to int; pLoopCount stays unsigned and pAllFullAuto is
                // passed as given, so no range check happens here.
                IPMSFSPControllerRef.SetMultipleTestParameters((int) pStopCriterion, pLoopCount,
                    pAllFullAuto, ref iRetVal);

            #region exception handling code block

                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.SetMultipleTestParameters", lastException);
                    }
                }

            if (lastException != null)
                {
                throw lastException;
                }

            #endregion exception handling code block

            if (iRetVal == 0)
                {
                return false;
                }
            else
                {
                return true;
                }
            }

        /// <summary>
        /// Reads a procedure name from the wrapped object through a ref string.
        /// </summary>
        string IFSPController.GetNextProcedureName()
            {
            // Must be assigned before it can be passed by ref; the wrapped object replaces it.
            string sName = "";

            #region trace code block

            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.GetNextProcedureName");
                    }
            #endregion trace code block

                // Whatever string is written here is returned as-is.
                IPMSFSPControllerRef.GetNextProcedureName(ref sName);

            #region exception handling code block
                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.GetNextProcedureName", lastException);
                    }
                }

            if (lastException != null)
                {
                throw lastException;
                }

            #endregion exception handling code block

            // Returned only when nothing was captured; failures rethrow instead.
            return sName;
            }

        /// <summary>
        /// Fetches the data object of a given type for a procedure, through the same
        /// pointer-wrap-release sequence as Validate.
        /// </summary>
        IDataObject IFSPController.GetData(uint ulProcID, string doType)
            {
            // Remains null when no pointer comes back or the wrapper is not an IDataObject.
            IDataObject pData = null;
            // Filled through ref by the call below; it is released in finally whatever happens.
            IntPtr ptrPassedPure = IntPtr.Zero;

            #region trace code block
            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.GetData");
                    }
            #endregion trace code block

                // The pointer is only read after this call; wrapping happens next, inside the same
                // try block.
                IPMSFSPControllerRef.GetData (ulProcID, doType, ref ptrPassedPure);

                // A zero pointer means no data, and the method returns null instead of throwing.
                if (ptrPassedPure != IntPtr.Zero)
                    {
                    // The wrapper is built before the finally block releases ptrPassedPure.
                    pData = PureDotnetWrapperFactory.GetPureDotnetWrapperFor (ptrPassedPure, "CPMSDataObject") as IDataObject;
                    }

            #region exception handling code block
                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.GetData", lastException);
                    }

                // Runs on every path, after the exit log, so the pointer is released even if
                // wrapping or the call threw.
                ComUtils.Release (ptrPassedPure);
                }

            if (lastException != null)
                {
                throw lastException;
                }

            #endregion exception handling code block
            // The wrapper or null; any captured exception has already been rethrown.
            return pData;
            }

        /// <summary>
        /// Sends a managed IDataObject to the wrapped object for a procedure and type: it converts
        /// the object to a pointer first, then releases that pointer afterwards.
        /// </summary>
        void IFSPController.SetData(uint ulProcID, string doType, IDataObject ppIDataObject)
            {
            // variables used for dotnet to dotnet marshalling for Success and exception calling 
            IntPtr ptrPassedPure = IntPtr.Zero;

            #region trace code block

            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.SetData");
                    }
            #endregion trace code block

                // Fills ptrPassedPure with the pointer for ComUtils.IPMSDataObjectGuid; if this
                // throws, SetData below is never called and the exception is rethrown.
                ComUtils.returnPureAsRequestedCOMInterface(ppIDataObject, ComUtils.IPMSDataObjectGuid, ref ptrPassedPure);

                // The pointer is passed by value, so the wrapped object receives it but cannot
                // replace this method's copy.
                IPMSFSPControllerRef.SetData (ulProcID, doType, ptrPassedPure);

            #region exception handling code block

                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.SetData", lastException);
                    }

                // Released in finally, so the pointer from the conversion is released even when
                // the SetData call fails.
                ComUtils.Release (ptrPassedPure);
                }

            if (lastException != null)
                {
                throw lastException;
                }

            #endregion exception handling code block
            }

        /// <summary>
        /// Forwards CleanUp with no arguments or result, so only a rethrown exception reports a
        /// failure.
        /// </summary>
        void IFSPController.CleanUp()
            {
            #region trace code block

            // get if we have trace enabled for our internal method entry and exit
            Exception lastException = null;
            bool traceFlag = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging ("IFSPController");

            try
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.CleanUp");
                    }
            #endregion trace code block

                // A failure here is captured and rethrown after the exit log, the same way as in
                // Init.
                IPMSFSPControllerRef.CleanUp();

            #region exception handling code block

                }
            catch(Exception e)
                {
                lastException = ComUtils.ParseException (e);
                }
            finally
                {
                if (traceFlag)
                    {
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name,
                        "IFSPController.CleanUp", lastException);
                    }
                }

            if (lastException != null)
                {
                // Last step of CleanUp: reached only after LogExit has run, so a failed cleanup is
                // always logged before the exception propagates.
                throw lastException;
                }

            #endregion exception handling code block
            }
        #endregion IFSPController Members

        #endregion methods
        }
    }
