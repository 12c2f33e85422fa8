/*
 * Checks the A* solver against a small directed, weighted graph whose estimates come from a lookup
 * table. Each test builds a Graph, which serves as the solver's detail supplier, then solves from
 * one named node to another. The tests check the returned route, the empty and null results, the
 * order and contents of the solver's events, the tie rule in GetBest and the constructor's null
 * check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Algorithm.Tests
{
    public class AStarSolverTests
    {
        /// <summary>
        /// A named node; the graph creates each once, so reference matching finds it again.
        /// </summary>
        public class Node
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// A small graph of named nodes, weighted edges and a table of estimates (0 where absent).
        /// </summary>
        public class Graph : IDetailSupplier<Node>
        {
            /// <summary>
            /// Holds one Node per name, so every lookup of a name yields the same object, which the
            /// solver's reference matching needs.
            /// </summary>
            private readonly Dictionary<string, Node> nodes = new Dictionary<string, Node>();
            /// <summary>
            /// Edges are directed (from, to, cost) triples, so A to B does not imply B to A.
            /// </summary>
            private readonly List<Tuple<string, string, double>> edges = new List<Tuple<string, string, double>>();

            public Dictionary<string, double> Estimates { get; } = new Dictionary<string, double>();

            public Node this[string name]
            {
                get
                {
                    // Creates the node on first lookup, so nodes named before and during solving
                    // are the same object.
                    if (!nodes.ContainsKey(name)) nodes[name] = new Node { Name = name };
                    return nodes[name];
                }
            }

            public Graph Edge(string from, string to, double cost)
            {
                edges.Add(Tuple.Create(from, to, cost));
                // Returns the graph so that edge definitions can be chained.
                return this;
            }

            public double GetEstimate(Node nodeObject, Node goalObject)
            {
                double estimate;
                // A name missing from the table estimates 0, so a graph with no estimates is
                // searched by actual cost alone.
                return Estimates.TryGetValue(nodeObject.Name, out estimate) ? estimate : 0;
            }

            public IEnumerable<PossibleMove<Node>> GetPossibleNodes(Node node)
            {
                // Filters the edges that leave this node's name and resolves each target through
                // the indexer, so the solver receives the shared instances.
                return edges.Where(e => e.Item1 == node.Name)
                    .Select(e => new PossibleMove<Node> { Node = this[e.Item2], Cost = e.Item3 });
            }
        }

        private static Graph ReparentGraph()
        {
            // B costs 10 directly but 8 through C (6 + 2), so the cheapest route to G costs 9 and
            // B is found again at a lower cost.
            return new Graph().Edge("A", "B", 10).Edge("A", "C", 6).Edge("C", "B", 2).Edge("B", "G", 1);
        }

        private static string Names(IEnumerable<Node> nodes)
        {
            return string.Join(",", nodes.Select(n => n.Name));
        }

        [Fact]
        public void Solve_ReturnsCheapestRouteWithoutStart()
        {
            var graph = ReparentGraph();

            var route = new AStarSolver<Node>(graph).Solve(graph["A"], graph["G"]);

            // Expects the route through C (cost 9) rather than A,B,G (cost 11), with the start A
            // left out.
            Assert.Equal("C,B,G", Names(route));
        }

        [Fact]
        public void Solve_StartIsGoal_ReturnsEmptyRoute()
        {
            var graph = ReparentGraph();

            Assert.Empty(new AStarSolver<Node>(graph).Solve(graph["A"], graph["A"]));
        }

        [Fact]
        public void Solve_GoalUnreachable_ReturnsNull()
        {
            var graph = ReparentGraph();

            // No edge leaves G, so A cannot be reached.
            Assert.Null(new AStarSolver<Node>(graph).Solve(graph["G"], graph["A"]));
        }

        [Fact]
        public void Solve_ExploredNodeIsNotOfferedAgain()
        {
            // B leads back to A, which is already explored.
            var graph = new Graph().Edge("A", "B", 1).Edge("B", "A", 1).Edge("B", "G", 1);
            var solver = new AStarSolver<Node>(graph);
            var estimated = new List<string>();
            solver.MovesEstimated += (sender, nodes) => estimated.AddRange(nodes.Select(n => n.Node.Name));

            Assert.Equal("B,G", Names(solver.Solve(graph["A"], graph["G"])));
            Assert.DoesNotContain("A", estimated);
        }

        [Fact]
        public void Solve_RaisesEventsForEachStep()
        {
            var graph = ReparentGraph();
            // With these estimates, B scores 10 + 1 = 11 and C scores 6 + 3 = 9 from A, so C is
            // selected first.
            graph.Estimates["B"] = 1;
            graph.Estimates["C"] = 3;
            var solver = new AStarSolver<Node>(graph);
            var selected = new List<string>();
            var found = new List<string>();
            var estimated = new List<string>();
            var open = new List<string>();
            solver.NodeSelected += (sender, node) => selected.Add(node.Node.Name);
            solver.MovesFound += (sender, nodes) => found.Add(Names(nodes));
            solver.MovesEstimated += (sender, nodes) =>
                estimated.Add(string.Join(",", nodes.Select(n => n.Node.Name + ":" + n.EstimatedCost)));
            // SelectingBest receives the open list as it stands before each choice.
            solver.SelectingBest += (sender, nodes) => open.Add(Names(nodes.Select(n => n.Node)));

            solver.Solve(graph["A"], graph["G"]);

            Assert.Equal(new[] { "A", "C", "B", "G" }, selected);
            Assert.Equal(new[] { "B,C", "B", "G" }, found);
            // B is re-parented through C: its cost drops from 10 to 8 and it keeps its estimate 1.
            Assert.Equal(new[] { "B:11,C:9", "B:9", "G:9" }, estimated);
            Assert.Equal(new[] { "B,C", "B", "G" }, open);
        }

        [Fact]
        public void GetBest_PicksLowestEstimatedCost_LaterOnTie_NullWhenEmpty()
        {
            var solver = new AStarSolver<Node>(new Graph());
            // Low and tie both total 2 and high totals 3.
            var low = new AStarNode<Node> { ActualCost = 1, HeuristicEstimate = 1 };
            var tie = new AStarNode<Node> { ActualCost = 2 };
            var high = new AStarNode<Node> { ActualCost = 3 };

            Assert.Same(low, solver.GetBest(new List<AStarNode<Node>> { high, low }));
            // Low comes before tie here, so the later of two equal totals is picked.
            Assert.Same(tie, solver.GetBest(new List<AStarNode<Node>> { low, tie, high }));
            Assert.Null(solver.GetBest(new List<AStarNode<Node>>()));
        }

        [Fact]
        public void Constructor_NullSupplier_Throws()
        {
            var error = Assert.Throws<ArgumentNullException>(() => new AStarSolver<Node>(null));

            // The exception must name the constructor's parameter.
            Assert.Equal("detailSupplier", error.ParamName);
        }
    }
}
