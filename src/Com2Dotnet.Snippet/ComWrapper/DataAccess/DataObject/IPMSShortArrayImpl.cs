/*
 * Adapts an arbitrary inner object to IPMSShortArray by casting it to IInt16Array on each call. It
 * forwards single-element reads and writes, range reads and writes, capacity and Init. Each method
 * wraps the forwarded call the same way. A per-call flag decides entry and exit logging. A failed
 * cast becomes FailException. Every exception is converted by ComUtils.ParseException, logged on
 * exit in finally, and thrown only after that. Range reads copy into a caller-supplied array
 * instead of returning one, which is why getElementsRange needs an element count.
 */
using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    internal class IPMSShortArrayImpl : IPMSShortArray
    {
        /// <summary>
        /// Keeps the object as given; a type that is not IInt16Array is detected only when a method
        /// runs.
        /// </summary>
        public IPMSShortArrayImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Uses an `as` cast so a mismatched inner object gives null here, which each method turns
        /// into FailException.
        /// </summary>
        private IInt16Array IInt16ArrayRef
        {
            get { return this.pureInnerObject as IInt16Array; }
        }
        
        
        /// <summary>
        /// Hands beginIndex, endIndex and the caller's pValues array straight to SetElementsRange.
        /// How the range bounds are interpreted is left to the inner array.
        /// </summary>
        void IPMSShortArray.setElementsRange(int beginIndex, int endIndex, int nrOfElements, short[] pValues)
        {
            Exception exceptionChecker = null;
            // Read once per call and used again in finally, so LogExit runs exactly when LogEntry
            // ran.
            bool doLog = ComUtils.EntryExitLogging("IPMSShortArray");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSShortArray.setElementsRange");

                if (this.IInt16ArrayRef != null)
                {
                    this.IInt16ArrayRef.SetElementsRange(beginIndex, endIndex, pValues);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt16ArrayRef or IPMSInt16ArrayRef");
                }
            }
            catch (Exception e)
            {
                // Holding the converted exception until after finally lets LogExit record it
                // before the caller sees it.
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSShortArray.setElementsRange", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// Writes one element through the inner array's indexer. Index range checking is left to
        /// that indexer, and any exception it raises is converted like any other.
        /// </summary>
        void IPMSShortArray.setElement(int index, short valueRenamed)
        {
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSShortArray");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSShortArray.setElement");

                if (this.IInt16ArrayRef != null)
                {
                    this.IInt16ArrayRef[index] = valueRenamed;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt16ArrayRef or IPMSInt16ArrayRef");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSShortArray.setElement", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// Fetches the range as a new array from the inner object, then copies its leading elements
        /// into the caller's pValues. The out-of-band array is filled in place, so pValues must
        /// already be allocated by the caller.
        /// </summary>
        void IPMSShortArray.getElementsRange(int beginIndex, int endIndex, int nrOfElements, short[] pValues)
        {
            short[] retVal = null;
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSShortArray");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSShortArray.getElementsRange");

                if (this.IInt16ArrayRef != null)
                {
                    retVal = this.IInt16ArrayRef.GetElementsRange(beginIndex, endIndex);
                    if (retVal != null)
                    {
                        // The copy length is the smaller of the requested count and what was
                        // returned. For example, nrOfElements 5 with 3 elements returned copies 3,
                        // and nrOfElements 2 with 3 returned copies 2, both starting at index 0 of
                        // each array.
                        int numberToSend = Math.Min(nrOfElements, retVal.Length);
                        // A null returned range or a null pValues copies nothing and is not
                        // reported as an error. A pValues shorter than numberToSend makes
                        // Array.Copy throw, which is then converted and rethrown.
                        if (pValues != null)
                        { Array.Copy(retVal, pValues, numberToSend); }
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt16ArrayRef or IPMSInt16ArrayRef");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSShortArray.getElementsRange", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// pValue starts at 0 so the out parameter is defined when the call fails. On success it
        /// receives the indexer's value.
        /// </summary>
        void IPMSShortArray.getElement(int index, out short pValue)
        {
            pValue = 0;
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSShortArray");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSShortArray.getElement");

                if (this.IInt16ArrayRef != null)
                {
                    pValue = this.IInt16ArrayRef[index];
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt16ArrayRef or IPMSInt16ArrayRef");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSShortArray.getElement", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// Returns the inner array's Capacity, with pLength left at 0 if the cast or the read
        /// fails.
        /// </summary>
        void IPMSShortArray.getCapacity(out int pLength)
        {
            pLength = 0;
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSShortArray");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSShortArray.getCapacity");

                if (this.IInt16ArrayRef != null)
                {
                    pLength = this.IInt16ArrayRef.Capacity;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt16ArrayRef or IPMSInt16ArrayRef");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSShortArray.getCapacity", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// Forwards length to Init unchanged. What Init does to existing elements is decided by the
        /// inner array.
        /// </summary>
        void IPMSShortArray.init(int length)
        {
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSShortArray");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSShortArray.init");

                if (this.IInt16ArrayRef != null)
                {
                    this.IInt16ArrayRef.Init(length);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt16ArrayRef or IPMSInt16ArrayRef");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSShortArray.init", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// Assigned once in the constructor; every method reaches it through IInt16ArrayRef.
        /// </summary>
        private object pureInnerObject = null;
    
    }
}
