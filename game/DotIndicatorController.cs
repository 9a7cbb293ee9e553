/*
 * Shares activeIndex with every child DotIndicator, which reads it each frame.
 */
using UnityEngine;

public class DotIndicatorController : MonoBehaviour
{
    public int activeIndex;
    DotIndicator[] indicators;

    void Awake()
    {
        indicators = gameObject.GetComponentsInChildren<DotIndicator>();
    }
}
