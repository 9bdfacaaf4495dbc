/*
 * Shows one key or controller-button prompt and runs the per-frame interaction rules of the game:
 * picking up, carrying and dropping the two apples and the necklace, returning ducklings,
 * delivering items to the bear and beaver, and pushing the stone with the ability. Initialize cuts
 * prompt sprites from the keyboard and controller textures into the keys table. AddInteraction
 * maps prompt names to keys, SetKeySprite picks the sprite that Draw renders, and Update clears it
 * again. PerformeInteraction reads and writes shared state on the Game singleton (flags, timer,
 * direction, object positions) and keeps stickHeldLeft between calls to detect stick edges.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using System;
using System.Collections.Generic;

/// <summary>
/// Represent the HUD of the In game interactions and Visual Feedback for the user
/// </summary>
public class Interact : GameObject
{
    /// <summary>
    /// Prompt identifiers, used here only as keys of the two dictionaries. Num1 to Num0 take 0 to
    /// 9, F is 15, Space is 35, and the controller members follow from 36 to 42.
    /// </summary>
    public enum Keys
    {
        Num1,
        Num2,
        Num3,
        Num4,
        Num5,
        Num6,
        Num7,
        Num8,
        Num9,
        Num0,
        F = 15,

        Space = 35,
        Controller_A,
        Controller_B,
        Controller_X,
        Controller_DPad_UP,
        Controller_DPad_Down,
        Controller_DPad_Left,
        Controller_DPad_Right
    }

    /// <summary>
    /// Prompt sprites built in Initialize; only F, Space, Controller_A, Controller_X and
    /// Controller_B get an entry, so other Keys values have no sprite.
    /// </summary>
    private Dictionary<Keys, Sprite> keys;
    /// <summary>
    /// Maps a prompt name such as "pickUp" to the Keys entry whose sprite SetKeySprite shows;
    /// filled through AddInteraction.
    /// </summary>
    internal Dictionary<string, Keys> interactions;

    /// <summary>
    /// The sprite Draw renders: either an empty Sprite or the very object stored in keys, so
    /// setting its position moves that stored prompt too.
    /// </summary>
    internal Sprite sprite;

    #region key attributes
    /// <summary>
    /// hardcoded texture values for all the different interactions
    /// </summary>
    private const int TILING_X = 10;
    private const int TILING_Y = 11;
    /// <summary>
    /// Side in pixels of one keyboard tile; tile column and row are multiplied by it, e.g. F at
    /// column 3, row 2 starts at (48, 32).
    /// </summary>
    private int textureSize = 16;

    private int fPosX = 3;
    private int fPosY = 2;

    private int spacePosX = 9;
    private int spacePosY = 5;


    /// <summary>
    /// Controller positions are already in pixels, not tile indices: A, B and X sit side by side at
    /// x = 0, 16 and 32.
    /// </summary>
    private Vector2i controller_aPos = new Vector2i(0, 0);
    private Vector2i controller_xPos = new Vector2i(32, 0);
    private Vector2i controller_bPos = new Vector2i(16, 0);

    /// <summary>
    /// Cached singleton through which PerformeInteraction reaches the game objects, flags and timer
    /// it changes.
    /// </summary>
    private Game Game = Game.Instance;

    /// <summary>
    /// Whether the stick was already pushed past halfway left on the last frame.
    /// </summary>
    private bool stickHeldLeft;

    #endregion
    /// <summary>
    /// Only creates the empty containers and an empty sprite; the prompt sprites come from
    /// Initialize, which reads the textures from AssetManager.
    /// </summary>
    public Interact() : base()
    {
        keys = new Dictionary<Keys, Sprite>();
        interactions = new Dictionary<string, Keys>();

        sprite = new Sprite();
    }
    /// <summary>
    /// Cuts each prompt out of its sheet and scales it by 1.5, so a 16 px key draws 24 px wide and
    /// the 32 px space bar 48 px. A second call throws, because Dictionary.Add rejects a key
    /// already present.
    /// </summary>
    public override void Initialize()
    {

        Texture tile_keyboard = AssetManager.Instance.GetTexture("Keyboard");
        Texture tile_controller = AssetManager.Instance.GetTexture("Controller");

        Sprite spr_F = new Sprite(tile_keyboard);
        Sprite spr_space = new Sprite(tile_keyboard);
        Sprite spr_controller_A = new Sprite(tile_controller);
        Sprite spr_controller_X = new Sprite(tile_controller);
        Sprite spr_controller_B = new Sprite(tile_controller);


        //F
        spr_F.TextureRect = new IntRect(
            new Vector2i(fPosX * textureSize, fPosY * textureSize),
            new Vector2i(textureSize, textureSize));

        spr_F.Scale *= 1.5f;

        //Space
        spr_space.TextureRect = new IntRect(new Vector2i(spacePosX * textureSize, spacePosY * textureSize),
            new Vector2i(textureSize * 2, textureSize));

        spr_space.Scale *= 1.5f;

        //Controller A
        spr_controller_A.TextureRect =
            new IntRect(controller_aPos, new Vector2i(textureSize, textureSize));

        spr_controller_A.Scale *= 1.5f;

        //Controller X
        spr_controller_X.TextureRect =
            new IntRect(controller_xPos, new Vector2i(textureSize, textureSize));

        spr_controller_X.Scale *= 1.5f;

        //Controller B
        spr_controller_B.TextureRect =
            new IntRect(controller_bPos, new Vector2i(textureSize, textureSize));

        spr_controller_B.Scale *= 1.5f;

        //add sprites to the dictionary
        keys.Add(Keys.F, spr_F);
        keys.Add(Keys.Space, spr_space);
        keys.Add(Keys.Controller_A, spr_controller_A);
        keys.Add(Keys.Controller_X, spr_controller_X);
        keys.Add(Keys.Controller_B, spr_controller_B);


    }

    /// <summary>
    /// Swaps in an empty Sprite, so a prompt chosen by SetKeySprite lasts only until the next
    /// Update.
    /// </summary>
    public override void Update(float deltaTime)
    {
        sprite = new Sprite();
    }

    /// <summary>
    /// Draws only the current sprite, so at most one prompt from this object is visible.
    /// </summary>
    public override void Draw(RenderWindow window)
    {
        window.Draw(sprite);
    }

    /// <summary>
    /// Represents the interaction cases
    /// </summary>

    public void PerformeInteraction(float deltaTime)
    {
        //Interaction with Apple 1
        if (CollisionManager.AABBvsAABB(Game.player.aabb, Game.apple.aabb) && !Game.ongoingInteract)
        {
            // Starts carrying on an F release or while controller button 0 is held; the outer
            // ongoingInteract check lets only one item be carried at a time.
            if (InputManager.Instance.GetKeyUp(Keyboard.Key.F) || Joystick.IsButtonPressed(0, 0))

            {
                // A connected controller decides which prompt object is updated: pickUp2 for a
                // controller, pickUp for the keyboard.
                if (Joystick.IsConnected(0))
                {
                    Game.pickUp2.SetKeySprite("pickUp2");
                }
                else if (!Joystick.IsConnected(0))
                {
                    Game.pickUp.SetKeySprite("pickUp");
                }
                // Restarting the shared timer begins the 1000 ms wait before a drop is accepted.
                Game.timer.Restart();
                Game.ongoingInteract = true;
                Game.appleInteract = true;
            }
        }

        // Runs on each call while the apple is carried, including the call that picked it up.
        if (Game.ongoingInteract && Game.appleInteract == true)
        {
            if (Joystick.IsConnected(0))
            {
                Game.pickUp2.SetKeySprite("putdown");
                // The prompt floats above the player: its y is the player's y minus twice
                // origin.Y, e.g. 32 px higher for an origin of (16, 16).
                Game.pickUp2.sprite.Position = new Vector2f(Game.player.sprite.Position.X, Game.player.sprite.Position.Y - Game.player.sprite.Origin.Y * 2);
            }
            else if (!Joystick.IsConnected(0))
            {
                Game.pickUp.SetKeySprite("pickUp");
                Game.pickUp.sprite.Position = new Vector2f(Game.player.sprite.Position.X, Game.player.sprite.Position.Y - Game.player.sprite.Origin.Y * 2);
            }



            // SFML joystick axes run from -100 to 100, so -50 means the stick is pushed more than
            // halfway left. Each hit flips the side the item is held on, once while it is held.
            if (InputManager.Instance.GetKeyDown(Keyboard.Key.A) || Joystick.GetAxisPosition(0, Joystick.Axis.X) < -50 && !stickHeldLeft)
            {
                // Because && binds tighter than ||, this runs on an A press, or when the stick
                // first crosses -50; flipping the sign moves the item to the player's other side.
                Game.direction *= -1;

            }
            // D, or walking up or down, forces the positive sign while keeping the magnitude, e.g.
            // -1.7 becomes 1.7.
            if (InputManager.Instance.GetKeyPressed(Keyboard.Key.D) || Game.player.keyNumber == (int)Player.Direction.WALKING_UP || Game.player.keyNumber == (int)Player.Direction.WALKING_DOWN)
            {
                Game.direction = Math.Abs(Game.direction);

            }

            // The x offset is origin.X times direction, and y is twice origin.Y lower; with origin
            // (16, 16) and direction -1, the apple sits at (x - 16, y + 32).
            Game.apple.sprite.Position = new Vector2f(Game.player.sprite.Position.X + Game.player.sprite.Origin.X * Game.direction, Game.player.sprite.Position.Y + Game.player.sprite.Origin.Y * 2);

            // appleBounds, centred on the new position, is refreshed only while carried; the bear
            // check below reads it, so a dropped apple keeps its last carried bounds.
            Game.apple.appleBounds = new FloatRect(new Vector2f(Game.apple.sprite.Position.X - Game.apple.Size.Width / 2, Game.apple.sprite.Position.Y - Game.apple.Size.Height / 2), new Vector2f(Game.apple.Size.Width, Game.apple.Size.Height));


            // With a 16x16 texture and origin (8, 8), this gives min = pos - (24, 16) and max =
            // pos + (24, 32), a 48 by 48 box around the item.
            Game.apple.aabb.min = Game.apple.sprite.Position - new Vector2f(Game.apple.sprite.TextureRect.Width, Game.apple.sprite.TextureRect.Height - Game.apple.sprite.Origin.Y) - Game.apple.sprite.Origin;
            Game.apple.aabb.max = Game.apple.sprite.Position + new Vector2f(Game.apple.sprite.TextureRect.Width, Game.apple.sprite.TextureRect.Height + Game.apple.sprite.Origin.Y) + Game.apple.sprite.Origin;

            if (Joystick.IsConnected(0))

            {
                if (Joystick.IsButtonPressed(0, 1))
                {
                    // A drop needs button 1 held and more than a second since pickup; clearing
                    // both flags leaves the item where it was last placed.
                    if (Game.timer.ElapsedTime.AsMilliseconds() > 1000)
                    {
                        Game.ongoingInteract = false;
                        Game.appleInteract = false;
                    }
                }
            }
            else if (InputManager.Instance.GetKeyUp(Keyboard.Key.F))
            {
                // Without the 1000 ms guard, the F release that started carrying would also end
                // it, since this block runs in the same call right after pickup.
                if (Game.timer.ElapsedTime.AsMilliseconds() > 1000)
                {
                    Game.ongoingInteract = false;
                    Game.appleInteract = false;
                }
            }
        }

        //Interaction with Apple 2
        if (CollisionManager.AABBvsAABB(Game.player.aabb, Game.apple2.aabb) && !Game.ongoingInteract)
        {
            // Same pickup, carry and drop rules as the first apple, with its own apple2Interact
            // flag.
            if (InputManager.Instance.GetKeyUp(Keyboard.Key.F) || Joystick.IsButtonPressed(0, 0))

            {
                if (Joystick.IsConnected(0))
                {
                    Game.pickUp2.SetKeySprite("pickUp2");
                }
                else if (!Joystick.IsConnected(0))
                {
                    Game.pickUp.SetKeySprite("pickUp");
                }
                Game.timer.Restart();
                Game.ongoingInteract = true;
                Game.apple2Interact = true;
                // Sets the offset factor to 1.7, so this apple is held farther out: with origin.X
                // 16 it sits 27.2 px to the right until A flips the sign. The first apple keeps
                // whatever factor is left here.
                Game.direction = 1.7f;
            }
        }

        if (Game.ongoingInteract && Game.apple2Interact == true)
        {
            if (Joystick.IsConnected(0))
            {
                Game.pickUp2.SetKeySprite("putdown");
                Game.pickUp2.sprite.Position = new Vector2f(Game.player.sprite.Position.X, Game.player.sprite.Position.Y - Game.player.sprite.Origin.Y * 2);
            }
            else if (!Joystick.IsConnected(0))
            {
                Game.pickUp.SetKeySprite("pickUp");
                Game.pickUp.sprite.Position = new Vector2f(Game.player.sprite.Position.X, Game.player.sprite.Position.Y - Game.player.sprite.Origin.Y * 2);
            }


            if (InputManager.Instance.GetKeyDown(Keyboard.Key.A) || Joystick.GetAxisPosition(0, Joystick.Axis.X) < -50 && !stickHeldLeft)
            {
                Game.direction *= -1;

            }
            if (InputManager.Instance.GetKeyPressed(Keyboard.Key.D) || Game.player.keyNumber == (int)Player.Direction.WALKING_UP || Game.player.keyNumber == (int)Player.Direction.WALKING_DOWN)
            {
                Game.direction = Math.Abs(Game.direction);

            }

            Game.apple2.sprite.Position = new Vector2f(Game.player.sprite.Position.X + Game.player.sprite.Origin.X * Game.direction, Game.player.sprite.Position.Y + Game.player.sprite.Origin.Y * 2);

            Game.apple2.appleBounds = new FloatRect(new Vector2f(Game.apple2.sprite.Position.X - Game.apple2.Size.Width / 2, Game.apple2.sprite.Position.Y - Game.apple2.Size.Height / 2), new Vector2f(Game.apple2.Size.Width, Game.apple2.Size.Height));


            Game.apple2.aabb.min = Game.apple2.sprite.Position - new Vector2f(Game.apple2.sprite.TextureRect.Width, Game.apple2.sprite.TextureRect.Height - Game.apple2.sprite.Origin.Y) - Game.apple2.sprite.Origin;
            Game.apple2.aabb.max = Game.apple2.sprite.Position + new Vector2f(Game.apple2.sprite.TextureRect.Width, Game.apple2.sprite.TextureRect.Height + Game.apple2.sprite.Origin.Y) + Game.apple2.sprite.Origin;

            if (Joystick.IsConnected(0))

            {
                if (Joystick.IsButtonPressed(0, 1))
                {
                    if (Game.timer.ElapsedTime.AsMilliseconds() > 1000)
                    {
                        Game.ongoingInteract = false;
                        Game.apple2Interact = false;
                    }
                }
            }
            else if (InputManager.Instance.GetKeyUp(Keyboard.Key.F))
            {
                if (Game.timer.ElapsedTime.AsMilliseconds() > 1000)
                {
                    Game.ongoingInteract = false;
                    Game.apple2Interact = false;
                }
            }

        }

        //Interaction with Necklace
        if (CollisionManager.AABBvsAABB(Game.player.aabb, Game.necklace.aabb) && Game.isPickable == true && !Game.ongoingInteract)
        {
            // Same pickup rules again, but the outer check also needs isPickable, which the beaver
            // delivery below clears.
            if (InputManager.Instance.GetKeyUp(Keyboard.Key.F) || Joystick.IsButtonPressed(0, 0))

            {
                if (Joystick.IsConnected(0))
                {
                    Game.pickUp2.SetKeySprite("pickUp2");
                }
                else if (!Joystick.IsConnected(0))
                {
                    Game.pickUp.SetKeySprite("pickUp");
                }
                Game.timer.Restart();
                Game.ongoingInteract = true;
                Game.necklaceInteract = true;
            }
        }

        if (Game.ongoingInteract && Game.necklaceInteract == true)
        {
            if (Joystick.IsConnected(0))
            {
                Game.pickUp2.SetKeySprite("putdown");
                Game.pickUp2.sprite.Position = new Vector2f(Game.player.sprite.Position.X, Game.player.sprite.Position.Y - Game.player.sprite.Origin.Y * 2);
            }
            else if (!Joystick.IsConnected(0))
            {
                Game.pickUp.SetKeySprite("pickUp");
                Game.pickUp.sprite.Position = new Vector2f(Game.player.sprite.Position.X, Game.player.sprite.Position.Y - Game.player.sprite.Origin.Y * 2);
            }



            if (InputManager.Instance.GetKeyDown(Keyboard.Key.A) || Joystick.GetAxisPosition(0, Joystick.Axis.X) < -50 && !stickHeldLeft)
            {
                Game.direction *= -1;

            }
            if (InputManager.Instance.GetKeyPressed(Keyboard.Key.D) || Game.player.keyNumber == (int)Player.Direction.WALKING_UP || Game.player.keyNumber == (int)Player.Direction.WALKING_DOWN)
            {
                Game.direction = Math.Abs(Game.direction);

            }

            Game.necklace.sprite.Position = new Vector2f(Game.player.sprite.Position.X + Game.player.sprite.Origin.X * Game.direction, Game.player.sprite.Position.Y + Game.player.sprite.Origin.Y * 2);

            // necklaceBounds plays the same role as appleBounds: refreshed only while carried and
            // read by the beaver check.
            Game.necklace.necklaceBounds = new FloatRect(new Vector2f(Game.necklace.sprite.Position.X - Game.necklace.Size.Width / 2, Game.necklace.sprite.Position.Y - Game.necklace.Size.Height / 2), new Vector2f(Game.necklace.Size.Width, Game.necklace.Size.Height));


            Game.necklace.aabb.min = Game.necklace.sprite.Position - new Vector2f(Game.necklace.sprite.TextureRect.Width, Game.necklace.sprite.TextureRect.Height - Game.necklace.sprite.Origin.Y) - Game.necklace.sprite.Origin;
            Game.necklace.aabb.max = Game.necklace.sprite.Position + new Vector2f(Game.necklace.sprite.TextureRect.Width, Game.necklace.sprite.TextureRect.Height + Game.necklace.sprite.Origin.Y) + Game.necklace.sprite.Origin;

            if (Joystick.IsConnected(0))

            {
                if (Joystick.IsButtonPressed(0, 1))
                {
                    if (Game.timer.ElapsedTime.AsMilliseconds() > 1000)
                    {
                        Game.ongoingInteract = false;
                        Game.necklaceInteract = false;
                    }
                }
            }
            else if (InputManager.Instance.GetKeyUp(Keyboard.Key.F))
            {
                if (Game.timer.ElapsedTime.AsMilliseconds() > 1000)
                {
                    Game.ongoingInteract = false;
                    Game.necklaceInteract = false;
                }
            }

        }

        //Interaction between Duckling 1 and the Duck
        if (Game.duckling1.movementRect.Intersects(Game.duck.duckBounds))
        {
            // The done flag is never cleared here, so a duckling counts as returned even if it
            // later leaves the duck.
            Game.duckling1_Done = true;

            // CheckQuestStatus indexes its dictionary directly, so "Ducklings" must have been
            // added with AddQuest before this runs, or a KeyNotFoundException is thrown.
            if (Game.duckling1_Done && !QuestManager.Instance.CheckQuestStatus("Ducklings"))
            {
                Game.duckling1.DeactivateMovementRect(Game.duckling1_Done);

                //check for other ducklings
                if (Game.duckling2_Done && Game.duckling3_Done)
                {
                    // The quest completes on whichever duckling arrives last; the flag passed is
                    // true at this point.
                    QuestManager.Instance.SetQuestStatus("Ducklings", Game.duckling1_Done);
                    Game.duckQuest = Game.duckling1_Done;
                }
            }
        }

        //Interaction between Duckling 2 and the Duck
        if (Game.duckling2.movementRect.Intersects(Game.duck.duckBounds))
        {
            Game.duckling2_Done = true;
            if (Game.duckling2_Done && !QuestManager.Instance.CheckQuestStatus("Ducklings"))
            {
                Game.duckling2.DeactivateMovementRect(Game.duckling2_Done);

                //check for other ducklings
                if (Game.duckling1_Done && Game.duckling3_Done)
                {
                    QuestManager.Instance.SetQuestStatus("Ducklings", Game.duckling2_Done);
                    Game.duckQuest = Game.duckling2_Done;
                }
            }
        }

        //Interaction between Duckling 3 and the Duck
        if (Game.duckling3.movementRect.Intersects(Game.duck.duckBounds))
        {
            Game.duckling3_Done = true;
            if (Game.duckling3_Done && !QuestManager.Instance.CheckQuestStatus("Ducklings"))
            {
                Game.duckling3.DeactivateMovementRect(Game.duckling3_Done);

                //check for other ducklings
                if (Game.duckling1_Done && Game.duckling2_Done)
                {
                    QuestManager.Instance.SetQuestStatus("Ducklings", Game.duckling3_Done);
                    Game.duckQuest = Game.duckling3_Done;
                }
            }
        }

        //Interaction between Apple and Bear                 
        if (Game.apple.appleBounds.Intersects(Game.bearQuestArea.bounds) && Game.apple2.appleBounds.Intersects(Game.bearQuestArea.bounds)
                    && !Game.appleInteract && !Game.apple2Interact)
        {
            // Reached only when both apples' bounds overlap the bear area at once and neither is
            // being carried.
            Game.bear.isDone = true;
            // layDown is the bear's own timer, separate from Game.timer.
            Game.bear.layDown.Restart();
            Game.bearQuest = true;
            QuestManager.Instance.SetQuestStatus("Bear", Game.bearQuest);

            // Move Object far far away...
            Game.apple.sprite.Position = Game.outOfBounds;
            Game.apple2.sprite.Position = Game.outOfBounds;
        }

        //Interaction between Necklace and Beaver                 
        if (Game.necklace.necklaceBounds.Intersects(Game.beaverQuestArea.bounds) && !Game.necklaceInteract)
        {
            // The necklace must be dropped, not carried, inside the beaver area.
            Game.beaver.isDone = true;
            Game.beaverQuest = true;
            // Clearing isPickable blocks the necklace pickup above from then on.
            Game.isPickable = false;
            QuestManager.Instance.SetQuestStatus("Beaver", Game.beaverQuest);
            Game.player.UnlockShape(Game.beaverQuest, "Beaver");
            // Parks the necklace beside the beaver: x is the beaver's x plus half its width plus
            // origin.X, and y is twice origin.Y below.
            Game.necklace.sprite.Position = new Vector2f(Game.beaver.sprite.Position.X + Game.beaver.Size.Width / 2 + Game.beaver.sprite.Origin.X, Game.beaver.sprite.Position.Y + Game.beaver.sprite.Origin.Y * 2);
        }

        //Interaction trigger for the fox's jump
        if (CollisionManager.AABBvsAABB(Game.player.aabb, Game.jumpArea.aabb) && !Game.abilityUsage)
        {
            // A Space release or held button 2 opens a one-second ability window, shown through
            // the ability prompt object.
            if (InputManager.Instance.GetKeyUp(Keyboard.Key.Space) || Joystick.IsButtonPressed(0, 2))
            {
                Game.ability.SetKeySprite("ability");
                Game.timer.Restart();
                Game.abilityUsage = true;
            }
        }
        if (Game.abilityUsage)
        {
            // Ends the window once more than 1000 ms have passed since the last restart of the
            // shared timer.
            if (Game.timer.ElapsedTime.AsMilliseconds() > 1000)
            {
                Game.abilityUsage = false;
            }
        }

        // Touching the stone records the contact side through the collision manifold; the ability
        // can also be started here without the jump area.
        if (CollisionManager.AABBvsAABB(Game.player.aabb, Game.stone.aabb))
        {
            CollisionManager.Direction dir = CollisionManager.GetDirection(CollisionManager.GenerateCollisionManifold(Game.player.aabb, Game.stone.aabb));
            
            if(!Game.abilityUsage)
            {
                if(InputManager.Instance.GetKeyUp(Keyboard.Key.Space) || Joystick.IsButtonPressed(0, 2))
                {
                    // Game.timer is shared with carrying, so restarting it here also resets the
                    // drop wait of a carried item.
                    Game.timer.Restart();
                    Game.abilityUsage = true;
                }
            }
           


            if(dir == CollisionManager.Direction.Bottom)
            {

                Game.bearDirection = dir;
            }

            if(dir == CollisionManager.Direction.Top)
            {
                // A Top contact is stored only while less than bearTimer ms have passed on the
                // shared timer; a Bottom contact is stored at once.
                if(Game.timer.ElapsedTime.AsMilliseconds() < Game.bearTimer)
                {
                    Game.bearDirection = dir;
                }
            }


        }

        // During the window, MoveStone gets the stored direction as its enum integer, deltaTime
        // and the bear's strength truncated to int; bearDirection persists after contact ends, so
        // the call still happens without touching the stone.
        if (Game.abilityUsage)
        {
            if(Game.bearDirection == CollisionManager.Direction.Bottom)
            {
                Game.stone.MoveStone((int)Game.bearDirection, deltaTime, (int)Game.bear.strength);
            }
            if(Game.bearDirection == CollisionManager.Direction.Top)
            {
                Game.stone.MoveStone((int)Game.bearDirection, deltaTime, (int)Game.bear.strength);
            }
          
            if (Game.timer.ElapsedTime.AsMilliseconds() > 1000)
            {
                Game.abilityUsage = false;
            }
        }

        // Stored after all checks, so the three carry blocks compare this call's stick reading
        // with the previous call's.
        stickHeldLeft = Joystick.GetAxisPosition(0, Joystick.Axis.X) < -50;
    }


    /// <summary>
    /// Changes the key sprite according to the interaction name
    /// </summary>
    public void SetKeySprite(string name)
    {
        
        // Two lookups: name to key through interactions, then key to sprite through keys. If
        // either is missing the current sprite stays, e.g. a name mapped to Num1 changes nothing,
        // since Num1 has no sprite.
        Keys key;
        Sprite sprt;
        
        if (interactions.TryGetValue(name, out key))
        {
            if (keys.TryGetValue(key, out sprt))
            {
                sprite = sprt;
            }
 
        }



    }



    /// <summary>
    /// Adds an interaction to the game
    /// </summary>
    public void AddInteraction(string name, Keys key)
    {
        // The first key registered for a name wins; later calls with the same name are ignored
        // rather than throwing.
        if (!interactions.ContainsKey(name))
        {
            interactions.Add(name, key);
        }
    }


    /// <summary>
    /// Reports an empty rectangle, so this object has no size of its own.
    /// </summary>
    public override IntRect Size => new IntRect();
}
