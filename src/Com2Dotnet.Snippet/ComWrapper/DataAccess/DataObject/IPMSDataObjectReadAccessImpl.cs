/*
 * Exposes a wrapped object's typed attribute values to COM callers through
 * IPMSDataObjectReadAccess, writing them into buffers the caller supplies. Every method follows
 * the same steps: it casts the stored object to IDataObjectReadAccess, checks the tag with
 * HasAttribute, fetches that attribute's whole array, and copies at most nrOfElements items into
 * the caller's array. It then reports how many items it copied and how many exist. Object-valued
 * attributes (bulk data and data objects) are turned one by one into interface pointers for the
 * requested riid instead of being copied. Each method zeroes its out counts first, logs entry and
 * exit when logging is enabled for the interface name, and passes any exception through
 * ComUtils.ParseException before rethrowing it.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    /// <summary>
    /// Holds no state besides the wrapped object, so each call is independent. Callers can repeat a
    /// call with a larger buffer after learning the full size from pMaxNrElements.
    /// </summary>
    internal class IPMSDataObjectReadAccessImpl : IPMSDataObjectReadAccess
	{
        /// <summary>
        /// Stored untyped and never checked in the constructor. A wrapped object that lacks
        /// IDataObjectReadAccess is accepted here and fails only when one of the methods is called.
        /// </summary>
        private object pureInnerObject;
        public IPMSDataObjectReadAccessImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// Re-evaluated on every access, so one method call repeats the type test several times. It
        /// yields null rather than throwing when the wrapped object does not implement the
        /// interface, and each method turns that null into a FailException.
        /// </summary>
        private IDataObjectReadAccess IDataObjectReadAccessRef
        {
            get
            {
                return pureInnerObject as IDataObjectReadAccess;
            }
        }

        /// <summary>
        /// Fills ppIBulkData with interface pointers, one for each bulk-data item of the attribute,
        /// in the order the inner object returns them. For example, with nrOfElements 4 and six
        /// items, pointers 0 to 3 are written, pActualNrElements becomes 4 and pMaxNrElements
        /// becomes 6.
        /// </summary>
        void IPMSDataObjectReadAccess.getBulkData(int dataAttributeTag, int nrOfElements, ref Guid riid, IntPtr[] ppIBulkData, out int pActualNrElements, out int pMaxNrElements)
        {
            // Both counts start at zero, so any path that copies nothing reports 0 and 0. That
            // includes a null array coming back from the inner object.
            pActualNrElements = 0;
            pMaxNrElements = 0;

            Exception exception = null;
            // The flag is read once per call, so entry and exit logging stay paired even if the
            // setting changes during the call.
            bool doLog = ComUtils.EntryExitLogging("IPMSDataObjectReadAccess");
            try
            {
                if (doLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getBulkData");
                // Runs before the interface and attribute checks, so the output array is handed to
                // this helper on every call, including calls that later throw NotPresentException
                // or FailException. Slots past the copied count are not written again by the loop
                // below.
                ComUtils.ZeroIntPtrArray(ppIBulkData);

                if (IDataObjectReadAccessRef != null)
                {
                    IBulkData[] bulkDatas = null;

                    // The tag is cast to uint. In the default unchecked context a negative int
                    // keeps its bits, so -1 is looked up as 4294967295.
                    if (IDataObjectReadAccessRef.HasAttribute((uint)dataAttributeTag))
                    {
                        bulkDatas = IDataObjectReadAccessRef.GetBulkData((uint)dataAttributeTag);
                        if (bulkDatas != null)
                        {
                            // Caps the copy at both the caller's request and the available count.
                            // If nrOfElements is zero or negative, the loop does not run and zero
                            // is reported as the actual count.
                            int numElements = Math.Min(nrOfElements, bulkDatas.Length);
                            for (int i = 0; i < numElements; i++)
                            {
                                // Starts at IntPtr.Zero, so a slot gets a zero pointer if the
                                // helper leaves the ref argument unchanged.
                                IntPtr resultInterface = IntPtr.Zero;
                                // Converts the managed item into a pointer for the interface
                                // identified by riid. An exception here stops the loop, so slots
                                // already filled keep their pointers.
                                ComUtils.returnPureAsRequestedCOMInterface(bulkDatas[i], riid, ref resultInterface);
                                ppIBulkData[i] = resultInterface;
                            }
                            pActualNrElements = numElements;
                            // Reports the full length, not the copied count, so a caller can tell
                            // when its buffer was too small.
                            pMaxNrElements = bulkDatas.Length;
                        }
                    }
                    else
                    {
                        // A missing attribute is an error rather than an empty result. Only a null
                        // array from an attribute that is present yields zero counts without an
                        // exception.
                        throw new NotPresentException();
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectReadAccessRef or IPMSDataObjectReadAccessRef");
                }
                // Returning inside try still runs the finally block, which logs exit with a null
                // exception.
                return;
            }
            catch (Exception ex)
            {
                // Whatever ParseException returns is what gets logged and what gets thrown. The
                // original exception is not rethrown directly.
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                // Exit logging happens in finally, so it runs for both successful and failed calls
                // and sees the converted exception before it is rethrown.
                if (doLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getBulkData", exception);
            }
            // The throw sits after the finally block, which lets the exit log record the exception
            // before it propagates.
            if (exception != null) throw exception;
        }

        /// <summary>
        /// Same flow as getBulkData, but it fetches the attribute's data objects and converts each
        /// one to the interface requested by riid. Example: with nrOfElements 10 and two objects,
        /// two pointers are written and both counts are 2.
        /// </summary>
        void IPMSDataObjectReadAccess.getDataObject(int dataAttributeTag, int nrOfElements, ref Guid riid, IntPtr[] ppIDataObject, out int pActualNrElements, out int pMaxNrElements)
        {
            pActualNrElements = 0;
            pMaxNrElements = 0;

            Exception exception = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSDataObjectReadAccess");
            try
            {
                if (doLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getDataObject");
                // Called ahead of the checks, as in getBulkData, so ppIDataObject is passed to the
                // helper even when the call ends in an exception.
                ComUtils.ZeroIntPtrArray(ppIDataObject);

                if (IDataObjectReadAccessRef != null)
                {
                    if (IDataObjectReadAccessRef.HasAttribute((uint)dataAttributeTag))
                    {
                        IDataObject[] dataObject = null;
                        dataObject = IDataObjectReadAccessRef.GetDataObject((uint)dataAttributeTag);
                        if (dataObject != null)
                        {
                            // When the caller asks for more items than exist, the existing length
                            // wins, so the loop never reads past the end of dataObject.
                            int numElements = Math.Min(nrOfElements, dataObject.Length);
                            for (int i = 0; i < numElements; i++)
                            {
                                IntPtr resultInterface = IntPtr.Zero;
                                // Each item is converted separately, so a failure part-way leaves
                                // earlier slots filled and later ones as they were.
                                ComUtils.returnPureAsRequestedCOMInterface(dataObject[i], riid, ref resultInterface);
                                ppIDataObject[i] = resultInterface;
                            }
                            pActualNrElements = numElements;
                            // The full count lets a caller size ppIDataObject correctly on a
                            // second call.
                            pMaxNrElements = dataObject.Length;
                        }
                    }
                    else
                    {
                        throw new NotPresentException();
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectReadAccessRef or IPMSDataObjectReadAccessRef");
                }
                return;
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getDataObject", exception);
            }
            if (exception != null) throw exception;
        }

        /// <summary>
        /// Copies the attribute's ROID strings into pBuffer. Unlike the pointer methods it never
        /// clears the buffer first, so entries past the copied count keep whatever the caller put
        /// there.
        /// </summary>
        void IPMSDataObjectReadAccess.getDataROID(int dataAttributeTag, int nrOfElements, string[] pBuffer, out int pActualNrElements, out int pMaxNrElements)
        {
            pActualNrElements = 0;
            pMaxNrElements = 0;

            Exception exception = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSDataObjectReadAccess");
            try
            {
                if (doLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getDataROID");
                if (IDataObjectReadAccessRef != null)
                {
                    if (IDataObjectReadAccessRef.HasAttribute((uint)dataAttributeTag))
                    {
                        string[] dataROIDs = null;
                        dataROIDs = IDataObjectReadAccessRef.GetDataROID((uint)dataAttributeTag);
                        if (dataROIDs != null)
                        {
                            // With nrOfElements 3 and five ROIDs, three strings are copied and the
                            // counts become 3 and 5.
                            int numElements = Math.Min(nrOfElements, dataROIDs.Length);
                            // A null buffer skips the copy and also leaves pMaxNrElements at zero,
                            // so passing null cannot be used to ask for the size.
                            if (pBuffer != null)
                            {
                                // Copies the string references into pBuffer. If pBuffer is shorter
                                // than numElements, Array.Copy throws, and that exception takes
                                // the usual ParseException path.
                                Array.Copy(dataROIDs, pBuffer, numElements);
                                pActualNrElements = numElements;
                                pMaxNrElements = dataROIDs.Length;
                            }
                        }
                    }
                    else
                    {
                        // Raised only when HasAttribute is false. The interface check above
                        // happens first, so a wrapped object without the interface fails with
                        // FailException instead.
                        throw new NotPresentException();
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectReadAccessRef or IPMSDataObjectReadAccessRef");
                }
                return;
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getDataROID", exception);
            }
            if (exception != null) throw exception;
        }

        /// <summary>
        /// Copies the attribute's strings into pBuffer, using the same counting rules as
        /// getDataROID.
        /// </summary>
        void IPMSDataObjectReadAccess.getString(int dataAttributeTag, int nrOfElements, string[] pBuffer, out int pActualNrElements, out int pMaxNrElements)
        {
            pActualNrElements = 0;
            pMaxNrElements = 0;

            Exception exception = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSDataObjectReadAccess");
            try
            {
                if (doLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getString");
                if (IDataObjectReadAccessRef != null)
                {
                    string[] results = null;
                    // HasAttribute guards the fetch, so GetString is called only for a tag the
                    // object reports as present.
                    if (IDataObjectReadAccessRef.HasAttribute((uint)dataAttributeTag))
                    {
                        results = IDataObjectReadAccessRef.GetString((uint)dataAttributeTag);
                        if (results != null)
                        {
                            // If results is empty, numElements is zero and both counts are 0 even
                            // though the attribute exists.
                            int numElements = Math.Min(nrOfElements, results.Length);
                            if (pBuffer != null)
                            {
                                // The copy always starts at index 0 of both arrays, so the first
                                // numElements strings are returned and there is no offset for
                                // reading later items.
                                Array.Copy(results, pBuffer, numElements);
                                pActualNrElements = numElements;
                                pMaxNrElements = results.Length;
                            }
                        }
                    }
                    else
                    {
                        throw new NotPresentException();
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectReadAccessRef or IPMSDataObjectReadAccessRef");
                }
                return;
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getString", exception);
            }
            if (exception != null) throw exception;
        }

        /// <summary>
        /// Copies the attribute's double values into pBuffer. Example: with nrOfElements 8 and
        /// three values, three doubles are copied, actual is 3 and max is 3.
        /// </summary>
        void IPMSDataObjectReadAccess.getDouble(int dataAttributeTag, int nrOfElements, double[] pBuffer, out int pActualNrElements, out int pMaxNrElements)
        {
            pActualNrElements = 0;
            pMaxNrElements = 0;

            Exception exception = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSDataObjectReadAccess");
            try
            {
                if (doLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getDouble");
                if (IDataObjectReadAccessRef != null)
                {
                    if (IDataObjectReadAccessRef.HasAttribute((uint)dataAttributeTag))
                    {
                        double[] results = null;
                        results = IDataObjectReadAccessRef.GetDouble((uint)dataAttributeTag);
                        if (results != null)
                        {
                            int numElements = Math.Min(nrOfElements, results.Length);
                            // As in the other buffer methods, a null pBuffer leaves both counts at
                            // zero and raises no exception.
                            if (pBuffer != null)
                            {
                                // Array.Copy throws if pBuffer is shorter than numElements,
                                // because the cap uses nrOfElements and not pBuffer.Length.
                                Array.Copy(results, pBuffer, numElements);
                                pActualNrElements = numElements;
                                pMaxNrElements = results.Length;
                            }
                        }
                    }
                    else
                    {
                        throw new NotPresentException();
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectReadAccessRef or IPMSDataObjectReadAccessRef");
                }
                return;
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getDouble", exception);
            }
            if (exception != null) throw exception;
        }

        /// <summary>
        /// Copies the attribute's single-precision values into pBuffer. The inner getter is
        /// GetSingle, the .NET name for float.
        /// </summary>
        void IPMSDataObjectReadAccess.getFloat(int dataAttributeTag, int nrOfElements, float[] pBuffer, out int pActualNrElements, out int pMaxNrElements)
        {
            pActualNrElements = 0;
            pMaxNrElements = 0;

            Exception exception = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSDataObjectReadAccess");
            try
            {
                if (doLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getFloat");
                if (IDataObjectReadAccessRef != null)
                {
                    if (IDataObjectReadAccessRef.HasAttribute((uint)dataAttributeTag))
                    {
                        float[] results = null;
                        // The element type matches exactly, so Array.Copy needs no conversion
                        // between results and pBuffer.
                        results = IDataObjectReadAccessRef.GetSingle((uint)dataAttributeTag);
                        if (results != null)
                        {
                            int numElements = Math.Min(nrOfElements, results.Length);
                            if (pBuffer != null)
                            {
                                Array.Copy(results, pBuffer, numElements);
                                pActualNrElements = numElements;
                                pMaxNrElements = results.Length;
                            }
                        }
                    }
                    else
                    {
                        throw new NotPresentException();
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectReadAccessRef or IPMSDataObjectReadAccessRef");
                }
                return;
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getFloat", exception);
            }
            if (exception != null) throw exception;
        }

        /// <summary>
        /// Copies 64-bit values into pBuffer. In COM IDL naming, hyper is the 64-bit integer, which
        /// is why this method reads GetInt64.
        /// </summary>
        void IPMSDataObjectReadAccess.getHyper(int dataAttributeTag, int nrOfElements, long[] pBuffer, out int pActualNrElements, out int pMaxNrElements)
        {
            pActualNrElements = 0;
            pMaxNrElements = 0;

            Exception exception = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSDataObjectReadAccess");
            try
            {
                if (doLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getHyper");
                if (IDataObjectReadAccessRef != null)
                {
                    if (IDataObjectReadAccessRef.HasAttribute((uint)dataAttributeTag))
                    {
                        long[] results = null;
                        results = IDataObjectReadAccessRef.GetInt64((uint)dataAttributeTag);
                        if (results != null)
                        {
                            // The caller's nrOfElements may be smaller than the attribute, and the
                            // remaining values are reported through pMaxNrElements only.
                            int numElements = Math.Min(nrOfElements, results.Length);
                            if (pBuffer != null)
                            {
                                Array.Copy(results, pBuffer, numElements);
                                pActualNrElements = numElements;
                                pMaxNrElements = results.Length;
                            }
                        }
                    }
                    else
                    {
                        throw new NotPresentException();
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectReadAccessRef or IPMSDataObjectReadAccessRef");
                }
                return;
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getHyper", exception);
            }
            if (exception != null) throw exception;
        }

        /// <summary>
        /// Copies unsigned 32-bit values into pBuffer. In COM IDL naming, unsigned long is 32 bits
        /// wide, hence GetUInt32.
        /// </summary>
        void IPMSDataObjectReadAccess.getUnsignedLong(int dataAttributeTag, int nrOfElements, uint[] pBuffer, out int pActualNrElements, out int pMaxNrElements)
        {
            pActualNrElements = 0;
            pMaxNrElements = 0;

            Exception exception = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSDataObjectReadAccess");
            try
            {
                if (doLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getUnsignedLong");
                if (IDataObjectReadAccessRef != null)
                {
                    if (IDataObjectReadAccessRef.HasAttribute((uint)dataAttributeTag))
                    {
                        uint[] results = null;
                        results = IDataObjectReadAccessRef.GetUInt32((uint)dataAttributeTag);
                        if (results != null)
                        {
                            // With nrOfElements 0, nothing is copied, but the counts are still
                            // set: actual is 0 and max is the attribute's length, provided pBuffer
                            // is non-null.
                            int numElements = Math.Min(nrOfElements, results.Length);
                            if (pBuffer != null)
                            {
                                Array.Copy(results, pBuffer, numElements);
                                pActualNrElements = numElements;
                                pMaxNrElements = results.Length;
                            }
                        }
                    }
                    else
                    {
                        throw new NotPresentException();
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectReadAccessRef or IPMSDataObjectReadAccessRef");
                }
                return;
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getUnsignedLong", exception);
            }
            if (exception != null) throw exception;
        }

        /// <summary>
        /// Copies signed 32-bit values into pBuffer. In COM IDL naming, long is 32 bits, so this
        /// reads GetInt32 and not GetInt64.
        /// </summary>
        void IPMSDataObjectReadAccess.getLong(int dataAttributeTag, int nrOfElements, int[] pBuffer, out int pActualNrElements, out int pMaxNrElements)
        {
            pActualNrElements = 0;
            pMaxNrElements = 0;

            Exception exception = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSDataObjectReadAccess");
            try
            {
                if (doLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getLong");
                if (IDataObjectReadAccessRef != null)
                {
                    if (IDataObjectReadAccessRef.HasAttribute((uint)dataAttributeTag))
                    {
                        int[] results = null;
                        results = IDataObjectReadAccessRef.GetInt32((uint)dataAttributeTag);
                        if (results != null)
                        {
                            // A negative nrOfElements makes numElements negative, and Array.Copy
                            // then throws ArgumentOutOfRangeException, which is handled like any
                            // other failure.
                            int numElements = Math.Min(nrOfElements, results.Length);
                            if (pBuffer != null)
                            {
                                Array.Copy(results, pBuffer, numElements);
                                pActualNrElements = numElements;
                                pMaxNrElements = results.Length;
                            }
                        }
                    }
                    else
                    {
                        throw new NotPresentException();
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectReadAccessRef or IPMSDataObjectReadAccessRef");
                }
                return;
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getLong", exception);
            }
            if (exception != null) throw exception;
        }

        /// <summary>
        /// Copies unsigned 16-bit values into pBuffer, read through GetUInt16.
        /// </summary>
        void IPMSDataObjectReadAccess.getUnsignedShort(int dataAttributeTag, int nrOfElements, ushort[] pBuffer, out int pActualNrElements, out int pMaxNrElements)
        {
            pActualNrElements = 0;
            pMaxNrElements = 0;

            Exception exception = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSDataObjectReadAccess");
            try
            {
                if (doLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getUnsignedShort");
                if (IDataObjectReadAccessRef != null)
                {
                    if (IDataObjectReadAccessRef.HasAttribute((uint)dataAttributeTag))
                    {
                        ushort[] results = null;
                        results = IDataObjectReadAccessRef.GetUInt16((uint)dataAttributeTag);
                        if (results != null)
                        {
                            // Example: nrOfElements 2 with ten values copies the first two and
                            // reports 2 and 10.
                            int numElements = Math.Min(nrOfElements, results.Length);
                            if (pBuffer != null)
                            {
                                Array.Copy(results, pBuffer, numElements);
                                pActualNrElements = numElements;
                                pMaxNrElements = results.Length;
                            }
                        }
                    }
                    else
                    {
                        throw new NotPresentException();
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectReadAccessRef or IPMSDataObjectReadAccessRef");
                }
                return;
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getUnsignedShort", exception);
            }
            if (exception != null) throw exception;
        }

        /// <summary>
        /// Copies signed 16-bit values into pBuffer, read through GetInt16, using the same flow as
        /// the other numeric getters.
        /// </summary>
        void IPMSDataObjectReadAccess.getShort(int dataAttributeTag, int nrOfElements, short[] pBuffer, out int pActualNrElements, out int pMaxNrElements)
        {
            pActualNrElements = 0;
            pMaxNrElements = 0;

            Exception exception = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSDataObjectReadAccess");
            try
            {
                if (doLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getShort");
                if (IDataObjectReadAccessRef != null)
                {
                    if (IDataObjectReadAccessRef.HasAttribute((uint)dataAttributeTag))
                    {
                        short[] results = null;
                        results = IDataObjectReadAccessRef.GetInt16((uint)dataAttributeTag);
                        if (results != null)
                        {
                            // The minimum keeps the copy within the source array. Whether it fits
                            // the destination depends on the caller sizing pBuffer to at least
                            // nrOfElements.
                            int numElements = Math.Min(nrOfElements, results.Length);
                            if (pBuffer != null)
                            {
                                Array.Copy(results, pBuffer, numElements);
                                pActualNrElements = numElements;
                                pMaxNrElements = results.Length;
                            }
                        }
                    }
                    else
                    {
                        throw new NotPresentException();
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectReadAccessRef or IPMSDataObjectReadAccessRef");
                }
                return;
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getShort", exception);
            }
            if (exception != null) throw exception;
        }

        /// <summary>
        /// Copies raw byte values into pBuffer, read through GetByte. It follows the same counting
        /// and exception rules as the other buffer methods.
        /// </summary>
        void IPMSDataObjectReadAccess.getByte(int dataAttributeTag, int nrOfElements, Byte[] pBuffer, out int pActualNrElements, out int pMaxNrElements)
        {
            pActualNrElements = 0;
            pMaxNrElements = 0;

            Exception exception = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSDataObjectReadAccess");
            try
            {
                if (doLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getByte");
                if (IDataObjectReadAccessRef != null)
                {
                    if (IDataObjectReadAccessRef.HasAttribute((uint)dataAttributeTag))
                    {
                        byte[] results = null;
                        results = IDataObjectReadAccessRef.GetByte((uint)dataAttributeTag);
                        if (results != null)
                        {
                            // With six bytes and nrOfElements 6, all six are copied and both
                            // counts are 6, which tells the caller nothing was left out.
                            int numElements = Math.Min(nrOfElements, results.Length);
                            if (pBuffer != null)
                            {
                                Array.Copy(results, pBuffer, numElements);
                                pActualNrElements = numElements;
                                pMaxNrElements = results.Length;
                            }
                        }
                    }
                    else
                    {
                        // Same NotPresentException rule as the other getters: the tag must be
                        // reported by HasAttribute, or the call fails even if the caller's buffer
                        // is empty.
                        throw new NotPresentException();
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectReadAccessRef or IPMSDataObjectReadAccessRef");
                }
                return;
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectReadAccess.getByte", exception);
            }
            // Reached only after the finally block has logged exit, so a failed byte read is
            // logged once and then surfaces to the caller as the converted exception.
            if (exception != null) throw exception;
        }
    }
}
