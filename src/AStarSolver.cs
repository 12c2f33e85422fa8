using System;
using System.Collections.Generic;
using System.Linq;

namespace Algorithm
{
    /// <summary>
    /// Represents a solver that solves a node using the A* algorithm
    /// </summary>
    /// <typeparam name="TNodeObject">The type of the node object.</typeparam>
    public class AStarSolver<TNodeObject> where TNodeObject: class
    {
        /// <summary>
        /// Raised after the current node moves to explored, with the open list before the next best
        /// is picked.
        /// </summary>
        public event SelectingBestEventHandler<TNodeObject> SelectingBest;
        public event MovesEstimatedEventHandler<TNodeObject> MovesEstimated;
        public event MovesFoundEventHandler<TNodeObject> MovesFound;
        public event NodeSelectedEventHandler<TNodeObject> NodeSelected;

        /// <summary>
        /// Gets or sets the detail supplier.
        /// </summary>
        /// <value>The detail supplier.</value>
        public IDetailSupplier<TNodeObject> DetailSupplier { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AStarSolver&lt;TNodeObject&gt;"/> class.
        /// </summary>
        /// <param name="detailSupplier">The detail supplier.</param>
        public AStarSolver(IDetailSupplier<TNodeObject> detailSupplier)
        {
            // Every search step calls the supplier, so a missing one is rejected here rather than
            // partway through Solve.
            if (detailSupplier == null) throw new ArgumentNullException("detailSupplier");

            DetailSupplier = detailSupplier;
        }
        /// <summary>
        /// Solves the specified starting object.
        /// </summary>
        /// <param name="startingObject">The starting object.</param>
        /// <param name="goalObject">The goal object.</param>
        /// <returns>List of TNodeObject</returns>
        public List<TNodeObject> Solve(TNodeObject startingObject, TNodeObject goalObject)
        {
            // Both lists are scanned linearly and matched by reference, so each step costs time in
            // proportion to their sizes.
            List<AStarNode<TNodeObject>> explored = new List<AStarNode<TNodeObject>>();
            List<AStarNode<TNodeObject>> unexplored = new List<AStarNode<TNodeObject>>();

            //set the start node.
            AStarNode<TNodeObject> bestNode = new AStarNode<TNodeObject>() {
                ActualCost = 0,
                HeuristicEstimate = DetailSupplier.GetEstimate(startingObject, goalObject),
                Node = startingObject
            };

            // The goal test is reference equality, so the supplier must hand back the same goal
            // instance. If the open list empties first, there is no route and null is returned.
            while (bestNode.Node != goalObject)
            {
                if (NodeSelected != null) NodeSelected(this, bestNode);

                //calculate the possible moves
                List<PossibleMove<TNodeObject>> possibleMoves = DetailSupplier.GetPossibleNodes(bestNode.Node).ToList();

                //inform listeners
                if (MovesFound != null) MovesFound(this, possibleMoves.Select(p => p.Node).ToList());

                //the things that we've estimated for this node
                List<AStarNode<TNodeObject>> estimated = new List<AStarNode<TNodeObject>>();

                //iterate each possible move
                foreach (var possibleMove in possibleMoves)
                {
                    //check if we've explored the move before
                    if (explored.Any(n => n.Node == possibleMove.Node)) continue;

                    //get the matching move from the unexplored list
                    var matchingNode = unexplored.FirstOrDefault(n => n.Node == possibleMove.Node);

                    // A node already on the open list keeps its heuristic and is only re-parented
                    // when this route is strictly cheaper, e.g. cost 10 replaced by 6 plus 2.
                    if (matchingNode != null)
                    {
                        //if this node is shorter than an already found, update the unexplored node
                        if (matchingNode.ActualCost > bestNode.ActualCost + possibleMove.Cost)
                        {
                            matchingNode.Parent = bestNode;
                            matchingNode.ActualCost = bestNode.ActualCost + possibleMove.Cost;

                            //add it to the estimated list
                            estimated.Add(matchingNode);
                        }
                    }
                    else
                    {
                        //create a new node
                        var newNode = new AStarNode<TNodeObject>();

                        newNode.ActualCost = bestNode.ActualCost + possibleMove.Cost;
                        newNode.Parent = bestNode;
                        newNode.HeuristicEstimate = DetailSupplier.GetEstimate(possibleMove.Node, goalObject);
                        newNode.Node = possibleMove.Node;

                        //add it to the unexplored list.
                        unexplored.Add(newNode);

                        //add it to the estimated list.
                        estimated.Add(newNode);

                    }


                }

                //inform listeners
                if (MovesEstimated != null) MovesEstimated(this, estimated);

                //remove the best node from the things to be explored
                unexplored.Remove(bestNode);

                //add it to the explored
                explored.Add(bestNode);

                //inform the listeners
                if (SelectingBest != null) SelectingBest(this, unexplored);

                //select a new best node 
                bestNode = GetBest(unexplored);
                if (bestNode == null) return null;

            }
            // Listeners also see the goal being selected, although it is never expanded.
            if (NodeSelected != null) NodeSelected(this, bestNode);

            //we've found the node, so reverse iterate the list to the beginin.
            List<TNodeObject> path = new List<TNodeObject>();

            // The start node has no Parent, so it stops the walk and is left out of the route.
            // When start is the goal, the route is empty.
            while (bestNode.Parent != null)
            {
                // Inserting at the front yields start-to-goal order, with each insert shifting the
                // whole list.
                path.Insert(0, bestNode.Node);
                bestNode = bestNode.Parent;
            }

            return path;
        }
        

        /// <summary>
        /// Gets the best node from a selection.
        /// </summary>
        /// <param name="unexplored">The unexplored.</param>
        /// <returns>AStarNode</returns>
        public AStarNode<TNodeObject> GetBest(List<AStarNode<TNodeObject>> unexplored)
        {
            AStarNode<TNodeObject> best = null;

            foreach (var node in unexplored)
            {
                // With <=, a tie goes to the node added last, so on equal estimates newer nodes
                // are tried first.
                if (best == null || node.EstimatedCost <= best.EstimatedCost)
                    best = node;
            }

            return best;

        }

    }
}
