/*
 * Tests bumping into tiles, light maps and visibility maps, each on a fresh room from CreateRoom.
 * Lights given to LightMap's constructor are expected to stay through every update, while lights
 * passed to UpdateLightMap last only for that call. Overlapping colours add per channel, and
 * brightness falls with distance under an attenuation function. Walls cast shadows. A cell is
 * visible only when it is both in view and lit, and a cell once seen stays remembered.
 */
using System.Collections.Generic;
using System.Drawing;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RogueLib.Common.Dungeon;
using RogueLib.Common.Dungeon.Tiles;
using RogueLib.Common.Lighting;
using RogueLib.Common.Visibility;

namespace FieldOfView.UnitTests
{
    /// <summary>
    /// Bumping into tiles, and the light and visibility maps, on an open 9x5 room walled all round.
    /// </summary>
    [TestClass]
    public class LightingAndVisibilityUnitTests
    {
        /// <summary>
        /// Interior x 1..7 and y 1..3 is opened. The ring at x 0 and 8 and y 0 and 4 stays wall
        /// from DungeonMap's constructor.
        /// </summary>
        private static DungeonMap CreateRoom()
        {
            var dungeon = new DungeonMap(9, 5);
            for (var y = 1; y < 4; y++)
                for (var x = 1; x < 8; x++)
                    dungeon[x, y] = new EmptyTile();
            return dungeon;
        }

        [TestMethod]
        public void TestBumpingDecidesTheMove()
        {
            var dungeon = CreateRoom();
            dungeon[3, 2] = new ClosedDoorTile();

            // A false return means the move is refused: the bumper stays where it is.
            Assert.IsFalse(dungeon[0, 2].HandleBump(dungeon, new Point(0, 2)));
            Assert.IsTrue(dungeon[2, 2].HandleBump(dungeon, new Point(2, 2)));

            // The closed door opens but keeps the bumper out; the next bump walks in.
            Assert.IsFalse(dungeon[3, 2].HandleBump(dungeon, new Point(3, 2)));
            Assert.IsInstanceOfType(dungeon[3, 2], typeof(OpenDoorTile));
            Assert.IsTrue(dungeon[3, 2].HandleBump(dungeon, new Point(3, 2)));
            // The opened door now counts as walkable.
            Assert.IsTrue(dungeon.WalkableLocations.Contains(new Point(3, 2)));
        }

        [TestMethod]
        public void TestFixedLightsStayAndAddUp()
        {
            var dungeon = CreateRoom();
            // Red is a fixed light, given once through the constructor rather than with each
            // update.
            var red = new LightSource { Colour = Color.Red, Location = new Point(1, 2), Radius = 2 };
            var lightMap = new LightMap(dungeon.Width, dungeon.Height, new List<LightSource> { red }, new ShadowCastingFov());

            lightMap.UpdateLightMap(dungeon, new List<LightSource> { new LightSource { Colour = Color.Blue, Location = new Point(3, 2), Radius = 2 } });
            // Blue is gone after this update. Red still reaches (2,2), one cell away, but not
            // (5,2), four cells away and past its radius of 2.
            lightMap.UpdateLightMap(dungeon, new List<LightSource>());

            Assert.AreEqual(Color.FromArgb(255, 0, 0), lightMap[2, 2].Colour);
            Assert.AreEqual(Color.FromArgb(0, 0, 0), lightMap[5, 2].Colour);

            lightMap.UpdateLightMap(dungeon, new List<LightSource> { new LightSource { Colour = Color.Blue, Location = new Point(3, 2), Radius = 2 } });

            // Red and blue both reach (2,2), and their channels add to magenta. (5,2) is two cells
            // from blue, and the test expects full blue there.
            Assert.AreEqual(Color.FromArgb(255, 0, 255), lightMap[2, 2].Colour);
            Assert.AreEqual(Color.FromArgb(0, 0, 255), lightMap[5, 2].Colour);
        }

        [TestMethod]
        public void TestAttenuationFallsWithDistance()
        {
            var dungeon = CreateRoom();
            var lightMap = new LightMap(new ShadowCastingFov());
            // The asserted values match 255 / (Constant + Linear × d). d=0 gives 255, d=1 gives
            // 255/1.5 = 170, and d=4 gives 255/3 = 85.
            var light = new LightSource
            {
                Colour = Color.White, Location = new Point(1, 2), Radius = 6,
                Attenuation = new AttenuationFunction { Constant = 1.0f, Linear = 0.5f }
            };

            lightMap.UpdateLightMap(dungeon, new List<LightSource> { light });

            Assert.AreEqual(255, lightMap[1, 2].Colour.R);
            Assert.AreEqual(170, lightMap[2, 2].Colour.R);
            Assert.AreEqual(85, lightMap[5, 2].Colour.R);
        }

        [TestMethod]
        public void TestWallsCastShadows()
        {
            var dungeon = CreateRoom();
            // A wall column at x=3 spans every interior row, so light from x=1 cannot pass around
            // it.
            dungeon[3, 1] = new WallTile();
            dungeon[3, 2] = new WallTile();
            dungeon[3, 3] = new WallTile();
            var lightMap = new LightMap(new ShadowCastingFov());

            lightMap.UpdateLightMap(dungeon, new List<LightSource> { new LightSource { Colour = Color.White, Location = new Point(1, 2), Radius = 5 } });

            // ToArgb is compared because a named Color such as Color.White is not Equal to an
            // unnamed colour with the same channels. The lit wall face is at x=3 and the dark cell
            // behind it at x=4.
            Assert.AreEqual(Color.White.ToArgb(), lightMap[3, 2].Colour.ToArgb());
            Assert.AreEqual(Color.Black.ToArgb(), lightMap[4, 2].Colour.ToArgb());
        }

        [TestMethod]
        public void TestOnlyLitCellsInRangeAreSeenAndSeenCellsAreRemembered()
        {
            var dungeon = CreateRoom();
            var lightMap = new LightMap(new ShadowCastingFov());
            var visibilityMap = new VisibilityMap(dungeon.Width, dungeon.Height, new ShadowCastingFov());

            lightMap.UpdateLightMap(dungeon, new List<LightSource> { new LightSource { Colour = Color.White, Location = new Point(1, 2), Radius = 2 } });
            // The viewer's range of 10 covers the room, but the light's radius is 2. (3,2) is lit
            // and visible, while (4,2) is dark and so neither visible nor seen.
            visibilityMap.UpdateVisibilityMap(dungeon, lightMap, new Point(1, 2), 10);

            Assert.IsTrue(visibilityMap[3, 2].IsVisible);
            Assert.IsFalse(visibilityMap[4, 2].IsVisible);
            Assert.IsFalse(visibilityMap[4, 2].WasSeen);

            // Light and viewer move to (7,2). (3,2) is now unlit and out of sight but still
            // remembered from the first pass, and (5,2), two cells away, is lit and visible.
            lightMap.UpdateLightMap(dungeon, new List<LightSource> { new LightSource { Colour = Color.White, Location = new Point(7, 2), Radius = 2 } });
            visibilityMap.UpdateVisibilityMap(dungeon, lightMap, new Point(7, 2), 10);

            Assert.IsFalse(visibilityMap[3, 2].IsVisible);
            Assert.IsTrue(visibilityMap[3, 2].WasSeen);
            Assert.IsTrue(visibilityMap[1, 2].WasSeen);
            Assert.IsTrue(visibilityMap[5, 2].IsVisible);
        }
    }
}
