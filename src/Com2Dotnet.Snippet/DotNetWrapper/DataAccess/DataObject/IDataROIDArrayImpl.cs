/*
 * Wraps a COM IPMSDataROIDArray object as the .NET IDataROIDArray interface, for reading and
 * writing string elements singly or in inclusive index ranges. It also offers Init and Capacity.
 * Each member makes exactly one COM call, wrapped in optional entry and exit logging. A failure is
 * converted with ComUtils.ParseException and thrown only after the exit log is written. The COM
 * interface is taken by casting comExternObject afresh on every access. The explicit get_Element
 * and set_Element methods go through the public indexer, so each single-element access is logged
 * once.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.Services;
using Zentevik.EvvaVex.Public.Interfaces.Viewing;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Interfaces.Applications;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    /// <summary>
    /// Inherits the COM object reference from IDataAttributeValueImpl. Only the indexer is public;
    /// the other members are reached through IDataROIDArray.
    /// </summary>
    class IDataROIDArrayImpl : IDataAttributeValueImpl, IDataROIDArray
    {
        #region Constructors

        public IDataROIDArrayImpl(Object passedObject) : base( passedObject)
        {
            //skeleton
        }

        #endregion Constructors

        #region Internal Properties

        /// <summary>
        /// Not cached, so every member casts again; if the object lacks the interface, the result
        /// is null on every call.
        /// </summary>
        Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataROIDArray IPMSDataROIDArrayRef {
            get {
                return this.comExternObject as Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataROIDArray;
            }
        }

        #endregion Internal Properties

       #region Public Methods

        /// <summary>
        /// The size comes from the inclusive indices alone: beginIndex 2 and endIndex 5 give 4.
        /// rangeValues.Length is never compared with it, so the caller must supply that many
        /// strings.
        /// </summary>
        void IDataROIDArray.SetElementsRange(int beginIndex, int endIndex, string[] rangeValues)
        {
            // An empty range needs endIndex = beginIndex - 1, which gives a size of 0.
            Int32 sizeOf_rangeValues = endIndex - beginIndex + 1;
            Exception newOrWrappedException = null;
            bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataROIDArray");
            try
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IDataROIDArray.SetElementsRange");
#pragma warning disable 0162
            this.IPMSDataROIDArrayRef.setElementsRange(/* begin:I */ beginIndex, /* end:I */ endIndex, /* SIZE:I */ sizeOf_rangeValues, rangeValues);

