using SFML.Graphics;
using SFML.System;
using SFML.Window;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Keyboard state for a fixed set of keys: GetKeyPressed reports a held key, GetKeyDown a key newly
/// pressed this frame and GetKeyUp a key released this frame.
/// </summary>
public class InputManager
{
    private Dictionary<Keyboard.Key, bool> isKeyPressed = new Dictionary<Keyboard.Key, bool>();
    private Dictionary<Keyboard.Key, bool> isKeyDown = new Dictionary<Keyboard.Key, bool>();
    private Dictionary<Keyboard.Key, bool> isKeyUp = new Dictionary<Keyboard.Key, bool>();

    public InputManager()
    {
    }
    private static readonly InputManager instance = new InputManager();

    public static InputManager Instance
    {
        get
        {
            return instance;
        }
    }

    public void Initialize(Window window)
    {
       
        window.KeyPressed += OnKeyPressed;
        window.KeyReleased += OnKeyReleased;
        // Only keys registered here are tracked; events for any other key are ignored and the
        // getters return false for it.
        isKeyPressed.Add(Keyboard.Key.W, false);
        isKeyPressed.Add(Keyboard.Key.A, false);
        isKeyPressed.Add(Keyboard.Key.S, false);
        isKeyPressed.Add(Keyboard.Key.D, false);
        isKeyPressed.Add(Keyboard.Key.F, false);
        isKeyPressed.Add(Keyboard.Key.F1, false);
        isKeyPressed.Add(Keyboard.Key.Space, false);
        isKeyPressed.Add(Keyboard.Key.Num1, false);
        isKeyPressed.Add(Keyboard.Key.Num2, false);
        isKeyPressed.Add(Keyboard.Key.Num3, false);
        isKeyPressed.Add(Keyboard.Key.Num4, false);
    }

    /// <summary>
    /// Resets the one-frame flags. It must run after game logic has read them each frame, or
    /// presses and releases would be cleared before anyone sees them.
    /// </summary>
    public void Update(float deltaTime)
    {
        Joystick.Update();
        // Actualizar todos booleanos en false

        foreach (var key in isKeyDown.Keys.ToList())
        {
            isKeyDown[key] = false;
        }

        foreach (var key in isKeyUp.Keys.ToList())
        {
            isKeyUp[key] = false;
        }
    }
    //Getters al input si esta en true o false, dependiendo si el usuario esta presionando. 
    public bool GetKeyPressed(Keyboard.Key key)
    {
        return isKeyPressed.ContainsKey(key) && isKeyPressed[key];
    }
    public bool GetKeyDown(Keyboard.Key key)
    {
        return isKeyDown.ContainsKey(key) && isKeyDown[key];
    }
    public bool GetKeyUp(Keyboard.Key key)
    {
        return isKeyUp.ContainsKey(key) && isKeyUp[key];
    }

    private void OnKeyPressed(object sender, KeyEventArgs e)
    {
        if (isKeyPressed.ContainsKey(e.Code))
        {
            // Set only by the event of a new press, not by the events the system repeats while the
            // key is held; Update clears it again, so it stays true for a single frame.
            isKeyDown[e.Code] = !isKeyPressed[e.Code];
            isKeyPressed[e.Code] = true;
        }
    }

    private void OnKeyReleased(object sender, KeyEventArgs e)
    {
        if (isKeyPressed.ContainsKey(e.Code))
        {
            isKeyUp[e.Code] = true;
            isKeyPressed[e.Code] = false;
        }
    }
}
