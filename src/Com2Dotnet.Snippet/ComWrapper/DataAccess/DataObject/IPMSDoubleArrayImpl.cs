/*
 * Adapts any wrapped object to the IPMSDoubleArray interface by forwarding each call to the
 * object's IDoubleArray implementation of double elements. Each method reads the logging switch
 * once and logs entry. It then casts the wrapped object and calls it, or throws FailException when
 * the cast fails. Any exception is converted by ComUtils.ParseException, kept until the exit log
 * is written in the finally block, then rethrown. Values come back through out parameters or are
 * copied into an array the caller supplies.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using IDoubleArray = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDoubleArray;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    class IPMSDoubleArrayImpl : IPMSDoubleArray
    {
         /// <summary>
         /// Accepted without a type check. Whether it implements IDoubleArray is tested on every
         /// call, so a wrong or null object fails at first use, not at construction.
         /// </summary>
         private object pureInnerObject;

        // constructor

         public IPMSDoubleArrayImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        // custom reference types to avoid type casting all the time

        IDoubleArray IDoubleArrayRef
        {
            // The as cast gives null instead of throwing for a null or non-matching object. Each
            // method branches on that null, and the cast is repeated each time the property is
            // read.
            get { return pureInnerObject as IDoubleArray; }
        }

        /// <summary>
        /// Passes the range bounds and the values array straight to the wrapped SetElementsRange.
        /// Bounds and length checking happen there.
        /// </summary>
        void IPMSDoubleArray.setElementsRange(int beginIndex, int endIndex, int nrOfElements, double[] pValues)
        {
            System.Exception exception = null;
            // Read once, so entry and exit logging for this call stay paired.
            bool trace = ComUtils.EntryExitLogging("IPMSDoubleArray");
            try
            {
                if (trace)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDoubleArray.setElementsRange");
                }

                if (IDoubleArrayRef != null)
                {
                    IDoubleArrayRef.SetElementsRange(beginIndex, endIndex, pValues);
                }
                else
                {
                    // For a null wrapped object, GetType here raises a NullReferenceException
                    // first. The catch block converts and rethrows that too.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDoubleArrayRef or IPMSDoubleArrayRef");
                }
            }
            catch (System.Exception e)
            {
                // Not thrown here, so the finally block can pass the converted exception to
                // LogExit before it is rethrown.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (trace)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDoubleArray.setElementsRange", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }

        void IPMSDoubleArray.setElement(int index, double valueRenamed)
        {
            System.Exception exception = null;
            bool trace = ComUtils.EntryExitLogging("IPMSDoubleArray");
            try
            {
                if (trace)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDoubleArray.setElement");
                }

                if (IDoubleArrayRef != null)
                {
                    // Writes through the wrapped indexer. An out-of-range index fails inside that
                    // indexer and is reported via the catch block.
                    IDoubleArrayRef[index] = valueRenamed;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDoubleArrayRef or IPMSDoubleArrayRef");
                }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (trace)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDoubleArray.setElement", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// The wrapped object returns a new array for the range, and its leading elements are
        /// copied into the caller's pValues instead of being returned.
        /// </summary>
        void IPMSDoubleArray.getElementsRange(int beginIndex, int endIndex, int nrOfElements, double[] pValues)
        {
            double[] tmp = null;
            System.Exception exception = null;
            bool trace = ComUtils.EntryExitLogging("IPMSDoubleArray");
            try
            {
                if (trace)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDoubleArray.getElementsRange");
                }
                
                if (IDoubleArrayRef != null)
                {
                    tmp = IDoubleArrayRef.GetElementsRange(beginIndex, endIndex);
                    // A null result from the range read ends the call normally with pValues
                    // unchanged.
                    if (tmp != null)
                    {
                        // The copy length is the smaller of the requested and returned counts. For
                        // example, nrOfElements 4 with 6 returned copies 4, and nrOfElements 4
                        // with 2 returned copies 2.
                        int numberOfElements = System.Math.Min(nrOfElements, tmp.Length);
                        if(pValues != null)
                        {
                            // Skipped when pValues is null. A pValues shorter than
                            // numberOfElements, or a negative nrOfElements, makes Array.Copy
                            // throw, and that exception goes through the catch block.
                            System.Array.Copy(tmp, pValues, numberOfElements);
                        }
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDoubleArrayRef or IPMSDoubleArrayRef");
                }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (trace)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDoubleArray.getElementsRange", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }

        void IPMSDoubleArray.getElement(int index, out double pValue)
        {
            // Defaulted to 0.0 before the try, since the catch path also reaches the method's end
            // and pValue must be assigned on every path.
            pValue = 0.0;
            System.Exception exception = null;
            bool trace = ComUtils.EntryExitLogging("IPMSDoubleArray");

            try
            {
                if (trace)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDoubleArray.getElement");
                }
                
                if (IDoubleArrayRef != null)
                {
                    pValue = IDoubleArrayRef[index];
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDoubleArrayRef or IPMSDoubleArrayRef");
                }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (trace)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDoubleArray.getElement", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }

        void IPMSDoubleArray.getCapacity(out int pLength)
        {
            // Set to 0 up front so the out parameter is assigned on every path. It is overwritten
            // only when Capacity is read successfully.
            pLength = 0;
            System.Exception exception = null;
            bool trace = ComUtils.EntryExitLogging("IPMSDoubleArray");

            try
            {
                if (trace)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDoubleArray.getCapacity");
                }
                
                if (IDoubleArrayRef != null)
                {
                    pLength = IDoubleArrayRef.Capacity;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDoubleArrayRef or IPMSDoubleArrayRef");
                }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (trace)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDoubleArray.getCapacity", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }

        void IPMSDoubleArray.init(int length)
        {
            System.Exception exception = null;
            bool trace = ComUtils.EntryExitLogging("IPMSDoubleArray");
            try
            {
                if (trace)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDoubleArray.init");
                }

                if (IDoubleArrayRef != null)
                {
                    // Length goes to the wrapped Init unchanged; no check is made here for zero or
                    // negative values.
                    IDoubleArrayRef.Init(length);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDoubleArrayRef or IPMSDoubleArrayRef");
                }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (trace)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDoubleArray.init", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }

    }

}
