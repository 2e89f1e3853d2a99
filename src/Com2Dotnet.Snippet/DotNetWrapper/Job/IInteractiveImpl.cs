/*
 * Wraps a COM object that implements IPMSInteractive behind the .NET IInteractive interface,
 * forwarding each method call and property read to the matching COM method. Each interface member
 * follows the same pattern. It reads the logging switch for the "IInteractive" category and logs
 * entry. It makes the COM call inside try and converts any caught exception with
 * ComUtils.ParseException. It logs exit with that exception in finally, then rethrows it only
 * after finally has run. GetData and SetData also turn IDataObject arguments into raw interface
 * pointers first and release those pointers in finally.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Job;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job
{
    /// <summary>
    /// Interface for Interactive Functionality
    /// </summary>
    internal class IInteractiveImpl : IInteractive
    {
        /// <summary>
        /// Untyped reference to the wrapped COM object, set once by the constructor; members reach
        /// it only through IPMSInteractiveRef.
        /// </summary>
        private object comExternObject;
        /// <summary>
        /// The as cast yields null when the object does not implement IPMSInteractive, so a call
        /// through it then throws NullReferenceException, which each member catches and converts
        /// like any COM failure.
        /// </summary>
        private Ipms.Job.IPMSInteractive IPMSInteractiveRef => comExternObject as Ipms.Job.IPMSInteractive;

        /// <summary>
        /// Stores the object as given with no type check, so a mismatch only shows up at the first
        /// member call.
        /// </summary>
        public IInteractiveImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through an IInteractive reference;
        /// forwards to setInteractiveDone on the COM object with no arguments.
        /// </summary>
        void Public.Interfaces.Job.IInteractive.SetInteractiveDone()
        {
            // Holds the converted exception so it can go into the exit log in finally and be
            // rethrown only after that log is written.
            Exception theException = null;
            // Read once per call into a local, so the entry and exit logging of one call always
            // follow the same decision.
            var entryExitLogging = ComUtils.EntryExitLogging("IInteractive");

            try
            {
                // Log the Entry into this method
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(
                         GetType().Assembly.FullName,
                         GetType().Name,
                         "IInteractive.SetInteractiveDone"
                         );
                }

                IPMSInteractiveRef.setInteractiveDone();

            }
            catch (System.Exception exception)
            {
                // The exception handed to the caller is the one ParseException returns, not the
                // caught one.
                theException = ComUtils.ParseException(exception);
            }
            finally
            {
                // Log the Exit of this method
                if (entryExitLogging)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName,
                        GetType().Name,
                        "IInteractive.SetInteractiveDone",
                         theException
                        );
                }
            }

            // Throw the exception.
            if (theException != null)
                throw theException;
        }

        IDataObject Public.Interfaces.Job.IInteractive.GetData(IDataObject controlData)
        {
            // Returned unchanged only on success, because any failure rethrows before the return
            // is reached.
            IDataObject pmsDataObjectOut = null;
            Exception exceptionFromNative = null;
            // Both pointers start as IntPtr.Zero so the Release calls in finally get a defined
            // value even when an earlier step throws before they are filled.
            var pmsDataObjectIn = System.IntPtr.Zero;
            var pmsControlDataObject = System.IntPtr.Zero;
            var entryExitLogging = ComUtils.EntryExitLogging("IInteractive");

            try
            {
                // Log the Entry into this method
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(
                         GetType().Assembly.FullName,
                         GetType().Name,
                         "IInteractive.GetData"
                         );
                }

                // Converts the .NET control data into a raw pointer for the IPMSDataObject
                // interface id, written into pmsDataObjectIn.
                ComUtils.returnPureAsRequestedCOMInterface(controlData, ComUtils.IPMSDataObjectGuid, ref pmsDataObjectIn);

                // The first GUID names the interface of the input pointer and the second requests
                // the interface of the returned object; both are the data-object id and are passed
                // by ref as the COM signature requires.
                IPMSInteractiveRef.getData(ref ComUtils.IPMSDataObjectGuid, pmsDataObjectIn, ref ComUtils.IPMSDataObjectGuid, out pmsControlDataObject);
                // The raw result is wrapped as kind CPMSDataObject here, before finally releases
                // the raw pointer; the as cast gives null if the wrapper is not an IDataObject,
                // and that null is then returned to the caller.
                pmsDataObjectOut = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pmsControlDataObject, "CPMSDataObject") as IDataObject;
            }
            catch (System.Exception exception)
            {
                exceptionFromNative = ComUtils.ParseException(exception);
            }
            finally
            {
                // Log the Exit of this method
                if (entryExitLogging)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName,
                        GetType().Name,
                        "IInteractive.GetData",
                         exceptionFromNative
                        );
                }

                // Releases both raw pointers on success and failure alike, after the result has
                // already been wrapped.
                ComUtils.Release(pmsDataObjectIn);
                ComUtils.Release(pmsControlDataObject);
            }

            // Throw the exception.
            if (exceptionFromNative != null)
                throw exceptionFromNative;

            return pmsDataObjectOut;

        }

        /// <summary>
        /// Converts control data first and value data second, then passes both pointers with their
        /// interface ids to setData.
        /// </summary>
        void Public.Interfaces.Job.IInteractive.SetData(IDataObject controlData, IDataObject valueData)
        {
            var pmsControlDataObject = System.IntPtr.Zero;
            var pmsValueDataObject = System.IntPtr.Zero;
            Exception theException = null;
            var entryExitLogging = ComUtils.EntryExitLogging("IInteractive");

            try
            {
                // Log the Entry into this method
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(
                         GetType().Assembly.FullName,
                         GetType().Name,
                         "IInteractive.SetData"
                         );
                }

                ComUtils.returnPureAsRequestedCOMInterface(controlData, ComUtils.IPMSDataObjectGuid, ref pmsControlDataObject);

                // If this conversion throws, the control pointer is already filled and is still
                // released in finally.
                ComUtils.returnPureAsRequestedCOMInterface(valueData, ComUtils.IPMSDataObjectGuid, ref pmsValueDataObject);

                IPMSInteractiveRef.setData(ref ComUtils.IPMSDataObjectGuid, pmsControlDataObject, ref ComUtils.IPMSDataObjectGuid, pmsValueDataObject);

            }
            catch (System.Exception exception)
            {
                theException = ComUtils.ParseException(exception);
            }
            finally
            {
                // Log the Exit of this method
                if (entryExitLogging)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName,
                        GetType().Name,
                        "IInteractive.SetData",
                         theException
                        );
                }
                // Releases both converted pointers whatever the outcome of the call.
                ComUtils.Release(pmsControlDataObject);
                ComUtils.Release(pmsValueDataObject);
            }

            // Throw the exception.
            if (theException != null)
                throw theException;
        }

        //---------------------------------------------------------
        // IInteractive property wrappers
        //---------------------------------------------------------
        bool Public.Interfaces.Job.IInteractive.InteractiveDone
        {
            get
            {
                Exception theException = null;
                // The COM method reports the flag as an int; any nonzero value counts as true, so
                // 0 gives false while 1 and -1 both give true.
                var result = 0;
                var entryExitLogging = ComUtils.EntryExitLogging("IInteractive");

                try
                {
                    // Log the Entry into this method
                    if (entryExitLogging)
                    {
                        ComUtils.LogEntry(
                             GetType().Assembly.FullName,
                             GetType().Name,
                             "IInteractive.InteractiveDone"
                             );
                    }

                    // Only a successful call fills result; a failure rethrows before the
                    // comparison below is reached.
                    IPMSInteractiveRef.getInteractiveDone(out result);

                }
                catch (System.Exception exception)
                {
                    theException = ComUtils.ParseException(exception);
                }
                finally
                {
                    // Log the Exit of this method
                    if (entryExitLogging)
                    {
                        ComUtils.LogExit(
                            GetType().Assembly.FullName,
                            GetType().Name,
                            "IInteractive.InteractiveDone",
                             theException
                            );
                    }
                }

                // Throw the exception.
                if (theException != null)
                    throw theException;
                return result != 0;
            }
        }

        /// <summary>
        /// Reads the COM waiting-for-input flag through isWaitingForInput, with the same logging,
        /// exception and int-to-bool handling as InteractiveDone.
        /// </summary>
        bool Public.Interfaces.Job.IInteractive.IsWaitingForInput
        {
            get
            {
                Exception theException = null;
                var result = 0;
                var entryExitLogging = ComUtils.EntryExitLogging("IInteractive");

                try
                {
                    // Log the Entry into this method
                    if (entryExitLogging)
                    {
                        ComUtils.LogEntry(
                             GetType().Assembly.FullName,
                             GetType().Name,
                             "IInteractive.IsWaitingForInput"
                             );
                    }

                    IPMSInteractiveRef.isWaitingForInput(out result);

                }
                catch (System.Exception exception)
                {
                    theException = ComUtils.ParseException(exception);
                }
                finally
                {
                    // Log the Exit of this method
                    if (entryExitLogging)
                    {
                        ComUtils.LogExit(
                            GetType().Assembly.FullName,
                            GetType().Name,
                            "IInteractive.IsWaitingForInput",
                             theException
                            );
                    }
                }

                // Throw the exception.
                if (theException != null)
                    throw theException;
                return result != 0;
            }
        }
    }
}
