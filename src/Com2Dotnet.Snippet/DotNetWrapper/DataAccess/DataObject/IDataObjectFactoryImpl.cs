/*
 * Creates data objects of a named type by forwarding to a COM factory and wrapping the returned
 * pointer as a .NET IDataObject. The call is logged on entry and exit, the pointer is released in
 * finally, and any failure is rethrown after exit logging.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

#pragma warning disable 1591

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{

internal class IDataObjectFactoryImpl : IDataObjectFactory 
{
	private object comExternObject;
	public IDataObjectFactoryImpl(object passedObject)
    {
       comExternObject = passedObject;
	}
	
	private IPMSDataObjectFactory IPMSDataObjectFactoryRef
	{
		get {return comExternObject as IPMSDataObjectFactory;}
	}

	 /// <summary>
	 /// Explicit implementation; type is passed to the COM factory unchanged, with no check here
	 /// for null or empty.
	 /// </summary>
	 IDataObject IDataObjectFactory.CreateDataObject(string type)
	{
		IDataObject val = null;
		IntPtr valresPointer = System.IntPtr.Zero;
		Exception parsedException = null;
		bool isLoggingEnabled = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataObjectFactory");
		try
		{
			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectFactory.CreateDataObject");
			}

			// The pointer comes back by ref, starting from IntPtr.Zero, so the Release in finally
			// has a value even if creation fails.
			IPMSDataObjectFactoryRef.createDataObject(type, ref Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.IPMSDataObjectGuid, ref valresPointer);
			// The as cast means a wrapper that is not an IDataObject gives null rather than an
			// exception.
			val = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.PureDotnetWrapperFactory.GetPureDotnetWrapperFor(valresPointer, "unknown") as IDataObject;
		}
		catch(Exception error)
		{
			parsedException = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(error);		
		}
		finally
		{
			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectFactory.CreateDataObject", parsedException);
			}
			Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.Release(valresPointer);
		}

		if(parsedException != null)
		{
			throw parsedException;
		}

		return val;
	}
}

}
