using System;
using System.IO;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
using Zentevik.EvvaVex.Private.Base.Utilities.IO;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;

using IXmlStreamableInterface = Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer.IXmlStreamable;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Streamer
{
	/// <summary>
	/// Auto generated dotnet wrapper class for interface IXmlStreamable
	///	Description:
	///	Streaming interface
	///	@ingroup CStreamerLibConnectionFramework
	/// </summary>
	
    internal class IXmlStreamableImpl : IXmlStreamableInterface
    {
		/// <summary>
		/// Object used for forwarding function calls to.
		/// Normally this will be a COM object, but because of COM-interop this object can appear to be
        /// a .NET object. For furter comments see CPMSDataImpl.
		/// </summary>
		
		private object comExternObject;

        /// <summary>
        /// Stores the native object without checking it. A wrong type only shows up on the first
        /// call.
        /// </summary>
        public IXmlStreamableImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

		/// <summary>
		/// Convenience method for creating a typed reference on the comExternObject object.
		/// </summary>
        private IPMSXmlStreamable IPMSXmlStreamableRef
		{
			get{return comExternObject as IPMSXmlStreamable;}
		}
		
		/// <summary>
		/// Implementation of IXmlStreamable.ToXmlStream
		/// </summary>
		
		System.IO.Stream Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer.IXmlStreamable.ToXmlStream()
		{
            Stream retVal = null;
			System.Exception tmpEx = null;
			IntPtr ret = IntPtr.Zero;
            bool logging = ComUtils.EntryExitLogging("IXmlStreamable");
			try
			{        
				if ( logging ) 
				{
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IXmlStreamable.ToXmlStream");
				}
				
                // The stream is requested by the sequential-stream GUID. The factory wraps the
                // result as IByteOutputStream, and the converter exposes it as System.IO.Stream.
                IPMSXmlStreamableRef.toXmlStream(ref ComUtils.IPMSSequentialStreamGuid, out ret);
                // If the wrapper is not an IByteOutputStream, streamAdapter is null and is still
                // handed to the converter.
                IByteOutputStream streamAdapter = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(ret, "CPMSSequentialStream") as IByteOutputStream;
                retVal = new ByteOutputStreamToStreamConverter(streamAdapter);
			}
			catch ( System.Exception e )
			{
				tmpEx = ComUtils.ParseException(e);
			}
			finally
			{
				if ( logging ) 
				{
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IXmlStreamable.ToXmlStream", tmpEx);
				}
				// Released on every path, and on success only after the converter is built. It
				// starts at Zero in case the native call fails before assigning it.
				ComUtils.Release(ret);
			}
			if(tmpEx != null)
			{
				throw tmpEx;
			}
			return retVal;
		}
	}
}
