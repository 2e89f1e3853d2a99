/*
 * Exposes an inner object's repository admin figures through IPMSDataRepositoryAdmin by reading
 * the matching properties of IDataRepositoryAdmin. The four getters all follow one path: an
 * optional entry log, a cast of the stored object on each access, a property read into the out
 * parameter, and conversion of any exception by ComUtils.ParseException. The converted exception
 * is held until the finally block has written the exit log, and only then rethrown, so the exit
 * record carries the failure. The class keeps no state beyond the wrapped object given at
 * construction.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Exceptions;



namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository

{
	/// <summary>
	/// Interface			: IPMSDataRepositoryAdminImpl
	/// File					: IPMSDataRepositoryAdminImpl.cs
	/// Version				: 0.0.0.1 
	/// Date					: 2007-08-14
	/// Description		: Implementation of IPMSDataRepositoryAdmin, which tries to use IDataRepositoryAdmin as a Receiver for the methods.
	/// </summary>
	internal class IPMSDataRepositoryAdminImpl : IPMSDataRepositoryAdmin
	
	{
		/// <summary>
		/// The wrapped object is stored untyped and never replaced, so each call tests again which
		/// interface it supports.
		/// </summary>
		private Object pureInnerObject;

		public IPMSDataRepositoryAdminImpl(Object passedObject)

		{
			pureInnerObject = passedObject;
		} // IPMSDataRepositoryAdminImpl



		/// <summary>
		/// Yields null rather than throwing when the wrapped object does not implement
		/// IDataRepositoryAdmin; the null checks in every getter rely on this.
		/// </summary>
		Public.Interfaces.DataAccess.Repository.IDataRepositoryAdmin IDataRepositoryAdminRef

		{
			get => (pureInnerObject as Public.Interfaces.DataAccess.Repository.IDataRepositoryAdmin);
		} // IDataRepositoryAdminRef



		/// <summary>
		/// IDataRepositoryAdmin.BulkFree implmentation
		/// </summary>
		/// <param name="pPercentage">float </param>
		/// <returns>void</returns>
		void IPMSDataRepositoryAdmin.getBulkFree(out float pPercentage)

		{
			// The catch below swallows the exception and lets control reach the end of the method,
			// so the out value must be assigned up front. It stays 0.0 when the inner read fails.
			pPercentage = 0.0f;
			Exception thrownException = null;

			// Looked up once per call by interface name, so entry and exit logging for a call are
			// either both written or both skipped.
			bool methodLogFlag = ComUtils.EntryExitLogging("IPMSDataRepositoryAdmin");
			try
			{
				if (methodLogFlag)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepositoryAdmin.getBulkFree");
				}
				if (IDataRepositoryAdminRef != null)
				{
					pPercentage = IDataRepositoryAdminRef.BulkFree;
				} // if
				else
				{
					// For example, a wrapped object lacking IDataRepositoryAdmin gives a null
					// reference above, so this FailException is raised, caught below, logged at
					// exit and rethrown.
					throw new FailException(pureInnerObject.GetType().FullName +
						" does not support interfaces IDataRepositoryAdminRef or IPMSDataRepositoryAdminRef");
				} // else
			} // try
			catch (Exception ex)
			{
				// The converted exception, not the original, is what gets logged and rethrown.
				thrownException = ComUtils.ParseException(ex);
			} // catch (Exception)
			finally
			{
				if (methodLogFlag)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepositoryAdmin.getBulkFree", thrownException);
				}
			} // finally

			// Rethrowing only here, after finally, ensures LogExit has already received the
			// exception.
			if (thrownException != null) throw thrownException;
		} // IPMSDataRepositoryAdmin.getBulkFree()



		/// <summary>
		/// IDataRepositoryAdmin.AdminFree implmentation.
		/// </summary>
		/// <param name="pPercentage">float </param>
		/// <returns>void</returns>
		void IPMSDataRepositoryAdmin.getAdminFree(out float pPercentage)

		{
			// Same sequence as getBulkFree; only the property read differs.
			pPercentage = 0.0f;
			Exception thrownException = null;

			bool methodLogFlag = ComUtils.EntryExitLogging("IPMSDataRepositoryAdmin");
			try
			{
				if (methodLogFlag)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepositoryAdmin.getAdminFree");
				}
				if (IDataRepositoryAdminRef != null)
				{
					pPercentage = IDataRepositoryAdminRef.AdminFree;
				} // if
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName +
						" does not support interfaces IDataRepositoryAdminRef or IPMSDataRepositoryAdminRef");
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
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepositoryAdmin.getAdminFree", thrownException);
				}
			} // finally

			if (thrownException != null) throw thrownException;

		} // IPMSDataRepositoryAdmin.getAdminFree()



		/// <summary>
		/// IDataRepositoryAdmin.BulkCapacity implmentation.
		/// </summary>
		/// <param name="pSize">Int64</param>
		/// <returns>void</returns>
		void IPMSDataRepositoryAdmin.getBulkCapacity(out long pSize)

		{
			// A long out value that keeps 0 when the read fails.
			pSize = 0L;
			Exception thrownException = null;

			bool methodLogFlag = ComUtils.EntryExitLogging("IPMSDataRepositoryAdmin");
			try
			{
				if (methodLogFlag)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepositoryAdmin.getBulkCapacity");
				}
				if (IDataRepositoryAdminRef != null)
				{
					pSize = IDataRepositoryAdminRef.BulkCapacity;
				} // if
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName +
						" does not support interfaces IDataRepositoryAdminRef or IPMSDataRepositoryAdminRef");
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
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepositoryAdmin.getBulkCapacity", thrownException);
				}
			} // finally

			if (thrownException != null) throw thrownException;

		} // IPMSDataRepositoryAdmin.getBulkCapacity()



		/// <summary>
		/// IDataRepositoryAdmin.AdminCapacity implmentation.
		/// </summary>
		/// <param name="pSize">Int64</param>
		/// <returns>void</returns>
		void IPMSDataRepositoryAdmin.getAdminCapacity(out long pSize)

		{
			// Same sequence as getBulkCapacity, reading AdminCapacity instead.
			pSize = 0L;
			Exception thrownException = null;

			bool methodLogFlag = ComUtils.EntryExitLogging("IPMSDataRepositoryAdmin");
			try
			{
				if (methodLogFlag)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepositoryAdmin.getAdminCapacity");
				}
				if (IDataRepositoryAdminRef != null)
				{
					pSize = IDataRepositoryAdminRef.AdminCapacity;
				} // if
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName +
						" does not support interfaces IDataRepositoryAdminRef or IPMSDataRepositoryAdminRef");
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
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepositoryAdmin.getAdminCapacity", thrownException);
				}
			} // finally

			if (thrownException != null) throw thrownException;

		} // IPMSDataRepositoryAdmin.getAdminCapacity()



	} // IPMSDataRepositoryAdminImpl class
} // Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
