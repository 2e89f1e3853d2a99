/*
 * Adapts any wrapped object to the IPMSDataROIDArray interface by forwarding each call to the
 * object's IDataROIDArray implementation, which holds string elements. Every method follows one
 * shape: read the entry/exit logging switch, log entry, cast the wrapped object and call it, or
 * throw FailException if the cast fails. Any caught exception is passed through
 * ComUtils.ParseException and stored, the exit is logged with it, and only then is it rethrown.
 * Results reach the caller through out parameters or by copying into a caller-supplied array,
 * since every method returns void.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using IDataROIDArray = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataROIDArray;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    class IPMSDataROIDArrayImpl : IPMSDataROIDArray
    {
         /// <summary>
         /// Kept untyped and checked against IDataROIDArray on each call, not once here. So the
         /// constructor accepts any object, including null, and a mismatch only shows up when a
         /// method is used.
         /// </summary>
         private object pureInnerObject;

        // constructor

         public IPMSDataROIDArrayImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        // custom reference types to avoid type casting all the time

        IDataROIDArray IDataROIDArrayRef
        {
            // The as cast yields null instead of throwing when the wrapped object is null or lacks
            // IDataROIDArray. Each method tests for that null and takes its failure branch. The
            // cast is repeated on every access, so one call casts twice.
            get { return pureInnerObject as IDataROIDArray; }
        }

        /// <summary>
        /// Hands beginIndex, endIndex and the values array to the wrapped array's SetElementsRange
        /// as they are. Range and length checks are left to that implementation.
        /// </summary>
        void IPMSDataROIDArray.setElementsRange(int beginIndex, int endIndex, int nrOfElements, string[] pValues)
        {
            System.Exception exception = null;
            // Read once per call, so the exit is logged exactly when the entry was logged, even if
            // the setting changes during the call.
            bool trace = ComUtils.EntryExitLogging("IPMSDataROIDArray");
            try
            {
                if (trace)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataROIDArray.setElementsRange");
                }

                if (IDataROIDArrayRef != null)
                {
                    IDataROIDArrayRef.SetElementsRange(beginIndex, endIndex, pValues);
                }
                else
                {
                    // If the wrapped object itself is null, evaluating GetType here throws a
                    // NullReferenceException instead of FailException. The catch block below
                    // handles that like any other failure.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataROIDArrayRef or IPMSDataROIDArrayRef");
                }
            }
            catch (System.Exception e)
            {
                // The converted exception is only stored here, not thrown, so the finally block
                // can log the exit together with it first.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (trace)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataROIDArray.setElementsRange", exception);
                }
            }

            // Rethrown after logging, so the caller receives what ParseException produced rather
            // than the exception originally caught.
            if (exception != null)
            {
                throw exception;
            }
        }

        void IPMSDataROIDArray.setElement(int index, string valueRenamed)
        {
            System.Exception exception = null;
            bool trace = ComUtils.EntryExitLogging("IPMSDataROIDArray");
            try
            {
                if (trace)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataROIDArray.setElement");
                }

                if (IDataROIDArrayRef != null)
                {
                    // Uses the wrapped array's indexer. An invalid index fails inside that
                    // indexer, and whatever it throws is routed through the catch block.
                    IDataROIDArrayRef[index] = valueRenamed;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataROIDArrayRef or IPMSDataROIDArrayRef");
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
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataROIDArray.setElement", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Fills a caller-supplied array rather than returning one. The wrapped object returns a
        /// fresh array for the range, and its leading elements are copied into pValues.
        /// </summary>
        void IPMSDataROIDArray.getElementsRange(int beginIndex, int endIndex, int nrOfElements, string[] pValues)
        {
            string[] tmp = null;
            System.Exception exception = null;
            bool trace = ComUtils.EntryExitLogging("IPMSDataROIDArray");
            try
            {
                if (trace)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataROIDArray.getElementsRange");
                }
                
                if (IDataROIDArrayRef != null)
                {
                    tmp = IDataROIDArrayRef.GetElementsRange(beginIndex, endIndex);
                    // A null range result is not treated as an error; the call then completes
                    // normally and pValues is left untouched.
                    if (tmp != null)
                    {
                        // Caps the copy at both the requested count and the returned length. For
                        // example, nrOfElements 5 with 3 elements returned copies 3, and
                        // nrOfElements 2 with 3 returned copies 2.
                        int numberOfElements = System.Math.Min(nrOfElements, tmp.Length);
                        if(pValues != null)
                        {
                            // A null pValues skips the copy silently. If pValues is shorter than
                            // numberOfElements, or nrOfElements is negative, Array.Copy throws and
                            // the failure goes through the catch block.
                            System.Array.Copy(tmp, pValues, numberOfElements);
                        }
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataROIDArrayRef or IPMSDataROIDArrayRef");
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
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataROIDArray.getElementsRange", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }

        void IPMSDataROIDArray.getElement(int index, out string pValue)
        {
            // Assigned before the try because the catch path also reaches the end of the method,
            // so pValue must be definitely assigned on every path.
            pValue = null;
            System.Exception exception = null;
            bool trace = ComUtils.EntryExitLogging("IPMSDataROIDArray");

            try
            {
                if (trace)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataROIDArray.getElement");
                }
                
                if (IDataROIDArrayRef != null)
                {
                    pValue = IDataROIDArrayRef[index];
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataROIDArrayRef or IPMSDataROIDArrayRef");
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
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataROIDArray.getElement", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Reports the wrapped array's Capacity property through pLength. pLength is set to 0 first
        /// so it is assigned even when the call fails.
        /// </summary>
        void IPMSDataROIDArray.getCapacity(out int pLength)
        {
            pLength = 0;
            System.Exception exception = null;
            bool trace = ComUtils.EntryExitLogging("IPMSDataROIDArray");

            try
            {
                if (trace)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataROIDArray.getCapacity");
                }
                
                if (IDataROIDArrayRef != null)
                {
                    pLength = IDataROIDArrayRef.Capacity;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataROIDArrayRef or IPMSDataROIDArrayRef");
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
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataROIDArray.getCapacity", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Forwards length to the wrapped array's Init unchanged. No range check is done here, so
        /// zero or negative lengths reach the wrapped object as given.
        /// </summary>
        void IPMSDataROIDArray.init(int length)
        {
            System.Exception exception = null;
            bool trace = ComUtils.EntryExitLogging("IPMSDataROIDArray");
            try
            {
                if (trace)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataROIDArray.init");
                }

                if (IDataROIDArrayRef != null)
                {
                    IDataROIDArrayRef.Init(length);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataROIDArrayRef or IPMSDataROIDArrayRef");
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
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataROIDArray.init", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }

    }

}
