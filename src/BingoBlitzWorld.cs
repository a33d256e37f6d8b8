/*
 * Shows one of the promo objects chosen at random and swaps between them every six seconds. It
 * slowly rotates an image, and a button click opens the store link for the promo currently shown.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class BingoBlitzWorld : MonoBehaviour
{
	public GameObject[] adsGOs;

	public Button bingoBlitzButton;

	public Image toRotate;

	public int adIndex;

	private float timer;

	private void Start()
	{
		bingoBlitzButton.onClick.AddListener(TaskOnClick);
		adIndex = TNRandom.RandBetweenInt(0, 1);
		for (int i = 0; i < adsGOs.Length; i++)
		{
			adsGOs[i].SetActive(i == adIndex);
		}
		timer = 6f;
	}

	private void TaskOnClick()
	{
		// Appends this app's identifier to the link as the referrer source; index 1 uses the
		// second link.
		string url = "https://play.google.com/store/apps/details?id=com.example.promoappone&referrer=utm_source%3D" + Application.identifier;
		if (adIndex == 1)
		{
			url = "https://play.google.com/store/apps/details?id=com.example.promoapptwo&referrer=utm_source%3D" + Application.identifier;
		}
		Application.OpenURL(url);
	}

	private void Update()
	{
		toRotate.transform.Rotate(0f, 0f, 10f * Time.deltaTime);
		timer -= Time.deltaTime;
		if (timer <= 0f)
		{
			timer = 6f;
			adIndex++;
			// Wraps between 0 and 1 no matter how many promo objects are assigned.
			adIndex %= 2;
			for (int i = 0; i < adsGOs.Length; i++)
			{
				adsGOs[i].SetActive(i == adIndex);
			}
		}
	}
}
