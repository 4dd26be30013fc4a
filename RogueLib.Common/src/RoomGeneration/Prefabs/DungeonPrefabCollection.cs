using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using RogueLib.Common;

namespace RogueLib.RoomGeneration.Prefabs
{
    /// <summary>
    /// The prefabs that a PrefabRoomGenerator picks from.
    /// </summary>
    [XmlRoot("DungeonPrefabCollection")]
    public class DungeonPrefabCollection : List<DungeonPrefab>
    {
        /// <summary>
        /// Loads the prefabs from an XML file.
        /// </summary>
        public static DungeonPrefabCollection LoadFromFile(string fileName)
        {
            using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            using (var sr = new StreamReader(fs))
            {
                return SerializationHelper.FromXml<DungeonPrefabCollection>(sr.ReadToEnd());
            }
        }
    }
}
