/*
 * Checks ShadowCastingFov.CalculateFov against small hand-built maps and spells out which cells
 * each map should yield. Every test follows the same steps: build a Map, assign tiles through its
 * indexer with TileBuilder.BuildTile, configure a ShadowCastingFov, call CalculateFov with an
 * origin point and a radius, then assert on the result. The tests cover the square, circular and
 * default shapes, blocking by obstacles, and whether any location comes back twice. No state is
 * shared between tests, so they can run in any order.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Collections.Generic;
using System.Drawing;

namespace FieldOfView.UnitTests
{
    [TestClass]
    public class FovAlgorithmUnitTests
    {

        #region Public Properties
        /// <summary>
        /// The MSTest runner assigns this property before each test runs. None of the tests here
        /// read it.
        /// </summary>
        public TestContext TestContext { get; set; }
        #endregion

        /// <summary>
        /// A 3x3 floor room sits at the centre of a 5x5 map, the origin is the room's middle cell,
        /// and the square shape is used.
        /// </summary>
        [TestMethod]
        public void TestBasicRoomWithinRadiusIsVisible()
        {
            // Only the nine interior cells are assigned below, so the outer ring keeps whatever
            // tiles the Map constructor gives it.
            Map theMap = new Map(5, 5);
            theMap[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[3, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            theMap[2, 2] = TileBuilder.BuildTile(TileType.Floor);
            theMap[3, 2] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 3] = TileBuilder.BuildTile(TileType.Floor);
            theMap[2, 3] = TileBuilder.BuildTile(TileType.Floor);
            theMap[3, 3] = TileBuilder.BuildTile(TileType.Floor);

            ShadowCastingFov fov = new ShadowCastingFov { FovShape = FovShapeType.Square };

            // Every cell of a 5x5 map is at most 2 steps from (2,2) along each axis. With radius 3
            // and the square shape, the whole map is therefore in range, including corners such as
            // (0,0), which is 2 steps off on both axes.
            var visibleTiles = fov.CalculateFov(theMap, new Point(2, 2), 3);

            // Should include  all the room in the visible tile list.
            foreach (Point p in theMap.Locations)
            {
                // The assertion runs over every point that theMap.Locations yields, not just the
                // floor cells, so the unassigned border cells are also expected to be visible.
                Assert.IsTrue(visibleTiles.Contains(p));
            }
        }

        /// <summary>
        /// The origin is at (3,3) on a 7x7 map. Floor is assigned only to the origin and to a ring
        /// two steps out, so the eight cells directly around the origin are left unassigned.
        /// </summary>
        [TestMethod]
        public void TestCompassDirectionObstacles()
        {
            // test that there are obstacles in the four compass directions, and 
            // they should block vision
            Map theMap = new Map(7, 7);
            // The assignments below trace the ring x = 1..5, y = 1..5 without its interior, plus
            // the centre cell (3,3).
            theMap[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[3, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[4, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 2] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 3] = TileBuilder.BuildTile(TileType.Floor);
            theMap[3, 3] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 3] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 4] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 4] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 5] = TileBuilder.BuildTile(TileType.Floor);
            theMap[2, 5] = TileBuilder.BuildTile(TileType.Floor);
            theMap[3, 5] = TileBuilder.BuildTile(TileType.Floor);
            theMap[4, 5] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 5] = TileBuilder.BuildTile(TileType.Floor);


            ShadowCastingFov fov = new ShadowCastingFov { FovShape = FovShapeType.Square };

            // With radius 3 and the square shape, every cell of the 7x7 map is in range of (3,3),
            // since the largest offset on either axis is 3. Any cell the test expects to be hidden
            // must therefore be hidden by obstruction, not by distance.
            var visibleTiles = fov.CalculateFov(theMap, new Point(3, 3), 3);

            // Check that compas not visible,
            // and that interior corners should not be visible
            foreach (Point point in theMap.Locations)
            {
                // The 3x3 block at x and y from 2 to 4 holds the origin and its eight neighbours.
                // The test expects these neighbours to be seen even though they are the cells that
                // block sight.
                if (point.X >= 2 && point.X <= 4 && point.Y >= 2 && point.Y <= 4)
                {
                    Assert.IsTrue(visibleTiles.Contains(point));
                }
                else
                {
                    // This covers the assigned floor ring at x or y equal to 1 or 5, and the outer
                    // edge. All of them are expected to be hidden behind the unassigned cells.
                    Assert.IsFalse(visibleTiles.Contains(point));
                }
            }

        }

        /// <summary>
        /// The circular shape is tested at radius 3 from (3,3). The expected set matches the cells
        /// whose straight-line distance from the origin is at most 3.
        /// </summary>
        [TestMethod]
        public void TestCircleFov()
        {
            // Unlike the compass test, this map is built with TileType.Floor as its third
            // constructor argument. The expectations treat the edge rows and columns as open
            // wherever they are in range.
            Map theMap = new Map(7, 7, TileType.Floor);
            theMap[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[3, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[4, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 2] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 3] = TileBuilder.BuildTile(TileType.Floor);
            theMap[3, 3] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 3] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 4] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 4] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 5] = TileBuilder.BuildTile(TileType.Floor);
            theMap[2, 5] = TileBuilder.BuildTile(TileType.Floor);
            theMap[3, 5] = TileBuilder.BuildTile(TileType.Floor);
            theMap[4, 5] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 5] = TileBuilder.BuildTile(TileType.Floor);


            ShadowCastingFov fov = new ShadowCastingFov { FovShape = FovShapeType.Circular };

            // Worked check: (1,1) is offset by 2 and 2, about 2.83 from the origin, so it is
            // expected visible. (2,0) is offset by 1 and 3, about 3.16, so it is expected hidden
            // even though neither offset exceeds 3.
            var visibleTiles = fov.CalculateFov(theMap, new Point(3, 3), 3);

            // Check that diagonal is not visible, other directions are visible.
            Assert.IsFalse(visibleTiles.Contains(new Point(0, 0)));
            Assert.IsFalse(visibleTiles.Contains(new Point(1, 0)));
            Assert.IsFalse(visibleTiles.Contains(new Point(2, 0)));
            // On the top row, only the cell straight above the origin is expected. It is offset 0
            // and 3, exactly at the radius.
            Assert.IsTrue(visibleTiles.Contains(new Point(3, 0)));
            Assert.IsFalse(visibleTiles.Contains(new Point(4, 0)));
            Assert.IsFalse(visibleTiles.Contains(new Point(5, 0)));
            Assert.IsFalse(visibleTiles.Contains(new Point(6, 0)));
            Assert.IsFalse(visibleTiles.Contains(new Point(0, 1)));
            // (1,1) is offset 2 and 2, about 2.83, which is inside the circle.
            Assert.IsTrue(visibleTiles.Contains(new Point(1, 1)));
            Assert.IsTrue(visibleTiles.Contains(new Point(2, 1)));
            Assert.IsTrue(visibleTiles.Contains(new Point(3, 1)));
            Assert.IsTrue(visibleTiles.Contains(new Point(4, 1)));
            Assert.IsTrue(visibleTiles.Contains(new Point(5, 1)));
            Assert.IsFalse(visibleTiles.Contains(new Point(6, 1)));
            Assert.IsFalse(visibleTiles.Contains(new Point(0, 2)));
            Assert.IsTrue(visibleTiles.Contains(new Point(1, 2)));
            Assert.IsTrue(visibleTiles.Contains(new Point(2, 2)));
            Assert.IsTrue(visibleTiles.Contains(new Point(3, 2)));
            Assert.IsTrue(visibleTiles.Contains(new Point(4, 2)));
            Assert.IsTrue(visibleTiles.Contains(new Point(5, 2)));
            Assert.IsFalse(visibleTiles.Contains(new Point(6, 2)));
            // The origin's own row is fully visible. Its ends, (0,3) and (6,3), are exactly 3
            // away.
            Assert.IsTrue(visibleTiles.Contains(new Point(0, 3)));
            Assert.IsTrue(visibleTiles.Contains(new Point(1, 3)));
            Assert.IsTrue(visibleTiles.Contains(new Point(2, 3)));
            Assert.IsTrue(visibleTiles.Contains(new Point(3, 3)));
            Assert.IsTrue(visibleTiles.Contains(new Point(4, 3)));
            Assert.IsTrue(visibleTiles.Contains(new Point(5, 3)));
            Assert.IsTrue(visibleTiles.Contains(new Point(6, 3)));
            Assert.IsFalse(visibleTiles.Contains(new Point(0, 4)));
            Assert.IsTrue(visibleTiles.Contains(new Point(1, 4)));
            Assert.IsTrue(visibleTiles.Contains(new Point(2, 4)));
            Assert.IsTrue(visibleTiles.Contains(new Point(3, 4)));
            Assert.IsTrue(visibleTiles.Contains(new Point(4, 4)));
            Assert.IsTrue(visibleTiles.Contains(new Point(5, 4)));
            Assert.IsFalse(visibleTiles.Contains(new Point(6, 4)));
            Assert.IsFalse(visibleTiles.Contains(new Point(0, 5)));
            Assert.IsTrue(visibleTiles.Contains(new Point(1, 5)));
            Assert.IsTrue(visibleTiles.Contains(new Point(2, 5)));
            Assert.IsTrue(visibleTiles.Contains(new Point(3, 5)));
            Assert.IsTrue(visibleTiles.Contains(new Point(4, 5)));
            Assert.IsTrue(visibleTiles.Contains(new Point(5, 5)));
            Assert.IsFalse(visibleTiles.Contains(new Point(6, 5)));
            Assert.IsFalse(visibleTiles.Contains(new Point(0, 6)));
            Assert.IsFalse(visibleTiles.Contains(new Point(1, 6)));
            Assert.IsFalse(visibleTiles.Contains(new Point(2, 6)));
            // The bottom row mirrors the top row: only the cell straight below the origin, at
            // distance exactly 3, is included.
            Assert.IsTrue(visibleTiles.Contains(new Point(3, 6)));
            Assert.IsFalse(visibleTiles.Contains(new Point(4, 6)));
            Assert.IsFalse(visibleTiles.Contains(new Point(5, 6)));
            Assert.IsFalse(visibleTiles.Contains(new Point(6, 6)));

        }

        /// <summary>
        /// The same map, origin and radius as the circle test, but with the shape left at its
        /// default. The expected area is wider than the circle's and narrower than the full square.
        /// </summary>
        [TestMethod]
        public void TestRoundedSquareFov()
        {
            Map theMap = new Map(7, 7, TileType.Floor);
            theMap[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[3, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[4, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 2] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 3] = TileBuilder.BuildTile(TileType.Floor);
            theMap[3, 3] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 3] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 4] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 4] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 5] = TileBuilder.BuildTile(TileType.Floor);
            theMap[2, 5] = TileBuilder.BuildTile(TileType.Floor);
            theMap[3, 5] = TileBuilder.BuildTile(TileType.Floor);
            theMap[4, 5] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 5] = TileBuilder.BuildTile(TileType.Floor);


            // No FovShape is set, so this test pins down the behaviour of the property's default
            // value.
            ShadowCastingFov fov = new ShadowCastingFov();

            var visibleTiles = fov.CalculateFov(theMap, new Point(3, 3), 3);

            // Check that diagonal is not visible, but rounded corners are visible.
            Assert.IsFalse(visibleTiles.Contains(new Point(0, 0)));
            // The expected set drops only cells where both offsets are at least 2 and one of them
            // is 3. (1,0) is offset 2 and 3, so it is hidden.
            Assert.IsFalse(visibleTiles.Contains(new Point(1, 0)));
            // (2,0) is offset 1 and 3. It was hidden in the circle test but is expected visible
            // here.
            Assert.IsTrue(visibleTiles.Contains(new Point(2, 0)));
            Assert.IsTrue(visibleTiles.Contains(new Point(3, 0)));
            Assert.IsTrue(visibleTiles.Contains(new Point(4, 0)));
            Assert.IsFalse(visibleTiles.Contains(new Point(5, 0)));
            Assert.IsFalse(visibleTiles.Contains(new Point(6, 0)));
            Assert.IsFalse(visibleTiles.Contains(new Point(0, 1)));
            // (1,1) is offset 2 and 2; neither offset is 3, so it stays visible.
            Assert.IsTrue(visibleTiles.Contains(new Point(1, 1)));
            Assert.IsTrue(visibleTiles.Contains(new Point(2, 1)));
            Assert.IsTrue(visibleTiles.Contains(new Point(3, 1)));
            Assert.IsTrue(visibleTiles.Contains(new Point(4, 1)));
            Assert.IsTrue(visibleTiles.Contains(new Point(5, 1)));
            Assert.IsFalse(visibleTiles.Contains(new Point(6, 1)));
            // (0,2) is offset 3 and 1, the mirror of (2,0) across the diagonal, so it is also
            // visible.
            Assert.IsTrue(visibleTiles.Contains(new Point(0, 2)));
            Assert.IsTrue(visibleTiles.Contains(new Point(1, 2)));
            Assert.IsTrue(visibleTiles.Contains(new Point(2, 2)));
            Assert.IsTrue(visibleTiles.Contains(new Point(3, 2)));
            Assert.IsTrue(visibleTiles.Contains(new Point(4, 2)));
            Assert.IsTrue(visibleTiles.Contains(new Point(5, 2)));
            Assert.IsTrue(visibleTiles.Contains(new Point(6, 2)));
            Assert.IsTrue(visibleTiles.Contains(new Point(0, 3)));
            Assert.IsTrue(visibleTiles.Contains(new Point(1, 3)));
            Assert.IsTrue(visibleTiles.Contains(new Point(2, 3)));
            Assert.IsTrue(visibleTiles.Contains(new Point(3, 3)));
            Assert.IsTrue(visibleTiles.Contains(new Point(4, 3)));
            Assert.IsTrue(visibleTiles.Contains(new Point(5, 3)));
            Assert.IsTrue(visibleTiles.Contains(new Point(6, 3)));
            Assert.IsTrue(visibleTiles.Contains(new Point(0, 4)));
            Assert.IsTrue(visibleTiles.Contains(new Point(1, 4)));
            Assert.IsTrue(visibleTiles.Contains(new Point(2, 4)));
            Assert.IsTrue(visibleTiles.Contains(new Point(3, 4)));
            Assert.IsTrue(visibleTiles.Contains(new Point(4, 4)));
            Assert.IsTrue(visibleTiles.Contains(new Point(5, 4)));
            Assert.IsTrue(visibleTiles.Contains(new Point(6, 4)));
            Assert.IsFalse(visibleTiles.Contains(new Point(0, 5)));
            Assert.IsTrue(visibleTiles.Contains(new Point(1, 5)));
            Assert.IsTrue(visibleTiles.Contains(new Point(2, 5)));
            Assert.IsTrue(visibleTiles.Contains(new Point(3, 5)));
            Assert.IsTrue(visibleTiles.Contains(new Point(4, 5)));
            Assert.IsTrue(visibleTiles.Contains(new Point(5, 5)));
            Assert.IsFalse(visibleTiles.Contains(new Point(6, 5)));
            Assert.IsFalse(visibleTiles.Contains(new Point(0, 6)));
            Assert.IsFalse(visibleTiles.Contains(new Point(1, 6)));
            // The bottom row mirrors the top: x from 2 to 4 is visible, and the two cells on each
            // side, offset 2 or 3 on x, are hidden.
            Assert.IsTrue(visibleTiles.Contains(new Point(2, 6)));
            Assert.IsTrue(visibleTiles.Contains(new Point(3, 6)));
            Assert.IsTrue(visibleTiles.Contains(new Point(4, 6)));
            Assert.IsFalse(visibleTiles.Contains(new Point(5, 6)));
            Assert.IsFalse(visibleTiles.Contains(new Point(6, 6)));

        }

        /// <summary>
        /// Uses the same map and default shape as the rounded test, and checks that no location
        /// appears more than once in the result.
        /// </summary>
        [TestMethod]
        public void TestVisiblePointsAreUnique()
        {
            Map theMap = new Map(7, 7, TileType.Floor);
            theMap[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[2, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[3, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[4, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 1] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 2] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 3] = TileBuilder.BuildTile(TileType.Floor);
            theMap[3, 3] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 3] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 4] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 4] = TileBuilder.BuildTile(TileType.Floor);
            theMap[1, 5] = TileBuilder.BuildTile(TileType.Floor);
            theMap[2, 5] = TileBuilder.BuildTile(TileType.Floor);
            theMap[3, 5] = TileBuilder.BuildTile(TileType.Floor);
            theMap[4, 5] = TileBuilder.BuildTile(TileType.Floor);
            theMap[5, 5] = TileBuilder.BuildTile(TileType.Floor);


            ShadowCastingFov fov = new ShadowCastingFov();

            var visibleTiles = fov.CalculateFov(theMap, new Point(3, 3), 3);

            // make sure there are not duplicates in the visible tiles
            List<Point> uniquePoints = new List<Point>();
            // Here the result is enumerated as VisibleLocation items, while the other tests query
            // it with Contains(Point), so this test exercises the enumeration side of the same
            // result.
            foreach (VisibleLocation visible in visibleTiles)
            {
                Point point = visible.Location;
                // System.Drawing.Point compares by its X and Y values, so List.Contains catches a
                // repeated coordinate even when it comes from a different VisibleLocation. The
                // linear scan is quadratic, which is fine for a map of at most 49 cells.
                Assert.IsFalse(uniquePoints.Contains(point));
                uniquePoints.Add(point);
            }


        }

    }
}
