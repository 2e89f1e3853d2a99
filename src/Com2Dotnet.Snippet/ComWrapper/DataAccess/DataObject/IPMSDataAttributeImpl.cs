/*
 * Exposes a wrapped .NET data attribute to COM callers through the IPMSDataAttribute interface by
 * forwarding each call to the inner object's IDataAttribute members. Every method follows one
 * pattern. It reads the logging switch once and logs entry, then checks that the inner object
 * implements IDataAttribute and forwards the call. Any exception is converted with
 * ComUtils.ParseException, the exit is logged with that exception in finally, and only then is the
 * exception rethrown. Results go back through out parameters that are zeroed first, and getValue
 * and initFrom translate between COM interface pointers and .NET objects through ComUtils and
 * PureDotnetWrapperFactory.
 */
using System;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    /// <summary>
    /// Explicit interface implementation, so these methods can be reached only through an
    /// IPMSDataAttribute reference and not through the class itself.
    /// </summary>
    class IPMSDataAttributeImpl : IPMSDataAttribute
    {
        /// <summary>
        /// The wrapped object, set once at construction; every call is delegated to it, so its type
        /// decides which calls succeed.
        /// </summary>
        private object pureInnerObject;

        public IPMSDataAttributeImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// Evaluated again on every access and null when the inner object does not implement
        /// IDataAttribute; each method turns that null into a FailException naming the inner
        /// object's type.
        /// </summary>
        private IDataAttribute IDataAttributeRef => pureInnerObject as IDataAttribute;

        void IPMSDataAttribute.getValue(ref Guid riid, out System.IntPtr ppIDataAttributeValue)
        {
            // Preset so the out pointer holds IntPtr.Zero if an exception skips the conversion
            // below.
            ppIDataAttributeValue = IntPtr.Zero;
            Exception exc = null;

            // Read once per call so that entry and exit logging stay paired even if the setting
            // changes while the call runs.
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttribute");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttribute.getValue");
                }

                object result = null;
                // A wrapped object that lacks IDataAttribute fails here, before any conversion to
                // a COM pointer is attempted.
                if (IDataAttributeRef != null) result = IDataAttributeRef.Value;
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeRef or IPMSDataAttributeRef");

                // Hands the value back as the COM interface the caller asked for with riid,
                // writing the resulting pointer into the out parameter.
                ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataAttributeValue);
            }
            catch (Exception ex)
            {
                // The converted exception is held rather than thrown so that the finally block can
                // record it in the exit log.
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttribute.getValue", exc);
                }
            }

            // Rethrown only after the exit log has been written; with no error the method returns
            // normally and the out value stands.
            if (exc != null)
                throw exc;


        }

        /// <summary>
        /// Same flow as getValue, but returns the attribute's Size as a plain int through the
        /// zero-preset out parameter.
        /// </summary>
        void IPMSDataAttribute.getSize(out int pSize)
        {
            pSize = 0;
            Exception exc = null;

            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttribute");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttribute.getSize");
                }

                if (IDataAttributeRef != null)
                {
                    pSize = IDataAttributeRef.Size;

                }
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeRef or IPMSDataAttributeRef");
            }
            catch (Exception ex)
            {
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttribute.getSize", exc);
                }
            }

            if (exc != null)
                throw exc;

        }

        /// <summary>
        /// Forwards NrOfElements, which the COM signature calls multiplicity; the value stays 0 if
        /// the call fails.
        /// </summary>
        void IPMSDataAttribute.getNrOfElements(out int pMultiplicity)
        {
            pMultiplicity = 0;
            Exception exc = null;

            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttribute");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttribute.getNrOfElements");
                }

                if (IDataAttributeRef != null)
                {
                    pMultiplicity = IDataAttributeRef.NrOfElements;

                }
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeRef or IPMSDataAttributeRef");
                 

            }
            catch (Exception ex)
            {
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttribute.getNrOfElements", exc);
                }
            }

            if (exc != null)
                throw exc;


        }


        /// <summary>
        /// Forwards the DICOMRepresentation value unchanged as an int.
        /// </summary>
        void IPMSDataAttribute.getDICOMRepresentation(out int pRepresentation)
        {
            pRepresentation = 0;
            Exception exc = null;

            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttribute");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttribute.getDICOMRepresentation");
                }

                if (IDataAttributeRef != null)
                {
                    pRepresentation = IDataAttributeRef.DICOMRepresentation;

                }
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeRef or IPMSDataAttributeRef");
         
            }
            catch (Exception ex)
            {
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttribute.getDICOMRepresentation", exc);
                }
            }

            if (exc != null)
                throw exc;

        }

        /// <summary>
        /// Same flow as getDICOMRepresentation, but reads the PMSRepresentation property instead.
        /// </summary>
        void IPMSDataAttribute.getPMSRepresentation(out int pRepresentation)
        {
            pRepresentation = 0;
            Exception exc = null;

            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttribute");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttribute.getPMSRepresentation");
                }

                if (IDataAttributeRef != null)
                {
                    pRepresentation = IDataAttributeRef.PMSRepresentation;

                }
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeRef or IPMSDataAttributeRef");

            }
            catch (Exception ex)
            {
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttribute.getPMSRepresentation", exc);
                }
            }

            if (exc != null)
                throw exc;


        }

        /// <summary>
        /// Returns the attribute's tag through the same zero-preset, log, forward and rethrow flow.
        /// </summary>
        void IPMSDataAttribute.getTag(out int pDataAttributeTag)
        {
            pDataAttributeTag = 0;
            Exception exc = null;

            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttribute");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttribute.getTag");
                }

                if (IDataAttributeRef != null)
                {
                    // Explicit cast to the int that the COM signature uses; init applies the
                    // matching cast to uint on the way in.
                    pDataAttributeTag = (int)IDataAttributeRef.Tag;

                }
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeRef or IPMSDataAttributeRef");
            }
            catch (Exception ex)
            {
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttribute.getTag", exc);
                }
            }

            if (exc != null)
                throw exc;


        }

        /// <summary>
        /// Copies the state of another COM data attribute into the wrapped one. The riid check runs
        /// first, so a caller passing a different interface id fails even when the inner object
        /// would accept the call.
        /// </summary>
        void IPMSDataAttribute.initFrom(ref Guid riid, System.IntPtr pIDataAttribute)
        {
            Exception exc = null;

            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttribute");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttribute.initFrom");
                }

                // Check interface version
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataAttributeGuid);

                // Obtains the .NET object behind the incoming COM pointer; if that object does not
                // implement IDataAttribute, the as cast passes null to InitFrom.
                object pureDotnet = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataAttribute, "CPMSDataAttribute");
                if (IDataAttributeRef != null) IDataAttributeRef.InitFrom(pureDotnet as IDataAttribute);
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeRef or IPMSDataAttributeRef");
           
            }
            catch (Exception ex)
            {
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttribute.initFrom", exc);
                }
            }

            if (exc != null)
                throw exc;


        }

        /// <summary>
        /// Initialises the wrapped attribute from a tag that arrives as a signed COM int.
        /// </summary>
        void IPMSDataAttribute.init(int dataAttributeTag)
        {
            Exception exc = null;

            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttribute");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttribute.init");
                }

                // The int is cast to uint, so in the default unchecked context a negative value
                // such as -1 arrives as 4294967295.
                if (IDataAttributeRef != null)
                    IDataAttributeRef.Init((uint)dataAttributeTag);
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeRef or IPMSDataAttributeRef");
  
            }
            catch (Exception ex)
            {
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttribute.init", exc);
                }
            }

            if (exc != null)
                throw exc;


        }
    }

}
