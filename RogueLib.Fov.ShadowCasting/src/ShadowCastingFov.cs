/*
 * Computes which map cells are visible from an origin by recursive shadow casting over eight
 * octants. Each octant is swept outward one row or column at a time between two slopes.
 * CalculateFov replaces the shared result set, adds the origin, then runs the eight public scans
 * in order. Each scan hands off to a private recursive overload that marks cells through
 * SetAsVisible, tests blocking through LosIsBlocked, and narrows its slope range with Slope or
 * InverseSlope when it meets or leaves a run of obstacles. Every scan reads the stored shape to
 * clip its rows, and the four-argument CalculateFov sets that shape. Called alone, a public scan
 * appends to whatever set the last calculation created and does not add the origin.
 */
using System;
using System.Drawing;
using RogueLib.Common.Dungeon;
using RogueLib.Common.Dungeon.Tiles;
using RogueLib.Common.Fov;

namespace RogueLib.Fov.ShadowCasting
{
    /// <summary>
    /// A shadow casting Fov calculator that works on a DungeonMap.
    /// </summary>
    public class ShadowCastingFov : IFovAlgorithm
    {
        /// <summary>
        /// Gets a list of all visible locations in the Fov, which represents the last set of locations that were calculated.
        /// </summary>
        public FovResultset VisibleLocations { get { return visibleLocations; } }
        /// <summary>
        /// Shape used by the three-argument CalculateFov and read by every scan. Each four-argument
        /// call overwrites it, so a shape passed once stays in effect for later calls.
        /// </summary>
        private FovShapeType fovShape = FovShapeType.Octagonal;
        /// <summary>
        /// Result set shared by all scans. Each calculation replaces it rather than clearing it, so
        /// a set returned by an earlier calculation is not emptied by a later one. The public scans
        /// add to whichever set is current.
        /// </summary>
        private FovResultset visibleLocations = new FovResultset();

        /// <summary>
        /// Gets or sets the shape that the scans and the three-argument CalculateFov use.
        /// </summary>
        public FovShapeType FovShape { get { return fovShape; } set { fovShape = value; } }

        /// <summary>
        /// Calculates the Fov in this calculator's own shape.
        /// </summary>
        public FovResultset CalculateFov(DungeonMap dungeon, Point origin, int maxRadius)
        {
            // Passes the stored shape through, and the four-argument overload writes the same
            // value back.
            return CalculateFov(dungeon, origin, maxRadius, fovShape);
        }

        /// <summary>
        /// Calculates the Fov for a given DungeonMap from a given point, extending up to a maximum radius. The manner in which
        /// the edge of the Fov is handled is determined by the given Fov shape type.
        /// </summary>
        /// <remarks>
        /// If the maximum radius is zero or less, only the origin is visible.
        /// </remarks>
        /// <param name="dungeon">The dungeon that the calculations are based on. If null, no calculations are performed.</param>
        /// <param name="origin">The origin of the algorithm.</param>
        /// <param name="maxRadius">The possible maximum radius of the Fov.</param>
        /// <param name="shapeType">The shape of the Fov.</param>
        public FovResultset CalculateFov(DungeonMap dungeon, Point origin, int maxRadius, FovShapeType shapeType)
        {
            // A fresh set per call, so cells found by a previous calculation never appear in this
            // one.
            visibleLocations = new FovResultset();
            // Kept in the field because the scan methods read the shape from there instead of
            // taking it as a parameter.
            fovShape = shapeType;

            // With a null dungeon the new empty set is returned, without even the origin.
            if (dungeon != null)
            {
                // The origin is added with distance 0 and without the bounds check that
                // SetAsVisible applies to every other cell.
                visibleLocations.Add(new VisibleLocation() { Location = origin, DistanceFromOrigin = 0 });

                // A radius of zero or less skips every scan, leaving the origin as the only entry.
                if (maxRadius > 0)
                {
                    // Neighbouring octants share their boundary axis or diagonal, so those cells
                    // are visited twice and SetAsVisible keeps only the first entry. Each scan
                    // starts at distance 1 because the origin is already in the set.
                    ScanNorthwestToNorth(dungeon, origin, maxRadius);
                    ScanNorthToNortheast(dungeon, origin, maxRadius);
                    ScanNortheastToEast(dungeon, origin, maxRadius);
                    ScanEastToSoutheast(dungeon, origin, maxRadius);
                    ScanSoutheastToSouth(dungeon, origin, maxRadius);
                    ScanSouthToSouthwest(dungeon, origin, maxRadius);
                    ScanSouthwestToWest(dungeon, origin, maxRadius);
                    ScanWestToNorthwest(dungeon, origin, maxRadius);
                }
            }

            // This is the same object that VisibleLocations now exposes.
            return visibleLocations;
        }

