/*
 * Moves a crow from its start to one of three targets. While isMoving is true, ChangePosition
 * follows a timeline measured by timer: a caw sound and Caw animation, then after 1800 ms a Fly
 * toward the target chosen by posIndex, then a stop at that target's time limit. Once stopped and
 * past the limit, the crow is snapped onto the target, turned and set to Idle. Update replaces the
 * sprite object every frame, so currentPos is what carries the position from one frame to the
 * next.
 */
using System;
using System.Linq;
using SFML.Audio;
using SFML.Graphics;
using SFML.System;
using SFML.Window;

public class Crow : GameObject
{
    internal Vector2f startPosition = new Vector2f(1200, 155);
    internal Vector2f newPos1 = new Vector2f(-1240, 20);
    internal Vector2f newPos2 = new Vector2f(695, -860);
    internal Vector2f newPos3 = new Vector2f(980, -345);
    internal Vector2f currentPos;

    /// <summary>
    /// Values 1, 2 and 3 select newPos1, newPos2 and newPos3. Any other value makes ChangePosition
    /// do nothing.
    /// </summary>
    internal int posIndex;

    internal Clock timer = new Clock();
    /// <summary>
    /// Milliseconds on timer. The caw phase ends at 1800, and flights stop at 11000, 10000 and 4000
    /// for targets 1, 2 and 3.
    /// </summary>
    int timerWait = 1800;
    int flightTime1 = 11000;
    int flightTime2 = 10000;
    int flightTime3 = 4000;

    internal bool isMoving = false;

    int direction;
    /// <summary>
    /// Passed to GetSprite as the facing. The crow starts at 3 and gets 2 after landing at targets
    /// 1 and 2, or 3 at target 3.
    /// </summary>
    int facingLeft = 3;
    int facingRight = 2;
    float speed = 300;

    Texture texture;
    internal Sprite sprite;

    Animation currentAnimation;
    private const int TILING_X = 6;
    private const int TILING_Y = 2;
    internal Animation Caw;
    internal Animation Fly;
    internal Animation Idle;

    float animationTime = .3f;
    float idleAnimationTime = .4f;
    private int[] animationFramesCount = new int[] { 5, 6, 2 };

    Sound caw;

    internal FloatRect crowBounds;
    internal CollisionManager.AABB aabb;

    public override void Initialize()
    {
        texture = AssetManager.Instance.GetTexture("Crow");
        // Replaces the field's clock, so timer counts from Initialize until it is restarted.
        timer = new Clock();
        caw = new Sound(AssetManager.Instance.GetSoundBuffer("Crow"));

        InitializeAnimations();
        currentAnimation = Idle;
        sprite = currentAnimation.GetSprite();
        sprite.Position = startPosition;
        currentPos = startPosition;

        direction = facingLeft;
    }

