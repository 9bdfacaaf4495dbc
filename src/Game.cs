/*
 * Runs the whole game as one shared instance: the constructor opens the window, hooks window
 * events and registers every asset under a string key, and Run then calls Initialize once before
 * looping over events, Update and Draw until the window closes. Initialize depends on its own call
 * order: game objects must exist before the view, logo and HUD are placed around the player, and
 * the background scale must be set before the water and other tile bounds are sized from it.
 * Per-frame state such as quest flags, interaction flags and object references sits in internal
 * fields, so any class in the assembly can read or change it through Instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SFML.Graphics;
using SFML.Window;
using SFML.System;
using SFML.Audio;

/* A singleton for managing the game state and methods. 
This class is responsible for initializing, updating, and drawing all game objects, as well as handling events and input.
It also manages the game window, view, and various game assets such as textures, sprites, and music.
It uses various managers for input, assets, quests, shape shifting, heads-up display (HUD), emotes, and collision handling. 
The game consists of the player and various other objects.
The game also includes quests, water and other game objects. */
public class Game
{
    // Singleton instance
    private static readonly Game instance = new Game();

    // Assets constants
    private const string PLAYER_ASSET_PATH = "./assets/fox_sheet.png";

    /// <summary>
    /// These paths are relative to the process working directory, not to the executable. Each is
    /// registered under a key in InitializeAssets, and other classes fetch it by that key; for
    /// example, Apple asks for "Items", which maps to ITEM_ASSET_PATH.
    /// </summary>
    private const string BEAR_ASSET_PATH = "./assets/Bear.png";
    private const string BEAVER_ASSET_PATH = "./assets/Beaver.png";
    private const string DUCK_ASSET_PATH = "./assets/Duck.png";
    private const string DUCKLING_ASSET_PATH = "./assets/Duckling.png";
    private const string CROW_ASSET_PATH = "./assets/Crow.png";

    private const string ITEM_ASSET_PATH = "./assets/summer_items.png";

    private const string BACKGROUND_PATH = "./assets/Map.png";

    private const string KEYBOARD_ASSET_PATH = "./assets/keyboard.png";
    private const string CONTROLLER_ASSET_PATH = "./assets/xbox.png";

    private const string LOGO_PATH = "./assets/logo.png";

    private const string UI_ASSET_PATH = "./assets/ui_sheet.png";

    private const string EMOTE_ASSET_PATH = "./assets/emotes.png";

    private const string NECKLACE_ASSET_PATH = "./assets/necklace.png";

    private const string FONT_PATH = "./assets/pixel.ttf";
    
    /// <summary>
    /// The two WAV files are registered as music, which AssetManager hands back as Music objects
    /// that Initialize plays. The crow file is loaded as a sound buffer instead.
    /// </summary>
    private const string FOREST_AMBIENT_PATH = "./assets/forest.wav";
    private const string MUSIC_PATH = "./assets/adventure_theme.wav";
    private const string CROW_SOUND_PATH = "./assets/crow.ogg";

    // Managers and Singletons
    private AssetManager AssetManager = AssetManager.Instance;
    /// <summary>
    /// Field initializers run before the constructor body, so each manager's Instance is fetched
    /// before the window exists or any asset is loaded.
    /// </summary>
    private InputManager InputManager = InputManager.Instance;
    private QuestManager QuestManager = QuestManager.Instance;
    private ShapeShift ShapeShift = ShapeShift.Instance;
    private Hud Hud = Hud.Instance;
    private Emote Emote = Emote.Instance;
    private CollisionManager CollisionManager = CollisionManager.Instance;

    // Singleton instance getter
    public static Game Instance
    {
        // The static readonly field is built the first time the Game type is used, so that first
        // access is what opens the window and loads all assets.
        get { return instance; }
    }

    // Drawables
    private List<Drawable> drawables = new List<Drawable>();

    /// <summary>
    /// Update and Draw walk this list in insertion order. The apples, stone and necklace come
    /// first, then the animals, and the HUD, which Initialize adds last, is drawn over them.
    /// </summary>
    private List<GameObject> gameObjects = new List<GameObject>();

    // Window
    private VideoMode mode;
    /// <summary>
    /// Internal so that other classes can reach the window, for example when
    /// InputManager.Initialize is given it.
    /// </summary>
    internal RenderWindow window;
    private Image icon;

    // View
    View view = new View();

    // Background
    Sprite background;