        /// <summary>
        /// Octant above the origin between the up-left diagonal and the vertical. An inverse slope
        /// of 1 means one column left per row up, and 0 means straight up.
        /// </summary>
        public void ScanNorthwestToNorth(DungeonMap dungeon, Point origin, int maxRadius)
        {
            ScanNorthwestToNorth(dungeon, origin, maxRadius, 1, 0, 1);
        }

        /// <summary>
        /// Scans row origin.Y - distance from left to right, then recurses outward. Slopes here are
        /// horizontal offset per row (dx/dy), which is why this octant uses InverseSlope. Each call
        /// owns one wedge: it hands the part left of each obstacle run to a deeper call and
        /// continues itself only if its row ends on a clear cell.
        /// </summary>
        private void ScanNorthwestToNorth(DungeonMap dungeon, Point origin, int maxRadius, float startSlope, float endSlope, int distance)
        {
            // Ends recursion once the row lies beyond the radius. Every scan path stops either
            // here or at a clipped empty row.
            if (distance > maxRadius) return;

            // Column where a slope line crosses this row, measured from the centre of the origin
            // cell. Example: origin (5,5), start slope 1, end slope 0 and distance 2 give columns
            // floor(3.5)=3 to floor(5.5)=5 on row 3.
            var startColumn = (int) Math.Floor(origin.X + 0.5 - startSlope * distance);
            var endColumn = (int) Math.Floor(origin.X + 0.5 - endSlope*distance);

            var positionOnAxis = origin.Y - distance;

            // Circular and octagonal shapes trim the outer end of the row. Any other shape value
            // scans the full wedge out to maxRadius.
            if ((fovShape == FovShapeType.Circular) || (fovShape == FovShapeType.Octagonal))
            {
                // Octagonal matches circular except on the last row, which is cut to half the
                // radius by integer division. With maxRadius 5, the circle bound there allows 0
                // columns beside the axis, while the octagon allows 5/2 = 2.
                var minColumn = fovShape == FovShapeType.Octagonal && distance == maxRadius
                                    ? origin.X - maxRadius/2
                                    : origin.X - CalculateRadius(maxRadius, distance);

                if (startColumn < minColumn) startColumn = minColumn;
                // An empty clipped row ends this wedge entirely, including every row beyond it,
                // without marking anything.
                if (startColumn > endColumn) return;
            }

            // first segment
            var loc = new Point(startColumn, positionOnAxis);
            // Cells are marked before the blocking test, so obstacles at the edge of sight are
            // themselves visible.
            SetAsVisible(dungeon, loc, distance);
            // Seeds the edge tracking with the first cell, so a row that starts on an obstacle
            // does not spawn a child for it.
            var lastCellWasObstacle = LosIsBlocked(dungeon, loc);

            for (var currentColumn = startColumn + 1; currentColumn <= endColumn; currentColumn++)
            {
                loc = new Point(currentColumn, positionOnAxis);
                SetAsVisible(dungeon, loc, distance);
                var currentCellIsObstacle = LosIsBlocked(dungeon, loc);

                // search for edge (current cell is an obstacle, but last cell wasn't)
                if (currentCellIsObstacle)
                {
                    // Entering an obstacle run: the clear stretch to its left goes one row further
                    // in its own call. That call's end slope aims just left of the obstacle's
                    // bottom-left corner. Example: with origin (5,5), (4,4) clear and (5,4)
                    // blocked, the point (4.9999999, 4.9999999) gives inverse slope 1, so the
                    // child scans only column 3 of row 3.
                    if (!lastCellWasObstacle)
                        ScanNorthwestToNorth(dungeon, origin, maxRadius, startSlope,
                                InverseSlope(GetCenterCoordinate(origin),
                                            PointF.Add(loc, new SizeF(-0.0000001f, 0.9999999f))),
                                distance+1);
                    lastCellWasObstacle = true;
                }
                else
                {
                    // left the obstacles, so re-start the scan at the edge of the current cell
                    if (lastCellWasObstacle) startSlope = InverseSlope(GetCenterCoordinate(origin), loc);
                    // The start slope now aims at this clear cell's top-left corner and the wedge
                    // resumes from here. Example: origin (5,5) and clear cell (4,3) give run 1.5
                    // and rise 2.5, so the inverse slope is 0.6 and the next row starts at column
                    // floor(5.5 - 1.8) = 3.
                    lastCellWasObstacle = false;
                }
            }

            // A row ending on a clear cell carries the rest of the wedge outward. A row ending in
            // obstacles stops here, because each open stretch before those obstacles was already
            // handed to a child call.
            if (!lastCellWasObstacle)
                ScanNorthwestToNorth(dungeon, origin, maxRadius, startSlope, endSlope, distance+1);
        }

