/*
 * Forwards cancellation requests and flag reads from the .NET ICancel interface to a wrapped
 * COM-side object. Two methods send abort and cancel requests, and two read-only properties read
 * the abort and cancel flags, turning the integer result into bool with nonzero meaning true. All
 * four members use the same wrapper: optional entry logging, exception capture through
 * ComUtils.ParseException, exit logging in finally, then a rethrow. No state is kept beyond the
 * wrapped object, so each flag read asks the COM side again.
 */
using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;

using ICancelinterface = Zentevik.EvvaVex.Public.Interfaces.Job.ICancel;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job
{
	/// <summary>
	/// ICancel base interface
	///	@ingroup ConstellationClassFramework
	/// </summary>	
	
    internal class ICancelImpl : ICancelinterface
    {
		/// <summary>
		/// Object used for forwarding function calls to.
		/// Normally this will be a COM object, but because of COM-interop this object can appear to be
        /// a .NET object. For furter comments see CPMSDataImpl.
		/// </summary>
		
		private object comExternObject;

        /// <summary>
        /// Stored unchecked; the type is only tested by the as cast in IPMSCancelRef.
        /// </summary>
        public ICancelImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

		/// <summary>
		/// Convenience method for creating a typed reference on the comExternObject object.
		/// </summary>
        private IPMSCancel IPMSCancelRef
		{
			// Returns null if the stored object lacks IPMSCancel, so a forwarded call then throws
			// NullReferenceException and goes through the member's catch.
			get{return comExternObject as IPMSCancel;}
		}
		
		/// <summary>
		/// Implementation of ICancel.AbortRequest
		/// </summary>
		
		void Zentevik.EvvaVex.Public.Interfaces.Job.ICancel.AbortRequest()
		{
			System.Exception tmpEx = null;
            bool logging = ComUtils.EntryExitLogging("ICancel");
			try
			{
				if ( logging )
				{
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ICancel.AbortRequest");
				}
				
				// The call takes no arguments, so no pointers are converted or released and the
				// finally block only logs.
				this.IPMSCancelRef.abortRequest();
			}
			catch ( System.Exception e )
			{
				tmpEx = ComUtils.ParseException(e);
			}
			finally
			{
				if ( logging )
				{
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ICancel.AbortRequest", tmpEx);
				}
			}
			if(tmpEx != null)
			{
				// Rethrown after the finally block has logged the exit together with this
				// exception.
				throw tmpEx;
			}
		}

		/// <summary>
		/// Implementation of ICancel.CancelRequest
		/// </summary>

        void Zentevik.EvvaVex.Public.Interfaces.Job.ICancel.CancelRequest()
		{
			System.Exception tmpEx = null;
            bool logging = ComUtils.EntryExitLogging("ICancel");
			try
			{
				if ( logging )
				{
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ICancel.CancelRequest");
				}
				
				// Same pattern as AbortRequest, but forwards to cancelRequest.
				this.IPMSCancelRef.cancelRequest();
			}
			catch ( System.Exception e )
			{
				tmpEx = ComUtils.ParseException(e);
			}
			finally
			{
				if ( logging )
				{
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ICancel.CancelRequest", tmpEx);
				}
			}
			
			if(tmpEx != null)
			{
				throw tmpEx;
			}
		}

		/// <summary>
		/// Implementation of ICancel.CancelFlag
		/// </summary>
		
        bool Zentevik.EvvaVex.Public.Interfaces.Job.ICancel.CancelFlag
		{
			get
			{
				System.Exception tmpEx = null;
				int ret = 0;
                bool logging = ComUtils.EntryExitLogging("ICancel");
				try
				{
					if ( logging )
					{
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ICancel.CancelFlag");
					}
					
					// Filled by getCancelFlag and returned as ret != 0, so 1 gives true and 0
					// gives false.
					this.IPMSCancelRef.getCancelFlag(out ret);
				}
				catch ( System.Exception e )
				{
					tmpEx = ComUtils.ParseException(e);
				}
				finally
				{
					if ( logging )
					{
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ICancel.CancelFlag", tmpEx);
					}
				}
				if(tmpEx != null)
				{
					throw tmpEx;
				}
				return ret != 0;
			}
		}
		
		/// <summary>
		/// Implementation of ICancel.AbortFlag
		/// </summary>

        bool Zentevik.EvvaVex.Public.Interfaces.Job.ICancel.AbortFlag
		{
			get
			{
				System.Exception tmpEx = null;
				int ret = 0;
                bool logging = ComUtils.EntryExitLogging("ICancel");
				try
				{
					if ( logging )
					{
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ICancel.AbortFlag");
					}
					
					// Read from the COM side on every access; nothing is cached in this wrapper.
					this.IPMSCancelRef.getAbortFlag(out ret);
				}
				catch ( System.Exception e )
				{
					tmpEx = ComUtils.ParseException(e);
				}
				finally
				{
					if ( logging )
					{
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ICancel.AbortFlag", tmpEx);
					}
				}
				if(tmpEx != null)
				{
					throw tmpEx;
				}
				return ret != 0;
			}
		}
	}
}
