/*
 * Adapts a wrapped object to the IPMSDataROID interface by forwarding reads and writes of its
 * single string Value to the object's IDataROID implementation. Both methods share the same
 * pattern: log entry if tracing is on, cast and call, or throw FailException when the cast fails.
 * The caught exception is converted by ComUtils.ParseException, logged on exit, and rethrown.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using IDataROID = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataROID;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    class IPMSDataROIDImpl : IPMSDataROID
    {
         /// <summary>
         /// Checked against IDataROID on each call rather than at construction, so an unsuitable or
         /// null object is only reported when a method runs.
         /// </summary>
         private object pureInnerObject;

        // constructor

         public IPMSDataROIDImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        // custom reference types to avoid type casting all the time

        IDataROID IDataROIDRef
        {
            // Returns null rather than throwing when the cast fails. Both methods rely on that
            // null check to choose their failure branch.
            get { return pureInnerObject as IDataROID; }
        }

        void IPMSDataROID.setValue(string valueRenamed)
        {
            System.Exception exception = null;
            bool trace = ComUtils.EntryExitLogging("IPMSDataROID");
            try
            {
                if (trace)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataROID.setValue");
                }

                if (IDataROIDRef != null)
                {
                    // Assigns the string to the wrapped Value property. A null string is passed on
                    // as is.
                    IDataROIDRef.Value = valueRenamed;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataROIDRef or IPMSDataROIDRef");
                }
            }
            catch (System.Exception e)
            {
                // Stored instead of thrown so the exit log can record it before the rethrow below.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (trace)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataROID.setValue", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }

        void IPMSDataROID.getValue(out string valueRenamed)
        {
            // Set to null before the try so the out parameter is definitely assigned, because the
            // catch path also reaches the end of the method.
            valueRenamed = null;
            System.Exception exception = null;
            bool trace = ComUtils.EntryExitLogging("IPMSDataROID");

            try
            {
                if (trace)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataROID.getValue");
                }
                
                if (IDataROIDRef != null)
                {
                    valueRenamed = IDataROIDRef.Value;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataROIDRef or IPMSDataROIDRef");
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
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataROID.getValue", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }
    }

}
