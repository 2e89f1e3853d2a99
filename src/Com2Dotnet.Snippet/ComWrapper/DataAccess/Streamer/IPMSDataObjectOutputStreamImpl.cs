/*
 * Lets COM callers write .NET data objects through IPMSDataObjectOutputStream by forwarding to an
 * inner object that implements IDataObjectOutputStream. Each of the three write methods follows
 * the same path. It checks both interface ids, turns the raw stream and object pointers into .NET
 * wrappers through PureDotnetWrapperFactory, and adapts a byte output stream into a
 * System.IO.Stream when needed. It then calls the matching Write method on the inner object.
 * Failures are captured, logged on exit when entry/exit logging is on for this interface, and
 * rethrown only after that log.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
using Zentevik.EvvaVex.Private.Base.Utilities.IO;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer;
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Streamer
{
	internal class IPMSDataObjectOutputStreamImpl : IPMSDataObjectOutputStream
	{
		/// <summary>
		/// Set once by the constructor; it may be of any type, since each call casts it and fails
		/// when the cast gives null.
		/// </summary>
		private object pureInnerObject;

		public IPMSDataObjectOutputStreamImpl(object passedObject)
		{
			pureInnerObject = passedObject;
		}

		/// <summary>
		/// A cast evaluated on each access, so an inner object lacking the interface yields null
		/// instead of throwing.
		/// </summary>
		private IDataObjectOutputStream IDataObjectOutputStreamRef => pureInnerObject as IDataObjectOutputStream;

		/// <summary>
		/// The riid arguments say which COM interfaces the stream pointer and the persistent object
		/// pointer carry.
		/// </summary>
		void IPMSDataObjectOutputStream.writePersistentDataObject(ref Guid riid1, System.IntPtr pIPMSSequentialStream, ref Guid riid2, System.IntPtr pIPersistentDataObject)
		{
			Exception ex = null;
			// Read once per call, so the entry and exit log lines are written together or not at
			// all.
			var logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStream");
			object outObjectStream = null;
			object persistentDataObject = null;
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStream.writePersistentDataObject");
				}
				// Both ids are checked before any pointer is wrapped, so a mismatched id stops the
				// call before the inner object is touched.
				ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSSequentialStreamGuid);
				ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSPersistentDataObjectGuid);
				PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIPMSSequentialStream, "CPMSSequentialStream", ref outObjectStream, pIPersistentDataObject, "CPMSPersistentDataObject", ref persistentDataObject);
				// The wrapper may already be a Stream, or only an IByteOutputStream that needs the
				// converter; if it is neither, the as-cast below passes null to the inner object.
				if (!(outObjectStream is Stream) && outObjectStream is IByteOutputStream)
				{
					outObjectStream = new ByteOutputStreamToStreamConverter(outObjectStream as IByteOutputStream);
				}
				if (IDataObjectOutputStreamRef != null)
				{
					IDataObjectOutputStreamRef.WritePersistentDataObject(outObjectStream as Stream, persistentDataObject as IPersistentDataObject);
					return;
				}
				// Reached only when the inner object lacks IDataObjectOutputStream; this
				// FailException goes through the general catch like any other error.
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamRef or IPMSDataObjectOutputStreamRef");
			}
			catch (NotImplementedException)
			{
			}
			catch (Exception e)
			{
				// A NotImplementedException is caught by the clause above and dropped, so the call
				// returns normally and nothing is logged as an error; every other exception is
				// converted here and held until after the finally block.
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStream.writePersistentDataObject", ex);
				}
			}
			// Throwing after the finally block means the exit log entry, with the exception, is
			// written before the caller sees the error.
			if (ex != null)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Same steps as writePersistentDataObject, but the second id must be the hierarchical data
		/// object id and the wrapper is cast to IHierarchicalDataObject.
		/// </summary>
		void IPMSDataObjectOutputStream.writeHierarchicalDataObject(ref Guid riid1, System.IntPtr pIPMSSequentialStream, ref Guid riid2, System.IntPtr pIHierarchicalDataObject)
		{
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStream");
			object outObjectStream = null;
			object hierarchicalDataObject = null;
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStream.writeHierarchicalDataObject");
				}
				ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSSequentialStreamGuid);
				ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSHierarchicalDataObjectGuid);
				PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIPMSSequentialStream, "CPMSSequentialStream", ref outObjectStream, pIHierarchicalDataObject, "CPMSHierarchicalDataObject", ref hierarchicalDataObject);
				if (!(outObjectStream is Stream) && outObjectStream is IByteOutputStream)
				{
					outObjectStream = new ByteOutputStreamToStreamConverter(outObjectStream as IByteOutputStream);
				}
				if (IDataObjectOutputStreamRef != null)
				{
					IDataObjectOutputStreamRef.WriteHierarchicalDataObject(outObjectStream as Stream, hierarchicalDataObject as IHierarchicalDataObject);
					return;
				}
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamRef or IPMSDataObjectOutputStreamRef");
			}
			catch (NotImplementedException)
			{
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStream.writeHierarchicalDataObject", ex);
				}
			}
			if (ex != null)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Same steps for a plain data object; the fully qualified cast targets the public
		/// DataObject IDataObject.
		/// </summary>
		void IPMSDataObjectOutputStream.writeDataObject(ref Guid riid1, System.IntPtr pIPMSSequentialStream, ref Guid riid2, System.IntPtr pIDataObject)
		{
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStream");
			object outObjectStream = null;
			object dataObject = null;
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStream.writeDataObject");
				}
				ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSSequentialStreamGuid);
				ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSDataObjectGuid);
				PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIPMSSequentialStream, "CPMSSequentialStream", ref outObjectStream, pIDataObject, "CPMSDataObject", ref dataObject);
				if (!(outObjectStream is Stream) && outObjectStream is IByteOutputStream)
				{
					outObjectStream = new ByteOutputStreamToStreamConverter(outObjectStream as IByteOutputStream);
				}
				if (IDataObjectOutputStreamRef != null)
				{
					IDataObjectOutputStreamRef.WriteDataObject(outObjectStream as Stream, dataObject as Public.Interfaces.DataAccess.DataObject.IDataObject);
					return;
				}
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamRef or IPMSDataObjectOutputStreamRef");
			}
			catch (NotImplementedException)
			{
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStream.writeDataObject", ex);
				}
			}
			if (ex != null)
			{
				throw ex;
			}
		}
	}
}
