/*
 * Exposes a .NET data-object output-stream control object to COM callers through
 * IPMSDataObjectOutputStreamCtl, mapping three boolean settings and a dictionary between COM and
 * .NET. The getters turn each .NET bool into a COM int of 1 or 0, and the writer-style methods
 * turn any nonzero int into true; the dictionary is returned as the COM interface chosen by riid,
 * or wrapped from a COM pointer and assigned. Every method casts the wrapped object to
 * IDataObjectOutputStreamCtl per call, throws FailException when it does not fit, and routes any
 * exception through ComUtils.ParseException, the exit log and a rethrow after the finally block.
 * Each getter and its matching setter go through the same .NET property.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Streamer
{
    /// <summary>
    /// IPMSDataObjectOutputStreamCtl interface implementation.
    /// </summary>
   [ClassInterface(ClassInterfaceType.None),
    ComVisible(true)]
    class IPMSDataObjectOutputStreamCtlImpl : IPMSDataObjectOutputStreamCtl
    {
        /// <summary>
        /// Pure inner object. 
        /// </summary>
        private object pureInnerObject;

        /// <summary>
        /// The only constructor. Recevies an object that will be wrapped.
        /// </summary>
        /// <param name="passedObject">The object to be wrapped.</param>
        public IPMSDataObjectOutputStreamCtlImpl(object passedObject)
        {
            // Stored without checks; whether it supports IDataObjectOutputStreamCtl is only found
            // out when a method runs.
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// Re-casts on every access and yields null for an object that lacks the interface, which
        /// each method tests before use.
        /// </summary>
        private IDataObjectOutputStreamCtl IDataObjectOutputStreamCtlRef
        {
            get{return pureInnerObject as IDataObjectOutputStreamCtl;}
        }

        void IPMSDataObjectOutputStreamCtl.isWritingDICOMRepresentation(/* [out, retval] */ out int pIsWritingDICOMRepresentation)
        {
            // The default of 0 stands until the cast succeeds and the property is read.
            pIsWritingDICOMRepresentation = 0;
            Exception toThrowException = null;
            // Read once per call and keyed by the interface name, so entry and exit logging happen
            // together or not at all.
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamCtl");
            try
            { 
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.isWritingDICOMRepresentation");

                // Checked on each call because the wrapped object may lack the .NET interface.
                if (IDataObjectOutputStreamCtlRef != null)
                {
                    // Maps true to 1 and false to 0, the integer form the COM caller gets for a
                    // boolean result.
                    pIsWritingDICOMRepresentation = IDataObjectOutputStreamCtlRef.IsWritingDICOMRepresentation ? 1 : 0;
                }
                else
                {
                    // Thrown inside the try, so it goes through the same ParseException conversion
                    // and exit logging as any other failure.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectOutputStreamCtlRef" + " or " + "IPMSDataObjectOutputStreamCtlRef");
                }
            }
            catch (Exception e)
            {
                // Held rather than thrown, so LogExit in the finally block records it first.
                toThrowException = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                    GetType().Name,
                                    "IPMSDataObjectOutputStreamCtl.isWritingDICOMRepresentation",
                                    toThrowException);
                
            }
            // Null means success; otherwise the converted exception propagates to the COM caller
            // after the exit log.
            if (toThrowException != null)
                throw (toThrowException);
        }
 
        /// <summary>
        /// Same shape as isWritingDICOMRepresentation, reporting IsWritingAttributeNames as 1 or 0.
        /// </summary>
        void IPMSDataObjectOutputStreamCtl.isWritingAttributeNames(/* [out, retval] */ out int pIsWritingAttributeNames)
        {
            pIsWritingAttributeNames = 0;
            Exception toThrowException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamCtl");
            try
            { 
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.isWritingAttributeNames");

                if (IDataObjectOutputStreamCtlRef != null)
                {
                    pIsWritingAttributeNames = IDataObjectOutputStreamCtlRef.IsWritingAttributeNames ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectOutputStreamCtlRef" + " or " + "IPMSDataObjectOutputStreamCtlRef");
                }
            }
            catch (Exception e)
            {
                toThrowException = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                    GetType().Name,
                                    "IPMSDataObjectOutputStreamCtl.isWritingAttributeNames",
                                    toThrowException);
                
            }
            if (toThrowException != null)
                throw (toThrowException);
        }

        /// <summary>
        /// Reports IsUsingHexForBulk as 1 or 0 through pIsUsingHex, following the same pattern.
        /// </summary>
        void IPMSDataObjectOutputStreamCtl.isUsingHexForBulk(/* [out, retval] */ out int pIsUsingHex)
        {
            pIsUsingHex = 0;
            Exception toThrowException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamCtl");
            try
            { 
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.isUsingHexForBulk");

                if (IDataObjectOutputStreamCtlRef != null)
                {
                    pIsUsingHex = IDataObjectOutputStreamCtlRef.IsUsingHexForBulk ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectOutputStreamCtlRef" + " or " + "IPMSDataObjectOutputStreamCtlRef");
                }
            }
            catch (Exception e)
            {
                toThrowException = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                    GetType().Name,
                                    "IPMSDataObjectOutputStreamCtl.isUsingHexForBulk",
                                    toThrowException);
                
            }
            if (toThrowException != null)
                throw (toThrowException);
        }

        /// <summary>
        /// Reads the Dictionary property and returns it as the COM interface chosen by riid; unlike
        /// setDictionary, riid is not checked against a fixed GUID here but handed on to
        /// ComUtils.returnPureAsRequestedCOMInterface.
        /// </summary>
        void IPMSDataObjectOutputStreamCtl.getDictionary(
            /* [in]  */ ref Guid riid,
            out IntPtr ppIDataDictionary)
        {
            // Stays zero unless the dictionary is converted and written below.
            ppIDataDictionary = IntPtr.Zero;
            Exception toThrowException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamCtl");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.getDictionary");

                object retVal = null;
                if (IDataObjectOutputStreamCtlRef != null)
                {
                    retVal = IDataObjectOutputStreamCtlRef.Dictionary;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectOutputStreamCtlRef" + " or " + "IPMSDataObjectOutputStreamCtlRef");
                }
                // Converts the .NET dictionary to the COM interface named by riid and writes it
                // into the out pointer.
                ComUtils.returnPureAsRequestedCOMInterface(retVal, riid, ref ppIDataDictionary);
            }
            catch (Exception e)
            {
                // Failures from returnPureAsRequestedCOMInterface land here too and are rethrown
                // after logging.
                toThrowException = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                    GetType().Name,
                                    "IPMSDataObjectOutputStreamCtl.getDictionary",
                                    toThrowException);
                
            }
            if (toThrowException != null)
                throw (toThrowException);

        }

        /// <summary>
        /// COM-facing setter: the int flag is turned into a bool and assigned to
        /// IsWritingDICOMRepresentation on the wrapped object.
        /// </summary>
        void IPMSDataObjectOutputStreamCtl.writeDICOMRepresentation(/* [in] */ int useDICOMRepresentation)
        {
            Exception toThrowException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamCtl");
            try
            { 
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.writeDICOMRepresentation");

                // Any nonzero value counts as true, not just 1; for example 1, -1 and 2 all set
                // the flag, and only 0 clears it.
                bool useDICOM = false;
                if (useDICOMRepresentation != 0) useDICOM = true;

                if (IDataObjectOutputStreamCtlRef != null)
                {
                    // This is the same property that isWritingDICOMRepresentation reads back.
                    IDataObjectOutputStreamCtlRef.IsWritingDICOMRepresentation = useDICOM;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectOutputStreamCtlRef" + " or " + "IPMSDataObjectOutputStreamCtlRef");
                }
            }
            catch (Exception e)
            {
                // Errors from the property setter are converted and held for the exit log.
                toThrowException = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                    GetType().Name,
                                    "IPMSDataObjectOutputStreamCtl.writeDICOMRepresentation",
                                    toThrowException);
                
            }
            if (toThrowException != null)
                throw (toThrowException);
        }

        /// <summary>
        /// Same conversion as writeDICOMRepresentation, applied to IsWritingAttributeNames, which
        /// isWritingAttributeNames reads back.
        /// </summary>
        void IPMSDataObjectOutputStreamCtl.writeAttributeNames(/* [in] */ int useAttributeNames)
        {
            Exception toThrowException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamCtl");
            try
            { 
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.writeAttributeNames");

                // Nonzero means true: 0 gives false, while 1 or any other value gives true.
                bool useAttributeNamesVal = false;
                if (useAttributeNames != 0) useAttributeNamesVal = true;

                if (IDataObjectOutputStreamCtlRef != null)
                {
                    IDataObjectOutputStreamCtlRef.IsWritingAttributeNames = useAttributeNamesVal;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectOutputStreamCtlRef" + " or " + "IPMSDataObjectOutputStreamCtlRef");
                }
            }
            catch (Exception e)
            {
                toThrowException = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                    GetType().Name,
                                    "IPMSDataObjectOutputStreamCtl.writeAttributeNames",
                                    toThrowException);
                
            }
            if (toThrowException != null)
                throw (toThrowException);
        }

        /// <summary>
        /// Sets IsUsingHexForBulk, the property isUsingHexForBulk reports, from the int flag.
        /// </summary>
        void IPMSDataObjectOutputStreamCtl.useHexForBulk(/* [in] */ int useHex)
        {
            Exception toThrowException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamCtl");
            try
            { 
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.useHexForBulk");

                // As in the other setters, only 0 maps to false.
                bool useHexVal = false;
                if (useHex != 0) useHexVal = true;

                if (IDataObjectOutputStreamCtlRef != null)
                {
                    IDataObjectOutputStreamCtlRef.IsUsingHexForBulk = useHexVal;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectOutputStreamCtlRef" + " or " + "IPMSDataObjectOutputStreamCtlRef");
                }
            }
            catch (Exception e)
            {
                toThrowException = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                    GetType().Name,
                                    "IPMSDataObjectOutputStreamCtl.useHexForBulk",
                                    toThrowException);
                
            }
            if (toThrowException != null)
                throw (toThrowException);
        }

        /// <summary>
        /// Accepts only a dictionary pointer: riid is checked against
        /// ComUtils.IPMSDataDictionaryGuid before the pointer is wrapped under the
        /// CPMSDataDictionary name.
        /// </summary>
        void IPMSDataObjectOutputStreamCtl.setDictionary(/* [in]  */ ref Guid riid,/* [in]  */ IntPtr pIDataDictionary)
        {
            Exception toThrowException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamCtl");
            try
            { 
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.setDictionary");

                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataDictionaryGuid);
                // Wrapping turns the raw COM pointer into a .NET object that can be assigned to
                // the .NET Dictionary property.
                object retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataDictionary, "CPMSDataDictionary");

                if (IDataObjectOutputStreamCtlRef != null)
                {
                    // The as cast assigns null when the wrapper is not an IDataDictionary, rather
                    // than throwing; this is the same Dictionary property getDictionary reads.
                    IDataObjectOutputStreamCtlRef.Dictionary = retVal as Public.Interfaces.DataAccess.InformationModels.IDataDictionary;
                }
                else
                {
                    // Reached only after the GUID check and the wrapping have succeeded, so an
                    // unsupported wrapped object is reported last.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectOutputStreamCtlRef" + " or " + "IPMSDataObjectOutputStreamCtlRef");
                }
            }
            catch (Exception e)
            {
                toThrowException = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName,
                                    GetType().Name,
                                    "IPMSDataObjectOutputStreamCtl.setDictionary",
                                    toThrowException);
                
            }
            // Rethrown after the exit log, as in every method of this class.
            if (toThrowException != null)
                throw (toThrowException);
        }
    }
}
