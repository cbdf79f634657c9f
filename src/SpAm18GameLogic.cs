using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

/// <summary>
/// Table logic of the plain 18-number roulette: chips, bets and their limits, the spin request,
/// the wheel result, the balance and the rebet of the last stake. Pocket 19 stands for "00".
/// </summary>
public class SpAm18GameLogic : SpAm18GameManager
{
	/// <summary>
	/// The balance is kept as a whole part (dBalance) that bets are taken from and a fraction
	/// (fractdBalance) that is only shown.
	/// </summary>
	private double double_dBalance;
	private double dBalance;
	private double fractdBalance;

	public SpAm18BaseRotation innerWheel;
	public SpAm18BaseRotation baseWheel;
	private SpAm18ShowResults results;

	public GameObject spinButton;
	public GameObject clearButton;
	public GameObject rebetButton;
	public Text winLabel;
	public Text previousResultsLabel;
	public Text balanceLabel;
	public Text playerIDLabel;
	public Text hid;
	public Transform ballPosition;
	public Transform ChipObj;

	public AudioClip clipSound;
	public AudioClip SpinSounds;

	private Vector3 baseBallPosition;
	private SpAm18BallSpeedManager ballManager;
	private string winAmt = "0";
	private string handID = "";
	private double arrivedBalance;

	/// <summary>
	/// bIsnewBet is true while the chips on the table were charged for the coming spin; after a
	/// spin they belong to the settled hand until Rebet charges them again.
	/// </summary>
	private bool bIsnewBet = true;
	private bool bIsRebetNSpinOn = false;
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
	/// <summary>
	/// False while the result of the last spin waits to go on the results strip.
	/// </summary>
	private bool clr = true;
	private string loadLevelLabel = "SpecialAmRoulette18";
	private static int HashId = -1;

	/// <summary>
	/// The bets on the table (19 for "00"); no number may hold more than 5000.
	/// </summary>
	private SpAmBets bets = new SpAmBets(18, 5000);

	public double getDBalance()
	{
		return dBalance;
	}

	protected override void Start()
	{
		results = (SpAm18ShowResults)FindObjectOfType(typeof(SpAm18ShowResults));
		bingoAtlas = otherScript.GetComponent<BingoAtlas>();
		networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
		sfxServer = networkManager.SfxServer;
		sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);

		baseBallPosition = ballPosition.position;
		ballManager = ballPosition.parent.GetComponent<SpAm18BallSpeedManager>();

		maxTotalBetLimit = 1000000;
		spinButton.SetActive(false);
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
	/// Places one chip of the selected amount on a bet spot: the per-pocket cap first, then the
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
		spinButton.SetActive(true);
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
			spinButton.SetActive(false);
			clearButton.SetActive(false);
		}
	}

	/// <summary>
	/// Spin: sends the bets once; the wheel turns when the result arrives.
	/// </summary>
	public void sendBetsInfo()
	{
		if (isRefreshChips)
		{
			ShowTweenLabel("Accept Refresh Amount");
			return;
		}
		if (bIsWheelRotating || bets.Count == 0)
		{
			return;
		}
		AppendPrevResult();
		results.ClearBet();
		winLabel.text = "";
		hid.text = "";
		bIsWheelRotating = true;
		isWheelRotating = true;
		SendBetDetails();
		spinButton.SetActive(false);
		clearButton.SetActive(false);
	}

	public override void SendBetDetails()
	{
		SFSObject obj = new SFSObject();
		obj.PutSFSArray("MDOS", bets.allBets);
		sfxServer.Send(new ExtensionRequest("MD", obj, sfxServer.LastJoinedRoom));
	}

	/// <summary>
	/// "MR" with comment "0" spins the wheel to "wheelresult" and holds win, hand id and the
	/// server's balance until it stops; any other comment refunds the stake. "refreshChips" offers
	/// a top-up, or during a spin replaces the balance the spin ends with.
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
			if ("0" == moveParams.GetUtfString("comment").Trim())
			{
				arrivedBalance = double.Parse(moveParams.GetUtfString("realchips"));
				winAmt = moveParams.GetUtfString("winamount");
				handID = moveParams.GetUtfString("handid").Trim();
				StartWheelRotation();
				DestFinalWheelPosition(moveParams.GetUtfString("wheelresult"));
			}
			else
			{
				ShowTweenLabel("Internal server problem occured please try again");
				bIsWheelRotating = false;
				isWheelRotating = false;
				ClearAllBet();
			}
		}
		else if (cmd == "refreshChips")
		{
			isRefreshChips = true;
			if (bIsWheelRotating)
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
	/// Sets the pocket that the wheel reports and the ball lands in.
	/// </summary>
	public void DestFinalWheelPosition(string r1Pos)
	{
		innerWheel.SetResult(int.Parse(r1Pos));
		ballManager.SetPosition(int.Parse(r1Pos));
	}

	public override void StartWheelRotation()
	{
		GetComponent<SpAm18CloseCam>().m_bGetBallPos = false;
		SpAm18BaseRotation.m_bkeepRotating = false;
		GetComponent<AudioSource>().clip = SpinSounds;
		GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().loop = true;
		ballPosition.position = baseBallPosition;
		ballPosition.rotation = Quaternion.identity;
		ballManager.OnBallAddVelocity();
		baseWheel.StartRotating();
		bIsnewBet = false;
	}

	/// <summary>
	/// Called by the pocket that catches the ball, before the wheel shows the number: the hand is
	/// settled with the server's balance and the chips stay on the table for Rebet.
	/// </summary>
	public override void CheckIfWheelHasStop()
	{
		GetComponent<SpAm18CloseCam>().SetCamPosition();
		winAmt = Math.Round(double.Parse(winAmt), 2).ToString();
		winLabel.text = winAmt;
		hid.text = handID == "0" ? "-----" : handID;
		if (isRefreshChips)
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
		clr = false;
		bIsWheelRotating = false;
		isWheelRotating = false;
		rebetButton.SetActive(true);
		bIsRebetNSpinOn = true;
	}

	/// <summary>
	/// Puts the last spin's result first on the results strip, once, when the table moves on; the
	/// strip shows the newest six.
	/// </summary>
	private void AppendPrevResult()
	{
		if (clr)
		{
			return;
		}
		clr = true;
		pr.AddFirst(results.previewsResult);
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
	/// Charges the last stake again and offers Spin with the same chips; without the balance for it
	/// the table is cleared.
	/// </summary>
	public void Rebet()
	{
		if (isRefreshChips)
		{
			ShowTweenLabel("Accept Refresh Amount");
			return;
		}
		if (bIsWheelRotating)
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
		balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
		bIsnewBet = true;
		AppendPrevResult();
		results.ClearBet();
		winLabel.text = "";
		hid.text = "";
		spinButton.SetActive(true);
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
		ClearAllBetOnTable();
	}

	/// <summary>
	/// Removes every chip; the stake is given back only while it was charged for the coming spin.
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
		winLabel.text = "";
		results.ClearBet();
		bIsRebetNSpinOn = false;
		bIsnewBet = true;
		spinButton.SetActive(false);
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
