/*
 * Adapts a native COM data object's modification interface to the managed IDataObjectModify, for
 * adding and removing attributes. Each method converts the managed attribute into a native
 * IPMSDataAttribute pointer and passes it, with the interface GUID, to the native call. Entry and
 * exit are logged under "IDataObjectModify", and the pointer is released in finally. Any parsed
 * exception is then rethrown, and no exception type is swallowed.
 */
#region Using Directives

using System;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

#endregion

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
/// <summary>
/// [Non-CPP style]
/// This is a wrapper for a COM class from native C++ world.
/// </summary>
internal class IDataObjectModifyImpl : IDataObjectModify
{
    /// <summary>
    /// Constructor
    /// </summary>
    public IDataObjectModifyImpl(Object passedObject)
    {
        // Not checked here; an object without IPMSDataObjectModify makes the property below return
        // null and each call fail.
        comExternObject = passedObject;
    }

    private IPMSDataObjectModify IPMSDataObjectModifyRef
    {
        get
        {
            return comExternObject as IPMSDataObjectModify;
        }
    }

    #region IDataObjectModify Members

    void IDataObjectModify.RemoveAttribute(IDataAttribute attribute)
    {
        IntPtr pDataAttribute = IntPtr.Zero;

        Exception exceptionThrown = null;

        bool entryExitLogging = ComUtils.EntryExitLogging("IDataObjectModify");

        try
        {
            if (entryExitLogging)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObjectModify.RemoveAttribute");
            }

            // Conversion must come first because the native call accepts only the raw interface
            // pointer, not the managed attribute.
            ComUtils.returnPureAsRequestedCOMInterface(attribute, ComUtils.IPMSDataAttributeGuid, ref pDataAttribute);
            IPMSDataObjectModifyRef.removeAttribute(ref ComUtils.IPMSDataAttributeGuid, pDataAttribute);
        }
        catch (Exception ex)
        {
            exceptionThrown = ComUtils.ParseException(ex);
        }
        finally
        {
            if (entryExitLogging)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObjectModify.RemoveAttribute",
                    exceptionThrown);
            }

            // Releases the converted attribute pointer whether the removal succeeded or failed.
            ComUtils.Release(pDataAttribute);
        }

        // Thrown only after logging and release, so a failed removal still leaves no pointer held.
        if (exceptionThrown != null)
        {
            throw exceptionThrown;
        }
    }

    void IDataObjectModify.AddAttribute(IDataAttribute attribute)
    {
        IntPtr pDataAttribute = IntPtr.Zero;

        Exception exceptionThrown = null;

        bool entryExitLogging = ComUtils.EntryExitLogging("IDataObjectModify");
        try
        {
            if (entryExitLogging)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObjectModify.AddAttribute");
            }

            // Same conversion as for removal; the native addAttribute takes the pointer with the
            // IPMSDataAttribute GUID.
            ComUtils.returnPureAsRequestedCOMInterface(attribute, ComUtils.IPMSDataAttributeGuid, ref pDataAttribute);
            IPMSDataObjectModifyRef.addAttribute(ref ComUtils.IPMSDataAttributeGuid, pDataAttribute);
        }
        catch (Exception ex)
        {
            exceptionThrown = ComUtils.ParseException(ex);
        }
        finally
        {
            if (entryExitLogging)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObjectModify.AddAttribute",
                    exceptionThrown);
            }

            // The pointer is released after the native call returns or throws.
            ComUtils.Release(pDataAttribute);
        }

        if (exceptionThrown != null)
        {
            throw exceptionThrown;
        }
    }

    #endregion

    #region private data

    /// <summary>
    /// it's a COM object created in native C++ world, cleaned up in native C++ world
    /// </summary>
    private Object comExternObject;

    #endregion
}
}
