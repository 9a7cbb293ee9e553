/*
 * Spawns, moves and retires the world objects of the current level. Preload picks the catalogue
 * entries for LevelManager.currentLevelIndex and fills the pool. Each frame the controller first
 * moves and hit-tests the live objects and ticks every cooldown and prevention group by the
 * distance run; then, after enough distance, it draws one eligible entry by weight and spawns it.
 * Cooldown groups space out spawns of their members, cluster groups produce a run of same-cluster
 * objects in a row, and prevention groups hold back targeted objects for a set distance. Spawning
 * pauses between the tutorial's start and end events.
 */
using System.Collections.Generic;
using UnityEngine;
using SolreVio;

[System.Serializable]
public class WorldObject 
{
    /// <summary>
    /// Built by OnDrawGizmos from the levels, the cooldown group name and the name.
    /// </summary>
    [HideInInspector]
    public string description;

    public string name;
    /// <summary>
    /// The prefab; pooled copies of it are what get spawned.
    /// </summary>
    public WorldObjectController worldObject;

    public bool inAllLevels;
    public int[] inLevels;

    public List<int> subLevels;
    public bool inAllSubLevels = true;

    /// <summary>
    /// Zero-based index into cooldownGroups.
    /// </summary>
    public int cooldownGroupId;
    /// <summary>
    /// One-based: 0 means no cluster, and n means clusterGroups[n - 1].
    /// </summary>
    public int clusterSpawnId;
    /// <summary>
    /// One-based like clusterSpawnId; 0, or an index past the end, starts no prevention.
    /// </summary>
    public int preventionGroupId;
    /// <summary>
    /// 0 means the object is never held back; other values are matched against each group's
    /// preventTargetIds.
    /// </summary>
    public int preventionTargetId;
    /// <summary>
    /// Lets the object pass the no-repeat filter in GetRandomAvailableWorldObject.
    /// </summary>
    public bool allowRepeat;

    /// <summary>
    /// Number of copies made by Preload.
    /// </summary>
    [Range(0, 20)]
    public int poolSize = 1;
    /// <summary>
    /// Number of tickets the object gets in the weighted draw; 0 means it is never drawn.
    /// </summary>
    [Range(0, 100)]
    public int spawnChance = 1;
}

[System.Serializable]
public class ClusterGroup
{
    /// <summary>
    /// The total cluster size is drawn with integer Random.Range, whose upper bound is exclusive,
    /// so a min of 2 and a max of 4 give 2 or 3 objects.
    /// </summary>
    public int clusterMinSize;
    public int clusterMaxSize;
    public float clusterCooldownMin;
    public float clusterCooldownMax;

    /// <summary>
    /// Returns a fresh random distance on every read.
    /// </summary>
    public float clusterCooldown => Random.Range(clusterCooldownMin, clusterCooldownMax);
}

[System.Serializable]
public class CooldownGroup 
{
    public string name;
    public int id;

    public float distanceMin;
    public float distanceMax;

    /// <summary>
    /// The worldObjects index of the group's latest spawn.
    /// </summary>
    public int lastSpawned;
    /// <summary>
    /// The one-based cluster id of the group's latest finished cluster, or 0 after a spawn outside
    /// any cluster.
    /// </summary>
    public int lastSpawnedCluster;

    /// <summary>
    /// Distance left before the group is cool; it starts at 0, so every group is cool at first.
    /// </summary>
    private float distanceTimer;

    /// <summary>
    /// Draws a new random value on each read, so two reads differ.
    /// </summary>
    public float distance => Random.Range(distanceMin, distanceMax);
    /// <summary>
    /// The next gap is a fresh random distance plus extraDistance.
    /// </summary>
    public void Reset(float extraDistance)
    {
        distanceTimer = distance + (extraDistance);
    }
    public void Set(float setDistance)
    {
        distanceTimer = setDistance;
    }
    /// <summary>
    /// Called with the forward distance run this frame.
    /// </summary>
    public void Tick(float distance)
    {
        distanceTimer -= distance;
    }
    public bool IsCool()
    {
        return distanceTimer <= 0;
    }
    public float GetDistanceTimer()
    {
        return distanceTimer;
    }
}

