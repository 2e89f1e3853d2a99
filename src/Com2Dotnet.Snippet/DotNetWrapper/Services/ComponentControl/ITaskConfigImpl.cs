/*
 * Exposes a COM task-configuration object through the .NET ITaskConfig interface, with one
 * read-only property whose getter calls the COM side on every read. The getter logs entry, calls
 * COM for a pointer and wraps that pointer as an IDataObject. In finally it logs exit and releases
 * the pointer, and then it throws any exception that ParseException produced.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Services.ComponentControl
{
   class ITaskConfigImpl : ITaskConfig
   {
      #region private vars

      private Object comExternObject;

      #endregion

      #region private access to external COM object

      /// <summary>
      /// A stored object that is not an IPMSTaskConfig makes this null, and the getter's COM call
      /// then fails into the usual catch path.
      /// </summary>
      private IPMSTaskConfig IPMSTaskConfigRef
      {
         get { return comExternObject as IPMSTaskConfig; }
      }
      #endregion


      #region ITaskConfig Members

      /// <summary>
      /// Nothing is cached, so reading the property twice makes two COM round trips and builds the
      /// result twice through GetPureDotnetWrapperFor.
      /// </summary>
      public IDataObject TaskTypes
      {
         get
         {

            System.Exception com2dotnetException = null;
            IDataObject returnValue = null;
            IntPtr thisreturnValue = IntPtr.Zero;

            bool logging = ComUtils.EntryExitLogging("ITaskConfig");

            try
            {

               if (logging)
               {
                  ComUtils.LogEntry(this.GetType().Assembly.FullName
                     , this.GetType().Name
                     , "ITaskConfig.TaskTypes");
               }

               // Only an output pointer is requested, tagged with the IPMSDataObjectGuid
               // interface, passed by ref.
               IPMSTaskConfigRef.getTaskTypes(
                   ref ComUtils.IPMSDataObjectGuid,
                   out thisreturnValue);
               returnValue = PureDotnetWrapperFactory
                   .GetPureDotnetWrapperFor(thisreturnValue, "CPMSDataObject")
                   as IDataObject;
            }
            catch (System.Exception e)
            {
               com2dotnetException = ComUtils.ParseException(e);
            }
            finally
            {
               if (logging)
               {
                  ComUtils.LogExit(this.GetType().Assembly.FullName
                     , this.GetType().Name
                     , "ITaskConfig.TaskTypes", com2dotnetException);
               }
               // Runs after wrapping on success; if getTaskTypes threw first, the value passed
               // here is still IntPtr.Zero.
               ComUtils.Release(thisreturnValue);
            }

            if (com2dotnetException != null) { throw com2dotnetException; }

            return returnValue;
         }
      }

      #endregion

      public ITaskConfigImpl(Object passedObject)
      {
         this.comExternObject = passedObject;
      }
   }
}
