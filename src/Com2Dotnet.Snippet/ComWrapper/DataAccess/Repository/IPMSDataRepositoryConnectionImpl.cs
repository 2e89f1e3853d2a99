/*
 * Forwards repository connection calls from IPMSDataRepositoryConnection to the wrapped object's
 * IDataRepositoryConnection. closeRepositoryConnection passes the call straight through. getRoot
 * fetches the Root object and hands it, with the interface id the caller asked for, to
 * ComUtils.returnPureAsRequestedCOMInterface, which fills the caller's pointer. Both methods use
 * the same order: log on entry, convert on failure, log on exit, then rethrow. Neither keeps state
 * besides the wrapped object.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Exceptions;



namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository


{
	/// <summary>
	/// Interface			: IPMSDataRepositoryConnectionImpl
	/// File					: IPMSDataRepositoryConnectionImpl.cs
	/// Version				: 0.0.0.1 
	/// Date					: 2007-08-14
	/// Description		: Implementation of IPMSDataRepositoryConnection, which tries to use
	/// the methods from IDataRepositoryConnection.
	/// </summary>
	internal class IPMSDataRepositoryConnectionImpl : IPMSDataRepositoryConnection


	{
		private Object pureInnerObject;



		public IPMSDataRepositoryConnectionImpl(Object passedObject)

		{
			pureInnerObject = passedObject;
		} // IPMSDataRepositoryConnectionImpl



		/// <summary>
		/// The as-cast yields null for an object without IDataRepositoryConnection, which sends the
		/// call into the FailException branch.
		/// </summary>
		Public.Interfaces.DataAccess.Repository.IDataRepositoryConnection IDataRepositoryConnectionRef

		{
			get => (pureInnerObject as Public.Interfaces.DataAccess.Repository.IDataRepositoryConnection);
		} // IDataRepositoryConnectionRef



		/// <summary>
		/// IDataRepositoryConnection.CloseRepositoryConnection implmentation.
		/// </summary>
		/// <returns>void</returns>
		void IPMSDataRepositoryConnection.closeRepositoryConnection()

		{
			Exception thrownException = null;

			// Logging is looked up on each call rather than cached in a field.
			bool methodLogFlag = ComUtils.EntryExitLogging("IPMSDataRepositoryConnection");
			try
			{
				if (methodLogFlag)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepositoryConnection.closeRepositoryConnection");
				}
				if (IDataRepositoryConnectionRef != null)
				{
					IDataRepositoryConnectionRef.CloseRepositoryConnection();
				} // if
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName +
						" does not support interfaces IDataRepositoryConnectionRef or IPMSDataRepositoryConnectionRef");
				} // else
			} // try
			catch (Exception ex)
			{
				thrownException = ComUtils.ParseException(ex);
			} // catch (Exception)
			finally
			{
				if (methodLogFlag)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepositoryConnection.closeRepositoryConnection", thrownException);
				}
			} // finally

			if (thrownException != null) throw thrownException;
		} // IPMSDataRepositoryConnection.CloseRepositoryConnection()



		/// <summary>
		/// IDataRepositoryConnection.Root implmentation.
		/// </summary>
		/// <param name="riid">UUID</param>
		/// <param name="ppIHierarchicalDataObject">IntPtr</param>
		/// <returns>void</returns>
		void IPMSDataRepositoryConnection.getRoot(ref Guid riid, out IntPtr ppIHierarchicalDataObject)

		{
			// Starts as a null pointer so the caller's argument is defined on every path. It stays
			// zero if reading Root or the conversion fails.
			ppIHierarchicalDataObject = IntPtr.Zero;
			Exception thrownException = null;

			bool methodLogFlag = ComUtils.EntryExitLogging("IPMSDataRepositoryConnection");
			try
			{
				if (methodLogFlag)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepositoryConnection.getRoot");
				}
				Object temp = null;

				if (IDataRepositoryConnectionRef != null)
				{
					temp = IDataRepositoryConnectionRef.Root;
				} // if
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName +
						" does not support interfaces IDataRepositoryConnectionRef or IPMSDataRepositoryConnectionRef");
				} // else

				// Reached only after Root was read. The conversion runs inside the try, so its
				// failures are logged and rethrown like the others.
				ComUtils.returnPureAsRequestedCOMInterface(temp, riid, ref ppIHierarchicalDataObject);
			} // try
			catch (Exception ex)
			{
				thrownException = ComUtils.ParseException(ex);
			} // catch (Exception)
			finally
			{
				if (methodLogFlag)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepositoryConnection.getRoot", thrownException);
				}
			} // finally

			// Deferred until after finally so the exit log already holds the converted exception.
			if (thrownException != null) throw thrownException;
		} // IPMSDataRepositoryConnection.getRoot()



	} // IPMSDataRepositoryConnectionImpl class
} // Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
