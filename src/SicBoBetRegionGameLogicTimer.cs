/*
 * Adds a round clock to the Sic Bo betting logic. Each frame, Update checks the network, maps the
 * C and D keys to clearing and doubling the bet, and runs UpdateTimer. UpdateTimer reads the round
 * time as stopwatch seconds plus the offset timervalue and shows it on the clock. It closes
 * betting and sends the bet once the red-zone second is reached, and reopens betting when a new
 * cycle starts below it.
 */
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;

using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SicBoBetRegionGameLogicTimer : SicboBetRegionGameLogic
{
    /// <summary>
    /// -1 marks a game without a clock, which IsTimerGame reports and UpdateTimer uses to do
    /// nothing.
    /// </summary>
    protected int gametime = -1;
    protected int timervalue = -1;

    public SicboTimer timer;

    public int RedZoneOffset = 10;
    public int YellowZoneOffset = 25;

    protected int redzonetime = 50;
    protected int yellowzonetime = 25;

    protected int effectstime = 0;

    int totalTimeElapsed;
    bool waitflag;

    override protected bool IsTimerGame
    {
        get { return gametime != -1; }
    }

    bool bScreenRefreshing;

    public int GameTime
    {
        get { return gametime; }
    }

    public int GameTimer
    {
        get { return gametime + effectstime; }
    }

    public int ElapsedSeconds
    {
        get { return (int)(NetworkManager.st.ElapsedMilliseconds / 1000L); }
    }

    public int TotalElapsedTime
    {
        get { return ElapsedSeconds + timervalue; }
    }

    protected void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Moves timervalue so that TotalElapsedTime equals GameTime. With GameTime 60, 10 stopwatch
    /// seconds and timervalue 5, the difference is 45, so timervalue becomes 50 and the total reads
    /// 60.
    /// </summary>
    public void SetCorrectTimer(int timer)
    {
        int iDiff = GameTime - TotalElapsedTime;
        timervalue += iDiff;
    }

    /// <summary>
    /// Wraps the cycle once the seconds plus the offset reach GameTimer, the round plus
    /// effectstime. With GameTimer 70, offset 0 and 70 seconds elapsed, the offset is zeroed and
    /// the stopwatch reset, so the returned total starts again near 0.
    /// </summary>
    public int UpdateTimerValue(int timeElapsed)
    {
        waitflag = true;
        if (timeElapsed + timervalue >= GameTimer)
        {
            timervalue = 0;
            networkManager.ResetStopwatch();
        }

        waitflag = false;

        return TotalElapsedTime;
    }

    // Update is called once per frame
    void Update()
    {
        CheckNetwork();

        if (Input.GetKeyDown(KeyCode.C))
        {
            ClearBet();
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            DoubleBet();
        }

        UpdateTimer();
    }

    void UpdateTimer()
    {
        if (bScreenRefreshing)
            return;

        if (!IsTimerGame || waitflag) return;

        totalTimeElapsed = UpdateTimerValue(ElapsedSeconds);
        timer.UpdateClockTime(totalTimeElapsed);

        // Clearing canAcceptBet makes this block run once per round, so later frames in the red
        // zone skip it.
        if (totalTimeElapsed >= redzonetime)
        {
            if (canAcceptBet)
            {
                canAcceptBet = false;

                if (isWindowOpened)
                {
                    HideGameRules();
                    HideHistory();
                }

                DisableButtons();

                // A bet is sent only while still inside GameTime; in the effects time after it,
                // nothing is sent.
                if (totalTimeElapsed < GameTime)
                {
                    ResetResult();

                    if (IsRebet)
                    {
                        ResetHandDetailsLabels();
                        ClearPreviousBets();
                        EnableRebetButton(false);
                        IsRebet = false;
                    }

                    SendBet();
                }
            }
        }
        else if ((totalTimeElapsed >= 0) && !canAcceptBet)
        {
            canAcceptBet = true;
            EnableButtons();

            if (IsRefreshChips)
            {
                ShowAlert("Accept Refresh Amount", false);
            }
            else if (IsRebet)
            {
                ShowAlert("Please click on Rebet button", false);
            }
            else if (BetAmount == 0)
            {
                ShowAlert("Please select a Chip before placing bets!", false);
            }
            else
            {
                ShowAlert("Please Place The Bet", false);
            }
        }
    }

    /// <summary>
    /// Drops a pending rebet when the previous round's stakes exceed the current balance.
    /// </summary>
    protected override bool CheckRebet()
    {
        if (IsRebet && (PrevBetsPlaced > GetBalance()))
        {
            ClearPreviousBets();
            ResetResult();
            ResetHandDetailsLabels();
            IsRebet = false;
        }

        return IsRebet;
    }

    void SendBet()
    {
        if (IsRefreshChips)
        {
            AddRefreshAmount();
        }

        IsGameInProgress = true;
        SendBetDetails(totalBetPlaced <= 0);
    }
}
