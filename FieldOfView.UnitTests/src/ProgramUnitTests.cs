using System.Drawing;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RogueLib.Game;
using SdlDotNet.Core;
using Tao.Sdl;

namespace FieldOfView.UnitTests
{
    /// <summary>
    /// The programs as their Main methods start them, each in a window of the test's X display.
    /// </summary>
    [TestClass]
    public class ProgramUnitTests
    {
        /// <summary>
        /// The programs hang their handlers on SDL.NET's static events; a program that has ended
        /// must not draw into the next one's window.
        /// </summary>
        [TestCleanup]
        public void ClearEventHandlers()
        {
            foreach (var name in new[] { "KeyboardDown", "Tick", "Quit", "VideoResize" })
                typeof(Events).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// The window's caption. Tao.Sdl's SDL_WM_GetCaption hands back strings, which makes Mono
        /// free SDL's own copies, so the pointers are read here.
        /// </summary>
        private static string GetCaption()
        {
            IntPtr caption, icon;
            SDL_WM_GetCaption(out caption, out icon);
            return Marshal.PtrToStringAnsi(caption);
        }

        [DllImport("libSDL-1.2.so.0")]
        private static extern void SDL_WM_GetCaption(out IntPtr caption, out IntPtr icon);

        private static void QueueEvent(int type, int key)
        {
            var sdlEvent = new Sdl.SDL_Event { type = (byte)type };
            sdlEvent.key.type = (byte)type;
            sdlEvent.key.keysym.sym = key;
            Sdl.SDL_PushEvent(out sdlEvent);
        }

        /// <summary>
        /// Opens the game, moves, builds a new dungeon and draws a few frames, then closes the
        /// window.
        /// </summary>
        [TestMethod]
        [Timeout(60000)]
        public void TestGameShellStartsPlaysAndQuitsWhenClosed()
        {
            using (var shell = new Shell())
            {
                Assert.AreEqual("Game Shell", GetCaption());
                Assert.AreEqual(new Rectangle(16, 16, 16, 16), shell.GetDisplayRectangle(0, 0));

                var frames = 0;
                Events.Tick += (sender, e) =>
                {
                    if (++frames == 3) QueueEvent(Sdl.SDL_QUIT, 0);
                };
                QueueEvent(Sdl.SDL_KEYDOWN, Sdl.SDLK_UP);
                QueueEvent(Sdl.SDL_KEYDOWN, Sdl.SDLK_SPACE);

                shell.Run();

                Assert.AreEqual(3, frames);
            }
        }

        /// <summary>
        /// Opens the lighting demo on its fixed map, moves, swaps in a random dungeon, resizes the
        /// window and draws a few frames, then closes the window.
        /// </summary>
        [TestMethod]
        [Timeout(60000)]
        public void TestLightingDemoStartsPlaysAndQuitsWhenClosed()
        {
            var lightingTest = new LightingTest.LightingTest();
            Assert.AreEqual("Lighting Test", GetCaption());

            var frames = 0;
            Events.Tick += (sender, e) =>
            {
                if (++frames == 3) QueueEvent(Sdl.SDL_QUIT, 0);
            };
            QueueEvent(Sdl.SDL_KEYDOWN, Sdl.SDLK_LEFT);
            QueueEvent(Sdl.SDL_KEYDOWN, Sdl.SDLK_SPACE);
            var resize = new Sdl.SDL_Event { type = Sdl.SDL_VIDEORESIZE };
            resize.resize.type = Sdl.SDL_VIDEORESIZE;
            resize.resize.w = 800;
            resize.resize.h = 600;
            Sdl.SDL_PushEvent(out resize);

            lightingTest.Go();

            Assert.AreEqual(3, frames);
        }
    }
}
