#region IBulkDataIdent implementation class

using System;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Bulk
{
	/// <summary>
	/// Shares comExternObject with its IBulkDataImpl base and adds only a read accessor for Ident.
	/// No setter is implemented here.
	/// </summary>
	internal class IBulkDataIdentImpl : IBulkDataImpl, IBulkDataIdent
	{
        public IBulkDataIdentImpl(Object passedObject)
            : base(passedObject)
        {

        }

		private Ipms.DataAccess.Bulk.IPMSBulkDataIdent IPMSBulkDataIdentRef
		{
			get
			{
				// Null when the COM object lacks IPMSBulkDataIdent, which makes the getter throw
				// through ParseException.
				return comExternObject as Ipms.DataAccess.Bulk.IPMSBulkDataIdent;
			}
		}

        #region IBulkDataIdent

        /// <summary>
        /// Ident is a String that you can send along with the bulkdata to identify the destination of the bulkdata.  
        /// It is not allowed to interpret the contents of Ident.  
        /// Ident is not passed in the constructor, but must be set once you have the IBulkData interface.
        /// Ident must not be changed once you start transferring bulkdata.
        /// </summary>
        string IBulkDataIdent.Ident
        {
            get
            {
                Exception exception = null;
                // Replaced by the out value of getIdent. A failed call throws instead, so this
                // placeholder never reaches the caller.
                string result = " ";

                bool entryExitLogging = ComUtils.EntryExitLogging("IBulkDataIdent");

                try
                {
                    if (entryExitLogging)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataIdent.Ident");
                    }

                    IPMSBulkDataIdentRef.getIdent(out result);
                }
                catch (Exception e)
                {
                    exception = ComUtils.ParseException(e);
                }
                finally
                {
                    if (entryExitLogging)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataIdent.Ident", exception);
                    }
                }

                if (exception != null)
                {
                    throw exception;
                }

                return result;
            }
        }
        #endregion IBulkDataIdent
	}
}

#endregion IBulkDataIdent implementation class
