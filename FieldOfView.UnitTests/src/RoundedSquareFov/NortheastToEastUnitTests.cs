/*
 * Checks the northeast-to-east octant of ShadowCastingFov, which sweeps columns to the right of
 * the origin instead of rows above it. Each test puts the origin in the bottom-left corner and
 * fills the wedge with floor and wall tiles. It then calls ScanNortheastToEast with a radius one
 * less than the map size and asserts membership in VisibleLocations. From origin (0, 2) with
 * radius 2, the wedge is column 1 at y 1..2 and column 2 at y 0..2. So row 2 is the east edge and
 * (2, 0) is the diagonal corner. A fresh Map and ShadowCastingFov are built for every test.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using FieldOfView;
using System.Drawing;


namespace FieldOfView.UnitTests.RoundedSquareFov
{
    /// <summary>
    /// MSTest discovers this class by the attribute and creates a new instance for each
    /// [TestMethod].
    /// </summary>
    [TestClass]
    public class NortheastToEastUnitTests
    {
        /// <summary>
        /// MSTest sets this before each test; the tests in this class never use it.
        /// </summary>
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void TestScanNortheastToEastWithFullObstruction()
        {
            // Only the five wedge tiles are set; column 0, including the origin (0, 2), keeps the
            // tiles the Map constructor gives it.
            Map map = new Map(3, 3);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
 
            ShadowCastingFov fov = new ShadowCastingFov();

            // Radius 2 from (0, 2) reaches column 2, the right edge of the 3 by 3 map.
            fov.ScanNortheastToEast(map, new Point(0, 2), 2);

            // Column 2 is floor behind the walls of column 1, so it is expected hidden. The walls
            // themselves are the column that ends the scan, and each of them is expected to
            // be seen.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanNortheastToEastLeavingObstruction()
        {
            Map map = new Map(3, 3);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            // In column 1 the wall is on the diagonal at (1, 1), and the floor at (1, 2) is beside
            // the origin; the next test swaps the two.
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

            ShadowCastingFov fov = new ShadowCastingFov();

            fov.ScanNortheastToEast(map, new Point(0, 2), 2);

            // (2, 0) is on the diagonal directly behind the wall at (1, 1) as seen from (0, 2),
            // and is expected hidden.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            // The floor at (1, 2) sits next to the origin, so the tiles behind it in the low rows
            // are not shadowed. These assertions expect (2, 1) and (2, 2) to be visible.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
        }

        [TestMethod]
        public void TestScanNortheastToEastEnteringObstruction()
        {
            Map map = new Map(3, 3);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            // Column 1 here has floor on the diagonal and the wall next to the origin along the
            // origin's own row.
            map[1, 2] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

            ShadowCastingFov fov = new ShadowCastingFov();

            fov.ScanNortheastToEast(map, new Point(0, 2), 2);

            // (2, 0) is expected hidden here too, even though the diagonal tile (1, 1) before it
            // is floor.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            // The near wall at (1, 2) is expected to stay visible itself while shading (2, 2) and
            // (2, 1) behind it.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2))); 
        }
        
        [TestMethod]
        public void TestScanNortheastToEastWithSplitObstruction()
        {
            // Origin (0, 4) with radius 4 grows the wedge one tile per column: y 3..4 at x 1, 2..4
            // at x 2, 1..4 at x 3 and 0..4 at x 4, matching the tiles assigned below.
            Map map = new Map(5, 5);
            map[4, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 3] = TileBuilder.BuildTile(TileType.Floor);
            // The only wall is one row up and two columns out from the origin, with floor on every
            // side of it inside the wedge.
            map[2, 3] = TileBuilder.BuildTile(TileType.Wall);
            map[3, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 4] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 4] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 4] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 4] = TileBuilder.BuildTile(TileType.Floor);

            ShadowCastingFov fov = new ShadowCastingFov();

            fov.ScanNortheastToEast(map, new Point(0, 4), 4);

            // The wall at (2, 3) shades the tiles behind it, (3, 2) and (4, 2). (3, 1) and (2,
            // 2) are seen past it, while (4, 0) and (4, 1) lie outside the rounded square.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(3, 2)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 3)));
            // (3, 3) and (4, 3), beyond the wall in its own row, are expected visible; the shadow
            // lands on row 2 instead, as the assertions on (3, 2) and (4, 2) check.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 4)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 4)));
        } 
    }
}