        /// <summary>
        /// Octant above the origin from the vertical (0) to the up-right diagonal (-1, one column
        /// right per row up), scanned left to right.
        /// </summary>
        public void ScanNorthToNortheast(DungeonMap dungeon, Point origin, int maxRadius)
        {
            ScanNorthToNortheast(dungeon, origin, maxRadius, 0, -1, 1);
        }

        private void ScanNorthToNortheast(DungeonMap dungeon, Point origin, int maxRadius, float startSlope, float endSlope, int distance)
        {
            if (distance > maxRadius) return;

            var startColumn = (int)Math.Floor(origin.X + 0.5 - startSlope * distance);
            var endColumn = (int)Math.Floor(origin.X + 0.5 - endSlope * distance);

            var positionOnAxis = origin.Y - distance;

            if (fovShape == FovShapeType.Circular || (fovShape == FovShapeType.Octagonal))
            {
                // Here the right end of the row is the outer side, so the bound clips endColumn.
                // On the last row the octagonal shape again uses half the radius.
                var maxColumn = (fovShape == FovShapeType.Octagonal && distance == maxRadius)
                                    ? origin.X + maxRadius/2
                                    : origin.X + CalculateRadius(maxRadius, distance);

                if (endColumn > maxColumn) endColumn = maxColumn;
                if (startColumn > endColumn) return;
            }

            // first segment
            var loc = new Point(startColumn, positionOnAxis);
            SetAsVisible(dungeon, loc, distance);
            var lastCellWasObstacle = LosIsBlocked(dungeon, loc);

            for (var currentColumn = startColumn + 1; currentColumn <= endColumn; currentColumn++)
            {
                loc = new Point(currentColumn, positionOnAxis);
                SetAsVisible(dungeon, loc, distance);
                var currentCellIsObstacle = LosIsBlocked(dungeon, loc);

                // search for edge (current cell is an obstacle, but last cell wasn't)
                if (currentCellIsObstacle)
                {
                    // The child's end slope aims just left of the obstacle's top-left corner,
                    // which bounds the rays passing left of it as they go up and right.
                    if (!lastCellWasObstacle)
                        ScanNorthToNortheast(dungeon, origin, maxRadius, startSlope, 
                            InverseSlope(GetCenterCoordinate(origin), 
                                        PointF.Add(loc, new SizeF(-0.0000001f, 0))),
                            distance+1);
                    lastCellWasObstacle = true;
                }
                else
                {
                    // left the obstacles, so re-start the scan at the edge of the current cell
                    if (lastCellWasObstacle)
                        startSlope = InverseSlope(GetCenterCoordinate(origin),
                                        PointF.Add(loc, new SizeF(0, 0.9999999f)));
                    // The new start slope aimed just above the clear cell's bottom-left corner.
                    lastCellWasObstacle = false;
                }
            }

            // A row ending on a clear cell continues outward; a row ending in obstacles stops
            // here.
            if (!lastCellWasObstacle)
                ScanNorthToNortheast(dungeon, origin, maxRadius, startSlope, endSlope, distance+1);
        }

