/*
 * Exposes a COM component-configuration object through the .NET IComponentConfig interface: its
 * name, its version, and a details query that takes and returns data objects. The stored COM
 * object is cast to two COM interfaces: GetDetails needs IPMSComponentConfigEx, while Name and
 * Version use IPMSComponentConfig. Each member logs entry and exit when logging is enabled and
 * converts any exception with ComUtils.ParseException. The exception is rethrown only after exit
 * logging and pointer cleanup have run.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using System.Resources;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Services.ComponentControl
{
	internal class IComponentConfigImpl : IComponentConfig
	{
		private System.Object comExternObject;
        public IComponentConfigImpl(System.Object passedObject)
        {
            comExternObject = passedObject;
        }
     
		private IPMSComponentConfig IPMSComponentConfigRef
        {
          get { return ( this.comExternObject as IPMSComponentConfig); }
        }
        /// <summary>
        /// Both properties cast the same object with 'as'. An object lacking IPMSComponentConfigEx
        /// gives null here, so GetDetails fails with a NullReferenceException that is parsed and
        /// rethrown, while Name and Version still work.
        /// </summary>
        private IPMSComponentConfigEx IPMSComponentConfigExRef
        {
          get { return ( this.comExternObject as IPMSComponentConfigEx); }
        }
		
		/// <summary>
		/// Sends details to the COM object as a pointer for IPMSDataObjectGuid and wraps the
		/// pointer it returns as a new IDataObject.
		/// </summary>
		IDataObject IComponentConfig.GetDetails(IDataObject details)
		{
			IDataObject newDetails = null;
			IntPtr detailsPtrIntPtr = IntPtr.Zero;
			IntPtr newDetailsIntPtr = IntPtr.Zero;
			Exception theException = null;
			bool doEntryExitLogging = ComUtils.EntryExitLogging(@"IComponentConfig");
			try
			{
                if(doEntryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, @"IComponentConfig.GetDetails" );
                }
				ComUtils.returnPureAsRequestedCOMInterface(details, ComUtils.IPMSDataObjectGuid, ref detailsPtrIntPtr );
				IPMSComponentConfigExRef.getDetails( ref ComUtils.IPMSDataObjectGuid, detailsPtrIntPtr, ref ComUtils.IPMSDataObjectGuid, out newDetailsIntPtr );
				newDetails = PureDotnetWrapperFactory.GetPureDotnetWrapperFor( newDetailsIntPtr, @"CPMSDataObject" ) as IDataObject;
			}	
			catch ( Exception e )
			{
				theException = ComUtils.ParseException(e);
			}
			finally
			{
                if(doEntryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, @"IComponentConfig.GetDetails", theException);
                }
				// Both the input pointer created for this call and the returned pointer are
				// released. Only the wrapper built from newDetailsIntPtr is returned.
				ComUtils.Release(detailsPtrIntPtr);
				ComUtils.Release(newDetailsIntPtr);
			}
			if ( theException != null )
			{
				throw theException;
			}
			return newDetails;
		}


		string IComponentConfig.Name
		{
			get
			{
				Exception theException = null;
				// The empty default is never returned on failure, because the exception is
				// rethrown. On success getName overwrites it.
				string name = "";
                bool doEntryExitLogging = ComUtils.EntryExitLogging(@"IComponentConfig");
				try
				{
                    if(doEntryExitLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, @"IComponentConfig.Name" );
                    }
				    IPMSComponentConfigRef.getName( out name );
				}	
				catch ( Exception e )
				{
					theException = ComUtils.ParseException(e);
				}
				finally
				{
                    if(doEntryExitLogging)
                    {
                         ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, @"IComponentConfig.Name", theException);
					}
				}
				if ( theException != null )
				{
					throw theException;
				}
				return name;
			}
		}


		ulong IComponentConfig.Version
		{
			get
			{
				Exception theException = null;
				// Filled straight from the COM out parameter. Failures are rethrown, so 0 is never
				// returned as an error marker.
				ulong version = 0;
                bool doEntryExitLogging = ComUtils.EntryExitLogging(@"IComponentConfig");
				try
				{
				    if(doEntryExitLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, @"IComponentConfig.Version" );
                    }
				    IPMSComponentConfigRef.getVersion(out version);
				}	
				catch ( Exception e )
				{
					theException = ComUtils.ParseException(e);
				}
				finally
				{
				    if(doEntryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, @"IComponentConfig.Version", theException);
					}
				}
				if ( theException != null )
				{
					throw theException;
				}
				return version;
			}
		}
	}
}
