/*
 * Wraps a COM object that exposes IPMSDataObjectWriteAccess behind the .NET IDataObjectWriteAccess
 * interface. Each typed setter first turns a null or empty value array into an empty array. It
 * then passes the tag, the element count and two representation codes to the matching COM method,
 * with optional entry and exit logging around the call. Any exception is converted by
 * ComUtils.ParseException, logged on exit, and thrown only after the finally block has run.
 * SetBulkData and SetDataObject also turn their .NET wrapper objects into interface pointers, held
 * in a cached IntPtr array that is released and returned in finally. RemoveTag uses the inherited
 * IDataObject lookup and then a separate IDataObjectModifyImpl over the same COM object.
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
    /// Every method here is an explicit IDataObjectWriteAccess implementation, so callers reach it
    /// only through an interface reference; the COM object itself is the inherited comExternObject.
    /// </summary>
    class IDataObjectWriteAccessImpl : IDataObjectImpl, IDataObjectWriteAccess
    {
        #region Constructors

        /// <summary>
        /// Only hands the object to the base; the cast to the write-access COM interface waits
        /// until IPMSDataObjectWriteAccessRef is first read.
        /// </summary>
        public IDataObjectWriteAccessImpl(Object passedObject) : base( passedObject)
        {
            //skeleton
        }

        #endregion Constructors

        #region Internal Properties

        /// <summary>
        /// Cached result of that cast; it stays null until the property is first read.
        /// </summary>
        Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectWriteAccess innerAsWriteAccess;

        Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectWriteAccess IPMSDataObjectWriteAccessRef
        {
            get
            {
                // A null cast result is not cached, so the 'as' cast is tried again on the next
                // access instead of being remembered as a failure.
                if(this.innerAsWriteAccess == null) 
                {
                    this.innerAsWriteAccess = this.comExternObject as Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectWriteAccess;
                }

                return this.innerAsWriteAccess;
            }
        }
        #endregion Internal Properties
        #region IDataObjectWriteAccess Members

        /// <summary>
        /// When the tag is absent this does nothing and throws nothing; when it is present, the
        /// attribute is looked up and removed through a second wrapper.
        /// </summary>
        void IDataObjectWriteAccess.RemoveTag(UInt32 tag)
        {
            Exception newOrWrappedException = null;
            // Read once per call so that LogEntry and LogExit are either both written or both
            // skipped, even if the setting changes while the call runs.
            bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataObjectWriteAccess");
            try
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.RemoveTag");
#pragma warning disable 0162
            // Checking HasAttribute first makes an absent tag a silent no-op, so GetAttribute is
            // called only for a tag that is known to be present.
            if(((IDataObject)this).HasAttribute(tag))
            {
                IDataAttribute attr = ((IDataObject)this).GetAttribute(tag);
                // The removal goes through a new IDataObjectModify wrapper built on the same
                // comExternObject, not through this instance.
                IDataObjectModify self = new IDataObjectModifyImpl(comExternObject);
                self.RemoveAttribute(attr);
            }

#pragma warning restore 0162
            }
            catch(Exception exc)
            {
                // The converted exception is stored rather than thrown here, so the finally block
                // can pass it to LogExit before it is thrown below.
                newOrWrappedException = ComUtils.ParseException(exc);
            }
            finally
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.RemoveTag", newOrWrappedException);
            }

            // The exception is thrown only after finally has run, so the exit log always comes
            // before it.
            if(newOrWrappedException != null)
                throw newOrWrappedException;

            return;
        }
 
        /// <summary>
        /// Bulk values cannot be passed as .NET objects; each one is turned into an IPMSBulkData
        /// interface pointer, and those pointers are handed to COM together with the interface ID.
        /// </summary>
        void IDataObjectWriteAccess.SetBulkData(UInt32 tag, Int32 pmsRepresentation, Int32 dicomRepresentation, IBulkData[] values)
        {
            // A null array and an empty array both give a count of 0; for example, values = null
            // gives sizeOf_values 0, and values is replaced with an empty array, so the pointer
            // conversion below never receives null.
            Int32 sizeOf_values = values == null ? 0 : values.Length;
            
            if(sizeOf_values == 0)
            {
                values = new IBulkData[0];
            }

            // Taken from a shared cache, so it must be handed back with Free in finally. Zeroing
            // it first means ReleaseArray only sees pointers written during this call, not stale
            // entries from an earlier use. These two steps run before the try, so a failure here
            // is neither logged nor converted.
            IntPtr[] intPtrArray_values =  IntPtrArrayCacheLargeEnough.Cache.Alloc(sizeOf_values);
            ComUtils.ZeroIntPtrArray(intPtrArray_values);
            
            Exception newOrWrappedException = null;
            bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataObjectWriteAccess");
            try
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetBulkData");
#pragma warning disable 0162
            // Fills intPtrArray_values with an IPMSBulkData interface pointer for each element of
            // values, in order.
            ComUtils.ReturnPureAsRequestedCOMInterfaces(values,
                ComUtils.IPMSBulkDataGuid /* ALL POSSIBLE COM INTERFACES */
            , intPtrArray_values);
            // The UInt32 tag is cast to Int32 in the default unchecked context, so the bits are
            // kept: 0x80000000 arrives as -2147483648. The interface ID is passed by ref so the
            // COM side knows which interface each pointer carries.
            this.IPMSDataObjectWriteAccessRef.setBulkData(/* TAG:I */ (Int32)tag, /* SIZE:I */ sizeOf_values, /* ENUMERATION:I */ pmsRepresentation, /* USE THE ENUM AS IS:I */ dicomRepresentation, ref ComUtils.IPMSBulkDataGuid, intPtrArray_values);