    // Bounds
    // Jump section bounds
    private Vector2f jumpSpace = new Vector2f(-465, -700);
    /// <summary>
    /// Together with jumpSpace, this gives the position and size of jumpArea, which Initialize
    /// builds.
    /// </summary>
    private Vector2f jumpAreaSize = new Vector2f(265, 350);

    // Value for drawing upper and left bound
    private float posXoffSet = 400;
    /// <summary>
    /// The background sprite is placed this far to the left of and above the play bounds.
    /// </summary>
    private float posYoffSet = 400;

    // Value for drawing lower and right bound
    private float boundsOffSetX = 750;
    /// <summary>
    /// This amount is subtracted from the background texture size before it is added to the window
    /// size, giving the extent passed to Bounds.SetBounds.
    /// </summary>
    private float boundsOffSetY = 600;

    // Emote stuff
    internal int bearTimer = 200;
    internal bool isPickable = true;
    internal Clock timer = new Clock();

    // Side of the fox a carried item is held on, in origin widths: positive right, negative left
    internal float direction = 1.7f;

    // Time
    private float gameTime;
    /// <summary>
    /// Seconds since the previous frame, taken from clock.Restart in Run and passed to every Update
    /// call.
    /// </summary>
    private float deltaTime;

    // Quests
    private Dictionary<string, bool> Quests = new Dictionary<string, bool>();
    /// <summary>
    /// Each text is registered with QuestManager under the key also used in Quests and matched in
    /// CheckQuests: "Ducklings", "Bear", "Beaver" or "Crow".
    /// </summary>
    private string duckQuest_Text = "Find the 3 missing Ducklings";
    private string bearQuest_Text = "Bring the Bear 2 Apples";
    private string beaverQuest_Text = "Find something the Beaver hasn't seen before";
    private string crowQuest_Text = "Catch the Crow 4 times";

    // Debug/Misc
    private bool debugMode;

    private Sprite logo;

    /// <summary>
    /// Update recomputes this every frame as the inverse of anyKeyPressed. The code in this class
    /// only ever sets anyKeyPressed to true, so once any input has been seen the start screen stays
    /// off.
    /// </summary>
    internal bool startScreen = false;
    private bool anyKeyPressed = false;

    // Game Objects
    //Player
    internal Player player;

    // Everything we need bounds for
    internal Bear bear;
    internal CollisionManager.Direction? bearDirection;
    internal Beaver beaver;
    internal Crow crow;
    internal Duck duck;
    internal Duckling duckling1;
    internal Duckling duckling2;
    internal Duckling duckling3;

    internal Apple apple;
    internal Apple apple2;

    // As long as no fruits are picked up, set the position off screen
    internal Vector2f outOfBounds = new Vector2f(-9999, -9999);
    internal bool appleInteract;
    internal bool apple2Interact;

    internal Stone stone;
    internal bool stoneInteract;

    internal Necklace necklace;
    internal bool necklaceInteract;

    /// <summary>
    /// These are two separate input sets: pickUp and ability respond to the keyboard (F and Space),
    /// while pickUp2 and ability2 respond to the controller. pickUp2 carries both a pick-up and a
    /// put-down action.
    /// </summary>
    internal Interact pickUp;
    internal Interact pickUp2;
    internal Interact ability;
    internal Interact ability2;

    /// <summary>
    /// A separate Interact instance whose PerformeInteraction runs once per frame, after collisions
    /// have been checked.
    /// </summary>
    private Interact Interacts;
    internal bool abilityUsage = false;
    internal bool ongoingInteract = false;

    internal bool ducklingInteract = false;
    internal bool duckling1_Done = false;
    internal bool duckling2_Done = false;
    internal bool duckling3_Done = false;

    internal MapBounds jumpArea;
    internal List<MapBounds> waterObjects;
    internal List<MapBounds> otherObjects;
    /// <summary>
    /// These flags are copied by value into the Quests dictionary when it is built. CheckQuests
    /// reads the fields themselves and uses the dictionary only for its keys.
    /// </summary>
    internal bool duckQuest = false;

    internal bool bearQuest = false;
    internal bool beaverQuest = false;

    internal MapBounds bearQuestArea;
    internal MapBounds beaverQuestArea;

    internal List<MapBounds> crowAreas;
    internal bool catchCrow = false;

    // Music
    Music theme;
    Music forest_ambient;

