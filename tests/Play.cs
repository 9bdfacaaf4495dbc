using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using SFML.System;
using SFML.Window;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the one Game.Instance as Run does (Initialize once, then HandleEvent, Update and Draw each
/// frame) in the window under Xvfb, with key events handed to the handlers the window raises.
/// </summary>
static class Play
{
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    static Game game;

    /// <summary>The repository root, where the game finds ./assets.</summary>
    public static string Root
    {
        get
        {
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "assets"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    public static Game Game
    {
        get
        {
            if (game == null)
            {
                Directory.SetCurrentDirectory(Root);
                game = Game.Instance;
                Call(game, "Initialize");
            }
            return game;
        }
    }

    public static Player Player => Game.player;

    public static T Get<T>(object target, string field) => (T)target.GetType().GetField(field, Any).GetValue(target);

    public static void Set(object target, string field, object value) => target.GetType().GetField(field, Any).SetValue(target, value);

    public static object Call(object target, string method, params object[] args) => target.GetType().GetMethod(method, Any).Invoke(target, args);

    /// <summary>
    /// Past the start screen, the fox in its own shape at (x, y), using no ability, carrying
    /// nothing, with no pad and no key held.
    /// </summary>
    public static Player Fox(float x, float y)
    {
        Joystick.Connect(false);
        Set(Game, "anyKeyPressed", true);
        foreach (var key in new[] { Keyboard.Key.W, Keyboard.Key.A, Keyboard.Key.S, Keyboard.Key.D, Keyboard.Key.Space, Keyboard.Key.F })
        {
            Call(InputManager.Instance, "OnKeyReleased", null, new KeyEventArgs(key));
        }
        // Those releases must not reach this frame as key presses ending.
        InputManager.Instance.Update(0);
        Game.ongoingInteract = Game.appleInteract = Game.apple2Interact = Game.necklaceInteract = Game.abilityUsage = false;
        Player.currentShape = "Fox";
        Set(Player, "currentAnimation", Player.Idle);
        // The fox's bounds this frame come from its sprite, which a former shape may have left.
        Player.sprite = Player.Idle.GetSprite(Player.keyNumber);
        Player.moveSpeed = 160f;
        Set(Player, "usingAbility", false);
        Set(Player, "isJumping", false);
        Set(Player, "isAttacking", false);
        Player.position = new Vector2f(x, y);
        Frame();
        return Player;
    }

    /// <summary>Puts the fox at (x, y) as it is, carrying what it carries.</summary>
    public static void Teleport(float x, float y)
    {
        Player.position = new Vector2f(x, y);
        Frame();
    }

    /// <summary>
    /// Runs the test as if no quest were done yet (a done quest unlocks its shape and places its
    /// animals again on every frame), then gives the quests back their state.
    /// </summary>
    public static void WithoutQuests(Action test)
    {
        var quests = new[] { "Ducklings", "Bear", "Beaver", "Crow" };
        var done = Array.ConvertAll(quests, QuestManager.Instance.CheckQuestStatus);
        foreach (var quest in quests) QuestManager.Instance.SetQuestStatus(quest, false);
        // Beside the beaver the necklace, and beside the ducklings the duck, would end their quests
        // again.
        Game.necklace.sprite.Position = new Vector2f(1300, 850);
        Game.duck.questDone = false;
        Set(Game.duck, "position", new Vector2f(90, -100));
        try
        {
            test();
        }
        finally
        {
            for (int i = 0; i < quests.Length; i++) QuestManager.Instance.SetQuestStatus(quests[i], done[i]);
        }
    }

    public static void Frame(float deltaTime = 1 / 60f)
    {
        Call(Game, "HandleEvent");
        Call(Game, "Update", deltaTime);
        Call(Game, "Draw");
    }

    public static void Frames(int count, float deltaTime = 1 / 60f)
    {
        for (int i = 0; i < count; i++) Frame(deltaTime);
    }

    /// <summary>Runs frames for this long of real time, each with the time since the last one.</summary>
    public static void RunFor(double seconds)
    {
        var total = Stopwatch.StartNew();
        var frame = Stopwatch.StartNew();
        while (total.Elapsed.TotalSeconds < seconds)
        {
            float deltaTime = (float)frame.Elapsed.TotalSeconds;
            frame.Restart();
            Frame(deltaTime);
        }
    }

    public static void Press(Keyboard.Key key)
    {
        Call(InputManager.Instance, "OnKeyPressed", null, new KeyEventArgs(key));
        Frame();
    }

    public static void Release(Keyboard.Key key)
    {
        Call(InputManager.Instance, "OnKeyReleased", null, new KeyEventArgs(key));
        Frame();
    }

    public static void Tap(Keyboard.Key key)
    {
        Press(key);
        Release(key);
    }

    /// <summary>
    /// Holds the key down for this many frames, the system repeating its press on each, then lets
    /// it go.
    /// </summary>
    public static void Hold(Keyboard.Key key, int frames)
    {
        for (int i = 0; i < frames; i++) Press(key);
        Release(key);
    }

    public static Animation Animation(object animal) => Get<Animation>(animal, "currentAnimation");

    /// <summary>Runs xdotool on the display (this one by default), as a player's keyboard would.</summary>
    public static void XDoTool(string arguments, string display = null)
    {
        var start = new ProcessStartInfo("xdotool", arguments);
        if (display != null) start.Environment["DISPLAY"] = display;
        using var process = Process.Start(start);
        process.WaitForExit();
    }

    /// <summary>The sheet row of the emote that this animal or the fox showed last.</summary>
    public static int EmoteRow(object owner) => Get<Emote>(owner, "Emote").sprite.TextureRect.Top / 32;

    /// <summary>How many pixels of each colour (#RRGGBB) the display's screen shows now.</summary>
    public static Dictionary<string, int> Screen(string display = null)
    {
        if (display == null)
        {
            // Polling the window's events sends the last frame on to the display.
            Call(Game, "HandleEvent");
        }
        string screen = display == null ? "" : "-display " + display;
        var start = new ProcessStartInfo("bash", $"-c \"import {screen} -window root png:- | convert png:- -format %c histogram:info:-\"") { RedirectStandardOutput = true };
        using var process = Process.Start(start);
        var colours = new Dictionary<string, int>();
        // Each line reads like "   534735: (0,0,0) #000000 black".
        foreach (Match m in Regex.Matches(process.StandardOutput.ReadToEnd(), @"(\d+): \([^)]*\) (#[0-9A-F]{6})"))
        {
            colours[m.Groups[2].Value] = int.Parse(m.Groups[1].Value);
        }
        process.WaitForExit();
        return colours;
    }

    /// <summary>CSFML's own state of a Music or Sound, read from its native object.</summary>
    public static class Native
    {
        public const int Stopped = 0, Playing = 2;

        [DllImport("libcsfml-audio.so.2.5")] static extern int sfMusic_getStatus(IntPtr music);
        [DllImport("libcsfml-audio.so.2.5")] static extern float sfMusic_getVolume(IntPtr music);
        [DllImport("libcsfml-audio.so.2.5")] static extern bool sfMusic_getLoop(IntPtr music);
        [DllImport("libcsfml-audio.so.2.5")] static extern int sfSound_getStatus(IntPtr sound);
        [DllImport("libcsfml-graphics.so.2.5")] static extern SFML.Graphics.FloatRect sfView_getViewport(IntPtr view);

        public static (int status, float volume, bool loop) Music(object music)
        {
            var handle = Get<IntPtr>(music, "handle");
            return (sfMusic_getStatus(handle), sfMusic_getVolume(handle), sfMusic_getLoop(handle));
        }

        public static int Sound(object sound) => sfSound_getStatus(Get<IntPtr>(sound, "handle"));

        public static SFML.Graphics.FloatRect Viewport(object view) => sfView_getViewport(Get<IntPtr>(view, "Handle"));
    }
}
