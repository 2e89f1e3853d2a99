/*
 * Lets a managed IBinaryStreamable object write its binary form into a sequential stream supplied
 * as a raw pointer. The pointer is wrapped as an IByteOutputStream and then adapted to a
 * System.IO.Stream, so the inner object writes through ordinary Stream calls. Failures are parsed,
 * logged on exit and rethrown.
 */
using System;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;

using SystemCW = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils;
using IOUtil = Zentevik.EvvaVex.Private.Base.Utilities.IO;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Streamer
{
	internal class IPMSBinaryStreamableImpl : Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer.IPMSBinaryStreamable
	{		
		private Object pureInnerObject;

		public IPMSBinaryStreamableImpl(Object passedObject)
		{
		  pureInnerObject = passedObject;
		}
		
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer.IBinaryStreamable IBinaryStreamableRef
        {
            get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer.IBinaryStreamable; }
        }
        
		/// <summary>
		/// Writes the wrapped object's binary form into the stream behind ppIPMSSequentialStream.
		/// </summary>
		public void toBinaryStream(ref Guid riid1, IntPtr ppIPMSSequentialStream)
		{
		  Exception exc = null;
		  IByteOutputStream pureIPMSSequentialStreamIn = null;
		  bool doTrace = SystemCW.EntryExitLogging("IPMSBinaryStreamable");
		  try
		  {
		    if (doTrace)
		      SystemCW.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBinaryStreamable.toXmlStream");

		    // The as-cast leaves the variable null if the wrapper is not an IByteOutputStream;
		    // wrapping happens before the interface check, so it runs even when the inner object
		    // cannot stream.
		    pureIPMSSequentialStreamIn = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.PureDotnetWrapperFactory.GetPureDotnetWrapperFor(ppIPMSSequentialStream, "CPMSSequentialStream") as Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream;
		    // The converter gives the inner object a System.IO.Stream view of the byte output
		    // stream.
		    System.IO.Stream mStreamIn = new IOUtil.ByteOutputStreamToStreamConverter(pureIPMSSequentialStreamIn);
		    if (this.IBinaryStreamableRef != null) 
		    {
		      // The inner object writes its data through mStreamIn.
		      IBinaryStreamableRef.ToBinaryStream(mStreamIn);
		    }
		    else
		    {
		      throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBinaryStreamableRef");
		    }
		  }
		  catch (Exception e)
		  {
		    exc = SystemCW.ParseException(e);
		  }
		  finally
		  {
		    if (doTrace)
		      SystemCW.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBinaryStreamable.toXmlStream", exc);
		  }
		  
		  if (exc != null)
		  {
		    throw exc;
		  }
		}
    }
}
