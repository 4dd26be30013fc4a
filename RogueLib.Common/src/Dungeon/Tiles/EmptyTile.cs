namespace RogueLib.Common.Dungeon.Tiles
{
    /// <summary>
    /// Open floor.
    /// </summary>
    public class EmptyTile : Tile
    {
        public override bool IsObstacle { get { return false; } }
    }
}
