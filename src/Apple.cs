using SFML.Graphics;
using SFML.System;

// An Apple class that inherits from the GameObject class.
/* This class represents an Apple object in the game.
It is responsible for initializing, updating, and drawing the apple sprite.
It also contains methods to determine the size and position of the apple, as well as its bounds. */
public class Apple : GameObject {
    
    // Texture and Sprite
    Texture texture;
    public Sprite sprite;

    // Sprite position
    const int applePosX = 64;
    const int applePosY = 208;

    // Texture size
    const int textureSize = 16;

    // Bounds
    public FloatRect appleBounds;
    public CollisionManager.AABB aabb;

    // Map position
    int mapPosX = 420;
    int mapPosY = 400;

    // Constructor
    public Apple() {
        texture = AssetManager.Instance.GetTexture("Items");
        sprite = new Sprite(texture);
    }

    // Initialize the apple
    public override void Initialize() {
        // Sprite
        sprite.TextureRect = new IntRect(applePosX, applePosY, textureSize, textureSize);
        sprite.Scale = new Vector2f(3f, 3f);
        // With the origin at the center of the 16x16 tile, Position is the apple's center.
        sprite.Origin = new Vector2f(sprite.TextureRect.Width / 2f, sprite.TextureRect.Height / 2f);
        sprite.Position = new Vector2f(mapPosX, mapPosY);

        // Bounds
        appleBounds = new FloatRect(new Vector2f(sprite.Position.X - this.Size.Width / 2, sprite.Position.Y - this.Size.Height / 2), new Vector2f(this.Size.Width, this.Size.Height));
        // For the collisions
        aabb.min = (sprite.Position - new Vector2f(sprite.TextureRect.Width, sprite.TextureRect.Height - sprite.Origin.Y)) - sprite.Origin;
        aabb.max = (sprite.Position + new Vector2f(sprite.TextureRect.Width, sprite.TextureRect.Height + sprite.Origin.Y)) + sprite.Origin;
    }

    // Update the apple 
    public override void Update(float deltaTime) {
        // The bounds are rebuilt every frame, so they follow the sprite wherever it is moved.
        appleBounds = new FloatRect(new Vector2f(sprite.Position.X - this.Size.Width / 2, sprite.Position.Y - this.Size.Height / 2), new Vector2f(this.Size.Width, this.Size.Height));
        // For the collisions
        aabb.min = (sprite.Position - new Vector2f(sprite.TextureRect.Width, sprite.TextureRect.Height - sprite.Origin.Y)) - sprite.Origin;
        aabb.max = (sprite.Position + new Vector2f(sprite.TextureRect.Width, sprite.TextureRect.Height + sprite.Origin.Y)) + sprite.Origin;
    }

    // Draw the apple
    public override void Draw(RenderWindow window) {
        window.Draw(sprite);
    }

    // Get the global bounds of the apple
    public FloatRect GlobalBounds {
        get { return sprite.GetGlobalBounds(); }
    }

    // Get the size of the apple
    public override IntRect Size {
        // The float bounds are truncated to whole pixels here.
        get { return new IntRect((int)GlobalBounds.Left, (int)GlobalBounds.Top, (int)GlobalBounds.Width, (int)GlobalBounds.Height); }
    }
}
