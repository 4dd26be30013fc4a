/*
 * Exercises ShadowCastingFov.ScanNortheastToEast with a circular field of view on small grids.
 * Each test places floor and wall tiles on the cells of the octant between the northeast diagonal
 * and the east row of an origin at the grid's lower-left corner. It scans once on a fresh
 * ShadowCastingFov, with FovShape set in the object initializer before the call, using a radius of
 * the grid size minus one. It then checks which of those cells VisibleLocations holds.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Drawing;

namespace FieldOfView.UnitTests.CircleFov
{
	/// <summary>
	///This is a test class for TestShadowCastingFov and is intended
	///to contain all TestShadowCastingFov Unit Tests
	///</summary>
	[TestClass()]
	public class NortheastToEastUnitTests
	{
		/// <summary>
		///Gets or sets the test context which provides
		///information about and functionality for the current test run.
		///</summary>
		public TestContext TestContext
		{
			// MSTest assigns this context to the test class instance before a test method runs.
			get;
			set;
		}

		#region Test cases within the scan

		[TestMethod()]
		public void TestScanNortheastToEastWithFullObstruction()
		{
			Map map;
			ShadowCastingFov fov;

			// From origin (0,2), north means smaller y, so the octant is (1,1) and (2,0) on the
			// diagonal, (1,2) and (2,2) on the east row, and (2,1) between them.
			map = new Map(3, 3);
			// Insert obstacle (blocking the east and northeast of the FOV)
			map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
			// Walls on both first-step cells leave every second-step cell behind one of them, yet
			// the walls themselves are expected visible.
			map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
			map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
			map[1, 2] = TileBuilder.BuildTile(TileType.Wall);
			map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

			fov = new ShadowCastingFov { FovShape = FovShapeType.Circular };
			fov.ScanNortheastToEast(
				map,
				new Point(0, 2),
				2);

			// (2,0), two steps north and two east, is expected hidden in each 3×3 test here.
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
		}

		[TestMethod()]
		public void TestScanNortheastToEastLeavingObstruction()
		{
			Map map;
			ShadowCastingFov fov;

			map = new Map(3, 3);
			// Insert obstacle (blocking the northeast of the FOV)
			map[0, 2] = TileBuilder.BuildTile(TileType.Floor);
			// Only the diagonal cell (1,1) is a wall, so the east row (1,2), (2,2) has a clear
			// line from the origin.
			map[1, 1] = TileBuilder.BuildTile(TileType.Wall);
			map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
			map[1, 2] = TileBuilder.BuildTile(TileType.Floor);
			map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

			fov = new ShadowCastingFov { FovShape = FovShapeType.Circular };
			fov.ScanNortheastToEast(
				map,
				new Point(0, 2),
				2);

			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1))); // Actually, this position is occluded.
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
		}

		[TestMethod()]
		public void TestScanNortheastToEastEnteringObstruction()
		{
			Map map;
			ShadowCastingFov fov;

			map = new Map(3, 3);
			// Insert obstacle (blocking the east of the FOV)
			map[2, 0] = TileBuilder.BuildTile(TileType.Floor);
			map[1, 1] = TileBuilder.BuildTile(TileType.Floor);
			map[2, 1] = TileBuilder.BuildTile(TileType.Floor);
			// The wall now sits on the east row at (1,2), leaving (1,1) open; (2,2), straight
			// behind it, is expected hidden.
			map[1, 2] = TileBuilder.BuildTile(TileType.Wall);
			map[2, 2] = TileBuilder.BuildTile(TileType.Floor);

			fov = new ShadowCastingFov { FovShape = FovShapeType.Circular };
			fov.ScanNortheastToEast(
				map,
				new Point(0, 2),
				2);

			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 1)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 2)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(2, 2)));
		}

		[TestMethod()]
		public void TestScanNortheastToEastWithSplitObstruction()
		{
			Map map;
			ShadowCastingFov fov;

			// A 5×5 grid, origin (0,4), radius 4: only the fourteen octant cells are assigned,
			// with one wall at (2,3), one row north and two columns east.
			map = new Map(5, 5);
			map[4, 0] = TileBuilder.BuildTile(TileType.Floor);
			map[3, 1] = TileBuilder.BuildTile(TileType.Floor);
			map[4, 1] = TileBuilder.BuildTile(TileType.Floor);
			map[2, 2] = TileBuilder.BuildTile(TileType.Floor);
			map[3, 2] = TileBuilder.BuildTile(TileType.Floor);
			map[4, 2] = TileBuilder.BuildTile(TileType.Floor);
			map[1, 3] = TileBuilder.BuildTile(TileType.Floor);
			map[2, 3] = TileBuilder.BuildTile(TileType.Wall);
			map[3, 3] = TileBuilder.BuildTile(TileType.Floor);
			map[4, 3] = TileBuilder.BuildTile(TileType.Floor);
			map[1, 4] = TileBuilder.BuildTile(TileType.Floor);
			map[2, 4] = TileBuilder.BuildTile(TileType.Floor);
			map[3, 4] = TileBuilder.BuildTile(TileType.Floor);
			map[4, 4] = TileBuilder.BuildTile(TileType.Floor);

			fov = new ShadowCastingFov { FovShape = FovShapeType.Circular };
			fov.ScanNortheastToEast(
				map,
				new Point(0, 4),
				4);

			// The single wall splits the octant: (2,2) and (3,1) on the diagonal side and (3,3)
			// and (4,4) on the east side stay visible, while (3,2), (4,2) and (4,3) behind it are
			// expected hidden.
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 0)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 1)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 1)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 2)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(3, 2)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 2)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 3)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 3)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 3)));
			Assert.IsFalse(fov.VisibleLocations.Contains(new Point(4, 3)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(1, 4)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(2, 4)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(3, 4)));
			Assert.IsTrue(fov.VisibleLocations.Contains(new Point(4, 4)));
		}  
		#endregion

	}



}
