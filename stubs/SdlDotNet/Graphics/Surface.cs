// A stand-in for SDL.NET's surfaces, written from what the lighting demo calls; Tao.Sdl and
// SDL_image do the loading, filling and blitting.
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Tao.Sdl;

namespace SdlDotNet.Graphics
{
    public class Surface
    {
        private readonly IntPtr handle;
        private byte alpha;
        private bool alphaBlending;
        private bool transparent;
        private Color transparentColor;

        internal Surface(IntPtr handle)
        {
            this.handle = handle;
        }

        /// <summary>
        /// Loads an image file, such as a PNG.
        /// </summary>
        public Surface(string fileName)
            : this(SdlImage.IMG_Load(fileName))
        {
            if (handle == IntPtr.Zero) throw new FileNotFoundException(Video.GetError(), fileName);
        }

        /// <summary>
        /// How opaque the surface is when it is blitted with AlphaBlending on, from 0 to 255.
        /// </summary>
        public byte Alpha
        {
            get { return alpha; }
            set
            {
                alpha = value;
                Sdl.SDL_SetAlpha(handle, alphaBlending ? Sdl.SDL_SRCALPHA : 0, alpha);
            }
        }

        public bool AlphaBlending
        {
            get { return alphaBlending; }
            set
            {
                alphaBlending = value;
                Sdl.SDL_SetAlpha(handle, alphaBlending ? Sdl.SDL_SRCALPHA : 0, alpha);
            }
        }

        /// <summary>
        /// Whether the pixels of TransparentColor are left out when the surface is blitted.
        /// </summary>
        public bool Transparent
        {
            get { return transparent; }
            set
            {
                transparent = value;
                Sdl.SDL_SetColorKey(handle, transparent ? Sdl.SDL_SRCCOLORKEY : 0, MapColour(transparentColor));
            }
        }

        public Color TransparentColor
        {
            get { return transparentColor; }
            set
            {
                transparentColor = value;
                Sdl.SDL_SetColorKey(handle, transparent ? Sdl.SDL_SRCCOLORKEY : 0, MapColour(transparentColor));
            }
        }

        public void Fill(Color colour)
        {
            // SDL_Surface starts with its flags, then the format pointer, then width and height;
            // Tao.Sdl's struct lays them out for 32-bit pointers, so they are read in place.
            var width = Marshal.ReadInt32(handle, 2 * IntPtr.Size);
            var height = Marshal.ReadInt32(handle, 2 * IntPtr.Size + 4);
            var whole = new Sdl.SDL_Rect(0, 0, (short)width, (short)height);
            Sdl.SDL_FillRect(handle, ref whole, MapColour(colour));
        }

        /// <summary>
        /// Copies the source rectangle of the given surface onto this one at the destination.
        /// </summary>
        public void Blit(Surface source, Rectangle destination, Rectangle sourceRectangle)
        {
            var from = ToSdlRect(sourceRectangle);
            var to = ToSdlRect(destination);
            Sdl.SDL_BlitSurface(source.handle, ref from, handle, ref to);
        }

        /// <summary>
        /// Shows what has been drawn on the screen surface.
        /// </summary>
        public void Update()
        {
            Sdl.SDL_Flip(handle);
        }

        private int MapColour(Color colour)
        {
            return Sdl.SDL_MapRGB(Marshal.ReadIntPtr(handle, IntPtr.Size), colour.R, colour.G, colour.B);
        }

        private static Sdl.SDL_Rect ToSdlRect(Rectangle rectangle)
        {
            return new Sdl.SDL_Rect((short)rectangle.X, (short)rectangle.Y, (short)rectangle.Width, (short)rectangle.Height);
        }
    }
}
