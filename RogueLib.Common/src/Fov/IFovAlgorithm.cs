using System.Drawing;
using RogueLib.Common.Dungeon;

namespace RogueLib.Common.Fov
{
    public interface IFovAlgorithm
    {
        /// <summary>
        /// Calculates the field of view in the algorithm's own shape.
        /// </summary>
        FovResultset CalculateFov(DungeonMap dungeon, Point origin, int maxRadius);

        FovResultset CalculateFov(DungeonMap dungeon, Point origin, int maxRadius, FovShapeType shapeType);
    }
}
