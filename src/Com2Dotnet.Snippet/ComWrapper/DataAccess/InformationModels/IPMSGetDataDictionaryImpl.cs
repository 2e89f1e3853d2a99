/*
 * Exposes a wrapped .NET object through the IPMSGetDataDictionary COM-style interface, forwarding
 * both calls to the IGetDataDictionary it is expected to implement. Each call logs entry and exit
 * when enabled. A missing interface or any thrown exception is turned into the ParseException
 * result, logged at exit and rethrown afterwards.
 */
using System;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.InformationModels
{ 	
	internal class IPMSGetDataDictionaryImpl : Ipms.DataAccess.InformationModels.IPMSGetDataDictionary
	{
		private object pureInnerObject = null;

		public IPMSGetDataDictionaryImpl(object passedObject)
		{
			pureInnerObject = passedObject;
		}
		
		/// <summary>
		/// Null when the wrapped object lacks IGetDataDictionary, which sends every call into the
		/// FailException branch.
		/// </summary>
		private IGetDataDictionary IGetDataDictionaryRef
		{
		  get { return pureInnerObject as IGetDataDictionary; }
		}
		
		/// <summary>
		/// ppIDataDictionary is a ref parameter, but any incoming value is discarded: it is cleared
		/// to Zero before the dictionary is converted to the interface the caller requested in
		/// riid.
		/// </summary>
		void Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDictionary(ref Guid riid, ref System.IntPtr ppIDataDictionary)
		{
						
			ppIDataDictionary = System.IntPtr.Zero;
			Exception ipmsException = null;
			
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
			
			try {
				try {
					if (entryExitLogging) 
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");
					}
						
					object returnValue = null;
					
					if (IGetDataDictionaryRef != null) //Check the pure Object
					{
						returnValue = IGetDataDictionaryRef.Dictionary;
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
					}

					ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataDictionary);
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
													 "IPMSGetDataDictionary.getDictionary",
													 ipmsException);
				}
			}
			
			if (ipmsException != null)
				throw ipmsException;
			
			}//END GETDICTIONARY
			
			void Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDataDictionaryId(out System.String pbstrVersion,
				out System.String pbstrIssuer,
				out System.String pbstrModality)
		{
			
			// All three outputs start as null, so any that are not read before a failure still
			// have a defined value.
			pbstrModality = pbstrIssuer = pbstrVersion = null;
			Exception ipmsException = null;
			
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
		
			try {
				try {
					if (entryExitLogging)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name , "IPMSGetDataDictionary.getDataDictionaryId");
					}
						
					if (IGetDataDictionaryRef != null)  //Check the pure Object
					{
						// Read in order version, issuer, modality; if a later read throws, earlier
						// outputs keep their values and the rest stay null. The exception is still
						// rethrown after the exit log.
						pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
						pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
						pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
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
													 "IPMSGetDataDictionary.getDataDictionaryId",
													 ipmsException);
				}
			}
			
			if (ipmsException != null)
				throw ipmsException;
			
		}//END GETDATADICTIONARYID

	}//End IPMSGetDataDictionaryImpl
	}//End namespace
