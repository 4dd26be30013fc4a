using System.Drawing;

namespace RogueLib.Common.Lighting
{
    /// <summary>
    /// The light that falls on one cell of a LightMap.
    /// </summary>
    public class LightCell
    {
        public Color Colour { get; set; }
    }
}
