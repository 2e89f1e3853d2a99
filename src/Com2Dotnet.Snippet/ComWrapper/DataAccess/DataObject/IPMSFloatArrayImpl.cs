/*
 * Adapts a wrapped object to the IPMSFloatArray interface by forwarding each call to its
 * ISingleArray implementation. The constructor only stores the object. Every method casts it,
 * forwards the call, and throws FailException when the cast fails. Each method follows one
 * pattern: read the logging flag, log entry, do the work inside try, replace any exception with
 * the one ComUtils.ParseException returns, log exit with that exception in finally, and only then
 * rethrow it. getElementsRange differs by copying the returned array into a buffer the caller
 * supplies.
 */
using System;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    /// <summary>
    ///  Interface for Floating point array
    ///  <newpage/>
    /// </summary>
    internal class IPMSFloatArrayImpl : IPMSFloatArray
    {
        /// <summary>
        /// Held untyped; whether it supports ISingleArray is checked on each call, not here.
        /// </summary>
        private Object pureInnerObject = null;

        /// <summary>
        /// Accepts any object without validation, so an object lacking ISingleArray is only
        /// reported, as FailException, when a method is first called.
        /// </summary>
        public IPMSFloatArrayImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// The as cast yields null instead of throwing when the wrapped object lacks ISingleArray.
        /// It is re-evaluated on every access, and each method reads it once to test and once to
        /// call.
        /// </summary>
        private ISingleArray ISingleArrayRef
        {
            get
            {
                return pureInnerObject as ISingleArray;
            }
        }

        /// <summary>
        /// Sets the elements of the Single array passed
        ///  <newpage/>
        /// </summary>
        /// <param name="beginIndex">Begin index of the buffer</param>;
        /// <param name="endIndex">End index of the buffer</param>;
        /// <param name="nrOfElements">Sets the number of element</param>;
        /// <param name="pValues">Specifies values of the buffer</param>;
        void IPMSFloatArray.setElementsRange(int beginIndex, int endIndex, int nrOfElements, Single[] pValues)
        {
				// Holds the converted failure so the finally block can pass it to LogExit before
				// it is rethrown; it stays null on success.
				Exception exception = null;
 				// Read once per call so that entry and exit logging are either both written or
 				// both skipped.
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSFloatArray");
            try
            {
						if (entryExitLogging)
						{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSFloatArray.setElementsRange");
	
						}

                if (ISingleArrayRef != null)
                {
                    // The caller's whole pValues array goes to the wrapped object together with
                    // the begin and end indexes; how those indexes bound the write is decided
                    // there.
                    ISingleArrayRef.SetElementsRange(beginIndex, endIndex, pValues);
			     }
                else
                {
                    // Thrown inside the try, so it too is passed through ParseException and
                    // logged; the runtime type name shows which wrapped object lacked the
                    // interface.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ISingleArrayRef or IPMSSingleArrayRef");
                }

				}
				catch (Exception e)
				{
					// Every exception, this method's own FailException included, is replaced by
					// what ParseException returns, and that is what the caller receives.
					exception = ComUtils.ParseException(e);
				}
		      finally
		      {
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSFloatArray.setElementsRange", exception);
					}
				}
				if (exception != null)
				{
					// Rethrown after the finally block so the exit log entry, which records the
					// exception, is written first.
					throw exception;
				}
         }

        /// <summary>
        /// Sets the Floting array using the buffer and index
        ///  <newpage/>
        /// </summary>
        /// <param name="index">Index of the buffer</param>;
        /// <param name="valueRenamed">Gets the value</param>;
        void IPMSFloatArray.setElement(int index, Single valueRenamed)
        {
				Exception exception = null;
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSFloatArray");
            try
            {
					if (entryExitLogging)
					{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSFloatArray.setElement");
                    }

                if (ISingleArrayRef != null)
                {
                    // Writes through the wrapped object's indexer; index range checks are left to
                    // it.
                    ISingleArrayRef[index] = valueRenamed;
			     }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ISingleArrayRef or IPMSSingleArrayRef");
                }

				}
				catch (Exception e)
				{
					exception = ComUtils.ParseException(e);
				}
		      finally
		      {
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSFloatArray.setElement", exception);
					}
				}
				if (exception != null)
				{
					throw exception;
				}
         }

        /// <summary>
        /// Gets the element of the array using beginIndex, value,endindex and the given number of value
        ///  <newpage/>
        /// </summary>
        /// <param name="beginIndex">Gets the Begin index of the buffer</param>;
        /// <param name="endIndex">Sets the End index of the buffer</param>;
        /// <param name="nrOfElements">Sets the number of element</param>;
        /// <param name="pValues">Gets the value of the buffer</param>;
        void IPMSFloatArray.getElementsRange(int beginIndex, int endIndex, int nrOfElements, Single[] pValues)
        {
				Single[] gcValue = null;
				Exception exception = null;
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSFloatArray");
            try
            {
					if (entryExitLogging)
					{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSFloatArray.getElementsRange");

					}

                if (ISingleArrayRef != null)
                {
                    // The wrapped object returns a new array, but the interface hands in the
                    // destination, so the values are copied into pValues rather than returned.
                    gcValue = ISingleArrayRef.GetElementsRange(beginIndex, endIndex);
						  if (gcValue != null)
						  {
							  // Copies at most nrOfElements. A range of 5 values with nrOfElements
							  // 3 copies the first 3; with nrOfElements 8 it copies 5 and leaves
							  // the rest of pValues unchanged.
							  int elementCount = Math.Min(nrOfElements, gcValue.Length);
							  // A null result or a null pValues means nothing is copied and no
							  // error is raised.
							  if (pValues != null)
							  {
								  // Array.Copy throws if pValues is shorter than elementCount or
								  // if nrOfElements is negative; that exception is converted and
								  // rethrown like any other.
								  Array.Copy(gcValue, pValues, elementCount);
							  }
						  }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ISingleArrayRef or IPMSSingleArrayRef");
                }
				}
				catch (Exception e)
				{
					exception = ComUtils.ParseException(e);
				}
		      finally
		      {
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSFloatArray.getElementsRange", exception);
					}
				}
				if (exception != null)
				{
					throw exception;
				}
			}

        /// <summary>
        /// Gets the value of the Idex using array
        ///  <newpage/>
        /// </summary>
        /// <param name="index">Gets the index of the buffer</param>;
        /// <param name="pValue">Gets the value</param>;
        void IPMSFloatArray.getElement(int index, out Single pValue)
        {
            // Set before the try because an out parameter must be definitely assigned, and the
            // assignment inside the try does not count on the path through the catch.
            pValue = 0;
				Exception exception = null;
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSFloatArray");
            try
            {
					if (entryExitLogging)
					{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSFloatArray.getElement");
					}

                if (ISingleArrayRef != null)
                {
                    pValue = ISingleArrayRef[index];
			     }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ISingleArrayRef or IPMSSingleArrayRef");
                }

				}
				catch (Exception e)
				{
					exception = ComUtils.ParseException(e);
				}
		      finally
		      {
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSFloatArray.getElement", exception);
					}
				}
				if (exception != null)
				{
					throw exception;
				}
         }

        /// <summary>
        /// Gets the capacity of the array using pLength
        ///  <newpage/>
        /// </summary>
        /// <param name="pLength">Gets the length of the array</param>;
        void IPMSFloatArray.getCapacity(out Int32 pLength)
        {
            pLength = 0;
				Exception exception = null;
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSFloatArray");
            try
            {
					if (entryExitLogging)
					{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSFloatArray.getCapacity");
					}

                if (ISingleArrayRef != null)
                {
                    // Reports the wrapped array's Capacity property as is.
                    pLength = ISingleArrayRef.Capacity;
			     }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ISingleArrayRef or IPMSSingleArrayRef");
                }

				}
				catch (Exception e)
				{
					exception = ComUtils.ParseException(e);
				}
		      finally
		      {
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSFloatArray.getCapacity", exception);
					}
				}
				if (exception != null)
				{
					throw exception;
				}
         }

        /// <summary>
        /// Initialize the Array using its length
        ///  <newpage/>
        /// </summary>
        /// <param name="length">Sets the length</param>;
        void IPMSFloatArray.init(Int32 length)
        {
				Exception exception = null;
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSFloatArray");
            try
            {
					if (entryExitLogging)
					{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSFloatArray.init");
					}

                if (ISingleArrayRef != null)
                {
                    // Passes length straight through; no range check happens here, so zero or
                    // negative values reach the wrapped array unchanged.
                    ISingleArrayRef.Init(length);
			     }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ISingleArrayRef or IPMSSingleArrayRef");
                }

				}
				catch (Exception e)
				{
					exception = ComUtils.ParseException(e);
				}
		      finally
		      {
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSFloatArray.init", exception);
					}
				}
				if (exception != null)
				{
					throw exception;
				}
         }
	}
}