        /// <summary>
        /// Octant right of the origin from the up-right diagonal (-1) down to the horizontal (0).
        /// Columns are fixed here, so slopes are dy/dx and come from Slope rather than
        /// InverseSlope.
        /// </summary>
        public void ScanNortheastToEast(DungeonMap dungeon, Point origin, int maxRadius)
        {
            ScanNortheastToEast(dungeon, origin, maxRadius, -1, 0, 1);
        }

        private void ScanNortheastToEast(DungeonMap dungeon, Point origin, int maxRadius, float startSlope, float endSlope, int distance)
        {
            if (distance > maxRadius) return;

            // Rows where the slope lines cross column origin.X + distance. Example: origin (5,5),
            // distance 2 and slopes -1 and 0 give rows floor(3.5)=3 to 5.
            var startRow = (int)Math.Floor(origin.Y + 0.5 + startSlope * distance);
            var endRow = (int)Math.Floor(origin.Y + 0.5 + endSlope * distance);

            var positionOnAxis = origin.X + distance;

            if (fovShape == FovShapeType.Circular || fovShape == FovShapeType.Octagonal)
            {
                // The top of the column is the outer side in this octant, so startRow is clipped.
                var minRow = fovShape == FovShapeType.Octagonal && distance == maxRadius
                                ? origin.Y - maxRadius/2
                                : origin.Y - CalculateRadius(maxRadius, distance);

                if (startRow < minRow) startRow = minRow;
                if (startRow > endRow) return;
            }

            // first segment
            var loc = new Point(positionOnAxis, startRow);
            SetAsVisible(dungeon, loc, distance);
            var lastCellWasObstacle = LosIsBlocked(dungeon, loc);

            for (var currentRow = startRow + 1; currentRow <= endRow; currentRow++)
            {
                loc = new Point(positionOnAxis, currentRow);
                SetAsVisible(dungeon, loc, distance);
                var currentCellIsObstacle = LosIsBlocked(dungeon, loc);

                // search for edge (current cell is an obstacle, but last cell wasn't)
                if (currentCellIsObstacle)
                {
                    // The child's end slope aims just above the obstacle's top-left corner, the
                    // point that bounds the rays passing over it.
                    if (!lastCellWasObstacle)
                        ScanNortheastToEast(dungeon, origin, maxRadius, startSlope,
                            Slope(GetCenterCoordinate(origin),
                                        PointF.Add(loc, new SizeF(0, -0.0000001f))),
                            distance+1);
                    lastCellWasObstacle = true;
                }
                else
                {
                    // left the obstacles, so re-start the scan at the edge of the current cell
                    if (lastCellWasObstacle)
                        startSlope = Slope(GetCenterCoordinate(origin),
                                        PointF.Add(loc, new SizeF(0.9999999f, 0)));
                    // The start slope aimed just left of the clear cell's top-right corner.
                    lastCellWasObstacle = false;
                }
            }

            // A column ending on a clear cell continues outward; one ending in obstacles stops
            // here.
            if (!lastCellWasObstacle)
                ScanNortheastToEast(dungeon, origin, maxRadius, startSlope, endSlope, distance+1);
        }

        /// <summary>
        /// Octant right of the origin from the horizontal (0) down to the down-right diagonal (1),
        /// scanned from top to bottom.
        /// </summary>
        public void ScanEastToSoutheast(DungeonMap dungeon, Point origin, int maxRadius)
        {
            ScanEastToSoutheast(dungeon, origin, maxRadius, 0, 1, 1);
        }

