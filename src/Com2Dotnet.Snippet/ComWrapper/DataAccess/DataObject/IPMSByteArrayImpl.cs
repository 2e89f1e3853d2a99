/*
 * Presents a wrapped IByteArray object to COM callers as IPMSByteArray. It maps indexed get and
 * set, range copies, capacity and initialisation onto the .NET interface. Members check for the
 * interface with an 'as' cast, log entry and exit when enabled, and convert failures through
 * ComUtils.ParseException before rethrowing them after the exit log. Range reads copy from the
 * array GetElementsRange returns into the caller's array, while range writes hand the caller's
 * array to the wrapped object.
 */
using System;
using System.Reflection;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Log;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    /// <summary>
    /// Summary description for IPMSByteArrayImpl.
    /// </summary>
	internal class IPMSByteArrayImpl: Ipms.DataAccess.DataObject.IPMSByteArray
    {
        /// <summary>
        /// The wrapped object as received; typed access goes through IByteArrayRef.
        /// </summary>
        private object pureInnerObject;

        public IPMSByteArrayImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Evaluated on every call; null when the wrapped object does not implement IByteArray.
        /// </summary>
        private Public.Interfaces.DataAccess.DataObject.IByteArray IByteArrayRef
        {
            get { return pureInnerObject as Public.Interfaces.DataAccess.DataObject.IByteArray; }
        }

        #region IPMSByteArray Members

        /// <summary>
        /// Forwards beginIndex, endIndex and the pValues array to SetElementsRange; how those
        /// indices bound the write is decided by the wrapped object.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSByteArray.setElementsRange(int beginIndex, int endIndex, int nrOfElements, byte[] pValues)
        {
            Exception caughtException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSByteArray");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSByteArray.setElementsRange");

                if (IByteArrayRef != null)
                    IByteArrayRef.SetElementsRange(beginIndex, endIndex,pValues);
                else
                    throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IByteArrayRef or IPMSByteArrayRef");

            }
            catch (Exception exc)
            {
                caughtException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSByteArray.setElementsRange", caughtException);
            }
            if (caughtException != null)
                throw caughtException;
        }

        /// <summary>
        /// Writes one byte through the wrapped object's indexer; an out-of-range index fails there
        /// and reaches the caller as the parsed exception.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSByteArray.setElement(int index, Byte value)
        {
            Exception caughtException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSByteArray");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSByteArray.setElement");

                if (IByteArrayRef != null)
                    IByteArrayRef[index] = value;
                else
                    throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IByteArrayRef or IPMSByteArrayRef");

				
            }
            catch (Exception exc)
            {
                caughtException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSByteArray.setElement", caughtException);
            }
            if (caughtException != null)
                throw caughtException;
        }

        /// <summary>
        /// Fills the caller-supplied pValues array rather than returning a new one, because the COM
        /// signature passes the destination in.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSByteArray.getElementsRange(int beginIndex, int endIndex, int nrOfElements, byte[] pValues)
        {
            Exception caughtException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSByteArray");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSByteArray.getElementsRange");

                if (IByteArrayRef != null)
                {
                    // The wrapped object supplies the data as an array; a null result leaves
                    // pValues untouched and the call still succeeds.
                    Byte[] buffer = IByteArrayRef.GetElementsRange(beginIndex, endIndex);
                    if (buffer != null)
                    {
                        // Copies the smaller of the requested count and the returned length.
                        // Asking for 10 when 6 come back copies 6, and asking for 4 of 6 copies 4,
                        // in both cases into pValues starting at index 0.
                        int length = System.Math.Min(nrOfElements, buffer.Length);
                        // A null destination skips the copy without error. A destination shorter
                        // than length makes Array.Copy throw, and that exception is caught, parsed
                        // and rethrown below.
                        if (pValues != null)
                            System.Array.Copy(buffer, pValues, length);
                    }
                }
                else
                    throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IByteArrayRef or IPMSByteArrayRef");
            }
            catch (Exception exc)
            {
                caughtException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSByteArray.getElementsRange", caughtException);
            }
            if (caughtException != null)
                throw caughtException;
        }

        void Ipms.DataAccess.DataObject.IPMSByteArray.getElement(int index, out Byte pValue)
        {
			// pValue starts at 0 so it is defined even when the lookup fails.
			pValue = 0;
            Exception caughtException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSByteArray");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSByteArray.getElement");

                // Reads one byte through the wrapped object's indexer, with index range rules left
                // to that object.
                if (IByteArrayRef != null)
                    pValue = IByteArrayRef[index];
                else
                    throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IByteArrayRef or IPMSByteArrayRef");
				
            }
            catch (Exception exc)
            {
                caughtException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSByteArray.getElement", caughtException);
            }
            if (caughtException != null)
                throw caughtException;
        }

        /// <summary>
        /// Reports the wrapped object's Capacity; pLength stays 0 when the interface is missing and
        /// the call throws.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSByteArray.getCapacity(out int pLength)
        {
            pLength = 0;
            Exception caughtException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSByteArray");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSByteArray.getCapacity");

                if (IByteArrayRef != null)
                    pLength = IByteArrayRef.Capacity;
                else
                    throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IByteArrayRef or IPMSByteArrayRef");

            }
            catch (Exception exc)
            {
                caughtException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSByteArray.getCapacity", caughtException);
            }
            if (caughtException != null)
                throw caughtException;
        }

        /// <summary>
        /// Hands length to the wrapped object's Init; any exception raised on the way is parsed and
        /// rethrown like in the other members.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSByteArray.init(int length)
        {
            Exception caughtException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSByteArray");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSByteArray.init");

                IByteArrayRef.Init(length);
            }
            catch (Exception exc)
            {
                caughtException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSByteArray.init", caughtException);
            }
            if (caughtException != null)
                throw caughtException;
        }

        #endregion

    }
}
