using System.Drawing;
using RogueLib.Common.Fov;

namespace RogueLib.Common.Lighting
{
    /// <summary>
    /// A light at a location. Without an attenuation function it lights its whole radius at full
    /// colour.
    /// </summary>
    public class LightSource
    {
        public Point Location { get; set; }

        public int Radius { get; set; }

        public Color Colour { get; set; }

        /// <summary>
        /// The shape of the lit area; Octagonal, the first value, unless set.
        /// </summary>
        public FovShapeType FovShape { get; set; }

        public AttenuationFunction Attenuation { get; set; }
    }
}
