// A stand-in for SDL.NET's keyboard input, written from the keys that the game shell and the
// lighting demo handle; the values are SDL's own key symbols, from Tao.Sdl.
using System;
using Tao.Sdl;

namespace SdlDotNet.Input
{
    public enum Key
    {
        Escape = Sdl.SDLK_ESCAPE,
        Space = Sdl.SDLK_SPACE,
        Keypad1 = Sdl.SDLK_KP1,
        Keypad2 = Sdl.SDLK_KP2,
        Keypad3 = Sdl.SDLK_KP3,
        Keypad4 = Sdl.SDLK_KP4,
        Keypad5 = Sdl.SDLK_KP5,
        Keypad6 = Sdl.SDLK_KP6,
        Keypad7 = Sdl.SDLK_KP7,
        Keypad8 = Sdl.SDLK_KP8,
        Keypad9 = Sdl.SDLK_KP9,
        KeypadPeriod = Sdl.SDLK_KP_PERIOD,
        KeypadDivide = Sdl.SDLK_KP_DIVIDE,
        KeypadMultiply = Sdl.SDLK_KP_MULTIPLY,
        KeypadMinus = Sdl.SDLK_KP_MINUS,
        KeypadPlus = Sdl.SDLK_KP_PLUS,
        KeypadEnter = Sdl.SDLK_KP_ENTER,
        KeypadEquals = Sdl.SDLK_KP_EQUALS,
        UpArrow = Sdl.SDLK_UP,
        DownArrow = Sdl.SDLK_DOWN,
        RightArrow = Sdl.SDLK_RIGHT,
        LeftArrow = Sdl.SDLK_LEFT,
        Insert = Sdl.SDLK_INSERT,
        Home = Sdl.SDLK_HOME,
        End = Sdl.SDLK_END,
        PageUp = Sdl.SDLK_PAGEUP,
        PageDown = Sdl.SDLK_PAGEDOWN
    }

    public class KeyboardEventArgs : EventArgs
    {
        public KeyboardEventArgs(Key key)
        {
            Key = key;
        }

        public Key Key { get; private set; }
    }
}
