/*
 * Runs the client side of a sic bo betting table. Bet regions register by bet type through
 * OnBetRegionCreated, which relies on the collections that Awake creates. Each chip click passes
 * IsAbleToPlaceOrder and IsBetValid, and then AddBet_Private moves money from the local balance
 * into totalBetPlaced and the region. Every add, remove, clear, double or rebet pushes signed
 * per-region amounts onto an undo stack. PlayGame sends the placed bets through NetworkManager as
 * SmartFoxServer data and locks the buttons. Once every result has stopped, CheckOnStopRotation
 * credits winnings and pending refresh chips, keeps the round's bets for Rebet and clears the
 * table, with most display left to virtual hooks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using UnityEngine;
using System.Linq;
using Sfs2X;
using Newtonsoft.Json;

public class SicboBetRegionGameLogic : MonoBehaviour
{
	public const int INFINITE = -1;
	/// <summary>
	/// string.Format with no placeholders returns "F2" unchanged, so this holds the two-decimal
	/// numeric format used for non-whole balances and winnings.
	/// </summary>
	public static string specifier = string.Format("F2", new object[] { });

	/// <summary>
	/// When set, a chip worth more than the balance or the region's remaining room is trimmed down
	/// to fit. When clear, such a bet is rejected outright in IsBetValid.
	/// </summary>
	public bool PlaceBetPartially;
    /// <summary>
    /// When set, a removal takes off at most the selected chip's value. When clear, it takes off
    /// the region's whole stake.
    /// </summary>
    public bool RemoveBetPartially;

    public Transform pfChipPlaced;
    public Vector3 ChipScale;

    public GameHistory History;
    public GameRules GameRules;

    public AudioClip ClickSound;
    public AudioClip SpinSound;
    public AudioClip TryAgainSound;
    public AudioClip WinSound;

	public Transform Chips;

    protected NetworkManager networkManager;
    protected SicboUiView uiView;
	private SicboBetRegionChipScript[] betChips;

    /// <summary>
    /// Regions grouped by BetInfo.betType; within a group BetInfo.betPos parses to an int used as
    /// an index into the payout and limit arrays.
    /// </summary>
    protected Dictionary<int, List<SicBetRegion>> dictBetRegions;
    /// <summary>
    /// Regions that currently hold a stake; a region is added on its first chip and removed once
    /// its total falls to zero or below.
    /// </summary>
    protected List<SicBetRegion> betsPlaced;
    protected double totalBetPlaced;
	/// <summary>
	/// Last finished round's stake per region, filled by ResetBets and replayed by Rebet, then
	/// emptied.
	/// </summary>
	protected Dictionary<SicBetRegion, double> dictPrevBets;
	protected double dBalance;
    protected double RefreshAmt;
    protected string HandId;
    protected string Comments;

    //isGameInProgress is being shared for both regular game and timer game
    protected bool IsGameInProgress;
    /// <summary>
    /// Cleared nowhere in the shown code; while false, IsAbleToPlaceOrder refuses bets and
    /// EnableButtons returns early.
    /// </summary>
    protected bool canAcceptBet;
    /// <summary>
    /// -1 means no timer; Update only lets KeypadEnter start the game when this is something else.
    /// </summary>
    public int TimerValue = -1;
    public bool MultipleChipsOnBetRegion = true;

    protected double MinBetLimit = 2.0f;
    protected double MaxBetLimit = 1000;

    protected List<string> hands;
    protected bool isWindowOpened;
    /// <summary>
    /// When set, PlayGame stops the "HideAlert" coroutine and hides the alert box before sending
    /// bets.
    /// </summary>
    protected bool bMsgDirty;

    /// <summary>
    /// Index into betChips, which Init sorts by value; -1 means no chip is selected and BetAmount
    /// is 0.
    /// </summary>
    private int iChipSelected = -1;
    /// <summary>
    /// Each entry maps regions to signed amounts: positive for stake added, negative for stake
    /// removed. Undo applies an entry in reverse and Redo applies it as recorded.
    /// </summary>
    private Stack<Dictionary<SicBetRegion, double>> undoList, redoList;

    protected virtual bool IsTimerGame
    {
        get
        {
            return false;
        }

    }

    /// <summary>
    /// Value of the selected chip, or 0 when none is chosen; this is the amount a single click
    /// tries to bet or remove.
    /// </summary>
    protected double BetAmount
    {
        get
        {
            if(iChipSelected == -1)
            {
                return 0.0f;
            }
            return betChips[iChipSelected].ChipValue;
        }
    }

    public bool IsTableMaxBetLimitReached
    {
        get
        {
            return totalBetPlaced >= MaxBetLimit;
        }
    }

    protected int[] Results;
    protected double WinningAmount;
    protected bool IsRebet;
    /// <summary>
    /// True while refresh chips have arrived but have not yet been added to the balance.
    /// </summary>
    protected bool IsRefreshChips
    {
        get
        {
            return RefreshAmt > 0;
        }

    }

    /// <summary>
    /// Total of the saved stakes from the previous round, compared against the balance before a
    /// rebet.
    /// </summary>
    protected double PrevBetsPlaced
    {
        get
        {
            return dictPrevBets.Sum(item => item.Value);
        }
    }

    /// <summary>
    /// Creates the collections that OnBetRegionCreated, betting and undo/redo use, so these must
    /// exist before any region registers.
    /// </summary>
    private void Awake()
    {
		try
		{
			dictBetRegions = new Dictionary<int, List<SicBetRegion>>();
			betsPlaced = new List<SicBetRegion>();
			dictPrevBets = new Dictionary<SicBetRegion, double>();

			undoList = new Stack<Dictionary<SicBetRegion, double>>();
			redoList = new Stack<Dictionary<SicBetRegion, double>>();
		}
		catch (Exception)
		{
		}
    }

    /// <summary>
    /// Sets up the table after Awake: full-screen at the current resolution, chip list, hidden
    /// history and rules panels, blank labels, then OnPostInit. Each stage sits in its own try
    /// block, so a failure in one does not stop the later stages.
    /// </summary>
    public void Init()
    {
		try
		{
			Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
		}
		catch (Exception)
		{
		}

		canAcceptBet = true;

		try
		{
			uiView = GetComponent<SicboUiView>();

			betChips = Chips.GetComponentsInChildren<SicboBetRegionChipScript>();
			// Sorting ascending by ChipValue fixes the chip order that iChipSelected indexes into.
			Array.Sort(betChips, (script1, script2) => script1.ChipValue.CompareTo(script2.ChipValue));
		}
		catch (Exception)
		{
		}

		// Closing both panels also clears isWindowOpened and enables the leave-table button.
		ShowHistory(false);
        ShowGameRules(false);

        try
        {
            ResetResult();
            ResetHandDetailsLabels();
            OnPostInit();
        }
        catch (Exception)
        {
		}

    }

    /// <summary>
    /// Starts with every betting button disabled; AddBet_Private turns Play, Clear and Double on
    /// once the first stake lands.
    /// </summary>
    protected virtual void OnPostInit()
    {
        EnableRebetButton(false);
        EnablePlayButton(false);
        EnableClearButton(false);
        EnableDoubleButton(false);
        EnableUndoButton(false);
        EnableRedoButton(false);
        EnableRefreshButton(false);
    }

    protected virtual void ResetResult()
    {

    }

    /// <summary>
    /// -1 is passed for the total bet and winning amount to mark an empty hand to the label hooks.
    /// </summary>
    protected virtual void ResetHandDetailsLabels()
    {
        SetHandId("");
        SetTotalBetLabel(-1);
        SetWinningAmount(-1);
    }

    /// <summary>
    /// Creates the list for a bet type the first time a region of that type appears, then appends
    /// the region.
    /// </summary>
    public void OnBetRegionCreated(SicBetRegion region)
    {
        List<SicBetRegion> list;
        if (!dictBetRegions.TryGetValue(region.BetInfo.betType, out list))
        {
            list = new List<SicBetRegion>();
            dictBetRegions.Add(region.BetInfo.betType, list);
        }

        list.Add(region);
    }

    /// <summary>
    /// Adjusts the local balance and shows it without decimals when whole. For example, 150 shows
    /// as "150" and 12.5 shows as "12.50".
    /// </summary>
    protected void SetBalance(double amt, bool bAdd)
    {
        if (bAdd)
            dBalance += amt;
        else
            dBalance -= amt;

		SetBalanceText(string.Format(dBalance % 1 == 0 ? dBalance.ToString() : dBalance.ToString(specifier)));
    }

    protected double GetBalance()
    {
        return dBalance;
    }

    protected virtual void SetBalanceText(string text)
    {

    }

    /// <summary>
    /// Keyboard shortcuts: C clears the bets, D doubles them, and Return starts the round.
    /// KeypadEnter also starts it, but only in a timed game.
    /// </summary>
    private void Update()
    {
        Debug.Log("winAmount :" + WinningAmount.ToString());
        if (Input.GetKeyDown(KeyCode.C))
        {
            ClearBet();
        }
        else if(Input.GetKeyDown(KeyCode.D))
        {
            DoubleBet();
        }
        else if(Input.GetKeyDown(KeyCode.Return)
            || (Input.GetKeyDown(KeyCode.KeypadEnter) && TimerValue != -1))
        {
            PlayGame();
        }

    }

    protected virtual void CheckNetwork()
    {
        
    }

    protected virtual void OnGameMoveResponse(BaseEvent evt)
    {

    }

    /// <summary>
    /// Blinking starts only when this is the first pending refresh amount and no round is running.
    /// Further amounts just accumulate until the player accepts them.
    /// </summary>
    protected void OnReceivedRefreshChips(double realchips, double refreshamt)
    {
        if (RefreshAmt == 0 && !IsGameInProgress)
        {
            StartBlinkRefresh();
        }

        RefreshAmt += refreshamt;
    }

    protected virtual void RefreshButtonClicked()
    {
        if (!isWindowOpened)
        {
            AddRefreshAmount();
        }
    }

    /// <summary>
    /// Credits all pending refresh chips at once, zeroes the pending amount and stops the blinking
    /// button.
    /// </summary>
    protected void AddRefreshAmount()
    {
        SetBalance(RefreshAmt, true);
        RefreshAmt = 0;
        StopBlinkRefresh();
    }

    protected void StartBlinkRefresh()
    {
        EnableRefreshButton(true);
        // Starting the coroutine by name is what lets StopBlinkRefresh stop it with the same
        // string.
        StartCoroutine("BlinkRefresh");
    }

    protected void StopBlinkRefresh()
    {
        StopCoroutine("BlinkRefresh");
        EnableRefreshButton(false);
    }

    /// <summary>
    /// Alternates the refresh button between two sprites every 0.4 s until it is stopped by name.
    /// </summary>
    IEnumerator BlinkRefresh()
    {
        while (true)
        {
            SetRefreshSprite(GetComponent<SpriteAtlas>().GetSpriteOfName("Refresh_Green"));
            yield return new WaitForSeconds(0.4f);

            SetRefreshSprite(GetComponent<SpriteAtlas>().GetSpriteOfName("Refresh_Red"));
            yield return new WaitForSeconds(0.4f);
        }
    }

    protected void SetPayoutDetails(int bettype, double payout)
    {
        foreach(var region in dictBetRegions[bettype])
        {
            region.SetPayoutDetail(payout);
        }
    }

    /// <summary>
    /// Each region of the type takes its own payout, chosen by its parsed betPos. For example, a
    /// region with betPos "3" gets payouts[3].
    /// </summary>
    protected void SetPayoutDetails(int bettype, double[] payouts)
    {
        foreach (var region in dictBetRegions[bettype])
        {
            region.SetPayoutDetail(payouts[int.Parse(region.BetInfo.betPos)]);
        }
    }

    protected void SetBetDetails(int bettype, double minlimit, double maxlimit)
    {
        foreach (var region in dictBetRegions[bettype])
        {
            region.SetBetDetail(minlimit, maxlimit);
        }
    }

    protected void SetBetDetails(int bettype, double[] minlimits, double[] maxlimits)
    {
        foreach (var region in dictBetRegions[bettype])
        {
            region.SetBetDetail(minlimits[int.Parse(region.BetInfo.betPos)], maxlimits[int.Parse(region.BetInfo.betPos)]);
        }
    }

    /// <summary>
    /// Finds the region of a type whose betPos parses to the given integer; Find returns null if
    /// none matches.
    /// </summary>
    protected SicBetRegion GetBetRegion(int bettype, int betpos)
    {
        return dictBetRegions[bettype].Find(item => betpos.Equals(int.Parse(item.BetInfo.betPos)));
    }

    /// <summary>
    /// Gate shared by placing, removing, clearing, doubling and playing. The checks run in a fixed
    /// order: round running, refresh pending, betting closed, rebet pending, no chip selected. Only
    /// the first failure is shown as an alert.
    /// </summary>
    public bool IsAbleToPlaceOrder()
    {
        if (IsGameInProgress)
        {
            ShowAlert("Please wait");
            return false;
        }

        if (IsRefreshChips && IsRefreshButtonEnabled())
        {
            ShowAlert("Accept Refresh Amount");
            return false;
        }

        if (!canAcceptBet)
        {
            ShowAlert("No more play Please");
            return false;
        }

        if (IsRebet)
        {
            ShowAlert("Please click on Rebet button");
            return false;
        }

        if (iChipSelected == -1)
        {
            ShowAlert("Please select a chip before placing bets!");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks the selected chip against the region minimum, the balance, the table maximum and the
    /// region maximum. In partial mode only exhausted limits fail, because PlaceBet trims the
    /// amount afterwards.
    /// </summary>
    public virtual bool IsBetValid(SicBetRegion bet)
    {
        if(bet.BetInfo.minRegionLimit > BetAmount)
        {
            ShowAlert("The minimum allowed bet for " + bet.BetInfo.betName + " is "+ bet.BetInfo.minRegionLimit +".");
            return false;
        }

        if (PlaceBetPartially)
        {
            if(GetBalance() <= 0)
            {
                ShowAlert("Insufficient Balance To Place Bet!");
                return false;
            }

            if(IsTableMaxBetLimitReached)
            {
                ShowAlert("The maximum allowed bet is " + MaxBetLimit+ ".");
                return false;
            }

            if(bet.BetInfo.IsBetRegionMaxLimitReached)
            {
                ShowAlert("The maximum allowed bet for " + bet.BetInfo.betName + " is " + bet.BetInfo.maxRegionLimit + ".");
                return false;
            }
        }
        else
        {
            if (BetAmount > GetBalance())
            {
                ShowAlert("Insufficient Balance To Place Bet!");
                return false;
            }

            if(BetAmount + totalBetPlaced > MaxBetLimit)
            {
                ShowAlert("The maximum allowed bet is " + MaxBetLimit + ".");
                return false;
            }

            // Example: with a region max of 50, 40 already on it and a chip of 25, 25 + 40 > 50,
            // so the bet is refused.
            if (BetAmount + bet.BetInfo.totalBetPlaced > bet.BetInfo.maxRegionLimit)
            {
                ShowAlert("The maximum allowed bet for " + bet.BetInfo.betName + " is " + bet.BetInfo.maxRegionLimit + ".");
                return false;
            }
        }
        return true;
    }

    protected virtual bool CheckMaxBetForStraightBets(SicBetRegion bet, out double straightMAX)
    {
        straightMAX = 0;
        return false;
    }

    protected virtual void UpdateStraightBets(SicBetRegion bet, double betamt)
    {

    }

    /// <summary>
    /// Checks for a selected chip and a valid bet, optionally trims the amount, then books the
    /// stake and records it as one undoable addition.
    /// </summary>
    public void PlaceBet(SicBetRegion bet)
    {
        if (!IsAbleToPlaceOrder())
        {
            return;
        }

        if (!IsBetValid(bet))
        {
            return;
        }

        double betamt = BetAmount;

        // Example: chip 100, balance 60, region max 50, region total 20. The amount becomes 60,
        // then 50 - 20 = 30, and only then is the table maximum checked.
        if (PlaceBetPartially)
        {
            if(betamt > GetBalance())
            {
                betamt = GetBalance();
            }

            if(betamt + bet.BetInfo.totalBetPlaced > bet.BetInfo.maxRegionLimit)
            {
                betamt = bet.BetInfo.maxRegionLimit - bet.BetInfo.totalBetPlaced;
            }

            // A trim can leave nothing to bet when the region is already full, so the click is
            // ignored silently.
            if(betamt <= 0)
            {
                return;
            }

            if(betamt + totalBetPlaced > MaxBetLimit)
            {
                ShowAlert("The maximum allowed bet is " + MaxBetLimit + ".");
                return;
            }
        }

        PlayAudio(ClickSound, false);

        AddBet_Private(bet, betamt);

        UpdateUndoList(bet, betamt, true);
    }

    /// <summary>
    /// Shared by normal bets, rebet, double, undo and redo. It does not touch the undo stacks
    /// itself, so undo and redo can replay entries without re-recording them.
    /// </summary>
    private void AddBet_Private(SicBetRegion bet, double betamt)
    {
        // Captured before adding, so the Play, Clear and Double buttons turn on only on the move
        // from an empty table to a staked one.
        var isFirstBet = totalBetPlaced <= 0;

        totalBetPlaced += betamt;
        SetTotalBetLabel(totalBetPlaced);

        SetBalance(betamt, false);

        if (!betsPlaced.Contains(bet))
        {
            betsPlaced.Add(bet);
        }

        bet.OnBetAdded(betamt);

        if(isFirstBet)
        {
            EnablePlayButton(true);
            EnableClearButton(true);
            EnableDoubleButton(true);
        }
    }

    /// <summary>
    /// During a rebet-pending state the label and balance are left alone. This way the end-of-round
    /// clear does not refund stakes that were already settled.
    /// </summary>
    private void RemoveBet_Private(SicBetRegion bet, double betamt)
    {
        totalBetPlaced -= betamt;

        if(!IsRebet)
        {
            SetTotalBetLabel(totalBetPlaced);
            SetBalance(betamt, true);
        }

        bet.OnBetRemoved(betamt);

        // The region leaves betsPlaced once its own total is no longer positive, so later clears
        // and sends skip it.
        if(bet.BetInfo.totalBetPlaced <= 0)
        {
            betsPlaced.Remove(bet);
        }

        if(totalBetPlaced <= 0)
        {
            EnablePlayButton(false);
            EnableClearButton(false);
            EnableDoubleButton(false);
        }
    }

    /// <summary>
    /// Regions without a stake are ignored before any alert can appear. Otherwise the whole stake,
    /// or at most one chip's worth in partial mode, comes off and is recorded as a negative undo
    /// entry.
    /// </summary>
    public virtual void RemoveBet(SicBetRegion bet)
    {
        if (bet.BetInfo.totalBetPlaced <= 0)
            return;

        if (!IsAbleToPlaceOrder())
        {
            return;
        }

        double betamt = BetAmount;

        if (!RemoveBetPartially)
        {
            betamt = bet.BetInfo.totalBetPlaced;
        }
        else
        {
            // Example: chip 25 on a region holding 10 removes 10.
            betamt = System.Math.Min(betamt, bet.BetInfo.totalBetPlaced);
        }

        RemoveBet_Private(bet, betamt);

        UpdateUndoList(bet, betamt, false);
    }

    public virtual void OnButtonClicked(string strElement)
    {

    }

    public SicboBetRegionChipScript[] GetChips()
	{
		return betChips;
    }

    /// <summary>
    /// The previously selected chip gets IsEnabled set back to true and the newly selected one is
    /// set false. This method therefore leaves only the current chip in the false state.
    /// </summary>
    public virtual void SelectChip(double chipvalue)
    {
        if (iChipSelected != -1)
        {
            betChips[iChipSelected].IsEnabled = true;
        }

        iChipSelected = Array.FindIndex(betChips, x => x.ChipValue.Equals(chipvalue));
        betChips[iChipSelected].IsEnabled = false;
    }

    protected virtual void LeaveRoom()
    {
        networkManager.LeaveRoom();
    }

    /// <summary>
    /// Requires the usual gate and a table total of at least MinBetLimit. It then marks the round
    /// as running, hides any pending alert, sends the bets and disables the betting buttons.
    /// </summary>
    protected virtual void PlayGame()
    {
        if (!IsAbleToPlaceOrder())
        {
            return;
        }

        if(totalBetPlaced < MinBetLimit)
        {
            ShowAlert("The Minimum allowed bet is "+MinBetLimit+". Place more bets.");
            return;
        }

        IsGameInProgress = true;

		if (bMsgDirty)
		{
			StopCoroutine("HideAlert");
			HideAlertBox();
		}

		SendBetDetails();
        DisableButtons();
    }

    /// <summary>
    /// Counts stop notifications; the round is finished only once one has arrived for every entry
    /// in Results.
    /// </summary>
    int nStopped = 0;
    public void CheckOnStopRotation()
    {
        nStopped++;
        // Example: with three results, the first two calls return early and the third falls
        // through, resetting the counter to 0.
        if (Results.Length > nStopped)
        {
            return;
        }

        StopAudio();
        nStopped = 0;

        // A HandId of "0" is the reset value from ResetHand. In that case dashes are shown and
        // history is not updated.
        if (!HandId.Equals("0"))
        {
            SetHandId(HandId);
            UpdateHistory();
        }
        else
        {
            SetHandId("-----");
        }

        ShowResult();

        SetWinningAmount(WinningAmount);

        // On a win IsGameInProgress stays set, so the button re-enable at the end is skipped. On a
        // loss it is cleared here.
        if (WinningAmount > 0)
        {
            ShowWinningScreen(string.Format(WinningAmount % 1 == 0 ? WinningAmount.ToString() : WinningAmount.ToString(specifier)));
            PlayAudio(WinSound, false);
        }
        else
        {
            IsGameInProgress = false;

            if (totalBetPlaced > 0)
            {
                PlayAudio(TryAgainSound, false);
            }

        }

        // Winnings and any pending refresh chips are credited together in a single balance update.
        double amount = WinningAmount;
        if (IsRefreshChips)
        {
            amount += RefreshAmt;
            RefreshAmt = 0;
        }

        if (amount > 0)
        {
            SetBalance(amount, true);
        }

        // Setting IsRebet before ResetBets matters: it makes RemoveBet_Private skip the refund
        // while the table is cleared, and it blocks new bets until Rebet runs.
        if (totalBetPlaced > 0)
        {
            IsRebet = true;
        }

        ResetBets(true);
        ResetHand();

        if (!IsGameInProgress && !IsTimerGame)
        {
            EnableButtons();
        }
    }

    protected void ClearPreviousBets()
    {
        dictPrevBets.Clear();
    }

    protected virtual void ShowResult()
    {

    }

    /// <summary>
    /// Returns the hand to the "no hand" state that CheckOnStopRotation tests for next time.
    /// </summary>
    private void ResetHand()
    {
        HandId = "0";
        WinningAmount = 0;
    }

    /// <summary>
    /// At the end of a round it copies each region's stake into dictPrevBets, clears the table and
    /// then empties both undo and redo. This also discards the entry that ClearAllBetsOnTable just
    /// pushed.
    /// </summary>
    private void ResetBets(bool bEndLastRound)
    {
        if (bEndLastRound)
        {
            foreach (var bet in betsPlaced)
            {
                dictPrevBets.Add(bet, bet.BetInfo.totalBetPlaced);
            }

            ClearAllBetsOnTable();

            ClearUndo();
            ClearRedo();
        }
    }

    /// <summary>
    /// Restarts refresh blinking if chips are pending. It then shows nothing else if betting is
    /// closed or a panel is open. Undo and redo come back only when their stacks have entries, and
    /// Rebet takes priority over Play, Clear and Double.
    /// </summary>
    protected void EnableButtons()
    {
        if (IsRefreshChips && !IsGameInProgress)
        {
            StartBlinkRefresh();
        }

        if(!canAcceptBet)
        {
            return;
        }

        if(isWindowOpened)
        {
            return;
        }

        EnableHistoryButton(true);
        EnableGameRulesButton(true);
        
        if(undoList.Count > 0)
        {
            EnableUndoButton(true);
        }

        if (redoList.Count > 0)
        {
            EnableRedoButton(true);
        }

        if (CheckRebet())
        {
            EnableRebetButton(true);
        }
        else if(totalBetPlaced > 0)
        {
            EnablePlayButton(true);
            EnableClearButton(true);
            EnableDoubleButton(true);
        }
    }

    /// <summary>
    /// Turns off every betting and panel button while a round is in flight; Rebet is touched only
    /// when it may have been on.
    /// </summary>
    protected void DisableButtons()
    {
        if (IsRebet)
        {
            EnableRebetButton(false);
        }

        EnableHistoryButton(false);
        EnableGameRulesButton(false);
        EnablePlayButton(false);
        EnableClearButton(false);
        EnableDoubleButton(false);
        EnableUndoButton(false);
        EnableRedoButton(false);
    }

    protected virtual bool CheckRebet()
    {
        return IsRebet;
    }

    /// <summary>
    /// Replays last round's stakes in one undo entry if the balance covers their sum. Whether or
    /// not they were replayed, the saved stakes are dropped and the rebet lock is lifted.
    /// </summary>
    protected virtual void Rebet()
    {
        if(IsRefreshChips)
        {
            ShowAlert("Accept Refresh Amount");
            return;
        }

        ResetResult();
        ResetHandDetailsLabels();

        if(PrevBetsPlaced > GetBalance())
        {
            ShowAlert("Insufficient Balance");
        }
        else
        {
            foreach (var dict in dictPrevBets)
            {
                AddBet_Private(dict.Key, dict.Value);
            }

            UpdateUndoList(new List<SicBetRegion>(dictPrevBets.Keys), new List<double>(dictPrevBets.Values));
        }

        ClearPreviousBets();
        EnableRebetButton(false);
        IsRebet = false;
    }

    /// <summary>
    /// Acts only if the clear-button hook reports enabled; the base hook returns false, so a
    /// subclass must override it for C to work.
    /// </summary>
    protected virtual void ClearBet()
    {
        if (!IsAbleToPlaceOrder() || !IsClearButtonEnabled())
        {
            return;
        }

        ClearAllBetsOnTable();
    }

    /// <summary>
    /// Iterates over a copy because RemoveBet_Private removes regions from betsPlaced. The removals
    /// are recorded as negative amounts so one undo restores the whole table.
    /// </summary>
    private void ClearAllBetsOnTable()
    {
        List<SicBetRegion> bets = new List<SicBetRegion>(betsPlaced);
        List<double> betamts = new List<double>(betsPlaced.Count);

        foreach(SicBetRegion region in bets)
        {
            double p = region.BetInfo.totalBetPlaced;

            RemoveBet_Private(region, p);

            betamts.Add(-p);
        }

        UpdateUndoList(bets, betamts);

        bets.Clear();
    }


    /// <summary>
    /// Refuses to double when the doubled table total would exceed MaxBetLimit, when any region
    /// would pass its own maximum, or when the balance cannot cover the current total. Otherwise it
    /// re-adds each region's stake once.
    /// </summary>
    protected virtual void DoubleBet()
    {
        if (!IsAbleToPlaceOrder() || !IsDoubleButtonEnabled())
        {
            return;
        }

        // Example: 600 on the table with a 1000 limit gives 1200 > 1000, so doubling is refused.
        if (totalBetPlaced*2 > MaxBetLimit)
        {
            ShowAlert("Spot play will exceed max limit on next double.");
            return;
        }

        if (IsAnyBetReachedMaxLimit())
        {
            ShowAlert("Some bets will reach max limit, while doubling.");
            return;
        }

        if (totalBetPlaced > GetBalance())
        {
            ShowAlert("Insufficient Balance!");
            return;
        }

        // Iterating betsPlaced while adding is fine here because every region is already in the
        // list, so AddBet_Private never appends.
        List<double> list = new List<double>(betsPlaced.Count);

        foreach (var bet in betsPlaced)
        {
            double dbetamt = bet.BetInfo.totalBetPlaced;

            AddBet_Private(bet, dbetamt);

            list.Add(dbetamt);
        }

        UpdateUndoList(betsPlaced, list);
    }

    bool IsAnyBetReachedMaxLimit()
    {
        foreach(var bet in betsPlaced)
        {
            var doublebetamt = bet.BetInfo.totalBetPlaced * 2;
            var maxallowed = bet.BetInfo.maxRegionLimit;

            if (doublebetamt > maxallowed)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Guard that stops an undo or redo from starting while another one is still applying its
    /// entry.
    /// </summary>
    bool bUndoRedo;
    /// <summary>
    /// Pops the latest entry and reverses each amount: positive stakes are removed and negative
    /// ones are re-added. The entry then moves to the redo stack unchanged.
    /// </summary>
    protected virtual void UndoBet()
    {
        if(IsRefreshChips)
        {
            ShowAlert("Accept Refresh Amount");
            return;
        }

        if (undoList.Count == 0)
        {
            return;
        }

        if(!bUndoRedo)
        {
            bUndoRedo = true;

            Dictionary<SicBetRegion, double> bets = undoList.Pop();
            if(undoList.Count == 0)
            {
                EnableUndoButton(false);
            }

            foreach (var obj in bets)
            {
                var betamt = obj.Value;

                if (betamt > 0)
                {
                    RemoveBet_Private(obj.Key, betamt);
                }
                else
                {
                    AddBet_Private(obj.Key, -betamt);
                }
            }

            AddIntoRedoList(bets);
            bUndoRedo = false;
        }
    }

    /// <summary>
    /// Pops the latest undone entry and reapplies it as recorded, then moves it back to the undo
    /// stack.
    /// </summary>
    protected virtual void RedoBet()
    {
        if(IsRefreshChips)
        {
            ShowAlert("Accept Refresh Amount");
            return;
        }

        if (redoList.Count == 0)
        {
            return;
        }

        if (!bUndoRedo)
        {
            bUndoRedo = true;

            Dictionary<SicBetRegion, double> bets = redoList.Pop();
            if (redoList.Count == 0)
            {
                EnableRedoButton(false);
            }

            foreach (var obj in bets)
            {
                var betamt = obj.Value;
                if (betamt > 0)
                {
                    AddBet_Private(obj.Key, betamt);
                }
                else
                {
                    RemoveBet_Private(obj.Key, -betamt);
                }
            }

            AddIntoUndoList(bets);
            bUndoRedo = false;
        }
    }

    /// <summary>
    /// Wraps a single region change as a one-entry record. Removals are stored negated, so -25
    /// means 25 was taken off.
    /// </summary>
    private void UpdateUndoList(SicBetRegion bet, double betamt, bool bAdded)
    {
        if (!bAdded)
        {
            betamt *= -1;
        }

        List<SicBetRegion> bets = new List<SicBetRegion>();
        bets.Add(bet);

        List<double> betamts = new List<double>();
        betamts.Add(betamt);

        UpdateUndoList(bets, betamts);
    }

    /// <summary>
    /// Pairs regions with amounts by position and pushes the result. Any new action clears the redo
    /// stack, so a redo is only possible straight after undos.
    /// </summary>
    private void UpdateUndoList(List<SicBetRegion> bets, List<double> betamts)
    {
        Dictionary<SicBetRegion, double> dict = new Dictionary<SicBetRegion, double>(bets.Count);
        for (var iCtr = 0; iCtr < bets.Count; iCtr++)
        {
            dict.Add(bets[iCtr], betamts[iCtr]);
        }

        AddIntoUndoList(dict);
        ClearRedo();
    }

    /// <summary>
    /// The undo button is enabled only on the change from empty to non-empty.
    /// </summary>
    private void AddIntoUndoList(Dictionary<SicBetRegion, double> dictUndo)
    {
        if (undoList.Count == 0)
        {
            EnableUndoButton(true);
        }

        undoList.Push(dictUndo);
    }

    private void AddIntoRedoList(Dictionary<SicBetRegion, double> dictRedo)
    {
        if (redoList.Count == 0)
        {
            EnableRedoButton(true);
        }

        redoList.Push(dictRedo);
    }

    private void ClearUndo()
    {
        if (undoList.Count > 0)
        {
            undoList.Clear();
            EnableUndoButton(false);
        }
    }

    private void ClearRedo()
    {
        if (redoList.Count > 0)
        {
            redoList.Clear();
            EnableRedoButton(false);
        }
    }

    public virtual void ShowHistory()
    {
        if (IsRefreshChips)
        {
            ShowAlert("Accept Refresh Amount");
            return;
        }

        ShowHistory(true);
    }

    /// <summary>
    /// Opening history disables leaving the table and marks a panel as open, which makes refresh
    /// clicks and EnableButtons do nothing until it closes.
    /// </summary>
    void ShowHistory(bool bShow)
    {
        EnableLeaveTableButton(!bShow);
        History.gameObject.SetActive(bShow);

        isWindowOpened = bShow;
    }
    public virtual void HideHistory()
    {
        ShowHistory(false);
    }

    protected virtual void UpdateHistory()
    {

    }

    public void ShowGameRules()
    {
        if (IsRefreshChips)
        {
            ShowAlert("Accept Refresh Amount");
            return;
        }

        ShowGameRules(true);
    }

    void ShowGameRules(bool bShow)
    {
        EnableLeaveTableButton(!bShow);
        GameRules.gameObject.SetActive(bShow);

        isWindowOpened = bShow;
    }

    public virtual void HideGameRules()
    {
        ShowGameRules(false);
    }

    /// <summary>
    /// Regions are shown or hidden by activating their GameObjects, across every bet type.
    /// </summary>
    protected virtual void EnableBetRegions(bool enabled)
    {
        foreach(List<SicBetRegion> list in dictBetRegions.Values)
        {
            foreach(var region in list)
            {
                region.gameObject.SetActive(enabled);
            }
        }
    }

    /// <summary>
    /// Sends one record per staked region with its type, position and total. With bEmpty it sends
    /// an empty array instead.
    /// </summary>
    protected virtual void SendBetDetails(bool bEmpty = false)
    {
        SFSArray obj = new SFSArray();

        if (!bEmpty)
        {
            foreach (var bet in betsPlaced)
            {
                SFSObject sfsobj = CreateSfsObject(bet);
                obj.AddSFSObject(sfsobj);
            }
        }

        networkManager.SendBetDetails(obj);
    }

    private SFSObject CreateSfsObject(SicBetRegion bet)
    {
        SFSObject sfsobject = new SFSObject();
        sfsobject.PutInt("bettype", bet.BetInfo.betType);
        sfsobject.PutUtfString("betpos", bet.BetInfo.betPos);
        sfsobject.PutDouble("betamount", bet.BetInfo.totalBetPlaced);

        return sfsobject;
    }

    protected virtual void ShowAlert(string msg, bool permanent = false) { }
    protected virtual void HideAlertBox() { }

    protected virtual void ShowWinningScreen(string msg) { }

    protected virtual void EnableLeaveTableButton(bool enabled)
    {

    }

    protected virtual void EnablePlayButton(bool enabled)
    {

    }

    protected virtual void EnableRebetButton(bool enabled)
    {

    }

    protected virtual void EnableClearButton(bool enabled)
    {

    }

    protected virtual void EnableDoubleButton(bool enabled)
    {

    }

    protected virtual void EnableUndoButton(bool enabled)
    {

    }

    protected virtual void EnableRedoButton(bool enabled)
    {

    }

    protected virtual void EnableRefreshButton(bool enabled)
    {

    }

    protected virtual void EnableGameRulesButton(bool enabled)
    {

    }

    protected virtual void EnableHistoryButton(bool enabled)
    {

    }

    protected virtual void SetTotalBetLabel(double betamt)
    {

    }

    protected virtual void SetHandId(string handid)
    {

    }

    protected virtual void SetWinningAmount(double winamt)
    {

    }

    protected virtual void SetTotalScore(string totalscore)
    {

    }

    protected virtual void SetRefreshSprite(Sprite sprite)
    {

    }

    /// <summary>
    /// These button-state queries return false in the base class, so the checks that use them
    /// depend on a subclass overriding them.
    /// </summary>
    protected virtual bool IsRefreshButtonEnabled()
    {
        return false;
    }

    protected virtual bool IsDoubleButtonEnabled()
    {
        return false;
    }

    protected virtual bool IsClearButtonEnabled()
    {
        return false;
    }

    /// <summary>
    /// Reuses the single AudioSource on this GameObject, so starting one clip replaces whatever was
    /// playing.
    /// </summary>
    protected void PlayAudio(AudioClip clip, bool loop)
    {
        GetComponent<AudioSource>().clip= clip;
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = loop;
    }

    protected void StopAudio()
    {
        GetComponent<AudioSource>().Stop();
    }

    public enum BetOrder
    {
        ADD,
        REMOVE,
        DOUBLE,
        CLEAR,
        UNDO,
        REDO
    }
}
