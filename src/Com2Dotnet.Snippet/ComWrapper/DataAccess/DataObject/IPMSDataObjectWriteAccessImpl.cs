/*
 * Adapts a COM-style write interface onto a .NET data-object writer, which is held as an untyped
 * inner object. Each setter takes an attribute tag, an element count, two representation codes and
 * a buffer, and forwards them to the matching typed setter of IDataObjectWriteAccess. Every method
 * runs the same sequence: decide whether the buffer counts as empty, optionally log entry, forward
 * the call, turn any failure into the exception returned by ComUtils.ParseException, log exit with
 * that exception, and only then throw it. The bulk-data and data-object setters also check the
 * requested interface GUID and turn the raw pointer array into .NET wrappers through a pooled
 * object array. They then copy those wrappers into a typed array before forwarding. The only state
 * kept between calls is the inner object given to the constructor.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    /// <summary>
    /// The interface members are implemented explicitly, so they can be called only through an
    /// IPMSDataObjectWriteAccess reference, not through this class type.
    /// </summary>
    internal class IPMSDataObjectWriteAccessImpl : Ipms.DataAccess.DataObject.IPMSDataObjectWriteAccess
    {

        /// <summary>
        /// The wrapped target is stored as Object and is cast to the writer interface only when
        /// used, so an object lacking that interface is accepted here and fails only when a setter
        /// is called.
        /// </summary>
        private Object pureInnerObject;

        /// <summary>
        /// No check is made on the passed object; an unsuitable object is detected later by the
        /// null test on IDataObjectWriteAccessRef in each setter.
        /// </summary>
        public IPMSDataObjectWriteAccessImpl(Object passedObject) { pureInnerObject = passedObject; }

        /// <summary>
        /// The as-cast is repeated on every read and yields null instead of throwing when the inner
        /// object does not implement IDataObjectWriteAccess; each setter reads it twice, once to
        /// test and once to call.
        /// </summary>
        private Public.Interfaces.DataAccess.DataObject.IDataObjectWriteAccess IDataObjectWriteAccessRef { get { return pureInnerObject as Public.Interfaces.DataAccess.DataObject.IDataObjectWriteAccess; } }
        /// <summary>
        /// Forwards an array of bulk-data COM pointers: the pointers are wrapped as .NET objects,
        /// converted to IBulkData and passed on, and riid must equal ComUtils.IPMSBulkDataGuid.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSDataObjectWriteAccess.setBulkData(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, ref Guid riid, IntPtr[] ppIBulkData)
        {

            // Pooled array from ObjectArrayCacheExactSize, declared outside the try so the finally
            // block can hand it back whatever happens.
            Object[] cachedPtrs = null;
            // Holds the converted failure so that LogExit can report it in the finally block
            // before it is thrown.
            Exception exc = null;
            // The || short-circuits, so with a count of zero the pointer array's Length is not
            // read; when this is true the inner writer receives null instead of an array, for
            // example with nrOfElements 3 and an empty ppIBulkData.
            bool bPpBuffBulkDataNull = (nrOfElements == 0) || (ppIBulkData.Length == 0);
            // Read once into a local so that entry and exit logging agree for this call even if
            // the setting changes while it runs.
            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectWriteAccess");

            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setBulkData");
                }
                // Taken before the GUID check, so even a call rejected for a wrong riid has
                // allocated an array, which the finally block frees.
                cachedPtrs = ObjectArrayCacheExactSize.Cache.Alloc(nrOfElements);
                // Throws if riid differs from the expected bulk-data interface ID; the exception
                // is caught below like any other failure.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSBulkDataGuid );
                // Fills cachedPtrs with wrappers for nrOfElements pointers, treated as objects of
                // kind "CPMSBulkData"; this must happen before the conversion below reads
                // cachedPtrs.
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(ppIBulkData, nrOfElements, "CPMSBulkData", cachedPtrs);
                
                if (IDataObjectWriteAccessRef != null)
                {
                    // Sized by nrOfElements, not by ppIBulkData.Length; with a count of 0 this is
                    // an empty array, but null is what gets forwarded.
                    Public.Interfaces.DataAccess.Bulk.IBulkData[] pmsBulkData = new Public.Interfaces.DataAccess.Bulk.IBulkData[nrOfElements];
                    UtilityConversion.GetBulkDataArray(cachedPtrs, nrOfElements, pmsBulkData);
                    // In an unchecked context the tag is reinterpreted as unsigned rather than
                    // rejected, so -1 becomes 4294967295.
                    IDataObjectWriteAccessRef.SetBulkData((uint)dataAttributeTag, pmsRepresentation, dicomRepresentation, bPpBuffBulkDataNull ? null : pmsBulkData);
                }
                else
                {
                    // Thrown inside the try, so this error also passes through ParseException and
                    // the exit log.
                    throw new Public.Exceptions.FailException( pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectWriteAccessRef or IPMSDataObjectWriteAccessRef");
                }
            }		
            catch (Exception e)
            {
                // What is later thrown is whatever ParseException returns, which need not be e
                // itself.
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setBulkData", exc);
                }
                // Returns the pooled array on success and on failure alike, after the exit has
                // been logged.
                ObjectArrayCacheExactSize.Cache.Free(ref cachedPtrs);
            }
            // Thrown only after the finally block, so the exit log has already recorded it and the
            // pooled array is already back.
            if (exc != null) throw exc;
            
        }

        /// <summary>
        /// Follows the same sequence as setBulkData, but for data objects: riid must equal
        /// ComUtils.IPMSDataObjectGuid, and the pointers are wrapped as "CPMSDataObject" before
        /// conversion to IDataObject.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSDataObjectWriteAccess.setDataObject(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, ref Guid riid, IntPtr[] ppIDataObject)
        {
            Object[] cachedPtrsDataObject = null;
            Exception exc = null;
            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectWriteAccess");
            // Short-circuits like the bulk-data flag: a count of 0 skips reading
            // ppIDataObject.Length and forces null to be forwarded.
            bool bPpBuffDataObjectNull = (nrOfElements == 0 || ppIDataObject.Length == 0);
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setDataObject");
                }
                // Unlike setBulkData, the GUID is checked before the pooled array is taken, so a
                // wrong riid leaves cachedPtrsDataObject null when the finally block runs.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                cachedPtrsDataObject = ObjectArrayCacheExactSize.Cache.Alloc(nrOfElements);
                // Wraps nrOfElements pointers into the pooled array, which the conversion below
                // then reads.
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(ppIDataObject, nrOfElements, "CPMSDataObject", cachedPtrsDataObject);
                
                if (IDataObjectWriteAccessRef != null)
                {
                    // Its length follows nrOfElements, and UtilityConversion.GetDataObjectArray
                    // copies the wrappers from the pooled array into it.
                    Public.Interfaces.DataAccess.DataObject.IDataObject[] pmsDataObj = new Public.Interfaces.DataAccess.DataObject.IDataObject[nrOfElements];
                    UtilityConversion.GetDataObjectArray(cachedPtrsDataObject, nrOfElements, pmsDataObj);
                    
                    // The converted array is replaced by null when either the count or the pointer
                    // array is empty, even though it was already filled.
                    IDataObjectWriteAccessRef.SetDataObject((uint)dataAttributeTag, pmsRepresentation, dicomRepresentation, bPpBuffDataObjectNull ? null : pmsDataObj);
                }
                else
                {
                    throw new Public.Exceptions.FailException( pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectWriteAccessRef or IPMSDataObjectWriteAccessRef");
                }
            }		
            catch (Exception e)
            {
                exc= ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setDataObject", exc);
                }
                // Returns the pooled array on every path, including the rejected-GUID path where
                // it was never allocated.
                ObjectArrayCacheExactSize.Cache.Free(ref cachedPtrsDataObject);
            }
            if (exc != null) throw exc;
        }

        /// <summary>
        /// Strings need no wrapping, so pBuffer goes straight to SetDataROID with no GUID check and
        /// no pooled array.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSDataObjectWriteAccess.setDataROID(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, String[] pBuffer)
        {
            
            Exception exc = null;
            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectWriteAccess");
            // A count of 0 short-circuits the test, so pBuffer.Length is read only for a nonzero
            // count.
            bool bPpBuffDataROIDNull = (nrOfElements == 0 || pBuffer.Length == 0);

            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setDataROID");
                }

                if (IDataObjectWriteAccessRef != null)
                {
                    // The whole pBuffer is passed, and nrOfElements only decides between the array
                    // and null, so a count of 2 with a 5-element buffer still forwards all 5
                    // strings; the same holds for each value setter below.
                    IDataObjectWriteAccessRef.SetDataROID((uint)dataAttributeTag, pmsRepresentation, dicomRepresentation, bPpBuffDataROIDNull ? null : pBuffer);	
                }
                else
                {
                    throw new Public.Exceptions.FailException( pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectWriteAccessRef or IPMSDataObjectWriteAccessRef");
                }

            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setDataROID", exc);
                }
            }
            if (exc != null) throw exc;
        }

        /// <summary>
        /// Forwards a string array to SetString with the same empty-to-null rule as setDataROID.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSDataObjectWriteAccess.setString(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, System.String[] pBuffer)
        {
            Exception exc = null;

            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectWriteAccess");
            // True for a zero count or a zero-length buffer; either one makes SetString receive
            // null.
            bool bPpBuffStringNull = (nrOfElements == 0 || pBuffer.Length == 0);
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setString");
                }
                if (IDataObjectWriteAccessRef != null)
                {
                    // The tag's bit pattern is kept by the unsigned cast, as in every setter here.
                    IDataObjectWriteAccessRef.SetString((uint)dataAttributeTag, pmsRepresentation, dicomRepresentation, bPpBuffStringNull ? null : pBuffer);
                }
                else
                {
                    throw new Public.Exceptions.FailException( pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectWriteAccessRef or IPMSDataObjectWriteAccessRef");
                }
            }
            
            catch (Exception e)
            {
                // Any failure, including the FailException from the else branch, is converted here
                // before logging.
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setString", exc);
                }
            }
            if (exc != null) throw exc;
        }

        /// <summary>
        /// Forwards a double[] unchanged to SetDouble.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSDataObjectWriteAccess.setDouble(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, double[] pBuffer)
        {
            // Computed before the try, so anything raised while reading pBuffer.Length bypasses
            // ParseException and the exit log.
            bool bPpBuffDoubleNull = (nrOfElements == 0 || pBuffer.Length == 0);
            

            Exception exc = null;

            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectWriteAccess");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setDouble");
                }
                if (IDataObjectWriteAccessRef != null)
                {
                    // Null replaces the buffer when it is empty or the count is zero; otherwise
                    // the same array instance is handed on.
                    IDataObjectWriteAccessRef.SetDouble((uint)dataAttributeTag, pmsRepresentation, dicomRepresentation, bPpBuffDoubleNull ? null : pBuffer);
                }
                else
                {
                    throw new Public.Exceptions.FailException( pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectWriteAccessRef or IPMSDataObjectWriteAccessRef");
                }
            }
            
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setDouble", exc);
                }
            }
            if (exc != null) throw exc;
        }

        /// <summary>
        /// The COM float setter maps to SetSingle, taking the float[] buffer as is.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSDataObjectWriteAccess.setFloat(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, float[] pBuffer)
        {
            Exception exc = null;

            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectWriteAccess");
            bool bPpBuffFloatNull = (nrOfElements == 0 || pBuffer.Length == 0);
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setFloat");
                }
                if (IDataObjectWriteAccessRef != null)
                {
                    // No element conversion happens; the float[] is passed through or replaced by
                    // null.
                    IDataObjectWriteAccessRef.SetSingle((uint)dataAttributeTag, pmsRepresentation, dicomRepresentation, bPpBuffFloatNull ? null : pBuffer);
                }
                else
                {
                    throw new Public.Exceptions.FailException( pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectWriteAccessRef or IPMSDataObjectWriteAccessRef");
                }
            }
            
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setFloat", exc);
                }
            }
            if (exc != null) throw exc;
        }

        /// <summary>
        /// The hyper setter takes long[], so it maps to SetInt64.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSDataObjectWriteAccess.setHyper(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, long[] pBuffer)
        {
            Exception exc = null;

            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectWriteAccess");
            bool bPpBuffHyperNull = (nrOfElements == 0 || pBuffer.Length == 0);
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setHyper");
                }
                if (IDataObjectWriteAccessRef != null)
                {
                    // Forwards the whole long[] or null, with the tag cast to uint.
                    IDataObjectWriteAccessRef.SetInt64((uint)dataAttributeTag, pmsRepresentation, dicomRepresentation, bPpBuffHyperNull ? null : pBuffer);
                }
                else
                {
                    throw new Public.Exceptions.FailException( pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectWriteAccessRef or IPMSDataObjectWriteAccessRef");
                }
            }
            
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setHyper", exc);
                }
            }
            if (exc != null) throw exc;
        }

        /// <summary>
        /// The unsigned-long setter takes uint[], so it maps to SetUInt32, not to a 64-bit setter.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSDataObjectWriteAccess.setUnsignedLong(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, uint[] pBuffer)
        {
            Exception exc = null;

            bool bPpBuffULongNull = (nrOfElements == 0 || pBuffer.Length == 0);
            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectWriteAccess");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setUnsignedLong");
                }
                if (IDataObjectWriteAccessRef != null)
                {
                    // Passes the uint[] or null, with no range checks on the values.
                    IDataObjectWriteAccessRef.SetUInt32((uint)dataAttributeTag, pmsRepresentation, dicomRepresentation, bPpBuffULongNull ? null : pBuffer);
                }
                else
                {
                    throw new Public.Exceptions.FailException( pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectWriteAccessRef or IPMSDataObjectWriteAccessRef");
                }
            }
            
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setUnsignedLong", exc);
                }
            }
            if (exc != null) throw exc;
        }

        /// <summary>
        /// The long setter takes int[], so it maps to SetInt32.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSDataObjectWriteAccess.setLong(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, int[] pBuffer)
        {
            Exception exc = null;
            bool bPpBuffLongNull = (nrOfElements == 0 || pBuffer.Length == 0);

            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectWriteAccess");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setLong");
                }
                if (IDataObjectWriteAccessRef != null)
                {
                    // Passes the int[] or null, with the same empty test as the other setters.
                    IDataObjectWriteAccessRef.SetInt32((uint)dataAttributeTag, pmsRepresentation, dicomRepresentation, bPpBuffLongNull ? null : pBuffer);
                }
                else
                {
                    throw new Public.Exceptions.FailException( pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectWriteAccessRef or IPMSDataObjectWriteAccessRef");
                }
            }
            
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setLong", exc);
                }
            }
            if (exc != null) throw exc;
        }

        /// <summary>
        /// The unsigned-short setter takes ushort[] and maps to SetUInt16.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSDataObjectWriteAccess.setUnsignedShort(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, ushort[] pBuffer)
        {
            Exception exc = null;

            bool bPpBuffUShortNull = (nrOfElements == 0 || pBuffer.Length == 0);
            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectWriteAccess");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setUnsignedShort");
                }
                if (IDataObjectWriteAccessRef != null)
                {
                    // Passes the ushort[] or null; the count itself is never forwarded.
                    IDataObjectWriteAccessRef.SetUInt16((uint)dataAttributeTag, pmsRepresentation, dicomRepresentation, bPpBuffUShortNull ? null : pBuffer);
                }
                else
                {
                    throw new Public.Exceptions.FailException( pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectWriteAccessRef or IPMSDataObjectWriteAccessRef");
                }
            }
            
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setUnsignedShort", exc);
                }
            }
            if (exc != null) throw exc;
        }

        /// <summary>
        /// The short setter takes Int16[] and maps to SetInt16.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSDataObjectWriteAccess.setShort(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, System.Int16[] pBuffer)
        {
            Exception exc = null;

            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectWriteAccess");
            bool bPpBuffShortNull = (nrOfElements == 0 || pBuffer.Length == 0);
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setShort");
                }
                if (IDataObjectWriteAccessRef != null)
                {
                    // Passes the Int16[] or null, following the same zero-count rule.
                    IDataObjectWriteAccessRef.SetInt16((uint)dataAttributeTag, pmsRepresentation, dicomRepresentation, bPpBuffShortNull ? null : pBuffer);
                }
                else
                {
                    throw new Public.Exceptions.FailException( pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectWriteAccessRef or IPMSDataObjectWriteAccessRef");
                }
            }
            
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setShort", exc);
                }
            }
            if (exc != null) throw exc;
        }

        /// <summary>
        /// Forwards a byte[] to SetByte with the shared empty-to-null rule.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSDataObjectWriteAccess.setByte(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, byte[] pBuffer)
        {
            
            Exception exc = null;
            bool bPpBuffByteNull = (nrOfElements == 0 || pBuffer.Length == 0);

            bool bEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectWriteAccess");
            try
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setByte");
                }
                if (IDataObjectWriteAccessRef != null)
                {
                    // A zero-length byte array reaches SetByte as null, never as an empty array.
                    IDataObjectWriteAccessRef.SetByte((uint)dataAttributeTag, pmsRepresentation, dicomRepresentation, bPpBuffByteNull ? null : pBuffer);
                }
                else
                {
                    throw new Public.Exceptions.FailException( pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectWriteAccessRef or IPMSDataObjectWriteAccessRef");
                }
            }
            catch (Exception e)
            {
                exc = ComUtils.ParseException(e);
            }
            finally
            {
                if (bEntryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectWriteAccess.setByte", exc);
                }
            }
            // Rethrows the converted exception after the exit log, as every setter in this class
            // does.
            if (exc != null) throw exc;
        }
    }
}
