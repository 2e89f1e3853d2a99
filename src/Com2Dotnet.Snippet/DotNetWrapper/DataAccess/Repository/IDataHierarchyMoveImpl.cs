/*
 * Wraps a native object behind IDataHierarchyMove so .NET code can move a list of data objects
 * under a parent. MoveObjects converts the parent and the list into raw interface pointers for
 * their GUIDs and calls the native move. It then wraps the collection that comes back as an IList
 * of deleted objects. Unlike the other wrappers, failure is carried as a result code: either the
 * native return value or a fixed failure code is screened at the end of the finally block, after
 * all three pointers are released.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using System;
using System.Collections;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
	/// <summary>
	/// Summary description for IDataHierarchyMoveImpl.
	/// </summary>
	internal class IDataHierarchyMoveImpl : IDataHierarchyMove
	{
		/// <summary>
		/// Constructor to take COM/C++ object for communication
		/// </summary>
		/// <param name="passedObject">COM/C++ object</param>
		public IDataHierarchyMoveImpl(object passedObject)  
		{
			comExternObject = passedObject;
		}

		#region IDataHierarchyMove Members
		void IDataHierarchyMove.MoveObjects(IPersistentDataObject parentObject, IList dataObjectCltn, out IList deletedObjectCltn)
		{
			// The out parameter is set first so it has a value on every path, including when the
			// native call fails.
			deletedObjectCltn = null;
			IntPtr pureIPMSPersistentDataObject = IntPtr.Zero;
			IntPtr pureIPMSOrderedCollection = IntPtr.Zero;
			IntPtr pureIPMSOrderedCollectionBack = IntPtr.Zero;
			int hr = 0;
			Exception exceptionFromCall = null;
			bool exitLoggingEnabled = ComUtils.EntryExitLogging("IDataHierarchyMove");

			try 
			{
				if (exitLoggingEnabled)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataHierarchyMove.MoveObjects");
				}
				ComUtils.returnPureAsRequestedCOMInterface(parentObject, ComUtils.IPMSPersistentDataObjectGuid, ref pureIPMSPersistentDataObject);
				ComUtils.returnPureAsRequestedCOMInterface(dataObjectCltn, ComUtils.IPMSOrderedCollectionGuid, ref pureIPMSOrderedCollection);
				
				// The collection GUID is passed twice: once to describe the input list and once as
				// the interface asked for on the returned pointer.
				hr = IPMSDataHierarchyMoveRef.moveObjects(
					ref ComUtils.IPMSPersistentDataObjectGuid,
					pureIPMSPersistentDataObject,
					ref ComUtils.IPMSOrderedCollectionGuid,
					pureIPMSOrderedCollection,
					ref ComUtils.IPMSOrderedCollectionGuid,
					out pureIPMSOrderedCollectionBack);
				deletedObjectCltn = PureDotnetWrapperFactory.GetPureDotnetWrapperFor( pureIPMSOrderedCollectionBack, "CPMSOrderedCollection") as IList;
			}
			catch (Exception ex) 
			{
				exceptionFromCall = ComUtils.ParseException(ex);
				// Any exception becomes ResultCodes.FailException so that the screening step below
				// raises an error; exceptionFromCall itself is used only for the exit log.
				hr = (int)ResultCodes.FailException;
			}
			finally 
			{
				if (exitLoggingEnabled)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataHierarchyMove.MoveObjects", exceptionFromCall);
				}
				ComUtils.Release(pureIPMSOrderedCollection);
				ComUtils.Release(pureIPMSOrderedCollectionBack);
				ComUtils.Release(pureIPMSPersistentDataObject);
				// Runs last so that every pointer is released before a failing code turns into a
				// thrown exception.
				ComUtils.ScreenHresultAndThrowException(hr);
			}
		}
		#endregion

		#region Private section

		/// <summary>
		/// COM/C++ object for communication
		/// </summary>
		private object comExternObject;

		/// <summary>
		/// IPMSDataHierarchyMove typed return value
		/// </summary>
		private IPMSDataHierarchyMove IPMSDataHierarchyMoveRef
		{
			get { return comExternObject as IPMSDataHierarchyMove; }
		}

		#endregion Private section
		
	}
}
