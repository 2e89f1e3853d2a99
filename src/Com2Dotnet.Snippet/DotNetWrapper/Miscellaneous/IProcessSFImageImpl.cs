/*
 * Exposes a COM object that processes SF images through the .NET IProcessSFImage interface. On the
 * way in, IDataObject arguments become raw COM pointers; on the way out, returned pointers are
 * wrapped as IDataObject. Each member reads the logging flag once and logs entry. It then makes
 * the COM call and converts any exception with ComUtils.ParseException. In finally it logs exit
 * with that exception and releases its COM pointers, and only after that does it rethrow.
 * GetNextSFImage stands apart because it treats NotPresentException as the end of the images
 * rather than as an error.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Process;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Miscellaneous
{
    internal class IProcessSFImageImpl : IProcessSFImage
    {
        private System.Object comExternObject;

        public IProcessSFImageImpl(System.Object passedObject)
        {
            comExternObject = passedObject;
        }
        
        /// <summary>
        /// Uses 'as', so if the stored object does not implement IPMSProcessSFImage this yields
        /// null. Each call below then fails with a NullReferenceException inside its try block,
        /// which is parsed and rethrown like any COM error.
        /// </summary>
        private IPMSProcessSFImage IPMSProcessSFImageRef
        {
            get { return comExternObject as IPMSProcessSFImage; }
        }
        /// <summary>
        /// Returns the next image, or null once the COM side reports NotPresentException, so a
        /// caller can loop until it gets null. Any other failure is rethrown after logging and
        /// cleanup.
        /// </summary>
        IDataObject IProcessSFImage.GetNextSFImage() 
        {
            IDataObject theSFImage = null;

            IntPtr sfImageCom = IntPtr.Zero;
            Exception theException = null;
            // Read once per call so that entry and exit logging are either both written or both
            // skipped.
            bool doEntryExitLogging = ComUtils.EntryExitLogging( @"IProcessSFImage" );
            try
            {
                if(doEntryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, @"IProcessSFImage.GetNextSFImage" );
                }
                // Asks for the returned pointer as the interface identified by IPMSDataObjectGuid.
                IPMSProcessSFImageRef.getNextSFImage( ref ComUtils.IPMSDataObjectGuid, out sfImageCom );
                theSFImage = PureDotnetWrapperFactory.GetPureDotnetWrapperFor( sfImageCom, @"CPMSDataObject" ) as IDataObject;
// DO NOT PUT A FAILURE THROW HERE!!! getNextSFImage will throw a NotPresentException(empty) if there are no more images!!!
            }
            catch ( Exception e )
            {
                theException = ComUtils.ParseException(e);
            }
            finally
            {
                if(doEntryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, @"IProcessSFImage.GetNextSFImage", theException);
                }
                // The raw pointer is released after GetPureDotnetWrapperFor has used it, so only
                // the wrapper leaves this method.
                ComUtils.Release( sfImageCom );
            }
            if (theException != null)
            {
                // NotPresentException is swallowed here. theSFImage is still null in that case
                // because its assignment never completed, and that null is what the caller
                // receives as the end signal.
                if ( ((theException is NotPresentException) == false) )
                {
                    throw theException;
                }
            }
            return theSFImage;
        }
        
        /// <summary>
        /// imagesIn must not be null, because its Length is read before the try block. A null array
        /// therefore throws NullReferenceException without being logged or passed through
        /// ParseException.
        /// </summary>
        void IProcessSFImage.InitSFProcessor(IDataObject presentationStateIn, IDataObject[] imagesIn, IDataObject contextCookie) 
        {
            IntPtr comPresentationStateIn = IntPtr.Zero;
            IntPtr comContextCookie = IntPtr.Zero;
            int comImagesInLength = imagesIn.Length;
            
            // The pointer array comes from a shared cache and is handed back in finally. The
            // element count travels to COM separately as comImagesInLength.
            IntPtr[] comImagesIn = IntPtrArrayCacheLargeEnough.Cache.Alloc(comImagesInLength);
            // Zeroed first so any slot the conversion below does not fill, for example after a
            // failure part-way through, holds zero and no leftover pointer when ReleaseArray runs.
            ComUtils.ZeroIntPtrArray( comImagesIn );
            
            Exception theException = null;
            bool doEntryExitLogging = ComUtils.EntryExitLogging( @"IProcessSFImage" );
            try
            {
                if(doEntryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, @"IProcessSFImage.InitSFProcessor" );
                }
                
                ComUtils.returnPureAsRequestedCOMInterface( presentationStateIn, ComUtils.IPMSDataObjectGuid, ref comPresentationStateIn );

                ComUtils.returnPureAsRequestedCOMInterface( contextCookie, ComUtils.IPMSDataObjectGuid, ref comContextCookie );
                    
                ComUtils.ReturnPureAsRequestedCOMInterfaces(imagesIn, ComUtils.IPMSDataObjectGuid, comImagesIn ); 

                // Each pointer argument is preceded by the GUID naming its interface: one for the
                // presentation state, one for the image array with its count, and one for the
                // context cookie.
                IPMSProcessSFImageRef.initSFProcessor( 
                    ref ComUtils.IPMSDataObjectGuid, 
                    comPresentationStateIn, 
                    comImagesInLength,
                    ref ComUtils.IPMSDataObjectGuid, 
                    comImagesIn,
                    ref ComUtils.IPMSDataObjectGuid, 
                    comContextCookie );
            }
            catch ( Exception e )
            {
                theException = ComUtils.ParseException(e);
            }
            finally
            {
                if(doEntryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, @"IProcessSFImage.InitSFProcessor", theException);
                }
                ComUtils.Release( comContextCookie );
                ComUtils.Release( comPresentationStateIn );
                // The entries are released before Free returns the array to the cache, while the
                // array still belongs to this call.
                ComUtils.ReleaseArray( comImagesIn );
                IntPtrArrayCacheLargeEnough.Cache.Free( ref comImagesIn );
            }
            if (theException != null)
            {
                throw theException;
            }
        }

        /// <summary>
        /// Unlike GetNextSFImage, this getter does not tolerate NotPresentException: every failure
        /// is rethrown after logging and release.
        /// </summary>
        IDataObject IProcessSFImage.SFPresentationState
        {
            get 
            {
                Exception theException = null;
                IDataObject theDataObject = null;
                
                IntPtr theDataObjectCom = IntPtr.Zero;
                bool doEntryExitLogging = ComUtils.EntryExitLogging( @"IProcessSFImage" );
                try
                {
                    if(doEntryExitLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, @"IProcessSFImage.SFPresentationState" );
                    }
                    IPMSProcessSFImageRef.getSFPresentationState( ref ComUtils.IPMSDataObjectGuid, out theDataObjectCom );
                    theDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor( theDataObjectCom, @"CPMSDataObject" ) as IDataObject;
                }
                catch ( Exception e )
                {
                    theException = ComUtils.ParseException(e);
                }
                finally
                {
                    if(doEntryExitLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, @"IProcessSFImage.SFPresentationState", theException);
                    }
                    ComUtils.Release( theDataObjectCom );
                }
                if (theException != null)
                {
                    throw theException;
                }
                return theDataObject;
            }
        }

    }
}
