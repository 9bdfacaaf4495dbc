using System;
using System.Collections.Generic;
using System.Linq;
using SFML.Graphics;
using SFML.Window;
using SFML.System;

/// <summary>
/// A GameObject class to control player actions
/// </summary>
public class Player : GameObject
{
    /// <summary>
    /// The direction the player is facing
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// Direction values double as sprite-sheet row keys: keyNumber is set from them and passed
        /// to GetSprite, and the jump code treats keyNumber 3 (WALKING_LEFT) as facing left.
        /// </summary>
        WALKING_UP = 1,
        WALKING_DOWN = 2,
        WALKING_LEFT = 3,
        WALKING_RIGHT = 4,
        SLEEP = 5
    }

    /// <summary>
    /// Declaration order matters: each member's integer value is its index into unlockedShapes, so
    /// duck is 0 and crow is 3.
    /// </summary>
    public enum Shapes
    {
        duck,
        bear,
        beaver,
        crow
    }

    /// <summary>
    /// Positional vector for the player
    /// </summary>
    internal Vector2f position;

    /// <summary>
    /// Default starting position for the player
    /// </summary>
    private Vector2f startingPos = new Vector2f(-1000, 890);

    /// <summary>
    /// Handle to the texture for this player
    /// </summary>
    private Texture texture;

    /// <summary>
    /// The sprite used to render the player
    /// </summary>
    public Sprite sprite;

    /// <summary>
    /// The bounds of the player
    /// </summary>
    public FloatRect playerBounds;

    /// <summary>
    /// Checks if the player is able to jump
    /// </summary>
    private bool isJumping;

    /// <summary>
    /// The current animation playing
    /// </summary>
    private Animation currentAnimation;

    /// <summary>
    /// Key number to handle animation frames
    /// </summary>
    internal int keyNumber;

    /// <summary>
    /// Default movement speed of the player
    /// </summary>
    internal float moveSpeed = 160f;

    /// <summary>
    /// Movement speed when jumping
    /// </summary>
    private float jumpHeight = 150f;

    /// <summary>
    /// Movement speed when attempting to jump
    /// </summary>
    private float jumpWidth = 525f;

    /// <summary>
    /// Animation time for standard movements (idle, walk, etc.)
    /// </summary>
    private float animationTime = 0.1f;

    /// <summary>
    /// Animation time for the jump animation
    /// </summary>
    private float jumpAnimationTime = 0.17f;

    /// <summary>
    /// Animation time of the sleep animation
    /// </summary>
    private float sleepAnimationTime = 0.3f;

    /// <summary>
    /// UV mapping for the texture
    /// </summary>
    private const int PLAYER_TILING_X = 14;

    /// <summary>
    /// UV mapping for the texture
    /// </summary>
    private const int PLAYER_TILING_Y = 7;

    /// <summary>
    /// Amount of frames per animation
    /// </summary>
    private int[] animationFramesCount = new int[7]{5,14,8,11,5,6,7};

    /// <summary>
    /// Handle to the asset manager instance
    /// </summary>
    private AssetManager AssetManager = AssetManager.Instance;

    /// <summary>
    /// Fox idle animation
    /// </summary>
    internal Animation Idle;

    /// <summary>
    /// Fox looking animation (when holding a direction for more than 1 second, the player will stare)
    /// </summary>
    private Animation Looking;

    /// <summary>
    /// Fox walk animation
    /// </summary>
    internal Animation Walk;

    /// <summary>
    /// Fox jump animation
    /// </summary>
    private Animation Jump;

    /// <summary>
    /// Fox sleep animation
    /// </summary>
    private Animation Sleep;

    /// <summary>
    /// List of bools for ability unlocking
    /// </summary>
    internal List<bool> unlockedShapes = new List<bool>() { false, false, false, false };

    /// <summary>
    /// Check if attacking as Bear
    /// </summary>
    private bool isAttacking;

    /// <summary>
    /// Clock for the shapeshift cooldown
    /// </summary>
    private Clock shapeCooldown = new Clock();

    /// <summary>
    /// Amount of time until player can shape shift after using shape
    /// </summary>
    private float shapeCooldownAmount = 5000;

    /// <summary>
    /// Clock for ability timers
    /// </summary>
    private Clock timer = new Clock();

    /// <summary>
    /// Amount of time for the jump animation
    /// </summary>
    private float timerWait = 700f;

    /// <summary>
    /// Amount of time for the bear ability animation
    /// </summary>
    private float bearTimer = 1500f;

    /// <summary>
    /// Clock for ability cooldowns
    /// </summary>
    private Clock cooldown = new Clock();

    /// <summary>
    /// Amount of time before the player can use an ability
    /// </summary>
    private float cooldownWait = 5000f;

    /// <summary>
    /// Checks if an ability is being used
    /// </summary>
    private bool usingAbility;

    /// <summary>
    /// Clarifying the shape being used
    /// </summary>
    internal string currentShape = "Fox";

    /// <summary>
    /// Checks if the player is walking
    /// </summary>
    private bool isMoving;

    /// <summary>
    /// The AABB struct for the player
    /// </summary>
    public CollisionManager.AABB aabb = new CollisionManager.AABB();

    /// <summary>
    /// Player d-pad x value
    /// </summary>
    float dPadX;

    /// <summary>
    /// Player d-pad y value
    /// </summary>
    float dPadY;

    /// <summary>
    /// A separate Vector2f for sprite rendering with origin offset
    /// </summary>
    Vector2f offSet;

    /// <summary>
    /// Handle to the Emote instance
    /// </summary>
    private Emote Emote = Emote.Instance;

    /// <summary>
    /// Checks if a cooldown is active for an ability
    /// </summary>
    private bool cooldownActive;

    /// <summary>
    /// The players initialization, handling texture, animations, animation time, and position
    /// </summary>
    public override void Initialize()
    {
        texture = AssetManager.GetTexture("PlayerSheet");

        // The texture must be loaded before this call, because every animation takes its frame
        // size from the texture size.
        InitializeAnimations();

        currentShape = "Fox";
        // The game starts on the sleep animation, facing the SLEEP direction.
        currentAnimation = Sleep;
        keyNumber = (int)Direction.SLEEP;
        sprite = currentAnimation.GetSprite(keyNumber);

        usingAbility = false;

        position = startingPos;

        //Sets cooldown to zero to ensure player cannot shape shift or use an ability immediately after starting the game
        cooldown.Restart();
        shapeCooldown.Restart();

        Emote.Initialize();

        // The X origin is negated so that subtracting offSet from the position in Draw moves the
        // emote right and up of the player.
        offSet = new Vector2f((-sprite.Origin.X), (sprite.Origin.Y));

    }

    /// <summary>
    /// The player's update function
    /// </summary>
    /// <param name="deltaTime">Time between each frame</param>
    public override void Update(float deltaTime)
    {

        // Bounds come from the previous frame's sprite, because the sprite is only rebuilt at the
        // end of Update.
        UpdatePlayerBounds();

        currentAnimation.Update(deltaTime);

        // Cleared every frame so that only a movement branch in Movement can set it again this
        // frame.
        isMoving = false;

        // Refreshes joystick state so the axis reads below see this frame's input rather than a
        // stale value.
        Joystick.Update();

        //Gets the x and y pos of the dpad
        dPadX = Joystick.GetAxisPosition(0, Joystick.Axis.PovX);
        dPadY = Joystick.GetAxisPosition(0, Joystick.Axis.PovY);

        // While the start screen is up, only the sleep emote runs; movement, shapes and abilities
        // all wait until it is gone.
        if (Game.Instance.startScreen)
        {
            Emote.Update("sleep", deltaTime);
        }

        if (!Game.Instance.startScreen)
        {
            CheckBounds();

            Movement(deltaTime);

            // Shape change runs after Movement so that isMoving already holds this frame's value
            // when choosing Walk or Idle for the fox.
            currentShape = ChangeShape(currentShape, dPadX, dPadY);

            //Checks if the button is pressed before the cooldown is over, if so, update the emote to X for a period of time
            CheckShapeCooldown(deltaTime);

            //Checks what shape the player is in and adjusts animations and speed accordingly
            CheckShape(deltaTime, currentShape);

            // Runs after CheckShape so that ability animations such as the duck swim or bear slam
            // replace the plain form animation for this frame.
            UseAbility(currentShape, deltaTime);
        }

        //Sets the new sprite according to the current animation and the direction the player is facing
        sprite = currentAnimation.GetSprite(keyNumber);
        // The sprite is fetched again each frame because keyNumber or currentAnimation may have
        // changed above.
        sprite.Position = position;

    }

    /// <summary>
    /// The player draw function
    /// </summary>
    /// <param name="window">The RenderWindow instance handling the game</param>
    public override void Draw(RenderWindow window)
    {
        //Offsetting the emote position so that it always renders top right of the player
        Emote.sprite.Position = position - offSet;

        Emote.Draw(window);

        //Draws the sprite
        window.Draw(sprite);

    }

    /// <summary>
    /// Gets the global bounds of the sprite
    /// </summary>
    public FloatRect GlobalBounds//Get method to return the player global bounds
    {
        get
        {
            return sprite.GetGlobalBounds();
        }
    }

    /// <summary>
    /// Gets the current size of the sprite
    /// </summary>
    public override IntRect Size//Override to get the player size for drawing bounds
    {
        get
        {
            return new IntRect((int)GlobalBounds.Left, (int)GlobalBounds.Top, (int)GlobalBounds.Width, (int)GlobalBounds.Height);
        }
    }

    /// <summary>
    /// Initializes the animations struct variable, to reduce the amount of parameters per animation
    /// </summary>
    private void InitializeAnimations()
    {
        // Frame size is the sheet size divided by the tiling, so a 1400x700 sheet gives 100x100
        // frames; the last argument is the sheet row.
        Idle = new Animation(texture, (int)(texture.Size.X / PLAYER_TILING_X), (int)(texture.Size.Y / PLAYER_TILING_Y), animationFramesCount[0], animationTime, 0);
        Looking = new Animation(texture, (int)(texture.Size.X / PLAYER_TILING_X), (int)(texture.Size.Y / PLAYER_TILING_Y), animationFramesCount[1], animationTime, 1);
        Walk = new Animation(texture, (int)(texture.Size.X / PLAYER_TILING_X), (int)(texture.Size.Y / PLAYER_TILING_Y), animationFramesCount[2], animationTime, 2);
        Jump = new Animation(texture, (int)(texture.Size.X / PLAYER_TILING_X), (int)(texture.Size.Y / PLAYER_TILING_Y), animationFramesCount[3], jumpAnimationTime, 3);
        // Sleep uses frame count index 5 and row 5, so index 4 of the count table is not read
        // here.
        Sleep = new Animation(texture, (int)(texture.Size.X / PLAYER_TILING_X), (int)(texture.Size.Y / PLAYER_TILING_Y), animationFramesCount[5], sleepAnimationTime, 5);
    }

    /// <summary>
    /// Updates the player bounds using the new position of the player
    /// </summary>
    private void UpdatePlayerBounds()
    {
        // Width and height are half of the full sprite size; CheckBounds clamps using these halved
        // values.
        playerBounds = new FloatRect(new Vector2f(position.X - sprite.Origin.X, position.Y), new Vector2f(Size.Width / 2, Size.Height / 2));
        aabb.min = position - new Vector2f((sprite.TextureRect.Width - sprite.Origin.X), (sprite.TextureRect.Height - sprite.Origin.Y*2));
        aabb.max = position + new Vector2f(sprite.TextureRect.Width, sprite.TextureRect.Height + sprite.Origin.Y);
    }

    /// <summary>
    /// Checks the shape shift cooldown and shows the X emote when shifting is not possible
    /// </summary>
    /// <param name="deltaTime">Time between each frame</param>
    private void CheckShapeCooldown(float deltaTime)
    {
        //If a shape is locked and the player attempts to shapeshift into it, show the emote for X
        if (!unlockedShapes[0] || !unlockedShapes[1] || !unlockedShapes[2] || !unlockedShapes[3])
        {
            //Checks the dpad if controller is connected
            if (Joystick.IsConnected(0))
            {
                // The D-pad POV axes read exactly -100 or 100 when pressed, so a pressed direction
                // counts as an attempt at the shape it selects in ChangeShape.
                if (dPadX == -100 && !unlockedShapes[0] || dPadY == -100 && !unlockedShapes[1] || dPadX == 100 && !unlockedShapes[2] || dPadY == 100 && !unlockedShapes[3])
                {
                    Emote.Update("X", deltaTime);

                }

            }
            //Handle for keyboard if controller is not connected
            else
            {
                // GetKeyUp means the X emote shows on key release, while ChangeShape acts on key
                // press.
                if (InputManager.Instance.GetKeyUp(Keyboard.Key.Num1) && !unlockedShapes[0] || InputManager.Instance.GetKeyUp(Keyboard.Key.Num2) && !unlockedShapes[1] || InputManager.Instance.GetKeyUp(Keyboard.Key.Num3) && !unlockedShapes[2] || InputManager.Instance.GetKeyUp(Keyboard.Key.Num4) && !unlockedShapes[3])
                {
                    Emote.Update("X", deltaTime);
                    
                }
            }


        }
        //Checks shape cooldown
        if (shapeCooldown.ElapsedTime.AsMilliseconds() < shapeCooldownAmount)
        {
            //Prevents from checking if player is holding button too quickly
            if (shapeCooldown.ElapsedTime.AsMilliseconds() > 1000)
            {              
                //Checks the dpad if controller is connected
                if (Joystick.IsConnected(0))
                {

                    if (dPadX == -100 || dPadY == -100 || dPadX == 100 || dPadY == 100)
                    {
                        // Once set, the flag keeps the X emote going every frame until the
                        // cooldown ends, even after the D-pad is released.
                        cooldownActive = true;
                    }

                    //Updates the emote if the player is pressing the button early
                    if(cooldownActive)
                    {
                        Emote.Update("X", deltaTime);
                    }

                }
                //Handle for keyboard if controller is not connected
                else
                {
                    if (InputManager.Instance.GetKeyUp(Keyboard.Key.Num1) || InputManager.Instance.GetKeyUp(Keyboard.Key.Num2) || InputManager.Instance.GetKeyUp(Keyboard.Key.Num3) || InputManager.Instance.GetKeyUp(Keyboard.Key.Num4))
                    {
                        cooldownActive = true;
                    }

                    //Updates the emote if the player is pressing the button early
                    if (cooldownActive)
                    {
                        Emote.Update("X", deltaTime);
                    }
                }


            }
            else
            {
                cooldownActive = false;
            }
        }
        else
        {
            // Reset once the cooldown has passed, so the next press can change shape again.
            cooldownActive = false;
        }

       


    }

    /// <summary>
    /// Checks and clamps the player position for map bounds
    /// </summary>
    private void CheckBounds()
    {
        // The clamp only runs once the player touches or passes a map edge, which avoids rewriting
        // the position every frame.
        if (position.Y - playerBounds.Height <= Bounds.upperBound || position.Y + playerBounds.Height / 1.5f > Bounds.lowerBound)
        {
            // The lower limit leaves room for the player's height divided by 1.5, so at a
            // lowerBound of 1000 and height 60 the Y position stops at 960.
            float newYPos = Math.Clamp(position.Y, Bounds.upperBound, Bounds.lowerBound-(playerBounds.Height / 1.5f));
            position = new Vector2f(position.X, newYPos);
        }
        if (position.X - playerBounds.Width / 2 <= Bounds.leftBound || position.X + GlobalBounds.Width > Bounds.rightBound)
        {
            float newXPos = Math.Clamp(position.X, Bounds.leftBound + (playerBounds.Width / 2), Bounds.rightBound-(playerBounds.Width / 2));
            position = new Vector2f(newXPos, position.Y);
        }
    }

    /// <summary>
    /// Changes the shape of the player
    /// </summary>
    /// <param name="shape">The current active shape</param>
    /// <param name="dPadX">The X pos of the D-Pad of the controller</param>
    /// <param name="dPadY">The Y pos of the D-Pad of the controller</param>
    /// <returns>The player's shape</returns>
    private string ChangeShape(string shape, float dPadX, float dPadY)
    {
        // Each block below checks its own key, so on one frame a later shape can override an
        // earlier one; the cooldown restart in the first block stops any later block from firing
        // that same frame.
        if (unlockedShapes[(int)Shapes.duck])//checks to see if the first ability has been unlocked
        {
            if (InputManager.Instance.GetKeyDown(Keyboard.Key.Num1) || dPadX == -100)//changing to the duck shape and back to fox shape ability
            {                               
                if(shapeCooldown.ElapsedTime.AsMilliseconds() > shapeCooldownAmount)
                {
                    shapeCooldown.Restart();

                    // Pressing a shape's key while in another shape switches straight to it; only
                    // the same key returns to the fox.
                    if (shape == "Fox")
                    {
                        shape = "Duck";
                    }
                    else if (shape == "Duck")
                    {
                        shape = "Fox";

                        if (isMoving)
                        {
                            currentAnimation = Walk;
                            // Fox speed is set again here because CheckShape skips non-fox shapes,
                            // so the previous form's speed would otherwise stay.
                            moveSpeed = 160f;
                        }
                        else
                        {
                            currentAnimation = Idle;
                            moveSpeed = 160f;
                        }
                    }
                    else
                    {
                        shape = "Duck";
                    }
                }
                
            }

        }
        
        if (unlockedShapes[(int)Shapes.bear])
        {
            if (InputManager.Instance.GetKeyDown(Keyboard.Key.Num2) || dPadY == -100)//making the player change to the bear shape instead, ability two
            {
                if (shapeCooldown.ElapsedTime.AsMilliseconds() > shapeCooldownAmount)
                {
                    shapeCooldown.Restart();

                    if (shape == "Fox")
                    {
                        shape = "Bear";
                    }

                    else if (shape == "Bear")
                    {
                        shape = "Fox";

                        if (isMoving)
                        {
                            currentAnimation = Walk;
                            moveSpeed = 160f;
                        }
                        else
                        {
                            currentAnimation = Idle;
                            moveSpeed = 160f;
                        }
                    }

                    else
                    {
                        shape = "Bear";
                    }
                }
                
            }

        }
        if (unlockedShapes[(int)Shapes.beaver])
        {
            if (InputManager.Instance.GetKeyDown(Keyboard.Key.Num3) || dPadX == 100)//changing to the beaver shape, ability three
            {
                if (shapeCooldown.ElapsedTime.AsMilliseconds() > shapeCooldownAmount)
                {
                    shapeCooldown.Restart();

                    if (shape == "Fox")
                    {
                        shape = "Beaver";
                    }

                    else if (shape == "Beaver")
                    {
                        shape = "Fox";

                        if (isMoving)
                        {
                            currentAnimation = Walk;
                            moveSpeed = 160f;
                        }
                        else
                        {
                            currentAnimation = Idle;
                            moveSpeed = 160f;
                        }
                    }

                    else
                    {
                        shape = "Beaver";
                    }
                }

            }

        }
        if (unlockedShapes[(int)Shapes.crow])
        {
            if(InputManager.Instance.GetKeyDown(Keyboard.Key.Num4) || dPadY == 100)
            {
                if (shapeCooldown.ElapsedTime.AsMilliseconds() > shapeCooldownAmount)
                {
                    shapeCooldown.Restart();

                    if (shape == "Fox")
                    {
                        shape = "Crow";
                    }

                    else if (shape == "Crow")
                    {
                        shape = "Fox";

                        if (isMoving)
                        {
                            currentAnimation = Walk;
                            moveSpeed = 160f;
                        }
                        else
                        {
                            currentAnimation = Idle;
                            moveSpeed = 160f;
                        }
                    }

                    else
                    {
                        shape = "Crow";
                    }
                }
            }
        }
        return shape;
    }
     

    /// <summary>
    /// Checks the current shape of the player
    /// </summary>
    /// <param name="deltaTime">Time between each frame</param>
    /// <param name="shape">The current active shape</param>
    private void CheckShape(float deltaTime, string shape)
    {
        // The fox moves in Update's own call to Movement alone; an unknown shape name falls
        // through to normal movement again, so its input is handled twice per frame.
        if (currentShape != "Fox")
        {
            switch (shape)
            {
                case "Duck":
                    // The key only selects which form animation ShapeShift returns; it is not an
                    // input check.
                    currentAnimation = ShapeShift.Instance.CheckForm(Keyboard.Key.Num1, isMoving);
                    moveSpeed = 120f;
                    break;

                case "Bear":
                    // During a slam the attack animation is kept instead of the walk or idle form.
                    if (!isAttacking)
                    {
                        currentAnimation = ShapeShift.Instance.CheckForm(Keyboard.Key.Num2, isMoving);
                        moveSpeed = 190f;
                    }
                    break;

                case "Beaver":
                    // Beaver speed is left as is, so it keeps whatever speed was last set.
                    currentAnimation = ShapeShift.Instance.CheckForm(Keyboard.Key.Num3, isMoving);
                    break;

                case "Crow":
                    currentAnimation = ShapeShift.Instance.CheckForm(Keyboard.Key.Num4, isMoving);
                    moveSpeed = 320f;
                    break;

                default:
                    Movement(deltaTime);
                    break;
            }
        }
    }

    /// <summary>
    /// Handles the movement depending on the key pressed
    /// </summary>
    /// <param name="deltaTime">Time between each frame</param>
    private void Movement(float deltaTime)
    {
        //Blocks movement if a user is using an jump/attack ability
        if (!usingAbility)
        {
            // Analogue stick readings run from -100 to 100, so 50 is a half-tilt dead zone.
            if (InputManager.Instance.GetKeyPressed(Keyboard.Key.W) || Joystick.GetAxisPosition(0, Joystick.Axis.Y) < -50)
            {
                if (!usingAbility && currentShape == "Fox")
                {
                    currentAnimation = Walk;
                }
                keyNumber = (int)Direction.WALKING_UP;
                position.Y -= moveSpeed * deltaTime;


                isMoving = true;
            }
            if (InputManager.Instance.GetKeyPressed(Keyboard.Key.S) || Joystick.GetAxisPosition(0, Joystick.Axis.Y) >= 50)
            {
                if (!usingAbility && currentShape == "Fox")
                {
                    currentAnimation = Walk;
                }
                keyNumber = (int)Direction.WALKING_DOWN;
                position.Y += moveSpeed * deltaTime;


                isMoving = true;
            }
            if (InputManager.Instance.GetKeyPressed(Keyboard.Key.A) || Joystick.GetAxisPosition(0, Joystick.Axis.X) < -50)
            {
                if (!usingAbility && currentShape == "Fox")
                {
                    currentAnimation = Walk;
                }
                keyNumber = (int)Direction.WALKING_LEFT;
                position.X -= moveSpeed * deltaTime;


                isMoving = true;
            }
            if (InputManager.Instance.GetKeyPressed(Keyboard.Key.D) || Joystick.GetAxisPosition(0, Joystick.Axis.X) >= 50)
            {
                if (!usingAbility && currentShape == "Fox")
                {
                    currentAnimation = Walk;
                }
                keyNumber = (int)Direction.WALKING_RIGHT;
                position.X += moveSpeed * deltaTime;


                isMoving = true;
            }
        }

        //Or sets the player to idle
        if (!isMoving && currentAnimation == Walk)
        {
            currentAnimation = Idle;
        }
    }
    /// <summary>
    /// Updates the ability the player is using
    /// </summary>
    /// <param name="deltaTime">Time between each frame</param>
    private void UseAbility(string shape, float deltaTime)
    {
        switch (shape)
        {
            case "Duck":
                // Every overlapping water area sets the swim animation and speed; leaving the
                // water lets CheckShape restore 120 on the next frame.
                foreach(var waterArea in Game.Instance.waterObjects)
                {
                    if (CollisionManager.AABBvsAABB(aabb, waterArea.aabb))
                    {
                        currentAnimation = ShapeShift.Instance.CheckForm(Keyboard.Key.Numpad0, isMoving);
                        moveSpeed = 250f;
                    }
                }
                


                break;
            case "Bear":
                //Bear attack animation (slam)
                if(cooldown.ElapsedTime.AsMilliseconds() > cooldownWait)
                {
                    // The && binds before ||, so the gamepad button starts an attack whenever the
                    // cooldown allows, whatever usingAbility holds.
                    if (!usingAbility && InputManager.Instance.GetKeyUp(Keyboard.Key.Space) || Joystick.IsButtonPressed(0, 2))
                    {
                        currentAnimation = ShapeShift.Instance.CheckForm(Keyboard.Key.Numpad1, isMoving);
                        // The timer limits the attack animation to bearTimer, and the cooldown
                        // blocks the next attack for cooldownWait.
                        timer.Restart();
                        cooldown.Restart();

                        isAttacking = true;
                        usingAbility = true;
                    }

                    // The input clears usingAbility only when no attack runs, so the attack that
                    // it starts on this frame blocks walking until the attack ends.
                    if ((InputManager.Instance.GetKeyUp(Keyboard.Key.Space) || Joystick.IsButtonPressed(0, 2)) && !isAttacking)
                    {
                        usingAbility = false;
                    }
                }
                

                break;
            case "Beaver":
                break;
            case "Crow":
                break;

            default:
                // The jump cooldown shares the same clock as the bear attack, so each one delays
                // the other.
                if (cooldown.ElapsedTime.AsMilliseconds() > cooldownWait && !usingAbility && !isJumping)
                {
                    //Checks if the player is underneath the bridge and lets them jump up
                    if (CollisionManager.AABBvsAABB(aabb, Game.Instance.jumpArea.aabb))
                    {
                        if (InputManager.Instance.GetKeyUp(Keyboard.Key.Space) || Joystick.IsButtonPressed(0, 2))
                        {
                            currentAnimation = Jump;
                            timer.Restart();
                            cooldown.Restart();

                            isJumping = true;
                            usingAbility = true;
                        }
                    }
                   
                }
                if (InputManager.Instance.GetKeyUp(Keyboard.Key.Space) || Joystick.IsButtonPressed(0, 2))
                {
                    if (!isJumping)
                    {
                        usingAbility = false;
                    }
                }
                break;
        }       

        //Animation for jumping
        if (isJumping)
        {
            if(timer.ElapsedTime.AsMilliseconds() <= timerWait)
            {
                // Facing left the jump moves down-left; every other facing moves up-right, at 150
                // and 525 units per second.
                if (keyNumber == (int)Direction.WALKING_LEFT)
                {
                    // The animation is advanced again here, on top of the normal per-frame update,
                    // so it plays at double speed during a jump.
                    currentAnimation.Update(deltaTime);
                    position.Y += jumpHeight * deltaTime;
                    position.X -= jumpWidth * deltaTime;

                }
                else
                {
                    currentAnimation.Update(deltaTime);
                    position.Y -= jumpHeight * deltaTime;
                    position.X += jumpWidth * deltaTime;
                }
            }
            else
            {
                // Walking, blocked while the jump lasts, is free again once it ends.
                isJumping = false;
                usingAbility = false;
                // When the jump ends a moving non-fox shape keeps its current animation;
                // CheckShape replaces it on the next frame.
                if (!isMoving)
                {
                    currentAnimation = Idle;
                }
                else
                {
                    if (shape == "Fox")
                    {
                        currentAnimation = Walk;
                    }
                }

            }

        }
        //Animation for attacking
        else if (isAttacking)
        {
            if(timer.ElapsedTime.AsMilliseconds() <= bearTimer)
            {
                currentAnimation.Update(deltaTime);
            }
            else
            {
                isAttacking = false;
                usingAbility = false;
            }
        }

    }

    /// <summary>
    /// Unlocks an ability
    /// </summary>
    /// <param name="unlocked">True or false depending on if unlocked</param>
    /// <param name="name">Name of the ability</param>
    public void UnlockShape(bool unlocked, string name)
    {
        if (unlocked)
        {
            // Each shape unlocks only when its quest name matches and the quest manager reports
            // that quest as complete; any other name changes nothing.
            if (QuestManager.Instance.CheckQuestStatus(name) && name == "Ducklings")
            {
                unlockedShapes[(int)Shapes.duck] = unlocked;

            }
            if (QuestManager.Instance.CheckQuestStatus(name) && name == "Bear")
            {
                unlockedShapes[(int)Shapes.bear] = unlocked;

            }
            if (QuestManager.Instance.CheckQuestStatus(name) && name == "Beaver")
            {
                unlockedShapes[(int)Shapes.beaver] = unlocked;

            }
            if (QuestManager.Instance.CheckQuestStatus(name) && name == "Crow")
            {
                unlockedShapes[(int)Shapes.crow] = unlocked;

            }
        }
    }
}
