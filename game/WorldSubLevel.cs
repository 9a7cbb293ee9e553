using UnityEngine;

[System.Serializable]
public class WorldSubLevel
{
    //The minimum amount of chunks present in the sublevel
    [Range(1,20)]
    public int minChunkLength;
    //The maximum amount of chunks present in the sublevel
    [Range(1, 20)]
    public int maxChunkLength;
    //The amount of time before reindexing for more chunks
    public int cooldown;
    /// <summary>
    /// Runtime countdown toward cooldown.
    /// </summary>
    public int cooldownRemaining;

    [Range(1, 100)]
    public int spawnChance = 1;
}
