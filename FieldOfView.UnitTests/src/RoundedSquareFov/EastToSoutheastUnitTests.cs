/*
 * Checks ShadowCastingFov's east-to-southeast octant scan with its default shape, from an origin
 * in the top-left corner at (0, 0). Each test builds a fresh Map and a fresh ShadowCastingFov,
 * sets only the tiles of the octant, calls ScanEastToSoutheast with the origin and a radius, and
 * then asserts whether each set tile is in VisibleLocations. The walls sit on the east row, on the
 * diagonal, on both, or alone in a larger map.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Drawing;

namespace FieldOfView.UnitTests.RoundedSquareFov
{
    /// <summary>
    /// Same maps as the circle-shape east-to-south-east tests; leaving FovShape unset uses the
    /// default, which these expectations fix as the rounded square.
    /// </summary>
    [TestClass]
    public class EastToSoutheastUnitTests
    {
        /// <summary>
        /// The test framework assigns this property; none of the tests read it.
        /// </summary>
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void TestScanEastToSoutheastWithFullObstruction()
        {
            // Only tiles with x at least y and x at least 1 are set, which is the octant between
            // the east row and the southeast diagonal. The origin tile and the cells below the
            // diagonal keep the map default.
            var map = new Map(3, 3);
            map[1, 0] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

            // No FovShape is assigned, so this test depends on the default shape of
            // ShadowCastingFov.
            var fov = new ShadowCastingFov();
            // Radius 2 from (0, 0) reaches column 2, the far edge of the 3x3 map.
            fov.ScanEastToSoutheast(map, new Point(0, 0), 2);
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            // Walls at (1, 0) and (1, 1) fill the column nearest the viewer, so every tile in
            // column 2 is expected hidden while the walls themselves are seen.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanEastToSoutheastLeavingObstruction()
        {
            var map = new Map(3, 3);
            map[1, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            // Only the diagonal tile (1, 1) is a wall, so the east row stays open.
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

            var fov = new ShadowCastingFov();
            fov.ScanEastToSoutheast(map, new Point(0, 0), 2);
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            // (2, 0) lies straight east past the floor at (1, 0) and is expected visible.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            // Unlike the circle shape, the floor at (2, 1) is seen here: the rounded square reaches
            // further at radius 2 off the main axis.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
            // (2, 2) is expected hidden in all three 3x3 tests, whether (1, 1) is a wall or floor.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanEastToSoutheastEnteringObstruction()
        {
            var map = new Map(3, 3);
            // The wall moves onto the east row at (1, 0), and the diagonal (1, 1) is floor.
            map[1, 0] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

            var fov = new ShadowCastingFov();
            fov.ScanEastToSoutheast(map, new Point(0, 0), 2);
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            // The wall at (1, 0) hides (2, 0), and (2, 1) is expected hidden too even though (1,
            // 1) is open.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanEastToSoutheastWithSplitObstruction()
        {
            // Same split-obstruction map as the circle test; only the expectation for (4, 1)
            // differs.
            var map = new Map(5, 5);
            // Row 0 is the straight-east line. Each later block sets one row, starting at the
            // diagonal tile of that row.
            map[1, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 0] = TileBuilder.BuildTile(TileType.Floor);

            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            // This single wall is the only obstruction on the 5x5 map.
            map[2, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[3, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 1] = TileBuilder.BuildTile(TileType.Floor);

            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 2] = TileBuilder.BuildTile(TileType.Floor);

            map[3, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 3] = TileBuilder.BuildTile(TileType.Floor);

            map[4, 4] = TileBuilder.BuildTile(TileType.Floor);
            var fov = new ShadowCastingFov();
            // Radius 4 from (0, 0) reaches column 4, the far edge of the map.
            fov.ScanEastToSoutheast(map, new Point(0, 0), 4);
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            // The wall at (2, 1) is itself expected visible.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 1)));
            // (4, 1) is in range for the rounded square at radius 4, while the circle shape
            // expects it unseen.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
            // (3, 2) and (4, 2) lie behind the wall at (2, 1) and are expected hidden.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(3, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 2)));
            // The diagonal floor at (3, 3) is visible, but tiles behind it and the far corner (4,
            // 4) remain dark.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 3)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 3)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 4)));

        }
    }
}
