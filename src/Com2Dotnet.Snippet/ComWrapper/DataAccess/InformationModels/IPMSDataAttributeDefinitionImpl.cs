/*
 * Exposes a data attribute definition to COM callers by reading it from a wrapped .NET object that
 * implements IDataAttributeDefinition. Every interface method follows the same sequence: preset
 * the out value, read the logging switch once, log entry, read one property from the inner object
 * into the out parameter, and log exit. Any exception, including the FailException raised when the
 * inner object lacks the interface, is converted by ComUtils.ParseException and rethrown only
 * after the exit log has been written. Scalar properties come back as out ints or a string, while
 * the nested type definitions come back as a marshaled interface pointer.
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
    /// <summary>
    /// Marked visible to COM so instances can be handed to COM callers as
    /// IPMSDataAttributeDefinition; the only state is the wrapped object, so calls do not affect
    /// one another.
    /// </summary>
    [ComVisible(true)]
    internal class IPMSDataAttributeDefinitionImpl : IPMSDataAttributeDefinition
    {
        /// <summary>
        /// The wrapped .NET object. Because it is typed as object, whether it implements
        /// IDataAttributeDefinition is only found out when a method runs.
        /// </summary>
        private object pureInnerObject;

        /// <summary>
        /// Stores the object as given without checking its type, so an unsupported object is
        /// accepted here and fails later, on every call.
        /// </summary>
        public IPMSDataAttributeDefinitionImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// Repeats the as-cast on each access and yields null when the wrapped object does not
        /// implement IDataAttributeDefinition, which every method below treats as the failure case.
        /// </summary>
        private IDataAttributeDefinition IDataAttributeDefinitionRef
        {
            get
            {
                return pureInnerObject as IDataAttributeDefinition;
            }
        }

        /// <summary>
        /// Returns the nested object type definitions as a COM interface pointer for an ordered
        /// collection.
        /// </summary>
        void IPMSDataAttributeDefinition.getNestedObjectTypeDefinitions(ref Guid riid, out IntPtr ppIOrderedCollection)
        {
            // Preset because the catch block swallows the exception and the method can then fall
            // through to a normal return, so the compiler needs the out value assigned before the
            // try.
            ppIOrderedCollection = IntPtr.Zero;

            Exception lException = null;
            // The switch is read once and kept in a local, so the entry and exit log lines of one
            // call stay paired even if the setting changes in between.
            bool lIsLogging = ComUtils.EntryExitLogging("IPMSDataAttributeDefinition");

            try
            {

                if (lIsLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeDefinition.getNestedObjectTypeDefinitions");
                }

                object result = null;

                if (this.IDataAttributeDefinitionRef != null)
                {
                    result = IDataAttributeDefinitionRef.NestedObjectTypeDefinitions;
                }
                else
                {
                    // Thrown inside the try so it goes through the same ParseException conversion
                    // and exit logging as errors raised by the inner object.
                    throw new FailException(pureInnerObject.GetType().FullName
                                    + " does not support interfaces IDataAttributeDefinitionRef or IPMSDataAttributeDefinitionRef");

                }

                // Marshaled for the fixed IPMSOrderedCollectionGuid rather than for the riid the
                // caller supplied.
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
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeDefinition.getNestedObjectTypeDefinitions", lException);
                }
            }
            // Rethrowing after the finally block means the exit log, which records the exception,
            // is written before the caller sees it; what leaves is the object ParseException
            // returned, not the original exception.
            if (lException != null) throw lException;
        }

        /// <summary>
        /// Copies MaxMultiplicity into the out value with no conversion; apart from the property
        /// read it has the same shape as getNestedObjectTypeDefinitions, but nothing is marshaled.
        /// </summary>
        void IPMSDataAttributeDefinition.getMaxMultiplicity(out int pMultiplicity)
        {
            pMultiplicity = 0;

            Exception lException = null;
            bool lIsLogging = ComUtils.EntryExitLogging("IPMSDataAttributeDefinition");

            try
            {

                if (lIsLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeDefinition.getMaxMultiplicity");
                }

                if (this.IDataAttributeDefinitionRef != null)
                {
                    pMultiplicity = IDataAttributeDefinitionRef.MaxMultiplicity;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName
                                    + " does not support interfaces IDataAttributeDefinitionRef or IPMSDataAttributeDefinitionRef");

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
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeDefinition.getMaxMultiplicity", lException);
                }
            }
            if (lException != null) throw lException;
        }

        /// <summary>
        /// Same pattern as getMaxMultiplicity, reading MinMultiplicity instead.
        /// </summary>
        void IPMSDataAttributeDefinition.getMinMultiplicity(out int pMultiplicity)
        {
            pMultiplicity = 0;

            Exception lException = null;
            bool lIsLogging = ComUtils.EntryExitLogging("IPMSDataAttributeDefinition");

            try
            {

                if (lIsLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeDefinition.getMinMultiplicity");
                }

                if (this.IDataAttributeDefinitionRef != null)
                {
                    pMultiplicity = IDataAttributeDefinitionRef.MinMultiplicity;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName
                                    + " does not support interfaces IDataAttributeDefinitionRef or IPMSDataAttributeDefinitionRef");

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
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeDefinition.getMinMultiplicity", lException);
                }
            }
            if (lException != null) throw lException;
        }

        /// <summary>
        /// The DICOM representation is passed through as the int the inner object holds, without
        /// any mapping.
        /// </summary>
        void IPMSDataAttributeDefinition.getDICOMRepresentation(out int pDICOMRep)
        {
            pDICOMRep = 0;

            Exception lException = null;
            bool lIsLogging = ComUtils.EntryExitLogging("IPMSDataAttributeDefinition");

            try
            {

                if (lIsLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeDefinition.getDICOMRepresentation");
                }

                if (this.IDataAttributeDefinitionRef != null)
                {
                    pDICOMRep = IDataAttributeDefinitionRef.DICOMRepresentation;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName
                                    + " does not support interfaces IDataAttributeDefinitionRef or IPMSDataAttributeDefinitionRef");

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
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeDefinition.getDICOMRepresentation", lException);
                }
            }
            if (lException != null) throw lException;
        }

        /// <summary>
        /// The PMS representation is taken from the inner object's Representation property.
        /// </summary>
        void IPMSDataAttributeDefinition.getPMSRepresentation(out int pPMSRep)
        {
            pPMSRep = 0;

            Exception lException = null;
            bool lIsLogging = ComUtils.EntryExitLogging("IPMSDataAttributeDefinition");

            try
            {

                if (lIsLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeDefinition.getPMSRepresentation");
                }

                if (this.IDataAttributeDefinitionRef != null)
                {
                    pPMSRep = IDataAttributeDefinitionRef.Representation;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName
                                    + " does not support interfaces IDataAttributeDefinitionRef or IPMSDataAttributeDefinitionRef");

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
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeDefinition.getPMSRepresentation", lException);
                }
            }
            if (lException != null) throw lException;
        }

        void IPMSDataAttributeDefinition.getName(out String pDataAttributeName)
        {
            // If the inner Name is itself null, the caller receives null as well, just as it would
            // after this preset.
            pDataAttributeName = null;

            Exception lException = null;
            bool lIsLogging = ComUtils.EntryExitLogging("IPMSDataAttributeDefinition");

            try
            {

                if (lIsLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeDefinition.getName");
                }

                if (this.IDataAttributeDefinitionRef != null)
                {
                    pDataAttributeName = IDataAttributeDefinitionRef.Name;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName
                                    + " does not support interfaces IDataAttributeDefinitionRef or IPMSDataAttributeDefinitionRef");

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
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeDefinition.getName", lException);
                }
            }
            if (lException != null) throw lException;
        }

        void IPMSDataAttributeDefinition.getTag(out int pDataAttributeTag)
        {
            pDataAttributeTag = 0;

            Exception lException = null;
            bool lIsLogging = ComUtils.EntryExitLogging("IPMSDataAttributeDefinition");

            try
            {

                if (lIsLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeDefinition.getTag");
                }

                if (this.IDataAttributeDefinitionRef != null)
                {
                    // If Tag holds a value above int.MaxValue, the cast wraps it negative in the
                    // default unchecked context, e.g. 4294967295 becomes -1. This is the reverse
                    // of the uint cast IPMSDataDictionary applies to incoming tags, so a tag
                    // survives the round trip.
                    pDataAttributeTag = (int)IDataAttributeDefinitionRef.Tag;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName
                                    + " does not support interfaces IDataAttributeDefinitionRef or IPMSDataAttributeDefinitionRef");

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
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeDefinition.getTag", lException);
                }
            }
            if (lException != null) throw lException;
        }

    }
}
