using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays timed steps in unscaled time. A step starts an animator and/or sends a message, such as
/// SEQ_PlaySound1, to this object.
/// </summary>
public class UI_Animator_Sequencer : MonoBehaviour
{
    [System.Serializable]
    public class Step
    {
        public float time;
        public UI_Animator animator;
        public string message;
    }

    [SerializeField] List<Step> steps = new List<Step>();

    /// <summary>
    /// Every step's animator waits in its start pose until its step comes.
    /// </summary>
    public void StartRealTime()
    {
        StopAllCoroutines();
        foreach (Step step in steps)
        {
            if (step.animator != null)
            {
                step.animator.SetStartPose();
            }
        }
        StartCoroutine(PlayCR());
    }

    IEnumerator PlayCR()
    {
        float startTime = Time.unscaledTime;
        foreach (Step step in steps)
        {
            while (Time.unscaledTime - startTime < step.time)
            {
                yield return null;
            }
            if (step.animator != null)
            {
                step.animator.StartAnim();
            }
            if (!string.IsNullOrEmpty(step.message))
            {
                SendMessage(step.message);
            }
        }
    }
}
