/*
 * Exposes a COM double array object through the .NET IDoubleArray interface by forwarding every
 * operation to the IPMSDoubleArray cast from the base class's comExternObject. Each member follows
 * the same pattern. It logs entry when ComUtils.EntryExitLogging enables logging for
 * "IDoubleArray", then makes one COM call. Any thrown exception is converted with
 * ComUtils.ParseException, the exit is logged with that exception in a finally block, and only
 * then is the converted exception rethrown. The range methods derive an inclusive element count
 * from the begin and end indices before calling COM.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    #region IDouble Array Impl

    /// <summary>
    /// Holds no state of its own: the object passed to the constructor is kept by the base class as
    /// comExternObject, and every value lives on the COM side.
    /// </summary>
    internal class IDoubleArrayImpl : IDataAttributeValueImpl, IDoubleArray
    {
        public IDoubleArrayImpl(object passedObject)
            : base(passedObject)
        {
        }
        #region IDoubleArrayMember
        /// <summary>
        /// The as-cast yields null when the held object does not implement IPMSDoubleArray. A
        /// member call on that null raises NullReferenceException inside the member's try block,
        /// and it is converted by ParseException like any COM failure.
        /// </summary>
        private IPMSDoubleArray IPMSDoubleArrayRef
        {
            get
            {
                return (comExternObject as IPMSDoubleArray);
            }
        }

        void IDoubleArray.SetElementsRange(int beginIndex, int endIndex, double[] rangeValues)
        {
            // Indices are inclusive, so beginIndex 2 and endIndex 5 give count 4. The length of
            // rangeValues is not compared with count here; both are passed to the COM call as
            // given.
            int count = endIndex - beginIndex + 1;
            // The exception is held rather than thrown inside catch so that the finally block can
            // log the exit with the failure before the caller sees it.
            System.Exception displayException = null;

            bool IsComLogEnabled = ComUtils.EntryExitLogging("IDoubleArray");
            try
            {
                if (IsComLogEnabled)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDoubleArray.SetElementsRange");
                IPMSDoubleArrayRef.setElementsRange(beginIndex, endIndex, count, rangeValues);
            }
            catch (System.Exception ex)
            {
                displayException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (IsComLogEnabled)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDoubleArray.SetElementsRange", displayException);
            }

            // Thrown after the finally block, so exit logging has already run. The caller gets the
            // object returned by ParseException, not the original exception.
            if (displayException != null)
                throw displayException;
        }
        double[] IDoubleArray.GetElementsRange(int beginIndex, int endIndex)
        {
            int count = endIndex - beginIndex + 1;
            // The buffer is sized from the inclusive range. An endIndex of beginIndex - 1 gives an
            // empty array. A smaller endIndex makes count negative, so the allocation throws
            // OverflowException here, outside the try, with no exit logging and no ParseException
            // conversion.
            double[] rangeValues = new double[count];
            System.Exception displayException = null;

            bool IsComLogEnabled = ComUtils.EntryExitLogging("IDoubleArray");
            try
            {
                if (IsComLogEnabled)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDoubleArray.GetElementsRange");
                // The method returns this same buffer after the call, so its contents are whatever
                // getElementsRange left in it.
                IPMSDoubleArrayRef.getElementsRange(beginIndex, endIndex, count, rangeValues);
            }
            catch (System.Exception ex)
            {
                displayException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (IsComLogEnabled)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDoubleArray.GetElementsRange", displayException);
            }

            if (displayException != null)
                throw displayException;

            return rangeValues;
        }
        void IDoubleArray.Init(int n)
        {
            System.Exception displayException = null;

            bool IsComLogEnabled = ComUtils.EntryExitLogging("IDoubleArray");
            try
            {
                if (IsComLogEnabled)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDoubleArray.Init");
                // n is passed through unchecked; what init does with it is decided by the COM
                // object.
                IPMSDoubleArrayRef.init(n);
            }
            catch (System.Exception ex)
            {
                displayException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (IsComLogEnabled)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDoubleArray.Init", displayException);
            }

            if (displayException != null)
                throw displayException;
        }
        int IDoubleArray.Capacity
        {
            get
            {
                System.Exception displayException = null;
                // The default of 0 is never returned on failure, because a failing getCapacity
                // leads to the rethrow below instead.
                int dimension = 0;

                bool IsComLogEnabled = ComUtils.EntryExitLogging("IDoubleArray");
                try
                {
                    if (IsComLogEnabled)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDoubleArray.Capacity");
                    IPMSDoubleArrayRef.getCapacity(out dimension);
                }
                catch (System.Exception ex)
                {
                    displayException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (IsComLogEnabled)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDoubleArray.Capacity", displayException);
                }

                if (displayException != null)
                    throw displayException;

                return dimension;
            }
        }
        /// <summary>
        /// This indexer is public rather than an explicit interface member. Both accessors log
        /// under the name "IDoubleArray.Item" and pass index straight to the COM element calls,
        /// with no bounds check here.
        /// </summary>
        public double this[int index]
        {
            get
            {
                System.Exception displayException = null;
                double value = 0;

                bool IsComLogEnabled = ComUtils.EntryExitLogging("IDoubleArray");
                try
                {
                    if (IsComLogEnabled)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDoubleArray.Item");
                    IPMSDoubleArrayRef.getElement(index, out value);
                }
                catch (System.Exception ex)
                {
                    displayException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (IsComLogEnabled)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDoubleArray.Item", displayException);
                }

                if (displayException != null)
                    throw displayException;
                // Reached only when getElement succeeded, so value holds what the COM call wrote
                // rather than its 0 default.
                return value;
            }
            set
            {
                System.Exception displayException = null;

                bool IsComLogEnabled = ComUtils.EntryExitLogging("IDoubleArray");
                try
                {
                    if (IsComLogEnabled)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDoubleArray.Item");
                    IPMSDoubleArrayRef.setElement(index, value);
                }
                catch (System.Exception ex)
                {
                    displayException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (IsComLogEnabled)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDoubleArray.Item", displayException);
                }

                if (displayException != null)
                    throw displayException;
            }
        }

        #endregion
    }

    #endregion
}
