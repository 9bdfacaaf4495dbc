/*
 * Exercises the game's own collision, input, quest and creature classes against fixed numbers,
 * through the shared Play helpers. Many tests start from Play.Game and then change singletons that
 * other tests also see, such as QuestManager.Instance, CollisionManager.Instance and the static
 * Bounds. CollisionRules covers box overlap, manifolds, push-back and where the fox stops.
 * GameRules covers quests, key states, interactions, the stone, ducklings, shape unlocks and
 * animation frames.
 */
using System.Collections.Generic;
using System.IO;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using Xunit;

/// <summary>The rules that the jobs rest on, through the game's own classes.</summary>
public class CollisionRules
{
    /// <summary>
    /// Takes the four edges in left, top, right, bottom order and stores them as the min and max
    /// corners.
    /// </summary>
    static CollisionManager.AABB Box(float left, float top, float right, float bottom) =>
        new CollisionManager.AABB { min = new Vector2f(left, top), max = new Vector2f(right, bottom) };

    /// <summary>
    /// A second box starting exactly at x = 10 only touches the first, and that counts as overlap;
    /// a 0.5 gap on either axis does not.
    /// </summary>
    [Theory]
    [InlineData(10, 0, true)]
    [InlineData(10.5f, 0, false)]
    [InlineData(0, 10.5f, false)]
    public void Boxes_OverlapUpToTouchingEdges(float x, float y, bool overlap) =>
        Assert.Equal(overlap, CollisionManager.AABBvsAABB(Box(0, 0, 10, 10), Box(x, y, x + 10, y + 10)));

    [Fact]
    public void Manifold_HoldsTheOverlapAndPointsFromTheSecondBoxToTheFirst()
    {
        // The boxes share x from 8 to 10 and all of y, giving a depth of (2, 10); the second box
        // lies to the right, so the normal is (-1, 0).
        var m = CollisionManager.GenerateCollisionManifold(Box(0, 0, 10, 10), Box(8, 0, 20, 10));
        Assert.Equal(new Vector2f(2, 10), m.Depth);
        Assert.Equal(new Vector2f(-1, 0), m.Normal);
    }

    [Fact]
    public void Manifold_OfBoxesSharingACentreHasNoNormal()
    {
        // Both boxes are centred on (5, 5), so no direction can be picked and the normal stays
        // zero.
        var m = CollisionManager.GenerateCollisionManifold(Box(0, 0, 10, 10), Box(2, 2, 8, 8));
        Assert.Equal(new Vector2f(0, 0), m.Normal);
    }

    /// <summary>
    /// The last case has an x part larger than its y part and is still expected as Top.
    /// </summary>
    [Theory]
    [InlineData(0, 1, CollisionManager.Direction.Bottom)]
    [InlineData(-1, 0, CollisionManager.Direction.Right)]
    [InlineData(0, -1, CollisionManager.Direction.Top)]
    [InlineData(1, 0, CollisionManager.Direction.Left)]
    [InlineData(0.766f, -0.643f, CollisionManager.Direction.Top)]
    public void Direction_FollowsTheNormalsAngle(float x, float y, CollisionManager.Direction side) =>
        Assert.Equal(side, CollisionManager.GetDirection(new CollisionManager.Manifold { Normal = new Vector2f(x, y) }));

    /// <summary>
    /// A straight normal moves the fox by the depth on its axis, signed like the normal: (0, -1)
    /// takes y from 600 to 597. The diagonal (0.6, 0.6) moves nothing.
    /// </summary>
    [Theory]
    [InlineData(0, 1, 0, 3)]
    [InlineData(0, -1, 0, -3)]
    [InlineData(1, 0, 2, 0)]
    [InlineData(-1, 0, -2, 0)]
    [InlineData(0.6f, 0.6f, 0, 0)]
    public void PushBack_MovesTheFoxByTheDepthWhereTheNormalIsSteep(float x, float y, float movedX, float movedY)
    {
        // The fox placed by Play.Fox is the one PushPlayerBack moves, as the check on fox.position
        // shows.
        var fox = Play.Fox(-800, 600);
        CollisionManager.Instance.PushPlayerBack(new CollisionManager.Manifold { Normal = new Vector2f(x, y), Depth = new Vector2f(2, 3) });
        Assert.Equal(new Vector2f(-800 + movedX, 600 + movedY), fox.position);
    }

    /// <summary>
    /// Walking right from (x, y), the fox stops where a bear, the stone, an apple, the pond and the
    /// bridge begin.
    /// </summary>
    [Theory]
    [InlineData(40, -910, 89)]
    [InlineData(1250, -320, 1306)]
    [InlineData(330, 390, 396)]
    [InlineData(440, -100, 494.32f)]
    [InlineData(-520, -500, -465)]
    public void Fox_IsHeldAtTheEdgeOfWhatBlocksIt(float x, float y, float edge)
    {
        var game = Play.Game;
        // The apple and stone are placed before the fox, so the blockers sit at known spots while
        // D is held.
        game.apple.sprite.Position = new Vector2f(420, 400);
        Play.Set(game.stone, "position", new Vector2f(1370, -290));
        var fox = Play.Fox(x, y);
        Play.Hold(Keyboard.Key.D, 40);
        // The window allows the fox to stop up to 1 short or 6 past the edge. The 494.32 case is
        // the pond's left edge, also checked in BoundsGrids_PlaceOneTileForEachMarkedCell.
        Assert.InRange(fox.aabb.max.X, edge - 1, edge + 6);
    }

