// Stand-in for SFML.Net's SFML.Audio, handing on to CSFML 2.5 (libcsfml-audio.so.2.5).
using System;
using System.Runtime.InteropServices;
using SFML.System;

namespace SFML.Audio
{
    internal static class Native
    {
        public const string Library = "libcsfml-audio.so.2.5";

        /// <summary>
        /// A file that fails to load throws ArgumentException in this stub, where SFML.Net throws
        /// LoadingFailedException.
        /// </summary>
        public static IntPtr Loaded(IntPtr handle, string filename) =>
            handle != IntPtr.Zero ? handle : throw new ArgumentException("Failed to load sound " + filename);
    }

    /// <summary>Music streamed from its file while it plays.</summary>
    public class Music
    {
        private readonly IntPtr handle;

        public Music(string filename)
        {
            handle = Native.Loaded(sfMusic_createFromFile(filename), filename);
            // CSFML streams the music on a thread of its own, which must end before the audio
            // device closes when the program ends.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => sfMusic_destroy(handle);
        }

        /// <summary>
        /// Loop and Volume can only be set in this stub; SFML.Net's Music also lets them be read.
        /// </summary>
        public bool Loop
        {
            set => sfMusic_setLoop(handle, value);
        }

        public float Volume
        {
            set => sfMusic_setVolume(handle, value);
        }

        public void Play() => sfMusic_play(handle);

        [DllImport(Native.Library)] private static extern IntPtr sfMusic_createFromFile([MarshalAs(UnmanagedType.LPUTF8Str)] string filename);
        [DllImport(Native.Library)] private static extern void sfMusic_destroy(IntPtr music);
        [DllImport(Native.Library)] private static extern void sfMusic_setLoop(IntPtr music, bool loop);
        [DllImport(Native.Library)] private static extern void sfMusic_setVolume(IntPtr music, float volume);
        [DllImport(Native.Library)] private static extern void sfMusic_play(IntPtr music);
    }

    /// <summary>A sound loaded whole into memory.</summary>
    public class SoundBuffer
    {
        internal readonly IntPtr Handle;

        public SoundBuffer(string filename)
        {
            Handle = Native.Loaded(sfSoundBuffer_createFromFile(filename), filename);
        }

        [DllImport(Native.Library)] private static extern IntPtr sfSoundBuffer_createFromFile([MarshalAs(UnmanagedType.LPUTF8Str)] string filename);
    }

    /// <summary>Plays a SoundBuffer.</summary>
    public class Sound
    {
        private readonly IntPtr handle = sfSound_create();

        public Sound(SoundBuffer buffer)
        {
            sfSound_setBuffer(handle, buffer.Handle);
        }

        public Vector3f Position
        {
            set => sfSound_setPosition(handle, value);
        }

        public float Volume
        {
            set => sfSound_setVolume(handle, value);
        }

        public void Play() => sfSound_play(handle);

        [DllImport(Native.Library)] private static extern IntPtr sfSound_create();
        [DllImport(Native.Library)] private static extern void sfSound_setBuffer(IntPtr sound, IntPtr buffer);
        [DllImport(Native.Library)] private static extern void sfSound_setPosition(IntPtr sound, Vector3f position);
        [DllImport(Native.Library)] private static extern void sfSound_setVolume(IntPtr sound, float volume);
        [DllImport(Native.Library)] private static extern void sfSound_play(IntPtr sound);
    }
}
