using System;
using SFML.System;

/// <summary>
/// Vector helpers for the collision, crow and duckling movement code.
/// </summary>
public static class Utils
{
    /// <summary>
    /// Scales the vector to length 1. A zero-length vector comes back as the zero vector, so two
    /// points that meet give no direction instead of NaN.
    /// </summary>
    public static Vector2f Normalize(Vector2f vector)
    {
        float length = MathF.Sqrt(vector.X * vector.X + vector.Y * vector.Y);
        return length == 0 ? new Vector2f() : vector / length;
    }
}
