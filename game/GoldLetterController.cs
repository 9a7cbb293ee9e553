/*
 * Grows and shrinks one letter, made of a dark mesh and a gold overlay, and slides the gold
 * overlay up into place once the letter is collected. StartShow and StartHide only set a target
 * visibility and a delay; Update advances every timer on unscaled time, switches the grow
 * animation once the delay ends, and rescales both parts to the grow value times one plus the
 * wobble. While the letter is gold and showing, the gold part moves up to y = 0, and on arrival it
 * wobbles and plays particles. ResetLetter waits until the letter has shrunk to size zero before
 * turning it back to dark.
 */
using SolreVio;
using UnityEngine;

public class GoldLetterController : MonoBehaviour
{
	public Mesh letterMesh;
	public Transform letterDark;
	public Transform letterGold;
	public OverGrowValue grow;
	public SinusValue wobble;
	public float wobbleStrength;
	public TimerValue goldMoveDelay;
	public float goldStartDistance;
	public LerpMoveValue goldMoveSpeed;
	public float goldWobbleStrength;
	public ParticleSystem goldHitParticles;

	TimerValue showDelay;
	bool shouldShow;
	bool isShowing;
	float size;
	/// <summary>
	/// The dark part's authored scale, read before Awake zeroes it, so Update can scale it by size.
	/// The gold part uses a unit scale instead.
	/// </summary>
	Vector3 startDarkScale;
	bool isGold;
	bool reset;

	void Awake()
	{
		size = 0;
		startDarkScale = letterDark.localScale;
		letterDark.localScale = Vector3.zero;
		letterGold.localScale = Vector3.zero;
		showDelay = new TimerValue();
	}

	public void SetStartState(bool gold)
	{
		isGold = gold;
		letterGold.gameObject.SetActive(gold);

		if (!gold)
		{
			// A letter that is not yet gold keeps its gold part goldStartDistance below the
			// letter, which is the start point for the slide in Update.
			letterGold.localPosition = letterGold.localPosition.WithY(-goldStartDistance);
		}
		else
		{
			letterGold.localPosition = letterGold.localPosition.WithY(0);
		}
	}

	public void ShowCollected()
	{
		isGold = true;
		letterGold.gameObject.SetActive(true);
		// Update holds the gold part still until this delay has finished.
		goldMoveDelay.Run(null);
	}

	public void StartShow(float interval)
	{
		// Show and hide share one delay timer, so the latest call sets both the delay and the
		// target.
		showDelay.Run(interval, null);
		shouldShow = true;
	}

	public void StartHide(float interval)
	{
		showDelay.Run(interval, null);
		shouldShow = false;
	}

	void Update()
	{
		float deltaTime = Time.unscaledDeltaTime;
		showDelay.Update(deltaTime);
		goldMoveDelay.Update(deltaTime);
		grow.Update(deltaTime);
		wobble.Update(deltaTime);

		// The target only takes effect when it differs from the current state and no delay is
		// still running.
		if (isShowing != shouldShow && !showDelay.isRunning)
		{
			isShowing = shouldShow;
			grow.grow = isShowing;

			if (isShowing)
			{
				wobble.strength.value = wobbleStrength;
			}
		}

		// For example, a grow value of 0.5 and a wobble of 0.2 give a size of 0.5 × 1.2 = 0.6.
		float newSize = grow.value * (1 + wobble.value);

		// Transforms are written only when the size changes. A pending reset is therefore checked
		// only on the frame the size reaches exactly zero.
		if (size != newSize)
		{
			size = newSize;
			letterDark.localScale = startDarkScale * size;
			letterGold.localScale = Vector3.one * size;

			if (size == 0)
			{
				ApplyReset();
			}
		}

		if (isGold && isShowing && !goldMoveDelay.isRunning)
		{
			var pos = letterGold.localPosition;

			if (pos.y != 0)
			{
				// The gold part moves from its y toward 0 using goldMoveSpeed.
				pos.y = goldMoveSpeed.Move(pos.y, 0, -1);
				letterGold.localPosition = pos;

				// The pos.y != 0 guard above makes this impact run once, on the frame the gold
				// part arrives.
				if (pos.y == 0)
				{
					wobble.strength.value = goldWobbleStrength;
					goldHitParticles.Play();
				}
			}
		}
	}

	/// <summary>
	/// If the letter is already at size zero, the reset is applied now. Otherwise the flag stays
	/// set until Update shrinks the letter to zero.
	/// </summary>
	public void ResetLetter()
	{
		reset = true;
		ApplyReset();
	}

	void ApplyReset()
	{
		if (reset && size == 0)
		{
			reset = false;
			SetStartState(false);
		}
	}

	/// <summary>
	/// Assigns letterMesh to every MeshFilter on this object and its children, from an editor
	/// button.
	/// </summary>
	[EditorButton()]
	public void SetLetterMesh()
	{
		var meshFilters = gameObject.GetComponentsInChildren<MeshFilter>();

		for (int i = 0; i < meshFilters.Length; i++)
		{
			meshFilters[i].mesh = letterMesh;
		}
	}
}
