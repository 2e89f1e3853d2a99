/*
 * Exposes a .NET print preview processor through the COM-facing IPMSPrintPreviewProcessor
 * interface by forwarding each call to the wrapped object's IPrintPreviewProcessor implementation.
 * initialize turns the caller's data object pointer into a .NET wrapper and passes it on with the
 * available width and height. renderPage turns the rendered page back into the interface pointer
 * the caller asked for, and getNumberOfPages returns the count directly. Every member has the same
 * shape: optional entry logging, the forwarded call, conversion of any exception through
 * Framework.ComUtils.ParseException, exit logging that sees that exception, then a rethrow.
 */
using System;
using Zentevik.EvvaVex.Public.Exceptions;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Process
{
	class IPMSPrintPreviewProcessorImpl: Ipms.Process.IPMSPrintPreviewProcessor
	{
#region private memnber variables
		//keep a reference if it is not owned by another object
		private object pureInnerObject;
#endregion
#region Construction and Destruction
		public IPMSPrintPreviewProcessorImpl
			(
			object passedObject
			)
		{
			// No type check happens here; whether the object implements IPrintPreviewProcessor is
			// only tested, through the helper property, when a member is called.
			pureInnerObject = passedObject;
		}
#endregion

#region private helper functions
		private IPrintPreviewProcessor IPrintPreviewProcessorRef
		{
			get
			{
				// The 'as' cast yields null instead of throwing when the object lacks the
				// interface, and each member turns that null into a FailException naming the
				// object's actual type.
				return pureInnerObject as IPrintPreviewProcessor;
			}
		}
#endregion
#region IPMSPrintPreviewProcessor - Members
		void Ipms.Process.IPMSPrintPreviewProcessor.renderPage(int pageNumber, ref Guid riid, out System.IntPtr ppDataObject)
		{
			// An out parameter must be assigned on every path; it stays IntPtr.Zero whenever the
			// call fails before the conversion helper below fills it.
			ppDataObject = System.IntPtr.Zero;
			System.Exception exception = null;
			// Read once per call, so entry and exit logging are either both written or both
			// skipped.
			bool trackCallEntryExit = Framework.ComUtils.EntryExitLogging("IPMSPrintPreviewProcessor");
			try
			{
				if (trackCallEntryExit) Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPrintPreviewProcessor.renderPage");

				object ro = null;
				if (IPrintPreviewProcessorRef != null)
				{
					ro = IPrintPreviewProcessorRef.RenderPage(pageNumber);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPrintPreviewProcessorRef or IPMSPrintPreviewProcessorRef");
				}
				// The page object from RenderPage is handed, with the caller's riid, to the helper
				// that fills ppDataObject by reference.
				Framework.ComUtils.returnPureAsRequestedCOMInterface(ro, riid, ref ppDataObject);
			}
			catch (System.Exception exc)
			{
				exception = Framework.ComUtils.ParseException(exc);
			}
			finally
			{
				if (trackCallEntryExit) Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPrintPreviewProcessor.renderPage", exception);
			}
			// Rethrown only after the finally block, so the exit log records the parsed exception
			// before it reaches the caller.
			if (exception != null) throw exception;
		}
		void Ipms.Process.IPMSPrintPreviewProcessor.getNumberOfPages(out int pNumberOfPages)
		{
			pNumberOfPages =  0;
			System.Exception exception = null;
			bool trackCallEntryExit = Framework.ComUtils.EntryExitLogging("IPMSPrintPreviewProcessor");
			try
			{
				if (trackCallEntryExit) Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPrintPreviewProcessor.getNumberOfPages");
				if (IPrintPreviewProcessorRef != null)
				{
					pNumberOfPages = IPrintPreviewProcessorRef.NumberOfPages;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPrintPreviewProcessorRef or IPMSPrintPreviewProcessorRef");
				}
			}
			catch (System.Exception exc)
			{
				exception = Framework.ComUtils.ParseException(exc);
			}
			finally
			{
				if (trackCallEntryExit) Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPrintPreviewProcessor.getNumberOfPages", exception);
			}
			if (exception != null) throw exception;
		}
		void Ipms.Process.IPMSPrintPreviewProcessor.initialize (int availableWidth, int availableHeight, ref Guid riid, System.IntPtr dataObject)
		{
			System.Exception exception = null;
			bool trackCallEntryExit = Framework.ComUtils.EntryExitLogging("IPMSPrintPreviewProcessor");
			try
			{
				if (trackCallEntryExit) Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPrintPreviewProcessor.initialize");
				// The interface id is checked against the data object GUID first, before the raw
				// pointer is wrapped.
				Framework.ComUtils.CheckGUIDAndThrowException(riid, Framework.ComUtils.IPMSDataObjectGuid);
				object outer = Framework.PureDotnetWrapperFactory.GetPureDotnetWrapperFor(dataObject, "CPMSDataObject");
				if (IPrintPreviewProcessorRef != null)
				{
					// Because of the 'as' cast, the processor receives null rather than an
					// exception if the wrapper does not implement IDataObject.
					IPrintPreviewProcessorRef.Initialize(availableWidth, availableHeight, outer as Public.Interfaces.DataAccess.DataObject.IDataObject);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPrintPreviewProcessorRef or IPMSPrintPreviewProcessorRef");
				}
			}
			catch (System.Exception exc)
			{
				exception = Framework.ComUtils.ParseException(exc);
			}
			finally
			{
				if (trackCallEntryExit) Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPrintPreviewProcessor.initialize", exception);
			}
			if (exception != null) throw exception;
		}
#endregion
	}
}
