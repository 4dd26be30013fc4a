using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

namespace RogueLib.RoomGeneration.Prefabs
{
    /// <summary>
    /// A room laid out in advance: one Row element a line of cells, '#' for wall and '.' for floor.
    /// </summary>
    public class DungeonPrefab
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlElement("Row")]
        public List<string> Rows { get; set; }

        public Size Size { get { return new Size(Rows[0].Length, Rows.Count); } }

        public bool IsWall(int x, int y)
        {
            return Rows[y][x] == '#';
        }
    }
}
