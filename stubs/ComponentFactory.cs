// Stand-in for the platform's component factory behind IFactory: creates a new component for each registered
// UCL (component name); an unknown UCL is NotPresentException.
using System;
using System.Collections.Generic;
using Zentevik.EvvaVex.Private.Interfaces.Utilities;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Stubs
{
    public class ComponentFactory : IFactory
    {
        private readonly Dictionary<string, Func<object>> creators = new Dictionary<string, Func<object>>(StringComparer.OrdinalIgnoreCase);

        public void Register(string ucl, Func<object> create)
        {
            creators[ucl] = create;
        }

        public object CreateInstance(string ucl)
        {
            Func<object> create;
            if (!creators.TryGetValue(ucl, out create))
                throw new NotPresentException("no component " + ucl);
            return create();
        }
    }
}