    /// <summary>
    /// The window has to exist before its events can be subscribed to. Assets are loaded here, but
    /// the game objects are only created later, when Run calls Initialize.
    /// </summary>
    public Game()
    {
        // Game window initialization
        mode = new VideoMode(1080, 720);
        string title = "A Foxes Shapes";
        icon = new Image("./assets/fox_icon.png");
        window = new RenderWindow(mode, title);
        // Hands SFML the icon's width, height and pixel array.
        window.SetIcon(icon.Size.X, icon.Size.Y, icon.Pixels);

        // Event-Handling
        window.Closed += new EventHandler(OnWindowClose);
        // Escape closes the window just as the close button does. Run's loop ends the next time it
        // checks IsOpen.
        window.KeyPressed += new EventHandler<KeyEventArgs>(OnKeyPressed);
        window.Resized += new EventHandler<SizeEventArgs>(OnResized);
        window.SetMouseCursorVisible(false);

        InitializeAssets();
    }

    // Close the game window
    private void OnWindowClose(object sender, EventArgs e)
    {
        window.Close();
    }

    // Key pressed event handling
    private void OnKeyPressed(object sender, KeyEventArgs e)
    {
        if (e.Code == Keyboard.Key.Escape)
        {
            window.Close();
        }
    }

    // Event handler for resizing window without distortion
    private void OnResized(object sender, SizeEventArgs e)
    {
        // Get window's aspect ratio
        float windowRatio = (float)mode.Width / mode.Height;

        // Calculate new window's aspect ratio
        float newWindowRatio = (float)e.Width / e.Height;

        // Calculate scale factor
        float scaleFactor = 1;
        // Letterboxing: when the new window is relatively taller, the scale follows the width;
        // otherwise it follows the height. For example, a 1920x1080 window has a ratio of 1.78,
        // which is above 1.5, so the scale is 1080/720 = 1.5.
        if (windowRatio > newWindowRatio)
        {
            scaleFactor = (float)e.Width / mode.Width;
        }
        else
        {
            scaleFactor = (float)e.Height / mode.Height;
        }

        // Calculate new scaled width and height
        float newScaledWidth = e.Width / scaleFactor;
        // Continuing the 1920x1080 example, dividing by the scale of 1.5 gives 1280x720 in the
        // original 1080x720 pixel space.
        float newScaledHeight = e.Height / scaleFactor;

        // Calculate new offset: the bars left over on each side, in the same scaled pixels
        float offsetX = (newScaledWidth - mode.Width) / 2;
        // In the example, offsetX = (1280 - 1080) / 2 = 100 and offsetY = 0, so the bars appear on
        // the left and right only.
        float offsetY = (newScaledHeight - mode.Height) / 2;

        // Update the window's own viewport, in fractions of the window
        window.GetView().Viewport = new FloatRect(offsetX / newScaledWidth, offsetY / newScaledHeight, mode.Width / newScaledWidth, mode.Height / newScaledHeight);
        // The viewport becomes (100/1280, 0, 1080/1280, 1) = (0.078, 0, 0.844, 1). For a 1080x1080
        // window the else branch applies instead, giving a scale of 1 and a viewport of (0, 0.167,
        // 1, 0.667). The view is handed back to SetView so that the window uses the changed
        // viewport.
        window.SetView(window.GetView());
    }

    // Start the game
    public void Run()
    {
        // Initialize the game
        Initialize();

        // Game loop
        Clock clock = new Clock();
        // Each iteration is exactly one frame.
        while (window.IsOpen)
        {
            // Update the clock
            deltaTime = clock.Restart().AsSeconds();
            
            // Handle pending events
            HandleEvent();

            // Update 
            Update(deltaTime);

            // Draw 
            Draw();

        }
    }

