/*
 * Unit tests for the square-shaped shadow-casting scan of the wedge from straight north of the
 * viewer to the northeast diagonal. Each test places the viewer in the bottom-left corner, sets
 * tiles only in the rows north of it that the wedge spans, calls ScanNorthToNortheast once, and
 * checks VisibleLocations for each of those tiles. A new Map and ShadowCastingFov in every test
 * keeps the results independent. The 3x3 layouts put walls in the near row y = 1 and read their
 * effect on the far row y = 0, while the 5x5 layout sets one wall inside open floor.
 */
using FieldOfView.Maps;
using FieldOfView.Tiles;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FieldOfView.UnitTests.SquareFov
{
    [TestClass]
    public class NorthToNortheastUnitTests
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
        public void TestScanNorthToNortheastWithFullObstruction()
        {
            // The viewer at (0,2) with radius 2 covers y = 1 for x = 0 to 1 and y = 0 for x = 0 to
            // 2. The viewer's row and (2,1), which lies outside the wedge, get no tile.
            Map map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            // Both near-row cells are walls. The walls are expected to be visible and all of row y
            // = 0 behind them hidden.
            map[0, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);

            // With the square shape, the corner (2,0), two steps north and two east, counts as
            // within radius 2; the entering test expects it to be visible. The circular southwest
            // tests, by contrast, expect their matching corner (0,2) hidden in every layout.
            ShadowCastingFov fieldOfView = new ShadowCastingFov { FovShape = FovShapeType.Square };
            // Only this one wedge is scanned, so every assertion targets a tile inside it.
            fieldOfView.ScanNorthToNortheast(map, new System.Drawing.Point(0,2), 2);

            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 0)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 0)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 0)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 1)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 1)));
        }

        /// <summary>
        /// The wall at (0,1) sits straight north of the viewer, so only tiles in its shade, (0,0) and
        /// (1,0), are expected to drop out.
        /// </summary>
        [TestMethod]
        public void TestScanNorthToNortheastEnteringObstruction()
        {
            Map map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);

            ShadowCastingFov fieldOfView = new ShadowCastingFov { FovShape = FovShapeType.Square };
            fieldOfView.ScanNorthToNortheast(map, new System.Drawing.Point(0, 2), 2);

            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 0)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 0)));
            // (2,0) is expected to be visible here, with the floor at (1,1) on the diagonal in
            // front of it.
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 0)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 1)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 1)));
        }

        /// <summary>
        /// Here the wall is on the diagonal edge at (1,1), so the far tiles (0,0) and (1,0)
        /// are expected to be visible and only (2,0) hidden.
        /// </summary>
        [TestMethod]
        public void TestScanNorthToNortheastLeavingObstruction()
        {
            Map map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);

            ShadowCastingFov fieldOfView = new ShadowCastingFov { FovShape = FovShapeType.Square };
            fieldOfView.ScanNorthToNortheast(map, new System.Drawing.Point(0, 2), 2);

            // (0,0) and (1,0) stay visible here, while the entering layout hides them. The two
            // layouts differ only in which near-row cell is the wall, and that decides which side
            // of row y = 0 is shaded.
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 0)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 0)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 0)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 1)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 1)));
        }

        /// <summary>
        /// Radius 4 from (0,4) spans rows y = 3 down to y = 0. The wall at (1,2) stands in the y
        /// = 2 floor row, casting a shade on the rows beyond.
        /// </summary>
        [TestMethod]
        public void TestScanNorthToNortheastWithSplitObstruction()
        {
            // The tiles fill each row of the wedge, and each row is one cell wider than the one
            // before it: from y = 3 with x = 0..1 up to y = 0 with x = 0..4.
            Map map = new Map(5, 5);
            map[0, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 3] = TileBuilder.BuildTile(TileType.Floor);

            ShadowCastingFov fieldOfView = new ShadowCastingFov { FovShape = FovShapeType.Square };
            fieldOfView.ScanNorthToNortheast(map, new System.Drawing.Point(0, 4), 4);

            // This is the southeast split layout mirrored top to bottom. Under the square shape,
            // though, the far row keeps (1,0) and (4,0) visible, while the circular test hides
            // their counterparts (1,4) and (4,4).
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 0)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 0)));
            // (2,0) and (3,0) are hidden while (1,0) and (4,0) on either side are visible. The
            // shade of the wall at (1,2) is one cell wide at y = 1 and two cells wide at y = 0.
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 0)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(3, 0)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(4, 0)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 1)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 1)));
            // (2,1) is the only hidden tile in its row. The wall at (1,2) below it
            // shades only that column.
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 1)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(3, 1)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 2)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 2)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 2)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 3)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 3)));
        }
    }
}
