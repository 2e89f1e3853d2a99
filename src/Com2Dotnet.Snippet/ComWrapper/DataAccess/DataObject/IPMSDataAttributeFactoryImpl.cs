/*
 * Lets COM callers create a data attribute through a wrapped IDataAttributeFactory and receive it
 * as a raw pointer for the interface id they ask for. The attribute is built from the tag, two
 * representation codes and a type string. It is then passed to
 * ComUtils.returnPureAsRequestedCOMInterface, and failures are logged and rethrown after
 * ComUtils.ParseException.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Log;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    /// <summary>
    /// Summary description for IPMSDataAttributeFactoryImpl.
    /// </summary>
	internal class IPMSDataAttributeFactoryImpl: Ipms.DataAccess.DataObject.IPMSDataAttributeFactory
    {
        private object pureInnerObject;

        public IPMSDataAttributeFactoryImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Null unless the wrapped object implements IDataAttributeFactory.
        /// </summary>
        private Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory IDataAttributeFactoryRef
        {
            get { return pureInnerObject as Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory; }
        }
      

        #region IPMSDataAttributeFactory Members

        void Ipms.DataAccess.DataObject.IPMSDataAttributeFactory.createDataAttribute(int Tag, int pmsRepresentation, int dicomRepresentation, string type, ref System.Guid riid, ref IntPtr ppIDataAttribute)
        {
            // ppIDataAttribute is a ref parameter, so it is cleared first, discarding whatever the
            // caller passed in before any work is done.
            ppIDataAttribute = IntPtr.Zero;
            
            Exception caughtException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");

                Object dataAttributeRef = null;
                // Tag is cast to uint on the way in; in an unchecked context a negative tag wraps,
                // so -2 becomes 4294967294, while the representation codes and type string pass
                // unchanged.
                if (IDataAttributeFactoryRef != null)
                    dataAttributeRef = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, pmsRepresentation, dicomRepresentation, type);
                else
                    throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");

                // Runs only if creation succeeded; riid is passed on by value here even though
                // this method receives it by ref.
                ComUtils.returnPureAsRequestedCOMInterface(dataAttributeRef, riid, ref ppIDataAttribute);
			}
            catch (Exception exc)
            {
                caughtException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", caughtException );
            }
            if (caughtException != null)
                throw caughtException;  
        }


        #endregion

    }

}
