/*
 * Exercises ShadowCastingFov.ScanEastToSoutheast with FovShape set to square, scanning from the
 * top-left corner (0,0). Each test assigns only the cells right of the origin whose y is not
 * greater than their x, places one or two walls, and checks which cells end up in
 * VisibleLocations. The cases are a fully blocked near column, a wall on the diagonal edge, a wall
 * on the straight edge, and a split obstruction in a 5x5 map. Corner cells at the full radius,
 * such as (2,2) at radius 2, are expected in view when nothing blocks them.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FieldOfView.UnitTests.SquareFov
{
    [TestClass]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "NW", Justification = "For C# it's likely the cleanest representation of the direction")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "To", Justification = "This is likely the cleanest way to represent the directions.")]
    public class EastToSoutheastUnitTests
    {
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void TestScanEastToSoutheastWithFullObstruction()
        {
            // For origin (0,0) the wedge is (1,0) and (1,1) in column 1 and (2,0), (2,1) and (2,2)
            // in column 2; both column 1 cells are walls here.
            Map map = new Map(3, 3);
            map[1, 0] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 0] = TileBuilder.BuildTile(TileType.Empty);

            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 1] = TileBuilder.BuildTile(TileType.Empty);

            map[2, 2] = TileBuilder.BuildTile(TileType.Empty);

            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Square };
            fov.ScanEastToSoutheast(map, new Point(0, 0), 2);

            // The walls are expected visible, and the whole of column 2 behind them is expected
            // hidden.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));

            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));

            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanEastToSoutheastLeavingObstruction()
        {
            // Only the diagonal cell (1,1) is a wall.
            Map map = new Map(3, 3);
            map[1, 0] = TileBuilder.BuildTile(TileType.Empty);
            map[2, 0] = TileBuilder.BuildTile(TileType.Empty);

            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 1] = TileBuilder.BuildTile(TileType.Empty);

            map[2, 2] = TileBuilder.BuildTile(TileType.Empty);

            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Square };
            fov.ScanEastToSoutheast(map, new Point(0, 0), 2);

            // The straight-right line stays open, so (2,0) and (2,1) are expected visible, while
            // (2,2), behind the wall on the diagonal, is hidden.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 0)));

            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));

            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanEastToSoutheastEnteringObstruction()
        {
            // Only the straight-right cell (1,0) is a wall.
            Map map = new Map(3, 3);
            map[1, 0] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 0] = TileBuilder.BuildTile(TileType.Empty);

            map[1, 1] = TileBuilder.BuildTile(TileType.Empty);
            map[2, 1] = TileBuilder.BuildTile(TileType.Empty);

            map[2, 2] = TileBuilder.BuildTile(TileType.Empty);

            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Square };
            fov.ScanEastToSoutheast(map, new Point(0, 0), 2);

            // (2,0) and (2,1) are hidden behind the wall. (2,2), reached along the clear diagonal,
            // is expected visible even though it is two steps away on both axes.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));

            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));

            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanEastToSoutheastWithSplitObstruction()
        {
            // A 5x5 map with the wedge right of (0,0) assigned and a single wall at (2,1).
            Map map = new Map(5, 5);
            map[1, 0] = TileBuilder.BuildTile(TileType.Empty);
            map[2, 0] = TileBuilder.BuildTile(TileType.Empty);
            map[3, 0] = TileBuilder.BuildTile(TileType.Empty);
            map[4, 0] = TileBuilder.BuildTile(TileType.Empty);

            map[1, 1] = TileBuilder.BuildTile(TileType.Empty);
            map[2, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[3, 1] = TileBuilder.BuildTile(TileType.Empty);
            map[4, 1] = TileBuilder.BuildTile(TileType.Empty);

            map[2, 2] = TileBuilder.BuildTile(TileType.Empty);
            map[3, 2] = TileBuilder.BuildTile(TileType.Empty);
            map[4, 2] = TileBuilder.BuildTile(TileType.Empty);

            map[3, 3] = TileBuilder.BuildTile(TileType.Empty);
            map[4, 3] = TileBuilder.BuildTile(TileType.Empty);

            map[4, 4] = TileBuilder.BuildTile(TileType.Empty);

            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Square };
            // Radius 4 reaches the far column, so the square shape is expected to include (4,4),
            // four steps away on each axis.
            fov.ScanEastToSoutheast(map, new Point(0, 0), 4);

            // Rows 0 and 1 lie on or beside the straight edge and are expected fully visible,
            // including the wall at (2,1).
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 0)));

            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 1)));

            // The expected shadow behind the wall covers (3,2), (4,2) and (4,3), while the
            // diagonal cells (2,2), (3,3) and (4,4) stay visible.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(3, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 2)));

            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 3)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 3)));

            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 4)));
        }
    }
}
