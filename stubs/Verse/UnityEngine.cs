/*
 * Stand-in for the two UnityEngine types that the add-on and the WorkHistory stand-in use; the
 * engine itself is not rebuilt.
 */
using System;

namespace UnityEngine;

public struct Rect
{
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }
}

public static class Mathf
{
    /// <summary>
    /// Rounds half to even, as Math.Round does: 2.5 gives 2, 3.5 gives 4.
    /// </summary>
    public static int RoundToInt(float f) => (int)Math.Round(f);
}
