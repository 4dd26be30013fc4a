/*
 * Describes a texture atlas split into a grid of equal tiles, numbered row by row, and turns a
 * tile index into that tile's texture-coordinate rectangle in the 0–1 range. Equality compares all
 * five properties, while the hash uses Name alone.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;

namespace RogueLib.Common.OpenGl {
	/// <summary>
	/// Represents a tilemap file.
	/// </summary>
	[Serializable]
	public class TileMap : IEquatable<TileMap> {
		[XmlAttribute]
		public int HorizontalTileCount { get; set; }
		[XmlAttribute]
		public int VerticalTileCount { get; set; }
		/// <summary>
		/// Left out of XML, so a deserialized map holds zero here until a value is assigned.
		/// </summary>
		[XmlIgnore]
		public int GlTextureName { get; set; }
		[XmlAttribute]
		public string FileName { get; set; }
		[XmlAttribute]
		public string Name { get; set; }

		/// <summary>
		/// Example: with 4 tiles across and 2 down, index 5 gives x = 1 × 0.25, y = 1 × 0.5, width
		/// 0.25, height 0.5. A HorizontalTileCount of zero makes the integer % and / throw.
		/// </summary>
		public RectangleF GetTextureRectangle( int tileIndex ) {
			return new RectangleF(
				( tileIndex % this.HorizontalTileCount ) * ( 1.0f / this.HorizontalTileCount ),
				( tileIndex / this.HorizontalTileCount ) * ( 1.0f / this.VerticalTileCount ),
				( 1.0f / this.HorizontalTileCount ),
				( 1.0f / this.VerticalTileCount )
				);
		}

		bool IEquatable<TileMap>.Equals( TileMap other ) {
			if( this.HorizontalTileCount != other.HorizontalTileCount ) return false;
			if( this.VerticalTileCount != other.VerticalTileCount ) return false;
			if( this.GlTextureName != other.GlTextureName ) return false;
			if( this.FileName != other.FileName ) return false;
			return this.Name == other.Name;
		}

		public override bool Equals( object obj ) {
			var texture = obj as TileMap;
			// A null argument or one that is not a TileMap gives false.
			return texture != null && ((IEquatable<TileMap>)this).Equals( texture );
		}

		public override int GetHashCode() {
			// Maps that Equals reports equal share their Name, so it alone gives them one hash code.
			return this.Name == null ? 0 : this.Name.GetHashCode();
		}
	}
}
