/*
 * Adapts a wrapped object to the IPMSFloat interface by reading and writing the Value property of
 * its ISingle implementation. Both methods follow the same pattern: capture the logging flag and
 * log entry, then forward the call inside try and throw FailException when the object lacks
 * ISingle. Any exception is converted through ComUtils.ParseException and logged at exit in
 * finally, then rethrown.
 */
using System;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    /// <summary>
    ///  Interface for Floating data object
    ///  <newpage/>
    /// </summary>
    internal class IPMSFloatImpl : IPMSFloat
    {
        /// <summary>
        /// Stored untyped; support for ISingle is checked on each call, so construction never
        /// fails.
        /// </summary>
        private Object pureInnerObject = null;

        public IPMSFloatImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// The as cast returns null rather than throwing when the wrapped object lacks ISingle.
        /// </summary>
        private ISingle ISingleRef
        {
            get
            {
                return pureInnerObject as ISingle;
            }
        }

        /// <summary>
        /// Sets the floating point value from the input pararm 'valueRenamed'
        ///  <newpage/>
        /// </summary>
        /// <param name="valueRenamed">float point value</param>;
        void IPMSFloat.setValue(Single valueRenamed)
        {
				Exception exception = null;
 				// Captured once so entry and exit logging stay paired for this call.
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSFloat");
            try
            {
					if (entryExitLogging)
					{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSFloat.setValue");
					}

                if (ISingleRef != null)
                {
                    ISingleRef.Value = valueRenamed;
			     }
                else
                {
                    // Raised inside the try so it is converted and logged like any other failure.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ISingleRef or IPMSSingleRef");
                }

				}
				catch (Exception e)
				{
					exception = ComUtils.ParseException(e);
				}
		      finally
		      {
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSFloat.setValue", exception);
					}
				}
				if (exception != null)
				{
					// Rethrown only after the exit log has recorded it.
					throw exception;
				}
         }

        /// <summary>
        /// Returns the current floating point value.
        ///  <newpage/>
        /// </summary>
        /// <param name="valueRenamed">float point value</param>;
        void IPMSFloat.getValue(out Single valueRenamed)
        {
            // Assigned first because an out parameter must be definitely assigned even on the path
            // through the catch block.
            valueRenamed = 0;
				Exception exception = null;
 				bool entryExitLogging = ComUtils.EntryExitLogging("IPMSFloat");
            try
            {
					if (entryExitLogging)
					{
                       ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSFloat.getValue");
					}

                if (ISingleRef != null)
                {
                    valueRenamed = ISingleRef.Value;
			     }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ISingleRef or IPMSSingleRef");
                }

				}
				catch (Exception e)
				{
					exception = ComUtils.ParseException(e);
				}
		      finally
		      {
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSFloat.getValue", exception);
					}
				}
				if (exception != null)
				{
					throw exception;
				}
			}
	}
}
