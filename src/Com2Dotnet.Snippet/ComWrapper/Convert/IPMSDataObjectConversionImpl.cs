/*
 * Forwards COM convertDataObject calls to the inner object's IConversion. The input pointer is
 * checked against the data object id, unwrapped under CPMSDataObject and converted, and the
 * resulting .NET object is handed back as the COM interface named by riid2. Failures from any
 * step, including an inner object without IConversion, are converted with ComUtils.ParseException,
 * logged on exit and rethrown after the finally block.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

using Zentevik.EvvaVex.Public.Interfaces;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Convert;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Interfaces.Dicom;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Convert
{
    class IPMSDataObjectConversionImpl : IPMSDataObjectConversion
    {
        private object pureInnerObject;

        public IPMSDataObjectConversionImpl(Object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        private IConversion IConversionRef
        {
            get { return this.pureInnerObject as IConversion; }
        }

        void IPMSDataObjectConversion.convertDataObject(ref Guid riid1, IntPtr pDataObjectIn, ref Guid riid2, out IntPtr ppDataObjectOut)
        {
            // Set first so the out pointer is assigned on every path.
            ppDataObjectOut = IntPtr.Zero;
            Exception exceptionToThrow = null;
            bool loggingFlag = ComUtils.EntryExitLogging("IPMSDataObjectConversion");
            try
            {
                if (loggingFlag)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectConversion.convertDataObject");
                }

    
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
                object pureDataObjectIn = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pDataObjectIn, "CPMSDataObject");

                object pureDataObjectOut = null;
                if (null != IConversionRef)
                {
                    // An input wrapper that is not an IDataObject reaches Convert as null through
                    // the 'as' cast.
                    pureDataObjectOut = IConversionRef.Convert(pureDataObjectIn as IDataObject);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IConversionRef or IPMSConversionRef");
                }

                // riid2 is not checked against a fixed id; it only chooses which interface of the
                // converted object is written to ppDataObjectOut.
                ComUtils.returnPureAsRequestedCOMInterface(pureDataObjectOut, riid2, ref ppDataObjectOut);
            }
            catch (Exception e)
            {
                // Holding the converted exception lets the finally block log it before it is
                // rethrown.
                exceptionToThrow = ComUtils.ParseException(e);
            }
            finally
            {
                if (loggingFlag)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectConversion.convertDataObject", exceptionToThrow);
                }
            }
            if (null != exceptionToThrow)
            {
                throw exceptionToThrow;
            }
        }
    }
}
