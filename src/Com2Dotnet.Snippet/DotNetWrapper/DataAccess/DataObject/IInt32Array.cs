/*
 * Exposes a native IPMSLongArray as a .NET IInt32Array: bulk range reads and writes,
 * reinitialisation to a given size, a capacity query and per-element access through an indexer.
 * Every member makes one native call on the object held in comExternObject and wraps it in the
 * same pattern: read the ComUtils.EntryExitLogging flag once, log entry if set, call the native
 * method, replace any exception with ComUtils.ParseException's result, log exit with it, then
 * rethrow. Range methods derive the element count from inclusive indices before calling, and
 * get_Element and set_Element route through the public indexer so all element access shares one
 * logged path.
 */
using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    /// <summary>
    /// IInt32ArrayImpl is COM/MIP Wrapper implementation of IInt32Array interface. 
    /// Base Class : IDataAttributeValueImpl 
    /// </summary>
    internal class IInt32ArrayImpl : IDataAttributeValueImpl, IInt32Array
    {
        #region Constructors
        /// <summary>
        /// Wrapper constructor which takes native COM object in constructor argument.
        /// </summary>
        /// <param name="passedObject">Object of COM native object of IPMSLongArray </param>
        public IInt32ArrayImpl(System.Object passedObject) : base(passedObject) { }
        #endregion
        
        #region Private member variable
        /// <summary>
        /// Read only property to get COM object of IPMSLongArray
        /// </summary>
        private IPMSLongArray IPMSLongArrayRef
        {
            // The as cast gives null if the wrapped object is not an IPMSLongArray; the
            // NullReferenceException from the next native call is caught and converted like any
            // other failure.
            get { return (comExternObject as IPMSLongArray); }
        }
        #endregion
        
        #region IInt32Array interface Members

        #region SetElementsRange
        /// <summary>
        /// Sets a range of elements in the array.
        /// </summary>        
        /// <param name="beginIndex">First index of the range (0-relative)</param>
        /// <param name="endIndex">Last index of the range (0-relative, inclusive)</param>
        /// <param name="rangeValues">Range values (The number of values must match the number of
        /// indices set by beginIndex and endIndex.</param>
        void IInt32Array.SetElementsRange(System.Int32 beginIndex,System.Int32 endIndex,System.Int32[] rangeValues)
        {
            int numberValues;

             // Inclusive range, so the count is end minus begin plus one: beginIndex 2 and
             // endIndex 5 give 4 values, and equal indices give 1. The count comes from the
             // indices only; rangeValues.Length is not consulted here.
             numberValues = endIndex - beginIndex + 1; 
            
            
                       
            Exception Excp = null;
            bool IsLogEnable = ComUtils.EntryExitLogging("IInt32Array");
            try
            {
                if (IsLogEnable)
                {
                    // GetType() returns the runtime type, so the logged class name is
                    // IInt32ArrayImpl or that of any subclass.
                    ComUtils.LogEntry(this.GetType().Assembly.FullName,
                        this.GetType().Name, 
                        "IInt32Array.SetElementsRange");
                }
                
                // Passes the index pair, the derived count and the caller's array as they are;
                // this method does no validation of its own, so range and length checks are left
                // to the native setElementsRange.
                IPMSLongArrayRef.setElementsRange(beginIndex, endIndex, numberValues, rangeValues);
        }
            catch (Exception ex) { Excp = ComUtils.ParseException(ex); }
            finally
            {
                if (IsLogEnable)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName,
                        this.GetType().Name,
                        "IInt32Array.SetElementsRange", Excp);
                }
            }
            // Rethrown only after the finally block has logged exit with this same exception
            // object.
            if (Excp != null) throw Excp;
            
        }
        #endregion
        
        #region GetElementsRange
        /// <summary>
        /// Returns a range of elements in the array
        /// </summary>        
        /// <param name="beginIndex">First index of the range (0-relative)</param>
        /// <param name="endIndex">Last index of the range (0-relative, inclusive)</param>
        System.Int32[] IInt32Array.GetElementsRange(System.Int32 beginIndex,System.Int32 endIndex)
        {
            int numberValues;
            // beginIndex 0 and endIndex 9 give 10 elements; endIndex exactly one below beginIndex
            // gives 0 and so an empty array.
            numberValues = endIndex - beginIndex + 1;
            // Allocated before the try, so a negative count (endIndex more than one below
            // beginIndex) throws OverflowException straight from new, bypassing ParseException and
            // the entry/exit logging.
            System.Int32[] rangeValues = new System.Int32[numberValues];
                       
            Exception Excp = null;
            bool IsLogEnable = ComUtils.EntryExitLogging("IInt32Array");
            try
            {
                if (IsLogEnable)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName,
                        this.GetType().Name, 
                        "IInt32Array.GetElementsRange");
                }
                
                // The buffer sized from the indices is handed to the native call and this same
                // array is returned; any slot the call does not write keeps the default 0.
                IPMSLongArrayRef.getElementsRange(beginIndex, endIndex, numberValues, rangeValues);                
            }
            catch (Exception ex) { Excp = ComUtils.ParseException(ex); }
            finally
            {
                if (IsLogEnable)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName,
                        this.GetType().Name,
                        "IInt32Array.GetElementsRange", Excp);
                }
            }
            if (Excp != null) throw Excp;
            return rangeValues;
            
        }
        #endregion
        
        #region Init
        /// <summary>
        /// Erases the array and allocates n elements (if necessary) of undefined value.  
        /// Current size of the array is undefined if this function throws exception.
        /// </summary>        
        /// <param name="n">capacity to initialize to.</param>
        void IInt32Array.Init(System.Int32 n)
        {
            Exception Excp = null;
            bool IsLogEnable = ComUtils.EntryExitLogging("IInt32Array");
            try
            {
                if (IsLogEnable)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName,
                        this.GetType().Name, 
                        "IInt32Array.Init");
                }
                
                // n goes to the native init with no local check; zero or negative sizes are left
                // to the native side, and any failure surfaces through ParseException.
                IPMSLongArrayRef.init(n);
            }
            catch (Exception ex) { Excp = ComUtils.ParseException(ex); }
            finally
            {
                if (IsLogEnable)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName,
                        this.GetType().Name,
                        "IInt32Array.Init", Excp);
                }
            }
            if (Excp != null) throw Excp;
        }
        #endregion
        
        #region Capacity
        
        /// <summary>
        /// Returns number of elements allocated in the array.
        /// </summary>
        int IInt32Array.Capacity 
        {
            get 
            { 
                // Initialised for definite assignment, since the out call sits inside try; a
                // failed getCapacity is rethrown below, so this 0 is never returned in its place.
                System.Int32 result = 0;
                Exception Excp = null;
                bool IsLogEnable = ComUtils.EntryExitLogging("IInt32Array");
                try
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName,
                            this.GetType().Name, 
                            "IInt32Array.Capacity");
                    }
                    
                    // Nothing is cached: each read of Capacity is a fresh native call with its own
                    // entry and exit logging.
                    IPMSLongArrayRef.getCapacity(out result);
                }        
                catch (Exception ex) { Excp = ComUtils.ParseException(ex); }
                finally
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IInt32Array.Capacity", Excp);
                    }
                }
                if (Excp != null) throw Excp; 
                return result;
            }
        }
        #endregion

        #region Element

        /// <summary>
        /// Direct access to array elements
        /// </summary>        
        public int this [System.Int32 index]
        {
            set
            {
                Exception Excp = null;
                // All element writes, including those made through set_Element, land here and are
                // logged under the name IInt32Array.Element.
                bool IsLogEnable = ComUtils.EntryExitLogging("IInt32Array");
                try
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName,
                            this.GetType().Name, 
                            "IInt32Array.Element");
                    }
                    
                    // index is not checked against Capacity here; bounds checking is left to the
                    // native setElement.
                    IPMSLongArrayRef.setElement(index, value);                    
                }
                catch (Exception ex) { Excp = ComUtils.ParseException(ex); }
                finally
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IInt32Array.Element", Excp);
                    }
                }
                if (Excp != null) throw Excp;
            }
            get
            {
                // Starts at 0 for definite assignment; a failed getElement is rethrown below, so 0
                // is never returned in place of a real element.
                System.Int32 result = 0;
                Exception Excp = null;
                bool IsLogEnable = ComUtils.EntryExitLogging("IInt32Array");
                try
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName,
                            this.GetType().Name, 
                            "IInt32Array.Element");
                    }
                    
                    // getElement writes the element into result through the out parameter; index
                    // is passed without a local bounds check.
                    IPMSLongArrayRef.getElement(index, out result);
                }
                catch (Exception ex) { Excp = ComUtils.ParseException(ex); }
                finally
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IInt32Array.Element", Excp);
                    }
                }
                if (Excp != null) throw Excp;
                return result;
            }
        }
        #endregion
       
        #endregion

       /// <summary>
       /// Explicit interface accessor that delegates to the public indexer, so it gets the same
       /// logging and exception conversion without duplicating them.
       /// </summary>
       int IInt32Array.get_Element(int index)
       {
           return this[index];
       }

       /// <summary>
       /// Delegates to the indexer's setter, so writes through the interface method are logged and
       /// converted exactly like direct indexer writes.
       /// </summary>
       void IInt32Array.set_Element(int index,int elementValue)
       {
           this [index] = elementValue;
       }
    }
}
