/*
 * Runs the treasure chest overlay, where keys are spent to open chests. Each opened chest takes a
 * reward from a list shuffled per round, costs one key and saves. When six chests are open and
 * keys remain, the round resets after two seconds. The close button shows only while the key count
 * is zero, and the keys text refreshes every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Networking;
using Random = UnityEngine.Random;
using System.Linq;
using System;
using DG.Tweening;
using I2.Loc;

/// <summary>
/// A serialisable reward entry with a type and an integer range. GetCash returns a random value
/// from the range for Coins and Treasure and 0 for any other type. GetJigsawPieces does the same
/// only for PuzzlePieces.
/// </summary>
[System.Serializable]
public class TreasureRewardItem
{
    public TreasureReward type;
    public int minValue;
    public int maxValue;

    public int GetCash()
    {
        if (type == TreasureReward.Coins)
        {
            return TNRandom.RandBetweenInt(minValue, maxValue);
        }
        if (type == TreasureReward.Treasure)
        {
            return TNRandom.RandBetweenInt(minValue, maxValue);
        }

        return 0;
    }
    public int GetJigsawPieces()
    {
        if (type == TreasureReward.PuzzlePieces)
        {
            return TNRandom.RandBetweenInt(minValue, maxValue);
        }

        return 0;
    }
}

public class UI_TreasuresOverlay : MonoBehaviour
{
    [SerializeField] public AudioPlayerGroup audioGroup;
    [SerializeField] List<UI_Treasures_ChestItem> chestItems;
    [SerializeField] TextMeshProUGUI keysLeftText;
    [SerializeField] Button closeButton;

    /// <summary>
    /// Found on the first Inst call by searching the scene, then cached. While no overlay exists,
    /// each call searches again.
    /// </summary>
    private static UI_TreasuresOverlay instance;

    int numChestsOpen = 0;
    /// <summary>
    /// Holds a shuffled order of reward indices 0 to 5, and chest i gets
    /// treasureRewards[treasureIndexList[i]]. Each reward is used once per six chests, in a new
    /// order each round. Chest indices must stay below 6.
    /// </summary>
    List<int> treasureIndexList;

    /// <summary>
    /// Starts hidden at the origin. Buttons are wired only here, and InitFromController only resets
    /// state.
    /// </summary>
    void Start()
    {
        this.gameObject.SetActive(false);
        this.transform.localPosition = new Vector3(0, 0, 0);

        int i = 0;
        foreach(var c in chestItems)
        {
            UIHelper.AddButton(c.openButton, ButtonPressed);
            c.index = i;
            i++;
        }
        UIHelper.AddButton(closeButton, CloseButtonPressed, true);
    }

    public static UI_TreasuresOverlay Inst()
    {
        if (instance == null)
            instance = GameObject.FindObjectOfType<UI_TreasuresOverlay>();

        return instance;
    }

    public void InitFromController()
    {
        this.gameObject.SetActive(true);
        int i = 0;
        foreach(var c in chestItems)
        {
            c.index = i;
            c.SetOpen(false, null);
            i++;
        }

        treasureIndexList = new List<int>();
        for(int index=0; index<6; index++)
        {
            treasureIndexList.Add(index);
        }
        TNUtils.Shuffle(treasureIndexList, 500);

        UI_Animator.StartAllRecursive(this);

        closeButton.gameObject.SetActive(false);

        // The counter restarts with each round, including the automatic reset.
        numChestsOpen = 0;
    }


    void CloseButtonPressed()
    {
        this.gameObject.SetActive(false);
        // Closing also clears the level-over screen's next state.
        UI_LevelOver.nextState = UI_LevelOver.NextState.None;
    }

    void UpdateCloseButton()
    {
        bool show = GameVars.bingo.saveState.numKeys == 0;
        closeButton.gameObject.SetActive(show);
    }

    void ButtonPressed(GameObject go)
    {
        // With no keys left, presses are ignored.
        if (GameVars.bingo.saveState.numKeys == 0)
        {
            return;
        }

        var chestItem = go.GetComponent<UI_Treasures_ChestItem>();

        // An already open chest is ignored, so it is never charged a key twice.
        if (chestItem.isOpen)
            return;
        
        numChestsOpen++;

        chestItem.SetOpen(true, GlobalDatabase.GetAsset().bingoGlobalDatabase.treasureRewards[ treasureIndexList[chestItem.index] ]);
        GameVars.bingo.saveState.numKeys--;

        SaveData.LocalSaveAll();

        // After six openings with keys left, a new round starts after two seconds. With no keys
        // left, the board stays as it is and the close button appears.
        if(numChestsOpen >= 6 && GameVars.bingo.saveState.numKeys > 0)
        {
            StartCoroutine(ResetAfterABitCR());
        }
    }

    IEnumerator ResetAfterABitCR()
    {
        yield return new WaitForSeconds(2);
        InitFromController();
    }


    void Update()
    {
        UpdateCloseButton();

        // Exactly one key uses the singular text. Every other count, zero included, uses the
        // plural text.
        if (GameVars.bingo.saveState.numKeys == 1)
        {
            keysLeftText.text = "1 " + LocalizationDatabase.GetAsset().TranslateString("loctxt_key_remaining");
        }
        else
        {
            keysLeftText.text = $"{GameVars.bingo.saveState.numKeys} {LocalizationDatabase.GetAsset().TranslateString("loctxt_keys_remaining")}";
        }
    }
}
