/*
 * Checks how ShadowCastingFov.ScanNorthwestToNorth fills VisibleLocations for cells north of an
 * origin. In the checked cells, each row runs from straight north out to one column west for every
 * row climbed. Each test builds a small Map, places walls with TileBuilder, runs one scan from the
 * bottom-right cell with a fresh ShadowCastingFov and then asserts membership cell by cell. The
 * cases cover an open map, a radius cut, a wall at either end of the nearest row, and a single
 * wall that splits the view in two.
 */
namespace FieldOfView.UnitTests.RoundedSquareFov
{
    using System.Drawing;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    [TestClass]
    public class NorthwestToNorthUnitTests
    {
        public TestContext TestContext { get; set; }

        /// <summary>
        /// On an open 3x3 map with origin (2,2) and radius 2, every checked cell is visible except
        /// the corner (0,0), which is two steps west and two north; (1,0), one west and two north,
        /// stays in view.
        /// </summary>
        [TestMethod]
        public void TestCanScanNorthwestToNorthOctant()
        {
            // Arrange
            Map map = new Map(3, 3, TileType.Floor);
            ShadowCastingFov fov = new ShadowCastingFov();

            // Action
            fov.ScanNorthwestToNorth(map, new Point(2, 2), 2);

            // Assert
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
        }

        /// <summary>
        /// With radius 1 only (2,1), the cell straight north, is expected; the diagonal neighbour
        /// (1,1) drops out along with all of row 0.
        /// </summary>
        [TestMethod]
        public void TestScanNorthwestToNorthIsLimitedToMaxRadius()
        {
            // Arrange
            Map map = new Map(3, 3, TileType.Floor);
            ShadowCastingFov fov = new ShadowCastingFov();

            // Action
            fov.ScanNorthwestToNorth(map, new Point(2, 2), 1);

            // Assert
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
        }

        /// <summary>
        /// A wall at (2,1), straight north of the origin, is itself visible but hides all of row 0,
        /// including (1,0) one column to the west; (1,1) beside the wall stays visible.
        /// </summary>
        [TestMethod]
        public void TestScanNorthwestToNorthEnteringObstacle()
        {
            // Arrange
            Map map = new Map(3, 3, TileType.Floor);
            // Map cells are written [x, y], the same order as the Point values asserted below.
            map[2, 1] = TileBuilder.BuildTile(TileType.Wall);
            ShadowCastingFov fov = new ShadowCastingFov();

            // Action
            fov.ScanNorthwestToNorth(map, new Point(2, 2), 2);

            // Assert
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
        }

        /// <summary>
        /// Moving the wall to the diagonal cell (1,1) leaves (1,0) and (2,0) behind that row in
        /// view, so every checked cell except the corner (0,0) is visible.
        /// </summary>
        [TestMethod]
        public void TestScanNorthwestToNorthLeavingObstacle()
        {
            // Arrange
            Map map = new Map(3, 3, TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            ShadowCastingFov fov = new ShadowCastingFov();

            // Action
            fov.ScanNorthwestToNorth(map, new Point(2, 2), 2);

            // Assert
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
        }

        /// <summary>
        /// One wall at (3,2), two rows north of the origin and one west, shadows the middle of the
        /// view: (2,1) and (0,0), (1,0), (2,0) are hidden. Cells on both sides of it stay visible:
        /// (1,1) to the west, and (3,0), (4,0), (3,1), (4,1) to the north. So sight passing on each
        /// side of the wall has to be tracked separately.
        /// </summary>
        [TestMethod]
        public void TestScanNorthwestToNorthWithSplitObstruction()
        {
            // Arrange
            Map map = new Map(5, 5);
            map[0, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            // The only wall, and it is asserted visible itself.
            map[3, 2] = TileBuilder.BuildTile(TileType.Wall);
            map[4, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 3] = TileBuilder.BuildTile(TileType.Floor);
            ShadowCastingFov fov = new ShadowCastingFov();

            // Action
            fov.ScanNorthwestToNorth(map, new Point(4, 4), 4);

            // Assert
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 3)));
        }
    }
}
