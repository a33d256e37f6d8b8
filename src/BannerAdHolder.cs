/*
 * Loads two banner prefabs from asset bundles in streaming assets and instantiates them as
 * children. It cycles which one is visible every three seconds, and clicking the button opens the
 * title screen.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public sealed class BannerAdHolder : MonoBehaviour
{
	private List<GameObject> adsGOs;

	public int adIndex;

	private float timer;

	public UnityEngine.UI.Button button;

	private void Start()
	{
		adsGOs = new List<GameObject>();
		UIHelper.AddButton(button, ButtonClicked, true);
		LoadAd();
		adIndex = 0;
		timer = 3f;
	}

	private void ButtonClicked()
	{
		GlobalUIController.StartScreen("UI_TitleScreen", 0.3f, true);
	}

	private void Update()
	{
		timer -= Time.deltaTime;
		if (timer <= 0f)
		{
			timer = 3f;
			adIndex++;
			// Wraps the index through the loaded ads; with two ads it alternates 0, 1, 0.
			adIndex %= adsGOs.Count;
			for (int i = 0; i < adsGOs.Count; i++)
			{
				adsGOs[i].SetActive(i == adIndex);
			}
		}
	}

	private void LoadAd()
	{
		LoadAssetBundle("BannerAd1");
		LoadAssetBundle("BannerAd2");
	}

	private void LoadAssetBundle(string _name)
	{
		// The bundle file name is the lowercased prefab name, while the asset inside it is loaded
		// by the name as given.
		AssetBundle assetBundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, _name.ToLower()));
		GameObject gameObject = UnityEngine.Object.Instantiate(assetBundle.LoadAsset<GameObject>(_name), base.transform, true);
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		adsGOs.Add(gameObject);
		// Unload(false) releases the bundle but keeps the object already instantiated from it.
		assetBundle.Unload(false);
	}
}
