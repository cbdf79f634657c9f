/*
 * Runs a timed betting round on top of BetRegionGameLogic. Each frame, Update checks the network,
 * handles the C (clear) and D (double) keys, advances the round clock and, while toolStatus is
 * set, moves the tooltip to the mouse. The clock is the shared stopwatch's whole seconds plus the
 * offset in timervalue. UpdateTimerValue zeroes both once they reach GameTimer. UpdateTimer passes
 * each value to TimerScript, closes betting and sends the bet at the red zone, and reopens betting
 * with a prompt below it.
 */
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

public class BetRegionGameLogicTimer : BetRegionGameLogic
{
    public TimerScript timer;

    /// <summary>
    /// A value of -1 marks the game as untimed through IsTimerGame, so UpdateTimer does nothing.
    /// </summary>
    protected int gametime = -1;
    protected int effectstime = 0;
    /// <summary>
    /// Seconds added to the stopwatch reading to form TotalElapsedTime. Starting at -1 gives a
    /// total of -1 at stopwatch zero, which falls in neither branch of UpdateTimer.
    /// </summary>
    protected int timervalue = -1;

    public int RedZoneOffset = 5;
    public int YellowZoneOffset = 5;

    /// <summary>
    /// Elapsed-second thresholds. Reaching redzonetime closes betting in UpdateTimer.
    /// </summary>
    protected int redzonetime = 25;
    protected int yellowzonetime = 20;

    protected override bool IsTimerGame { get { return gametime != -1; } }

    int totalTimeElapsed = 0;
  public int   GameTime
   {
       get { return gametime; }
    }
    public int GameTimer
    {
        get { return gametime + effectstime; }
    }


    public int ElapsedSeconds
    {
        // Integer division truncates, so 2999 ms reads as 2 seconds.
        get { return (int)(NetworkManager.st.ElapsedMilliseconds / 1000); }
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
    /// The argument is ignored. The offset shifts by GameTime minus TotalElapsedTime so the total
    /// lands exactly on GameTime. With GameTime 30, 12 stopwatch seconds and an offset of 5, the
    /// total is 17, diff is 13, the offset becomes 18 and the total reads 30.
    /// </summary>
    public void SetCorrectTimer(int timer)
    {
        int diff = GameTime - TotalElapsedTime;
        timervalue += diff;
    }
    /// <summary>
    /// Set only while UpdateTimerValue runs; UpdateTimer returns early when it finds it set.
    /// </summary>
    bool waitflag = false;
    public int UpdateTimerValue(int timeElapsed)
    {
        waitflag = true;
        // GameTimer includes effectstime, so the round lasts past GameTime. With GameTime 30 and
        // effects 5, a combined 35 zeroes the offset and calls ResetStopwatch on the network
        // manager. The return value then reads the stopwatch again.
        if (timeElapsed + timervalue >= GameTimer)
        {
            timervalue = 0;
            networkManager.ResetStopwatch();
        }
        waitflag = false;
        return TotalElapsedTime;
    }
    
    private void Update()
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

        if (toolStatus)
        {
            Vector3 pos;
            Vector2 screenPoint = Input.mousePosition;
            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, screenPoint, parentCanvas.worldCamera, out localPoint);
            pos = parentCanvas.transform.TransformPoint(localPoint);
            tooltip.transform.position = pos;
        }
    }

    bool bScreenRefreshing = false;
    private void UpdateTimer()
    {
        if(bScreenRefreshing)
            {
            return;
        }
        if (!IsTimerGame || waitflag) return;

        totalTimeElapsed = UpdateTimerValue(ElapsedSeconds);
        timer.UpdateClockTime(totalTimeElapsed);

        // canAcceptBet makes this close-out run once per round: windows are hidden, buttons
        // disabled and the win display given -1.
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
                SetWinningAmount(-1);
                // A bet is sent only if the round is still before GameTime. Entering the red zone
                // later, during the effects time, just closes betting.
                if (totalTimeElapsed < GameTime)
                {
                    ResetResult();
                    // A pending rebet is cancelled and its old bets and labels cleared before the
                    // current bets are sent.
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
        else if (totalTimeElapsed >= 0)
        {
            if (!canAcceptBet)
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
                else if (this.BetAmount == 0)
                    ShowAlert("Please select a Chip before placing bets!", false);
                else
                    ShowAlert("Please Place The Bet", false);
            }
        }
    }

    protected override bool CheckRebet()
    {
        // A rebet is dropped, with its bets and results cleared, when the previous bets total more
        // than the balance.
        if (IsRebet && PrevBetsPlaced > GetBalance())
        {
            ClearPreviousBets();
            ResetResult();
            ResetHandDetailsLabels();
            IsRebet = false;
        }
        return this.IsRebet;
    }

    private void SendBet()
    {
        if (IsRefreshChips)
        {
            AddRefreshAmount();
        }

        IsGameInProgress = true;
        // The flag passed is true when nothing has been bet this round.
        SendBetDetails(totalBetPlaced <= 0);
    }
}
