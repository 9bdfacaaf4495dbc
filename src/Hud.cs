/*
 * Draws the game's heads-up display: a start prompt on the start screen, and otherwise four shape
 * slots with animal icons, per-slot input hints and a quest list with check marks. The class is a
 * singleton. Initialize loads the quest lines and builds every sprite once, and SetPosition moves
 * the shared anchor hudPosition. Update lays each element out relative to that anchor. Draw
 * chooses what to show from the start-screen flag, the player's unlocked shapes and current shape,
 * and whether joystick 0 is connected. The start prompt is placed only in Initialize, so
 * SetPosition must run before it for the prompt to follow the anchor.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using System.Collections.Generic;
using System.IO;
public class Hud : GameObject {

    /// <summary>
    /// Created once with the class. Callers reach it through Instance, and the private constructor
    /// only prepares the empty lists that Initialize and InitializeSprites fill.
    /// </summary>
    private static readonly Hud instance = new Hud();
    private Hud() { 
        shapeContainers = new List<Sprite>();
        quests = new List<string>();
        questText = new List<Text>();
        questOffset = new Dictionary<int, Vector2f>();
    }
    public static Hud Instance
    {
        get
        {
            return instance;
        }
    }

    public override void Initialize()
    {

        // Refreshes joystick state so that IsConnected on the next line reports the current
        // connection.
        Joystick.Update();
        // The prompt wording is chosen only here, so connecting or removing a controller later
        // does not change it.
        startText = Joystick.IsConnected(0) ? new Text(startText_Controller, AssetManager.Instance.GetFont("Pixel")) : new Text(startText_Keyboard, AssetManager.Instance.GetFont("Pixel"));
        // Replaces the list made by the constructor. Each line of the file becomes one quest in
        // file order.
        quests = ReadQuestsFromFile();
        foreach(var quest in quests)
        {
            Text newText = new Text(quest, AssetManager.Instance.GetFont("Pixel"));
            newText.CharacterSize *= 2;
            newText.OutlineColor = Color.Black;
            newText.OutlineThickness = 4;         
            // Placeholder position; Update places each quest from questOffset every frame.
            newText.Position = new Vector2f();
            newText.Scale = new Vector2f(0.15f, 0.15f);
            questText.Add(newText);
        }
        // Placed only once, against the hudPosition current at this call. The controller prompt is
        // the longer string, so it shifts a full player width left instead of half.
        startText.Position = Joystick.IsConnected(0) ? hudPosition - new Vector2f(Game.Instance.player.Size.Width, 0) : hudPosition - new Vector2f(Game.Instance.player.Size.Width /2, 0);
        startText.CharacterSize *= 2;
        startText.OutlineColor = Color.Black;
        startText.OutlineThickness = 4;

        startText.Scale = new Vector2f(0.25f, 0.25f);

        for (int i = 0; i < questText.Count; i++)
        {
            Vector2f offset = new Vector2f();
            // Rows are 20 units apart with index 0 highest: row 0 sits 310 above the anchor and
            // row 3 only 250 above it. Indices from 4 on keep the zero offset and sit at the
            // anchor itself.
            switch (i)
            {
                case 0:
                    offset = new Vector2f(175, 310);
                    break;

                case 1:
                    offset = new Vector2f(175, 290);
                    break;

                case 2:
                    offset = new Vector2f(175, 270);
                    break;

                case 3:
                    offset = new Vector2f(175, 250);
                    break;
            }
            // Dictionary.Add throws on an existing key, so Initialize can run only once per
            // instance. InitializeSprites also appends to its lists without clearing them.
            questOffset.Add(i, offset);
        }


        // Update and Draw index the lists built here directly, so they need this call to have run
        // first.
        InitializeSprites();
    }

    public override void Update(float deltaTime)
    {
        for (int i = 0; i < shapeContainers.Count; i++)
        {
            // Twelve frames share four slots. i % 4 puts the locked (0–3), unlocked (4–7) and
            // highlight (8–11) frames on the same spots, each 40 units wide because the 20-unit
            // tile is drawn at scale 2. For example, i = 9 gives 9 % 4 = 1, so x = anchor + 40.
            shapeContainers[i].Position =  hudPosition + new Vector2f((tileSize.X * (i % shapeContainersCount))*2, 0);
        }

        // The animals follow the anchor by fixed offsets from InitializeSprites and do not read
        // the slot positions.
        duck.Position = hudPosition + duckOffset;
        bear.Position = hudPosition + bearOffset;
        beaver.Position = hudPosition + beaverOffset;
        crow.Position = hudPosition + crowOffset;

     

        // Only the first four frames are read, and they share positions with the rest. With
        // offsetNums = (-10, 10), each hint sits 10 units right of and 10 units above its slot's
        // top-left corner.
        for (int i = 0; i < numberSprites.Count; i++)
        {
            numberSprites[i].Position = shapeContainers[i].Position - offsetNums;
        }

        for (int i = 0; i < controllerSprites.Count; i++)
        {
            controllerSprites[i].Position = shapeContainers[i].Position - offsetNums;
        }

        for(int i = 0; i < questText.Count;i++)
        {            
            // The text goes 18 units (doneOffset) right of its row origin and each check 9 units
            // left of it. With 175 subtracted, a row's text starts at anchor.X - 157 and its check
            // at anchor.X - 184.
            questText[i].Position = hudPosition - questOffset[i] + doneOffset;

            // Repositions every check once per quest row, reading questOffset[j] for j from 0 to
            // 3. Those keys exist only when at least four quest lines were read, and with no
            // quests the checks are never positioned.
            for (int j = 0; j < questChecks.Count; j++)
            {
                questChecks[j].Position = hudPosition - questOffset[j] - doneOffset/2;
            }          
        }
      
    }

    public override void Draw(RenderWindow window)
    {
        // On the start screen only the prompt is drawn; everything below waits until the flag
        // clears.
        if(Game.Instance.startScreen)
        {
            window.Draw(startText);
        }
        else
        {
            foreach(var text in questText) window.Draw(text);
            
            // unlockedShapes[i] picks between the unlocked frame at i + 4 and the locked frame at
            // i, so unlockedShapes needs at least four entries.
            for (int i = 0; i < shapeContainersCount; i++)
            {

                if (Game.Instance.player.unlockedShapes[i])
                {
                    window.Draw(shapeContainers[i + shapeContainersCount]);
                }
                else
                {
                    window.Draw(shapeContainers[i]);
                }

                // The current shape's highlight frame goes on top: Duck maps to 8 (slot 0), Bear
                // to 9, Beaver to 10 and Crow to 11. Fox, and any name not listed, gets no
                // highlight.
                if (Game.Instance.player.currentShape != "Fox")
                {
                    switch (Game.Instance.player.currentShape)
                    {
                        case "Duck":
                            window.Draw(shapeContainers[8]);
                            break;

                        case "Bear":
                            window.Draw(shapeContainers[9]);
                            break;

                        case "Beaver":
                            window.Draw(shapeContainers[10]);
                            break;

                        case "Crow":
                            window.Draw(shapeContainers[11]);
                            break;
                    }
                }
            }
          

            // The animals are drawn after the frames so they appear over them.
            window.Draw(duck);
            window.Draw(bear);
            window.Draw(beaver);
            window.Draw(crow);


            // Check i shows once shape slot i is unlocked, which ties quest row i to shape i.
            for (int i = 0; i < questChecks.Count; i++)
            {
                if (Game.Instance.player.unlockedShapes[i]) window.Draw(questChecks[i]);
            }

            // Tested every frame, unlike the prompt wording, so the hints switch between
            // controller and number keys as a joystick connects or disconnects.
            if (Joystick.IsConnected(0))
            {
                foreach (var sprite in controllerSprites)
                {
                    window.Draw(sprite);
                }
            }

            else
            {
                foreach (var sprite in numberSprites)
                {
                    window.Draw(sprite);
                }
            }
           
        }
        
        
        
        
    }


    public void SetPosition(Vector2f position)
    {
        // Off the start screen, the anchor moves left by half the player's width plus twice its
        // origin X, and down by one and a half player heights. For example, width 32, origin X 16
        // and height 32 give position + (-48, 48).
        hudPosition = !Game.Instance.startScreen ? position  + 
            new Vector2f(-(Game.Instance.player.Size.Width / 2 + 
            Game.Instance.player.sprite.Origin.X * 2) , (Game.Instance.player.Size.Height + Game.Instance.player.Size.Height / 2)) : 
            position;
    }

    List<string> ReadQuestsFromFile()
    {
        List<string> quests = new List<string>();
        // A missing file yields an empty list rather than an error. Every line, blank ones
        // included, becomes a quest.
        if (File.Exists("./assets/quests.txt"))
        {
            string[] lines = File.ReadAllLines("./assets/quests.txt");
            quests.AddRange(lines);
        }

        return quests;
    }

    void InitializeSprites()
    {
        //Sprites
        var done = new Sprite(AssetManager.Instance.GetTexture("UI"));
        // The check mark is a 9 by 7 region of the UI texture drawn at double size, 18 by 14. One
        // sprite per row is needed because each gets its own position.
        done.TextureRect = new IntRect(donePos, doneTileSize);
        done.Scale *= 2;
        var done2 = new Sprite(AssetManager.Instance.GetTexture("UI"));
        done2.TextureRect = new IntRect(donePos, doneTileSize);
        done2.Scale *= 2;
        var done3 = new Sprite(AssetManager.Instance.GetTexture("UI"));
        done3.TextureRect = new IntRect(donePos, doneTileSize);
        done3.Scale *= 2;
        var done4 = new Sprite(AssetManager.Instance.GetTexture("UI"));
        done4.TextureRect = new IntRect(donePos, doneTileSize);
        done4.Scale *= 2;

        var controllerIcon = AssetManager.Instance.GetTexture("Controller");
        var numberIcon = AssetManager.Instance.GetTexture("Keyboard");

        // Each slot's hint is one 16 by 16 cell from the controller or keyboard texture.
        var controller_up = new Sprite(controllerIcon);
        var controller_down = new Sprite(controllerIcon);
        var controller_left = new Sprite(controllerIcon);
        var controller_right = new Sprite(controllerIcon);

        var num1 = new Sprite(numberIcon);
        var num2 = new Sprite(numberIcon);
        var num3 = new Sprite(numberIcon);
        var num4 = new Sprite(numberIcon);

        controller_up.TextureRect = new IntRect(controller_upPos, new Vector2i(textureSize, textureSize));
        controller_down.TextureRect = new IntRect(controller_downPos, new Vector2i(textureSize, textureSize));
        controller_left.TextureRect = new IntRect(controller_leftPos, new Vector2i(textureSize, textureSize));
        controller_right.TextureRect = new IntRect(controller_rightPos, new Vector2i(textureSize, textureSize));

        num1.TextureRect = new IntRect(num1_Pos, new Vector2i(textureSize, textureSize));
        num2.TextureRect = new IntRect(num2_Pos, new Vector2i(textureSize, textureSize));
        num3.TextureRect = new IntRect(num3_Pos, new Vector2i(textureSize, textureSize));
        num4.TextureRect = new IntRect(num4_Pos, new Vector2i(textureSize, textureSize));

        // The duck uses a 20 by 20 region; bear, beaver and crow use tileSize + tileSize / 2 = 30
        // by 30. The animals are not scaled, unlike the frames.
        duck = new Sprite(AssetManager.Instance.GetTexture("Duck"));
        duck.TextureRect = new IntRect((Vector2i)duckPos, (Vector2i)tileSize);
        bear= new Sprite(AssetManager.Instance.GetTexture("Bear"));
        bear.TextureRect = new IntRect((Vector2i)bearPos, (Vector2i)tileSize + (Vector2i)tileSize / 2);
        beaver = new Sprite(AssetManager.Instance.GetTexture("Beaver"));
        beaver.TextureRect = new IntRect((Vector2i)beaverPos, (Vector2i)tileSize + (Vector2i)tileSize / 2);
        crow = new Sprite(AssetManager.Instance.GetTexture("Crow"));
        crow.TextureRect = new IntRect((Vector2i)crowPos, (Vector2i)tileSize + ((Vector2i)tileSize / 2));


        // Frames 1–4 are the locked look, 5–8 the unlocked look and 9–12 the highlight, each a 20
        // by 20 region at scale 2. Update's layout replaces the positions set here.
        var sprite1 = new Sprite(AssetManager.Instance.GetTexture("UI"));
        sprite1.TextureRect = new IntRect((Vector2i)lockedPos, (Vector2i)tileSize);
        sprite1.Scale *= 2;
        sprite1.Position = hudPosition;

        var sprite2 = new Sprite(AssetManager.Instance.GetTexture("UI"));
        sprite2.TextureRect = new IntRect((Vector2i)lockedPos, (Vector2i)tileSize);
        sprite2.Scale *= 2;
        sprite2.Position = hudPosition + new Vector2f(tileSize.X * 2, 0);

        var sprite3 = new Sprite(AssetManager.Instance.GetTexture("UI"));
        sprite3.TextureRect = new IntRect((Vector2i)lockedPos, (Vector2i)tileSize);
        sprite3.Scale *= 2;
        sprite3.Position = hudPosition + new Vector2f(tileSize.X * 4, 0);

        var sprite4 = new Sprite(AssetManager.Instance.GetTexture("UI"));
        sprite4.TextureRect = new IntRect((Vector2i)lockedPos, (Vector2i)tileSize);
        sprite4.Scale *= 2;
        sprite4.Position = hudPosition + new Vector2f(tileSize.X * 6, 0);

        var sprite5 = new Sprite(AssetManager.Instance.GetTexture("UI"));
        sprite5.TextureRect = new IntRect((Vector2i)unlockedPos, (Vector2i)tileSize);
        sprite5.Scale *= 2;
        sprite5.Position = hudPosition;

        var sprite6 = new Sprite(AssetManager.Instance.GetTexture("UI"));
        sprite6.TextureRect = new IntRect((Vector2i)unlockedPos, (Vector2i)tileSize);
        sprite6.Scale *= 2;
        sprite6.Position = hudPosition + new Vector2f(tileSize.X * 2, 0);

        var sprite7 = new Sprite(AssetManager.Instance.GetTexture("UI"));
        sprite7.TextureRect = new IntRect((Vector2i)unlockedPos, (Vector2i)tileSize);
        sprite7.Scale *= 2;
        sprite7.Position = hudPosition + new Vector2f(tileSize.X * 4, 0);

        var sprite8 = new Sprite(AssetManager.Instance.GetTexture("UI"));
        sprite8.TextureRect = new IntRect((Vector2i)unlockedPos, (Vector2i)tileSize);
        sprite8.Scale *= 2;
        sprite8.Position = hudPosition + new Vector2f(tileSize.X * 6, 0);

        var sprite9 = new Sprite(AssetManager.Instance.GetTexture("UI"));
        sprite9.TextureRect = new IntRect((Vector2i)currentPos, (Vector2i)tileSize);
        sprite9.Scale *= 2;
        sprite9.Position = hudPosition;

        var sprite10 = new Sprite(AssetManager.Instance.GetTexture("UI"));
        sprite10.TextureRect = new IntRect((Vector2i)currentPos, (Vector2i)tileSize);
        sprite10.Scale *= 2;
        sprite10.Position = hudPosition + new Vector2f(tileSize.X * 2, 0);

        var sprite11 = new Sprite(AssetManager.Instance.GetTexture("UI"));
        sprite11.TextureRect = new IntRect((Vector2i)currentPos, (Vector2i)tileSize);
        sprite11.Scale *= 2;
        sprite11.Position = hudPosition + new Vector2f(tileSize.X * 4, 0);

        var sprite12 = new Sprite(AssetManager.Instance.GetTexture("UI"));
        sprite12.TextureRect = new IntRect((Vector2i)currentPos, (Vector2i)tileSize);
        sprite12.Scale *= 2;
        sprite12.Position = hudPosition + new Vector2f(tileSize.X * 6, 0);

        // Positions

        duckOffset = new Vector2f(sprite1.TextureRect.Width/2 + duckPos.X/2, sprite1.TextureRect.Height/2 );
        // duckOffset above is (20/2 + 8/2, 20/2) = (14, 10). That gives bear (48, 5.5), beaver (56
        // + 20 + 6, 10 + 20/6) ≈ (82, 13.3) and crow (124, 14). Against slot origins 0, 40, 80 and
        // 120, each animal sits 14, 8, 2 and 4 units inside its slot.
        bearOffset = new Vector2f(duckOffset.X * 2 + sprite2.TextureRect.Width, duckOffset.Y  - bearPos.Y /2);
        beaverOffset = new Vector2f(duckOffset.X * 4 + sprite3.TextureRect.Width + bearPos.X, duckOffset.Y + tileSize.Y/6);
        crowOffset = new Vector2f(duckOffset.X * 6 + sprite4.TextureRect.Width + tileSize.X, sprite4.TextureRect.Height / 2 + tileSize.Y / 5);
        // Twice the check region's width: 9 * 2 = 18, one scaled check width. Update adds it to
        // the quest text and subtracts half of it from the checks.
        doneOffset = new Vector2f(done.TextureRect.Width *2, 0);

        offsetNums = new Vector2f(-sprite1.TextureRect.Width / 2 , sprite1.TextureRect.Height/2);



        // The insertion order fixes the indices Draw uses: 0–3 locked, 4–7 unlocked, 8–11
        // highlight.
        shapeContainers.Add(sprite1);
        shapeContainers.Add(sprite2);
        shapeContainers.Add(sprite3);
        shapeContainers.Add(sprite4);
        shapeContainers.Add(sprite5);
        shapeContainers.Add(sprite6);
        shapeContainers.Add(sprite7);
        shapeContainers.Add(sprite8);
        shapeContainers.Add(sprite9);
        shapeContainers.Add(sprite10);
        shapeContainers.Add(sprite11);
        shapeContainers.Add(sprite12);

      
        numberSprites.Add(num1);
        numberSprites.Add(num2);
        numberSprites.Add(num3);
        numberSprites.Add(num4);

        // Slot 0 shows the left icon, then down, right and up. numberSprites follows 1 to 4.
        controllerSprites.Add(controller_left);
        controllerSprites.Add(controller_down);
        controllerSprites.Add(controller_right);
        controllerSprites.Add(controller_up);


        questChecks.Add(done);
        questChecks.Add(done2);
        questChecks.Add(done4);
        questChecks.Add(done3);
    }

    /// <summary>
    /// Returns an empty rectangle; the HUD reports no size of its own.
    /// </summary>
    public override IntRect Size { get => default;}
    /// <summary>
    /// Shared anchor, written by SetPosition and read by Initialize, InitializeSprites and every
    /// Update.
    /// </summary>
    private Vector2f hudPosition;
    Text startText;

    #region ShapeConfig
    /// <summary>
    /// Top-left corners in the UI texture of the locked, unlocked and highlight frame regions;
    /// tileSize gives their extent.
    /// </summary>
    Vector2f lockedPos = new Vector2f(195, 80);
    Vector2f unlockedPos = new Vector2f(176, 80);
    Vector2f currentPos = new Vector2f(115, 90);
    Vector2f tileSize = new Vector2f(20, 20);
    int textureSize = 16;
    Vector2f duckOffset;
    Vector2f bearOffset;
    Vector2f beaverOffset;
    Vector2f crowOffset;
    Vector2f doneOffset;
   
 
    string startText_Controller = "Press any Button to Start";
    string startText_Keyboard = "Press any Key to Start";


    /// <summary>
    /// duckPos.X and both bearPos components also feed the offset arithmetic in InitializeSprites.
    /// </summary>
    Vector2f duckPos = new Vector2f(8, 108);
    Vector2f bearPos = new Vector2f(6, 9);
    Vector2f beaverPos = new Vector2f(0, 16);
    Vector2f crowPos = new Vector2f(0, 16);


    Vector2i donePos = new Vector2i(254, 36);
    Vector2i doneTileSize = new Vector2i(9, 7);

    Vector2i controller_upPos = new Vector2i(64, 16);
    Vector2i controller_downPos = new Vector2i(32, 16);
    Vector2i controller_leftPos = new Vector2i(48, 16);
    Vector2i controller_rightPos = new Vector2i(16, 16);

    /// <summary>
    /// The keyboard cells lie in one row, 16 apart: x = 0, 16, 32 and 48.
    /// </summary>
    Vector2i num1_Pos = new Vector2i(0, 0);
    Vector2i num2_Pos = new Vector2i(16, 0);
    Vector2i num3_Pos = new Vector2i(00 + 32, 0);
    Vector2i num4_Pos = new Vector2i(16 + 32, 0);
    Vector2f offsetNums;

    List<Sprite>  numberSprites = new List<Sprite>();
    List<Sprite> controllerSprites = new List<Sprite>();
    /// <summary>
    /// Holds twelve frames after InitializeSprites; Draw reads indices up to 11 directly.
    /// </summary>
    List<Sprite> shapeContainers;

    Sprite duck;
    Sprite bear;
    Sprite beaver;
    Sprite crow;


    #endregion

    List<string> quests;
    List<Text> questText;
    /// <summary>
    /// Maps a quest row index to the offset subtracted from the anchor; Initialize fills it once.
    /// </summary>
    Dictionary<int, Vector2f> questOffset;

    #region ProgressConfig

    /// <summary>
    /// Indexed in step with both the quest rows and player.unlockedShapes.
    /// </summary>
    List<Sprite> questChecks = new List<Sprite>();
    /// <summary>
    /// Number of shape slots. Update wraps frame indices by it, and Draw walks this many slots.
    /// </summary>
    const int shapeContainersCount = 4;

    #endregion
}
