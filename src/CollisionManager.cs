/*
 * Resolves overlaps between the player and the objects held by the shared Game each time
 * CheckBounds runs. Each check tests two AABBs, builds a manifold of overlap depth and
 * center-to-center normal, and PushPlayerBack moves Game.player.position out along the dominant
 * axes. Many checks depend on game state such as the current shape or interaction flags, and some
 * also place a controller or keyboard prompt above the player. A last pass over the crow areas
 * steps the crow's posIndex from 0 to 3.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using System;

public class CollisionManager
{
    private static readonly CollisionManager instance = new CollisionManager();
    /// <summary>
    /// Set in Initialize and null until then, so Initialize must run before CheckBounds.
    /// </summary>
    private Game Game;

    public static CollisionManager Instance
    {
        get { return instance; }
    }

    public void Initialize()
    {
        // The right side resolves to the static Instance of the Game type, not to this field.
        Game = Game.Instance;
    }

    /// <summary>
    /// Each blocking check pushes on its own, so overlapping two objects at once applies two pushes
    /// in one call.
    /// </summary>
    public void CheckBounds()
    {
        if (AABBvsAABB(Game.player.aabb, Game.bear.aabb))
        {
            Manifold m = GenerateCollisionManifold(Game.player.aabb, Game.bear.aabb);
            PushPlayerBack(m);
        }
        if (AABBvsAABB(Game.player.aabb, Game.beaver.aabb))
        {
            Manifold m = GenerateCollisionManifold(Game.player.aabb, Game.beaver.aabb);
            PushPlayerBack(m);
        }
        if (AABBvsAABB(Game.player.aabb, Game.crow.aabb))
        {
            Manifold m = GenerateCollisionManifold(Game.player.aabb, Game.crow.aabb);
            // While the crow's isMoving is true, the overlap is detected but the player is not
            // pushed.
            if (!Game.crow.isMoving) { PushPlayerBack(m); }
        }
        if (AABBvsAABB(Game.player.aabb, Game.duck.aabb))
        {
            Manifold m = GenerateCollisionManifold(Game.player.aabb, Game.duck.aabb);
            PushPlayerBack(m);
        }
        // A duckling stops blocking once its follows flag is set, and while ongoingInteract or
        // ducklingInteract is true it is passed through.
        if (!Game.duckling1.follows && AABBvsAABB(Game.player.aabb, Game.duckling1.aabb))
        {
            Manifold m = GenerateCollisionManifold(Game.player.aabb, Game.duckling1.aabb);
            if (!Game.ongoingInteract && !Game.ducklingInteract) { PushPlayerBack(m); }
        }
        if (!Game.duckling2.follows && AABBvsAABB(Game.player.aabb, Game.duckling2.aabb))
        {
            Manifold m = GenerateCollisionManifold(Game.player.aabb, Game.duckling2.aabb);
            if (!Game.ongoingInteract && !Game.ducklingInteract) { PushPlayerBack(m); }
        }
        if (!Game.duckling3.follows && AABBvsAABB(Game.player.aabb, Game.duckling3.aabb))
        {
            Manifold m = GenerateCollisionManifold(Game.player.aabb, Game.duckling3.aabb);
            if (!Game.ongoingInteract && !Game.ducklingInteract) { PushPlayerBack(m); }
        }
        if (AABBvsAABB(Game.player.aabb, Game.apple.aabb))
        {
            Manifold m = GenerateCollisionManifold(Game.player.aabb, Game.apple.aabb);
            // While ongoingInteract is true, the apple neither blocks nor shows a prompt. Joystick
            // 0 picks the prompt sprite, which is placed at the player's X and twice the origin
            // height above the player; position Y 500 with origin Y 24 puts it at Y 452.
            if (!Game.ongoingInteract)
            {
                PushPlayerBack(m);

                if (Joystick.IsConnected(0))
                {
                    Game.pickUp2.SetKeySprite("pickUp2");
                    Game.pickUp2.sprite.Position = new Vector2f(Game.player.sprite.Position.X, Game.player.sprite.Position.Y - Game.player.sprite.Origin.Y * 2);
                }
                else if (!Joystick.IsConnected(0))
                {
                    // With no joystick 0 connected, the keyboard prompt is used instead.
                    Game.pickUp.SetKeySprite("pickUp");
                    Game.pickUp.sprite.Position = new Vector2f(Game.player.sprite.Position.X, Game.player.sprite.Position.Y - Game.player.sprite.Origin.Y * 2);
                }
            }
        }
        if (AABBvsAABB(Game.player.aabb, Game.apple2.aabb))
        {
            Manifold m = GenerateCollisionManifold(Game.player.aabb, Game.apple2.aabb);
            if (!Game.ongoingInteract)
            {
                PushPlayerBack(m);
                if (Joystick.IsConnected(0))
                {
                    Game.pickUp2.SetKeySprite("pickUp2");
                    Game.pickUp2.sprite.Position = new Vector2f(Game.player.sprite.Position.X, Game.player.sprite.Position.Y - Game.player.sprite.Origin.Y * 2);
                }
                else if (!Joystick.IsConnected(0))
                {
                    Game.pickUp.SetKeySprite("pickUp");
                    Game.pickUp.sprite.Position = new Vector2f(Game.player.sprite.Position.X, Game.player.sprite.Position.Y - Game.player.sprite.Origin.Y * 2);
                }
            }
        }
        if (AABBvsAABB(Game.player.aabb, Game.stone.aabb))
        {
            Manifold m = GenerateCollisionManifold(Game.player.aabb, Game.stone.aabb);
            // The stone blocks until stoneInteract is set, and the ability prompt appears only for
            // the Bear shape, shifted left by the player's origin X.
            if (!Game.stoneInteract)
            {
                PushPlayerBack(m);

                if (Game.player.currentShape == "Bear")
                {
                    if (Joystick.IsConnected(0))
                    {
                        Game.ability2.SetKeySprite("ability2");
                        Game.ability2.sprite.Position = new Vector2f(Game.player.sprite.Position.X - Game.player.sprite.Origin.X, Game.player.sprite.Position.Y - Game.player.sprite.Origin.Y * 2);
                    }
                    else if (!Joystick.IsConnected(0))
                    {
                        Game.ability.SetKeySprite("ability");
                        Game.ability.sprite.Position = new Vector2f(Game.player.sprite.Position.X - Game.player.sprite.Origin.X, Game.player.sprite.Position.Y - Game.player.sprite.Origin.Y * 2);
                    }
                }
            }
        }
        if (AABBvsAABB(Game.player.aabb, Game.necklace.aabb))
        {
            Manifold m = GenerateCollisionManifold(Game.player.aabb, Game.necklace.aabb);
            if (!Game.ongoingInteract)
            {
                PushPlayerBack(m);
                // Once beaverQuest is true, the necklace still blocks but no prompt is shown.
                if (Joystick.IsConnected(0) && !Game.beaverQuest)
                {
                    Game.pickUp2.SetKeySprite("pickUp2");
                    Game.pickUp2.sprite.Position = new Vector2f(Game.player.sprite.Position.X, Game.player.sprite.Position.Y - Game.player.sprite.Origin.Y * 2);
                }
                else if (!Joystick.IsConnected(0) && !Game.beaverQuest)
                {
                    Game.pickUp.SetKeySprite("pickUp");
                    Game.pickUp.sprite.Position = new Vector2f(Game.player.sprite.Position.X, Game.player.sprite.Position.Y - Game.player.sprite.Origin.Y * 2);
                }
            }
        }
        if (AABBvsAABB(Game.player.aabb, Game.jumpArea.aabb))
        {
            Manifold m = GenerateCollisionManifold(Game.player.aabb, Game.jumpArea.aabb);
            // The jump area blocks only the Fox shape, and only while abilityUsage is false; other
            // shapes pass through it.
            if (!Game.abilityUsage && Game.player.currentShape == "Fox")
            {
                PushPlayerBack(m);
                if (Joystick.IsConnected(0))
                {
                    Game.ability2.SetKeySprite("ability2");
                    Game.ability2.sprite.Position = new Vector2f(Game.player.sprite.Position.X - Game.player.sprite.Origin.X, Game.player.sprite.Position.Y - Game.player.sprite.Origin.Y * 2);
                }
                else if (!Joystick.IsConnected(0))
                {
                    Game.ability.SetKeySprite("ability");
                    Game.ability.sprite.Position = new Vector2f(Game.player.sprite.Position.X - Game.player.sprite.Origin.X, Game.player.sprite.Position.Y - Game.player.sprite.Origin.Y * 2);
                }
            }
        }

        // The Crow shape skips both the water and the other solid objects.
        if (Game.player.currentShape != "Crow")
        {
            foreach (var waterArea in Game.waterObjects)
            {
                // Water blocks unless an ability is in use or the shape is Duck.
                if (AABBvsAABB(Game.player.aabb, waterArea.aabb) && !Game.abilityUsage && Game.player.currentShape != "Duck")
                {
                    Manifold m = GenerateCollisionManifold(Game.player.aabb, waterArea.aabb);
                    PushPlayerBack(m);
                }
            }
            foreach (var collider in Game.otherObjects)
            {
                if (AABBvsAABB(Game.player.aabb, collider.aabb))
                {
                    Manifold m = GenerateCollisionManifold(Game.player.aabb, collider.aabb);
                    PushPlayerBack(m);
                }
            }
        }
        // This pass runs for every shape and uses the FloatRect bounds instead of the AABBs; it
        // fires only when the player and the crow overlap the same area.
        foreach (var collider in Game.crowAreas)
        {
            if (Game.player.playerBounds.Intersects(collider.bounds)  && Game.crow.crowBounds.Intersects(collider.bounds))
            {
                // Cases 0 to 2 restart the crow timer, advance posIndex by one and set isMoving.
                // Case 3 sets catchCrow and reports it to QuestManager as "Crow". Any other
                // posIndex does nothing.
                switch (Game.crow.posIndex)
                {
                    case 0:
                        Game.crow.timer.Restart();
                        Game.crow.posIndex = 1;
                        Game.crow.isMoving = true;
                        // Moving the area to Game.outOfBounds with zero size stops it from
                        // intersecting again, so each area fires once.
                        collider.bounds = new FloatRect(Game.outOfBounds, new Vector2f());
                        break;
                    case 1:
                        Game.crow.timer.Restart();
                        Game.crow.posIndex = 2;
                        Game.crow.isMoving = true;
                        collider.bounds = new FloatRect(Game.outOfBounds, new Vector2f());
                        break;
                    case 2:
                        Game.crow.timer.Restart();
                        Game.crow.posIndex = 3;
                        Game.crow.isMoving = true;
                        collider.bounds = new FloatRect(Game.outOfBounds, new Vector2f());
                        break;
                    case 3:
                        Game.catchCrow = true;
                        collider.bounds = new FloatRect(Game.outOfBounds, new Vector2f());
                        QuestManager.Instance.SetQuestStatus("Crow", Game.catchCrow);
                        break;

                }

            }
        }
    }

    /// <summary>
    /// The normal points from the other box's center toward the player's, and with Y growing
    /// downward, a positive Normal.Y pushes the player further down. The 0.7 cut-off lets a
    /// 45-degree contact, with components near 0.707, push on both axes, while (0.6, 0.8) pushes
    /// only on Y.
    /// </summary>
    public void PushPlayerBack(Manifold m)
    {
        if (m.Normal.Y > 0.7)
        {
            Game.player.position.Y += m.Depth.Y;

        }
        if (m.Normal.Y < -0.7)
        {
            Game.player.position.Y -= m.Depth.Y;
        }
        if (m.Normal.X < -0.7)
        {

            Game.player.position.X -= m.Depth.X;
        }
        if (m.Normal.X > 0.7)
        {

            Game.player.position.X += m.Depth.X;
        }
    }

    /// <summary>
    /// An axis-aligned box given by its corners; with Y growing downward, min is the top-left
    /// corner.
    /// </summary>
    public struct AABB
    {
        public Vector2f min;
        public Vector2f max;
    }

    public enum Direction
    {
        Right,
        Left,
        Bottom,
        Top
    }

    /// <summary>
    /// Depth holds the non-negative overlap on each axis for overlapping boxes, and Normal holds
    /// the direction from the second box's center to the first's.
    /// </summary>
    public struct Manifold
    {
        public Vector2f Normal;
        public Vector2f Depth;
    }

    /// <summary>
    /// A separating-axis test: the boxes overlap unless one lies fully to one side on X or on Y.
    /// Because the comparisons are strict, touching edges count as overlap; for example, a.max.X 10
    /// and b.min.X 10 returns true.
    /// </summary>
    public static bool AABBvsAABB(AABB a, AABB b)
    {
        if (a.max.X < b.min.X || a.min.X > b.max.X)
            return false;
        if (a.max.Y < b.min.Y || a.min.Y > b.max.Y)
            return false;

        return true;
    }

    public static Manifold GenerateCollisionManifold(AABB a, AABB b)
    {
        var m = new Manifold();
        // Each depth is the smaller of the two possible overlaps. For a from (0,0) to (10,10) and
        // b from (8,2) to (18,12), X gives min(2, 18) = 2 and Y gives min(8, 12) = 8.
        m.Depth.X = Math.Min(a.max.X - b.min.X, b.max.X - a.min.X);
        m.Depth.Y = Math.Min(a.max.Y - b.min.Y, b.max.Y - a.min.Y);
        // In that example the centers are (5,5) and (13,7), so the difference is (-8,-2).
        // Normalized, its X part is about -0.97, so PushPlayerBack moves the player left by 2.
        m.Normal = Utils.Normalize(new Vector2f(a.min.X + (a.max.X - a.min.X) / 2, a.min.Y + (a.max.Y - a.min.Y) / 2) - new Vector2f(b.min.X + (b.max.X - b.min.X) / 2, b.min.Y + (b.max.Y - b.min.Y) / 2));
        return m;
    }

    public static Direction GetDirection(Manifold m)
    {
        // Converts the normal to degrees in (-180, 180], then shifts non-positive angles into (0,
        // 360], so (1, 0) gives 0 and becomes 360.
        float projection = MathF.Atan2(m.Normal.Y, m.Normal.X) * 180 / MathF.PI;

        if (projection <= 0)
        {
            projection += 360;
        }

        // With Y growing downward, (0, 1) gives 90 and returns Bottom, (-1, 0) gives 180 and
        // returns Right, and (1, 0) at 360 returns Left.
        if (projection > 45 && projection <= 135)
        {
            return Direction.Bottom;
        }
        else if (projection > 135 && projection <= 195)
        {
            return Direction.Right;
        }
        else if (projection > 195 && projection <= 318)
        {
            return Direction.Top;
        }
        else if (projection > 330 && projection <= 360)
        {
            return Direction.Left;
        }

        return Direction.Top;
    }
}
