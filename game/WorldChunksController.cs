using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays pooled scenery chunks end to end ahead of the player, scrolls them back by the forward
/// distance and switches between sub-levels.
/// </summary>
public class WorldChunksController : MonoBehaviour
{
	public static WorldChunksController INSTANCE;

	public List<WorldChunk> worldChunks;
	public List<WorldSubLevel> subLevels;

	public int activeSubLevel;

	// Every chunk is this long along z; its origin is its near end.
	public float chunkLength = 50;
	// Chunks are laid until they reach this far ahead, and returned once a full length behind.
	public float viewDistance = 150;

	List<WorldChunk> levelChunks = new List<WorldChunk>();
	List<GameObject> activeChunks = new List<GameObject>();
	int chunksRemaining;
	float nextZ;

	void Awake()
	{
		INSTANCE = this;

		foreach (WorldChunk chunk in worldChunks)
		{
			bool _inLevel = chunk.inAllLevels || System.Array.IndexOf(chunk.inLevels, LevelManager.currentLevelIndex) >= 0;

			if (_inLevel)
			{
				SimplePool.Preload(chunk.gameObject, chunk.poolSize);
				levelChunks.Add(chunk);
			}

			// Templates stay hidden; only pooled copies show.
			chunk.gameObject.SetActive(false);
		}

		chunksRemaining = Random.Range(subLevels[activeSubLevel].minChunkLength, subLevels[activeSubLevel].maxChunkLength + 1);

		// The first chunk is centred on the player.
		nextZ = -chunkLength / 2;
		FillAhead();
	}

	void Update()
	{
		float _delta = PlayerController.GetTraveldForwardDistance();
		nextZ -= _delta;

		for (int i = activeChunks.Count - 1; i >= 0; i--)
		{
			Transform _chunk = activeChunks[i].transform;
			_chunk.position -= new Vector3(0, 0, _delta);

			if (_chunk.position.z + chunkLength < -chunkLength)
			{
				SimplePool.Despawn(activeChunks[i]);
				activeChunks.RemoveAt(i);
			}
		}

		FillAhead();
	}

	void FillAhead()
	{
		while (nextZ < viewDistance)
		{
			if (chunksRemaining <= 0)
				ChangeSubLevel();

			LayChunk(GetRandomChunk());
			chunksRemaining--;
		}
	}

	void LayChunk(WorldChunk chunk)
	{
		if (chunk != null)
		{
			Vector3 _pos = chunk.gameObject.transform.position;
			activeChunks.Add(SimplePool.Spawn(chunk.gameObject, new Vector3(_pos.x, _pos.y, nextZ)));
		}

		nextZ += chunkLength;
	}

	/// <summary>
	/// Weighted by spawnChance among this level's chunks of the active sub-level.
	/// </summary>
	WorldChunk GetRandomChunk()
	{
		List<WorldChunk> _options = new List<WorldChunk>();

		foreach (WorldChunk chunk in levelChunks)
		{
			if (chunk.subLevel == activeSubLevel)
			{
				for (int i = 0; i < chunk.spawnChance; i++)
					_options.Add(chunk);
			}
		}

		return _options.Count > 0 ? _options[Random.Range(0, _options.Count)] : null;
	}

	/// <summary>
	/// Cooldowns count down at each change; the next sub-level is weighted by spawnChance among the
	/// others that are cool and have chunks in this level, and the one left gets its cooldown.
	/// </summary>
	void ChangeSubLevel()
	{
		List<int> _options = new List<int>();

		for (int i = 0; i < subLevels.Count; i++)
		{
			if (subLevels[i].cooldownRemaining > 0)
				subLevels[i].cooldownRemaining--;

			if (i != activeSubLevel && subLevels[i].cooldownRemaining == 0 && levelChunks.Exists(c => c.subLevel == i))
			{
				for (int n = 0; n < subLevels[i].spawnChance; n++)
					_options.Add(i);
			}
		}

		if (_options.Count > 0)
		{
			subLevels[activeSubLevel].cooldownRemaining = subLevels[activeSubLevel].cooldown;
			activeSubLevel = _options[Random.Range(0, _options.Count)];
		}

		chunksRemaining = Random.Range(subLevels[activeSubLevel].minChunkLength, subLevels[activeSubLevel].maxChunkLength + 1);
	}
}
