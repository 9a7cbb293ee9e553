/*
 * Spawns coins, super coins and collectable letters along the follower's path, with every timer
 * counted in player forward distance rather than time. The spawner alternates between gaps and
 * spawning runs; during a run it spawns a coin every coinSpawnCooldown of distance. A separate
 * letter timer counts down, and once it has run out, the next gap ends in a letter instead of a
 * run. Nothing advances while the tutorial is running.
 */
using SolreVio;
using UnityEngine;

public class PathCoinSpawner : MonoBehaviour
{
	PathFollowerController followerController;
	public WorldObjectController coinPrefab;
	public WorldObjectController superCoinPrefab;
	public WorldObjectController collectableLetterPrefab;
	public float spawnIntervalMin;
	public float spawnIntervalMax;
	public float spawnDurationMin;
	public float spawnDurationMax;
	public float doubleCoinsChance = 0.1f;
	protected float spawnTimer;
	protected bool spawning;
	protected int superCoinReplace;
	public int superCoinReplaceMin;
	public int superCoinReplaceMax;
	public float spawnLetterIntervalMin;
	public float spawnLetterIntervalMax;
	float spawnLetterTimer;
	public float coinSpawnCooldown;
	float nextSpawnTimer;

	void Awake()
	{
		followerController = gameObject.GetComponent<PathFollowerController>();
		spawning = false;
		spawnTimer = Random.Range(spawnIntervalMin, spawnIntervalMax);
		// The integer Range excludes the max, so this count runs from min to max - 1.
		superCoinReplace = Random.Range(superCoinReplaceMin, superCoinReplaceMax);
		spawnLetterTimer = Random.Range(spawnLetterIntervalMin, spawnLetterIntervalMax);
	}

	void Update()
	{
		if (TutorialController.instance.isRunning)
			return;
		
		spawnTimer -= PlayerController.GetTraveldForwardDistance();

		if (spawnTimer <= 0)
		{
			// A run always ends normally, even when a letter is due. The letter only takes the
			// place of the run that would follow a gap.
			if (spawnLetterTimer > 0 || spawning)
			{
				spawning = !spawning;

				if (spawning)
				{
					var multiplier = 1;


					if(UnityEngine.Random.Range(0f, 1f) <= doubleCoinsChance)
					{
						multiplier = 2;
					}

					// With the chance met, the run is twice as long, so it holds roughly twice the
					// coins.
					spawnTimer = Random.Range(spawnDurationMin, spawnDurationMax) * multiplier;
				}
				else
				{
					spawnTimer = Random.Range(spawnIntervalMin, spawnIntervalMax);
				}
			}
			else
			{
				SpawnLetter();
				spawnTimer = Random.Range(spawnIntervalMin, spawnIntervalMax);
				spawnLetterTimer = Random.Range(spawnLetterIntervalMin, spawnLetterIntervalMax);
			}
		}

		// Once this timer reaches zero, it stays there until a letter spawns and resets it.
		if (spawnLetterTimer > 0)
		{
			spawnLetterTimer -= PlayerController.GetTraveldForwardDistance();
		}

		if (spawning)
		{
			nextSpawnTimer -= PlayerController.GetTraveldForwardDistance();

			if (nextSpawnTimer <= 0)
			{
				// nextSpawnTimer starts at zero, so the first run spawns its first coin at once.
				// Leftover distance carries over into the next run.
				nextSpawnTimer = coinSpawnCooldown;
				SpawnCoin();
			}
		}
	}

	void SpawnCoin()
	{
		var prefab = coinPrefab.gameObject;

		// This is true when less run distance remains than one cooldown, which means this is the
		// run's last coin. The count drops once per run, so every Nth run ends with a super coin.
		if (spawnTimer < nextSpawnTimer)
		{
			superCoinReplace--;

			if (superCoinReplace == 0)
			{
				superCoinReplace = Random.Range(superCoinReplaceMin, superCoinReplaceMax);
				prefab = superCoinPrefab.gameObject;
			}
		}

		SpawnPrefab(prefab);
	}

	void SpawnLetter()
	{
		SpawnPrefab(collectableLetterPrefab.gameObject);
	}

	void SpawnPrefab(GameObject prefabToSpawn)
	{
		var vertPath = followerController.verticalSpawn;

		// Nothing spawns while the vertical spawn path is down.
		if (vertPath == VerticalPath.down)
			return;

		var spawnedObj = SimplePool.Spawn(prefabToSpawn, Vector3.zero);

		var worldObjectController = spawnedObj.GetComponent<WorldObjectController>();
		// The spawned object is initialised before its paths and its z from this spawner are set,
		// and only then is it registered as active.
		worldObjectController.OnReceiveStart();
		worldObjectController.SetPaths(followerController.currentPath, vertPath);
		worldObjectController.SetZ(transform.position.z);
		WorldObjectsController.INSTANCE.AddToActiveWorldObjects(worldObjectController);
	}
}
