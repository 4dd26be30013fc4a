using System.Drawing;

namespace RogueLib.Common.Directions
{
    /// <summary>
    /// One of the eight compass directions on a map whose y grows southward.
    /// </summary>
    public sealed class Direction
    {
        public static readonly Direction North = new Direction(0, -1);
        public static readonly Direction Northeast = new Direction(1, -1);
        public static readonly Direction East = new Direction(1, 0);
        public static readonly Direction Southeast = new Direction(1, 1);
        public static readonly Direction South = new Direction(0, 1);
        public static readonly Direction Southwest = new Direction(-1, 1);
        public static readonly Direction West = new Direction(-1, 0);
        public static readonly Direction Northwest = new Direction(-1, -1);

        private readonly Size offset;

        private Direction(int x, int y)
        {
            offset = new Size(x, y);
        }

        /// <summary>
        /// Gives the neighbouring cell of the location in this direction.
        /// </summary>
        public Point ApplyTransform(Point location)
        {
            return location + offset;
        }
    }
}
