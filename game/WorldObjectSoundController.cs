/*
 * Plays a sound once as the object comes near the player, optionally after a delay, and re-arms
 * when the object is placed far ahead again.
 */
using UnityEngine;
using SolreVio;

public class WorldObjectSoundController : MonoBehaviour
{
    bool played;

    public SolreVio.SoundControl.Sound sound;
    public int triggerAtDistance = 20;
    public TimerValue delay;

    void Update()
    {
        delay.Update(-1);

        if (!played)
        {
            // The trigger range grows with running speed: 20 at a multiplier of 1.5 becomes 30
            // units, so the sound still leads the object by about the same time.
            if (transform.localPosition.z < (triggerAtDistance * PlayerController.INSTANCE.playerState.runningSpeedMultiplier))
            {
                if(delay.time > 0)
                {
                    delay.Run(() => { sound.Play(); }, false);
                }
                else
                {
                    sound.Play();
                }
                
                played = true;
            }
        }

        // SetPaths places objects at z 150, beyond this 145 line, which clears played for the next
        // pass.
        if (transform.localPosition.z > 145)
        {
            played = false;
        }
    }
}
