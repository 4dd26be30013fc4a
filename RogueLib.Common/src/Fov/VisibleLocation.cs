using System.Drawing;

namespace RogueLib.Common.Fov
{
    public class VisibleLocation
    {
        public Point Location { get; set; }

        /// <summary>
        /// The number of rows or columns between the location and the origin of the field of view.
        /// </summary>
        public int DistanceFromOrigin { get; set; }
    }
}
