/*
 * Gets and sets the data object factory held by a COM object, exposing it as a .NET
 * IDataObjectFactory through an explicit interface implementation. The getter asks the COM side
 * for a pointer under the factory interface id, wraps it through the wrapper factory and releases
 * the pointer. The setter goes the other way: it converts the .NET value into a COM pointer for
 * the same id, passes it on and releases it. Both log entry and exit and rethrow any failure, with
 * no case treated as absent.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

#pragma warning disable 1591

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{

internal class IDataObjectFactoryCtlImpl : IDataObjectFactoryCtl 
{
	private object comExternObject;
	public IDataObjectFactoryCtlImpl(object passedObject)
    {
       comExternObject = passedObject;
	}
	
	/// <summary>
	/// Yields null when the held object lacks this COM interface, so the accessors then fail inside
	/// their try and rethrow the parsed exception.
	/// </summary>
	private IPMSDataObjectFactoryCtl IPMSDataObjectFactoryCtlRef
	{
		get {return comExternObject as IPMSDataObjectFactoryCtl;}
	}

	 /// <summary>
	 /// As an explicit implementation, this property is reachable only through an
	 /// IDataObjectFactoryCtl reference.
	 /// </summary>
	 IDataObjectFactory IDataObjectFactoryCtl.DataObjectFactory
	{
		get 
		{ 
			Exception parsedException = null;
			IDataObjectFactory val = null;
			IntPtr valresPointer = IntPtr.Zero;
			bool isLoggingEnabled = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataObjectFactoryCtl");
			try
			{
				if(isLoggingEnabled)
				{
					Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectFactoryCtl.DataObjectFactory");
				}

				// The shared interface id field is passed by reference, as the COM signature takes
				// it.
				IPMSDataObjectFactoryCtlRef.getDataObjectFactory(ref Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.IPMSDataObjectFactoryGuid, out valresPointer);
				val = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.PureDotnetWrapperFactory.GetPureDotnetWrapperFor(valresPointer, "CPMSDataObjectFactory") as IDataObjectFactory;
			}
			catch(Exception error)
			{
				parsedException = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(error);		
			}
			finally
			{
				if(isLoggingEnabled)
				{
					Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectFactoryCtl.DataObjectFactory", parsedException);
				}
				// Released after the wrapper has been built, and also on failure, when it may
				// still be IntPtr.Zero.
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.Release(valresPointer);
			}

			// Unlike the dictionary lookups, a NotPresentException here is rethrown like any other
			// failure.
			if(parsedException != null)
			{
				throw parsedException;
			}

			return val;
		}
		set
		{
			Exception parsedException = null;
			IntPtr valresPointer = System.IntPtr.Zero;
			bool isLoggingEnabled = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataObjectFactoryCtl");
			try
			{
				if(isLoggingEnabled)
				{
					Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectFactoryCtl.DataObjectFactory");
				}

				// Converts the incoming value into a COM pointer for the factory interface id. The
				// pointer is released in finally whether or not setDataObjectFactory succeeds.
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.returnPureAsRequestedCOMInterface(value, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.IPMSDataObjectFactoryGuid, ref valresPointer);
				IPMSDataObjectFactoryCtlRef.setDataObjectFactory(ref Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.IPMSDataObjectFactoryGuid, valresPointer);

			}
			catch(Exception error)
			{
				parsedException = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(error);		
			}
			finally
			{
				if(isLoggingEnabled)
				{
					Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectFactoryCtl.DataObjectFactory", parsedException);
				}
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.Release(valresPointer);
			}

			if(parsedException != null)
			{
				throw parsedException;
			}
		}
	}
}

}
