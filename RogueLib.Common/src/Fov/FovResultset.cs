using System.Collections.Generic;
using System.Drawing;

namespace RogueLib.Common.Fov
{
    /// <summary>
    /// The locations that a field of view calculation found visible.
    /// </summary>
    public class FovResultset : List<VisibleLocation>
    {
        public bool Contains(Point location)
        {
            return Exists(visible => visible.Location == location);
        }
    }
}
