using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

/// <summary>
/// The wheel of a special American table as its logic drives it: its own rotation, ball and
/// results classes.
/// </summary>
public interface ISpAmWheel
{
	/// <summary>
	/// Puts the ball back on the spinner and starts ball and wheel.
	/// </summary>
	void StartWheelRotation();

	/// <summary>
	/// Sets the pocket that the wheel reports and the ball lands in.
	/// </summary>
	void DestFinalWheelPosition(int result);

	/// <summary>
	/// Turns the close camera to the pocket the ball went to.
	/// </summary>
	void LookAtBall();

	/// <summary>
	/// Takes the shown result off the table.
	/// </summary>
	void ClearResult();

	/// <summary>
	/// The last shown result as the results strip writes it.
	/// </summary>
	string ShownResult { get; }
}

/// <summary>
/// What the logics of the special American tables share: balance, chips, bets, the spin or the
/// timer round, the result, rebet, top-ups, clear and leave. The balance is kept as a whole part
/// (dBalance) that bets are taken from and a fraction (fractdBalance) that is only shown. A plain
/// table sends its bets with Spin; a timer table (UseTimer) takes bets until redZone, sends them
/// at deltatime, counts down to totalTimer and leaves the rest of the round for the spin.
/// </summary>
public class SpAmTable
{
	public Text balanceLabel, totalBetLabel, winLabel, previousResultsLabel, playerIDLabel, hid, alert, TimerLabel;
	public GameObject spinButton, clearButton, rebetButton, RefreshButton;
	public Button[] betChips;
	public Transform ChipObj;
	public AudioClip clipSound;
	public AudioClip SpinSounds;
	public BingoAtlas bingoAtlas;

	private readonly MonoBehaviour owner;
	private readonly ISpAmWheel wheel;
	private readonly string loadLevelLabel;
	private readonly SpAmBets bets;
	private NetworkManager networkManager;
	private SmartFox sfxServer;
	private GameObject AlertBox;
	private GameObject AlertLabel;
	private GameObject pinkCircle;

	private double double_dBalance;
	private double dBalance;
	private double fractdBalance;
	public double betAmt;
	private int lastBetChip;
	private double maxTotalBetLimit = 1000000;

	public bool isWheelRotating;
	public bool isRefreshChips;
	/// <summary>
	/// bIsnewBet is true while the chips on the table were charged for the coming spin; after a
	/// spin they belong to the settled hand until Rebet charges them again.
	/// </summary>
	private bool bIsnewBet = true;
	private bool bIsRebetNSpinOn;
	private double refreshAmt;
	private Coroutine blink;
	private double tempDBalance;
	private double arrivedBalance;
	private string winAmt = "0";
	private string handID = "";
	private LinkedList<string> pr = new LinkedList<string>();
	/// <summary>
	/// False while the result of the last spin waits to go on the results strip.
	/// </summary>
	private bool clr = true;
	/// <summary>
	/// Only the latest started table answers "MR".
	/// </summary>
	private static int HashId = -1;

	private bool timer;
	private int deltatime;
	private int totalTimer;
	private int redZone;
	private Action<NetworkManager, int> nextRound;
	private float tot;
	private bool sentStatusFlag;
	private bool betAcceptFlag;

	/// <summary>
	/// numbers is 36 (double zero 37) or 18 (double zero 19); no number may hold more than 5000.
	/// </summary>
	public SpAmTable(MonoBehaviour owner, ISpAmWheel wheel, int numbers, string loadLevelLabel)
	{
		this.owner = owner;
		this.wheel = wheel;
		this.loadLevelLabel = loadLevelLabel;
		bets = new SpAmBets(numbers);
	}

	/// <summary>
	/// Makes this a timer table; nextRound (the network manager's setter for the table) starts the
	/// next round once this one has run its length.
	/// </summary>
	public void UseTimer(int deltatime, int totalTimer, int redZone, Action<NetworkManager, int> nextRound)
	{
		timer = true;
		this.deltatime = deltatime;
		this.totalTimer = totalTimer;
		this.redZone = redZone;
		this.nextRound = nextRound;
	}

	public bool BetAcceptFlag
	{
		get { return betAcceptFlag; }
	}

	public double getDBalance()
	{
		return dBalance;
	}