        private void ScanEastToSoutheast(DungeonMap dungeon, Point origin, int maxRadius, float startSlope, float endSlope, int distance)
        {
            if (distance > maxRadius) return;

            var startRow = (int)Math.Floor(origin.Y + 0.5 + startSlope * distance);
            var endRow = (int)Math.Floor(origin.Y + 0.5 + endSlope * distance);

            var positionOnAxis = origin.X + distance;
            if (fovShape == FovShapeType.Circular || fovShape == FovShapeType.Octagonal)
            {
                var maxRow = fovShape == FovShapeType.Octagonal && distance == maxRadius
                                ? origin.Y + maxRadius/2
                                : origin.Y + CalculateRadius(maxRadius, distance);

                // The bottom end is the outer side here, so endRow is clipped.
                if (endRow > maxRow) endRow = maxRow;
                if (startRow > endRow) return;
            }

            // first segment
            var loc = new Point(positionOnAxis, startRow);
            SetAsVisible(dungeon, loc, distance);
            var lastCellWasObstacle =LosIsBlocked(dungeon, loc);

            for (var currentRow = startRow + 1; currentRow <= endRow; currentRow++)
            {
                loc = new Point(positionOnAxis, currentRow);
                SetAsVisible(dungeon, loc, distance);
                var currentCellIsObstacle = LosIsBlocked(dungeon, loc);

                // search for edge (current cell is an obstacle, but last cell wasn't)
                if (currentCellIsObstacle)
                {
                    // The child's end slope aims at the obstacle's top-right corner. Because these
                    // rays slope downward, that corner bounds the rays passing above the obstacle.
                    if (!lastCellWasObstacle)
                        ScanEastToSoutheast(dungeon, origin, maxRadius, startSlope,
                                    Slope(GetCenterCoordinate(origin),
                                            PointF.Add(loc, new SizeF(1, 0))),
                                distance+1);
                    lastCellWasObstacle = true;
                }
                else
                {
                    // left the obstacles, so re-start the scan at the edge of the current cell
                    if (lastCellWasObstacle)
                        startSlope = Slope(GetCenterCoordinate(origin), loc);
                    // The start slope aimed at the clear cell's top-left corner, the lowest line
                    // still clearing the obstacles above it.
                    lastCellWasObstacle = false;
                }
            }

            // A column ending on a clear cell continues outward; one ending in obstacles stops
            // here.
            if (!lastCellWasObstacle)
                ScanEastToSoutheast(dungeon, origin, maxRadius, startSlope, endSlope, distance+1);
        }

        /// <summary>
        /// Octant below the origin from the down-right diagonal (1) to the vertical (0), scanned
        /// right to left with decreasing columns.
        /// </summary>
        public void ScanSoutheastToSouth(DungeonMap dungeon, Point origin, int maxRadius)
        {
            ScanSoutheastToSouth(dungeon, origin, maxRadius, 1, 0, 1);
        }

        private void ScanSoutheastToSouth(DungeonMap dungeon, Point origin, int maxRadius, float startSlope, float endSlope, int distance)
        {
            if (distance > maxRadius) return;

            var startColumn = (int)Math.Floor(origin.X + 0.5 + startSlope * distance);
            var endColumn = (int)Math.Floor(origin.X + 0.5 + endSlope * distance);

            var positionOnAxis = origin.Y + distance;

            if (fovShape == FovShapeType.Circular || fovShape == FovShapeType.Octagonal)
            {
                var maxColumn = fovShape == FovShapeType.Octagonal && distance == maxRadius
                                    ? origin.X + maxRadius/2
                                    : origin.X + CalculateRadius(maxRadius, distance);

                // The right end is the outer side and comes first in this scan, so startColumn is
                // clipped, and an empty row shows up as startColumn < endColumn.
                if (startColumn > maxColumn) startColumn = maxColumn;
                if (startColumn < endColumn) return;
            }

            // first segment
            var loc = new Point(startColumn, positionOnAxis);
            SetAsVisible(dungeon, loc, distance);
            var lastCellWasObstacle = LosIsBlocked(dungeon, loc);

            for (var currentColumn = startColumn - 1; currentColumn >= endColumn; currentColumn--)
            {
                loc = new Point(currentColumn, positionOnAxis);
                SetAsVisible(dungeon, loc, distance);
                var currentCellIsObstacle = LosIsBlocked(dungeon, loc);

                // search for edge (current cell is an obstacle, but last cell wasn't)
                if (currentCellIsObstacle)
                {
                    // The child's end slope aims at the obstacle's top-right corner.
                    if (!lastCellWasObstacle)
                        ScanSoutheastToSouth(dungeon, origin, maxRadius, startSlope,
                          InverseSlope(GetCenterCoordinate(origin),
                                        PointF.Add(loc, new SizeF(1, 0))),
                          distance+1);
                    lastCellWasObstacle = true;
                }
                else
                {
                    // left the obstacles, so re-start the scan at the edge of the current cell
                    if (lastCellWasObstacle) 
                        startSlope = InverseSlope(GetCenterCoordinate(origin),
                                        PointF.Add(loc, new SizeF(0.9999999f, 0.9999999f)));
                    // The start slope aimed just inside the clear cell's bottom-right corner.
                    lastCellWasObstacle = false;
                }
            }

            // A row ending on a clear cell continues outward; one ending in obstacles stops here.
            if (!lastCellWasObstacle)
                ScanSoutheastToSouth(dungeon, origin, maxRadius, startSlope, endSlope, distance+1);
        }

