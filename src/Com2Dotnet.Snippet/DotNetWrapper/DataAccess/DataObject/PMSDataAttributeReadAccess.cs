/*
 * Exposes a COM attribute reader through the public IDataAttributeReadAccess interface, with one
 * getter per value kind. Each getter first calls the matching COM method with room for one
 * element. If the reported size differs from what was offered, it allocates an array of that size
 * and calls again. Scalar and string getters borrow their one-element probe array from a shared
 * cache and give it back in finally. Object and bulk getters receive interface pointers, wrap them
 * through PureDotnetWrapperFactory and release the raw pointers. Errors are mapped by
 * ComUtils.ParseException and logged, and a NotPresentException is not rethrown.
 */
using System;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
	/// <summary>
	/// Adapter from the untyped COM object passed in to the typed public read interface; every
	/// member is an explicit interface implementation, so it is reachable only through that
	/// interface.
	/// </summary>
	internal class IDataAttributeReadAccessImpl : Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeReadAccess
	{
		/// <summary>
		/// The object is stored without a type check; a wrong type only shows up when a getter
		/// runs.
		/// </summary>
		public IDataAttributeReadAccessImpl(object passedObject)
		{
			comExternObject = passedObject;
		}

		/// <summary>
		/// Held as object and cast on each use by IPMSDataAttributeReadAccessRef.
		/// </summary>
		private object comExternObject;

		/// <summary>
		/// Uses an as-cast, so it yields null if the stored object lacks the interface, and the
		/// following call then throws NullReferenceException inside the getter's try block, where
		/// ParseException handles it like any COM failure.
		/// </summary>
		private Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeReadAccess IPMSDataAttributeReadAccessRef
		{
			get
			{
				return comExternObject as Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeReadAccess;
			}
		}

        #region DataAttributeReadAccess
        /// <summary>
        /// Reads the attribute as bytes. A null result means no value: either the COM side reported
        /// zero elements, or a NotPresentException was raised before a result array existed.
        /// </summary>
        byte[] Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeReadAccess.Byte
		{
			get
			{
				// The probe array comes from a size-one cache and must go back through Free in
				// finally, even on the early return.
				byte[] _atemp = Private.Base.Utilities.Collections.ByteArraySizeOneCache.Cache.Alloc();
				byte[] _ret = null;
				int _size = 1;
				int _realSize = 0;
				int _newSize = 0;

				Exception _exception = null;
				bool _log = Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataAttributeReadAccess");
				try
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.Byte");
					}
					// First call offers a one-element buffer. The code treats _realSize as the
					// number of values present and _newSize as the buffer size the COM side needs.
					IPMSDataAttributeReadAccessRef.getByte(_size, _atemp, out _realSize, out _newSize);
					// Returning from inside try still runs finally, so exit logging and the cache
					// release happen on this path too.
					if (_realSize == 0) return null;
					// Example: an attribute with 4 bytes returns _newSize 4, so a 4-element array
					// is allocated and filled by a second call; with _newSize 1 the value is
					// already in _atemp.
					if (_newSize != _size)
					{
						_size = _newSize;
						_ret = new byte[_size];
						IPMSDataAttributeReadAccessRef.getByte(_size, _ret, out _realSize, out _newSize);
					}
					else
					{
						_ret = new byte[_size];
						// The single value is copied into a fresh array because _atemp goes back
						// to the cache in finally and may be handed out again.
						_ret[0] = _atemp[0];
					}
				}
				catch (Exception e)
				{
					_exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
				}
				finally
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogExit
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.Byte", _exception);
					}
					Private.Base.Utilities.Collections.ByteArraySizeOneCache.Cache.Free(ref _atemp);
				}
				// Only NotPresentException is swallowed. In that case the getter returns whatever
				// _ret holds at that point, which is null unless the failure came from the second
				// COM call.
				if(_exception != null && (! (_exception is Public.Exceptions.NotPresentException)))
					throw _exception;
				return _ret;
			}
		}

		/// <summary>
		/// Same probe-then-resize sequence as Byte, using getShort and a cache keyed by exact size.
		/// </summary>
		Int16[] Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeReadAccess.Int16
		{
			get
			{
				// Alloc(1) requests exactly one element from the exact-size cache; the same cache
				// takes it back in finally.
				Int16[] _atemp = Zentevik.EvvaVex.Private.Base.Utilities.Collections.Int16ArrayCacheExactSize.Cache.Alloc(1);
				Int16[] _ret = null;
				int _size = 1;
				int _realSize = 0;
				int _newSize = 0;

				Exception _exception = null;
				bool _log = Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataAttributeReadAccess");
				try
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.Int16");
					}
					IPMSDataAttributeReadAccessRef.getShort(_size, _atemp, out _realSize, out _newSize);
					if (_realSize == 0) return null;
					if (_newSize != _size)
					{
						_size = _newSize;
						_ret = new Int16[_size];
						IPMSDataAttributeReadAccessRef.getShort(_size, _ret, out _realSize, out _newSize);
					}
					else
					{
						_ret = new Int16[_size];
						// Copy out of the cached probe array before it is freed.
						_ret[0] = _atemp[0];
					}
				}
				catch (Exception e)
				{
					_exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
				}
				finally
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogExit
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.Int16", _exception);
					}
					Zentevik.EvvaVex.Private.Base.Utilities.Collections.Int16ArrayCacheExactSize.Cache.Free(ref _atemp);
				}
				if(_exception != null && (! (_exception is Public.Exceptions.NotPresentException)))
					throw _exception;
				return _ret;
			}
		}

		/// <summary>
		/// Same sequence as Byte, using getUnsignedShort.
		/// </summary>
		UInt16[] Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeReadAccess.UInt16
		{
			get
			{
				// A one-element array from the UInt16 exact-size cache, returned in finally.
				UInt16[] _atemp = Zentevik.EvvaVex.Private.Base.Utilities.Collections.UInt16ArrayCacheExactSize.Cache.Alloc(1);
				UInt16[] _ret = null;
				int _size = 1;
				int _realSize = 0;
				int _newSize = 0;

				Exception _exception = null;
				bool _log = Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataAttributeReadAccess");
				try
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.UInt16");
					}
					IPMSDataAttributeReadAccessRef.getUnsignedShort(_size, _atemp, out _realSize, out _newSize);
					if (_realSize == 0) return null;
					if (_newSize != _size)
					{
						_size = _newSize;
						_ret = new UInt16[_size];
						IPMSDataAttributeReadAccessRef.getUnsignedShort(_size, _ret, out _realSize, out _newSize);
					}
					else
					{
						_ret = new UInt16[_size];
						_ret[0] = _atemp[0];
					}
				}
				catch (Exception e)
				{
					_exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
				}
				finally
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogExit
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.UInt16", _exception);
					}
					Zentevik.EvvaVex.Private.Base.Utilities.Collections.UInt16ArrayCacheExactSize.Cache.Free(ref _atemp);
				}
				if(_exception != null && (! (_exception is Public.Exceptions.NotPresentException)))
					throw _exception;
				return _ret;
			}
		}

		/// <summary>
		/// Same sequence as Byte, using getLong to fill 32-bit integers.
		/// </summary>
		System.Int32[] Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeReadAccess.Int32
		{
			get
			{
				Exception _exception = null;
				// Borrowed from the Int32 size-one cache and returned in finally.
				System.Int32[] _atemp = Zentevik.EvvaVex.Private.Base.Utilities.Collections.Int32ArraySizeOneCache.Cache.Alloc();
				System.Int32[] _ret = null;
				int _size = 1;
				int _realSize = 0;
				int _newSize = 0;

				bool _log = Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataAttributeReadAccess");
				try
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.Int32");
					}
					IPMSDataAttributeReadAccessRef.getLong(_size, _atemp, out _realSize, out _newSize);
					if (_realSize == 0) return null;
					if (_newSize != _size)
					{
						_size = _newSize;
						_ret = new System.Int32[_size];
						IPMSDataAttributeReadAccessRef.getLong(_size, _ret, out _realSize, out _newSize);
					}
					else
					{
						_ret = new System.Int32[_size];
						// Copy needed because the probe array is recycled.
						_ret[0] = _atemp[0];
					}
				}
				catch (Exception e)
				{
					_exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
				}
				finally
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogExit
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.Int32", _exception);
					}
					Zentevik.EvvaVex.Private.Base.Utilities.Collections.Int32ArraySizeOneCache.Cache.Free(ref _atemp);
				}
				if(_exception != null && (! (_exception is Public.Exceptions.NotPresentException)))
					throw _exception;
				return _ret;
			}
		}

		/// <summary>
		/// Same sequence as Byte, using getUnsignedLong.
		/// </summary>
		UInt32[] Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeReadAccess.UInt32
		{
			get
			{
				// A one-element array from the UInt32 exact-size cache, freed in finally.
				UInt32[] _atemp = Zentevik.EvvaVex.Private.Base.Utilities.Collections.UInt32ArrayCacheExactSize.Cache.Alloc(1);
				UInt32[] _ret = null;
				int _size = 1;
				int _realSize = 0;
				int _newSize = 0;

				Exception _exception = null;
				bool _log = Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataAttributeReadAccess");
				try
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.UInt32");
					}
					IPMSDataAttributeReadAccessRef.getUnsignedLong(_size, _atemp, out _realSize, out _newSize);
					if (_realSize == 0) return null;
					if (_newSize != _size)
					{
						_size = _newSize;
						_ret = new UInt32[_size];
						IPMSDataAttributeReadAccessRef.getUnsignedLong(_size, _ret, out _realSize, out _newSize);
					}
					else
					{
						_ret = new UInt32[_size];
						_ret[0] = _atemp[0];
					}
				}
				catch (Exception e)
				{
					_exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
				}
				finally
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogExit
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.UInt32", _exception);
					}
					Zentevik.EvvaVex.Private.Base.Utilities.Collections.UInt32ArrayCacheExactSize.Cache.Free(ref _atemp);
				}
				if(_exception != null && (! (_exception is Public.Exceptions.NotPresentException)))
					throw _exception;
				return _ret;
			}
		}

		/// <summary>
		/// Reads 64-bit integers through getHyper, but without a cached probe array.
		/// </summary>
		Int64[] Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeReadAccess.Int64
		{
			get
			{
				// The result array is itself the probe buffer. When one element suffices, it is
				// returned as is, with no copy.
				Int64[] _ret = new Int64[1] ;
				int _size = 1;
				int _realSize = 0;
				int _newSize = 0;

				Exception _exception = null;
				bool _log = Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataAttributeReadAccess");
				try
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.Int64");
					}

					IPMSDataAttributeReadAccessRef.getHyper(_size, _ret, out _realSize, out _newSize);
					if (_realSize == 0) return null;
					// Only when more room is needed is the probe array replaced by one of size
					// _newSize and filled again.
					if (_newSize != _size)
					{
						_size = _newSize;
						_ret = new Int64[_size];
						IPMSDataAttributeReadAccessRef.getHyper(_size, _ret, out _realSize, out _newSize);
					}
				}
				catch (Exception e)
				{
					// Clearing the result ensures that a swallowed NotPresentException yields null
					// rather than a partly filled array.
					_ret = null;
					_exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
				}
				finally
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogExit
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.Int64", _exception);
					}
				}
				if(_exception != null && (! (_exception is Public.Exceptions.NotPresentException)))
					throw _exception;
				return _ret;
			}
		}

		/// <summary>
		/// Same uncached scheme as Int64, using getFloat.
		/// </summary>
		float[] Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeReadAccess.Single
		{
			get
			{
				Exception _exception = null;
				// Serves as both probe buffer and result when one value fits.
				float[] _ret = new float[1] ;
				int _size = 1;
				int _realSize = 0;
				int _newSize = 0;

				bool _log = Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataAttributeReadAccess");
				try
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.Single");
					}

					IPMSDataAttributeReadAccessRef.getFloat(_size, _ret, out _realSize, out _newSize);
					if (_realSize == 0) return null;
					if (_newSize != _size)
					{
						_size = _newSize;
						_ret = new float[_size];
						IPMSDataAttributeReadAccessRef.getFloat(_size, _ret, out _realSize, out _newSize);
					}
				}
				catch (Exception e)
				{
					// Clear the result so a tolerated failure returns null.
					_ret = null;
					_exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
				}
				finally
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogExit
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.Single", _exception);
					}
				}
				if(_exception != null && (! (_exception is Public.Exceptions.NotPresentException)))
					throw _exception;
				return _ret;
			}
		}

		/// <summary>
		/// Same uncached scheme as Int64, using getDouble.
		/// </summary>
		double[] Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeReadAccess.Double
		{
			get
			{
				Exception _exception = null;
				// Probe buffer that is returned directly when the attribute has a single value.
				double[] _ret = new double[1] ;
				int _size = 1;
				int _realSize = 0;
				int _newSize = 0;

				bool _log = Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataAttributeReadAccess");
				try
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.Double");
					}

					IPMSDataAttributeReadAccessRef.getDouble(_size, _ret, out _realSize, out _newSize);
					if (_realSize == 0) return null;
					if (_newSize != _size)
					{
						_size = _newSize;
						_ret = new double[_size];
						IPMSDataAttributeReadAccessRef.getDouble(_size, _ret, out _realSize, out _newSize);
					}
				}
				catch (Exception e)
				{
					// Clear the result so a tolerated failure returns null.
					_ret = null;
					_exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
				}
				finally
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogExit
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.Double", _exception);
					}
				}
				if(_exception != null && (! (_exception is Public.Exceptions.NotPresentException)))
					throw _exception;
				return _ret;
			}
		}

		/// <summary>
		/// Same cached probe-then-resize sequence as Byte, using getString.
		/// </summary>
		string[] Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeReadAccess.String
		{
			get
			{
				// Borrowed from the string size-one cache and returned in finally, so the first
				// string must be copied out first.
				string[] _atemp = Zentevik.EvvaVex.Private.Base.Utilities.Collections.StringArraySizeOneCache.Cache.Alloc();
				string[] _ret = null;
				int _size = 1;
				int _realSize = 0;
				int _newSize = 0;

				Exception _exception = null;
				bool _log = Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataAttributeReadAccess");
				try
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.String");
					}
					IPMSDataAttributeReadAccessRef.getString(_size, _atemp, out _realSize, out _newSize);
					if (_realSize == 0) return null;
					if (_newSize != _size)
					{
						_size = _newSize;
						_ret = new string[_size];
						IPMSDataAttributeReadAccessRef.getString(_size, _ret, out _realSize, out _newSize);
					}
					else
					{
						_ret = new string[_size];
						// The string reference is copied into a fresh array before the cached
						// array is released.
						_ret[0] = _atemp[0];
					}
				}
				catch (Exception e)
				{
					_exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
				}
				finally
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogExit
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.String", _exception);
					}
					Zentevik.EvvaVex.Private.Base.Utilities.Collections.StringArraySizeOneCache.Cache.Free(ref _atemp);
				}
				if(_exception != null && (! (_exception is Public.Exceptions.NotPresentException)))
					throw _exception;
				return _ret;
			}
		}

		/// <summary>
		/// Reads identifier strings with getDataROID, following the same sequence as the String
		/// getter.
		/// </summary>
		string[] Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeReadAccess.DataROID
		{
			get
			{
				Exception _exception = null;
				// The same string size-one cache as String, freed in finally.
				string[] _atemp = Zentevik.EvvaVex.Private.Base.Utilities.Collections.StringArraySizeOneCache.Cache.Alloc();
				string[] _ret = null;
				int _size = 1;
				int _realSize = 0;
				int _newSize = 0;

				bool _log = Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataAttributeReadAccess");
				try
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.DataROID");
					}
					IPMSDataAttributeReadAccessRef.getDataROID(_size, _atemp, out _realSize, out _newSize);
					if (_realSize == 0) return null;
					if (_newSize != _size)
					{
						_size = _newSize;
						_ret = new string[_size];
						IPMSDataAttributeReadAccessRef.getDataROID(_size, _ret, out _realSize, out _newSize);
					}
					else
					{
						_ret = new string[_size];
						// Copy before the cached probe array is recycled.
						_ret[0] = _atemp[0];
					}
				}
				catch (Exception e)
				{
					_exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
				}
				finally
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogExit
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.DataROID", _exception);
					}
					Zentevik.EvvaVex.Private.Base.Utilities.Collections.StringArraySizeOneCache.Cache.Free(ref _atemp);
				}
				if(_exception != null && (! (_exception is Public.Exceptions.NotPresentException)))
					throw _exception;
				return _ret;
			}
		}

		/// <summary>
		/// Returns the attribute's data objects as .NET wrappers built from COM interface pointers.
		/// </summary>
		Public.Interfaces.DataAccess.DataObject.IDataObject[] Public.Interfaces.DataAccess.DataObject.IDataAttributeReadAccess.DataObject
		{
			get
			{
				Public.Interfaces.DataAccess.DataObject.IDataObject[] _ret = null;
				Exception _exception = null;
				int _count = 0;
				int _realSize = 0;
				int _maxCount = 1;

				// Pointer buffer from a cache whose Alloc takes a minimum length; it goes back to
				// the cache in finally.
				IntPtr[] _dObjectArrayPntr = Private.Base.Utilities.Collections.IntPtrArrayCacheLargeEnough.Cache.Alloc(1);
				object[] _dObjectArray = null;
				// Zeroing the buffer means any slot the COM call does not fill holds IntPtr.Zero
				// when ReleaseArray later walks it.
				Private.Base.Com2Dotnet.Framework.ComUtils.ZeroIntPtrArray(_dObjectArrayPntr);

				bool _log = Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataAttributeReadAccess");
				try
				{
					if(_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.DataObject");
					}

					// The interface id is passed by ref to request IPMSDataObject pointers. Here
					// _count plays the role that _newSize plays in the scalar getters.
					IPMSDataAttributeReadAccessRef.getDataObject(_maxCount,
						ref Private.Base.Com2Dotnet.Framework.ComUtils.IPMSDataObjectGuid,
						_dObjectArrayPntr, out _realSize, out _count );
					// Nothing present: return null. Finally still releases and frees the pointer
					// buffer.
					if (_realSize == 0)
					{
						return null;
					}
					else if(_count != _maxCount)
					{
						// Pointers returned by the probe call are released before their buffer
						// goes back to the cache. Example: _count 3 leads to release, free,
						// Alloc(3), zero, then a second fetch of up to 3 pointers.
						Private.Base.Com2Dotnet.Framework.ComUtils.ReleaseArray(_dObjectArrayPntr);
						Private.Base.Utilities.Collections.IntPtrArrayCacheLargeEnough.Cache.Free(ref _dObjectArrayPntr);
						_maxCount = _count;
						_dObjectArrayPntr = Private.Base.Utilities.Collections.IntPtrArrayCacheLargeEnough.Cache.Alloc(_maxCount);
						Private.Base.Com2Dotnet.Framework.ComUtils.ZeroIntPtrArray(_dObjectArrayPntr);

						IPMSDataAttributeReadAccessRef.getDataObject(_maxCount,
							ref Private.Base.Com2Dotnet.Framework.ComUtils.IPMSDataObjectGuid,
							_dObjectArrayPntr, out _realSize, out _count );
					}

					// Scratch object array for the wrappers, sized by the number of values
					// actually returned and freed in finally.
					_dObjectArray = Private.Base.Utilities.Collections.ObjectArrayCacheLargeEnough.Cache.Alloc(_realSize);
					_ret = new Public.Interfaces.DataAccess.DataObject.IDataObject[_realSize];

					// Builds wrappers for the first _realSize pointers under the type name
					// "CPMSDataObject", writing them into _dObjectArray.
					Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.PureDotnetWrapperFactory.GetPureDotnetWrappersFor(_dObjectArrayPntr, _realSize,
						"CPMSDataObject", _dObjectArray);

					for(int _idx=0; _idx < _realSize; ++_idx)
					{
						// An as-cast, so any wrapper that does not implement IDataObject becomes a
						// null entry instead of throwing.
						_ret[_idx] = _dObjectArray[_idx] as Public.Interfaces.DataAccess.DataObject.IDataObject;
					}

				}
				catch (Exception e)
				{
					_exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
				}
				finally
				{
					if(_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogExit
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.DataObject", _exception);
					}
					// Raw pointers are released on every path, after wrapping, on the early return
					// and after a failure. The scratch arrays then go back to their caches.
					Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ReleaseArray(_dObjectArrayPntr);
					Private.Base.Utilities.Collections.IntPtrArrayCacheLargeEnough.Cache.Free(ref _dObjectArrayPntr);
					Private.Base.Utilities.Collections.ObjectArrayCacheLargeEnough.Cache.Free(ref _dObjectArray);
				}
				if(_exception != null && (! (_exception is Public.Exceptions.NotPresentException)))
					throw _exception;
				return _ret;
			}
		}

		/// <summary>
		/// Same pointer-fetching sequence as DataObject, but it requests IPMSBulkData pointers and
		/// wraps them as "CPMSBulkData".
		/// </summary>
		Public.Interfaces.DataAccess.Bulk.IBulkData[] Public.Interfaces.DataAccess.DataObject.IDataAttributeReadAccess.BulkData
		{
			get
			{
				Exception _exception = null;
				int _maxCount = 1;

				// Pointer buffer from the cache, zeroed below so unfilled slots stay IntPtr.Zero
				// for ReleaseArray.
				IntPtr[] _bulkDataArrayPntr = Private.Base.Utilities.Collections.IntPtrArrayCacheLargeEnough.Cache.Alloc(1);
				int _count = 0;
				int _realSize = 0;
				Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk.IBulkData[] _bulkDataArray = null;
				Private.Base.Com2Dotnet.Framework.ComUtils.ZeroIntPtrArray(_bulkDataArrayPntr);

				bool _log = Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataAttributeReadAccess");
				object[] _dataArray = null;
				try
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.BulkData");
					}
					IPMSDataAttributeReadAccessRef.getBulkData(_maxCount,
						ref Private.Base.Com2Dotnet.Framework.ComUtils.IPMSBulkDataGuid,
						_bulkDataArrayPntr, out _realSize, out _count);
					if (_realSize == 0)
					{
						return null;
					}
					else if (_count != _maxCount)
					{
						// Release the probe call's pointers before the buffer is swapped for one
						// of _count slots.
						Private.Base.Com2Dotnet.Framework.ComUtils.ReleaseArray(_bulkDataArrayPntr);
						Private.Base.Utilities.Collections.IntPtrArrayCacheLargeEnough.Cache.Free(ref _bulkDataArrayPntr);
						_maxCount = _count;
						_bulkDataArrayPntr = Private.Base.Utilities.Collections.IntPtrArrayCacheLargeEnough.Cache.Alloc(_maxCount);
						Private.Base.Com2Dotnet.Framework.ComUtils.ZeroIntPtrArray(_bulkDataArrayPntr);

						IPMSDataAttributeReadAccessRef.getBulkData(_maxCount,
							ref Private.Base.Com2Dotnet.Framework.ComUtils.IPMSBulkDataGuid,
							_bulkDataArrayPntr, out _realSize, out _count);
					}
					// Scratch array for the wrappers, freed in finally once the typed result array
					// has been filled.
					_dataArray = Private.Base.Utilities.Collections.ObjectArrayCacheLargeEnough.Cache.Alloc(_realSize);
					_bulkDataArray = new Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk.IBulkData[_realSize];

					Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.PureDotnetWrapperFactory.GetPureDotnetWrappersFor(
						_bulkDataArrayPntr, _realSize, "CPMSBulkData", _dataArray);

					for (int _idx = 0; _idx < _realSize; ++_idx)
					{
						// Entries that are not IBulkData come out as null.
						_bulkDataArray[_idx] = _dataArray[_idx] as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk.IBulkData;
					}

				}
				catch (Exception e)
				{
					_exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
				}
				finally
				{
					if (_log)
					{
						Private.Base.Com2Dotnet.Framework.ComUtils.LogExit
							(GetType().Assembly.FullName, GetType().Name, "IDataAttributeReadAccess.BulkData", _exception);
					}
					// Release the raw bulk-data pointers and return both scratch arrays on every
					// exit path.
					Private.Base.Com2Dotnet.Framework.ComUtils.ReleaseArray(_bulkDataArrayPntr);
					Private.Base.Utilities.Collections.IntPtrArrayCacheLargeEnough.Cache.Free(ref _bulkDataArrayPntr);
					Private.Base.Utilities.Collections.ObjectArrayCacheLargeEnough.Cache.Free(ref _dataArray);
				}
				if(_exception != null && (! (_exception is Public.Exceptions.NotPresentException)))
					throw _exception;
				return _bulkDataArray;
			}
		}
        #endregion
	}
}
