/*
 * Runs a beaver that stays at (-1170, -730). Initialize loads the "Beaver" sheet, builds three
 * animations on a 13×3 grid and starts on Idle. Each Update refreshes the collision boxes and
 * advances the animation; once isDone is set, it switches to Idle_2 with a sparkles emote. Draw
 * paints the beaver first and the emote on top of it.
 */
using SFML.Graphics;
using SFML.System;

public class Beaver : GameObject
{
    Vector2f startPos = new Vector2f(-1170, -730);
    internal Vector2f position;

    Texture texture;
    internal Sprite sprite;

    Animation currentAnimation;
    private const int TILING_X = 13;
    private const int TILING_Y = 3;
    internal Animation Idle;
    internal Animation Idle_2;
    internal Animation Walk;

    private float animationTime = .1f;
    private float walkAnimationTime = .15f;
    private int[] animationFramesCount = new int[] { 13, 6, 9 };

    Emote Emote = Emote.Instance;

    internal FloatRect beaverBounds;
    internal CollisionManager.AABB aabb;
    internal bool isDone;

    Vector2f offSet;

    public override void Initialize()
    {
        texture = AssetManager.Instance.GetTexture("Beaver");
        InitializeAnimations();
        currentAnimation = Idle;
        position = startPos;

        sprite = currentAnimation.GetSprite();
        sprite.Position = position;

        Emote.Initialize();
        // Draw assigns offSet directly, so this is an absolute emote position fixed at Initialize.
        // It lies half the sprite width, less origin X, right of position, and origin Y above it.
        // Size.Width / 2 is integer division, so a 75 px width adds 37.
        offSet = new Vector2f(position.X + Size.Width / 2  - sprite.Origin.X, position.Y - sprite.Origin.Y);
    }

    public override void Update(float deltaTime)
    {
        // Rebuilt every frame from position and the previous frame's sprite, before the animation
        // can change.
        beaverBounds = new FloatRect(new Vector2f(position.X - sprite.Origin.X, position.Y), new Vector2f(Size.Width / 2, Size.Height / 2));

        aabb.min = position - new Vector2f(sprite.TextureRect.Width - sprite.Origin.X, sprite.TextureRect.Height - sprite.Origin.Y * 2);
        aabb.max = position + new Vector2f(sprite.TextureRect.Width, sprite.TextureRect.Height + sprite.Origin.Y);

        currentAnimation.Update(deltaTime);

        if (isDone)
        {
            currentAnimation = Idle_2;
            Emote.Update("sparkles", deltaTime);
        }

        sprite = currentAnimation.GetSprite();
        sprite.Position = position;
    }

    public override void Draw(RenderWindow window)
    {
        Emote.sprite.Position = offSet;
        window.Draw(sprite);
        Emote.Draw(window);
    }
    public FloatRect GlobalBounds
    {
        get
        {
            return sprite.GetGlobalBounds();
        }
    }

    public override IntRect Size
    {
        get
        {
            return new IntRect((int)GlobalBounds.Left, (int)GlobalBounds.Top,
                (int)GlobalBounds.Width, (int)GlobalBounds.Height);
        }
    }
    private void InitializeAnimations()
    {

        // Idle runs at twice animationTime, 0.2 s per frame, against 0.1 s for Idle_2.
        Idle = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[0], animationTime * 2, 0);
        Idle_2 = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[1], animationTime, 1);
        Walk = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[2], walkAnimationTime, 2);
    }
}
