/*
 * Answers dictionary questions about one data object by forwarding each to a COM object and
 * wrapping the results: an attribute's definition, its name and two representation codes for a
 * tag, and the object's type definition. Every member uses the same logged try/finally shape. A
 * NotPresentException is treated as an ordinary answer rather than an error: object and string
 * results come back null, and the two representation getters return -1. Any other failure is
 * rethrown after exit logging. Members that receive an interface pointer pass it to the wrapper
 * factory to build a .NET wrapper, then release it in finally.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

#pragma warning disable 1591

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{

internal class IDataObjectDictionaryAccessImpl : IDataObjectDictionaryAccess 
{
	/// <summary>
	/// Stored as given; every member reaches it through the cast property below, which yields null
	/// if the object lacks the dictionary interface.
	/// </summary>
	private object comExternObject;
	public IDataObjectDictionaryAccessImpl(object passedObject)
    {
       comExternObject = passedObject;
	}
	
	private IPMSDataObjectDictionaryAccess IPMSDataObjectDictionaryAccessRef
	{
		get {return comExternObject as IPMSDataObjectDictionaryAccess;}
	}

	public IDataAttributeDefinition GetAttributeDefinition(UInt32 tag)
	{
		Exception parsedException = null;
		bool isLoggingEnabled = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataObjectDictionaryAccess");
		// Stays IntPtr.Zero unless the COM call fills it; the Release in finally runs either way.
		IntPtr valresPointer = IntPtr.Zero;
		IDataAttributeDefinition val = null;
		try
		{
			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectDictionaryAccess.GetAttributeDefinition");
			}

			// The tag cast keeps the bits in the default unchecked context, so 0xFFFFFFFF is sent
			// as -1.
			IPMSDataObjectDictionaryAccessRef.getAttributeDefinition((int)tag, ref Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.IPMSDataAttributeDefinitionGuid, out valresPointer);
			// The as cast means a wrapper of another type yields null instead of throwing.
			val = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.PureDotnetWrapperFactory.GetPureDotnetWrapperFor(valresPointer, "CPMSDataAttributeDefinition") as IDataAttributeDefinition;
		}
		catch(Exception error)
		{
			parsedException = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(error);		
		}
		finally
		{
			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectDictionaryAccess.GetAttributeDefinition", parsedException);
			}
			Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.Release(valresPointer);
		}

		// A missing attribute is not an error here. Because val is assigned only after a
		// successful wrap, an absent definition returns null.
		if(parsedException != null && !(parsedException is Zentevik.EvvaVex.Public.Exceptions.NotPresentException))
		{
			throw parsedException;
		}

		return val;
	}

	public int GetDICOMRepresentation(UInt32 tag)
	{
		Exception parsedException = null;
		bool isLoggingEnabled = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataObjectDictionaryAccess");
		// -1 is the answer this method gives for an absent tag.
		int val = -1;
		try
		{
			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectDictionaryAccess.GetDICOMRepresentation");
			}

			IPMSDataObjectDictionaryAccessRef.getDICOMRepresentation((int)tag, out val);

		}
		catch(Exception error)
		{
			parsedException = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(error);		
		}
		finally
		{
			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectDictionaryAccess.GetDICOMRepresentation", parsedException);
			}
		}

		if(parsedException != null)
		{
			// Reset so that an absent tag always yields -1, whatever the out argument holds after
			// the failed call.
			if(parsedException is Zentevik.EvvaVex.Public.Exceptions.NotPresentException)
			{
				val = -1;
			}
			else
			{
				throw parsedException;
			}
		}

		return val;
	}

	public string GetName(UInt32 tag)
	{
		Exception parsedException = null;
		bool isLoggingEnabled = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataObjectDictionaryAccess");
		string val = null;
		try
		{
			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectDictionaryAccess.GetName");
			}

			IPMSDataObjectDictionaryAccessRef.getName((int)tag, out val);

		}
		catch(Exception error)
		{
			parsedException = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(error);		
		}
		finally
		{
			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectDictionaryAccess.GetName", parsedException);
			}
		}

		// For an absent tag, val is returned as it stands, which is null unless the COM call
		// assigned it before failing.
		if(parsedException != null && !(parsedException is Zentevik.EvvaVex.Public.Exceptions.NotPresentException))
		{
			throw parsedException;
		}

		return val;
	}

	public int GetPMSRepresentation(UInt32 tag)
	{
		Exception parsedException = null;
		bool isLoggingEnabled = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataObjectDictionaryAccess");
		int val = -1;
		try
		{
			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectDictionaryAccess.GetPMSRepresentation");
			}

			IPMSDataObjectDictionaryAccessRef.getPMSRepresentation((int)tag, out val);

		}
		catch(Exception error)
		{
			parsedException = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(error);		
		}
		finally
		{
			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectDictionaryAccess.GetPMSRepresentation", parsedException);
			}
		}

		if(parsedException != null)
		{
			// Same rule as the DICOM representation: an absent tag yields -1, and every other
			// failure propagates.
			if(parsedException is Zentevik.EvvaVex.Public.Exceptions.NotPresentException)
			{
				val = -1;
			}
			else
			{
				throw parsedException;
			}
		}

		return val;
	}

	public IDataObjectTypeDefinition ObjectTypeDefinition
	{
		get 
		{ 
			Exception parsedException = null;
			bool isLoggingEnabled = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataObjectDictionaryAccess");
			IntPtr valresPointer = IntPtr.Zero;
			IDataObjectTypeDefinition val = null;
			try
			{
				if(isLoggingEnabled)
				{
					Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectDictionaryAccess.ObjectTypeDefinition");
				}

				// Takes no tag, because the type definition describes the whole object rather than
				// one attribute.
				IPMSDataObjectDictionaryAccessRef.getObjectTypeDefinition(ref Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.IPMSDataObjectTypeDefinitionGuid, out valresPointer);
				val = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.PureDotnetWrapperFactory.GetPureDotnetWrapperFor(valresPointer, "CPMSDataObjectTypeDefinition") as IDataObjectTypeDefinition;
			}
			catch(Exception error)
			{
				parsedException = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(error);		
			}
			finally
			{
				if(isLoggingEnabled)
				{
					Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectDictionaryAccess.ObjectTypeDefinition", parsedException);
				}
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.Release(valresPointer);
			}

			// As with attribute definitions, an absent type definition yields null rather than an
			// exception.
			if(parsedException != null && !(parsedException is Zentevik.EvvaVex.Public.Exceptions.NotPresentException))
			{
				throw parsedException;
			}

			return val;
		}
	}
}

}
