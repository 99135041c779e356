/*
 * Tests whether target's point nearest to t's position lies inside bounds.
 */
using UnityEngine;
using CaldezaCreationStudio;

public static class TCS_BoundsExtension
{
    public static bool ContainBounds(Transform t, Bounds bounds, Bounds target)
    {
        return bounds.Contains(target.ClosestPoint(t.position));
    }
}
