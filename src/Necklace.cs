/*
 * Places a necklace drawn at twice its texture size and centred on (1300, 850). The constructor
 * loads the texture; Initialize scales, centres and places the sprite and builds its bounds and
 * box. Update rebuilds them to the same values, since nothing here moves the necklace. Initialize
 * should run only once, because each call doubles the scale again.
 */
using SFML.Graphics;
using SFML.System;

public class Necklace : GameObject
{
    Texture texture;
    public Sprite sprite;

    const int textureSize = 16;

    public FloatRect necklaceBounds;
    public CollisionManager.AABB aabb;

    int mapPosX = 1300;
    int mapPosY = 850;

    public Necklace()
    {
        texture = AssetManager.Instance.GetTexture("Necklace");  
        sprite = new Sprite(texture);
    }

    public override void Initialize()
    {
        sprite.Scale *= 2;
        sprite.Origin = new Vector2f(sprite.TextureRect.Width / 2f, sprite.TextureRect.Height / 2f);
        sprite.Position = new Vector2f(mapPosX, mapPosY);
        // Full global size centred on the sprite; a 16×16 texture scaled to 32×32 gives (1284,
        // 834, 32, 32).
        necklaceBounds = new FloatRect(new Vector2f(sprite.Position.X - Size.Width/2, sprite.Position.Y - Size.Height/2), new Vector2f(Size.Width , Size.Height));

        // Uses the unscaled texture rect. With 16×16 and origin (8, 8), min = position - (24, 16)
        // and max = position + (24, 32).
        aabb.min = sprite.Position - new Vector2f(sprite.TextureRect.Width, sprite.TextureRect.Height - sprite.Origin.Y) - sprite.Origin;
        aabb.max = sprite.Position + new Vector2f(sprite.TextureRect.Width, sprite.TextureRect.Height + sprite.Origin.Y) + sprite.Origin;
    }

    public override void Update(float deltaTime)
    {
        necklaceBounds = new FloatRect(new Vector2f(sprite.Position.X - Size.Width / 2, sprite.Position.Y - Size.Height / 2), new Vector2f(Size.Width, Size.Height));

        aabb.min = sprite.Position - new Vector2f(sprite.TextureRect.Width, sprite.TextureRect.Height - sprite.Origin.Y) - sprite.Origin;
        aabb.max = sprite.Position + new Vector2f(sprite.TextureRect.Width, sprite.TextureRect.Height + sprite.Origin.Y) + sprite.Origin;
    }

    public override void Draw(RenderWindow window)
    {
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

}
