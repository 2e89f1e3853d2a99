using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ObjectBroker;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.ObjectBroker;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Services.ObjectBroker
{
    /// <summary>
    /// interface which allows you to instruct the server process to invoke a particular component for you. 
    /// It allows you to specify the initial organ you feel the component is in, however the actual component 
    /// it instructs the server process to load may be vastly different since it is based upon your local organ 
    /// preferences.  We give you the access to an instance of the service. Then use that instance to retrieve 
    /// objects you indicate.
    /// </summary>
    [ComVisible(false)]
    internal class IObjectBrokerImpl : IObjectBroker
    {
        /// <summary>
        /// COM object which "wrapped" in this class
        /// </summary>
        private object comExternObject;

		/// <summary>
		/// Constructor:
		/// </summary>
		/// <param name="passedObject">The COM object this class will represent.</param>
		public IObjectBrokerImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

        /// <summary>
        /// Null when the wrapped COM object does not implement IPMSObjectBroker; the call in
        /// GetObject then fails inside its try block and is reported through ParseException.
        /// </summary>
        private IPMSObjectBroker IPMSObjectBrokerRef
        {
            get { return comExternObject as IPMSObjectBroker; }
        }

        #region IObjectBroker Members

        /// <summary>
        /// Passes objectInfo to the broker as a native IPMSDataObject pointer and wraps the
        /// IUnknown that comes back in a generic wrapper. Any failure is logged on exit, then
        /// thrown after both native pointers are released.
        /// </summary>
        object IObjectBroker.GetObject(IDataObject objectInfo)
        {
            object retObject = null;
            IntPtr pObj = IntPtr.Zero;
            IntPtr pObjectInfo = IntPtr.Zero;
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("IObjectBroker");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IObjectBroker.GetObject");
                ComUtils.returnPureAsRequestedCOMInterface(objectInfo, ComUtils.IPMSDataObjectGuid, ref pObjectInfo);
                IPMSObjectBrokerRef.getObject(ref ComUtils.IPMSDataObjectGuid, pObjectInfo, ref ComUtils.IID_IUNKNOWN, out pObj);
                // generic dotnet "proxy" wrapper object
                retObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pObj, "unknown");
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IObjectBroker.GetObject", exc);
                // Both pointers are released on every path, including after pObj was wrapped, so
                // the wrapper must not rely on this call's reference.
                ComUtils.Release(pObjectInfo);
                ComUtils.Release(pObj);
            }
            if (exc != null) throw exc;
            return retObject;
        }
        #endregion
    }
}