#pragma warning restore 0162
            }
            catch(Exception exc)
            {
                newOrWrappedException = ComUtils.ParseException(exc);
            }
            finally
            {
                // The order is: exit log, then release of the reference-counted pointers, then
                // return of the array to the cache. The release runs even when the COM call
                // failed, so pointers taken during conversion are not leaked.
                if(skeletonDefaultLogging)
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetBulkData", newOrWrappedException);
                /* release all reference counted pointers */
                ComUtils.ReleaseArray(intPtrArray_values);
                
                /* release cache */
                IntPtrArrayCacheLargeEnough.Cache.Free(ref intPtrArray_values);
            }

            if(newOrWrappedException != null)
                throw newOrWrappedException;

            return;
        }
 
        /// <summary>
        /// Works the same way as SetBulkData, but converts each IDataObject to its IPMSDataObject
        /// interface pointer and passes that interface ID.
        /// </summary>
        void IDataObjectWriteAccess.SetDataObject(UInt32 tag, Int32 pmsRepresentation, Int32 dicomRepresentation, IDataObject[] values)
        {
            Int32 sizeOf_values = values == null ? 0 : values.Length;
            
            if(sizeOf_values == 0)
            {
                values = new IDataObject[0];
            }

            Exception newOrWrappedException = null;
            IntPtr[] intPtrArray_values =  IntPtrArrayCacheLargeEnough.Cache.Alloc(sizeOf_values);
            ComUtils.ZeroIntPtrArray(intPtrArray_values);
            
            bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataObjectWriteAccess");
            try
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetDataObject");
#pragma warning disable 0162
            ComUtils.ReturnPureAsRequestedCOMInterfaces(values,
                ComUtils.IPMSDataObjectGuid /* ALL POSSIBLE COM INTERFACES */
            , intPtrArray_values);
            // The tag cast and the meaning of sizeOf_values are the same as in SetBulkData; the
            // count comes from the .NET array, not from the pointer array.
            this.IPMSDataObjectWriteAccessRef.setDataObject(/* TAG:I */ (Int32)tag, /* SIZE:I */ sizeOf_values, /* ENUMERATION:I */ pmsRepresentation, /* USE THE ENUM AS IS:I */ dicomRepresentation, ref ComUtils.IPMSDataObjectGuid, intPtrArray_values);

#pragma warning restore 0162
            }
            catch(Exception exc)
            {
                newOrWrappedException = ComUtils.ParseException(exc);
            }
            finally
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetDataObject", newOrWrappedException);
                /* release all reference counted pointers */
                ComUtils.ReleaseArray(intPtrArray_values);
                
                /* release cache */
                IntPtrArrayCacheLargeEnough.Cache.Free(ref intPtrArray_values);
            }

            if(newOrWrappedException != null)
                throw newOrWrappedException;
            
            return;
        }

        /// <summary>
        /// The strings go straight to the COM method with their count; unlike the object setters,
        /// no pointer array is allocated or released.
        /// </summary>
        void IDataObjectWriteAccess.SetDataROID(UInt32 tag, Int32 pmsRepresentation, Int32 dicomRepresentation, String[] values)
        {
            Int32 sizeOf_values = values == null ? 0 : values.Length;

            if(sizeOf_values == 0)
            {
                values = new String[0];
            }

            Exception newOrWrappedException = null;
            bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  "IDataObjectWriteAccess");
            try
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectWriteAccess.SetDataROID");
#pragma warning disable 0162
                // An empty or null input reaches COM as a zero count with an empty array.
                this.IPMSDataObjectWriteAccessRef.setDataROID(/* TAG:I */ (Int32)tag, /* SIZE:I */ sizeOf_values, /* ENUMERATION:I */ pmsRepresentation, /* USE THE ENUM AS IS:I */ dicomRepresentation, values);

