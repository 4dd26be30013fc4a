/*
 * Unit tests for the circular shadow-casting scan of one wedge, from straight south of the viewer
 * out to the southwest diagonal. Each test builds a map, sets floor and wall tiles only in the
 * rows that wedge covers, runs ScanSouthToSouthwest once from a viewer on the top edge, then
 * asserts which of those tiles ended up in VisibleLocations. Every test makes its own Map and
 * ShadowCastingFov, so no visibility result carries from one test to the next. Each layout is the
 * southeast-to-south layout mirrored across the vertical axis, with the viewer moved from the left
 * end of the top row to the right end.
 */
using FieldOfView.Maps;
using FieldOfView.Tiles;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FieldOfView.UnitTests.CircleFov
{
    /// <summary>
    /// MSTest finds the class through this attribute and runs each TestMethod on a new instance.
    /// </summary>
    [TestClass]
    public class SouthToSouthwestUnitTests
    {
        #region Instance Fields and Properties

        /// <summary>
        /// Backing store for TestContext, which MSTest assigns before a test runs.
        /// </summary>
        TestContext testContextInstance;

        public TestContext TestContext
        {
            get { return this.testContextInstance; }
            set { this.testContextInstance = value; }
        }

        #endregion

        [TestMethod]
        public void TestScanSouthToSouthwestWithFullObstruction()
        {
            // The viewer at (2,0) with radius 2 gives two rows: y = 1 covering x = 1 to 2, and y =
            // 2 covering x = 0 to 2. Only those cells get tiles, and the viewer's own row y = 0 is
            // left unassigned.
            Map map = new Map(3, 3);
            // Both near-row cells are walls, so the whole width of the wedge meets a wall one step
            // south of the viewer.
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

            // The shape is set in the initializer before the scan is called. The far-row
            // expectations below are written for the circular shape.
            ShadowCastingFov fieldOfView = new ShadowCastingFov { FovShape = FovShapeType.Circular };
            // Only this single wedge is scanned, not a full field of view, so the assertions check
            // tiles in this wedge alone. The arguments are the map, the viewer position and the
            // radius.
            fieldOfView.ScanSouthToSouthwest(map, new System.Drawing.Point(2,0), 2);

            // Walls themselves are expected to be visible. Blocking only affects what lies beyond
            // them.
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 1)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 1)));
            // (0,2), at the far end of the diagonal, is asserted hidden in all three 3x3 tests,
            // including the one where the diagonal cell (1,1) in front of it is floor.
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 2)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 2)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 2)));
        }

        /// <summary>
        /// The floor at (2,1) sits straight south of the viewer, and the wall at (1,1) lies on the
        /// diagonal side.
        /// </summary>
        [TestMethod]
        public void TestScanSouthToSouthwestEnteringObstruction()
        {
            Map map = new Map(3, 3);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            // This layout differs from the full-obstruction one only in this straight-south cell.
            // Comparing the two shows what a single floor on the south edge changes in the far
            // row.
            map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

            ShadowCastingFov fieldOfView = new ShadowCastingFov { FovShape = FovShapeType.Circular };
            fieldOfView.ScanSouthToSouthwest(map, new System.Drawing.Point(2, 0), 2);

            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 1)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 1)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 2)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 2)));
            // (2,2), directly behind the floor at (2,1) along the octant's south edge, is expected
            // to be visible. The same edge behaviour is expected in the southeast octant at (0,2).
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 2)));
        }

        /// <summary>
        /// The floor is on the diagonal side at (1,1), and straight south is a wall. Past both, the
        /// whole far row is expected to be hidden.
        /// </summary>
        [TestMethod]
        public void TestScanSouthToSouthwestLeavingObstruction()
        {
            Map map = new Map(3, 3);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            // The near-row floor and wall trade places with the entering layout, and (2,2) flips
            // from visible to hidden. In these two cases (2,2) follows the tile straight south of
            // the viewer.
            map[2, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

            ShadowCastingFov fieldOfView = new ShadowCastingFov { FovShape = FovShapeType.Circular };
            fieldOfView.ScanSouthToSouthwest(map, new System.Drawing.Point(2, 0), 2);

            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 1)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 1)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 2)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 2)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 2)));
        }

        /// <summary>
        /// The 5x5 map with viewer (4,0) and radius 4 mirrors the southeast split case across the
        /// vertical axis. The wall at (3,2) stands alone in the y = 2 floor row.
        /// </summary>
        [TestMethod]
        public void TestScanSouthToSouthwestWithSplitObstruction()
        {
            // Radius 4 from (4,0) gives rows y = 1 to 4, each one cell wider toward the west than
            // the row before it: x = 3..4, 2..4, 1..4 and 0..4.
            Map map = new Map(5, 5);
            map[3, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 2] = TileBuilder.BuildTile(TileType.Wall);
            map[4, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 4] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 4] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 4] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 4] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 4] = TileBuilder.BuildTile(TileType.Floor);

            ShadowCastingFov fieldOfView = new ShadowCastingFov { FovShape = FovShapeType.Circular };
            fieldOfView.ScanSouthToSouthwest(map, new System.Drawing.Point(4, 0), 4);

            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(3, 1)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(4, 1)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 2)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(3, 2)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(4, 2)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 3)));
            // Row y = 3 runs lit, shaded, lit: only (2,3) falls in the shade of the wall at (3,2).
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 3)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(3, 3)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(4, 3)));
            // In the far row only (4,4), on the south edge, is expected to be visible. The light
            // that reaches (1,3) on the diagonal side of the wall does not carry on to (0,4) or
            // (1,4).
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 4)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 4)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 4)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(3, 4)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(4, 4)));
        }
    }
}
