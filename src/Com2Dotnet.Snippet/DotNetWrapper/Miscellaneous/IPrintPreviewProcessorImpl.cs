/*
 * Adapts a COM print-preview processor to IPrintPreviewProcessor. Initialize passes the available
 * width, height and a parameter data object to the COM side, NumberOfPages reads a page count, and
 * RenderPage asks for one page and returns it wrapped as a .NET data object. Data objects cross as
 * IPMSDataObject interface pointers converted by ComUtils and released in finally. Every member
 * logs under the key "IPrintPreviewProcessor" and rethrows the translated exception only after
 * logging and release. The wrapper keeps no state beyond the COM object and does not check the
 * order of calls.
 */
using System.Runtime.InteropServices;																			// for COM objects and methods
using System;																									// for basic	types
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;															// for IPrintPreviewProcessor
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;													// IDataObjectAccess	
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Process;														// ipms external C# for interface
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;															// ipms external C# framework

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Miscellaneous
{

 internal class IPrintPreviewProcessorImpl :  IPrintPreviewProcessor
 {
        private object comExternObject;

	public IPrintPreviewProcessorImpl(object passedObject)
	{
		comExternObject = passedObject;
	}

	// with prefix to explicitly mention that this interface is  non public.
	private IPMSPrintPreviewProcessor IPMSPrintPreviewProcessorRef
	{
		get { return comExternObject as IPMSPrintPreviewProcessor ; }
	}


            /// <summary>
            /// pageNumber is passed to the COM side unchanged, with no range check against
            /// NumberOfPages. An out-of-range number therefore reaches the COM object, and any
            /// failure comes back as a translated exception.
            /// </summary>
            IDataObject IPrintPreviewProcessor.RenderPage(int pageNumber)
            {



                Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject returnValue = null;

                IntPtr outPars = IntPtr.Zero;

                Exception threadFunctionExceptionSentBack = null;

                bool _enableLogging = ComUtils.EntryExitLogging("IPrintPreviewProcessor");
                try
                {
                    if (_enableLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPrintPreviewProcessor.RenderPage");
                    // Call with COM pointers
                    IPMSPrintPreviewProcessorRef.renderPage(pageNumber, ref ComUtils.IPMSDataObjectGuid, out outPars);
                    // Wrapping happens before finally releases outPars; if the factory result is
                    // not an IDataObject, the method returns null.
                    returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(outPars, "CPMSDataObject") as IDataObject;

                }
                catch (Exception ex)
                {
                    threadFunctionExceptionSentBack = ComUtils.ParseException(ex);

                }
                finally
                {
                    if (_enableLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPrintPreviewProcessor.RenderPage", threadFunctionExceptionSentBack);
                    ComUtils.Release(outPars);
                }

                // propagate the exception (if any) to .NET
                if (threadFunctionExceptionSentBack != null) throw threadFunctionExceptionSentBack;


                return returnValue;

            }
            /// <summary>
            /// The width and height go to the COM side as plain ints. Only inPars needs conversion
            /// to a pointer, and that pointer is released in finally.
            /// </summary>
            void IPrintPreviewProcessor.Initialize(int availableWidth, int availableHeight, IDataObject inPars)
            {



                IntPtr pars = IntPtr.Zero;
                Exception threadFunctionExceptionSentBack = null;

                bool _enableLogging = ComUtils.EntryExitLogging("IPrintPreviewProcessor");
                try
                {
                    if (_enableLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPrintPreviewProcessor.Initialize");
                    // convert parameters into COM pointers
                    ComUtils.returnPureAsRequestedCOMInterface(inPars, ComUtils.IPMSDataObjectGuid, ref pars);
                    // Call with COM pointers
                    IPMSPrintPreviewProcessorRef.initialize(availableWidth, availableHeight, ref ComUtils.IPMSDataObjectGuid, pars);
                }
                catch (Exception ex)
                {
                    threadFunctionExceptionSentBack = ComUtils.ParseException(ex);

                }
                finally
                {
                    if (_enableLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPrintPreviewProcessor.Initialize", threadFunctionExceptionSentBack);
                    // Runs even if conversion failed, in which case pars is still IntPtr.Zero.
                    ComUtils.Release(pars);
                }

                // propagate the exception (if any) to .NET
                if (threadFunctionExceptionSentBack != null) throw threadFunctionExceptionSentBack;


            }


            /// <summary>
            /// Returns a plain int, so no pointer is involved and finally only writes the exit log.
            /// </summary>
            int IPrintPreviewProcessor.NumberOfPages
            {
                get
                {




                    Exception threadFunctionExceptionSentBack = null;
                    int pagecount = 0;
                    bool _enableLogging = ComUtils.EntryExitLogging("IPrintPreviewProcessor");
                    try
                    {
                        if (_enableLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPrintPreviewProcessor.NumberOfPages");
                        IPMSPrintPreviewProcessorRef.getNumberOfPages(out pagecount);
                    }
                    catch (Exception ex)
                    {
                        threadFunctionExceptionSentBack = ComUtils.ParseException(ex);

                    }
                    finally
                    {
                        if (_enableLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPrintPreviewProcessor.NumberOfPages", threadFunctionExceptionSentBack);
                    }

                    // propagate the exception (if any) to .NET
                    if (threadFunctionExceptionSentBack != null) throw threadFunctionExceptionSentBack;

                    // Reached only when the COM call succeeded, so the initial 0 is never returned
                    // on failure; a 0 here is the count the COM side reported.
                    return pagecount;


                }
            }
        }
}
