using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Decides where the PathCoinSpawner on this object puts its coins: the trail wanders between
/// lanes with the distance and goes round obstacles, so the coins show the way.
/// </summary>
public class PathFollowerController : MonoBehaviour
{
	public HorizontalPath currentPath = HorizontalPath.center;
	public VerticalPath verticalSpawn = VerticalPath.neutral;

	public float wanderDistanceMin = 30;
	public float wanderDistanceMax = 80;
	// Obstacles this close ahead of the spawner, or this close behind it, keep the trail out of
	// their lanes.
	public float lookAheadDistance = 20;
	public float clearDistance = 5;

	float wanderTimer;

	void Awake()
	{
		wanderTimer = Random.Range(wanderDistanceMin, wanderDistanceMax);
	}

	void Update()
	{
		float _z = transform.position.z;

		wanderTimer -= PlayerController.GetTraveldForwardDistance();
		if (wanderTimer <= 0)
		{
			wanderTimer = Random.Range(wanderDistanceMin, wanderDistanceMax);
			currentPath = PathsHelper.GetRandomHorizontalPath();
		}

		// Obstacles from clearDistance behind the spawner to lookAheadDistance ahead of it.
		List<WorldObjectController> _obstacles = new List<WorldObjectController>();
		WorldObjectController _next = WorldObjectsController.INSTANCE.GetNextCollidableObject(_z - clearDistance);
		while (_next != null && _next.transform.position.z - _next.hitDepth < _z + lookAheadDistance)
		{
			_obstacles.Add(_next);
			_next = WorldObjectsController.INSTANCE.GetNextCollidableObject(_next.transform.position.z + _next.hitDepth);
		}

		// A blocked trail moves to the nearest lane that is free at running height, if there is one.
		if (!IsFree(_obstacles, currentPath))
		{
			for (int _step = 1; _step <= 2; _step++)
			{
				if (currentPath - _step >= HorizontalPath.left && IsFree(_obstacles, currentPath - _step))
				{
					currentPath -= _step;
					break;
				}

				if (currentPath + _step <= HorizontalPath.right && IsFree(_obstacles, currentPath + _step))
				{
					currentPath += _step;
					break;
				}
			}
		}

		// At the spawner: over a blocked lane, or under it when it is blocked up high too.
		verticalSpawn = VerticalPath.neutral;
		WorldObjectController _here = WorldObjectsController.INSTANCE.GetObjectAtZ(_z);
		if (_here != null && _here.collidable && IsBlocked(_here, currentPath, VerticalPath.neutral))
		{
			verticalSpawn = IsBlocked(_here, currentPath, VerticalPath.up) ? VerticalPath.down : VerticalPath.up;
		}
	}

	static bool IsFree(List<WorldObjectController> obstacles, HorizontalPath horizontal)
	{
		return !obstacles.Exists(o => IsBlocked(o, horizontal, VerticalPath.neutral));
	}

	/// <summary>
	/// Same lane test as WorldObjectController.HitTest.
	/// </summary>
	static bool IsBlocked(WorldObjectController obj, HorizontalPath horizontal, VerticalPath vertical)
	{
		if (obj.pathCoverage == PathCoverage.staticCoverage)
			return obj.staticPathCoverage.IsHittingAtPaths(vertical, horizontal);

		return obj.horizontalPath == horizontal && obj.verticalPath == vertical;
	}
}
