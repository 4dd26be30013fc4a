namespace RogueLib.Common.Visibility
{
    /// <summary>
    /// What is known of one cell of a VisibilityMap: whether it is in sight now, and whether it
    /// ever was.
    /// </summary>
    public class VisibilityCell
    {
        public bool IsVisible { get; set; }

        public bool WasSeen { get; set; }
    }
}
