/*
 * Extends the data-dictionary wrapper with lookups of nested object type definitions on the same
 * COM object, which is passed to the base constructor and kept here as well. A lazily cast
 * reference to IPMSGetNestedObjectTypeDefinition serves three members. One returns all definitions
 * as a wrapped ordered collection. One returns a single definition by object type, yielding null
 * instead of an error when the parsed failure is a NotPresentException. One reports presence as a
 * bool from the integer COM flag. Each member logs entry and exit when enabled, converts
 * exceptions with ComUtils.ParseException and rethrows after the exit log.
 */
using System;
using System.Collections;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.InformationModels
{
	internal class IGetNestedObjectTypeDefinitionImpl : IDataDictionaryImpl, IGetNestedObjectTypeDefinition
	{
		/// <summary>
		/// This is the same object handed to the base constructor, kept here as the source of the
		/// lazy cast below.
		/// </summary>
		private object comExternObject;

		private IPMSGetNestedObjectTypeDefinition innerAsNestedObjectTypeDefinition;
		private IPMSGetNestedObjectTypeDefinition IPMSGetNestedObjectTypeDefinitionRef
		{
			get
			{
				// The cast result is cached. If the cast yields null, the null check fails again
				// on the next access and the cast is retried each time.
				if (this.innerAsNestedObjectTypeDefinition == null)
				{
					this.innerAsNestedObjectTypeDefinition = this.comExternObject as IPMSGetNestedObjectTypeDefinition;
				}
				return this.innerAsNestedObjectTypeDefinition;
			}
		}

        public IGetNestedObjectTypeDefinitionImpl(object passedObject)
            : base(passedObject)
	    {
            this.comExternObject = passedObject;
	    }

        IList IGetNestedObjectTypeDefinition.AllNestedObjectTypeDefinitions
		{
            get
            {
                Exception ex = null;
                IList iList = null;
                IntPtr orderedCollectionPtr = IntPtr.Zero;
                bool entryExitLogging = ComUtils.EntryExitLogging("IGetNestedObjectTypeDefinition");
                try
                {
                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IGetNestedObjectTypeDefinition.AllNestedObjectTypeDefinitions");

                    // The collection is requested by the ordered-collection GUID and returned as a
                    // raw pointer through the out argument.
                    this.IPMSGetNestedObjectTypeDefinitionRef.getAllNestedObjectTypeDefinitions(ref ComUtils.IPMSOrderedCollectionGuid, out orderedCollectionPtr);
                    iList = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(orderedCollectionPtr, "CPMSOrderedCollection") as IList;
                }
                catch (Exception ee)
                {
                    ex = ComUtils.ParseException(ee);
                }
                finally
                {
                    if (entryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IGetNestedObjectTypeDefinition.AllNestedObjectTypeDefinitions", ex);
                    // The raw pointer is released after wrapping, and also on failure, when it may
                    // still be IntPtr.Zero.
                    ComUtils.Release(orderedCollectionPtr);
                }
                if (ex != null)
                    throw ex;
                return iList;  
            }
        }

        IDataObjectTypeDefinition IGetNestedObjectTypeDefinition.GetNestedObjectTypeDefinition(string objectType)
		{
            IDataObjectTypeDefinition iDataObjectTypeDefinition = null;
            IntPtr pUnkNestedObjectTypeDefinition = IntPtr.Zero;
            Exception ex = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IGetNestedObjectTypeDefinition");
            try
            {
                if (entryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IGetNestedObjectTypeDefinition.GetNestedObjectTypeDefinition");

                // objectType is passed to the COM call unchanged; no validation happens on the
                // .NET side.
                this.IPMSGetNestedObjectTypeDefinitionRef.getNestedObjectTypeDefinition(objectType, ref ComUtils.IPMSDataObjectTypeDefinitionGuid, out pUnkNestedObjectTypeDefinition);
                iDataObjectTypeDefinition = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pUnkNestedObjectTypeDefinition, "CPMSDataObjectTypeDefinition") as IDataObjectTypeDefinition;
            }
            catch (Exception ee)
            {
                ex = ComUtils.ParseException(ee);
            }
            finally
            {
                if (entryExitLogging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IGetNestedObjectTypeDefinition.GetNestedObjectTypeDefinition", ex);
                ComUtils.Release(pUnkNestedObjectTypeDefinition);
            }
            // A NotPresentException is swallowed, although LogExit above has already recorded it.
            // The method then returns the initial null, because the wrapper assignment never ran.
            // For example, an objectType unknown to the COM object, reported as
            // NotPresentException, gives null rather than an exception.
            if (ex != null && !(ex is NotPresentException))
                throw ex;
            return iDataObjectTypeDefinition;  
        }

        bool IGetNestedObjectTypeDefinition.HasNestedObjectTypeDefinition(string objectType)
        {
			// The COM side reports presence as an integer flag, which the return statement
			// converts to bool.
			int bPresent = 0;
			Exception ex = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IGetNestedObjectTypeDefinition");
			try
			{
				if (entryExitLogging)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IGetNestedObjectTypeDefinition.HasNestedObjectTypeDefinition");

				this.IPMSGetNestedObjectTypeDefinitionRef.hasNestedObjectTypeDefinition(objectType, out bPresent);
			}
			catch (Exception ee)
			{
				ex = ComUtils.ParseException(ee);
			}
			finally
			{
				if (entryExitLogging)
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IGetNestedObjectTypeDefinition.HasNestedObjectTypeDefinition", ex);
			}
			if (ex != null)
				throw ex;
			// Any nonzero value counts as present, so both 1 and -1 give true.
			return (bPresent != 0);  		
		}
	}
}