    /* Initialize the game's initial state and resources.
    This method is responsible for setting up the game's view, window, and initializes the 'Jump'-bounds, InputManager, ShapeShift, Emote, Interact, and Quests components. 
    It also sets the background image, adds the HUD to the game objects, plays theme and forest ambience music, and initializes the CollisionManager and Interacts components. */
    private void Initialize()
    {
        // Initialize the jump bounds
        jumpArea = new MapBounds(jumpSpace, jumpAreaSize);
            
        // Initializes the managers
        InputManager.Initialize(this.window);
        // Interacts and quests are set up before the game objects are created. InputManager
        // receives the window first, presumably so that it can read input from it.
        ShapeShift.Initialize();
        Emote.Initialize();
        InitializeInteracts();
        InitializeQuests();

        // Initialize the game objects
        InitializeGameObjects();

        // Background Image
        background = new Sprite(AssetManager.GetTexture("Background"));
        // This texture size feeds both the play bounds and the background scale further down.
        Vector2u textureSize = background.Texture.Size;
        drawables.Add(background);

        // View and Window
        view = new View(player.Position, (Vector2f)window.Size / 2);
        // The view is centred on the player and given half the window size, so a 1080x720 window
        // shows a 540x360 area of the world: every world pixel appears twice as large.
        window.SetView(view);
        window.GetView().Center = player.sprite.Position;
        window.SetView(window.GetView());
        
        // Initializes the bounds for the game
        Bounds.SetBounds(new Vector2f(window.Size.X + (textureSize.X - boundsOffSetX), window.Size.Y + (textureSize.Y - boundsOffSetY)));

        // Setting background position and scale to fit the game bounds
        background.Position = new Vector2f(Bounds.leftBound - posXoffSet, Bounds.upperBound - posYoffSet);
        // With the constant 0.0035, a texture 1000 pixels wide would get an X scale of 0.0035 *
        // (1000 - 200) = 2.8.
        float textureWidth = 200; // The width of our background texture - the scale we previously set for the play field, divided by 2, since each side needs to be scaled to textureWidth  
        float backgroundScaleX = 0.0035f * (textureSize.X - textureWidth ); 
        float backgroundScaleY = 0.0035f * textureSize.Y;
        background.Scale = new Vector2f(backgroundScaleX, backgroundScaleY);

        //InitializeWater
        InitializeWater();
        InitializeOtherBounds();
        // Reads the crow's start and target positions, so it must come after InitializeGameObjects
        // has created the crow.
        InitializeCrowAreas();

        // Quest area around the bear
        bearQuestArea = new MapBounds(new Vector2f(bear.position.X - bear.Size.Width / 1.5f, bear.position.Y), new Vector2f(bear.Size.Width * 1.5f, bear.Size.Height * 1.5f));

        // Quest area around the beaver
        beaverQuestArea = new MapBounds(new Vector2f(beaver.position.X - beaver.Size.Width / 1.5f, beaver.position.Y), new Vector2f(beaver.Size.Width * 1.5f, beaver.Size.Height * 1.5f));
        
        // Logo
        Texture logoTexture = AssetManager.GetTexture("Logo");
        // Smoothing filters the scaled-down logo linearly instead of leaving it pixelated.
        logoTexture.Smooth = true;
        logo = new Sprite(logoTexture);
        // The logo is placed relative to the player's starting position, above and to the left of
        // the fox.
        logo.Position = player.position - new Vector2f(player.Size.Width * 2 + player.Size.Width / 2 + player.sprite.Origin.X, player.Size.Height * 2);
        logo.Scale = new Vector2f(0.3f, 0.25f);
        // Set the game into start screen mode
        startScreen = true;

        // HUD
        Hud.SetPosition(player.position + new Vector2f(-player.Size.Width, player.Size.Height + player.sprite.Origin.Y));
        // Added to gameObjects after the items and animals, so the HUD is updated and drawn after
        // them.
        Hud.Initialize();
        gameObjects.Add(Hud);

        //Music
        theme = AssetManager.GetMusic("Theme");
        // Loop is set before Play so that the theme repeats. The volume, on SFML's 0-100 scale, is
        // lowered right after playback starts.
        theme.Loop = true;
        theme.Play();
        theme.Volume = 20f;

        forest_ambient = AssetManager.GetMusic("Forest");
        forest_ambient.Loop = true;
        forest_ambient.Play();
        forest_ambient.Volume = 40f;

        // Initialized last, once the objects, water, other bounds and quest areas it may check
        // already exist.
        CollisionManager.Initialize();
        Interacts = new Interact();
        Interacts.Initialize();
    }

    // Update the game state based on input, collisions, etc.
    private void Update(float deltaTime)
    {

        // Start screen
        startScreen = anyKeyPressed == false;
        // The world keeps updating behind the start screen; ShowStartScreen only recentres the
        // view and polls for the first input.
        ShowStartScreen(deltaTime);

        // F1 is read on key release, so holding the key toggles debug mode only once.
        DebugMode();

        // Time
        gameTime += deltaTime;

        // Interaction
        pickUp.Update(deltaTime);
        // The interaction inputs are updated before the objects and the player, so this frame's
        // presses are already known when those update.
        ability.Update(deltaTime);
        pickUp2.Update(deltaTime);
        ability2.Update(deltaTime);

        // Update all game objects
        foreach (GameObject obj in gameObjects)
        {
            // Every listed object, HUD included, recomputes its state here. Apples, for instance,
            // rebuild appleBounds and their AABB from the sprite's current position.
            obj.Update(deltaTime);
        }
        
        // Player
        player.Update(deltaTime);
        // This differs from the offset position used in Initialize: from now on the HUD is
        // anchored at the player's position itself.
        Hud.SetPosition(player.position);

        // Collision
        CollisionManager.CheckBounds();

        // Interactions
        Interacts.PerformeInteraction(deltaTime);

        // Quest
        CheckQuests();

        // Input
        InputManager.Update(deltaTime);

        // Update View
        window.GetView().Center = player.sprite.Position;
        // The view is recentred after the player has moved and collisions have pushed it back, so
        // the camera follows the final position for the frame.
        window.SetView(window.GetView());
    }

