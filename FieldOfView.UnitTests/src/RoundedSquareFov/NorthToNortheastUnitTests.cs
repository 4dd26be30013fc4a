/*
 * Checks the north-to-northeast octant of ShadowCastingFov on small hand-built maps. Each test
 * assigns floor and wall tiles only in the wedge that one scan covers and puts the origin in the
 * bottom-left corner. It then calls ScanNorthToNortheast with a radius one less than the map size
 * and asserts which points VisibleLocations contains. For origin (0, 2) and radius 2, the wedge is
 * row 1 at x 0..1 and row 0 at x 0..2, which are exactly the five tiles the 3 by 3 tests assign.
 * Every test builds its own Map and ShadowCastingFov, so no result carries from one test to the
 * next.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using FieldOfView;
using System.Drawing;


namespace FieldOfView.UnitTests.RoundedSquareFov
{
    /// <summary>
    /// MSTest finds this class by the attribute and runs each [TestMethod] on a new instance.
    /// </summary>
    [TestClass]
    public class NorthToNortheastUnitTests
    {
        /// <summary>
        /// MSTest fills this in before each test; no test in this class reads it.
        /// </summary>
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void TestScanNorthToNortheastWithFullObstruction()
        {
            // Only the five wedge tiles are assigned below; the origin (0, 2) and the tiles
            // outside the wedge keep whatever the Map constructor gives them.
            Map map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
 
            ShadowCastingFov fov = new ShadowCastingFov();

            // From the bottom-left origin, radius 2 reaches row 0, the top edge of the map, so the
            // scan covers the whole wedge inside the map.
            fov.ScanNorthToNortheast(map, new Point(0, 2), 2);

            // Row 0 is all floor, and it sits behind the walls of row 1, so it is expected hidden,
            // while the walls themselves are seen.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
        }

        [TestMethod]
        public void TestScanNorthToNortheastEnteringObstruction()
        {
            Map map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            // Reading row 1 from x = 0 outward, the pattern is wall then floor; the next test
            // reverses it to floor then wall.
            map[0, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);

            ShadowCastingFov fov = new ShadowCastingFov();

            fov.ScanNorthToNortheast(map, new Point(0, 2), 2);

            // The floor at (1, 1) borders the wall at (0, 1). Row 0 behind both is expected
            // hidden, the same as when both are walls.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
        }
        
        [TestMethod]
        public void TestScanNorthToNortheastLeavingObstruction()
        {
            Map map = new Map(3, 3);
            map[0, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            // This row-1 layout mirrors the previous test: the open tile is straight above the
            // origin and the wall is on the diagonal.
            map[0, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);

            ShadowCastingFov fov = new ShadowCastingFov();

            fov.ScanNorthToNortheast(map, new Point(0, 2), 2);

            // The floor at (0, 1) is straight above the origin. The tiles (0, 0) and (1, 0), which
            // lie beyond it along the north edge, are expected visible.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            // (2, 0) lies beyond the northeast diagonal from the row-1 wall at (1, 1) and is
            // expected hidden.
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1))); 
        }

        [TestMethod]
        public void TestScanNorthToNortheastWithSplitObstruction()
        {
            // Origin (0, 4) with radius 4 widens the wedge by one tile per row: x 0..1 in row 3,
            // 0..2 in row 2, 0..3 in row 1 and 0..4 in row 0, matching the tiles assigned below.
            Map map = new Map(5, 5);
            map[0, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[4, 0] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[3, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            // The only wall is two rows above the origin and one column right, with floor on both
            // sides of it in that row. This lets the assertions check both edges of its shadow.
            map[1, 2] = TileBuilder.BuildTile(TileType.Wall);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 3] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 3] = TileBuilder.BuildTile(TileType.Floor);

            ShadowCastingFov fov = new ShadowCastingFov();

            fov.ScanNorthToNortheast(map, new Point(0, 4), 4);
            
            // The wall at (1, 2) stands alone in the floor. Tiles at (3, 1) and in the near
            // columns stay visible, while (2, 1) and the right part of row 0 fall in its shadow.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 0)));
            // (1, 0) lies on the north side of the wall's shadow, and (3, 1) on its northeast
            // side; both are asserted visible.
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(3, 0)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 0)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
            Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 1)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 3)));
            Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 3)));
        }
    }
}
