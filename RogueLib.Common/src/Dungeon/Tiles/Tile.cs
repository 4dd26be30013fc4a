using System.Drawing;

namespace RogueLib.Common.Dungeon.Tiles
{
    /// <summary>
    /// One cell of a DungeonMap.
    /// </summary>
    public abstract class Tile
    {
        /// <summary>
        /// Whether the tile blocks both sight and movement.
        /// </summary>
        public abstract bool IsObstacle { get; }

        /// <summary>
        /// Called when something walks into the tile at the given location; returns whether it
        /// may enter. Open tiles let it in and obstacles stop it.
        /// </summary>
        public virtual bool HandleBump(DungeonMap dungeon, Point location)
        {
            return !IsObstacle;
        }
    }
}
