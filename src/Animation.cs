/*
 * Cuts one row of equal-size frames out of a sprite sheet and cycles through them over time.
 * Update accumulates elapsed time and advances the frame index, and each GetSprite call builds a
 * new Sprite for the current frame, scaled 3× with a centered origin.
 */
using SFML.Graphics;
using SFML.System;

public class Animation
{
    int lastKey;
    private readonly Texture texture;
    private readonly IntRect[] frames;
    private readonly int frameCount;
    private readonly float frameDuration;
    private int currentFrame;
    private float elapsedFrameTime;

    public Animation(Texture texture, int frameWidth, int frameHeight, int frameCount, float frameDuration, int animationType)
    {
        this.texture = texture;
        this.frameCount = frameCount;
        this.frameDuration = frameDuration;

        frames = new IntRect[frameCount];
        for (int i = 0; i < frameCount; i++)
        {
            // Frame i lies i widths from the left on row animationType; for example, width 32,
            // height 32 and type 2 give frame 1 at (32, 64).
            int left = i * frameWidth;
            int top = animationType * frameHeight;
            frames[i] = new IntRect(left, top, frameWidth, frameHeight);
        }

        currentFrame = 0;
        elapsedFrameTime = 0f;
    }

    public void Update(float deltaTime)
    {
        elapsedFrameTime += deltaTime;

        if (elapsedFrameTime >= frameDuration)
        {
            // At most one frame advances per call, and any time past frameDuration is dropped; a
            // frameCount of zero makes this modulo throw.
            currentFrame = (currentFrame + 1) % frameCount;
            elapsedFrameTime = 0f;
        }
    }

    public Sprite GetSprite(int key)
    {
        lastKey = key;
        Sprite newSprite = new Sprite(texture, frames[currentFrame]);
        newSprite.Scale = new Vector2f(3, 3);
        // Centering the origin makes the negative X scale below mirror the sprite in place rather
        // than around its left edge.
        newSprite.Origin = new Vector2f(newSprite.TextureRect.Width / 2f, newSprite.TextureRect.Height / 2f);

        if (lastKey == 3)
        {
            newSprite.Scale = new Vector2f(-3, 3);
        }
        return newSprite;
    }
    public Sprite GetSprite()
    {
        Sprite newSprite = new Sprite(texture, frames[currentFrame]);
        newSprite.Scale = new Vector2f(3, 3);
        newSprite.Origin = new Vector2f(newSprite.TextureRect.Width / 2f, newSprite.TextureRect.Height / 2f);
        return newSprite;
    }
}
