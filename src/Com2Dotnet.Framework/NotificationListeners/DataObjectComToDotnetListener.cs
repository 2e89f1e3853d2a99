/*
 * Receives a COM data object's update and delete callbacks and hands each set delegate the
 * object's .NET wrapper, built from the pointer the callback carries.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>Sink of IPMSDataObjectNotify: raises the updated or deleted delegate with the data object's wrapper.</summary>
    public class DataObjectComToDotnetListener : ComToDotnetListener, IPMSDataObjectNotify
    {
        public DataObjectEventHandler DataObjectUpdatedEventDelegate;
        public DataObjectEventHandler DataObjectDeletedEventDelegate;

        /// <summary>
        /// sinkIid arrives by value, so the base constructor's ref points at this constructor's own
        /// copy, and a write through it would not reach the caller's variable.
        /// </summary>
        public DataObjectComToDotnetListener(object comObject, Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        /// <summary>
        /// True only when both delegate fields are null, so no .NET handler is left on either
        /// event.
        /// </summary>
        public override bool CanUnadvise()
        {
            return DataObjectUpdatedEventDelegate == null && DataObjectDeletedEventDelegate == null;
        }

        public void onDataUpdated(IntPtr pIDataObject)
        {
            Raise(DataObjectUpdatedEventDelegate, pIDataObject);
        }

        public void onDataDeleted(IntPtr pIDataObject)
        {
            Raise(DataObjectDeletedEventDelegate, pIDataObject);
        }

        /// <summary>
        /// The delegate is read once, into the parameter, so the null check and the call use the
        /// same delegate even if the field is reassigned in between.
        /// </summary>
        private static void Raise(DataObjectEventHandler handler, IntPtr pIDataObject)
        {
            // The wrapper is made only when a handler exists; with no handler the callback does
            // nothing.
            if (handler != null)
                handler(DataObjectOf(pIDataObject));
        }

        /// <summary>The .NET side of a data object pointer of an event (the caller keeps its pointer).</summary>
        internal static IDataObject DataObjectOf(IntPtr pIDataObject)
        {
            // The as cast yields null when the factory's result is not an IDataObject, so a
            // handler can receive null.
            return PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject") as IDataObject;
        }
    }
}
