using UnityEngine;
using UnityEngine.UI;
using SolreVio;

public enum HorizontalPath
{
    left,
    center,
    right
}

/// <summary>
/// Values are used as indexes, down = 0 to up = 2, for example by the height skin materials.
/// </summary>
public enum VerticalPath
{
    down,
    neutral,
    up
}

[System.Serializable]
public class PlayerPath
{
    public float modelOffset;
}

public class PlayerState
{
    public HorizontalPath activeHorizontalPath = HorizontalPath.center;
    public HorizontalPath previousHorizontalPath = HorizontalPath.center;

    public Vector3 modelPosition;

    public float runningSpeed;
    public float runningSpeedMultiplier = 1;
    public float activeRunningSpeed => runningSpeed * runningSpeedMultiplier;
    public Quaternion modelTargetRotation;
    public Quaternion modelCurrentRotation;

    public float distance;
    public int coins;

    public VerticalPath activeVerticalPath;
    public bool highscoreAchieved;
}
