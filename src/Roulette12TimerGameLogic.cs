using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

/// <summary>
/// Table logic of the twelve-number timer roulette: the round's clock opens and closes betting, the
/// bets go out by themselves when it closes, and the server's "MR" spins the wheel and settles the
/// hand. Numbers and limits are those of the plain twelve-number table.
/// </summary>
public class Roulette12TimerGameLogic : Roulette12TimerGameManager
{
	/// <summary>
	/// The balance is kept as a whole part (dBalance), from which every bet is taken, and a fraction
	/// (fractdBalance) that is only shown.
	/// </summary>
	private double double_dBalance, dBalance, fractdBalance;

	public Roulette12TimerBaseRotation innerWheel, baseWheel;
	private Roulette12TimerShowResults results;
	private Roulette12TimerBallSpeedManager ballManager;
	private BingoAtlas bingoAtlas;

	public GameObject clearButton, rebetButton, doubleButton, RefreshButton, otherScript;
	public Text winLabel, previousResultsLabel, balanceLabel, playerIDLabel, hid, alert, TimerLabel;
	public Button leaveTable;
	public Transform ballPosition;
	public Transform ChipObj;
	public AudioClip clipSound;
	public AudioClip SpinSounds;
	public bool isWheelRotating;
	public bool isRefreshChips;

	private GameObject pinkCircle, AlertBox, AlertLabel;
	private Vector3 baseBallPosition;
	private double arrivedBalance, tempDBalance, refreshAmt;
	private string winAmt = "", m_sHandID = "";
	private bool isRefreshTaken, bIsRebetNSpinOn, bIsRebet, betAcceptFlag, sentStatusFlag, clr;
	private bool bIsnewBet = true, bIsInitbet = true;

	/// <summary>
	/// Seconds of the round (its length is NetworkManager's Specialroulette12value): bets are taken
	/// until ten seconds before totalTimer, sent at deltatime, and the result is due at totalTimer.
	/// </summary>
	private int totalTimer = 35, deltatime = 29;
	private float tot;
	private string loadLevelLabel = "SpecialRoulette12Timer";
	/// <summary>
	/// Hash of the instance started last; only it acts on "MR".
	/// </summary>
	private static int HashId = -1;
	private LinkedList<string> pr = new LinkedList<string>();
	private LinkedList<string> handslist = new LinkedList<string>();

