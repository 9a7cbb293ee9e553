/*
 * Shakes an object by tweening its local X to alternating, halving positions, chaining each tween
 * from the previous one's completion.
 */
using UnityEngine;

public static class LeanTweenAddons
{
    public static void Shake (GameObject gameObject, float strenght, float duration, int iterations)
    {
        LeanTween.moveLocalX (gameObject, strenght, duration).setEase (LeanTweenType.easeInOutSine).setOnComplete (
            () => {
                if (iterations > 0) {
                    // With strength 4 and iterations 2, the object moves to 4, then -2, then 1,
                    // and then stops.
                    Shake (gameObject, strenght / 2 * -1, duration, iterations - 1);
                }
            }
        );
    }
}
