/*
 * Adapters that expose .NET objects through the COM-style IPMS interfaces: ROID-to-file-name
 * conversion, DICOM tag extraction, enumeration, ordered collections, sequential streams and
 * viewer initialization. Each adapter stores an untyped inner object and casts it on every call to
 * the .NET interface it forwards to. All methods follow one shape: check once whether logging is
 * on, log entry, forward the call, turn any exception into the one to rethrow with
 * ComUtils.ParseException, log exit with that exception in finally, and rethrow only after
 * finally. Incoming COM pointers become .NET objects through PureDotnetWrapperFactory, and results
 * go back out through ComUtils.returnPureAsRequestedCOMInterface. Only the enumerator adapter
 * keeps state between calls: its first access moves the enumerator onto the first element.
 */
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Utilities
{
    using System;
    using System.IO;
    using System.Collections;

    using Ipms.Utilities;
    using Interfaces.Dicom;
    using Framework;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Interfaces.DataAccess.Repository;
    using Interfaces.Utilities.IO;
    using Zentevik.EvvaVex.Private.Base.Utilities.IO;

    /// <summary>
    /// Forwards IPMSDICOMROIDToFileName calls to an inner IDICOMROIDToFileName; the constructor
    /// does no type check, so an unsuitable inner object is only detected when a method is called.
    /// </summary>
    internal class IPMSDICOMROIDToFileNameImpl : IPMSDICOMROIDToFileName
    {
        /// <summary>
        /// Kept as object so any object can be wrapped; each call recasts it, so the wrapper never
        /// caches a typed reference.
        /// </summary>
        private object pureInnerObject;

        public IPMSDICOMROIDToFileNameImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// Yields null rather than throwing when the inner object lacks the interface; the method
        /// tests for null and raises FailException itself.
        /// </summary>
        private IDICOMROIDToFileName IDICOMROIDToFileNameRef
        {
            get { return pureInnerObject as IDICOMROIDToFileName; }
        }

        #region IPMSDICOMROIDToFileName Members

        /// <summary>
        /// Converts the whole ROIDs array to file names and copies as many as fit into the caller's
        /// pBuffer; nrROIDs is not read. pMaxNrElements gives the total number of names and
        /// pActualNrElements the number copied, so a caller with a small buffer learns the size it
        /// needs. Example: 5 names, nrOfElements 3, non-null pBuffer gives copyCount 3,
        /// pMaxNrElements 5 and pActualNrElements 3.
        /// </summary>
        void IPMSDICOMROIDToFileName.convertROIDToFileName(int nrROIDs, string[] ROIDs, int nrOfElements, string[] pBuffer, out int pActualNrElements, out int pMaxNrElements)
        {
            // Out values are set before anything can throw, so a failed call still leaves them at
            // zero.
            pActualNrElements = 0;
            // We need to return the actual no of elements, 
            pMaxNrElements = 0; // if in case the pBuffer array size is < no of paths.
            // Holds the converted exception so that the exit log in finally can record it before
            // it is rethrown.
            Exception exceptionPassed = null;
            // Read once per call so the entry log and the exit log are either both written or both
            // skipped.
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSDICOMROIDToFileName");
            try
            {
                if (loggingRequired)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDICOMROIDToFileName.convertROIDToFileName");
                }
                IList filenameList = null;
                if (IDICOMROIDToFileNameRef != null)
                {
                    filenameList = IDICOMROIDToFileNameRef.ConvertROIDToFileName(ROIDs);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDICOMROIDToFileNameRef ");
                }

                pActualNrElements = 0;

                pActualNrElements = 0;
                // A null or empty result leaves both counts at zero and does not touch pBuffer.
                if ((filenameList != null) && (filenameList.Count > 0))
                {
                    // The list is copied into a string array first because Array.Copy below needs
                    // an array source.
                    string[] roidFilenames = new string[filenameList.Count];
                    filenameList.CopyTo(roidFilenames, 0);
                    // nrOfElements caps the copy, so the caller's stated capacity wins when there
                    // are more names than slots.
                    int copyCount = Math.Min(nrOfElements, roidFilenames.Length);
                    // Set to the full count even when fewer names are copied, so the caller can
                    // grow its buffer and call again.
                    pMaxNrElements = roidFilenames.Length;

                    // With a null pBuffer only pMaxNrElements is filled, which lets a caller ask
                    // for the size alone.
                    if (pBuffer != null)
                    {
                        Array.Copy(roidFilenames, pBuffer, copyCount);
                        pActualNrElements = copyCount;
                    }
                }
            }
            catch (Exception generalException)
            {
                // Every failure, including the FailException above, passes through ParseException;
                // the exception thrown to the caller is the converted one.
                exceptionPassed = ComUtils.ParseException(generalException);
            }
            finally
            {
                if (loggingRequired == true)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDICOMROIDToFileName.convertROIDToFileName", exceptionPassed);
                }
            }
            // Rethrowing here rather than inside catch makes sure the exit log is written before
            // the exception leaves the method.
            if (exceptionPassed != null)
            {
                throw exceptionPassed;
            }
        }

        #endregion
    }

    #region IPMSDICOMTagExtractor Definition

    /// <summary>
    /// Forwards IPMSDICOMTagExtractor calls to an inner IDICOMTagExtractor, converting the incoming
    /// stream pointer to a .NET Stream and the result back to a COM pointer.
    /// </summary>
    internal class IPMSDICOMTagExtractorImpl : IPMSDICOMTagExtractor
    {
        private object pureInnerObject;

        public IPMSDICOMTagExtractorImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        private IDICOMTagExtractor IDICOMTagExtractorRef
        {
            get { return pureInnerObject as IDICOMTagExtractor; }
        }

        #region IPMSDICOMTagExtractor Members

        /// <summary>
        /// riid1 names the interface of the incoming stream pointer and must be the
        /// IPMSSequentialStream id; riid2 names the interface under which the extracted data object
        /// is handed back. pBuffer is passed through unchanged; nrOfElements is not read.
        /// </summary>
        void IPMSDICOMTagExtractor.extractFromDICOM(ref Guid riid1, IntPtr pIPMSSequentialStream, int nrOfElements, uint[] pBuffer, ref Guid riid2, out IntPtr ppIDataObject)
        {
            ppIDataObject = IntPtr.Zero;
            Exception exceptionPassed = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSDICOMTagExtractor");
            try
            {
                if (loggingRequired)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDICOMTagExtractor.extractFromDICOM");
                }
                // Runs before the pointer is touched, so a stream offered under any other
                // interface id fails before any wrapping.
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSSequentialStreamGuid);

                /* Catch the wrapper either CPMSSequentialStream */
                object obj = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIPMSSequentialStream, "CPMSSequentialStream");
                // ExtractFromDICOM takes a Stream, so a wrapper that is only an IByteInputStream
                // is put behind a ByteInputStreamToStreamConverter first.
                if ((obj is Stream) != true)
                {
                    if (obj is IByteInputStream)
                    {
                        obj = new ByteInputStreamToStreamConverter(obj as IByteInputStream);
                    }
                }

                Object objData = null;
                if (IDICOMTagExtractorRef != null)
                {
                    // If the wrapper is neither a Stream nor an IByteInputStream, the as-cast
                    // yields null and null is what the extractor receives.
                    objData = IDICOMTagExtractorRef.ExtractFromDICOM(obj as Stream, pBuffer);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName +
                        " does not support interfaces IDICOMTagExtractorRef ");
                }

                // Converts the extracted object into a pointer of the interface named by riid2 and
                // writes it to ppIDataObject.
                ComUtils.returnPureAsRequestedCOMInterface(objData, riid2, ref ppIDataObject);
            }
            catch (Exception generalException)
            {
                exceptionPassed = ComUtils.ParseException(generalException);
            }
            finally
            {
                if (loggingRequired == true)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,
                        "IPMSDICOMTagExtractor.extractFromDICOM", exceptionPassed);
                }
            }
            if (exceptionPassed != null)
            {
                throw exceptionPassed;
            }
        }

        #endregion
    }

    #endregion
}
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Utilities
{
    using System;
    using System.IO;
    using System.Collections;

    using Ipms.Utilities;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Framework;

    /// <summary>
    /// Exposes an inner IEnumerator as IPMSEnumerator. Unlike a .NET enumerator, which starts
    /// before the first element, this adapter keeps the enumerator on the element that next will
    /// hand out first.
    /// </summary>
    internal class IPMSEnumeratorImpl : IPMSEnumerator
    {
        private object pureInnerObject;
        /// <summary>
        /// True until the first read of IEnumeratorRef; that read resets the enumerator and
        /// advances it once.
        /// </summary>
        private bool initFirstTime = true;

        public IPMSEnumeratorImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// Every member reaches the enumerator through this getter, so the first call of any
        /// member, even the null test in copy, performs the one-time positioning. The result of
        /// that first MoveNext is discarded, so an empty enumerator ends up past its end and next
        /// later finds no Current.
        /// </summary>
        private IEnumerator IEnumeratorRef
        {
            get
            {
                IEnumerator enumerator = pureInnerObject as IEnumerator;
                if ((initFirstTime == true) && (enumerator != null))
                {
                    // The first time, move to the first element.
                    initFirstTime = false;
                    enumerator.Reset();
                    enumerator.MoveNext();
                }
                return enumerator;
            }
        }

        #region IPMSEnumerator Members

        /// <summary>
        /// Only checks that the inner object is an IEnumerator; reading IEnumeratorRef here also
        /// triggers the first-time positioning.
        /// </summary>
        void IPMSEnumerator.copy(ref System.Guid riid, out System.IntPtr pIEnumerator)
        {
            pIEnumerator = IntPtr.Zero;
            Exception exceptionPassed = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSEnumerator");
            try
            {
                if (loggingRequired)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSEnumerator.copy");
                }
                if (IEnumeratorRef == null)
                {
                    throw new FailException(pureInnerObject.GetType().FullName +
                        " does not support interfaces IEnumeratorRef or IPMSEnumeratorRef");
                }
            }
            catch (Exception generalException)
            {
                exceptionPassed = ComUtils.ParseException(generalException);
            }
            finally
            {
                if (loggingRequired == true)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSEnumerator.copy", exceptionPassed);
                }
            }
            if (exceptionPassed != null)
            {
                throw exceptionPassed;
            }
        }

        void IPMSEnumerator.reset()
        {
            Exception exceptionPassed = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSEnumerator");
            try
            {
                if (loggingRequired)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSEnumerator.reset");
                }
                if (IEnumeratorRef != null)
                {
                    // Reset followed by MoveNext restores the same state as the first access:
                    // positioned on the first element rather than before it.
                    IEnumeratorRef.Reset();
                    IEnumeratorRef.MoveNext();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName +
                        " does not support interfaces IEnumeratorRef or IPMSEnumeratorRef");
                }
            }
            catch (Exception generalException)
            {
                exceptionPassed = ComUtils.ParseException(generalException);
            }
            finally
            {
                if (loggingRequired == true)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSEnumerator.reset", exceptionPassed);
                }
            }
            if (exceptionPassed != null)
            {
                throw exceptionPassed;
            }
        }

        void IPMSEnumerator.skip(int nrOfElements)
        {
            Exception exceptionPassed = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSEnumerator");
            try
            {
                if (loggingRequired)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSEnumerator.skip");
                }
                if (IEnumeratorRef != null)
                {
                    bool isSuccessful = true;
                    // The body is empty; the loop's increment clause does the advancing. Example
                    // with items A, B, C positioned on A and nrOfElements 2: MoveNext to B, then
                    // to C, then i reaches 2 and the loop stops on C. Zero or a negative count
                    // moves nothing, and the loop stops early once MoveNext returns false.
                    for (int i = 0; (i < nrOfElements) && (isSuccessful != false); isSuccessful = IEnumeratorRef.MoveNext(), i++)
                        ;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName +
                        " does not support interfaces IEnumeratorRef or IPMSEnumeratorRef");
                }
            }
            catch (Exception generalException)
            {
                exceptionPassed = ComUtils.ParseException(generalException);
            }
            finally
            {
                if (loggingRequired == true)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSEnumerator.skip", exceptionPassed);
                }
            }
            if (exceptionPassed != null)
            {
                throw exceptionPassed;
            }
        }

        /// <summary>
        /// Hands out up to nrOfElements items, starting with the current one, as COM pointers of
        /// interface riid in ppIUnknown; pActualMembers counts the slots filled.
        /// </summary>
        void IPMSEnumerator.next(int nrOfElements, ref System.Guid riid, IntPtr[] ppIUnknown, out int pActualMembers)
        {
            pActualMembers = 0;
            Exception exceptionPassed = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSEnumerator");
            try
            {
                if (loggingRequired)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSEnumerator.next");
                }
                // Clears the whole array first, so slots beyond pActualMembers hold IntPtr.Zero.
                ComUtils.ZeroIntPtrArray(ppIUnknown);

                bool isSuccessful = true;
                if (IEnumeratorRef != null)
                {
                    // Current is read in the body and MoveNext runs in the increment, which suits
                    // the positioned-on-current state. Example with items A, B, C on A and
                    // nrOfElements 5: A is emitted and the loop moves to B, then B and C are
                    // emitted; the move past C returns false and the loop ends with 3 members. A
                    // later call then breaks on Current and returns 0.
                    for (int i = 0; (i < nrOfElements) && (isSuccessful != false); isSuccessful = IEnumeratorRef.MoveNext(), i++)
                    {
                        IntPtr iUnknown = IntPtr.Zero;
                        object pureObject = null;
                        try
                        {
                            // For enumerators whose Current throws when not on an element, this is
                            // where an empty collection or an enumerator exhausted by an earlier
                            // call is detected.
                            pureObject = IEnumeratorRef.Current;
                        }
                        catch (InvalidOperationException)
                        {
                            /* If empty entry then Current will throw exception. Just return gracefully */
                            break;
                        }
                        ComUtils.returnPureAsRequestedCOMInterface(pureObject, riid, ref iUnknown);
                        // ppIUnknown needs at least as many slots as items handed out; a shorter
                        // array throws here, and the exception is converted like any other.
                        ppIUnknown[i] = iUnknown;
                        pActualMembers++;
                    }
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName +
                        " does not support interfaces IEnumeratorRef or IPMSEnumeratorRef");
                }
            }
            catch (Exception generalException)
            {
                exceptionPassed = ComUtils.ParseException(generalException);
            }
            finally
            {
                if (loggingRequired == true)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSEnumerator.next", exceptionPassed);
                }
            }
            if (exceptionPassed != null)
            {
                throw exceptionPassed;
            }
        }

        #endregion
    }
}
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Utilities
{
    using System;
    using System.IO;
    using System.Collections;

    using Ipms.Utilities;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Framework;

    /// <summary>
    /// Exposes an inner IList as IPMSOrderedCollection; the IList reference is taken afresh on
    /// every call.
    /// </summary>
    internal class IPMSOrderedCollectionImpl : IPMSOrderedCollection
    {
        private object pureInnerObject;

        public IPMSOrderedCollectionImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        private IList IOrderedCollectionRef
        {
            get { return pureInnerObject as IList; }
        }

        #region IPMSOrderedCollection Members

        /// <summary>
        /// Reports membership as 1 or 0. The pointer is first turned into a .NET wrapper, and
        /// IList.Contains then compares that wrapper with the stored items using the list's own
        /// equality.
        /// </summary>
        void IPMSOrderedCollection.contains(IntPtr pIUnknown, out int result)
        {
            result = 0;
            Exception exceptionPassed = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSOrderedCollection");
            try
            {
                if (loggingRequired)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSOrderedCollection.contains");
                }

                // The wrapper is created before the list check, so a bad pointer fails here even
                // when the inner object is not a list.
                object obj = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIUnknown, "unknown");

                if (IOrderedCollectionRef != null)
                {
                    result = IOrderedCollectionRef.Contains(obj) ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName +
                        " does not support interfaces IOrderedCollectionRef or IPMSOrderedCollectionRef");
                }
            }
            catch (Exception generalException)
            {
                exceptionPassed = ComUtils.ParseException(generalException);
            }
            finally
            {
                if (loggingRequired == true)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSOrderedCollection.contains", exceptionPassed);
                }
            }
            if (exceptionPassed != null)
            {
                throw exceptionPassed;
            }
        }

        /// <summary>
        /// Returns a new enumerator from the list as a COM pointer of interface riid; each call
        /// starts a separate enumeration.
        /// </summary>
        void IPMSOrderedCollection.getEnum(ref System.Guid riid, out System.IntPtr ppIEnum)
        {
            ppIEnum = IntPtr.Zero;
            Exception exceptionPassed = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSOrderedCollection");
            try
            {
                if (loggingRequired)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSOrderedCollection.getEnum");
                }
                Object obj = null;
                if (IOrderedCollectionRef != null)
                {
                    obj = IOrderedCollectionRef.GetEnumerator();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName +
                        " does not support interfaces IOrderedCollectionRef or IPMSOrderedCollectionRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(obj, riid, ref ppIEnum);
            }
            catch (Exception generalException)
            {
                exceptionPassed = ComUtils.ParseException(generalException);
            }
            finally
            {
                if (loggingRequired == true)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSOrderedCollection.getEnum", exceptionPassed);
                }
            }
            if (exceptionPassed != null)
            {
                throw exceptionPassed;
            }
        }

        /// <summary>
        /// Returns the list's Count; it stays 0 when the call fails.
        /// </summary>
        void IPMSOrderedCollection.getSize(out int nrOfElements)
        {
            nrOfElements = 0;
            Exception exceptionPassed = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSOrderedCollection");
            try
            {
                if (loggingRequired)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSOrderedCollection.getSize");
                }
                if (IOrderedCollectionRef != null)
                {
                    nrOfElements = IOrderedCollectionRef.Count;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName +
                        " does not support interfaces IOrderedCollectionRef or IPMSOrderedCollectionRef");
                }
            }
            catch (Exception generalException)
            {
                exceptionPassed = ComUtils.ParseException(generalException);
            }
            finally
            {
                if (loggingRequired == true)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSOrderedCollection.getSize", exceptionPassed);
                }
            }
            if (exceptionPassed != null)
            {
                throw exceptionPassed;
            }
        }

        /// <summary>
        /// Index i goes straight to the list's indexer, so an out-of-range index raises whatever
        /// the list throws, converted in the catch block.
        /// </summary>
        void IPMSOrderedCollection.get(int i, ref System.Guid riid, out System.IntPtr ppIUnknown)
        {
            ppIUnknown = IntPtr.Zero;
            Exception exceptionPassed = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSOrderedCollection");
            try
            {
                if (loggingRequired)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSOrderedCollection.get");
                }
                Object obj = null;
                if (IOrderedCollectionRef != null)
                {
                    obj = IOrderedCollectionRef[i];
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName +
                        " does not support interfaces IOrderedCollectionRef or IPMSOrderedCollectionRef");
                }
                // The element is converted into the interface named by riid and written to
                // ppIUnknown.
                ComUtils.returnPureAsRequestedCOMInterface(obj, riid, ref ppIUnknown);
            }
            catch (Exception generalException)
            {
                exceptionPassed = ComUtils.ParseException(generalException);
            }
            finally
            {
                if (loggingRequired == true)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSOrderedCollection.get", exceptionPassed);
                }
            }
            if (exceptionPassed != null)
            {
                throw exceptionPassed;
            }
        }

        #endregion
    }
}
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Utilities
{
    using System;
    using System.IO;
    using System.Collections;

    using Ipms.Utilities;
    using Framework;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Interfaces.Utilities.IO;

    /// <summary>
    /// Exposes an inner object as IPMSSequentialStream. It can wrap a .NET Stream, or an
    /// IByteInputStream for reading and an IByteOutputStream for writing. A Stream is tried first,
    /// so an object that is both a Stream and a byte stream is always driven as a Stream.
    /// </summary>
    internal class IPMSSequentialStreamImpl : IPMSSequentialStream
    {
        private object pureInnerObject;

        public IPMSSequentialStreamImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// Checked before the byte-stream casts in both read and write.
        /// </summary>
        private Stream ISequentialStreamRef
        {
            get { return pureInnerObject as Stream; }
        }

        private IByteInputStream IInputSequentialStreamRef
        {
            get { return pureInnerObject as IByteInputStream; }
        }

        private IByteOutputStream IOutputSequentialStreamRef
        {
            get { return pureInnerObject as IByteOutputStream; }
        }

        #region IPMSSequentialStream Members

        /// <summary>
        /// Writes cbSize bytes from the start of pBuffer. pcbWritten reports either all cbSize
        /// bytes or, on failure, zero, never a partial count.
        /// </summary>
        void IPMSSequentialStream.write(int cbSize, byte[] pBuffer, out int pcbWritten)
        {
            /* Now, by default write number of bytes written to the same as number of bytes requested. */
            pcbWritten = cbSize;
            Exception exceptionPassed = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSSequentialStream");
            try
            {
                if (loggingRequired)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSSequentialStream.write");
                }
                if (ISequentialStreamRef != null)
                {
                    ISequentialStreamRef.Write(pBuffer, 0, cbSize);
                }
                else if (IOutputSequentialStreamRef != null)
                {
                    // WriteBytes takes count, offset and buffer in that order, unlike
                    // Stream.Write, which takes buffer, offset and count.
                    IOutputSequentialStreamRef.WriteBytes(cbSize, 0, pBuffer);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName +
                        " does not support interfaces ISequentialStreamRef or IOutputSequentialStreamRef");
                }
            }
            catch (Exception generalException)
            {
                // Any failure resets the count so the caller does not assume the preset cbSize
                // bytes were written.
                pcbWritten = 0;
                exceptionPassed = ComUtils.ParseException(generalException);
            }
            finally
            {
                if (loggingRequired == true)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSSequentialStream.write", exceptionPassed);
                }
            }
            if (exceptionPassed != null)
            {
                throw exceptionPassed;
            }
        }

        /// <summary>
        /// Reads up to cbSize bytes into the start of pBuffer; pcbRead is whatever the chosen call
        /// returns, and it stays 0 when the call fails.
        /// </summary>
        void IPMSSequentialStream.read(int cbSize, byte[] pBuffer, out int pcbRead)
        {
            pcbRead = 0;
            Exception exceptionPassed = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSSequentialStream");
            try
            {
                if (loggingRequired)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSSequentialStream.read");
                }
                if (ISequentialStreamRef != null)
                {
                    // Stream.Read may return fewer bytes than requested, and 0 at the end of the
                    // stream, so pcbRead can be smaller than cbSize.
                    pcbRead = ISequentialStreamRef.Read(pBuffer, 0, cbSize);
                }
                else if (IInputSequentialStreamRef != null)
                {
                    pcbRead = IInputSequentialStreamRef.ReadBytesExact(cbSize, 0, pBuffer);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName +
                        " does not support interfaces ISequentialStreamRef or IInputSequentialStreamRef");
                }
            }
            catch (Exception generalException)
            {
                exceptionPassed = ComUtils.ParseException(generalException);
            }
            finally
            {
                if (loggingRequired == true)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSSequentialStream.read", exceptionPassed);
                }
            }
            if (exceptionPassed != null)
            {
                throw exceptionPassed;
            }
        }

        #endregion
    }
}
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Viewing.IPDC
{
    using System;
    using System.IO;
    using System.Collections;

    using Ipms.Viewing.IPDC;
    using Framework;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Zentevik.EvvaVex.Public.Interfaces.Viewing.IPDC;

    /// <summary>
    /// Exposes an inner IInitialize as IPMSInitialize for the viewing component. These members use
    /// IInitializeRef without a null test, so an inner object lacking IInitialize fails with the
    /// NullReferenceException converted in catch rather than with a FailException.
    /// </summary>
    internal class IPMSInitializeImpl : IPMSInitialize
    {
        private object pureInnerObject;

        public IPMSInitializeImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        private IInitialize IInitializeRef
        {
            get { return pureInnerObject as IInitialize; }
        }

        #region IPMSInitialize Members

        /// <summary>
        /// Despite its name, ppIResult is an incoming pointer: it must be offered under the
        /// IPMSDataObject id, is wrapped, and is stored as the control model. A wrapper that is not
        /// an IDataObject is stored as null.
        /// </summary>
        void IPMSInitialize.setControlModel(ref System.Guid resriid, System.IntPtr ppIResult)
        {
            Exception exceptionPassed = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSInitialize");
            try
            {
                if (loggingRequired)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInitialize.setControlModel");
                }
                // Rejects any interface id other than IPMSDataObject before the pointer is
                // wrapped.
                ComUtils.CheckGUIDAndThrowException(resriid, ComUtils.IPMSDataObjectGuid);
                /* Catch the wrapper CPMSDataObject */
                Object obj = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(ppIResult, "CPMSDataObject");
                IInitializeRef.ControlModel = obj as IDataObject;
            }
            catch (Exception generalException)
            {
                exceptionPassed = ComUtils.ParseException(generalException);
            }
            finally
            {
                if (loggingRequired == true)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInitialize.setControlModel", exceptionPassed);
                }
            }
            if (exceptionPassed != null)
            {
                throw exceptionPassed;
            }
        }

        /// <summary>
        /// Returns the current control model as a COM pointer, always converted under the
        /// IPMSDataObject interface id.
        /// </summary>
        void IPMSInitialize.getControlModel(ref System.Guid resriid, out System.IntPtr ppIResult)
        {
            ppIResult = IntPtr.Zero;
            Exception exceptionPassed = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSInitialize");
            try
            {
                if (loggingRequired)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInitialize.getControlModel");
                }
                Object obj = IInitializeRef.ControlModel;
                ComUtils.returnPureAsRequestedCOMInterface(obj, ComUtils.IPMSDataObjectGuid,
                        ref ppIResult);
            }
            catch (Exception generalException)
            {
                exceptionPassed = ComUtils.ParseException(generalException);
            }
            finally
            {
                if (loggingRequired == true)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInitialize.getControlModel", exceptionPassed);
                }
            }
            if (exceptionPassed != null)
            {
                throw exceptionPassed;
            }
        }

        /// <summary>
        /// Passes the name through unchanged to the inner object.
        /// </summary>
        void IPMSInitialize.setName(string name)
        {
            Exception exceptionPassed = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSInitialize");
            try
            {
                if (loggingRequired)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInitialize.setName");
                }
                IInitializeRef.Name = name;
            }
            catch (Exception generalException)
            {
                exceptionPassed = ComUtils.ParseException(generalException);
            }
            finally
            {
                if (loggingRequired == true)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInitialize.setName", exceptionPassed);
                }
            }
            if (exceptionPassed != null)
            {
                throw exceptionPassed;
            }
        }

        /// <summary>
        /// name starts as an empty string, so a failed call hands back "" rather than null.
        /// </summary>
        void IPMSInitialize.getName(out string name)
        {
            name = "";
            Exception exceptionPassed = null;
            bool loggingRequired = ComUtils.EntryExitLogging("IPMSInitialize");
            try
            {
                if (loggingRequired)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInitialize.getName");
                }
                name = IInitializeRef.Name;
            }
            catch (Exception generalException)
            {
                exceptionPassed = ComUtils.ParseException(generalException);
            }
            finally
            {
                if (loggingRequired == true)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInitialize.getName", exceptionPassed);
                }
            }
            if (exceptionPassed != null)
            {
                throw exceptionPassed;
            }
        }

        #endregion
    }
}
