/*
 * Builds and drives the quest map screen. InitScreen gathers every map's level buttons into one
 * selection group and wires the buttons. It then refreshes lock, dauber and prize state, restores
 * the scroll position, starts a two-step map texture load, and opens the quest-complete popup when
 * every level is complete. Update culls buttons outside a band around the screen each frame.
 * Pressing a level either claims its completion prize, or stores the level, scroll position and
 * dauber in GameVars.bingo, saves, and moves on to the wheel or power-up screen.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelSelect : UI_Screen_Base
{
	[SerializeField] private UI_QuestCompletePopup questCompletePopup;
	[SerializeField] private UI_TreasuresOverlay treasuresOverlay;
	[SerializeField] private ScrollRect scrollRect;
	[SerializeField] private Button buttonGallery;
	[SerializeField] private Button buttonDaubers;
	
	[SerializeField] private Button button2CardQuest;
	[SerializeField] private Button button4CardQuest;
	[SerializeField] private Button buttonLandSelection;

	[SerializeField] private GameObject title2GO;
	[SerializeField] private GameObject title4GO;

	[SerializeField] private List<LevelSelectSingleMap> allMaps;

	private UI_SelectionGroup levelGroup;
	private Texture2D mapTexture;
	
	public override void InitScreen()
	{
		InitScreenBase();
		
		levelGroup = new UI_SelectionGroup();
		levelGroup.ClearItemList();
		
		questCompletePopup.InitFromController();
		
		// Maps are walked last to first, so the last map's buttons take the lowest group positions
		// and, through UpdateLevelSelectGroup, the lowest level numbers; e.g. with maps A and B of
		// 10 buttons each, B's buttons become levels 1–10 and A's become 11–20.
		for (int i = allMaps.Count-1; i >= 0; i--)
		{
			foreach (UI_Selectable_Base item in allMaps[i].levelGroup.GetItems())
			{
				levelGroup.AddItem(item);
			}
		}
		
		// Must run after the group is filled, since it casts and wires every collected item.
		InitLevelSelectGroup();
		
		UIHelper.AddButton(buttonGallery, GalleryPressed);
		UIHelper.AddButton(buttonDaubers, DaubersPressed);
		UIHelper.AddButton(button2CardQuest, Quest1Pressed);
		UIHelper.AddButton(button4CardQuest, Quest2Pressed);
		UIHelper.AddButton(buttonLandSelection, LandSelectionPressed);
		
		// Only the button that switches to the other quest path is shown: on path 0 the button
		// calling Quest2Pressed (path 1) is visible, otherwise the one calling Quest1Pressed (path
		// 0).
		if (GameVars.bingo.GetCurrentQuestPath() == 0)
		{
			button2CardQuest.gameObject.SetActive(false);
			button4CardQuest.gameObject.SetActive(true);

			title2GO.SetActive(true);
			title4GO.SetActive(false);
		}
		else
		{
			button2CardQuest.gameObject.SetActive(true);
			button4CardQuest.gameObject.SetActive(false);
			
			title2GO.SetActive(false);
			title4GO.SetActive(true);
		}
		
		Refresh();
		
		TNAnalytics.LogScreen("LevelSelect");

		// Restores the scroll offset that the navigation handlers store before leaving this
		// screen.
		scrollRect.verticalNormalizedPosition = GameVars.bingo.GetLevelSelectMapPosition();

		string texturePath = GameVars.bingo.GetCurrentQuestFilePathBase() + "map";
		// First half of a chained load: LoadImageCB keeps this texture and then requests the alpha
		// mask.
		ImageLoader.Inst().LoadJpeg(texturePath, LoadImageCB);

		// A level counts as complete when its index is below the highest unlocked level, so this
		// stays true once that level reaches totalLevels; with totalLevels of 0 the loop never
		// runs and the popup still opens.
		bool allComplete = true;
		for (int i = 0; i < GameVars.bingo.totalLevels; i++)
		{
			if (!IsLevelComplete(i))
			{
				allComplete = false;
			}
		}

		if (allComplete)
		{
			questCompletePopup.PopupFromController();
		}
	}

	/// <summary>
	/// Must run before LoadMaskImageCB, which hands mapTexture to every map together with the mask.
	/// </summary>
	public void LoadImageCB(Texture2D texture)
	{
		mapTexture = texture;
		string path = GameVars.bingo.GetCurrentQuestFilePathBase() + "map_alpha";
		ImageLoader.Inst().LoadPNG(path, LoadMaskImageCB);
	}

	public void LoadMaskImageCB(Texture2D alphaTexture)
	{
		for (int i = 0; i < allMaps.Count; i++)
		{
			allMaps[i].SetTextures(mapTexture, alphaTexture);
		}
	}

	/// <summary>
	/// Saves before switching; unlike the other handlers it does not store the scroll position.
	/// </summary>
	void LandSelectionPressed()
	{
		SaveData.LocalSaveAll();
		GlobalUIController.StartScreen("UI_LandSelection", 0.3f, true);
	}

	void Quest1Pressed()
	{
		GameVars.bingo.SetLevelSelectMapPosition(scrollRect.verticalNormalizedPosition);
		GameVars.bingo.saveState.questPathIndex = 0;
		GlobalUIController.StartScreen("UI_BingoGameLevelSelect", 0.3f, true);
	}

	void Quest2Pressed()
	{
		GameVars.bingo.SetLevelSelectMapPosition(scrollRect.verticalNormalizedPosition);
		GameVars.bingo.saveState.questPathIndex = 1;
		GlobalUIController.StartScreen("UI_BingoGameLevelSelect", 0.3f, true);
	}

	public void GalleryPressed()
	{
		GameVars.bingo.SetLevelSelectMapPosition(scrollRect.verticalNormalizedPosition);
	}

	public void DaubersPressed()
	{
		GameVars.bingo.SetLevelSelectMapPosition(scrollRect.verticalNormalizedPosition);
		GlobalUIController.StartScreen("UI_Daubers",0.3f,true);
	}
	
	/// <summary>
	/// Every item is cast to UI_LevelSelectButton, so the group may only hold such buttons; any
	/// other type throws InvalidCastException here.
	/// </summary>
	void InitLevelSelectGroup()
	{
		levelGroup.Init();
		levelGroup.SetSelection(0);
		
		int num = levelGroup.GetItems().Count;
		for (int i = 0; i < num; i++)
		{
			UI_LevelSelectButton item = (UI_LevelSelectButton)levelGroup.GetItem(i);
			item.AddButton(LevelPressed);
		}
	}

	/// <summary>
	/// Recomputes each button's number, lock, dauber, prize and unlock text from the current bingo
	/// count. Example: with 3 bingos and thresholds 0, 2, 5, 8, the first two buttons are unlocked,
	/// the third shows the "3/5" counter and the fourth is locked without a counter.
	/// </summary>
	void UpdateLevelSelectGroup()
	{
		int numBingos = GameVars.bingo.GetNumBingos();
		int num = levelGroup.GetItems().Count;
		
		bool hasReachedNumToUnlock = false;
		
		for (int i = 0; i < num; i++)
		{
			UI_LevelSelectButton item = (UI_LevelSelectButton)levelGroup.GetItem(i);
			// index is the button's position in the group, and LevelPressed later uses it as the
			// level index.
			item.index = i;
			int levelNum = item.index;
			item.numberText.text = (levelNum+1).ToString();
			
			int numToUnlock = GameVars.bingo.GetBingosToUnlockLevel(i);
			bool isLocked = numBingos < numToUnlock;
			item.SetLockedActive(isLocked);
			item.locked = isLocked;
			
			// The dauber must be set before SetCompletedPrizeActive, which hides dauberGO again
			// for completed levels.
			int dauberIndex = GameVars.bingo.GetDauberForLevelIndex(i - 1, i);
			item.SetDauberIndex(dauberIndex);

			bool levelCompleted = IsLevelComplete(i);
			bool hasBonusBeenTaken = HasLevelBonusBeenTaken(i);
			item.SetCompletedPrizeActive(levelCompleted,hasBonusBeenTaken);
			
			item.unlockText.text = $"{GameVars.bingo.GetNumBingos()}/{numToUnlock} {LocalizationDatabase.GetAsset().TranslateString("loctxt_to_unlock",GameVars.GetCurrentLanguage())}";
			
			// reset
			item.numToUnlockGO.SetActive(false);
			item.glowGO.SetActive(false);
			
			// set num to unlock
			if (!hasReachedNumToUnlock)
			{
				// hasReachedNumToUnlock latches on the first locked button, so only that one shows
				// its unlock counter.
				if (isLocked)
				{
					item.numToUnlockGO.SetActive(true);
					hasReachedNumToUnlock = true;
				}
			}
		}

		// The glow marks the button at the highest unlocked index; the null check skips it when
		// GetItem returns no button for that index.
		int highestLevel = GameVars.bingo.GetHighestUnlockedLevel();
		UI_LevelSelectButton button = (UI_LevelSelectButton)levelGroup.GetItem(highestLevel);
		if (button != null)
		{
			button.glowGO.SetActive(true);
		}
	}

	/// <summary>
	/// Completion is derived from progress, not stored: with highest unlocked level 4, indices 0–3
	/// are complete.
	/// </summary>
	bool IsLevelComplete(int levelIndex)
	{
		int highestLevel = GameVars.bingo.GetHighestUnlockedLevel();
		return levelIndex < highestLevel;
	}

	/// <summary>
	/// Picks one of four save arrays by land (0 or 1) and quest path (0 or any other); any other
	/// land reports false. It must stay in step with SetTakenPrize.
	/// </summary>
	bool HasLevelBonusBeenTaken(int levelIndex)
	{
		if (GameVars.bingo.GetCurrentLand() == 0)
		{
			if (GameVars.bingo.GetCurrentQuestPath() == 0)
			{
				return GameVars.bingo.saveState.levelBonusesHaveBeenTaken[levelIndex];
			}
			else
			{
				return GameVars.bingo.saveState.levelBonusesHaveBeenTaken_path2[levelIndex];
			}
		}
		else
		if (GameVars.bingo.GetCurrentLand() == 1)
		{
			if (GameVars.bingo.GetCurrentQuestPath() == 0)
			{
				return GameVars.bingo.saveState.levelBonusesHaveBeenTaken_path3[levelIndex];
			}
			else
			{
				return GameVars.bingo.saveState.levelBonusesHaveBeenTaken_path4[levelIndex];
			}
		}

		return false;
	}

	/// <summary>
	/// Writes to the same array that HasLevelBonusBeenTaken reads; for lands other than 0 and 1
	/// nothing is recorded.
	/// </summary>
	void SetTakenPrize(int levelIndex)
	{
		if (GameVars.bingo.GetCurrentLand() == 0)
		{
			if (GameVars.bingo.GetCurrentQuestPath() == 0)
			{
				GameVars.bingo.saveState.levelBonusesHaveBeenTaken[levelIndex] = true;
			}
			else
			{
				GameVars.bingo.saveState.levelBonusesHaveBeenTaken_path2[levelIndex] = true;
			}
		}
		else
		if (GameVars.bingo.GetCurrentLand() == 1)
		{
			if (GameVars.bingo.GetCurrentQuestPath() == 0)
			{
				GameVars.bingo.saveState.levelBonusesHaveBeenTaken_path3[levelIndex] = true;
			}
			else
			{
				GameVars.bingo.saveState.levelBonusesHaveBeenTaken_path4[levelIndex] = true;
			}
		}
	}
	
	void Update()
	{
		// F opens the quest-complete popup and R re-runs the button refresh on demand.
		if (Input.GetKeyDown(KeyCode.F))
		{
			questCompletePopup.PopupFromController();
		}
		
		if (Input.GetKeyDown(KeyCode.R))
		{	
			UpdateLevelSelectGroup();
		}

		// Buttons count as visible within 10% of the screen height beyond either edge; at 1080
		// pixels the band runs from -108 to 1188.
		float topNormalPercentage = 0.1f;
		float minY = -Screen.height * topNormalPercentage;
		float maxY = Screen.height + Screen.height * topNormalPercentage;
		foreach (UI_Selectable_Base item in levelGroup.selectableItems)
		{
			UI_LevelSelectButton button = (UI_LevelSelectButton)item;
			button.UpdateFromController(minY, maxY);
		}
		
		UpdateControllerSelection();
	}

	void Refresh()
	{
		UpdateLevelSelectGroup();
	}

	/// <summary>
	/// The prize check comes before the lock check, so a claimable prize is handled even on a
	/// locked button, and claiming it never starts the level.
	/// </summary>
	public void LevelPressed(GameObject go)
	{
		UI_LevelSelectButton button = go.GetComponent<UI_LevelSelectButton>();
		if (button.prizeIsAvailable)
		{
			SetTakenPrize(button.index);
			button.SetCompletedPrizeActive(true,true);
			button.SetInteractable(false);
			treasuresOverlay.InitFromController();
			// The key count is set to 3, not added to.
			GameVars.bingo.saveState.numKeys = 3;
			return;
		}

		if (button.locked) return;

		// Records the current highest level so UI_NewLevelUnlockedOverlay can detect a newly
		// unlocked level when play returns.
		GameVars.bingo.SetLastHighestLevelUnlocked(GameVars.bingo.GetHighestUnlockedLevel());
		GameVars.bingo.SetLevelSelectMapPosition(scrollRect.verticalNormalizedPosition);
		GameVars.bingo.currentLevelIndex = button.index;
		
		GameVars.bingo.currentDauber = GameVars.bingo.GetMaxDauberForLevelIndex(button.index);
		SaveData.LocalSaveAll();
		
		// Tells the wheel screen where to go next; the daily-number check decides whether the
		// wheel comes first.
		UI_WheelOfFortune.nextScreenName = "UI_Powerups";
		
		if (GameVars.bingo.IsDailyBingoNumberAvailable())
		{
			GlobalUIController.StartScreen("pop_scene_wheeloffortune", 0.3f,true);
		}
		else
		{
			GlobalUIController.StartScreen("UI_Powerups", 0.3f,true);
		}
	}
}
