/*
 * Delegates for the solver's progress events, each passed the solver as sender.
 */
using System.Collections.Generic;

namespace Algorithm
{
    /// <summary>
    /// Receives the solver's own open list, not a copy, before the next pick.
    /// </summary>
    public delegate void SelectingBestEventHandler<TNodeType>(object sender, List<AStarNode<TNodeType>> nodes);

    public delegate void MovesEstimatedEventHandler<TNodeType>(object sender, List<AStarNode<TNodeType>> nodes);

    public delegate void MovesFoundEventHandler<TNodeType>(object sender, List<TNodeType> nodes);

    public delegate void NodeSelectedEventHandler<TNodeType>(object sender, AStarNode<TNodeType> node);
}
