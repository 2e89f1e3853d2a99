using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Log;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Viewing;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF;
using Zentevik.EvvaVex.Public.Interfaces.Viewing;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
	/// <summary>
	/// Exposes the inner object's IDataAttributeWriteAccess through the COM interface
	/// IPMSDataAttributeWriteAccess. Each setter stores null instead of an empty array when
	/// nrOfElements is 0 or the passed array has length 0. It throws FailException when the inner
	/// object lacks the interface. Failures are converted by ComUtils.ParseException, written to
	/// the exit log, and rethrown after the finally block.
	/// </summary>
	internal class IPMSDataAttributeWriteAccessImpl : IPMSDataAttributeWriteAccess
    {
        private Object pureInnerObject;

        // Constructor
        public IPMSDataAttributeWriteAccessImpl(Object passedObject)
        {
            pureInnerObject = passedObject;
        }

        private IDataAttributeWriteAccess IDataAttributeWriteAccessRef
        {
            get
            {
                return pureInnerObject as IDataAttributeWriteAccess;
            }
        }

        /// <summary>
        /// Sets the values of the bulk data of the data attribute (i.e. bulk link "BLOB").
        /// </summary>
        /// <param name="nrOfElements">The number of elements of the array passed as parameter <paramref name="ppIBulkData"/>.</param>
        /// <param name="riid">The GUID of the interface of the array <paramref name="ppIBulkData"/></param>
        /// <param name="ppIBulkData">Array containing the new value. Array (raw) index is [0..nrOfElements-1].</param>
        void IPMSDataAttributeWriteAccess.setBulkData(int nrOfElements, ref Guid riid, IntPtr[] ppIBulkData)
        {
            object[] wrapperPossInstanceArray = null;

            Exception realException = null;
            // Evaluated before the try, so ppIBulkData must not be null; a null array throws here
            // without exit logging or exception conversion.
            bool empty = (nrOfElements == 0) || (ppIBulkData.Length == 0);
            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeWriteAccess");

            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setBulkData");
                }

                // The GUID is checked before any wrapper array is taken from the cache, so a wrong
                // interface fails without an allocation.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSBulkDataGuid);

                // Taken from a shared exact-size cache and handed back in finally; every exit path
                // must pass through that finally.
                wrapperPossInstanceArray = ObjectArrayCacheExactSize.Cache.Alloc(nrOfElements);

                // Only the first nrOfElements pointers are wrapped, looked up as CPMSBulkData.
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(ppIBulkData, nrOfElements, "CPMSBulkData", wrapperPossInstanceArray);

                // Try to call the inner pure .NET object

                if (IDataAttributeWriteAccessRef != null)
                {

                    // Sized by nrOfElements, not by ppIBulkData.Length.
                    IBulkData[] bulkDataArray = new IBulkData[nrOfElements];

                    UtilityConversion.GetBulkDataArray(wrapperPossInstanceArray, nrOfElements, bulkDataArray);

                    // Example: nrOfElements 0 with a two-element pointer array stores null, not an
                    // empty array.
                    IDataAttributeWriteAccessRef.BulkData = empty ? null : bulkDataArray;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeWriteAccessRef or IPMSDataAttributeWriteAccessRef");
                }
            }
            catch (Exception e)
            {
                realException = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setBulkData", realException);
                }

                // Runs after the exit log and also when the call threw, so the cached array is
                // always returned.
                ObjectArrayCacheExactSize.Cache.Free(ref wrapperPossInstanceArray);
            }

            if (realException != null)
                throw realException;
        }

        /// <summary>
        /// Sets pure (emty) DataObject to the data attribute (i.e. DataObject link).
        /// </summary>
        /// <param name="nrOfElements">The number of elements of the array passed as parameter <paramref name="ppIDataObject"/>.</param>
        /// <param name="riid">The GUID of the interface of the array <paramref name="ppIDataObject"/></param>
        /// <param name="ppIDataObject">Array containing the new value. Array (raw) index is [0..nrOfElements-1].</param>
        void IPMSDataAttributeWriteAccess.setDataObject(int nrOfElements, ref Guid riid, IntPtr[] ppIDataObject)
        {
            object[] wrapperPossInstanceArray = null;

            Exception realException = null;
            // As in setBulkData, ppIDataObject must not be null, because this runs before the try.
            bool empty = (nrOfElements == 0) || (ppIDataObject.Length == 0);
            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeWriteAccess");

            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setDataObject");
                }

                // Must be an IPMSDataObject pointer array; checked before the cache allocation.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                wrapperPossInstanceArray = ObjectArrayCacheExactSize.Cache.Alloc(nrOfElements);

                // Only the first nrOfElements pointers are wrapped, looked up as CPMSDataObject.
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(ppIDataObject, nrOfElements, "CPMSDataObject", wrapperPossInstanceArray);


                // Try to call the inner pure .NET object

                if (IDataAttributeWriteAccessRef != null)
                {
                    IDataObject[] dataObjects = new IDataObject[nrOfElements];

                    UtilityConversion.GetDataObjectArray(wrapperPossInstanceArray, nrOfElements, dataObjects);

                    IDataAttributeWriteAccessRef.DataObject = empty ? null : dataObjects;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeWriteAccessRef or IPMSDataAttributeWriteAccessRef");
                }
            }
            catch (Exception e)
            {
                realException = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setDataObject", realException);
                }

                // Returns the cached array even when the call threw.
                ObjectArrayCacheExactSize.Cache.Free(ref wrapperPossInstanceArray);
            }

            if (realException != null)
                throw realException;
        }

        /// <summary>
        /// Sets an array of DataROIDs to the data attribute.
        /// </summary>
        /// <param name="nrOfElements">The number of elements of the array passed as parameter <paramref name="pBuffer"/></param>
        /// <param name="pBuffer">Array containing the new value.  Array (raw) index is [0..nrOfElements-1].</param>
        void IPMSDataAttributeWriteAccess.setDataROID(int nrOfElements, string[] pBuffer)
        {
            // pBuffer must not be null; this is evaluated outside the try block.
            bool empty = (nrOfElements == 0) || (pBuffer.Length == 0);

            Exception realException = null;
            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeWriteAccess");

            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setDataROID");
                }

                // Try to call the inner pure .NET object
                if (IDataAttributeWriteAccessRef != null)
                {
                    // nrOfElements only decides emptiness; a non-empty pBuffer is stored whole.
                    // Example: nrOfElements 2 with a five-element array stores all five strings.
                    IDataAttributeWriteAccessRef.DataROID = empty
                                                                ? null
                                                                : pBuffer;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeWriteAccessRef or IPMSDataAttributeWriteAccessRef");
                }
            }
            catch (Exception e)
            {
                realException = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setDataROID", realException);
                }
            }
            if (realException != null)
                throw realException;
        }

        /// <summary>
        /// Sets an array of strings to the data attribute.
        /// </summary>
        /// <param name="nrOfElements">The number of elements of the array passed as parameter <paramref name="pBuffer"/></param>
        /// <param name="pBuffer">Array containing the new value.  Array (raw) index is [0..nrOfElements-1].</param>
        void IPMSDataAttributeWriteAccess.setString(int nrOfElements, string[] pBuffer)
        {
            Exception realException = null;
            // pBuffer must not be null; this is evaluated outside the try block.
            bool empty = (nrOfElements == 0) || (pBuffer.Length == 0);
            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeWriteAccess");

            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setString");
                }

                // Try to call the inner pure .NET object
                if (IDataAttributeWriteAccessRef != null)
                {
                    // As in setDataROID, the whole buffer is stored whenever it is non-empty,
                    // regardless of nrOfElements.
                    IDataAttributeWriteAccessRef.String = empty
                                                              ? null
                                                              : pBuffer;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeWriteAccessRef or IPMSDataAttributeWriteAccessRef");
                }
            }
            catch (Exception e)
            {
                realException = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setString", realException);
                }
            }
            if (realException != null)
                throw realException;
        }

        /// <summary>
        /// Sets an array of doubles (i.e. data attribute of type 'double') to the data attribute.
        /// </summary>
        /// <param name="nrOfElements">The number of elements of the array passed as parameter <paramref name="pBuffer"/></param>
        /// <param name="pBuffer">Array containing the new value.  Array (raw) index is [0..nrOfElements-1].</param>
        void IPMSDataAttributeWriteAccess.setDouble(int nrOfElements, double[] pBuffer)
        {
            Exception realException = null;
            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeWriteAccess");
            // pBuffer must not be null; this is evaluated outside the try block.
            bool empty = (nrOfElements == 0) || (pBuffer.Length == 0);

            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setDouble");
                }

                // Try to call the inner pure .NET object
                if (IDataAttributeWriteAccessRef != null)
                {
                    // The array is handed over as is; this wrapper neither copies it nor trims it
                    // to nrOfElements.
                    IDataAttributeWriteAccessRef.Double = empty ? null : pBuffer;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeWriteAccessRef or IPMSDataAttributeWriteAccessRef");
                }
            }
            catch (Exception e)
            {
                realException = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setDouble", realException);
                }
            }
            if (realException != null)
                throw realException;
        }

        /// <summary>
        /// Sets an array of floats (i.e. data attribute of type 'float') to the data attribute.
        /// </summary>
        /// <param name="nrOfElements">The number of elements of the array passed as parameter <paramref name="pBuffer"/></param>
        /// <param name="pBuffer">Array containing the new value.  Array (raw) index is [0..nrOfElements-1].</param>
        void IPMSDataAttributeWriteAccess.setFloat(int nrOfElements, float[] pBuffer)
        {
            Exception realException = null;
            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeWriteAccess");
            // pBuffer must not be null; this is evaluated outside the try block.
            bool empty = (nrOfElements == 0) || (pBuffer.Length == 0);

            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setFloat");
                }

                // Try to call the inner pure .NET object
                if (IDataAttributeWriteAccessRef != null)
                {
                    // The float buffer goes to the Single property; nrOfElements is only tested
                    // for zero.
                    IDataAttributeWriteAccessRef.Single = empty ? null : pBuffer;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeWriteAccessRef or IPMSDataAttributeWriteAccessRef");
                }
            }
            catch (Exception e)
            {
                realException = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setFloat", realException);
                }
            }
            if (realException != null)
                throw realException;
        }

        /// <summary>
        /// Sets an array of 64 bit integers (i.e. data attribute of type '__int64') to the data attribute.
        /// </summary>
        /// <param name="nrOfElements">The number of elements of the array passed as parameter <paramref name="pBuffer"/></param>
        /// <param name="pBuffer">Array containing the new value.  Array (raw) index is [0..nrOfElements-1].</param>
        void IPMSDataAttributeWriteAccess.setHyper(int nrOfElements, long[] pBuffer)
        {
            Exception realException = null;
            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeWriteAccess");
            // pBuffer must not be null; this is evaluated outside the try block.
            bool empty = (nrOfElements == 0) || (pBuffer.Length == 0);

            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setHyper");
                }

                // Try to call the inner pure .NET object
                if (IDataAttributeWriteAccessRef != null)
                {
                    // The 64 bit COM type maps to the Int64 property; a non-empty buffer is stored
                    // whole.
                    IDataAttributeWriteAccessRef.Int64 = empty ? null : pBuffer;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeWriteAccessRef or IPMSDataAttributeWriteAccessRef");
                }
            }
            catch (Exception e)
            {
                realException = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setHyper", realException);
                }
            }
            if (realException != null)
                throw realException;
        }

        /// <summary>
        /// Sets an array of 32 bit unsigned integers (i.e. data attribute of type 'unsigned long') to the data attribute.
        /// </summary>
        /// <param name="nrOfElements">The number of elements of the array passed as parameter <paramref name="pBuffer"/></param>
        /// <param name="pBuffer">Array containing the new value.  Array (raw) index is [0..nrOfElements-1].</param>
        void IPMSDataAttributeWriteAccess.setUnsignedLong(int nrOfElements, uint[] pBuffer)
        {
            Exception realException = null;
            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeWriteAccess");
            // pBuffer must not be null; this is evaluated outside the try block.
            bool empty = (nrOfElements == 0) || (pBuffer.Length == 0);

            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setUnsignedLong");
                }

                // Try to call the inner pure .NET object
                if (IDataAttributeWriteAccessRef != null)
                {
                    // The COM type 'unsigned long' is 32 bit, hence UInt32 rather than a 64 bit
                    // property.
                    IDataAttributeWriteAccessRef.UInt32 = empty ? null : pBuffer;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeWriteAccessRef or IPMSDataAttributeWriteAccessRef");
                }
            }
            catch (Exception e)
            {
                realException = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setUnsignedLong", realException);
                }
            }
            if (realException != null)
                throw realException;
        }

        /// <summary>
        /// Sets an array of 32 bit signed integers (i.e. data attribute of type 'long') to the data attribute.
        /// </summary>
        /// <param name="nrOfElements">The number of elements of the array passed as parameter <paramref name="pBuffer"/></param>
        /// <param name="pBuffer">Array containing the new value.  Array (raw) index is [0..nrOfElements-1].</param>
        void IPMSDataAttributeWriteAccess.setLong(int nrOfElements, int[] pBuffer)
        {
            Exception realException = null;
            // pBuffer must not be null; this is evaluated outside the try block.
            bool empty = (nrOfElements == 0) || (pBuffer.Length == 0);
            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeWriteAccess");

            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setLong");
                }

                // Try to call the inner pure .NET object
                if (IDataAttributeWriteAccessRef != null)
                {
                    // The COM type 'long' is 32 bit, hence Int32 rather than Int64.
                    IDataAttributeWriteAccessRef.Int32 = empty ? null : pBuffer;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeWriteAccessRef or IPMSDataAttributeWriteAccessRef");
                }
            }
            catch (Exception e)
            {
                realException = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setLong", realException);
                }
            }
            if (realException != null)
                throw realException;
        }

        /// <summary>
        /// Sets an array of 16 bit unsigned integers (i.e. data attribute of type 'unsigned short') to the data attribute.
        /// </summary>
        /// <param name="nrOfElements">The number of elements of the array passed as parameter <paramref name="pBuffer"/></param>
        /// <param name="pBuffer">Array containing the new value.  Array (raw) index is [0..nrOfElements-1].</param>
        void IPMSDataAttributeWriteAccess.setUnsignedShort(int nrOfElements, ushort[] pBuffer)
        {
            Exception realException = null;
            // pBuffer must not be null; this is evaluated outside the try block.
            bool empty = (nrOfElements == 0) || (pBuffer.Length == 0);
            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeWriteAccess");

            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setUnsignedShort");
                }

                // Try to call the inner pure .NET object
                if (IDataAttributeWriteAccessRef != null)
                {
                    // 'unsigned short' maps to UInt16; a non-empty buffer is stored whole.
                    IDataAttributeWriteAccessRef.UInt16 = empty ? null : pBuffer;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeWriteAccessRef or IPMSDataAttributeWriteAccessRef");
                }
            }
            catch (Exception e)
            {
                realException = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setUnsignedShort", realException);
                }
            }
            if (realException != null)
                throw realException;
        }

        /// <summary>
        /// Sets an array of 16 bit signed integers (i.e. data attribute of type 'short') to the data attribute.
        /// </summary>
        /// <param name="nrOfElements">The number of elements of the array passed as parameter <paramref name="pBuffer"/></param>
        /// <param name="pBuffer">Array containing the new value.  Array (raw) index is [0..nrOfElements-1].</param>
        void IPMSDataAttributeWriteAccess.setShort(int nrOfElements, short[] pBuffer)
        {
            Exception realException = null;
            // pBuffer must not be null; this is evaluated outside the try block.
            bool empty = (nrOfElements == 0) || (pBuffer.Length == 0);
            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeWriteAccess");

            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setShort");
                }

                // Try to call the inner pure .NET object
                if (IDataAttributeWriteAccessRef != null)
                {
                    // 'short' maps to Int16; a non-empty buffer is stored whole.
                    IDataAttributeWriteAccessRef.Int16 = empty ? null : pBuffer;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeWriteAccessRef or IPMSDataAttributeWriteAccessRef");
                }
            }
            catch (Exception e)
            {
                realException = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setShort", realException);
                }
            }
            if (realException != null)
                throw realException;
        }

        /// <summary>
        /// Sets an array of 8 bit unsigned integers (i.e. bytes; data attribute of type 'unsigned char') to the data attribute.
        /// </summary>
        /// <param name="nrOfElements">The number of elements of the array passed as parameter <paramref name="pBuffer"/></param>
        /// <param name="pBuffer">Array containing the new value.  Array (raw) index is [0..nrOfElements-1].</param>
        void IPMSDataAttributeWriteAccess.setByte(int nrOfElements, byte[] pBuffer)
        {
            Exception realException = null;
            // pBuffer must not be null; this is evaluated outside the try block.
            bool empty = (nrOfElements == 0) || (pBuffer.Length == 0);
            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeWriteAccess");

            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setByte");
                }

                // Try to call the inner pure .NET object
                if (IDataAttributeWriteAccessRef != null)
                {
                    // 'unsigned char' maps to byte; a non-empty buffer is stored whole.
                    IDataAttributeWriteAccessRef.Byte = empty ? null : pBuffer;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeWriteAccessRef or IPMSDataAttributeWriteAccessRef");
                }
            }
            catch (Exception e)
            {
                realException = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeWriteAccess." + "setByte", realException);
                }
            }
            if (realException != null)
                throw realException;
        }
    }
}
