/*
 * Wraps a .NET IDataSourceConnection for callers of IPMSDataSourceConnection.
 * closeSourceConnection forwards directly. pullObjects and pullObject forward to PullObjects and
 * PullObject, pass the sequence number and control values straight through as out arguments, and
 * convert the returned collection or data object into a pointer of the requested riid. Every
 * method logs entry and exit when ComUtils enables it for this interface, turns any exception into
 * the one ComUtils.ParseException produces, and throws that only after the exit log. The wrapped
 * object is cast on each call, so no typed reference is kept between calls.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using System;
using Zentevik.EvvaVex.Public.Exceptions;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Log;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
    /// <summary>
    /// 
    /// IPMSDataSourceConnection IPMSOwnedObject wrapper class
    /// 
    /// Dotnet -> COM bridge class
    /// Translates calls from COM to dotnet
    /// Also performs basic conversion of exceptions from Dotnet to COM.
    /// 
    /// </summary>
    /// 
    internal class IPMSDataSourceConnectionImpl : IPMSDataSourceConnection
    {
        /// <summary>
        /// Kept as Object, and IDataSourceConnectionRef casts it on each call. An object that does
        /// not implement the interface is held unnoticed until a call reaches the else branch.
        /// </summary>
        private Object pureInnerObject;
        public IPMSDataSourceConnectionImpl(Object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        private IDataSourceConnection IDataSourceConnectionRef
        {
            get { return this.pureInnerObject as IDataSourceConnection; }
        }

        #region IPMSDataSourceConnection Members
        //-- IPMSDataSourceConnection ------------------------------------------------------------
        #region closeSourceConnection method ------------------------------------------------------

        void IPMSDataSourceConnection.closeSourceConnection()
        {

            Exception comEx = null;
            // A single read of the logging setting per call keeps the entry and exit decisions
            // paired.
            bool EntryExitLoggingFlag = ComUtils.EntryExitLogging("IPMSDataSourceConnection");
            try
            {
                // Log
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSourceConnection.closeSourceConnection");

                // Call the dotnet class
                if (this.IDataSourceConnectionRef != null)
                {
                    // There is no result to convert, so unlike the pull methods this one has no
                    // riid and no output pointer.
                    this.IDataSourceConnectionRef.CloseSourceConnection();
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName
                        + " does not support interfaces IDataSourceConnectionRef or IPMSDataSourceConnectionRef");
                }
            }
            catch (Exception e)
            {
                // Parse it
                comEx = ComUtils.ParseException(e);
            }
            finally
            {
                // On success comEx is null here, and LogExit receives that as the outcome of the
                // call.
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSourceConnection.closeSourceConnection", comEx);
            }
            // If Com exception throw it
            if (comEx != null)
            {
                throw comEx;
            }
        }
        #endregion


        #region pullObjects method ------------------------------
        /// <summary>
        /// The riid applies only to the returned collection. The sequence number and control value
        /// are plain ints returned unchanged from the .NET call.
        /// </summary>
        void IPMSDataSourceConnection.pullObjects(ref System.Guid riid, 
                                          out System.IntPtr ppIOrderedCollection,
                                          out int pSequenceNumber, 
                                          out int pControl)
        {
            // All three outs are set before the try because C# demands them on every normal
            // return. They stay zero on any path where PullObjects is not reached.
            pSequenceNumber = 0;
            pControl = 0;
            ppIOrderedCollection = System.IntPtr.Zero;
            Exception comEx = null;
            bool EntryExitLoggingFlag = ComUtils.EntryExitLogging("IPMSDataSourceConnection");
            try
            {
                // Log
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSourceConnection.pullObjects");

                object  pOrderedCollection = null;

                // Call the dotnet class
                if (this.IDataSourceConnectionRef != null)
                {
                    // The outs are passed by reference straight into the .NET call, so whatever it
                    // writes is what the caller receives, with no copy or translation.
                    pOrderedCollection = this.IDataSourceConnectionRef.PullObjects(
                                                 out pSequenceNumber,
                                                 out pControl);
                }
                else
                {
                    // Reached when the inner object is not an IDataSourceConnection, and the
                    // message carries its runtime type name.
                    throw new FailException(this.pureInnerObject.GetType().FullName
                        + " does not support interfaces IDataSourceConnectionRef or IPMSDataSourceConnectionRef");
                }

                // Return the COM object
                ComUtils.returnPureAsRequestedCOMInterface(pOrderedCollection,
                                                      riid,
                                                      ref ppIOrderedCollection);
            }
            catch (Exception e)
            {
                // Parse it
                comEx = ComUtils.ParseException(e);
            }
            finally
            {
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSourceConnection.pullObjects", comEx);
            }
            // If Com exception throw it
            if (comEx != null)
            {
                // Thrown after the finally, so the parsed exception is neither caught again by
                // this method's catch nor logged twice.
                throw comEx;
            }
        }
        #endregion

        #region pullObject method ------------------------------
        /// <summary>
        /// Same flow as pullObjects but for a single data object, and the riid names the interface
        /// that result is returned as.
        /// </summary>
        void IPMSDataSourceConnection.pullObject(ref System.Guid riid,
                                          out System.IntPtr ppIDataObject,
                                          out int pSequenceNumber,
                                          out int pControl)
        {
            ppIDataObject = System.IntPtr.Zero;
            pSequenceNumber = 0;
            pControl = 0;
            Exception comEx = null;
            bool EntryExitLoggingFlag = ComUtils.EntryExitLogging("IPMSDataSourceConnection");
            try
            {
                // Log
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSourceConnection.pullObject");

                object pDataObject = null;

                // Call the dotnet class
                if (this.IDataSourceConnectionRef != null)
                {
                    // For example, if PullObject sets sequence number 5 and control 0, those exact
                    // values are returned. The data object itself goes through
                    // returnPureAsRequestedCOMInterface.
                    pDataObject = this.IDataSourceConnectionRef.PullObject(
                                                 out pSequenceNumber,
                                                 out pControl);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName
                        + " does not support interfaces IDataSourceConnectionRef or IPMSDataSourceConnectionRef");
                }

                // Return the COM object
                ComUtils.returnPureAsRequestedCOMInterface(pDataObject,
                                                      riid,
                                                      ref ppIDataObject);
            }
            catch (Exception e)
            {
                // Parse it
                comEx = ComUtils.ParseException(e);
            }
            finally
            {
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSourceConnection.pullObject", comEx);
            }
            // If Com exception throw it
            if (comEx != null)
            {
                // On success comEx stays null and the method returns with the three outs filled.
                throw comEx;
            }
        }
        #endregion
        #endregion
    }
}
