/*
 * Exposes a COM unsigned-short array through IUInt16Array by forwarding inclusive range reads and
 * writes, initialisation, capacity queries and single-element access to the wrapped
 * IPMSUnsignedShortArray. Every member follows the same steps. It reads the logging switch and
 * logs entry, then calls COM inside try. A failure becomes an exception via
 * ComUtils.ParseException, exit is logged with it in finally, and the exception is rethrown only
 * after that. The explicit interface indexer forwards to the public indexer, so element access has
 * a single implementation.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    /// <summary>
    /// The COM reference is the base class's comExternObject, supplied through the base
    /// constructor; this class holds nothing else.
    /// </summary>
    class IUInt16ArrayImpl : IDataAttributeValueImpl, IUInt16Array
    {
        public IUInt16ArrayImpl(object passedObject): base (passedObject)
        {
        }

        /// <summary>
        /// Cast with as on every access. A wrapped object that is not an IPMSUnsignedShortArray
        /// yields null, and the COM call that follows then throws inside the try and is reported as
        /// a parsed exception.
        /// </summary>
        private IPMSUnsignedShortArray IPMSUnsignedShortArrayRef
        {
            get
            {
                return (comExternObject as IPMSUnsignedShortArray);
            }
        }

        #region IUInt16Array Members

        void IUInt16Array.SetElementsRange(int beginIndex, int endIndex, ushort[] rangeValues)
        {
            // Inclusive range: beginIndex 10 and endIndex 19 give 19 - 10 + 1 = 10 elements. The
            // count travels with both indices, and rangeValues is passed as is, without its length
            // being checked against the count here.
            System.Int32 pcElements = endIndex - beginIndex + 1;
            // Not thrown from the catch directly, so that finally can log the failure through
            // LogExit first.
            Exception exception = null;
            // Read once for the call so the entry and exit log lines always match for that call.
            bool loggingEnabled = ComUtils.EntryExitLogging("IUInt16Array");
           
            try
            {
                if (loggingEnabled) 
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IUInt16Array.SetElementsRange");
                }
                this.IPMSUnsignedShortArrayRef.setElementsRange(beginIndex, endIndex, pcElements, rangeValues);
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (loggingEnabled) 
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IUInt16Array.SetElementsRange", exception);
                }
            }
            // What propagates is the exception built by ParseException, not the one originally
            // caught.
            if (exception != null)
            {
                throw (exception);
            }         
        }

        ushort[] IUInt16Array.GetElementsRange(int beginIndex, int endIndex)
        {
            // The same inclusive count sizes the buffer that the COM call writes into.
            System.Int32 pcElements = endIndex - beginIndex + 1;
            // When endIndex is below beginIndex - 1 the count goes negative, and this allocation
            // throws OverflowException before the try, outside logging and ParseException.
            ushort[] prValues = new ushort[pcElements];
            Exception exception = null;
            bool loggingEnabled = ComUtils.EntryExitLogging("IUInt16Array");

            try
            {
                if (loggingEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IUInt16Array.GetElementsRange");
                }
                this.IPMSUnsignedShortArrayRef.getElementsRange(beginIndex, endIndex, pcElements, prValues);
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (loggingEnabled) 
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IUInt16Array.GetElementsRange", exception);
                }
            }
            if (exception != null)
            {
                throw (exception);
            }
            // Reached only when the COM call succeeded; otherwise the exception was rethrown
            // above.
            return prValues;
        }

        void IUInt16Array.Init(int n)
        {
            Exception exception = null;
            bool loggingEnabled = ComUtils.EntryExitLogging("IUInt16Array");

            try
            {
                if (loggingEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IUInt16Array.Init");
                }
                this.IPMSUnsignedShortArrayRef.init(n);
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (loggingEnabled) 
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IUInt16Array.Init", exception);
                }
            }
            if (exception != null)
            {
                throw (exception);
            }
        }

        int IUInt16Array.Capacity
        {
            get
            {
                Exception exception = null;
                System.Int32 pnCapacity = 0;
                bool loggingEnabled = ComUtils.EntryExitLogging("IUInt16Array");

                try
                {
                    if (loggingEnabled)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IUInt16Array.Capacity");
                    }
                    // Capacity is delivered through the out parameter; the zero set earlier is
                    // never returned, because a failure throws first.
                    this.IPMSUnsignedShortArrayRef.getCapacity(out pnCapacity);
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (loggingEnabled) 
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IUInt16Array.Capacity", exception);
                    }
                }
                if (exception != null)
                {
                    throw (exception);
                }
                return pnCapacity;
            }
        }

        /// <summary>
        /// Holds the real element access, used both directly and through the explicit IUInt16Array
        /// indexer. Values are limited to 0 through 65535 by the ushort type. Get and set both log
        /// as IUInt16Array.Element, so the two cannot be told apart in the log.
        /// </summary>
        public ushort this[int index]
        {
            get
            {
                Exception exception = null;
                ushort prValue = 0;
                bool loggingEnabled = ComUtils.EntryExitLogging("IUInt16Array");
                    
                try
                {
                    if (loggingEnabled)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IUInt16Array.Element");
                    }
                    this.IPMSUnsignedShortArrayRef.getElement(index, out prValue);
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (loggingEnabled) 
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IUInt16Array.Element", exception);
                    }
                }
                if (exception != null)
                {
                    throw (exception);
                }
                return prValue;
            }
            set
            {
                Exception exception = null;
                bool loggingEnabled = ComUtils.EntryExitLogging("IUInt16Array");
                
                try
                {
                    if (loggingEnabled)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IUInt16Array.Element");
                    }
                    this.IPMSUnsignedShortArrayRef.setElement(index, value);
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (loggingEnabled) 
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IUInt16Array.Element", exception);
                    }
                }
                if (exception != null)
                {
                    throw (exception);
                }
            }
        }
        #endregion
        /* Implements the default indexed property so user can use index 0 for example.
         * 
         * */
        ushort IUInt16Array.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = value;
            }
        }
    }
}
