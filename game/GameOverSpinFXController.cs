/*
 * Spins a pivot at a constant rate and eases its scale from zero toward one, fading the sprite's
 * opacity in along a curve as it grows.
 */
using UnityEngine;

public class GameOverSpinFXController : MonoBehaviour
{
    public SpriteRenderer solidSprite;

    public Transform pivot;
    public float constantRotation;

    public AnimationCurve opacityCurve;
    public float growLerpSpeed;
    float grow;

    void Awake()
    {
        grow = 0;

        pivot.localScale = Vector3.one * grow;
        Color c = solidSprite.color;
        c.a = grow;
        solidSprite.color = c;
    }

    void Update()
    {
        pivot.Rotate(0, 0, constantRotation * Time.unscaledDeltaTime);

        if (grow < 1f)
        {
            // Time.unscaledDeltaTime keeps this running even when Time.timeScale is zero; each
            // frame closes a fraction of the gap to 1, e.g. speed 2 at 0.1s gives 0, 0.2, 0.36.
            grow = Mathf.Lerp(grow, 1f, growLerpSpeed * Time.unscaledDeltaTime);
            pivot.localScale = Vector3.one * grow;

            Color c = solidSprite.color;
            c.a = opacityCurve.Evaluate(grow);
            solidSprite.color = c;
        }
    }
}
