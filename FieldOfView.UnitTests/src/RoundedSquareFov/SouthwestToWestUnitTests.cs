using System.Drawing;

using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FieldOfView.UnitTests.RoundedSquareFov
{
    /// <summary>
    /// Each test scans only one octant from a viewer on the top row. A cell at column distance d is
    /// checked only for rows 0 through d, so unset cells in the map lie outside the scanned octant.
    /// </summary>
    [TestClass]
    public class SouthwestToWestUnitTests
    {
        /// <summary>
        /// Gets or sets the test context which provides information about and functionality for the current test run.
        /// </summary>
        public TestContext TestContext { get; set; }

        /// <summary>
        /// Column 1, the nearer column, is all wall and column 0 is all floor. The asserts require
        /// both wall cells to be reported and none of the floor behind them.
        /// </summary>
        [TestMethod]
        public void TestScanSouthwestToWestWithFullObstruction()
        {
            var map = new Map(3, 3);

            map[0, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 0] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);

            var fov = new ShadowCastingFov();

            // Range 2 from (2,0) reaches column 0, so every tile set above lies within range.
            fov.ScanSouthwestToWest(map, new Point(2, 0), 2);

            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
        }

        /// <summary>
        /// A wall at (1,1) starts the nearer column and floor follows it. Everything up to (0,1)
        /// must be seen, while (0,2), at the octant's outer edge, stays hidden.
        /// </summary>
        [TestMethod]
        public void TestScanSouthwestToWestLeavingObstruction()
        {
            var map = new Map(3, 3);

            map[0, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);

            var fov = new ShadowCastingFov();

            fov.ScanSouthwestToWest(map, new Point(2, 0), 2);

            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
        }

        /// <summary>
        /// This mirrors the test above, with the wall moved to the far end of the nearer column at
        /// (1,0). Both cells of column 1 must be seen, but no cell of column 0.
        /// </summary>
        [TestMethod]
        public void TestScanSouthwestToWestEnteringObstruction()
        {
            var map = new Map(3, 3);

            map[0, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 0] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);

            var fov = new ShadowCastingFov();

            fov.ScanSouthwestToWest(map, new Point(2, 0), 2);

            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
        }

        /// <summary>
        /// The single wall cell (2,1) is the only obstacle in a column of floor. Past it the scan
        /// must reach (2,2) and (1,3), while the cells beside them at (0,2), (1,2), (0,3) and (0,4)
        /// stay hidden.
        /// </summary>
        [TestMethod]
        public void TestScanSouthwestToWestWithSplitObstruction()
        {
            var map = new Map(5, 5);

            map[0, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 0] = TileBuilder.BuildTile(TileType.Floor);

            map[0, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[3, 1] = TileBuilder.BuildTile(TileType.Floor);

            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

            map[0, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 3] = TileBuilder.BuildTile(TileType.Floor);

            map[0, 4] = TileBuilder.BuildTile(TileType.Floor);

            var fov = new ShadowCastingFov();

            // Range 4 equals the distance from the viewer to column 0, so the whole map to the
            // west falls within range.
            fov.ScanSouthwestToWest(map, new Point(4, 0), 4);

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
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 4)));
        }
    }
}