        /// <summary>
        /// Octant below the origin from the vertical (0) to the down-left diagonal (-1), scanned
        /// right to left.
        /// </summary>
        public void ScanSouthToSouthwest(DungeonMap dungeon, Point origin, int maxRadius)
        {
            ScanSouthToSouthwest(dungeon, origin, maxRadius, 0, -1, 1);
        }

        private void ScanSouthToSouthwest(DungeonMap dungeon, Point origin, int maxRadius, float startSlope, float endSlope, int distance)
        {
            if (distance > maxRadius) return;

            var startColumn = (int)Math.Floor(origin.X + 0.5 + startSlope * distance);
            var endColumn = (int)Math.Floor(origin.X + 0.5 + endSlope * distance);

            var positionOnAxis = origin.Y + distance;

            if (fovShape == FovShapeType.Circular || fovShape == FovShapeType.Octagonal)
            {
                var minColumn = fovShape == FovShapeType.Octagonal && distance == maxRadius
                                    ? origin.X - maxRadius/2
                                    : origin.X - CalculateRadius(maxRadius, distance);

                // The left end is the outer side and comes last, so endColumn is clipped.
                if (endColumn < minColumn) endColumn = minColumn;
                if (startColumn < endColumn) return;
            }

            // first segment
            var loc = new Point(startColumn, positionOnAxis);
            SetAsVisible(dungeon, loc, distance);
            var lastCellWasObstacle = LosIsBlocked(dungeon, loc);

            for (var currentColumn = startColumn - 1; currentColumn >= endColumn; currentColumn--)
            {
                loc = new Point(currentColumn, positionOnAxis);
                SetAsVisible(dungeon, loc, distance);
                var currentCellIsObstacle = LosIsBlocked(dungeon, loc);

                // search for edge (current cell is an obstacle, but last cell wasn't)
                if (currentCellIsObstacle)
                {
                    // The child's end slope aims at the obstacle's bottom-right corner.
                    if (!lastCellWasObstacle)
                        ScanSouthToSouthwest(dungeon, origin, maxRadius, startSlope,
                          InverseSlope(GetCenterCoordinate(origin),
                                        PointF.Add(loc, new SizeF(1, 1))),
                          distance+1);
                    lastCellWasObstacle = true;
                }
                else
                {
                    // left the obstacles, so re-start the scan at the edge of the current cell
                    if (lastCellWasObstacle)
                        startSlope = InverseSlope(GetCenterCoordinate(origin),
                                        PointF.Add(loc, new SizeF(0.9999999f, 0)));
                    // The start slope aimed just left of the clear cell's top-right corner.
                    lastCellWasObstacle = false;
                }
            }

            // A row ending on a clear cell continues outward; one ending in obstacles stops here.
            if (!lastCellWasObstacle)
                ScanSouthToSouthwest(dungeon, origin, maxRadius, startSlope, endSlope, distance+1);
        }

        /// <summary>
        /// Octant left of the origin from the down-left diagonal to the horizontal. The start slope
        /// -1 is subtracted, so the first row lies below the origin, and rows are scanned from
        /// bottom to top.
        /// </summary>
        public void ScanSouthwestToWest(DungeonMap dungeon, Point origin, int maxRadius)
        {
            ScanSouthwestToWest(dungeon, origin, maxRadius, -1, 0, 1);
        }

