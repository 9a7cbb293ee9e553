/*
 * Briefly pops up the row of letter slots whenever a collectable letter is picked up. ShowLetters
 * redraws every slot as golden or empty from saved progress and restarts the showTime timer.
 * Update lets grow follow that timer and applies grow.value as the scale of every letter. Letters
 * start at scale zero, so the row is hidden until the first pickup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SolreVio;

public class UIGoldLettersCollectedController : MonoBehaviour {
    public List<Sprite> emptyLetters;
    public List<Sprite> goldenLetters;
    public Color emptyLetterColor;

    public List<Image> letterRenderers;
    public Transform container;

    public OverGrowValue grow;
    /// <summary>
    /// Last scale applied, so the letter transforms are written only when grow.value changes.
    /// </summary>
    float size;

    public TimerValue showTime;

    void Awake() {
        size = 0f;
        grow.grow = false;
        for (int i = 0; i < letterRenderers.Count; i++) {
            letterRenderers[i].transform.localScale = Vector3.zero;
        }
        CollectableLetterController.onLetterCollected += LetterCollected;
    }

    void OnDestroy() {
        CollectableLetterController.onLetterCollected -= LetterCollected;
    }

    void LetterCollected(int letter) {
        // The collected letter index is ignored, and the whole row is redrawn from saved progress.
        ShowLetters();
    }

    public void ShowLetters() {
        showTime.Run();

        for (int i = 0; i < letterRenderers.Count; i++) {
            // Saved progress, both sprite lists and letterRenderers are all indexed by the same
            // slot.
            bool collected = SaveDataController.collectLetterProgress[i];
            if (collected) {
                letterRenderers[i].sprite = goldenLetters[i];
                letterRenderers[i].color = Color.white;
            }
            else {
                letterRenderers[i].sprite = emptyLetters[i];
                letterRenderers[i].color = emptyLetterColor;
            }
        }
    }

    void Update() {
        // Unscaled time keeps the pop animating even when the game's timeScale is changed.
        showTime.Update(Time.unscaledDeltaTime);
        grow.grow = showTime.isRunning;
        grow.Update(Time.unscaledDeltaTime);

        if (size != grow.value) {
            size = grow.value;

            for (int i = 0; i < letterRenderers.Count; i++) {
                letterRenderers[i].transform.localScale = Vector3.one * size;
            }
        }
    }
}
