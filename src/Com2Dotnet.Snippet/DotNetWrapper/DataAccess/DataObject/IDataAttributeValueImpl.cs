/*
 * Presents a COM attribute value object to .NET as an IDataAttributeValue, with members to copy
 * from another value, compare with another value and count elements. Calls that take another value
 * first turn it into a raw COM pointer for the interface named by IPMSDataAttributeValueGuid. They
 * pass the GUID and pointer to the COM method and release the pointer in finally. Every member
 * logs entry and exit when logging is enabled and rethrows the exception from
 * ComUtils.ParseException only after cleanup. IBulkDataImpl derives from this class and reuses the
 * protected field.
 */
#region Using namespaces ...

using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Com = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;

#endregion Using namespaces ...

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    /// <summary>
    /// Dot Net wrapper design for Image Manager
    /// Attribute value (single value or list of values) that can be 
    /// obtained or inserted on a DataObject object.
    /// DataAttributeValues are returned by the method IDataObject->
    /// getAttribute(). 
    /// The content of an IDataAttributeValues objects can be compared
    /// to the content of another IDataAttributeValues object.
    /// </summary>
    /// 
    internal class IDataAttributeValueImpl : IDataAttributeValue
    {
        #region Data members

        /// <summary>
        /// COM object field.
        /// </summary>
        protected object comExternObject;

        /// <summary>
        /// Initialize the COM Object.
        /// </summary>
        /// <param name="passedObject">COM Object.</param>        
        public IDataAttributeValueImpl(object passedObject)
        {
            // The object is stored without a check; the field is protected so derived wrappers can
            // cast the same object to their own COM interfaces.
            comExternObject = passedObject;
        }

        #endregion Data members
        #region Private properties

        private Com.DataAccess.DataObject.IPMSDataAttributeValue IPMSDataAttributeValueRef
        {
            // Returns null when the object does not implement IPMSDataAttributeValue, making the
            // following call throw and be reported through ParseException.
            get { return comExternObject as Com.DataAccess.DataObject.IPMSDataAttributeValue; }
        }

        #endregion Private properties

        #region IDataAttributeValue Members

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="val">IDataAttributeValue.</param>
        void IDataAttributeValue.InitFrom(IDataAttributeValue val)
        {
            Exception exOut = null; IntPtr passedInterface1 = IntPtr.Zero;
            bool entryExitLoggingParam = ComUtils.EntryExitLogging("IDataAttributeValue");

            try
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttributeValue.InitFrom");
                }
                // The source value is converted to a pointer for the attribute value interface
                // before initFrom can use it; the pointer is released in finally.
                ComUtils.returnPureAsRequestedCOMInterface(val, ComUtils.IPMSDataAttributeValueGuid, ref passedInterface1);
                // The GUID tells the COM side which interface passedInterface1 points to.
                IPMSDataAttributeValueRef.initFrom(ref ComUtils.IPMSDataAttributeValueGuid, passedInterface1);
            }
            catch (Exception ex)
            {
                exOut = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttributeValue.InitFrom", exOut);
                }
                // Released on both paths; the pointer is still IntPtr.Zero if the conversion
                // failed.
                ComUtils.Release(passedInterface1);
            }

            if (exOut != null)
            {
                throw exOut;
            }
        }

        /// <summary>
        /// Compare
        /// </summary>
        /// <param name="compareValue">IDataAttributeValue</param>
        /// <returns>Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.CompareResult</returns>
        CompareResult IDataAttributeValue.Compare(IDataAttributeValue compareValue)
        {
            // The initial 0 is overwritten on success and never returned on failure, because the
            // exception is rethrown instead.
            CompareResult outVal = 0; Int32 retValue = 0;
            IntPtr passedInterface1 = IntPtr.Zero; Exception exOut = null;
            bool entryExitLoggingParam = ComUtils.EntryExitLogging("IDataAttributeValue");

            try
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttributeValue.Compare");
                }
                ComUtils.returnPureAsRequestedCOMInterface(compareValue, ComUtils.IPMSDataAttributeValueGuid, ref passedInterface1);
                // The COM side writes the comparison result into retValue as a plain int.
                IPMSDataAttributeValueRef.compare(ref ComUtils.IPMSDataAttributeValueGuid, passedInterface1, out retValue);

                // The int is cast straight to CompareResult with no range check, so a value with
                // no matching enum member is still returned as that number.
                outVal = (CompareResult)retValue;
            }
            catch (Exception ex)
            {
                exOut = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttributeValue.Compare", exOut);
                }
                // Runs whether or not the compare call succeeded.
                ComUtils.Release(passedInterface1);
            }

            if (exOut != null)
            {
                throw exOut;
            }

            // Return
            return outVal;
        }

        /// <summary>
        /// NrOfElements
        /// </summary>
        /// <value>Int32</value>
        Int32 IDataAttributeValue.NrOfElements
        {
            get
            {
                Exception exOut = null; Int32 outVal = default(Int32);
                bool entryExitLoggingParam = ComUtils.EntryExitLogging("IDataAttributeValue");

                try
                {
                    if (entryExitLoggingParam)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttributeValue.NrOfElements");
                    }
                    // The element count comes back directly in outVal, with no conversion.
                    IPMSDataAttributeValueRef.getNrOfElements(out outVal);
                }
                catch (Exception ex)
                {
                    exOut = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (entryExitLoggingParam)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttributeValue.NrOfElements", exOut);
                    }
                }

                // Thrown after finally, so exit logging always happens before the exception
                // reaches the caller.
                if (exOut != null)
                {
                    throw exOut;
                }

                // Return
                return outVal;
            }
        }
        #endregion IDataAttributeValue Members        
    }
}