#pragma warning restore 0162
            }
            catch(Exception exc)
            {
                newOrWrappedException = ComUtils.ParseException(exc);
            }
            finally
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectWriteAccess.SetDataROID", newOrWrappedException);
            }

            if(newOrWrappedException != null)
                throw newOrWrappedException;

            return;
        }
 
        /// <summary>
        /// Same pattern as SetDataROID, but it calls the COM setString method.
        /// </summary>
        void IDataObjectWriteAccess.SetString(UInt32 tag, Int32 pmsRepresentation, Int32 dicomRepresentation, String[] values)
        {
            Int32 sizeOf_values = values == null ? 0 : values.Length;

            if(sizeOf_values == 0)
            {
                values = new String[0];
            }

            Exception newOrWrappedException = null;
            bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataObjectWriteAccess");
            try
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetString");
#pragma warning disable 0162
                // The pmsRepresentation and dicomRepresentation codes are passed through
                // unchanged; no check is made on them here.
                this.IPMSDataObjectWriteAccessRef.setString(/* TAG:I */ (Int32)tag, /* SIZE:I */ sizeOf_values, /* ENUMERATION:I */ pmsRepresentation, /* USE THE ENUM AS IS:I */ dicomRepresentation, values);

#pragma warning restore 0162
            }
            catch(Exception exc)
            {
                newOrWrappedException = ComUtils.ParseException(exc);
            }
            finally
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetString", newOrWrappedException);
            }

            if(newOrWrappedException != null)
                throw newOrWrappedException;

            return;
        }
 
        /// <summary>
        /// Passes a Double array straight to COM setDouble, with its element count.
        /// </summary>
        void IDataObjectWriteAccess.SetDouble(UInt32 tag, Int32 pmsRepresentation, Int32 dicomRepresentation, Double[] values)
        {
            Int32 sizeOf_values = values == null ? 0 : values.Length;

            if(sizeOf_values == 0)
            {
                values = new Double[0];
            }

            Exception newOrWrappedException = null;
            bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataObjectWriteAccess");
            try
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetDouble");
#pragma warning disable 0162
                this.IPMSDataObjectWriteAccessRef.setDouble(/* TAG:I */ (Int32)tag, /* SIZE:I */ sizeOf_values, /* ENUMERATION:I */ pmsRepresentation, /* USE THE ENUM AS IS:I */ dicomRepresentation, values);

#pragma warning restore 0162
            }
            catch(Exception exc)
            {
                newOrWrappedException = ComUtils.ParseException(exc);
            }
            finally
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetDouble", newOrWrappedException);
            }

            if(newOrWrappedException != null)
                throw newOrWrappedException;

            return;
        }
 
        /// <summary>
        /// The .NET Single values go to the COM method named setFloat.
        /// </summary>
        void IDataObjectWriteAccess.SetSingle(UInt32 tag, Int32 pmsRepresentation, Int32 dicomRepresentation, Single[] values)
        {
            Int32 sizeOf_values = values == null ? 0 : values.Length;

            if(sizeOf_values == 0)
            {
                values = new Single[0];
            }

            Exception newOrWrappedException = null;
            bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataObjectWriteAccess");
            try
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetSingle");
#pragma warning disable 0162
                // The count is the .NET array length; for example, three floats give a SIZE of 3.
                this.IPMSDataObjectWriteAccessRef.setFloat(/* TAG:I */ (Int32)tag, /* SIZE:I */ sizeOf_values, /* ENUMERATION:I */ pmsRepresentation, /* USE THE ENUM AS IS:I */ dicomRepresentation, values);

#pragma warning restore 0162
            }
            catch(Exception exc)
            {
                newOrWrappedException = ComUtils.ParseException(exc);
            }
            finally
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetSingle", newOrWrappedException);
            }

            if(newOrWrappedException != null)
                throw newOrWrappedException;
            
            return;
        }
 
        /// <summary>
        /// The 64-bit values go to the COM method named setHyper.
        /// </summary>
        void IDataObjectWriteAccess.SetInt64(UInt32 tag, Int32 pmsRepresentation, Int32 dicomRepresentation, Int64[] values)
        {
            Int32 sizeOf_values = values == null ? 0 : values.Length;
            if(sizeOf_values == 0)
            {
                values = new Int64[0];
            }

            Exception newOrWrappedException = null;
            bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataObjectWriteAccess");
            try
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetInt64");
#pragma warning disable 0162
                this.IPMSDataObjectWriteAccessRef.setHyper(/* TAG:I */ (Int32)tag, /* SIZE:I */ sizeOf_values, /* ENUMERATION:I */ pmsRepresentation, /* USE THE ENUM AS IS:I */ dicomRepresentation, values);

#pragma warning restore 0162

            }
            catch(Exception exc)
            {
                newOrWrappedException = ComUtils.ParseException(exc);
            }
            finally
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetInt64", newOrWrappedException);
            }

            if(newOrWrappedException != null)
                throw newOrWrappedException;

            return;
        }

        /// <summary>
        /// The UInt32 values go to the COM method named setUnsignedLong.
        /// </summary>
        void IDataObjectWriteAccess.SetUInt32(UInt32 tag, Int32 pmsRepresentation, Int32 dicomRepresentation, UInt32[] values)
        {
            Int32 sizeOf_values = values == null ? 0 : values.Length;

            if(sizeOf_values == 0)
            {
                values = new UInt32[0];
            }

            Exception newOrWrappedException = null;
            bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataObjectWriteAccess");
            try
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetUInt32");
#pragma warning disable 0162
                this.IPMSDataObjectWriteAccessRef.setUnsignedLong(/* TAG:I */ (Int32)tag, /* SIZE:I */ sizeOf_values, /* ENUMERATION:I */ pmsRepresentation, /* USE THE ENUM AS IS:I */ dicomRepresentation, values);

#pragma warning restore 0162
            }
            catch(Exception exc)
            {
                newOrWrappedException = ComUtils.ParseException(exc);
            }
            finally
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetUInt32", newOrWrappedException);
            }

            if(newOrWrappedException != null)
                throw newOrWrappedException;

            return;
        }
 
        /// <summary>
        /// The Int32 values go to the COM method named setLong.
        /// </summary>
        void IDataObjectWriteAccess.SetInt32(UInt32 tag, Int32 pmsRepresentation, Int32 dicomRepresentation, Int32[] values)
        {
            Int32 sizeOf_values = values == null ? 0 : values.Length;
            if(sizeOf_values == 0)
            {
                values = new Int32[0];
            }

            Exception newOrWrappedException = null;
            bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataObjectWriteAccess");
            try
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetInt32");
#pragma warning disable 0162
                this.IPMSDataObjectWriteAccessRef.setLong(/* TAG:I */ (Int32)tag, /* SIZE:I */ sizeOf_values, /* ENUMERATION:I */ pmsRepresentation, /* USE THE ENUM AS IS:I */ dicomRepresentation, values);

#pragma warning restore 0162
            }
            catch(Exception exc)
            {
                newOrWrappedException = ComUtils.ParseException(exc);
            }
            finally
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetInt32", newOrWrappedException);
            }

            if(newOrWrappedException != null)
                throw newOrWrappedException;

            return;
        }
 
        /// <summary>
        /// The UInt16 values go to the COM method named setUnsignedShort.
        /// </summary>
        void IDataObjectWriteAccess.SetUInt16(UInt32 tag, Int32 pmsRepresentation, Int32 dicomRepresentation, UInt16[] values)
        {
            Int32 sizeOf_values = values == null ? 0 : values.Length;

            if(sizeOf_values == 0)
            {
                values = new UInt16[0];
            }

            Exception newOrWrappedException = null;
            bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataObjectWriteAccess");
            try
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetUInt16");
#pragma warning disable 0162
                this.IPMSDataObjectWriteAccessRef.setUnsignedShort(/* TAG:I */ (Int32)tag, /* SIZE:I */ sizeOf_values, /* ENUMERATION:I */ pmsRepresentation, /* USE THE ENUM AS IS:I */ dicomRepresentation, values);

#pragma warning restore 0162
            }
            catch(Exception exc)
            {
                newOrWrappedException = ComUtils.ParseException(exc);
            }
            finally
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetUInt16", newOrWrappedException);
            }

            if(newOrWrappedException != null)
                throw newOrWrappedException;

            return;
        }

        /// <summary>
        /// The Int16 values go to the COM method named setShort.
        /// </summary>
        void IDataObjectWriteAccess.SetInt16(UInt32 tag, Int32 pmsRepresentation, Int32 dicomRepresentation, Int16[] values)
        {
            Int32 sizeOf_values = values == null ? 0 : values.Length;

            if(sizeOf_values == 0)
            {
                values = new Int16[0];
            }

            Exception newOrWrappedException = null;
            bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataObjectWriteAccess");
            try
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetInt16");
#pragma warning disable 0162
                this.IPMSDataObjectWriteAccessRef.setShort(/* TAG:I */ (Int32)tag, /* SIZE:I */ sizeOf_values, /* ENUMERATION:I */ pmsRepresentation, /* USE THE ENUM AS IS:I */ dicomRepresentation, values);

#pragma warning restore 0162
            }
            catch(Exception exc)
            {
                newOrWrappedException = ComUtils.ParseException(exc);
            }
            finally
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetInt16", newOrWrappedException);
            }

            if(newOrWrappedException != null)
                throw newOrWrappedException;

            return;
        }

        /// <summary>
        /// The byte values go to the COM method named setByte, with the array length as the count.
        /// </summary>
        void IDataObjectWriteAccess.SetByte(UInt32 tag, Int32 pmsRepresentation, Int32 dicomRepresentation, byte[] values)
        {
            Int32 sizeOf_values = values == null ? 0 : values.Length;

            if(sizeOf_values == 0)
            {
                values = new Byte[0];
            }

            Exception newOrWrappedException = null;
            bool skeletonDefaultLogging = ComUtils.EntryExitLogging(/* Interface Name */  @"IDataObjectWriteAccess");
            try
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetByte");
#pragma warning disable 0162
                this.IPMSDataObjectWriteAccessRef.setByte(/* TAG:I */ (Int32)tag, /* SIZE:I */ sizeOf_values, /* ENUMERATION:I */ pmsRepresentation, /* USE THE ENUM AS IS:I */ dicomRepresentation, values);

#pragma warning restore 0162
            }
            catch(Exception exc)
            {
                newOrWrappedException = ComUtils.ParseException(exc);
            }
            finally
            {
                if(skeletonDefaultLogging)
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, @"IDataObjectWriteAccess.SetByte", newOrWrappedException);
            }

            if(newOrWrappedException != null)
                throw newOrWrappedException;

            return;
        }

        #endregion
    }
}
