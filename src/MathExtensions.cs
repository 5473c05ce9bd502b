/*
 * Rounds an integer to the nearest multiple: 17 and 10 give 20.
 */
using UnityEngine;

public static class MathExtensions {
    public static int Round(this int i, int nearest)
    {
        return (i + 5*nearest/10) / nearest*nearest;
    }
}
