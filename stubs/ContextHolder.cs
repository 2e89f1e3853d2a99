// Stand-in for the platform's context data holder behind IContextData: the context data object last set; none
// set yet (or cleared) is NotPresentException.
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;

namespace Zentevik.EvvaVex.Stubs
{
    public class ContextHolder : IContextData
    {
        private IDataObject contextData;

        public IDataObject ContextData
        {
            get
            {
                if (contextData == null)
                    throw new NotPresentException("no context data");
                return contextData;
            }
            set { contextData = value; }
        }
    }
}
