/*
 * Scales its inner dot toward full size when its index equals the parent DotIndicatorController's
 * activeIndex, and toward zero otherwise.
 */
using UnityEngine;

public class DotIndicator : MonoBehaviour
{
    public Transform inner;
    public float lerpSpeed;
    protected DotIndicatorController controller;

    public int index;

    private float size;

    void Awake()
    {
        controller = gameObject.GetComponentInParent<DotIndicatorController>();
    }

    void Update()
    {
        float _scale = index == controller.activeIndex ? 1 : 0;

        if (size != _scale)
        {
            // Unscaled time keeps the dots animating while Time.timeScale is 0; each frame closes
            // lerpSpeed times delta of the remaining gap.
            size = Mathf.Lerp(size, _scale, lerpSpeed * Time.unscaledDeltaTime);

            inner.transform.localScale = Vector3.one * size;
        }
    }
}
