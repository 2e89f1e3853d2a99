/*
 * Lets COM callers convert a data object into output written to a sequential stream by forwarding
 * to the inner object's IDICOMConverter. Both interface ids are checked before either pointer is
 * unwrapped, the data object under CPMSDataObject and the stream under CPMSSequentialStream. Any
 * exception is converted, logged on exit and rethrown after the finally block.
 */
using System;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Convert;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Exceptions;

using Zentevik.EvvaVex.Private.Interfaces.Dicom;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Convert
{
    class IPMSDICOMConverterImpl : IPMSDICOMConverter
    {
        private object pureInnerObject;

        public IPMSDICOMConverterImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        private IDICOMConverter IDICOMConverterRef
        {
            get { return this.pureInnerObject as IDICOMConverter; }
        }

        void IPMSDICOMConverter.convert(ref Guid riid1, IntPtr pIDataObject, ref System.Guid riid2, IntPtr pIPMSSequentialStream)
        {
            Exception exceptionToThrow = null;
            IByteOutputStream pureSeqStream = null;
            bool loggingFlag = ComUtils.EntryExitLogging("IPMSDICOMConverter");
            try
            {
                if (loggingFlag)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDICOMConverter.convert");
                }

                // The data object id and the stream id are both checked before any pointer is
                // unwrapped.
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSSequentialStreamGuid);
                object pureDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                // If the stream wrapper does not implement IByteOutputStream, the 'as' cast leaves
                // pureSeqStream null and Convert receives that null.
                pureSeqStream = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIPMSSequentialStream, "CPMSSequentialStream") as IByteOutputStream;
                if (null != IDICOMConverterRef)
                {
                    // Nothing is returned to COM; the converter's output goes only into the
                    // caller's stream.
                    IDICOMConverterRef.Convert(pureDataObject as IDataObject, pureSeqStream);
                }
                else
                {
                    // The exception is thrown inside try so it takes the same convert, log and
                    // rethrow path.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDICOMConverterRef ");
                }
            }
            catch (Exception e)
            {
                exceptionToThrow = ComUtils.ParseException(e);
            }
            finally
            {
                if (loggingFlag)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDICOMConverter.convert", exceptionToThrow);
                }
            }

            if (null != exceptionToThrow)
            {
                throw exceptionToThrow;
            }
        }
    }
}
