/*
 * When its scene wakes, tells LevelLoaderController that the level has loaded.
 */
using UnityEngine;

public class LevelLoadCheckController : MonoBehaviour
{
	void Awake()
	{
		LevelLoaderController.LevelLoaded();
	}
}
