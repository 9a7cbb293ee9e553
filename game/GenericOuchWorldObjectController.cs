/*
 * An obstacle that picks random paths when it starts and reports a hit to the player.
 */
using UnityEngine;

public class GenericOuchWorldObjectController : WorldObjectController
{
    public override void OnReceiveStart()
    {
        base.OnReceiveStart();

        HorizontalPath horizontalPath = PathsHelper.GetRandomHorizontalPath();
        VerticalPath verticalPath = VerticalPath.neutral;

        // Only full dynamic coverage gets a random vertical path; other coverage keeps the neutral
        // one.
        if(pathCoverage == PathCoverage.fullDynamicCoverage)
        {
            verticalPath = PathsHelper.GetRandomVerticalPath();
        }

        SetPaths(horizontalPath, verticalPath);
    }

    public override void OnReceiveHit()
    {
        base.OnReceiveHit();

        PlayerController.INSTANCE.OnHit();
    }
}
