/*
 * Maps a pressed key, and whether the fox is moving, to the animation of the chosen form, using
 * one instance of each animal held by a singleton. Initialize must run before CheckForm, since the
 * animal fields stay null until then.
 */
using SFML.Graphics;
using SFML.System;

/// <summary>
/// Sets the Animation depeding on the user input for shapeshifting.
/// Used at the Animator of the fox Player
/// </summary>
public class ShapeShift
{
    Duck duck;
    Bear bear;
    Beaver beaver;
    Crow crow;
    Player fox;


    public ShapeShift() { }
    private static readonly ShapeShift instance = new ShapeShift();
    public static ShapeShift Instance => instance;

    public void Initialize()
    {
        duck = new Duck();
        bear = new Bear();
        beaver = new Beaver();
        crow = new Crow();
        fox = new Player();

        duck.Initialize();
        bear.Initialize();
        beaver.Initialize();
        crow.Initialize();
    }

    public Animation CheckForm(SFML.Window.Keyboard.Key key, bool isMoving)
    {
        // The key's enum name is matched as text: Num1 to Num5 give a still or moving animation,
        // Numpad1 always gives the bear attack, and any other key falls back to the fox.
        switch (key.ToString())
        {

            case nameof(SFML.Window.Keyboard.Key.Num1): return !isMoving ? duck.Looking : duck.Walk;
            case nameof(SFML.Window.Keyboard.Key.Num2): return !isMoving ? bear.Idle : bear.Walk;
            case nameof(SFML.Window.Keyboard.Key.Num3): return !isMoving ? beaver.Idle_2 : beaver.Walk;
            case nameof(SFML.Window.Keyboard.Key.Num4): return !isMoving ? crow.Idle : crow.Fly;
            case nameof(SFML.Window.Keyboard.Key.Num5): return !isMoving ? fox.Idle : fox.Walk;

            case nameof(SFML.Window.Keyboard.Key.Numpad0): return !isMoving ? duck.Idle : duck.Swim;
            case nameof(SFML.Window.Keyboard.Key.Numpad1): return bear.Attack;
        }

        return !isMoving ? fox.Idle : fox.Walk;
    }
}
