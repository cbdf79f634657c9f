/*
 * Runs the client side of a chip-betting table: the player selects a chip, places or removes it on
 * bet regions, and may clear, double, undo, redo or rebet the previous round before PlayGame sends
 * each region's total to the network manager. AddBet_Private and RemoveBet_Private keep the
 * balance, the table total and each region's total in step, and each bet action pushes a signed
 * entry on the undo stack so it can be reversed. Awake creates the collections, and Init must run
 * before play. When results arrive, CheckOnStopRotation pays winnings and pending refresh chips
 * into the balance, saves the round's stakes for rebet and clears the table. Subclasses supply the
 * UI through the empty virtual hooks.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class BetRegionGameLogic : MonoBehaviour
{
	#region PUBLIC INTERFACE

	public enum BetOrder { ADD, REMOVE, DOUBLE, CLEAR, UNDO, REDO };
	public const int INFINITE = -1;

	/// <summary>
	/// Holds the numeric format "F2", which shows non-whole amounts with two decimals, e.g. 12.5 as
	/// "12.50".
	/// </summary>
	public static string specifier = String.Format("F2");

	/// <summary>
	/// When true, PlaceBet trims a chip to what the balance and region limit still allow instead of
	/// rejecting it, and IsBetValid applies a different set of checks.
	/// </summary>
	public bool PlaceBetPartially = false;
	/// <summary>
	/// When false, RemoveBet takes a region's whole stake; when true, it takes at most the selected
	/// chip's value.
	/// </summary>
	public bool RemoveBetPartially = false;

	public Transform pfChipPlaced;
	public Vector3 ChipScale;
	public List<Sprite> SpriteChips;

	/// <summary>
	/// Compared with INFINITE in Update: the keypad Enter key starts a game only when this is not
	/// -1.
	/// </summary>
	public int TimerValue = -1;		//	TimerValue = -1 means : No timer.
	public bool MultipleChipsOnBetRegion = true;	//	Play multiple chips on same bet region.
	protected double MinBetLimit = 1;
	protected double MaxBetLimit = 1000;
	protected double TotalsMaxBetLimit = 2500;
	public GameHistory History;
	public GameRules GameRules;

	public AudioClip ClickSound;
	public AudioClip SpinSound;
	public AudioClip TryAgainSound;
	public AudioClip WinSound;

	public Transform Chips;
	private Button PlayBtn;

	protected virtual bool IsTimerGame { get { return false; } }

	/// <summary>
	/// Value of the selected chip, or 0 when none is selected; iChipSelected indexes betChips as
	/// sorted by value in Init.
	/// </summary>
	protected double BetAmount
	{
		get
		{
			if (iChipSelected == -1)
				return 0;

			return betChips[iChipSelected].ChipValue;
		}
	}

	public bool IsTableMaxBetLimitReached { get { return totalBetPlaced >= MaxBetLimit; } }

	protected bool IsRefreshChips { get { return RefreshAmt > 0; } }

	/// <summary>
	/// Sum of the stakes saved from the last round, e.g. 10 on one region and 25 on another give
	/// 35; Rebet compares this with the balance.
	/// </summary>
	protected double PrevBetsPlaced
	{
		get
		{
			return dictPrevBets.Sum(item => item.Value);
		}
	}

	#endregion

	#region STATE

	protected NetworkManager networkManager;
	protected UiView uiView;
	protected UiElement uiElement;

	/// <summary>
	/// Regions grouped by bet type and filled by OnBetRegionCreated; the payout and limit setters
	/// index this by type and throw if that type was never registered.
	/// </summary>
	protected Dictionary<int, List<BetRegion>> dictBetRegions;
	/// <summary>
	/// Regions that currently hold a stake, each listed once; a region leaves the list when its own
	/// total drops to zero or below.
	/// </summary>
	protected List<BetRegion> betsPlaced;
	protected double totalBetPlaced;
	/// <summary>
	/// Per-region stakes of the finished round, filled by ResetBets and emptied after Rebet.
	/// </summary>
	protected Dictionary<BetRegion, double> dictPrevBets;
	protected double dBalance;
	/// <summary>
	/// Refresh chips received but not yet added to the balance; while this is above zero, undo,
	/// redo, rebet, history and rules ask the player to accept them first.
	/// </summary>
	protected double RefreshAmt;
	protected string HandId;
	protected string Comments;
	protected bool isMRCame;
	protected bool IsGameInProgress;
	protected bool canAcceptBet;
	protected int[] Results;
	protected double WinningAmount;
	protected bool IsRebet;
	protected List<string> hands;

	private BetRegionChipScript[] betChips;
	private int iChipSelected = -1;
	/// <summary>
	/// Each entry maps regions to signed amounts: a positive amount means stake was added and a
	/// negative one means stake was removed, so undo applies the opposite action.
	/// </summary>
	private Stack<Dictionary<BetRegion, double>> undoList;
	private Stack<Dictionary<BetRegion, double>> redoList;
	/// <summary>
	/// Set while an undo or redo replays an entry, so a nested call does nothing.
	/// </summary>
	private bool bUndoRedo;
	protected bool isWindowOpened;
	protected bool bMsgDirty;

	#endregion

	#region MONOBEHAVIOURS

	/// <summary>
	/// The collections exist from Awake, so OnBetRegionCreated works whether or not Init has run
	/// yet.
	/// </summary>
	private void Awake()
	{
		dictBetRegions = new Dictionary<int, List<BetRegion>>();

		betsPlaced = new List<BetRegion>();
		dictPrevBets = new Dictionary<BetRegion, double>();
		undoList = new Stack<Dictionary<BetRegion, double>>();
		redoList = new Stack<Dictionary<BetRegion, double>>();
	}

	public void Init()
	{
		try { Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true); } catch (Exception) { }

		canAcceptBet = true;

		//	Cache components.
		uiView = GetComponent<UiView>();

		// Sorting ascending by value fixes the order that iChipSelected refers to.
		betChips = Chips.GetComponentsInChildren<BetRegionChipScript>();
		Array.Sort(betChips, (script1, script2) => script1.ChipValue.CompareTo(script2.ChipValue));

		// Closing history and rules here also clears isWindowOpened and re-enables the leave-table
		// button.
		ShowHistory(false);
		ShowGameRules(false);
		GameRules.gameObject.SetActive(false);

		ResetResult();
		ResetHandDetailsLabels();
		 OnPostInit();
	}

	protected virtual void OnPostInit()
	{
		EnableRebetButton(false);
		StopBlinkRebet();
		EnablePlayButton(true);
		EnableClearButton(false);
		EnableDoubleButton(false);
		EnableUndoButton(false);
		EnableRedoButton(false);
		EnableRefreshButton(false);
	}

	protected bool toolStatus;
	[SerializeField]
	protected GameObject tooltip;
	public Canvas parentCanvas;

	/// <summary>
	/// Shows the tooltip only for a region whose stake exceeds 1; Update then keeps it under the
	/// mouse until hideToolTip runs.
	/// </summary>
	public void showToolTip(BetRegion bet, int _betType, string _betPos, Vector3 position)
	{
		double amt = bet.BetInfo.totalBetPlaced;
		if (amt > 1)
		{
			tooltip.SetActive(true);
			tooltip.transform.position = position;
			tooltip.GetComponentInChildren<Text>().text = amt.ToString();
			toolStatus = true;
		}
	}

	public void hideToolTip()
	{
		if (toolStatus == true)
		{
			tooltip.SetActive(false);
			tooltip.GetComponentInChildren<Text>(true).text = "";
			toolStatus = false;
		}
	}

	protected virtual void ResetResult() { }

	protected virtual void ResetHandDetailsLabels()
	{
		SetHandId("");
		SetTotalBetLabel(-1);
		SetWinningAmount(-1);
	}

	public void OnBetRegionCreated(BetRegion region)
	{
		// The first region of a bet type creates its list and later ones append, so one type can
		// map to several positions.
		if (!dictBetRegions.TryGetValue(region.BetInfo.betType, out List<BetRegion> list))
		{
			list = new List<BetRegion>();
			dictBetRegions.Add(region.BetInfo.betType, list);
		}

		list.Add(region);
	}

	/// <summary>
	/// Adds or subtracts amt, then shows whole balances without decimals and others with two, e.g.
	/// 250 shows "250" and 250.5 shows "250.50".
	/// </summary>
	protected void SetBalance(double amt, bool bAdd)
	{
		if (bAdd)
			dBalance += amt;
		else
			dBalance -= amt;

		SetBalanceText(dBalance % 1 == 0 ? dBalance.ToString() : dBalance.ToString(specifier));
	}

	protected double GetBalance() { return dBalance; }

	protected virtual void SetBalanceText(string text) { }

	private void Update()
	{
		CheckNetwork();

		//	Keyboard control.
		if (Input.GetKeyDown(KeyCode.C))
			ClearBet();
		else if (Input.GetKeyDown(KeyCode.D))
			DoubleBet();
		else if (Input.GetKeyDown(KeyCode.Return) ||
				(Input.GetKeyDown(KeyCode.KeypadEnter) && TimerValue != INFINITE))
			PlayGame();
		
		// While the tooltip is shown, the mouse position is converted to a point inside the canvas
		// rectangle and then to world space, so the tooltip follows the cursor.
		if (toolStatus == true)
		{
			Vector2 local;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition, parentCanvas.worldCamera, out local);
			Vector3 pos = parentCanvas.transform.TransformPoint(local);
			tooltip.transform.position = pos;
		}
	}

	#endregion

	#region COMMON UTILITIES

	protected virtual void CheckNetwork() { }
	protected virtual void OnGameMoveResponse(Sfs2X.Core.BaseEvent evt) { }

	/// <summary>
	/// Refresh chips accumulate here. Blinking starts only for the first pending amount and only
	/// between rounds; after a round, EnableButtons starts it instead.
	/// </summary>
	protected void OnReceivedRefreshChips(double realchips, double refreshamt)
	{
		if (RefreshAmt == 0 && !IsGameInProgress)
			StartBlinkRefresh();

		RefreshAmt += refreshamt;
	}

	protected virtual void RefreshButtonClicked()
	{
		if (isWindowOpened == true)
			return;

		AddRefreshAmount();
	}

	/// <summary>
	/// Moves the whole pending refresh amount into the balance and stops the blinking.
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
		// Coroutines are started and stopped by name, so StopCoroutine with the same string ends
		// this loop.
		StartCoroutine("BlinkRefresh");
	}

	protected void StopBlinkRefresh()
	{
		StopCoroutine("BlinkRefresh");
		EnableRefreshButton(false);
	}

	/// <summary>
	/// Loops until stopped by name, swapping between two sprites every 0.4 seconds.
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

	/// <summary>
	/// Rebet blinking replaces replay blinking, and StopBlinkRebet turns replay blinking back on.
	/// </summary>
	protected void StartBlinkRebet()
	{
		StartCoroutine("BlinkRebet");
		StopBlinkReplay();
	}

	protected void StopBlinkRebet()
	{
		StopCoroutine("BlinkRebet");
		EnableRebetButton(false);
		StartBlinkReplay();
	}

	IEnumerator BlinkRebet()
	{
		while (true)
		{
			SetRebetSprite(GetComponent<SpriteAtlas>().GetSpriteOfName("rebet1"));
			yield return new WaitForSeconds(0.4f);
			SetRebetSprite(GetComponent<SpriteAtlas>().GetSpriteOfName("rebet2"));
			yield return new WaitForSeconds(0.4f);
		}
	}

	protected void StartBlinkReplay()
	{
		EnablePlayButton(true);
		StartCoroutine("BlinkReplay");
	}

	protected void StopBlinkReplay()
	{
		StopCoroutine("BlinkReplay");
		EnablePlayButton(false);
	}

	IEnumerator BlinkReplay()
	{
		while (true)
		{
			SetReplaySprite(GetComponent<SpriteAtlas>().GetSpriteOfName("Roll1"));
			yield return new WaitForSeconds(0.4f);
			SetReplaySprite(GetComponent<SpriteAtlas>().GetSpriteOfName("Roll2"));
			yield return new WaitForSeconds(0.4f);
		}
	}

	protected void SetPayoutDetails(int bettype, double payout)
	{
		foreach (var region in dictBetRegions[bettype])
			region.SetPayoutDetail(payout);
	}

	/// <summary>
	/// Indexes payouts by each region's betPos parsed as an integer, e.g. betPos "3" reads
	/// payouts[3]; a non-numeric betPos makes Int32.Parse throw.
	/// </summary>
	protected void SetPayoutDetails(int bettype, double[] payouts)
	{
		foreach (var region in dictBetRegions[bettype])
			region.SetPayoutDetail(payouts[Int32.Parse(region.BetInfo.betPos)]);
	}

	protected void SetBetDetails(int bettype, double minlimit, double maxlimit)
	{
		foreach (var region in dictBetRegions[bettype])
			region.SetBetDetail(minlimit, maxlimit);
	}

	/// <summary>
	/// Uses the same integer betPos index into both arrays, so each array must cover every position
	/// of that type.
	/// </summary>
	protected void SetBetDetails(int bettype, double[] minlimits, double[] maxlimits)
	{
		foreach (var region in dictBetRegions[bettype])
			region.SetBetDetail(minlimits[Int32.Parse(region.BetInfo.betPos)], maxlimits[Int32.Parse(region.BetInfo.betPos)]);
	}

	/// <summary>
	/// Returns the region of that type whose numeric betPos equals betpos, or null when none
	/// matches.
	/// </summary>
	protected BetRegion GetBetRegion(int bettype, int betpos)
	{
		return dictBetRegions[bettype].Find(item => betpos.Equals(Int32.Parse(item.BetInfo.betPos)));
	}

	#endregion

	#region CHECKS

	/// <summary>
	/// Runs the checks in order and alerts only the first failure. Passing requires no round in
	/// progress, no unaccepted refresh while its button is enabled, betting open, no pending rebet
	/// and a selected chip.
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
			ShowAlert("Please click on Replay button");
			return false;
		}

		if (iChipSelected == -1)
		{
			ShowAlert("Please place the bets");
			return false;
		}

		return true;
	}

	/// <summary>
	/// The region minimum is checked in both modes. In full mode any chip that would overflow is
	/// rejected: a 25 chip with 990 on the table and MaxBetLimit 1000 fails because 1015 exceeds
	/// 1000.
	/// </summary>
	public virtual bool IsBetValid(BetRegion bet)
	{
		//	Minimum bet region limit.
		if (bet.BetInfo.minRegionLimit > BetAmount)
		{
			ShowAlert("The minimum allowed bet for " + bet.BetInfo.betName + " is " + bet.BetInfo.minRegionLimit + ".");
			return false;
		}

		// In partial mode a bet is rejected only when nothing fits: zero balance, a table total
		// already at MaxBetLimit, or a full region. PlaceBet then trims the chip.
		if(PlaceBetPartially)
		{
			if (GetBalance() <= 0)
			{
				ShowAlert("Insufficient Balance To Place Bet!");
				return false;
			}

			if (IsTableMaxBetLimitReached)
			{
				ShowAlert("The maximum allowed bet is " + MaxBetLimit + ".");
				return false;
			}

			if (bet.BetInfo.IsBetRegionMaxLimitReached)
			{
				ShowAlert("The maximum allowed bet for " + bet.BetInfo.betName + " is " + bet.BetInfo.maxRegionLimit + ".");
				return false;
			}
		}
		else
		{
			//	Maximum balance.
			if (BetAmount > GetBalance())
			{
				ShowAlert("Insufficient Balance To Place Bet!");
				return false;
			}

			//	Maximum table bet limit.
			if (BetAmount + totalBetPlaced > MaxBetLimit)
			{
				ShowAlert("The maximum allowed bet is " + MaxBetLimit + ".");
				return false;
			}

			//	Maximum bet region limit.
			if (bet.BetInfo.maxRegionLimit < (BetAmount + bet.BetInfo.totalBetPlaced))
			{
				ShowAlert("The maximum allowed bet for " + bet.BetInfo.betName + " is " + bet.BetInfo.maxRegionLimit + ".");
				return false;
			}
		}

		return true;
	}

	protected virtual bool CheckMaxBetForStraightBets(BetRegion bet, out double straightMAX)
	{
		straightMAX = 0;
		return false;
	}

	protected virtual void UpdateStraightBets(BetRegion bet, double betamt) { }

	#endregion

	#region SELECT + PLACE + REMOVE BETS

	/// <summary>
	/// Validation runs before trimming. In partial mode, a 100 chip with balance 60 on a region
	/// holding 20 of a 50 limit becomes 60 and then 30, and the table limit is checked again on the
	/// trimmed amount.
	/// </summary>
	public void PlaceBet(BetRegion bet)
	{
		if (!IsAbleToPlaceOrder())
			return;

		if (!IsBetValid(bet))
			return;

		double betamt = BetAmount;

		if(PlaceBetPartially)
		{
			if (betamt > GetBalance())
				betamt = GetBalance();

			if ((betamt + bet.BetInfo.totalBetPlaced) > bet.BetInfo.maxRegionLimit)
				betamt = (bet.BetInfo.maxRegionLimit - bet.BetInfo.totalBetPlaced);

			if (betamt <= 0)
				return;

			if ((betamt + totalBetPlaced) > MaxBetLimit)
			{
				ShowAlert("The maximum allowed bet is " + MaxBetLimit + ".");
				return;
			}
		}

		PlayAudio(ClickSound, false);
		AddBet_Private(bet, betamt);
		UpdateUndoList(bet, betamt, true);
	}

	private void AddBet_Private(BetRegion bet, double betamt)
	{
		// Captured before adding, so the buttons are enabled only by the first stake of a round.
		bool bWasZero = totalBetPlaced <= 0;

		totalBetPlaced += betamt;
		SetTotalBetLabel(totalBetPlaced);
		SetBalance(betamt, false);

		if (!betsPlaced.Contains(bet))
			betsPlaced.Add(bet);

		bet.OnBetAdded(betamt);

		if(bWasZero)
		{
			EnablePlayButton(true);
			EnableClearButton(true);
			EnableDoubleButton(true);
		}
	}

	/// <summary>
	/// While IsRebet is set, as at the end of a round, the stake leaves the table without being
	/// refunded to the balance or updating the total label, because it was already deducted when
	/// placed.
	/// </summary>
	private void RemoveBet_Private(BetRegion bet, double betamt)
	{
		totalBetPlaced -= betamt;
		if (!IsRebet)
		{
			SetTotalBetLabel(totalBetPlaced);
			SetBalance(betamt, true);
		}

		bet.OnBetRemoved(betamt);

		if (bet.BetInfo.totalBetPlaced <= 0)
			betsPlaced.Remove(bet);

		if (totalBetPlaced <= 0)
		{
			EnablePlayButton(true);
			EnableClearButton(false);
			EnableDoubleButton(false);
		}
	}

	/// <summary>
	/// With partial removal and a 10 chip, a region holding 25 loses 10 and one holding 5 loses 5.
	/// The undo entry stores the removed amount as a negative number.
	/// </summary>
	public virtual void RemoveBet(BetRegion bet)
	{
		if (bet.BetInfo.totalBetPlaced <= 0)
			return;

		if (!IsAbleToPlaceOrder())
			return;

		double betamt = BetAmount;

		if (!RemoveBetPartially)
			betamt = bet.BetInfo.totalBetPlaced;
		else
			betamt = Math.Min(betamt, bet.BetInfo.totalBetPlaced);

		RemoveBet_Private(bet, betamt);
		UpdateUndoList(bet, betamt, false);
	}

	#endregion

	#region CHIP CLICK ACTIONS

	public virtual void OnButtonClicked(string strElement) { }

	public BetRegionChipScript[] GetChips() { return betChips; }

	/// <summary>
	/// Re-enables the previously selected chip and disables the new one, so the disabled chip marks
	/// the selection; chipvalue must equal some chip's value.
	/// </summary>
	public virtual void SelectChip(double chipvalue)
	{
		if (iChipSelected != -1)
			betChips[iChipSelected].IsEnabled = true;

		iChipSelected = Array.FindIndex(betChips, x => x.ChipValue.Equals(chipvalue));
		betChips[iChipSelected].IsEnabled = false;
	}

	#endregion

	#region PLAY - REBET - CLEAR - DOUBLE - UNDO - REDO

	protected virtual void LeaveRoom()
	{
		networkManager.LeaveRoom();
	}

	/// <summary>
	/// Requires the table total to reach MinBetLimit. It then marks the round in progress,
	/// dismisses a pending alert, sends each region's stake and locks the controls.
	/// </summary>
	protected virtual void PlayGame()
	{
		if (!IsAbleToPlaceOrder())
			return;

		if (totalBetPlaced < MinBetLimit)
		{
			ShowAlert("The Minimum allowed bet is " + MinBetLimit + ". Place more bets.");
			return;
		}

		IsGameInProgress = true;

		if(bMsgDirty)
		{
			StopCoroutine("HideAlert");
			HideAlertBox();
		}

		SendBetDetails();
		DisableButtons();
	}

	/// <summary>
	/// Counts calls to CheckOnStopRotation within one round.
	/// </summary>
	private int nStopped = 0;
	/// <summary>
	/// Expects one call per entry in Results: with three results, the first two calls only count,
	/// and the third settles the round and resets the counter.
	/// </summary>
	public void CheckOnStopRotation()
	{
		// In a timer game, a stop that arrives before isMRCame is set shows a network warning.
		if (IsTimerGame && !isMRCame)
		{
			UpdateHistory();
			showAlertBox("Network Is Unstable To Fetch Results", 10);
		}

		nStopped++;
		if (Results.Length > nStopped)
			return;

		StopAudio();

		nStopped = 0;

		// HandId "0" is the value ResetHand leaves behind, so it is shown as dashes.
		if (!HandId.Equals("0"))
			SetHandId(HandId);
		else
			SetHandId("-----");

		UpdateHistory();
		ShowResult();

		SetWinningAmount(WinningAmount);

		// On a win, IsGameInProgress stays set here, so the EnableButtons call below is skipped.
		if (WinningAmount > 0)
		{
			ShowWinningScreen(WinningAmount % 1 == 0 ? WinningAmount.ToString() : WinningAmount.ToString(specifier));
			PlayAudio(WinSound, false);
		}
		else
		{
			IsGameInProgress = false;	//	Ready for next game.

			if (totalBetPlaced > 0)
				ShowLoosingScreen(WinningAmount % 1 == 0 ? WinningAmount.ToString() : WinningAmount.ToString(specifier));

			PlayAudio(TryAgainSound, false);
		}

		// Pending refresh chips are paid into the balance together with the winnings.
		double amt = WinningAmount;
		if (IsRefreshChips)
		{
			amt += RefreshAmt;
			RefreshAmt = 0;
		}

		if (amt > 0)
			SetBalance(amt, true);

		// IsRebet must be set before ResetBets, so RemoveBet_Private clears the table without
		// refunding stakes; IsAbleToPlaceOrder then refuses bets until Rebet clears the flag.
		if (totalBetPlaced > 0)
            IsRebet = true;

		ResetBets(true);
		ResetHand();

		if (!IsGameInProgress && !IsTimerGame)
			EnableButtons();

		//	Just reset the flag.
		isMRCame = false;
	}

	protected void ClearPreviousBets()
	{
		dictPrevBets.Clear();
	}

	protected virtual void ShowResult() { }

	private void ResetHand()
	{
		HandId = "0";
		WinningAmount = 0;
	}

	/// <summary>
	/// At round end, saves each staked region's total into dictPrevBets, clears the table and
	/// empties both stacks so the clearing cannot be undone. dictPrevBets must already be empty,
	/// because Dictionary.Add throws on a region that is already present.
	/// </summary>
	private void ResetBets(bool bEndLastRound)
	{
		if (bEndLastRound == true)
		{
			foreach(var item in betsPlaced)
				dictPrevBets.Add(item, item.BetInfo.totalBetPlaced);

			ClearAllBetsOnTable();
			ClearUndo();
			ClearRedo();
		}
	}

	/// <summary>
	/// Returns early while betting is closed or a window is open. A pending rebet enables only the
	/// rebet path and leaves play, clear and double unchanged.
	/// </summary>
	protected void EnableButtons()	//	Enables game buttons
	{
		if (IsRefreshChips && !IsGameInProgress)
			StartBlinkRefresh();

		if (!canAcceptBet)
			return;

		if(isWindowOpened == true)
			return;

		EnableHistoryButton(true);
		EnableGameRulesButton(true);

		if (undoList.Count > 0)
			EnableUndoButton(true);

		if (redoList.Count > 0)
			EnableRedoButton(true);

		if (CheckRebet())
		{
			EnableRebetButton(true);
			StartBlinkRebet();
			return;
		}

        if (totalBetPlaced > 0)
        {
            EnablePlayButton(true);
            EnableClearButton(true);
            EnableDoubleButton(true);
        }
	}

	protected void DisableButtons()	//	Disables game buttons
	{
		if (IsRebet)
		{
			EnableRebetButton(false);
			StopBlinkRebet();
		}

		EnableHistoryButton(false);
		EnableGameRulesButton(false);
		EnablePlayButton(true);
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
	/// Re-places the saved stakes only if their sum fits the balance, and records them as one undo
	/// entry; region and table limits are not checked again. In both cases the saved bets are
	/// dropped and IsRebet is cleared.
	/// </summary>
	protected virtual void Rebet()
	{
		if (IsRefreshChips)
		{
			ShowAlert("Accept Refresh Amount");
			return;
		}

		ResetResult();
		ResetHandDetailsLabels();

		if (PrevBetsPlaced > GetBalance())
		{
			ShowAlert("Insufficient Balance");
		}
		else
		{
			foreach (var item in dictPrevBets)
				AddBet_Private(item.Key, item.Value);

			UpdateUndoList(new List<BetRegion>(dictPrevBets.Keys), (new List<double>(dictPrevBets.Values)));
		}

		ClearPreviousBets();

		StopBlinkRebet();
		EnableRebetButton(false);
		IsRebet = false;
	}

	protected virtual void ClearBet()
	{
		if (!IsAbleToPlaceOrder() || !IsClearButtonEnabled())
			return;

		ClearAllBetsOnTable();
	}

	/// <summary>
	/// Copies betsPlaced first because RemoveBet_Private removes from it during the loop. Each
	/// stake is recorded as negative, so a single undo restores the whole table.
	/// </summary>
	private void ClearAllBetsOnTable()
	{
		var bets = new List<BetRegion>(betsPlaced);
		var betamts = new List<double>(betsPlaced.Count);

		foreach (var bet in bets)
		{
			double betamt = bet.BetInfo.totalBetPlaced;
			RemoveBet_Private(bet, betamt);
			betamts.Add(-betamt);
		}

		UpdateUndoList(bets, betamts);
		bets.Clear();
	}

	/// <summary>
	/// Doubling adds each region's current total again. For example, 40 on the table passes with
	/// MaxBetLimit 1000 and balance 50, provided every region stays within its own limit after
	/// doubling.
	/// </summary>
	protected virtual void DoubleBet()
	{
		if (!IsAbleToPlaceOrder() || !IsDoubleButtonEnabled())
			return;

		if (totalBetPlaced * 2 > MaxBetLimit)
		{
			ShowAlert("Spot play will exceed max limit.");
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

		var betamts = new List<double>(betsPlaced.Count);

		// AddBet_Private adds nothing to betsPlaced for regions already listed, so enumerating it
		// while adding does not modify the list.
		foreach (var bet in betsPlaced)
		{
			double betamt = bet.BetInfo.totalBetPlaced;
			AddBet_Private(bet, betamt);
			betamts.Add(betamt);
		}

		UpdateUndoList(betsPlaced, betamts);
	}

	private bool IsAnyBetReachedMaxLimit()
	{
		foreach (var bet in betsPlaced)
		{
			if (bet.BetInfo.totalBetPlaced * 2 > bet.BetInfo.maxRegionLimit)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Replays the top entry in reverse: positive amounts are taken off and negative amounts put
	/// back, then the entry moves to the redo stack.
	/// </summary>
	protected virtual void UndoBet()
	{
		if (IsRefreshChips)
		{
			ShowAlert("Accept Refresh Amount");
			return;
		}

		if (undoList.Count == 0)
			return;

		if (bUndoRedo == false)
		{
			bUndoRedo = true;

			var dictUndo = undoList.Pop();
			if (undoList.Count == 0)
				EnableUndoButton(false);
			foreach (KeyValuePair<BetRegion, double> pair in dictUndo)
			{
				double betamt = pair.Value;
				if (betamt > 0)
				{
					//	Removal of bet.
					RemoveBet_Private(pair.Key, betamt);
				}
				else
				{
					//	Addition of bet.
					AddBet_Private(pair.Key, -betamt);
				}
			}

			AddIntoRedoList(dictUndo);
			bUndoRedo = false;
		}
	}

	/// <summary>
	/// Replays the entry as recorded and pushes it back through AddIntoUndoList, which leaves the
	/// rest of the redo stack intact.
	/// </summary>
	protected virtual void RedoBet()
	{
		if (IsRefreshChips)
		{
			ShowAlert("Accept Refresh Amount");
			return;
		}

		if (redoList.Count == 0)
			return;

		if (bUndoRedo == false)
		{
			bUndoRedo = true;

			var dictRedo = redoList.Pop();
			if (redoList.Count == 0)
				EnableRedoButton(false);
			foreach (KeyValuePair<BetRegion, double> pair in dictRedo)
			{
				double betamt = pair.Value;
				if (betamt > 0)
				{
					//	Addition of bet.
					AddBet_Private(pair.Key, betamt);

				}
				else
				{
					//	Removal of bet.
					RemoveBet_Private(pair.Key, -betamt);
				}
			}

			AddIntoUndoList(dictRedo);
			bUndoRedo = false;
		}
	}

	private void UpdateUndoList(BetRegion bet, double betamt, bool bAdded)
	{
		if (bAdded == false)
			betamt *= -1;

		List<BetRegion> bets = new List<BetRegion>();
		bets.Add(bet);
		List<double> betamts = new List<double>();
		betamts.Add(betamt);

		UpdateUndoList(bets, betamts);
	}

	/// <summary>
	/// bets and betamts are parallel lists and must hold distinct regions. A new action clears the
	/// redo stack, because the redone entries would no longer follow from the current table.
	/// </summary>
	private void UpdateUndoList(List<BetRegion> bets, List<double> betamts)
	{
		Dictionary<BetRegion, double> dictUndo = new Dictionary<BetRegion, double>(bets.Count);
		for (int i = 0; i < bets.Count; ++i)
			dictUndo.Add(bets[i], betamts[i]);

		AddIntoUndoList(dictUndo);
		ClearRedo();
	}

	/// <summary>
	/// Enables the undo button only when the stack goes from empty to non-empty.
	/// </summary>
	private void AddIntoUndoList(Dictionary<BetRegion, double> dictUndo)
	{
		if (undoList.Count == 0)
			EnableUndoButton(true);

		undoList.Push(dictUndo);
	}

	private void AddIntoRedoList(Dictionary<BetRegion, double> dictRedo)
	{
		if (redoList.Count == 0)
			EnableRedoButton(true);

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

	#endregion

	#region HISTORY + GAMERULES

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
	/// History and rules share isWindowOpened. While it is set, the leave-table button is off, and
	/// EnableButtons and RefreshButtonClicked return without acting.
	/// </summary>
	private void ShowHistory(bool bShow)
	{
		EnableLeaveTableButton(!bShow);
		History.gameObject.SetActive(bShow);
		isWindowOpened = bShow;
	}

	public virtual void HideHistory()
	{
		ShowHistory(false);
	}

	protected virtual void UpdateHistory() { }

	public void ShowGameRules()
	{
		if (IsRefreshChips)
		{
			ShowAlert("Accept Refresh Amount");
			return;
		}

		ShowGameRules(true);
	}

	private void ShowGameRules(bool bShow)
	{
		EnableLeaveTableButton(!bShow);
		GameRules.gameObject.SetActive(bShow);
		isWindowOpened = bShow;
	}

	public virtual void HideGameRules()
	{
		ShowGameRules(false);
	}

	#endregion

	#region PUBLISH BET DETAILS

	protected virtual void EnableBetRegions(bool enabled)
	{
		foreach (var entry in dictBetRegions)
		{
			foreach (var item in entry.Value)
				item.gameObject.SetActive(enabled);
		}
	}

	/// <summary>
	/// With bEmpty, the server receives an empty array; otherwise it receives one object per staked
	/// region holding its type, position and total.
	/// </summary>
	protected virtual void SendBetDetails(bool bEmpty = false)
	{
		Sfs2X.Entities.Data.SFSArray sfsBets = new Sfs2X.Entities.Data.SFSArray();

		if (!bEmpty)
		{
			foreach (var bet in betsPlaced)
			{
				var sfsBet = CreateSfsObject(bet);
				sfsBets.AddSFSObject(sfsBet);
			}
		}

		networkManager.SendBetDetails(sfsBets);
	}

	private Sfs2X.Entities.Data.SFSObject CreateSfsObject(BetRegion bet)
	{
		var sfsBet = new Sfs2X.Entities.Data.SFSObject();
		sfsBet.PutInt("bettype", bet.BetInfo.betType);
		sfsBet.PutUtfString("betpos", bet.BetInfo.betPos);
		sfsBet.PutDouble("betamount", bet.BetInfo.totalBetPlaced);
		return sfsBet;
	}

	#endregion

	#region VISUAL ELEMENTS

	protected virtual void ShowAlert(string msg, bool permanent = false) { }
	protected virtual void showAlertBox(string msg, int type) { }
	protected virtual void HideAlertBox() { }
	protected virtual void ShowWinningScreen(string msg) { }
	protected virtual void ShowLoosingScreen(string msg) { }

	protected virtual void EnableLeaveTableButton(bool enabled) { }
	protected virtual void EnablePlayButton(bool enabled) { }
	protected virtual void EnableRebetButton(bool enabled) { }
	protected virtual void EnableClearButton(bool enabled) { }
	protected virtual void EnableDoubleButton(bool enabled) { }
	protected virtual void EnableUndoButton(bool enabled) { }
	protected virtual void EnableRedoButton(bool enabled) { }
	protected virtual void EnableRefreshButton(bool enabled) { }
	protected virtual void EnableGameRulesButton(bool enabled) { }
	protected virtual void EnableHistoryButton(bool enabled) { }

	protected virtual void SetTotalBetLabel(double betamt) { }
	protected virtual void SetHandId(string handid) { }
	protected virtual void SetWinningAmount(double winamt) { }
	protected virtual void SetTotalScore(string totalscore) { }

	protected virtual void SetRefreshSprite(Sprite sprite) { }
	protected virtual void SetRebetSprite(Sprite sprite) { }
	protected virtual void SetReplaySprite(Sprite sprite) { }

	protected virtual bool IsRefreshButtonEnabled() { return false; }
	protected virtual bool IsDoubleButtonEnabled() { return false; }
	protected virtual bool IsClearButtonEnabled() { return false; }

	#endregion

	#region UTILITIES

	/// <summary>
	/// Each call replaces the clip on the single AudioSource, so a new sound cuts off the previous
	/// one.
	/// </summary>
	protected void PlayAudio(AudioClip clip, bool loop)
	{
		GetComponent<AudioSource>().clip = clip;
		GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().loop = loop;
	}

	protected void StopAudio()
	{
		GetComponent<AudioSource>().Stop();
	}
	#endregion
}
