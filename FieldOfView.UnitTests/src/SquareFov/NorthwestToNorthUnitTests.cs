/*
 * Exercises ShadowCastingFov.ScanNorthwestToNorth with a square field of view, scanning the octant
 * between the northwest diagonal and the north column of an origin at the map's bottom-right
 * corner. Each test builds a map, optionally assigns walls, scans once, and checks membership in
 * VisibleLocations. With the square shape the tests expect a diagonal cell to count as in range
 * when it is no more rows away than the radius, so (0,0), two rows and two columns from (2,2), is
 * visible at radius 2. Cases cover an open octant, the radius limit, a wall on each edge, a
 * splitting wall and a large map.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Drawing;


namespace FieldOfView.UnitTests.SquareFov
{
	/// <summary>
	///This is a test class for TestShadowCastingFov and is intended
	///to contain all TestShadowCastingFov Unit Tests
	///</summary>
	[TestClass()]
	public class NorthwestToNorthUnitTests
	{
		/// <summary>
		///Gets or sets the test context which provides
		///information about and functionality for the current test run.
		///</summary>
		public TestContext TestContext
		{
			get;
			set;
		}
		#region Test cases within the scan


		[TestMethod()]
		public void TestCanScanNorthwestToNorthOctant()
		{
			Map map;
			ShadowCastingFov fov;

			// TileType.Floor is passed to the constructor and no wall is assigned, so this only
			// checks that all five octant cells are reached at radius 2.
			map = new Map(3, 3, TileType.Floor);

			fov = new ShadowCastingFov { FovShape = FovShapeType.Square };
			fov.ScanNorthwestToNorth(
				map, 
				new Point(2, 2),
				2);

			// From (2,2) the octant holds (2,1) and (2,0) straight north, (1,1) and (0,0) on the
			// diagonal, and (1,0) between them.
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
		}

		[TestMethod()]
		public void TestScanNorthwestToNorthIsLimitedToMaxRadius()
		{
			Map map;
			ShadowCastingFov fov;

			map = new Map(3, 3, TileType.Floor);

			fov = new ShadowCastingFov { FovShape = FovShapeType.Square };
			fov.ScanNorthwestToNorth(
				map,
				new Point(2, 2),
				1);

			// With radius 1 only row 1 is expected: (1,1), one step diagonally, still counts,
			// while all of row 0, two rows away, is excluded.
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 0)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
		}


		[TestMethod()]
		public void TestScanNorthwestToNorthEnteringObstacle()
		{
			Map map;
			ShadowCastingFov fov;

			map = new Map(3, 3, TileType.Floor);

			// Insert an obstacle at (2, 1)
			map[2, 1] = TileBuilder.BuildTile(TileType.Wall);

			fov = new ShadowCastingFov { FovShape = FovShapeType.Square };
			fov.ScanNorthwestToNorth(
				map,
				new Point(2, 2),
				2);

			// A wall directly north at (2,1) hides (2,0) and also (1,0), while (0,0) on the
			// diagonal and the wall itself stay visible.
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 0)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 0)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
		}

		[TestMethod()]
		public void TestScanNorthwestToNorthLeavingObstacle()
		{
			Map map;
			ShadowCastingFov fov;

			map = new Map(3, 3, TileType.Floor);

			// Insert an obstacle at (1, 1)
			map[1, 1] = TileBuilder.BuildTile(TileType.Wall);

			fov = new ShadowCastingFov { FovShape = FovShapeType.Square };
			fov.ScanNorthwestToNorth(
				map,
				new Point(2, 2),
				2);

			// With the wall on the diagonal at (1,1) only (0,0) behind it is hidden and (1,0)
			// stays visible, so the two edge cases are not mirror images.
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(0, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
		}

		[TestMethod()]
		public void TestScanNorthwestToNorthWithSplitObstruction()
		{
			Map map;
			ShadowCastingFov fov;

			// Built without a tile type; only the fourteen octant cells of origin (4,4) at radius
			// 4 are assigned, with one wall at (3,2), two rows north and one column west.
			map = new Map(5, 5);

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
			map[3, 2] = TileBuilder.BuildTile(TileType.Wall);
			map[4, 2] = TileBuilder.BuildTile(TileType.Floor);
			map[3, 3] = TileBuilder.BuildTile(TileType.Floor);
			map[4, 3] = TileBuilder.BuildTile(TileType.Floor);

			fov = new ShadowCastingFov { FovShape = FovShapeType.Square };
			fov.ScanNorthwestToNorth(
				map,
				new Point(4, 4),
				4);
			// The wall splits the octant: the diagonal, the north column, (3,0) and (3,1) stay
			// visible, and only (1,0), (2,0) and (2,1) behind it are expected hidden.
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 2)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 2)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 3)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 3)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(1, 0)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));
		}

		[TestMethod()]
		public void TestScanNorthwestToNorthWithComplexObstructions()
		{
			Map map;
			ShadowCastingFov fov;

			// Scanned from (16,16) at radius 16, the octant reaches every row; walls sit in rows 1
			// to 4, while the assertions cover rows 0 to 3.
			map = new Map(17, 17, TileType.Floor );
			map[9, 1] = TileBuilder.BuildTile(TileType.Wall);
			map[9, 2] = TileBuilder.BuildTile(TileType.Wall);
			map[8, 3] = TileBuilder.BuildTile(TileType.Wall);
			map[9, 3] = TileBuilder.BuildTile(TileType.Wall);
			// Of the cells checked, this lone wall leaves only (11,0) expected hidden.
			map[12, 3] = TileBuilder.BuildTile(TileType.Wall);
			map[15, 3] = TileBuilder.BuildTile(TileType.Wall);
			// Together with (15,3), this wall is expected to hide the whole strip (15,0) to (16,2)
			// above them.
			map[16, 3] = TileBuilder.BuildTile(TileType.Wall);
			// With the (8,3) and (9,1) to (9,3) walls this forms a stepped barrier; the expected
			// hidden run west of it goes from (4,0)–(8,0) on row 0 to (6,3)–(7,3) on row 3.
			map[7, 4] = TileBuilder.BuildTile(TileType.Wall);
			map[8, 4] = TileBuilder.BuildTile(TileType.Wall);

			fov = new ShadowCastingFov { FovShape = FovShapeType.Square };
			fov.ScanNorthwestToNorth(
				map,
				new Point(16, 16),
				16);

			// Each row y's assertions run from x = y on the diagonal to x = 16 on the north
			// column, covering every octant cell in rows 0 to 3.
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(0, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 0)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 0)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(5, 0)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(6, 0)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(7, 0)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(8, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(9, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(10, 0)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(11, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(12, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(13, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(14, 0)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(15, 0)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(16, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 1)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(5, 1)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(6, 1)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(7, 1)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(8, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(9, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(10, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(11, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(12, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(13, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(14, 1)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(15, 1)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(16, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 2)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 2)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(5, 2)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(6, 2)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(7, 2)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(8, 2)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(9, 2)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(10, 2)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(11, 2)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(12, 2)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(13, 2)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(14, 2)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(15, 2)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(16, 2)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 3)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 3)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(5, 3)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(6, 3)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(7, 3)));
			// Walls are asserted visible like floor cells, as are (9,1) and (9,2); (9,0) and
			// (10,0) past that column are also expected visible.
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(8, 3)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(9, 3)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(10, 3)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(11, 3)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(12, 3)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(13, 3)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(14, 3)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(15, 3)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(16, 3)));
		}
		#endregion

	}



}
