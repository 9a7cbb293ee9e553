/*
 * Spawns a hat container prefab under this object, keeps it on the world pose of a descendant of
 * the parent named "jnt_hat", and activates exactly one hat child chosen by index. Setup does its
 * work only while the container is unset, so Awake, Start and the preview methods can all call it
 * first. If no joint is found, every method stops early. The preview methods swap in a temporary
 * index and bounce it; deactivating the preview restores the saved hat.
 */
using SolreVio;
using UnityEngine;

public class HatObjectController : MonoBehaviour
{
	public static HatObjectController INSTANCE;
	public int overwriteHatIndex = -1;

	bool hasJoint;
	Transform hatJoint;
	Vector3 fixedPosition = new Vector3(0.0009f,-0.0043f,0.0013f);
	Vector3 fixedEulerangles = new Vector3(-242.656f,-105.564f,-16.76001f);
	Vector3 fixedScale = Vector3.one * .03631474f;
	GameObject spawnedHat;
	Transform containerTranslation ;
	public GameObject prefab;

	int hatId;

	public bool voiceEnabled = true;

	void Awake()
	{
		INSTANCE = this;
		Setup();
	}

	void Start()
	{
		ApplyHatSelection();
	}

	void Setup()
	{
		// When no joint exists, the container stays null, so the joint search runs again on every
		// call.
		if (containerTranslation == null)
		{
			// Needs a parent. The search covers the parent itself and all of its descendants.
			foreach(Transform trans in transform.parent.GetComponentsInChildren<Transform>())
			{
				if (trans.name == "jnt_hat")
				{
					hasJoint = true;
					hatJoint = trans;
					break;
				}
			}

			if (!hasJoint)
				return;

			// An override of 0 or higher takes the place of the saved hat.
			if (overwriteHatIndex > -1)
			{
				hatId = overwriteHatIndex;
			}
			else
			{
				hatId = SaveDataController.activeHatId;
			}

			spawnedHat = Instantiate(prefab);
			spawnedHat.transform.SetParent(transform, true);
			spawnedHat.layer = gameObject.layer;
			// The hats are the children of the prefab's first child, and hatId is used as an index
			// into them.
			containerTranslation = spawnedHat.transform.GetChild(0);
			containerTranslation.localPosition = fixedPosition;
			containerTranslation.localEulerAngles = fixedEulerangles;
			containerTranslation.localScale = fixedScale;
			containerTranslation.gameObject.layer = gameObject.layer;
		}
	}

	void LateUpdate()
	{
		if (!hasJoint)
		{
			return;
		}

		// Runs in LateUpdate, so the hat copies the joint's world position, scale and rotation
		// after the frame's updates.
		spawnedHat.transform.position = hatJoint.position;
		spawnedHat.transform.localScale = hatJoint.lossyScale;
		spawnedHat.transform.eulerAngles = hatJoint.eulerAngles;
	}

	void ApplyHatSelection()
	{
		Setup();

		if (!hasJoint)
			return;
		
		// Hides every hat before showing one. hatId must be a valid child index, or GetChild
		// fails.
		foreach(Transform child in containerTranslation)
		{
			child.gameObject.SetActive(false);
		}

		var activeChild = containerTranslation.GetChild(hatId).gameObject;
		activeChild.layer = gameObject.layer;
		activeChild.SetActive(true);
	}

		void DoAnimBounce()
	{
		if (!hasJoint)
			return;

		// Tweens the container's local x from -10 times its offset back to its offset over one
		// second with a bounce ease, ignoring time scale.
		LeanTween.moveLocalX(containerTranslation.gameObject, fixedPosition.x , 1f).setFrom(fixedPosition.x * -10f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true);
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position, .4f);
		Gizmos.DrawRay(transform.position, Vector3.up * .4f);
	}

	public void ActivateHatPreview(int id)
	{
		Setup();
		hatId = id;
		ApplyHatSelection();
		DoAnimBounce();
	}

	/// <summary>
	/// Returns the hat to the saved selection.
	/// </summary>
	public void DeactivateHatPreview()
	{
		Setup();
		hatId = SaveDataController.activeHatId;
		ApplyHatSelection();
	}
}
