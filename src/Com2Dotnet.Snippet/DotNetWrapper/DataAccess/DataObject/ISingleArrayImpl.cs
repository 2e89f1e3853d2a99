/*
 * Exposes a COM float-array object through ISingleArray by forwarding range reads and writes,
 * initialisation, capacity queries and single-element access to the wrapped IPMSFloatArray. Every
 * member follows the same pattern. It reads the logging switch and logs entry, then makes the COM
 * call inside try. Any failure becomes an exception via ComUtils.ParseException. Exit is logged
 * with that exception in finally, and only after that is the exception rethrown. The explicit
 * interface indexer forwards to the public indexer, so both routes share one implementation.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    /// <summary>
    /// The wrapped COM reference lives in the base class's comExternObject, supplied through the
    /// base constructor; this class adds no state of its own.
    /// </summary>
    class ISingleArrayImpl : IDataAttributeValueImpl, ISingleArray
    {
        public ISingleArrayImpl(object passedObject): base (passedObject)
        {
        }

        /// <summary>
        /// Re-casts comExternObject with as on each access. If the wrapped object is not an
        /// IPMSFloatArray, the result is null and the following COM call throws a
        /// NullReferenceException inside the try, where it is handled like any COM failure.
        /// </summary>
        private IPMSFloatArray IPMSFloatArrayRef
        {
            get
            {
                return (comExternObject as IPMSFloatArray);
            }
        }

        #region ISingleArray Members

        void ISingleArray.SetElementsRange(int beginIndex, int endIndex, float[] rangeValues)
        {
            // The range is inclusive at both ends: beginIndex 2 and endIndex 5 give 5 - 2 + 1 = 4
            // elements. That count is passed along with both indices, and rangeValues is handed
            // over as is, with no length check against the count here.
            System.Int32 pcElements = endIndex - beginIndex + 1;
            // The failure is kept in a local instead of being thrown from the catch, so the
            // finally block can pass it to LogExit before it propagates.
            Exception exception = null;
            // The switch is read once per call, so entry and exit logging stay paired within the
            // call even if the setting changes meanwhile.
            bool loggingEnabled = ComUtils.EntryExitLogging("ISingleArray");
           
            try
            {
                if (loggingEnabled) 
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ISingleArray.SetElementsRange");
                }
                this.IPMSFloatArrayRef.setElementsRange(beginIndex, endIndex, pcElements, rangeValues);
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (loggingEnabled) 
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"ISingleArray.SetElementsRange", exception);
                }
            }
            // Because the rethrow happens after finally, the caller sees the exception returned by
            // ParseException, not the one caught from the COM call.
            if (exception != null)
            {
                throw (exception);
            }         
        }

        float[] ISingleArray.GetElementsRange(int beginIndex, int endIndex)
        {
            // Same inclusive count as in SetElementsRange; here it also sizes the buffer that the
            // COM call fills.
            System.Int32 pcElements = endIndex - beginIndex + 1;
            // If endIndex is below beginIndex - 1 the count is negative, and this allocation
            // throws OverflowException before the try, so that case is neither logged nor passed
            // through ParseException.
            float[] prValues = new float[pcElements];
            Exception exception = null;
            bool loggingEnabled = ComUtils.EntryExitLogging("ISingleArray");

            try
            {
                if (loggingEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ISingleArray.GetElementsRange");
                }
                this.IPMSFloatArrayRef.getElementsRange(beginIndex, endIndex, pcElements, prValues);
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (loggingEnabled) 
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"ISingleArray.GetElementsRange", exception);
                }
            }
            if (exception != null)
            {
                throw (exception);
            }
            // The buffer is returned only when the COM call succeeded; on failure the method
            // throws instead.
            return prValues;
        }

        void ISingleArray.Init(int n)
        {
            Exception exception = null;
            bool loggingEnabled = ComUtils.EntryExitLogging("ISingleArray");

            try
            {
                if (loggingEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ISingleArray.Init");
                }
                this.IPMSFloatArrayRef.init(n);
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (loggingEnabled) 
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"ISingleArray.Init", exception);
                }
            }
            if (exception != null)
            {
                throw (exception);
            }
        }

        int ISingleArray.Capacity
        {
            get
            {
                System.Int32 pnCapacity = 0;
                Exception exception = null;
                bool loggingEnabled = ComUtils.EntryExitLogging("ISingleArray");

                try
                {
                    if (loggingEnabled)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ISingleArray.Capacity");
                    }
                    // The capacity arrives through the out parameter; the zero assigned above
                    // never reaches a caller on failure, because the getter throws first.
                    this.IPMSFloatArrayRef.getCapacity(out pnCapacity);
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (loggingEnabled) 
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"ISingleArray.Capacity", exception);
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
        /// Holds the real element access, so code using the class type and callers through
        /// ISingleArray hit the same logging and COM calls. Get and set both log under the name
        /// ISingleArray.Element, so the log alone does not tell a read from a write.
        /// </summary>
        public float this[int index]
        {
            get
            {
                Exception exception = null;
                float prValue = 0;
                bool loggingEnabled = ComUtils.EntryExitLogging("ISingleArray");
                
                try
                {
                    if (loggingEnabled) 
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ISingleArray.Element");
                    }
                    this.IPMSFloatArrayRef.getElement(index, out prValue);
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (loggingEnabled) 
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"ISingleArray.Element", exception);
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
                bool loggingEnabled = ComUtils.EntryExitLogging("ISingleArray");
                
                try
                {
                    if (loggingEnabled)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ISingleArray.Element");
                    }
                    this.IPMSFloatArrayRef.setElement(index, value);
                }
                catch (Exception ex)
                {
                    exception = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (loggingEnabled) 
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"ISingleArray.Element", exception);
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
        float ISingleArray.this[int index]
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
