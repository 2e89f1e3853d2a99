/*
 * Adapts a COM audit-trail object to the public IAuditTrail interface. On the way in it converts
 * .NET data objects to raw COM interface pointers, and on the way out it wraps returned pointers
 * as .NET data objects. Every member follows the same sequence: read the logging switch, log
 * entry, convert arguments, call through the COM interface, wrap any result, then in finally log
 * exit and release every pointer it obtained. Exceptions are translated by ComUtils.ParseException
 * and rethrown only after finally, so logging and release run on both paths. The held object is
 * the only state and is not replaced after construction.
 */
using System.Runtime.InteropServices;					// for COM objects and methods
using System;									// for basic	types
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;		// for IAuditTrail
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;	// IDataObjectAccess	
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;		// ipms external C# framework
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Audit;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Miscellaneous
{

 /// <summary>
 /// Each member is implemented explicitly, so callers reach it only through an IAuditTrail
 /// reference.
 /// </summary>
 internal class IAuditTrailImpl :  IAuditTrail
 {
        /// <summary>
        /// Untyped COM object supplied by the constructor; it is cast to the private COM interface
        /// on every use rather than once.
        /// </summary>
        private object comExternObject;

	public IAuditTrailImpl(object passedObject)
	{
		comExternObject = passedObject;
	}

	// with prefix to explicitly mention that this interface is  non public.
	private IPMSAuditTrail IPMSAuditTrailRef
	{
		// The 'as' cast yields null instead of throwing when the held object does not implement
		// IPMSAuditTrail. The member call made on that null inside a try then raises a
		// NullReferenceException, which is routed through ParseException like any other error.
		get { return comExternObject as IPMSAuditTrail ; }
	}


            /// <summary>
            /// Sends one record to the COM audit trail; the record is handed over as a pointer to
            /// its IPMSDataObjectReadAccess interface, not as the .NET object.
            /// </summary>
            void IAuditTrail.Audit(IDataObjectReadAccess AuditRecord)
            {


                IntPtr _auditRecord = IntPtr.Zero;
                // Holds the translated exception so that LogExit in finally can report it before
                // it is thrown.
                Exception threadFunctionExceptionSentBack = null;

                // The switch is read once per call under the key "IAuditTrail", so LogEntry and
                // LogExit are either both written or both skipped.
                bool _enableLogging = ComUtils.EntryExitLogging("IAuditTrail");
                try
                {
                    if (_enableLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IAuditTrail.Audit");
                    // convert parameters into COM pointers
                    // Call with COM pointers
                    ComUtils.returnPureAsRequestedCOMInterface(AuditRecord, ComUtils.IPMSDataObjectReadAccessGuid, ref _auditRecord);
                    // The interface id is passed by ref because the COM signature takes it by
                    // reference. It is a static field of ComUtils shared by every call, which
                    // gives the ref argument a variable to point at.
                    IPMSAuditTrailRef.audit(ref ComUtils.IPMSDataObjectReadAccessGuid, _auditRecord);
                }
                catch (Exception ex)
                {
                    // Nothing is rethrown here; deferring the throw until after finally keeps the
                    // exit log and the pointer release ahead of propagation.
                    threadFunctionExceptionSentBack = ComUtils.ParseException(ex);

                }
                finally
                {
                    if (_enableLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IAuditTrail.Audit", threadFunctionExceptionSentBack);
                    // Runs on success and failure alike; if conversion threw before filling the
                    // pointer, _auditRecord is still IntPtr.Zero when it reaches Release.
                    ComUtils.Release(_auditRecord);
                }

                // propagate the exception (if any) to .NET
                if (threadFunctionExceptionSentBack != null) throw threadFunctionExceptionSentBack;


            }


            /// <summary>
            /// Both accessors use the read-access interface id, matching the IDataObjectReadAccess
            /// type of the property.
            /// </summary>
            IDataObjectReadAccess IAuditTrail.Context
            {
                get
                {


                    Exception threadFunctionExceptionSentBack = null;
                    Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectReadAccess returnValue = null;

                    IntPtr _context = IntPtr.Zero;

                    bool _enableLogging = ComUtils.EntryExitLogging("IAuditTrail");
                    try
                    {
                        if (_enableLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IAuditTrail.Context");
                        // Call with COM pointers
                        IPMSAuditTrailRef.getContext(ref ComUtils.IPMSDataObjectReadAccessGuid, out _context);
                        // The pointer is wrapped as a CPMSDataObject before finally releases it.
                        // If that wrapper does not implement IDataObjectReadAccess, the 'as' cast
                        // returns null and the getter returns null without an error.
                        returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(_context, "CPMSDataObject") as IDataObjectReadAccess;

                    }
                    catch (Exception ex)
                    {
                        threadFunctionExceptionSentBack = ComUtils.ParseException(ex);

                    }
                    finally
                    {
                        if (_enableLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IAuditTrail.Context", threadFunctionExceptionSentBack);
                        ComUtils.Release(_context);
                    }

                    // propagate the exception (if any) to .NET
                    if (threadFunctionExceptionSentBack != null) throw threadFunctionExceptionSentBack;


                    return returnValue;

                }
                set
                {
                    IntPtr _context = IntPtr.Zero;
                    Exception threadFunctionExceptionSentBack = null;

                    bool _enableLogging = ComUtils.EntryExitLogging("IAuditTrail");
                    try
                    {
                        if (_enableLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IAuditTrail.Context");
                        // convert parameters into COM pointers
                        // Call with COM pointers
                        ComUtils.returnPureAsRequestedCOMInterface(value, ComUtils.IPMSDataObjectReadAccessGuid, ref _context);
                        // The setter converts value first and hands its pointer to the COM object.
                        // Getter and setter log under the same label, so the log does not show
                        // which accessor ran.
                        IPMSAuditTrailRef.setContext(ref ComUtils.IPMSDataObjectReadAccessGuid, _context);
                    }
                    catch (Exception ex)
                    {
                        threadFunctionExceptionSentBack = ComUtils.ParseException(ex);

                    }
                    finally
                    {
                        if (_enableLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IAuditTrail.Context", threadFunctionExceptionSentBack);
                        ComUtils.Release(_context);
                    }

                    // propagate the exception (if any) to .NET
                    if (threadFunctionExceptionSentBack != null) throw threadFunctionExceptionSentBack;

                }
            }

            /// <summary>
            /// The COM side reports the flag as an int; the getter turns it into a bool.
            /// </summary>
            bool IAuditTrail.IsAuditEnabled
            {
                get
                {


                    Exception threadFunctionExceptionSentBack = null;
                    int auditEnabled = 0;

                    bool _enableLogging = ComUtils.EntryExitLogging("IAuditTrail");
                    try
                    {
                        if (_enableLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IAuditTrail.IsAuditEnabled");
                        IPMSAuditTrailRef.isAuditEnabled(out auditEnabled);
                    }
                    catch (Exception ex)
                    {
                        threadFunctionExceptionSentBack = ComUtils.ParseException(ex);

                    }
                    finally
                    {
                        if (_enableLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IAuditTrail.IsAuditEnabled", threadFunctionExceptionSentBack);
                    }

                    // propagate the exception (if any) to .NET
                    if (threadFunctionExceptionSentBack != null) throw threadFunctionExceptionSentBack;


                    // Any nonzero value counts as enabled: 1 and -1 both give true, and only 0
                    // gives false. If the COM call throws, the getter throws before reaching this
                    // line.
                    return (auditEnabled != 0);


                }
            }
        }
}
