/*
 * Serializable description of one tutorial step: Start plays its voice lines in list order and
 * shows the target arrow, and Complete hides that arrow again.
 */
using SolreVio;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TutorialStep
{
    public List<VoiceLine> voiceLines;

    public PointerArrow targetArrow;

    public InputType requiredInput;
    public float completeDelay;

    SolreVio.SoundControl.SoundPlayer soundPlayer;

    /// <summary>
    /// Only the first voice line gets true; the later ones get false.
    /// </summary>
    public void Start()
    {

        for (int i = 0; i < voiceLines.Count; i++)
        {
            voiceLines[i].PlayVoiceLine(i == 0);
        }

        // targetArrow is optional; when it is null, Start only plays the voice lines and Complete
        // does nothing.
        if (targetArrow != null)
        {
            targetArrow.SetArrowEnabled(true);
        }
    }

    public void Complete()
    {
        if(targetArrow != null)
        {
            targetArrow.SetArrowEnabled(false);
        }
    }

    public void Finish()
    {
    }
}
