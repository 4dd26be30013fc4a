/*
 * Checks the west-to-northwest octant of ShadowCastingFov, the mirror of the east-side scans. Here
 * columns are swept leftward from an origin in the bottom-right corner. Each test assigns floor
 * and wall tiles within that wedge, calls ScanWestToNorthwest with a radius one less than the map
 * size and asserts which points VisibleLocations contains. From origin (2, 2) with radius 2, the
 * wedge is x = 1 at y 1..2 and x = 0 at y 0..2, the five tiles the 3 by 3 tests set. (0, 0) is the
 * diagonal corner of that wedge. Each test uses its own Map and ShadowCastingFov.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using FieldOfView;
using System.Drawing;


namespace FieldOfView.UnitTests.RoundedSquareFov
{
    /// <summary>
    /// MSTest finds this class by the attribute and runs each [TestMethod] on its own instance.
    /// </summary>
    [TestClass]
    public class WestToNorthwestUnitTests
    {
        /// <summary>
        /// MSTest assigns this before each test; none of the tests here read it.
        /// </summary>
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void TestScanWestToNorthwestWithFullObstruction()
        {
            // Column x = 2, including the origin, is not assigned and keeps the tiles the Map
            // constructor gives it.
            Map map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 1] = TileBuilder.BuildTile(TileType.Floor);
            // Both tiles of the near column are walls, so every tile of the far column has a wall
            // on the straight line between it and the origin.
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Wall);

            ShadowCastingFov fov = new ShadowCastingFov();

            // From the bottom-right origin, radius 2 reaches column 0, the left edge of the map.
            fov.ScanWestToNorthwest(map, new Point(2, 2), 2);

            // The floor column at x = 0 lies behind the wall column, so (0, 0) is hidden.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            // Wall tiles next to the origin stay visible. Only tiles beyond the wall column are
            // hidden.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
        }

        [TestMethod]
        public void TestScanWestToNorthwestEnteringObstruction()
        {
            Map map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 1] = TileBuilder.BuildTile(TileType.Floor);
            // Only the diagonal tile of the near column is a wall; the tile beside the origin in
            // its own row stays open.
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Floor);

            ShadowCastingFov fov = new ShadowCastingFov();

            fov.ScanWestToNorthwest(map, new Point(2, 2), 2);

            // (0, 0) lies straight behind the wall at (1, 1) on the diagonal from (2, 2), so it is
            // expected hidden.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            // With (1, 2) open, the floor at (0, 1) and (0, 2) is expected to be visible.
            // This case checks that a column that runs into an obstruction still marks the cells it
            // reaches.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
        }
        
        [TestMethod]
        public void TestScanWestToNorthwestLeavingObstruction()
        {
            Map map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            // The wall now sits beside the origin in its own row, and the diagonal tile (1, 1) is
            // open, the reverse of the previous test.
            map[1, 2] = TileBuilder.BuildTile(TileType.Wall);

            ShadowCastingFov fov = new ShadowCastingFov();

            fov.ScanWestToNorthwest(map, new Point(2, 2), 2);

            // (0, 0) is still asserted hidden, although the diagonal tile (1, 1) between it and
            // the origin is floor.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            // A wall at (1, 2) blocks the lower part of the octant, so only the near column stays
            // visible.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2))); 
        }

        [TestMethod]
        public void TestScanWestToNorthwestWithSplitObstruction()
        {
            // Origin (4, 4) with radius 4 gives a wedge of y 3..4 at x 3, 2..4 at x 2, 1..4 at x 1
            // and 0..4 at x 0, matching the assignments below.
            Map map = new Map(5, 5);
            map[0, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 3] = TileBuilder.BuildTile(TileType.Floor);
            // The only wall is one row up and two columns left of the origin, the mirror of the
            // wall at (2, 3) in the northeast-to-east split test.
            map[2, 3] = TileBuilder.BuildTile(TileType.Wall);
            map[3, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 4] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 4] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 4] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 4] = TileBuilder.BuildTile(TileType.Floor);

            ShadowCastingFov fov = new ShadowCastingFov();

            fov.ScanWestToNorthwest(map, new Point(4, 4), 4);

            // The wall at (2, 3) casts a shadow over (1, 2) and (0, 2); (0, 0) and (0, 1) lie
            // outside the rounded square, while (1, 1) is visible past the wall.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
            // (0, 3) and (1, 3), beyond the wall in its own row, are expected visible; its shadow
            // falls on row 2 instead.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 4)));
        }
    }
}
