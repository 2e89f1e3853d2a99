/*
 * Exposes a .NET data dictionary to COM: object type definitions looked up by name, attribute
 * definitions looked up by numeric tag, presence checks and full listings for both, and the
 * dictionary's version, issuer and modality. Each method reads the wrapped IDataDictionary,
 * marshals object results into COM pointers or returns ints, and routes exceptions through
 * ComUtils.ParseException so they are rethrown only after exit logging. The two single-item
 * lookups also track a not-found flag, so a missing definition is reported through
 * ComUtils.ThrowNotPresentCOMException after logging rather than as a general failure. Yes/no
 * answers are returned as 1 or 0.
 */
using System;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.InformationModels
{
    /**
     * @copydoc IPMSDataDictionary
     */
    [ComVisible(true)]
    internal class IPMSDataDictionaryImpl : IPMSDataDictionary
    {
        /// <summary>
        /// The wrapped .NET object, stored untyped; each method finds out through
        /// IDataDictionaryRef whether it is a data dictionary.
        /// </summary>
        private object pureInnerObject;

        public IPMSDataDictionaryImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }


        /// <summary>
        /// Null when the wrapped object does not implement IDataDictionary, which every method
        /// turns into a FailException.
        /// </summary>
        private IDataDictionary IDataDictionaryRef
        {
            get
            {
                return pureInnerObject as IDataDictionary;
            }
        }

        void IPMSDataDictionary.getObjectTypeDefinition(string objectType, ref Guid riid, out IntPtr ppIDataObjectDefinition)
        {
            ppIDataObjectDefinition = IntPtr.Zero;

            Exception lException = null;
            // Kept apart from lException so that a missing definition and a real failure end in
            // different exceptions.
            bool notFound = false;

            bool lIsLogging = ComUtils.EntryExitLogging("IPMSDataDictionary");

            try
            {

                if (lIsLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionary.getObjectTypeDefinition");
                }


                object result = null;

                if (this.IDataDictionaryRef != null)
                {
                    result = IDataDictionaryRef.GetObjectTypeDefinition(objectType);
                    // A null result is not an error yet. It is still passed on for marshaling and
                    // is reported as not present only after logging has finished.
                    if (null == result) notFound = true;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName
                                    + " does not support interfaces IDataDictionaryRef or IPMSDataDictionaryRef");

                }

                ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataObjectDefinition);
            }
            catch (Exception ex)
            {
                // handle exception
                lException = ComUtils.ParseException(ex);
                // Cleared so that if anything in the try failed, including marshaling a null
                // result, the parsed exception is thrown instead of the not-present one.
                notFound = false;
            }
            finally
            {
                if (lIsLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionary.getObjectTypeDefinition", lException);
                }
            }
            // Because the catch clears the flag, at most one of these two conditions can be true
            // here. A missing definition is therefore logged at exit with no exception attached.
            if (notFound) ComUtils.ThrowNotPresentCOMException();
            if (lException != null) throw lException;
        }

        void IPMSDataDictionary.getAllObjectTypeDefinitions(ref Guid riid, out IntPtr ppIOrderedCollection)
        {
            ppIOrderedCollection = IntPtr.Zero;

            Exception lException = null;
            bool lIsLogging = ComUtils.EntryExitLogging("IPMSDataDictionary");

            try
            {

                if (lIsLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionary.getAllObjectTypeDefinitions");
                }

                object result = null;

                if (this.IDataDictionaryRef != null)
                {
                    // Unlike the single lookups, there is no null check here, so this listing
                    // never reports not present.
                    result = IDataDictionaryRef.AllObjectTypeDefinitions;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName
                                    + " does not support interfaces IDataDictionaryRef or IPMSDataDictionaryRef");

                }

                // Marshaled for the fixed IPMSOrderedCollectionGuid rather than for the caller's
                // riid.
                ComUtils.returnPureAsRequestedCOMInterface(result, ComUtils.IPMSOrderedCollectionGuid, ref ppIOrderedCollection);
            }
            catch (Exception ex)
            {
                // handle exception
                lException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (lIsLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionary.getAllObjectTypeDefinitions", lException);
                }
            }
            if (lException != null) throw lException;
        }

        void IPMSDataDictionary.hasObjectTypeDefinition(String dataObjectType, out int pbResult)
        {
            pbResult = 0;

            Exception lException = null;
            bool lIsLogging = ComUtils.EntryExitLogging("IPMSDataDictionary");

            try
            {

                if (lIsLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionary.hasObjectTypeDefinition");
                }

                if (this.IDataDictionaryRef != null)
                {
                    // Maps true to 1 and false to 0 for the int out parameter.
                    pbResult = IDataDictionaryRef.HasObjectTypeDefinition(dataObjectType) ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName
                                    + " does not support interfaces IDataDictionaryRef or IPMSDataDictionaryRef");

                }

                }
                catch (Exception ex)
            {
                // handle exception
                lException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (lIsLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionary.hasObjectTypeDefinition", lException);
                }
            }
            if (lException != null) throw lException;
        }

        void IPMSDataDictionary.getAttributeDefinition(int dataAttributeTag, ref Guid riid, out IntPtr ppIDataAttributeDefinition)
        {
            ppIDataAttributeDefinition = IntPtr.Zero;

            Exception lException = null;
            bool notFound = false;

            bool lIsLogging = ComUtils.EntryExitLogging("IPMSDataDictionary");

            try
            {

                if (lIsLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionary.getAttributeDefinition");
                }


                object result = null;

                if (this.IDataDictionaryRef != null)
                {
                    // The COM tag arrives as int and is reinterpreted as uint; in the default
                    // unchecked context -1 becomes 4294967295, so tags above int.MaxValue can pass
                    // through the signed parameter.
                    result = IDataDictionaryRef.get_AttributeDefinition((uint)dataAttributeTag);
                    // Same not-found handling as getObjectTypeDefinition: the flag defers the
                    // not-present error until after exit logging.
                    if (null == result) notFound = true;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName
                                    + " does not support interfaces IDataDictionaryRef or IPMSDataDictionaryRef");

                }

                ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataAttributeDefinition);
            }
            catch (Exception ex)
            {
                // handle exception
                lException = ComUtils.ParseException(ex);
                // Cleared so a caught exception takes precedence over the not-present report.
                notFound = false;
            }
            finally
            {
                if (lIsLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionary.getAttributeDefinition", lException);
                }
            }
            if (notFound) ComUtils.ThrowNotPresentCOMException();
            if (lException != null) throw lException;
        }

        void IPMSDataDictionary.getAllAttributeDefinitions(ref Guid riid, out IntPtr ppIOrderedCollection)
        {
            ppIOrderedCollection = IntPtr.Zero;

            Exception lException = null;
            bool lIsLogging = ComUtils.EntryExitLogging("IPMSDataDictionary");

            try
            {

                if (lIsLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionary.getAllAttributeDefinitions");
                }

                object result = null;

                if (this.IDataDictionaryRef != null)
                {
                    result = IDataDictionaryRef.AllAttributeDefinitions;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName
                                    + " does not support interfaces IDataDictionaryRef or IPMSDataDictionaryRef");

                }

                // The attribute listing is marshaled for the ordered-collection GUID, just like
                // getAllObjectTypeDefinitions.
                ComUtils.returnPureAsRequestedCOMInterface(result, ComUtils.IPMSOrderedCollectionGuid, ref ppIOrderedCollection);
            }
            catch (Exception ex)
            {
                // handle exception
                lException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (lIsLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionary.getAllAttributeDefinitions", lException);
                }
            }
            if (lException != null) throw lException;
        }

        void IPMSDataDictionary.hasAttributeDefinition(int dataAttributeTag, out int pbResult)
        {
            pbResult = 0;

            Exception lException = null;
            bool lIsLogging = ComUtils.EntryExitLogging("IPMSDataDictionary");

            try
            {

                if (lIsLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionary.hasAttributeDefinition");
                }

                if (this.IDataDictionaryRef != null)
                {
                    // Uses the same uint cast as getAttributeDefinition, so the presence check and
                    // the lookup agree for the same int tag.
                    pbResult = IDataDictionaryRef.HasAttributeDefinition((uint)dataAttributeTag) ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName
                                    + " does not support interfaces IDataDictionaryRef or IPMSDataDictionaryRef");

                }

                }
                catch (Exception ex)
            {
                // handle exception
                lException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (lIsLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionary.hasAttributeDefinition", lException);
                }
            }
            if (lException != null) throw lException;
        }

        void IPMSDataDictionary.getDataDictionaryId(out String pbstrVersion, out String pbstrIssuer, out String pbstrModality)
        {
            // All three strings are preset because the compiler requires every out value to be
            // assigned before the method can return normally after a swallowed exception.
            pbstrVersion = null;
            pbstrIssuer = null;

            pbstrModality = null;

            Exception lException = null;
            bool lIsLogging = ComUtils.EntryExitLogging("IPMSDataDictionary");

            try
            {

                if (lIsLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionary.getDataDictionaryId");
                }

                if (this.IDataDictionaryRef != null)
                {
                    // The three properties are read one after another. If a later read throws, the
                    // whole call ends in the rethrown exception after exit logging.
                    pbstrVersion = IDataDictionaryRef.DataDictionaryIdVersion;
                    pbstrIssuer = IDataDictionaryRef.DataDictionaryIdIssuer;
                    pbstrModality = IDataDictionaryRef.DataDictionaryIdModality;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName
                                    + " does not support interfaces IDataDictionaryRef or IPMSDataDictionaryRef");

                }

                }
                catch (Exception ex)
            {
                // handle exception
                lException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (lIsLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionary.getDataDictionaryId", lException);
                }
            }
            if (lException != null) throw lException;
        }
    }
}
