/*
 * Makes a wrapped object usable through the Ipms IPMSUnsignedShortArray interface by forwarding
 * each operation to IUInt16Array. Single elements go through its indexer, ranges through
 * SetElementsRange and GetElementsRange, and size through Capacity and Init. Every method checks
 * whether entry and exit logging is on, logs entry, and forwards the call. Any exception is
 * converted with ComUtils.ParseException and logged at exit, and only then rethrown. The element
 * data stays in the wrapped object; this class keeps only the reference to it.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using IPMSUnsignedShortArray =  Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSUnsignedShortArray;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    internal class IPMSUnsignedShortArrayImpl : Ipms.DataAccess.DataObject.IPMSUnsignedShortArray
    {
        /// <summary>
        /// Set once in the constructor. Every operation reaches the data through this reference.
        /// </summary>
        private object pureInnerObject;

        public IPMSUnsignedShortArrayImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Casts with as on each read, returning null instead of throwing when the object is not an
        /// IUInt16Array. Each method checks that before use.
        /// </summary>
        private IUInt16Array IUInt16ArrayRef
        {
            get
            {
                return this.pureInnerObject as IUInt16Array;
            } // get
        } // IUInt16ArrayRef

        /// <summary>
        /// Passes beginIndex, endIndex and the caller's array straight to SetElementsRange. The
        /// bounds and how many values are taken are decided by IUInt16Array.
        /// </summary>
        void IPMSUnsignedShortArray.setElementsRange(int beginIndex, int endIndex, int nrOfElements, ushort[] pValues)
        {
            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSUnsignedShortArray");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedShortArray.setElementsRange");

                // A wrapped object without IUInt16Array becomes a FailException inside the try. It
                // is therefore converted and logged at exit like any other failure.
                if (this.IUInt16ArrayRef != null)
                    this.IUInt16ArrayRef.SetElementsRange(beginIndex, endIndex, pValues);
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IUInt16ArrayRef or IPMSUInt16ArrayRef");
            }
            catch (Exception exception)
            {
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedShortArray.setElementsRange", comThrownException);
            } // finally
            if (comThrownException != null)
                throw comThrownException;
        } // setElementsRange

        /// <summary>
        /// Writes one element through the IUInt16Array indexer. An invalid index surfaces as
        /// whatever that indexer throws, after conversion by ParseException.
        /// </summary>
        void IPMSUnsignedShortArray.setElement(int index, ushort valueRenamed)
        {
            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSUnsignedShortArray");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedShortArray.setElement");

                if (this.IUInt16ArrayRef != null)
                    this.IUInt16ArrayRef[index] = valueRenamed;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IUInt16ArrayRef or IPMSUInt16ArrayRef");
            }
            catch (Exception exception)
            {
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedShortArray.setElement", comThrownException);
            } // finally
            if (comThrownException != null)
                throw comThrownException;

        } // setElement

        /// <summary>
        /// Copies the requested range into the caller's array rather than returning it. Only the
        /// front of pValues, up to nrOfElements entries, is written.
        /// </summary>
        void IPMSUnsignedShortArray.getElementsRange(int beginIndex, int endIndex, int nrOfElements, ushort[] pValues)
        {
            // Declared before the try, but only used inside it, to hold the array returned by the
            // wrapped object.
            ushort[] values = null;
            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSUnsignedShortArray");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedShortArray.getElementsRange");

                if (this.IUInt16ArrayRef != null)
                {
                    values = this.IUInt16ArrayRef.GetElementsRange(beginIndex, endIndex);

                    // A null range from the wrapped object ends the call normally, without error,
                    // and pValues is left unchanged.
                    if (values != null)
                    {
                        // Copies whichever count is smaller. For example, asking for 4 when 6
                        // values come back copies 4. Asking for 10 when 3 come back fills
                        // pValues[0..2] and leaves the rest as they were.
                        int numberOfElements = Math.Min(nrOfElements, values.Length);
                        // A null pValues skips the copy silently. A pValues shorter than
                        // numberOfElements makes Array.Copy throw, and that exception is converted
                        // and rethrown.
                        if (pValues != null)
                            Array.Copy(values, pValues, numberOfElements);
                    } // if
                }
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IUInt16ArrayRef or IPMSUInt16ArrayRef");
            }
            catch (Exception exception)
            {
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedShortArray.getElementsRange", comThrownException);
            } // finally
            if (comThrownException != null)
                throw comThrownException;
        } // getElementsRange

        /// <summary>
        /// The out value starts at 0 so it is assigned on every path. It is then read through the
        /// indexer.
        /// </summary>
        void IPMSUnsignedShortArray.getElement(int index, out ushort pValue)
        {
            pValue = 0;

            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSUnsignedShortArray");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedShortArray.getElement");

                if (this.IUInt16ArrayRef != null)
                    pValue = this.IUInt16ArrayRef[index];
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IUInt16ArrayRef or IPMSUInt16ArrayRef");
            }
            catch (Exception exception)
            {
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedShortArray.getElement", comThrownException);
            } // finally
            if (comThrownException != null)
                throw comThrownException;

        } // getElement

        /// <summary>
        /// Returns the Capacity of the wrapped array. The out value stays 0 whenever the call fails
        /// first.
        /// </summary>
        void IPMSUnsignedShortArray.getCapacity(out int pLength)
        {
            pLength = 0;

            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSUnsignedShortArray");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedShortArray.getCapacity");

                if (this.IUInt16ArrayRef != null)
                    pLength = this.IUInt16ArrayRef.Capacity;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IUInt16ArrayRef or IPMSUInt16ArrayRef");
            }
            catch (Exception exception)
            {
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedShortArray.getCapacity", comThrownException);
            } // finally
            if (comThrownException != null)
                throw comThrownException;
        } // getCapacity

        /// <summary>
        /// Hands the length straight to Init. What happens to existing elements, or to a zero or
        /// negative length, is up to IUInt16Array.
        /// </summary>
        void IPMSUnsignedShortArray.init(int length)
        {
            Exception comThrownException = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSUnsignedShortArray");

            try
            {
                if (loggingRequired)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedShortArray.init");

                if (this.IUInt16ArrayRef != null)
                    this.IUInt16ArrayRef.Init(length);
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IUInt16ArrayRef or IPMSUInt16ArrayRef");
            }
            catch (Exception exception)
            {
                comThrownException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (loggingRequired)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSUnsignedShortArray.init", comThrownException);
            } // finally
            // Raised only after the finally block, so LogExit has already logged the converted
            // exception before it reaches the caller.
            if (comThrownException != null)
                throw comThrownException;
        } // init
    } // IPMSUnsignedShortArrayImpl
} // namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
