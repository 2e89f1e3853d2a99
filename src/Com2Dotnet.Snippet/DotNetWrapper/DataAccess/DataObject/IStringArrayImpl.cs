/*
 * Exposes a COM string-array object through IStringArray by forwarding inclusive range reads and
 * writes, initialisation, capacity queries and per-element access to the wrapped IPMSStringArray.
 * Each member reads the logging switch, logs entry, and calls COM inside try. Any failure is
 * converted with ComUtils.ParseException, exit is logged with it in finally, and only then is it
 * rethrown. The explicit interface indexer delegates to the public indexer, so there is one copy
 * of the element logic.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    /// <summary>
    /// Relies on the base class's comExternObject, set by the base constructor from passedObject;
    /// no further state is kept here.
    /// </summary>
    class IStringArrayImpl : IDataAttributeValueImpl, IStringArray
    {
        public IStringArrayImpl(object passedObject): base (passedObject)
        {
        }

        /// <summary>
        /// The as cast yields null when the wrapped object is not an IPMSStringArray, so every
        /// member then fails with a NullReferenceException inside its try and surfaces as a parsed
        /// exception.
        /// </summary>
        private IPMSStringArray IPMSStringArrayRef
        {
            get
            {
                return (comExternObject as IPMSStringArray);
            }
        }

        #region IStringArray Members

        void IStringArray.SetElementsRange(int beginIndex, int endIndex, string[] rangeValues)
        {
            // Both indices are inclusive: beginIndex 0 and endIndex 3 give 3 - 0 + 1 = 4 elements.
            // The count is passed with the indices, and rangeValues goes over unchanged, without
            // its length being compared to the count here.
            System.Int32 pcElements = endIndex - beginIndex + 1;
            // Held rather than thrown in the catch, so LogExit in finally can record the failure
            // before it leaves the method.
            Exception exception = null;
            // Evaluated once per call, which keeps the entry and exit log lines consistent for
            // that call.
            bool loggingEnabled = ComUtils.EntryExitLogging("IStringArray");
           
            try
            {
                if (loggingEnabled) 
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IStringArray.SetElementsRange");
                }
                this.IPMSStringArrayRef.setElementsRange(beginIndex, endIndex, pcElements, rangeValues);
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (loggingEnabled) 
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IStringArray.SetElementsRange", exception);
                }
            }
            // The exception surfacing here is whatever ParseException produced, not the original
            // one from the COM call.
            if (exception != null)
            {
                throw (exception);
            }         
        }

        string[] IStringArray.GetElementsRange(int beginIndex, int endIndex)
        {
            // Same inclusive count as for SetElementsRange, used to size the buffer the COM call
            // fills.
            System.Int32 pcElements = endIndex - beginIndex + 1;
            // A negative count, from endIndex below beginIndex - 1, makes this allocation throw
            // OverflowException before the try, so it is neither logged nor parsed.
            string[] prValues = new string[pcElements];
            Exception exception = null;
            bool loggingEnabled = ComUtils.EntryExitLogging("IStringArray");

            try
            {
                if (loggingEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IStringArray.GetElementsRange");
                }
                this.IPMSStringArrayRef.getElementsRange(beginIndex, endIndex, pcElements, prValues);
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (loggingEnabled) 
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IStringArray.GetElementsRange", exception);
                }
            }
            if (exception != null)
            {
                throw (exception);
            }
            // Returned only after a successful COM call; any failure was rethrown above.
            return prValues;
        }

        void IStringArray.Init(int n)
        {
            Exception exception = null;
            bool loggingEnabled = ComUtils.EntryExitLogging("IStringArray");

            try
            {
                if (loggingEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IStringArray.Init");
                }
                this.IPMSStringArrayRef.init(n);
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (loggingEnabled) 
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IStringArray.Init", exception);
                }
            }
            if (exception != null)
            {
                throw (exception);
            }
        }

        int IStringArray.Capacity
        {
            get
            {
                Exception exception = null;
                System.Int32 pnCapacity = 0;
                bool loggingEnabled = ComUtils.EntryExitLogging("IStringArray");

                try
                {
                    if (loggingEnabled)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IStringArray.Capacity");
                    }
                    // Capacity comes back through the out parameter; on failure the getter throws,
                    // so the initial zero is never returned.
                    this.IPMSStringArrayRef.getCapacity(out pnCapacity);
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (loggingEnabled) 
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IStringArray.Capacity", exception);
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
        /// Carries the actual element read and write, shared with the explicit IStringArray
        /// indexer. Both accessors log as IStringArray.Element, so reads and writes share one log
        /// name.
        /// </summary>
        public string this[int index]
        {
            get
            {
                Exception exception = null;
                string prValue = "";
                bool loggingEnabled = ComUtils.EntryExitLogging("IStringArray");
                
                try
                {
                    if (loggingEnabled) 
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IStringArray.Element");
                    }
                    this.IPMSStringArrayRef.getElement(index, out prValue);
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (loggingEnabled) 
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IStringArray.Element", exception);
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
                bool loggingEnabled = ComUtils.EntryExitLogging("IStringArray");
                
                try
                {
                    if (loggingEnabled)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IStringArray.Element");
                    }
                    this.IPMSStringArrayRef.setElement(index, value);
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (loggingEnabled) 
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IStringArray.Element", exception);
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
        string IStringArray.this[int index]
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
