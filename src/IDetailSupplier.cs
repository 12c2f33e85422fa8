/*
 * Supplies the solver's goal-distance estimate per node, and neighbours with step costs.
 */
using System.Collections.Generic;

namespace Algorithm
{
    public interface IDetailSupplier<TNodeObject> where TNodeObject: class
    {
        double GetEstimate(TNodeObject nodeObject, TNodeObject goalObject);

        IEnumerable<PossibleMove<TNodeObject>> GetPossibleNodes(TNodeObject node);
    }
}
