/*
 * Adapts an arbitrary inner object to IPMSStringArray by casting it to IStringArray on each call.
 * It forwards element access, range access, capacity and Init. Every method runs the same wrapper.
 * A per-call flag controls entry and exit logging. A failed cast throws FailException. Each
 * exception is passed through ComUtils.ParseException, logged in finally, and then thrown. Range
 * reads fill an array the caller already owns rather than returning a new one, bounded by the
 * caller's element count.
 */
using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    internal class IPMSStringArrayImpl : IPMSStringArray
    {
        /// <summary>
        /// Accepts any object; whether it implements IStringArray is only checked, per call, by the
        /// property below.
        /// </summary>
        public IPMSStringArrayImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Returns null for an inner object that does not implement IStringArray, which every
        /// method turns into a FailException.
        /// </summary>
        private IStringArray IStringArrayRef
        {
            get { return this.pureInnerObject as IStringArray; }
        }
        
        
        /// <summary>
        /// Passes beginIndex, endIndex and pValues unchanged to SetElementsRange; bounds and length
        /// checks belong to the inner array.
        /// </summary>
        void IPMSStringArray.setElementsRange(int beginIndex, int endIndex, int nrOfElements, string[] pValues)
        {
            Exception exceptionChecker = null;
            // The flag is captured once so entry and exit logging stay paired even if the setting
            // changes mid-call.
            bool doLog = ComUtils.EntryExitLogging("IPMSStringArray");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSStringArray.setElementsRange");

                if (this.IStringArrayRef != null)
                {
                    this.IStringArrayRef.SetElementsRange(beginIndex, endIndex, pValues);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IStringArrayRef or IPMSStringArrayRef");
                }
            }
            catch (Exception e)
            {
                // Deferred rather than thrown here, so the finally block can log the converted
                // exception before it propagates.
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSStringArray.setElementsRange", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// Stores one string via the inner indexer. A null value is passed through as-is, and index
        /// checking happens in the indexer.
        /// </summary>
        void IPMSStringArray.setElement(int index, string valueRenamed)
        {
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSStringArray");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSStringArray.setElement");

                if (this.IStringArrayRef != null)
                {
                    this.IStringArrayRef[index] = valueRenamed;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IStringArrayRef or IPMSStringArrayRef");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSStringArray.setElement", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// Gets the range as a fresh array and copies its leading references into the caller's
        /// pValues at index 0. The strings themselves are shared, not duplicated.
        /// </summary>
        void IPMSStringArray.getElementsRange(int beginIndex, int endIndex, int nrOfElements, string[] pValues)
        {
            string[] retVal = null;
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSStringArray");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSStringArray.getElementsRange");

                if (this.IStringArrayRef != null)
                {
                    retVal = this.IStringArrayRef.GetElementsRange(beginIndex, endIndex);
                    if (retVal != null)
                    {
                        // Copies the smaller of the requested count and the returned length. For
                        // example, asking for 4 when 6 come back copies 4, and asking for 10 when
                        // 6 come back copies 6.
                        int numberToSend = Math.Min(nrOfElements, retVal.Length);
                        // A null result or a null destination silently copies nothing. A
                        // destination shorter than numberToSend makes Array.Copy throw, which is
                        // converted and rethrown like any other failure.
                        if (pValues != null)
                        { Array.Copy(retVal, pValues, numberToSend); }
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IStringArrayRef or IPMSStringArrayRef");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSStringArray.getElementsRange", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// pValue starts null, so a failed call leaves it null. A successful call may also yield
        /// null if the inner element is null.
        /// </summary>
        void IPMSStringArray.getElement(int index, out string pValue)
        {
            pValue = null;
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSStringArray");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSStringArray.getElement");

                if (this.IStringArrayRef != null)
                {
                    pValue = this.IStringArrayRef[index];
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IStringArrayRef or IPMSStringArrayRef");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSStringArray.getElement", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// Capacity is read directly from the inner array, and pLength stays 0 on failure.
        /// </summary>
        void IPMSStringArray.getCapacity(out int pLength)
        {
            pLength = 0;
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSStringArray");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSStringArray.getCapacity");

                if (this.IStringArrayRef != null)
                {
                    pLength = this.IStringArrayRef.Capacity;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IStringArrayRef or IPMSStringArrayRef");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSStringArray.getCapacity", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// length goes to Init unchanged. The effect on existing elements is up to the inner array.
        /// </summary>
        void IPMSStringArray.init(int length)
        {
            Exception exceptionChecker = null;
            bool doLog = ComUtils.EntryExitLogging("IPMSStringArray");
            try
            {
                if (doLog)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSStringArray.init");

                if (this.IStringArrayRef != null)
                {
                    this.IStringArrayRef.Init(length);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IStringArrayRef or IPMSStringArrayRef");
                }
            }
            catch (Exception e)
            {
                exceptionChecker = ComUtils.ParseException(e);


            }
            finally
            {
                if (doLog)
                   ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSStringArray.init", exceptionChecker);
            }
            
            if (exceptionChecker != null)
                throw exceptionChecker;
        }
        /// <summary>
        /// Assigned in the constructor only, and reached by every method through IStringArrayRef.
        /// </summary>
        private object pureInnerObject = null;
    
    }
}
