/*
 * Exposes a wrapped .NET object through the IPMSDataObjectTypeDefinition COM-style interface by
 * forwarding each call to the IDataObjectTypeDefinition it is expected to implement. Every method
 * follows the same path. It presets the out value and logs entry if enabled. It checks that the
 * inner object supports the interface and calls the matching member. It then converts the result
 * into a COM shape: bools become 1 or 0, and objects become interface pointers through
 * ComUtils.returnPureAsRequestedCOMInterface. Any exception is converted by
 * ComUtils.ParseException and logged at exit before it is rethrown. The only shared state is the
 * wrapped object, set once by the constructor.
 */
using System;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.InformationModels
{ 	
	internal class IPMSDataObjectTypeDefinitionImpl : Ipms.DataAccess.InformationModels.IPMSDataObjectTypeDefinition
	{
		/// <summary>
		/// Assigned only by the constructor and never replaced, so every call on this wrapper
		/// targets the same inner object.
		/// </summary>
		private object pureInnerObject = null;

		public IPMSDataObjectTypeDefinitionImpl(object passedObject)
		{
			pureInnerObject = passedObject;
		}
		
		/// <summary>
		/// Re-casts with 'as' on every access, so it yields null instead of throwing when the
		/// wrapped object lacks IDataObjectTypeDefinition; each method reads it once for the check
		/// and again for the call.
		/// </summary>
		private IDataObjectTypeDefinition IDataObjectTypeDefinitionRef
		{
		  get { return pureInnerObject as IDataObjectTypeDefinition; }
		}
		
		/// <summary>
		/// Reports the mandatoriness value for one attribute tag, passing the inner integer result
		/// through unchanged.
		/// </summary>
		void Ipms.DataAccess.InformationModels.IPMSDataObjectTypeDefinition.getMandatoriness(int dataAttributeTag, out int pbResult)
		{
			
			// Preset so the out value is a defined 0 when a failure happens before the inner
			// result is assigned.
			pbResult = 0;
			Exception ipmsException = null;
			
			// Read once into a local with the interface name as the key, so entry and exit logging
			// within this call are both on or both off.
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectTypeDefinition");
		
			try {
				try {
					if (entryExitLogging)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name , "IPMSDataObjectTypeDefinition.getMandatoriness");
					}
						
					if (IDataObjectTypeDefinitionRef != null)  //Check the pure Object
					{
						// The signed tag is reinterpreted as unsigned; in the default unchecked
						// context -1 becomes 4294967295, and non-negative tags pass through
						// unchanged.
						pbResult = IDataObjectTypeDefinitionRef.GetMandatoriness((UInt32)dataAttributeTag);
					}
					else
					{
						// Raised inside the try so the missing-interface case goes through
						// ParseException and the exit log like any other failure.
						throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectTypeDefinitionRef or IPMSDataObjectTypeDefinitionRef");
					}

				}
				catch (Exception e){
					// The failure is only recorded here, not rethrown, so the exit log in the
					// finally block can include the converted exception before it propagates.
					ipmsException = ComUtils.ParseException(e);
				}
			}
			finally
			{
				if(entryExitLogging)	
				{				
					ComUtils.LogExit(GetType().Assembly.FullName,
													 GetType().Name,
													 "IPMSDataObjectTypeDefinition.getMandatoriness",
													 ipmsException);
				}
			}
			
			// Rethrown after the finally block, so the exit is already logged; callers see the
			// ParseException result, not the original exception.
			if (ipmsException != null)
				throw ipmsException;
			
		}//END GETMANDATORINESS
		
		/// <summary>
		/// Answers whether the attribute tag is queryable, encoding true as 1 and false as 0;
		/// otherwise follows the same path as getMandatoriness, including the unsigned cast of the
		/// tag.
		/// </summary>
		void Ipms.DataAccess.InformationModels.IPMSDataObjectTypeDefinition.getQueryable(int dataAttributeTag, out int pbResult)
		{
			
			pbResult = 0;
			Exception ipmsException = null;
			
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectTypeDefinition");
		
			try {
				try {
					if (entryExitLogging)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name , "IPMSDataObjectTypeDefinition.getQueryable");
					}
						
					if (IDataObjectTypeDefinitionRef != null)  //Check the pure Object
					{
						pbResult = IDataObjectTypeDefinitionRef.GetQueryable((UInt32)dataAttributeTag)?1:0;
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectTypeDefinitionRef or IPMSDataObjectTypeDefinitionRef");
					}

				}
				catch (Exception e){
					ipmsException = ComUtils.ParseException(e);
				}
			}
			finally
			{
				if(entryExitLogging)	
				{				
					ComUtils.LogExit(GetType().Assembly.FullName,
													 GetType().Name,
													 "IPMSDataObjectTypeDefinition.getQueryable",
													 ipmsException);
				}
			}
			
			if (ipmsException != null)
				throw ipmsException;
			
		}//END GETQUERYABLE
		
		/// <summary>
		/// Returns the attribute definitions as an interface pointer; the caller's riid is not
		/// used, because the pointer is requested for ComUtils.IPMSOrderedCollectionGuid instead.
		/// </summary>
		void Ipms.DataAccess.InformationModels.IPMSDataObjectTypeDefinition.getAttributeDefinitions(ref Guid riid, out System.IntPtr ppIOrderedCollection)
		{
						
			ppIOrderedCollection = System.IntPtr.Zero;
			Exception ipmsException = null;
			
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectTypeDefinition");
			
			try {
				try {
					if (entryExitLogging) 
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectTypeDefinition.getAttributeDefinitions");
					}
						
					object returnValue = null;
					
					if (IDataObjectTypeDefinitionRef != null) //Check the pure Object
					{
						returnValue = IDataObjectTypeDefinitionRef.AttributeDefinitions;
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectTypeDefinitionRef or IPMSDataObjectTypeDefinitionRef");
					}

					// The conversion runs inside the try, so a failure while producing the pointer
					// is caught, logged and rethrown like a failure in the inner call;
					// ppIOrderedCollection stays IntPtr.Zero unless this call assigns it.
					ComUtils.returnPureAsRequestedCOMInterface(returnValue, ComUtils.IPMSOrderedCollectionGuid, ref ppIOrderedCollection);
								 
				}
				catch (Exception e)
				{
					ipmsException = ComUtils.ParseException(e);
				}
			}
			finally
			{
				if(entryExitLogging)	
				{				
					ComUtils.LogExit(GetType().Assembly.FullName,
													 GetType().Name,
													 "IPMSDataObjectTypeDefinition.getAttributeDefinitions",
													 ipmsException);
				}
			}
			
			if (ipmsException != null)
				throw ipmsException;
			
			}//END GETATTRIBUTEDEFINITIONS

		/// <summary>
		/// Tests whether a definition exists for the tag, with the same unsigned cast as
		/// getMandatoriness and the same 1 or 0 encoding as getQueryable.
		/// </summary>
		void Ipms.DataAccess.InformationModels.IPMSDataObjectTypeDefinition.hasAttributeDefinition(int dataAttributeTag, out int pbResult)
		{
			
			pbResult = 0;
			Exception ipmsException = null;
			
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectTypeDefinition");
		
			try {
				try {
					if (entryExitLogging)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name , "IPMSDataObjectTypeDefinition.hasAttributeDefinition");
					}
						
					if (IDataObjectTypeDefinitionRef != null)  //Check the pure Object
					{
						pbResult = IDataObjectTypeDefinitionRef.HasAttributeDefinition((UInt32)dataAttributeTag)?1:0;
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectTypeDefinitionRef or IPMSDataObjectTypeDefinitionRef");
					}

				}
				catch (Exception e){
					ipmsException = ComUtils.ParseException(e);
				}
			}
			finally
			{
				if(entryExitLogging)	
				{				
					ComUtils.LogExit(GetType().Assembly.FullName,
													 GetType().Name,
													 "IPMSDataObjectTypeDefinition.hasAttributeDefinition",
													 ipmsException);
				}
			}
			
			if (ipmsException != null)
				throw ipmsException;
			
		}//END HASATTRIBUTEDEFINITION
		
		/// <summary>
		/// Returns the Super definition as an interface pointer for the interface the caller names
		/// in riid.
		/// </summary>
		void Ipms.DataAccess.InformationModels.IPMSDataObjectTypeDefinition.getSuper(ref Guid riid, out System.IntPtr ppIDataObjectTypeDefinition)
		{
						
			ppIDataObjectTypeDefinition = System.IntPtr.Zero;
			Exception ipmsException = null;
			
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectTypeDefinition");
			
			try {
				try {
					if (entryExitLogging) 
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectTypeDefinition.getSuper");
					}
						
					object returnValue = null;
					
					if (IDataObjectTypeDefinitionRef != null) //Check the pure Object
					{
						returnValue = IDataObjectTypeDefinitionRef.Super;
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectTypeDefinitionRef or IPMSDataObjectTypeDefinitionRef");
					}

					// Unlike getAttributeDefinitions and getChildren, the caller's riid is passed
					// through to the conversion here.
					ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataObjectTypeDefinition);
				}
				catch (Exception e)
				{
					ipmsException = ComUtils.ParseException(e);
				}
			}
			finally
			{
				if(entryExitLogging)	
				{				
					ComUtils.LogExit(GetType().Assembly.FullName,
													 GetType().Name,
													 "IPMSDataObjectTypeDefinition.getSuper",
													 ipmsException);
				}
			}
			
			if (ipmsException != null)
				throw ipmsException;
			
			}//END GETSUPER

		/// <summary>
		/// Mirrors getAttributeDefinitions for Children: the pointer is requested as
		/// ComUtils.IPMSOrderedCollectionGuid whatever riid the caller passes.
		/// </summary>
		void Ipms.DataAccess.InformationModels.IPMSDataObjectTypeDefinition.getChildren(ref Guid riid, out System.IntPtr ppIOrderedCollection)
		{
						
			ppIOrderedCollection = System.IntPtr.Zero;
			Exception ipmsException = null;
			
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectTypeDefinition");
			
			try {
				try {
					if (entryExitLogging) 
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectTypeDefinition.getChildren");
					}
						
					object returnValue = null;
					
					if (IDataObjectTypeDefinitionRef != null) //Check the pure Object
					{
						returnValue = IDataObjectTypeDefinitionRef.Children;
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectTypeDefinitionRef or IPMSDataObjectTypeDefinitionRef");
					}

					ComUtils.returnPureAsRequestedCOMInterface(returnValue, ComUtils.IPMSOrderedCollectionGuid, ref ppIOrderedCollection);
								 
				}
				catch (Exception e)
				{
					ipmsException = ComUtils.ParseException(e);
				}
			}
			finally
			{
				if(entryExitLogging)	
				{				
					ComUtils.LogExit(GetType().Assembly.FullName,
													 GetType().Name,
													 "IPMSDataObjectTypeDefinition.getChildren",
													 ipmsException);
				}
			}
			
			if (ipmsException != null)
				throw ipmsException;
			
			}//END GETCHILDREN
			
			/// <summary>
			/// Same shape as getSuper but reads Parent; a null Parent is handed to the conversion
			/// as is, with no separate not-found signal.
			/// </summary>
			void Ipms.DataAccess.InformationModels.IPMSDataObjectTypeDefinition.getParent(ref Guid riid, out System.IntPtr ppIDataObjectTypeDefinition)
		{
						
			ppIDataObjectTypeDefinition = System.IntPtr.Zero;
			Exception ipmsException = null;
			
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectTypeDefinition");
			
			try {
				try {
					if (entryExitLogging) 
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectTypeDefinition.getParent");
					}
						
					object returnValue = null;
					
					if (IDataObjectTypeDefinitionRef != null) //Check the pure Object
					{
						returnValue = IDataObjectTypeDefinitionRef.Parent;
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectTypeDefinitionRef or IPMSDataObjectTypeDefinitionRef");
					}

					ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataObjectTypeDefinition);
				}
				catch (Exception e)
				{
					ipmsException = ComUtils.ParseException(e);
				}
			}
			finally
			{
				if(entryExitLogging)	
				{				
					ComUtils.LogExit(GetType().Assembly.FullName,
													 GetType().Name,
													 "IPMSDataObjectTypeDefinition.getParent",
													 ipmsException);
				}
			}
			
			if (ipmsException != null)
				throw ipmsException;
			
			}//END GETPARENT

		/// <summary>
		/// Returns the type name as a string; the out value stays null if the interface check or
		/// the property read fails.
		/// </summary>
		void Ipms.DataAccess.InformationModels.IPMSDataObjectTypeDefinition.getName(out System.String pObjectType)
		{
			
			pObjectType = null;
			Exception ipmsException = null;
			
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectTypeDefinition");
		
			try {
				try {
					if (entryExitLogging)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name , "IPMSDataObjectTypeDefinition.getName");
					}
						
					if (IDataObjectTypeDefinitionRef != null)  //Check the pure Object
					{
						pObjectType = IDataObjectTypeDefinitionRef.Name;
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectTypeDefinitionRef or IPMSDataObjectTypeDefinitionRef");
					}

				}
				catch (Exception e){
					ipmsException = ComUtils.ParseException(e);
				}
			}
			finally
			{
				if(entryExitLogging)	
				{				
					ComUtils.LogExit(GetType().Assembly.FullName,
													 GetType().Name,
													 "IPMSDataObjectTypeDefinition.getName",
													 ipmsException);
				}
			}
			
			if (ipmsException != null)
				throw ipmsException;
			
		}//END GETNAME

	}//End IPMSDataObjectTypeDefinitionImpl
	}//End namespace
