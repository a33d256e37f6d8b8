/*
 * Runs the wheel of fortune screen. A small state machine in Update moves the angle each frame:
 * state 0 idles at the pre-start speed, 1 spins at start speed for a partly random time, and 2
 * slows down. State 3 holds once speed falls below the minimum, and at that point the landed
 * segment's reward is granted and saved. After the first spin the player may watch a reward ad for
 * a second spin or quit, and after the second spin only quit remains. Opening the screen also
 * records today's UTC day as the last daily bingo number day.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_WheelOfFortune : UI_Screen_Base, ISuccessOrFailHandler
{
    /// <summary>
    /// Values index typeSprites by their integer, so sprites must be in the order Cash, Treasure,
    /// Bingo.
    /// </summary>
    enum RewardType
    {
        Cash,
        Treasure,
        Bingo
    }

    [SerializeField] AudioPlayerGroup audioGroup;

    [SerializeField] private Button buttonSpin;
    [SerializeField] GameObject wheelGO;
    [SerializeField] GameObject popupGO;
    [SerializeField] TMPro.TextMeshProUGUI popupAmtText;
    [SerializeField] TMPro.TextMeshProUGUI popupTitleText;
    [SerializeField] GameObject popupWinInfoGO;
    [SerializeField] Image popupImage;
    [SerializeField] private Button buttonVideo;
    [SerializeField] private Button buttonQuit;
    [SerializeField] float preStartVel;
    [SerializeField] float startVel;
    [SerializeField] float spinTime;
    [SerializeField] float spinRandomTime;

    [SerializeField] float decel;
    [SerializeField] float minVel;

    [SerializeField] TMPro.TextMeshProUGUI[] segTexts;
    [SerializeField] Image[] segImages;
    [SerializeField] Image[] segBackImages;
    [SerializeField] Sprite[] typeSprites;

    /// <summary>
    /// InitWheel reads entries 0 to 11 of these lists and of the segment arrays, so each needs at
    /// least 12 entries.
    /// </summary>
    [SerializeField] List<RewardType> segRewards;
    [SerializeField] List<int> segRewardAmts;
    [SerializeField] List<Color> segColors;

    List<int> segValues;

    float angle;
    float vel;
    int currentSegment;
    int currentSegmentValue;
    RewardType currentSegmentType;

    /// <summary>
    /// 0 is idle, 1 is the timed full-speed spin, 2 is slowing down, and 3 is stopped.
    /// </summary>
    int state;
    float timer;
    int maxBetLevel;

    /// <summary>
    /// This is static so another screen can set the destination before opening this one; quest
    /// selection sets it to level select. Quit goes to this screen.
    /// </summary>
    public static string nextScreenName = "UI_Powerups";

    /// <summary>
    /// Counts spins in this visit. WheelStopped checks for 1 and 2 to decide which buttons remain.
    /// </summary>
    int numSpinsDone;

    public override void InitScreen()
    {
        InitScreenBase();

        InitWheel();

        UIHelper.AddButton(buttonSpin, () => SpinPressed(), true);
        UIHelper.AddButton(buttonVideo, () => VideoPressed(), true);
        UIHelper.AddButton(buttonQuit, () => QuitPressed(), true);

        popupWinInfoGO.SetActive(false);

        buttonSpin.gameObject.SetActive(true);
        buttonVideo.gameObject.SetActive(false);
        buttonQuit.gameObject.SetActive(false);

        Reset();
        Refresh();

        numSpinsDone = 0;

        TNAnalytics.LogScreen(this.name);

        int utcDayIndex = GameVars.bingo.GetUTCDayIndex();
        GameVars.bingo.saveState.dailyBingoNumberLastDay = utcDayIndex;
    }

    void InitWheel()
    {
        segValues = new List<int>();
        for (int i = 0; i < 12; i++)
        {
            int value = segRewardAmts[i];
            segValues.Add(value);

            segBackImages[i].color = segColors[i];
            segTexts[i].text = segValues[i].ToString();
            segImages[i].sprite = typeSprites[(int)segRewards[i]];

            segImages[i].enabled = true;
        }
    }

    void Refresh()
    {
    }

    void Reset()
    {
        vel = preStartVel;
        state = 0;
        popupGO.SetActive(false);
        SetSpinActive(true);
    }

    void Update()
    {
        // Holding Z, X, C or V adds 10, 20, 40 or 80 degrees per second in any state. R resets the
        // wheel only when SKUHelper.IsFinal is false.
        if (Input.GetKey(KeyCode.Z))
        {
            angle += 10 * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.X))
        {
            angle += 20 * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.C))
        {
            angle += 40 * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.V))
        {
            angle += 80 * Time.deltaTime;
        }
        if (!SKUHelper.IsFinal() && Input.GetKey(KeyCode.R))
        {
            SetSpinActive(true);
            Reset();
        }

        // The segment is saved before moving, so a tick plays whenever a spinning wheel crosses
        // into a new segment.
        int lastSegment = currentSegment;
        if (state == 0)
        {
            angle += vel * Time.deltaTime;
        }
        else if (state == 1)
        {
            angle += vel * Time.deltaTime;
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                state = 2;
            }
        }
        else if (state == 2)
        {
            angle += vel * Time.deltaTime;
            // Speed drops in a straight line. For example, from 720 at a deceleration of 360 it
            // takes about two seconds to fall near a small minVel.
            vel -= decel * Time.deltaTime;
            if (vel < minVel)
            {
                vel = 0;
                state = 3;

                // The segment is calculated at once so the reward matches the resting angle.
                CalculateSegment();
                WheelStopped();
            }
        }
        wheelGO.transform.localRotation = Quaternion.Euler(0, 0, angle);

        CalculateSegment();
        // No ticks sound while idle.
        if(state != 0)
        {
            if (lastSegment != currentSegment)
            {
                audioGroup.Play("SpinTick");
            }
        }
    }

    void WheelStopped()
    {
        popupGO.SetActive(true);
        popupAmtText.text = "x" + currentSegmentValue;
        popupImage.sprite = typeSprites[(int)currentSegmentType];
        popupWinInfoGO.SetActive(false);

        popupTitleText.text = LocalizationDatabase.GetAsset().TranslateString("loctxt_congrats", GameVars.GetCurrentLanguage());

        popupWinInfoGO.SetActive(true);

        audioGroup.Play("Win");

        // Cash adds coins and logs the gain, and Treasure adds the value to the owned treasures.
        // Bingo adds to two path counters chosen by the current land: land 0 adds to the base
        // count and path2, and land 1 adds to path3 and path4. Any other land adds nothing.
        if (currentSegmentType == RewardType.Cash)
        {
            GameVars.AddCash(currentSegmentValue);
            TNAnalytics.GainCurrency(TNAnaltyicsCurrency.Coins, "wheel_of_fortune", currentSegmentValue);
        }
        if (currentSegmentType == RewardType.Treasure)
        {
            GameVars.bingo.saveState.numTreasureOwned += currentSegmentValue;
        }
        if (currentSegmentType == RewardType.Bingo)
        {
            if (GameVars.bingo.GetCurrentLand() == 0)
            {
                GameVars.bingo.saveState.numBingos += currentSegmentValue;
                GameVars.bingo.saveState.numBingos_path2 += currentSegmentValue;
            }
            else if (GameVars.bingo.GetCurrentLand() == 1)
            {
                GameVars.bingo.saveState.numBingos_path3 += currentSegmentValue;
                GameVars.bingo.saveState.numBingos_path4 += currentSegmentValue;
            }

        }

        SaveData.LocalSaveAll();

        TNAnalytics.LogEvent("WheelOfFortune", "Earned", currentSegmentValue.ToString());

        Refresh();


        // After the first spin, video and quit are offered. After the second spin only quit
        // remains.
        if (numSpinsDone == 1)
        {
            buttonSpin.gameObject.SetActive(false);
            buttonVideo.gameObject.SetActive(true);
            buttonQuit.gameObject.SetActive(true);
        }
        if (numSpinsDone == 2)
        {
            buttonSpin.gameObject.SetActive(false);
            buttonVideo.gameObject.SetActive(false);
            buttonQuit.gameObject.SetActive(true);
        }
    }

    void SetSpinActive(bool active)
    {
        buttonSpin.gameObject.SetActive(active);
    }

    /// <summary>
    /// Splits the circle into 12 segments of 30 degrees, shifted by half a segment so each one is
    /// centred on a multiple of 30. Angle 40 gives (40+15)%360 = 55, and 55/30 floors to segment 1.
    /// Angle 350 gives 5, so segment 0. The remainder keeps the sign in C#, so negative results are
    /// clamped to 0.
    /// </summary>
    void CalculateSegment()
    {
        float nSegments = 12;
        float segSize = 360 / nSegments;
        float rAngle = segSize * 0.5f;
        float s = Mathf.Floor((angle + rAngle) % 360 / segSize);
        if (s < 0) s = 0;
        if (s > nSegments - 1) s = nSegments - 1;
        currentSegment = (int)s;

        currentSegmentValue = segValues[currentSegment];
        currentSegmentType = segRewards[currentSegment];
    }


    void QuitPressed()
    {
        SaveData.LocalSaveAll();
        GlobalUIController.StartScreen(screenName: nextScreenName, delay: 0.3f, useTransition: true);

    }

    /// <summary>
    /// Does nothing if no reward ad can be shown. Otherwise the video button and popup are hidden,
    /// and the ad's result arrives in SuccessOrFailCallback.
    /// </summary>
    void VideoPressed()
    {
        if (!AdMediator.CanShowRewardAd())
            return;
        buttonVideo.gameObject.SetActive(false);
        popupGO.SetActive(false);

        AdMediator.ShowRewardAd(this);
    }

    public void SpinPressed()
    {
        // SetSpinActive(false) below hides spin again, so all three buttons are hidden while the
        // wheel turns.
        buttonSpin.gameObject.SetActive(true);
        buttonVideo.gameObject.SetActive(false);
        buttonQuit.gameObject.SetActive(false);

        state = 1;
        timer = spinTime;
        // The spin lasts spinTime plus a random amount from 0 to spinRandomTime.
        timer += TNRandom.RandBetweenFloat(0f,spinRandomTime);
        vel = startVel;
        SetSpinActive(false);
        numSpinsDone++;

        audioGroup.Play("SpinStart");
    }

    /// <summary>
    /// On success the spin button returns for another spin. On failure it is destroyed, leaving
    /// quit, which was shown after the first spin.
    /// </summary>
    public void SuccessOrFailCallback(bool success, string info)
    {
        if (success)
        {
            buttonSpin.gameObject.SetActive(true);
            return;
        }

        Destroy(buttonSpin.gameObject);
    }
}