#pragma warning restore 0162
            }
            catch(Exception exc)
            {
                newOrWrappedException = ComUtils.ParseException(exc);
            }
            finally
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IDataROIDArray.SetElementsRange", newOrWrappedException);
            }

            if(newOrWrappedException != null)
                throw newOrWrappedException;

            return;
        }
 
        /// <summary>
        /// Allocates the result array from the inclusive range and returns it after the COM call.
        /// The result therefore holds whatever the COM method writes into the array it was passed.
        /// </summary>
        String[] IDataROIDArray.GetElementsRange(int beginIndex, int endIndex)
        {
            Int32 sizeOf_rangeValues = endIndex - beginIndex + 1;
            // This runs before the try, so a size below 0 (endIndex two or more below beginIndex)
            // throws OverflowException. That exception is neither logged nor converted by
            // ParseException.
            String[] rangeValues = new String[sizeOf_rangeValues];
            Exception newOrWrappedException = null;
            bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataROIDArray");
            try
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IDataROIDArray.GetElementsRange");
#pragma warning disable 0162
                this.IPMSDataROIDArrayRef.getElementsRange(/* begin:I */ beginIndex, /* end:I */ endIndex, /* SIZE:I */ sizeOf_rangeValues, rangeValues);

#pragma warning restore 0162
            }
            catch(Exception exc)
            {
                newOrWrappedException = ComUtils.ParseException(exc);
            }
            finally
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IDataROIDArray.GetElementsRange", newOrWrappedException);
            }

            if(newOrWrappedException != null)
                throw newOrWrappedException;
            
            return rangeValues;
        }
 
        /// <summary>
        /// Passes n unchanged to the COM init. Its effect on capacity and on existing elements is
        /// decided entirely by the COM side.
        /// </summary>
        void IDataROIDArray.Init(int n)
        {
            Exception newOrWrappedException = null;
            bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataROIDArray");
            try
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IDataROIDArray.Init");
#pragma warning disable 0162
            this.IPMSDataROIDArrayRef.init(n);

#pragma warning restore 0162
            }
            catch(Exception exc)
            {
                newOrWrappedException = ComUtils.ParseException(exc);
            }
            finally
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IDataROIDArray.Init", newOrWrappedException);
            }

            if(newOrWrappedException != null)
                throw newOrWrappedException;

            return;
        }

        #region Public Properties
        /// <summary>
        /// The getter returns 0 only if the COM call reports 0; on failure the converted exception
        /// is thrown, so the initial value is never returned.
        /// </summary>
        Int32 IDataROIDArray.Capacity
        {
            get
            {
                int count = 0;
                Exception newOrWrappedException = null;
                bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataROIDArray");
                try
                {
                    if(skeletonDefaultLogging)
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IDataROIDArray.Capacity");
#pragma warning disable 0162
                    this.IPMSDataROIDArrayRef.getCapacity(out count);

#pragma warning restore 0162
                }
                catch(Exception exc)
                {
                    newOrWrappedException = ComUtils.ParseException(exc);
                }
                finally
                {
                    if(skeletonDefaultLogging)
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IDataROIDArray.Capacity" , newOrWrappedException);
                }

                if(newOrWrappedException != null)
                    throw newOrWrappedException;

                return count;
            }
        }
        
        /// <summary>
        /// Serves both direct indexing and the explicit get_Element and set_Element methods. The
        /// getter and the setter log under the same name, "IDataROIDArray.Element".
        /// </summary>
        public string this[int index] {
            get { 
                Exception newOrWrappedException = null;
                // The empty-string start value is replaced by the out parameter; it can never be
                // returned after a failure, because the exception is thrown first.
                string stringOut = @"";
                bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataROIDArray");
                try
                {
                    if(skeletonDefaultLogging)
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IDataROIDArray.Element");
#pragma warning disable 0162
                    this.IPMSDataROIDArrayRef.getElement(/* SIMPLE:I */ index, out stringOut);

#pragma warning restore 0162
                }
                catch(Exception exc)
                {
                    newOrWrappedException = ComUtils.ParseException(exc);
                }
                finally
                {
                    if(skeletonDefaultLogging)
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IDataROIDArray.Element" , newOrWrappedException);
                }

                if(newOrWrappedException != null)
                    throw newOrWrappedException;

                return stringOut;
            
            }
            set {
                Exception newOrWrappedException = null;
                bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataROIDArray");
                try
                {
                    if(skeletonDefaultLogging)
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IDataROIDArray.Element");
#pragma warning disable 0162
                    // The index and value go through unchanged; range checking is left to the COM
                    // object.
                    this.IPMSDataROIDArrayRef.setElement(/* SIMPLE:I */ index, value);

#pragma warning restore 0162
                }
                catch(Exception exc)
                {
                    newOrWrappedException = ComUtils.ParseException(exc);
                }
                finally
                {
                    if(skeletonDefaultLogging)
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IDataROIDArray.Element" , newOrWrappedException);
                }

                if(newOrWrappedException != null)
                    throw newOrWrappedException;
                    
                return;
            }
        }
        #endregion Public Properties
        #endregion Public Methods

        #region Explicit Interface Implementations

        // =================================================================
        // Methods
        // -----------------------------------------------------------------
        string IDataROIDArray.get_Element(int index)
        {
            // Goes through the indexer so that logging and exception conversion happen once, not
            // twice.
            return this[index];
        }

        // -----------------------------------------------------------------
        void IDataROIDArray.set_Element(int index, string value)
        {
            // Delegates to the indexer setter for the same reason as get_Element.
            this[index] = value;
        }

        #endregion Explicit Interface Implementations
    }
}
