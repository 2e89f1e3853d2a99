/*
 * Adapts an externally supplied COM object to IDICOMROIDToFileName, turning an array of ROID
 * strings into an IList of file names. The constructor only stores the object, and each call casts
 * it again through a private property. ConvertROIDToFileName first asks the COM method to fill a
 * one-slot buffer. If the valid count it reports differs from one, it resizes the buffer and
 * repeats the call, then copies the buffer into an ArrayList. A caught exception goes through
 * ComUtils.ParseException and is rethrown only after the exit log is written.
 */
using System;
using System.Collections;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Repository
{
    /// <summary>
    /// Summary description for IDICOMROIDToFileName.
    /// </summary>
    internal class IDICOMROIDToFileNameImpl : IDICOMROIDToFileName
    {  
        /// <summary>
        /// Key passed to ComUtils.EntryExitLogging, whose result decides whether this wrapper logs
        /// entry and exit.
        /// </summary>
        private const string LF_NAME = "IDICOMROIDToFileName";

        #region Constructor, Destructor and other Initialization & Cleanup methods
        public IDICOMROIDToFileNameImpl ( Object passedObject)
        {
            comExternObject = passedObject;
        }
        #endregion // Constructor, Destructor and other Initialization & Cleanup methods
        #region "private" data members and their access functions
        private Object comExternObject;
        /// <summary>
        /// Cast with as, so an object lacking IPMSDICOMROIDToFileName yields null and the call
        /// through it throws, which the method's catch block handles.
        /// </summary>
        private IPMSDICOMROIDToFileName IPMSDICOMROIDToFileNameRef
        {
            get
            {
                return comExternObject as IPMSDICOMROIDToFileName;
            }
        }

        #endregion // "private" data members and their access functions

        #region IDICOMROIDToFileName Members
        IList IDICOMROIDToFileName.ConvertROIDToFileName(String[] ROIDs)
        {
            IList fileNames = null;
            // The buffer starts with one slot, and the first COM call reports how many valid names
            // exist.
            int length = 1;
            String[] lstFileNames = new String[length];
            int numberOfConversions = 0;
            int numOfValidConvInlstFileNames = 0;
            System.Exception ex = null;
            bool lfLocal = ComUtils.EntryExitLogging ( LF_NAME);
            try
            {
                if ( lfLocal) ComUtils.LogEntry ( GetType ( ).Assembly.FullName, GetType ( ).Name, "IDICOMROIDToFileName.ConvertROIDToFileName");

                // A null or empty array never reaches the COM object, so fileNames stays null and
                // null is returned.
                if ( ROIDs != null && ROIDs.Length > 0)
                {
                    IPMSDICOMROIDToFileNameRef.convertROIDToFileName( ROIDs.Length,
                                                                      ROIDs,
                                                                      length,
                                                                      lstFileNames,
                                                                      out numberOfConversions,
                                                                      out numOfValidConvInlstFileNames);
                    // No conversions returns null at once; finally still runs, so the exit is
                    // logged with no exception.
                    if ( numberOfConversions == 0)
                        return null;
                    // Example: three ROIDs giving three valid names report 3, not 1, so a
                    // three-slot array is allocated and the conversion runs again to fill it. A
                    // count of exactly 1 keeps the first buffer. A count of 0 gives an empty array
                    // and so an empty list.
                    if ( numOfValidConvInlstFileNames != length)
                    {
                        length = numOfValidConvInlstFileNames;
                        lstFileNames = new String[length];
                        IPMSDICOMROIDToFileNameRef.convertROIDToFileName( ROIDs.Length,
                                                                          ROIDs,
                                                                          length,
                                                                          lstFileNames,
                                                                          out numberOfConversions,
                                                                          out numOfValidConvInlstFileNames);
                    }
                    fileNames = new ArrayList( lstFileNames);
                }
            }
            catch( Exception eLocal)
            {
                ex = ComUtils.ParseException ( eLocal);
            }
            finally
            {
                if ( lfLocal) ComUtils.LogExit ( GetType ( ).Assembly.FullName, GetType ( ).Name, "IDICOMROIDToFileName.ConvertROIDToFileName", ex);
            }
            if ( ex != null) 
                throw ex;

            return fileNames;
        }
        #endregion
    }
}
