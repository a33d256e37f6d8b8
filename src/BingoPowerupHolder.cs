/*
 * Runs a powerup dial for a bingo level: balls are counted off in groups of seven, and each group
 * maps to the next entry in the level's powerup list. Every call reads ball counts and state from
 * the LevelController_Bingo singleton, so results depend only on how many balls have been released
 * so far. AdvanceTime fades one ring segment per ball and resets the ring at the start of each
 * group. Once all powerup groups are used up, it shows a plain remaining-ball counter instead.
 * UpdateFromController hides everything during init and shows a skippable countdown at end of
 * level.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[ExecuteInEditMode]
public sealed class BingoPowerupHolder : MonoBehaviour
{
    [SerializeField] GameObject ballsAreaGO;
    [SerializeField] GameObject powerupsAreaGO;
    [SerializeField] GameObject levelOverAreaGO;
    [SerializeField] TextMeshPro levelOverText;
    [SerializeField] TextMeshPro numBallsRemainingText;
    [SerializeField] PowerupHolderSegment[] segmentSprites;
    [SerializeField] SpriteRenderer powerupSprite;

    public float segsRadius;
    public float angOffset;
    public float scale;
    public float angAddBodge;
    
    /// <summary>
    /// Balls per powerup group. It also matches the ring segments, since AdvanceTime indexes
    /// segmentSprites by released % 7 (0 to 6).
    /// </summary>
    int numPerPowerup = 7;

    void AlignSegs()
    {
        float ang = 0.0f;
        float angAdd = 51.42857f;

        for (int i = 0; i < 7; i++)
        {
            var seg = segmentSprites[i] as Component;

            float x = Mathf.Cos(Mathf.Deg2Rad * (ang+angOffset)) * segsRadius;
            float y = Mathf.Sin(Mathf.Deg2Rad * (ang+angOffset)) * segsRadius;
            var p = new Vector3(x, y, 0.0f);
            seg.transform.localPosition = p;

            ang += angAdd + angAddBodge;

            var t = seg.transform;
            t.rotation = Quaternion.Euler(0, 0, ang);
            t.localScale = new Vector3(scale, scale, 1.0f);
        }

    }

    /// <summary>
    /// Only resets the ring segments; visibility of the areas is left to UpdateFromController and
    /// AdvanceTime.
    /// </summary>
    public void InitFromController()
    {
        InitSegments();
    }

    public void UpdateFromController()
    {
        var level = LevelController_Bingo.Inst();

        // Any state other than Init and EndOfLevel falls through untouched, leaving whatever areas
        // AdvanceTime last enabled.
        if (level.state == LevelController_Bingo.State.Init)
        {
            ballsAreaGO.SetActive(false);
            powerupsAreaGO.SetActive(false);
            levelOverAreaGO.SetActive(false);
            return;
        }
        
        if (level.state == LevelController_Bingo.State.EndOfLevel)
        {
            ballsAreaGO.SetActive(false);
            powerupsAreaGO.SetActive(false);
            levelOverAreaGO.SetActive(true);

            // The cast truncates, so 3.9 seconds left shows as "Game Over in 3s".
            int timer = (int)level.levelEndTimer;
            levelOverText.text = $"Game Over in {timer}s";
            return;
        }
    }

    public bool ShouldReleasePowerup(out int powerupIndex)
    {
        var level = LevelController_Bingo.Inst();

        // Example: started with 30 and 17 remain gives 13 released, so remainder 6 and
        // powerupIndex 1.
        int ballsAlreadyReleased = level.numBallsStartedWith - level.numBallsRemaining;
        int remainder = ballsAlreadyReleased % numPerPowerup; 

        powerupIndex = ballsAlreadyReleased / numPerPowerup;
        // Past the last group there is no powerup to release, so the out index is left pointing
        // beyond the list and false is returned.
        if (powerupIndex >= GameVars.bingo.levelPowerups.Count)
        {
            return false;
        }

        // True only on the last ball of a group. For example, 6, 13 and 20 released give true,
        // while 7 and 14 give false.
        if (remainder == numPerPowerup-1)
        {
            return true;
        }
        return false;
    }

    public void OnMouseDown()
    {
        var level = LevelController_Bingo.Inst();
        // A tap during end of level finishes the round at once (goal state 1).
        if (level.state == LevelController_Bingo.State.EndOfLevel)
        {
            level.SetGoalState(1);
        }
    }

    public void AdvanceTime()
    {
        var level = LevelController_Bingo.Inst();
        // The end-of-level countdown set by UpdateFromController owns the display, so the dial is
        // left as it is.
        if (level.state == LevelController_Bingo.State.EndOfLevel)
        {
            return;
        }

        int ballsAlreadyReleased = level.numBallsStartedWith - level.numBallsRemaining;

        int numPowerups = GameVars.bingo.levelPowerups.Count;
        int numPowerupBalls = numPerPowerup * numPowerups;

        // Example: 3 powerups make 21 powerup balls. From the 21st ball released onward, the
        // counter replaces the dial.
        if (ballsAlreadyReleased >= numPowerupBalls)
        {
            ballsAreaGO.SetActive(true);
            powerupsAreaGO.SetActive(false);
            levelOverAreaGO.SetActive(false);

            // Shows one less than numBallsRemaining, so a remaining count of 10 is displayed as 9.
            int numBallsRealRemaining = level.numBallsRemaining - 1;
            numBallsRemainingText.text = $"{numBallsRealRemaining}";
        }
        else
        {
            ballsAreaGO.SetActive(false);
            powerupsAreaGO.SetActive(true);
            levelOverAreaGO.SetActive(false);

            int remainder = ballsAlreadyReleased % numPerPowerup;
            int powerupIndex = ballsAlreadyReleased / numPerPowerup;

            // The first ball of each group (0, 7, 14, ...) restores every segment before the first
            // one starts fading.
            if (remainder == 0)
            {
                InitSegments();
            }

            // Example: 9 released gives remainder 2 and powerupIndex 1, so segment 2 fades while
            // powerup 1's board sprite is shown.
            segmentSprites[remainder].StartFade();

            var psid = GameVars.bingo.levelPowerups[powerupIndex];
            var po = GlobalDatabase.GetAsset().powerupDatabase.GetItem(psid);

            powerupSprite.sprite = po.GetGameBoardSprite();
        }
    }

    /// <summary>
    /// Passes each segment its array position, so segment i learns it is i.
    /// </summary>
    void InitSegments()
    {
        int segIndex = 0;
        foreach (var s in segmentSprites)
        {
            s.InitFromController(segIndex);
            segIndex++;
        }
    }
}
