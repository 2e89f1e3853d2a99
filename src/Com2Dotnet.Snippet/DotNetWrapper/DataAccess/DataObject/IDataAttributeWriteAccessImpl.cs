/*
 * Forwards typed array writes from the .NET IDataAttributeWriteAccess interface to a wrapped COM
 * object cast to IPMSDataAttributeWriteAccess, with one write-only property per element type. Each
 * setter runs the same steps: take the element count, replace null or empty input with a fresh
 * empty array, optionally log entry, and call the matching COM set method with count and array. It
 * then holds any exception as the ComUtils.ParseException result, logs exit with that exception,
 * and rethrows it. The DataObject and BulkData setters also turn managed objects into interface
 * pointers in a pooled IntPtr array, which their finally blocks release and return to the pool.
 */
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    using System;

    using Framework;
    using Ipms.DataAccess.DataObject;
    using EvvaVex.Public.Exceptions;
    using EvvaVex.Public.Interfaces.DataAccess.Bulk;
    using EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Base.Utilities.Collections;

    /// <summary>
    /// The only state is the object handed to the constructor, and every setter reaches the COM
    /// side through it again on each call.
    /// </summary>
    internal class IDataAttributeWriteAccessImpl 
        :IDataAttributeWriteAccess
    {
        /// <summary>
        /// Stored untyped, so the interface cast is repeated on every access through
        /// IPMSDataAttributeWriteAccessRef rather than checked once here.
        /// </summary>
        private object comExternObject = null;
        /// <summary>
        /// Accepts any object without a check; an object that does not implement
        /// IPMSDataAttributeWriteAccess is only noticed when a setter runs.
        /// </summary>
        public IDataAttributeWriteAccessImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

        private IPMSDataAttributeWriteAccess IPMSDataAttributeWriteAccessRef
        {
            get
            {
                // The as cast yields null instead of throwing when the object lacks the interface,
                // so the setter's COM call then raises NullReferenceException inside its try
                // block, and that exception is handled by ComUtils.ParseException like a COM
                // failure.
                return comExternObject as IPMSDataAttributeWriteAccess;
            }
        }

        #region IDataAttributeWriteAccess Members

        /// <summary>
        /// Write-only because the explicit implementation can only supply the accessors the
        /// interface declares, so nothing written here can be read back through this wrapper.
        /// </summary>
        byte[] IDataAttributeWriteAccess.Byte
        {
            set
            {
                Exception pmsException = null;
                // The count comes from the caller's array before any substitution: null gives 0
                // and a three-byte array gives 3, and this number goes to the COM call beside the
                // array.
                int length = (value != null ? value.Length : 0);
                byte[] workingValue = value;
                // Null and zero-length input both become a fresh empty array, so the COM call
                // never receives a null reference; for null input the call becomes setByte(0, new
                // byte[0]).
                if (length == 0)
                {
                    workingValue = new byte[0];
                } /* fi */
                // Read once and reused in finally, so entry and exit records stay paired even if
                // the logging setting changes during the call.
                bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataAttributeWriteAccess");
                try
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogEntry(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.Byte");
                    } /* fi */


                    // Length and array go to the COM method as separate arguments, so the count
                    // must match the array; both are derived from the same value above.
                    IPMSDataAttributeWriteAccessRef.setByte(
                        length,
                        workingValue);
                }
                catch (Exception ex)
                {
                    // The failure is stored rather than thrown so that the finally block can log
                    // it as the exit result before it leaves the setter.
                    pmsException = ComUtils.ParseException(ex);
                }
                finally
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogExit(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.Byte",
                            pmsException);
                    } /* fi */
                } /* finally */
                // Thrown only after exit logging has finished, and what is thrown is the
                // ParseException result, which need not be the caught exception itself.
                if (pmsException != null)
                {
                    throw pmsException;
                } /* fi */
            }
        } /* Byte */

        /// <summary>
        /// Same flow as Byte, mapped to the COM setShort method for 16-bit signed values.
        /// </summary>
        short[] IDataAttributeWriteAccess.Int16
        {
            set
            {
                Exception pmsException = null;
                int length = (value != null ? value.Length : 0);
                short[] workingValue = value;
                if (length == 0)
                {
                    workingValue = new short[0];
                } /* fi */
                bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataAttributeWriteAccess");
                try
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogEntry(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.Int16");
                    } /* fi */


                    IPMSDataAttributeWriteAccessRef.setShort(
                        length,
                        workingValue);
                }
                catch (Exception ex)
                {
                    pmsException = ComUtils.ParseException(ex);
                }
                finally
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogExit(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.Int16",
                            pmsException);
                    } /* fi */
                } /* finally */
                if (pmsException != null)
                {
                    throw pmsException;
                } /* fi */
            }
        } /* Int16 */

        /// <summary>
        /// Maps to setUnsignedShort; the unsigned array passes through as it is, with no conversion
        /// to a signed type.
        /// </summary>
        ushort[] IDataAttributeWriteAccess.UInt16
        {
            set
            {
                Exception pmsException = null;
                int length = (value != null ? value.Length : 0);
                ushort[] workingValue = value;
                if (length == 0)
                {
                    workingValue = new ushort[0];
                } /* fi */
                bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataAttributeWriteAccess");
                try
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogEntry(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.UInt16");
                    } /* fi */


                    IPMSDataAttributeWriteAccessRef.setUnsignedShort(
                        length,
                        workingValue);
                }
                catch (Exception ex)
                {
                    pmsException = ComUtils.ParseException(ex);
                }
                finally
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogExit(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.UInt16",
                            pmsException);
                    } /* fi */
                } /* finally */
                if (pmsException != null)
                {
                    throw pmsException;
                } /* fi */
            }
        } /* UInt16 */

        /// <summary>
        /// Maps to setLong because in COM IDL long is a 32-bit integer, so pairing .NET long with
        /// setLong would pick the wrong width.
        /// </summary>
        int[] IDataAttributeWriteAccess.Int32
        {
            set
            {
                Exception pmsException = null;
                int length = (value != null ? value.Length : 0);
                int[] workingValue = value;
                if (length == 0)
                {
                    workingValue = new int[0];
                } /* fi */
                bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataAttributeWriteAccess");
                try
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogEntry(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.Int32");
                    } /* fi */


                    IPMSDataAttributeWriteAccessRef.setLong(
                        length,
                        workingValue);
                }
                catch (Exception ex)
                {
                    pmsException = ComUtils.ParseException(ex);
                }
                finally
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogExit(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.Int32",
                            pmsException);
                    } /* fi */
                } /* finally */
                if (pmsException != null)
                {
                    throw pmsException;
                } /* fi */
            }
        } /* Int32 */

        /// <summary>
        /// Maps to setUnsignedLong, the IDL name for an unsigned 32-bit integer.
        /// </summary>
        uint[] IDataAttributeWriteAccess.UInt32
        {
            set
            {
                Exception pmsException = null;
                int length = (value != null ? value.Length : 0);
                uint[] workingValue = value;
                if (length == 0)
                {
                    workingValue = new uint[0];
                } /* fi */
                bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataAttributeWriteAccess");
                try
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogEntry(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.UInt32");
                    } /* fi */


                    IPMSDataAttributeWriteAccessRef.setUnsignedLong(
                        length,
                        workingValue);
                }
                catch (Exception ex)
                {
                    pmsException = ComUtils.ParseException(ex);
                }
                finally
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogExit(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.UInt32",
                            pmsException);
                    } /* fi */
                } /* finally */
                if (pmsException != null)
                {
                    throw pmsException;
                } /* fi */
            }
        } /* UInt32 */

        /// <summary>
        /// Maps to setHyper, the IDL name for a 64-bit integer; it is the only setter here that
        /// carries 64-bit integer values.
        /// </summary>
        long[] IDataAttributeWriteAccess.Int64
        {
            set
            {
                Exception pmsException = null;
                int length = (value != null ? value.Length : 0);
                long[] workingValue = value;
                if (length == 0)
                {
                    workingValue = new long[0];
                } /* fi */
                bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataAttributeWriteAccess");
                try
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogEntry(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.Int64");
                    } /* fi */


                    IPMSDataAttributeWriteAccessRef.setHyper(
                        length,
                        workingValue);
                }
                catch (Exception ex)
                {
                    pmsException = ComUtils.ParseException(ex);
                }
                finally
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogExit(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.Int64",
                            pmsException);
                    } /* fi */
                } /* finally */
                if (pmsException != null)
                {
                    throw pmsException;
                } /* fi */
            }
        } /* Int64 */

        /// <summary>
        /// Maps to setFloat for 32-bit floating point values, with the same null and empty handling
        /// as the integer setters.
        /// </summary>
        float[] IDataAttributeWriteAccess.Single
        {
            set
            {
                Exception pmsException = null;
                int length = (value != null ? value.Length : 0);
                float[] workingValue = value;
                if (length == 0)
                {
                    workingValue = new float[0];
                } /* fi */
                bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataAttributeWriteAccess");
                try
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogEntry(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.Single");
                    } /* fi */


                    IPMSDataAttributeWriteAccessRef.setFloat(
                        length,
                        workingValue);
                }
                catch (Exception ex)
                {
                    pmsException = ComUtils.ParseException(ex);
                }
                finally
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogExit(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.Single",
                            pmsException);
                    } /* fi */
                } /* finally */
                if (pmsException != null)
                {
                    throw pmsException;
                } /* fi */
            }
        } /* Single */

        /// <summary>
        /// Maps to setDouble for 64-bit floating point values.
        /// </summary>
        double[] IDataAttributeWriteAccess.Double
        {
            set
            {
                Exception pmsException = null;
                int length = (value != null ? value.Length : 0);
                double[] workingValue = value;
                if (length == 0)
                {
                    workingValue = new double[0];
                } /* fi */
                bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataAttributeWriteAccess");
                try
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogEntry(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.Double");
                    } /* fi */


                    IPMSDataAttributeWriteAccessRef.setDouble(
                        length,
                        workingValue);
                }
                catch (Exception ex)
                {
                    pmsException = ComUtils.ParseException(ex);
                }
                finally
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogExit(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.Double",
                            pmsException);
                    } /* fi */
                } /* finally */
                if (pmsException != null)
                {
                    throw pmsException;
                } /* fi */
            }
        } /* Double */

        /// <summary>
        /// Only the outer array is replaced when null or empty; null elements inside a non-empty
        /// array are passed to setString unchanged.
        /// </summary>
        string[] IDataAttributeWriteAccess.String
        {
            set
            {
                Exception pmsException = null;
                int length = (value != null ? value.Length : 0);
                string[] workingValue = value;
                if (length == 0)
                {
                    workingValue = new string[0];
                } /* fi */
                bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataAttributeWriteAccess");
                try
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogEntry(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.String");
                    } /* fi */


                    IPMSDataAttributeWriteAccessRef.setString(
                        length,
                        workingValue);
                }
                catch (Exception ex)
                {
                    pmsException = ComUtils.ParseException(ex);
                }
                finally
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogExit(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.String",
                            pmsException);
                    } /* fi */
                } /* finally */
                if (pmsException != null)
                {
                    throw pmsException;
                } /* fi */
            }
        } /* String */

        /// <summary>
        /// Sends a string array through setDataROID with the same count and empty-array handling as
        /// the String setter.
        /// </summary>
        string[] IDataAttributeWriteAccess.DataROID
        {
            set
            {
                Exception pmsException = null;
                int length = (value != null ? value.Length : 0);
                string[] workingValue = value;
                if (length == 0)
                {
                    workingValue = new string[0];
                } /* fi */
                bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataAttributeWriteAccess");
                try
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogEntry(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.DataROID");
                    } /* fi */


                    IPMSDataAttributeWriteAccessRef.setDataROID(
                        length,
                        workingValue);
                }
                catch (Exception ex)
                {
                    pmsException = ComUtils.ParseException(ex);
                }
                finally
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogExit(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.DataROID",
                            pmsException);
                    } /* fi */
                } /* finally */
                if (pmsException != null)
                {
                    throw pmsException;
                } /* fi */
            }
        } /* DataROID */

        /// <summary>
        /// Unlike the value setters, managed objects are not passed straight to COM: each element
        /// is first turned into an interface pointer for the interface identified by
        /// ComUtils.IPMSDataObjectGuid.
        /// </summary>
        IDataObject[] IDataAttributeWriteAccess.DataObject
        {
            set
            {
                Exception pmsException = null;
                // Null input gives a count of 0, but this setter substitutes no empty array, so
                // value itself, possibly null, is handed to ReturnPureAsRequestedCOMInterfaces.
                int length = (value != null ? value.Length : 0);
                // The pointer array comes from a shared pool and is allocated before the try
                // block, so a failure here propagates directly, without exit logging or the
                // cleanup in finally.
                IntPtr[] working_pValue
                    = IntPtrArrayCacheLargeEnough.Cache.Alloc(length);
                // Zeroing makes any slot the conversion does not fill hold IntPtr.Zero, whatever
                // the pooled array held before.
                ComUtils.ZeroIntPtrArray(working_pValue);
                bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataAttributeWriteAccess");
                try
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogEntry(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.DataObject");
                    } /* fi */

                    // Converts value into the pointer array using the same interface identifier
                    // that is later passed to setDataObject, so the pointers and the declared
                    // interface agree.
                    ComUtils.ReturnPureAsRequestedCOMInterfaces(
                        value,
                        ComUtils.IPMSDataObjectGuid,
                        working_pValue);


                    // The identifier is passed by reference to the shared ComUtils field, so the
                    // COM side is told which interface the pointers stand for; the conversion
                    // above must use the same field.
                    IPMSDataAttributeWriteAccessRef.setDataObject(
                        length,
                        ref ComUtils.IPMSDataObjectGuid,
                        working_pValue);
                }
                catch (Exception ex)
                {
                    pmsException = ComUtils.ParseException(ex);
                }
                finally
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogExit(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.DataObject",
                            pmsException);
                    } /* fi */
                    // Releases the pointers produced by the conversion before the array is
                    // returned to the pool with Free; both steps run on success and on failure
                    // alike.
                    ComUtils.ReleaseArray(working_pValue);
                    IntPtrArrayCacheLargeEnough.Cache.Free(ref working_pValue);
                } /* finally */
                if (pmsException != null)
                {
                    throw pmsException;
                } /* fi */
            }
        } /* DataObject */

        /// <summary>
        /// Same conversion scheme as DataObject but for IPMSBulkDataGuid, and null input is
        /// replaced by an empty array as in the value setters.
        /// </summary>
        IBulkData[] IDataAttributeWriteAccess.BulkData
        {
            set
            {
                Exception pmsException = null;
                int length = (value != null ? value.Length : 0);
                IBulkData[] workingValue = value;
                if (length == 0)
                {
                    workingValue = new IBulkData[0];
                } /* fi */
                // Starts as null and is only allocated inside the try block, so an allocation or
                // zeroing failure is caught, logged and rethrown like any other, and the finally
                // block then runs ReleaseArray and Free on whatever working_pValue holds, null
                // included.
                IntPtr[] working_pValue = null;
                bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataAttributeWriteAccess");
                try
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogEntry(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.BulkData");
                    } /* fi */

                    working_pValue
                        = IntPtrArrayCacheLargeEnough.Cache.Alloc(length);
                    ComUtils.ZeroIntPtrArray(working_pValue);
                    // Converts workingValue, which is never null here, so the conversion receives
                    // an empty array rather than null when no items are given.
                    ComUtils.ReturnPureAsRequestedCOMInterfaces(
                        workingValue,
                        ComUtils.IPMSBulkDataGuid,
                        working_pValue);


                    IPMSDataAttributeWriteAccessRef.setBulkData(
                        length,
                        ref ComUtils.IPMSBulkDataGuid,
                        working_pValue);
                }
                catch (Exception ex)
                {
                    pmsException = ComUtils.ParseException(ex);
                }
                finally
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogExit(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataAttributeWriteAccess.BulkData",
                            pmsException);
                    } /* fi */
                    // This cleanup pairs with the allocation at the start of the try block and
                    // runs whether the COM call succeeded or not.
                    ComUtils.ReleaseArray(working_pValue);
                    IntPtrArrayCacheLargeEnough.Cache.Free(ref working_pValue);
                } /* finally */
                if (pmsException != null)
                {
                    throw pmsException;
                } /* fi */
            }
        } /* BulkData */

        #endregion
    }
}
