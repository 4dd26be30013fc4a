/*
 * Exercises ShadowCastingFov.ScanWestToNorthwest with a circular FovShape. Each test creates a Map
 * without a fill type and assigns only the cells left of the origin whose y is not larger than the
 * origin's. It then scans from the bottom-right corner and checks which of those cells appear in
 * VisibleLocations. Wall placement changes per test: a full blocked column, a wall on the diagonal
 * edge, a wall on the straight-left edge, and a wall inside a larger wedge. Every test uses a
 * fresh map and scanner.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FieldOfView.UnitTests.CircleFov
{
    [TestClass]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "NW", Justification = "For C# it's likely the cleanest representation of the direction")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "To", Justification = "This is likely the cleanest way to represent the directions.")]
    public class WestToNorthwestUnitTests
    {
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void TestScanWestToNorthwestWithFullObstruction()
        {
            // For origin (2,2) the wedge is column 1 with (1,1) and (1,2) and column 0 with (0,0),
            // (0,1) and (0,2).
            Map map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.Empty);
            map[0, 1] = TileBuilder.BuildTile(TileType.Empty);
            // Both near cells are walls, so the whole column next to the origin is blocked.
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.Empty);
            map[1, 2] = TileBuilder.BuildTile(TileType.Wall);

            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Circular };
            fov.ScanWestToNorthwest(map, new Point(2, 2), 2);

            // Both walls are expected visible and every cell of column 0 is expected hidden behind
            // them. (0,0) and (0,1) are hidden in every test here, so at radius 2 the walls never
            // decide them.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
        }

        [TestMethod]
        public void TestScanWestToNorthwestEnteringObstruction()
        {
            Map map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.Empty);
            map[0, 1] = TileBuilder.BuildTile(TileType.Empty);
            // Only the diagonal cell is a wall this time, so the straight-left line to (0,2)
            // through the empty (1,2) stays open.
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.Empty);
            map[1, 2] = TileBuilder.BuildTile(TileType.Empty);

            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Circular };
            fov.ScanWestToNorthwest(map, new Point(2, 2), 2);

            // Compared with the full obstruction case only (0,2) changes, and it becomes visible.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
        }

        [TestMethod]
        public void TestScanWestToNorthwestLeavingObstruction()
        {
            Map map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.Empty);
            map[0, 1] = TileBuilder.BuildTile(TileType.Empty);
            map[1, 1] = TileBuilder.BuildTile(TileType.Empty);
            map[0, 2] = TileBuilder.BuildTile(TileType.Empty);
            // Now the straight-left cell is the wall and the diagonal cell is empty.
            map[1, 2] = TileBuilder.BuildTile(TileType.Wall);

            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Circular };
            fov.ScanWestToNorthwest(map, new Point(2, 2), 2);

            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            // (0,2), directly behind the wall, is hidden again, while the wall and the empty
            // diagonal cell are both reported.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
        }

        [TestMethod]
        public void TestScanWestToNorthwestWithSplitObstruction()
        {
            // A 5x5 map with only the wedge left of origin (4,4) assigned, plus one wall at (2,3),
            // which is one row above and two columns left of the origin.
            Map map = new Map(5, 5);
            map[0, 0] = TileBuilder.BuildTile(TileType.Empty);
            map[0, 1] = TileBuilder.BuildTile(TileType.Empty);
            map[1, 1] = TileBuilder.BuildTile(TileType.Empty);
            map[0, 2] = TileBuilder.BuildTile(TileType.Empty);
            map[1, 2] = TileBuilder.BuildTile(TileType.Empty);
            map[2, 2] = TileBuilder.BuildTile(TileType.Empty);
            map[0, 3] = TileBuilder.BuildTile(TileType.Empty);
            map[1, 3] = TileBuilder.BuildTile(TileType.Empty);
            map[2, 3] = TileBuilder.BuildTile(TileType.Wall);
            map[3, 3] = TileBuilder.BuildTile(TileType.Empty);
            map[0, 4] = TileBuilder.BuildTile(TileType.Empty);
            map[1, 4] = TileBuilder.BuildTile(TileType.Empty);
            map[2, 4] = TileBuilder.BuildTile(TileType.Empty);
            map[3, 4] = TileBuilder.BuildTile(TileType.Empty);

            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Circular };
            // Radius 4 reaches column 0, so cells on both sides of the wall's shadow are within
            // range.
            fov.ScanWestToNorthwest(map, new Point(4, 4), 4);

            // Beyond the wall the asserts expect (1,1) and (2,2) on the diagonal to be visible and
            // (1,2) and (0,2) to be hidden.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));

            // The expected shadow also covers (0,3) but not (1,3), which sits right beside the
            // wall and stays visible along with the wall itself.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 3)));

            // The row level with the origin has nothing in the way and is expected fully visible.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 4)));
        }
    }
}
