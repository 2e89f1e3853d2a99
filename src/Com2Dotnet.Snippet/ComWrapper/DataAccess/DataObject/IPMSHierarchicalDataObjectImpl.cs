using System;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    /// <summary>
    ///  Interface for hierarchical data objects that can have one parent and/or more children 
    ///  MCMI:In general this interface shall not cause any specific function calls at it's implementation,
    /// i.e. at the client side. As all object handling is deligated to the server side. At most it shall
    /// do some refrerence management.
    ///  <newpage/>
    /// </summary>
    internal class IPMSHierarchicalDataObjectImpl : IPMSHierarchicalDataObject
    {
        /// <summary>
        /// The wrapped object is kept untyped and checked against IHierarchicalDataObject on each
        /// call. An object lacking it fails only when a member is used.
        /// </summary>
        private Object pureInnerObject = null;

        public IPMSHierarchicalDataObjectImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// Returns null when the wrapped object does not implement IHierarchicalDataObject. Each
        /// member turns that into a FailException.
        /// </summary>
        private IHierarchicalDataObject IHierarchicalDataObjectRef
        {
            get
            {
                return pureInnerObject as IHierarchicalDataObject;
            }
        }

        /// <summary>
        /// Gets the children IPMSOrderdCollection of this DataObject. Searches only for the specified data objectType.
        ///  <newpage/>
        /// </summary>
        /// <param name="type">Data Object types of children</param>;
        /// <param name="riid">The type of the resulting interface</param>;
        /// <param name="ppIOrderedCollection">The children IPMSOrderdCollection of this DataObject. Searches only for the specified data objectType.</param>;
        void IPMSHierarchicalDataObject.getChildrenOfType(String type, ref Guid riid, out IntPtr ppIOrderedCollection)
        {
            // Starts as IntPtr.Zero, so any failure before the pointer is written hands the caller
            // a null pointer.
            ppIOrderedCollection = IntPtr.Zero;
				Exception exception = null;
 				// Read once, so entry and exit logging stay paired within a call.
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSHierarchicalDataObject");
            try
            {
					if (entryExitLogging)
					{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSHierarchicalDataObject.getChildrenOfType");
					}

                // Assigned only on the success branch. The other branch throws, so the conversion
                // below never runs after a failed lookup.
                Object target = null;
                if (IHierarchicalDataObjectRef != null)
                {
                   target = IHierarchicalDataObjectRef.GetChildrenOfType(type);
			     }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IHierarchicalDataObjectRef or IPMSHierarchicalDataObjectRef");
                }

				// Hands target and the requested interface id to ComUtils, which writes the
				// resulting pointer into ppIOrderedCollection by reference. This step lies inside
				// the try, so its failures are parsed and logged like the rest.
				Framework.ComUtils.returnPureAsRequestedCOMInterface(target, riid, ref ppIOrderedCollection);


				}
				catch (Exception e)
				{
					// Failures are parsed and held back until the finally block has written the
					// exit log.
					exception = ComUtils.ParseException(e);
				}
		      finally
		      {
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSHierarchicalDataObject.getChildrenOfType", exception);
					}
				}
				// Thrown after the exit log. The caller receives the parsed exception, not the one
				// originally caught.
				if (exception != null)
				{
					throw exception;
				}
         }

        /// <summary>
        /// Gets the children of this DataObject as IPMSOrderdCollection
        ///  <newpage/>
        /// </summary>
        /// <param name="riid">The type of the resulting interface</param>;
        /// <param name="ppIOrderedCollection">The children of this DataObject as IPMSOrderdCollection</param>;
        void IPMSHierarchicalDataObject.getChildren(ref Guid riid, out IntPtr ppIOrderedCollection)
        {
            ppIOrderedCollection = IntPtr.Zero;
				Exception exception = null;
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSHierarchicalDataObject");
            try
            {
					if (entryExitLogging)
					{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSHierarchicalDataObject.getChildren");
					}

                Object target = null;
                if (IHierarchicalDataObjectRef != null)
                {
                   // Children is read as an untyped object and passed through the same riid
                   // conversion as getChildrenOfType.
                   target = IHierarchicalDataObjectRef.Children;
			     }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IHierarchicalDataObjectRef or IPMSHierarchicalDataObjectRef");
                }

				Framework.ComUtils.returnPureAsRequestedCOMInterface(target, riid, ref ppIOrderedCollection);


				}
				catch (Exception e)
				{
					exception = ComUtils.ParseException(e);
				}
		      finally
		      {
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSHierarchicalDataObject.getChildren", exception);
					}
				}
				if (exception != null)
				{
					throw exception;
				}
         }

        /// <summary>
        /// Gets the number of children of the specified data object Type. Wildcard 'ALL' should return the same as the property NumberOfChildren
        ///  <newpage/>
        /// </summary>
        /// <param name="dataObjectType">Data object type of children</param>;
        /// <param name="pNrElements">the number of children of the specified data object Type.</param>;
        void IPMSHierarchicalDataObject.getNumberOfChildrenOfType(String dataObjectType, out Int32 pNrElements)
        {
            // A failed call reports 0 children.
            pNrElements = 0;
				Exception exception = null;
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSHierarchicalDataObject");
            try
            {
					if (entryExitLogging)
					{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSHierarchicalDataObject.getNumberOfChildrenOfType");
					}

                if (IHierarchicalDataObjectRef != null)
                {
                    // The type string is passed through unchanged; any matching rules, including a
                    // wildcard, belong to the wrapped object.
                    pNrElements = IHierarchicalDataObjectRef.GetNumberOfChildrenOfType(dataObjectType);
			     }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IHierarchicalDataObjectRef or IPMSHierarchicalDataObjectRef");
                }

            }
				catch (Exception e)
				{
					exception = ComUtils.ParseException(e);
				}
		      finally
		      {
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSHierarchicalDataObject.getNumberOfChildrenOfType", exception);
					}
				}
				if (exception != null)
				{
					throw exception;
				}
			}

        /// <summary>
        /// Gets the number of children.
        ///  <newpage/>
        /// </summary>
        /// <param name="pNrElements">the number of children.</param>;
        void IPMSHierarchicalDataObject.getNumberOfChildren(out Int32 pNrElements)
        {
            pNrElements = 0;
				Exception exception = null;
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSHierarchicalDataObject");
            try
            {
					if (entryExitLogging)
					{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSHierarchicalDataObject.getNumberOfChildren");
					}

                if (IHierarchicalDataObjectRef != null)
                {
                    pNrElements = IHierarchicalDataObjectRef.NumberOfChildren;
			     }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IHierarchicalDataObjectRef or IPMSHierarchicalDataObjectRef");
                }

            }
				catch (Exception e)
				{
					exception = ComUtils.ParseException(e);
				}
		      finally
		      {
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSHierarchicalDataObject.getNumberOfChildren", exception);
					}
				}
				if (exception != null)
				{
					throw exception;
				}
			}

        /// <summary>
        /// Gets the parent as IPMSHierarchicalDataObject
        ///  <newpage/>
        /// </summary>
        /// <param name="riid">The type of the resulting interface</param>;
        /// <param name="ppIHierarchicalDataObject">Parent as IPMSHierarchicalDataObject</param>;
        void IPMSHierarchicalDataObject.getParent(ref Guid riid, out IntPtr ppIHierarchicalDataObject)
        {
            ppIHierarchicalDataObject = IntPtr.Zero;
				Exception exception = null;
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSHierarchicalDataObject");
            try
            {
					if (entryExitLogging)
					{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSHierarchicalDataObject.getParent");
					}
	
                Object target = null;
                if (IHierarchicalDataObjectRef != null)
                {
                   // Parent is passed through as returned, without any check on it here.
                   target = IHierarchicalDataObjectRef.Parent;
			     }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IHierarchicalDataObjectRef or IPMSHierarchicalDataObjectRef");
                }

				// Same conversion as for children. On any earlier failure
				// ppIHierarchicalDataObject keeps IntPtr.Zero.
				Framework.ComUtils.returnPureAsRequestedCOMInterface(target, riid, ref ppIHierarchicalDataObject);


				}
				catch (Exception e)
				{
					exception = ComUtils.ParseException(e);
				}
		      finally
		      {
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSHierarchicalDataObject.getParent", exception);
					}
				}
				if (exception != null)
				{
					throw exception;
				}

         }
	}
}
