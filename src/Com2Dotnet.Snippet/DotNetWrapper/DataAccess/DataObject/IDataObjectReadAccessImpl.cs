namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    using System;

    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
    using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

    /// <summary>
    /// The .Net implementation of the Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectReadAccess.
    /// It passes call to its underlying link to the original COM object or object binding to the COM object, which provides
    /// exactly same service.
    /// </summary>
    internal class IDataObjectReadAccessImpl : IDataObjectImpl, IDataObjectReadAccess
    {
        /// <summary>
        /// Reference to what this object hold by composition relation, or it actually hold a
        /// reference to a COM object which provides exactly same service.
        /// </summary>
        private IPMSDataObjectReadAccess innerAsReadAccess;

        /// <summary>
        /// Construct a composite object with construct parameter as underlying link to the original COM object or object binding
        /// to the COM object, which provides exactly same service.
        /// </summary>
        /// <param name="passedObject">The underlying link to the original COM object or object binding to the COM object,
        /// which provides exactly same service.</param>
        public IDataObjectReadAccessImpl(object passedObject) : base(passedObject)
        {
        }

        /// <summary>
        /// Cast this object to the required COM IPMSDataObjectReadAccess according to priority.
        /// </summary>
        private IPMSDataObjectReadAccess IPMSDataObjectReadAccessRef
        {
            // The cast result is cached only once it is non-null. If the object lacks the
            // interface, every access repeats the cast and returns null.
            get
            {
                if (this.innerAsReadAccess == null)
                {
                    this.innerAsReadAccess = this.comExternObject as IPMSDataObjectReadAccess;
                }

                return this.innerAsReadAccess;
            }
        }

        #region Implementation of IDataObjectReadAccess

        /// <summary>
        /// Reads a bulk data object attribute.
        /// Return null if the attribute is not found in the data object.
        /// Throws an exception if the requested attribute has a type different
        /// from IDataObject.
        /// </summary>
        /// <param name="tag">The attribute tag.</param>
        /// <returns>The value of the attribute (may be null).</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">The attribute type isn't Data.</exception>
        IBulkData[] IDataObjectReadAccess.GetBulkData(uint tag)
        {
            // Two-pass read. The first call offers one slot. If requiredLength differs, the
            // pointers it wrote are released, the buffer is replaced by one of requiredLength
            // slots, and the call is repeated. E.g. with three values, the second call gets a
            // three-slot buffer and the result has returnLength elements.
            IBulkData[] rLValue = null;

            // Pooled buffer that must go back through ReleaseArray and Free. The finally does both
            // for whichever buffer is current at that point.
            IntPtr[] hypotheticalComRLValueArray = IntPtrArrayCacheLargeEnough.Cache.Alloc(1 /* count */);
            int requestComRLValueArrayLen = 1 /* count */;

            int returnLength = 0;
            int requiredLength = 0;

            object[] dotNetRLValueArray = null;

            Exception caught = null;

            // Zeroed so that no slot carries a pointer from an earlier use of the pooled array
            // when ReleaseArray runs.
            ComUtils.ZeroIntPtrArray(hypotheticalComRLValueArray);

            bool logging = ComUtils.EntryExitLogging("IDataObjectReadAccess");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, 
                         this.GetType().Name, "IDataObjectReadAccess.GetBulkData");
                }

                IPMSDataObjectReadAccessRef.getBulkData((int)tag, requestComRLValueArrayLen, 
                    ref ComUtils.IPMSBulkDataGuid, hypotheticalComRLValueArray, out returnLength, out requiredLength);

                // No values, so null is returned from inside the try. The finally still releases
                // the buffer and logs the exit.
                if (returnLength == 0)
                {
                    return null;
                }

                if (requiredLength != requestComRLValueArrayLen)
                {
                    requestComRLValueArrayLen = requiredLength;
                    // Pointers written by the first call are released before the buffer goes back
                    // to the cache; otherwise their references would never be released.
                    ComUtils.ReleaseArray(hypotheticalComRLValueArray);
                    IntPtrArrayCacheLargeEnough.Cache.Free(ref hypotheticalComRLValueArray);
                    hypotheticalComRLValueArray = IntPtrArrayCacheLargeEnough.Cache.Alloc(requestComRLValueArrayLen);
                    ComUtils.ZeroIntPtrArray(hypotheticalComRLValueArray);

                    IPMSDataObjectReadAccessRef.getBulkData((int)tag, requestComRLValueArrayLen, 
                        ref ComUtils.IPMSBulkDataGuid, hypotheticalComRLValueArray, out returnLength, out requiredLength);
                }

                // Sized by returnLength from the last call, which may be smaller than the buffer.
                dotNetRLValueArray = ObjectArrayCacheLargeEnough.Cache.Alloc(returnLength); 

                rLValue = new IBulkData[returnLength];

                // Wrappers are built here, before the finally releases the COM pointers.
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(hypotheticalComRLValueArray, returnLength, "CPMSBulkData", dotNetRLValueArray);
                int i;
                for (i = 0; i < returnLength; i++)
                {
                    // An element that is not an IBulkData becomes null rather than throwing.
                    rLValue[i] = dotNetRLValueArray[i] as IBulkData;
                }
            }
            catch (Exception ex)
            {
                caught = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, 
                        this.GetType().Name, "IDataObjectReadAccess.GetBulkData", caught);
                }

                ComUtils.ReleaseArray(hypotheticalComRLValueArray);
                IntPtrArrayCacheLargeEnough.Cache.Free(ref hypotheticalComRLValueArray);
                ObjectArrayCacheLargeEnough.Cache.Free(ref dotNetRLValueArray);
            }

            // throw exception: retry by calling HasAttribute
            if (caught != null)
            {
                // Only NotPresentException is softened. HasAttribute is called on the same tag
                // purely to see whether it throws. If it does, the original exception is rethrown;
                // if not, null is returned. Its bool result is ignored.
                if (!(caught is Public.Exceptions.NotPresentException))
                {
                    throw caught;
                }

                try
                {
                    ((IDataObject)this).HasAttribute(tag);
                }
                catch (Exception)
                {
                    throw caught;
                }
                
                // Discards any partial result built before the exception.
                rLValue = null;
            }

            return rLValue;
        }

        /// <summary>
        /// Reads a bulk data object attribute of type DataObject.
        /// Return null if the attribute is not found in the data object.
        /// Throws an exception if the requested attribute has a type different
        /// from IDataObject.
        /// </summary>
        /// <param name="tag">The attribute tag.</param>
        /// <returns>The value of the attribute (may be null).</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">The attribute type isn't Data.</exception>
        IDataObject[] IDataObjectReadAccess.GetDataObject(uint tag)
        {
            // Same two-pass read as GetBulkData, asking for IPMSDataObject pointers and wrapping
            // them as CPMSDataObject.
            IDataObject[] rLValue = null;

            IntPtr[] hypotheticalComRLValueArray = IntPtrArrayCacheLargeEnough.Cache.Alloc(1 /* count */);
            int requiredLength = 0;

            int returnLength = 0;
            int requestComRLValueArrayLen = 1 /* count */;

            object[] dotNetRLValueArray = null;

            Exception caught = null;

            ComUtils.ZeroIntPtrArray(hypotheticalComRLValueArray);

            bool logging = ComUtils.EntryExitLogging("IDataObjectReadAccess");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(
                        this.GetType().Assembly.FullName, 
                        this.GetType().Name,
                        "IDataObjectReadAccess.GetDataObject");
                }

                IPMSDataObjectReadAccessRef.getDataObject((int)tag, requestComRLValueArrayLen, 
                    ref ComUtils.IPMSDataObjectGuid, hypotheticalComRLValueArray, out returnLength, out requiredLength);

                if (returnLength == 0)
                {
                    return null;
                }

                
                if (requiredLength != requestComRLValueArrayLen)
                {
                    // The first call's pointers are released, then the buffer goes back to the
                    // cache, before the larger one is allocated.
                    ComUtils.ReleaseArray(hypotheticalComRLValueArray);
                    IntPtrArrayCacheLargeEnough.Cache.Free(ref hypotheticalComRLValueArray);

                    requestComRLValueArrayLen = requiredLength;

                    hypotheticalComRLValueArray = IntPtrArrayCacheLargeEnough.Cache.Alloc(requestComRLValueArrayLen);
                    ComUtils.ZeroIntPtrArray(hypotheticalComRLValueArray);

                     IPMSDataObjectReadAccessRef.getDataObject((int)tag, requestComRLValueArrayLen,
                        ref ComUtils.IPMSDataObjectGuid, 
                        hypotheticalComRLValueArray, out returnLength, out requiredLength);
                }

                dotNetRLValueArray = ObjectArrayCacheLargeEnough.Cache.Alloc(returnLength); 

                rLValue = new IDataObject[returnLength];
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(hypotheticalComRLValueArray,
                    returnLength, "CPMSDataObject", dotNetRLValueArray);

                
                int i;
                for (i = 0; i < returnLength; i++)
                {
                    // An element that is not an IDataObject becomes null rather than throwing.
                    rLValue[i] = dotNetRLValueArray[i] as IDataObject;
                }
            }
            catch (Exception ex)
            {
                caught = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, 
                          this.GetType().Name,"IDataObjectReadAccess.GetDataObject", caught);
                }
                ComUtils.ReleaseArray(hypotheticalComRLValueArray);
                IntPtrArrayCacheLargeEnough.Cache.Free(ref hypotheticalComRLValueArray);
                ObjectArrayCacheLargeEnough.Cache.Free(ref dotNetRLValueArray);
            }

            // throw exception: retry by calling HasAttribute
            if (caught != null)
            {
                // Same rule as GetBulkData: NotPresentException turns into null only if
                // HasAttribute on the tag does not throw.
                if (!(caught is Public.Exceptions.NotPresentException))
                {
                    throw caught;
                }

                try
                {
                    ((IDataObject)this).HasAttribute(tag);
                }
                catch (Exception)
                {
                    throw caught;
                }

                rLValue = null;
            }

            return rLValue;
        }

        /// <summary>
        /// Reads a string ROID attribute.
        /// Return null if the attribute is not found in the data object.
        /// Throws an exception if the requested attribute has a type different
        /// from IDataObject.
        /// </summary>
        /// <param name="tag">The attribute tag.</param>
        /// <returns>The value of the attribute (may be null).</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">The attribute type isn't Data.</exception>
        string[] IDataObjectReadAccess.GetDataROID(uint tag)
        {
            // This and the value getters below that use a pool start with a single-slot pooled
            // buffer. When one value is enough it is copied into a new array. When requiredLength
            // differs, the second call writes straight into a new array of that length.
            string[] hypotheticalComRValue = StringArraySizeOneCache.Cache.Alloc();

            string[] rLValue = null;
            int requestComRLValueArrayLen = 1;

            int returnLength = 0;
            int requiredLength = 0;
            
            Exception caught = null;

            bool logging = ComUtils.EntryExitLogging("IDataObjectReadAccess");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(
                        this.GetType().Assembly.FullName,
                        this.GetType().Name,
                        "IDataObjectReadAccess.GetDataROID");
                }

                IPMSDataObjectReadAccessRef.getDataROID((int)tag, requestComRLValueArrayLen, 
                    hypotheticalComRValue, out returnLength, out requiredLength);

                if (returnLength == 0)
                {
                    return null;
                }

                if (requiredLength != requestComRLValueArrayLen)
                {
                    requestComRLValueArrayLen = requiredLength;
                    // The second call fills the returned array directly, so the pooled buffer is
                    // not used again.
                    rLValue = new string[requestComRLValueArrayLen];

                    IPMSDataObjectReadAccessRef.getDataROID((int)tag, requestComRLValueArrayLen, rLValue,
                        out returnLength, out requiredLength);
                }
                else
                {
                    rLValue = new string[requestComRLValueArrayLen];
                    // Copied out because the pooled buffer goes back to the cache in the finally
                    // and may be handed out again.
                    rLValue[0] = hypotheticalComRValue[0];
                }
            }
            catch (Exception ex)
            {
                caught = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName,
                          this.GetType().Name, "IDataObjectReadAccess.GetDataROID", caught);
                }

                // Freed on every path, including the early null return.
                StringArraySizeOneCache.Cache.Free(ref hypotheticalComRValue);
            }

            // throw exception: retry by calling HasAttribute
            if (caught != null)
            {
                // NotPresentException becomes null only when HasAttribute on the tag completes
                // without throwing. Otherwise the original exception is rethrown.
                if (!(caught is Public.Exceptions.NotPresentException))
                {
                    throw caught;
                }

                try
                {
                    ((IDataObject)this).HasAttribute(tag);
                }
                catch (Exception)
                {
                    throw caught;
                }

                rLValue = null;
            }

            return rLValue;
        }

        /// <summary>
        /// Reads a string attribute.
        /// Return null if the attribute is not present in the data object.
        /// Throws an exception if the requested attribute has a type different
        /// from String.
        /// </summary>
        /// <param name="tag">The attribute tag.</param>
        /// <returns>The value of the attribute (may be null).</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">The attribute type isn't String.</exception>
        string[] IDataObjectReadAccess.GetString(uint tag)
        {
            // Same shape as GetDataROID, reading through getString.
            string[] hypotheticalComRValue = StringArraySizeOneCache.Cache.Alloc();

            int requestComRLValueArrayLen = 1;
            string[] rLValue = null;

            int returnLength = 0;
            int requiredLength = 0;

            Exception caught = null;

            bool logging = ComUtils.EntryExitLogging("IDataObjectReadAccess");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(
                        this.GetType().Assembly.FullName,
                         this.GetType().Name, "IDataObjectReadAccess.GetString");
                }

                IPMSDataObjectReadAccessRef.getString((int)tag, requestComRLValueArrayLen,
                    hypotheticalComRValue, out returnLength, out requiredLength);

                if (returnLength == 0)
                {
                    return null;
                }

                // E.g. with requiredLength 4, a new four-element array is filled by the second
                // call and returned. The pooled one-slot buffer is not touched again.
                if (requiredLength != requestComRLValueArrayLen)
                {
                    requestComRLValueArrayLen = requiredLength;
                    rLValue = new string[requestComRLValueArrayLen];

                    IPMSDataObjectReadAccessRef.getString((int)tag, requestComRLValueArrayLen, rLValue, 
                        out returnLength, out requiredLength);
                }
                else
                {
                    rLValue = new string[requestComRLValueArrayLen];

                    // Copied before the pooled buffer is freed in the finally.
                    rLValue[0] = hypotheticalComRValue[0];
                }
            }
            catch (Exception ex)
            {
                caught = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(
                        this.GetType().Assembly.FullName,
                        this.GetType().Name, "IDataObjectReadAccess.GetString", caught);
                }

                StringArraySizeOneCache.Cache.Free(ref hypotheticalComRValue);
            }

            // throw exception: retry by calling HasAttribute
            if (caught != null)
            {
                if (!(caught is Public.Exceptions.NotPresentException))
                {
                    throw caught;
                }

                try
                {
                    ((IDataObject)this).HasAttribute(tag);
                }
                catch (Exception)
                {
                    throw caught;
                }

                rLValue = null;
            }

            return rLValue;
        }

        /// <summary>
        /// Reads a double attribute.
        /// Return null if the attribute is not present in the data object.
        /// Throws an exception if the requested attribute has a type different
        /// from Double.
        /// </summary>
        /// <param name="tag">The attribute tag.</param>
        /// <returns>The value of the attribute (may be null).</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">The attribute type isn't Double.</exception>
        double[] IDataObjectReadAccess.GetDouble(uint tag)
        {
            // No pool here: the one-element result array is itself the first buffer, so a single
            // value is returned without copying.
            double[] rLValue = new double[1];
            int requestComRLValueArrayLen = 1;

            int returnLength = 0;
            int requiredLength = 0;

            Exception caught = null;

            bool logging = ComUtils.EntryExitLogging("IDataObjectReadAccess");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName,
                        this.GetType().Name, "IDataObjectReadAccess.GetDouble");
                }

                IPMSDataObjectReadAccessRef.getDouble((int)tag, requestComRLValueArrayLen, rLValue,
                    out returnLength, out requiredLength);

                if (returnLength == 0)
                {
                    return null;
                }

                // E.g. with three doubles, requiredLength is 3 and the second call fills a new
                // three-element array.
                if (requiredLength != requestComRLValueArrayLen)
                {
                    requestComRLValueArrayLen = requiredLength;
                    // Replaces the one-element array. The second call fills the array that is
                    // returned.
                    rLValue = new double[requestComRLValueArrayLen];

                    IPMSDataObjectReadAccessRef.getDouble((int)tag, requestComRLValueArrayLen, rLValue,
                        out returnLength, out requiredLength);
                }
            }
            catch (Exception ex)
            {
                caught = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName,
                        this.GetType().Name, "IDataObjectReadAccess.GetDouble", caught);
                }
            }

            // throw exception: retry by calling HasAttribute
            if (caught != null)
            {
                if (!(caught is Public.Exceptions.NotPresentException))
                {
                    throw caught;
                }

                try
                {
                    ((IDataObject)this).HasAttribute(tag);
                }
                catch (Exception)
                {
                    throw caught;
                }

                // Also discards a one-element array the first call may have filled.
                rLValue = null;
            }

            return rLValue;
        }

        /// <summary>
        /// Reads a single attribute.
        /// Return null if the attribute is not present in the data object.
        /// Throws an exception if the requested attribute has a type different
        /// from Single.
        /// </summary>
        /// <param name="tag">The attribute tag.</param>
        /// <returns>The value of the attribute (may be null).</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">The attribute type isn't Single.</exception>
        float[] IDataObjectReadAccess.GetSingle(uint tag)
        {
            // Same as GetDouble, reading through getFloat into a float array.
            float[] rLValue = new float[1];
            int requestComRLValueArrayLen = 1;

            int returnLength = 0;
            int requiredLength = 0;

            Exception caught = null;

            bool logging = ComUtils.EntryExitLogging("IDataObjectReadAccess");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName,
                        this.GetType().Name, "IDataObjectReadAccess.GetSingle");
                }

                IPMSDataObjectReadAccessRef.getFloat((int)tag, requestComRLValueArrayLen, rLValue, 
                    out returnLength, out requiredLength);

                if (returnLength == 0)
                {
                    return null;
                }

                if (requiredLength != requestComRLValueArrayLen)
                {
                    requestComRLValueArrayLen = requiredLength;
                    rLValue = new float[requestComRLValueArrayLen];

                    IPMSDataObjectReadAccessRef.getFloat((int)tag, requestComRLValueArrayLen, rLValue, 
                        out returnLength, out requiredLength);
                }
            }
            catch (Exception ex)
            {
                caught = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName,
                        this.GetType().Name, "IDataObjectReadAccess.GetSingle", caught);
                }
            }

            // throw exception: retry by calling HasAttribute
            if (caught != null)
            {
                if (!(caught is Public.Exceptions.NotPresentException))
                {
                    throw caught;
                }

                try
                {
                    ((IDataObject)this).HasAttribute(tag);
                }
                catch (Exception)
                {
                    throw caught;
                }

                rLValue = null;
            }

            return rLValue;
        }

        /// <summary>
        /// Reads a 64-bit int attribute.
        /// Return null if the attribute is not present in the data object.
        /// Throws an exception if the requested attribute has a type different
        /// from 64-bit int.
        /// </summary>
        /// <param name="tag">The attribute tag.</param>
        /// <returns>The value of the attribute (may be null).</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">The attribute type isn't 64-bit int.</exception>
        long[] IDataObjectReadAccess.GetInt64(uint tag)
        {
            // Same as GetDouble. getHyper fills the long array, hyper being the 64-bit integer
            // type of COM IDL.
            long[] rLValue = new long[1];
            int requestComRLValueArrayLen = 1;

            int returnLength = 0;
            int requiredLength = 0;

            Exception caught = null;

            bool logging = ComUtils.EntryExitLogging("IDataObjectReadAccess");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName,
                        this.GetType().Name, "IDataObjectReadAccess.GetInt64");
                }

                IPMSDataObjectReadAccessRef.getHyper((int)tag, requestComRLValueArrayLen, rLValue, 
                    out returnLength, out requiredLength);

                if (returnLength == 0)
                {
                    return null;
                }

                if (requiredLength != requestComRLValueArrayLen)
                {
                    requestComRLValueArrayLen = requiredLength;
                    rLValue = new long[requestComRLValueArrayLen];

                    IPMSDataObjectReadAccessRef.getHyper((int)tag, requestComRLValueArrayLen, rLValue, 
                        out returnLength, out requiredLength);
                }
            }
            catch (Exception ex)
            {
                caught = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName,
                        this.GetType().Name, "IDataObjectReadAccess.GetInt64", caught);
                }
            }

            // throw exception: retry by calling HasAttribute
            if (caught != null)
            {
                if (!(caught is Public.Exceptions.NotPresentException))
                {
                    throw caught;
                }

                try
                {
                    ((IDataObject)this).HasAttribute(tag);
                }
                catch (Exception)
                {
                    throw caught;
                }

                rLValue = null;
            }

            return rLValue;
        }

        /// <summary>
        /// Reads a 32-bit unsigned integer attribute.
        /// Return null if the attribute is not present in the data object.
        /// Throws an exception if the requested attribute has a type different
        /// from 32-bit unsigned integer.
        /// </summary>
        /// <param name="tag">The attribute tag.</param>
        /// <returns>The value of the attribute (may be null).</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">The attribute type isn't 32-bit unsigned integer.</exception>
        uint[] IDataObjectReadAccess.GetUInt32(uint tag)
        {
            // Same shape as GetDataROID with an exact-size uint buffer, read through
            // getUnsignedLong.
            uint[] hypotheticalComRValue = UInt32ArrayCacheExactSize.Cache.Alloc(1);

            uint[] rLValue = null;
            int requestComRLValueArrayLen = 1;

            int returnLength = 0;
            int requiredLength = 0;

            Exception caught = null;

            bool logging = ComUtils.EntryExitLogging("IDataObjectReadAccess");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName,
                        this.GetType().Name, "IDataObjectReadAccess.GetUInt32");
                }

                IPMSDataObjectReadAccessRef.getUnsignedLong((int)tag, requestComRLValueArrayLen,
                    hypotheticalComRValue, out returnLength, out requiredLength);

                if (returnLength == 0)
                {
                    return null;
                }

                if (requiredLength != requestComRLValueArrayLen)
                {
                    requestComRLValueArrayLen = requiredLength;
                    rLValue = new uint[requestComRLValueArrayLen];

                    IPMSDataObjectReadAccessRef.getUnsignedLong((int)tag, requestComRLValueArrayLen,
                         rLValue, out returnLength, out requiredLength);
                }
                else
                {
                    rLValue = new uint[requestComRLValueArrayLen];
                    // Copied out before the buffer returns to the cache.
                    rLValue[0] = hypotheticalComRValue[0];
                }
            }
            catch (Exception ex)
            {
                caught = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName,
                        this.GetType().Name, "IDataObjectReadAccess.GetUInt32", caught);
                }

                UInt32ArrayCacheExactSize.Cache.Free(ref hypotheticalComRValue);
            }

            // throw exception: retry by calling HasAttribute
            if (caught != null)
            {
                if (!(caught is Public.Exceptions.NotPresentException))
                {
                    throw caught;
                }

                try
                {
                    ((IDataObject)this).HasAttribute(tag);
                }
                catch (Exception)
                {
                    throw caught;
                }

                rLValue = null;
            }

            return rLValue;
        }

        /// <summary>
        /// Reads a 32-bit int attribute.
        /// Return null if the attribute is not present in the data object.
        /// Throws an exception if the requested attribute has a type different
        /// from 32-bit int.
        /// </summary>
        /// <param name="tag">The attribute tag.</param>
        /// <returns>The value of the attribute (may be null).</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">The attribute type isn't 32-bit int.</exception>
        int[] IDataObjectReadAccess.GetInt32(uint tag)
        {
            // Same shape as GetDataROID, reading 32-bit values through getLong, since long is 32
            // bits in COM IDL.
            int[] hypotheticalComRValue = Int32ArraySizeOneCache.Cache.Alloc();

            int[] rLValue = null;
            int requestComRLValueArrayLen = 1;

            int returnLength = 0;
            int requiredLength = 0;

            Exception caught = null;

            bool logging = ComUtils.EntryExitLogging("IDataObjectReadAccess");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName,
                        this.GetType().Name, "IDataObjectReadAccess.GetInt32");
                }

                IPMSDataObjectReadAccessRef.getLong((int)tag, requestComRLValueArrayLen,
                    hypotheticalComRValue, out returnLength, out requiredLength);

                if (returnLength == 0)
                {
                    return null;
                }

                if (requiredLength != requestComRLValueArrayLen)
                {
                    requestComRLValueArrayLen = requiredLength;
                    rLValue = new int[requestComRLValueArrayLen];

                    IPMSDataObjectReadAccessRef.getLong((int)tag, requestComRLValueArrayLen,
                        rLValue, out returnLength, out requiredLength);
                }
                else
                {
                    rLValue = new int[requestComRLValueArrayLen];
                    rLValue[0] = hypotheticalComRValue[0];
                }
            }
            catch (Exception ex)
            {
                caught = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName,
                        this.GetType().Name, "IDataObjectReadAccess.GetInt32", caught);
                }

                Int32ArraySizeOneCache.Cache.Free(ref hypotheticalComRValue);
            }

            // throw exception: retry by calling HasAttribute
            if (caught != null)
            {
                if (!(caught is Public.Exceptions.NotPresentException))
                {
                    throw caught;
                }

                try
                {
                    ((IDataObject)this).HasAttribute(tag);
                }
                catch (Exception)
                {
                    throw caught;
                }

                rLValue = null;
            }

            return rLValue;
        }

        /// <summary>
        /// Reads a 16-bit unsigned integer attribute.
        /// Return null if the attribute is not present in the data object.
        /// Throws an exception if the requested attribute has a type different
        /// from 16-bit unsigned integer.
        /// </summary>
        /// <param name="tag">The attribute tag.</param>
        /// <returns>The value of the attribute (may be null).</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">The attribute type isn't 16-bit unsigned integer.</exception>
        ushort[] IDataObjectReadAccess.GetUInt16(uint tag)
        {
            // Same shape as GetDataROID, read through getUnsignedShort.
            ushort[] hypotheticalComRValue = UInt16ArrayCacheExactSize.Cache.Alloc(1);

            ushort[] rLValue = null;
            int requestComRLValueArrayLen = 1;

            int returnLength = 0;
            int requiredLength = 0;

            Exception caught = null;

            bool logging = ComUtils.EntryExitLogging("IDataObjectReadAccess");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName,
                        this.GetType().Name, "IDataObjectReadAccess.GetUInt16");
                }

                IPMSDataObjectReadAccessRef.getUnsignedShort((int)tag, requestComRLValueArrayLen,
                    hypotheticalComRValue, out returnLength, out requiredLength);

                if (returnLength == 0)
                {
                    return null;
                }

                if (requiredLength != requestComRLValueArrayLen)
                {
                    requestComRLValueArrayLen = requiredLength;
                    rLValue = new ushort[requestComRLValueArrayLen];

                    IPMSDataObjectReadAccessRef.getUnsignedShort((int)tag, requestComRLValueArrayLen, rLValue,
                        out returnLength, out requiredLength);
                }
                else
                {
                    rLValue = new ushort[requestComRLValueArrayLen];
                    rLValue[0] = hypotheticalComRValue[0];
                }
            }
            catch (Exception ex)
            {
                caught = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName,
                        this.GetType().Name, "IDataObjectReadAccess.GetUInt16", caught);
                }

                UInt16ArrayCacheExactSize.Cache.Free(ref hypotheticalComRValue);
            }

            // throw exception: retry by calling HasAttribute
            if (caught != null)
            {
                if (!(caught is Public.Exceptions.NotPresentException))
                {
                    throw caught;
                }

                try
                {
                    ((IDataObject)this).HasAttribute(tag);
                }
                catch (Exception)
                {
                    throw caught;
                }

                rLValue = null;
            }

            return rLValue;
        }

        /// <summary>
        /// Reads a 16-bit int attribute.
        /// Return null if the attribute is not present in the data object.
        /// Throws an exception if the requested attribute has a type different
        /// from 16-bit int.
        /// </summary>
        /// <param name="tag">The attribute tag.</param>
        /// <returns>The value of the attribute (may be null).</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">The attribute type isn't 16-bit int.</exception>
        short[] IDataObjectReadAccess.GetInt16(uint tag)
        {
            // Same shape as GetDataROID, read through getShort.
            short[] hypotheticalComRValue = Int16ArrayCacheExactSize.Cache.Alloc(1);
            short[] rLValue = null;
            int requestComRLValueArrayLen = 1;

            int returnLength = 0;
            int requiredLength = 0;

            Exception caught = null;

            bool logging = ComUtils.EntryExitLogging("IDataObjectReadAccess");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName,
                        this.GetType().Name, "IDataObjectReadAccess.GetInt16");
                }

                IPMSDataObjectReadAccessRef.getShort((int)tag, requestComRLValueArrayLen, hypotheticalComRValue, 
                    out returnLength, out requiredLength);

                if (returnLength == 0)
                {
                    return null;
                }

                if (requiredLength != requestComRLValueArrayLen)
                {
                    requestComRLValueArrayLen = requiredLength;
                    rLValue = new short[requestComRLValueArrayLen];

                    IPMSDataObjectReadAccessRef.getShort((int)tag, requestComRLValueArrayLen, rLValue,
                        out returnLength, out requiredLength);
                }
                else
                {
                    rLValue = new short[requestComRLValueArrayLen];
                    rLValue[0] = hypotheticalComRValue[0];
                }
            }
            catch (Exception ex)
            {
                caught = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName,
                        this.GetType().Name, "IDataObjectReadAccess.GetInt16", caught);
                }

                Int16ArrayCacheExactSize.Cache.Free(ref hypotheticalComRValue);
            }

            // throw exception: retry by calling HasAttribute
            if (caught != null)
            {
                if (!(caught is Public.Exceptions.NotPresentException))
                {
                    throw caught;
                }

                try
                {
                    ((IDataObject)this).HasAttribute(tag);
                }
                catch (Exception)
                {
                    throw caught;
                }

                rLValue = null;
            }

            return rLValue;
        }

        /// <summary>
        /// Reads a 8-bit unsigned integer attribute.
        /// Return null if the attribute is not present in the data object.
        /// Throws an exception if the requested attribute has a type different
        /// from 8-bit unsigned integer.
        /// </summary>
        /// <param name="tag">The attribute tag.</param>
        /// <returns>The value of the attribute (may be null).</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">The attribute type isn't 8-bit unsigned integer.</exception>
        byte[] IDataObjectReadAccess.GetByte(uint tag)
        {
            // Same shape as GetDataROID, read through getByte.
            byte[] hypotheticalComRValue = ByteArraySizeOneCache.Cache.Alloc();
            
            byte[] rLValue = null;
            int requestComRLValueArrayLen = 1;

            int returnLength = 0;
            int requiredLength = 0;

            Exception caught = null;

            bool logging = ComUtils.EntryExitLogging("IDataObjectReadAccess");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName,
                         this.GetType().Name, "IDataObjectReadAccess.GetByte");
                }

                IPMSDataObjectReadAccessRef.getByte((int)tag, requestComRLValueArrayLen, hypotheticalComRValue, 
                    out returnLength, out requiredLength);

                if (returnLength == 0)
                {
                    return null;
                }

                if (requiredLength != requestComRLValueArrayLen)
                {
                    requestComRLValueArrayLen = requiredLength;
                    rLValue = new byte[requestComRLValueArrayLen];

                    IPMSDataObjectReadAccessRef.getByte((int)tag, requestComRLValueArrayLen, rLValue, 
                        out returnLength, out requiredLength);
                }
                else
                {
                    rLValue = new byte[requestComRLValueArrayLen];
                    rLValue[0] = hypotheticalComRValue[0];
                }
            }
            catch (Exception ex)
            {
                caught = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName,
                        this.GetType().Name, "IDataObjectReadAccess.GetByte", caught);
                }

                ByteArraySizeOneCache.Cache.Free(ref hypotheticalComRValue);
            }

            // throw exception: retry by calling HasAttribute
            if (caught != null)
            {
                if (!(caught is Public.Exceptions.NotPresentException))
                {
                    throw caught;
                }

                try
                {
                    ((IDataObject)this).HasAttribute(tag);
                }
                catch (Exception)
                {
                    throw caught;
                }

                rLValue = null;
            }

            return rLValue;
        }

        #endregion
    }
}
