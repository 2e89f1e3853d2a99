/*
 * Wraps a native object behind IDataLoadSave, offering save, load and forced load of a list of
 * data objects. All three methods follow one pattern. Each converts the IList to a raw
 * ordered-collection pointer for its GUID and passes the GUID and pointer to the matching native
 * method. Each then logs on exit, releases the pointer in finally and rethrows any converted
 * exception afterwards. The methods differ only in which native method they call, and none returns
 * a value, so a failure is reported only by the rethrown exception.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using System;
using System.Collections;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
	/// <summary>
	/// Summary description for IDataLoadSaveImpl.
	/// </summary>
	internal class IDataLoadSaveImpl : IDataLoadSave
	{
		/// <summary>
		/// Constructor to take COM/C++ object for communication
		/// </summary>
		/// <param name="passedObject">COM/C++ object</param>
		public IDataLoadSaveImpl(object passedObject)  
		{
			comExternObject = passedObject;
		}

		#region IDataLoadSave Members
		/// <summary>
		/// Saves the listed objects through the native saveObjects; every exception from the
		/// conversion or the call is rethrown here, and none is filtered out.
		/// </summary>
		void IDataLoadSave.SaveObjects(IList dataObjectCltn)
		{
			IntPtr pureIPMSOrderedCollection = IntPtr.Zero;
			Exception exceptionFromCall = null;
			bool exitLoggingEnabled = ComUtils.EntryExitLogging("IDataLoadSave");

			try 
			{
				if (exitLoggingEnabled)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataLoadSave.SaveObjects");
				}
				// The list must convert to the ordered-collection interface; if the conversion
				// throws, the native call is skipped and the exception takes the catch path.
				ComUtils.returnPureAsRequestedCOMInterface(dataObjectCltn, ComUtils.IPMSOrderedCollectionGuid, ref pureIPMSOrderedCollection);
				IPMSDataLoadSaveRef.saveObjects(
					ref ComUtils.IPMSOrderedCollectionGuid,
					pureIPMSOrderedCollection);
			}
			catch (Exception ex) 
			{
				exceptionFromCall = ComUtils.ParseException(ex);
			}
			finally 
			{
				if (exitLoggingEnabled)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataLoadSave.SaveObjects", exceptionFromCall);
				}
				ComUtils.Release(pureIPMSOrderedCollection);
			}

			if (exceptionFromCall != null)
			{
				throw exceptionFromCall;
			}
		}

		/// <summary>
		/// Same sequence as SaveObjects, but it calls forceLoadObjects on the native object.
		/// </summary>
		void IDataLoadSave.ForceLoadObjects(IList dataObjectCltn)
		{
			IntPtr pureIPMSOrderedCollection = IntPtr.Zero;
			Exception exceptionFromCall = null;
			bool exitLoggingEnabled = ComUtils.EntryExitLogging("IDataLoadSave");

			try 
			{
				if (exitLoggingEnabled)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataLoadSave.ForceLoadObjects");
				}
				ComUtils.returnPureAsRequestedCOMInterface(dataObjectCltn, ComUtils.IPMSOrderedCollectionGuid, ref pureIPMSOrderedCollection);
				IPMSDataLoadSaveRef.forceLoadObjects(
					ref ComUtils.IPMSOrderedCollectionGuid,
					pureIPMSOrderedCollection);
			}
			catch (Exception ex) 
			{
				exceptionFromCall = ComUtils.ParseException(ex);
			}
			finally 
			{
				if (exitLoggingEnabled)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataLoadSave.ForceLoadObjects", exceptionFromCall);
				}
				ComUtils.Release(pureIPMSOrderedCollection);
			}

			if (exceptionFromCall != null)
			{
				throw exceptionFromCall;
			}
		}

		/// <summary>
		/// Same sequence again with loadObjects; the native method called is the only difference
		/// from ForceLoadObjects.
		/// </summary>
		void IDataLoadSave.LoadObjects(IList dataObjectCltn)
		{
			IntPtr pureIPMSOrderedCollection = IntPtr.Zero;
			Exception exceptionFromCall = null;
			bool exitLoggingEnabled = ComUtils.EntryExitLogging("IDataLoadSave");

			try 
			{
				if (exitLoggingEnabled)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataLoadSave.LoadObjects");
				}
				ComUtils.returnPureAsRequestedCOMInterface(dataObjectCltn, ComUtils.IPMSOrderedCollectionGuid, ref pureIPMSOrderedCollection);
				IPMSDataLoadSaveRef.loadObjects(
					ref ComUtils.IPMSOrderedCollectionGuid,
					pureIPMSOrderedCollection);
			}
			catch (Exception ex) 
			{
				exceptionFromCall = ComUtils.ParseException(ex);
			}
			finally 
			{
				if (exitLoggingEnabled)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataLoadSave.LoadObjects", exceptionFromCall);
				}
				ComUtils.Release(pureIPMSOrderedCollection);
			}

			if (exceptionFromCall != null)
			{
				throw exceptionFromCall;
			}
		}
		#endregion

		#region Private section

		/// <summary>
		/// COM/C++ object for communication
		/// </summary>
		private object comExternObject;

		/// <summary>
		/// IPMSDataLoadSave typed return value
		/// </summary>
		private IPMSDataLoadSave IPMSDataLoadSaveRef
		{
			// A null cast result makes the native call throw inside the try block, and that
			// exception is rethrown like any other failure.
			get { return comExternObject as IPMSDataLoadSave; }
		}

		#endregion Private section
		
	}
}
