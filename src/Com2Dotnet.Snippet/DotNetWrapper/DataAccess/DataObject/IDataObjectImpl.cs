/*
 * Adapts a native COM data object to the managed IDataObject interface by forwarding each member
 * to the matching IPMSDataObject call on the stored object. Every member follows the same
 * sequence: optional entry logging, the native call, and conversion of any failure through
 * ComUtils.ParseException. Then comes exit logging with that exception and release of any raw
 * interface pointer in finally, and only after that the exception is rethrown. Returned native
 * objects are wrapped by PureDotnetWrapperFactory before their raw pointer is released. The two
 * attribute getters return null instead of throwing when the parsed exception is a
 * NotPresentException.
 */
#region Using Directives

using System;
using System.Collections;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

#endregion

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
/// <summary>
/// [Non-CPP style]
/// This is a wrapper for a COM class from native C++ world.
/// </summary>
internal class IDataObjectImpl : IDataObject
{
    /// <summary>
    /// Constructor
    /// </summary>
    public IDataObjectImpl(Object passedObject)
    {
        // Stored without a type check; if the object does not implement IPMSDataObject, the cast
        // below yields null and the first member call throws NullReferenceException, which then
        // goes through ParseException like any other failure.
        comExternObject = passedObject;
    }

    /// <summary>
    /// Re-cast with as on every access, so it yields null rather than throwing for an object of the
    /// wrong type.
    /// </summary>
    private IPMSDataObject IPMSDataObjectRef
    {
        get
        {
            return comExternObject as IPMSDataObject;
        }
    }

    #region IDataObject Members

