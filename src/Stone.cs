using SFML.Graphics;
using SFML.System;

/// <summary>
/// Stone object that can be dragged to match the current puzzle in order to progress
/// </summary>
public class Stone : GameObject
{
    /// <summary>
    /// Handle to the items texture
    /// </summary>
    private Texture texture;

    /// <summary>
    /// The sprite to render for the stone
    /// </summary>
    public Sprite sprite;

    /// <summary>
    /// Coordinates of the stone using the sprite sheet
    /// </summary>
    const int stonePosX = 64;
    /// <summary>
    /// These are pixel offsets into the Items sheet for the stone's top-left corner.
    /// </summary>
    const int stonePosY = 144;

    /// <summary>
    /// Size of an individual texture tile
    /// </summary>
    const int textureSize = 16;

    /// <summary>
    /// The stone's bounds
    /// </summary>
    public FloatRect stoneBounds;

    /// <summary>
    /// The AABB struct instance of the stone
    /// </summary>
    public CollisionManager.AABB aabb = new CollisionManager.AABB();

    /// <summary>
    /// The stone's position
    /// </summary>
    private Vector2f position;

    /// <summary>
    /// Constructor for the stone
    /// </summary>
    public Stone()
    {
        texture = AssetManager.Instance.GetTexture("Items");
        sprite = new Sprite(texture);
    }

    /// <summary>
    /// The stone's map position
    /// </summary>
    private int mapPosX = 1370, mapPosY = -290;

    /// <summary>
    /// The stone's initialize function
    /// </summary>
    public override void Initialize()
    {
        // The stone is two tiles wide and one tile high, so 32 by 16 pixels, and scaled four times
        // on screen to 128 by 64.
        sprite.TextureRect = new IntRect(stonePosX, stonePosY, 32, textureSize);
        sprite.Scale = new Vector2f(4f, 4f);
        // The origin at the texture centre places the sprite position at the stone's middle; with
        // a 32x16 rect the origin is 16,8.
        sprite.Origin = new Vector2f(sprite.TextureRect.Width / 2, sprite.TextureRect.Height / 2);
        sprite.Position = new Vector2f(mapPosX, mapPosY);
        stoneBounds = new FloatRect(new Vector2f(sprite.Position.X - Size.Width / 2, sprite.Position.Y - Size.Height / 2), new Vector2f(Size.Width, Size.Height));
        // The box is padded well past the sprite on every side, so it reports overlap before the
        // sprite itself is touched.
        aabb.min = sprite.Position - new Vector2f((sprite.TextureRect.Width + sprite.Origin.X), (sprite.TextureRect.Height - sprite.Origin.Y + 32) ) - sprite.Origin;
        aabb.max = sprite.Position + new Vector2f((sprite.TextureRect.Width + 32 + sprite.Origin.X), (sprite.TextureRect.Height + sprite.Origin.Y-16)) + sprite.Origin;
        position = sprite.Position;
    }

    /// <summary>
    /// Stone's update function
    /// </summary>
    /// <param name="t">Time between each frame</param>
    public override void Update(float t)
    {
        // Changes from MoveStone are applied here, one frame later, and the bounds and box are
        // rebuilt to match.
        sprite.Position = position;
        stoneBounds = new FloatRect(new Vector2f(sprite.Position.X - Size.Width / 2, sprite.Position.Y - Size.Height / 2), new Vector2f(Size.Width, Size.Height));
        aabb.min = sprite.Position - new Vector2f((sprite.TextureRect.Width + sprite.Origin.X), (sprite.TextureRect.Height - sprite.Origin.Y + 32)) - sprite.Origin;
        aabb.max = sprite.Position + new Vector2f((sprite.TextureRect.Width + 32 + sprite.Origin.X), (sprite.TextureRect.Height + sprite.Origin.Y - 16)) + sprite.Origin;

    }

    /// <summary>
    /// Stone's draw function
    /// </summary>
    /// <param name="window">RenderWindow instance handling the game</param>
    public override void Draw(RenderWindow window)
    {
        window.Draw(sprite);
    }

    /// <summary>
    /// Stone's global bounds
    /// </summary>
    public FloatRect GlobalBounds
    {
        get
        {
            return sprite.GetGlobalBounds();
        }
    }

    /// <summary>
    /// Stone's size
    /// </summary>
    public override IntRect Size
    {
        get
        {
            return new IntRect((int)GlobalBounds.Left, (int)GlobalBounds.Top, (int)GlobalBounds.Width, (int)GlobalBounds.Height);
        }
    }

    /// <summary>
    /// Checks for the direction of the stone when being dragged
    /// </summary>
    /// <param name="direction">Direction the stone is dragged in</param>
    /// <param name="deltaTime">Time between each frame</param>
    /// <param name="power">Speed the stone is moved with</param>
    public void MoveStone(int direction, float deltaTime, int power)
    {
        // Only these two values move the stone; any other direction leaves it in place, and this
        // numbering differs from Player.Direction.
        const int UP = 2;
        const int DOWN = 3;

        if (direction == UP)
        {
            // Power is in units per second, so a power of 100 at a deltaTime of 0.016 moves the
            // stone 1.6 units.
            this.position.Y -= power * deltaTime;
        }
        if (direction == DOWN)
        {
            this.position.Y += power * deltaTime;
        }
    }
}
