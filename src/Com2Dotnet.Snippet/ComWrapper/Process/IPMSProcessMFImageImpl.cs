/*
 * Exposes a .NET multi-frame image processor through the COM-facing IPMSProcessMFImage interface,
 * forwarding each call to the wrapped object's IProcessMFImage implementation. initMFProcessor
 * wraps the presentation state, the context cookie and the two pointer arrays of images and frames
 * into .NET objects. It converts both arrays into typed IDataObject arrays and passes everything
 * on. getNextFrame, getNextMFImage and getMFPresentationState return the processor's results
 * converted into the interface the caller requested. Each member logs entry and exit when enabled,
 * converts any exception through Framework.ComUtils.ParseException and rethrows it after the exit
 * log.
 */
using System;
using Zentevik.EvvaVex.Public.Exceptions;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Process
{
	class IPMSProcessMFImageImpl : Ipms.Process.IPMSProcessMFImage
	{
#region private member variables
		//keep a reference if it is not owned by another object
		private object pureInnerObject;
#endregion

#region Construction and Destruction
		public IPMSProcessMFImageImpl
				(
				object passedObject
				)
		{
			// Stored without a type check; every member re-tests it for IProcessMFImage through
			// the helper property and fails with FailException when it is missing.
			pureInnerObject = passedObject;
		}
#endregion

#region private helper functions
		private IProcessMFImage IProcessMFImageRef
		{
			get
			{
				return pureInnerObject as IProcessMFImage;
			}
		}
#endregion
#region IPMSProcessMFImage - Members
		void Ipms.Process.IPMSProcessMFImage.getNextFrame(ref Guid riid, out System.IntPtr ppDataObject)
		{
			// Assigned first because an out parameter needs a value on every path; it stays
			// IntPtr.Zero if anything fails before the conversion call.
			ppDataObject = System.IntPtr.Zero;
			System.Exception exception = null;
			bool trackCallEntryExit = Framework.ComUtils.EntryExitLogging("IPMSProcessMFImage");
			try
			{
				if (trackCallEntryExit) Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSProcessMFImage.getNextFrame");
				object ro = null;
				if (IProcessMFImageRef != null)
				{
					ro = IProcessMFImageRef.GetNextFrame();
					// A null frame reaches the caller as NotPresentException instead of being
					// passed on as an empty pointer.
					if (ro == null)
					{
						throw new NotPresentException();
					}
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IProcessMFImageRef or IPMSProcessMFImageRef");
				}
				// Reached only with a non-null result; the helper fills ppDataObject for the
				// interface named by riid.
				Framework.ComUtils.returnPureAsRequestedCOMInterface(ro, riid, ref ppDataObject);
			}
			catch (System.Exception exc)
			{
				exception = Framework.ComUtils.ParseException(exc);
			}
			finally
			{
				if (trackCallEntryExit) Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSProcessMFImage.getNextFrame", exception);
			}
			// Thrown after the finally block, so the exit log sees the parsed exception first.
			if (exception != null) throw exception;
		}
		void Ipms.Process.IPMSProcessMFImage.getNextMFImage(ref Guid riid, out System.IntPtr ppDataObject)
		{
			ppDataObject = System.IntPtr.Zero;
			System.Exception exception = null;
			bool trackCallEntryExit = Framework.ComUtils.EntryExitLogging("IPMSProcessMFImage");
			try
			{
				if (trackCallEntryExit) Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSProcessMFImage.getNextMFImage");
				object ro = null;
				if (IProcessMFImageRef != null)
				{
					// Same null rule as getNextFrame: a missing image becomes NotPresentException.
					ro = IProcessMFImageRef.GetNextMFImage();
					if (ro == null)
					{
						throw new NotPresentException();
					}
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IProcessMFImageRef or IPMSProcessMFImageRef");
				}
				Framework.ComUtils.returnPureAsRequestedCOMInterface(ro, riid, ref ppDataObject);
			}
			catch (System.Exception exc)
			{
				exception = Framework.ComUtils.ParseException(exc);
			}
			finally
			{
				if (trackCallEntryExit) Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSProcessMFImage.getNextMFImage", exception);
			}
			if (exception != null) throw exception;
		}
		void Ipms.Process.IPMSProcessMFImage.getMFPresentationState(ref Guid riid, out System.IntPtr ppDataObject)
		{
			ppDataObject = System.IntPtr.Zero;
			System.Exception exception = null;
			bool trackCallEntryExit = Framework.ComUtils.EntryExitLogging("IPMSProcessMFImage");
			try
			{
				if (trackCallEntryExit) Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSProcessMFImage.getMFPresentationState");
				object ro = null;
				if (IProcessMFImageRef != null)
				{
					// Unlike the two getters above, a null presentation state is not turned into
					// NotPresentException; it goes to the conversion helper as it is.
					ro = IProcessMFImageRef.MFPresentationState;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IProcessMFImageRef or IPMSProcessMFImageRef");
				}
				Framework.ComUtils.returnPureAsRequestedCOMInterface(ro, riid, ref ppDataObject);
			}
			catch (System.Exception exc)
			{
				exception = Framework.ComUtils.ParseException(exc);
			}
			finally
			{
				if (trackCallEntryExit) Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSProcessMFImage.getMFPresentationState", exception);
			}
			if (exception != null) throw exception;
		}
		void Ipms.Process.IPMSProcessMFImage.initMFProcessor(ref Guid riid1, System.IntPtr presentationStateIn, int nrOfImages,
			ref Guid riid2, System.IntPtr[]/* [in, size_is(nrOfImages)] */ imagesIn, int nrOfFrames,
			ref Guid riid3, System.IntPtr[]/* [in, size_is(nrOfFrames)] */ framesIn, ref Guid riid4,
			System.IntPtr contextCookie)
		{
			object[] imagesIntReturn = null;
			object[] framesIntReturn = null;
			System.Exception exception = null;
			bool trackCallEntryExit = Framework.ComUtils.EntryExitLogging("IPMSProcessMFImage");
			object outer1 = null, outer3 = null;
			try
			{
				if (trackCallEntryExit) Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSProcessMFImage.initMFProcessor");
				// Four interface ids are checked against the data object GUID before anything is
				// wrapped: one for the presentation state, one for each array and one for the
				// context cookie.
				Framework.ComUtils.CheckGUIDAndThrowException(riid1, Framework.ComUtils.IPMSDataObjectGuid);
				Framework.ComUtils.CheckGUIDAndThrowException(riid2, Framework.ComUtils.IPMSDataObjectGuid);
				Framework.ComUtils.CheckGUIDAndThrowException(riid3, Framework.ComUtils.IPMSDataObjectGuid);
				Framework.ComUtils.CheckGUIDAndThrowException(riid4, Framework.ComUtils.IPMSDataObjectGuid);

				// One call wraps both single pointers, the presentation state into outer1 and the
				// context cookie into outer3.
				Framework.PureDotnetWrapperFactory.GetPureDotnetWrappersFor
					(
					presentationStateIn, "CPMSDataObject", ref outer1,
					contextCookie, "CPMSDataObject", ref outer3
					);

				//allocate the PMSDataObjects to pass to the Untouched interface
				imagesIntReturn = ObjectArrayCacheExactSize.Cache.Alloc(nrOfImages);
				// Both pooled arrays are sized by the caller's counts, and those counts also set
				// how many entries of imagesIn and framesIn are read below; with nrOfImages 3 and
				// nrOfFrames 5 they hold 3 and 5 slots.
				framesIntReturn = ObjectArrayCacheExactSize.Cache.Alloc(nrOfFrames);

				//access the array data of the passed in array of intptrs
				//get an object reference to each item in the array and assign it the unknown object array
				Framework.PureDotnetWrapperFactory.GetPureDotnetWrappersFor (imagesIn, nrOfImages, "unknown", imagesIntReturn);
				Framework.PureDotnetWrapperFactory.GetPureDotnetWrappersFor (framesIn, nrOfFrames, "unknown", framesIntReturn);

				if (IProcessMFImageRef != null)
				{
					//create a stronlgly typed DataObject list and populate it by casting unknown objects into IPMSDataObjects
					Public.Interfaces.DataAccess.DataObject.IDataObject[] typedImagesIn = new Public.Interfaces.DataAccess.DataObject.IDataObject[nrOfImages];
					// typedImagesIn and typedFramesIn are new arrays, not pooled ones, so
					// releasing the pooled arrays in finally leaves what InitMFProcessor received
					// untouched; this call fills the typed array from the untyped wrappers for
					// nrOfImages entries.
					Framework.UtilityConversion.GetDataObjectArray(imagesIntReturn, nrOfImages, typedImagesIn);

					Public.Interfaces.DataAccess.DataObject.IDataObject[] typedFramesIn = new Public.Interfaces.DataAccess.DataObject.IDataObject[nrOfFrames];
					Framework.UtilityConversion.GetDataObjectArray(framesIntReturn, nrOfFrames, typedFramesIn);
					// The 'as' casts pass null for the presentation state or the cookie when its
					// wrapper does not implement IDataObject.
					IProcessMFImageRef.InitMFProcessor(outer1 as Public.Interfaces.DataAccess.DataObject.IDataObject, typedImagesIn, typedFramesIn, outer3 as Public.Interfaces.DataAccess.DataObject.IDataObject);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IProcessMFImageRef or IPMSProcessMFImageRef");
				}

			}
			catch (System.Exception exc)
			{
				exception = Framework.ComUtils.ParseException(exc);
			}
			finally
			{
				if (trackCallEntryExit) Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSProcessMFImage.initMFProcessor", exception);
				// Runs on success and failure alike, so the pooled arrays are always handed back;
				// if a GUID check threw first, both variables are still null when passed here.
				ObjectArrayCacheExactSize.Cache.Free(ref imagesIntReturn);
				ObjectArrayCacheExactSize.Cache.Free(ref framesIntReturn);
			}

			// Thrown only after finally, so the exit log and the array release both happen before
			// the caller sees the error.
			if (exception != null) throw exception;

		}
#endregion
	};
}
