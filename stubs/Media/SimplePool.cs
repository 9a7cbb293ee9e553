// Stand-in (stubs/): SimplePool, written from its callers in this game.
using System.Collections.Generic;
using UnityEngine;

public static class SimplePool
{
	// Per prefab, its copies; and per copy, the prefab it came from.
	static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
	static readonly Dictionary<GameObject, GameObject> origins = new Dictionary<GameObject, GameObject>();

	static List<GameObject> Pool(GameObject prefab)
	{
		if (!pools.TryGetValue(prefab, out List<GameObject> pool)) pools[prefab] = pool = new List<GameObject>();
		// Copies destroyed (by a scene unload) are never handed out again.
		pool.RemoveAll(o => { if (o != null) return false; origins.Remove(o); return true; });
		return pool;
	}

	static GameObject Make(GameObject prefab, List<GameObject> pool, Vector3 pos, Quaternion rot)
	{
		GameObject obj = Object.Instantiate(prefab, pos, rot);
		pool.Add(obj);
		origins[obj] = prefab;
		return obj;
	}

	public static void Preload(GameObject prefab, int qty = 1)
	{
		List<GameObject> pool = Pool(prefab);
		for (int i = 0; i < qty; i++) Make(prefab, pool, Vector3.zero, Quaternion.identity).SetActive(false);
	}

	public static GameObject Spawn(GameObject prefab, Vector3 pos) { return Spawn(prefab, pos, Quaternion.identity); }

	public static GameObject Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
	{
		List<GameObject> pool = Pool(prefab);
		GameObject obj = pool.Find(o => !o.activeSelf);
		if (obj == null) obj = Make(prefab, pool, pos, rot);
		obj.transform.position = pos;
		obj.transform.rotation = rot;
		obj.SetActive(true);
		return obj;
	}

	public static void Despawn(GameObject obj)
	{
		if (origins.ContainsKey(obj)) obj.SetActive(false);
		else Object.Destroy(obj);
	}
}
