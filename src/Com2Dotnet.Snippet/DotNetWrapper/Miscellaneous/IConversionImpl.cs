/*
 * Wraps a COM data-object converter as IConversion. The input data object is turned into an
 * IPMSDataObject pointer, converted by the COM side, and the output pointer is wrapped back into a
 * .NET data object. Both pointers are released in finally, and any exception is translated and
 * rethrown after logging.
 */
using System.Runtime.InteropServices;															// for COM objects and methods
using System;																				// for basic	types
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;											// for IConversion
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;									// IDataObjectAccess	
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Convert;										// ipms external C# for interface
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;										// ipms external C# framework

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Miscellaneous
{

 internal class IConversionImpl :  IConversion
 {
        private object comExternObject;

	public IConversionImpl(object passedObject)
	{
		comExternObject = passedObject;
	}

	// with prefix to explicitly mention that this interface is  non public.
	private IPMSDataObjectConversion IPMSConversionRef
	{
		get { return comExternObject as IPMSDataObjectConversion ; }
	}


            /// <summary>
            /// The same interface id is passed for input and output, so the converter both takes
            /// and returns an IPMSDataObject pointer.
            /// </summary>
            IDataObject IConversion.Convert(IDataObject dataObjectIn)
            {




                Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject returnValue = null;
                Exception threadFunctionExceptionSentBack = null;

                IntPtr _dataObjectIn = IntPtr.Zero;
                IntPtr _dataObjectOut = IntPtr.Zero;

                // The logging switch key here is "IPMSConversion", not the public interface name.
                bool _enableLogging = ComUtils.EntryExitLogging("IPMSConversion");
                try
                {
                    if (_enableLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IConversion.convert");
                    // convert parameters into COM pointers
                    ComUtils.returnPureAsRequestedCOMInterface(dataObjectIn, ComUtils.IPMSDataObjectGuid, ref _dataObjectIn);
                    // Call with COM pointers
                    IPMSConversionRef.convertDataObject(ref ComUtils.IPMSDataObjectGuid, _dataObjectIn, ref ComUtils.IPMSDataObjectGuid, out _dataObjectOut);
                    // If the factory result is not an IDataObject, the 'as' cast makes the method
                    // return null rather than throw.
                    returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(_dataObjectOut, "CPMSDataObject") as IDataObject;
                }
                catch (Exception ex)
                {
                    threadFunctionExceptionSentBack = ComUtils.ParseException(ex);

                }
                finally
                {
                    if (_enableLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSConversion.convert", threadFunctionExceptionSentBack);
                    // The output pointer is released after wrapping and the input after the call.
                    // Both are released even when an earlier step threw, in which case either may
                    // still be IntPtr.Zero.
                    ComUtils.Release(_dataObjectOut);
                    ComUtils.Release(_dataObjectIn);
                }

                // propagate the exception (if any) to .NET
                if (threadFunctionExceptionSentBack != null) throw threadFunctionExceptionSentBack;

                return returnValue;


            }
        }
}
