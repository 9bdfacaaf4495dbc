/*
 * Plays each feature of the game through the Play helper. A test places the fox with Play.Fox,
 * feeds it keys, frames and seconds, and reads private fields and native audio or view state to
 * check the result. The tests share one game, so each sets up what it relies on, such as item
 * positions, isDone flags and unlocked shapes, and restores what would disturb later tests, such
 * as the window size. One test instead starts the built program on an Xvfb display and checks its
 * screen by pixel colours. Play.Screen's counts of pixels by colour also back the HUD and debug
 * checks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using SFML.System;
using SFML.Window;
using Xunit;

/// <summary>One test for each job in the list of what the game offers, as a player plays it.</summary>
public class JobTests
{
    /// <summary>
    /// Emote rows as Play.EmoteRow reports them, compared with the row the fox or an animal is
    /// showing.
    /// </summary>
    const int QuestionRow = 1, SleepRow = 2, AppleRow = 3, ChickRow = 4, SparklesRow = 5, XRow = 7;

    [Fact]
    public void Start_PlaysTheMusicAndWaitsOnTheSleepingFoxForAnyKey()
    {
        var game = Play.Game;
        Play.Fox(-1000, 890);
        Assert.Equal(new Vector2u { X = 1080, Y = 720 }, game.window.Size);
        // Each private music field is read through Play.Native, which gives its status, volume and
        // loop flag; volumes are compared to three decimal places.
        foreach (var (music, volume) in new[] { ("theme", 20f), ("forest_ambient", 40f) })
        {
            var (status, musicVolume, loop) = Play.Native.Music(Play.Get<object>(game, music));
            Assert.Equal(Play.Native.Playing, status);
            Assert.Equal(volume, musicVolume, 3);
            Assert.True(loop);
        }

        // A wider window keeps the picture's shape, with a bar on each side.
        try
        {
            Play.Call(game, "OnResized", null, new SizeEventArgs(1280, 720));
            Play.Frame();
            // At 1280 by 720 the picture keeps its 1080 by 720 shape, so (1280 − 1080) / 2 = 100
            // pixels of bar sit on each side: the viewport starts at 100/1280 and spans 1080/1280
            // of the width and the full height.
            Assert.Equal(new SFML.Graphics.FloatRect(100 / 1280f, 0, 1080 / 1280f, 1), Play.Native.Viewport(game.window.GetView()));
        }
        finally
        {
            // Restoring 1080 by 720 even when the check fails keeps the viewport right for the
            // tests that follow.
            Play.Call(game, "OnResized", null, new SizeEventArgs(1080, 720));
        }

        // With anyKeyPressed cleared the fox sleeps on the start screen, and a key pressed and
        // released through xdotool must then start play.
        Play.Set(game, "anyKeyPressed", false);
        Play.Frames(2);
        Assert.True(game.startScreen);
        Assert.Equal(SleepRow, Play.EmoteRow(Play.Player));

        Play.XDoTool("keydown x");
        Play.Frame();
        Play.XDoTool("keyup x");
        Play.Frame();
        Assert.False(game.startScreen);
    }

    [Fact]
    public void Run_ShowsTheStartScreenThenPlaysThenQuitsOnEscape()
    {
        // The program as a player starts it, on a display of its own.
        using var xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -screen 0 1280x1024x24") { RedirectStandardOutput = true });
        // Xvfb started with -displayfd 1 writes the number of the display it chose to standard
        // output, and that number becomes the DISPLAY value.
        string display = ":" + xvfb.StandardOutput.ReadLine();
        try
        {
            // The game runs with Play.Root as its working directory, so relative paths such as
            // ./assets resolve as they do for the other tests.
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "AFoxesShapes.dll")) { WorkingDirectory = Play.Root };
            start.Environment["DISPLAY"] = display;
            using var run = Process.Start(start);

            // Colours that mark the logo, the fox and the HUD in the pixel counts from
            // Play.Screen.
            const string Logo = "#F0A0C0", Fox = "#E07020", Hud = "#7040A0";
            // One stopwatch bounds both waits, so together they get at most 30 seconds, and a
            // timeout shows up as a failed assertion.
            var watch = Stopwatch.StartNew();
            var screen = new Dictionary<string, int>();
            while (!screen.ContainsKey(Logo) && watch.Elapsed.TotalSeconds < 30) screen = Play.Screen(display);
            Assert.True(screen.ContainsKey(Fox));
            Assert.False(screen.ContainsKey(Hud));

            Play.XDoTool("keydown space sleep 0.5 keyup space", display);
            while (screen.ContainsKey(Logo) && watch.Elapsed.TotalSeconds < 30) screen = Play.Screen(display);
            Assert.True(screen.ContainsKey(Hud));
            Assert.True(screen.ContainsKey(Fox));

            Play.XDoTool("key Escape", display);
            // Escape must end the program by itself; WaitForExit returns false if it is still
            // running after 20 seconds.
            Assert.True(run.WaitForExit(20000));
            Assert.Equal(0, run.ExitCode);
        }
        finally
        {
            // Xvfb is killed even when an assertion fails, so no display server outlives the test.
            xvfb.Kill();
        }
    }

    [Fact]
    public void Walk_MovesAnimatesAndIsHeldByObstaclesAndTheMapEdge()
    {
        var game = Play.Game;
        var fox = Play.Fox(-1000, 890);
        Play.Press(Keyboard.Key.D);
        // The expected distance counts 30 frames, one more than Frames(29): 30 frames of 1/60
        // second at 160 pixels per second give 80 pixels, so x goes from −1000 to −920, checked to
        // one decimal place.
        Play.Frames(29);
        Assert.Equal(-1000 + 30 * 160 / 60f, fox.position.X, 1);
        Assert.Equal(890, fox.position.Y);
        Assert.Same(fox.Walk, Play.Animation(fox));
        Play.Release(Keyboard.Key.D);
        Assert.Same(fox.Idle, Play.Animation(fox));
        Assert.Equal(fox.sprite.Position, game.window.GetView().Center);

        // The obstacle left of the start stands from x -1380.56 to -1260.08.
        Play.Fox(-1150, 890);
        Play.Hold(Keyboard.Key.A, 60);
        // Sixty frames to the left would carry the fox 160 pixels, well past −1260.08, so a left
        // edge still between −1270 and −1240 shows that the obstacle stopped it.
        Assert.InRange(fox.aabb.min.X, -1270, -1240);

        Play.Fox(1700, -1200);
        // Placed far beyond the right and upper edges, the fox is clamped: its centre x becomes
        // rightBound less half its width, and its y becomes upperBound.
        Assert.Equal(Bounds.rightBound - fox.playerBounds.Width / 2, fox.position.X);
        Assert.Equal(Bounds.upperBound, fox.position.Y);
    }

    [Fact]
    public void Carry_PicksUpFollowsFlipsOncePerPressAndDropsAfterASecond()
    {
        var game = Play.Game;
        // The fox at (370, 360) stands 50 left of and 40 above the apple at (420, 400); the Bear
        // test picks up its apples from the same offset.
        game.apple.sprite.Position = new Vector2f(420, 400);
        var fox = Play.Fox(370, 360);
        game.direction = 1.7f;
        // The F key's hint is checked by reading pickUp's private keys map.
        Assert.Same(Play.Get<Dictionary<Interact.Keys, SFML.Graphics.Sprite>>(game.pickUp, "keys")[Interact.Keys.F], game.pickUp.sprite);

        Play.Tap(Keyboard.Key.F);
        Assert.True(game.appleInteract);
        Play.Frame();
        Vector2f Side() => game.apple.sprite.Position - fox.sprite.Position;
        // Side is the apple's offset from the fox; while carried, the apple sits 30 pixels lower
        // and 25.5 to one side.
        Assert.Equal(15 * 2, Side().Y);
        float side = Math.Sign(Side().X);
        Assert.Equal(25.5f, Math.Abs(Side().X), 2);

        // Ten frames of walking left move the apple to the other side, and a single tap of D
        // brings it back, so each press flips it once.
        Play.Hold(Keyboard.Key.A, 10);
        Assert.Equal(-side, Math.Sign(Side().X));
        Play.Tap(Keyboard.Key.D);
        Assert.Equal(side, Math.Sign(Side().X));

        Play.Tap(Keyboard.Key.F);
        Assert.True(game.appleInteract);
        // A tap just after the pick-up does not drop the apple; only after 1.05 seconds does a tap
        // drop it.
        Play.RunFor(1.05);
        Play.Tap(Keyboard.Key.F);
        Assert.False(game.appleInteract);
        var dropped = game.apple.sprite.Position;
        // Walking down afterwards leaves the dropped apple where it fell.
        Play.Hold(Keyboard.Key.S, 20);
        Assert.Equal(dropped, game.apple.sprite.Position);
    }

    [Fact]
    public void Ducklings_FollowTheFoxAndTheLastOneHomeEndsTheQuest()
    {
        var game = Play.Game;
        var ducklings = new[] { game.duckling1, game.duckling2, game.duckling3 };
        foreach (var duckling in ducklings)
        {
            // The fox stands beside the mother with the duckling close behind it.
            Play.Fox(40, -100);
            duckling.position = duckling.sprite.Position = new Vector2f(-10, -100);
            // Each duckling starts 50 pixels behind the fox, at x −10, and must have moved toward
            // the fox after 40 frames.
            Play.Frames(40);
            Assert.True(duckling.position.X > -10);
        }

        // Once the third duckling follows, the quest is done and the family stands at fixed spots:
        // the mother at (335, −215), with ducklings 65 pixels to her left, 65 to her right and 55
        // below her.
        Assert.True(QuestManager.Instance.CheckQuestStatus("Ducklings"));
        Assert.True(game.duckQuest);
        Assert.Equal(new Vector2f(335, -215), game.duck.sprite.Position);
        Assert.Equal(new Vector2f(270, -215), game.duckling1.position);
        Assert.Equal(new Vector2f(335, -160), game.duckling2.position);
        Assert.Equal(new Vector2f(400, -215), game.duckling3.position);
        Assert.True(Play.Player.unlockedShapes[(int)Player.Shapes.duck]);
    }

    [Fact]
    public void Bear_SleepsOnTwoApplesDroppedBesideIt()
    {
        var game = Play.Game;
        game.bear.isDone = false;
        game.apple.sprite.Position = new Vector2f(420, 400);
        game.apple2.sprite.Position = new Vector2f(630, 550);
        // Each apple is picked up from the 50, 40 offset, carried by teleport to (60, −860), and
        // dropped there after the one-second wait that the Carry test shows.
        foreach (var (x, y) in new[] { (370f, 360f), (580f, 510f) })
        {
            Play.Fox(x, y);
            Play.Tap(Keyboard.Key.F);
            Play.Teleport(60, -860);
            Play.RunFor(1.05);
            Play.Tap(Keyboard.Key.F);
        }

        Assert.True(game.bear.isDone);
        // Both apples are moved to game.outOfBounds once the bear has them.
        Assert.Equal(game.outOfBounds, game.apple.sprite.Position);
        Assert.Equal(game.outOfBounds, game.apple2.sprite.Position);
        Assert.True(QuestManager.Instance.CheckQuestStatus("Bear"));
        Assert.True(Play.Player.unlockedShapes[(int)Player.Shapes.bear]);
        Play.Frame();
        // The bear lies down on the next frame and is asleep, showing the sleep emote, 2.1 seconds
        // later.
        Assert.Same(game.bear.Lay_Down, Play.Animation(game.bear));
        Play.RunFor(2.1);
        Assert.Same(game.bear.Sleep, Play.Animation(game.bear));
        Assert.Equal(SleepRow, Play.EmoteRow(game.bear));
    }

    [Fact]
    public void Beaver_KeepsTheNecklaceDroppedBesideIt()
    {
        var game = Play.Game;
        game.beaver.isDone = false;
        // The flags are reset first, since the tests share one game and another test may already
        // have finished this quest.
        game.isPickable = true;
        game.necklace.sprite.Position = new Vector2f(1300, 850);
        Play.Fox(1250, 810);
        Play.Tap(Keyboard.Key.F);
        Assert.True(game.necklaceInteract);
        Play.Teleport(-1200, -650);
        Play.RunFor(1.05);
        Play.Tap(Keyboard.Key.F);

        Assert.True(game.beaver.isDone);
        Assert.True(QuestManager.Instance.CheckQuestStatus("Beaver"));
        Assert.True(Play.Player.unlockedShapes[(int)Player.Shapes.beaver]);
        Play.Frame();
        Assert.Same(game.beaver.Idle_2, Play.Animation(game.beaver));
        Assert.Equal(SparklesRow, Play.EmoteRow(game.beaver));
        // After the drop the necklace is placed at (−1106, −698) beside the beaver, and a tap of F
        // next to it picks nothing up, so the beaver keeps it.
        var beside = new Vector2f(-1106, -698);
        Assert.Equal(beside, game.necklace.sprite.Position);

        Play.Fox(-1090, -700);
        Play.Tap(Keyboard.Key.F);
        Assert.False(game.necklaceInteract);
        Assert.Equal(beside, game.necklace.sprite.Position);
    }

    [Fact]
    public void Crow_FliesOnCawingThreeTimesAndIsCaughtTheFourth()
    {
        var game = Play.Game;
        var crow = game.crow;
        // caw is the crow's private sound, read so that its native status can be checked.
        var caw = Play.Get<object>(crow, "caw");
        // Where the fox reaches the crow at each perch, and how long the crow then flies.
        var catches = new[] { (1150f, 120f, 11.2), (-1300f, -40f, 10.2), (640f, -900f, 4.2) };
        for (int i = 0; i < catches.Length; i++)
        {
            var (x, y, flight) = catches[i];
            Play.Fox(x, y);
            Assert.Equal(i + 1, crow.posIndex);
            Play.Frame();
            Assert.Equal(Play.Native.Playing, Play.Native.Sound(caw));
            // The half-second caw is over, and it plays no more while the crow waits or flies.
            Play.RunFor(1);
            Assert.Equal(Play.Native.Stopped, Play.Native.Sound(caw));
            Play.RunFor(1.5);
            Assert.Equal(Play.Native.Stopped, Play.Native.Sound(caw));
            // At the first perch, 1 + 1.5 + (11.2 − 2.5) = 11.2 seconds after the cawing frame,
            // the crow has landed and stands idle.
            Play.RunFor(flight - 2.5);
            Assert.False(crow.isMoving);
            Assert.Same(crow.Idle, Play.Animation(crow));
        }
        Assert.False(game.catchCrow);

        // The fourth catch, at (930, −390), completes the quest and unlocks the crow shape.
        Play.Fox(930, -390);
        Assert.True(game.catchCrow);
        Assert.True(QuestManager.Instance.CheckQuestStatus("Crow"));
        Assert.True(Play.Player.unlockedShapes[(int)Player.Shapes.crow]);
    }

    [Fact]
    public void ShapeShift_TurnsIntoAnUnlockedShapeAndBackAfterTheCooldown()
    {
        var fox = Play.Fox(-800, 600);
        // Shapes are set only inside WithoutQuests, where no quest is done; the loop leaves the
        // duck as the one unlocked shape.
        Play.WithoutQuests(() =>
        {
            for (int i = 0; i < 4; i++) fox.unlockedShapes[i] = i == (int)Player.Shapes.duck;
            // The wait clears any cooldown left from an earlier shift.
            Play.RunFor(5.1);

            Play.Press(Keyboard.Key.Num1);
            Assert.Equal("Duck", fox.currentShape);
            Assert.Same(ShapeShift.Instance.CheckForm(Keyboard.Key.Num1, false), Play.Animation(fox));
            // An unlocked shape's key shows no emote, though other shapes are locked.
            var emote = Play.Get<Emote>(fox, "Emote").sprite;
            Play.Release(Keyboard.Key.Num1);
            Assert.Same(emote, Play.Get<Emote>(fox, "Emote").sprite);

            // A locked shape
            Play.RunFor(0.5);
            Play.Tap(Keyboard.Key.Num2);
            Assert.Equal("Duck", fox.currentShape);
            Assert.Equal(XRow, Play.EmoteRow(fox));

            // During the cooldown
            Play.RunFor(0.6);
            Play.Tap(Keyboard.Key.Num1);
            Assert.Equal("Duck", fox.currentShape);
            Play.Frames(3);
            Assert.Equal(XRow, Play.EmoteRow(fox));

            // Counting from the first shift, 0.5 + 0.6 + 4 = 5.1 seconds have passed, which is
            // past the cooldown, so the duck's own key turns the fox back.
            Play.RunFor(4);
            Play.Tap(Keyboard.Key.Num1);
            Assert.Equal("Fox", fox.currentShape);
            Assert.Same(fox.Idle, Play.Animation(fox));
        });
    }

    [Fact]
    public void Jump_TakesTheFoxOverTheBridge()
    {
        var fox = Play.Fox(-494, -500);
        // keyNumber sets the fox facing right for the jump, and its box must already reach x −465
        // before the jump starts.
        fox.keyNumber = (int)Player.Direction.WALKING_RIGHT;
        Play.RunFor(5.1);
        Assert.True(fox.aabb.max.X >= -465);

        Play.Tap(Keyboard.Key.Space);
        Assert.Same(Play.Get<Animation>(fox, "Jump"), Play.Animation(fox));
        // Walking down waits until the jump is over.
        Play.Press(Keyboard.Key.S);
        Play.RunFor(0.8);
        // After 0.8 seconds the box's left edge is past x −200, more than 294 pixels on, and the
        // fox is above y −580, though S has been held since the jump began.
        Assert.True(fox.aabb.min.X > -200);
        float landed = fox.position.Y;
        Assert.True(landed < -580);
        // Once the fox has landed, holding S walks it down again.
        Play.Hold(Keyboard.Key.S, 10);
        Assert.True(fox.position.Y > landed);
    }

    [Fact]
    public void DuckShape_SwimsFastInThePond()
    {
        var fox = Play.Fox(600, -100);
        fox.currentShape = "Duck";
        // After five frames walking right from (600, −100) the duck is in the water: it shows the
        // animation that CheckForm gives for Numpad0 with true, and it moves at 250.
        Play.Hold(Keyboard.Key.D, 5);
        Play.Press(Keyboard.Key.D);
        Assert.Same(ShapeShift.Instance.CheckForm(Keyboard.Key.Numpad0, true), Play.Animation(fox));
        Assert.Equal(250f, fox.moveSpeed);
        // D is released so that later tests start with the key up.
        Play.Release(Keyboard.Key.D);
    }

    [Fact]
    public void BearShape_SlamsAndPushesTheStone()
    {
        var game = Play.Game;
        // The stone's private position puts it 10 pixels left of and 14 above the fox at (1380,
        // −276).
        Play.Set(game.stone, "position", new Vector2f(1370, -290));
        var fox = Play.Fox(1380, -276);
        fox.currentShape = "Bear";
        Play.RunFor(5.1);
        float stoneY = game.stone.sprite.Position.Y;

        Play.Tap(Keyboard.Key.Space);
        Assert.Same(ShapeShift.Instance.CheckForm(Keyboard.Key.Numpad1, false), Play.Animation(fox));
        // Walking waits until the slam is over. A is held through real-time frames, as the stone
        // moves for a second of the real clock.
        float x = fox.position.X;
        Play.Press(Keyboard.Key.A);
        Play.RunFor(1.2);
        Play.Release(Keyboard.Key.A);
        Assert.Equal(x, fox.position.X);
        // The slam pushes the stone about 100 pixels up, between 90 and 110, while the fox stays
        // where it was.
        Assert.InRange(stoneY - game.stone.sprite.Position.Y, 90, 110);
        // After 0.3 more seconds the slam is over, and A walks the fox left.
        Play.RunFor(0.3);
        Play.Hold(Keyboard.Key.A, 10);
        Assert.True(fox.position.X < x);
    }

    [Fact]
    public void CrowShape_FliesOverWater()
    {
        var fox = Play.Fox(450, -100);
        fox.currentShape = "Crow";
        // From x 450 the crow passes over the water beyond x 540 within 20 frames of D.
        Play.Hold(Keyboard.Key.D, 20);
        Assert.True(fox.position.X > 540);
    }

    [Fact]
    public void Hud_ListsTheQuestsAndShowsTheHintsOfTheInputDevice()
    {
        var game = Play.Game;
        // The first four lines of quests.txt are the quests, and the HUD holds exactly four of
        // them.
        Assert.Equal(new[] { "Find the 3 missing Ducklings", "Bring the Bear 2 Apples", "Find something the Beaver hasn't seen before", "Catch the Crow 4 times" },
            File.ReadAllLines("./assets/quests.txt")[..4]);
        Assert.Equal(4, Play.Get<List<string>>(Hud.Instance, "quests").Count);

        // Four hints of 16 by 16 texture pixels, each drawn on 32 by 32 screen pixels.
        const string NumberKeys = "#B0B0B0", PadButtons = "#208040";
        Play.Fox(-800, 600);
        Play.Frame();
        var screen = Play.Screen();
        // 4 × 32 × 32 = 4096 pixels of the number-key colour, give or take 200.
        Assert.InRange(screen.GetValueOrDefault(NumberKeys), 4 * 32 * 32 - 200, 4 * 32 * 32 + 200);
        Assert.Equal(0, screen.GetValueOrDefault(PadButtons));

        // With the pad connected the hints switch to pad buttons, and the number-key colour may
        // remain on at most 100 pixels.
        Joystick.Connect(true);
        Play.Frame();
        screen = Play.Screen();
        Joystick.Connect(false);
        Assert.InRange(screen.GetValueOrDefault(PadButtons), 4 * 32 * 32 - 200, 4 * 32 * 32 + 200);
        Assert.InRange(screen.GetValueOrDefault(NumberKeys), 0, 100);
    }

    [Fact]
    public void DebugMode_SpeedsUpUnlocksAndOutlinesEverything()
    {
        const string Outline = "#00FF00";
        var game = Play.Game;
        var fox = Play.Fox(-800, 600);
        // With no quest done, leaving debug mode locks every shape again.
        Play.WithoutQuests(() =>
        {
            // debugMode is cleared so that the first F1 turns it on.
            Play.Set(game, "debugMode", false);
            Play.Frame();
            Assert.Equal(0, Play.Screen().GetValueOrDefault(Outline));

            Play.Tap(Keyboard.Key.F1);
            // Debug mode raises the speed from 160 to 500, unlocks every shape and draws green
            // outlines over 100 to 1000 pixels.
            Assert.Equal(500f, fox.moveSpeed);
            Assert.All(fox.unlockedShapes, Assert.True);
            Assert.InRange(Play.Screen().GetValueOrDefault(Outline), 100, 1000);

            Play.Tap(Keyboard.Key.F1);
            Assert.Equal(160f, fox.moveSpeed);
            Assert.All(fox.unlockedShapes, Assert.False);
            Assert.Equal(0, Play.Screen().GetValueOrDefault(Outline));
        });
    }

    [Fact]
    public void Animals_CycleTheirEmotesAndIdle()
    {
        var game = Play.Game;
        Play.Fox(-800, 600);
        var bear = new HashSet<int>();
        var duck = new HashSet<int>();
        Play.WithoutQuests(() =>
        {
            // The bear is set as not done and duckling2 as not back, so both animals still have
            // their quests open.
            game.bear.isDone = false;
            Play.Set(game.duckling2, "isBackToDuck", false);
            // Frames run for 4.2 seconds of real time, and every emote row the bear and the duck
            // show is recorded.
            var watch = Stopwatch.StartNew();
            while (watch.Elapsed.TotalSeconds < 4.2)
            {
                Play.Frame();
                bear.Add(Play.EmoteRow(game.bear));
                duck.Add(Play.EmoteRow(game.duck));
            }
        });
        // In that time the bear shows only the question and apple rows, and the duck only the
        // question and chick rows, while duckling2, not yet back, shows sparkles.
        Assert.Equal(new HashSet<int> { QuestionRow, AppleRow }, bear);
        Assert.Equal(new HashSet<int> { QuestionRow, ChickRow }, duck);
        Assert.Equal(SparklesRow, Play.EmoteRow(game.duckling2));
        Assert.Same(game.crow.Idle, Play.Animation(game.crow));
    }
}
