/*
 * Holds a native query expression object behind the managed IDataQueryExpression interface. The
 * constructor stores the object without checking its type. A private property re-casts it to
 * IPMSDataQueryExpression with as on each access and yields null when the object does not
 * implement that interface. Beyond these, the class defines no members of its own.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Interfaces.Services;
using Zentevik.EvvaVex.Public.Interfaces.Viewing;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Applications;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

using DotNetType = Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQueryExpression;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Query;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Query
{
    /// <summary>
    /// IDataQueryExpressionImpl wrapper A pure C# servant implementation 
    /// that wraps a native COM object passed in IDataQueryExpressionImpl()
    /// and forwards all calls to the COM object.
    ///
    /// </summary>
    ///
    
    internal class IDataQueryExpressionImpl : IDataQueryExpression
    {
        
        public IDataQueryExpressionImpl(Object passedObject)
        {
            comExternObject = passedObject;
        }

        /// <summary>
        /// Kept as Object, so any object can be stored. Its type is tested only when the property
        /// below casts it.
        /// </summary>
        private Object comExternObject;


        #region IPMS COM interface access 

        /// <summary>
        /// Nothing shown reads this property. A null result means the stored object does not
        /// implement IPMSDataQueryExpression.
        /// </summary>
        private IPMSDataQueryExpression IPMSDataQueryExpressionRef
        {
            get {return comExternObject as IPMSDataQueryExpression;}
        }

        #endregion 

    }
}
