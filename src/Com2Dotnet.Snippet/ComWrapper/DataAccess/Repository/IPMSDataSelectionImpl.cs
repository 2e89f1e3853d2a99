/*
 * Exposes a .NET object to COM as IPMSDataSelection, whose only method, setSelection, forwards
 * nothing to the inner object. When the inner object is an IDataSelection, the call fails with
 * MissingMethodException, which is converted by ComUtils.ParseException and rethrown after the
 * exit log; for any other inner object it returns without effect.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Viewing.DataSelection;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Guid = System.Guid;
using IntPtr = System.IntPtr;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
    internal class IPMSDataSelectionImpl : IPMSDataSelection
    {
        private const string COMINTERFACE_NAME = "IPMSDataSelection";

        private object pureInnerObject;

        public IPMSDataSelectionImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        private IDataSelection IDataSelectionRef
        {
            // Yields null for an inner object that is not an IDataSelection, and that null is what
            // lets setSelection return quietly.
            get { return (this.pureInnerObject) as IDataSelection; }
        }

        #region IPMSDataSelection Members

        /// <param name="riid">see PMSAPI documentation for details</param>
        /// <param name="pIDataQuery">see PMSAPI documentation for details</param>
        void IPMSDataSelection.setSelection(ref Guid riid, IntPtr pIDataQuery)
        {


            Exception localException = null;
            bool localEntryExitLoggingVariable = ComUtils.EntryExitLogging(COMINTERFACE_NAME);

            try
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".setSelection");
                // Neither riid nor pIDataQuery is read, so no GUID check and no pointer wrapping
                // happen before this test.
                if (null != IDataSelectionRef)
                {
                    throw new MissingMethodException("Set Selection on native object not supported");
                }

            }
            catch (Exception e)
            {
                // The MissingMethodException reaches the caller only in the form that
                // ParseException gives it.
                localException = ComUtils.ParseException(e);
            }
            finally
            {
                if (localEntryExitLoggingVariable)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, COMINTERFACE_NAME + ".setSelection", localException);

            }
            if (localException != null)
                throw localException;
        }

        #endregion

    }
}
