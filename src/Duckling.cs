/*
 * Runs a duckling that follows the player until it is returned to the duck. Each Update rebuilds
 * its bounds, box and a movementRect around it. FollowPlayer walks it toward the player while the
 * player's bounds touch that rect, and emote and animation are then chosen from follows and
 * isBackToDuck. position is not set here; Initialize and Update place the sprite at whatever value
 * it holds.
 */
using SFML.Graphics;
using SFML.System;

public class Duckling : GameObject
{
    private float moveSpeed = 100f;

    #region Declarations
    internal Vector2f position;

    Texture texture;
    internal Sprite sprite;

    internal int direction; // the direction of the sprite
    internal Animation currentAnimation;
    private const int TILING_X = 14;
    private const int TILING_Y = 3;
    private Animation Idle;
    private Animation Walk;
    private Animation Idle_Land;

    float idleAnimationTime = .25f;
    float animationTime = .2f;
    private int[] animationFramesCount = new int[] { 10, 10, 14 };

    internal FloatRect ducklingBounds;
    internal CollisionManager.AABB aabb;
    internal FloatRect movementRect;
    #endregion

    /// <summary>
    /// DeactivateMovementRect moves movementRect here after the return, keeping its size.
    /// </summary>
    Vector2f outOfBounds = new Vector2f(-9999, -9999);
    /// <summary>
    /// Nothing here clears it once set. It blocks FollowPlayer and selects the musicnote emote.
    /// </summary>
    private bool isBackToDuck;
    internal bool follows;

    Emote Emote = Emote.Instance;
    Vector2f offSet;


    public override void Initialize()
    {
        texture = AssetManager.Instance.GetTexture("Duckling");
        InitializeAnimations();
        currentAnimation = Idle_Land;
        sprite = currentAnimation.GetSprite();
        sprite.Position = position;

        direction = 1;

        offSet = new Vector2f(-sprite.Origin.X, sprite.Origin.Y);

        Emote.Initialize();
    }

    public override void Update(float deltaTime)
    {
        ducklingBounds = new FloatRect(new Vector2f(position.X - sprite.Origin.X, position.Y), new Vector2f(Size.Width / 2, Size.Height / 2));

        aabb.min = position - new Vector2f(sprite.TextureRect.Width - sprite.Origin.X, sprite.TextureRect.Height - sprite.Origin.Y * 2);
        aabb.max = position + new Vector2f(sprite.TextureRect.Width, sprite.TextureRect.Height + sprite.Origin.Y);

        // Example with a 40×30 sprite and origin (20, 15) at (0, 0): left -20, top 0, width 60,
        // height 45, so the rect ends 40 px right and 45 px below position.
        movementRect = new FloatRect(new Vector2f(position.X - Size.Width + sprite.Origin.X, position.Y - Size.Height + sprite.Origin.Y * 2),
            new Vector2f(Size.Width * 2 - sprite.Origin.X, Size.Height * 2 - sprite.Origin.Y));

        // Runs before the animation update, so Walk advances in the same frame it is chosen.
        FollowPlayer(deltaTime);

        currentAnimation.Update(deltaTime);

        // While following, neither branch runs, so no emote update is made. After the player
        // leaves the rect, Idle_Land replaces Walk.
        if (follows == false && isBackToDuck == false)
        {
            Emote.Update("sparkles", deltaTime);
            currentAnimation = Idle_Land;
        }
        else if (isBackToDuck == true)
        {
            Emote.Update("musicnote", deltaTime);
        }

        sprite = currentAnimation.GetSprite(direction);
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

        Idle = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[0], idleAnimationTime, 0);
        Walk = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[1], animationTime, 1);
        Idle_Land = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[2], animationTime, 2);

    }

    private void FollowPlayer(float deltaTime)
    {
        // Following stops once the "Ducklings" quest reports done, or once this duckling is back
        // with the duck.
        if (QuestManager.Instance.CheckQuestStatus("Ducklings") == false && isBackToDuck == false)
        {
            if (Game.Instance.player.playerBounds.Intersects(movementRect))
            {
                currentAnimation = Walk;
                direction = Game.Instance.player.keyNumber;
                // Moves toward the player's sprite at moveSpeed, 100 px/s for a unit direction.
                // The player's keyNumber is handed to GetSprite as the facing.
                sprite.Position -= Utils.Normalize(sprite.Position - Game.Instance.player.sprite.Position) * deltaTime * moveSpeed;

                position = sprite.Position;
                follows = true;
            }
            else
            {
                follows = false;
            }
        }

    }

    /// <summary>
    /// A true argument latches isBackToDuck. After that, every call, even with false, moves
    /// movementRect to (-9999, -9999) and keeps its size.
    /// </summary>
    public void DeactivateMovementRect(bool isDone)
    {
        if (isDone == true)
        {
            isBackToDuck = isDone;
            movementRect = new FloatRect(outOfBounds, new Vector2f(movementRect.Width, movementRect.Height));
        }
        if (isBackToDuck == true)
        {
            movementRect = new FloatRect(outOfBounds, new Vector2f(movementRect.Width, movementRect.Height));
        }
    }

    /// <summary>
    /// num 1, 2 and 3 place the duckling left of, below and right of the duck's (335, -215) spot.
    /// Other values leave it where it is.
    /// </summary>
    public void NewPos(bool questDone, int num)
    {
        if (questDone == true)
        {
            if (num == 1)
            {
                position = new Vector2f(270, -215);
                currentAnimation = Idle;
            }
            else if (num == 2)
            {
                position = new Vector2f(335, -160);
                currentAnimation = Idle;
            }

            else if (num == 3)
            {
                position = new Vector2f(400, -215);
                currentAnimation = Idle;
            }
        }
    }
}
