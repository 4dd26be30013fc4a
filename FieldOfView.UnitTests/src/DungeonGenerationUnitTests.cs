/*
 * Checks dungeon generation as a whole and in parts. A full generator run must give a walled 62x46
 * map with a room and a door, and every passable cell must be connected. A prefab room must be
 * laid out as its file says. The door generator must put doors only where a corridor meets a room
 * wall, and never in a corner. HasOpenSquare and CountReachable scan the finished grid, and both
 * read tiles through the same DungeonMap indexers.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RogueLib.Common.Dungeon;
using RogueLib.Common.Dungeon.Generation;
using RogueLib.Common.Dungeon.Tiles;
using RogueLib.CorridorGeneration.HuntAndKill;
using RogueLib.RoomGeneration.Prefabs;

namespace FieldOfView.UnitTests
{
    [TestClass]
    public class DungeonGenerationUnitTests
    {
        /// <summary>
        /// The four orthogonal steps, north, east, south and west with y growing south.
        /// CountReachable uses these, so cells touching only at a corner are not joined.
        /// </summary>
        private static readonly Size[] neighbours = { new Size(0, -1), new Size(1, 0), new Size(0, 1), new Size(-1, 0) };

        /// <summary>
        /// The settings of the game shell's InitializeGame, with its shipped prefabs.
        /// </summary>
        [TestMethod]
        public void TestGenerateWithTheGameSettingsGivesOneConnectedDungeon()
        {
            // MinSize and MaxSize are set equal, so the asserts below can expect exactly 62 by 46.
            var generator = new DungeonGenerator
            {
                MaxSize = new Size(62, 46),
                MinSize = new Size(62, 46),
                CorridorGenerator = new CorridorGenerator { ChangeDirectionModifier = 30, DeadEndRemovalModifier = 50, SparsenessModifier = 70 },
                RoomGenerator = new PrefabRoomGenerator
                {
                    MaxNoOfRooms = 10, MinNoOfRooms = 5, MaxRoomSize = new Size(10, 10), MinRoomSize = new Size(4, 4), ChanceToPlacePrefab = 50,
                    DungeonPrefabs = DungeonPrefabCollection.LoadFromFile(Path.Combine("config", "dungeonprefabs.xml")),
                },
                DoorGenerator = new DefaultDoorGenerator { MinDoorsPerRoom = 1, MaxDoorsPerRoom = 4, MaxDoorsPerWall = 1, MinDoorsPerWall = 1 },
            };

            // Generation is random, so ten fresh dungeons give an unlucky layout ten chances to
            // break the checks.
            for (var i = 0; i < 10; i++)
            {
                var dungeon = generator.Generate();

                Assert.AreEqual(62, dungeon.Width);
                Assert.AreEqual(46, dungeon.Height);
                // The whole outer ring must be wall: the top and bottom rows here, and the left
                // and right columns in the next loop.
                for (var x = 0; x < dungeon.Width; x++)
                    Assert.IsTrue(dungeon[x, 0] is WallTile && dungeon[x, dungeon.Height - 1] is WallTile);
                for (var y = 0; y < dungeon.Height; y++)
                    Assert.IsTrue(dungeon[0, y] is WallTile && dungeon[dungeon.Width - 1, y] is WallTile);

                // The corridor carver only opens cells with at least one odd coordinate. Any 3x3
                // block holds a cell whose coordinates are both even, so a 3x3 open square means a
                // room was placed.
                Assert.IsTrue(HasOpenSquare(dungeon, 3), "no room");
                // Passable means walkable cells plus closed doors, which are obstacles and so
                // missing from WalkableLocations.
                var passable = new List<Point>(dungeon.WalkableLocations);
                foreach (var location in new Map(dungeon.Width, dungeon.Height).Locations)
                    if (dungeon[location] is ClosedDoorTile) passable.Add(location);
                // The list can only have grown if at least one closed door was added to it.
                Assert.IsTrue(passable.Count > dungeon.WalkableLocations.Count, "no door");

                // CountReachable enters exactly the cells that make up passable. An equal count
                // therefore means one connected region.
                Assert.AreEqual(passable.Count, CountReachable(dungeon, passable[0]));
            }
        }

        [TestMethod]
        public void TestPrefabIsLaidOutAsItsFileSays()
        {
            // The map starts as solid wall. One open corridor along row 1, from x=1 to x=18, gives
            // the room something to meet.
            var dungeon = new DungeonMap(20, 12);
            for (var x = 1; x < 19; x++) dungeon[x, 1] = new EmptyTile();
            var prefab = DungeonPrefabCollection.LoadFromFile(Path.Combine("config", "dungeonprefabs.xml"))[0];
            // One room and a 100 percent prefab chance force the prefab to be used. The 7x5 size
            // asserted below overrides the 4x4 limits.
            var generator = new PrefabRoomGenerator
            {
                MinNoOfRooms = 1, MaxNoOfRooms = 1, MinRoomSize = new Size(4, 4), MaxRoomSize = new Size(4, 4), ChanceToPlacePrefab = 100,
                DungeonPrefabs = new DungeonPrefabCollection { prefab }
            };

            var room = generator.Generate(dungeon)[0];

            Assert.AreEqual("Pillars", prefab.Name);
            Assert.AreEqual(new Size(7, 5), room.Size);
            // Rows are indexed by y and then x. A '#' must be an obstacle in the dungeon, and any
            // other character must be open.
            for (var y = 0; y < room.Height; y++)
                for (var x = 0; x < room.Width; x++)
                    Assert.AreEqual(prefab.Rows[y][x] == '#', dungeon[room.X + x, room.Y + y].IsObstacle);
            // The room's walls stand between it and the corridor it touches.
            Assert.AreEqual(3, room.Top);
        }

        /// <summary>
        /// A 3x3 room with a corridor all round its walls: two doors, at most one a wall, each
        /// between the room and the corridor.
        /// </summary>
        [TestMethod]
        public void TestDoorsGoWhereCorridorsMeetTheWalls()
        {
            // A 9x9 map with a corridor ring on rows and columns 1 and 7. The room's walls are
            // rows and columns 2 and 6.
            var dungeon = new DungeonMap(9, 9);
            for (var i = 1; i < 8; i++)
            {
                dungeon[i, 1] = new EmptyTile();
                dungeon[i, 7] = new EmptyTile();
                dungeon[1, i] = new EmptyTile();
                dungeon[7, i] = new EmptyTile();
            }
            var room = new Rectangle(3, 3, 3, 3);
            foreach (var location in new Map(9, 9).Locations)
                if (room.Contains(location)) dungeon[location] = new EmptyTile();

            // With 2 doors per room and 1 per wall, each chosen wall gets min(min(2, 3), 1) = 1
            // door. The two doors must therefore land in two different walls.
            new DefaultDoorGenerator { MinDoorsPerRoom = 2, MaxDoorsPerRoom = 2, MinDoorsPerWall = 1, MaxDoorsPerWall = 1 }.Generate(dungeon, new List<Rectangle> { room });

            var doors = new List<Point>();
            foreach (var location in new Map(9, 9).Locations)
                if (dungeon[location] is ClosedDoorTile) doors.Add(location);
            Assert.AreEqual(2, doors.Count);
            foreach (var door in doors)
            {
                // Inflating the room by 1 gives the 2..6 ring; a door inside that but not inside
                // the room is in a wall.
                Assert.IsTrue(Rectangle.Inflate(room, 1, 1).Contains(door) && !room.Contains(door));
                Assert.IsTrue(door.X >= room.Left && door.X < room.Right || door.Y >= room.Top && door.Y < room.Bottom, "door in a corner");
            }
            // Rectangle.Bottom and Right are exclusive (3 + 3 = 6), so they name the south and
            // east wall lines.
            var walls = doors.ConvertAll(door => door.Y == room.Top - 1 ? "north" : door.Y == room.Bottom ? "south" : door.X == room.Left - 1 ? "west" : "east");
            Assert.AreNotEqual(walls[0], walls[1], "two doors in one wall");
        }

        /// <summary>
        /// Slides a size-by-size window over every top-left corner that fits. i walks the window
        /// row by row: for size 3, i=5 checks (x+2, y+1).
        /// </summary>
        private static bool HasOpenSquare(DungeonMap dungeon, int size)
        {
            for (var y = 0; y + size <= dungeon.Height; y++)
                for (var x = 0; x + size <= dungeon.Width; x++)
                {
                    var open = true;
                    for (var i = 0; i < size * size; i++) open &= !dungeon[x + i % size, y + i / size].IsObstacle;
                    if (open) return true;
                }
            return false;
        }

        /// <summary>
        /// Counts the cells reachable from the start through open cells and closed doors.
        /// </summary>
        private static int CountReachable(DungeonMap dungeon, Point start)
        {
            // Breadth-first fill. HashSet.Add returns false for a cell already reached, so each
            // cell is queued once. No bounds check is made: the fill relies on the outer wall
            // ring, asserted above, to stop it.
            var reached = new HashSet<Point> { start };
            var queue = new Queue<Point>(reached);
            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                foreach (var step in neighbours)
                {
                    var next = current + step;
                    if ((!dungeon[next].IsObstacle || dungeon[next] is ClosedDoorTile) && reached.Add(next)) queue.Enqueue(next);
                }
            }
            return reached.Count;
        }
    }
}
