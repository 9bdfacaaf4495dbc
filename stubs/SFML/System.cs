// Stand-in for SFML.Net's SFML.System, handing on to CSFML 2.5 (libcsfml-system.so.2.5).
using System;
using System.Runtime.InteropServices;

namespace SFML.System
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2f
    {
        public float X;
        public float Y;

        public Vector2f(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2f operator +(Vector2f a, Vector2f b) => new Vector2f(a.X + b.X, a.Y + b.Y);
        public static Vector2f operator -(Vector2f a, Vector2f b) => new Vector2f(a.X - b.X, a.Y - b.Y);
        public static Vector2f operator *(Vector2f v, float x) => new Vector2f(v.X * x, v.Y * x);
        public static Vector2f operator /(Vector2f v, float x) => new Vector2f(v.X / x, v.Y / x);
        public static explicit operator Vector2i(Vector2f v) => new Vector2i((int)v.X, (int)v.Y);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2i
    {
        public int X;
        public int Y;

        public Vector2i(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static Vector2i operator +(Vector2i a, Vector2i b) => new Vector2i(a.X + b.X, a.Y + b.Y);
        public static Vector2i operator /(Vector2i v, int x) => new Vector2i(v.X / x, v.Y / x);
    }

    /// <summary>
    /// Vector2u has no constructor in this stub, unlike SFML.Net's Vector2u(uint, uint), so values
    /// are built with object initializers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2u
    {
        public uint X;
        public uint Y;

        public static explicit operator Vector2f(Vector2u v) => new Vector2f(v.X, v.Y);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Vector3f
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3f(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Time
    {
        private long microseconds;

        public float AsSeconds() => sfTime_asSeconds(this);
        public int AsMilliseconds() => sfTime_asMilliseconds(this);

        [DllImport(Clock.Library)] private static extern float sfTime_asSeconds(Time time);
        [DllImport(Clock.Library)] private static extern int sfTime_asMilliseconds(Time time);
    }

    public class Clock
    {
        internal const string Library = "libcsfml-system.so.2.5";
        private readonly IntPtr handle = sfClock_create();

        public Time ElapsedTime => sfClock_getElapsedTime(handle);

        /// <summary>Starts counting from zero again and gives the time counted until now.</summary>
        public Time Restart() => sfClock_restart(handle);

        ~Clock() => sfClock_destroy(handle);

        [DllImport(Library)] private static extern IntPtr sfClock_create();
        [DllImport(Library)] private static extern void sfClock_destroy(IntPtr clock);
        [DllImport(Library)] private static extern Time sfClock_getElapsedTime(IntPtr clock);
        [DllImport(Library)] private static extern Time sfClock_restart(IntPtr clock);
    }
}
