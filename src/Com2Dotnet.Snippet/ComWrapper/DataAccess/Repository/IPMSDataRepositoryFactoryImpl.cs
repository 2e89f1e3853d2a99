/*
 * Creates repositories through the wrapped object's IDataRepositoryFactory and returns the result
 * as a raw interface pointer of the type the caller requests. The single method passes ident on
 * unchanged. It then lets ComUtils.returnPureAsRequestedCOMInterface fill the out pointer from the
 * created object and riid. The method uses the same entry and exit logging and deferred rethrow as
 * the sibling wrappers.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Exceptions;



namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository

{
	/// <summary>
	/// Interface			: IPMSDataRepositoryFactoryImpl
	/// File					: IPMSDataRepositoryFactoryImpl.cs
	/// Version				: 0.0.0.1 
	/// Date					: 2007-08-14
	/// Description		: Implementation of IPMSDataRepositoryFactory, which tries to use
	/// IDataRepositoryFactory.createDataRepository methods.
	/// </summary>
	internal class IPMSDataRepositoryFactoryImpl : IPMSDataRepositoryFactory

	{
		private Object pureInnerObject;



		public IPMSDataRepositoryFactoryImpl(Object passedObject)

		{
			pureInnerObject = passedObject;
		} // IPMSDataRepositoryFactoryImpl



		Public.Interfaces.DataAccess.Repository.IDataRepositoryFactory IDataRepositoryFactoryRef

		{
			// Null when the wrapped object does not implement IDataRepositoryFactory.
			get => (pureInnerObject as Public.Interfaces.DataAccess.Repository.IDataRepositoryFactory);
		} // IDataRepositoryFactoryRef


		/// <summary>
		/// IDataRepositoryFactory.CreateDataRepository implmentation.
		/// </summary>
		/// <param name="ident">string</param>
		/// <param name="riid">UUID</param>
		/// <param name="ppIDataRepository">IntPtr</param>
		/// <returns>void</returns>
		void IPMSDataRepositoryFactory.createDataRepository(string ident, ref Guid riid, out IntPtr ppIDataRepository)

		{
			// Set before the try so the out pointer is IntPtr.Zero if creation or conversion
			// fails.
			ppIDataRepository = IntPtr.Zero;
			Exception thrownException = null;

			bool methodLogFlag = ComUtils.EntryExitLogging("IPMSDataRepositoryFactory");
			try
			{
				if (methodLogFlag)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepositoryFactory.createDataRepository");
				}
				Object temp = null;

				if (IDataRepositoryFactoryRef != null)
				{
					// ident is forwarded as given; this method makes no check of its own on it,
					// including for null.
					temp = IDataRepositoryFactoryRef.CreateDataRepository(ident);
				} // if
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName +
						" does not support interfaces IDataRepositoryFactoryRef or IPMSDataRepositoryFactoryRef");
				} // else

				ComUtils.returnPureAsRequestedCOMInterface(temp, riid, ref ppIDataRepository);
			} // try
			catch (Exception ex)
			{
				thrownException = ComUtils.ParseException(ex);
			} // catch (Exception)
			finally
			{
				if (methodLogFlag)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepositoryFactory.createDataRepository", thrownException);
				}
			} // finally

			// Rethrown here, after LogExit, so a failed creation is both logged and reported to
			// the caller.
			if (thrownException != null) throw thrownException;
		} // IPMSDataRepositoryFactory.createDataRepository()



	} // IPMSDataRepositoryFactoryImpl class
} // Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
