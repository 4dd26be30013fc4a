namespace RogueLib.Common.Fov
{
    /// <summary>
    /// How the edge of a field of view is cut: octagonal (the default), circular, or the full
    /// square of the radius.
    /// </summary>
    public enum FovShapeType
    {
        Octagonal,
        Circular,
        Square
    }
}
