/*
 * Checks ShadowCastingFov.ScanSouthToSouthwest, which fills VisibleLocations for cells south of an
 * origin. In the checked cells, each row runs from straight south out to one column west for every
 * row descended. Every test makes a map without a tile type, sets floors and walls only in the
 * cells it checks, scans from the top-right corner and asserts cell by cell. The cases put walls
 * across the whole nearest row, at either end of it, or one wall that splits the view. Only the
 * scan method and VisibleLocations of ShadowCastingFov are used.
 */
namespace FieldOfView.UnitTests.RoundedSquareFov
{
    using System.Drawing;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    [TestClass]
    public class SouthToSouthwestUnitTests
    {
        public TestContext TestContext { get; set; }

        /// <summary>
        /// Origin (2,0) and radius 2, so row 1 is one step south and row 2 two. The walls at (1,1)
        /// and (2,1) fill the nearest checked row: both walls are visible, and all of row 2 behind
        /// them is hidden.
        /// </summary>
        [TestMethod]
        public void TestScanSouthToSouthwestWithFullObstruction()
        {
            // Arrange
            Map map = new Map(3, 3);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            ShadowCastingFov fov = new ShadowCastingFov();

            // Action
            fov.ScanSouthToSouthwest(map, new Point(2, 0), 2);

            // Assert
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        /// <summary>
        /// With the only wall on the diagonal cell (1,1), the cells (2,2) and (1,2) below the open
        /// (2,1) are visible, while the far corner (0,2) is hidden.
        /// </summary>
        [TestMethod]
        public void TestScanSouthToSouthwestEnteringObstruction()
        {
            // Arrange
            Map map = new Map(3, 3);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            ShadowCastingFov fov = new ShadowCastingFov();

            // Action
            fov.ScanSouthToSouthwest(map, new Point(2, 0), 2);

            // Assert
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        /// <summary>
        /// With the wall straight south at (2,1), the whole of row 2 is hidden, even (1,2), which
        /// sits below the open diagonal cell (1,1).
        /// </summary>
        [TestMethod]
        public void TestScanSouthToSouthwestLeavingObstruction()
        {
            // Arrange
            Map map = new Map(3, 3);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            ShadowCastingFov fov = new ShadowCastingFov();

            // Action
            fov.ScanSouthToSouthwest(map, new Point(2, 0), 2);

            // Assert
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        /// <summary>
        /// Origin (4,0), radius 4, one wall at (3,2): (2,3) and (0,4), (1,4), (2,4) fall in its
        /// shadow. Meanwhile (1,3) to its west and (3,3), (4,3), (3,4), (4,4) to its south stay
        /// visible. This is the northwest-to-north split layout reflected top to bottom: origin
        /// (4,4) becomes (4,0), and the hidden (2,1) becomes (2,3).
        /// </summary>
        [TestMethod]
        public void TestScanSouthToSouthwestWithSplitObstruction()
        {
            // Arrange
            Map map = new Map(5, 5);
            map[3, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            // The only wall; the wall cell itself is asserted visible.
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
            ShadowCastingFov fov = new ShadowCastingFov();

            // Action
            fov.ScanSouthToSouthwest(map, new Point(4, 0), 4);

            // Assert
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 3)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 3)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 4)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 4)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 4)));
        }
    }
}
