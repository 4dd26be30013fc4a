using System.Drawing;

namespace RogueLib.Common.Dungeon.Tiles
{
    /// <summary>
    /// A closed door blocks sight and movement until something bumps into it.
    /// </summary>
    public class ClosedDoorTile : Tile
    {
        public override bool IsObstacle { get { return true; } }

        /// <summary>
        /// Opens the door in place; whoever bumped stays where it is and can walk in next time.
        /// </summary>
        public override bool HandleBump(DungeonMap dungeon, Point location)
        {
            dungeon[location] = new OpenDoorTile();
            return false;
        }
    }
}
