/*
 * Lets COM callers read data objects from a COM sequential stream by forwarding to a wrapped .NET
 * IDataObjectInputStream. Each of the three read methods checks riid1 against the
 * sequential-stream GUID, wraps the stream pointer as a .NET object, adapts it to System.IO.Stream
 * when it is only an IByteInputStream, calls the matching reader, and returns the result as the
 * COM interface chosen by riid2. Errors are converted by ComUtils.ParseException, logged on exit
 * and rethrown afterwards, except NotImplementedException, which is swallowed so the call returns
 * normally with a zero pointer.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;
using Zentevik.EvvaVex.Private.Base.Utilities.IO;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Streamer
{
    /// <summary>
    /// IPMSDataObjectInputStream interface implementation.
    /// </summary>
   [ClassInterface(ClassInterfaceType.None),
    ComVisible(true)]
    class IPMSDataObjectInputStreamImpl : IPMSDataObjectInputStream
    {
        /// <summary>
        /// pure inner object reference.
        /// </summary>
        private object pureInnerObject;

        /// <summary>
        /// The only constructor. Recevies an object that will be wrapped.
        /// </summary>
        /// <param name="passedObject">The object to be wrapped.</param>
        public IPMSDataObjectInputStreamImpl(object passedObject)
        {
            // Stored without checks; the cast to IDataObjectInputStream happens on each call.
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// Yields null when the wrapped object does not implement IDataObjectInputStream, which
        /// sends every read method to its FailException branch.
        /// </summary>
        private IDataObjectInputStream IDataObjectInputStreamRef
        {
            get{return pureInnerObject as IDataObjectInputStream;}
        }

        /// <summary>
        /// riid1 must identify the interface of pIPMSSequentialStream; riid2 selects the COM
        /// interface the returned persistent data object is written out as.
        /// </summary>
        void IPMSDataObjectInputStream.readPersistentDataObject(/* [in] */ ref Guid riid1,
                                                                 /* [in] */ IntPtr pIPMSSequentialStream,
                                                                 /* [in] */ ref Guid riid2,
                                                                 /* [out] */ out IntPtr ppIPersistentDataObject)       
        {
            // Zero is also the result on the NotImplementedException path, since that path returns
            // normally without writing the pointer.
            ppIPersistentDataObject = IntPtr.Zero;
            Exception toThrowException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectInputStream");
            try
            { 
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
                                      "IPMSDataObjectInputStream.readPersistentDataObject");

                // The stream pointer is only wrapped after riid1 has been checked against
                // ComUtils.IPMSSequentialStreamGuid.
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSSequentialStreamGuid);

                // Wraps the COM stream pointer as a .NET object under the CPMSSequentialStream
                // name; its type decides whether the adapter below is needed.
                object inObjectStream = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIPMSSequentialStream, "CPMSSequentialStream");

				// A wrapper that is already a Stream is used as is; one that is only an
				// IByteInputStream is wrapped in ByteInputStreamToStreamConverter; any other type
				// reaches the reader as null through the as Stream cast.
				if((inObjectStream is Stream) == false && inObjectStream is IByteInputStream)
				{					
					inObjectStream = new ByteInputStreamToStreamConverter(inObjectStream as IByteInputStream);
				}

				object retVal = null;
                if (IDataObjectInputStreamRef != null)
                {
                    retVal = IDataObjectInputStreamRef.ReadPersistentDataObject(inObjectStream as Stream);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectInputStreamRef" + " or " + "IPMSDataObjectInputStreamRef");
                }
                // Converts the .NET result to the COM interface identified by riid2 and writes it
                // to the out pointer.
                ComUtils.returnPureAsRequestedCOMInterface(retVal, riid2, ref ppIPersistentDataObject);
            }
            catch(NotImplementedException)
            { /* helper may not implement method readPersistentDataObject */ }
            catch (Exception e)
            {
                // Every other exception is converted and held so LogExit in the finally block sees
                // it before it is rethrown; after a swallowed NotImplementedException, LogExit
                // gets null and the call counts as success.
                toThrowException = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                    GetType().Name,
                                    "IPMSDataObjectInputStream.readPersistentDataObject",
                                    toThrowException);
                
            }
            if (toThrowException != null)
                throw (toThrowException);
        }

        /// <summary>
        /// Same sequence as readPersistentDataObject, differing only in calling
        /// ReadHierarchicalDataObject and writing to ppIHierarchicalDataObject.
        /// </summary>
        void IPMSDataObjectInputStream.readHierarchicalDataObject(/* [in] */ ref Guid riid1,
                                                                  /* [in] */ IntPtr pIPMSSequentialStream,
                                                                  /* [in] */ ref Guid riid2,
                                                                  /* [out] */ out IntPtr ppIHierarchicalDataObject)       
        {
            ppIHierarchicalDataObject = IntPtr.Zero;
            Exception toThrowException = null;
            // The logging switch is read once, so entry and exit records pair up for this call.
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectInputStream");
            try
            { 
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
                                      "IPMSDataObjectInputStream.readHierarchicalDataObject");

                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSSequentialStreamGuid);

                object inObjectStream = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIPMSSequentialStream, 
                    "CPMSSequentialStream");

				// Same adaptation as in readPersistentDataObject: IByteInputStream wrappers that
				// are not a Stream are converted, so the reader receives a Stream or null.
				if((inObjectStream is Stream) == false && inObjectStream is IByteInputStream)
				{					
					inObjectStream = new ByteInputStreamToStreamConverter(inObjectStream as IByteInputStream);
				}

				object retVal = null;
                if (IDataObjectInputStreamRef != null)
                {
                    retVal = IDataObjectInputStreamRef.ReadHierarchicalDataObject(inObjectStream as Stream);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectInputStreamRef" + " or " + "IPMSDataObjectInputStreamRef");
                }
                // riid2 decides the COM interface the hierarchical data object is written out as.
                ComUtils.returnPureAsRequestedCOMInterface(retVal, riid2, ref ppIHierarchicalDataObject);
            }
            catch(NotImplementedException)
            { /* helper may not implement method readHierarchicalDataObject */ }
            catch (Exception e)
            {
                toThrowException = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                    GetType().Name,
                                    "IPMSDataObjectInputStream.readHierarchicalDataObject",
                                    toThrowException);
                
            }
            if (toThrowException != null)
                throw (toThrowException);
        }

        /// <summary>
        /// Third variant of the same sequence, calling ReadDataObject; it too swallows
        /// NotImplementedException and then returns IntPtr.Zero without error.
        /// </summary>
        void IPMSDataObjectInputStream.readDataObject(/* [in] */ ref Guid riid1,
                                                       /* [in] */ IntPtr pIPMSSequentialStream,
                                                       /* [in] */ ref Guid riid2,
                                                       /* [out] */ out IntPtr ppIDataObject)       
        { 
            ppIDataObject = IntPtr.Zero;
            Exception toThrowException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectInputStream");
            try
            { 
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
                                      "IPMSDataObjectInputStream.readDataObject");

                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSSequentialStreamGuid);

                object inObjectStream = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIPMSSequentialStream, "CPMSSequentialStream");

                if ((inObjectStream is Stream) == false && inObjectStream is IByteInputStream)
				{					
					inObjectStream = new ByteInputStreamToStreamConverter(inObjectStream as IByteInputStream);
				}
				
				object retVal = null;
                if (IDataObjectInputStreamRef != null)
                {
                    retVal = IDataObjectInputStreamRef.ReadDataObject(inObjectStream as Stream);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectInputStreamRef" + " or " + "IPMSDataObjectInputStreamRef");
                }
                // riid2 picks the COM interface for the plain data object returned by
                // ReadDataObject.
                ComUtils.returnPureAsRequestedCOMInterface(retVal, riid2, ref ppIDataObject);
            }
            catch (NotImplementedException)
            { /* helper may not implement method IDataObjectInputStream.readDataObject */ }
            catch (Exception e)
            {
                toThrowException = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                    GetType().Name, 
                                    "IPMSDataObjectInputStream.readDataObject",
                                    toThrowException);
            }
            // Only exceptions other than NotImplementedException reach here as non-null.
            if (toThrowException != null)
                throw (toThrowException);
        }

   }
}