    [Fact]
    public void BoundsGrids_PlaceOneTileForEachMarkedCell()
    {
        var game = Play.Game;
        // 30 water tiles and 4 obstacle tiles are expected, one per marked cell.
        Assert.Equal(6 * 5, game.waterObjects.Count);
        Assert.Equal(2 * 2, game.otherObjects.Count);
        // Row 27, column 49 of the water grid and row 48, column 19 of the obstacles.
        var pond = game.waterObjects[0].bounds;
        var obstacle = game.otherObjects[3].bounds;
        // Near compares each float to within 0.01, since tile positions come out as fractional
        // values.
        Assert.Equal(new[] { 494.32f, -236.28f, 60.48f, 53.76f }, new[] { pond.Left, pond.Top, pond.Width, pond.Height }, new Near());
        Assert.Equal(new[] { -1320.08f, 892.68f }, new[] { obstacle.Left, obstacle.Top }, new Near());
    }

    [Fact]
    public void Bounds_SpanTwiceTheHalfSizeAroundTheOrigin()
    {
        var game = Play.Game;
        // The current bounds are read first so they can be restored. Because the bounds are
        // centred on the origin, negating Left and Top gives back the half size.
        var before = Bounds.GetBounds();
        Bounds.SetBounds(new Vector2f(400, 300));
        var bounds = Bounds.GetBounds();
        // Restoring before the assert keeps a failing check from leaving changed bounds for other
        // tests.
        Bounds.SetBounds(new Vector2f(-before.Left, -before.Top));
        Assert.Equal(new FloatRect(-400, -300, 800, 600), bounds);
    }

    class Near : IEqualityComparer<float>
    {
        /// <summary>
        /// Two values count as equal when they differ by less than 0.01.
        /// </summary>
        public bool Equals(float a, float b) => System.Math.Abs(a - b) < 0.01f;
        /// <summary>
        /// A constant hash keeps every value in one bucket, so hashing never separates values that
        /// Equals would call near.
        /// </summary>
        public int GetHashCode(float value) => 0;
    }
}

public class GameRules
{
    [Fact]
    public void Quests_AreAddedOnceAndStartOpen()
    {
        // game is not used again; reading it only makes sure Play.Game has run first.
        var game = Play.Game;
        var quests = QuestManager.Instance;
        quests.AddQuest("Owl", "Wake the Owl");
        Assert.False(quests.CheckQuestStatus("Owl"));
        quests.SetQuestStatus("Owl", true);
        // A second AddQuest with a known name changes nothing: the status stays true and the new
        // text is not written to quests.txt.
        quests.AddQuest("Owl", "Wake the Owl again");
        Assert.True(quests.CheckQuestStatus("Owl"));
        var lines = File.ReadAllLines("./assets/quests.txt");
        Assert.Single(lines, "Wake the Owl");
        Assert.DoesNotContain("Wake the Owl again", lines);
        // Asking about a name that was never added throws instead of returning false.
        Assert.Throws<KeyNotFoundException>(() => quests.CheckQuestStatus("Wolf"));
    }

    [Fact]
    public void Keys_AreHeldUntilReleasedAndNewForOneFrameThoughRepeated()
    {
        var input = new InputManager();
        input.Initialize(Play.Game.window);
        // Play.Call invokes the named handler with a null sender, as a window event would.
        void Send(string handler, Keyboard.Key key) => Play.Call(input, handler, null, new KeyEventArgs(key));

        Send("OnKeyPressed", Keyboard.Key.W);
        Assert.True(input.GetKeyPressed(Keyboard.Key.W));
        Assert.True(input.GetKeyDown(Keyboard.Key.W));
        input.Update(0);
        // A repeated press after Update keeps the key held but does not make it new again.
        Send("OnKeyPressed", Keyboard.Key.W);
        Assert.True(input.GetKeyPressed(Keyboard.Key.W));
        Assert.False(input.GetKeyDown(Keyboard.Key.W));

        Send("OnKeyReleased", Keyboard.Key.W);
        Assert.False(input.GetKeyPressed(Keyboard.Key.W));
        Assert.True(input.GetKeyUp(Keyboard.Key.W));
        input.Update(0);
        // Up lasts only until the next Update, just as Down does.
        Assert.False(input.GetKeyUp(Keyboard.Key.W));

        Send("OnKeyPressed", Keyboard.Key.Q);
        // Q is expected to be neither held nor new after a press event.
        Assert.False(input.GetKeyPressed(Keyboard.Key.Q) || input.GetKeyDown(Keyboard.Key.Q));
    }

