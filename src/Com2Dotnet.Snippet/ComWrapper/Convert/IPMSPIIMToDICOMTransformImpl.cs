/*
 * Turns a data object plus a presentation state into an ordered collection for COM callers by
 * forwarding to the inner object's IPIIMToDICOMTransform. All three interface ids are checked
 * first, then both input pointers are unwrapped in one paired call under CPMSDataObject, and the
 * COM processing mode is recast to the .NET enum. The IList the transform returns is handed back
 * as the ordered collection interface named by riid3. Exceptions are converted, logged on exit and
 * rethrown.
 */
using System;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Convert;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

using Zentevik.EvvaVex.Private.Interfaces.Dicom;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Convert
{
    class IPMSPIIMToDICOMTransformImpl : IPMSPIIMToDICOMTransform
    {
        private object pureInnerObject;

        public IPMSPIIMToDICOMTransformImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        private IPIIMToDICOMTransform IPIIMToDICOMTransformRef
        {
            get { return this.pureInnerObject as IPIIMToDICOMTransform; }
        }

        void IPMSPIIMToDICOMTransform.transform(ref Guid riid1, IntPtr pDataObject, ref Guid riid2, IntPtr pPresentationStateToApply, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Convert.PMSPIIM2DICOMProcessingMode processingMode, ref Guid riid3, out IntPtr ppIOrderedCollection)
        {
            Exception exceptionToThrow = null;
            // Assigned up front so the out pointer has a value on every path.
            ppIOrderedCollection = IntPtr.Zero;
            bool loggingFlag = ComUtils.EntryExitLogging("IPMSPIIMToDICOMTransform");
            try
            {
                if (loggingFlag)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPIIMToDICOMTransform.transform");
                }

                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSDataObjectGuid);
                ComUtils.CheckGUIDAndThrowException(riid3, ComUtils.IPMSOrderedCollectionGuid);
                object pureDataObject = null, purePresentationStateToApply = null;
                // Each pointer is paired with its class name and the ref variable that receives
                // its wrapper.
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(
                    pDataObject, "CPMSDataObject", ref pureDataObject,
                    pPresentationStateToApply, "CPMSDataObject", ref purePresentationStateToApply);

                Zentevik.EvvaVex.Private.Interfaces.Dicom.PIIM2DICOMProcessingMode pureProcessingMode;
                // The cast keeps the numeric value, so the two processing-mode enums must use the
                // same numbers for the same modes; a value with no match passes through as an
                // unnamed enum value.
                pureProcessingMode = (Zentevik.EvvaVex.Private.Interfaces.Dicom.PIIM2DICOMProcessingMode)processingMode;
                System.Collections.IList returnValue = null;
                if (null != IPIIMToDICOMTransformRef)
                {
                    // Either wrapper that is not an IDataObject reaches Transform as null through
                    // the 'as' casts.
                    returnValue = IPIIMToDICOMTransformRef.Transform(pureDataObject as IDataObject, purePresentationStateToApply as IDataObject, pureProcessingMode);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPIIMToDICOMTransformRef");
                }
                // riid3, checked above against the ordered collection id, picks the interface the
                // list is returned through.
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid3, ref ppIOrderedCollection);
            }
            catch (Exception e)
            {
                exceptionToThrow = ComUtils.ParseException(e);
            }
            finally
            {
                if (loggingFlag)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPIIMToDICOMTransform.transform", exceptionToThrow);
                }
            }
            if (null != exceptionToThrow)
            {
                throw exceptionToThrow;
            }
        }
    }
}