[System.Serializable]
public class PreventionGroup
{
    /// <summary>
    /// The preventionTargetId values held back while this group's timer runs.
    /// </summary>
    public List<int> preventTargetIds;
    public int distance;
    /// <summary>
    /// Starts at 0, so targets are allowed until Set is first called.
    /// </summary>
    private float distanceTimer;

    public void Set()
    {
        distanceTimer = distance;
    }
    public void Tick(float distance)
    {
        distanceTimer -= distance;
    }
    public bool IsAllowed()
    {
        return distanceTimer <= 0;
    }
    public float GetDistanceTimer()
    {
        return distanceTimer;
    }
}

public class WorldObjectsController : MonoBehaviour
{
    public static WorldObjectsController INSTANCE;
    
    public List<WorldObject> worldObjects;
    public CooldownGroup[] cooldownGroups;
    public ClusterGroup[] clusterGroups;
    public PreventionGroup[] preventionGroups;
    
    /// <summary>
    /// Forward distance between spawn attempts.
    /// </summary>
    public int globalSpawnTime = 10;
    private float globalSpawnTimer;

    /// <summary>
    /// Objects still to come in the running cluster.
    /// </summary>
    private int clusterSpawnRemaining;
    /// <summary>
    /// Zero-based index into clusterGroups while a cluster runs, otherwise -1; unlike
    /// WorldObject.clusterSpawnId, which is one-based.
    /// </summary>
    private int clusterSpawnId;

    /// <summary>
    /// Indexes into worldObjects that Preload chose for the current level.
    /// </summary>
    List<int> availableWorldObjectIndexes = new List<int>();
    /// <summary>
    /// Objects on the track that this controller moves and tests; separate from
    /// WorldObjectController's static list.
    /// </summary>
    List<WorldObjectController> activeWorldObjects = new List<WorldObjectController>();
    
    bool pausedSpawning;

    void Awake()
    {
        INSTANCE = this;

        clusterSpawnId = -1;

        Preload();

        TutorialController.onTutorialStart += PauseSpawning;
        TutorialController.onTutorialEnd += ResumeSpawning;

        // Covers a tutorial that is already running, whose start event has already passed.
        if (TutorialController.instance.isRunning)
        {
            PauseSpawning();
        }
    }

    private void OnDestroy()
    {
        TutorialController.onTutorialStart -= PauseSpawning;
        TutorialController.onTutorialEnd -= ResumeSpawning;
    }

    void PauseSpawning()
    {
        pausedSpawning = true;
    }

    void ResumeSpawning()
    {
        pausedSpawning = false;
    }

    void Preload()
    {
        for (int i = 0; i < worldObjects.Count; i++)
        {
            // Entries in all levels are kept; otherwise, any inLevels value equal to the current
            // level keeps the entry.
            bool addToSelection = worldObjects[i].inAllLevels;

            foreach (int lvlIndex in worldObjects[i].inLevels)
            {
                addToSelection |= lvlIndex == LevelManager.currentLevelIndex;
            }

            if (addToSelection)
            {
                SimplePool.Preload(worldObjects[i].worldObject.gameObject, worldObjects[i].poolSize);
                availableWorldObjectIndexes.Add(i);
                // The prefab itself is deactivated, so only pooled copies appear on the track.
                worldObjects[i].worldObject.gameObject.SetActive(false);
            }
        }
    }

    void Update()
    {
        // Objects are moved and tested before spawning, so a newly spawned object first moves on
        // the next frame.
        UpdateActiveWorldObjects();
        UpdateWorldObjectSpawning();
    }

    void UpdateWorldObjectSpawning()
    {
        if (pausedSpawning)
            return;

        globalSpawnTimer += PlayerController.GetTraveldForwardDistance();
        
        // The timer is reset to 0 rather than reduced, and an attempt that finds nothing still
        // costs a full interval.
        if (globalSpawnTimer > globalSpawnTime)
        {
            globalSpawnTimer = 0;
            int _foundAvailableWorldObject = GetRandomAvailableWorldObject();

            if (_foundAvailableWorldObject > -1)
            {
                SpawnWorldObject(_foundAvailableWorldObject);
            }
        }
    }

