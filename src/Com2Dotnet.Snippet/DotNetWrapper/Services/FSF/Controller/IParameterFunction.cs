using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.FSF;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.Controller;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Services.FSF.Controller
{
    /// <summary>
    /// IParameterFunction is a flow interface that allows the custom function to retrieve the 
    /// data that will be used, either from a preInit", "Init" or "SelectFilter" definition, 
    /// executes the function client and send the result to de server
    /// </summary>
    [ComVisible(false)]
    internal class IParameterFunctionImpl : IParameterFunction
    {
        /// <summary>
        /// COM object which "wrapped" in this class
        /// </summary>
        private object comExternObject;

		/// <summary>
		/// Constructor:
		/// </summary>
		/// <param name="passedObject">The COM object this class will represent.</param>
		public IParameterFunctionImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

        /// <summary>
        /// Because of the `as` cast, this is null when the COM object does not implement
        /// IPMSParameterFunction. Each call below then throws, and that exception goes through
        /// ParseException like any COM failure.
        /// </summary>
        private IPMSParameterFunction IPMSParameterFunctionRef
        {
            get { return comExternObject as IPMSParameterFunction; }
        }

        #region IParameterFunction Members
        /// <summary>
        /// Perform initialize action, when the parent server (or library component) calls this function. This is
        /// where the client has a chance to set-up all local resources to perform its task
        /// </summary>
        void IParameterFunction.Init()
        {
            // Every member in this class follows the same shape. The exit is always logged with
            // the parsed exception, and the throw happens only after logging, outside the finally.
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("IParameterFunction");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.Init");
                IPMSParameterFunctionRef.Init();
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.Init", exc);
            }
            if (exc != null) throw exc;
        }

        /// <summary>
        /// Called by the client to start up all custom function related activities, like 
        /// starting up GUIs, retrieving information like the data via method GetData(), etc.
        /// Return True if it's processing to continue, False otherwise
        /// </summary>
        bool IParameterFunction.Activate()
        {
            // The COM side reports its result as an int through an out value, and any non-zero
            // value means true. The false left in val by a failed call is never returned, because
            // the exception is thrown first.
            int val = 0;
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("IParameterFunction");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.Activate");
                IPMSParameterFunctionRef.Activate(out val);
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.Activate", exc);
            }
            if (exc != null) throw exc;
            return val != 0;
        }
 
        /// <summary>
        /// The client can execute the accept action when the custom function has the 
        /// possability to change parameters. This is for the next time you will get this function. 
        /// In this function you can call the post-init in this function. The client will pull the 
        /// settings and discard them. Typical scenario: Scanner client pulls panned and scan margins
        /// Return True if it's processing it was successfull, False otherwise
        /// </summary>
        bool IParameterFunction.AcceptSettings()
        {
            int val = 0;
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("IParameterFunction");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.AcceptSettings");
                // As with Activate, any non-zero out value counts as success.
                IPMSParameterFunctionRef.AcceptSettings(out val);
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.AcceptSettings", exc);
            }
            if (exc != null) throw exc;
            return val != 0;
        }
 
        /// <summary>
        /// The client can execute the reject action when the custom function has the 
        /// possability to change parameters. This is for the next time you will get this function. 
        /// In this function you can call the post-init in this function and then discard the temporary pushed settings 
        /// Typical scenario: Scanner client pulls panned and scan margins
        /// Return True if it's processing it was successfull, False otherwise
        /// </summary>
        bool IParameterFunction.RejectSettings()
        {
            int val = 0;
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("IParameterFunction");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.RejectSettings");
                IPMSParameterFunctionRef.RejectSettings(out val);
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.RejectSettings", exc);
            }
            if (exc != null) throw exc;
            return val != 0;
        }

        /// <summary>
        /// The client will call this when the p+p are closed. This should result in the removal of any pre-pushed settings by the client.
        /// Refer to the FSF User's Guide.zip file for more detailed information on lifetime of components.
        /// Return True if it's processing was successfull, False otherwise
        /// </summary>
        bool IParameterFunction.RemovePreLoadedSettings()
        {
            int val = 0;
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("IParameterFunction");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.RemovePreLoadedSettings");
                // Reports success as non-zero, like the other int-returning calls.
                IPMSParameterFunctionRef.RemovePreLoadedSettings(out val);
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.RemovePreLoadedSettings", exc);
            }
            if (exc != null) throw exc;
            return val != 0;
        }

        /// <summary>
        /// Called by the client NOT save and may cancel functions in viacom style flow case. 
        /// Please refer to the FSF User's Guide for more details.  
        /// Return True if it's processing it was successfull, False otherwise
        /// </summary>
        /// <param name="lTypeOfUser">
        ///    Type of user, as declared in IPMSSurveyEx interface
        ///    1 the user is changing the pan/scan setting
        ///    2 the user is active in the image-canvas. 
        /// </param>
        bool IParameterFunction.Cancel(int lTypeOfUser)
        {
            int val = 0;
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("IParameterFunction");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.Cancel");
                // lTypeOfUser is passed through unchecked; 1 means pan/scan settings and 2 means
                // image canvas, as documented above.
                IPMSParameterFunctionRef.Cancel(lTypeOfUser, out val);
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.Cancel", exc);
            }
            if (exc != null) throw exc;
            return val != 0;
        }

        /// <summary>
        /// Called when ApplyFilter() should be called or when Save() should be called
        /// Return True if successful, False otherwise
        /// </summary> 
        bool IParameterFunction.Continue()
        {
            int val = 0;
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("IParameterFunction");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.Continue");
                // A zero out value becomes false; any other value becomes true.
                IPMSParameterFunctionRef.Continue(out val);
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.Continue", exc);
            }
            if (exc != null) throw exc;
            return val != 0;
        }
 
        /// <summary>
        /// Called by the custom function to retrieve the current image data
        /// The following data objects are supported:
        /// Acqu - Acqusition data object, Data - Image data object
        /// Image - Image data object with measurements data object info.
        /// IParScan-Panned and scanned limits data object
        /// </summary>
        /// <param name="doType">Type of data object</param>
        /// <returns>the data object requested</returns>
        IDataObject IParameterFunction.GetData(string doType)
        {
            IDataObject dataObj = null;
            IntPtr pDataObj = IntPtr.Zero;
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("IParameterFunction");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.GetData");
                // doType is passed through unchecked; the supported names are listed in the
                // summary.
                IPMSParameterFunctionRef.GetData(doType, out pDataObj);
                // A zero pointer means no data object, and the method then returns null instead of
                // a wrapper.
                if (pDataObj != IntPtr.Zero) dataObj = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pDataObj, "CPMSDataObject") as IDataObject;
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.GetData", exc);
                // Released on every path, after the wrapper has been built from it. It is also
                // reached when the call threw or produced a zero pointer, with pDataObj still
                // IntPtr.Zero.
                ComUtils.Release(pDataObj);
            }
            if (exc != null) throw exc;
            return dataObj;
        }

        /// <summary>
        /// This method will ensure that the data object sent to the fsf.exe process has the correct UID, even when there are more sessions opened at 1 client
        /// </summary>
        /// <param name="sessionId">session UID</param>
        void IParameterFunction.SetSessionContext(string sessionId)
        {
            Exception exc = null;
            bool enteredLogging = ComUtils.EntryExitLogging("IParameterFunction");
            try
            {
                if (enteredLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.SetSessionContext");
                // sessionId is forwarded as is. Null or empty values are not checked here.
                IPMSParameterFunctionRef.SetSessionContext(sessionId);
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (enteredLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IParameterFunction.SetSessionContext", exc);
            }
            if (exc != null) throw exc;
        }
        #endregion
    }
}
