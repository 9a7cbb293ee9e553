/*
 * Inspector-editable description of a level chunk prefab: the levels and sub-level it belongs to,
 * its type, how many copies to pool (1 to 5) and its spawnChance (1 to 100).
 */
using UnityEngine;
using SolreVio;

[System.Serializable]
public class WorldChunk
{
    public string name;
    public GameObject gameObject;

    public bool inAllLevels;
    public int[] inLevels;

    public int subLevel;

    public WorldChunkType type;
    [Range(1, 5)]
    public int poolSize = 1;

    [Range(1, 100)]
    public int spawnChance = 1;
}
