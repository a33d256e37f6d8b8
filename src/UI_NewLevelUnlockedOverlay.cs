/*
 * Shows a "new level unlocked" animation when the highest unlocked level exceeds the last one
 * recorded. It records and saves the new value before showing, so the animation plays only once.
 * After three seconds it returns to the position captured in Awake.
 */
using System.Collections;
using UnityEngine;

public class UI_NewLevelUnlockedOverlay : MonoBehaviour
{
	[SerializeField] private UI_Animator_Sequencer sequencer;
	[SerializeField] private AudioPlayer unlockedSound;
	private Vector3 initialPos;
	
	void Awake()
	{
		// Captured in Awake, before Start moves the object to the centre.
		initialPos = transform.localPosition;
	}
	
	void Start()
	{
		bool show = false;
		
		if (GameVars.bingo.GetHighestUnlockedLevel() > GameVars.bingo.GetLastHighestLevelUnlocked())
	    {
	        GameVars.bingo.SetLastHighestLevelUnlocked(GameVars.bingo.GetHighestUnlockedLevel());
			SaveData.LocalSaveAll();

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
		yield return new WaitForSeconds(3);
		transform.localPosition = initialPos;
	}
}
