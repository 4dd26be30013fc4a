/*
 * Checks the square-shape shadow cast for the wedge from southeast to due south of an origin at
 * the top-left corner (0, 0). Each test fills only cells whose rightward distance from the origin
 * is no more than their downward distance. It then calls ScanSoutheastToSouth once on a fresh
 * ShadowCastingFov and asserts which cells VisibleLocations contains. A cell some columns right of
 * the origin here carries the same tile and expectation as the cell the same number of columns
 * left in the SouthToSouthwest tests.
 */
namespace FieldOfView.UnitTests.SquareFov
{
    using FieldOfView;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using System.Drawing;

    [TestClass]
    public class SoutheastToSouthUnitTests
    {
        /// <summary>
        /// MSTest assigns the run context to this property before each test method runs.
        /// </summary>
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void TestScanSoutheastToSouthWithFullObstruction()
        {
            // With the origin at (0, 0), the wedge is (0, 1) and (1, 1) one row down plus (0, 2),
            // (1, 2) and (2, 2) two rows down; the origin's row is left unset.
            var map = new Map(3, 3);
            map[0, 1] = TileBuilder.BuildTile(TileType.Void);
            map[1, 1] = TileBuilder.BuildTile(TileType.Void);
            map[0, 2] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 2] = TileBuilder.BuildTile(TileType.FullWall);
            map[2, 2] = TileBuilder.BuildTile(TileType.FullWall);

            // Each test builds its own instance, so VisibleLocations reflects only this one scan.
            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Square };
            fov.ScanSoutheastToSouth(map, new Point(0, 0), 2);

            // Two Void near cells leave the whole far row hidden while the near cells themselves
            // are visible.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanSoutheastToSouthLeavingObstruction()
        {
            var map = new Map(3, 3);
            map[0, 1] = TileBuilder.BuildTile(TileType.Void);
            map[1, 1] = TileBuilder.BuildTile(TileType.FullWall);
            map[0, 2] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 2] = TileBuilder.BuildTile(TileType.FullWall);
            map[2, 2] = TileBuilder.BuildTile(TileType.FullWall);

            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Square };
            fov.ScanSoutheastToSouth(map, new Point(0, 0), 2);

            // The Void sits straight below the origin at (0, 1), hiding (0, 2) and (1, 2); only
            // the diagonal cell (2, 2), behind the FullWall at (1, 1), is expected visible.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanSoutheastToSouthEnteringObstruction()
        {
            var map = new Map(3, 3);
            map[0, 1] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 1] = TileBuilder.BuildTile(TileType.Void);
            map[0, 2] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 2] = TileBuilder.BuildTile(TileType.FullWall);
            map[2, 2] = TileBuilder.BuildTile(TileType.FullWall);

            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Square };
            fov.ScanSoutheastToSouth(map, new Point(0, 0), 2);

            // With the Void moved to the diagonal at (1, 1), only (2, 2) behind it is hidden, and
            // (0, 2) and (1, 2) stay visible below the FullWall at (0, 1).
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanSoutheastToSouthWithSplitObstruction()
        {
            // The single Void is at (1, 2), one column right and two rows down; the rest of the
            // wedge is FullWall and row 0 is left unset.
            var map = new Map(5, 5);
            map[0, 1] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 1] = TileBuilder.BuildTile(TileType.FullWall);

            map[0, 2] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 2] = TileBuilder.BuildTile(TileType.Void);
            map[2, 2] = TileBuilder.BuildTile(TileType.FullWall);

            map[0, 3] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 3] = TileBuilder.BuildTile(TileType.FullWall);
            map[2, 3] = TileBuilder.BuildTile(TileType.FullWall);
            map[3, 3] = TileBuilder.BuildTile(TileType.FullWall);

            map[0, 4] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 4] = TileBuilder.BuildTile(TileType.FullWall);
            map[2, 4] = TileBuilder.BuildTile(TileType.FullWall);
            map[3, 4] = TileBuilder.BuildTile(TileType.FullWall);
            map[4, 4] = TileBuilder.BuildTile(TileType.FullWall);
            
            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Square };
            fov.ScanSoutheastToSouth(map, new Point(0, 0), 4);

            // Every cell of the two near rows is expected visible, whether FullWall or Void.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 3)));
            // Behind the Void, (2, 3), (2, 4) and (3, 4) are expected hidden, while (1, 3) and (1,
            // 4) straight below it remain visible.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 4)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 4)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(3, 4)));
            // The corner (4, 4), four columns right and four rows down, is expected visible under
            // the Square shape even though its straight-line distance from the origin exceeds 4.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 4)));
        }
    }
}
