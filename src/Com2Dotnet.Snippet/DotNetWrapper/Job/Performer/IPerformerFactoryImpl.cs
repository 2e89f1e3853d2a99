/*
 * Wraps a COM object that implements IPMSPerformerFactory behind the .NET IPerformerFactory
 * interface. CreatePerformerOfType passes the type string and the performer interface id to the
 * COM factory. It wraps the returned raw pointer as a .NET IPerformer of kind CPMSPerformer and
 * releases the raw pointer in finally. Logging and exception conversion follow the pattern of the
 * other wrappers: exit is logged before any converted exception is rethrown.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job.Performer
{
    internal class IPerformerFactoryImpl : IPerformerFactory
    {
        private object comExternObject;
        /// <summary>
        /// The as cast gives null when the object does not implement IPMSPerformerFactory; the call
        /// then throws NullReferenceException, which is caught and converted.
        /// </summary>
        private Ipms.Job.Performer.IPMSPerformerFactory IPMSPerformerFactoryRef => comExternObject as Ipms.Job.Performer.IPMSPerformerFactory;

        public IPerformerFactoryImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

        IPerformer IPerformerFactory.CreatePerformerOfType(string performerType)
        {
            IPerformer pmsPerformer = null;
            // Starts as IntPtr.Zero so the Release in finally has a defined value if
            // createPerformerOfType throws.
            var punkPerformer = System.IntPtr.Zero;
            Exception theException = null;
            var entryExitLogging = ComUtils.EntryExitLogging("IPerformerFactory");

            try
            {
                // Log the Entry into this method
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(
                         GetType().Assembly.FullName,
                         GetType().Name,
                         "IPerformerFactory.CreatePerformerOfType"
                         );
                }

                // The performer type string is passed through unchanged; the GUID requests the
                // performer interface for the returned pointer.
                IPMSPerformerFactoryRef.createPerformerOfType(performerType, ref ComUtils.IPMSPerformerGuid, out punkPerformer);

                // Wrapping happens before finally releases the raw pointer; the as cast returns
                // null if the wrapper is not an IPerformer, and that null reaches the caller.
                pmsPerformer = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(punkPerformer, "CPMSPerformer") as IPerformer;
            }
            catch (System.Exception exception)
            {
                theException = ComUtils.ParseException(exception);
            }
            finally
            {
                // Log the Exit of this method
                if (entryExitLogging)
                {
                    ComUtils.LogExit(
                        GetType().Assembly.FullName,
                        GetType().Name,
                        "IPerformerFactory.CreatePerformerOfType",
                         theException
                        );
                }

                // Releases the raw pointer on both success and failure.
                ComUtils.Release(punkPerformer);
            }

            // Throw the exception.
            if (theException != null)
                throw theException;

            return pmsPerformer;
        }
    }
}
