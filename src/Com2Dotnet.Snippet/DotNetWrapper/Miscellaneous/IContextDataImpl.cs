/*
 * Adapts a COM context-data object to IContextData, exposing one read-write property whose value
 * crosses the boundary as an IPMSDataObject interface pointer. The getter asks the COM object for
 * the pointer and wraps it as a .NET data object; the setter converts the .NET value to a pointer
 * and passes it in. Both accessors log under the key "IContextData", translate exceptions with
 * ComUtils.ParseException, release their pointer in finally and rethrow only after that cleanup.
 */
using System.Runtime.InteropServices;					// for COM objects and methods
using System;									// for basic	types
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;		// for IContextData
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;	// IDataObjectAccess	
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;		// ipms external C# framework
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Miscellaneous
{

 /// <summary>
 /// The held COM object is reached through a cast on every access. If it does not implement
 /// IPMSContextData, the cast gives null and the call fails inside the try.
 /// </summary>
 internal class IContextDataImpl :  IContextData
 {
        private object comExternObject;

	public IContextDataImpl(object passedObject)
	{
		comExternObject = passedObject;
	}

	// with prefix to explicitly mention that this interface is  non public.
	private IPMSContextData IPMSContextDataRef
	{
		get { return comExternObject as IPMSContextData ; }
	}


            /// <summary>
            /// Uses the full IPMSDataObjectGuid interface id in both directions, not the
            /// read-access id, matching the IDataObject type of the property.
            /// </summary>
            IDataObject IContextData.ContextData
            {
                get
                {


                    Exception threadFunctionExceptionSentBack = null;
                    Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject returnValue = null;

                    IntPtr _contextData = IntPtr.Zero;

                    bool _enableLogging = ComUtils.EntryExitLogging("IContextData");
                    try
                    {
                        if (_enableLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IContextData.ContextData");
                        // Call with COM pointers
                        IPMSContextDataRef.getContextData(ref ComUtils.IPMSDataObjectGuid, out _contextData);
                        // Built from the pointer before finally releases it. If the wrapper is not
                        // an IDataObject, the 'as' cast returns null and the getter returns null
                        // without an error.
                        returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(_contextData, "CPMSDataObject") as Public.Interfaces.DataAccess.DataObject.IDataObject;

                    }
                    catch (Exception ex)
                    {
                        threadFunctionExceptionSentBack = ComUtils.ParseException(ex);

                    }
                    finally
                    {
                        if (_enableLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IContextData.ContextData", threadFunctionExceptionSentBack);
                        ComUtils.Release(_contextData);
                    }

                    // propagate the exception (if any) to .NET
                    if (threadFunctionExceptionSentBack != null) throw threadFunctionExceptionSentBack;


                    return returnValue;

                }
                set
                {
                    IntPtr _contextData = IntPtr.Zero;
                    Exception threadFunctionExceptionSentBack = null;

                    bool _enableLogging = ComUtils.EntryExitLogging("IContextData");
                    try
                    {
                        if (_enableLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IContextData.ContextData");
                        // convert parameters into COM pointers
                        // Call with COM pointers
                        ComUtils.returnPureAsRequestedCOMInterface(value, ComUtils.IPMSDataObjectGuid, ref _contextData);
                        IPMSContextDataRef.setContextData(ref ComUtils.IPMSDataObjectGuid, _contextData);
                    }
                    catch (Exception ex)
                    {
                        threadFunctionExceptionSentBack = ComUtils.ParseException(ex);

                    }
                    finally
                    {
                        if (_enableLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IContextData.ContextData", threadFunctionExceptionSentBack);
                        // Runs whether or not the conversion or the COM call threw.
                        ComUtils.Release(_contextData);
                    }

                    // propagate the exception (if any) to .NET
                    if (threadFunctionExceptionSentBack != null) throw threadFunctionExceptionSentBack;

                }
            }
        }
}
