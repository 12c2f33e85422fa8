namespace Algorithm
{
    /// <summary>
    /// One step on offer from a node: the node it reaches and the cost of taking it. The solver
    /// adds Cost to the parent's ActualCost.
    /// </summary>
    public struct PossibleMove<TNodeObject> where TNodeObject: class
    {
        /// <summary>
        /// Gets or sets the cost.
        /// </summary>
        /// <value>The cost.</value>
        public double Cost { get; set; }

        /// <summary>
        /// Gets or sets the node.
        /// </summary>
        /// <value>The node.</value>
        public TNodeObject Node { get; set; }
    }
}
