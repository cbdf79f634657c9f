using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

/// <summary>
/// Table logic of the 18-number mini timer roulette. A round lasts the network manager's Lucky36timervalue
/// (64 s): bets are taken until 10 s before the countdown ends, the bets go out by themselves,
/// and the last seconds are left for the spin. Pocket 19 stands for "00".
/// </summary>
public class SpAm18MiniTimerGameLogic : SpAm18MiniTimerGameManager
{
	private double double_dBalance;
	private double dBalance;
	private double fractdBalance;

	public SpAm18MiniTimerBaseRotation innerWheel;
	public SpAm18MiniTimerBaseRotation baseWheel;
	private SpAm18MiniTimerShowResults results;

	public GameObject clearButton;
	public GameObject rebetButton;
	public Text winLabel;
	public Text previousResultsLabel;
	public Text balanceLabel;
	public Text playerIDLabel;
	public Text TimerLabel;
	public Text hid;
	public Transform ballPosition;
	public Transform ChipObj;

	public AudioClip clipSound;
	public AudioClip SpinSounds;

	private Vector3 baseBallPosition;
	private SpAm18MiniTimerBallSpeedManager ballManager;
	private GameObject pinkCircle;
	private string winAmt = "0";
	private string handID = "";
	private double arrivedBalance;

	/// <summary>
	/// Seconds of the round: betting closes at redZone, 10 s before the countdown ends at
	/// totalTimer, and the bets go out at deltatime. The round lasts the network manager's
	/// Lucky36timervalue, which leaves the family's 9 s for the spin.
	/// </summary>
	private int deltatime = 49;
	private int totalTimer = 55;
	private int redZone = 45;
	private float tot;
	private bool sentStatusFlag = false;
	private bool betAcceptFlag = false;

	/// <summary>
	/// bIsnewBet is true while the chips on the table were charged for this round; after a spin
	/// they belong to the settled hand until Rebet charges them again.
	/// </summary>
	private bool bIsnewBet = true;
	private bool bIsRebetNSpinOn = false;
	public bool bIsSpAm18TimerRoulette;
	public bool isWheelRotating;

	public bool isRefreshChips = false;
	public GameObject RefreshButton;
	private double refreshAmt = 0;
	private double tempDBalance;
	public GameObject otherScript;
	private BingoAtlas bingoAtlas;

	private GameObject AlertBox;
	private GameObject AlertLabel;
	public Text alert;

	private LinkedList<string> pr = new LinkedList<string>();
	private string loadLevelLabel = "SpecialAmRoulette18MiniTimer";
	private static int HashId = -1;

	/// <summary>
	/// The bets on the table (19 for "00"); no number may hold more than 5000.
	/// </summary>
	private SpAmBets bets = new SpAmBets(18, 5000);

	public bool BetAcceptFlag
	{
		get { return betAcceptFlag; }
	}

	public double getDBalance()
	{
		return dBalance;
	}

	protected override void Start()
	{
		results = (SpAm18MiniTimerShowResults)FindObjectOfType(typeof(SpAm18MiniTimerShowResults));
		bingoAtlas = otherScript.GetComponent<BingoAtlas>();
		pinkCircle = GameObject.Find("pink_circle");
		networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
		sfxServer = networkManager.SfxServer;
		sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);

		baseBallPosition = ballPosition.position;
		ballManager = ballPosition.parent.GetComponent<SpAm18MiniTimerBallSpeedManager>();

