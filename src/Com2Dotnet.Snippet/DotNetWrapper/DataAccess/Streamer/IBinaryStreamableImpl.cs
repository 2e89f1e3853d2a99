/*
 * Adapts a COM object to IBinaryStreamable, writing its binary form to a managed Stream.
 * ToBinaryStream wraps the stream in StreamToByteOutputStreamConverter and obtains a raw COM
 * pointer to that converter under the sequential-stream GUID. It then hands the pointer and GUID
 * to the COM object's toBinaryStream. The pointer is released in finally whether or not the call
 * succeeds. A caught exception is parsed, logged on exit, and rethrown.
 */
using System;
using System.IO;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer;
using Zentevik.EvvaVex.Private.Base.Utilities.IO;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Streamer
{
    /// <summary>
    /// Summary description for IBinaryStreamable.
    /// </summary>
    internal class IBinaryStreamableImpl :IBinaryStreamable
    {
        private const string LF_NAME = "IBinaryStreamable";

        private Object comExternObject;

        public IBinaryStreamableImpl(Object passedObject)
        {
            this.comExternObject = passedObject;
        }

        private IPMSBinaryStreamable IPMSBinaryStreamableRef
        {
            get
            {
                return comExternObject as IPMSBinaryStreamable;
            }
        }

        #region IBinaryStreamable Members
        void IBinaryStreamable.ToBinaryStream(System.IO.Stream stream)
        {
            System.Exception ex = null;            
            // Zero until the conversion assigns it, so the Release in finally gets a defined value
            // if an earlier step throws.
            IntPtr binaryByteOIStream = IntPtr.Zero;
            bool lfLocal = ComUtils.EntryExitLogging( LF_NAME);
            try
            {
                // Built inside try, so a failure while wrapping the stream is caught, logged on
                // exit, and rethrown like a COM failure.
                StreamToByteOutputStreamConverter bosConverter = new StreamToByteOutputStreamConverter( stream);
                if(lfLocal) ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IBinaryStreamable.ToBinaryStream");
                ComUtils.returnPureAsRequestedCOMInterface(bosConverter, ComUtils.IPMSSequentialStreamGuid, ref binaryByteOIStream);
                IPMSBinaryStreamableRef.toBinaryStream(ref ComUtils.IPMSSequentialStreamGuid, binaryByteOIStream);
            }
            catch( System.Exception e)
            {
                ex = ComUtils.ParseException( e);
            }
            finally
            {
                if(lfLocal) ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IBinaryStreamable.ToBinaryStream", ex);
				// Released only after toBinaryStream has returned, so the converter's pointer
				// stays valid for the whole COM call.
				ComUtils.Release( binaryByteOIStream);
            }
            if ( ex != null)
                throw ex;
        }
        #endregion
    }
}