    // Draw the game object
    private void Draw()
    {
        // Clear screen
        window.Clear(Color.Black);

        // Background
        foreach (Drawable i in drawables)
        {
            // The background is drawn first, so everything after it appears on top.
            window.Draw(i);
        }

        // Game objects
        foreach (GameObject obj in gameObjects)
        {
            obj.Draw(window);
        }

        // The player is not in gameObjects and is drawn after them, so the fox covers items and
        // animals it overlaps.
        player.Draw(window);

        pickUp.Draw(window);
        ability.Draw(window);
        pickUp2.Draw(window);
        ability2.Draw(window);

        // Draw logo
        if (startScreen)
        {
            // The logo appears only until the first input ends the start screen.
            window.Draw(logo);
        }

        //Emote
        Emote.Draw(window);
        
        // Debug
        if (debugMode)
        {
            // The debug outlines are drawn just before Display, on top of everything else.
            DrawBounds();
        }

        // Display everything
        window.Display();
    }

    // Events are pending
    private void HandleEvent()
    {
        // DispatchEvents calls OnWindowClose, OnKeyPressed and OnResized synchronously for the
        // events that are queued.
        window.DispatchEvents();
    }

    // Draw Collision Bounds for debug mode
    private void DrawLine(Vector2f startPoint, Vector2f endPoint, Color color)
    {
        // Two vertices drawn as PrimitiveType.Lines form a single one-pixel segment.
        Vertex[] line = {
            new Vertex(startPoint, color),
            new Vertex(endPoint, color)
        };
        window.Draw(line, PrimitiveType.Lines);
    }

    private void DrawBounds()
    {
        // Outlines the four sides of the play area that Bounds.SetBounds defined.
        DrawLine(new Vector2f(Bounds.leftBound, Bounds.upperBound), new Vector2f(Bounds.rightBound, Bounds.upperBound), Color.Red);
        DrawLine(new Vector2f(Bounds.leftBound, Bounds.upperBound), new Vector2f(Bounds.leftBound, Bounds.lowerBound), Color.Red);
        DrawLine(new Vector2f(Bounds.leftBound, Bounds.lowerBound), new Vector2f(Bounds.rightBound, Bounds.lowerBound), Color.Red);
        DrawLine(new Vector2f(Bounds.rightBound, Bounds.upperBound), new Vector2f(Bounds.rightBound, Bounds.lowerBound), Color.Red);

        DebugDraw.DrawRectOutline(player.playerBounds, Color.Green, window);

        DebugDraw.DrawRectOutline(apple.appleBounds, Color.Red, window);
        DebugDraw.DrawRectOutline(apple2.appleBounds, Color.Red, window);

        DebugDraw.DrawRectOutline(new Vector2f(stone.aabb.min.X, stone.aabb.min.Y), 
            (int)(stone.aabb.max.X - stone.aabb.min.X), 
            (int)(stone.aabb.max.Y - stone.aabb.min.Y), 
            Color.Red, window);         
        
        DebugDraw.DrawRectOutline(necklace.necklaceBounds, Color.Red, window);
        DebugDraw.DrawRectOutline(new Vector2f(jumpArea.aabb.min.X, jumpArea.aabb.max.Y), 
            (int)(jumpArea.aabb.max.X - jumpArea.aabb.min.X), 
            (int)(jumpArea.aabb.max.Y), 
            Color.Red, window);

        foreach (MapBounds bounds in waterObjects)
        {
            DebugDraw.DrawRectOutline(bounds.bounds, Color.Black, window);
        }

        foreach (MapBounds bounds in otherObjects)
        {
            DebugDraw.DrawRectOutline(bounds.bounds, Color.Black, window);
        }

        // Bear quest area
        DebugDraw.DrawRectOutline(bearQuestArea.bounds, Color.Black, window);

        foreach(MapBounds bounds in crowAreas)
        {
            DebugDraw.DrawRectOutline(bounds.bounds, Color.Black, window);
        }

        // Beaver quest area
        DebugDraw.DrawRectOutline(beaverQuestArea.bounds, Color.Black, window);

        // Black outlines show the animals' bounds; the red ones show each duckling's movementRect.
        DebugDraw.DrawRectOutline(bear.bearBounds, Color.Black, window);
        DebugDraw.DrawRectOutline(beaver.beaverBounds, Color.Black, window);
        DebugDraw.DrawRectOutline(crow.crowBounds, Color.Black, window);
        DebugDraw.DrawRectOutline(duck.duckBounds, Color.Black, window);
        DebugDraw.DrawRectOutline(duckling1.ducklingBounds, Color.Black, window);
        DebugDraw.DrawRectOutline(duckling1.movementRect, Color.Red, window);
        DebugDraw.DrawRectOutline(duckling2.ducklingBounds, Color.Black, window);
        DebugDraw.DrawRectOutline(duckling2.movementRect, Color.Red, window);
        DebugDraw.DrawRectOutline(duckling3.ducklingBounds, Color.Black, window);
        DebugDraw.DrawRectOutline(duckling3.movementRect, Color.Red, window);
    }

