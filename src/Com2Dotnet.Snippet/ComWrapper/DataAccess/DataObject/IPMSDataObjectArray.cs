/*
 * Exposes an inner .NET object's IDataObjectArray implementation to COM callers through the
 * IPMSDataObjectArray interface, forwarding each call to it. Incoming COM pointers are wrapped as
 * .NET objects by PureDotnetWrapperFactory before they are stored. Outgoing elements are handed
 * back as COM pointers of the interface the caller names by riid, through
 * ComUtils.returnPureAsRequestedCOMInterface. Every method uses the same frame: optional entry
 * logging, the forwarded call, conversion of any exception by ComUtils.ParseException, exit
 * logging in finally, and only then a rethrow. When the inner object lacks IDataObjectArray, each
 * method raises a FailException naming the inner object's runtime type.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    internal class IPMSDataObjectArrayImpl : IPMSDataObjectArray
    {
        /// <summary>
        /// Set only in the constructor, so every interface view below is cast from the same object
        /// for the wrapper's lifetime.
        /// </summary>
        private object pureInnerObject;
        public IPMSDataObjectArrayImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Recast with as on every access, so it yields null instead of throwing when the inner
        /// object lacks IDataObjectArray; each method tests it before use.
        /// </summary>
        private IDataObjectArray IDataObjectArrayRef => this.pureInnerObject as IDataObjectArray;

        void IPMSDataObjectArray.setElementsRange(int beginIndex, int endIndex, int nrOfElements, ref System.Guid riid, System.IntPtr[] pIDataObjects)
        {
            // Declared outside the try so the finally block can reach it; it is still null if
            // Alloc itself throws.
            object[] passedArray = null;
            System.Exception retException = null;
            // Read once per call, so entry and exit logging are either both on or both off for a
            // given invocation.
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectArray");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectArray.setElementsRange");
                // Only the IPMSDataObject interface id is accepted for the incoming pointers, and
                // a mismatch ends the call before any buffer is borrowed.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                // Borrowed from a shared cache rather than allocated per call and given back in
                // finally; only the first nrOfElements slots are filled and read below.
                passedArray = ObjectArrayCacheLargeEnough.Cache.Alloc(nrOfElements);
                // Wraps the first nrOfElements COM pointers of pIDataObjects as .NET objects and
                // writes them into the borrowed buffer.
                PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIDataObjects, nrOfElements, "unknown", passedArray);

                //check compatibility in order to proceed
                if (IDataObjectArrayRef != null)
                {
                    // Sized exactly nrOfElements, so the inner SetElementsRange receives only the
                    // converted elements and never the rest of the cached buffer.
                    IDataObject[] AttributeValueArray = new IDataObject[nrOfElements];

                    UtilityConversion.GetDataObjectArray(passedArray, nrOfElements, AttributeValueArray);

                    // beginIndex and endIndex are passed through unchanged, and this wrapper does
                    // not check them against nrOfElements.
                    IDataObjectArrayRef.SetElementsRange(beginIndex, endIndex, AttributeValueArray);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectArrayRef or IPMSDataObjectArrayRef");
                }
            }
            catch (System.Exception e)
            {
                // The exception is converted here instead of being thrown at once, so the exit log
                // in finally can record it.
                retException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectArray.setElementsRange", retException);
                // Runs on success and on failure, so the borrowed buffer goes back to the cache on
                // every path.
                ObjectArrayCacheLargeEnough.Cache.Free(ref passedArray);
            }
            // Throwing after finally means the exit log and the buffer release both happen before
            // the caller sees the error.
            if (retException != null) throw retException;
        }

        void IPMSDataObjectArray.setElement(int index, ref System.Guid riid, System.IntPtr dataObject)
        {
            System.Exception retException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectArray");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectArray.setElement");
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                // A wrapper that is not an IDataObject becomes null through the as cast below, and
                // the inner array receives that null.
                object passedObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(dataObject, "unknown");

                //check compatibility in order to proceed
                if (IDataObjectArrayRef != null)
                {
                    IDataObjectArrayRef[index] = passedObject as IDataObject;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectArrayRef or IPMSDataObjectArrayRef");
                }
            }
            catch (System.Exception e)
            {
                retException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectArray.setElement", retException);
            }
            if (retException != null) throw retException;
        }

        void IPMSDataObjectArray.getElementsRange(int beginIndex, int endIndex, int nrOfElements, ref System.Guid riid, System.IntPtr[] pIDataObjects)
        {
            System.Exception retException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectArray");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectArray.getElementsRange");
                // Clears every output slot first, so any slot that receives no element stays zero
                // for the caller; all of them stay zero when the range comes back null.
                ComUtils.ZeroIntPtrArray(pIDataObjects);

                //check compatibility in order to proceed
                if (IDataObjectArrayRef != null)
                {
                    IDataObject[] AttributeValueArray = null;

                    AttributeValueArray = IDataObjectArrayRef.GetElementsRange(beginIndex, endIndex);

                    // Copies min(nrOfElements, returned length) entries. For nrOfElements 5 and a
                    // 3-element range, slots 0 to 2 get pointers and slots 3 and 4 stay zero; a
                    // 7-element range is cut at 5.
                    if (AttributeValueArray != null)
                        for (int i = 0, buildSize = System.Math.Min(nrOfElements, AttributeValueArray.Length); i < buildSize; i++)
                        {
                            System.IntPtr pIDataObject = System.IntPtr.Zero;
                            // Reads make no riid check, so each element is handed out as whatever
                            // interface the caller asks for.
                            ComUtils.returnPureAsRequestedCOMInterface(AttributeValueArray[i], riid, ref pIDataObject);
                            pIDataObjects[i] = pIDataObject;
                        }
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectArrayRef or IPMSDataObjectArrayRef");
                }
            }
            catch (System.Exception e)
            {
                retException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectArray.getElementsRange", retException);
            }
            if (retException != null) throw retException;
        }

        void IPMSDataObjectArray.getElement(int index, ref System.Guid riid, out System.IntPtr ppIDataObject)
        {
            // Zeroed before anything else so the out pointer has a defined value even when the
            // call fails.
            ppIDataObject = System.IntPtr.Zero;
            System.Exception retException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectArray");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectArray.getElement");
                object AttributeValue = null;
                //check compatibility in order to proceed
                if (IDataObjectArrayRef != null)
                {
                    AttributeValue = IDataObjectArrayRef[index];
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectArrayRef or IPMSDataObjectArrayRef");
                }
                // The else branch always throws, so reaching this line means AttributeValue was
                // read from the inner array.
                ComUtils.returnPureAsRequestedCOMInterface(AttributeValue, riid, ref ppIDataObject);
            }
            catch (System.Exception e)
            {
                retException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectArray.getElement", retException);
            }
            if (retException != null) throw retException;
        }

        void IPMSDataObjectArray.getCapacity(out int pLength)
        {
            // Stays 0 unless the inner Capacity is read successfully.
            pLength = 0;
            System.Exception retException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectArray");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectArray.getCapacity");

                //check compatibility in order to proceed
                if (IDataObjectArrayRef != null)
                {
                    pLength = this.IDataObjectArrayRef.Capacity;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectArrayRef or IPMSDataObjectArrayRef");
                }
            }
            catch (System.Exception e)
            {
                retException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectArray.getCapacity", retException);
            }
            if (retException != null) throw retException;
        }

        void IPMSDataObjectArray.init(int length)
        {
            System.Exception retException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectArray");
            try
            {
                if (entryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectArray.init");

                //check compatibility in order to proceed
                if (IDataObjectArrayRef != null)
                {
                    // The requested length is forwarded as given; its validation is left to the
                    // inner implementation.
                    this.IDataObjectArrayRef.Init(length);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectArrayRef or IPMSDataObjectArrayRef");
                }
            }
            catch (System.Exception e)
            {
                retException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectArray.init", retException);
            }
            if (retException != null) throw retException;
        }
    }
}
