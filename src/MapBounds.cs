using SFML.Graphics;
using SFML.System;

/// <summary>
/// Does not Show it is intended as the GameObject for the collision Bounds of the Map
/// </summary>
public class MapBounds
{
    internal FloatRect bounds;
    private Vector2f? boundsPos;

    internal CollisionManager.AABB aabb;

    /// <summary>
    /// aabb spans from position to position plus size. For example, position (10, 20) with size
    /// (30, 5) gives a max of (40, 25).
    /// </summary>
    public MapBounds(Vector2f position, Vector2f size)
    {
        bounds = new FloatRect(position, size);
        boundsPos = position;


        aabb.min = position;
        aabb.max = position + new Vector2f(bounds.Width, bounds.Height);
    }
}