        private void ScanSouthwestToWest(DungeonMap dungeon, Point origin, int maxRadius, float startSlope, float endSlope, int distance)
        {
            if (distance > maxRadius) return;

            var startRow = (int)Math.Floor(origin.Y + 0.5 - startSlope * distance);
            var endRow = (int)Math.Floor(origin.Y + 0.5 - endSlope * distance);

            var positionOnAxis = origin.X - distance;
            
            if (fovShape == FovShapeType.Circular || fovShape == FovShapeType.Octagonal)
            {
                var maxRow = fovShape == FovShapeType.Octagonal && distance == maxRadius
                                 ? origin.Y + maxRadius/2
                                 : origin.Y + CalculateRadius(maxRadius, distance);

                // The bottom end is the outer side and comes first, so startRow is clipped.
                if (startRow > maxRow) startRow = maxRow;
                if (startRow < endRow) return;
            }

            // first segment
            var loc = new Point(positionOnAxis, startRow);
            SetAsVisible(dungeon, loc, distance);
            var lastCellWasObstacle = LosIsBlocked(dungeon, loc);

            for (var currentRow = startRow - 1; currentRow >= endRow; currentRow--)
            {
                loc = new Point(positionOnAxis, currentRow);
                SetAsVisible(dungeon, loc, distance);
                var currentCellIsObstacle = LosIsBlocked(dungeon, loc);

                // search for edge (current cell is an obstacle, but last cell wasn't)
                if (currentCellIsObstacle)
                {
                    // The child's end slope aims at the obstacle's bottom-right corner.
                    if (!lastCellWasObstacle)
                        ScanSouthwestToWest(dungeon, origin, maxRadius, startSlope,
                              Slope(GetCenterCoordinate(origin),
                                          PointF.Add(loc, new SizeF(1, 1))),
                              distance+1);
                    lastCellWasObstacle = true;
                }
                else
                {
                    // left the obstacles, so re-start the scan at the edge of the current cell
                    if (lastCellWasObstacle)
                        startSlope = Slope(GetCenterCoordinate(origin),
                                        PointF.Add(loc, new SizeF(0, 0.9999999f)));
                    // The start slope aimed just above the clear cell's bottom-left corner.
                    lastCellWasObstacle = false;
                }
            }

            // A column ending on a clear cell continues outward; one ending in obstacles stops
            // here.
            if (!lastCellWasObstacle)
                ScanSouthwestToWest(dungeon, origin, maxRadius, startSlope, endSlope, distance+1);
        }

        /// <summary>
        /// Octant left of the origin from the horizontal up to the up-left diagonal, scanned from
        /// bottom to top.
        /// </summary>
        public void ScanWestToNorthwest(DungeonMap dungeon, Point origin, int maxRadius)
        {
            ScanWestToNorthwest(dungeon, origin, maxRadius, 0, 1, 1);
        }

