/*
 * Adapts a COM object-type definition to the .NET IDataObjectTypeDefinition interface by
 * forwarding each member to the IPMSDataObjectTypeDefinition view of the object given to the
 * constructor. Each member logs entry and exit when enabled, translates exceptions through
 * ComUtils.ParseException and rethrows them only after its finally block has finished. Parent and
 * Super request a type-definition pointer by GUID, and Children and AttributeDefinitions request
 * an ordered-collection pointer; in each case PureDotnetWrapperFactory builds the .NET wrapper
 * before the pointer is released. Unlike the dictionary lookups, no member here turns a
 * NotPresentException into null; every translated error is rethrown.
 */
using System;
using System.Collections;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.InformationModels
{
	internal class IDataObjectTypeDefinitionImpl:IDataObjectTypeDefinition
	{
		/// <summary>
		/// Raw object from the constructor; this wrapper never caches its cast.
		/// </summary>
		private object comExternObject;
		public IDataObjectTypeDefinitionImpl(object passedObject)
		{
			comExternObject=passedObject;
		}
		/// <summary>
		/// Casts on every access; a null result makes the COM call fail inside the caller's try,
		/// where the failure is translated like any other error.
		/// </summary>
		private IPMSDataObjectTypeDefinition IPMSDataObjectTypeDefinitionRef
		{
			get
			{
				return comExternObject as IPMSDataObjectTypeDefinition;
			}
		}
		#region IDataObjectTypeDefinition Members

		/// <summary>
		/// Returns the COM mandatoriness int unchanged; the uint tag is cast to int with its bits
		/// kept in the default unchecked context.
		/// </summary>
		int IDataObjectTypeDefinition.GetMandatoriness(uint tag)
		{
			int returnV = 0;
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IDataObjectTypeDefinition");
			try
			{
				if (logging) 
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObjectTypeDefinition.GetMandatoriness");
				IPMSDataObjectTypeDefinitionRef.getMandatoriness((int) tag,out returnV);
			}
			catch (Exception ex)
			{
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) 
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObjectTypeDefinition.GetMandatoriness",exception);
			}
			if (exception!=null) 
				throw exception;
			return returnV;
		}

		/// <summary>
		/// Any nonzero COM flag counts as true.
		/// </summary>
		bool IDataObjectTypeDefinition.GetQueryable(uint tag)
		{
			int returnV = 0;
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IDataObjectTypeDefinition");
			try
			{
				if (logging) 
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObjectTypeDefinition.GetQueryable");
				IPMSDataObjectTypeDefinitionRef.getQueryable((int) tag,out returnV);
			}
			catch (Exception ex)
			{
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) 
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObjectTypeDefinition.GetQueryable",exception);
			}
			if (exception!=null) 
				throw exception;
			return returnV!=0;
		}

		/// <summary>
		/// Asks this type definition rather than the whole dictionary, so a tag can exist in the
		/// dictionary and still give false here.
		/// </summary>
		bool IDataObjectTypeDefinition.HasAttributeDefinition(uint tag)
		{
			int returnV = 0;
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IDataObjectTypeDefinition");
			try
			{
				if (logging) 
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObjectTypeDefinition.HasAttributeDefinition");
				IPMSDataObjectTypeDefinitionRef.hasAttributeDefinition((int) tag,out returnV);
			}
			catch (Exception ex)
			{
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) 
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObjectTypeDefinition.HasAttributeDefinition",exception);
			}
			if (exception!=null) 
				throw exception;
			return returnV!=0;
		}

		/// <summary>
		/// The empty initial value is overwritten by the out parameter; on failure the method
		/// throws instead of returning it.
		/// </summary>
		string IDataObjectTypeDefinition.Name
		{
			get 
			{
				Exception exception = null;
				string name ="";
				bool logging = ComUtils.EntryExitLogging("IDataObjectTypeDefinition");
				try
				{
					if (logging) 
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObjectTypeDefinition.Name");
					IPMSDataObjectTypeDefinitionRef.getName(out name);
				}
				catch (Exception ex)
				{
					exception = ComUtils.ParseException(ex);
				}
				finally
				{
					if (logging) 
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObjectTypeDefinition.Name",exception);
				}
				if (exception!=null) 
					throw exception;
				return name;
			}
		}

		/// <summary>
		/// Returns the parent type as a wrapper built from a pointer requested by the
		/// type-definition GUID; that pointer is released in finally after wrapping.
		/// </summary>
		IDataObjectTypeDefinition IDataObjectTypeDefinition.Parent
		{
			get 
			{
				Exception exception = null;
				IDataObjectTypeDefinition returnV =null;
				// Starts at Zero so the finally block has a defined value to release when
				// getParent throws.
				System.IntPtr p_inter = System.IntPtr.Zero;
				bool logging = ComUtils.EntryExitLogging("IDataObjectTypeDefinition");
				try
				{
					if (logging) 
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObjectTypeDefinition.Parent");
					IPMSDataObjectTypeDefinitionRef.getParent(ref ComUtils.IPMSDataObjectTypeDefinitionGuid, out p_inter);
					returnV= PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p_inter,"CPMSDataObjectTypeDefinition") as IDataObjectTypeDefinition; 
				}
				catch (Exception ex)
				{
					exception = ComUtils.ParseException(ex);
				}
				finally
				{
					if (logging) 
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObjectTypeDefinition.Parent",exception);
					ComUtils.Release(p_inter);
				}
				// All translated errors, NotPresentException included, are rethrown here.
				if (exception!=null) 
					throw exception;
				return returnV;
			}
		}

		/// <summary>
		/// Wraps the child types' ordered-collection pointer as an IList, then releases this
		/// method's reference in finally.
		/// </summary>
		IList IDataObjectTypeDefinition.Children
		{
			get 
			{
				Exception exception = null;
				IList returnV =null;
				System.IntPtr p_inter = System.IntPtr.Zero;
				bool logging = ComUtils.EntryExitLogging("IDataObjectTypeDefinition");
				try
				{
					if (logging) 
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObjectTypeDefinition.Children");
					IPMSDataObjectTypeDefinitionRef.getChildren(ref ComUtils.IPMSOrderedCollectionGuid, out p_inter); 
					returnV= PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p_inter,"CPMSOrderedCollection") as IList;
				}
				catch (Exception ex)
				{
					exception = ComUtils.ParseException(ex);
				}
				finally
				{
					if (logging) 
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObjectTypeDefinition.Children",exception);
					ComUtils.Release(p_inter);
				}
				if (exception!=null) 
					throw exception;
				return returnV;
			}
		}

		/// <summary>
		/// Same sequence as Parent, but the pointer comes from getSuper.
		/// </summary>
		IDataObjectTypeDefinition IDataObjectTypeDefinition.Super
		{
			get 
			{
				Exception exception = null;
				IDataObjectTypeDefinition returnV =null;
				System.IntPtr p_inter = System.IntPtr.Zero;
				bool logging = ComUtils.EntryExitLogging("IDataObjectTypeDefinition");
				try
				{
					if (logging) 
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObjectTypeDefinition.Super");
					IPMSDataObjectTypeDefinitionRef.getSuper(ref ComUtils.IPMSDataObjectTypeDefinitionGuid, out p_inter);
					returnV= PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p_inter,"CPMSDataObjectTypeDefinition") as IDataObjectTypeDefinition; 
				}
				catch (Exception ex)
				{
					exception = ComUtils.ParseException(ex);
				}
				finally
				{
					if (logging) 
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObjectTypeDefinition.Super",exception);
					ComUtils.Release(p_inter);
				}
				if (exception!=null) 
					throw exception;
				return returnV;
			}
		}

		/// <summary>
		/// Wraps the attribute definitions' ordered-collection pointer as an IList; as in the other
		/// members, a failure is logged at exit and rethrown only after the release.
		/// </summary>
		IList IDataObjectTypeDefinition.AttributeDefinitions
		{
			get 
			{
				Exception exception = null;
				IList returnV =null;
				System.IntPtr p_inter = System.IntPtr.Zero;
				bool logging = ComUtils.EntryExitLogging("IDataObjectTypeDefinition");
				try
				{
					if (logging) 
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObjectTypeDefinition.AttributeDefinitions");
					IPMSDataObjectTypeDefinitionRef.getAttributeDefinitions(ref ComUtils.IPMSOrderedCollectionGuid, out p_inter);
					returnV= PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p_inter,"CPMSOrderedCollection") as IList; 
				}
				catch (Exception ex)
				{
					exception = ComUtils.ParseException(ex);
				}
				finally
				{
					if (logging) 
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObjectTypeDefinition.AttributeDefinitions",exception);
					ComUtils.Release(p_inter);
				}
				if (exception!=null) 
					throw exception;
				return returnV;
			}
		}

		#endregion
	}
}
