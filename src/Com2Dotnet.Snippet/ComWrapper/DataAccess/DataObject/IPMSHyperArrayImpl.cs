/*
 * Adapts a wrapped object to the IPMSHyperArray interface by forwarding every call to its
 * IInt64Array implementation, with Int64 elements. The object is stored unchecked at construction.
 * Each method casts it, forwards the call, and throws FailException when the cast fails. Around
 * that, each method captures the logging flag once and logs entry, converts any exception through
 * ComUtils.ParseException, logs exit with the converted exception in finally, and rethrows it
 * afterwards. getElementsRange copies the wrapped object's returned array into a buffer the caller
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
    ///  Interface for Hyper array
    ///  <newpage/>
    /// </summary>
    internal class IPMSHyperArrayImpl : IPMSHyperArray
    {
        /// <summary>
        /// Kept as a plain object; the IInt64Array check happens on each call, not at construction.
        /// </summary>
        private Object pureInnerObject = null;

        public IPMSHyperArrayImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// Evaluated afresh on every access with an as cast, which gives null instead of throwing
        /// for an unsupported object.
        /// </summary>
        private IInt64Array IInt64ArrayRef
        {
            get
            {
                return pureInnerObject as IInt64Array;
            }
        }

        /// <summary>
        /// Sets the elements of the Int64 array
        ///  <newpage/>
        /// </summary>
        /// <param name="beginIndex">Begin index of the buffer</param>;
        /// <param name="endIndex">End index of the buffer</param>;
        /// <param name="nrOfElements">Sets the number of element</param>;
        /// <param name="pValues">Specifies values of the buffer</param>;
        void IPMSHyperArray.setElementsRange(int beginIndex, int endIndex, int nrOfElements, Int64[] pValues)
        {
				// Left null on success; on failure it carries the converted exception into the
				// finally block and then to the final throw.
				Exception exception = null;
 				// Captured once so that entry and exit logging agree within one call.
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSHyperArray");
            try
            {
					if (entryExitLogging)
					{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSHyperArray.setElementsRange");
	
						}

                if (IInt64ArrayRef != null)
                {
                    // Forwards begin, end and the whole pValues array; the wrapped object decides
                    // how the indexes bound the write.
                    IInt64ArrayRef.SetElementsRange(beginIndex, endIndex, pValues);
			     }
                else
                {
                    // Thrown inside the try, so it is logged and passed through ParseException
                    // like any other failure; the message names the runtime type that lacked the
                    // interface.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt64ArrayRef or IPMSInt64ArrayRef");
                }

				}
				catch (Exception e)
				{
					// The caller receives whatever ParseException returns, not the original
					// exception.
					exception = ComUtils.ParseException(e);
				}
		      finally
		      {
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSHyperArray.setElementsRange", exception);
					}
				}
				if (exception != null)
				{
					// Thrown after finally so the exit log is written before the exception leaves
					// the method.
					throw exception;
				}
         }

        /// <summary>
        /// Sets the Hyper array using the buffer and index
        ///  <newpage/>
        /// </summary>
        /// <param name="index">Index of the buffer</param>;
        /// <param name="valueRenamed">Gets the value</param>;
        void IPMSHyperArray.setElement(int index, Int64 valueRenamed)
        {
				Exception exception = null;
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSHyperArray");
            try
            {
					if (entryExitLogging)
					{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSHyperArray.setElement");
					}

                if (IInt64ArrayRef != null)
                {
                    // Uses the wrapped object's indexer; bounds checks for index belong to it.
                    IInt64ArrayRef[index] = valueRenamed;
			     }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt64ArrayRef or IPMSInt64ArrayRef");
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
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSHyperArray.setElement", exception);
					}
				}
				if (exception != null)
				{
					throw exception;
				}
         }

        /// <summary>
        /// Gets the element of the array using beginIndex,value,endindex and the given number of value
        ///  <newpage/>
        /// </summary>
        /// <param name="beginIndex">Gets the Begin index of the buffer</param>;
        /// <param name="endIndex">Sets the End index of the buffer</param>;
        /// <param name="nrOfElements">Sets the number of element</param>;
        /// <param name="pValues">Gets the value of the buffer</param>;
        void IPMSHyperArray.getElementsRange(int beginIndex, int endIndex, int nrOfElements, Int64[] pValues)
        {
				Int64[] gcValue = null;
				Exception exception = null;
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSHyperArray");
            try
            {

					if (entryExitLogging)
					{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSHyperArray.getElementsRange");
	
						}

                if (IInt64ArrayRef != null)
                {
                    // The interface supplies the destination array rather than returning one, so
                    // the wrapped object's new array is copied into pValues.
                    gcValue = IInt64ArrayRef.GetElementsRange(beginIndex, endIndex);
						  if (gcValue != null)
						  {
							  // Limits the copy to the smaller count. 4 returned values with
							  // nrOfElements 10 copy 4 and leave the remaining slots of pValues as
							  // they were; nrOfElements 2 copies only the first 2.
							  int elementCount = Math.Min(nrOfElements, gcValue.Length);
							  // With a null result or a null pValues the method returns without
							  // copying and without error.
							  if (pValues != null)
							  {
								  // Array.Copy throws if pValues cannot hold elementCount values
								  // or if nrOfElements is negative; the exception is caught and
								  // converted.
								  Array.Copy(gcValue, pValues, elementCount);
							  }
						  }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt64ArrayRef or IPMSInt64ArrayRef");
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
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSHyperArray.getElementsRange", exception);
					}
				}
				if (exception != null)
				{
					throw exception;
				}
			}

        /// <summary>
        /// Gets the value of the index using Hyper array
        ///  <newpage/>
        /// </summary>
        /// <param name="index">Gets the index of the buffer</param>;
        /// <param name="pValue">Gets the value</param>;
        void IPMSHyperArray.getElement(int index, out Int64 pValue)
        {
            // Assigned up front to satisfy definite assignment for the out parameter, since the
            // path through the catch skips the assignment in the try.
            pValue = 0;
				Exception exception = null;
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSHyperArray");
            try
            {

					if (entryExitLogging)
					{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSHyperArray.getElement");

					}

                if (IInt64ArrayRef != null)
                {
                    // Reads through the wrapped object's indexer, which owns any bounds check on
                    // index.
                    pValue = IInt64ArrayRef[index];
			     }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt64ArrayRef or IPMSInt64ArrayRef");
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
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSHyperArray.getElement", exception);
					}
				}
				if (exception != null)
				{
					throw exception;
				}
         }

        /// <summary>
        /// Gets the capacity of the Array
        ///  <newpage/>
        /// </summary>
        /// <param name="pLength">Gets the length of the array</param>;
        void IPMSHyperArray.getCapacity(out Int32 pLength)
        {
            pLength = 0;
				Exception exception = null;
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSHyperArray");
            try
            {

					if (entryExitLogging)
					{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSHyperArray.getCapacity");

					}

                if (IInt64ArrayRef != null)
                {
                    // Returns the wrapped array's Capacity as is.
                    pLength = IInt64ArrayRef.Capacity;
			     }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt64ArrayRef or IPMSInt64ArrayRef");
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
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSHyperArray.getCapacity", exception);
					}
				}
				if (exception != null)
				{
					throw exception;
				}
			}

      /// <summary>
      /// Initializes the array
      ///  <newpage/>
      /// </summary>
      /// <param name="length">Sets the leng</param>;
      void IPMSHyperArray.init(Int32 length)
      {
			Exception exception = null;
 			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSHyperArray");
         try
         {

				if (entryExitLogging)
				{
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSHyperArray.init");
				}

                if (IInt64ArrayRef != null)
                {
                    // No check on length here; zero or negative values are passed to the wrapped
                    // array unchanged.
                    IInt64ArrayRef.Init(length);
			     }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt64ArrayRef or IPMSInt64ArrayRef");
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
					// Logged on both success and failure; exception is null when init succeeded.
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSHyperArray.init", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
         }
	}
}
