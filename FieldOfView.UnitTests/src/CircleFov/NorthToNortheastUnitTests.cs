using System;
using System.Drawing;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FieldOfView.UnitTests.CircleFov
{
    /// <summary>
    /// Unit tests for the Shadow Casting algorithm to ensure that it calculates 
    /// the visible locations of the camera correctly in each octant.
    /// </summary>
    /// <remarks>These tests are for testing the results of ScanNorthToNortheast in a circle FOV</remarks>
    [TestClass]
    public class NorthToNortheastUnitTests
    {
        #region Properties

        /// <summary>
        ///Gets or sets the test context which provides
        ///information about and functionality for the current test run.
        ///</summary>
        public TestContext TestContext { get; set; }

        #endregion

        #region Tests

        /// <summary>
        /// The camera is at (0, 2) looking north, so row 0 is two tiles away and lies behind the
        /// walls in row 1.
        /// </summary>
        [TestMethod]
        public void TestScanNorthToNortheastWithFullObstruction()
        {
            var map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[2, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);

            // The circle shape trims tiles whose distance from the camera exceeds the radius, so
            // each expectation in this class must also pass that distance check.
            var fov = new ShadowCastingFov { FovShape = FovShapeType.Circular };//Make sure FOV is a circle

            // With radius 2, (2, 0) is about 2.83 tiles from (0, 2) and is out of circular range,
            // and the test expects it hidden.
            fov.ScanNorthToNortheast(map, new Point(0, 2), 2);

            // The row 1 walls block the view, so no floor in row 0 is expected to be visible here.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
        }

        /// <summary>
        /// The wall at (0, 1) and the floor at (1, 1) are both expected to be visible, while
        /// row 0 behind them stays hidden.
        /// </summary>
        [TestMethod]
        public void TestScanNorthToNortheastEnteringObstruction()
        {
            var map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[2, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[1, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);

            var fov = new ShadowCastingFov { FovShape = FovShapeType.Circular };//Make sure FOV is a circle
            fov.ScanNorthToNortheast(map, new Point(0, 2), 2);

            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
        }

        /// <summary>
        /// Starting on the floor at (0, 1) and running into the wall at (1, 1), the test expects
        /// (0, 0) straight above the camera to be visible.
        /// </summary>
        [TestMethod]
        public void TestScanNorthToNortheastLeavingObstruction()
        {
            var map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[2, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);

            var fov = new ShadowCastingFov { FovShape = FovShapeType.Circular };//Make sure FOV is a circle
            fov.ScanNorthToNortheast(map, new Point(0, 2), 2);

            // (0, 0) is exactly 2 from the camera, so it is on the circle's edge and counts as
            // within range.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
        }

        /// <summary>
        /// The wall at (1, 2) between the floor at (0, 2) and (2, 2) stands two rows up from the
        /// camera at (0, 4).
        /// </summary>
        [TestMethod]
        public void TestScanNorthToNortheastWithSplitObstruction()
        {
            var map = new Map(5, 5);
            map[0, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[2, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[3, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[4, 0] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[2, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[3, 1] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 2] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 2] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 2] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[0, 3] = TileBuilder.BuildTile(TileType.LargeObstruction);
            map[1, 3] = TileBuilder.BuildTile(TileType.LargeObstruction);

            var fov = new ShadowCastingFov { FovShape = FovShapeType.Circular };//Make sure FOV is a circle
            // Radius 4 from (0, 4) reaches (0, 0) but puts (3, 0) and (4, 0) beyond the circle, at
            // 5 and about 5.66 tiles away.
            fov.ScanNorthToNortheast(map, new Point(0, 4), 4);

            // Past the wall, (0, 1), (1, 1) and (3, 1) are visible; (2, 1) lies in the
            // shadow of (1, 2).
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(3, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 3)));
        }

        #endregion
    }
}
