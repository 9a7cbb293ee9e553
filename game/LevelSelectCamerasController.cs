/*
 * Turns horizontal drags into a continuous viewing angle between 1 and 11, where angle n stands
 * for level n - 1. On release, the angle snaps to the next whole number in the drag direction;
 * otherwise it eases toward the snap. A haptic tick and a sound play whenever the rounded angle
 * changes. The static helpers turn the angle into a camera rotation, a per-camera visibility test
 * and a level index.
 */
using SolreVio;
using SolreVio.SoundControl;
using UnityEngine;

public class LevelSelectCamerasController : MonoBehaviour
{
	public static LevelSelectCamerasController INSTANCE;
	public Sound swipeSound;

	float levelViewingAngle = 1;
	int levelViewingAngleSnap = 1;
	int levelViewingAngleSnapTick = 1;

	/// <summary>
	/// A press waits in isWaitingForDrag until it passes the drag threshold; touchDown then marks
	/// an active drag.
	/// </summary>
	bool isWaitingForDrag;
	bool touchDown;
	Vector3 touchStart;
	Vector3 touchDelta;

	void Awake()
	{
		INSTANCE = this;
		levelViewingAngleSnap = LevelManager.currentLevelIndex + 1;
		levelViewingAngle = levelViewingAngleSnap;
	}

	void Update()
	{
		if (touchDown)
		{
			// Holds the movement since the previous frame, as the old position minus the new one.
			touchDelta = touchStart - Input.mousePosition;
			touchStart = Input.mousePosition;

			if (Input.GetMouseButtonUp(0))
			{
				bool goingLeft = touchDelta.x < 0;

				// For example, at angle 3.4 a negative last delta snaps to 3 and a positive one
				// snaps to 4.
				if (goingLeft)
					levelViewingAngleSnap = Mathf.FloorToInt(levelViewingAngle);
				else
					levelViewingAngleSnap = Mathf.CeilToInt(levelViewingAngle);
			
				isWaitingForDrag = false;
				touchDown = false;
				// Zeroing the delta stops the drag from adding to the angle after release.
				touchDelta.x = 0;
			}
		}
		else
		{
			if (Input.GetMouseButtonDown(0) && !UICodeKeyboardController.isOpen)
			{
				isWaitingForDrag = true;
				touchStart = Input.mousePosition;
			}
			else
			{
				// Moves a fifth of the gap per frame at 30 frames per second. For example, 3.4
				// toward 4 becomes 3.52.
				levelViewingAngle -= (levelViewingAngle - levelViewingAngleSnap) / 5f * (Time.unscaledDeltaTime * 30);	
			}

			if (isWaitingForDrag)
			{
				float swipe = (touchStart.x - Input.mousePosition.x) / Screen.width;

				// The drag starts only after 2.5% of the screen width. touchStart is reset so that
				// distance is not added as a jump.
				if (swipe > .025f || swipe < -.025f)
				{
					touchDown = true;
					touchStart = Input.mousePosition;
				}

				// A release before the threshold counts as a tap, and the angle does not move.
				if (Input.GetMouseButtonUp(0))
				{
					isWaitingForDrag = false;
				}
			}
		}

		// A drag across the full screen width moves the angle by 0.7.
		levelViewingAngle += (touchDelta.x / Screen.width) * .7f;

		// Wraps by 10. For example, 11.2 becomes 1.2 and 0.9 becomes 10.9. The snap target is not
		// wrapped here.
		if (levelViewingAngle >= 11)
		{
			levelViewingAngle -= 10;
		}
		else if (levelViewingAngle < 1)
		{
			levelViewingAngle += 10;
		}

		if (Mathf.RoundToInt(levelViewingAngle) != levelViewingAngleSnapTick)
		{
			levelViewingAngleSnapTick = Mathf.RoundToInt(levelViewingAngle);
			TapticEngine.TriggerSelectionChange();
			swipeSound.Play();
		}
	}

	public void MoveRight()
	{
		// A swipe across the seam leaves level 0 at 11; turn it back to 1 so Right moves on.
		if (levelViewingAngleSnap == 11)
		{
			levelViewingAngleSnap = 1;
			levelViewingAngle = Mathf.Max(levelViewingAngle - 10, 1);
			levelViewingAngleSnapTick = 1;
		}
		// The buttons stop at 1 and 10 and do not wrap.
		if (levelViewingAngleSnap < 10)
		{
			levelViewingAngleSnap++;
		}
	}

	public void MoveLeft()
	{
		if (levelViewingAngleSnap > 1)
		{
			levelViewingAngleSnap--;
		}
	}

	public static Vector3 GetAbsoluteLevelViewingAngle()
	{
		// Each level step is 72 degrees. For example, angle 2 gives 0.78 × 72 = 56.16 degrees, and
		// ten steps cover 720 degrees.
		float y = (INSTANCE.levelViewingAngle - 1.22f) * 72;
		return new Vector3(0, y, 0);
	}

	public static bool LevelCameraShouldBeActive(int levelIndex)
	{
		float distanceToDetect = Mathf.Abs(INSTANCE.levelViewingAngle - levelIndex);
		// The distance above 9 catches the wrap. For example, angle 10.5 against level index 1
		// gives 9.5, so that camera is active.
		return (distanceToDetect < 1 || distanceToDetect > 9);
	}

	public static int GetViewingLevel()
	{
		// For example, 3.4 rounds to 3, which is level 2. 10.6 rounds to 11, which gives 10 and is
		// sent back to 0 below.
		int level = Mathf.RoundToInt(INSTANCE.levelViewingAngle) - 1;

		if (level > 9)
		{
			level = 0;
		}
		else if (level < 0)
		{
			level = 0;
		}

		return level;
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;

		float radius = 100;

		// Draws five spokes of radius 100, 72 degrees apart. Each one is drawn at heights 0 to 19,
		// which forms a fan.
		for(int i = 0; i < 5; i++)
		{		
			float x = radius * Mathf.Cos(i * 72 * Mathf.Deg2Rad);
			float z = radius * Mathf.Sin(i * 72 * Mathf.Deg2Rad);

			Vector3 newPos = transform.position;
			newPos.x += x;
			newPos.z += z;

			for(int l = 0; l < 20; l++)
			{
				newPos.y = l;
				Gizmos.DrawLine(transform.position, newPos);
			}
		}
	}
}
