/*
 * Wraps an array of unsigned 32-bit values held by a wrapped object, forwarding every operation of
 * the public IUInt32Array interface to the IPMSUnsignedLongArray view of that object. This covers
 * single elements through the indexer, inclusive index ranges, initialisation with a size, and the
 * capacity. Each member checks once whether entry/exit logging is on for "IUInt32Array", logs
 * entry, makes the call and converts any exception with ComUtils.ParseException. It logs exit with
 * that exception and throws it only after the finally block has run. The explicit get_Element and
 * set_Element methods route through the public indexer, so they share its logging and error
 * handling.
 */
using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    # region Class - IUInt32ArrayImpl

    internal class IUInt32ArrayImpl : IDataAttributeValueImpl, Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IUInt32Array
    {
        /// <summary>
        /// Recomputed with an as cast on each access. If the object is not an IPMSUnsignedLongArray
        /// the result is null, and the next call throws NullReferenceException inside the try, so
        /// it is reported through ParseException like a failure of the call itself.
        /// </summary>
        private IPMSUnsignedLongArray IPMSUnsignedLongArrayRef
        { 
            get
            { 
                return (this.comExternObject as IPMSUnsignedLongArray); 
            }
        }

        #region Constructors

        public IUInt32ArrayImpl(object passedObject)
            : base(passedObject)
        {
        }

        #endregion

        #region IUInt32Array Members

        /// <summary>
        /// Writes the inclusive range beginIndex..endIndex from rangeValues in a single call.
        /// </summary>
        void Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IUInt32Array.SetElementsRange(int beginIndex, int endIndex, uint[] rangeValues)
        {
            // Both indices are inclusive: beginIndex 2 and endIndex 5 give 5 - 2 + 1 = 4 elements.
            // The count comes from the indices only and is not checked against rangeValues.Length;
            // rangeValues is passed to setElementsRange as given.
            int nrOfElements = endIndex - beginIndex + 1;
                                                 
            Exception myException = null;
            
            bool entryExitLogging = ComUtils.EntryExitLogging("IUInt32Array");

            try
            {
                #region Debugger Entry Trace

                if (entryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IUInt32Array.SetElementsRange");

                #endregion
                    
                // beginIndex, endIndex and the derived count are all passed, so the callee
                // receives the range both as bounds and as a length.
                this.IPMSUnsignedLongArrayRef.setElementsRange(beginIndex, endIndex, nrOfElements, rangeValues);
            }
            catch (Exception ex)
            {
                #region Throw Exception back

                myException = ComUtils.ParseException(ex);

                #endregion
            }
            finally
            {
                #region Exit Debug trace

                if (entryExitLogging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IUInt32Array.SetElementsRange", myException);

                #endregion
            }

            //Rethrow outside
            if (myException != null)
            {
                // Thrown here rather than in the catch, so LogExit in finally has already recorded
                // the converted exception.
                throw myException;
            }                            
        }


        /// <summary>
        /// Returns a new array holding the inclusive range beginIndex..endIndex, read in a single
        /// call.
        /// </summary>
        uint[] Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IUInt32Array.GetElementsRange(int beginIndex, int endIndex)
        {
            // Inclusive range as in SetElementsRange: beginIndex 0 and endIndex 9 give 10
            // elements, and endIndex equal to beginIndex - 1 gives 0 and an empty array.
            int nrOfElements = endIndex - beginIndex + 1;
            
            // Allocated before the try. A negative count (endIndex below beginIndex - 1) therefore
            // makes the allocation throw OverflowException here, without entry or exit logging and
            // without ParseException.
            uint[] outArray = new uint[nrOfElements];

            Exception myException = null;
            
            bool entryExitLogging = ComUtils.EntryExitLogging("IUInt32Array");

            try
            {
                #region Debugger Entry Trace
                
                if (entryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IUInt32Array.GetElementsRange");

                #endregion

                // The array passed here is the one returned; any entry that getElementsRange does
                // not write keeps its initial 0.
                this.IPMSUnsignedLongArrayRef.getElementsRange(beginIndex, endIndex, nrOfElements, outArray);
            }
            catch (Exception ex)
            {
                #region Throw Exception back

                myException = ComUtils.ParseException(ex);

                #endregion
            }
            finally
            {
                #region Exit Debug trace

                if (entryExitLogging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IUInt32Array.GetElementsRange", myException);

                #endregion
            }

            //Rethrow outside
            if (myException != null)
            {
                throw myException;
            }  
 
            return outArray;
        }


        /// <summary>
        /// Passes n to init unchanged; no check on its sign or size is made on this side.
        /// </summary>
        void Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IUInt32Array.Init(int n)
        {
            Exception myException = null;
            
            bool entryExitLogging = ComUtils.EntryExitLogging("IUInt32Array");

            try
            {
                #region Debugger Entry Trace

                if (entryExitLogging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IUInt32Array.Init");

                #endregion

                this.IPMSUnsignedLongArrayRef.init(n);
            }
            catch (Exception ex)
            {
                #region Throw Exception back

                myException = ComUtils.ParseException(ex);

                #endregion
            }
            finally
            {
                #region Exit Debug trace

                if (entryExitLogging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IUInt32Array.Init", myException);

                #endregion
            }

            //Rethrow outside
            if (myException != null)
            {
                throw myException;
            }  
         }


        /// <summary>
        /// Read through getCapacity into an Int32 and returned as is. outValue starts at 0 only for
        /// definite assignment, since a failed call throws instead of returning.
        /// </summary>
        int Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IUInt32Array.Capacity 
        { 
            get 
            {
                Exception myException = null;
                System.Int32 outValue = 0;
                
                bool entryExitLogging = ComUtils.EntryExitLogging("IUInt32Array");

                try
                {
                    #region Debugger Entry Trace
                    
                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IUInt32Array.Capacity");

                    #endregion

                    this.IPMSUnsignedLongArrayRef.getCapacity(out outValue);
                }
                catch (Exception ex)
                {
                    #region Throw Exception back

                    myException = ComUtils.ParseException(ex);

                    #endregion
                }
                finally
                {
                    #region Exit Debug trace
                        
                    if (entryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IUInt32Array.Capacity", myException);

                    #endregion
                }
                
                //Rethrow outside
                if (myException != null)
                {
                    throw myException;
                }
                
                return outValue;
            }
        }

        #endregion

        #region IUInt32Array member

        /// <summary>
        /// Public indexer used both by C# index syntax and by the explicit get_Element and
        /// set_Element methods below. Both accessors log under "IUInt32Array.Element" and pass
        /// index to getElement or setElement without a range check of their own.
        /// </summary>
        public uint this[int index] 
        { 
            get 
            {
                Exception myException = null;
                System.UInt32 outValue = 0;
                
                bool entryExitLogging = ComUtils.EntryExitLogging("IUInt32Array");

                try
                {
                    #region Debugger Entry Trace

                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IUInt32Array.Element");

                    #endregion

                    this.IPMSUnsignedLongArrayRef.getElement(index, out outValue);
                }
                catch (Exception ex)
                {
                    #region Throw Exception back

                    myException = ComUtils.ParseException(ex);

                    #endregion
                }
                finally
                {
                    #region Exit Debug trace
                    
                    if (entryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IUInt32Array.Element", myException);

                    #endregion
                }

                //Rethrow outside
                if (myException != null)
                {
                    throw myException;
                }
                
                return outValue;
            }

            set 
            {
                Exception myException = null;

                bool entryExitLogging = ComUtils.EntryExitLogging("IUInt32Array");

                try
                {
                    #region Debugger Entry Trace

                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IUInt32Array.Element");

                    #endregion

                    this.IPMSUnsignedLongArrayRef.setElement(index, value);
                }
                catch (Exception ex)
                {
                    #region Throw Exception back

                    myException = ComUtils.ParseException(ex);

                    #endregion
                }
                finally
                {
                    #region Exit Debug trace

                    if (entryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IUInt32Array.Element", myException);

                    #endregion
                }

                //Rethrow outside
                if (myException != null)
                {
                    throw myException;
                }    
            }
        }


        //This method is required by the .Net IL compiler to support the above indexed property
        uint Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IUInt32Array.get_Element(int index)
        {
            // Delegating to the indexer keeps one copy of the logging and exception conversion for
            // element reads.
            return this[index];
        }

        //This method is required by the .Net IL compiler to support the above indexed property
        void Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IUInt32Array.set_Element(int index, uint value)
        {
            // Same for writes: the indexer's setter makes the call and does the logging and
            // conversion.
            this[index] = value;
        }

        #endregion
    }

    #endregion
}
