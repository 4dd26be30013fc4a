// A stand-in for SDL.NET's event loop, written from what the game shell and the lighting demo
// call; Tao.Sdl polls SDL's events.
using System;
using SdlDotNet.Graphics;
using SdlDotNet.Input;
using Tao.Sdl;

namespace SdlDotNet.Core
{
    public class TickEventArgs : EventArgs
    {
    }

    public class QuitEventArgs : EventArgs
    {
    }

    public static class Events
    {
        private static bool quitRequested;

        public static event EventHandler<KeyboardEventArgs> KeyboardDown;

        public static event EventHandler<TickEventArgs> Tick;

        public static event EventHandler<QuitEventArgs> Quit;

        public static event EventHandler<VideoResizeEventArgs> VideoResize;

        /// <summary>
        /// How many times a second Run raises Tick.
        /// </summary>
        public static int Fps { get; set; } = 60;

        /// <summary>
        /// Raises KeyboardDown for key presses, Quit when the window is closed and VideoResize when
        /// it is resized, then Tick, once a frame, until QuitApplication is called.
        /// </summary>
        public static void Run()
        {
            quitRequested = false;
            while (!quitRequested)
            {
                var frameStart = Sdl.SDL_GetTicks();
                Sdl.SDL_Event sdlEvent;
                while (!quitRequested && Sdl.SDL_PollEvent(out sdlEvent) != 0)
                {
                    if (sdlEvent.type == Sdl.SDL_KEYDOWN && KeyboardDown != null)
                        KeyboardDown(null, new KeyboardEventArgs((Key)sdlEvent.key.keysym.sym));
                    else if (sdlEvent.type == Sdl.SDL_QUIT && Quit != null)
                        Quit(null, new QuitEventArgs());
                    else if (sdlEvent.type == Sdl.SDL_VIDEORESIZE && VideoResize != null)
                        VideoResize(null, new VideoResizeEventArgs(sdlEvent.resize.w, sdlEvent.resize.h));
                }

                if (quitRequested) return;
                if (Tick != null) Tick(null, new TickEventArgs());

                var wait = 1000 / Fps - (Sdl.SDL_GetTicks() - frameStart);
                if (wait > 0) Sdl.SDL_Delay(wait);
            }
        }

        /// <summary>
        /// Makes Run return once the event or frame at hand is done.
        /// </summary>
        public static void QuitApplication()
        {
            quitRequested = true;
        }
    }
}
