/*
 * Tints each letter slot once on Start from saved letter progress. Collected slots keep their
 * sprite and take goldLetterColor, while the others get the empty sprite and color.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGoldLettersProgressController : MonoBehaviour {
    public List<Sprite> emptyLetters;
    public List<Sprite> goldenLetters;
    public Color emptyLetterColor;
    public Color goldLetterColor;

    public List<Image> letterRenderers;

    void Start() {
        // This runs only at Start, so letters collected later are not shown until the object is
        // recreated.
        for (int i = 0; i < letterRenderers.Count; i++) {
            bool collected = SaveDataController.collectLetterProgress[i];
            if (collected) {
                letterRenderers[i].color = goldLetterColor;
            }
            else {
                letterRenderers[i].sprite = emptyLetters[i];
                letterRenderers[i].color = emptyLetterColor;
            }
        }
    }
}
