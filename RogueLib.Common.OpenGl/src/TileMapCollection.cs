using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Tao.DevIl;
using Tao.OpenGl;

namespace RogueLib.Common.OpenGl {
	/// <summary>
	/// Manages a list of texture maps.
	/// </summary>
	public class TileMapCollection : KeyedCollection<string, TileMap>, IXmlSerializable, IDisposable {

		protected int[] textureNames;

		private bool isDisposed;

		protected override string GetKeyForItem( TileMap item ) {
			return item.Name;
		}

		/// <summary>
		/// Loads texture maps from the file.
		/// </summary>
		public static TileMapCollection LoadFromFile( string fileName ) {
			using( var fs = new FileStream( fileName, FileMode.Open, FileAccess.Read ) )
			using( var sr = new StreamReader( fs ) ) {
				return SerializationHelper.FromXml<TileMapCollection>( sr.ReadToEnd() );
			}
		}

		/// <summary>
		/// Loads textures from the associated file names.
		/// </summary>
		public void LoadTextures( string texturePath ) {
			Il.ilInit();
			// One texture name is reserved per sheet, in enumeration order, so index must advance
			// even when an image fails to load; a failed sheet keeps GlTextureName at its default.
			this.textureNames = new int[this.Count];
			int index = 0;
			Gl.glGenTextures( this.Count, this.textureNames );
			foreach( var item in this ) {
				int image;
				Il.ilGenImages( 1, out image );
				Il.ilBindImage( image );
				if( Il.ilLoadImage( Path.Combine( texturePath, item.FileName ) ) ) {
					// Converting to RGBA bytes makes the data match the GL_RGBA and
					// GL_UNSIGNED_BYTE format passed to glTexImage2D.
					Il.ilConvertImage( Il.IL_RGBA, Il.IL_UNSIGNED_BYTE );
					Gl.glBindTexture( Gl.GL_TEXTURE_2D, this.textureNames[index] );
					Gl.glTexImage2D( Gl.GL_TEXTURE_2D, 0, Gl.GL_RGBA, Il.ilGetInteger( Il.IL_IMAGE_WIDTH ), Il.ilGetInteger( Il.IL_IMAGE_HEIGHT ), 0, Gl.GL_RGBA, Gl.GL_UNSIGNED_BYTE, Il.ilGetData() );
					Gl.glTexParameteri( Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR );
					Gl.glTexParameteri( Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR );
					Gl.glTexParameterf( Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_S, Gl.GL_REPEAT );
					Gl.glTexParameterf( Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_T, Gl.GL_REPEAT );
					item.GlTextureName = this.textureNames[index];
				}
				// The DevIL image is deleted whether or not it loaded; the pixel data of a loaded one
				// has already been copied into the bound texture by glTexImage2D.
				Il.ilDeleteImages( 1, ref image );
				++index;
			}
		}

		XmlSchema IXmlSerializable.GetSchema() {
			return null;
		}

		void IXmlSerializable.ReadXml( XmlReader reader ) {
			// Steps past the collection's start element; each TileMap element is then read until
			// the closing element of the collection is reached. An empty element has no closing
			// element and holds no tile maps.
			var isEmpty = reader.IsEmptyElement;
			reader.Read();
			if( isEmpty ) return;
			var serializer = new XmlSerializer( typeof( TileMap ) );
			// Add throws on a duplicate Name, since Name is the collection key.
			while( reader.NodeType != XmlNodeType.EndElement )
				this.Add( (TileMap)serializer.Deserialize( reader ) );
		}

		void IXmlSerializable.WriteXml( XmlWriter writer ) {
			var serializer = new XmlSerializer( typeof( TileMap ) );
			var namespaces = new XmlSerializerNamespaces();
			// An empty prefix mapped to an empty namespace keeps the default namespace
			// declarations off each written TileMap element.
			namespaces.Add( String.Empty, String.Empty );
			foreach( var texture in this )
				serializer.Serialize( writer, texture, namespaces );
		}

		public void Dispose() {
			this.Dispose( true );
			GC.SuppressFinalize( this );
		}

		~TileMapCollection() {
			this.Dispose( false );
		}

		protected virtual void Dispose( bool disposeManagedResources ) {
			if( !this.isDisposed ) {
				// Textures are deleted only on explicit Dispose, because the finalizer may not run
				// on the thread holding the GL context.
				if( disposeManagedResources && this.textureNames != null ) {
					Gl.glDeleteTextures( this.textureNames.Length, this.textureNames );
				}
				this.isDisposed = true;
			}
		}
	}
}
