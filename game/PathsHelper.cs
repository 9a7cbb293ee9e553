/*
 * Picks one of the three lanes or one of the three heights, each with equal chance.
 */
using UnityEngine;

public static class PathsHelper
{
    public static HorizontalPath GetRandomHorizontalPath()
    {
        // Integer Random.Range excludes its upper bound, so the index is 0, 1 or 2.
        int _index = Random.Range(0, 3);

        if (_index == 0)
            return HorizontalPath.left;

        if (_index == 1)
            return HorizontalPath.center;

        return HorizontalPath.right;
    }

    public static VerticalPath GetRandomVerticalPath()
    {
        int _index = Random.Range(0, 3);

        if (_index == 0)
            return VerticalPath.down;

        if (_index == 1)
            return VerticalPath.neutral;

        return VerticalPath.up;
    }
}
