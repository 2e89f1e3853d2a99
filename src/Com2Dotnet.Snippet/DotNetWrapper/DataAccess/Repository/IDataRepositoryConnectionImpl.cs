/*
 * Wraps a native repository connection behind IDataRepositoryConnection so .NET code can close the
 * connection and fetch its root node. CloseRepositoryConnection is a bare native call with logging
 * and rethrow. The Root getter asks the native side for a pointer of the hierarchical-data-object
 * interface and builds a .NET wrapper for it through PureDotnetWrapperFactory. It then releases
 * the raw pointer in finally. Errors are converted, logged on exit and rethrown only after
 * cleanup.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using System;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
	/// <summary>
	/// Summary description for IDataRepositoryConnectionImpl.
	/// </summary>
	internal class IDataRepositoryConnectionImpl : IDataRepositoryConnection
	{
		/// <summary>
		/// Constructor to take COM/C++ object for communication
		/// </summary>
		/// <param name="passedObject">COM/C++ object</param>
		public IDataRepositoryConnectionImpl(object passedObject)  
		{
			comExternObject = passedObject;
		}

		#region IDataRepositoryConnection Members
		/// <summary>
		/// 6.4D Method corresponding to CloseRepositoryConnection on original implementation
		/// </summary>
		void IDataRepositoryConnection.CloseRepositoryConnection() 
		{
			Exception exceptionFromCall = null;
			bool exitLoggingEnabled = ComUtils.EntryExitLogging("IDataRepositoryConnection");
			try 
			{
				if (exitLoggingEnabled)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, 
						"IDataRepositoryConnection.CloseRepositoryConnection");
				}
				// Takes no arguments and returns no result; the only output is success or a
				// rethrown converted exception.
				IPMSDataRepositoryConnectionRef.closeRepositoryConnection();
			}
			catch (Exception ex) 
			{
				exceptionFromCall = ComUtils.ParseException(ex);
			}
			finally 
			{
				if (exitLoggingEnabled)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, 
						"IDataRepositoryConnection.CloseRepositoryConnection", exceptionFromCall);
				}
			}

			if (exceptionFromCall != null)
			{
				throw exceptionFromCall;
			}
		}

        IHierarchicalDataObject IDataRepositoryConnection.Root
		{
			get 
			{
				Exception exceptionFromCall = null;
				IHierarchicalDataObject iReturn = null;
				IntPtr pureIHierarchicalDataObjectRoot = IntPtr.Zero;
				bool exitLoggingEnabled = ComUtils.EntryExitLogging("IDataRepositoryConnection");
				try 
				{
					if (exitLoggingEnabled)
					{
						ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, 
							"IDataRepositoryConnection.Root");
					}
					// The GUID names the interface wanted for the returned root pointer, which
					// arrives through the out parameter.
					IPMSDataRepositoryConnectionRef.getRoot(
						ref ComUtils.IPMSHierarchicalDataObjectGuid, out pureIHierarchicalDataObjectRoot);
                    // The result is cast with as, so a wrapper that isn't an
                    // IHierarchicalDataObject gives a null root rather than an exception.
                    iReturn = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pureIHierarchicalDataObjectRoot, "unknown") as IHierarchicalDataObject;
				}
				catch (Exception ex) 
				{
					exceptionFromCall = ComUtils.ParseException(ex);
				}
				finally 
				{
					if (exitLoggingEnabled)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, 
							"IDataRepositoryConnection.Root", exceptionFromCall);
					}
					// The raw pointer is released after wrapping on every path, so the caller
					// holds only the wrapper.
					ComUtils.Release(pureIHierarchicalDataObjectRoot);
				}

				if (exceptionFromCall != null)
				{
					throw exceptionFromCall;
				}
				return iReturn;
			}
		}

		#endregion
		#region Private section

		/// <summary>
		/// COM/C++ object for communication
		/// </summary>
		private object comExternObject;

		/// <summary>
		/// IPMSDataRepositoryConnection typed return value
		/// </summary>
		private IPMSDataRepositoryConnection IPMSDataRepositoryConnectionRef
		{
			get { return comExternObject as IPMSDataRepositoryConnection; }
		}

		#endregion Private section
		
	}
}
