/*
 * Forwards attribute writes on a data object from a .NET interface to a COM object that is held as
 * a plain object and cast to the COM interface on each call. Both methods follow one pattern. They
 * read the logging switch once, log entry, and make the COM call inside try. Any failure is turned
 * into a parsed exception, exit is logged with that exception in finally, and only then is it
 * rethrown. The value-setting method first converts the .NET value into a COM interface pointer
 * and releases that pointer in finally.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

#pragma warning disable 1591

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{

internal class IDataObjectAttributeModifyImpl : IDataObjectAttributeModify 
{
	/// <summary>
	/// Stored as given by the constructor, with no check of which COM interfaces it supports.
	/// </summary>
	private object comExternObject;
	public IDataObjectAttributeModifyImpl(object passedObject)
    {
       comExternObject = passedObject;
	}
	
	/// <summary>
	/// If the object lacks the interface, as yields null. The COM call then fails with a
	/// NullReferenceException inside the try and takes the same parse, log and rethrow path.
	/// </summary>
	private IPMSDataObjectAttributeModify IPMSDataObjectAttributeModifyRef
	{
		get {return comExternObject as IPMSDataObjectAttributeModify;}
	}

	 void IDataObjectAttributeModify.SetAttributeNoValue(UInt32 tag, int pmsRepresentation, int dicomRepresentation)
	{
		Exception parsedException = null;
		// Read once per call, so entry and exit logging stay paired even if the switch changes
		// while the call runs.
		bool isLoggingEnabled = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataObjectAttributeModify");
		try
		{
			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectAttributeModify.SetAttributeNoValue");
			}

			// In the default unchecked context the cast keeps the bit pattern, so tag 0x80000000
			// arrives as -2147483648.
			IPMSDataObjectAttributeModifyRef.setAttributeNoValue((int)tag, pmsRepresentation, dicomRepresentation);

		}
		catch(Exception error)
		{
			parsedException = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(error);		
		}
		finally
		{
			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectAttributeModify.SetAttributeNoValue", parsedException);
			}
		}

		// Thrown only after finally has run, so exit logging has already recorded the failure.
		if(parsedException != null)
		{
			throw parsedException;
		}
	}

	 void IDataObjectAttributeModify.SetAttributeValue(UInt32 tag, int pmsRepresentation, int dicomRepresentation, IDataAttributeValue val)
	{
		IntPtr valresPointer = System.IntPtr.Zero;
		Exception parsedException = null;
		bool isLoggingEnabled = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataObjectAttributeModify");
		try
		{
			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectAttributeModify.SetAttributeValue");
			}

			// Gets a pointer to val as the COM attribute-value interface. If this throws before
			// assigning it, valresPointer is still IntPtr.Zero.
			Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.returnPureAsRequestedCOMInterface(val, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.IPMSDataAttributeValueGuid, ref valresPointer);
			IPMSDataObjectAttributeModifyRef.setAttributeValue((int)tag, pmsRepresentation, dicomRepresentation, ref Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.IPMSDataAttributeValueGuid, valresPointer);

		}
		catch(Exception error)
		{
			parsedException = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(error);		
		}
		finally
		{
			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectAttributeModify.SetAttributeValue", parsedException);
			}
			// Runs on every path, including a failure before the pointer was filled, when it is
			// still IntPtr.Zero.
			Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.Release(valresPointer);
		}

		if(parsedException != null)
		{
			throw parsedException;
		}
	}
}

}
