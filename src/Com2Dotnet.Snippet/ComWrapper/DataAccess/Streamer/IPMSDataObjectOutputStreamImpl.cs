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
		private object pureInnerObject;

		public IPMSDataObjectOutputStreamImpl(object passedObject)
		{
			pureInnerObject = passedObject;
		}

		private IDataObjectOutputStream IDataObjectOutputStreamRef => pureInnerObject as IDataObjectOutputStream;

		void IPMSDataObjectOutputStream.writePersistentDataObject(ref Guid riid1, System.IntPtr pIPMSSequentialStream, ref Guid riid2, System.IntPtr pIPersistentDataObject)
		{
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStream");
			object obj = null;
			object obj2 = null;
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStream.writePersistentDataObject");
				}
				ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSSequentialStreamGuid);
				ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSPersistentDataObjectGuid);
				PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIPMSSequentialStream, "CPMSSequentialStream", ref obj, pIPersistentDataObject, "CPMSPersistentDataObject", ref obj2);
				if (!(obj is Stream) && obj is IByteOutputStream)
				{
					obj = new ByteOutputStreamToStreamConverter(obj as IByteOutputStream);
				}
				if (IDataObjectOutputStreamRef != null)
				{
					IDataObjectOutputStreamRef.WritePersistentDataObject(obj as Stream, obj2 as IPersistentDataObject);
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
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStream.writePersistentDataObject", ex);
				}
			}
			if (ex != null)
			{
				throw ex;
			}
		}

		void IPMSDataObjectOutputStream.writeHierarchicalDataObject(ref Guid riid1, System.IntPtr pIPMSSequentialStream, ref Guid riid2, System.IntPtr pIHierarchicalDataObject)
		{
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStream");
			object obj = null;
			object obj2 = null;
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStream.writeHierarchicalDataObject");
				}
				ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSSequentialStreamGuid);
				ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSHierarchicalDataObjectGuid);
				PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIPMSSequentialStream, "CPMSSequentialStream", ref obj, pIHierarchicalDataObject, "CPMSHierarchicalDataObject", ref obj2);
				if (!(obj is Stream) && obj is IByteOutputStream)
				{
					obj = new ByteOutputStreamToStreamConverter(obj as IByteOutputStream);
				}
				if (IDataObjectOutputStreamRef != null)
				{
					IDataObjectOutputStreamRef.WriteHierarchicalDataObject(obj as Stream, obj2 as IHierarchicalDataObject);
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

		void IPMSDataObjectOutputStream.writeDataObject(ref Guid riid1, System.IntPtr pIPMSSequentialStream, ref Guid riid2, System.IntPtr pIDataObject)
		{
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStream");
			object obj = null;
			object obj2 = null;
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStream.writeDataObject");
				}
				ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSSequentialStreamGuid);
				ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSDataObjectGuid);
				PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIPMSSequentialStream, "CPMSSequentialStream", ref obj, pIDataObject, "CPMSDataObject", ref obj2);
				if (!(obj is Stream) && obj is IByteOutputStream)
				{
					obj = new ByteOutputStreamToStreamConverter(obj as IByteOutputStream);
				}
				if (IDataObjectOutputStreamRef != null)
				{
					IDataObjectOutputStreamRef.WriteDataObject(obj as Stream, obj2 as Public.Interfaces.DataAccess.DataObject.IDataObject);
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
