// Stand-in for the IPDC viewing control behind IInitialize: keeps its name (none given yet: NotPresentException) and
// its control model.
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Viewing.IPDC;

namespace Zentevik.EvvaVex.Stubs
{
    public class IpdcControl : IInitialize
    {
        private string name;

        public string Name
        {
            get
            {
                if (name == null)
                    throw new NotPresentException("control not named");
                return name;
            }
            set { name = value; }
        }

        public IDataObject ControlModel { get; set; }
    }
}
