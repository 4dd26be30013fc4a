namespace RogueLib.Common.Lighting
{
    /// <summary>
    /// How a light fades: at distance d it shines with 1 / (Constant + Linear d + Quadratic d^2)
    /// of its colour, at most all of it.
    /// </summary>
    public class AttenuationFunction
    {
        public float Constant { get; set; }

        public float Linear { get; set; }

        public float Quadratic { get; set; }
    }
}
