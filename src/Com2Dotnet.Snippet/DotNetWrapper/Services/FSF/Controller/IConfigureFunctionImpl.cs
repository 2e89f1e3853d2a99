/*
 * Adapts a COM configure-function object to the .NET IConfigureFunction interface by forwarding
 * each call to the IPMSConfigureFunction view of the object passed at construction. Every method
 * follows one shape: optional entry logging, then the COM call, then conversion of out values (int
 * flags to bool, raw data-object pointers to wrapped IDataObject instances). In finally it does
 * optional exit logging, releases any raw pointer and rethrows the parsed exception. The only
 * shared state is the wrapped COM object. The class keeps no record of set IDs, so the order in
 * which callers obtain, use and release a set ID is left to the COM side.
 */
using System;


using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;


using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.Controller;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Job;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Services.FSF.Controller
{
   using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.FSF; 

    class IConfigureFunctionImpl : IConfigureFunction
    {
        /// <summary>
        /// Held as a plain object and reached only through the cast below, so this reference is the
        /// single piece of state the wrapper methods share.
        /// </summary>
        private object comExternObject = null;

        public IConfigureFunctionImpl (Object passedObject)
        {
            this.comExternObject = passedObject;            
        }  
      
        #region internal property Def Area
        
        /// <summary>
        /// The cast uses as on every access rather than once in the constructor. If the passed
        /// object does not implement IPMSConfigureFunction this yields null, and the forwarded call
        /// throws NullReferenceException inside the try. That exception then goes through the same
        /// ParseException and rethrow path as a COM failure.
        /// </summary>
        private IPMSConfigureFunction IPMSConfigureFunctionRef 
        { 
            get 
            { 
                return this.comExternObject as IPMSConfigureFunction; 
            }            
        } 
        
        #endregion
        

        #region IConfigureFunction Members
        
        void IConfigureFunction.Init() 
        { 
			// The exception is stored rather than thrown from the catch so that LogExit in finally
			// can record it before it is rethrown; every method below repeats this shape.
			Exception oTheException = null;
			// Checked once per call under the interface name, so entry and exit logging are either
			// both done or both skipped for a given call.
			bool logging = ComUtils.EntryExitLogging("IConfigureFunction");           
            try 
            {
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.Init");
				}
                IPMSConfigureFunctionRef.Init();
            } 
            catch (Exception pmex) 
            {
				// Whatever ParseException returns is what the caller sees; the caught exception
				// itself is not rethrown.
				oTheException = ComUtils.ParseException(pmex);
            } 
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.Init", oTheException);
				}

				if (oTheException != null)
				{
					// The throw comes from finally after logging, and in the methods that hold raw
					// pointers after the release step, so those steps still run on failure.
					throw oTheException;
				}

			}

			return;

        } 
      
      
        /// <summary>
        /// The set ID returned here is the handle the other set-based methods take; this class does
        /// not check that a later call uses one obtained here.
        /// </summary>
        uint IConfigureFunction.GetParameterSetID(string PSIName, string componentName, string setName) 
        { 	
			// Stays 0 only until the COM call writes its out value; on failure the method throws
			// instead of returning it.
			uint setID = 0;
			Exception oTheException = null;    
			bool logging = ComUtils.EntryExitLogging("IConfigureFunction");           
            try 
            {
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.GetParameterSetID");
				}
                IPMSConfigureFunctionRef.GetParameterSetID(PSIName, componentName, setName, out setID);
            } 
            catch (Exception pmex) 
            {
				oTheException = ComUtils.ParseException(pmex);
            } 
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.GetParameterSetID", oTheException);
				}

				if (oTheException != null)
				{
					throw oTheException;
				}

			}

			return setID;

        } 
      
      
        bool IConfigureFunction.ReleaseParameterSetID(uint setID) 
        { 
			// COM reports the outcome as an int, and the conversion at the return treats any
			// nonzero value as true, so 1 or -1 both give true and only 0 gives false.
			int releaseParameterSetID = 0;
			Exception oTheException = null;    
			bool logging = ComUtils.EntryExitLogging("IConfigureFunction");                   
            try 
            {
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.ReleaseParameterSetID");
				}
                IPMSConfigureFunctionRef.ReleaseParameterSetID(setID, out releaseParameterSetID);
            } 
            catch (Exception pmex) 
            {
				oTheException = ComUtils.ParseException(pmex);
            } 
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.ReleaseParameterSetID", oTheException);
				}

				if (oTheException != null)
				{
					throw oTheException;
				}

			}

			return (releaseParameterSetID == 0) ? false : true;

        } 
      
      
        IDataObject IConfigureFunction.SelectFilter(uint setID, string filterType) 
        { 
			IDataObject selectFilter = null;
			// Raw COM pointer filled by the out parameter; declared outside the try so finally can
			// release it on both success and failure.
			IntPtr selectFilterRef = IntPtr.Zero;
			Exception oTheException = null;  
			bool logging = ComUtils.EntryExitLogging("IConfigureFunction");                           
            try 
            {
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.SelectFilter");
				}
                IPMSConfigureFunctionRef.SelectFilter(setID, filterType, out selectFilterRef);
				// The raw pointer goes to the wrapper factory under the CPMSDataObject name and
				// the result is cast with as, so a wrapper that is not an IDataObject comes back
				// as null rather than throwing.
				selectFilter = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(selectFilterRef, "CPMSDataObject")as IDataObject; 
            } 
            catch (Exception pmex) 
            {
				oTheException = ComUtils.ParseException(pmex);
            } 
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.SelectFilter", oTheException);                    
				}
				// Released after wrapping whether or not the COM call or the wrap succeeded, so
				// this method holds no reference of its own once it returns; if the COM call
				// failed before writing the out value, Release receives IntPtr.Zero.
				ComUtils.Release(selectFilterRef); 
				if (oTheException != null)
				{
					throw oTheException;
				}

			}

			return selectFilter;

        } 
        
        
		bool IConfigureFunction.ApplyFilter(uint setID, IDataObject filterData) 
        { 
			IntPtr filterDataRef = IntPtr.Zero;
			int applyFilter = 0;
			Exception oTheException = null;
			bool logging = ComUtils.EntryExitLogging("IConfigureFunction");                      
            try 
            {
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.ApplyFilter");
				}
				// The COM method takes a raw pointer rather than the .NET interface, so the
				// managed IDataObject is converted to a pointer for the IPMSDataObject interface
				// id and written through ref into filterDataRef.
				ComUtils.returnPureAsRequestedCOMInterface(filterData, ComUtils.IPMSDataObjectGuid, ref filterDataRef);		                      
                IPMSConfigureFunctionRef.ApplyFilter(setID, filterDataRef, out applyFilter);
            } 
            catch (Exception pmex) 
            {
				oTheException = ComUtils.ParseException(pmex);
            } 
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.ApplyFilter", oTheException);
				}
				// Releases the pointer obtained for the call; it is still IntPtr.Zero here when
				// the conversion threw before writing it.
				ComUtils.Release(filterDataRef);
				if (oTheException != null)
				{
					throw oTheException;
				}

			}

			// Same int-to-bool rule: any nonzero COM result is reported as true.
			return (applyFilter == 0) ? false : true;

        } 
        
        
		bool IConfigureFunction.ClearFilter(uint setID) 
        { 
			int clearFilter = 0;
			Exception oTheException = null;
			bool logging = ComUtils.EntryExitLogging("IConfigureFunction");            
            try 
            {
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.ClearFilter");
				}
                IPMSConfigureFunctionRef.ClearFilter(setID, out clearFilter);
            } 
            catch (Exception pmex) 
            {
				oTheException = ComUtils.ParseException(pmex);
            } 
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.ClearFilter", oTheException);
				}

				if (oTheException != null)
				{
					throw oTheException;
				}

			}

			return( clearFilter == 0) ? false : true;

        } 
      
      
        bool IConfigureFunction.Apply(uint setID) 
        { 
			int apply = 0;
			Exception oTheException = null;    
			bool logging = ComUtils.EntryExitLogging("IConfigureFunction");               	    
            try 
            {
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.Apply");
				}
                IPMSConfigureFunctionRef.Apply(setID, out apply);
            } 
            catch (Exception pmex) 
            {
				oTheException = ComUtils.ParseException(pmex);
            } 
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.Apply", oTheException);
				}

				if (oTheException != null)
				{
					throw oTheException;
				}

			}

			return( apply == 0) ? false : true;

        } 
      
      
        IDataObject IConfigureFunction.Validate(uint setID) 
        { 
			IntPtr validation = IntPtr.Zero;
			IDataObject result = null;
			Exception oTheException = null;    
			bool logging = ComUtils.EntryExitLogging("IConfigureFunction");       
            try 
            {
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.Validate");
				}
                IPMSConfigureFunctionRef.Validate(setID, out validation);

				// A zero pointer means the COM side returned no validation object; then no wrapper
				// is requested and null is returned to the caller.
				if (validation != IntPtr.Zero)
				{
					result = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(validation, "CPMSDataObject") as IDataObject;
				}
            } 
            catch (Exception pmex) 
            {
				oTheException = ComUtils.ParseException(pmex);
            } 
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.Validate", oTheException);
				}

				// Reached with IntPtr.Zero when no object came back.
				ComUtils.Release(validation); 

				if (oTheException != null)
				{
					throw oTheException;
				}
				
			}

			return result;

        } 
      

        bool IConfigureFunction.Undo(uint setID) 
        { 
			int undo = 0;
			Exception oTheException = null;      
			bool logging = ComUtils.EntryExitLogging("IConfigureFunction");         	  
            try 
            {
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.Undo");
				}
                IPMSConfigureFunctionRef.Undo(setID, out undo);
            } 
            catch (Exception pmex) 
            {
				oTheException = ComUtils.ParseException(pmex);
            } 
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.Undo", oTheException);
				}

				if (oTheException != null)
				{
					throw oTheException;
				}

			}

			return (undo == 0) ? false : true;

		} 
      
      
        bool IConfigureFunction.Accept(uint setID) 
        { 
			int accept = 0;
			Exception oTheException = null;     
			bool logging = ComUtils.EntryExitLogging("IConfigureFunction");        	   
            try 
            {
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.Accept");
				}
                IPMSConfigureFunctionRef.Accept(setID, out accept);
            } 
            catch (Exception pmex) 
            {
				oTheException = ComUtils.ParseException(pmex);
            } 
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.Accept", oTheException);
				}

				if (oTheException != null)
				{
					throw oTheException;
				}

			}

			return (accept == 0) ? false : true;

        } 

        /// <summary>
        /// Forwards to AcceptToService but otherwise mirrors Accept, including the int-to-bool
        /// conversion of its result.
        /// </summary>
        bool IConfigureFunction.AcceptToService(uint setID) 
        { 
			int accept = 0;
			Exception oTheException = null;     
			bool logging = ComUtils.EntryExitLogging("IConfigureFunction");        	   
            try 
            {
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.Accept");
				}
                IPMSConfigureFunctionRef.AcceptToService(setID, out accept);
            } 
            catch (Exception pmex) 
            {
				oTheException = ComUtils.ParseException(pmex);
            } 
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.Accept", oTheException);
				}

				if (oTheException != null)
				{
					throw oTheException;
				}

			}

			return (accept == 0) ? false : true;

        } 

        /// <summary>
        /// lTypeOfUser is passed through unchanged with no range check here, so which values are
        /// accepted is decided by the COM object.
        /// </summary>
        bool IConfigureFunction.Cancel(int lTypeOfUser) 
        { 
			int ret = 0;
			Exception oTheException = null;  
			bool logging = ComUtils.EntryExitLogging("IConfigureFunction");              	               
            try 
            {
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.Cancel");
				}
                IPMSConfigureFunctionRef.Cancel(lTypeOfUser, out ret);
            } 
            catch (Exception pmex) 
            {
				oTheException = ComUtils.ParseException(pmex);
            } 
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.Cancel", oTheException);
				}

				if (oTheException != null)
				{
					throw oTheException;
				}

			}

			return (ret == 0) ? false : true;

        } 
      
      
        /// <summary>
        /// Takes no set ID, unlike the set-based methods above; it forwards the call and converts
        /// its int result.
        /// </summary>
        bool IConfigureFunction.Continue() 
        { 
			int ret = 0;
			Exception oTheException = null;     
			bool logging = ComUtils.EntryExitLogging("IConfigureFunction");           	   
            try 
            {
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.Continue");
				}
                IPMSConfigureFunctionRef.Continue(out ret);
            } 
            catch (Exception pmex) 
            {
				oTheException = ComUtils.ParseException(pmex);
            } 
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.Continue", oTheException);
				}

				if (oTheException != null)
				{
					throw oTheException;
				}

			}

			return (ret == 0) ? false : true;

        } 
      
      
		IDataObject IConfigureFunction.GetData(uint setID) 
        { 
			IDataObject getData = null;
			IntPtr getDataRef = IntPtr.Zero;
			Exception oTheException = null;     
			bool logging = ComUtils.EntryExitLogging("IConfigureFunction");            	   
            try 
            {
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.GetData");
				}
                IPMSConfigureFunctionRef.GetData(setID, out getDataRef);

				// Mirrors Validate: a zero pointer yields a null IDataObject instead of a wrapper.
				if( getDataRef != IntPtr.Zero)
				{
					getData = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(getDataRef, "CPMSDataObject") as IDataObject;
				}

            } 
            catch (Exception pmex) 
            {
				oTheException = ComUtils.ParseException(pmex);
            } 
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.GetData", oTheException);
				}

				ComUtils.Release(getDataRef); 
    
				if (oTheException != null)
				{
					throw oTheException;
				}

			}

			return getData;

        } 

		/// <summary>
		/// Converts the managed data object to a raw IPMSDataObject pointer, hands it to the COM
		/// SetData and releases that pointer in finally; nothing is returned, so failure is
		/// reported only by the rethrown exception.
		/// </summary>
		void IConfigureFunction.SetData(uint setID, IDataObject DOTobeSet) 
        { 
			Exception oTheException = null;     
			IntPtr DOTobeSetRef = IntPtr.Zero;
			bool logging = ComUtils.EntryExitLogging("IConfigureFunction");            	   
            try 
            {
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.GetData");
				}

				ComUtils.returnPureAsRequestedCOMInterface(DOTobeSet, ComUtils.IPMSDataObjectGuid, ref DOTobeSetRef);

                IPMSConfigureFunctionRef.SetData(setID, DOTobeSetRef);
            } 
            catch (Exception pmex) 
            {
				oTheException = ComUtils.ParseException(pmex);
            } 
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IConfigureFunction.GetData", oTheException);
				}

				ComUtils.Release(DOTobeSetRef); 
    
				if (oTheException != null)
				{
					throw oTheException;
				}

			}

			return;

		} 

        #endregion
    }  
}
