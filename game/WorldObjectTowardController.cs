/*
 * Slides a target along z in step with this object's own z.
 */
using UnityEngine;

public class WorldObjectTowardController : MonoBehaviour
{
    public Transform target;
    public float mutliplier = 0.5f;
    public bool blockNegative;

    Vector3 originalPosition;

    private void Awake()
    {
        originalPosition = target.localPosition;
    }

    void Update()
    {
        Vector3 _localPos = target.localPosition;
        // At z 10 with a multiplier of 0.5, the target sits 5 ahead of its starting z;
        // blockNegative stops it from going behind that start once z turns negative.
        float _delta = transform.localPosition.z * mutliplier;
        if (blockNegative)
            _delta = Mathf.Max(_delta, 0f);
        _localPos.z = originalPosition.z + _delta;
        target.localPosition = _localPos;
    }
}
