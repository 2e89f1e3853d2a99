/*
 * Forwards data dictionary lookups from COM callers, keyed by attribute tag, to an inner
 * IDataObjectDictionaryAccess and hands results back as out values or COM interface pointers.
 * Missing attribute definitions, names and object type definitions are reported as
 * NotPresentException instead of as null outputs. No method here checks the cast result first, so
 * an inner object lacking the interface fails with a NullReferenceException, which passes through
 * ComUtils.ParseException like any other error. Each call logs entry and exit when logging is
 * enabled and rethrows the converted exception only after the exit log.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    internal class IPMSDataObjectDictionaryAccessImpl : IPMSDataObjectDictionaryAccess
    {
        private object pureInnerObject;
        public IPMSDataObjectDictionaryAccessImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Recast on each access; a null result is not tested before the calls below.
        /// </summary>
        private IDataObjectDictionaryAccess IDataObjectDictionaryAccessRef => this.pureInnerObject as IDataObjectDictionaryAccess;

        void IPMSDataObjectDictionaryAccess.getAttributeDefinition(int tag, ref System.Guid riid, out System.IntPtr ppIDataAttributeDefinition)
        {
            System.Exception retException = null;
            // Zeroed before the try so the caller gets a null pointer on any failure.
            ppIDataAttributeDefinition = System.IntPtr.Zero;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectDictionaryAccess");
            object DataAttributeDefinition = null;
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectDictionaryAccess.GetAttributeDefinition");
                    // The tag is reinterpreted as uint without a range check, so a negative int
                    // maps to a tag with the high bit set.
                    DataAttributeDefinition = this.IDataObjectDictionaryAccessRef.GetAttributeDefinition((uint)tag);
                if (DataAttributeDefinition == null)
                {
                    // A null definition becomes NotPresentException, so the COM caller gets an
                    // error instead of a zero pointer reported as success.
                    throw new NotPresentException();
                }
                ComUtils.returnPureAsRequestedCOMInterface(DataAttributeDefinition, riid, ref ppIDataAttributeDefinition);
            }
            catch (System.Exception e)
            {
                retException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectDictionaryAccess.GetAttributeDefinition", retException);
            }
            if (retException != null) throw retException;
        }

        void IPMSDataObjectDictionaryAccess.getDICOMRepresentation(int tag, out int dicomRepresentation)
        {
            System.Exception retException = null;
            // -1 stays until the inner call returns. Unlike the name and definition lookups, no
            // result counts as missing here, so any returned int, -1 included, goes back as
            // success.
            dicomRepresentation = -1;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectDictionaryAccess");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectDictionaryAccess.GetDICOMRepresentation");
                dicomRepresentation = this.IDataObjectDictionaryAccessRef.GetDICOMRepresentation((uint)tag);
            }
            catch (System.Exception e)
            {
                retException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectDictionaryAccess.GetDICOMRepresentation", retException);
            }
            if (retException != null) throw retException;
        }

        void IPMSDataObjectDictionaryAccess.getName(int tag, out string attributeName)
        {
            System.Exception retException = null;
            attributeName = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectDictionaryAccess");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectDictionaryAccess.GetName");
                attributeName = this.IDataObjectDictionaryAccessRef.GetName((uint)tag);
                // A null name becomes NotPresentException, so a successful call always returns a
                // non-null string.
                if (attributeName == null)
                {
                    throw new NotPresentException();
                }
            }
            catch (System.Exception e)
            {
                retException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectDictionaryAccess.GetName", retException);
            }
            if (retException != null) throw retException;
        }

        void IPMSDataObjectDictionaryAccess.getObjectTypeDefinition(ref System.Guid riid, out System.IntPtr ppIDataObjectTypeDefinition)
        {
            System.Exception retException = null;
            ppIDataObjectTypeDefinition = System.IntPtr.Zero;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectDictionaryAccess");
            object DataObjectTypeDefinition = null;
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectDictionaryAccess.GetAttributeDefinition");
                // Read as a property with no tag; a null result is treated as missing, the same
                // way as in the tag lookups.
                DataObjectTypeDefinition = this.IDataObjectDictionaryAccessRef.ObjectTypeDefinition;
                if (DataObjectTypeDefinition == null)
                {
                    throw new NotPresentException();
                }
                ComUtils.returnPureAsRequestedCOMInterface(DataObjectTypeDefinition, riid, ref ppIDataObjectTypeDefinition);
            }
            catch (System.Exception e)
            {
                retException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectDictionaryAccess.GetAttributeDefinition", retException);
            }
            if (retException != null) throw retException;
        }

        void IPMSDataObjectDictionaryAccess.getPMSRepresentation(int tag, out int pmsRepresentation)
        {
            System.Exception retException = null;
            // Same rule as the DICOM lookup: -1 until the call returns, and no returned value is
            // treated as missing.
            pmsRepresentation = -1;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectDictionaryAccess");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectDictionaryAccess.GetPMSRepresentation");
                pmsRepresentation = this.IDataObjectDictionaryAccessRef.GetPMSRepresentation((uint)tag);
            }
            catch (System.Exception e)
            {
                retException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectDictionaryAccess.GetPMSRepresentation", retException);
            }
            if (retException != null) throw retException;
        }
    }
}