        /// <summary>
        /// Turning debug mode on raises the move speed to 500 and unlocks every shape. Turning it
        /// off restores 160 and sets every shape entry to false, including shapes earned through
        /// quests.
        /// </summary>
        private void DebugMode()
    {
        
        if (this.InputManager.GetKeyUp(Keyboard.Key.F1))
        {
            if (debugMode == false)
            {
                debugMode = true;
                player.moveSpeed = 500f;
                for (int i = 0; i < player.unlockedShapes.Count; i++)
                {
                    player.unlockedShapes[i] = true;
                }
            }
            else
            {
                debugMode = false;
                player.moveSpeed = 160f;
                for (int i = 0; i < player.unlockedShapes.Count; i++)
                {
                    player.unlockedShapes[i] = false;
                }
            }
        }
    }
    
    /// <summary>
    /// When controller 0 is connected, only its buttons can end the start screen and the keyboard
    /// is ignored. With no controller, any key on the keyboard counts.
    /// </summary>
    private void ShowStartScreen(float deltaTime)
    {
        if (startScreen == false)
        {
            return;
        }

        // Update View
        window.GetView().Center = player.sprite.Position;
        window.SetView(window.GetView());

        // Controller
        Joystick.Update();
        // Joystick.Update refreshes the joystick state before it is queried.
        if (Joystick.IsConnected(0))
        {
            for (uint i = 0; i < Joystick.ButtonCount; i++)
            {
                if (Joystick.IsButtonPressed(0, i))
                {
                    anyKeyPressed = true;
                    break;
                }
            }
        }

        // Keyboard
        if (!Joystick.IsConnected(0))
        {
            foreach (Keyboard.Key key in Enum.GetValues(typeof(Keyboard.Key)))
            {
                if (Keyboard.IsKeyPressed(key))
                {
                    anyKeyPressed = true;
                    break;
                }
            }

        }
    }

    /// <summary>
    /// Reads a comma-separated grid in which -1 marks an empty cell and any other integer adds one
    /// water tile. Every cell must parse as an integer: an empty cell, such as one from a blank
    /// line or a trailing comma, makes int.Parse throw.
    /// </summary>
    private void InitializeWater()
    {
        waterObjects = new List<MapBounds>();

        string[] map = File.ReadAllLines("./assets/water.csv");
        
        for(int y = 0; y < map.Length; y++)
        {
            string[] splitString = map[y].Split(',');
            for(int x = 0; x < splitString.Length; x++)
            {
                int value = int.Parse(splitString[x]);
                float emptyBoundId = -1;

                int offsetXHalf = 50;
                int offsetYHalf = 75;
                int tileSize = 16;
                
                if(value != emptyBoundId)
                {
                    // Columns are counted from the middle of the row, using integer division. In a
                    // 40-column row at scale 2.8, column 25 gives (25 - 20) * 16 * 2.8 - 50 = 174.
                    float newPositionX = (x - splitString.Length / 2 ) * tileSize * background.Scale.X - offsetXHalf;
                    float newPositionY = (y - map.Length / 2) * tileSize * background.Scale.Y - offsetYHalf;

                    // Every tile is the same size, 16 source pixels times the background scale, so
                    // tiles follow the background however it is stretched.
                    waterObjects.Add(new MapBounds(new Vector2f(newPositionX, newPositionY), new Vector2f(tileSize * background.Scale.X, tileSize * background.Scale.Y)));
                }

            }
        }
    }

