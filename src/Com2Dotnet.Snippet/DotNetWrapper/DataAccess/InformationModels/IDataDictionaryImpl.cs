/*
 * Adapts a COM data-dictionary object to the .NET IDataDictionary interface by forwarding each
 * member to the IPMSDataDictionary view of the object given to the constructor. Each member that
 * calls COM follows one sequence: optional entry logging, the COM call, translation of any
 * exception through ComUtils.ParseException, exit logging with that exception, release of any
 * returned interface pointer, and a rethrow only after the finally block. Calls that return a raw
 * pointer ask for a specific interface by GUID and hand the pointer to PureDotnetWrapperFactory to
 * build the .NET wrapper. GetObjectTypeDefinition and the uint indexer return null when the
 * translated error is a NotPresentException.
 */
using System;
using System.Collections;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.InformationModels
{
	internal class IDataDictionaryImpl : IDataDictionary
	{
		/// <summary>
		/// Raw object from the constructor, kept untyped and cast to the COM interface only when
		/// first used.
		/// </summary>
		private object comExternObject;
		/// <summary>
		/// Cache for the cast; if the object does not implement IPMSDataDictionary this stays null
		/// and the cast is retried on every access.
		/// </summary>
		private IPMSDataDictionary innerAsDataDictionary;
		public IDataDictionaryImpl(object passedObject)
		{
			comExternObject=passedObject;
		}
		/// <summary>
		/// Lazy cast; a null result makes each COM call fail inside its member's try, so the
		/// failure goes through ParseException like any other error.
		/// </summary>
		private IPMSDataDictionary IPMSDataDictionaryRef
		{
			get
			{
				 if (innerAsDataDictionary == null)
					innerAsDataDictionary = comExternObject as IPMSDataDictionary;
				 return innerAsDataDictionary;
			}
		}
		#region IDataDictionary Members

		/// <summary>
		/// Looks up one object type by name and returns a wrapper for it, or null when the
		/// translated error is a NotPresentException.
		/// </summary>
		IDataObjectTypeDefinition IDataDictionary.GetObjectTypeDefinition(string objectType)
		{
			IDataObjectTypeDefinition returnV = null;
			// Starts at Zero so the finally block has a defined value to release when the COM call
			// throws before filling it.
			System.IntPtr p_inter = System.IntPtr.Zero;
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IDataDictionary");
			try
			{
				if (logging) 
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.GetObjectTypeDefinition");
				IPMSDataDictionaryRef.getObjectTypeDefinition(objectType,ref ComUtils.IPMSDataObjectTypeDefinitionGuid,out p_inter);
				// The wrapper is built while this method still holds p_inter; the finally block
				// then releases this method's reference.
				returnV= PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p_inter,"CPMSDataObjectTypeDefinition") as IDataObjectTypeDefinition;
			}
			catch (Exception ex)
			{
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) 
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.GetObjectTypeDefinition",exception);
				// Runs on both success and failure, after the exit log has recorded any exception.
				ComUtils.Release(p_inter);
			}
			// A missing type gives null instead of an exception; any other translated error is
			// rethrown after logging has finished.
			if ((exception!=null)&&!(exception is NotPresentException) ) 
				throw exception;
			return returnV;
		}

		bool IDataDictionary.HasObjectTypeDefinition(string objectType)
		{
			int returnV = 0;
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IDataDictionary");
			try
			{
				if (logging) 
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.HasObjectTypeDefinition");
				IPMSDataDictionaryRef.hasObjectTypeDefinition(objectType,out returnV);
			}
			catch (Exception ex)
			{
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) 
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.HasObjectTypeDefinition",exception);
			}
			if (exception!=null) 
				throw exception;
			// COM returns an int flag, so any nonzero value, such as 1 or -1, counts as true.
			return returnV!=0;
		}

		bool IDataDictionary.HasAttributeDefinition(uint tag)
		{
			int returnV = 0;
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IDataDictionary");
			try
			{
				if (logging) 
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.HasAttributeDefinition");
				// The uint tag is cast to int with its 32 bits kept in the default unchecked
				// context, so 0x80000000 reaches COM as int.MinValue.
				IPMSDataDictionaryRef.hasAttributeDefinition((int) tag,out returnV);
			}
			catch (Exception ex)
			{
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) 
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.HasAttributeDefinition",exception);
			}
			if (exception!=null) 
				throw exception;
			return returnV!=0;
		}

		/// <summary>
		/// This and the next two properties each call getDataDictionaryId and return one of its
		/// three outputs, so reading all three makes three COM calls.
		/// </summary>
		string IDataDictionary.DataDictionaryIdVersion
		{
			get 
			{
				Exception exception = null;
				string version = "";
				string partition = "";
				string modality = "";
				bool logging = ComUtils.EntryExitLogging("IDataDictionary");
				try
				{
					if (logging) 
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.DataDictionaryIdVersion");
  					IPMSDataDictionaryRef.getDataDictionaryId(out version,out partition, out modality);
				}
				catch (Exception ex)
				{
					exception = ComUtils.ParseException(ex);
				}
				finally
				{
					if (logging) 
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.DataDictionaryIdVersion",exception);
				}
				if (exception!=null) 
					throw exception;
				return version;
			}
		}

		/// <summary>
		/// The issuer is taken from the second output, named partition here.
		/// </summary>
		string IDataDictionary.DataDictionaryIdIssuer
		{
			get 
			{
				Exception exception = null;
				string version = "";
				string partition = "";
				string modality = "";
				bool logging = ComUtils.EntryExitLogging("IDataDictionary");
				try
				{
					if (logging) 
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.DataDictionaryIdIssuer");
  					IPMSDataDictionaryRef.getDataDictionaryId(out version,out partition, out modality);
				}
				catch (Exception ex)
				{
					exception = ComUtils.ParseException(ex);
				}
				finally
				{
					if (logging) 
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.DataDictionaryIdIssuer",exception);
				}
				if (exception!=null) 
					throw exception;
				return partition;
			}
		}

		string IDataDictionary.DataDictionaryIdModality
		{
			get 
			{
				Exception exception = null;
				string version = "";
				string partition = "";
				string modality = "";
				bool logging = ComUtils.EntryExitLogging("IDataDictionary");
				try
				{
					if (logging) 
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.DataDictionaryIdModality");
					IPMSDataDictionaryRef.getDataDictionaryId(out version,out partition, out modality);
				}
				catch (Exception ex)
				{
					exception = ComUtils.ParseException(ex);
				}
				finally
				{
					if (logging) 
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.DataDictionaryIdModality",exception);
				}
				if (exception!=null) 
					throw exception;
				return modality;
			}
		}

		/// <summary>
		/// The collection pointer is requested by the ordered-collection GUID and wrapped as an
		/// IList.
		/// </summary>
		IList IDataDictionary.AllAttributeDefinitions
		{
			get 
			{
				Exception exception = null;
				IList returnV = null;
				System.IntPtr p_inter = System.IntPtr.Zero;
				bool logging = ComUtils.EntryExitLogging("IDataDictionary");
				try
				{
					if (logging) 
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.AllAttributeDefinitions");
					IPMSDataDictionaryRef.getAllAttributeDefinitions(ref ComUtils.IPMSOrderedCollectionGuid,out p_inter);
					returnV= PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p_inter,"CPMSOrderedCollection") as IList; 
				}
				catch (Exception ex)
				{
					exception = ComUtils.ParseException(ex);
				}
				finally
				{
					if (logging) 
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.AllAttributeDefinitions",exception);
					ComUtils.Release(p_inter);
				}
				if (exception!=null) 
					throw exception;
				return returnV;
			}
		}

		#endregion

		#region IDataDictionary Members

		/// <summary>
		/// Checks HasAttributeDefinition first and returns null for an unknown tag, so a found tag
		/// costs two COM calls, each logged separately; any exception from that check,
		/// NotPresentException included, is thrown unfiltered.
		/// </summary>
		public IDataAttributeDefinition this[uint index]
		{
			get
			{
				if(!(this as IDataDictionary).HasAttributeDefinition(index)) return null;
				
				Exception exception = null;
				IDataAttributeDefinition returnV = null;
				System.IntPtr p_inter = System.IntPtr.Zero;
				bool logging = ComUtils.EntryExitLogging("IDataDictionary");
				try
				{
					if (logging) 
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.AttributeDefinition");
					// Same unchecked uint-to-int cast as in HasAttributeDefinition, so both calls
					// see the same tag value.
					IPMSDataDictionaryRef.getAttributeDefinition((int) index,ref ComUtils.IPMSDataAttributeDefinitionGuid,out p_inter);
  					returnV = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p_inter,"CPMSDataAttributeDefinition") as IDataAttributeDefinition; 
				}
				catch (Exception ex)
				{
					exception = ComUtils.ParseException(ex);
				}
				finally
				{
					if (logging) 
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.AttributeDefinition",exception);
					ComUtils.Release(p_inter);
				}
				// A NotPresentException that arrives after the existence check has passed also
				// yields null.
				if ((exception!=null)&&!(exception is NotPresentException) ) 
					throw exception;
				return returnV;
			}
		}

		#endregion

		#region IDataDictionary Members


		IList IDataDictionary.AllObjectTypeDefinitions
		{
			get 
			{
				Exception exception = null;
				IList returnV = null;
				System.IntPtr p_inter = System.IntPtr.Zero;
				bool logging = ComUtils.EntryExitLogging("IDataDictionary");
				try
				{
					if (logging) 
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.AllObjectTypeDefinitions");
					IPMSDataDictionaryRef.getAllObjectTypeDefinitions(ref ComUtils.IPMSOrderedCollectionGuid,out p_inter);
 					returnV= PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p_inter,"CPMSOrderedCollection") as IList;
				}
				catch (Exception ex)
				{
					exception = ComUtils.ParseException(ex);
				}
				finally
				{
					if (logging) 
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataDictionary.AllObjectTypeDefinitions",exception);
					ComUtils.Release(p_inter);
				}
				if (exception!=null) 
					throw exception;
				return returnV;
			}
		}

		#endregion

		#region IDataDictionary Members


		/// <summary>
		/// Delegates to the indexer so both ways of reading an attribute definition share the
		/// existence check and the null result.
		/// </summary>
		IDataAttributeDefinition IDataDictionary.get_AttributeDefinition(uint index)
		{
			return this[index];
		}

		#endregion
	}
}
