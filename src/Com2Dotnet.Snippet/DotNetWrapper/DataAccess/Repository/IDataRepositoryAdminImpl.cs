/*
 * Exposes four read-only figures of a native repository object through IDataRepositoryAdmin: admin
 * and bulk capacity as long values, and admin and bulk free amounts as float values. Each getter
 * makes a single native call that fills a local through an out parameter, inside the same optional
 * entry/exit logging used by the sibling wrappers. No interface pointers are passed, so there is
 * nothing to release. A failure is converted, logged and rethrown after the finally block, and on
 * success the filled value is returned.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using System;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
	/// <summary>
	/// Summary description for IDataRepositoryAdminImpl.
	/// </summary>
	internal class IDataRepositoryAdminImpl : IDataRepositoryAdmin
	{
		/// <summary>
		/// Constructor to take COM/C++ object for communication
		/// </summary>
		/// <param name="passedObject">COM/C++ object</param>
		public IDataRepositoryAdminImpl(object passedObject)  
		{
			// Stored untyped; every getter reaches it through IPMSDataRepositoryAdminRef.
			comExternObject = passedObject;
		}

		#region IDataRepositoryAdmin Members
		/// <summary>
		/// Checking AdminCapacity of RepositoryComponent
		/// </summary>
		long IDataRepositoryAdmin.AdminCapacity
		{
			get 
			{
				Exception exceptionFromCall = null;
				// The starting 0 never reaches the caller on failure, because the exception is
				// thrown before the return.
				long adminCapacity = 0;
				bool exitLoggingEnabled = ComUtils.EntryExitLogging("IDataRepositoryAdmin");
				try 
				{
					if (exitLoggingEnabled)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataRepositoryAdmin.AdminCapacity");
					}
					// The native getter writes the capacity straight into the local; no conversion
					// or range check happens here.
					IPMSDataRepositoryAdminRef.getAdminCapacity(out adminCapacity);
				}
				catch (Exception ex)
				{
					exceptionFromCall = ComUtils.ParseException(ex);
				}
				finally 
				{
					if (exitLoggingEnabled)
					{
						// exceptionFromCall is passed so that the exit log records whether the
						// call failed before the throw below.
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataRepositoryAdmin.AdminCapacity", exceptionFromCall);
					}
				}

				if (exceptionFromCall != null)
				{
					throw exceptionFromCall;
				}
				return adminCapacity;
			}
		}

		/// <summary>
		/// Checking BulkCapacity of RepositoryComponent
		/// </summary>
		long IDataRepositoryAdmin.BulkCapacity
		{
			get 
			{
				long bulkCapacity = 0;
				Exception exceptionFromCall = null;
				bool exitLoggingEnabled = ComUtils.EntryExitLogging("IDataRepositoryAdmin");
				try 
				{
					if (exitLoggingEnabled)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataRepositoryAdmin.BulkCapacity");
					}
					// Same pattern as AdminCapacity, reading the bulk capacity into its own local
					// instead.
					IPMSDataRepositoryAdminRef.getBulkCapacity(out bulkCapacity);
				}
				catch (Exception ex)
				{
					exceptionFromCall = ComUtils.ParseException(ex);
				}
				finally 
				{
					if (exitLoggingEnabled)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataRepositoryAdmin.BulkCapacity", exceptionFromCall);
					}
				}

				if (exceptionFromCall != null)
				{
					throw exceptionFromCall;
				}
				return bulkCapacity;
			}
		}

		/// <summary>
		/// Checking AdminFree of RepositoryComponent
		/// </summary>
		float IDataRepositoryAdmin.AdminFree
		{
			get 
			{
				// Declared as float, unlike the long capacities; the native getter fills it in the
				// same way.
				float adminFree = 0;
				Exception exceptionFromCall = null;
				bool exitLoggingEnabled = ComUtils.EntryExitLogging("IDataRepositoryAdmin");
				try 
				{
					if (exitLoggingEnabled)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataRepositoryAdmin.AdminFree");
					}
					IPMSDataRepositoryAdminRef.getAdminFree(out adminFree);
				}
				catch (Exception ex)
				{
					exceptionFromCall = ComUtils.ParseException(ex);
				}
				finally 
				{
					if (exitLoggingEnabled)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataRepositoryAdmin.AdminFree", exceptionFromCall);
					}
				}

				if (exceptionFromCall != null)
				{
					throw exceptionFromCall;
				}
				return adminFree;
			}
		}

		/// <summary>
		/// Checking BulkFree of RepositoryComponent
		/// </summary>
		float IDataRepositoryAdmin.BulkFree
		{
			get 
			{
				Exception exceptionFromCall = null;
				float bulkFree = 0;
				bool exitLoggingEnabled = ComUtils.EntryExitLogging("IDataRepositoryAdmin");
				try 
				{
					if (exitLoggingEnabled)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataRepositoryAdmin.BulkFree");
					}
					// The last of the four getters, with the same flow; bulkFree is filled by
					// getBulkFree.
					IPMSDataRepositoryAdminRef.getBulkFree(out bulkFree);
				}
				catch (Exception ex)
				{
					exceptionFromCall = ComUtils.ParseException(ex);
				}
				finally 
				{
					if (exitLoggingEnabled)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataRepositoryAdmin.BulkFree", exceptionFromCall);
					}
				}

				if (exceptionFromCall != null)
				{
					throw exceptionFromCall;
				}
				return bulkFree;
			}
		}
		#endregion

		#region Private section

		/// <summary>
		/// COM/C++ object for communication
		/// </summary>
		private object comExternObject;

		/// <summary>
		/// IPMSDataRepositoryAdmin typed return value
		/// </summary>
		private IPMSDataRepositoryAdmin IPMSDataRepositoryAdminRef
		{
			// If the object lacks this interface the property is null, so the getter call throws
			// inside the try block and callers see the converted exception.
			get { return comExternObject as IPMSDataRepositoryAdmin; }
		}

		#endregion Private section
		
	}
}
