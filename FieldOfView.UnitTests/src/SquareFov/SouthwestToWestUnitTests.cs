using System;
using System.Drawing;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FieldOfView.UnitTests.SquareFov
{
    /// <summary>
    /// Unit tests for the Shadow Casting algorithm to ensure that it calculates 
    /// the visible locations of the camera correctly in each octant.
    /// </summary>
    /// <remarks>These tests are for testing the results of ScanSouthwestToWest in a square FOV</remarks>
    [TestClass]
    public class SouthwestToWestUnitTests
    {
        #region Properties

        /// <summary>
        /// MSTest sets this context before each test; these tests do not use it.
        /// </summary>
        public TestContext TestContext { get; set; }

        #endregion

        #region Tests

        /// <summary>
        /// The camera at the top-right (2, 0) scans southwest to west, across rows 0 to 2 at
        /// columns 1 and 0.
        /// </summary>
        [TestMethod]
        public void TestScanSouthwestToWestWithFullObstruction()
        {
            var map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 0] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.LargeObstruction);

            // The square shape keeps the diagonal corner (0, 2) within radius 2 range, so its
            // visibility depends only on obstructions.
            var fov = new ShadowCastingFov { FovShape = FovShapeType.Square };//Make sure FOV is square

            fov.ScanSouthwestToWest(map, new Point(2, 0), 2);

            // The open column 0 sits behind the wall column 1 and is expected hidden in every row.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
        }

        /// <summary>
        /// The scan starts on the wall at (1, 1) and then leaves it onto the floor at (1, 0), so
        /// tiles seen past the open tile in column 0 become visible.
        /// </summary>
        [TestMethod]
        public void TestScanSouthwestToWestLeavingObstruction()
        {
            var map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.LargeObstruction);

            var fov = new ShadowCastingFov { FovShape = FovShapeType.Square };//Make sure FOV is square

            fov.ScanSouthwestToWest(map, new Point(2, 0), 2);

            // (0, 0) and (0, 1) are expected visible past the floor at (1, 0), but (0, 2) remains
            // in shadow.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
        }

        /// <summary>
        /// The wall at (1, 0) blocks the row beside the camera; the corner (0, 2) is expected
        /// visible while (0, 0) and (0, 1) are not.
        /// </summary>
        [TestMethod]
        public void TestScanSouthwestToWestEnteringObstruction()
        {
            Map map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 0] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 2] = TileBuilder.BuildTile(TileType.LargeObstruction);

            var fov = new ShadowCastingFov { FovShape = FovShapeType.Square };//Make sure FOV is square

            fov.ScanSouthwestToWest(map, new Point(2, 0), 2);

            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 2)));
        }

        /// <summary>
        /// On a 5 by 5 map, the wall at (2, 1) between floor at (1, 1) and (3, 1) casts a shade toward
        /// the bottom-left.
        /// </summary>
        [TestMethod]
        public void TestScanSouthwestToWestWithSplitObstruction()
        {
            Map map = new Map(5, 5);
            map[0, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[2, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[3, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[2, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[3, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 2] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 2] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[2, 2] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 3] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 3] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 4] = TileBuilder.BuildTile(TileType.LargeObstruction);

            var fov = new ShadowCastingFov { FovShape = FovShapeType.Square };//Make sure FOV is square
            // The camera is at (4, 0) with radius 4, so column 0 is exactly at the edge of the
            // square range.
            fov.ScanSouthwestToWest(map, new Point(4, 0), 4);

            // Row 0 and row 1 are visible in full; (0, 2), (1, 2) and (0, 3) are shadowed, while
            // the tiles on the line past the wall, (2, 2), (1, 3) and (0, 4), are seen.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 4)));
        }

        #endregion
    }
}
