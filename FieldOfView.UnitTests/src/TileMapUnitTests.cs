/*
 * Reads the shipped tile-map file and checks lookup by name and texture rectangles. It then writes
 * the collection with XmlSerializer and reads it back, checking that nothing changes. Finally it
 * loads textures after opening a small SDL window, where a sheet whose image file is absent keeps
 * texture name 0.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RogueLib.Common;
using RogueLib.Common.OpenGl;
using SdlDotNet.Graphics;

namespace FieldOfView.UnitTests
{
    /// <summary>
    /// The game's own tile-map file, read, written back and loaded into OpenGL textures.
    /// </summary>
    [TestClass]
    public class TileMapUnitTests
    {
        [TestMethod]
        public void TestTileMapsAreReadLookedUpAndWrittenBack()
        {
            var tileMaps = TileMapCollection.LoadFromFile(Path.Combine("config", "tilemaps.xml"));

            Assert.AreEqual(3, tileMaps.Count);
            // On a 9x2 sheet, tile 10 is column 10 % 9 = 1 and row 10 / 9 = 1. Each tile is 1/9
            // wide and 1/2 high, which gives (1/9, 0.5, 1/9, 0.5).
            Assert.AreEqual(new RectangleF(1f / 9, 0.5f, 1f / 9, 0.5f), tileMaps["Dungeon"].GetTextureRectangle(10));
            Assert.AreEqual("dg_humans16.png", tileMaps["Humans"].FileName);

            var xml = new StringWriter();
            new XmlSerializer(typeof(TileMapCollection)).Serialize(xml, tileMaps);
            var readBack = SerializationHelper.FromXml<TileMapCollection>(xml.ToString());

            Assert.AreEqual(tileMaps.Count, readBack.Count);
            foreach (var tileMap in tileMaps) Assert.AreEqual(tileMap, readBack[tileMap.Name]);
            // Set equality relies on TileMap's own equality and hashing.
            Assert.IsTrue(new HashSet<TileMap>(tileMaps).SetEquals(readBack));
            // An empty collection element reads as zero maps.
            Assert.AreEqual(0, SerializationHelper.FromXml<TileMapCollection>("<TileMapCollection />").Count);
        }

        [TestMethod]
        public void TestLoadTexturesGivesEachSheetATextureAndSkipsMissingFiles()
        {
            Video.SetVideoMode(64, 64, false, true, false);
            var tileMaps = SerializationHelper.FromXml<TileMapCollection>(
                "<TileMapCollection><TileMap HorizontalTileCount='9' VerticalTileCount='2' FileName='dg_dungeon16.png' Name='Dungeon' />" +
                "<TileMap HorizontalTileCount='1' VerticalTileCount='1' FileName='missing.png' Name='Missing' /></TileMapCollection>");

            using (tileMaps)
            {
                tileMaps.LoadTextures("textures");

                Assert.AreNotEqual(0, tileMaps["Dungeon"].GlTextureName);
                // The sheet present in the textures folder gets a nonzero name, and the missing
                // file keeps 0.
                Assert.AreEqual(0, tileMaps["Missing"].GlTextureName);
            }
        }
    }
}
