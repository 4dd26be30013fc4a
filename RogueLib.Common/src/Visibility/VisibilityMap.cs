using System.Drawing;
using RogueLib.Common.Dungeon;
using RogueLib.Common.Fov;
using RogueLib.Common.Lighting;

namespace RogueLib.Common.Visibility
{
    /// <summary>
    /// Which cells of a dungeon a viewer sees now and which it has seen before.
    /// </summary>
    public class VisibilityMap
    {
        private readonly VisibilityCell[,] cells;
        private readonly IFovAlgorithm fovAlgorithm;

        public VisibilityMap(int width, int height, IFovAlgorithm fovAlgorithm)
        {
            this.fovAlgorithm = fovAlgorithm;
            cells = new VisibilityCell[width, height];
            for (var y = 0; y < height; y++)
            {
                for (var x = 0; x < width; x++)
                {
                    cells[x, y] = new VisibilityCell();
                }
            }
        }

        public VisibilityCell this[int x, int y]
        {
            get { return cells[x, y]; }
        }

        public VisibilityCell this[Point location]
        {
            get { return cells[location.X, location.Y]; }
        }

        /// <summary>
        /// A cell is visible when it lies in the field of view from the location, in the
        /// algorithm's own shape, and some light falls on it. A cell once visible stays seen.
        /// </summary>
        public void UpdateVisibilityMap(DungeonMap dungeon, LightMap lightMap, Point location, int radius)
        {
            foreach (var cell in cells)
            {
                cell.IsVisible = false;
            }

            foreach (var visible in fovAlgorithm.CalculateFov(dungeon, location, radius))
            {
                var colour = lightMap[visible.Location].Colour;
                if (colour.R + colour.G + colour.B > 0)
                {
                    this[visible.Location].IsVisible = true;
                    this[visible.Location].WasSeen = true;
                }
            }
        }
    }
}
