using System.Collections.Generic;
using System.Drawing;
using RogueLib.Common;
using RogueLib.Common.Dungeon;
using RogueLib.Common.Dungeon.Tiles;

namespace RogueLib.RoomGeneration.Prefabs
{
    /// <summary>
    /// Places rooms beside the corridors of a dungeon, some of them laid out from prefabs.
    /// </summary>
    public class PrefabRoomGenerator
    {
        /// <summary>
        /// How many random places are tried for each room wanted before the generator gives up.
        /// </summary>
        private const int attemptsPerRoom = 100;

        public int MinNoOfRooms { get; set; }

        public int MaxNoOfRooms { get; set; }

        public Size MinRoomSize { get; set; }

        public Size MaxRoomSize { get; set; }

        /// <summary>
        /// The chance, in percent, that a room is laid out from one of the DungeonPrefabs.
        /// </summary>
        public int ChanceToPlacePrefab { get; set; }

        public DungeonPrefabCollection DungeonPrefabs { get; set; }

        /// <summary>
        /// Places between MinNoOfRooms and MaxNoOfRooms rooms, each where its walls touch a
        /// corridor from outside and cover no open cell, so no corridor is cut. Returns the rooms'
        /// floor rectangles, inside their walls.
        /// </summary>
        public List<Rectangle> Generate(DungeonMap dungeon)
        {
            var rooms = new List<Rectangle>();
            var roomsWanted = MinNoOfRooms + Rng.Next(MaxNoOfRooms - MinNoOfRooms + 1);

            for (var attempt = 0; rooms.Count < roomsWanted && attempt < roomsWanted * attemptsPerRoom; attempt++)
            {
                DungeonPrefab prefab = null;
                var size = new Size(
                    MinRoomSize.Width + Rng.Next(MaxRoomSize.Width - MinRoomSize.Width + 1),
                    MinRoomSize.Height + Rng.Next(MaxRoomSize.Height - MinRoomSize.Height + 1));

                if (DungeonPrefabs != null && DungeonPrefabs.Count > 0 && Rng.Next(100) < ChanceToPlacePrefab)
                {
                    prefab = DungeonPrefabs[Rng.Next(DungeonPrefabs.Count)];
                    size = prefab.Size;
                }

                if (size.Width > dungeon.Width - 2 || size.Height > dungeon.Height - 2) continue;

                var room = new Rectangle(new Point(1 + Rng.Next(dungeon.Width - size.Width - 1), 1 + Rng.Next(dungeon.Height - size.Height - 1)), size);
                if (!CanPlace(dungeon, room, rooms)) continue;

                for (var y = 0; y < room.Height; y++)
                {
                    for (var x = 0; x < room.Width; x++)
                    {
                        if (prefab == null || !prefab.IsWall(x, y)) dungeon[room.X + x, room.Y + y] = new EmptyTile();
                    }
                }

                rooms.Add(room);
            }

            return rooms;
        }

        /// <summary>
        /// Rooms keep their walls apart, so that what a room's walls touch is a corridor and not
        /// another room.
        /// </summary>
        private static bool CanPlace(DungeonMap dungeon, Rectangle room, List<Rectangle> rooms)
        {
            var walls = Rectangle.Inflate(room, 1, 1);
            var touchesCorridor = false;

            if (rooms.Exists(other => Rectangle.Inflate(walls, 1, 1).IntersectsWith(other))) return false;

            for (var y = walls.Top; y < walls.Bottom; y++)
            {
                for (var x = walls.Left; x < walls.Right; x++)
                {
                    if (!dungeon[x, y].IsObstacle) return false;
                }
            }

            for (var x = room.Left; x < room.Right; x++)
            {
                touchesCorridor |= IsOpen(dungeon, new Point(x, walls.Top - 1)) || IsOpen(dungeon, new Point(x, walls.Bottom));
            }

            for (var y = room.Top; y < room.Bottom; y++)
            {
                touchesCorridor |= IsOpen(dungeon, new Point(walls.Left - 1, y)) || IsOpen(dungeon, new Point(walls.Right, y));
            }

            return touchesCorridor;
        }

        private static bool IsOpen(DungeonMap dungeon, Point location)
        {
            return dungeon.Bounds.Contains(location) && !dungeon[location].IsObstacle;
        }
    }
}
