/*
 * Wraps a native repository object behind the IDataDICOMUIDToROID interface and turns two DICOM
 * UID lookups into native calls that return a string. Each method converts the parent .NET object
 * into a raw interface pointer for the hierarchical-data-object GUID. It passes that GUID and
 * pointer with the two UID strings and reads the result from an out parameter. Entry/exit logging
 * is decided once per call, the pointer is released in finally, and a NotPresentException from the
 * call is swallowed, so the caller gets the result value instead of an exception.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using System;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
	/// <summary>
	/// Summary description for IDataDICOMUIDToROIDImpl.
	/// </summary>
	internal class IDataDICOMUIDToROIDImpl : IDataDICOMUIDToROID
	{
		/// <summary>
		/// Constructor to take COM/C++ object for communication
		/// </summary>
		/// <param name="passedObject">COM/C++ object</param>
		public IDataDICOMUIDToROIDImpl(object passedObject)  
		{
			// The object is stored untyped; each call casts it through IPMSDataDICOMUIDToROIDRef,
			// so no type check happens here.
			comExternObject = passedObject;
		}

		#region IDataDICOMUIDToROID Members
		
		/// <summary>
		/// 6.4D Method corresponding to DicomObjectTypeUidToROIDRestrictedDomain on original implementation
		/// </summary>
        string IDataDICOMUIDToROID.DicomObjectTypeUidToROIDRestrictedDomain(string objectType, string sopInstance, 
			IHierarchicalDataObject parent) 
		{
            string ret = null;
			Exception exceptionFromCall = null;
			// Starts at IntPtr.Zero so the finally block has a defined value to pass to Release
			// even if the conversion throws before a pointer is produced.
			IntPtr pureIHierarchicalDataObject = System.IntPtr.Zero;
			// Read once so that the entry and exit log lines for this call are either both written
			// or both skipped.
			bool exitLoggingEnabled = ComUtils.EntryExitLogging("IDataDICOMUIDToROID");

			try 
			{
				if (exitLoggingEnabled)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, 
						"IDataDICOMUIDToROID.DicomObjectTypeUidToROIDRestrictedDomain");
				}
                // Must run before the native call: it fills pureIHierarchicalDataObject with the
                // parent's pointer for the requested GUID, and the same GUID is passed by ref next
                // so the native side knows which interface the pointer is.
                ComUtils.returnPureAsRequestedCOMInterface(parent, ComUtils.IPMSHierarchicalDataObjectGuid, ref pureIHierarchicalDataObject);
                IPMSDataDICOMUIDToROIDRef.dicomObjectTypeUidToROIDRestrictedDomain(
                    objectType, 
                    sopInstance, 
                    ref ComUtils.IPMSHierarchicalDataObjectGuid, 
                    pureIHierarchicalDataObject, 
                    out ret);
			}
			catch (Exception ex) 
			{
				// The exception is held rather than rethrown so that logging and release in
				// finally run first; it is thrown only after the finally block.
				exceptionFromCall = ComUtils.ParseException(ex);
			}
			finally 
			{
				if (exitLoggingEnabled)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, 
						"IDataDICOMUIDToROID.DicomObjectTypeUidToROIDRestrictedDomain", exceptionFromCall);
				}
				ComUtils.Release(pureIHierarchicalDataObject);
			}

            // A NotPresentException counts as a normal outcome: it is logged on exit but not
            // thrown, and the method returns ret, which stays null unless the call set it.
            if ((exceptionFromCall != null) && (!(exceptionFromCall is Zentevik.EvvaVex.Public.Exceptions.NotPresentException)))
			{
				throw exceptionFromCall;
			}
            return ret;
		}

		/// <summary>
		/// 6.4D Method corresponding to DicomUidToROIDRestrictedDomain on original implementation
		/// </summary>
        string IDataDICOMUIDToROID.DicomUidToROIDRestrictedDomain(string sopClass, string sopInstance, 
			IHierarchicalDataObject parent) 
		{
            // Same sequence as the object-type lookup above, but the first key passed is a SOP
            // class UID rather than an object type.
            string ret = null;
			Exception exceptionFromCall = null;
			IntPtr pureIHierarchicalDataObject = System.IntPtr.Zero;
			bool exitLoggingEnabled = ComUtils.EntryExitLogging("IDataDICOMUIDToROID");

			try 
			{
				if (exitLoggingEnabled)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, 
						"IDataDICOMUIDToROID.DicomUidToROIDRestrictedDomain");
				}
                ComUtils.returnPureAsRequestedCOMInterface(parent, ComUtils.IPMSHierarchicalDataObjectGuid, ref pureIHierarchicalDataObject);
                IPMSDataDICOMUIDToROIDRef.dicomUidToROIDRestrictedDomain(
                    sopClass, 
                    sopInstance, 
                    ref ComUtils.IPMSHierarchicalDataObjectGuid, 
                    pureIHierarchicalDataObject, 
                    out ret);
			}
			catch (Exception ex) 
			{
				exceptionFromCall = ComUtils.ParseException(ex);
			}
			finally 
			{
				if (exitLoggingEnabled)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, 
						"IDataDICOMUIDToROID.DicomUidToROIDRestrictedDomain", exceptionFromCall);
				}
				ComUtils.Release(pureIHierarchicalDataObject);
			}

            if ((exceptionFromCall != null) && (!(exceptionFromCall is Zentevik.EvvaVex.Public.Exceptions.NotPresentException)))
			{
				throw exceptionFromCall;
			}
            return ret;
		}
		#endregion
		#region Private section

		/// <summary>
		/// COM/C++ object for communication
		/// </summary>
		private object comExternObject;

        /// <summary>
        /// IPMSDataDICOMUIDToROID typed return value
        /// </summary>
        private IPMSDataDICOMUIDToROID IPMSDataDICOMUIDToROIDRef
        {
            // With as, an object that doesn't implement IPMSDataDICOMUIDToROID gives null, and the
            // later call then throws inside the try block, so it goes through the same exception
            // path.
            get { return comExternObject as IPMSDataDICOMUIDToROID; }
        }

		#endregion Private section
		
	}
}
