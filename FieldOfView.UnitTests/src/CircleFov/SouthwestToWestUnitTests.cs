/*
 * Checks the circular-shape shadow cast for the single wedge between southwest and west of an
 * origin in the top-right corner of the grid. Each test fills only the cells of that wedge, those
 * whose downward distance from the origin is no more than their leftward distance, with FullWall
 * and Void tiles. It then runs one ScanSouthwestToWest call on a fresh ShadowCastingFov and
 * asserts which of those cells ended up in VisibleLocations. Across these expectations a Void tile
 * shadows the cells behind it, while a FullWall tile does not and is itself reported visible.
 */
namespace FieldOfView.UnitTests.CircleFov
{
    using FieldOfView;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using System.Drawing;

    [TestClass]
    public class SouthwestToWestUnitTests
    {
        /// <summary>
        /// MSTest assigns the run context to this property before each test method runs.
        /// </summary>
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void TestScanSouthwestToWestWithFullObstruction()
        {
            // With the origin at (2, 0) in a 3 by 3 grid, the wedge is (1, 0) and (1, 1) one
            // column away plus (0, 0), (0, 1) and (0, 2) two columns away; the origin's own column
            // is left unset and is never asserted.
            var map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 0] = TileBuilder.BuildTile(TileType.Void);
            map[0, 1] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 1] = TileBuilder.BuildTile(TileType.Void);
            map[0, 2] = TileBuilder.BuildTile(TileType.FullWall);

            // Each test builds its own instance, so VisibleLocations reflects only the one scan
            // made below.
            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Circular};
            fov.ScanSouthwestToWest(map, new Point(2, 0), 2);

            // With the whole near column Void, the near cells themselves are visible but nothing
            // in the far column is.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
        }

        [TestMethod]
        public void TestScanSouthwestToWestLeavingObstruction()
        {
            var map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 0] = TileBuilder.BuildTile(TileType.FullWall);
            map[0, 1] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 1] = TileBuilder.BuildTile(TileType.Void);
            map[0, 2] = TileBuilder.BuildTile(TileType.FullWall);

            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Circular };
            fov.ScanSouthwestToWest(map, new Point(2, 0), 2);

            // Only the Void at (1, 1) blocks here, so (0, 0), directly behind the FullWall at (1,
            // 0), stays visible while (0, 1) and (0, 2) do not.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
        }

        [TestMethod]
        public void TestScanSouthwestToWestEnteringObstruction()
        {
            var map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 0] = TileBuilder.BuildTile(TileType.Void);
            map[0, 1] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 1] = TileBuilder.BuildTile(TileType.FullWall);
            map[0, 2] = TileBuilder.BuildTile(TileType.FullWall);

            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Circular };
            fov.ScanSouthwestToWest(map, new Point(2, 0), 2);

            // The Void at (1, 0), on the origin's own row, is enough for the whole far column to
            // be expected hidden, so the outcome matches the fully obstructed case even though (1,
            // 1) is a FullWall.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
        }

        [TestMethod]
        public void TestScanSouthwestToWestWithSplitObstruction()
        {
            // With the origin at (4, 0) in a 5 by 5 grid, the single Void sits at (2, 1), two
            // columns left and one row down; every other wedge cell is FullWall.
            var map = new Map(5, 5);
            map[0, 0] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 0] = TileBuilder.BuildTile(TileType.FullWall);
            map[2, 0] = TileBuilder.BuildTile(TileType.FullWall);
            map[3, 0] = TileBuilder.BuildTile(TileType.FullWall);
            

            map[0, 1] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 1] = TileBuilder.BuildTile(TileType.FullWall);
            map[2, 1] = TileBuilder.BuildTile(TileType.Void);
            map[3, 1] = TileBuilder.BuildTile(TileType.FullWall);

            map[0, 2] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 2] = TileBuilder.BuildTile(TileType.FullWall);
            map[2, 2] = TileBuilder.BuildTile(TileType.FullWall);

            map[0, 3] = TileBuilder.BuildTile(TileType.FullWall);
            map[1, 3] = TileBuilder.BuildTile(TileType.FullWall);

            map[0, 4] = TileBuilder.BuildTile(TileType.FullWall);

            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Circular };
            fov.ScanSouthwestToWest(map, new Point(4, 0), 4);

            // The whole origin row is FullWall and is expected visible from end to end.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 0)));
            // (0, 1), (0, 2) and (1, 2), which lie behind the Void at (2, 1) as seen from the
            // origin, are expected hidden.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
            // (0, 3) and (0, 4) are also expected hidden, while (1, 3), three cells out on the
            // diagonal, stays visible.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 3)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 4)));
        }
    }
}
