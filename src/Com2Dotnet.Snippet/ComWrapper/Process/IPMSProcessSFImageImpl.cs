/*
 * Exposes a .NET single-frame image processor through the COM-facing IPMSProcessSFImage interface
 * by forwarding to the wrapped object's IProcessSFImage implementation. initSFProcessor wraps the
 * presentation state, the context cookie and the pointer array of images, turns the images into a
 * typed IDataObject array and passes them on. getNextSFImage and getSFPresentationState convert
 * the processor's results into the interface the caller requested. Every member logs entry and
 * exit when enabled, converts exceptions through Framework.ComUtils.ParseException and rethrows
 * them once the exit log is written.
 */
using System;
using Zentevik.EvvaVex.Public.Exceptions;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Process
{
	class IPMSProcessSFImageImpl : Ipms.Process.IPMSProcessSFImage
	{

#region private member variables
		//keep a reference if it is not owned by another object
		private object pureInnerObject;
#endregion

#region Construction and Destruction
		public IPMSProcessSFImageImpl
				(
				object passedObject
				)
		{
			// Kept without a type check; the IProcessSFImage test happens on each call in the
			// helper property, which yields null so the member can throw FailException.
			pureInnerObject = passedObject;
		}
#endregion

#region private helper functions
		private IProcessSFImage IProcessSFImageRef
		{
			get
			{
				return pureInnerObject as IProcessSFImage;
			}
		}
#endregion
#region IPMSProcessSFImage - Members
		void Ipms.Process.IPMSProcessSFImage.getNextSFImage(ref Guid riid, out System.IntPtr ppDataObject)
		{
			// Must be assigned on all paths as an out parameter; it stays IntPtr.Zero if the call
			// fails before the conversion helper fills it.
			ppDataObject = System.IntPtr.Zero;
			System.Exception exception = null;
			bool trackCallEntryExit = Framework.ComUtils.EntryExitLogging("IPMSProcessSFImage");
			try
			{
				if (trackCallEntryExit) Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSProcessSFImage.getNextSFImage");
				object ro = null;
				if (IProcessSFImageRef != null)
				{
					ro = IProcessSFImageRef.GetNextSFImage();
					// A missing image is reported as NotPresentException rather than returned as
					// an empty pointer.
					if (ro == null)
					{
						throw new NotPresentException();
					}
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IProcessSFImageRef or IPMSProcessSFImageRef");
				}
				Framework.ComUtils.returnPureAsRequestedCOMInterface(ro, riid, ref ppDataObject);
			}
			catch (System.Exception exc)
			{
				exception = Framework.ComUtils.ParseException(exc);
			}
			finally
			{
				if (trackCallEntryExit) Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSProcessSFImage.getNextSFImage", exception);
			}
			// Thrown after finally, so the exit log records the parsed exception first.
			if (exception != null) throw exception;
		}
		void Ipms.Process.IPMSProcessSFImage.getSFPresentationState(ref Guid riid, out System.IntPtr ppDataObject)
		{
			ppDataObject = System.IntPtr.Zero;
			System.Exception exception = null;
			bool trackCallEntryExit = Framework.ComUtils.EntryExitLogging("IPMSProcessSFImage");
			try
			{
				if (trackCallEntryExit) Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSProcessSFImage.getSFPresentationState");
				object ro = null;
				if (IProcessSFImageRef != null)
				{
					// A null presentation state goes to conversion as it is, with no
					// NotPresentException.
					ro = IProcessSFImageRef.SFPresentationState;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IProcessSFImageRef or IPMSProcessSFImageRef");
				}
				Framework.ComUtils.returnPureAsRequestedCOMInterface(ro, riid, ref ppDataObject);
			}
			catch (System.Exception exc)
			{
				exception = Framework.ComUtils.ParseException(exc);
			}
			finally
			{
				if (trackCallEntryExit) Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSProcessSFImage.getSFPresentationState", exception);
			}
			if (exception != null) throw exception;
		}
		void Ipms.Process.IPMSProcessSFImage.initSFProcessor(ref Guid riid1, System.IntPtr presentationStateIn, int nrOfImages,
			ref Guid riid2, System.IntPtr[]/* [in, size_is(nrOfImages)] */ imagesIn,
			ref Guid riid3, System.IntPtr contextCookie)
		{
			object[] imagesIntReturn = null;
			System.Exception exception = null;
			bool trackCallEntryExit = Framework.ComUtils.EntryExitLogging("IPMSProcessSFImage");
			object outer1 = null, outer3 = null;
			try
			{
				if (trackCallEntryExit) Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSProcessSFImage.initSFProcessor");
				// The three ids, for the presentation state, the image array and the context
				// cookie, are all checked against the data object GUID before any pointer is
				// wrapped.
				Framework.ComUtils.CheckGUIDAndThrowException(riid1, Framework.ComUtils.IPMSDataObjectGuid);
				Framework.ComUtils.CheckGUIDAndThrowException(riid2, Framework.ComUtils.IPMSDataObjectGuid);
				Framework.ComUtils.CheckGUIDAndThrowException(riid3, Framework.ComUtils.IPMSDataObjectGuid);
				//allocate the PMSDataObjects to pass to the Untouched interface
				imagesIntReturn = ObjectArrayCacheExactSize.Cache.Alloc(nrOfImages);
				//access the array data of the passed in array of intptrs
				//get an object reference to each item in the array and assign it the unknown object array
				Framework.PureDotnetWrapperFactory.GetPureDotnetWrappersFor (imagesIn, nrOfImages, "unknown", imagesIntReturn);

				// Here the image array has already been wrapped; this call wraps the two single
				// pointers into outer1 and outer3, and nrOfImages set both the pooled array size
				// and how many entries of imagesIn were read.
				Framework.PureDotnetWrapperFactory.GetPureDotnetWrappersFor
					(
					presentationStateIn, "CPMSDataObject", ref outer1,
					contextCookie, "CPMSDataObject", ref outer3
					);

				if (IProcessSFImageRef != null)
				{
					//create a stronlgly typed DataObject list and populate it by casting unknown objects into IPMSDataObjects
					Public.Interfaces.DataAccess.DataObject.IDataObject[] typedImagesIn = new Public.Interfaces.DataAccess.DataObject.IDataObject[nrOfImages];
					// typedImagesIn is a new array, separate from the pooled one, so releasing the
					// pooled array in finally leaves what InitSFProcessor received intact.
					Framework.UtilityConversion.GetDataObjectArray(imagesIntReturn, nrOfImages, typedImagesIn);

					// The 'as' casts give null for the presentation state or the cookie when its
					// wrapper lacks IDataObject.
					IProcessSFImageRef.InitSFProcessor(outer1 as Public.Interfaces.DataAccess.DataObject.IDataObject , typedImagesIn, outer3 as Public.Interfaces.DataAccess.DataObject.IDataObject);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IProcessSFImageRef or IPMSProcessSFImageRef");
				}

			}
			catch (System.Exception exc)
			{
				exception = Framework.ComUtils.ParseException(exc);
			}
			finally
			{
				if (trackCallEntryExit) Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSProcessSFImage.initSFProcessor", exception);
				// Runs whether or not the call failed; if a GUID check threw, imagesIntReturn is
				// still null here.
				ObjectArrayCacheExactSize.Cache.Free(ref imagesIntReturn);
			}

			// Thrown after finally, so the exit log and the array release happen first.
			if (exception != null) throw exception;
		}
#endregion
	};
}
