/*
 * Wraps a COM IPMSSurveyEx object behind the .NET ISurveyEx interface by forwarding each call to
 * it. Every member follows the same pattern: optional entry logging, the COM call inside try,
 * conversion of any exception through ComUtils.ParseException, exit logging in finally, then a
 * rethrow of the converted exception. Integer out results become bools, with nonzero meaning true.
 * Data objects cross the boundary as raw interface pointers, which are wrapped on the way out or
 * built from the .NET object on the way in, and are released in finally. The set ID returned by
 * GetParameterSetID is the key that ReleaseParameterSetID, the filter calls and GetData take.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.FSF;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.Controller;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Services.FSF.Controller
{
    /// <summary>
    /// Holds the COM object as a plain object and casts it on every call rather than once in the
    /// constructor.
    /// </summary>
    [ComVisible(false)]
    internal class ISurveyExImpl : ISurveyEx
    {
        /// <summary>
        /// COM object which "wrapped" in this class
        /// </summary>
        private object comExternObject;

		/// <summary>
		/// Constructor:
		/// </summary>
		/// <param name="passedObject">The COM object this class will represent.</param>
		public ISurveyExImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

        /// <summary>
        /// The as cast yields null when the wrapped object does not implement IPMSSurveyEx; the
        /// call that follows then throws inside the try block and is reported like any COM failure.
        /// </summary>
        private IPMSSurveyEx IPMSSurveyExRef
        {
            get { return comExternObject as IPMSSurveyEx; }
        }
        #region ISurveyEx Members

        void ISurveyEx.Init()
        {
            Exception exc = null;
            // Read once and reused for both LogEntry and LogExit, so an exit is logged exactly
            // when an entry was.
            bool enteredLogging = ComUtils.EntryExitLogging("ISurveyEx");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.Init");
                IPMSSurveyExRef.Init();
            }
            catch (Exception e)
            {
                // The original exception is replaced by the result of ParseException, and that
                // converted exception is what callers receive.
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.Init", exc);
            }
            // Thrown only after finally has run, so the exit log records the exception before it
            // propagates.
            if (exc != null) throw exc;
        }

        UInt32 ISurveyEx.GetParameterSetID(string PSIName, string componentName, string setName)
        {
            // Filled by the COM out parameter; on failure the method throws instead of returning
            // this initial 0.
            UInt32 setID = 0;
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("ISurveyEx");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.GetParameterSetID");
                IPMSSurveyExRef.GetParameterSetID(PSIName, componentName, setName, out setID);
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.GetParameterSetID", exc);
            }
            if (exc != null) throw exc;
            return setID;
        }

        bool ISurveyEx.ReleaseParameterSetID(UInt32 setID)
        {
            int val = 0;
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("ISurveyEx");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.ReleaseParameterSetID");
                // The COM side reports its outcome as an int in val.
                IPMSSurveyExRef.ReleaseParameterSetID(setID, out val);
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.ReleaseParameterSetID", exc);
            }
            if (exc != null) throw exc;
            // Any nonzero value, for example 1 or -1, becomes true, and 0 becomes false.
            return val != 0;
        }

        IDataObject ISurveyEx.SelectFilter(UInt32 setID, string filterType)
        {

            IDataObject dataObj = null;
            IntPtr pDataObj = IntPtr.Zero;
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("ISurveyEx");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.SelectFilter");
                // The returned pointer is handed to the wrapper factory as it is, with no zero
                // test.
                IPMSSurveyExRef.SelectFilter(setID, filterType, out pDataObj);
                // The as cast makes dataObj null if the factory's object is not an IDataObject.
                dataObj = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pDataObj, "CPMSDataObject") as IDataObject;
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.SelectFilter", exc);
                // Runs on success and failure alike; if the COM call threw before filling
                // pDataObj, Release receives IntPtr.Zero.
                ComUtils.Release(pDataObj);
            }
            if (exc != null) throw exc;
            return dataObj;
        }

        bool ISurveyEx.ApplyFilter(UInt32 setID, IDataObject filterData)
        {
            int val = 0;
            IntPtr pmsPtr = IntPtr.Zero;
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("ISurveyEx");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.ApplyFilter");
                // Converts the .NET data object into a raw IPMSDataObject interface pointer in
                // pmsPtr, because the COM method takes an interface pointer rather than a managed
                // object.
                ComUtils.returnPureAsRequestedCOMInterface(filterData, ComUtils.IPMSDataObjectGuid, ref pmsPtr);
                IPMSSurveyExRef.ApplyFilter(setID, pmsPtr, out val);
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.ApplyFilter", exc);
                // pmsPtr is still IntPtr.Zero here if the conversion threw, otherwise it holds the
                // pointer obtained above, so it is released on every path.
                ComUtils.Release(pmsPtr);
            }
            if (exc != null) throw exc;
            return val != 0;
        }

        bool ISurveyEx.ClearFilter(UInt32 setID)
        {
            int val = 0;
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("ISurveyEx");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.ClearFilter");
                IPMSSurveyExRef.ClearFilter(setID, out val);
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.ClearFilter", exc);
            }
            if (exc != null) throw exc;
            return val != 0;
        }

        bool ISurveyEx.Cancel(int lTypeOfUser)
        {
            int val = 0;
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("ISurveyEx");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.Cancel");
                // lTypeOfUser is passed through unchanged; the COM side gives it its meaning.
                IPMSSurveyExRef.Cancel(lTypeOfUser, out val);
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.Cancel", exc);
            }
            if (exc != null) throw exc;
            return val != 0;
        }

        bool ISurveyEx.Continue()
        {
            int val = 0;
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("ISurveyEx");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.Continue");
                // Same int-to-bool convention as the other calls: nonzero val means true.
                IPMSSurveyExRef.Continue(out val);
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.Continue", exc);
            }
            if (exc != null) throw exc;
            return val != 0;
        }

        IDataObject ISurveyEx.GetData(UInt32 setID)
        {
            IDataObject dataObj = null;
            IntPtr pDataObj = IntPtr.Zero;
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("ISurveyEx");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.GetData");
                IPMSSurveyExRef.GetData(setID, out pDataObj);
                // A zero pointer leaves dataObj null, so callers get null rather than an exception
                // when the COM object returns no data for setID.
                if (pDataObj != IntPtr.Zero) dataObj = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pDataObj, "CPMSDataObject") as IDataObject;
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "ISurveyEx.GetData", exc);
                // Released after the wrapper has been built, whether or not wrapping took place.
                ComUtils.Release(pDataObj);
            }
            if (exc != null) throw exc;
            return dataObj;
        }
        #endregion
 }
}
