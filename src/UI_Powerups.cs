/*
 * Runs the screen shown before a game, where the player picks powerups. It gets a selection list
 * from the bingo state and gives the list to each powerup icon along with the icon's position. It
 * then shuffles the list. Pressing play waits until no icon is still picking and then saves. It
 * collects each icon's picked powerup into the level's powerup list and opens the traditional game
 * scene.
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

public class UI_Powerups : UI_Screen_Base
{
    [SerializeField] public AudioPlayerGroup audioGroup;

    [SerializeField] Button buttonPlay;
    [SerializeField] List<PowerupSelected> powerupIcons;

    public List<int> powerupSelection;

    public override void InitScreen()
    {
        InitScreenBase();
        UIHelper.AddButton(buttonPlay, PlayPressed);

        powerupSelection = GameVars.bingo.InitPowerupSelection();

        int i=0;
        foreach(var p in powerupIcons)
        {
            p.InitFromController(i, this, powerupSelection);
            i++;
        }

        TNUtils.Shuffle( powerupSelection, 2000 );

        TNAnalytics.LogScreen(this.name);

    }

    public void PlayPressed(GameObject go)
    {
        StartCoroutine(PlayPressedCR());
    }

    /// <summary>
    /// Play is disabled first, so a second press cannot start another run. The loop then checks
    /// once per frame until no icon reports the Picking state.
    /// </summary>
    IEnumerator PlayPressedCR()
    {
        buttonPlay.interactable = false;

        while(true)
        {
            bool pickingAnyPowerups = false;
            foreach (var powerupIcon in powerupIcons)
            {
                if (powerupIcon.state == PowerupSelected.State.Picking)
                {
                    pickingAnyPowerups = true;
                }
            }
            if (!pickingAnyPowerups)
                break;

            yield return null;
        }

        // One further frame passes after picking ends, before the save.
        yield return null;

        SaveData.LocalSaveAll();

        GameVars.hasComeFromUI = true;
        // A new list is built on each press. Icons whose pickedPowerup is -1 are skipped, so with
        // three icons and one pick the list holds one entry.
        GameVars.bingo.levelPowerups = new List<int>();

        foreach (var powerupIcon in powerupIcons)
        {
            if (powerupIcon.pickedPowerup != -1)
            {
                GameVars.bingo.levelPowerups.Add(powerupIcon.pickedPowerup);
            }
        }

        GlobalUIController.StartScreen(screenName: "pop_scene_game_traditional", delay: 0.3f, useTransition: true);
    }
}
