/*
 * Plays the bingo-line popup animation. The popup either holds on a frame or counts down the first
 * clip's length and then sets isComplete.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;

public sealed class Card_BingoLinePopup : MonoBehaviour
{
    [SerializeField] Animation anim;

    float timer;
    bool remainOn;
    public bool isComplete = false;

    AnimationState animState;

    public void InitFromController(int lineType, bool _remainOn)
    {
        remainOn = _remainOn;
        gameObject.SetActive(true);

        anim.Play();

        // The countdown uses the length of the first animation state.
        animState = TNUtils.GetAnimStateByIndex(anim, 0);
        timer = animState.length;
        isComplete = false;
    }

    void Update()
    {
        if (remainOn)
        {
            float animEnd = 2.4f;
            // Clamping every frame holds the animation at 2.4 seconds. In this mode isComplete is
            // never set.
            if (animState.time > animEnd)
                animState.time = animEnd;
        }
        else
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                // Stays true after this, since only InitFromController clears it.
                isComplete = true;
            }
        }
    }
}
