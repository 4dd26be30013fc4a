using System.Drawing;
using RogueLib.CorridorGeneration.HuntAndKill;
using RogueLib.RoomGeneration.Prefabs;

namespace RogueLib.Common.Dungeon.Generation
{
    /// <summary>
    /// Builds a dungeon: a solid map of a size between MinSize and MaxSize, into which corridors,
    /// then rooms, then doors are carved. The outer ring of the map stays wall.
    /// </summary>
    public class DungeonGenerator
    {
        public Size MinSize { get; set; }

        public Size MaxSize { get; set; }

        public CorridorGenerator CorridorGenerator { get; set; }

        public PrefabRoomGenerator RoomGenerator { get; set; }

        public DefaultDoorGenerator DoorGenerator { get; set; }

        public DungeonMap Generate()
        {
            var dungeon = new DungeonMap(
                MinSize.Width + Rng.Next(MaxSize.Width - MinSize.Width + 1),
                MinSize.Height + Rng.Next(MaxSize.Height - MinSize.Height + 1));

            CorridorGenerator.Generate(dungeon);
            var rooms = RoomGenerator.Generate(dungeon);
            DoorGenerator.Generate(dungeon, rooms);

            return dungeon;
        }
    }
}
