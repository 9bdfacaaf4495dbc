/*
 * Runs a bear that stays at its starting spot. Initialize loads the "Bear" sheet, builds six
 * animations, starts on Idle and computes the bounds and box once. Each Update advances the
 * current animation, chooses an emote from two clocks and isDone, may switch to Lay_Down or Sleep,
 * and re-fetches the sprite at position. Initialize has to run first, because Update and Draw use
 * the sprite and animation it creates.
 */
using SFML.Graphics;
using SFML.System;

public class Bear : GameObject
{
    internal Vector2f startingPos = new Vector2f(105, -920);
    internal Vector2f position;

    Texture texture;
    internal Sprite sprite;

 
    Animation currentAnimation;
    private const int TILING_X = 9;
    private const int TILING_Y = 5;
    internal Animation Idle;
    internal Animation Walk;
    internal Animation Attack;
    internal Animation Lay_Down;
    internal Animation Sleep;
    internal Animation Stand_Up;

    internal float strength = 100f;
    private float animationTime = .2f;
    private float idleAnimationTime = .4f;
    private float attackAnimationTime = .3f;
    private float sleepAnimationTime = .5f;
    private float layDownAnimationTime = .6f;
    /// <summary>
    /// Entries are picked by index rather than in declaration order: Attack uses [0]=9, Walk [1]=8,
    /// Lay_Down [2]=6, Sleep [3]=9, Stand_Up [4]=6 and Idle [5]=3.
    /// </summary>
    private int[] animationFramesCount = new int[] { 9, 8, 6, 9, 6, 3 };

    Emote Emote = Emote.Instance;
    private Clock emoteTimer = new Clock();
    private int emoteTimerAmount = 2000;

    internal Clock layDown = new Clock();
    private int layDownAmount = 2000;

    internal FloatRect bearBounds;
    internal CollisionManager.AABB aabb;
    internal bool isDone;


    Vector2f offSet;

    public override void Initialize()
    {
        texture = AssetManager.Instance.GetTexture("Bear");
        InitializeAnimations();
        currentAnimation = Idle;
        sprite = currentAnimation.GetSprite();

        position = startingPos;

        // Computed once here and not refreshed in Update. The box starts at the sprite's left edge
        // (position X minus origin X) at position Y, and is half the sprite's global width and
        // height.
        bearBounds = new FloatRect(new Vector2f(position.X - sprite.Origin.X, position.Y), new Vector2f(Size.Width / 2, Size.Height / 2));
        // Example with a 100×80 frame and origin (50, 40) at (105, -920): min = (55, -920), max =
        // (205, -800).
        aabb.min = position - new Vector2f(sprite.TextureRect.Width - sprite.Origin.X, sprite.TextureRect.Height - sprite.Origin.Y * 2);
        aabb.max = position + new Vector2f(sprite.TextureRect.Width, sprite.TextureRect.Height + sprite.Origin.Y);

        Emote.Initialize();
        // Draw subtracts this, so the emote sits origin X to the right of position and 1.5 ×
        // origin Y above it; with origin (50, 40) that is (+50, -60).
        offSet = new Vector2f(-sprite.Origin.X, sprite.Origin.Y + sprite.Origin.Y / 2);
        emoteTimer.Restart();
    }

    public override void Update(float deltaTime)
    {
        currentAnimation.Update(deltaTime);
        if (!isDone)
        {
            // While the task is open the emote shows "?" for 0–2000 ms and "apple" for 2000–4000
            // ms, then the clock restarts.
            if (emoteTimer.ElapsedTime.AsMilliseconds() > emoteTimerAmount)
            {
                Emote.Update("apple", deltaTime);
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
        if (isDone)
        {
            // Emote.Update is not called until layDown passes 2000 ms.
            if (layDown.ElapsedTime.AsMilliseconds() > layDownAmount)
            {
                Emote.Update("sleep", deltaTime);
            }
        }





        // Runs after the old animation's Update, so a newly chosen animation first advances on the
        // next frame.
        ChangeAnimation(isDone);
        sprite = currentAnimation.GetSprite();
        sprite.Position = position;
    }

    public override void Draw(RenderWindow window)
    {
        // Update rebuilds the emote's sprite, so its position has to be set right before drawing on
        // every call.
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

        // Each animation cuts the sheet into a 9×5 grid, so a 900 px wide texture gives 100 px
        // frames. Attack and Idle both pass 0 as the last argument.
        Walk = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[1], animationTime, 1);
        Attack = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[0], attackAnimationTime, 0);
        Idle = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[5], idleAnimationTime, 0);
        Lay_Down = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[2], layDownAnimationTime, 2);
        Sleep = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[3], sleepAnimationTime, 3);
        Stand_Up = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[4], animationTime, 4);

    }
    /// <summary>
    /// With questDone true it picks Lay_Down for the first 2000 ms of layDown and Sleep after that.
    /// With false it leaves currentAnimation unchanged.
    /// </summary>
    private void ChangeAnimation(bool questDone)
    {
        if (questDone == true)
        {
            if (layDown.ElapsedTime.AsMilliseconds() > (layDownAmount))
            {
                currentAnimation = Sleep;
            }
            else
            {
                currentAnimation = Lay_Down;
            }

            return;
        }

    }

}