    void UpdateActiveWorldObjects()
    {
        float _traveledForwardDistance = PlayerController.GetTraveldForwardDistance();

        // Iterates backwards because Despawn removes the current element.
        for (int i = activeWorldObjects.Count - 1; i >= 0; i--)
        {
            WorldObjectController _worldObjectController = activeWorldObjects[i];

            _worldObjectController.OnUpdateForward(_traveledForwardDistance);
            _worldObjectController.OnReceiveUpdate();

            // Once hit, an object is neither tested nor despawned by this loop again; a pickup
            // leaves through its disappear callback instead.
            if (!_worldObjectController.IsHitted())
            {
                if (_worldObjectController.HitTest())
                {
                    OnHit(_worldObjectController);
                }
                else if (_worldObjectController.ShouldDespawn())
                {
                    Despawn(_worldObjectController);
                }
            }
        }

        // Groups tick by the same distance the objects moved this frame.
        for (int i = 0; i < cooldownGroups.Length; i++)
        {
            cooldownGroups[i].Tick(_traveledForwardDistance);
        }

        for (int i = 0; i < preventionGroups.Length; i++)
        {
            preventionGroups[i].Tick(_traveledForwardDistance);
        }
    }

    /// <summary>
    /// Uses the world transform z and an inclusive window of ±hitDepth around it, returning the
    /// first match in list order, or null if none matches.
    /// </summary>
    public WorldObjectController GetObjectAtZ(float z)
    {
        for (int i = 0; i < activeWorldObjects.Count; i++)
        {
            WorldObjectController _wob = activeWorldObjects[i];
            float posZ = _wob.transform.position.z;
            if ((posZ + _wob.hitDepth) >= z && (posZ - _wob.hitDepth) <= z)
            {
                return _wob;
            }
        }

        return null;
    }

    /// <summary>
    /// Measures to each collidable object's far edge (z plus hitDepth) and keeps the nearest edge
    /// strictly beyond z; an object at 3 with a depth of 0.5, queried from 2, is 1.5 away. Returns
    /// null when nothing lies ahead.
    /// </summary>
    public WorldObjectController GetNextCollidableObject(float z)
    {
        WorldObjectController _closest = null;
        float _lowestDist = float.MaxValue;

        for (int i = 0; i < activeWorldObjects.Count; i++)
        {
            WorldObjectController _wob = activeWorldObjects[i];
            if (_wob.collidable)
            {
                float posZ = _wob.transform.position.z + _wob.hitDepth;
                if (posZ > z)
                {
                    float _dist = posZ - z;
                    if (_dist < _lowestDist)
                    {
                        _lowestDist = _dist;
                        _closest = _wob;
                    }
                }
            }
        }

        return _closest;
    }

    /// <summary>
    /// Pickups start their disappear animation; other objects only mark themselves as hit.
    /// </summary>
    void OnHit(WorldObjectController worldObjectController)
    {
        worldObjectController.OnReceiveHit();
        
        if (worldObjectController.isPickable)
        {
            worldObjectController.OnDissapear();
        }
    }

    /// <summary>
    /// Returns the object to the pool and clears its state in one step, so both the spawner's list
    /// and the shared list drop it.
    /// </summary>
    void Despawn(WorldObjectController worldObjectController)
    {
        SimplePool.Despawn(worldObjectController.gameObject);
        worldObjectController.OnReceiveDespawn();
        activeWorldObjects.Remove(worldObjectController);
    }

