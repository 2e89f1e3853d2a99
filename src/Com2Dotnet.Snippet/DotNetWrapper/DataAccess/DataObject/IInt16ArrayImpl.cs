/*
 * Exposes a COM short array as the .NET IInt16Array, forwarding each operation to the
 * IPMSShortArray cast from the base class's comExternObject. Members share one pattern. Each logs
 * entry when ComUtils enables logging for "IInt16Array", makes one COM call, converts any
 * exception with ComUtils.ParseException, logs exit with it in finally, then rethrows. Range calls
 * derive an inclusive element count from the indices. The get_Element and set_Element interface
 * methods route through the public indexer, so element access has one implementation.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    #region IInt16 Array Impl

    internal class IInt16ArrayImpl : IDataAttributeValueImpl, IInt16Array
    {
        public IInt16ArrayImpl(object passedObject)
            : base(passedObject)
        {
        }
        #region IInt16ArrayMember
        /// <summary>
        /// The as-cast gives null when the held object does not implement IPMSShortArray. A member
        /// call then raises NullReferenceException inside its try block, which ParseException
        /// converts.
        /// </summary>
        private IPMSShortArray IPMSShortArrayRef
        {
            get
            {
                return (comExternObject as IPMSShortArray);
            }
        }

        void IInt16Array.SetElementsRange(int beginIndex, int endIndex, short[] rangeValues)
        {
            // Indices are inclusive, so beginIndex 0 and endIndex 9 give count 10. The length of
            // rangeValues is not checked against count here; both go to COM as given.
            int count = endIndex - beginIndex + 1;
            System.Exception displayException = null;

            bool IsComLogEnabled = ComUtils.EntryExitLogging("IInt16Array");
            try
            {
                if (IsComLogEnabled)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IInt16Array.SetElementsRange");
                IPMSShortArrayRef.setElementsRange(beginIndex, endIndex, count, rangeValues);
            }
            catch (System.Exception ex)
            {
                // Captured rather than thrown so that the finally block can log the exit with it
                // before the rethrow below.
                displayException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (IsComLogEnabled)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IInt16Array.SetElementsRange", displayException);
            }

            if (displayException != null)
                throw displayException;
        }
        short[] IInt16Array.GetElementsRange(int beginIndex, int endIndex)
        {
            int count = endIndex - beginIndex + 1;
            // The buffer is sized from the inclusive range, and endIndex equal to beginIndex - 1
            // gives an empty array. A smaller endIndex makes count negative, so this allocation
            // throws OverflowException outside the try, skipping exit logging and ParseException.
            short[] rangeValues = new short[count];
            System.Exception displayException = null;

            bool IsComLogEnabled = ComUtils.EntryExitLogging("IInt16Array");
            try
            {
                if (IsComLogEnabled)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IInt16Array.GetElementsRange");
                // The method returns this same buffer afterwards, so the caller sees whatever
                // getElementsRange left in it.
                IPMSShortArrayRef.getElementsRange(beginIndex, endIndex, count, rangeValues);
            }
            catch (System.Exception ex)
            {
                displayException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (IsComLogEnabled)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IInt16Array.GetElementsRange", displayException);
            }

            if (displayException != null)
                throw displayException;

            return rangeValues;
        }
        void IInt16Array.Init(int n)
        {
            System.Exception displayException = null;

            bool IsComLogEnabled = ComUtils.EntryExitLogging("IInt16Array");
            try
            {
                if (IsComLogEnabled)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IInt16Array.Init");
                // n is forwarded unchecked; the COM object decides how to handle it.
                IPMSShortArrayRef.init(n);
            }
            catch (System.Exception ex)
            {
                displayException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (IsComLogEnabled)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IInt16Array.Init", displayException);
            }

            if (displayException != null)
                throw displayException;
        }
        int IInt16Array.Capacity
        {
            get
            {
                System.Exception displayException = null;
                // Never returned on failure, because a failing getCapacity leads to the rethrow
                // instead of the return.
                int dimension = 0;

                bool IsComLogEnabled = ComUtils.EntryExitLogging("IInt16Array");
                try
                {
                    if (IsComLogEnabled)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IInt16Array.Capacity");
                    IPMSShortArrayRef.getCapacity(out dimension);
                }
                catch (System.Exception ex)
                {
                    displayException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (IsComLogEnabled)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IInt16Array.Capacity", displayException);
                }

                if (displayException != null)
                    throw displayException;

                return dimension;
            }
        }
        /// <summary>
        /// This indexer is public rather than an explicit interface member. Both accessors log
        /// under "IInt16Array.Element" and pass index straight to the COM element calls, with no
        /// bounds check here.
        /// </summary>
        public short this[int index]
        {
            get
            {
                System.Exception displayException = null;
                short value = 0;

                bool IsComLogEnabled = ComUtils.EntryExitLogging("IInt16Array");
                try
                {
                    if (IsComLogEnabled)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IInt16Array.Element");
                    IPMSShortArrayRef.getElement(index, out value);
                }
                catch (System.Exception ex)
                {
                    displayException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (IsComLogEnabled)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IInt16Array.Element", displayException);
                }

                if (displayException != null)
                    throw displayException;
                // Reached only after getElement succeeded, so the 0 default is never returned for
                // a failed read.
                return value;
            }
            set
            {
                System.Exception displayException = null;

                bool IsComLogEnabled = ComUtils.EntryExitLogging("IInt16Array");
                try
                {
                    if (IsComLogEnabled)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IInt16Array.Element");
                    IPMSShortArrayRef.setElement(index, value);
                }
                catch (System.Exception ex)
                {
                    displayException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (IsComLogEnabled)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IInt16Array.Element", displayException);
                }

                if (displayException != null)
                    throw displayException;
            }
        }

        /// <summary>
        /// Delegates to the indexer getter, so a call made this way logs and converts exceptions
        /// exactly like an indexer read, with one entry log per call.
        /// </summary>
        short IInt16Array.get_Element(int index)
        {
            return this[index];
        }

        /// <summary>
        /// Delegates to the indexer setter, which forwards value unchanged to setElement.
        /// </summary>
        void IInt16Array.set_Element(int index, short value)
        {
            this[index] = value;
        }
        #endregion
    }

    #endregion
}