    IDataAttributeValue IDataObject.GetAttributeValue(uint tag)
    {
        // Stays null when the native call fails with a NotPresentException, which is how callers
        // see a missing attribute.
        IDataAttributeValue returnObj = null;

        // Starts as IntPtr.Zero so the finally block releases Zero, not a stale value, when the
        // native call throws before assigning it.
        IntPtr returnIntPtrObj = IntPtr.Zero;

        Exception exceptionThrown = null;

        // Read once and reused in finally, so entry and exit are logged as a pair even if the
        // setting changes during the call.
        bool entryExitLogging = ComUtils.EntryExitLogging("IDataObject");
        try
        {
            if (entryExitLogging)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObject.GetAttributeValue");
            }

            // The uint tag is cast to int; in the default unchecked context a tag such as
            // 0x80000000 arrives as -2147483648.
            IPMSDataObjectRef.getAttributeValue((int) tag, ref ComUtils.IPMSDataAttributeValueGuid, out returnIntPtrObj);

            // The as cast gives null if the wrapper produced for this pointer does not implement
            // IDataAttributeValue.
            returnObj =
                PureDotnetWrapperFactory.GetPureDotnetWrapperFor(returnIntPtrObj, "unknown") as IDataAttributeValue;
        }
        catch (Exception ex)
        {
            // Kept rather than thrown here so the finally block can log it and release the pointer
            // first.
            exceptionThrown = ComUtils.ParseException(ex);
        }
        finally
        {
            if (entryExitLogging)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObject.GetAttributeValue",
                    exceptionThrown);
            }

            // Runs whether or not wrapping succeeded; the wrapper has already been built from the
            // pointer before this release.
            ComUtils.Release(returnIntPtrObj);
        }

        // A NotPresentException is swallowed so an absent attribute gives null; every other parsed
        // exception propagates.
        if (exceptionThrown != null && !(exceptionThrown is NotPresentException))
        {
            throw exceptionThrown;
        }

        return returnObj;
    }

    IDataAttribute IDataObject.GetAttribute(uint tag)
    {
        IDataAttribute returnObj = null;

        IntPtr returnIntPtrObj = IntPtr.Zero;

        Exception exceptionThrown = null;

        bool entryExitLogging = ComUtils.EntryExitLogging("IDataObject");
        try
        {
            if (entryExitLogging)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObject.GetAttribute");
            }

            IPMSDataObjectRef.getAttribute((int) tag, ref ComUtils.IPMSDataAttributeGuid, out returnIntPtrObj);

            // Same flow as GetAttributeValue, but the wrapper is requested for the native
            // attribute type name and cast to IDataAttribute.
            returnObj =
                PureDotnetWrapperFactory.GetPureDotnetWrapperFor(returnIntPtrObj, "CPMSDataAttribute") as IDataAttribute;
        }
        catch (Exception ex)
        {
            exceptionThrown = ComUtils.ParseException(ex);
        }
        finally
        {
            if (entryExitLogging)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObject.GetAttribute",
                    exceptionThrown);
            }

            ComUtils.Release(returnIntPtrObj);
        }

        if (exceptionThrown != null && !(exceptionThrown is NotPresentException))
        {
            throw exceptionThrown;
        }

        return returnObj;
    }

    bool IDataObject.HasAttribute(uint tag)
    {
        int returnObj = 0;

        Exception exceptionThrown = null;

        bool entryExitLogging = ComUtils.EntryExitLogging("IDataObject");
        try
        {
            if (entryExitLogging)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObject.HasAttribute");
            }

            // The native flag comes back as an int, where zero means false and any nonzero value
            // means true.
            IPMSDataObjectRef.hasAttribute((int) tag, out returnObj);
        }
        catch (Exception ex)
        {
            exceptionThrown = ComUtils.ParseException(ex);
        }
        finally
        {
            if (entryExitLogging)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObject.HasAttribute",
                    exceptionThrown);
            }
        }

        // Unlike the attribute getters, a NotPresentException is not filtered here and reaches the
        // caller.
        if (exceptionThrown != null)
        {
            throw exceptionThrown;
        }

        return returnObj != 0;
    }

    bool IDataObject.IsKindOfType(String anObjectType)
    {
        int returnObj = 0;

        Exception exceptionThrown = null;

        bool entryExitLogging = ComUtils.EntryExitLogging("IDataObject");
        try
        {
            if (entryExitLogging)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObject.IsKindOfType");
            }

            // The type name string is passed through unchanged; the native side reports the match
            // as an int flag.
            IPMSDataObjectRef.isKindOfType(anObjectType, out returnObj);
        }
        catch (Exception ex)
        {
            exceptionThrown = ComUtils.ParseException(ex);
        }
        finally
        {
            if (entryExitLogging)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObject.IsKindOfType", exceptionThrown);
            }
        }

        if (exceptionThrown != null)
        {
            throw exceptionThrown;
        }

        return returnObj != 0;
    }

    void IDataObject.InitFrom(IDataObject dataObject)
    {
        IntPtr pDataObjectInitFrom = IntPtr.Zero;

        Exception exceptionThrown = null;

        bool entryExitLogging = ComUtils.EntryExitLogging("IDataObject");
        try
        {
            if (entryExitLogging)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObject.InitFrom");
            }

            // Converts the managed data object into a native IPMSDataObject pointer; this must
            // happen before initFrom, which takes only that pointer.
            ComUtils.returnPureAsRequestedCOMInterface(dataObject, ComUtils.IPMSDataObjectGuid, 
                ref pDataObjectInitFrom);

            IPMSDataObjectRef.initFrom(ref ComUtils.IPMSDataObjectGuid, pDataObjectInitFrom);
        }
        catch (Exception ex)
        {
            exceptionThrown = ComUtils.ParseException(ex);
        }
        finally
        {
            if (entryExitLogging)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObject.InitFrom", exceptionThrown);
            }
            // Releases the converted source pointer once initFrom has finished or failed.
            ComUtils.Release(pDataObjectInitFrom);
        }

        if (exceptionThrown != null)
        {
            throw exceptionThrown;
        }
    }

    void IDataObject.Init(String dataObjectType)
    {
        Exception exceptionThrown = null;

        bool entryExitLogging = ComUtils.EntryExitLogging("IDataObject");
        try
        {
            if (entryExitLogging)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObject.Init");
            }

            // Passes the type name straight to the native init; no checking happens on this side.
            IPMSDataObjectRef.init(dataObjectType);
        }
        catch (Exception ex)
        {
            exceptionThrown = ComUtils.ParseException(ex);
        }
        finally
        {
            if (entryExitLogging)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObject.Init", exceptionThrown);
            }
        }

        if (exceptionThrown != null)
        {
            throw exceptionThrown;
        }
    }

    int IDataObject.NumberOfAttributes
    {
        get
        {
            Exception exceptionThrown = null;

            int returnObj = 0;

            bool entryExitLogging = ComUtils.EntryExitLogging("IDataObject");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObject.NumberOfAttributes");
                }

                // The count comes from the native object; on failure the parsed exception is
                // thrown and the initial zero is never returned.
                IPMSDataObjectRef.getNumberOfAttributes(out returnObj);
            }
            catch (Exception ex)
            {
                exceptionThrown = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObject.NumberOfAttributes",
                        exceptionThrown);
                }
            }

            if (exceptionThrown != null)
            {
                throw exceptionThrown;
            }

            return returnObj;
        }
    }

    string IDataObject.Type
    {
        get
        {
            Exception exceptionThrown = null;

            // Overwritten by the out parameter on success; never returned on failure, since the
            // exception is rethrown.
            String returnObj = "";

            bool entryExitLogging = ComUtils.EntryExitLogging("IDataObject");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObject.Type");
                }

                IPMSDataObjectRef.getType(out returnObj);
            }
            catch (Exception ex)
            {
                exceptionThrown = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObject.Type", exceptionThrown);
                }
            }

            if (exceptionThrown != null)
            {
                throw exceptionThrown;
            }

            return returnObj;
        }
    }

    IList IDataObject.Attributes
    {
        get
        {
            Exception exceptionThrown = null;

            IList returnObj = null;

            IntPtr returnIntPtrObj = IntPtr.Zero;

            bool entryExitLogging = ComUtils.EntryExitLogging("IDataObject");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObject.Attributes");
                }

                IPMSDataObjectRef.getAttributes(ref ComUtils.IPMSOrderedCollectionGuid, out returnIntPtrObj);

                // The native ordered collection is wrapped and cast to IList; the cast yields null
                // if the wrapper does not implement it.
                returnObj =
                    PureDotnetWrapperFactory.GetPureDotnetWrapperFor(returnIntPtrObj, "CPMSOrderedCollection") as 
                        IList;
            }
            catch (Exception ex)
            {
                exceptionThrown = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObject.Attributes",
                        exceptionThrown);
                }

                // The raw collection pointer is released after wrapping, also on failure.
                ComUtils.Release(returnIntPtrObj);
            }

            if (exceptionThrown != null)
            {
                throw exceptionThrown;
            }

            return returnObj;
        }
    }

    uint[] IDataObject.AttributeTags
    {
        get
        {
            Exception exceptionThrown = null;

            // The first native call uses a one-slot buffer to learn how many tags exist.
            int arraySizeToAllocate = 1;

            int numberOfAttributeTagsFilled = 0;
            int numberOfAttributeTagsExist = 0;

            int[] nativeAllAttributeTags = Int32ArrayCacheLargeEnough.Cache.Alloc(arraySizeToAllocate);

            uint[] returnObj = null;

            bool entryExitLogging = ComUtils.EntryExitLogging("IDataObject");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObject.AttributeTags");
                }

                // Fills up to arraySizeToAllocate tags and reports both how many it wrote and how
                // many exist in total.
                IPMSDataObjectRef.getAttributeTags(arraySizeToAllocate, nativeAllAttributeTags,
                    out numberOfAttributeTagsFilled, out numberOfAttributeTagsExist);

                // With 5 tags, the first call writes 1 and reports 5 existing, so the buffer is
                // replaced with one of size 5 and the call repeats; with 0 or 1 tags the first
                // result is already complete.
                if (numberOfAttributeTagsExist > 1)
                {
                    arraySizeToAllocate = numberOfAttributeTagsExist;

                    // The small buffer goes back to the cache before a larger one is taken, so
                    // only one buffer is held at a time.
                    Int32ArrayCacheLargeEnough.Cache.Free(ref nativeAllAttributeTags);

                    nativeAllAttributeTags = Int32ArrayCacheLargeEnough.Cache.Alloc(arraySizeToAllocate);

                    IPMSDataObjectRef.getAttributeTags(arraySizeToAllocate, nativeAllAttributeTags,
                        out numberOfAttributeTagsFilled, out numberOfAttributeTagsExist);
                }

                // Sized by the count actually filled, not the count reported as existing; zero
                // tags give an empty array, not null.
                returnObj = new uint[numberOfAttributeTagsFilled];

                if (numberOfAttributeTagsFilled > 0)
                {
                    // Copies only the filled entries, converting each int back to uint.
                    NativeUtilities.Copy.Int32sToUInt32s(nativeAllAttributeTags, returnObj, 
                        numberOfAttributeTagsFilled);
                }
            }
            catch (Exception ex)
            {
                exceptionThrown = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObject.AttributeTags",
                        exceptionThrown);
                }

                // Returns whichever buffer is current to the cache on every path, including after
                // a failed second call.
                Int32ArrayCacheLargeEnough.Cache.Free(ref nativeAllAttributeTags);
            }

            if (exceptionThrown != null)
            {
                throw exceptionThrown;
            }

            return returnObj;
        }
    }

    #endregion

    #region private data

    /// <summary>
    /// it's a COM object created in native C++ world, cleaned up in native C++ world
    /// </summary>
    protected Object comExternObject;

    #endregion
}
}