    public override void Update(float deltaTime)
    {
        // Built from the sprite position of the previous frame, before ChangePosition moves it.
        crowBounds = new FloatRect(new Vector2f(sprite.Position.X - sprite.Origin.X, sprite.Position.Y), new Vector2f(Size.Width / 2, Size.Height / 2));
        aabb.min = sprite.Position - new Vector2f(sprite.TextureRect.Width - sprite.Origin.X, sprite.TextureRect.Height - sprite.Origin.Y * 2);
        aabb.max = sprite.Position + new Vector2f(sprite.TextureRect.Width, sprite.TextureRect.Height + sprite.Origin.Y);
        currentAnimation.Update(deltaTime);

        ChangePosition(deltaTime);

        // A fresh sprite is fetched, so its position comes from currentPos and not from the sprite
        // that ChangePosition moved.
        sprite = currentAnimation.GetSprite(direction);
        sprite.Position = currentPos;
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
    private void InitializeAnimations()
    {

        Caw = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[0], animationTime, 0);
        Fly = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[1], animationTime, 1);
        // Idle and Caw both pass 0 as the last argument. Idle has 2 frames at 0.4 s and Caw has 5
        // at 0.3 s.
        Idle = new Animation(texture, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y,
            animationFramesCount[2], idleAnimationTime, 0);
    }

    private void ChangePosition(float deltaTime)
    {

        // Each case follows the same timeline: caw sound on the first update, caw animation,
        // flight after 1800 ms, stop at the case's flight time.
        if (isMoving == true)
        {
            switch (posIndex)
            {


                case 1:
                    // Play Caw sound once, on the first update of the flight, before the Caw
                    // animation is set
                    if (currentAnimation != Caw && timer.ElapsedTime.AsMilliseconds() < (timerWait))
                    {
                        PlaySoundAtPosition(sprite.Position);
                    }
                    currentAnimation = Caw;

                    // Make the Crow fly
                    if (timer.ElapsedTime.AsMilliseconds() > (timerWait))
                    {
                        currentAnimation = Fly;
                        // Subtracts the scaled direction from target to crow, which moves it
                        // toward newPos1. For a unit direction at 60 fps, each step is 300 × 0.016
                        // = 4.8 px. Between 1800 and 11000 ms that adds up to at most 9.2 s × 300
                        // = 2760 px.
                        sprite.Position -= Utils.Normalize(sprite.Position - newPos1) * deltaTime * speed;
                        currentPos = sprite.Position;

                        // Stop the Crow from moving
                        if (timer.ElapsedTime.AsMilliseconds() > (flightTime1))
                        {
                            isMoving = false;
                        }
                    }
                    break;

                case 2:
                    // Play Caw sound
                    if (currentAnimation != Caw && timer.ElapsedTime.AsMilliseconds() < (timerWait))
                    {
                        PlaySoundAtPosition(sprite.Position);
                    }
                    currentAnimation = Caw;

                    // Make the Crow fly
                    if (timer.ElapsedTime.AsMilliseconds() > (timerWait))
                    {
                        currentAnimation = Fly;
                        // Same step as case 1, aimed at newPos2. The flight lasts 10000 - 1800 =
                        // 8200 ms.
                        sprite.Position -= Utils.Normalize(sprite.Position - newPos2) * deltaTime * speed;
                        currentPos = sprite.Position;

                        // Stop the Crow from moving
                        if (timer.ElapsedTime.AsMilliseconds() > (flightTime2))
                        {
                            isMoving = false;
                        }
                    }
                    break;

                case 3:
                    // Play Caw sound
                    if (currentAnimation != Caw && timer.ElapsedTime.AsMilliseconds() < (timerWait))
                    {
                        PlaySoundAtPosition(sprite.Position);
                    }
                    currentAnimation = Caw;

                    // Make the Crow fly
                    if (timer.ElapsedTime.AsMilliseconds() > (timerWait))
                    {
                        currentAnimation = Fly;
                        // Aimed at newPos3, with the shortest flight: 4000 - 1800 = 2200 ms, up to
                        // 660 px.
                        sprite.Position -= Utils.Normalize(sprite.Position - newPos3) * deltaTime * speed;
                        currentPos = sprite.Position;

                        // Stop the Crow from moving
                        if (timer.ElapsedTime.AsMilliseconds() > (flightTime3))
                        {
                            isMoving = false;
                        }
                    }
                    break;

                default:
                    break;

            }
        }

        // Sets the directions when it is done moving
        // Sets the currentPos in relation to the position where it lands
        if (isMoving == false && timer.ElapsedTime.AsMilliseconds() > (flightTime1) && posIndex == 1)
        {
            direction = facingRight;
            currentPos = newPos1;
            currentAnimation = Idle;
        }
        if (isMoving == false && timer.ElapsedTime.AsMilliseconds() > (flightTime2) && posIndex == 2)
        {
            direction = facingRight;
            currentPos = newPos2;
            currentAnimation = Idle;
        }
        if (isMoving == false && timer.ElapsedTime.AsMilliseconds() > (flightTime3) && posIndex == 3)
        {
            direction = facingLeft;
            currentPos = newPos3;
            currentAnimation = Idle;
        }
    }

    private void PlaySoundAtPosition(Vector2f position)
    {
        // SFML places the sound relative to the listener using this 3D position. z is fixed at 0,
        // and 40 is on SFML's 0–100 volume scale.
        caw.Position = new Vector3f(position.X, position.Y, 0);
        caw.Volume = 40;
        caw.Play();
    }

}
