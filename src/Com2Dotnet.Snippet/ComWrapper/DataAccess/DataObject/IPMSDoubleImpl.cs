/*
 * Adapts a wrapped object to the IPMSDouble interface by forwarding reads and writes of its single
 * double Value to the object's IDouble implementation. Both methods log entry when tracing is on,
 * then cast and call, or throw FailException if the cast fails. Any exception is converted by
 * ComUtils.ParseException, logged on exit, then rethrown.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using IDouble = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDouble;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    class IPMSDoubleImpl : IPMSDouble
    {
         /// <summary>
         /// Not type-checked at construction; every call tests it against IDouble, so a null or
         /// unsuitable object only fails when a method is used.
         /// </summary>
         private object pureInnerObject;

        // constructor

         public IPMSDoubleImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        // custom reference types to avoid type casting all the time

        IDouble IDoubleRef
        {
            // Yields null rather than throwing when the cast fails, which is what both methods
            // test before calling.
            get { return pureInnerObject as IDouble; }
        }

        void IPMSDouble.setValue(double valueRenamed)
        {
            System.Exception exception = null;
            bool trace = ComUtils.EntryExitLogging("IPMSDouble");
            try
            {
                if (trace)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDouble.setValue");
                }

                if (IDoubleRef != null)
                {
                    IDoubleRef.Value = valueRenamed;
                }
                else
                {
                    // If the wrapped object is null, GetType throws a NullReferenceException here,
                    // which the catch block handles like any failure.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDoubleRef or IPMSDoubleRef");
                }
            }
            catch (System.Exception e)
            {
                // Stored so the finally block can log the exit with it before the rethrow below.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (trace)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDouble.setValue", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }

        void IPMSDouble.getValue(out double valueRenamed)
        {
            // Defaulted to 0.0 before the try because the catch path also reaches the end of the
            // method, so the out parameter must already be assigned.
            valueRenamed = 0.0;
            System.Exception exception = null;
            bool trace = ComUtils.EntryExitLogging("IPMSDouble");

            try
            {
                if (trace)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDouble.getValue");
                }
                
                if (IDoubleRef != null)
                {
                    valueRenamed = IDoubleRef.Value;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDoubleRef or IPMSDoubleRef");
                }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (trace)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDouble.getValue", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }
    }

}
