using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    /// <summary>
    /// IPersistentDataObjectImpl is COM/MIP Wrapper implementation of IPersistentDataObject interface. 
    /// Base Class : IHierarchicalDataObjectImpl 
    /// </summary>
    internal class IPersistentDataObjectImpl : IHierarchicalDataObjectImpl, IPersistentDataObject
    {
        #region Constructors
        /// <summary>
        /// Wrapper constructor which takes native COM object in constructor argument.
        /// </summary>
        /// <param name="passedObject">Object of COM native object of IPMSPersistentDataObject </param>
        public IPersistentDataObjectImpl(System.Object passedObject) : base(passedObject) { }
        #endregion
        
        #region Private member variable
        /// <summary>
        /// Read only property to get COM object of IPMSPersistentDataObject
        /// </summary>
        private IPMSPersistentDataObject IPMSPersistentDataObjectRef
        {
            // The as cast yields null when the wrapped object is not an IPMSPersistentDataObject.
            // Each member then fails with a NullReferenceException that goes through
            // ComUtils.ParseException.
            get { return (comExternObject as IPMSPersistentDataObject); }
        }
        #endregion
        
        #region IPersistentDataObject interface Members

        #region Save
        /// <summary>
        /// Save the object into the persistent repository. The save operation has no
        /// effect unless it is called in the context of an open transaction.
        /// </summary>        
        void IPersistentDataObject.Save()
        {
                       
            // The exception is captured rather than thrown at once, so the finally block can hand
            // it to LogExit. It is rethrown only afterwards, and every member below follows the
            // same order.
            Exception Excp = null;
            // The flag is read once so the entry and exit log lines stay paired even when the call
            // fails.
            bool IsLogEnable = ComUtils.EntryExitLogging("IPersistentDataObject");
            try
            {
                if (IsLogEnable)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName,
                        this.GetType().Name, 
                        "IPersistentDataObject.Save");
                }
                
                IPMSPersistentDataObjectRef.save();
            }
            catch (Exception ex) { Excp = ComUtils.ParseException(ex); }
            finally
            {
                if (IsLogEnable)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName,
                        this.GetType().Name,
                        "IPersistentDataObject.Save", Excp);
                }
            }
            if (Excp != null) throw Excp;
        }
        #endregion
        
        #region ForceLoad
        /// <summary>
        /// Force the object to eagerly retrieve the full contents of itself. 
        /// This is intended as an optimization for objects that are composite 
        /// in implementation but expected to be frequently accessed in their entirety, 
        /// and hence for which it makes sense to proactively load them. Subclasses 
        /// which implement compound DataObject implementations can override this
        /// method to retrieve any non-primitive children.  This function returns
        /// after all components have been retrieved. 
        /// </summary>        
        void IPersistentDataObject.ForceLoad()
        {
                       
            Exception Excp = null;
            bool IsLogEnable = ComUtils.EntryExitLogging("IPersistentDataObject");
            try
            {
                if (IsLogEnable)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName,
                        this.GetType().Name, 
                        "IPersistentDataObject.ForceLoad");
                }
                
                IPMSPersistentDataObjectRef.forceLoad();
            }
            catch (Exception ex) { Excp = ComUtils.ParseException(ex); }
            finally
            {
                if (IsLogEnable)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName,
                        this.GetType().Name,
                        "IPersistentDataObject.ForceLoad", Excp);
                }
            }
            if (Excp != null) throw Excp;
        }
        #endregion
        
        #region Load
        /// <summary>
        /// Retrieve the persistent state of the data object from its
        /// home repository. This operation only has effect on data objects
        /// already existing within an open transaction context.
        /// </summary>        
        void IPersistentDataObject.Load()
        {
                       
            Exception Excp = null;
            bool IsLogEnable = ComUtils.EntryExitLogging("IPersistentDataObject");
            try
            {
                if (IsLogEnable)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName,
                        this.GetType().Name, 
                        "IPersistentDataObject.Load");
                }
                
                IPMSPersistentDataObjectRef.load();
            }
            catch (Exception ex) { Excp = ComUtils.ParseException(ex); }
            finally
            {
                if (IsLogEnable)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName,
                        this.GetType().Name,
                        "IPersistentDataObject.Load", Excp);
                }
            }
            if (Excp != null) throw Excp;
        }
        #endregion
        
        #region ROID
        /// <summary>
        /// Read only property to get the repository ID of the object.
        /// A NotPresentException from the native object is not rethrown.
        /// </summary>        
        string IPersistentDataObject.ROID
        {
            get 
            { 
                // This starting value is what callers receive when a NotPresentException is
                // swallowed below and getROID left result unassigned.
                System.String result = "";
                Exception Excp = null;
                bool IsLogEnable = ComUtils.EntryExitLogging("IPersistentDataObject");
                try
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName,
                            this.GetType().Name, 
                            "IPersistentDataObject.ROID");
                    }
                    
                    IPMSPersistentDataObjectRef.getROID(out result);
                }        
                catch (Exception ex) { Excp = ComUtils.ParseException(ex); }
                finally
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IPersistentDataObject.ROID", Excp);
                    }
                }
                // The test runs on the exception returned by ComUtils.ParseException, so it
                // matches only when that call yields a NotPresentException. In that case the
                // caller gets a value instead of an exception, although LogExit has still logged
                // it. All other failures are rethrown.
                if (Excp != null && !(Excp is NotPresentException)) throw Excp; 
                return result;
            }
        }
        #endregion
        
        #region ParentROID
        /// <summary>
        /// Read only property to get repository ID of the object's parent.
        /// </summary>        
        string IPersistentDataObject.ParentROID
        {
            get 
            { 
                // This value is returned only when getParentROID succeeds, since every failure
                // below is rethrown.
                System.String result = "";
                Exception Excp = null;
                bool IsLogEnable = ComUtils.EntryExitLogging("IPersistentDataObject");
                try
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName,
                            this.GetType().Name, 
                            "IPersistentDataObject.ParentROID");
                    }
                    
                    IPMSPersistentDataObjectRef.getParentROID(out result);
                }        
                catch (Exception ex) { Excp = ComUtils.ParseException(ex); }
                finally
                {
                    if (IsLogEnable)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName,
                            this.GetType().Name,
                            "IPersistentDataObject.ParentROID", Excp);
                    }
                }
                // Unlike ROID, a NotPresentException is rethrown here too, so callers must handle
                // a missing parent ROID themselves.
                if (Excp != null) throw Excp; 
                return result;
            }
        }
        #endregion
        
        #endregion
    }
}
