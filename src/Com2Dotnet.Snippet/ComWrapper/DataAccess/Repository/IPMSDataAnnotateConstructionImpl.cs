/*
 * Exposes three COM-facing calls that each forward a string key to a wrapped .NET object
 * implementing IDataAnnotateConstruction: one asks whether the key is marked as under
 * construction, one adds the mark and one removes it. Each call resolves the wrapped object
 * through a cast on every invocation and throws FailException when the cast yields null. Optional
 * entry and exit logging brackets each call. Any exception is passed through
 * ComUtils.ParseException and the result is rethrown only after the exit log has recorded it. The
 * wrapped object is the only state kept.
 */
using System;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;

using Zentevik.EvvaVex.Public.Exceptions;
using IDataAnnotateConstructionRef = Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataAnnotateConstruction;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
    /// <summary>
    /// Implements IPMSDataAnnotateConstruction interface exposed to COM by wrapping IDataAnnotateConstruction dotnet interface.
    /// </summary>
    internal class IPMSDataAnnotateConstructionImpl : IPMSDataAnnotateConstruction
    {
        /// <summary>
        /// The wrapped .NET object, fixed at construction. It is never reassigned, so every call
        /// goes to the same target.
        /// </summary>
        private object pureInnerObject;

        public IPMSDataAnnotateConstructionImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// COM interface proxy for dotnet interface. Used to directly invoke corresponding functionality of contained dotnet object.
        /// </summary>
        private IDataAnnotateConstructionRef IDataAnnotateConstructionRef
        {
            get
            {
                // The as cast yields null instead of throwing when the object lacks the interface.
                // Each method tests for that null and turns it into a FailException.
                return this.pureInnerObject as IDataAnnotateConstructionRef;
            }
        }

        /// <summary>
        /// GEN: Method: Determines whether an object under construction.
        /// </summary>
        /// <param name="k">Key that uniquely identifies an underconstruction object.</param>
        /// <param name="pbResult">True if the underconstruction object is present else False.</param>		 
        void IPMSDataAnnotateConstruction.isUnderConstruction(string k, out int pbResult)
        {
            // Preset to 0, which is Convert.ToInt32(false), so the out parameter is always
            // assigned, even when the call fails.
            pbResult = System.Convert.ToInt32(false);

            Exception retException = null;

            // The flag is read once per call and used for both the entry and the exit log. Either
            // both entries are written or neither is.
            bool EntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSDataAnnotateConstruction" );
            try
            {
                if( EntryExitLoggingEnabled )
                {
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAnnotateConstruction.isUnderConstruction" );
                }

                if( this.IDataAnnotateConstructionRef != null )
                {
                    // Maps the .NET bool to the integer the COM signature carries: true becomes 1,
                    // false becomes 0.
                    pbResult = System.Convert.ToInt32(this.IDataAnnotateConstructionRef.IsUnderConstruction(k));
                }
                else
                {
                    // If the wrapped object is null, GetType here throws NullReferenceException.
                    // That exception goes through the same catch and ParseException path.
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataAnnotateConstructionRef or IPMSDataAnnotateConstructionRef");
                }
            }
            catch (Exception ex)
            {
                // The catch covers both the forwarded call and the FailException above. The
                // exception is stored rather than thrown so the finally block can log it.
                retException = ComUtils.ParseException(ex);
            }
            finally
            {
                if( EntryExitLoggingEnabled )
                {
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAnnotateConstruction.isUnderConstruction", retException );
                }
            }

            // The exception is raised only after the finally block has run, so the exit log always
            // sees the outcome before the caller does.
            if (retException != null) throw retException;
        }

        /// <summary>
        /// EA Method: Used to remove entry of 'k' key from Object Registry
        /// </summary>
        /// <param name="k">Key that uniquely identifies an underconstruction object.</param>		 
        void IPMSDataAnnotateConstruction.deannotateUnderConstruction(string k)
        {
            Exception retException = null;

            bool EntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSDataAnnotateConstruction" );
            try
            {
                if( EntryExitLoggingEnabled )
                {
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAnnotateConstruction.deannotateUnderConstruction" );
                }

                if( this.IDataAnnotateConstructionRef != null )
                {
                    // Forwards the removal unchanged. Only the wrapped object knows what happens
                    // for a key that was never annotated.
                    this.IDataAnnotateConstructionRef.DeannotateUnderConstruction(k);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataAnnotateConstructionRef or IPMSDataAnnotateConstructionRef");
                }
            }
            catch (Exception ex)
            {
                // Same conversion as in isUnderConstruction. Whatever ParseException returns is
                // what the caller receives.
                retException = ComUtils.ParseException(ex);
            }
            finally
            {
                if( EntryExitLoggingEnabled )
                {
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAnnotateConstruction.deannotateUnderConstruction", retException );
                }
            }

            if (retException != null) throw retException;
        }

        /// <summary>
        /// EA Method: Used to Add entry as  'k' key to Object Registry
        /// </summary>
        /// <param name="k">Key that uniquely identifies an underconstruction object.</param>		 
        void IPMSDataAnnotateConstruction.annotateUnderConstruction(string k)
        {
            Exception retException = null;

            bool EntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSDataAnnotateConstruction" );
            try
            {
                if( EntryExitLoggingEnabled )
                {
                    ComUtils.LogEntry( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAnnotateConstruction.annotateUnderConstruction" );
                }

                if( this.IDataAnnotateConstructionRef != null )
                {
                    // Forwards the addition unchanged. Only the wrapped object knows how a key
                    // that is already present is handled.
                    this.IDataAnnotateConstructionRef.AnnotateUnderConstruction(k);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataAnnotateConstructionRef or IPMSDataAnnotateConstructionRef");
                }
            }
            catch (Exception ex)
            {
                retException = ComUtils.ParseException(ex);
            }
            finally
            {
                if( EntryExitLoggingEnabled )
                {
                    ComUtils.LogExit( this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAnnotateConstruction.annotateUnderConstruction", retException );
                }
            }

            // With no return value, a caller learns of failure only through this rethrown
            // exception.
            if (retException != null) throw retException;
        }
    } // IPMSDataAnnotateConstructionImpl
}
