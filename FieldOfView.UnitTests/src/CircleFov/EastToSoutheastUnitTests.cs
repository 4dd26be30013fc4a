/*
 * Checks that the circular shadow-casting scan over the octant from due east to southeast, seen
 * from the corner (0, 0), marks the expected tiles. Each test builds its own map and places floor
 * and wall tiles only inside that octant. It then creates a ShadowCastingFov with its shape set to
 * circular, calls ScanEastToSoutheast with a radius, and checks VisibleLocations tile by tile. No
 * state is shared between tests. Walls within reach are themselves expected visible, and only the
 * tiles behind them go dark.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Drawing;

namespace FieldOfView.UnitTests.CircleFov
{
    [TestClass]
    public class EastToSoutheastUnitTests
    {
        /// <summary>
        /// MSTest assigns the run context here before each test, and the tests below read nothing
        /// from it.
        /// </summary>
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void TestScanEastToSoutheastWithFullObstruction()
        {
            // Row 0 and the diagonal bound this octant, so only tiles with y no greater than x are
            // placed; the walls in column 1 hide all of column 2.
            var map = new Map(3, 3);
            map[1, 0] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

            // FovShape is given in the initializer so it is in place before the scan runs, and
            // radius 2 from (0, 0) reaches column 2.
            var fov = new ShadowCastingFov{FovShape = FovShapeType.Circular};
            fov.ScanEastToSoutheast(map, new Point(0, 0), 2);
            // Both column-1 walls are expected visible: a blocking tile is lit itself and shadows
            // only what lies past it.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            // (2, 0) is in reach at radius 2 on the axis, and unseen only because the wall at
            // (1, 0) stands in front of it.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanEastToSoutheastLeavingObstruction()
        {
            var map = new Map(3, 3);
            // Row 0 is open here, and only the diagonal tile (1, 1) is a wall, so the line of
            // sight along row 0 stays clear.
            map[1, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

            var fov = new ShadowCastingFov { FovShape = FovShapeType.Circular };
            fov.ScanEastToSoutheast(map, new Point(0, 0), 2);
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            // The open floor at (1, 0) lets (2, 0) be seen beside the wall at (1, 1); (2, 1) is
            // beyond the circle's reach.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 0)));
            // (1, 1) is a wall and is still expected seen, like the walls in the first test.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanEastToSoutheastEnteringObstruction()
        {
            var map = new Map(3, 3);
            // This reverses the test above: (1, 0) on row 0 is the wall and the diagonal (1, 1) is
            // open floor.
            map[1, 0] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

            var fov = new ShadowCastingFov { FovShape = FovShapeType.Circular };
            fov.ScanEastToSoutheast(map, new Point(0, 0), 2);
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            // (2, 0) goes dark here but was seen in the test above, so moving the wall to (1, 0)
            // is what hides it.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            // (2, 1) and (2, 2) are expected unseen in all three radius-2 tests, whichever
            // column-1 tile is a wall, so only (2, 0) changes among them.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanEastToSoutheastWithSplitObstruction()
        {
            // A single wall at (2, 1) stands in open floor and shadows (3, 2) behind it.
            var map = new Map(5, 5);
            // As in the 3 by 3 tests, only tiles with y no greater than x are placed, and radius 4
            // reaches column 4.
            map[1, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 0] = TileBuilder.BuildTile(TileType.Floor);

            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[3, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 1] = TileBuilder.BuildTile(TileType.Floor);

            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 2] = TileBuilder.BuildTile(TileType.Floor);

            map[3, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 3] = TileBuilder.BuildTile(TileType.Floor);

            map[4, 4] = TileBuilder.BuildTile(TileType.Floor);
            var fov = new ShadowCastingFov { FovShape = FovShapeType.Circular };
            fov.ScanEastToSoutheast(map, new Point(0, 0), 4);
            // Row 0 is open from 1 through 4, so all four of its tiles are expected seen, with (4,
            // 0) at the full radius.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            // The wall (2, 1) is itself seen, and (3, 1) beside it stays lit, so the shadow falls
            // only behind the wall at (3, 2).
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 1)));
            // (4, 1) and (4, 2) are expected dark as well, while (4, 0) in the same column was
            // seen above.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(3, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 2)));
            // The diagonal floor (3, 3) is seen, but (4, 3) and (4, 4), beyond the circle's radius,
            // stay dark.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 3)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 3)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 4)));

        }
    }
}
