/*
 * Creates data attributes through a COM factory object and returns them as managed IDataAttribute
 * wrappers. The COM factory fills in a raw interface pointer for the IPMSDataAttribute GUID.
 * PureDotnetWrapperFactory then turns that pointer into a wrapper requested under
 * "CPMSDataAttribute". The pointer is passed to ComUtils.Release in finally whether or not
 * wrapping succeeded. Errors are converted, logged at exit and rethrown, as in the other wrappers.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using System;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    internal class IDataAttributeFactoryImpl : IDataAttributeFactory
    {
        /// <summary>
        /// Held as object and cast only when used, so a mismatched object surfaces as a failure on
        /// the first call rather than at construction.
        /// </summary>
        private object comExternObject;

        public IDataAttributeFactoryImpl(object passedObject)
        {
            this.comExternObject = passedObject;
        }

        // get the correct ref from the external Com object
        private IPMSDataAttributeFactory IPMSDataAttributeFactoryRef
        {
            get
            {
                return comExternObject as IPMSDataAttributeFactory;
            }
        }

        #region IDataAttributeFactory Member

        IDataAttribute IDataAttributeFactory.CreateDataAttribute(uint tag, int pmsRepresentation, int dicomRepresentation, string objectType)
        {
            IDataAttribute externalReturnValue = null;
            Exception externalException = null;
            IntPtr comPtrValue = System.IntPtr.Zero;

            bool EntryExitLoggingActive = ComUtils.EntryExitLogging("IDataAttributeFactory");
            try
            {
                if (EntryExitLoggingActive)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttributeFactory.CreateDataAttribute");

                // The uint tag is cast to int, and in the default unchecked context its bits are
                // kept, so 0x80000000 arrives as -2147483648.
                IPMSDataAttributeFactoryRef.createDataAttribute((int)tag, pmsRepresentation, dicomRepresentation, objectType, ref ComUtils.IPMSDataAttributeGuid, ref comPtrValue);

                // The as cast yields null rather than throwing if the wrapper is not an
                // IDataAttribute.
                externalReturnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(comPtrValue, "CPMSDataAttribute") as IDataAttribute;
            }
            catch (Exception ex)
            {
                externalException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (EntryExitLoggingActive)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttributeFactory.CreateDataAttribute", externalException);

                // comPtrValue is still IntPtr.Zero here if createDataAttribute threw before
                // filling it.
                ComUtils.Release(comPtrValue);
            }

            if (externalException != null)
            {
                throw externalException;
            }

            return externalReturnValue;
        }

        #endregion
    }
}
