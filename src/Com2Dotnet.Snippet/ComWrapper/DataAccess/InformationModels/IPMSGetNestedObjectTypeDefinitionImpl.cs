/*
 * Exposes a wrapped .NET object through the IPMSGetNestedObjectTypeDefinition COM-style interface,
 * forwarding to IGetNestedObjectTypeDefinition from the private interfaces namespace. The
 * existence check returns 1 or 0, and the collection and lookup calls return interface pointers
 * for the caller-requested riid. The lookup tracks a not-found state separately from exceptions. A
 * null result is not logged as an error and is reported only after the exit log, through
 * ComUtils.ThrowNotPresentCOMException.
 */
using System;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.InformationModels
{ 	
	internal class IPMSGetNestedObjectTypeDefinitionImpl : Ipms.DataAccess.InformationModels.IPMSGetNestedObjectTypeDefinition
	{
		private object pureInnerObject = null;

		public IPMSGetNestedObjectTypeDefinitionImpl(object passedObject)
		{
			pureInnerObject = passedObject;
		}
		
		/// <summary>
		/// Re-evaluated with 'as' on each access; null means the wrapped object lacks the interface
		/// and leads to the FailException branch.
		/// </summary>
		private IGetNestedObjectTypeDefinition IGetNestedObjectTypeDefinitionRef
		{
		  get { return pureInnerObject as IGetNestedObjectTypeDefinition; }
		}
		
		/// <summary>
		/// The type name string is handed to the inner check unchanged; a true answer is returned
		/// as 1 and false as 0.
		/// </summary>
		void Ipms.DataAccess.InformationModels.IPMSGetNestedObjectTypeDefinition.hasNestedObjectTypeDefinition(System.String dataObjectType, out int pbResult)
		{
			
			pbResult = 0;
			Exception ipmsException = null;
			
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSGetNestedObjectTypeDefinition");
		
			try {
				try {
					if (entryExitLogging)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name , "IPMSGetNestedObjectTypeDefinition.hasNestedObjectTypeDefinition");
					}
						
					if (IGetNestedObjectTypeDefinitionRef != null)  //Check the pure Object
					{
						pbResult = IGetNestedObjectTypeDefinitionRef.HasNestedObjectTypeDefinition(dataObjectType)?1:0;
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetNestedObjectTypeDefinitionRef or IPMSGetNestedObjectTypeDefinition");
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
													 "IPMSGetNestedObjectTypeDefinition.hasNestedObjectTypeDefinition",
													 ipmsException);
				}
			}
			
			if (ipmsException != null)
				throw ipmsException;
			
		}//END HASNESTEDOBJECTTYPEDEFINITION
		
		/// <summary>
		/// Unlike the ordered-collection getters in the type-definition wrapper, this one passes
		/// the caller's riid through to the conversion.
		/// </summary>
		void Ipms.DataAccess.InformationModels.IPMSGetNestedObjectTypeDefinition.getAllNestedObjectTypeDefinitions(ref Guid riid, out System.IntPtr ppIOrderedCollection)
		{
						
			ppIOrderedCollection = System.IntPtr.Zero;
			Exception ipmsException = null;
			
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSGetNestedObjectTypeDefinition");
			
			try {
				try {
					if (entryExitLogging) 
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetNestedObjectTypeDefinition.getAllNestedObjectTypeDefinitions");
					}
						
					object returnValue = null;
					
					if (IGetNestedObjectTypeDefinitionRef != null) //Check the pure Object
					{
						returnValue = IGetNestedObjectTypeDefinitionRef.AllNestedObjectTypeDefinitions;
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetNestedObjectTypeDefinitionRef or IPMSGetNestedObjectTypeDefinition");
					}

					ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIOrderedCollection);
								 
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
													 "IPMSGetNestedObjectTypeDefinition.getAllNestedObjectTypeDefinitions",
													 ipmsException);
				}
			}
			
			if (ipmsException != null)
				throw ipmsException;
			
			}//END GETALLNESTEDOBJECTTYPEDEFINITIONS
			
			void Ipms.DataAccess.InformationModels.IPMSGetNestedObjectTypeDefinition.getNestedObjectTypeDefinition(System.String objectType, ref Guid riid, out System.IntPtr ppIDataObjectTypeDefinition)
		{
						
			ppIDataObjectTypeDefinition = System.IntPtr.Zero;
			Exception ipmsException = null;
			// Kept separate from ipmsException because a missing definition is not an exception
			// here: the exit log records no error, and the not-present call is made only after
			// logging.
			bool ipmsNotFound = false;
			
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSGetNestedObjectTypeDefinition");
			
			try {
				try {
					if (entryExitLogging) 
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetNestedObjectTypeDefinition.getNestedObjectTypeDefinition");
					}
						
					object returnValue = null;
					
					if (IGetNestedObjectTypeDefinitionRef != null) //Check the pure Object
					{
						returnValue = IGetNestedObjectTypeDefinitionRef.GetNestedObjectTypeDefinition(objectType);
	                    // A null lookup result marks not-found but still flows into the conversion
	                    // below as a null value.
	                    if (returnValue == null)
	                    {
	                        ipmsNotFound = true;
	                    }
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetNestedObjectTypeDefinitionRef or IPMSGetNestedObjectTypeDefinition");
					}

					ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataObjectTypeDefinition);
				}
				catch (Exception e)
				{
					ipmsException = ComUtils.ParseException(e);
				    // Cleared so that when any step throws, including the conversion of a null
				    // result, the converted exception is what the caller gets instead of the
				    // not-present path.
				    ipmsNotFound = false;

				}
			}
			finally
			{
	            if (entryExitLogging)	
				{				
					ComUtils.LogExit(GetType().Assembly.FullName,
													 GetType().Name,
													 "IPMSGetNestedObjectTypeDefinition.getNestedObjectTypeDefinition",
													 ipmsException);
				}
			}
			
            // Checked before the exception; the catch clears the flag, so the two cannot both be
            // set and at most one of these paths runs.
            if (ipmsNotFound)
		    {
		        ComUtils.ThrowNotPresentCOMException();
            }

            if (ipmsException != null)
                throw ipmsException;
		}//END GETNESTEDOBJECTTYPEDEFINITION

	}//End IPMSGetNestedObjectTypeDefinitionImpl
	}//End namespace
