/*
 * Exercises ShadowCastingFov.ScanNorthwestToNorth with FovShape set to circular, one octant scan
 * per test. Each test builds a small Map, places any walls through TileBuilder, scans from the
 * bottom-right corner cell and then checks whether chosen points are in VisibleLocations. Every
 * checked point has a smaller y than the origin and an x no larger than it. Together the checks
 * pin down how far the radius reaches and what shadows walls cast inside that wedge. Each test
 * creates its own ShadowCastingFov and Map, so no visible set or tile change carries over between
 * tests.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FieldOfView.UnitTests.CircleFov
{
    [TestClass]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "NW", Justification = "For C# it's likely the cleanest representation of the direction")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "To", Justification = "This is likely the cleanest way to represent the directions.")]
    public class NorthwestToNorthUnitTests
    {
        public TestContext TestContext { get; set; }

        [TestMethod]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", Justification = "For C# it's likely the cleanest representation of the direction")]
        public void TestCanScanNorthwestToNorthOctant()
        {
            // With the origin at (2,2) on this 3x3 grid, the wedge holds (2,1) and (1,1) one row
            // up and (2,0), (1,0) and (0,0) two rows up, and all of them are empty here.
            Map map = new Map(3, 3, TileType.Empty);
            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Circular };
            // At radius 2 the cell straight up two rows, (2,0), is expected in view, while (1,0)
            // and (0,0), which are also off to the side, are expected out of range. Those two stay
            // hidden in every test of this class, so the walls placed elsewhere never decide them.
            fov.ScanNorthwestToNorth(map, new Point(2, 2), 2);

            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
        }

        [TestMethod]
        public void TestScanNorthwestToNorthIsLimitedToMaxRadius()
        {
            Map map = new Map(3, 3, TileType.Empty);
            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Circular };
            // Cutting the radius to 1 leaves only the cell straight above, (2,1), and even the
            // diagonal neighbour (1,1) is expected to drop out.
            fov.ScanNorthwestToNorth(map, new Point(2, 2), 1);

            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
        }

        [TestMethod]
        public void TestScanNorthwestToNorthEnteringObstacle()
        {
            Map map = new Map(3, 3, TileType.Empty);
            // A wall straight above the origin is expected to be visible itself, to hide (2,0)
            // directly behind it, and to leave its diagonal neighbour (1,1) in view.
            map[2, 1] = TileBuilder.BuildTile(TileType.Wall);
            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Circular };
            fov.ScanNorthwestToNorth(map, new Point(2, 2), 2);

            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
        }

        [TestMethod]
        public void TestScanNorthwestToNorthLeavingObstacle()
        {
            Map map = new Map(3, 3, TileType.Empty);
            // With the wall on the diagonal at (1,1) instead, (2,0) is expected to stay visible
            // because the column straight up from the origin is clear, and the wall itself is
            // still reported.
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Circular };
            fov.ScanNorthwestToNorth(map, new Point(2, 2), 2);

            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
        }

        [TestMethod]
        public void TestScanNorthwestToNorthWithSplitObstruction()
        {
            // The map is built without a fill type, and only the wedge cells above and left of the
            // origin (4,4) are assigned, row by row. The single wall at (3,2) sits between the
            // straight-up edge and the diagonal edge of the wedge.
            Map map = new Map(5, 5);
            map[0, 0] = TileBuilder.BuildTile(TileType.Empty);
            map[1, 0] = TileBuilder.BuildTile(TileType.Empty);
            map[2, 0] = TileBuilder.BuildTile(TileType.Empty);
            map[3, 0] = TileBuilder.BuildTile(TileType.Empty);
            map[4, 0] = TileBuilder.BuildTile(TileType.Empty);

            map[1, 1] = TileBuilder.BuildTile(TileType.Empty);
            map[2, 1] = TileBuilder.BuildTile(TileType.Empty);
            map[3, 1] = TileBuilder.BuildTile(TileType.Empty);
            map[4, 1] = TileBuilder.BuildTile(TileType.Empty);

            map[2, 2] = TileBuilder.BuildTile(TileType.Empty);
            map[3, 2] = TileBuilder.BuildTile(TileType.Wall);
            map[4, 2] = TileBuilder.BuildTile(TileType.Empty);

            map[3, 3] = TileBuilder.BuildTile(TileType.Empty);
            map[4, 3] = TileBuilder.BuildTile(TileType.Empty);

            ShadowCastingFov fov = new ShadowCastingFov() { FovShape = FovShapeType.Circular };
            // Radius 4 lets the scan reach the top row, so cells on both sides of the wall's
            // shadow can be checked in one pass.
            fov.ScanNorthwestToNorth(map, new Point(4, 4), 4);

            // In the top row only (4,0), four rows straight up, is expected visible.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(3, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 0)));

            // (2,1) lies behind the wall as seen from (4,4) and is expected hidden. (1,1) on the
            // diagonal side and (3,1) and (4,1) on the straight side stay visible, so the scan
            // must carry on past the wall instead of ending the row there.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 1)));

            // The wall cell (3,2) is expected in view along with both of its neighbours in the
            // same row.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 2)));

            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 3)));
        }
    }
}
