/*
 * Stores a rectangle centered on (0, 0), treating the given vector as half-extents; for (400,
 * 300), GetBounds returns left -400, top -300, width 800 and height 600.
 */
using SFML.Graphics;
using SFML.System;

public static class Bounds
{
    public static float upperBound { get; private set; }
    public static float lowerBound { get; private set; }
    public static float leftBound { get; private set; }
    public static float rightBound { get; private set; }

    public static void SetBounds(Vector2f view)
    {
        upperBound = -view.Y;
        lowerBound = view.Y;
        leftBound = -view.X;
        rightBound = view.X;
    }

    public static FloatRect GetBounds()
    {
        FloatRect bounds = new FloatRect(leftBound, upperBound, rightBound - leftBound, lowerBound - upperBound);
        return bounds;
    }
}
