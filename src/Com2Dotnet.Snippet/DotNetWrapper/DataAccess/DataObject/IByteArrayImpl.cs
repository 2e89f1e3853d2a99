/*
 * Wraps a COM byte-array object behind the managed IByteArray interface and forwards every member
 * to the IPMSByteArray view of the object held by the base class. Each member follows the same
 * sequence. It reads the logging switch once and logs entry, then makes the COM call inside try
 * and converts any caught exception through ComUtils.ParseException. In finally it logs exit
 * together with that exception, and only after that rethrows it, so the exit log is written before
 * the caller sees the failure. The indexer is the single path for element access, and the explicit
 * get_Element and set_Element members reuse it.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using System;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    /// <summary>
    /// The wrapped object is stored by the IDataAttributeValueImpl base constructor; this class
    /// adds no state of its own.
    /// </summary>
    internal class IByteArrayImpl : IDataAttributeValueImpl, IByteArray
    {
        public IByteArrayImpl(object passedObject) : base(passedObject)
        {

        }

        // get the correct ref from the external Com object
        private IPMSByteArray IPMSByteArrayRef
        {
            get
            {
                // The as cast yields null when the wrapped object does not implement
                // IPMSByteArray, so any member then fails with a NullReferenceException inside its
                // try block, which goes through ParseException like any COM failure.
                return comExternObject as IPMSByteArray;
            }
        }

        #region IByteArray Members

        /// <summary>
        /// Both indexes are inclusive, and the element count is passed to COM along with them; for
        /// beginIndex 2 and endIndex 5 the count is 4. The caller's array is handed over unchanged,
        /// so its length is not compared with that count here.
        /// </summary>
        void IByteArray.SetElementsRange(int beginIndex, int endIndex, byte[] rangeValues)
        {
            //Calculate the number of elements from the begin and end index
            int nrOfElements = endIndex - beginIndex + 1;

            Exception externalException = null;

            // Read once per call so entry and exit logging stay paired even if the switch changes
            // while the call runs.
            bool EntryExitLoggingActive = ComUtils.EntryExitLogging("IByteArray");
            try
            {
                if (EntryExitLoggingActive)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IByteArray.SetElementsRange");

                IPMSByteArrayRef.setElementsRange(beginIndex, endIndex, nrOfElements, rangeValues);
            }
            catch (Exception ex)
            {
                // The converted exception is kept rather than thrown here, so the exit log in
                // finally can record it first.
                externalException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (EntryExitLoggingActive)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IByteArray.SetElementsRange", externalException);
            }

            // A null value means the COM call returned without throwing.
            if (externalException != null)
            {
                throw externalException;
            }
        }

        /// <summary>
        /// The buffer is sized from the inclusive range before the call and filled by
        /// getElementsRange; for beginIndex 0 and endIndex 9 it holds 10 bytes. When endIndex is
        /// one below beginIndex the count is 0 and an empty array comes back. Any lower endIndex
        /// gives a negative size, and the allocation then throws outside the try block, so that
        /// error is neither logged nor passed through ParseException.
        /// </summary>
        byte[] IByteArray.GetElementsRange(int beginIndex, int endIndex)
        {
            //Calculate the number of elements from the begin and end index
            int nrOfElements = endIndex - beginIndex + 1;

            byte[] Data = new byte[nrOfElements];
            Exception externalException = null;

            bool EntryExitLoggingActive = ComUtils.EntryExitLogging("IByteArray");
            try
            {
                if (EntryExitLoggingActive)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IByteArray.GetElementsRange");

                IPMSByteArrayRef.getElementsRange(beginIndex, endIndex, nrOfElements, Data);
            }
            catch (Exception ex)
            {
                externalException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (EntryExitLoggingActive)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IByteArray.GetElementsRange", externalException);
            }

            if (externalException != null)
            {
                throw externalException;
            }

            return Data;
        }

        /// <summary>
        /// Forwards the requested length to the COM object's init as is; no range check is made on
        /// this side.
        /// </summary>
        void IByteArray.Init(int length)
        {
            Exception externalException = null;

            bool EntryExitLoggingActive = ComUtils.EntryExitLogging("IByteArray");
            try
            {
                if (EntryExitLoggingActive)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IByteArray.Init");

                IPMSByteArrayRef.init(length);
            }
            catch (Exception ex)
            {
                externalException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (EntryExitLoggingActive)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IByteArray.Init", externalException);
            }

            if (externalException != null)
            {
                throw externalException;
            }
        }

        /// <summary>
        /// value starts at 0 but is returned only when getCapacity did not throw, because a caught
        /// failure is rethrown before the return is reached.
        /// </summary>
        int IByteArray.Capacity
        {
            get
            {
                Exception externalException = null;
                int value = 0;

                bool EntryExitLoggingActive = ComUtils.EntryExitLogging("IByteArray");
                try
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IByteArray.Capacity");

                    IPMSByteArrayRef.getCapacity(out value);
                }
                catch (Exception ex)
                {
                    externalException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IByteArray.Capacity", externalException);
                }

                if (externalException != null)
                {
                    throw externalException;
                }

                return value;
            }
        }

        /// <summary>
        /// Both accessors log under the same name, IByteArray.Element, so reads and writes share
        /// one log label.
        /// </summary>
        public byte this[int index]
        {
            get
            {
                Exception externalException = null;
                byte value = 0;

                bool EntryExitLoggingActive = ComUtils.EntryExitLogging("IByteArray");
                try
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IByteArray.Element");

                    IPMSByteArrayRef.getElement(index, out value);
                }
                catch (Exception ex)
                {
                    externalException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IByteArray.Element", externalException);
                }

                if (externalException != null)
                {
                    throw externalException;
                }

                return value;
            }
            set
            {
                Exception externalException = null;

                bool EntryExitLoggingActive = ComUtils.EntryExitLogging("IByteArray");
                try
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IByteArray.Element");

                    IPMSByteArrayRef.setElement(index, value);
                }
                catch (Exception ex)
                {
                    externalException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IByteArray.Element", externalException);
                }

                if (externalException != null)
                {
                    throw externalException;
                }
            }
        }

        /// <summary>
        /// Routes through the public indexer so this interface member gets the same logging and
        /// exception handling as direct indexing.
        /// </summary>
        byte IByteArray.get_Element(int index)
        {
            return this[index];
        }

        /// <summary>
        /// Writes also go through the indexer setter, which makes one COM setElement call per byte.
        /// </summary>
        void IByteArray.set_Element(int index, byte value)
        {
            this[index] = value;
        }

        #endregion
    }
}
