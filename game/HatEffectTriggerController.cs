/*
 * Reports this hat object's enable and disable to HatEffectController, but only when the parent
 * HatObjectController has voice enabled.
 */
using UnityEngine;

public class HatEffectTriggerController : MonoBehaviour
{
	HatObjectController hatObjController;
	public int hatID;

	void Awake()
	{
		hatObjController = gameObject.GetComponentInParent<HatObjectController>();
	}

	void OnEnable()
	{
		if (hatObjController.voiceEnabled)
			HatEffectController.instance.HatSwapped(hatID);
	}

	void OnDisable()
	{
		// The null check handles the case where the singleton no longer exists by the time this
		// object is disabled.
		if (hatObjController.voiceEnabled && HatEffectController.instance != null)
			HatEffectController.instance.HatUnSwapped(hatID);
	}
}
