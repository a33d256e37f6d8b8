/*
 * Shows a quest-complete popup on request. The controller first activates the object, hides its
 * inner content and centres it. PopupFromController then waits a set delay, shows the content and
 * starts its animation sequence in real time. After a second delay it hides the content again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_QuestCompletePopup : MonoBehaviour
{
    [SerializeField] UI_Animator_Sequencer sequencer;
    [SerializeField] GameObject innerGO;

    [SerializeField] float timeToWaitBeforePopup;
    [SerializeField] float timeToWaitWhenPoppedUp;


    public void InitFromController()
    {
        this.gameObject.SetActive(true);
        innerGO.SetActive(false);
        this.transform.localPosition = new Vector3(0, 0, 0);
    }

    public void PopupFromController()
    {
        StartCoroutine(PopupCR());
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    IEnumerator PopupCR()
    {
        yield return new WaitForSeconds(timeToWaitBeforePopup);
        innerGO.SetActive(true);
        sequencer.StartRealTime();

        yield return new WaitForSeconds(timeToWaitWhenPoppedUp);
        innerGO.SetActive(false);
    }
}
