/*
 * Presents a COM-side output-stream object as the .NET IDataObjectOutputStream interface, which
 * writes a data object to a Stream through three methods for plain, persistent and hierarchical
 * objects. Each method follows the same sequence: optional entry logging, conversion of the Stream
 * and the data object into interface pointers keyed by interface ids, one forwarded call on the
 * wrapped object, then exit logging and release of both pointers. Failures are caught, passed
 * through ComUtils.ParseException and thrown only after the finally block has logged and released.
 */
using System;
using System.IO;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
using Zentevik.EvvaVex.Private.Base.Utilities.IO;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;

using IPersistentDataObject = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IPersistentDataObject;
using IDataObject = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject;
using IHierarchicalDataObject = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IHierarchicalDataObject;
using IDataObjectOutputStreamInterface = Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer.IDataObjectOutputStream;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Streamer
{
	/// <summary>
	/// Auto generated dotnet wrapper class for interface IDataObjectOutputStream
	///	
	///	Description:
	///	IDataObjectOutputStream interface for dataObjectOutputStreams. 
	///	@ingroup DataObjectOutputStreamClassFramework
	/// </summary>
    internal class IDataObjectOutputStreamImpl : IDataObjectOutputStreamInterface
    {
		/// <summary>
		/// Object used for forwarding function calls to.
		/// Normally this will be a COM object, but because of COM-interop this object can appear to be
        /// a .NET object. For furter comments see CPMSDataImpl.
		/// </summary>
		
		private object comExternObject;

        /// <summary>
        /// The passed object is stored as is and not checked here; its type is first tested when a
        /// method reads IPMSDataObjectOutputStreamRef.
        /// </summary>
        public IDataObjectOutputStreamImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

		/// <summary>
		/// Convenience method for creating a typed reference on the comExternObject object.
		/// </summary>
        private IPMSDataObjectOutputStream IPMSDataObjectOutputStreamRef
		{
			// The as cast yields null when the stored object lacks IPMSDataObjectOutputStream, so
			// a forwarded call then throws NullReferenceException, which each method's catch
			// handles like any other failure.
			get{return comExternObject as IPMSDataObjectOutputStream;}
		}
		
		/// <summary>
		/// Implementation of IDataObjectOutputStream.WritePersistentDataObject
		/// </summary>

    void IDataObjectOutputStreamInterface.WritePersistentDataObject( Stream outStream, IPersistentDataObject anObject )
    {
        // Both pointers start at IntPtr.Zero, so the finally block has a defined value to pass to
        // Release even when a conversion throws before filling them.
        IntPtr outStream_in = IntPtr.Zero;
        IntPtr anObject_in = IntPtr.Zero;
        System.Exception tmpEx = null;
        // Read once per call, so the entry and exit logging decisions for this call come from the
        // same value.
        bool logging = ComUtils.EntryExitLogging("IDataObjectOutputStream");

			try
			{
				if ( logging )
				{
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStream.WritePersistentDataObject");
				}
                
                // The stream is converted with the sequential-stream interface id and the object
                // with the persistent-data-object id, and the same ids are passed by ref next to
                // each pointer in the forwarded call.
                ComUtils.returnPureAsRequestedCOMInterface(outStream, ComUtils.IPMSSequentialStreamGuid, ref outStream_in);
                ComUtils.returnPureAsRequestedCOMInterface(anObject, ComUtils.IPMSPersistentDataObjectGuid, ref anObject_in);

                IPMSDataObjectOutputStreamRef.writePersistentDataObject(ref ComUtils.IPMSSequentialStreamGuid, outStream_in, ref ComUtils.IPMSPersistentDataObjectGuid, anObject_in);
			}
			catch ( System.Exception e )
			{
				// The exception is only stored here, so that exit logging can record it and both
				// pointers are released before it propagates.
				tmpEx = ComUtils.ParseException(e);
			}
			finally
			{
				if ( logging )
				{
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStream.WritePersistentDataObject", tmpEx);
				}
                // Runs on both success and failure paths, after exit logging.
                ComUtils.Release(outStream_in);
                ComUtils.Release(anObject_in);
			}
			if(tmpEx != null)
			{
				// Callers receive the value that ParseException returned for the caught exception.
				throw tmpEx;
			}
	
		}

    /// <summary>
    /// Same sequence as WritePersistentDataObject, except that the object is converted and
    /// described with the hierarchical-data-object interface id.
    /// </summary>
    void IDataObjectOutputStreamInterface.WriteHierarchicalDataObject( Stream outStream, IHierarchicalDataObject anObject )
    {
        IntPtr outStream_in = IntPtr.Zero;
        IntPtr anObject_in = IntPtr.Zero;
        System.Exception tmpEx = null;
        bool logging = ComUtils.EntryExitLogging("IDataObjectOutputStream");

			try
			{
				if ( logging )
				{
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStream.WriteHierarchicalDataObject");
				}
				
                ComUtils.returnPureAsRequestedCOMInterface(outStream, ComUtils.IPMSSequentialStreamGuid, ref outStream_in);
                ComUtils.returnPureAsRequestedCOMInterface(anObject, ComUtils.IPMSHierarchicalDataObjectGuid, ref anObject_in);
                
                IPMSDataObjectOutputStreamRef.writeHierarchicalDataObject(ref ComUtils.IPMSSequentialStreamGuid, outStream_in, ref ComUtils.IPMSHierarchicalDataObjectGuid, anObject_in);
			}
			catch ( System.Exception e )
			{
				tmpEx = ComUtils.ParseException(e);
			}
			finally
			{
				if ( logging )
				{
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStream.WriteHierarchicalDataObject", tmpEx);
				}
				ComUtils.Release(outStream_in);
				ComUtils.Release(anObject_in);
			}
			if(tmpEx != null)
			{
				throw tmpEx;
			}
		}

    /// <summary>
    /// Same sequence for a plain data object, keyed by the data-object interface id. Here the
    /// object pointer is released before the stream pointer.
    /// </summary>
    void IDataObjectOutputStreamInterface.WriteDataObject( Stream outStream, IDataObject anObject )
    {
        System.Exception tmpEx = null;
        IntPtr outStream_in = IntPtr.Zero;
        IntPtr anObject_in = IntPtr.Zero;
        bool logging = ComUtils.EntryExitLogging("IDataObjectOutputStream");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStream.WriteDataObject");
                }

                ComUtils.returnPureAsRequestedCOMInterface(outStream, ComUtils.IPMSSequentialStreamGuid, ref outStream_in);
                ComUtils.returnPureAsRequestedCOMInterface(anObject, ComUtils.IPMSDataObjectGuid, ref anObject_in);

                IPMSDataObjectOutputStreamRef.writeDataObject(ref ComUtils.IPMSSequentialStreamGuid, outStream_in, ref ComUtils.IPMSDataObjectGuid, anObject_in);
            }
            catch (System.Exception e)
            {
                tmpEx = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectOutputStream.WriteDataObject", tmpEx);
                }
                ComUtils.Release(anObject_in);
                ComUtils.Release(outStream_in);
            }
            if (tmpEx != null)
            {
                throw tmpEx;
            }
        }
        
	}
}
