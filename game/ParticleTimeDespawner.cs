/*
 * Despawns this pooled object through SimplePool after lifeTime seconds of scaled time. The
 * countdown restarts on each enable, so reused objects get a full lifetime.
 */
using UnityEngine;

public class ParticleTimeDespawner : MonoBehaviour
{
	public float lifeTime;
	float _lifeTime;

	void OnEnable()
	{
		_lifeTime = lifeTime;
	}

	void Update()
	{
		_lifeTime -= Time.deltaTime;
		if (_lifeTime <= 0)
		{
			SimplePool.Despawn(gameObject);
		}
	}
}
