/*
 * Displays the round countdown for BetRegionGameLogicTimer. UpdateClockTime shows the seconds left
 * as two digits and colours them green, yellow or red using thresholds that SetZoneTime derives
 * from GameTime and the zone offsets. Two switches control it: the overlay's visibility and
 * isTimeEnabledFlag, which gates all updates.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public class TimerScript : MonoBehaviour
{
    public Image overlay;

    public bool isTimeEnabledFlag;

    public Text lblTimeLeft;
    BetRegionGameLogicTimer gamelogic;

    private bool IsTimerEnabled
    {
        get
        {
            return overlay.enabled;
        }
    }

    private bool IsTimerEnabledFlag
    {
        get
        {
            return isTimeEnabledFlag;
        }
    }

    private int redzonetime;
    private int yellowzonetime;

    private void Awake()
    {
        // Requires an object tagged GameController that carries BetRegionGameLogicTimer.
        gamelogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<BetRegionGameLogicTimer>();
    }

    void Start()
	{
	}

    public void UpdateClockTime(int timeElapsed) 
    {
        if (!IsTimerEnabledFlag) return;

        int gameTime = gamelogic.GameTime;
        // With GameTime 30 and 27 seconds elapsed the label reads "03"; from 30 onward it is
        // blank.
        if (gameTime - timeElapsed > 0)
            lblTimeLeft.text = Math.Max(0, gameTime - timeElapsed).ToString("00");
        else
            lblTimeLeft.text = "";

        // Both thresholds are 0 until SetZoneTime runs, so the label stays red until then.
        if (timeElapsed < yellowzonetime)
        {
            lblTimeLeft.color = Color.green;
        }
        else if (timeElapsed < redzonetime)
        {
            lblTimeLeft.color = Color.yellow;
        }
        else
        {
            lblTimeLeft.color = Color.red;
        }
    }

    public void SetZoneTime()
    {
        // With GameTime 30 and offsets of 5, red starts at 25 and yellow at 20; Abs makes a
        // negative offset count the same.
        redzonetime = gamelogic.GameTime - Math.Abs(gamelogic.RedZoneOffset);
        yellowzonetime = redzonetime - Math.Abs(gamelogic.YellowZoneOffset);
    }

    public void SetTimerEnabled(bool enabled)
    {
        if (IsTimerEnabled != enabled)
        {
            // The label's enabled state follows the overlay here and the flag in
            // SetTimerEnabledFlag, so whichever setter runs last decides the label.
            overlay.enabled = enabled;
            lblTimeLeft.enabled = enabled;
        }
    }

    public void SetTimerEnabledFlag(bool enabled)
    {
        if (IsTimerEnabledFlag != enabled)
        {
            isTimeEnabledFlag = enabled;
            lblTimeLeft.enabled = enabled;
        }
    }
}