    /// <summary>
    /// Uses the same grid rules and placement as InitializeWater, but reads otherBounds.csv into
    /// otherObjects.
    /// </summary>
    private void InitializeOtherBounds()
    {
        otherObjects = new List<MapBounds>();

        string[] map = File.ReadAllLines("./assets/otherBounds.csv");
        
        for(int y = 0; y < map.Length; y++)
        {
            string[] splitString = map[y].Split(',');
            for(int x = 0; x < splitString.Length; x++)
            {
                int value = int.Parse(splitString[x]);
                int emptyBoundId = -1;

                int offsetXHalf = 50;
                int offsetYHalf = 75;
                int tileSize = 16;
                
                if(value != emptyBoundId)
                {
                    float newPositionX = (x - (splitString.Length / 2)) * tileSize * background.Scale.X - offsetXHalf;
                    float newPositionY = (y - (map.Length / 2)) * tileSize * background.Scale.Y - offsetYHalf;

                    otherObjects.Add(new MapBounds(new Vector2f(newPositionX, newPositionY), new Vector2f(tileSize * background.Scale.X, tileSize * background.Scale.Y)));
                }

            }
        }
    }

    /// <summary>
    /// Builds four areas, each twice the crow's size, around its start point and its three new
    /// positions. They are added in the order start, first, second, third.
    /// </summary>
    private void InitializeCrowAreas()
    {
        crowAreas = new List<MapBounds>();

        MapBounds original = new MapBounds(new Vector2f(crow.startPosition.X - crow.Size.Width, 
            crow.startPosition.Y - crow.sprite.Origin.Y - crow.Size.Height / 2), 
            new Vector2f(crow.Size.Width * 2, crow.Size.Height * 2));
        MapBounds first = new MapBounds(new Vector2f(crow.newPos1.X - crow.Size.Width, 
            crow.newPos1.Y - crow.sprite.Origin.Y - crow.Size.Height / 2), 
            new Vector2f(crow.Size.Width * 2, crow.Size.Height * 2));
        MapBounds second = new MapBounds(new Vector2f(crow.newPos2.X - crow.Size.Width, 
            crow.newPos2.Y - crow.sprite.Origin.Y - crow.Size.Height / 2), 
            new Vector2f(crow.Size.Width * 2, crow.Size.Height * 2));
        MapBounds third = new MapBounds(new Vector2f(crow.newPos3.X - crow.Size.Width, 
            crow.newPos3.Y - crow.sprite.Origin.Y - crow.Size.Height / 2), 
            new Vector2f(crow.Size.Width * 2, crow.Size.Height * 2));

        crowAreas.Add(original);
        crowAreas.Add(first);
        crowAreas.Add(second);
        crowAreas.Add(third);
    }

    /// <summary>
    /// The keys used here are the only names other code can fetch these assets by. Textures, the
    /// font, music and the sound buffer are registered separately.
    /// </summary>
    private void InitializeAssets()
    {        
        // Textures
        AssetManager.LoadTexture("PlayerSheet", PLAYER_ASSET_PATH);
        AssetManager.LoadTexture("Bear", BEAR_ASSET_PATH);
        AssetManager.LoadTexture("Beaver", BEAVER_ASSET_PATH);
        AssetManager.LoadTexture("Duck", DUCK_ASSET_PATH);
        AssetManager.LoadTexture("Duckling", DUCKLING_ASSET_PATH);
        AssetManager.LoadTexture("Crow", CROW_ASSET_PATH);

        AssetManager.LoadTexture("Items", ITEM_ASSET_PATH);
        AssetManager.LoadTexture("Background", BACKGROUND_PATH);
        AssetManager.LoadTexture("Keyboard", KEYBOARD_ASSET_PATH);
        AssetManager.LoadTexture("Controller", CONTROLLER_ASSET_PATH);
        AssetManager.LoadTexture("Logo", LOGO_PATH);
        AssetManager.LoadTexture("UI", UI_ASSET_PATH);
        AssetManager.LoadTexture("Emotes", EMOTE_ASSET_PATH);
        AssetManager.LoadTexture("Necklace", NECKLACE_ASSET_PATH);
        
        AssetManager.LoadFont("Pixel", FONT_PATH);

        AssetManager.LoadMusic("Forest", FOREST_AMBIENT_PATH);
        AssetManager.LoadMusic("Theme", MUSIC_PATH);
        AssetManager.LoadSoundBuffer("Crow", CROW_SOUND_PATH);
    }

