/*
 * Drives the game through the static Joystick pad. Each test connects the pad, sets buttons or
 * axes, runs frames through Play and then checks the game's state. The pad is disconnected before
 * the final assertions, so a failing check cannot leave it connected for the tests that follow,
 * which share Joystick's static state.
 */
using System.Collections.Generic;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using Xunit;

/// <summary>The jobs' pad paths, through the stand-in pad.</summary>
public class ControllerTests
{
    [Fact]
    public void AnyButton_StartsPlay()
    {
        var game = Play.Game;
        Play.Fox(-1000, 890);
        // With anyKeyPressed cleared and no input, the start screen must still be showing after a
        // frame.
        Play.Set(game, "anyKeyPressed", false);
        Play.Frame();
        Assert.True(game.startScreen);

        Joystick.Connect(true);
        Joystick.SetButton(7, true);
        Play.Frames(2);
        Joystick.Connect(false);
        Assert.False(game.startScreen);
    }

    [Fact]
    public void Button0_PicksUpAndButton1_DropsAfterASecond()
    {
        var game = Play.Game;
        var keys = Play.Get<Dictionary<Interact.Keys, Sprite>>(game.pickUp2, "keys");
        game.apple.sprite.Position = new Vector2f(420, 400);
        Play.Fox(370, 360);
        Joystick.Connect(true);
        Play.Frame();
        // Near the apple with the pad connected, the pick-up hint shows the pad's A button rather
        // than a key.
        Assert.Same(keys[Interact.Keys.Controller_A], game.pickUp2.sprite);

        Joystick.SetButton(0, true);
        Play.Frame();
        Joystick.SetButton(0, false);
        Play.Frame();
        Assert.True(game.appleInteract);
        Assert.Same(keys[Interact.Keys.Controller_B], game.pickUp2.sprite);

        // The stick held left flips the apple's side once.
        int Side() => System.Math.Sign(game.apple.sprite.Position.X - Play.Player.sprite.Position.X);
        int side = Side();
        Joystick.SetAxis(Joystick.Axis.X, -100);
        for (int i = 0; i < 3; i++)
        {
            Play.Frame();
            Assert.Equal(-side, Side());
        }
        Joystick.SetAxis(Joystick.Axis.X, 0);

        Joystick.SetButton(1, true);
        Play.Frame();
        Assert.True(game.appleInteract);
        // Holding button 1 right after the pick-up does not drop the apple; it drops only once
        // just over a second has passed.
        Play.RunFor(1.05);
        Joystick.Connect(false);
        Assert.False(game.appleInteract);
    }

    [Fact]
    public void Dpad_ShiftsShapeAndButton2_Slams()
    {
        var fox = Play.Fox(-800, 600);
        fox.unlockedShapes[(int)Player.Shapes.bear] = true;
        // The 5.1 seconds wait out the shape-shift cooldown, which the ShapeShift test in JobTests
        // shows lasting past 1.1 and under 5.1 seconds.
        Play.RunFor(5.1);
        Joystick.Connect(true);
        Joystick.SetAxis(Joystick.Axis.PovY, -100);
        Play.Frame();
        Joystick.SetAxis(Joystick.Axis.PovY, 0);
        Assert.Equal("Bear", fox.currentShape);

        // Button 2 starts the same animation that Space starts for the bear in
        // BearShape_SlamsAndPushesTheStone.
        Joystick.SetButton(2, true);
        Play.Frame();
        Joystick.Connect(false);
        Assert.Same(ShapeShift.Instance.CheckForm(Keyboard.Key.Numpad1, false), Play.Animation(fox));
    }
}
