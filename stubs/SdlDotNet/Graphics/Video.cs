// A stand-in for SDL.NET's video, written from what the game shell and the lighting demo call;
// Tao.Sdl opens the window.
using System;
using System.Runtime.InteropServices;
using Tao.Sdl;

namespace SdlDotNet.Graphics
{
    public class VideoResizeEventArgs : EventArgs
    {
        public VideoResizeEventArgs(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }

    public static class Video
    {
        private static string windowCaption;

        /// <summary>
        /// No icon ships with the programs, so the window keeps SDL's own.
        /// </summary>
        public static void WindowIcon()
        {
        }

        /// <summary>
        /// The caption is kept until a window is open to show it.
        /// </summary>
        public static string WindowCaption
        {
            get { return windowCaption; }
            set
            {
                windowCaption = value;
                if (Sdl.SDL_WasInit(Sdl.SDL_INIT_VIDEO) != 0) Sdl.SDL_WM_SetCaption(value, value);
            }
        }

        /// <summary>
        /// Opens a window drawn through SDL's own surfaces, and returns its screen surface.
        /// </summary>
        public static Surface SetVideoMode(int width, int height, bool resizable)
        {
            return new Surface(OpenWindow(width, height, resizable ? Sdl.SDL_RESIZABLE : 0));
        }

        public static void SetVideoMode(int width, int height, bool resizable, bool openGL, bool fullScreen)
        {
            var flags = (resizable ? Sdl.SDL_RESIZABLE : 0) | (openGL ? Sdl.SDL_OPENGL : 0) | (fullScreen ? Sdl.SDL_FULLSCREEN : 0);
            OpenWindow(width, height, flags);
        }

        public static void GLSwapBuffers()
        {
            Sdl.SDL_GL_SwapBuffers();
        }

        /// <summary>
        /// SDL's last error message. Tao.Sdl's own SDL_GetError hands back a string, which makes
        /// Mono free SDL's static buffer, so the text is copied from the pointer here.
        /// </summary>
        internal static string GetError()
        {
            return Marshal.PtrToStringAnsi(SDL_GetError());
        }

        [DllImport("libSDL-1.2.so.0")]
        private static extern IntPtr SDL_GetError();

        private static IntPtr OpenWindow(int width, int height, int flags)
        {
            if (Sdl.SDL_WasInit(Sdl.SDL_INIT_VIDEO) == 0 && Sdl.SDL_Init(Sdl.SDL_INIT_VIDEO) != 0)
                throw new InvalidOperationException(GetError());

            if ((flags & Sdl.SDL_OPENGL) != 0) Sdl.SDL_GL_SetAttribute(Sdl.SDL_GL_DOUBLEBUFFER, 1);
            var screen = Sdl.SDL_SetVideoMode(width, height, 0, flags);
            if (screen == IntPtr.Zero) throw new InvalidOperationException(GetError());
            if (windowCaption != null) Sdl.SDL_WM_SetCaption(windowCaption, windowCaption);

            return screen;
        }
    }
}