	/// <summary>
	/// Listens to the server with the logic's handler, shows the player and reads the balance.
	/// </summary>
	public void Start(EventListenerDelegate onGameMoveResponse)
	{
		networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
		sfxServer = networkManager.SfxServer;
		sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, onGameMoveResponse);
		pinkCircle = GameObject.Find("pink_circle");
		if (spinButton != null)
		{
			spinButton.SetActive(false);
		}
		clearButton.SetActive(false);
		rebetButton.SetActive(false);
		RefreshButton.SetActive(false);
		owner.GetComponent<AudioSource>().clip = clipSound;
		playerIDLabel.text = networkManager.userID;
		HashId = owner.GetHashCode();
		owner.StartCoroutine(GetBalance());
		AlertBox = GameObject.Find("AlertBox");
		AlertLabel = GameObject.Find("AlertMsg");
		hideAlertBox();
	}

	/// <summary>
	/// Reads the chips the lobby left in the network manager once the scene has started.
	/// </summary>
	private IEnumerator GetBalance()
	{
		yield return new WaitForSeconds(0.01f);
		SetBalance(networkManager.DRealChips);
	}

	private void SetBalance(double balance)
	{
		double_dBalance = balance;
		dBalance = (int)double_dBalance;
		fractdBalance = double_dBalance - dBalance;
		ShowBalance();
	}

	private void ShowBalance()
	{
		balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
	}

	private void hideAlertBox()
	{
		alert.text = "";
		AlertBox.SetActive(false);
		AlertLabel.GetComponent<Text>().text = "";
	}

	public void ShowTweenLabel(string label)
	{
		alert.text = "Alert !";
		AlertBox.SetActive(true);
		AlertLabel.GetComponent<Text>().text = label;
		owner.StartCoroutine(HideAlert());
	}

	private IEnumerator HideAlert()
	{
		yield return new WaitForSeconds(2f);
		hideAlertBox();
	}

	/// <summary>
	/// Selects a chip of the amount; chip is the 1-based index into betChips.
	/// </summary>
	public void AddChip(double amount, int chip)
	{
		betAmt = amount;
		SpAmBets.SelectChip(betChips, ref lastBetChip, chip);
	}

	/// <summary>
	/// Steps a timer table's round once per fixed tick. tot is the second of the round: the
	/// stopwatch since the room's "LR" plus its timer value, started again at the round's end.
	/// </summary>
	public void FixedUpdate()
	{
		if (!timer || !networkManager.waitFlag)
		{
			return;
		}
		nextRound(networkManager, (int)(NetworkManager.st.ElapsedMilliseconds / 1000));
		tot = (int)(NetworkManager.st.ElapsedMilliseconds / 1000) + networkManager.getTimeValue;
		if (tot == deltatime && !sentStatusFlag)
		{
			sentStatusFlag = true;
			SendRoundBets();
		}
		Image ring = pinkCircle.GetComponent<Image>();
		if (!networkManager.totflag)
		{
			if (tot >= 0 && tot <= totalTimer)
			{
				// Bets are open until redZone; yellow marks their last 15 s.
				if (tot >= redZone)
				{
					betAcceptFlag = false;
					ring.color = Color.red;
				}
				else
				{
					sentStatusFlag = false;
					betAcceptFlag = true;
					ring.color = totalTimer - tot <= 25 ? Color.yellow : Color.green;
					// Once the wheel has stopped, an open round offers the settled hand's chips again.
					if (bets.totalBet > 0 && !bIsnewBet && !bIsRebetNSpinOn && !isWheelRotating)
					{
						rebetButton.SetActive(true);
						bIsRebetNSpinOn = true;
					}
				}
				ring.fillAmount = 1 - tot / totalTimer;
				if (tot == totalTimer)
				{
					networkManager.totflag = true;
				}
				TimerLabel.text = "Time Left: " + (totalTimer - tot);
			}
		}
		else
		{
			betAcceptFlag = false;
			ring.color = Color.clear;
			ring.fillAmount = 0;
			TimerLabel.text = " ";
		}
	}

	/// <summary>
	/// The round's bets as they stand when betting has closed: the chips charged this round, or an
	/// empty list when there are none; the chips of an earlier hand that were not taken again leave
	/// the table.
	/// </summary>
	private void SendRoundBets()
	{
		clearButton.SetActive(false);
		if (bIsnewBet && bets.totalBet > 0)
		{
			SendBetDetails();
			return;
		}
		if (!bIsnewBet)
		{
			ClearAllBetOnTable();
		}
		SFSObject obj = new SFSObject();
		obj.PutSFSArray("MDOS", new SFSArray());
		sfxServer.Send(new ExtensionRequest("MD", obj, sfxServer.LastJoinedRoom));
	}

	public void SendBetDetails()
	{
		SFSObject obj = new SFSObject();
		obj.PutSFSArray("MDOS", bets.allBets);
		sfxServer.Send(new ExtensionRequest("MD", obj, sfxServer.LastJoinedRoom));
	}

	/// <summary>
	/// Places one chip of the selected amount on a bet spot, unless a rule of the table refuses it
	/// (SpAmBets.Refusal gives the message).
	/// </summary>
	public void AddSFSBetObject(int _betType, string _betPos, ref Collider _betCollider, int _minBet, int _maxBet)
	{
		string refusal = bets.Refusal(_betType, _betPos, betAmt, _minBet, _maxBet, dBalance, maxTotalBetLimit);
		if (refusal != null)
		{
			ShowTweenLabel(refusal);
			return;
		}
		winLabel.text = "";
		bets.Add(_betType, _betPos, betAmt, _maxBet, ChipObj, _betCollider);
		dBalance -= betAmt;
		totalBetLabel.text = bets.totalBet.ToString();
		ShowBalance();
		owner.GetComponent<AudioSource>().clip = clipSound;
		owner.GetComponent<AudioSource>().Play();
		ShowBetButtons(true);
	}

	private void ShowBetButtons(bool show)
	{
		if (spinButton != null)
		{
			spinButton.SetActive(show);
		}
		clearButton.SetActive(show);
	}

	/// <summary>
	/// Takes the bet of this type and position off the table and gives its amount back.
	/// </summary>
	public void RemoveBet(int _betType, string _betPos)
	{
		dBalance += bets.RemoveBet(_betType, _betPos);
		totalBetLabel.text = bets.totalBet.ToString();
		ShowBalance();
		if (bets.Count == 0)
		{
			ShowBetButtons(false);
		}
	}

	/// <summary>
	/// Spin on a plain table: sends the bets once; the wheel turns when the result arrives.
	/// </summary>
	public void sendBetsInfo()
	{
		if (isRefreshChips)
		{
			ShowTweenLabel("Accept Refresh Amount");
			return;
		}
		if (isWheelRotating || bets.Count == 0)
		{
			return;
		}
		AppendPrevResult();
		wheel.ClearResult();
		winLabel.text = "";
		hid.text = "";
		isWheelRotating = true;
		SendBetDetails();
		ShowBetButtons(false);
	}

	/// <summary>
	/// "MR" spins the wheel to its result and holds win, hand id and the server's balance until the
	/// spin ends: on a plain table "wheelresult", and only with comment "0" (any other comment gives
	/// the stake back); on a timer table "result", and the round's clock is set to the end of the
	/// countdown. "refreshChips" offers a top-up, or during a spin replaces the balance the spin
	/// ends with.
	/// </summary>
	public void OnGameMoveResponse(BaseEvent evt)
	{
		string cmd = (string)evt.Params["cmd"];
		ISFSObject moveParams = (SFSObject)evt.Params["params"];
		if (Application.loadedLevelName != loadLevelLabel)
		{
			return;
		}
		if (cmd == "MR" && owner.GetHashCode() == HashId)
		{
			if (!timer && "0" != moveParams.GetUtfString("comment").Trim())
			{
				ShowTweenLabel("Internal server problem occured please try again");
				isWheelRotating = false;
				ClearAllBet();
				return;
			}
			arrivedBalance = double.Parse(moveParams.GetUtfString("realchips"));
			winAmt = moveParams.GetUtfString("winamount");
			handID = moveParams.GetUtfString("handid").Trim();
			SpinTo(int.Parse(moveParams.GetUtfString(timer ? "result" : "wheelresult")));
			if (timer)
			{
				networkManager.timeValue += totalTimer - ((int)(NetworkManager.st.ElapsedMilliseconds / 1000) + networkManager.getTimeValue);
			}
		}
		else if (cmd == "refreshChips")
		{
			isRefreshChips = true;
			if (isWheelRotating)
			{
				tempDBalance = moveParams.GetDouble("realchips");
				return;
			}
			refreshAmt += moveParams.GetDouble("refreshAmount");
			if (!RefreshButton.activeSelf)
			{
				RefreshButton.SetActive(true);
				blink = owner.StartCoroutine(blinkButton());
			}
		}
	}

	private void SpinTo(int result)
	{
		AudioSource sound = owner.GetComponent<AudioSource>();
		sound.clip = SpinSounds;
		sound.Play();
		sound.loop = true;
		AppendPrevResult();
		wheel.ClearResult();
		winLabel.text = "";
		hid.text = "";
		isWheelRotating = true;
		wheel.StartWheelRotation();
		wheel.DestFinalWheelPosition(result);
		clearButton.SetActive(false);
		rebetButton.SetActive(false);
		bIsRebetNSpinOn = false;
		bIsnewBet = false;
		clr = false;
	}

	/// <summary>
	/// The spin has ended: the hand is settled with the server's balance (or the top-up's that came
	/// during the spin). A plain table keeps the chips for Rebet; a timer table hides them until
	/// Rebet shows them again. resultShown says whether the wheel already shows the number, which
	/// then goes on the results strip at once, else when the table moves on.
	/// </summary>
	public void CheckIfWheelHasStop(bool resultShown)
	{
		wheel.LookAtBall();
		winAmt = Math.Round(double.Parse(winAmt), 2).ToString();
		winLabel.text = handID == "0" ? "" : winAmt;
		hid.text = handID == "0" ? "-----" : handID;
		if (isRefreshChips && tempDBalance > 0)
		{
			SetBalance(tempDBalance);
			tempDBalance = 0;
			isRefreshChips = false;
		}
		else
		{
			SetBalance(arrivedBalance);
		}
		if (resultShown)
		{
			AppendPrevResult();
		}
		isWheelRotating = false;
		if (timer)
		{
			bets.ShowChips(false);
		}
		else
		{
			rebetButton.SetActive(true);
			bIsRebetNSpinOn = true;
		}
	}

	/// <summary>
	/// Puts the last spin's result first on the results strip, once; the strip shows the newest
	/// six.
	/// </summary>
	private void AppendPrevResult()
	{
		if (clr)
		{
			return;
		}
		clr = true;
		pr.AddFirst(wheel.ShownResult);
		previousResultsLabel.text = "";
		int i = 0;
		foreach (string s in pr)
		{
			if (i < 6)
			{
				previousResultsLabel.text += s;
			}
			i++;
		}
	}

	/// <summary>
	/// Charges the last hand's stake again for the coming spin and shows its chips; without the
	/// balance for it the table is cleared.
	/// </summary>
	public void Rebet()
	{
		if (timer && !betAcceptFlag)
		{
			ShowTweenLabel("No More Play Please");
			return;
		}
		if (isRefreshChips)
		{
			ShowTweenLabel("Accept Refresh Amount");
			return;
		}
		if (isWheelRotating)
		{
			return;
		}
		rebetButton.SetActive(false);
		bIsRebetNSpinOn = false;
		if (dBalance - bets.totalBet < 0)
		{
			ShowTweenLabel("Insufficient Balance");
			ClearAllBet();
			return;
		}
		dBalance -= bets.totalBet;
		ShowBalance();
		bIsnewBet = true;
		AppendPrevResult();
		wheel.ClearResult();
		winLabel.text = "";
		hid.text = "";
		bets.ShowChips(true);
		ShowBetButtons(true);
	}

	public void ClearAllBet()
	{
		if (isWheelRotating)
		{
			ShowTweenLabel("Please wait");
			return;
		}
		if (isRefreshChips)
		{
			ShowTweenLabel("Accept Refresh Amount");
			return;
		}
		if (timer && !betAcceptFlag)
		{
			ShowTweenLabel("No More Play Please");
			return;
		}
		ClearAllBetOnTable();
	}

	/// <summary>
	/// Removes every chip; the stake is given back only while it was charged for the coming spin.
	/// </summary>
	public void ClearAllBetOnTable()
	{
		if (bIsnewBet)
		{
			dBalance += bets.totalBet;
			ShowBalance();
		}
		bets.Clear();
		totalBetLabel.text = "";
		winLabel.text = "";
		bIsRebetNSpinOn = false;
		bIsnewBet = true;
		ShowBetButtons(false);
		rebetButton.SetActive(false);
	}

	/// <summary>
	/// Takes the offered top-up into the balance.
	/// </summary>
	public void RefreshChips()
	{
		owner.StopCoroutine(blink);
		isRefreshChips = false;
		RefreshButton.SetActive(false);
		SetBalance(dBalance + fractdBalance + refreshAmt);
		refreshAmt = 0;
	}

	private IEnumerator blinkButton()
	{
		while (true)
		{
			RefreshButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("refresh");
			yield return new WaitForSeconds(0.4f);
			RefreshButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("refresh2");
			yield return new WaitForSeconds(0.4f);
		}
	}

	/// <summary>
	/// Leaves the room and asks for the chips; the network manager returns to the lobby with them.
	/// </summary>
	public void LevelSelect(EventListenerDelegate onGameMoveResponse)
	{
		sfxServer.Send(new LeaveRoomRequest());
		sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
		sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, onGameMoveResponse);
	}

	public bool BIsWheelRotating()
	{
		return isWheelRotating;
	}
}
