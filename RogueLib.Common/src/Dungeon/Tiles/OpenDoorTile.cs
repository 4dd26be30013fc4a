/*
 * Takes the place of a bumped closed door and lets sight and movement through.
 */
namespace RogueLib.Common.Dungeon.Tiles
{
    public class OpenDoorTile : Tile
    {
        public override bool IsObstacle { get { return false; } }
    }
}
