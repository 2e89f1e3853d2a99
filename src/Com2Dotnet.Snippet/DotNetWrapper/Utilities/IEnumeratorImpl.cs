/*
 * Adapts a native enumerator object, reached through its IPMSEnumerator interface, to the .NET
 * IEnumerator contract. MoveNext asks the native side for one element at a time, wraps any fetched
 * pointer as a managed object and stores it. Current only hands back that stored object, so it
 * yields null until MoveNext has found an element. Each member logs entry and exit when logging is
 * on for "IEnumerator". It converts caught exceptions with ComUtils.ParseException and rethrows
 * the result only after the finally block has logged the exit.
 */
using System;
using System.Collections;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Public.Exceptions;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Utilities
{
	internal class IEnumeratorImpl: IEnumerator
	{
		public IEnumeratorImpl(Object passedObject)
		{
			comExternObject = passedObject;
		}

		//Top Level Property for CCW for C++ object
		IPMSEnumerator IPMSEnumeratorRef
		{
			get
			{
				// An object without IPMSEnumerator makes every member that goes through this
				// property fail with FailException instead of a null reference.
				if (!(comExternObject is IPMSEnumerator))
					throw new FailException(comExternObject.GetType().FullName + "does not support Interface IPMSEnumerator");
				else
					return comExternObject as IPMSEnumerator;
			}
		}

		//IEnumeration
		bool IEnumerator.MoveNext()
		{
			System.Exception exceptionToRethrow = null;
			bool bReturnValue = false;
			int status = 0;
			IntPtr[] objectArray = null;
			bool bLogging = ComUtils.EntryExitLogging("IEnumerator");

			try
			{
				if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IEnumerator.Enumerator");
				// A pooled one-slot array receives the fetched pointer; it goes back to the cache
				// in the finally, after ReleaseArray has dealt with the slot.
				objectArray = IntPtrArrayCacheExactSize.Cache.Alloc(1);
				ComUtils.ZeroIntPtrArray(objectArray); //need the zero, in case the next call to fetch completes without any objects
				IPMSEnumeratorRef.next(1, ref ComUtils.IID_IUNKNOWN, objectArray, out status);
				// Nonzero status means the native call produced an element, for example status 1
				// for the single element requested; zero marks the end and clears the stored
				// object.
				bReturnValue = (status != 0);
				if (bReturnValue)
				{
					// The wrapper is built here, before the finally releases the pointer held in
					// the slot.
					cachedObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(objectArray[0], "unknown");
				}
				else
				{
					cachedObject = null;
				}
			}
			catch (System.Exception e)
			{
				exceptionToRethrow = ComUtils.ParseException(e);
			}
			finally
			{
				if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IEnumerator.Enumerator", exceptionToRethrow);

				ComUtils.ReleaseArray(objectArray);
				IntPtrArrayCacheExactSize.Cache.Free(ref objectArray);
			}
			if (exceptionToRethrow != null)
			{
				throw exceptionToRethrow;
			}

			return bReturnValue;
		}

		void IEnumerator.Reset()
		{
			System.Exception exceptionToRethrow = null;
			bool bLogging = ComUtils.EntryExitLogging("IEnumerator");
			try
			{
				if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IEnumerator.Enumerator");
				IPMSEnumeratorRef.reset();
			}
			catch (System.Exception e)
			{
				exceptionToRethrow = ComUtils.ParseException(e);
			}
			finally
			{
				if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IEnumerator.Enumerator", exceptionToRethrow);
			}
			if (exceptionToRethrow != null)
			{
				throw exceptionToRethrow;
			}
		}

		object IEnumerator.Current
		{
			get
			{
				System.Exception exceptionToRethrow = null;
				Object returnObject = null;
				bool bLogging = ComUtils.EntryExitLogging("IEnumerator");
				try
				{
					if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IEnumerator.Enumerator");
					// Returns whatever the last MoveNext stored: null before the first call and
					// after the end has been reached.
					returnObject = cachedObject;
				}
				catch (System.Exception e)
				{
					exceptionToRethrow = ComUtils.ParseException(e);
				}
				finally
				{
					if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IEnumerator.Enumerator", exceptionToRethrow);
				}
				if (exceptionToRethrow != null)
				{
					throw exceptionToRethrow;
				}
				return returnObject;
			}
		}

		//Data
		Object comExternObject;
		/// <summary>
		/// Set only by MoveNext and read only by Current.
		/// </summary>
		Object cachedObject = null;


	}

}
