// Stand-in for SFML.Net's SFML.Window, handing on to CSFML 2.5 (libcsfml-window.so.2.5); its
// Joystick is a plain stand-in pad, since these machines have none.
using System;
using System.Runtime.InteropServices;

namespace SFML.Window
{
    [StructLayout(LayoutKind.Sequential)]
    public struct VideoMode
    {
        public uint Width;
        public uint Height;
        public uint BitsPerPixel;

        public VideoMode(uint width, uint height)
        {
            Width = width;
            Height = height;
            BitsPerPixel = 32;
        }
    }

    /// <summary>
    /// CSFML's sfEvent union: the type, then at most five 4-byte fields (sfKeyEvent is the largest,
    /// 24 bytes). Key events hold the key code in A; size events the width in A, the height in B.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct Event
    {
        public int Type;
        public int A, B, C, D, E;
    }

    public class KeyEventArgs : EventArgs
    {
        public Keyboard.Key Code;

        public KeyEventArgs(Keyboard.Key code)
        {
            Code = code;
        }
    }

    public class SizeEventArgs : EventArgs
    {
        public uint Width;
        public uint Height;

        public SizeEventArgs(uint width, uint height)
        {
            Width = width;
            Height = height;
        }
    }

    /// <summary>
    /// Raises the window's events from the events that PollEvent takes off the system's queue.
    /// </summary>
    public abstract class Window
    {
        private const int Closed_Event = 0, Resized_Event = 1, KeyPressed_Event = 5, KeyReleased_Event = 6;

        public event EventHandler Closed;
        public event EventHandler<SizeEventArgs> Resized;
        public event EventHandler<KeyEventArgs> KeyPressed;
        public event EventHandler<KeyEventArgs> KeyReleased;

        internal abstract bool PollEvent(out Event e);

        public void DispatchEvents()
        {
            while (PollEvent(out Event e))
            {
                switch (e.Type)
                {
                    case Closed_Event:
                        Closed?.Invoke(this, EventArgs.Empty);
                        break;
                    case Resized_Event:
                        Resized?.Invoke(this, new SizeEventArgs((uint)e.A, (uint)e.B));
                        break;
                    case KeyPressed_Event:
                        KeyPressed?.Invoke(this, new KeyEventArgs((Keyboard.Key)e.A));
                        break;
                    case KeyReleased_Event:
                        KeyReleased?.Invoke(this, new KeyEventArgs((Keyboard.Key)e.A));
                        break;
                }
            }
        }
    }

    public static class Keyboard
    {
        /// <summary>CSFML's sfKeyCode list, with its values.</summary>
        public enum Key
        {
            Unknown = -1,
            A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
            Num0, Num1, Num2, Num3, Num4, Num5, Num6, Num7, Num8, Num9,
            Escape, LControl, LShift, LAlt, LSystem, RControl, RShift, RAlt, RSystem, Menu,
            LBracket, RBracket, Semicolon, Comma, Period, Quote, Slash, Backslash, Tilde, Equal, Hyphen,
            Space, Enter, Backspace, Tab, PageUp, PageDown, End, Home, Insert, Delete,
            Add, Subtract, Multiply, Divide, Left, Right, Up, Down,
            Numpad0, Numpad1, Numpad2, Numpad3, Numpad4, Numpad5, Numpad6, Numpad7, Numpad8, Numpad9,
            F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15, Pause
        }

        /// <summary>Reads the key's state straight from the keyboard, whichever window has focus.</summary>
        public static bool IsKeyPressed(Key key) => sfKeyboard_isKeyPressed(key);

        [DllImport("libcsfml-window.so.2.5")] private static extern bool sfKeyboard_isKeyPressed(Key key);
    }

    /// <summary>
    /// Stand-in pad: pad 0 is not connected, and every button and axis is at rest, unless a test
    /// connects it and sets them with Connect, SetButton and SetAxis.
    /// </summary>
    public static class Joystick
    {
        public const uint ButtonCount = 32;

        public enum Axis { X, Y, Z, R, U, V, PovX, PovY }

        private static bool connected;
        private static readonly bool[] buttons = new bool[ButtonCount];
        private static readonly float[] axes = new float[8];

        public static void Update()
        {
        }

        public static bool IsConnected(uint joystick) => joystick == 0 && connected;

        public static bool IsButtonPressed(uint joystick, uint button) => IsConnected(joystick) && buttons[button];

        public static float GetAxisPosition(uint joystick, Axis axis) => IsConnected(joystick) ? axes[(int)axis] : 0;

        /// <summary>Plugs pad 0 in or out, with every button and axis at rest.</summary>
        public static void Connect(bool isConnected)
        {
            connected = isConnected;
            Array.Clear(buttons);
            Array.Clear(axes);
        }

        public static void SetButton(uint button, bool pressed) => buttons[button] = pressed;

        public static void SetAxis(Axis axis, float position) => axes[(int)axis] = position;
    }
}