    /// <summary>
    /// Each object is initialized before its position is changed, because Initialize sets default
    /// positions that would otherwise overwrite the new ones.
    /// </summary>
    private void InitializeGameObjects()
    {
        player = new Player();
        player.Initialize();

        // These are the indexes for moving the ducklings
        int right = 3;

        bear = new Bear();
        bear.Initialize();

        beaver = new Beaver();
        beaver.Initialize();

        crow = new Crow();
        crow.Initialize();

        duck = new Duck();
        duck.Initialize();

        duckling1 = new Duckling();
        duckling1.Initialize();
        // The positions had to be changed to the Map positions
        duckling1.position = new Vector2f(835f, 820f); 

        duckling2 = new Duckling();
        duckling2.Initialize();
        duckling2.position = new Vector2f(-1160f, -100f);
        
        duckling3 = new Duckling();
        duckling3.Initialize();
        duckling3.position = new Vector2f(97f, 237f);
        // duckling3's direction is set to the index value 3, named right above.
        duckling3.direction = right;
        apple = new Apple();
        apple.Initialize();
        
        apple2 = new Apple();
        apple2.Initialize();
        // Apple.Initialize built appleBounds and the AABB at (420, 400). They only move to this
        // new sprite position when the apple's first Update recomputes them.
        apple2.sprite.Position = new Vector2f(630f, 550f);
        
        stone = new Stone();
        stone.Initialize();

        necklace = new Necklace();
        necklace.Initialize();

        // The order in which objects are added here fixes their update and draw order.
        gameObjects.Add(apple);
        gameObjects.Add(apple2);
        gameObjects.Add(stone);
        gameObjects.Add(necklace);

        gameObjects.Add(bear);
        gameObjects.Add(beaver);
        gameObjects.Add(crow);
        gameObjects.Add(duck);

        gameObjects.Add(duckling1);
        gameObjects.Add(duckling2);
        gameObjects.Add(duckling3);
    }

    /// <summary>
    /// The keys given to AddQuest and to Quests must match the string literals checked in
    /// CheckQuests.
    /// </summary>
    private void InitializeQuests()
    {
        QuestManager.AddQuest("Ducklings", duckQuest_Text);
        Quests.Add("Ducklings", duckQuest);
            
        QuestManager.AddQuest("Bear", bearQuest_Text);
        Quests.Add("Bear", bearQuest);

        QuestManager.AddQuest("Beaver", beaverQuest_Text);
        Quests.Add("Beaver", beaverQuest);

        QuestManager.AddQuest("Crow", crowQuest_Text);
        Quests.Add("Crow", catchCrow);
    }

    /// <summary>
    /// Each Interact is initialized before its bindings are added.
    /// </summary>
    private void InitializeInteracts()
    {
        pickUp = new Interact();
        ability = new Interact();

        pickUp2 = new Interact();
        ability2 = new Interact();

        pickUp.Initialize();
        ability.Initialize();

        pickUp2.Initialize();
        ability2.Initialize();

        pickUp.AddInteraction("pickUp", Interact.Keys.F);
        pickUp2.AddInteraction("pickUp2", Interact.Keys.Controller_A);
        pickUp2.AddInteraction("putdown", Interact.Keys.Controller_B);
        ability.AddInteraction("ability", Interact.Keys.Space);
        ability2.AddInteraction("ability2", Interact.Keys.Controller_X);
    }

    // Handles quests and unlocks
    private void CheckQuests()
    {
        // This runs every frame, so while a flag is true and QuestManager reports that quest's
        // status as true, NewPos and UnlockShape are called again each frame. The "Beaver" key has
        // no branch here, so it is skipped.
        foreach(var quest in Quests.Keys)
        {
            if(duckQuest == true && quest == "Ducklings" && this.QuestManager.CheckQuestStatus(quest) == true)
            {
                duck.questDone = duckQuest;
                duckling1.NewPos(duckQuest, 1);
                duckling2.NewPos(duckQuest, 2);
                duckling3.NewPos(duckQuest, 3);
                player.UnlockShape(duckQuest, quest);
            }
            if(bearQuest == true && quest == "Bear" && this.QuestManager.CheckQuestStatus(quest) == true)
            {
                player.UnlockShape(bearQuest, quest);
            }
            if(catchCrow == true && quest == "Crow" && this.QuestManager.CheckQuestStatus(quest) == true)
            {
                player.UnlockShape(catchCrow, quest);
            }
        }
    }
}
