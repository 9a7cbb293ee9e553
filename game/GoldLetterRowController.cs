/*
 * Shows and hides a row of gold letters when the static collect events fire, staggering each
 * letter by its distance from the middle letter. A collected letter shows the row, runs showTime
 * with StopShowing as its callback, and turns that letter gold. When all letters are collected,
 * completedTime runs ShowCompletion, which hides the row at once, plays the completion effects and
 * resets every letter. Both timers advance in Update on unscaled time.
 */
using System.Collections.Generic;
using SolreVio;
using UnityEngine;

public class GoldLetterRowController : MonoBehaviour
{
	public List<GoldLetterController> goldLetters;
	public TimerValue showTime;
	public float showDelayInterval;
	public TimerValue completedTime;
	public ParticleSystem completedParticles;
	public GoldLetterCompleteController completeController;

	bool isShowing;

	void Start()
	{
		// These static events are unsubscribed in OnDestroy, so a destroyed row does not stay
		// subscribed.
		CollectableLetterController.onLetterCollected += LetterCollected;
		CollectableLetterController.onLetterAllCollected += AllLettersCollected;

		for (int i = 0; i < goldLetters.Count; i++)
		{
			// The saved progress is indexed by letter position, so it needs at least
			// goldLetters.Count entries.
			goldLetters[i].SetStartState(SaveDataController.collectLetterProgress[i]);
		}
	}

	void OnDestroy()
	{
		CollectableLetterController.onLetterCollected -= LetterCollected;
		CollectableLetterController.onLetterAllCollected -= AllLettersCollected;
	}

	void LetterCollected(int letter)
	{
		showTime.Run(StopShowing);
		// Does nothing if the row is already showing. The collected letter still starts its own
		// gold slide.
		StartShowing();
		goldLetters[letter].ShowCollected();
	}

	void AllLettersCollected()
	{
		completedTime.Run(ShowCompletion);
	}

	void Update()
	{
		showTime.Update(Time.unscaledDeltaTime);
		completedTime.Update(Time.unscaledDeltaTime);
	}

	void StartShowing()
	{
		if (!isShowing)
		{
			isShowing = true;
			// With 5 letters the middle index is 2, giving delays of 2, 1, 0, 1, 2 intervals. With
			// 6 letters it is also 2, giving 2, 1, 0, 1, 2, 3.
			int middleLetter = (goldLetters.Count - 1) / 2;

			for (int i = 0; i < goldLetters.Count; i++)
			{
				float delay = Mathf.Abs((i - middleLetter)) * showDelayInterval;
				goldLetters[i].StartShow(delay);
			}
		}
	}

	/// <summary>
	/// This parameterless overload is the callback form that showTime.Run takes.
	/// </summary>
	void StopShowing()
	{
		StopShowing(false);
	}

	void StopShowing(bool instant)
	{
		if (isShowing)
		{
			isShowing = false;
			int middleLetter = (goldLetters.Count - 1) / 2;

			for (int i = 0; i < goldLetters.Count; i++)
			{
				float delay = Mathf.Abs((i - middleLetter)) * showDelayInterval;

				if (instant)
					delay = 0;

				goldLetters[i].StartHide(delay);
			}
		}
	}

	void ShowCompletion()
	{
		// Stops the pending showTime hide before the instant hide below replaces it.
		showTime.Stop();
		StopShowing(true);
		completedParticles.Play();
		completeController.Show();

		for (int i = 0; i < goldLetters.Count; i++)
		{
			// Each letter turns back to dark only after it has shrunk to zero from the instant
			// hide above.
			goldLetters[i].ResetLetter();
		}
	}
}
