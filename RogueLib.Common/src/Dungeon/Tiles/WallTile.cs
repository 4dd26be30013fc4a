/*
 * Blocks sight and movement, so the default bump never lets anything enter.
 */
namespace RogueLib.Common.Dungeon.Tiles
{
    public class WallTile : Tile
    {
        public override bool IsObstacle { get { return true; } }
    }
}