    /// <summary>
    /// Builds a ticket list and draws one index from it. Each eligible entry adds spawnChance
    /// tickets, so weights of 3 and 1 give chances of 3 in 4 and 1 in 4. Returns -1 when nothing
    /// qualifies.
    /// </summary>
    int GetRandomAvailableWorldObject()
    {
        List<int> availableToSpawn = new List<int>();

        // A running cluster is cancelled when none of its members may appear in the active
        // sub-level, so ordinary spawning can resume.
        if (clusterSpawnRemaining > 0)
        {
            // Check if another world object matching the cluster has an valid location
            bool _anotherCanSpawn = false;

            foreach (int index in availableWorldObjectIndexes)
            {
                WorldObject worldObject = worldObjects[index];
                // match cluster id
                if (worldObject.clusterSpawnId - 1 == clusterSpawnId)
                {
                    if (worldObject.inAllSubLevels || worldObject.subLevels.Contains(WorldChunksController.INSTANCE.activeSubLevel))
                    {
                        _anotherCanSpawn = true;
                        break;
                    }
                }
            }

            if (!_anotherCanSpawn)
            {
                clusterSpawnRemaining = 0;
                clusterSpawnId = -1; // We need to cancel this so that another object can spawn.
            }
        }

        foreach (int index in availableWorldObjectIndexes)
        {
            WorldObject worldObject = worldObjects[index];
            CooldownGroup cooldown = cooldownGroups[worldObject.cooldownGroupId];

            // Only members of cool groups are candidates.
            if (cooldown.IsCool())
            {
                // Prevention
                bool preventSpawn = false;
                // preventionTargetId 0 means none, so only targeted objects are checked against
                // every group listing them.
                if (worldObject.preventionTargetId > 0)
                {
                    for (int i = 0; i < preventionGroups.Length; i++)
                    {
                        if (preventionGroups[i].preventTargetIds.Contains(worldObject.preventionTargetId))
                        {
                            if (!preventionGroups[i].IsAllowed())
                            {
                                preventSpawn = true;
                                break;
                            }
                        }
                    }
                }

                // Filter
                bool isLast = cooldown.lastSpawned == index;

                // An object is blocked if it was its group's last spawn, or if it belongs to the
                // cluster that last finished in its group. Any one of these lets it pass anyway:
                // it is the only available object, it allows repeats, it continues a running
                // cluster without being the last spawn, or it has dynamicCoverage (but not
                // fullDynamicCoverage).
                bool isNotLast = !isLast && ((cooldown.lastSpawnedCluster != worldObject.clusterSpawnId) || worldObject.clusterSpawnId == 0);
                bool isOnlyUnique = (this.availableWorldObjectIndexes.Count == 1) || worldObject.allowRepeat;
                bool isClusterSpawn = clusterSpawnRemaining > 0 && !isLast;
                bool isDynamic = worldObject.worldObject.pathCoverage == PathCoverage.dynamicCoverage;

                bool canSpawn = isNotLast || isOnlyUnique || isClusterSpawn || isDynamic;

                // The same sub-level test as the cluster check above.
                bool _inSubLevels = worldObject.inAllSubLevels || worldObject.subLevels.Contains(WorldChunksController.INSTANCE.activeSubLevel);

                if (!preventSpawn && canSpawn && _inSubLevels)
                {
                    // While a cluster runs, only its members qualify.
                    if (clusterSpawnId < 0 || worldObject.clusterSpawnId - 1== clusterSpawnId)
                    {
                        for (int i = 0; i < worldObject.spawnChance; i++)
                        {
                            availableToSpawn.Add(index);
                        }
                    }
                }
            }
        }

        if (availableToSpawn.Count > 0)
        {
            return availableToSpawn[Random.Range(0, availableToSpawn.Count)];
        }

        return -1;
    }

