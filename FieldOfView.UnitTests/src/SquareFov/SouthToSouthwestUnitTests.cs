/*
 * Checks the square-shape shadow cast for the wedge running from due south to southwest of an
 * origin in the top-right corner. Each test fills only cells whose leftward distance from the
 * origin is no more than their downward distance. It then calls ScanSouthToSouthwest once on a
 * fresh ShadowCastingFov and asserts which of those cells VisibleLocations contains. As in the
 * other direction tests, a Void tile is expected to shadow what lies behind it, while FullWall
 * cells are reported visible like open ones. Every map here is the left-right mirror of the
 * matching SoutheastToSouth case, and the expectations correspond cell for cell.
 */
namespace FieldOfView.UnitTests.SquareFov
{
    using FieldOfView;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using System.Drawing;

    [TestClass]
    public class SouthToSouthwestUnitTests
    {
        /// <summary>
        /// MSTest assigns the run context to this property before each test method runs.
        /// </summary>
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void TestScanSouthToSouthwestWithFullObstruction()
        {
            var map = new Map(3, 3);
            // With the origin at (2, 0), the wedge is (1, 1) and (2, 1) one row down plus (0, 2),
            // (1, 2) and (2, 2) two rows down; the origin's own row is left unset.
            map[1, 1] = TileBuilder.BuildTile(TileType.Void);
            map[2, 1] = TileBuilder.BuildTile(TileType.Void);
            map[0, 2] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 2] = TileBuilder.BuildTile(TileType.FullWall);
            map[2, 2] = TileBuilder.BuildTile(TileType.FullWall);

            // Each test builds its own instance, so VisibleLocations reflects only this one scan.
            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Square };
            fov.ScanSouthToSouthwest(map, new Point(2, 0), 2);

            // With both near cells Void, the whole far row is expected hidden.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanSouthToSouthwestEnteringObstruction()
        {
            var map = new Map(3, 3);
            map[1, 1] = TileBuilder.BuildTile(TileType.Void);
            map[2, 1] = TileBuilder.BuildTile(TileType.FullWall);
            map[0, 2] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 2] = TileBuilder.BuildTile(TileType.FullWall);
            map[2, 2] = TileBuilder.BuildTile(TileType.FullWall);

            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Square };
            fov.ScanSouthToSouthwest(map, new Point(2, 0), 2);

            // The Void at (1, 1) shadows only (0, 2), the far cell on the diagonal, so (1, 2) and
            // (2, 2) below the FullWall at (2, 1) stay visible.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanSouthToSouthwestLeavingObstruction()
        {
            var map = new Map(3, 3);
            map[1, 1] = TileBuilder.BuildTile(TileType.FullWall);
            map[2, 1] = TileBuilder.BuildTile(TileType.Void);
            map[0, 2] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 2] = TileBuilder.BuildTile(TileType.FullWall);
            map[2, 2] = TileBuilder.BuildTile(TileType.FullWall);

            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Square };
            fov.ScanSouthToSouthwest(map, new Point(2, 0), 2);

            // Here the Void is directly below the origin at (2, 1), so (2, 2) and (1, 2) are
            // hidden and only the diagonal far cell (0, 2) stays visible.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanSouthToSouthwestWithSplitObstruction()
        {
            // With the origin at (4, 0), the single Void is at (3, 2), one column left and two
            // rows down; the rest of the wedge is FullWall and row 0 is left unset.
            var map = new Map(5, 5);
            map[3, 1] = TileBuilder.BuildTile(TileType.FullWall);
            map[4, 1] = TileBuilder.BuildTile(TileType.FullWall);

            map[2, 2] = TileBuilder.BuildTile(TileType.FullWall);
            map[3, 2] = TileBuilder.BuildTile(TileType.Void);
            map[4, 2] = TileBuilder.BuildTile(TileType.FullWall);

            map[1, 3] = TileBuilder.BuildTile(TileType.FullWall);
            map[2, 3] = TileBuilder.BuildTile(TileType.FullWall);
            map[3, 3] = TileBuilder.BuildTile(TileType.FullWall);
            map[4, 3] = TileBuilder.BuildTile(TileType.FullWall);

            map[0, 4] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 4] = TileBuilder.BuildTile(TileType.FullWall);
            map[2, 4] = TileBuilder.BuildTile(TileType.FullWall);
            map[3, 4] = TileBuilder.BuildTile(TileType.FullWall);
            map[4, 4] = TileBuilder.BuildTile(TileType.FullWall);

            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Square };
            fov.ScanSouthToSouthwest(map, new Point(4, 0), 4);

            // Every cell of the two near rows is expected visible, whether FullWall or Void.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 3)));
            // Behind the Void only (2, 3), (1, 4) and (2, 4) are expected hidden, while (3, 3) and
            // (3, 4) straight below it remain visible.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 3)));
            // The corner (0, 4), four columns left and four rows down, is expected visible under
            // the Square shape even though its straight-line distance from the origin exceeds 4.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 4)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 4)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 4)));
        }
    }
}
