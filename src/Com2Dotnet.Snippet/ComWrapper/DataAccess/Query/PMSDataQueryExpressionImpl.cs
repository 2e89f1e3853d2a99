/*
 * Wraps a .NET object so it can be handed to COM as IPMSDataQueryExpression; it keeps the object
 * and offers a typed accessor but forwards no calls of its own.
 */
using System;
using Zentevik.EvvaVex.Public.Exceptions;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Query;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Query
{
    internal class IPMSDataQueryExpressionImpl : IPMSDataQueryExpression
{


		//Private pure inner object
		private Object pureInnerObject = null;

        public IPMSDataQueryExpressionImpl(Object passedObject)
         {
             this.pureInnerObject = passedObject;
        } 

		//To be referred by all dotnet supported interface methods

         private IDataQueryExpression IDataQueryExpressionRef
         {
             // Yields null rather than throwing when the wrapped object is not an
             // IDataQueryExpression.
             get { return this.pureInnerObject as IDataQueryExpression; }
         }


}//class
}//namespace
