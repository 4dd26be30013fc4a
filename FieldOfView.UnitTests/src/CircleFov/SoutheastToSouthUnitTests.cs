using FieldOfView.Maps;
using FieldOfView.Tiles;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FieldOfView.UnitTests.CircleFov
{
    /// <summary>
    /// Checks the southeast-to-south octant of a round view from a viewer in the map's top-left
    /// corner. Rows lie south of the viewer at increasing y, and each row y covers x from 0 to y.
    /// </summary>
    [TestClass]
    public class SoutheastToSouthUnitTests
    {
        #region Instance Fields and Properties

        TestContext testContextInstance;

        public TestContext TestContext
        {
            get { return this.testContextInstance; }
            set { this.testContextInstance = value; }
        }

        #endregion

        [TestMethod]
        public void TestScanSoutheastToSouthWithFullObstruction()
        {
            // The viewer tile (0,0) is never assigned. Only the octant's tiles are set, so each
            // check depends on those tiles alone.
            Map map = new Map(3, 3);
            map[0, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

            // The shape is set before scanning, so the circle radius rule is in force for the
            // whole scan.
            ShadowCastingFov fieldOfView = new ShadowCastingFov {FovShape = FovShapeType.Circular};
            // Radius 2 reaches exactly the two rows y = 1 and y = 2 of this 3x3 map.
            fieldOfView.ScanSoutheastToSouth(map, new System.Drawing.Point(0, 0), 2);

            // A wall row in front of a floor row still shows, and the floor row behind it is
            // expected to be hidden entirely.
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 1)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 1)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 2)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 2)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 2)));
        }

        /// <summary>
        /// The near row starts with wall at x = 0 and ends with floor at x = 1, so the scan leaves
        /// the wall and comes out onto open ground.
        /// </summary>
        [TestMethod]
        public void TestScanSoutheastToSouthLeavingObstruction()
        {
            Map map = new Map(3, 3);
            map[0, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

            ShadowCastingFov fieldOfView = new ShadowCastingFov { FovShape = FovShapeType.Circular };
            fieldOfView.ScanSoutheastToSouth(map, new System.Drawing.Point(0, 0), 2);

            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 1)));
            // The floor at (1,1) is visible. The tiles behind, shaded by the wall at (0,1) or
            // outside the circle, are expected to drop out.
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 1)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 2)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 2)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 2)));
        }

        /// <summary>
        /// The near row starts with floor and ends with wall, so the scan moves from open ground
        /// into a wall.
        /// </summary>
        [TestMethod]
        public void TestScanSoutheastToSouthEnteringObstruction()
        {
            Map map = new Map(3, 3);
            map[0, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 2] = TileBuilder.BuildTile(TileType.Floor);
            map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

            ShadowCastingFov fieldOfView = new ShadowCastingFov { FovShape = FovShapeType.Circular };
            fieldOfView.ScanSoutheastToSouth(map, new System.Drawing.Point(0, 0), 2);

            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 1)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 1)));
            // (0,2) lies straight south of the floor at (0,1), so it is expected to be
            // visible. The wall at (1,1) shades only the tiles beyond it.
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 2)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 2)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 2)));
        }

        /// <summary>
        /// A 5x5 map with radius 4 gives four rows. The single wall tile at (1,2) stands in a
        /// floor row, so light continues past it on both sides while it casts a shade.
        /// </summary>
        [TestMethod]
        public void TestScanSoutheastToSouthWithSplitObstruction()
        {
            Map map = new Map(5, 5);
            map[0, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
            map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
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

            ShadowCastingFov fieldOfView = new ShadowCastingFov { FovShape = FovShapeType.Circular };
            fieldOfView.ScanSoutheastToSouth(map, new System.Drawing.Point(0, 0), 4);

            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 1)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 1)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 2)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 2)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 2)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 3)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 3)));
            // (2,3) is expected to be hidden while (1,3) and (3,3) on either side are visible. The
            // shade from the wall at (1,2) therefore has to be kept apart from the
            // light on either side of it.
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 3)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(3, 3)));
            Assert.IsTrue(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(0, 4)));
            // In the last row only (0,4) is expected to be visible. Everything from x = 1 onward
            // is expected to be in shade.
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(1, 4)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(2, 4)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(3, 4)));
            Assert.IsFalse(fieldOfView.VisibleLocations.Contains(new System.Drawing.Point(4, 4)));
        }
    }
}
