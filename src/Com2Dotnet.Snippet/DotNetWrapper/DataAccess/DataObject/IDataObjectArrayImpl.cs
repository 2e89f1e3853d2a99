/*
 * Wraps a COM object as a .NET IDataObjectArray, turning element, range, initialisation and
 * capacity operations into calls on the IPMSDataObjectArray view of the wrapped object held by the
 * base class. Writes convert managed IDataObject values into interface pointers identified by
 * ComUtils.IPMSDataObjectGuid, and reads take pointers back from COM and make managed objects from
 * them through PureDotnetWrapperFactory. Each member logs entry and exit when enabled, holds any
 * failure until logging is done, and rethrows the ParseException result. Range methods borrow
 * pooled arrays, then release the pointers and return the arrays in finally.
 */
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    using System;

    using EvvaVex.Public.Exceptions;
    using EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Framework;
    using Ipms.DataAccess.DataObject;
    using Base.Utilities.Collections;

    /// <summary>
    /// Inherits IDataAttributeValueImpl, whose comExternObject supplies the wrapped object that
    /// IPMSDataObjectArrayRef casts.
    /// </summary>
    internal class IDataObjectArrayImpl
        :IDataAttributeValueImpl
        ,IDataObjectArray
    {
        /// <summary>
        /// Passes the object to the base constructor without a check, so a mismatched object only
        /// fails when a member casts it.
        /// </summary>
        public IDataObjectArrayImpl(object passedObject)
            :base(passedObject)
        {
        }

        private IPMSDataObjectArray IPMSDataObjectArrayRef
        {
            get
            {
                // Returns null when the wrapped object lacks IPMSDataObjectArray; member calls
                // then fail with NullReferenceException inside their try blocks and go through
                // ParseException.
                return comExternObject as IPMSDataObjectArray;
            }
        }

        #region IDataObjectArray Members

        void IDataObjectArray.SetElementsRange(int beginIndex, int endIndex, IDataObject[] rangeValues)
        {
            // The range is inclusive at both ends: beginIndex 2 and endIndex 5 give nCount 4, and
            // the count comes from the indices, not from rangeValues.Length.
            int nCount = endIndex - beginIndex + 1;
            // Allocated before the try block, so a pool failure propagates directly and bypasses
            // exit logging and the cleanup in finally.
            IntPtr[] working_pValue
                = IntPtrArrayCacheLargeEnough.Cache.Alloc(nCount);
            ComUtils.ZeroIntPtrArray(working_pValue);

            Exception pmsException = null;
            bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataObjectArray");
            try
            {

                if (IsEntryAndExitLogLevelDebug)
                {
                    ComUtils.LogEntry(
                        this.GetType().Assembly.FullName,
                        this.GetType().Name,
                        "IDataObjectArray.SetElementsRange");
                } /* fi */

                // Uses the same interface identifier as setElementsRange below, so the pointers
                // match the interface the COM side is told about.
                ComUtils.ReturnPureAsRequestedCOMInterfaces(
                    rangeValues,
                    ComUtils.IPMSDataObjectGuid, working_pValue);

                // Both index bounds and the derived count are sent, so all three must agree.
                IPMSDataObjectArrayRef.setElementsRange(
                    beginIndex, endIndex, nCount,
                    ref ComUtils.IPMSDataObjectGuid, working_pValue);
            }
            catch (Exception ex)
            {
                pmsException = ComUtils.ParseException(ex);
            }
            finally
            {

                if (IsEntryAndExitLogLevelDebug)
                {
                    ComUtils.LogExit(
                        this.GetType().Assembly.FullName,
                        this.GetType().Name,
                        "IDataObjectArray.SetElementsRange",
                        pmsException);
                } /* fi */
                // The pointers are released before the pooled array is handed back, on success and
                // failure alike.
                ComUtils.ReleaseArray(working_pValue);
                IntPtrArrayCacheLargeEnough.Cache.Free(ref working_pValue);
            } /* finally */
            if (pmsException != null)
            {
                throw pmsException;
            } /* fi */
        }

        IDataObject[] IDataObjectArray.GetElementsRange(int beginIndex, int endIndex)
        {
            IDataObject[] pValue = null;
            // Same inclusive count as SetElementsRange: beginIndex 0 and endIndex 9 make the COM
            // call fill ten slots.
            int nCount = endIndex - beginIndex + 1;
            IntPtr[] working_pValue
                = IntPtrArrayCacheLargeEnough.Cache.Alloc(nCount);
            ComUtils.ZeroIntPtrArray(working_pValue);

            object[] genericWrappers = null;
            Exception pmsException = null;
            bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataObjectArray");
            try
            {

                if (IsEntryAndExitLogLevelDebug)
                {
                    ComUtils.LogEntry(
                        this.GetType().Assembly.FullName,
                        this.GetType().Name,
                        "IDataObjectArray.GetElementsRange");
                } /* fi */


                IPMSDataObjectArrayRef.getElementsRange(
                    beginIndex, endIndex, nCount,
                    ref ComUtils.IPMSDataObjectGuid, working_pValue);

                // It is unlikely that the back-end pure .NET, COM or
                // Java DataObject's will be light weight adaptors or
                // wrappers like this - so design the code to let the
                // adaptors clean themselves up in due course!
                genericWrappers = ObjectArrayCacheLargeEnough.Cache.Alloc(nCount);
                // A new array of exactly nCount is returned because genericWrappers is pooled and
                // goes back to the pool in finally, so it cannot be handed to the caller.
                pValue = new IDataObject[nCount];
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(working_pValue, nCount, "unknown", genericWrappers);
                // Each wrapper is cast with as, so a wrapper that is not an IDataObject leaves a
                // null entry instead of throwing.
                for (int i = 0; i < nCount; ++i)
                    pValue[i] = genericWrappers[i] as IDataObject;
            }
            catch (Exception ex)
            {
                pmsException = ComUtils.ParseException(ex);
            }
            finally
            {

                if (IsEntryAndExitLogLevelDebug)
                {
                    ComUtils.LogExit(
                        this.GetType().Assembly.FullName,
                        this.GetType().Name,
                        "IDataObjectArray.GetElementsRange",
                        pmsException);
                } /* fi */
                // The raw pointers are released only after wrappers have been made from them;
                // genericWrappers is freed even if the failure came before its allocation, when it
                // is still null.
                ComUtils.ReleaseArray(working_pValue);
                IntPtrArrayCacheLargeEnough.Cache.Free(ref working_pValue);
                ObjectArrayCacheLargeEnough.Cache.Free(ref genericWrappers);
            } /* finally */
            if (pmsException != null)
            {
                throw pmsException;
            } /* fi */
            return pValue;
        }

        void IDataObjectArray.Init(int n)
        {
            Exception pmsException = null;
            bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataObjectArray");
            try
            {

                if (IsEntryAndExitLogLevelDebug)
                {
                    ComUtils.LogEntry(
                        this.GetType().Assembly.FullName,
                        this.GetType().Name,
                        "IDataObjectArray.Init");
                } /* fi */


                // Passes n straight to the COM init; no range check is made on this side.
                IPMSDataObjectArrayRef.init(n);
            }
            catch (Exception ex)
            {
                pmsException = ComUtils.ParseException(ex);
            }
            finally
            {

                if (IsEntryAndExitLogLevelDebug)
                {
                    ComUtils.LogExit(
                        this.GetType().Assembly.FullName,
                        this.GetType().Name,
                        "IDataObjectArray.Init",
                        pmsException);
                } /* fi */
            } /* finally */
            if (pmsException != null)
            {
                throw pmsException;
            } /* fi */
        }

        int IDataObjectArray.Capacity
        {
            get
            {
                int pValue = 0;
                Exception pmsException = null;
                bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataObjectArray");
                try
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogEntry(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataObjectArray.Capacity");
                    } /* fi */


                    // Reads the value through an out parameter; if the call throws, the getter
                    // rethrows instead of returning the initial 0.
                    IPMSDataObjectArrayRef.getCapacity(out pValue);
                }
                catch (Exception ex)
                {
                    pmsException = ComUtils.ParseException(ex);
                }
                finally
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogExit(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataObjectArray.Capacity",
                            pmsException);
                    } /* fi */
                } /* finally */
                if (pmsException != null)
                {
                    throw pmsException;
                } /* fi */
                return pValue;
            }
        }

        public IDataObject this[int index]
        {
            get
            {
                Exception pmsException = null;
                IDataObject pValue = null;
                // Starts at IntPtr.Zero so that the Release in finally has a defined value even
                // when getElement throws before assigning it.
                IntPtr working_pValue = IntPtr.Zero;
                bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataObjectArray");
                try
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogEntry(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataObjectArray.Element");
                    } /* fi */


                    // Requests the element as the interface named by IPMSDataObjectGuid; the
                    // returned pointer is wrapped next and released in finally.
                    IPMSDataObjectArrayRef.getElement(
                        index,
                        ref ComUtils.IPMSDataObjectGuid, out working_pValue);

                    // It is unlikely that the back-end pure .NET, COM or
                    // Java DataObject's will be light weight adaptors or
                    // wrappers like this - so design the code to let the
                    // adaptors clean themselves up in due course!
                    pValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(working_pValue, "unknown") as IDataObject;
                }
                catch (Exception ex)
                {
                    pmsException = ComUtils.ParseException(ex);
                }
                finally
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogExit(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataObjectArray.Element",
                            pmsException);
                    } /* fi */
                    // Runs on success and on failure, after any wrapper has been created from the
                    // pointer.
                    ComUtils.Release(working_pValue);
                } /* finally */
                if (pmsException != null)
                {
                    throw pmsException;
                } /* fi */
                return pValue;
            }
            set
            {
                Exception pmsException = null;
                IntPtr working_pValue = IntPtr.Zero;
                bool IsEntryAndExitLogLevelDebug = ComUtils.EntryExitLogging("IDataObjectArray");
                try
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogEntry(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataObjectArray.Element");
                    } /* fi */

                    // Converts value to a single interface pointer, the one-element counterpart of
                    // the array conversion used by the range methods.
                    ComUtils.returnPureAsRequestedCOMInterface(value,
                        ComUtils.IPMSDataObjectGuid, ref working_pValue);


                    IPMSDataObjectArrayRef.setElement(
                        index,
                        ref ComUtils.IPMSDataObjectGuid,
                        working_pValue);
                }
                catch (Exception ex)
                {
                    pmsException = ComUtils.ParseException(ex);
                }
                finally
                {

                    if (IsEntryAndExitLogLevelDebug)
                    {
                        ComUtils.LogExit(
                            this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IDataObjectArray.Element",
                            pmsException);
                    } /* fi */
                    // The pointer produced for value is released once setElement has returned or
                    // failed.
                    ComUtils.Release(working_pValue);
                } /* finally */
                if (pmsException != null)
                {
                    throw pmsException;
                } /* fi */
            }
        } /* Element */
        /// <summary>
        /// Delegates to the public indexer so both access paths share the same logging, conversion
        /// and release steps.
        /// </summary>
        IDataObject IDataObjectArray.get_Element(int index)
        {
            return this[index];
        }
        /// <summary>
        /// Routes through the indexer setter, so value gets the same conversion and pointer release
        /// as an indexer assignment.
        /// </summary>
        void IDataObjectArray.set_Element(int index, IDataObject value)
        {
            this[index] = value;
        }

        #endregion
    }
}
