/*
 * Scales the object by a grow value driven by whether the show timer is running, and deactivates
 * it once growth is off and the value reaches zero.
 */
using SolreVio;
using UnityEngine;

public class GoldLetterCompleteController : MonoBehaviour
{
    public TimerValue showTime;
    public OverGrowValue grow;

    float size;

    void Awake()
    {
        transform.localScale = Vector3.zero;
    }

    public void Show()
    {
        // Activation comes first because Unity does not call Update on an inactive object.
        gameObject.SetActive(true);

        showTime.Run();
    }

    private void Update()
    {
        showTime.Update();
        grow.Update();

        grow.grow = showTime.isRunning;

        float n = grow.value;

        // Scale is written only when the value changes.
        if(size != n)
        {
            size = n;
            transform.localScale = Vector3.one * size;
        }

        if(!grow.grow && grow.value <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
