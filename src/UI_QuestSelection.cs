/*
 * Builds the land selection screen. Each item gets its index, click handler, lock state, token
 * meter and image, and item titles then load from a text file, one line per item. Choosing an
 * unlocked land makes it the current land and saves. The game then goes to the wheel of fortune
 * when a daily bingo number is available, and otherwise straight to level select.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Networking;
using Random = UnityEngine.Random;
using System.Linq;
using System;
using DG.Tweening;
using I2.Loc;

public class UI_QuestSelection : UI_Screen_Base
{
    [SerializeField] List<UI_QuestSelectionItem> items;

    public override void InitScreen()
    {
        InitScreenBase();

        TNAnalytics.LogScreen( "Quests");

        InitItems();


        // These placeholder titles must come after InitItems, which blanks every title. They are
        // replaced when the text file loads.
        items[0].titleText.text = "Land 1";
        items[1].titleText.text = "Land 2";

        StartCoroutine(ImageLoader.Inst().LoadTextFile("Sets/Info", delegate (string s)
        {
            // Lines beyond the item count are ignored. A file with fewer lines than items leaves
            // the remaining titles as set above.
            var strParts = s.Split('\n');
            int count = strParts.Length;
            if(count > items.Count)
            {
                count = items.Count;
            }
            for(int i=0; i<count; i++)
            {
                items[i].titleText.text = strParts[i];
            }
        }));
    }

    void InitItems()
    {
        for(int i=0; i<items.Count; i++)
        {
            var item = items[i];
            item.index = i;
            UIHelper.AddButton(item.button, ItemButtonPressed);
            item.titleText.text = "";

            // Item 0 counts as unlocked without a check. A locked item i reads landTokens[i - 1],
            // so item 1 shows the tokens at index 0.
            if (i == 0 || GameVars.bingo.IsLandSetUnlocked(i))
            {
                item.lockGO.SetActive(false);
                item.meterGO.SetActive(false);
            }
            else
            {
                item.lockGO.SetActive(true);
                item.meterGO.SetActive(true);
                int amt = GameVars.bingo.saveState.landTokens[i - 1];
                // The text and the fill both measure against 1000 tokens. For example, 250 tokens
                // shows "250 / 1000".
                item.meterText.text = amt + " / " + 1000.ToString();

                float pct = TNUtils.ScaleTo(0f, 1f, 0f, 1000f, amt);
                item.meterFillImage.fillAmount = pct;
            }

            if (i==0)
            {
                item.infoText.gameObject.SetActive(false);
            }
            else
            {
                item.infoText.gameObject.SetActive(true);
                // Item i shows "+i" before the translated balls-per-round text, so the third item
                // reads "+2 ...".
                item.infoText.text = "+" + i + " " + LocalizationDatabase.GetAsset().TranslateString("loctxt_balls_per_round");
            }

            item.LoadImage();
        }
    }

    void ItemButtonPressed(GameObject go)
    {
        var item = go.GetComponent<UI_QuestSelectionItem>();

        // A click on an item whose land is not unlocked does nothing.
        if (GameVars.bingo.IsLandSetUnlocked(item.index) == false)
            return;

        GameVars.bingo.SetCurrentLand(item.index);
        PlayPressed();
    }

    public void PlayPressed()
    {
        SaveData.LocalSaveAll();

        // This is set before either branch, so if the wheel screen is shown it moves on to level
        // select afterwards.
        UI_WheelOfFortune.nextScreenName = "UI_BingoGameLevelSelect";

        if(GameVars.bingo.IsDailyBingoNumberAvailable() == true)
        {
            GlobalUIController.StartScreen(screenName: "pop_scene_wheeloffortune", delay: 0.3f, useTransition: true);
        }
        else
        {
            GlobalUIController.StartScreen(screenName: UI_WheelOfFortune.nextScreenName, delay: 0.3f, useTransition: true);
        }
    }
}
