/*
 * Shows one chest in the treasure overlay and applies its reward. SetOpen(false) shows the closed
 * look. SetOpen(true, reward) plays a sound numbered for the chest and, one second later, a
 * collect sound. A None reward then shows an empty chest. Any other reward rolls an amount, shows
 * it with a sprite chosen by type and adds it to the save state or cash.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_Treasures_ChestItem : MonoBehaviour
{
    [SerializeField] GameObject openEmptyGO;
    [SerializeField] GameObject openHasTreasureGO;
    [SerializeField] GameObject closedGO;

    [SerializeField] public Button openButton;
    [SerializeField] Animation openAnim;

    [SerializeField] Image treasureIconImage;
    [SerializeField] TextMeshProUGUI treasureAmountText;

    [SerializeField] List<Sprite> rewardSprites;

    public int index;
    public bool isOpen;

    /// <summary>
    /// Runs one second after the open sound. Types other than Coins, PuzzlePieces and Treasure,
    /// such as None, get no sound name.
    /// </summary>
    IEnumerator PlaySoundCR(TreasureReward type)
    {
        yield return new WaitForSeconds(1);
        string sound = "";
        if (type == TreasureReward.Coins)
        {
            sound = "CollectCoin";
        }
        if (type == TreasureReward.PuzzlePieces)
        {
            sound = "CollectJigsaw";
        }
        if (type == TreasureReward.Treasure)
        {
            sound = "CollectTreasure";
        }

        UI_TreasuresOverlay.Inst().audioGroup.Play(sound);

    }

    /// <summary>
    /// rewardItem may be null only when open is false, because the open path reads its type
    /// straight away.
    /// </summary>
    public void SetOpen(bool open, TreasureRewardItem rewardItem)
    {
        isOpen = open;

        if(!open)
        {
            openEmptyGO.SetActive(false);
            openHasTreasureGO.SetActive(false);
            closedGO.SetActive(true);
            return;
        }

        StartCoroutine(PlaySoundCR(rewardItem.type));

        // Sound names count from 1, so chest index 0 plays "OpenChest1".
        var soundName = "OpenChest" + (index+1);
        UI_TreasuresOverlay.Inst().audioGroup.Play(soundName);

        closedGO.SetActive(false);

        if (rewardItem.type != TreasureReward.None)
        {
            openEmptyGO.SetActive(false);
            openHasTreasureGO.SetActive(true);

            // The amount is rolled here, separately from GetCash or GetJigsawPieces. For Treasure
            // the text is then replaced and the owned count rises by exactly one, whatever was
            // rolled.
            var amt = TNRandom.RandBetweenInt(rewardItem.minValue, rewardItem.maxValue);
            treasureAmountText.text = amt.ToString();

            // The sprite list is indexed by the enum's integer value, so rewardSprites must cover
            // every value up to the highest reward type used.
            treasureIconImage.sprite = rewardSprites[(int)rewardItem.type];

            if (rewardItem.type == TreasureReward.Coins)
            {
                GameVars.AddCash(amt);
            }

            if (rewardItem.type == TreasureReward.Treasure)
            {
                treasureAmountText.text = "Treasure";
                GameVars.bingo.saveState.numTreasureOwned++;
                treasureIconImage.sprite = GlobalDatabase.GetAsset().treasureSprite;
            }

            if (rewardItem.type == TreasureReward.PuzzlePieces)
            {
                // Puzzle pieces add the rolled amount to the save state. Coins go through AddCash
                // instead.
                GameVars.bingo.saveState.numPuzzlePiecesOwned +=amt;
            }

            // The open animation plays only for non-empty rewards.
            openAnim.Play();
        }
        else
        {
            openEmptyGO.SetActive(true);
            openHasTreasureGO.SetActive(false);
        }
    }

}