		maxTotalBetLimit = 1000000;
		bIsSpAm18TimerRoulette = true;
		clearButton.SetActive(false);
		rebetButton.SetActive(false);
		RefreshButton.SetActive(false);
		GetComponent<AudioSource>().clip = clipSound;
		playerIDLabel.text = networkManager.userID;
		// Only the latest started table answers "MR".
		HashId = GetHashCode();
		StartCoroutine(GetBalance());
		AlertBox = GameObject.Find("AlertBox");
		AlertLabel = GameObject.Find("AlertMsg");
		hideAlertBox();
	}

	private void hideAlertBox()
	{
		alert.text = "";
		AlertBox.SetActive(false);
		AlertLabel.GetComponent<Text>().text = "";
	}

	private void showAlertBox(string msg)
	{
		alert.text = "Alert !";
		AlertBox.SetActive(true);
		AlertLabel.GetComponent<Text>().text = msg;
		StartCoroutine(HideAlert());
	}

	private IEnumerator HideAlert()
	{
		yield return new WaitForSeconds(2f);
		hideAlertBox();
	}

	public void ShowTweenLabel(string label)
	{
		showAlertBox(label);
	}

	/// <summary>
	/// Reads the chips the lobby left in the network manager once the scene has started.
	/// </summary>
	private IEnumerator GetBalance()
	{
		yield return new WaitForSeconds(0.01f);
		double_dBalance = networkManager.DRealChips;
		dBalance = (int)double_dBalance;
		fractdBalance = double_dBalance - dBalance;
		balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
	}

	/// <summary>
	/// Steps the round once per fixed tick. tot is the second of the round: the stopwatch since the
	/// room's "LR" plus its timer value, started again by the network manager at the round's end.
	/// </summary>
	private void FixedUpdate()
	{
		if (!networkManager.waitFlag)
		{
			return;
		}
		int v = (int)(NetworkManager.st.ElapsedMilliseconds / 1000);
		if (v + networkManager.getTimeValue >= networkManager.Lucky36timervalue)
		{
			// The round is over: the network manager starts the next one.
			networkManager.setLucky36TimerValue(v);
		}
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
		SendEmptyBetDetails();
	}

	private void SelectChip(double amount, int chip)
	{
		betAmt = amount;
		SpAmBets.SelectChip(betChips, ref lastBetChip, chip);
	}

	public void AddChip2()
	{
		SelectChip(2, 1);
	}

	public void AddChip5()
	{
		SelectChip(5, 2);
	}

	public void AddChip10()
	{
		SelectChip(10, 3);
	}

	public void AddChip50()
	{
		SelectChip(50, 4);
	}

	public void AddChip100()
	{
		SelectChip(100, 5);
	}

	public void AddChip500()
	{
		SelectChip(500, 6);
	}

	public void AddChip1k()
	{
		SelectChip(1000, 7);
	}

	public void AddChip5k()
	{
		SelectChip(5000, 8);
	}

	/// <summary>
	/// Places one chip of the selected amount on a bet spot: the per-number cap first, then the
	/// table's checks; a chip on a spot that already holds a bet is added to it.
	/// </summary>
	public override void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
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
		balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
		GetComponent<AudioSource>().clip = clipSound;
		GetComponent<AudioSource>().Play();
		clearButton.SetActive(true);
	}

	/// <summary>
	/// Takes the bet of this type and position off the table and gives its amount back.
	/// </summary>
	public void RemoveBet(int _betType, string _betPos)
	{
		dBalance += bets.RemoveBet(_betType, _betPos);
		totalBetLabel.text = bets.totalBet.ToString();
		balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
		if (bets.Count == 0)
		{
			clearButton.SetActive(false);
		}
	}

	public override void SendBetDetails()
	{
		SFSObject obj = new SFSObject();
		obj.PutSFSArray("MDOS", bets.allBets);
		sfxServer.Send(new ExtensionRequest("MD", obj, sfxServer.LastJoinedRoom));
	}

	public void SendEmptyBetDetails()
	{
		SFSObject obj = new SFSObject();
		obj.PutSFSArray("MDOS", new SFSArray());
		sfxServer.Send(new ExtensionRequest("MD", obj, sfxServer.LastJoinedRoom));
	}

	/// <summary>
	/// "MR" spins the wheel to "result" and holds win, hand id and the server's balance until it
	/// stops; the round's clock is set to the end of the countdown. "refreshChips" offers a top-up,
	/// or during a spin replaces the balance the spin ends with.
	/// </summary>
	protected override void OnGameMoveResponse(BaseEvent evt)
	{
		string cmd = (string)evt.Params["cmd"];
		ISFSObject moveParams = (SFSObject)evt.Params["params"];
		if (Application.loadedLevelName != loadLevelLabel)
		{
			return;
		}
		if (cmd == "MR" && GetHashCode() == HashId)
		{
			arrivedBalance = double.Parse(moveParams.GetUtfString("realchips"));
			winAmt = moveParams.GetUtfString("winamount");
			handID = moveParams.GetUtfString("handid").Trim();
			StartWheelRotation();
			DestFinalWheelPosition(moveParams.GetUtfString("result"));
			setCorrection(totalTimer);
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
				strtBlinkRefresh();
			}
		}
	}

	/// <summary>
	/// Moves the network manager's time offset so that the round reads second v now.
	/// </summary>
	private void setCorrection(int v)
	{
		networkManager.timeValue += v - ((int)(NetworkManager.st.ElapsedMilliseconds / 1000) + networkManager.getTimeValue);
	}

	/// <summary>
	/// Sets the pocket that the wheel reports and the ball lands in.
	/// </summary>
	public void DestFinalWheelPosition(string r1Pos)
	{
		innerWheel.SetResult(int.Parse(r1Pos));
		ballManager.SetPosition(int.Parse(r1Pos));
	}

	public override void StartWheelRotation()
	{
		GetComponent<SpAm18MiniTimerCloseCam>().m_bGetBallPos = false;
		GetComponent<AudioSource>().clip = SpinSounds;
		GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().loop = true;
		results.ClearBet();
		winLabel.text = "";
		hid.text = "";
		ballPosition.position = baseBallPosition;
		ballPosition.rotation = Quaternion.identity;
		bIsWheelRotating = true;
		isWheelRotating = true;
		ballManager.OnBallAddVelocity();
		baseWheel.StartRotating();
		clearButton.SetActive(false);
		rebetButton.SetActive(false);
		bIsRebetNSpinOn = false;
		bIsnewBet = false;
	}

	/// <summary>
	/// Called by the wheel once it has stopped and shown the number: the hand is settled with the
	/// server's balance, and the chips are hidden until Rebet shows them again.
	/// </summary>
	public override void CheckIfWheelHasStop()
	{
		GetComponent<SpAm18MiniTimerCloseCam>().SetCamPosition();
		winAmt = Math.Round(double.Parse(winAmt), 2).ToString();
		winLabel.text = handID == "0" ? "" : winAmt;
		hid.text = handID == "0" ? "-----" : handID;
		if (isRefreshChips && tempDBalance > 0)
		{
			double_dBalance = tempDBalance;
			tempDBalance = 0;
			isRefreshChips = false;
		}
		else
		{
			double_dBalance = arrivedBalance;
		}
		dBalance = (int)double_dBalance;
		fractdBalance = double_dBalance - dBalance;
		balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
		bets.ShowChips(false);
		AppendPrevResult();
		bIsWheelRotating = false;
		isWheelRotating = false;
	}

	/// <summary>
	/// Puts the shown result first on the results strip, which shows the newest five.
	/// </summary>
	private void AppendPrevResult()
	{
		pr.AddFirst(results.previewsResult);
		previousResultsLabel.text = "";
		int i = 0;
		foreach (string s in pr)
		{
			if (i < 5)
			{
				previousResultsLabel.text += s;
			}
			i++;
		}
	}

	/// <summary>
	/// Brings back the last hand's chips and charges their total for this round; without the
	/// balance for it the table is cleared.
	/// </summary>
	public void Rebet()
	{
		if (!BetAcceptFlag)
		{
			ShowTweenLabel("No More Play Please");
			return;
		}
		if (isRefreshChips)
		{
			ShowTweenLabel("Accept Refresh Amount");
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
		balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
		bIsnewBet = true;
		bets.ShowChips(true);
		clearButton.SetActive(true);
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
		if (!BetAcceptFlag)
		{
			ShowTweenLabel("No More Play Please");
			return;
		}
		ClearAllBetOnTable();
	}

	/// <summary>
	/// Removes every chip; the stake is given back only while it was charged for this round.
	/// </summary>
	protected override void ClearAllBetOnTable()
	{
		if (bIsnewBet)
		{
			dBalance += bets.totalBet;
			balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
		}
		bets.Clear();
		totalBetLabel.text = "";
		bIsRebetNSpinOn = false;
		bIsnewBet = true;
		clearButton.SetActive(false);
		rebetButton.SetActive(false);
	}

	public void RefreshChips()
	{
		stopBlinkRefresh();
	}

	private void strtBlinkRefresh()
	{
		RefreshButton.SetActive(true);
		StartCoroutine("blinkButton");
	}

	/// <summary>
	/// Adds the accepted top-up and splits the balance again into whole part and fraction.
	/// </summary>
	private void stopBlinkRefresh()
	{
		StopCoroutine("blinkButton");
		isRefreshChips = false;
		RefreshButton.SetActive(false);
		double_dBalance = dBalance + fractdBalance + refreshAmt;
		refreshAmt = 0;
		dBalance = (int)double_dBalance;
		fractdBalance = double_dBalance - dBalance;
		balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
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
	public void LevelSelect()
	{
		sfxServer.Send(new LeaveRoomRequest());
		sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
		sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
	}

	public override double BetAmt()
	{
		return betAmt;
	}

	public override bool BIsTableMaxBetLimit()
	{
		return bIsTableMaxBetLimit;
	}

	public override bool BIsWheelRotating()
	{
		return bIsWheelRotating;
	}
}
