/*
 * Reads bytes from a native sequential stream, reached through its IPMSSequentialStream interface,
 * behind the IByteInputStream contract. ReadBytesAvailable makes one native read. ReadBytesExact
 * repeats it until the requested count is filled or a read returns nothing. ReadByte reads a
 * single byte through a pooled one-byte array. EndOfStream does not consult the native stream and
 * returns false. Each member logs entry and exit when logging is on for "IByteInputStream" and
 * rethrows caught exceptions after converting them with ComUtils.ParseException.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Utilities.IO
{
	internal class IByteInputStreamImpl : IByteInputStream
	{
		public IByteInputStreamImpl( Object passedObject )
		{
			comExternObject = passedObject;
		}
		
		private IPMSSequentialStream IPMSSequentialStreamRef
		{
			get
			{
				return comExternObject as IPMSSequentialStream;
			}
		}

		//IByteInputStream Members
		bool IByteInputStream.EndOfStream 
		{
			get
			{
				System.Exception exceptionToRethrow = null;
				bool retVal = false;
				bool bLogging = ComUtils.EntryExitLogging("IByteInputStream");
				try  
				{
					if(bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IByteInputStream.isEndOfStream");
					retVal = false;
				}
				catch (System.Exception e)
				{
					exceptionToRethrow = ComUtils.ParseException(e);
				}
				finally
				{
					if(bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IByteInputStream.isEndOfStream", exceptionToRethrow);
				}
				if (exceptionToRethrow != null)
				{
					throw exceptionToRethrow;
				}
				return retVal;
			}
		}

		int IByteInputStream.ReadBytesAvailable(int count, int offset, byte[] buffer)
		{
			int iActuallyRead = 0;
			byte[] validByteBuffer = null;
			System.Exception exceptionToRethrow = null;
			bool bLogging = ComUtils.EntryExitLogging("IByteInputStream");
			try
			{
				if(bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IByteInputStream.readBytesAvailable");
				// A null buffer skips the read entirely and the method returns 0.
				if (buffer != null)
				{
					// The native read fills its array from the start. With a positive offset it
					// therefore reads into a pooled scratch array of at least count bytes, then
					// copies only the iActuallyRead bytes into buffer at offset. With offset 0 it
					// reads straight into buffer.
					if (0 < offset)
					{
						validByteBuffer = ByteArrayCacheLargeEnough.Cache.Alloc(count);
						IPMSSequentialStreamRef.read(count, validByteBuffer , out iActuallyRead);
						Array.Copy(validByteBuffer, 0, buffer, offset, iActuallyRead);
					}
					else
					{
						IPMSSequentialStreamRef.read(count, buffer , out iActuallyRead);
					}
				}
			}
			catch (System.Exception e)
			{
				exceptionToRethrow = ComUtils.ParseException(e);
			}
			finally
			{
				if(bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IByteInputStream.readBytesAvailable", exceptionToRethrow);
				ByteArrayCacheLargeEnough.Cache.Free(ref validByteBuffer);
			}
			if (exceptionToRethrow != null)
			{
				throw exceptionToRethrow;
			}
			return iActuallyRead;
		}

		int  IByteInputStream.ReadBytesExact(int count, int offset, byte[] buffer)
		{
			int iActuallyRead = 0;
			System.Exception exceptionToRethrow = null;
			bool bLogging = ComUtils.EntryExitLogging("IByteInputStream");
			try
			{
				if(bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IByteInputStream.readBytesExact");
				// Example: count 10 with a first read of 4 asks for 6 more at offset + 4; if that
				// read returns 0 the method returns 4, so the result can be below count.
				iActuallyRead = ((IByteInputStream)this).ReadBytesAvailable(count, offset , buffer);
				while( iActuallyRead < count )
				{
					int numberRead = ((IByteInputStream)this).ReadBytesAvailable(count - iActuallyRead, offset + iActuallyRead, buffer );
					if (numberRead == 0)
					{
						// Returning from inside the try still runs the finally, so the exit is
						// logged on this path too.
						return iActuallyRead;
					}
					iActuallyRead += numberRead;
				}
			}
			catch (System.Exception e)
			{
				exceptionToRethrow = ComUtils.ParseException(e);
			}
			finally
			{
				if(bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IByteInputStream.readBytesExact", exceptionToRethrow);
			}
			if (exceptionToRethrow != null)
			{
				throw exceptionToRethrow;
			}
			return iActuallyRead;
		}

		int IByteInputStream.ReadByte()
		{
			int iActuallyRead = 0;
			int i = 0;
			byte[] readBytes = null;
			System.Exception exceptionToRethrow = null;
			bool bLogging = ComUtils.EntryExitLogging("IByteInputStream");
			try
			{	
				if(bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IByteInputStream.readByte");
				readBytes = Zentevik.EvvaVex.Private.Base.Utilities.Collections.ByteArraySizeOneCache.Cache.Alloc();
				IPMSSequentialStreamRef.read(1, readBytes, out iActuallyRead);
				// Zero bytes read is reported as -1; otherwise the mask yields the byte as a value
				// from 0 to 255.
				if (iActuallyRead == 0)
				{
					i = -1;
				}
				else
				{
					i = (255 & readBytes[0]);
				}
			}
			catch (System.Exception e)
			{
				exceptionToRethrow = ComUtils.ParseException(e);
			}
			finally
			{
				if(bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IByteInputStream.ReadByte", exceptionToRethrow);
				Zentevik.EvvaVex.Private.Base.Utilities.Collections.ByteArraySizeOneCache.Cache.Free(ref readBytes);
			}
			if (exceptionToRethrow != null)
			{
				throw exceptionToRethrow;
			}
			return i;
		}

		/// <summary>
		/// The native object from the constructor; members cast it with as on each use.
		/// </summary>
		Object comExternObject;
	}
}
