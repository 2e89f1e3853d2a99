/*
 * Adapts the wrapped object's IDataRepository to IPMSDataRepository for two operations.
 * connectToRepository forwards ConnectToRepository and converts the resulting connection into the
 * interface pointer named by riid. init works the other way: it first checks riid against the
 * IPMSDataObject id, then turns the incoming raw pointer into a .NET wrapper through
 * PureDotnetWrapperFactory before passing it to Init. Both share the logging and deferred-rethrow
 * sequence used by the sibling wrappers.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Exceptions;



namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository

{
	internal class IPMSDataRepositoryImpl : IPMSDataRepository 


	{
		/// <summary>
		/// Untyped wrapped object, cast again on each use through IDataRepositoryRef.
		/// </summary>
		private Object pureInnerObject;

		public IPMSDataRepositoryImpl(Object passedObject)

		{
			pureInnerObject = passedObject;
		} // IPMSDataRepositoryImpl



		Public.Interfaces.DataAccess.Repository.IDataRepository IDataRepositoryRef

		{
			get => (pureInnerObject as Public.Interfaces.DataAccess.Repository.IDataRepository);
		} // IDataRepositoryRef


		/// <summary>
		/// IDataRepository.ConnectToRepository implmentation.
		/// </summary>
		/// <param name="riid">UUID</param>
		/// <param name="ppIDataRepositoryConnection">IntPtr</param>
		/// <returns>void</returns>
		void IPMSDataRepository.connectToRepository(ref Guid riid, ref IntPtr ppIDataRepositoryConnection)

		{
			// The parameter is ref, yet any incoming value is discarded here. The caller only gets
			// a non-zero pointer back if the conversion below fills it.
			ppIDataRepositoryConnection = IntPtr.Zero;
			Exception thrownException = null;

			bool methodLogFlag = ComUtils.EntryExitLogging("IPMSDataRepository");
			try
			{
				if (methodLogFlag)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.connectToRepository");
				}
				Object temp = null;

				if (IDataRepositoryRef != null)
				{
					temp = IDataRepositoryRef.ConnectToRepository();
				} // if
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName +
						" does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
				} // else

				ComUtils.returnPureAsRequestedCOMInterface(temp, riid, ref ppIDataRepositoryConnection);
			} // try
			catch (Exception ex)
			{
				thrownException = ComUtils.ParseException(ex);
			} // catch (Exception)
			finally
			{
				if (methodLogFlag)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.connectToRepository", thrownException);
				}
			} // finally

			if (thrownException != null) throw thrownException;
		} // IPMSDataRepository.connectToRepository



		/// <summary>
		/// IDataRepository.Init implmentation.
		/// </summary>
		/// <param name="riid">UUID</param>
		/// <param name="pIDataObject">IDataObject</param>
		/// <returns>void</returns>
		void IPMSDataRepository.init(ref Guid riid, IntPtr pIDataObject)

		{
			Exception thrownException = null;

			bool methodLogFlag = ComUtils.EntryExitLogging("IPMSDataRepository");
			try
			{
				if (methodLogFlag)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.init");
				}
				// Runs before pIDataObject is wrapped, so if it throws, the pointer is never
				// touched.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

				// The second argument is passed as given. The wrapper returned here is then
				// narrowed to IDataObject.
				object purePassedData = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "unknown");

				if (IDataRepositoryRef != null)
				{
					// If the wrapper does not implement IDataObject, the as-cast passes null to
					// Init rather than failing at this point.
					IDataRepositoryRef.Init(purePassedData as Public.Interfaces.DataAccess.DataObject.IDataObject);
				} // if
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName +
						" does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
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
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.init", thrownException);
				}
			} // finally

			if (thrownException != null) throw thrownException;
		} // IPMSDataRepository.init



		} // IPMSDataRepositoryImpl class
	} // Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
