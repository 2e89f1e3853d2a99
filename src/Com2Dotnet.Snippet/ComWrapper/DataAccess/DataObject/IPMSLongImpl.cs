/*
 * Adapts a wrapped object to the IPMSLong interface by getting and setting a 32-bit value through
 * the object's IInt32 implementation. Both methods log entry and exit when ComUtils enables
 * logging for "IPMSLong". They throw FailException when the object lacks IInt32, convert any
 * caught exception with ComUtils.ParseException, and throw it only after the exit log is written.
 */
using System;

using Zentevik.EvvaVex.Public.Exceptions;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet
{
	namespace ComWrapper.DataAccess.DataObject
	{
        #region default namespace statements

	#endregion default namespace statements

	/// <summary>
	/// Generated implementation class for IPMSLong.
	/// </summary>
	internal class IPMSLongImpl : IPMSLong
	{
		///<summary>field for inner pure object.</summary>
		private Object pureInnerObject;
		
		///<summary>constructor for impl.</summary>
		public IPMSLongImpl(Object passedObject)
		{
			pureInnerObject = passedObject;
		}
		/// <summary>
		/// Cast reference to interface.
		/// </summary>
		private IInt32 IInt32Ref
		{
			get
			{
				// Null when the object does not implement IInt32, which the methods turn into
				// FailException.
				return pureInnerObject as IInt32;
			}
		}

		/// <summary>

		/// Sets the value.

		/// </summary>

		/// <param name="valueRenamed">The value renamed.</param>
		void IPMSLong.setValue(Int32 valueRenamed)
		{
			Exception e = null;
			// Read once so the entry and exit log calls in this method agree.
			bool bLogFlag = ComUtils.EntryExitLogging("IPMSLong");
			try
			{
				if(bLogFlag)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSLong.setValue");
				}
				if(IInt32Ref != null)
				{
					IInt32Ref.Value = valueRenamed;
				}
				else
				{
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt32Ref or IPMSInt32Ref");
				}
			}
			catch(Exception exc)
			{
				// Converted and held instead of thrown so that LogExit in finally can report it.
				e = ComUtils.ParseException(exc);
			}
			finally
			{
				if(bLogFlag)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSLong.setValue", e);
				}
			}
			if (e != null)
			{
				// Rethrown only after the exit log, so the caller sees the converted exception.
				throw e;
			}
		}

		/// <summary>

		/// Gets the value.

		/// </summary>

		/// <param name="valueRenamed">The value renamed.</param>
		void IPMSLong.getValue(out Int32 valueRenamed)
		{
			// Set up front since an exception can skip the assignment in the try, and the out
			// parameter must be assigned wherever the method can end.
			valueRenamed = 0;
			Exception e = null;
			bool bLogFlag = ComUtils.EntryExitLogging("IPMSLong");
			try
			{
				if(bLogFlag)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSLong.getValue");
				}
				if(IInt32Ref != null)
				{
					valueRenamed = IInt32Ref.Value;
				}
				else
				{
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt32Ref or IPMSInt32Ref");
				}
			}
			catch(Exception exc)
			{
				e = ComUtils.ParseException(exc);
			}
			finally
			{
				if(bLogFlag)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSLong.getValue", e);
				}
			}
			if (e != null)
			{
				throw e;
			}
		}
	}
}
}
