/*
 * Adapts a COM multi-frame image processor to IProcessMFImage. InitMFProcessor hands the COM side
 * a presentation state, arrays of images and frames, and a context cookie, all converted to
 * IPMSDataObject pointers. GetNextFrame and GetNextMFImage then pull results one at a time, and
 * MFPresentationState reads the presentation state back. Pointer arrays for the init call come
 * from a shared IntPtr array cache and are zeroed, filled, released and returned to it within the
 * call. The two getters treat a NotPresentException as the end of input and return null instead of
 * throwing; other errors are translated by ComUtils.ParseException and rethrown after logging and
 * release.
 */
using System.Runtime.InteropServices;																			// for COM objects and methods
using System;																									// for basic	types
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;															// for IProcessMFImage
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;													// IDataObjectAccess	
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;														// for IntPtrArrayCacheLargeEnough
using Zentevik.EvvaVex.Public.Exceptions;																		// NotPresentException
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Process;														// ipms external C# for interface
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;														// ipms external C# framework

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Miscellaneous
{

 internal class IProcessMFImageImpl :  IProcessMFImage
 {
        private object comExternObject;

	public IProcessMFImageImpl(object passedObject)
	{
		comExternObject = passedObject;
	}

	// with prefix to explicitly mention that this interface is  non public.
	private IPMSProcessMFImage IPMSProcessMFImageRef
	{
		get { return comExternObject as IPMSProcessMFImage ; }
	}


            /// <summary>
            /// Returns the next frame as a .NET data object, or null when the translated exception
            /// is a NotPresentException, so a caller can loop until it gets null.
            /// </summary>
            IDataObject IProcessMFImage.GetNextFrame()
            {



                Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject returnValue = null;

                IntPtr newFrame = IntPtr.Zero;

                Exception threadFunctionExceptionSentBack = null;
            
                bool _enableLogging = ComUtils.EntryExitLogging("IProcessMFImage");
                try
                {
                    if (_enableLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IProcessMFImage.GetNextFrame");
                    // Call with COM pointers
                    IPMSProcessMFImageRef.getNextFrame(ref ComUtils.IPMSDataObjectGuid, out newFrame);
                    // If getNextFrame throws, this line is skipped and returnValue stays null,
                    // which is what the swallowed NotPresentException case returns.
                    returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(newFrame, "CPMSDataObject") as IDataObject;
                }
                catch (Exception ex)
                {

                    threadFunctionExceptionSentBack = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (_enableLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IProcessMFImage.GetNextFrame", threadFunctionExceptionSentBack);
                    // Released before the filter below decides whether to throw, so the pointer is
                    // freed whether the exception is swallowed or rethrown.
                    ComUtils.Release(newFrame);
                }

                // propagate the exception (if any) to .NET
                if (threadFunctionExceptionSentBack != null && (!(threadFunctionExceptionSentBack is NotPresentException))) throw threadFunctionExceptionSentBack;

                // Reached on success or when the only error was a NotPresentException. In the
                // second case the exit log still records the exception, although the caller sees
                // no throw.
                return returnValue;


            }


            /// <summary>
            /// Same end-of-input handling as GetNextFrame, applied to whole multi-frame images.
            /// </summary>
            IDataObject IProcessMFImage.GetNextMFImage()
            {




                Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject returnValue = null;

                IntPtr newMFImage = IntPtr.Zero;

                Exception threadFunctionExceptionSentBack = null;

                bool _enableLogging = ComUtils.EntryExitLogging("IProcessMFImage");
                try
                {
                    if (_enableLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IProcessMFImage.GetNextMFImage");
                    // Call with COM pointers
                    IPMSProcessMFImageRef.getNextMFImage(ref ComUtils.IPMSDataObjectGuid, out newMFImage);
                    returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(newMFImage, "CPMSDataObject") as IDataObject;
                }
                catch (Exception ex)
                {

                    threadFunctionExceptionSentBack = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (_enableLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IProcessMFImage.GetNextMFImage", threadFunctionExceptionSentBack);
                    ComUtils.Release(newMFImage);
                }

                // propagate the exception (if any) to .NET
                if (threadFunctionExceptionSentBack != null && (!(threadFunctionExceptionSentBack is NotPresentException))) throw threadFunctionExceptionSentBack;

                // Null after a NotPresentException; otherwise the wrapped image, or null if the
                // 'as' cast failed.
                return returnValue;


            }
            /// <summary>
            /// Four data-object inputs go to one COM call; a null array is accepted and sent with a
            /// count of 0.
            /// </summary>
            void IProcessMFImage.InitMFProcessor(IDataObject presentationStateIn, IDataObject[] imagesIn, IDataObject[] framesIn, IDataObject contextCookie)

            {


                IntPtr _presentationStateIn = IntPtr.Zero;
                // For example, imagesIn with 3 elements gives 3, and a null imagesIn gives 0. This
                // count, not the cached array's length, is what the COM call receives.
                Int32 imagesIn__num = (imagesIn != null) ? imagesIn.Length : 0;
                // Taken from a shared cache rather than allocated per call; it goes back via Free
                // in finally.
                IntPtr[] _imagesIn = IntPtrArrayCacheLargeEnough.Cache.Alloc(imagesIn__num);

                // Zeroed before any conversion can throw, so every slot ReleaseArray later walks
                // holds either IntPtr.Zero or a pointer produced by this call.
                ComUtils.ZeroIntPtrArray(_imagesIn);

                Int32 framesIn__num = (framesIn != null) ? framesIn.Length : 0;

                IntPtr[] _framesIn = IntPtrArrayCacheLargeEnough.Cache.Alloc(framesIn__num);
                ComUtils.ZeroIntPtrArray(_framesIn);

                IntPtr _contextCookie = IntPtr.Zero;

                Exception threadFunctionExceptionSentBack = null;
                bool _enableLogging = ComUtils.EntryExitLogging("IProcessMFImage");
                try
                {
                    if (_enableLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IProcessMFImage.InitMFProcessor");
                    // convert parameters into COM pointers
                    ComUtils.returnPureAsRequestedCOMInterface(presentationStateIn, ComUtils.IPMSDataObjectGuid, ref _presentationStateIn);
                    // Fills _imagesIn from imagesIn, requesting the same IPMSDataObjectGuid for
                    // every element.
                    ComUtils.ReturnPureAsRequestedCOMInterfaces(imagesIn, ComUtils.IPMSDataObjectGuid, _imagesIn);
                    ComUtils.ReturnPureAsRequestedCOMInterfaces(framesIn, ComUtils.IPMSDataObjectGuid, _framesIn);
                    // Converted last; if an earlier conversion throws, _contextCookie stays
                    // IntPtr.Zero and the COM call is skipped.
                    ComUtils.returnPureAsRequestedCOMInterface(contextCookie, ComUtils.IPMSDataObjectGuid, ref _contextCookie);
                    // Call with COM pointers
                    IPMSProcessMFImageRef.initMFProcessor(ref ComUtils.IPMSDataObjectGuid, _presentationStateIn, imagesIn__num,
                       ref ComUtils.IPMSDataObjectGuid, _imagesIn, framesIn__num, ref ComUtils.IPMSDataObjectGuid, _framesIn, ref ComUtils.IPMSDataObjectGuid,
                       _contextCookie);
                }
                catch (Exception ex)
                {
                    threadFunctionExceptionSentBack = ComUtils.ParseException(ex);

                }
                finally
                {
                    if (_enableLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IProcessMFImage.InitMFProcessor", threadFunctionExceptionSentBack);
                    // Single pointers are released first; then each array's pointers are released
                    // before that array goes back to the cache.
                    ComUtils.Release(_contextCookie);
                    ComUtils.Release(_presentationStateIn);
                    ComUtils.ReleaseArray(_framesIn);
                    // Free takes the array by ref and returns it to the shared cache, so the
                    // ReleaseArray above must run first, while its slots still hold this call's
                    // pointers.
                    IntPtrArrayCacheLargeEnough.Cache.Free(ref _framesIn);
                    ComUtils.ReleaseArray(_imagesIn);
                    IntPtrArrayCacheLargeEnough.Cache.Free(ref _imagesIn);
                }

                // propagate the exception (if any) to .NET
                if (threadFunctionExceptionSentBack != null) throw threadFunctionExceptionSentBack;


            }


            /// <summary>
            /// Read-only: there is no setter, so a presentation state can only be given through
            /// InitMFProcessor.
            /// </summary>
            IDataObject IProcessMFImage.MFPresentationState
            {
                get
                {


                    Exception threadFunctionExceptionSentBack = null;
                    Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject returnValue = null;

                    IntPtr presentationState = IntPtr.Zero;

                    bool _enableLogging = ComUtils.EntryExitLogging("IProcessMFImage");
                    try
                    {
                        if (_enableLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IProcessMFImage.MFPresentationState");
                        // Call with COM pointers
                        IPMSProcessMFImageRef.getMFPresentationState(ref ComUtils.IPMSDataObjectGuid, out presentationState);
                        // Unlike the frame getters, this getter rethrows a NotPresentException
                        // like any other error.
                        returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(presentationState, "CPMSDataObject") as Public.Interfaces.DataAccess.DataObject.IDataObject;

                    }
                    catch (Exception ex)
                    {
                        threadFunctionExceptionSentBack = ComUtils.ParseException(ex);

                    }
                    finally
                    {
                        if (_enableLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IProcessMFImage.MFPresentationState", threadFunctionExceptionSentBack);
                        ComUtils.Release(presentationState);
                    }

                    // propagate the exception (if any) to .NET
                    if (threadFunctionExceptionSentBack != null) throw threadFunctionExceptionSentBack;


                    return returnValue;

                }
            }
        }
}