	/// <summary>
	/// Running stake per number (0 to 12), for the cap STRAIGHTMAX on any one number.
	/// </summary>
	private double[] doublearrbets = new double[20];
	private double STRAIGHTMAX = 3000;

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
		results = (Roulette12TimerShowResults)FindObjectOfType(typeof(Roulette12TimerShowResults));
		bingoAtlas = otherScript.GetComponent<BingoAtlas>();
		pinkCircle = GameObject.Find("pink_circle");
		networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
		sfxServer = networkManager.SfxServer;
		sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);

		allBets = new SFSArray();
		allBetsInfo = new List<betInfo>();
		baseBallPosition = ballPosition.position;
		ballManager = ballPosition.parent.GetComponent<Roulette12TimerBallSpeedManager>();

		maxTotalBetLimit = 1000000;
		clearButton.SetActive(false);
		doubleButton.SetActive(false);
		rebetButton.SetActive(false);
		RefreshButton.SetActive(false);
		GetComponent<AudioSource>().clip = clipSound;
		playerIDLabel.text = networkManager.userID;
		HashId = GetHashCode();
		StartCoroutine(GetBalance());
		AlertBox = GameObject.Find("AlertBox");
		AlertLabel = GameObject.Find("AlertMsg");
		hideAlertBox();
		initmaxbets();
	}

	private void initmaxbets()
	{
		for (int i = 0; i < doublearrbets.Length; i++)
		{
			doublearrbets[i] = 0;
		}
	}

	private void hideAlertBox()
	{
		alert.text = "";
		AlertBox.SetActive(false);
		AlertLabel.GetComponent<Text>().text = "";
	}

	private IEnumerator HideAlert()
	{
		yield return new WaitForSeconds(2);
		hideAlertBox();
	}

	public void ShowTweenLabel(string label)
	{
		alert.text = "Alert !";
		AlertBox.SetActive(true);
		AlertLabel.GetComponent<Text>().text = label;
		StartCoroutine(HideAlert());
	}

	private IEnumerator GetBalance()
	{
		yield return new WaitForSeconds(0.01f);
		double_dBalance = networkManager.DRealChips;
		dBalance = (int)double_dBalance;
		fractdBalance = double_dBalance - dBalance;
		ShowBalance();
	}

	private void ShowBalance()
	{
		balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
	}

	/// <summary>
	/// Moves the network time offset so that the round reads second v now.
	/// </summary>
	private void setCorrection(int v)
	{
		networkManager.timeValue += v - ((int)(NetworkManager.st.ElapsedMilliseconds / 1000) + networkManager.getTimeValue);
	}

	/// <summary>
	/// Steps the round once per fixed tick: tot is the second of the round. Betting is open (green,
	/// then yellow from 25 seconds left) until 10 seconds before totalTimer (red); the bets go out at
	/// deltatime; after totalTimer the ring is blank, and near the end of the round a table that
	/// still holds chips offers the rebet.
	/// </summary>
	private void FixedUpdate()
	{
		if (networkManager.waitFlag == false)
		{
			return;
		}
		networkManager.setTimeValue12((int)(NetworkManager.st.ElapsedMilliseconds / 1000));
		tot = (int)(NetworkManager.st.ElapsedMilliseconds / 1000) + networkManager.getTimeValue;
		checkNetWork();
		if (tot == deltatime && sentStatusFlag == false)
		{
			sentStatusFlag = true;
			SendRoundBets();
		}
		if (tot == 0)
		{
			ShowTweenLabel(totalBet > 0 ? "Please click on Prev button" : "Please Place The Bet");
		}
		if (networkManager.totflag == false)
		{
			if (tot >= 0 && tot <= totalTimer)
			{
				if (totalTimer - tot <= 10)
				{
					// Once, when betting closes.
					if (betAcceptFlag == true)
					{
						AppendPrevResult();
						results.ClearBet();
					}
					betAcceptFlag = false;
					pinkCircle.GetComponent<Image>().color = Color.red;
					leaveTable.interactable = false;
				}
				else
				{
					betAcceptFlag = true;
					pinkCircle.GetComponent<Image>().color = totalTimer - tot <= 25 ? Color.yellow : Color.green;
					leaveTable.interactable = true;
				}
				pinkCircle.GetComponent<Image>().fillAmount = 1 - tot / totalTimer;
				if (tot == totalTimer)
				{
					networkManager.totflag = true;
					betAcceptFlag = false;
				}
				TimerLabel.text = "Time Left: " + (totalTimer - tot);
			}
		}
		else
		{
			if (tot > totalTimer && tot <= networkManager.Specialroulette12value)
			{
				betAcceptFlag = false;
				pinkCircle.GetComponent<Image>().color = Color.clear;
				pinkCircle.GetComponent<Image>().fillAmount = 0;
				TimerLabel.text = " ";
			}
			if (tot >= networkManager.Specialroulette12value - 1)
			{
				sentStatusFlag = false;
				checkNclearReBet();
				if (totalBet > 0)
				{
					rebetButton.SetActive(true);
					bIsRebetNSpinOn = true;
				}
			}
		}
	}

	/// <summary>
	/// The round's bets: a first or rebet round sends the table (an empty list when it holds none);
	/// a round left without Rebet or new chips is cleared and sends an empty list.
	/// </summary>
	private void SendRoundBets()
	{
		if (bIsRebet == true || bIsInitbet == true)
		{
			if (bIsRebet == true)
			{
				bIsRebet = false;
			}
			else if (totalBet > 0)
			{
				bIsInitbet = false;
			}
			if (totalBet > 0)
			{
				SendBetDetails();
			}
			else
			{
				SendEmptyBetDetails();
			}
			clearButton.SetActive(false);
			doubleButton.SetActive(false);
		}
		else
		{
			ClearAllBetOnTable();
			SendEmptyBetDetails();
		}
	}

	private void checkNetWork()
	{
		if (sfxServer.IsConnected == false)
		{
			ShowTweenLabel("Please Wait Network is not Responding");
			networkManager.reLoadLoginScreen();
		}
	}

	private void checkNetWork1()
	{
		ShowTweenLabel("Please Wait Network is not Responding");
		networkManager.reLoadLoginScreen();
	}

	/// <summary>
	/// Runs every check and shows each failure; false if any fails.
	/// </summary>
	private bool checkValidness(int bettype, string betpos, int minBet, int maxBet, double amount)
	{
		bool flag = true;
		if (totalBet >= maxTotalBetLimit)
		{
			ShowTweenLabel("Max Bet Limit Reached!");
			flag = false;
		}
		if (dBalance <= 0 || amount > dBalance)
		{
			ShowTweenLabel("Insufficient Balance To Place Bet");
			flag = false;
		}
		if (getBetAmtOnPos(bettype, betpos) + amount < minBet)
		{
			ShowTweenLabel(dBalance < minBet ? "Insufficient Balance To Place Bet" : "Minimum Bet Amount is :" + minBet);
			flag = false;
		}
		if (getBetAmtOnPos(bettype, betpos) >= maxBet)
		{
			ShowTweenLabel("Maximum Bet Amount is :" + maxBet);
			flag = false;
		}
		return flag;
	}

	private double getBetAmtOnPos(int bettype, string betPos)
	{
		double amt = 0;
		for (int i = 0; i < allBets.Size(); i++)
		{
			ISFSObject currObj = allBets.GetSFSObject(i);
			if (betPos == currObj.GetUtfString(betPosition) && bettype == currObj.GetInt(betType))
			{
				amt += currObj.GetDouble(betAmount);
			}
		}
		return amt;
	}

	/// <summary>
	/// When the balance no longer covers last round's stake, the table is cleared; false then.
	/// </summary>
	private bool checkNclearReBet()
	{
		if (dBalance < prevBetTotal)
		{
			ClearAllBetOnTable();
			AppendPrevResult();
			return false;
		}
		return true;
	}

	/// <summary>
	/// Places one chip on a spot: refused while a rebet is pending or when a number it covers would
	/// pass STRAIGHTMAX; the chip is cut to the spot's maximum and to the balance, then added to the
	/// bet already on the spot or placed as a new one.
	/// </summary>
	public override void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
	{
		if (bIsRebetNSpinOn == true)
		{
			ShowTweenLabel("Please Click on Prev button");
			return;
		}
		if (checkMaxBetForStraightBets(getnos(_betType, int.Parse(_betPos)), betAmt))
		{
			ShowTweenLabel("Max straight bet is " + STRAIGHTMAX);
			return;
		}
		if (results.isAnim)
		{
			results.clearAnim();
			AppendPrevResult();
		}
		winLabel.text = "";
		if (checkValidness(_betType, _betPos, _minBet, _maxBet, betAmt) == false)
		{
			return;
		}
		// First chip after a spin: last round's chips stay and are charged again if the balance
		// covers them.
		if (bIsnewBet == false)
		{
			if (checkNclearReBet())
			{
				totalBet = prevBetTotal;
				dBalance -= totalBet;
			}
			prevBetTotal = 0;
			bIsnewBet = true;
			bIsRebetNSpinOn = false;
		}
		double tempAmt = betAmt;
		if (tempAmt > _maxBet)
		{
			tempAmt = _maxBet;
			ShowTweenLabel("Max Bet Limit Reached!");
		}
		if (tempAmt > dBalance)
		{
			if (getBetAmtOnPos(_betType, _betPos) + dBalance > _minBet)
			{
				tempAmt = dBalance;
			}
			else
			{
				ShowTweenLabel("Insufficient balance to play");
				return;
			}
		}
		if (CheckForOverrideBet(_betPos, _betType, tempAmt, _maxBet))
		{
			return;
		}
		if (totalBet + tempAmt > maxTotalBetLimit)
		{
			ShowTweenLabel("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
			return;
		}
		totalBet += tempAmt;
		GetComponent<AudioSource>().clip = clipSound;
		GetComponent<AudioSource>().Play();
		totalBetLabel.text = totalBet.ToString();
		dBalance -= tempAmt;
		updateBetamounts(getnos(_betType, int.Parse(_betPos)), tempAmt);
		ShowBalance();
		Transform clonedChip = (Transform)Instantiate(ChipObj);
		clonedChip.SetParent(GameObject.Find("BetRegion").transform);
		clonedChip.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		clonedChip.position = _betCollider.bounds.center;
		clonedChip.localEulerAngles = new Vector3(0, 0, 0);
		clonedChip.GetComponentInChildren<Text>().text = tempAmt.ToString();
		// allBetsInfo and allBets grow together, so one index names both the chip and its bet.
		allBetsInfo.Add(new betInfo(clonedChip, _betCollider, _maxBet));
		SFSObject currBetObject = new SFSObject();
		currBetObject.PutInt(betType, _betType);
		currBetObject.PutUtfString(betPosition, _betPos);
		currBetObject.PutDouble(betAmount, tempAmt);
		currBetObject.PutInt(maxbetlimit, _maxBet);
		allBets.AddSFSObject(currBetObject);
		clearButton.SetActive(true);
		doubleButton.SetActive(true);
	}

	/// <summary>
	/// True if an even share of the chip would take any number it covers past STRAIGHTMAX.
	/// </summary>
	private bool checkMaxBetForStraightBets(int[] betson, double betamt)
	{
		double share = betamt / betson.Length;
		for (int i = 0; i < betson.Length; i++)
		{
			if (Utils.getCustomRoundedNumber(doublearrbets[betson[i]], 2) + Utils.getCustomRoundedNumber(share, 2) - STRAIGHTMAX > 0)
			{
				return true;
			}
		}
		return false;
	}

	private void updateBetamounts(int[] betson, double amt)
	{
		for (int i = 0; i < betson.Length; i++)
		{
			doublearrbets[betson[i]] += amt / betson.Length;
		}
	}

	private void clearBetamountsArray(int[] clearson, double betamt)
	{
		double share = betamt / clearson.Length;
		for (int i = 0; i < clearson.Length; i++)
		{
			if (Math.Round(doublearrbets[clearson[i]]) >= Math.Round(share))
			{
				doublearrbets[clearson[i]] -= share;
			}
		}
	}

	/// <summary>
	/// Adds the chip to a bet already on the spot; true when such a bet exists, whether the chip was
	/// taken or refused at a limit.
	/// </summary>
	private bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet)
	{
		for (int i = 0; i < allBets.Size(); i++)
		{
			ISFSObject currBetObject = allBets.GetSFSObject(i);
			if (_betPos != currBetObject.GetUtfString(betPosition) || _betType != currBetObject.GetInt(betType))
			{
				continue;
			}
			double onSpot = currBetObject.GetDouble(betAmount);
			if (onSpot == _maxBet || bIsTableMaxBetLimit)
			{
				ShowTweenLabel("Max Bet Limit Reached!");
				return true;
			}
			if (amt + totalBet > maxTotalBetLimit)
			{
				ShowTweenLabel("Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!");
				return true;
			}
			if (onSpot + amt > _maxBet)
			{
				ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
				return true;
			}
			totalBet += amt;
			dBalance -= amt;
			updateBetamounts(getnos(_betType, int.Parse(_betPos)), amt);
			ShowBalance();
			totalBetLabel.text = totalBet.ToString();
			allBetsInfo[i].chipsPlaced.GetComponentInChildren<Text>().text = (onSpot + amt).ToString();
			currBetObject.PutDouble(betAmount, onSpot + amt);
			GetComponent<AudioSource>().clip = clipSound;
			GetComponent<AudioSource>().Play();
			return true;
		}
		return false;
	}

	/// <summary>
	/// "MR" carries the round's result, win, hand id and the server balance, which is shown when the
	/// wheel stops; "refreshChips" offers a top-up, held until the wheel stops during a spin.
	/// </summary>
	protected override void OnGameMoveResponse(BaseEvent evt)
	{
		string cmd = (string)evt.Params["cmd"];
		ISFSObject msg = (SFSObject)evt.Params["params"];
		if (Application.loadedLevelName != loadLevelLabel)
		{
			return;
		}
		if (cmd == "MR")
		{
			if (GetHashCode() == HashId)
			{
				StartWheelRotation();
				try
				{
					DestFinalWheelPosition(msg.GetUtfString("result"));
				}
				catch (Exception e)
				{
					checkNetWork1();
				}
				winAmt = msg.GetUtfString("winamount");
				arrivedBalance = double.Parse(msg.GetUtfString("realchips"));
				try
				{
					// A hand id of "0" means no hand of this player in the round; one seen before
					// means a lost connection.
					m_sHandID = msg.GetUtfString("handid").Trim();
					if (m_sHandID != "0")
					{
						if (handslist.Contains(m_sHandID))
						{
							ShowTweenLabel("Network Disconnected");
							checkNetWork1();
						}
						else
						{
							handslist.AddFirst(m_sHandID);
						}
					}
				}
				catch (Exception e)
				{
				}
				// The result is due at totalTimer; the clock is set there.
				setCorrection(totalTimer);
			}
			clr = false;
		}
		else if (cmd == "refreshChips")
		{
			isRefreshChips = true;
			if (bIsWheelRotating)
			{
				tempDBalance = msg.GetDouble("realchips");
				return;
			}
			if (isRefreshTaken == false)
			{
				refreshAmt = msg.GetDouble("refreshAmount");
				strtBlinkRefresh();
				isRefreshTaken = true;
			}
			else
			{
				refreshAmt += msg.GetDouble("refreshAmount");
			}
		}
	}

	/// <summary>
	/// Sends the table's bets as "MDOS" under "MD" to the joined room.
	/// </summary>
	public override void SendBetDetails()
	{
		SFSObject obj = new SFSObject();
		obj.PutSFSArray("MDOS", allBets);
		sfxServer.Send(new ExtensionRequest("MD", obj, sfxServer.LastJoinedRoom));
	}

	public void SendEmptyBetDetails()
	{
		SFSObject obj = new SFSObject();
		obj.PutSFSArray("MDOS", new SFSArray());
		sfxServer.Send(new ExtensionRequest("MD", obj, sfxServer.LastJoinedRoom));
	}

	public void DestFinalWheelPosition(string r1Pos)
	{
		innerWheel.SetResult(int.Parse(r1Pos));
		ballManager.SetPosition(int.Parse(r1Pos));
	}

	/// <summary>
	/// Puts the last result first on the results strip, once per round (clr); the newest five show.
	/// </summary>
	private void AppendPrevResult()
	{
		if (clr == false)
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
			hid.text = "";
			winLabel.text = "";
			clr = true;
		}
	}

	/// <summary>
	/// Spins the wheel and the ball for the result; the stake becomes last round's for the rebet.
	/// </summary>
	public override void StartWheelRotation()
	{
		GetComponent<Roulette12TimerCloseCam>().m_bGetBallPos = false;
		Roulette12TimerBaseRotation.m_bkeepRotating = false;
		GetComponent<AudioSource>().clip = SpinSounds;
		GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().loop = true;
		ballPosition.position = baseBallPosition;
		ballPosition.rotation = Quaternion.identity;
		bIsWheelRotating = true;
		isWheelRotating = true;
		ballManager.OnBallAddVelocity();
		baseWheel.StartRotating();
		prevBetTotal = totalBet;
		clearButton.SetActive(false);
		doubleButton.SetActive(false);
		rebetButton.SetActive(false);
		bIsnewBet = false;
	}

	/// <summary>
	/// The wheel has stopped: win and hand id show, the server's balance (or a top-up that came
	/// during the spin) replaces the local one, and the chips are hidden until a rebet.
	/// </summary>
	public override void CheckIfWheelHasStop()
	{
		GetComponent<Roulette12TimerCloseCam>().SetCamPosition();
		winAmt = Math.Round(double.Parse(winAmt), 2).ToString();
		if (m_sHandID != "0")
		{
			winLabel.text = winAmt;
			hid.text = m_sHandID;
		}
		else
		{
			winLabel.text = "";
			hid.text = "-----";
		}
		double_dBalance = isRefreshChips ? tempDBalance : arrivedBalance;
		dBalance = (int)double_dBalance;
		fractdBalance = double_dBalance - dBalance;
		if (isRefreshChips)
		{
			tempDBalance = 0;
			isRefreshChips = false;
		}
		ShowBalance();
		foreach (betInfo x in allBetsInfo)
		{
			x.chipsPlaced.gameObject.SetActive(false);
		}
		bIsWheelRotating = false;
		isWheelRotating = false;
		winAmt = "";
	}

	/// <summary>
	/// Chip selectors: betChips is indexed by lastBetChip - 1, 0 meaning none yet. The chosen chip is
	/// enlarged and disabled, the one before restored.
	/// </summary>
	private void SelectChip(double amount, int chip)
	{
		betAmt = amount;
		if (lastBetChip != 0)
		{
			betChips[lastBetChip - 1].interactable = true;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1, 1, 1);
		}
		lastBetChip = chip;
		GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		betChips[lastBetChip - 1].interactable = false;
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

	public void AddChip3k()
	{
		SelectChip(3000, 8);
	}

	/// <summary>
	/// Removes every chip and bet; the stake goes back to the balance only if it was charged in this
	/// round (bIsnewBet), not when the spin has settled it.
	/// </summary>
	protected override void ClearAllBetOnTable()
	{
		while (allBets.Size() != 0)
		{
			allBets.RemoveElementAt(allBets.Size() - 1);
		}
		foreach (betInfo x in allBetsInfo)
		{
			Destroy(x.chipsPlaced.gameObject);
			x.betCollider.enabled = true;
		}
		allBetsInfo.Clear();
		if (bIsnewBet == true)
		{
			dBalance += totalBet;
			ShowBalance();
		}
		prevBetTotal = totalBet;
		totalBet = 0;
		bIsTableMaxBetLimit = false;
		totalBetLabel.text = "";
		winLabel.text = "";
		results.ClearBet();
		bIsRebetNSpinOn = false;
		clearButton.SetActive(false);
		doubleButton.SetActive(false);
		rebetButton.SetActive(false);
		bIsnewBet = true;
		bIsInitbet = true;
		bIsRebet = false;
		initmaxbets();
	}

	/// <summary>
	/// True, with the reason shown, while the table takes no change: during a spin, with a top-up
	/// waiting, or with betting closed.
	/// </summary>
	private bool IsTableLocked()
	{
		if (isWheelRotating == true)
		{
			ShowTweenLabel("Please wait");
			return true;
		}
		if (isRefreshChips == true)
		{
			ShowTweenLabel("Accept Refresh Amount");
			return true;
		}
		if (BetAcceptFlag == false)
		{
			ShowTweenLabel("No More Play Please");
			return true;
		}
		return false;
	}

	public void ClearAllBet()
	{
		if (IsTableLocked())
		{
			return;
		}
		AppendPrevResult();
		ClearAllBetOnTable();
	}

	/// <summary>
	/// Removes the bet on the spot and refunds it; while a rebet is pending, the rest of last round's
	/// stake is charged instead and a new hand begins.
	/// </summary>
	public void RemoveBet(int _betType, string _betPos)
	{
		for (int i = 0; i < allBets.Size(); i++)
		{
			ISFSObject currBetObject = allBets.GetSFSObject(i);
			if (currBetObject.GetInt(betType) != _betType || currBetObject.GetUtfString(betPosition) != _betPos)
			{
				continue;
			}
			double amt = currBetObject.GetDouble(betAmount);
			clearBetamountsArray(getnos(_betType, int.Parse(_betPos)), amt);
			totalBet -= amt;
			if (bIsRebetNSpinOn == false)
			{
				dBalance += amt;
			}
			else
			{
				if (bIsnewBet == false)
				{
					prevBetTotal = 0;
					dBalance -= totalBet;
					bIsnewBet = true;
					bIsRebetNSpinOn = false;
				}
				prevBetTotal = totalBet;
			}
			totalBetLabel.text = totalBet.ToString();
			ShowBalance();
			Destroy(allBetsInfo[i].chipsPlaced.gameObject);
			allBets.RemoveElementAt(i);
			allBetsInfo.RemoveAt(i);
			bIsTableMaxBetLimit = false;
			break;
		}
		if (allBets.Size() == 0)
		{
			clearButton.SetActive(false);
			doubleButton.SetActive(false);
		}
	}

	/// <summary>
	/// Brings back last round's hidden chips and charges their total; they go out with the round's
	/// bets (bIsRebet).
	/// </summary>
	public void Rebet()
	{
		if (BetAcceptFlag == false)
		{
			ShowTweenLabel("No More Play Please");
			return;
		}
		if (isRefreshChips == true)
		{
			ShowTweenLabel("Accept Refresh Amount");
			return;
		}
		if (bIsWheelRotating == true)
		{
			return;
		}
		if (dBalance - totalBet < 0)
		{
			ShowTweenLabel("Insufficient Balance");
			rebetButton.SetActive(false);
			ClearAllBet();
			return;
		}
		dBalance -= totalBet;
		ShowBalance();
		bIsnewBet = true;
		bIsInitbet = false;
		AppendPrevResult();
		results.ClearBet();
		bIsRebetNSpinOn = false;
		rebetButton.SetActive(false);
		clearButton.SetActive(true);
		doubleButton.SetActive(true);
		foreach (betInfo x in allBetsInfo)
		{
			x.chipsPlaced.gameObject.SetActive(true);
		}
		totalBetLabel.text = prevBetTotal.ToString();
		bIsRebet = true;
		winLabel.text = "";
	}

	/// <summary>
	/// Doubles every bet: refused when any bet would pass its spot's maximum, a number would pass
	/// STRAIGHTMAX, or the balance cannot cover the stake again.
	/// </summary>
	public void DoubleBet()
	{
		if (IsTableLocked())
		{
			return;
		}
		for (int i = 0; i < allBets.Size(); i++)
		{
			if (allBets.GetSFSObject(i).GetDouble(betAmount) * 2 > allBetsInfo[i].maxBet)
			{
				ShowTweenLabel("Some Bets Will Reach MaxBet Limit, While Doing Double");
				return;
			}
		}
		for (int i = 0; i < doublearrbets.Length; i++)
		{
			if (doublearrbets[i] * 2 > STRAIGHTMAX)
			{
				ShowTweenLabel("Max Straight Bet Reached ");
				return;
			}
		}
		if (totalBet + totalBet > maxTotalBetLimit)
		{
			ShowTweenLabel("Spot play Reached MaxBet ");
			return;
		}
		if (totalBet > dBalance)
		{
			ShowTweenLabel("Insufficient Balance!");
			return;
		}
		results.ClearBet();
		AppendPrevResult();
		bIsRebetNSpinOn = false;
		for (int i = 0; i < allBets.Size(); i++)
		{
			double amt = allBets.GetSFSObject(i).GetDouble(betAmount);
			allBets.GetSFSObject(i).PutDouble(betAmount, amt * 2);
			allBetsInfo[i].chipsPlaced.GetComponentInChildren<Text>().text = (amt * 2).ToString();
		}
		dBalance -= totalBet;
		totalBet += totalBet;
		totalBetLabel.text = totalBet.ToString();
		ShowBalance();
		for (int i = 0; i < doublearrbets.Length; i++)
		{
			doublearrbets[i] *= 2;
		}
	}

	public void RefreshChips()
	{
		StopCoroutine("blinkButton");
		isRefreshChips = false;
		RefreshButton.SetActive(false);
		double_dBalance = dBalance + refreshAmt + fractdBalance;
		refreshAmt = 0;
		dBalance = (int)double_dBalance;
		fractdBalance = double_dBalance - dBalance;
		ShowBalance();
		isRefreshTaken = false;
	}

	private void strtBlinkRefresh()
	{
		RefreshButton.SetActive(true);
		StartCoroutine("blinkButton");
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
	/// Leaves the room, asks for chips for the lobby, then stops listening.
	/// </summary>
	public void LevelSelect()
	{
		sfxServer.Send(new LeaveRoomRequest());
		sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
		sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
	}

	/// <summary>
	/// The numbers a bet covers, as on the plain twelve-number table: outside 1 and 4 the odd numbers,
	/// 2 and 3 the even; splits, streets, corners, the zero bets, dozens 1-6, 4-9, 7-12 and columns.
	/// </summary>
	public int[] getnos(int bettype, int betpos)
	{
		switch (bettype)
		{
			case 0:
				if (betpos >= 1 && betpos <= 4)
				{
					int[] outside = new int[6];
					for (int i = 0; i < 6; i++)
					{
						outside[i] = betpos == 1 || betpos == 4 ? 2 * i + 1 : 2 * (i + 1);
					}
					return outside;
				}
				break;
			case 1:
				return new int[] { betpos };
			case 2:
				switch ((betpos - 1) / 3)
				{
					case 0:
						return new int[] { 3 * betpos - 2, 3 * betpos + 1 };
					case 1:
						return new int[] { 3 * (betpos - 3) - 1, 3 * (betpos - 3) + 2 };
					case 2:
						return new int[] { 3 * (betpos - 5) - 3, 3 * (betpos - 5) };
					case 3:
					case 4:
					case 5:
						return new int[] { 3 * ((betpos - 10) % 4) + 1 + (betpos - 10) / 4, 3 * ((betpos - 10) % 4) + 2 + (betpos - 10) / 4 };
				}
				return new int[2];
			case 3:
				return new int[] { 3 * betpos - 2, 3 * betpos - 1, 3 * betpos };
			case 4:
				if (betpos < 4)
				{
					return new int[] { 3 * betpos - 2, 3 * betpos - 1, 3 * betpos + 1, 3 * betpos + 2 };
				}
				return new int[] { 3 * ((betpos + 1) % 4) - 1, 3 * ((betpos + 1) % 4), 3 * ((betpos + 1) % 4) + 2, 3 * ((betpos + 1) % 4) + 3 };
			case 5:
				switch (betpos)
				{
					case 2:
						return new int[] { 0, 1 };
					case 3:
						return new int[] { 0, 2 };
					case 5:
						return new int[] { 3, 0 };
					case 6:
						return new int[] { 0, 1, 2 };
					case 8:
						return new int[] { 2, 0, 3 };
					case 9:
						return new int[] { 0, 1, 2, 3 };
				}
				break;
			case 7:
				if (betpos >= 1 && betpos <= 3)
				{
					int[] dozen = new int[6];
					for (int i = 0; i < 6; i++)
					{
						dozen[i] = 3 * (betpos - 1) + i + 1;
					}
					return dozen;
				}
				break;
			case 8:
				if (betpos >= 1 && betpos <= 3)
				{
					int[] column = new int[4];
					for (int i = 0; i < 4; i++)
					{
						column[i] = 3 * i + betpos;
					}
					return column;
				}
				break;
		}
		return null;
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
