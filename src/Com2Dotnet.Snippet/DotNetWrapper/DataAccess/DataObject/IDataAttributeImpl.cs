/*
 * Exposes a COM data attribute as the managed IDataAttribute and forwards initialisation and
 * property reads to its IPMSDataAttribute view. Scalar getters pass an out parameter to the COM
 * call and return it only when no exception was caught. The two members that exchange objects
 * convert between managed wrappers and raw interface pointers through ComUtils and
 * PureDotnetWrapperFactory, and both hand the pointer to ComUtils.Release in finally. Every member
 * logs entry and exit under the "IDataAttribute" switch and rethrows the converted exception after
 * the exit log. Tag values cross the boundary as int and are cast to and from uint on each side.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using System;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    internal class IDataAttributeImpl : IDataAttribute
    {
        /// <summary>
        /// Kept as object; the IPMSDataAttributeRef cast is repeated on every access.
        /// </summary>
        private object comExternObject;

        public IDataAttributeImpl(object passedObject)
        {
            this.comExternObject = passedObject;
        }

        // get the correct ref from the external Com object
        private IPMSDataAttribute IPMSDataAttributeRef
        {
            get
            {
                // The cast is null when the object lacks IPMSDataAttribute, which makes the
                // following COM call throw a NullReferenceException inside the caller's try block.
                return comExternObject as IPMSDataAttribute;
            }
        }

        #region IDataAttribute Member

        /// <summary>
        /// The source attribute can be any managed IDataAttribute. The COM initFrom takes an
        /// interface pointer rather than a managed object, so the source is first turned into a
        /// pointer for the IPMSDataAttribute GUID.
        /// </summary>
        void IDataAttribute.InitFrom(IDataAttribute dataAttribute)
        {
            IntPtr comPtrValue = System.IntPtr.Zero;
            Exception externalException = null;

            bool EntryExitLoggingActive = ComUtils.EntryExitLogging("IDataAttribute");
            try
            {
                if (EntryExitLoggingActive)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttribute.InitFrom");

                // This step must run before initFrom so that comPtrValue holds the source pointer;
                // if it throws, initFrom is skipped and the pointer stays IntPtr.Zero for the
                // release below.
                ComUtils.returnPureAsRequestedCOMInterface((dataAttribute), ComUtils.IPMSDataAttributeGuid, ref comPtrValue);

                // The GUID passed here is the same one used for the conversion, so the pointer and
                // the declared interface match.
                IPMSDataAttributeRef.initFrom(ref ComUtils.IPMSDataAttributeGuid, comPtrValue);
            }
            catch (Exception ex)
            {
                externalException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (EntryExitLoggingActive)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttribute.InitFrom", externalException);

                // Runs on success and on failure alike, so the pointer obtained from
                // returnPureAsRequestedCOMInterface is handed back in every case.
                ComUtils.Release(comPtrValue);
            }

            // The rethrow comes after finally, so both the exit log and the release have already
            // happened.
            if (externalException != null)
            {
                throw externalException;
            }
        }

        void IDataAttribute.Init(uint tag)
        {
            Exception externalException = null;

            bool EntryExitLoggingActive = ComUtils.EntryExitLogging("IDataAttribute");
            try
            {
                if (EntryExitLoggingActive)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttribute.Init");

                // The unchecked cast keeps the bit pattern, so tag 0xFFFFFFFF is sent as -1 and
                // read back by Tag as 0xFFFFFFFF.
                IPMSDataAttributeRef.init((int)tag);
            }
            catch (Exception ex)
            {
                externalException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (EntryExitLoggingActive)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttribute.Init", externalException);
            }

            if (externalException != null)
            {
                throw externalException;
            }
        }

        uint IDataAttribute.Tag
        {
            get
            {
                Exception externalException = null;
                int value = 0;

                bool EntryExitLoggingActive = ComUtils.EntryExitLogging("IDataAttribute");
                try
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttribute.Tag");

                    IPMSDataAttributeRef.getTag(out value);
                }
                catch (Exception ex)
                {
                    externalException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttribute.Tag", externalException);
                }

                if (externalException != null)
                {
                    throw externalException;
                }

                // Reverses the cast made in Init; for example, -2147483648 from COM becomes
                // 2147483648.
                return (uint)value;
            }
        }

        int IDataAttribute.PMSRepresentation
        {
            get
            {
                Exception externalException = null;
                int value = 0;

                bool EntryExitLoggingActive = ComUtils.EntryExitLogging("IDataAttribute");
                try
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttribute.PMSRepresentation");

                    IPMSDataAttributeRef.getPMSRepresentation(out value);
                }
                catch (Exception ex)
                {
                    externalException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttribute.PMSRepresentation", externalException);
                }

                if (externalException != null)
                {
                    throw externalException;
                }

                return value;
            }
        }
        /// <summary>
        /// Follows the PMSRepresentation pattern; only the COM getter and the logged name differ.
        /// </summary>
        int IDataAttribute.DICOMRepresentation
        {
            get
            {
                int value = 0;
                Exception externalException = null;

                bool EntryExitLoggingActive = ComUtils.EntryExitLogging("IDataAttribute");
                try
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttribute.DICOMRepresentation");

                    IPMSDataAttributeRef.getDICOMRepresentation(out value);
                }
                catch (Exception ex)
                {
                    externalException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttribute.DICOMRepresentation", externalException);
                }

                if (externalException != null)
                {
                    throw externalException;
                }

                return value;
            }
        }

        int IDataAttribute.NrOfElements
        {
            get
            {
                Exception externalException = null;
                int value = 0;

                bool EntryExitLoggingActive = ComUtils.EntryExitLogging("IDataAttribute");
                try
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttribute.NrOfElements");

                    IPMSDataAttributeRef.getNrOfElements(out value);
                }
                catch (Exception ex)
                {
                    externalException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttribute.NrOfElements", externalException);
                }

                if (externalException != null)
                {
                    throw externalException;
                }

                return value;
            }
        }

        int IDataAttribute.Size
        {
            get
            {
                Exception externalException = null;
                int value = 0;

                bool EntryExitLoggingActive = ComUtils.EntryExitLogging("IDataAttribute");
                try
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttribute.Size");

                    IPMSDataAttributeRef.getSize(out value);
                }
                catch (Exception ex)
                {
                    externalException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttribute.Size", externalException);
                }

                if (externalException != null)
                {
                    throw externalException;
                }

                return value;
            }
        }

        /// <summary>
        /// The COM object returns a pointer for the IPMSDataAttributeValue GUID. That pointer is
        /// wrapped under the type name "unknown" and returned as IDataAttributeValue, and the as
        /// cast yields null if the wrapper is of another type.
        /// </summary>
        IDataAttributeValue IDataAttribute.Value
        {
            get
            {
                Exception externalException = null;
                IDataAttributeValue value = null;
                IntPtr comPtrValue = System.IntPtr.Zero;

                bool EntryExitLoggingActive = ComUtils.EntryExitLogging("IDataAttribute");
                try
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttribute.Value");

                    // The pointer is an out parameter, so it is written by getValue only when that
                    // call returns normally.
                    IPMSDataAttributeRef.getValue(ref ComUtils.IPMSDataAttributeValueGuid, out comPtrValue);

                    value = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(comPtrValue, "unknown") as IDataAttributeValue;
                }
                catch (Exception ex)
                {
                    externalException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (EntryExitLoggingActive)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttribute.Value", externalException);

                    // Released after wrapping, and also when getValue or the wrapping throws;
                    // comPtrValue is IntPtr.Zero if getValue failed before setting it.
                    ComUtils.Release(comPtrValue);
                }

                if (externalException != null)
                {
                    throw externalException;
                }

                return value;
            }
        }

        #endregion
    }
}
