/*
 * Checks that the square shadow-casting scan over the octant from the northeast diagonal to due
 * east, seen from the bottom-left corner, marks the expected tiles. Each test builds its own map,
 * with the viewer at (0, 2) on a 3 by 3 map or at (0, 4) on a 5 by 5 map. It then creates a
 * ShadowCastingFov with its shape set to square, calls ScanNortheastToEast with a radius equal to
 * the map's last index, and checks VisibleLocations. No state is shared between tests. The walls
 * are expected seen, and the tiles behind them hidden.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Drawing;

namespace FieldOfView.UnitTests.SquareFov
{
    [TestClass]
    public class NortheastToEastUnitTests
    {
        /// <summary>
        /// MSTest assigns the run context here before each test, and the tests below read nothing
        /// from it.
        /// </summary>
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void TestScanNortheastToEastWithFullObstruction()
        {
            // Viewer is at (0, 2); tiles with larger x and smaller y lie inside this octant, and
            // column 1 holds the walls being tested.
            var map = new Map(3, 3);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            var fov = new ShadowCastingFov { FovShape = FovShapeType.Square };
            fov.ScanNortheastToEast(map, new Point(0, 2), 2);
            // (2, 0) lies on the diagonal at distance 2 and is hidden here, with the rest of
            // column 2, behind the walls at (1, 1) and (1, 2).
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            // Both walls in column 1 are expected visible, even though they hide all of column 2.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanNortheastToEastLeavingObstruction()
        {
            var map = new Map(3, 3);
            // The viewer's own tile (0, 2) is floor; only the wall at (1, 1) blocks, hiding (2, 0)
            // while (2, 1) and (2, 2) are seen.
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            var fov = new ShadowCastingFov { FovShape = FovShapeType.Square };
            fov.ScanNortheastToEast(map, new Point(0, 2), 2);
            // (2, 0) lies directly behind the wall (1, 1) on the diagonal from (0, 2), one step
            // further out, so it is expected hidden.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            // (2, 1) and (2, 2) are seen past the open floor at (1, 2), unlike the first test,
            // where the wall at (1, 2) hid them.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanNortheastToEastEnteringObstruction()
        {
            var map = new Map(3, 3);
            // This reverses the test above: the wall is now at (1, 2) on the viewer's own row, and
            // the diagonal tile (1, 1) is open.
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            var fov = new ShadowCastingFov { FovShape = FovShapeType.Square };
            fov.ScanNortheastToEast(map, new Point(0, 2), 2);
            // With (1, 2) as a wall, the diagonal tile (2, 0) is still expected seen while (2, 1)
            // and (2, 2) are hidden, so the wall shadows only the tiles behind it.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 0)));
            // Both column-1 tiles are expected seen, the open (1, 1) and the wall (1, 2), so
            // column 2 alone shows the shadow.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanNortheastToEastWithSplitObstruction()
        {
            // Viewer at (0, 4) with radius 4; the single wall at (2, 3) stands in open floor and
            // shadows (4, 1), (3, 2) and (4, 2) behind it.
            var map = new Map(5, 5);
            // Placed tiles fill only this octant: at row y, columns 4 - y through 4, starting at
            // column 1 on the viewer's row 4.
            map[4, 0] = TileBuilder.BuildTile(TileType.Floor);

            map[3, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 1] = TileBuilder.BuildTile(TileType.Floor);

            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 2] = TileBuilder.BuildTile(TileType.Floor);


            map[1, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 3] = TileBuilder.BuildTile(TileType.Wall);
            map[3, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 3] = TileBuilder.BuildTile(TileType.Floor);

            map[1, 4] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 4] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 4] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 4] = TileBuilder.BuildTile(TileType.Floor);

            var fov = new ShadowCastingFov { FovShape = FovShapeType.Square };
            // The square shape keeps the corner (4, 0) within radius 4, four columns and four rows
            // from the viewer. In the circular test, (4, 4) at the same offset stays dark.
            fov.ScanNortheastToEast(map, new Point(0, 4), 4);
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 1)));
            // (4, 1) is hidden, but (3, 1) and (4, 0) next to it are seen, so the single wall's
            // shadow does not reach the diagonal.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(3, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 3)));
            // The wall (2, 3) is itself seen, as are all tiles on rows 3 and 4, including (3, 3)
            // and (4, 3) beside it on its own row.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 4)));

        }
    }
}
