/*
 * Runs a duck that starts at (90, -100) on the Looking animation. While questDone is false, Update
 * switches between a "?" and a "chick" emote on a 2000 ms cycle. Once questDone is set, NewPos
 * moves the duck to (335, -215) with Idle on every update, and the emote is no longer updated.
 * Draw paints the emote, then the duck over it.
 */
using SFML.Graphics;
using SFML.System;

public class Duck : GameObject
{
    Vector2f startingPos = new Vector2f(90, -100);
    Vector2f position;
    Texture texture;
    internal Sprite sprite;

    Animation currentAnimation;
    private const int TILING_X = 14;
    private const int TILING_Y = 4;
    internal Animation Idle;
    internal Animation Looking;
    internal Animation Swim;
    internal Animation Walk;

    internal float moveSpeed = 100;
    float animationTime = .2f;
    float swimAnimationTime = .15f;
    float walkAnimationTime = .1f;
    private int[] animationFramesCount = new int[] { 10, 12, 8, 6 };

    Emote Emote = Emote.Instance;
    private Clock emoteTimer = new Clock();
    private int emoteTimerAmount = 2000;

    internal bool questDone;

    internal FloatRect duckBounds;
    internal CollisionManager.AABB aabb;
    Vector2f offSet;

    public override void Initialize()
    {
        texture = AssetManager.Instance.GetTexture("Duck");
        InitializeAnimations();
        currentAnimation = Looking;
        sprite = currentAnimation.GetSprite();

        position = startingPos;
        Emote.Initialize();
        // Draw subtracts this, so the emote sits origin X right of position and 1.5 × origin Y
        // above it, the same offset Bear uses.
        offSet = new Vector2f(-sprite.Origin.X, sprite.Origin.Y + sprite.Origin.Y / 2);
        emoteTimer = new Clock();
        emoteTimer.Restart();

    }

    public override void Update(float deltaTime)
    {
        // Built from position before NewPos can move it, so on the first frame with questDone set
        // they still describe the old spot.
        duckBounds = new FloatRect(new Vector2f(position.X - sprite.Origin.X, position.Y), new Vector2f(Size.Width / 2, Size.Height / 2));

        aabb.min = position - new Vector2f(sprite.TextureRect.Width - sprite.Origin.X, sprite.TextureRect.Height - sprite.Origin.Y * 2);
        aabb.max = position + new Vector2f(sprite.TextureRect.Width, sprite.TextureRect.Height + sprite.Origin.Y);

        NewPos(questDone);
        currentAnimation.Update(deltaTime);
        if (!questDone)
        {
            // The emote shows "?" until 2000 ms and "chick" from 2000 to 4000 ms, then the clock
            // restarts.
            if (emoteTimer.ElapsedTime.AsMilliseconds() > emoteTimerAmount)
            {
                Emote.Update("chick", deltaTime);
                if (emoteTimer.ElapsedTime.AsMilliseconds() > emoteTimerAmount * 2)
                {
                    emoteTimer.Restart();
                }
            }
            else 
            {
                Emote.Update("?", deltaTime);
            }
        }
        
        sprite = currentAnimation.GetSprite();
        sprite.Position = position;
    }

    public override void Draw(RenderWindow window)
    {
        Emote.sprite.Position = position - offSet;
        Emote.Draw(window);
        window.Draw(sprite);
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

        // The sheet is cut into a 14×4 grid; Swim has 8 frames at 0.15 s and Walk has 6 at 0.1 s.
        Idle = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[0], animationTime, 0);
        Looking = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[1], animationTime, 1);
        Swim = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[2], swimAnimationTime, 2);
        Walk = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[3], walkAnimationTime, 3);
    }
    /// <summary>
    /// Runs every frame, so with questDone true it keeps forcing this spot and Idle.
    /// Duckling.NewPos places ducklings 65 px to either side at the same height and 55 px below
    /// this spot.
    /// </summary>
    private void NewPos(bool questDone)
    {
        if (questDone == true)
        {
            position = new Vector2f(335, -215);
            currentAnimation = Idle;
        }
    }


}
