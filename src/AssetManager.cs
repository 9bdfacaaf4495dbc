/*
 * Caches textures, sound buffers, music and fonts by name in one shared, eagerly created instance.
 * Each Load method creates the SFML object only when the name is new, so the first file loaded
 * under a name wins and later files given for that name are ignored. The Get methods index the
 * dictionary directly, so a name that was never loaded throws KeyNotFoundException.
 */
using System.Collections.Generic;
using SFML.Audio;
using SFML.Graphics;

public class AssetManager
{
    private static readonly AssetManager instance = new AssetManager();
    private Dictionary<string, Texture> textures;
    private Dictionary<string, SoundBuffer> soundBuffers;
    private Dictionary<string, Music> music;
    private Dictionary<string, Font> fonts;

    private AssetManager()
    {
        textures = new Dictionary<string, Texture>();
        soundBuffers = new Dictionary<string, SoundBuffer>();
        music = new Dictionary<string, Music>();
        fonts = new Dictionary<string, Font>();
    }

    public static AssetManager Instance
    {
        get { return instance; }
    }

    public void LoadTexture(string name, string fileName)
    {
        if (!textures.ContainsKey(name))
        {
            // If the SFML constructor throws, Add is never reached and the name stays free for
            // another attempt.
            Texture texture = new Texture(fileName);
            textures.Add(name, texture);
        }
    }

    public void LoadSoundBuffer(string name, string fileName)
    {
        if (!soundBuffers.ContainsKey(name))
        {
            SoundBuffer soundBuffer = new SoundBuffer(fileName);
            soundBuffers.Add(name, soundBuffer);
        }
    }

    public void LoadMusic(string name, string fileName)
    {
        if (!music.ContainsKey(name))
        {
            // Inside this block the local shadows the field, so the next line needs this.music to
            // reach the dictionary.
            Music music = new Music(fileName);
            this.music.Add(name, music);
        }
    }

    public void LoadFont(string name, string fileName)
    {
        if (!fonts.ContainsKey(name))
        {
            Font font = new Font(fileName);
            fonts.Add(name, font);
        }
    }

    public Texture GetTexture(string name)
    {
        return textures[name];
    }

    public SoundBuffer GetSoundBuffer(string name)
    {
        return soundBuffers[name];
    }

    public Music GetMusic(string name)
    {
        return music[name];
    }

    public Font GetFont(string name)
    {
        return fonts[name];
    }
}
