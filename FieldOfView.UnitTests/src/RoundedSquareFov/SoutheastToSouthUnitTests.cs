/*
 * Checks ShadowCastingFov.ScanSoutheastToSouth, which fills VisibleLocations for cells south of an
 * origin in the top-left corner. In the checked cells, each row runs from straight south out to
 * one column east for every row descended. Each test makes a map without a tile type, sets only
 * those cells to floor or wall, runs one scan with a fresh ShadowCastingFov and asserts which
 * cells ended up visible. The cases cover a fully walled nearest row, a wall at either end of that
 * row, and one wall that splits the view; the layouts mirror the south-to-southwest tests left to
 * right.
 */
namespace FieldOfView.UnitTests.RoundedSquareFov
{
    using System.Drawing;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    [TestClass]
    public class SoutheastToSouthUnitTests
    {
        public TestContext TestContext { get; set; }

        /// <summary>
        /// Origin (0,0) and radius 2: the walls at (0,1) and (1,1) fill the nearest checked row,
        /// are themselves visible, and hide all three cells of row 2.
        /// </summary>
        [TestMethod]
        public void TestScanSoutheastToSouthWithFullObstruction()
        {
            // Arrange
            Map map = new Map(3, 3);
            map[0, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            ShadowCastingFov fov = new ShadowCastingFov();

            // Action
            fov.ScanSoutheastToSouth(map, new Point(0, 0), 2);

            // Assert
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        /// <summary>
        /// A single wall straight south at (0,1) still hides all of row 2, including (1,2), which
        /// sits below the open diagonal cell (1,1).
        /// </summary>
        [TestMethod]
        public void TestScanSoutheastToSouthLeavingObstruction()
        {
            // Arrange
            Map map = new Map(3, 3);
            map[0, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            ShadowCastingFov fov = new ShadowCastingFov();

            // Action
            fov.ScanSoutheastToSouth(map, new Point(0, 0), 2);

            // Assert
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        /// <summary>
        /// With the only wall on the diagonal cell (1,1), (0,2) and (1,2) below the open (0,1) are
        /// visible. The far corner (2,2), two steps east and two south, is hidden.
        /// </summary>
        [TestMethod]
        public void TestScanSoutheastToSouthEnteringObstruction()
        {
            // Arrange
            Map map = new Map(3, 3);
            map[0, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            ShadowCastingFov fov = new ShadowCastingFov();

            // Action
            fov.ScanSoutheastToSouth(map, new Point(0, 0), 2);

            // Assert
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        /// <summary>
        /// Origin (0,0), radius 4, one wall at (1,2): (2,3), (2,4), (3,4) and (4,4) are hidden.
        /// Meanwhile (3,3) on the diagonal side of the wall and (0,3), (1,3), (0,4), (1,4) on the
        /// straight-south side stay visible. Mapping x to 4 - x turns the south-to-southwest split
        /// case into this one: its origin (4,0) becomes (0,0), its wall (3,2) becomes (1,2), and
        /// its hidden (0,4) becomes (4,4).
        /// </summary>
        [TestMethod]
        public void TestScanSoutheastToSouthWithSplitObstruction()
        {
            // Arrange
            Map map = new Map(5, 5);
            map[0, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            // The only wall; it is asserted visible at (1,2).
            map[1, 2] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 4] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 4] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 4] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 4] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 4] = TileBuilder.BuildTile(TileType.Floor);
            ShadowCastingFov fov = new ShadowCastingFov();

            // Action
            fov.ScanSoutheastToSouth(map, new Point(0, 0), 4);

            // Assert
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 3)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 4)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 4)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(3, 4)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 4)));
        }
    }
}
