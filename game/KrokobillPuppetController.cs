/*
 * Opens and closes a jaw joint in step with the volume of voice controller 0, and passes footstep,
 * swim and dive calls on to PlayerController. The object registers itself as a listener of voice 0
 * in Start and removes itself in OnDestroy. Each LateUpdate eases currentAngle toward a target
 * that is randomly 0 or 1 every 0.1 seconds while the voice plays, and 0 otherwise.
 */
using SolreVio;
using UnityEngine;

public class KrokobillPuppetController : MonoBehaviour
{
	public Transform jointJaw;

	float targetAngle;
	float currentAngle;
	private static KrokobillPuppetController INSTANCE;
	float mainTimer;

	void Awake()
	{
		INSTANCE = this;
	}

	void Start()
	{
		MainVoiceController.instance.AddVoiceListener(0, this);
	}

	void OnDestroy()
	{
		if (MainVoiceController.instance != null)
			MainVoiceController.instance.RemoveVoiceListener(0, this);
	}

	void LateUpdate()
	{
		// Closes a tenth of the gap each frame. For example, a current angle of 0 with a target of
		// 1 gives 0.1, then 0.19.
		currentAngle -= (currentAngle - targetAngle) / 10f;
		Vector3 rot = jointJaw.transform.localEulerAngles;
		// For example, a current angle of 0.5 at volume 0.4 gives 0.5 × 60 × 0.4 + 16 = 28. The
		// whole Euler vector is then negated, so the z angle is -28.
		rot.z = (currentAngle * 60f * MainVoiceController.instance.controllers[0].perceivedVolume) + 16f; 
		jointJaw.transform.localEulerAngles = -rot;
	
		if (MainVoiceController.instance.controllers[0].isPlaying)
		{
			mainTimer += Time.unscaledDeltaTime;

			if (mainTimer > .1f)
			{
				// The integer Range excludes 100, so values 51 to 99 give 1, which is 49 of 100.
				targetAngle = UnityEngine.Random.Range(0, 100) > 50 ? 1 : 0;
				mainTimer = 0;
			}

		}
		else
		{
			targetAngle = 0;
		}
	}

	void OnEverySecond()
	{
		targetAngle = UnityEngine.Random.Range(0, 100) > 50 ? 1 : 0;
	}

	public void FirstDive()
	{
		PlayerController.INSTANCE.FirstDiveImpact();
	}

	public void SwimSploosh()
	{
		// The splash only plays when water exists.
		if (PlayerController.INSTANCE.waterExists)
		{
			PlayerController.INSTANCE.swimSplooshSound.Play();
		}
	}

	public void LeftFootStep()
	{
		PlayerController.INSTANCE.leftFootSound.Play();
	}

	public void RightFootStep()
	{
		PlayerController.INSTANCE.rightFootSound.Play();
	}
}
