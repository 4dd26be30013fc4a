using System.Collections.Generic;
using System.Drawing;
using RogueLib.Common.Dungeon.Tiles;

namespace RogueLib.Common.Dungeon
{
    /// <summary>
    /// A rectangular grid of tiles, addressed with x growing east and y growing south.
    /// </summary>
    public class DungeonMap
    {
        private readonly Tile[,] tiles;

        /// <summary>
        /// A new map is solid wall; generators and callers carve the open cells into it.
        /// </summary>
        public DungeonMap(int width, int height)
        {
            tiles = new Tile[width, height];
            for (var y = 0; y < height; y++)
            {
                for (var x = 0; x < width; x++)
                {
                    tiles[x, y] = new WallTile();
                }
            }
        }

        public int Width { get { return tiles.GetLength(0); } }

        public int Height { get { return tiles.GetLength(1); } }

        public Rectangle Bounds { get { return new Rectangle(0, 0, Width, Height); } }

        public Tile this[int x, int y]
        {
            get { return tiles[x, y]; }
            set { tiles[x, y] = value; }
        }

        public Tile this[Point location]
        {
            get { return tiles[location.X, location.Y]; }
            set { tiles[location.X, location.Y] = value; }
        }

        /// <summary>
        /// The cells whose tile does not block, open doors included, read afresh on every call so
        /// that a door opened since is in the list.
        /// </summary>
        public List<Point> WalkableLocations
        {
            get
            {
                var locations = new List<Point>();
                for (var y = 0; y < Height; y++)
                {
                    for (var x = 0; x < Width; x++)
                    {
                        if (!tiles[x, y].IsObstacle) locations.Add(new Point(x, y));
                    }
                }

                return locations;
            }
        }
    }
}