        private void ScanWestToNorthwest(DungeonMap dungeon, Point origin, int maxRadius, float startSlope, float endSlope, int distance)
        {
            if (distance > maxRadius) return;

            var startRow = (int)Math.Floor(origin.Y + 0.5 - startSlope * distance);
            var endRow = (int)Math.Floor(origin.Y + 0.5 - endSlope * distance);

            var positionOnAxis = origin.X - distance;
            if (fovShape == FovShapeType.Circular || fovShape == FovShapeType.Octagonal)
            {
                var minRow = fovShape == FovShapeType.Octagonal && distance == maxRadius
                                 ? origin.Y - maxRadius/2
                                 : origin.Y - CalculateRadius(maxRadius, distance);

                // The top end is the outer side and comes last, so endRow is clipped.
                if (endRow < minRow) endRow = minRow;
                if (startRow < endRow) return;
            }

            // first segment
            var loc = new Point(positionOnAxis, startRow);
            SetAsVisible(dungeon, loc, distance);
            var lastCellWasObstacle = LosIsBlocked(dungeon, loc);

            for (var currentRow = startRow - 1; currentRow >= endRow; currentRow--)
            {
                loc = new Point(positionOnAxis, currentRow);
                SetAsVisible(dungeon, loc, distance);
                var currentCellIsObstacle = LosIsBlocked(dungeon, loc);

                // search for edge (current cell is an obstacle, but last cell wasn't)
                if (currentCellIsObstacle)
                {
                    // The child's end slope aims at the obstacle's bottom-left corner.
                    if (!lastCellWasObstacle)
                        ScanWestToNorthwest(dungeon, origin, maxRadius, startSlope,
                          Slope(GetCenterCoordinate(origin),
                                      PointF.Add(loc, new SizeF(0, 1))),
                           distance+1);
                    lastCellWasObstacle = true;
                }
                else
                {
                    // left the obstacles, so re-start the scan at the edge of the current cell
                    if (lastCellWasObstacle) startSlope = Slope(GetCenterCoordinate(origin),
                                            PointF.Add(loc, new SizeF(0.9999999f, 0.9999999f)));
                    // The start slope aimed just inside the clear cell's bottom-right corner.
                    lastCellWasObstacle = false;
                }
            }

            // A column ending on a clear cell continues outward; one ending in obstacles stops
            // here.
            if (!lastCellWasObstacle)
                ScanWestToNorthwest(dungeon, origin, maxRadius, startSlope, endSlope, distance+1);
        }

        /// <summary>
        /// Calculate the length of a circle's vertical radius given a known vertical distance from the center.
        /// </summary>
        private static int CalculateRadius(int circleRadius, int positionOnAxis)
        {
            // Half-width of the circle at a given distance along the scan axis, found by
            // Pythagoras and rounded to a whole cell. Example: radius 5 gives 4 at distance 3, 3
            // at distance 4 and 0 at distance 5. Callers pass a distance no greater than the
            // radius, so the square root's argument is never negative.
            return (int)Math.Round(Math.Sqrt(circleRadius*circleRadius - positionOnAxis*positionOnAxis), 0);
        }

        /// <summary>
        /// A cell is added only if it lies inside the map and is not already in the set. So cells
        /// outside the map never appear, and a cell reached by two octants or two wedges keeps the
        /// distance of its first visit. The recorded distance is the scan's step count along its
        /// axis, not a Euclidean distance.
        /// </summary>
        private void SetAsVisible(DungeonMap dungeon, Point location, int distance)
        {
            // visible = within bounds of dungeon and not already visible
            if (dungeon.Bounds.Contains(location) &&
               !visibleLocations.Contains(location))
                visibleLocations.Add(new VisibleLocation(){Location = location, DistanceFromOrigin = distance});
        }

        /// <summary>
        /// Cells outside the map block sight, so scans treat the map edge as a wall and read the
        /// dungeon indexer only for cells inside the bounds.
        /// </summary>
        private static bool LosIsBlocked(DungeonMap dungeon, Point location)
        {
            if (!dungeon.Bounds.Contains(location)) return true;
            return dungeon[location].IsObstacle;
        }

        /// <summary>
        /// Cell coordinates name a cell's top-left corner. Adding half a cell gives its centre, and
        /// every slope in the scans is measured from there.
        /// </summary>
        private static PointF GetCenterCoordinate(PointF location)
        {
            return PointF.Add(location, new SizeF(0.5f, 0.5f));
        }

        /// <summary>
        /// Rise over run (dy/dx) of the line between two points. A zero run, meaning a vertical
        /// line, yields 0 instead of an infinite value.
        /// </summary>
        private static float Slope(PointF source, PointF destination)
        {
            var run = source.X - destination.X;
            var rise = source.Y - destination.Y;

            return (run == 0) ? 0 : rise / run;
        }

        /// <summary>
        /// Run over rise (dx/dy), which the north and south octants need because they step across
        /// columns within each row. A zero slope yields 0 instead of dividing by zero.
        /// </summary>
        private static float InverseSlope(PointF source, PointF destination)
        {
            var slope = Slope(source, destination);
            return (slope == 0) ? 0 : 1f / slope;
        }
    }
}
