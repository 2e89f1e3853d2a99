/*
 * Presents a native ordered collection, reached through its IPMSOrderedCollection interface, as a
 * read-only, fixed-size .NET IList. Count calls getSize, the indexer calls get and wraps the
 * returned pointer, Contains passes an IUnknown pointer to contains, and GetEnumerator wraps a
 * native enumerator. CopyTo is built on Count and the indexer, so it makes one native get per
 * element. Every mutating member and IndexOf throw InProtectedException, and IsReadOnly and
 * IsFixedSize report true. Each member logs entry and exit when logging is on for "IList", runs
 * caught exceptions through ComUtils.ParseException and rethrows the result after the exit has
 * been logged.
 */
using System;
using System.Collections;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities;

using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Utilities
{
	internal class IListImpl : IList
	{
		public IListImpl(object passedObject)
		{
			comExternObject = passedObject;
		}
		/// <summary>
		/// Uses a soft cast, so an object without IPMSOrderedCollection yields null here rather
		/// than an exception from this property itself.
		/// </summary>
		private IPMSOrderedCollection IPMSOrderedCollectionRef
		{
			get
			{
				return comExternObject as IPMSOrderedCollection;
			}
		}


		#region IList Members


		/// <summary>
		/// Rejects every call: the InProtectedException thrown in the try is caught, converted by
		/// ComUtils.ParseException and rethrown after the exit log, so iReturnValue is never
		/// returned.
		/// </summary>
		public int Add(object obj)
		{
			System.Exception exceptionToRethrow = null;

			int iReturnValue = 0;
			bool bLogging = ComUtils.EntryExitLogging("IList");
			try
			{
				if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IList.Add");

				throw new InProtectedException("Do not call this method");
			}
			catch (System.Exception e)
			{
				exceptionToRethrow = ComUtils.ParseException(e);
			}
			finally
			{
				if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IList.Add", exceptionToRethrow);
			}
			if (exceptionToRethrow != null)
			{
				throw exceptionToRethrow;
			}
			return iReturnValue;
		}

		/// <summary>
		/// Maps the managed argument to its COM wrapper, takes an IUnknown pointer for it and lets
		/// the native collection decide membership; a nonzero flag means found.
		/// </summary>
		public bool Contains(object anObject)
		{
			System.Exception exceptionToRethrow = null;
			int containsFlag = 0;
			IntPtr pNative = IntPtr.Zero;
			bool bLogging = ComUtils.EntryExitLogging("IList");

			try
			{
				if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IList.Contains");
				Object wrapperObject = ComWrapperFactory.GetWrapperForObject(anObject);
				pNative = ComUtils.GetIUnknownForObject(wrapperObject);
				IPMSOrderedCollectionRef.contains(pNative, out containsFlag);
			}
			catch (System.Exception e)
			{
				exceptionToRethrow = ComUtils.ParseException(e);
			}
			finally
			{
				if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IList.Contains", exceptionToRethrow);
				// The pointer from GetIUnknownForObject is released here on the success and
				// failure paths; if the failure came before it was obtained, pNative is still
				// IntPtr.Zero.
				ComUtils.Release(pNative);
			}
			if (exceptionToRethrow != null)
			{
				throw exceptionToRethrow;
			}
			return (containsFlag != 0);
		}

		/// <summary>
		/// Like Add, this ends in whatever exception ComUtils.ParseException makes of the
		/// InProtectedException.
		/// </summary>
		void IList.Clear()
		{
			System.Exception exceptionToRethrow = null;
			bool bLogging = ComUtils.EntryExitLogging("IList");
			try
			{
				if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IList.Clear");

				throw new InProtectedException("Do not call this method");
			}
			catch (System.Exception e)
			{
				exceptionToRethrow = ComUtils.ParseException(e);
			}
			finally
			{
				if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IList.Clear", exceptionToRethrow);
			}
			if (exceptionToRethrow != null)
			{
				throw exceptionToRethrow;
			}
		}

		/// <summary>
		/// Rejected the same way as the mutators, even though Contains is answered by the native
		/// collection.
		/// </summary>
		public int IndexOf(object obj)
		{
			System.Exception exceptionToRethrow = null;

			int iReturnValue = 0;
			bool bLogging = ComUtils.EntryExitLogging("IList");
			try
			{
				if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IList.IndexOf");

				throw new InProtectedException("Do not call this method");
			}
			catch (System.Exception e)
			{
				exceptionToRethrow = ComUtils.ParseException(e);
			}
			finally
			{
				if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IList.IndexOf", exceptionToRethrow);
			}
			if (exceptionToRethrow != null)
			{
				throw exceptionToRethrow;
			}
			return iReturnValue;
		}

		/// <summary>
		/// Insert, Remove and RemoveAt all reject calls this way, which keeps the list fixed-size
		/// as IsFixedSize reports.
		/// </summary>
		public void Insert(int index, object obj)
		{
			System.Exception exceptionToRethrow = null;

			bool bLogging = ComUtils.EntryExitLogging("IList");
			try
			{
				if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IList.Insert");

				throw new InProtectedException("Do not call this method");
			}
			catch (System.Exception e)
			{
				exceptionToRethrow = ComUtils.ParseException(e);
			}
			finally
			{
				if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IList.Insert", exceptionToRethrow);
			}
			if (exceptionToRethrow != null)
			{
				throw exceptionToRethrow;
			}
		}

		public void Remove(object obj)
		{
			System.Exception exceptionToRethrow = null;

			bool bLogging = ComUtils.EntryExitLogging("IList");
			try
			{
				if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IList.Remove");

				throw new InProtectedException("Do not call this method");
			}
			catch (System.Exception e)
			{
				exceptionToRethrow = ComUtils.ParseException(e);
			}
			finally
			{
				if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IList.Remove", exceptionToRethrow);
			}
			if (exceptionToRethrow != null)
			{
				throw exceptionToRethrow;
			}
		}

		public void RemoveAt(int index)
		{
			System.Exception exceptionToRethrow = null;

			bool bLogging = ComUtils.EntryExitLogging("IList");
			try
			{
				if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IList.RemoveAt");

				throw new InProtectedException("Do not call this method");
			}
			catch (System.Exception e)
			{
				exceptionToRethrow = ComUtils.ParseException(e);
			}
			finally
			{
				if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IList.RemoveAt", exceptionToRethrow);
			}
			if (exceptionToRethrow != null)
			{
				throw exceptionToRethrow;
			}
		}

		#endregion

		#region ICollection Members

		/// <summary>
		/// Copies element by element through the indexer, so each slot costs a native get and a
		/// fresh wrapper request.
		/// </summary>
		public void CopyTo(Array passedArray, int index)
		{
			System.Exception exceptionToRethrow = null;

			bool bLogging = ComUtils.EntryExitLogging("IList");
			try
			{
				if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IList.CopyTo");


				// The size is read before the argument checks, so a failing getSize surfaces
				// before any argument error.
				int size = ((ICollection)this).Count;

				if (passedArray == null)
				{
					throw new ArgumentNullException("passedArray");
				}

				// Example: an array of length 5 with index 2 fits 3 elements, since 5 - 2 = 3 is
				// not below a size of 3; a size of 4 fails here. Multi-dimensional arrays are
				// rejected as well.
				if (((passedArray.Length - index) < size) ||
					 passedArray.Rank > 1 || index > passedArray.Length)
				{
					throw new ArgumentException("error in arguments");
				}

				if (index < 0)
				{
					throw new ArgumentOutOfRangeException("index");
				}
				// index serves as the destination cursor, starting at the caller's offset and
				// advancing once per element.
				for (int i = 0; i < size; ++i)
				{
					passedArray.SetValue(this[i], index);
					index++;
				}

			}
			catch (System.Exception e)
			{
				exceptionToRethrow = ComUtils.ParseException(e);
			}
			finally
			{
				if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IList.CopyTo", exceptionToRethrow);
			}
			if (exceptionToRethrow != null)
			{
				throw exceptionToRethrow;
			}
		}
		/// <summary>
		/// Each read makes a fresh native getSize call; nothing is cached, so the value follows the
		/// native collection.
		/// </summary>
		int ICollection.Count
		{
			get
			{
				int num = 0;
				System.Exception exceptionToRethrow = null;
				bool bLogging = ComUtils.EntryExitLogging("IList");
				try
				{
					if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IList.Count");

					IPMSOrderedCollectionRef.getSize(out num);

				}
				catch (System.Exception e)
				{
					exceptionToRethrow = ComUtils.ParseException(e);
				}
				finally
				{
					if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IList.Count", exceptionToRethrow);
				}
				if (exceptionToRethrow != null)
				{
					throw exceptionToRethrow;
				}
				return num;
			}
		}

		/// <summary>
		/// Always false; no locking is done around the native calls.
		/// </summary>
		bool ICollection.IsSynchronized
		{
			get
			{
				System.Exception exceptionToRethrow = null;
				bool retVal = false;
				bool bLogging = ComUtils.EntryExitLogging("IList");
				try
				{
					if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IList.IsSynchronized");
					retVal = false;
				}
				catch (System.Exception e)
				{
					exceptionToRethrow = ComUtils.ParseException(e);
				}
				finally
				{
					if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IList.IsSynchronized", exceptionToRethrow);
				}
				if (exceptionToRethrow != null)
				{
					throw exceptionToRethrow;
				}
				return retVal;
			}
		}

		/// <summary>
		/// Returns the object created with this wrapper, so code locking on it is serialized only
		/// against other code using the same SyncRoot.
		/// </summary>
		object ICollection.SyncRoot
		{
			get
			{
				System.Exception exceptionToRethrow = null;
				object retVal = null;
				bool bLogging = ComUtils.EntryExitLogging("IList");
				try
				{
					if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IList.SyncRoot");
					retVal = syncRootObject;
				}
				catch (System.Exception e)
				{
					exceptionToRethrow = ComUtils.ParseException(e);
				}
				finally
				{
					if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IList.SyncRoot", exceptionToRethrow);
				}
				if (exceptionToRethrow != null)
				{
					throw exceptionToRethrow;
				}
				return retVal;
			}
		}
		#endregion

		#region IEnumerable Members
		/// <summary>
		/// Asks the native collection for an enumerator by the IPMSEnumerator interface id and
		/// wraps the returned pointer under the name "CPMSEnumerator"; the as cast yields null if
		/// that wrapper is not an IEnumerator.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			IEnumerator retVal = null;
			IntPtr pIterator = IntPtr.Zero;
			System.Exception exceptionToRethrow = null;
			bool bLogging = ComUtils.EntryExitLogging("IList");
			try
			{
				if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IList.GetEnumerator");

				IPMSOrderedCollectionRef.getEnum(ref ComUtils.IPMSEnumeratorGuid, out pIterator);
				retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIterator, "CPMSEnumerator") as IEnumerator;
			}
			catch (System.Exception e)
			{
				exceptionToRethrow = ComUtils.ParseException(e);
			}
			finally
			{
				if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IList.GetEnumerator", exceptionToRethrow);
				// The raw iterator pointer is released once wrapping is done, on the success and
				// failure paths.
				ComUtils.Release(pIterator);
			}
			if (exceptionToRethrow != null)
			{
				throw exceptionToRethrow;
			}
			return retVal;
		}
		#endregion



		#region IList Members

		/// <summary>
		/// Always true, matching the mutators that throw.
		/// </summary>
		bool IList.IsReadOnly
		{
			get
			{
				System.Exception exceptionToRethrow = null;
				bool retVal = false;
				bool bLogging = ComUtils.EntryExitLogging("IList");
				try
				{
					if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IList.IsReadOnly");

					retVal = true;
				}
				catch (System.Exception e)
				{
					exceptionToRethrow = ComUtils.ParseException(e);
				}
				finally
				{
					if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IList.IsReadOnly", exceptionToRethrow);
				}
				if (exceptionToRethrow != null)
				{
					throw exceptionToRethrow;
				}
				return retVal;
			}
		}

		/// <summary>
		/// Always true; Add, Insert, Remove, RemoveAt, Clear and the indexer setter all reject
		/// calls.
		/// </summary>
		bool IList.IsFixedSize
		{
			get
			{
				System.Exception exceptionToRethrow = null;
				bool retVal = false;
				bool bLogging = ComUtils.EntryExitLogging("IList");
				try
				{
					if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IList.IsFixedSize");

					retVal = true;
				}
				catch (System.Exception e)
				{
					exceptionToRethrow = ComUtils.ParseException(e);
				}
				finally
				{
					if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IList.IsFixedSize", exceptionToRethrow);
				}
				if (exceptionToRethrow != null)
				{
					throw exceptionToRethrow;
				}
				return retVal;
			}
		}



		/// <summary>
		/// Reads fetch the element at index as an IUnknown pointer and wrap it under the name
		/// "unknown", requesting a wrapper on every read. Bounds are not checked here: the native
		/// get decides, and any failure comes back through ParseException. Writes are rejected like
		/// the other mutators.
		/// </summary>
		public object this[int index]
		{
			get
			{
				Object retVal = null;
				IntPtr nativeIUnknown = IntPtr.Zero;
				System.Exception exceptionToRethrow = null;
				bool bLogging = ComUtils.EntryExitLogging("IList");
				try
				{
					if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IList.get");

					IPMSOrderedCollectionRef.get(index, ref ComUtils.IID_IUNKNOWN, out nativeIUnknown);
					retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(nativeIUnknown, "unknown");
				}
				catch (System.Exception e)
				{
					exceptionToRethrow = ComUtils.ParseException(e);
				}
				finally
				{
					if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IList.get", exceptionToRethrow);
					// Released after wrapping, also when get or wrapping failed.
					ComUtils.Release(nativeIUnknown);
				}
				if (exceptionToRethrow != null)
				{
					throw exceptionToRethrow;
				}
				return retVal;
			}
			set
			{
				System.Exception exceptionToRethrow = null;
				bool bLogging = ComUtils.EntryExitLogging("IList");
				try
				{
					if (bLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IList.this");

					throw new InProtectedException("Do not call this method");
				}
				catch (System.Exception e)
				{
					exceptionToRethrow = ComUtils.ParseException(e);
				}
				finally
				{
					if (bLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IList.this", exceptionToRethrow);
				}
				if (exceptionToRethrow != null)
				{
					throw exceptionToRethrow;
				}
			}
		}

		#endregion
		/// <summary>
		/// The native object given at construction; every member reaches it through
		/// IPMSOrderedCollectionRef.
		/// </summary>
		private object comExternObject;
		/// <summary>
		/// Created once per instance and handed out by SyncRoot.
		/// </summary>
		private Object syncRootObject = new Object();

	}
}
