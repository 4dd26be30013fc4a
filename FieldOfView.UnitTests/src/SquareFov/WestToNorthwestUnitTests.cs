using System;
using System.Drawing;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FieldOfView.UnitTests.SquareFov
{
    /// <summary>
    /// Unit tests for the Shadow Casting algorithm to ensure that it calculates 
    /// the visible locations of the camera correctly in each octant.
    /// </summary>
    /// <remarks>These tests are for testing the results of ScanWestToNorthwest in a square FOV</remarks>
    [TestClass]
    public class WestToNorthwestUnitTests
    {
        #region Properties

        /// <summary>
        /// MSTest sets this context before each test runs; no test here reads it.
        /// </summary>
        public TestContext TestContext { get; set; }

        #endregion

        #region Tests

        /// <summary>
        /// The floor at column 0 lies right behind the walls at column 1, so the wall tiles
        /// are visible but the floor tiles behind them are not.
        /// </summary>
        [TestMethod]
        public void TestScanWestToNorthwestWithFullObstruction()
        {
            // The camera sits at the bottom-right corner (2, 2), so the west-to-northwest octant
            // covers the tiles to its left and up-left.
            var map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 2] = TileBuilder.BuildTile(TileType.Wall);

            // The square shape is set before scanning so that distance is not trimmed to a circle
            // and the corner tile at radius 2 stays in range.
            var fov = new ShadowCastingFov {FovShape = FovShapeType.Square};//Make sure FOV is square

            // Radius 2 reaches column 0 from column 2, so every tile set above is in range and
            // only obstructions decide visibility.
            fov.ScanWestToNorthwest(map, new Point(2, 2), 2);

            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
        }

        /// <summary>
        /// The floor at (1, 2) keeps the row beside the camera open, so the test expects it and the
        /// tiles beyond it on that edge to be seen while (0, 0) stays hidden.
        /// </summary>
        [TestMethod]
        public void TestScanWestToNorthwestEnteringObstruction()
        {
            Map map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 2] = TileBuilder.BuildTile(TileType.LargeObstruction);

            var fov = new ShadowCastingFov {FovShape = FovShapeType.Square};//Make sure FOV is square

            fov.ScanWestToNorthwest(map, new Point(2, 2), 2);

            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            // The floor at (0, 1) is seen past the open (1, 2), and the wall at (1, 1) beside it
            // is itself reported visible.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
        }

        /// <summary>
        /// Here the scan starts on a wall at (1, 2) and then moves onto the floor at (1, 1), so the
        /// shadow must end where the open tile begins.
        /// </summary>
        [TestMethod]
        public void TestScanWestToNorthwestLeavingObstruction()
        {
            Map map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 2] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 2] = TileBuilder.BuildTile(TileType.Wall);

            var fov = new ShadowCastingFov { FovShape = FovShapeType.Square };//Make sure FOV is square

            fov.ScanWestToNorthwest(map, new Point(2, 2), 2);

            // The far corner (0, 0) is expected to be visible, while (0, 1) and (0, 2) sit in the
            // shadow of the wall at (1, 2).
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
        }

        /// <summary>
        /// On a 5 by 5 map, the single wall tile at (2, 3) between floor at (3, 3) and (1, 3) casts
        /// a narrow shadow that reaches back to column 0.
        /// </summary>
        [TestMethod]
        public void TestScanWestToNorthwestWithSplitObstruction()
        {
            Map map = new Map(5, 5);
            map[0, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 2] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 2] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[2, 2] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 3] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 3] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[2, 3] = TileBuilder.BuildTile(TileType.Wall);
            map[3, 3] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 4] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 4] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[2, 4] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[3, 4] = TileBuilder.BuildTile(TileType.LargeObstruction);

            var fov = new ShadowCastingFov { FovShape = FovShapeType.Square };//Make sure FOV is square

            // The camera is at (4, 4) with radius 4, so column 0 is exactly at the edge of the
            // square range.
            fov.ScanWestToNorthwest(map, new Point(4, 4), 4);

            // Tiles (0, 0), (1, 1) and (2, 2) lie on the open diagonal above the wall at (2, 3) and
            // stay visible, while (0, 1), (0, 2) and (1, 2) fall in its shadow.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 4)));
        }

        #endregion
    }
}
