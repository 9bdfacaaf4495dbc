/*
 * Plays emote animations from one "Emotes" sheet laid out as 3 columns by 8 rows, with one emote
 * per row. Initialize needs that texture already loaded in AssetManager. Update advances the named
 * animation and takes its current frame sprite, and Draw shrinks that sprite before drawing it.
 */
using System.Collections.Generic;
using SFML.Graphics;
using SFML.System;

public class Emote
{
    private const int TILING_Y = 8;
    private const int TILING_X = 3;
    internal Sprite sprite;

    private Dictionary<string, Animation> emotes;
    private float animationTime = 0.3f;
    private int[] animationFramesCount = { 3, 3, 3, 3, 3, 3, 3, 3 };

    public Emote()
    {
        emotes = new Dictionary<string, Animation>();
    }

    public static Emote Instance
    {
        // Each read builds a new, empty Emote, so Initialize has to be called on that same object
        // before Update.
        get { return new Emote(); }
    }

    public void Initialize()
    {
        InitializeAnimations();
    }

    public void Update(string name, float deltaTime)
    {
        // An unknown name throws KeyNotFoundException, and only the named animation advances.
        emotes[name].Update(deltaTime);
        sprite = emotes[name].GetSprite();
    }

    public void Draw(RenderWindow window)
    {
        // GetSprite returns a fresh sprite at scale 3, so after Update this draws it at 0.9.
        sprite.Scale *= 0.3f;
        window.Draw(sprite);
    }

    private void InitializeAnimations()
    {
        Texture texture = AssetManager.Instance.GetTexture("Emotes");
        // Gives sprite a full-texture value before the first Update.
        sprite = new Sprite(texture);

        // The cell size is the texture size divided by the tiling, so a 96 by 256 sheet gives 32
        // by 32 cells. The last argument picks the row, so "apple" reads row 3, at Y 96.
        Animation emoteText = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y, animationFramesCount[0], animationTime, 0);
        Animation emoteQuestion = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y, animationFramesCount[1], animationTime, 1);
        Animation emoteSleep = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y, animationFramesCount[2], animationTime, 2);
        Animation emoteApple = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y, animationFramesCount[3], animationTime, 3);
        Animation emoteChick = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y, animationFramesCount[4], animationTime, 4);
        Animation emoteSparkle = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y, animationFramesCount[5], animationTime, 5);
        Animation emoteMusicNote = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y, animationFramesCount[6], animationTime, 6);
        Animation emoteX = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y, animationFramesCount[7], animationTime, 7);

        // A second Initialize would add these keys again, and Dictionary.Add throws
        // ArgumentException on the duplicates.
        emotes.Add("!", emoteText);
        emotes.Add("?", emoteQuestion);
        emotes.Add("sleep", emoteSleep);
        emotes.Add("apple", emoteApple);
        emotes.Add("chick", emoteChick);
        emotes.Add("sparkles", emoteSparkle);
        emotes.Add("musicnote", emoteMusicNote);
        emotes.Add("X", emoteX);
    }
}
