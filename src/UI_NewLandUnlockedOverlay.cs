/*
 * Plays a "new land unlocked" animation when LevelCompleteStats.unlockedNewLand is set, clearing
 * the flag so it plays once. After three seconds it moves the overlay to x = -1000.
 */
using System.Collections;
using UnityEngine;

public class  UI_NewLandUnlockedOverlay : MonoBehaviour
{
    [SerializeField] private UI_Animator_Sequencer sequencer;
    [SerializeField] private AudioPlayer unlockedSound;

    void Start()
    {
        bool show = false;

        if (LevelCompleteStats.unlockedNewLand)
        {
            LevelCompleteStats.unlockedNewLand = false;
            show = true;
        }
       
        if (show)
        {
            transform.localPosition = Vector3.zero;
            sequencer.StartRealTime();
            StartCoroutine(UpdateCR());
        }
    }

    public void SEQ_PlaySound1()
    {
        unlockedSound.Play();
    }

    IEnumerator UpdateCR()
    {
        // WaitForSeconds uses scaled time, while the sequencer was started in real time.
        yield return new WaitForSeconds(3);
        transform.localPosition = new Vector3(-1000, 0, 0);
    }
}
