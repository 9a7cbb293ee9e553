/*
 * The base camera turns its Y rotation to the shared viewing angle. Every other camera turns its
 * first child on only while its levelIndex is near that angle.
 */
using UnityEngine;

public class LevelSelectCameraController : MonoBehaviour
{
	public int levelIndex;
	public bool isBaseCamera;

	Camera camera;
	float offset;
	float absoluteLevelViewingAngle;
	GameObject containerChild;

	void Awake()
	{
		camera = gameObject.GetComponent<Camera>();
		// Needs at least one child.
		containerChild = transform.GetChild(0).gameObject;
	}

	void Update()
	{
		if (isBaseCamera)
		{
			var rot = transform.localEulerAngles;
			rot.y = LevelSelectCamerasController.GetAbsoluteLevelViewingAngle().y;
			transform.localEulerAngles = rot;
		}
		else
		{
			containerChild.SetActive(LevelSelectCamerasController.LevelCameraShouldBeActive(levelIndex));
		}
	}
}