    void SpawnWorldObject(int availableWorldObjectIndex)
    {
        WorldObject desc = worldObjects[availableWorldObjectIndex];
        WorldObjectController prefab = desc.worldObject;
        CooldownGroup cooldown = cooldownGroups[desc.cooldownGroupId];

        GameObject obj = SimplePool.Spawn(prefab.gameObject, Vector3.zero);

        WorldObjectController controller = obj.GetComponent<WorldObjectController>();

        // Resets the object's scale and enrols it in the shared static list.
        controller.OnReceiveStart();

        cooldown.lastSpawned = availableWorldObjectIndex;
        
        int cluster = desc.clusterSpawnId - 1;

        // Start cluster
        if (clusterSpawnId >= 0)
        {
            // Continuing a cluster: the last member ends it and records its one-based id in the
            // group.
            clusterSpawnRemaining--;

            if (clusterSpawnRemaining <= 0)
            {
                clusterSpawnId = -1;
                cooldown.lastSpawnedCluster = desc.clusterSpawnId;
            }
        }
        else if (cluster >= 0 && cluster < clusterGroups.Length)
        {
            // Starting a cluster: this spawn is the first member, so a drawn size of 3 leaves 2 to
            // come, and a size of 1 starts no cluster.
            clusterSpawnRemaining = Random.Range(clusterGroups[cluster].clusterMinSize, clusterGroups[cluster].clusterMaxSize) - 1;
            
            if (clusterSpawnRemaining > 0)
            {
                clusterSpawnId = cluster;
            }
        }

        // A spawn outside any cluster clears the record, so any cluster may follow.
        if (desc.clusterSpawnId == 0)
        {
            cooldown.lastSpawnedCluster = desc.clusterSpawnId;
        }

        // Set next cooldown
        if (clusterSpawnId >= 0)
        {
            // Inside a cluster, including one just started, the gap is the cluster's random
            // cooldown; otherwise it is the group's random distance. Both add hitDepth, so 8 plus
            // 0.5 gives 8.5.
            cooldown.Set(clusterGroups[clusterSpawnId].clusterCooldown + desc.worldObject.hitDepth);
        }
        else
        {
            cooldown.Reset(desc.worldObject.hitDepth);
        }

        // Setup prevention
        int prevention = desc.preventionGroupId - 1;
        // preventionGroupId is one-based; 0, or a value past the end, starts no prevention.
        if (prevention >= 0 && prevention < preventionGroups.Length)
        {
            preventionGroups[prevention].Set();
        }

        activeWorldObjects.Add(controller);
    }

    /// <summary>
    /// Lets objects enter or leave the moving set from outside, as CompleteDissapear does.
    /// </summary>
    public void AddToActiveWorldObjects(WorldObjectController controller)
    {
        activeWorldObjects.Add(controller);
    }

    public void RemoveFromActiveWorldObjects(WorldObjectController controller)
    {
        activeWorldObjects.Remove(controller);
    }

    public string ToDebugString()
    {
        // Shows the interval first, then the distance gathered so far.
        string _rtn = "GlobSpawnTimer " + globalSpawnTime + "/" + globalSpawnTimer + "\n";

        foreach (CooldownGroup _cdGroup in cooldownGroups)
        {
            // distance draws a new random value here, not the one currently in use.
            _rtn += "CDG_"+_cdGroup.id+" " + _cdGroup.distance + "t " + (_cdGroup.IsCool() ? "COOL" : _cdGroup.GetDistanceTimer() + "t") + "\n";
        }

        _rtn += "Available WorldObject BufSize " + availableWorldObjectIndexes.Count + "\n";
        _rtn += "Active WorldObject BufSize " + activeWorldObjects.Count + "\n";

        return _rtn;
    }

    private void OnDrawGizmos()
    {
        // Keeps each entry's inspector label and prefab name in the form level-, then the levels
        // or x, then the cooldown group name, then the name; levels 1 and 3, group Rocks and name
        // Boulder give level-13-Rocks-Boulder.
        for (int i = 0; i < worldObjects.Count; i++)
        {
            string _desc = "level-";

            if (worldObjects[i].inAllLevels)
            {
                _desc += "x";
            }
            else
            {
                foreach (int _lvlIndex in worldObjects[i].inLevels)
                {
                    _desc += _lvlIndex;
                }
            }

            _desc += "-";
            _desc += cooldownGroups[worldObjects[i].cooldownGroupId].name;
            _desc += "-" + worldObjects[i].name;

            if (worldObjects[i].description != _desc)
            {
                worldObjects[i].description = _desc;
                // Renames only on change, so the names are not rewritten on every redraw.
                worldObjects[i].worldObject.gameObject.name = _desc;
            }
        }
    }

    [EditorButton]
    public void CleanupList()
    {
        for (int i = 0; i < worldObjects.Count; i++)
        {
            WorldObject _wo = worldObjects[i];
            // Unity's null check also matches destroyed prefabs.
            if (_wo.worldObject == null)
            {
                worldObjects.RemoveAt(i);
                // Steps back so the entry shifted into this slot is checked too.
                i--;
            }
        }
    }
}
