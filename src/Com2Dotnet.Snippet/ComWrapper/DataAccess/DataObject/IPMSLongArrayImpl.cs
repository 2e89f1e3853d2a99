/*
 * Adapts a wrapped object to the IPMSLongArray interface by passing element, range, capacity and
 * init calls to the object's IInt32Array implementation. Each method runs the same sequence. It
 * reads the logging switch for "IPMSLongArray" and logs entry. It then forwards the call, or
 * throws FailException when the object lacks IInt32Array. Any caught exception is converted with
 * ComUtils.ParseException, the exit is logged with it, and it is thrown after the finally block.
 * Only getElementsRange reshapes data, copying the returned array into the caller's buffer; the
 * other methods pass arguments and results through unchanged.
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
	/// Generated implementation class for IPMSLongArray.
	/// </summary>
	internal class IPMSLongArrayImpl : IPMSLongArray
	{
		///<summary>field for inner pure object.</summary>
		private Object pureInnerObject;
		
		///<summary>constructor for impl.</summary>
		public IPMSLongArrayImpl(Object passedObject)
		{
			pureInnerObject = passedObject;
		}
		/// <summary>
		/// Cast reference to interface.
		/// </summary>
		private IInt32Array IInt32ArrayRef
		{
			get
			{
				// Null when the wrapped object does not implement IInt32Array; every method tests
				// this to choose between forwarding and FailException.
				return pureInnerObject as IInt32Array;
			}
		}

		/// <summary>

		/// Sets the elements range.

		/// </summary>

		/// <param name="beginIndex">The begin index.</param>

		/// <param name="endIndex">The end index.</param>

		/// <param name="nrOfElements">The nr of elements.</param>

		/// <param name="pValues">The p values.</param>
		void IPMSLongArray.setElementsRange(Int32 beginIndex, Int32 endIndex, Int32 nrOfElements, Int32[] pValues)
		{
			Exception e = null;
			bool bLogFlag = ComUtils.EntryExitLogging("IPMSLongArray");
			try
			{
				if(bLogFlag)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSLongArray.setElementsRange");
				}
				if(IInt32ArrayRef != null)
				{
					// No bounds are checked here; whatever the IInt32Array implementation throws
					// for a bad range goes through the catch below.
					IInt32ArrayRef.SetElementsRange(beginIndex,endIndex,pValues);
				}
				else
				{
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt32ArrayRef or IPMSInt32ArrayRef");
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
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSLongArray.setElementsRange", e);
				}
			}
			if (e != null)
			{
				throw e;
			}
		}

		/// <summary>

		/// Sets the element.

		/// </summary>

		/// <param name="index">The index.</param>

		/// <param name="valueRenamed">The value renamed.</param>
		void IPMSLongArray.setElement(Int32 index, Int32 valueRenamed)
		{
			Exception e = null;
			bool bLogFlag = ComUtils.EntryExitLogging("IPMSLongArray");
			try
			{
				if(bLogFlag)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSLongArray.setElement");
				}
				if(IInt32ArrayRef != null)
				{
					// Writes through the IInt32Array indexer; whatever that indexer throws for an
					// out-of-range index reaches the caller as the converted exception.
					IInt32ArrayRef[index] = valueRenamed;
				}
				else
				{
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt32ArrayRef or IPMSInt32ArrayRef");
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
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSLongArray.setElement", e);
				}
			}
			if (e != null)
			{
				throw e;
			}
		}

		/// <summary>

		/// Gets the elements range.

		/// </summary>

		/// <param name="beginIndex">The begin index.</param>

		/// <param name="endIndex">The end index.</param>

		/// <param name="nrOfElements">The nr of elements.</param>

		/// <param name="pValues">The p values.</param>
		void IPMSLongArray.getElementsRange(Int32 beginIndex, Int32 endIndex, Int32 nrOfElements, Int32[] pValues)
		{
			Exception e = null;
			bool bLogFlag = ComUtils.EntryExitLogging("IPMSLongArray");
			try
			{
				if(bLogFlag)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSLongArray.getElementsRange");
				}
				if(IInt32ArrayRef != null)
				{
					// The range comes back as a new array result; the caller's pValues is filled
					// from it below rather than passed down.
					Int32[] values = (IInt32ArrayRef.GetElementsRange(beginIndex,endIndex));
					if(values != null)
					{
						// Copies no more than the caller asked for and no more than was returned.
						// Asking for 5 when 3 came back copies 3 and leaves pValues[3] and
						// pValues[4] as they were.
						Int32 elementCount = Math.Min(nrOfElements,values.Length);
						// A null values or pValues lets the call succeed without copying anything.
						// If pValues is shorter than elementCount, or nrOfElements is negative,
						// Array.Copy throws and the error goes through the catch below.
						if(pValues != null)
						{
							// pValues is a plain array argument, so the results reach the caller
							// by overwriting its existing elements from index 0, not by replacing
							// the array.
							Array.Copy(values,pValues,elementCount);
						}
					}
				}
				else
				{
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt32ArrayRef or IPMSInt32ArrayRef");
				}
			}
			catch(Exception exc)
			{
				// Held instead of thrown so the exit log in finally receives it before the caller
				// does.
				e = ComUtils.ParseException(exc);
			}
			finally
			{
				if(bLogFlag)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSLongArray.getElementsRange", e);
				}
			}
			if (e != null)
			{
				throw e;
			}
		}

		/// <summary>

		/// Gets the element.

		/// </summary>

		/// <param name="index">The index.</param>

		/// <param name="pValue">The p value.</param>
		void IPMSLongArray.getElement(Int32 index, out Int32 pValue)
		{
			// Assigned first because an exception can leave the try before pValue is set, and an
			// out parameter must be assigned on every path that reaches the end.
			pValue = 0;
			Exception e = null;
			bool bLogFlag = ComUtils.EntryExitLogging("IPMSLongArray");
			try
			{
				if(bLogFlag)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSLongArray.getElement");
				}
				if(IInt32ArrayRef != null)
				{
					pValue = IInt32ArrayRef[index];
				}
				else
				{
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt32ArrayRef or IPMSInt32ArrayRef");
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
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSLongArray.getElement", e);
				}
			}
			if (e != null)
			{
				throw e;
			}
		}

		/// <summary>

		/// Gets the capacity.

		/// </summary>

		/// <param name="pLength">Length of the p.</param>
		void IPMSLongArray.getCapacity(out Int32 pLength)
		{
			// Same reason as in getElement: the try can be left before pLength is assigned.
			pLength = 0;
			Exception e = null;
			bool bLogFlag = ComUtils.EntryExitLogging("IPMSLongArray");
			try
			{
				if(bLogFlag)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSLongArray.getCapacity");
				}
				if(IInt32ArrayRef != null)
				{
					// Read from the implementation on every call; this wrapper caches nothing.
					pLength = IInt32ArrayRef.Capacity;
				}
				else
				{
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt32ArrayRef or IPMSInt32ArrayRef");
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
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSLongArray.getCapacity", e);
				}
			}
			if (e != null)
			{
				throw e;
			}
		}

		/// <summary>

		/// Inits the specified length.

		/// </summary>

		/// <param name="length">The length.</param>
		void IPMSLongArray.init(Int32 length)
		{
			Exception e = null;
			bool bLogFlag = ComUtils.EntryExitLogging("IPMSLongArray");
			try
			{
				if(bLogFlag)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSLongArray.init");
				}
				if(IInt32ArrayRef != null)
				{
					// Passes length straight to Init; what happens to existing contents or to a
					// negative length is decided by the implementation.
					IInt32ArrayRef.Init(length);
				}
				else
				{
				throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInt32ArrayRef or IPMSInt32ArrayRef");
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
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSLongArray.init", e);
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
