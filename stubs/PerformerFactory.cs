// Stand-in for the platform's performer factory: it creates the performer plug-ins registered with it, by type name.
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Zentevik.EvvaVex.Stubs
{
    public class PerformerFactory : IPerformerFactory
    {
        private readonly Dictionary<string, int> stepsByType = new Dictionary<string, int>();

        /// <summary>Registers a performer type that runs the given number of steps.</summary>
        public void Register(string performerType, int steps)
        {
            stepsByType[performerType] = steps;
        }

        public IPerformer CreatePerformerOfType(string performerType)
        {
            int steps;
            if (!stepsByType.TryGetValue(performerType, out steps))
                throw new NotPresentException("no performer of type " + performerType);
            return new Performer(performerType, steps);
        }
    }
}
