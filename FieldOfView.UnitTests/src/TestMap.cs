using System.Collections.Generic;
using System.Drawing;
using RogueLib.Common.Dungeon;
using RogueLib.Common.Dungeon.Tiles;

namespace FieldOfView.Tiles
{
    /// <summary>
    /// The tile labels the tests use. Wall and Void block; the others are open.
    /// </summary>
    public enum TileType
    {
        Wall,
        Void,
        Floor,
        Empty,
        FullWall,
        LargeObstruction
    }

    public static class TileBuilder
    {
        public static Tile BuildTile(TileType type)
        {
            if (type == TileType.Wall || type == TileType.Void) return new WallTile();
            return new EmptyTile();
        }
    }
}

namespace FieldOfView.Maps
{
    using FieldOfView.Tiles;

    /// <summary>
    /// A DungeonMap for the tests: blocking everywhere, or filled with one kind of tile.
    /// </summary>
    public class Map : DungeonMap
    {
        public Map(int width, int height) : base(width, height)
        {
        }

        public Map(int width, int height, TileType fill) : base(width, height)
        {
            foreach (var location in Locations) this[location] = TileBuilder.BuildTile(fill);
        }

        public IEnumerable<Point> Locations
        {
            get
            {
                for (var y = 0; y < Height; y++)
                    for (var x = 0; x < Width; x++)
                        yield return new Point(x, y);
            }
        }
    }
}
