using System;
using System.Collections.Generic;
using Algorithm;

namespace GridRoute
{
    /// <summary>
    /// One square of the grid, created once, so that the solver's reference matching finds it again.
    /// </summary>
    public class Square
    {
        public int Row { get; set; }
        public int Col { get; set; }
        public bool Wall { get; set; }
    }

    /// <summary>
    /// Offers the up, down, left and right neighbours inside the grid that are not walls, each at
    /// cost 1, and estimates by the Manhattan distance to the goal.
    /// </summary>
    public class GridSupplier : IDetailSupplier<Square>
    {
        private readonly List<Square[]> squares;

        public GridSupplier(List<Square[]> squares)
        {
            this.squares = squares;
        }

        public double GetEstimate(Square nodeObject, Square goalObject)
        {
            return Math.Abs(nodeObject.Row - goalObject.Row) + Math.Abs(nodeObject.Col - goalObject.Col);
        }

        public IEnumerable<PossibleMove<Square>> GetPossibleNodes(Square node)
        {
            int[] rowSteps = { -1, 1, 0, 0 };
            int[] colSteps = { 0, 0, -1, 1 };

            for (int i = 0; i < 4; i++)
            {
                int row = node.Row + rowSteps[i];
                int col = node.Col + colSteps[i];

                if (row < 0 || row >= squares.Count || col < 0 || col >= squares[row].Length) continue;
                if (squares[row][col].Wall) continue;

                yield return new PossibleMove<Square> { Node = squares[row][col], Cost = 1 };
            }
        }
    }

    /// <summary>
    /// Reads a grid from standard input (S start, G goal, # wall) and prints the route found.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            List<Square[]> squares = new List<Square[]>();
            Square start = null;
            Square goal = null;
            string line;

            while ((line = Console.ReadLine()) != null)
            {
                Square[] row = new Square[line.Length];

                for (int col = 0; col < line.Length; col++)
                {
                    row[col] = new Square { Row = squares.Count, Col = col, Wall = line[col] == '#' };
                    if (line[col] == 'S') start = row[col];
                    if (line[col] == 'G') goal = row[col];
                }

                squares.Add(row);
            }

            if (start == null || goal == null)
            {
                Console.Error.WriteLine("The grid needs an S and a G.");
                return 1;
            }

            AStarSolver<Square> solver = new AStarSolver<Square>(new GridSupplier(squares));
            int selected = 0;
            solver.NodeSelected += (sender, node) => selected++;

            List<Square> route = solver.Solve(start, goal);

            if (route == null)
            {
                Console.Error.WriteLine("There is no route from S to G.");
                return 1;
            }

            foreach (Square square in route)
                Console.WriteLine(square.Row + "," + square.Col);

            Console.WriteLine("selected: " + selected);
            return 0;
        }
    }
}
