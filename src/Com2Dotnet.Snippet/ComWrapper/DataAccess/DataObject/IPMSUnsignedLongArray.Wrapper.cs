/*
 * Makes a wrapped object usable through the Ipms IPMSUnsignedLongArray interface by forwarding
 * each operation to the IUInt32Array interface. Single elements go through its indexer, ranges
 * through SetElementsRange and GetElementsRange, and size through Capacity and Init. Each method
 * checks whether entry and exit logging is on, logs entry, forwards the call, converts any
 * exception with ComUtils.ParseException, logs exit with it, and only then rethrows. The elements
 * live in the wrapped object. Callers presumably size it with init before reading or writing
 * elements, and index checks are left to IUInt32Array.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

using IPMSUnsignedLongArray = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSUnsignedLongArray;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    internal class IPMSUnsignedLongArrayImpl : Ipms.DataAccess.DataObject.IPMSUnsignedLongArray
    {
        /// <summary>
        /// Set once by the constructor. Every operation reaches the data only through this object.
        /// </summary>
        private object pureInnerObject;

        public IPMSUnsignedLongArrayImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Casts with as on every read, so a wrapped object that is not an IUInt32Array yields
        /// null. Each method turns that null into a FailException.
        /// </summary>
        private IUInt32Array IUInt32ArrayRef
        {
            get
            {
                return this.pureInnerObject as IUInt32Array;
            } // get
        } // IUInt32ArrayRef

        /// <summary>
        /// Hands beginIndex, endIndex and the caller's array straight to SetElementsRange. How many
        /// values are written, and which bounds are enforced, are decided by IUInt32Array.
        /// </summary>
        void IPMSUnsignedLongArray.setElementsRange(int beginIndex, int endIndex, int nrOfElements, uint[] pValues)
        {
            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSUnsignedLongArray");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedLongArray.setElementsRange");

                // The missing-interface case throws inside the try, so it is logged and converted
                // the same way as a failure inside IUInt32Array.
                if (this.IUInt32ArrayRef != null)
                    this.IUInt32ArrayRef.SetElementsRange(beginIndex, endIndex, pValues);
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IUInt32ArrayRef or IPMSUInt32ArrayRef");
            }
            catch (Exception exception)
            {
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedLongArray.setElementsRange", comThrownException);
            } // finally
            if (comThrownException != null)
                throw comThrownException;
        } // setElementsRange

        /// <summary>
        /// Writes one element through the IUInt32Array indexer. An out-of-range index surfaces as
        /// whatever that indexer throws, converted by ParseException.
        /// </summary>
        void IPMSUnsignedLongArray.setElement(int index, uint valueRenamed)
        {
            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSUnsignedLongArray");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedLongArray.setElement");

                if (this.IUInt32ArrayRef != null)
                    this.IUInt32ArrayRef[index] = valueRenamed;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IUInt32ArrayRef or IPMSUInt32ArrayRef");
            }
            catch (Exception exception)
            {
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedLongArray.setElement", comThrownException);
            } // finally
            if (comThrownException != null)
                throw comThrownException;

        } // setElement

        /// <summary>
        /// Fills the caller's array instead of returning a new one. The wrapped object returns its
        /// own array, and at most nrOfElements of its entries are copied into the front of pValues.
        /// </summary>
        void IPMSUnsignedLongArray.getElementsRange(int beginIndex, int endIndex, int nrOfElements, uint[] pValues)
        {
            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSUnsignedLongArray");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedLongArray.getElementsRange");

                if (this.IUInt32ArrayRef != null)
                {
                    uint[] nativeValues = null;
                    nativeValues = this.IUInt32ArrayRef.GetElementsRange(beginIndex, endIndex);

                    // A null result from GetElementsRange is not an error: pValues is left
                    // untouched and the call returns normally.
                    if (nativeValues != null)
                    {
                        // Caps the copy at the smaller count. For example, with nrOfElements 5 and
                        // 3 values returned, pValues[0..2] are filled and the rest keep their old
                        // contents. With nrOfElements 2 and 4 returned, only 2 are copied.
                        int numberOfElements = Math.Min(nrOfElements, nativeValues.Length);
                        // Array.Copy throws if pValues has fewer slots than numberOfElements. That
                        // exception is converted and rethrown like any other.
                        if (pValues != null)
                            Array.Copy(nativeValues, pValues, numberOfElements);
                    } // if
                }
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IUInt32ArrayRef or IPMSUInt32ArrayRef");
            }
            catch (Exception exception)
            {
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedLongArray.getElementsRange", comThrownException);
            } // finally
            if (comThrownException != null)
                throw comThrownException;
        } // getElementsRange

        /// <summary>
        /// Starts the out value at 0 so it is assigned on every path. It then reads the element
        /// through the indexer.
        /// </summary>
        void IPMSUnsignedLongArray.getElement(int index, out uint pValue)
        {
            pValue = 0;

            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSUnsignedLongArray");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedLongArray.getElement");

                if (this.IUInt32ArrayRef != null)
                    pValue = this.IUInt32ArrayRef[index];
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IUInt32ArrayRef or IPMSUInt32ArrayRef");
            }
            catch (Exception exception)
            {
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedLongArray.getElement", comThrownException);
            } // finally
            if (comThrownException != null)
                throw comThrownException;

        } // getElement

        /// <summary>
        /// Reports the wrapped array's Capacity. The out value is 0 whenever the call fails before
        /// that read.
        /// </summary>
        void IPMSUnsignedLongArray.getCapacity(out int pLength)
        {
            pLength = 0;

            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSUnsignedLongArray");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedLongArray.getCapacity");

                if (this.IUInt32ArrayRef != null)
                    pLength = this.IUInt32ArrayRef.Capacity;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IUInt32ArrayRef or IPMSUInt32ArrayRef");
            }
            catch (Exception exception)
            {
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedLongArray.getCapacity", comThrownException);
            } // finally
            if (comThrownException != null)
                throw comThrownException;
        } // getCapacity

        /// <summary>
        /// Passes the length straight to Init. Earlier contents and what a zero or negative length
        /// means are left to IUInt32Array.
        /// </summary>
        void IPMSUnsignedLongArray.init(int length)
        {
            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSUnsignedLongArray");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedLongArray.init");

                if (this.IUInt32ArrayRef != null)
                    this.IUInt32ArrayRef.Init(length);
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IUInt32ArrayRef or IPMSUInt32ArrayRef");
            }
            catch (Exception exception)
            {
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedLongArray.init", comThrownException);
            } // finally
            // Rethrown after the finally block, so LogExit has already recorded the converted
            // exception.
            if (comThrownException != null)
                throw comThrownException;
        } // init
    } // IPMSUnsignedLongArrayImpl
} // namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
