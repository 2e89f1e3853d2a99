/*
 * Wraps a COM attribute value factory behind the public IDataAttributeValueFactory interface. Its
 * one method asks the COM side for a new attribute value and wraps the returned pointer in a .NET
 * object. The raw pointer is then released. Unlike the read getters, it rethrows every mapped
 * exception, NotPresentException included.
 */
using System;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
	internal class IDataAttributeValueFactoryImpl : Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory
	{
		public IDataAttributeValueFactoryImpl(object passedObject)
		{
			comExternObject = passedObject;
		}

		private object comExternObject;

		private Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory IPMSDataAttributeValueFactoryRef
		{
			get
			{
				return comExternObject as Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory;
			}
		}

        #region DataAttributeValueFactory
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValue Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory.CreateDataAttributeValue(int pmsRepresentation,
			uint tag, string objectType)
		{
			Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValue _ret = null;
			IntPtr _newDataAttribute = IntPtr.Zero;

			Exception _exception = null;
			bool _log = Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataAttributeValueFactory");
			try
			{
				if (_log)
				{
					Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry
						(GetType().Assembly.FullName, GetType().Name, "IDataAttributeValueFactory.CreateDataAttributeValue");
				}
				// The uint tag is cast to int, which in the default unchecked context keeps the
				// bit pattern, so 0x80000000 arrives as -2147483648. The value interface id is
				// passed by ref, and the new pointer comes back in _newDataAttribute.
				IPMSDataAttributeValueFactoryRef.createDataAttributeValue(
					pmsRepresentation,
					(int)tag,
					objectType, ref Private.Base.Com2Dotnet.Framework.ComUtils.IPMSDataAttributeValueGuid, ref _newDataAttribute);

				// The wrapper is requested under the type name "unknown"; an as-cast yields null
				// if it is not an IDataAttributeValue.
				_ret = Private.Base.Com2Dotnet.Framework.PureDotnetWrapperFactory.GetPureDotnetWrapperFor(_newDataAttribute, "unknown")
					as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValue;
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
						(GetType().Assembly.FullName, GetType().Name, "IDataAttributeValueFactory.CreateDataAttributeValue", _exception);
				}
				// The raw pointer is released in finally on both paths; the caller holds only the
				// wrapper.
				Private.Base.Com2Dotnet.Framework.ComUtils.Release(_newDataAttribute);
			}
			// No exception type is tolerated here, unlike the read getters.
			if(_exception != null) throw _exception;
			return _ret;
		}
        #endregion
	}
}
