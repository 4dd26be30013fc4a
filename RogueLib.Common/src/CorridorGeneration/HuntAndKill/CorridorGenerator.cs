using System.Collections.Generic;
using System.Drawing;
using RogueLib.Common;
using RogueLib.Common.Directions;
using RogueLib.Common.Dungeon;
using RogueLib.Common.Dungeon.Tiles;

namespace RogueLib.CorridorGeneration.HuntAndKill
{
    /// <summary>
    /// Carves corridors into a solid map: a hunt-and-kill maze, made sparser, with some of its dead
    /// ends carried on into loops. The modifiers are percentages.
    /// </summary>
    /// <remarks>
    /// The maze's cells lie on odd coordinates inside the map's outer ring, with the cells between
    /// them as the walls that carving opens.
    /// </remarks>
    public class CorridorGenerator
    {
        private static readonly Direction[] directions = { Direction.North, Direction.East, Direction.South, Direction.West };

        /// <summary>
        /// The chance that the walk turns while it could go straight on.
        /// </summary>
        public int ChangeDirectionModifier { get; set; }

        /// <summary>
        /// The share of the maze's corridor cells that are filled in again from its dead ends.
        /// </summary>
        public int SparsenessModifier { get; set; }

        /// <summary>
        /// The share of the dead ends left that are carried on until they meet another corridor.
        /// </summary>
        public int DeadEndRemovalModifier { get; set; }

        public void Generate(DungeonMap dungeon)
        {
            CarveMaze(dungeon);
            MakeSparse(dungeon);
            RemoveDeadEnds(dungeon);
        }

        /// <summary>
        /// Walks from a random cell to unvisited neighbours, keeping its direction unless a roll
        /// turns it; when stuck, hunts for an unvisited cell beside a visited one and goes on from
        /// there, until no cell is left unvisited.
        /// </summary>
        private void CarveMaze(DungeonMap dungeon)
        {
            var current = new Point(1 + 2 * Rng.Next((dungeon.Width - 1) / 2), 1 + 2 * Rng.Next((dungeon.Height - 1) / 2));
            var direction = directions[Rng.Next(directions.Length)];
            dungeon[current] = new EmptyTile();

            while (true)
            {
                var unvisited = new List<Direction>();
                foreach (var candidate in directions)
                {
                    var next = Step(candidate, current);
                    if (IsInside(dungeon, next) && dungeon[next].IsObstacle) unvisited.Add(candidate);
                }

                if (unvisited.Count > 0)
                {
                    if (!unvisited.Contains(direction) || Rng.Next(100) < ChangeDirectionModifier)
                        direction = unvisited[Rng.Next(unvisited.Count)];

                    current = Carve(dungeon, current, direction);
                }
                else if (!Hunt(dungeon, ref current))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Finds the first unvisited cell beside a visited one, joins the two, and makes the
        /// unvisited cell current.
        /// </summary>
        private static bool Hunt(DungeonMap dungeon, ref Point current)
        {
            for (var y = 1; y < dungeon.Height - 1; y += 2)
            {
                for (var x = 1; x < dungeon.Width - 1; x += 2)
                {
                    var cell = new Point(x, y);
                    if (!dungeon[cell].IsObstacle) continue;

                    var visited = new List<Direction>();
                    foreach (var candidate in directions)
                    {
                        var next = Step(candidate, cell);
                        if (IsInside(dungeon, next) && !dungeon[next].IsObstacle) visited.Add(candidate);
                    }

                    if (visited.Count > 0)
                    {
                        dungeon[cell] = new EmptyTile();
                        Carve(dungeon, cell, visited[Rng.Next(visited.Count)]);
                        current = cell;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Fills in dead ends with their passages, pass after pass, until SparsenessModifier
        /// percent of the maze's cells are gone or no dead end is left.
        /// </summary>
        private void MakeSparse(DungeonMap dungeon)
        {
            var cellsToRemove = (dungeon.Width - 1) / 2 * ((dungeon.Height - 1) / 2) * SparsenessModifier / 100;

            while (cellsToRemove > 0)
            {
                var deadEnds = FindDeadEnds(dungeon);
                if (deadEnds.Count == 0) return;

                foreach (var deadEnd in deadEnds)
                {
                    if (cellsToRemove == 0) return;
                    if (CountOpenNeighbours(dungeon, deadEnd) != 1) continue;

                    foreach (var direction in directions)
                    {
                        dungeon[direction.ApplyTransform(deadEnd)] = new WallTile();
                    }

                    dungeon[deadEnd] = new WallTile();
                    cellsToRemove--;
                }
            }
        }

        /// <summary>
        /// Carries DeadEndRemovalModifier percent of the dead ends on, a cell at a time and never
        /// back onto their own new path, until the corridor meets another one.
        /// </summary>
        private void RemoveDeadEnds(DungeonMap dungeon)
        {
            foreach (var deadEnd in FindDeadEnds(dungeon))
            {
                if (CountOpenNeighbours(dungeon, deadEnd) != 1 || Rng.Next(100) >= DeadEndRemovalModifier) continue;

                var path = new List<Point> { deadEnd };
                Direction direction = null;
                while (true)
                {
                    var current = path[path.Count - 1];
                    var onwards = new List<Direction>();
                    foreach (var candidate in directions)
                    {
                        var next = Step(candidate, current);
                        if (IsInside(dungeon, next) && !path.Contains(next) && dungeon[candidate.ApplyTransform(current)].IsObstacle)
                            onwards.Add(candidate);
                    }

                    if (onwards.Count == 0) break;
                    if (!onwards.Contains(direction) || Rng.Next(100) < ChangeDirectionModifier)
                        direction = onwards[Rng.Next(onwards.Count)];

                    var joined = !dungeon[Step(direction, current)].IsObstacle;
                    path.Add(Carve(dungeon, current, direction));
                    if (joined) break;
                }
            }
        }

        /// <summary>
        /// The maze cells with one way out.
        /// </summary>
        private static List<Point> FindDeadEnds(DungeonMap dungeon)
        {
            var deadEnds = new List<Point>();
            for (var y = 1; y < dungeon.Height - 1; y += 2)
            {
                for (var x = 1; x < dungeon.Width - 1; x += 2)
                {
                    var cell = new Point(x, y);
                    if (!dungeon[cell].IsObstacle && CountOpenNeighbours(dungeon, cell) == 1) deadEnds.Add(cell);
                }
            }

            return deadEnds;
        }

        private static int CountOpenNeighbours(DungeonMap dungeon, Point location)
        {
            var count = 0;
            foreach (var direction in directions)
            {
                if (!dungeon[direction.ApplyTransform(location)].IsObstacle) count++;
            }

            return count;
        }

        private static Point Carve(DungeonMap dungeon, Point cell, Direction direction)
        {
            var next = Step(direction, cell);
            dungeon[direction.ApplyTransform(cell)] = new EmptyTile();
            dungeon[next] = new EmptyTile();
            return next;
        }

        private static Point Step(Direction direction, Point cell)
        {
            return direction.ApplyTransform(direction.ApplyTransform(cell));
        }

        /// <summary>
        /// Whether the cell lies inside the map's outer ring, which stays wall.
        /// </summary>
        private static bool IsInside(DungeonMap dungeon, Point cell)
        {
            return cell.X > 0 && cell.Y > 0 && cell.X < dungeon.Width - 1 && cell.Y < dungeon.Height - 1;
        }
    }
}
