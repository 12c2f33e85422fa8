namespace Algorithm
{
    /// <summary>
    /// One search entry wrapping a caller's object; the chain of Parent links from the goal back to
    /// the start forms the route. EstimatedCost is ActualCost plus HeuristicEstimate, e.g. 4 plus 3
    /// gives 7.
    /// </summary>
    public class AStarNode<TNodeObject>
    {        
        /// <summary>
        /// Gets or sets the actual cost of the node.
        /// </summary>
        /// <value>The actual cost.</value>
        public double ActualCost { get; set; }

        /// <summary>
        /// Gets or sets the heuristic estimate.
        /// </summary>
        /// <value>The heuristic estimate.</value>
        public double HeuristicEstimate { get; set; }

        /// <summary>
        /// Gets the estimated cost.
        /// </summary>
        /// <value>The estimated cost.</value>
        public double EstimatedCost { get { return ActualCost + HeuristicEstimate; } }

        /// <summary>
        /// Gets or sets the node.
        /// </summary>
        /// <value>The node.</value>
        public TNodeObject Node { get; set; }

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public AStarNode<TNodeObject> Parent { get; set; }
    }
}