    [Fact]
    public void Interactions_KeepTheirFirstKeyAndUnknownNamesLeaveTheHint()
    {
        var game = Play.Game;
        var interact = new Interact();
        interact.Initialize();
        interact.AddInteraction("pickUp", Interact.Keys.F);
        // Adding "pickUp" again with Space is expected to keep F, the first key.
        interact.AddInteraction("pickUp", Interact.Keys.Space);
        var keys = Play.Get<Dictionary<Interact.Keys, Sprite>>(interact, "keys");

        interact.SetKeySprite("pickUp");
        Assert.Same(keys[Interact.Keys.F], interact.sprite);
        // An unknown name leaves the sprite from the last call in place.
        interact.SetKeySprite("dig");
        Assert.Same(keys[Interact.Keys.F], interact.sprite);
    }

    [Theory]
    [InlineData(2, -50)]
    [InlineData(3, 50)]
    [InlineData(0, 0)]
    public void Stone_MovesUpForTwoAndDownForThree(int direction, float moved)
    {
        var game = Play.Game;
        var stone = new Stone();
        stone.Initialize();
        // The stone starts at y = -290. Direction 2 moves it up and 3 moves it down by 50, which
        // is 0.5 times 100, even though Update gets zero time.
        stone.MoveStone(direction, 0.5f, 100);
        stone.Update(0);
        Assert.Equal(-290 + moved, stone.sprite.Position.Y);
    }

    [Theory]
    [InlineData(true, 4)]
    [InlineData(false, 1)]
    public void Duckling_StaysPutUnlessSentToOneOfItsThreeSpots(bool questDone, int spot)
    {
        var game = Play.Game;
        var duckling = new Duckling { position = new Vector2f(5, 5) };
        // Neither a done quest with spot 4 nor an open quest with spot 1 moves the duckling.
        duckling.NewPos(questDone, spot);
        Assert.Equal(new Vector2f(5, 5), duckling.position);
    }

    [Fact]
    public void Duckling_ThatIsBackWithTheDuckKeepsItsFollowAreaOutOfReach()
    {
        var game = Play.Game;
        var duckling = new Duckling { position = new Vector2f(-800, 300) };
        duckling.Initialize();
        duckling.Update(0);
        var near = duckling.movementRect;
        // False does not move the follow area while the duckling is not back.
        duckling.DeactivateMovementRect(false);
        Assert.Equal(near, duckling.movementRect);

        duckling.DeactivateMovementRect(true);
        Assert.Equal(-9999, duckling.movementRect.Left);
        duckling.Update(0);
        duckling.DeactivateMovementRect(false);
        // Once true has pushed Left to -9999, a later Update and false leave it there.
        Assert.Equal(-9999, duckling.movementRect.Left);
    }

    [Fact]
    public void Duckling_ThatReachesTheFoxStaysBesideIt()
    {
        var fox = Play.Fox(-800, 600);
        var duckling = new Duckling { position = fox.sprite.Position };
        duckling.Initialize();
        // The update runs through Play.WithoutQuests; starting on the fox's position makes the
        // duckling follow at once.
        Play.WithoutQuests(() => duckling.Update(1 / 60f));
        Assert.True(duckling.follows);
        Assert.Equal(fox.sprite.Position, duckling.position);
    }

    [Fact]
    public void Shape_UnlocksOnlyOnceItsQuestIsDone()
    {
        var game = Play.Game;
        var fox = new Player();
        Play.WithoutQuests(() =>
        {
            fox.UnlockShape(true, "Bear");
            Assert.All(fox.unlockedShapes, Assert.False);

            QuestManager.Instance.SetQuestStatus("Bear", true);
            fox.UnlockShape(true, "Bear");
            // The shape only unlocks once the Bear quest is marked done, which sets the second of
            // four flags.
            Assert.Equal(new[] { false, true, false, false }, fox.unlockedShapes);
        });
    }

    [Fact]
    public void Animation_StepsOneFramePerCallAfterItsDurationAndWraps()
    {
        var game = Play.Game;
        var animation = new Animation(AssetManager.Instance.GetTexture("Crow"), 32, 32, 3, 0.1f, 1);
        int Frame() => animation.GetSprite().TextureRect.Left / 32;
        // Row 1 of 32-pixel frames puts the first rectangle's top at 32.
        Assert.Equal(new IntRect(0, 32, 32, 32), animation.GetSprite().TextureRect);
        animation.Update(0.05f);
        Assert.Equal(0, Frame());
        animation.Update(0.05f);
        Assert.Equal(1, Frame());
        // Two 0.05 steps reach 0.1 and advance one frame, while a single 5-second step still
        // advances only one. After the third frame it wraps to 0.
        animation.Update(5);
        Assert.Equal(2, Frame());
        animation.Update(0.1f);
        Assert.Equal(0, Frame());

        // Direction 3 mirrors the sprite with a negative x scale; direction 2 keeps it unmirrored.
        Assert.Equal(new Vector2f(-3, 3), animation.GetSprite(3).Scale);
        Assert.Equal(new Vector2f(3, 3), animation.GetSprite(2).Scale);
    }
}
