using System;
using System.Collections.Generic;
using System.Drawing;
using RogueLib.Common.Dungeon.Tiles;

namespace RogueLib.Common.Dungeon.Generation
{
    /// <summary>
    /// Puts closed doors into room walls where a corridor meets them.
    /// </summary>
    public class DefaultDoorGenerator
    {
        public int MinDoorsPerRoom { get; set; }

        public int MaxDoorsPerRoom { get; set; }

        public int MinDoorsPerWall { get; set; }

        public int MaxDoorsPerWall { get; set; }

        /// <summary>
        /// Each room gets between MinDoorsPerRoom and MaxDoorsPerRoom doors, and each wall that a
        /// corridor meets between MinDoorsPerWall and MaxDoorsPerWall of them, as far as there are
        /// places for doors. The rooms are the floor rectangles inside their walls.
        /// </summary>
        public void Generate(DungeonMap dungeon, List<Rectangle> rooms)
        {
            foreach (var room in rooms)
            {
                var doorsLeft = MinDoorsPerRoom + Rng.Next(MaxDoorsPerRoom - MinDoorsPerRoom + 1);
                var walls = new List<List<Point>>
                    {
                        FindDoorways(dungeon, room, new Point(room.Left, room.Top - 1), new Size(1, 0), new Size(0, -1)),
                        FindDoorways(dungeon, room, new Point(room.Left, room.Bottom), new Size(1, 0), new Size(0, 1)),
                        FindDoorways(dungeon, room, new Point(room.Left - 1, room.Top), new Size(0, 1), new Size(-1, 0)),
                        FindDoorways(dungeon, room, new Point(room.Right, room.Top), new Size(0, 1), new Size(1, 0))
                    };

                while (doorsLeft > 0 && walls.Count > 0)
                {
                    var wall = walls[Rng.Next(walls.Count)];
                    walls.Remove(wall);

                    var doors = Math.Min(Math.Min(doorsLeft, wall.Count), MinDoorsPerWall + Rng.Next(MaxDoorsPerWall - MinDoorsPerWall + 1));
                    for (var i = 0; i < doors; i++, doorsLeft--)
                    {
                        var doorway = wall[Rng.Next(wall.Count)];
                        wall.Remove(doorway);
                        dungeon[doorway] = new ClosedDoorTile();
                    }
                }
            }
        }

        /// <summary>
        /// The cells of one wall, from its first cell along the step, that have open floor inside
        /// the room and an open cell outside it.
        /// </summary>
        private static List<Point> FindDoorways(DungeonMap dungeon, Rectangle room, Point first, Size step, Size outward)
        {
            var doorways = new List<Point>();
            var length = step.Width != 0 ? room.Width : room.Height;

            for (var cell = first; length > 0; cell += step, length--)
            {
                var outside = cell + outward;
                var inside = cell - outward;
                if (dungeon.Bounds.Contains(outside) && !dungeon[outside].IsObstacle && !dungeon[inside].IsObstacle)
                    doorways.Add(cell);
            }

            return doorways;
        }
    }
}
