using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Newtonsoft.Json.Linq;
public class ERGameLogicTimer:ERGameManagerTimer
{
	private double double_dBalance=0;
	private double dBalance=0;
	private double fractdBalance=0;
	public Transform wheelPanel;
	public ERBaseRotationTimer innerWheel, baseWheel;
	private ERShowResultsTimer results;
	public GameObject clearButton;
	public GameObject rebetButton;
	public GameObject doubleButton;
	public Text paidAmt;
	public Text winLabel;
	public Text previousResultsLabel;
	public Text balanceLabel;
	public Text playerIDLabel;
	public Text ReloginLabel;
	private double arrivedBalance=0;
	public Transform ballPosition;

	private bool individualMaxFlag=false,totalMaxFlag=false;
	public AudioClip clipSound,SpinSounds;
	protected Vector3 baseBallPosition;
	private ERBallSpeedManagerTimer ballManager;

	protected int numWheelStopMoving;
	public string num = "0";

	private int nInnerWheel;

	private bool bIsRebet;

	public bool bIsSpAmRoulette;

	private GameObject pinkCircle;

	private System.Threading.Timer t;


	private int deltatime=52;
	private int totalTimer = 60;
	private int redZone = 50;
	int tot;
	private bool bIsInitbet = true;
	private bool bIsnewBet = true;
	private string winAmt="0";
	private bool sendSpin;
	private bool sendFlag;
	private bool sentStatusFlag;
	private bool emptyflag = true;
	private double minBetAmount=2.0;
	private String loadLevelLabel ="ERouletteTimer";
	public Text TimerLabel;
	private bool finalRotationFlag;
	private bool totInitFlag;
	private bool betAcceptFlag;
	private double[] doublearrbets = new double[38];
	private double STRAIGHTMAX = 10000;
	private double OUTSTRAIGHTMAX = 50000;
	private bool bIsRebetNSpinOn=false;
	private bool isWindowopend=false;
	private double tempDBalance=0.0;
	public bool isRefreshChips;
	public GameObject RefreshButton;
	private double refreshAmt=0.0;
	private bool isRefreshTaken;
	public GameObject m_gRulesWindow;
	private GameObject AlertBox,AlertLabel;
	public Text alert;
	private GameObject[] m_gDisableClick,m_gBetRegion;
	private bool waitFlag=true;
	private int wlglucky36timervalue=69;
	private GameObject m_gHistory;
	public Text m_lBallPosLabel, m_lPlayLabel, m_lWonLabel, m_lNoLabel, m_lHandIDLabel;
	private bool ispastResult=true;
	LinkedList<String> pr = new LinkedList<String>();
	LinkedList<String> handslist = new LinkedList<String>();
	public string m_sBallPos,m_sWon,m_sHandID;
	int flag = 0, count = 0;
	bool clr=false;
	private const int OTHERBETS=0,STRAIGHT=1,SPLIT=2,STREET=3,CORNER=4,FIVE=5,LINE=6,DOZEN=7,COLUMN=8;
	public GameObject m_gBalanceBet;
	public Transform ChipbetPos;
	private bool isclearenable=false;
	private bool mrflag;
	private Vector3 chipPos = Vector3.zero;
	private bool totflag=false;
	private static int HashId = -1;
	private bool iscorrectionTime=false;
	private bool isTimeCalled=false;
	private int calsec=0;
	private Transform placement;
	public Transform pfChipPlaced;
	public GameObject androidIcon;
	public Text appMessage;
	public Button ButtonHistory,ButtonRules,leaveTable;
	public bool isWheelRotating=false;
	public GameObject m_CUICamera;
	public Text hid;
	public Transform ChipObj;
	private bool isdisable=false;
	public GameObject otherScript;
	private BingoAtlas bingoAtlas;
	public Text payoutforstraight,payoutforsplit,payoutforstreet,payoutforcorner,payoutfordozen,payoutforevenodd,payoutforsix;
	private bool refreshatend=false;
	/// <summary>
	/// The first row is not preceded by the extra blank line, and 37 is written as "00".
	/// </summary>
	public void HistoryContent()
	{
		count++;
		if (flag != 0) {
			m_lBallPosLabel.text += "\n";
			m_lPlayLabel.text += "\n";
			m_lWonLabel.text += "\n";
			m_lNoLabel.text += "\n";
			m_lHandIDLabel.text += "\n";
		}    
		if (double.Parse (m_sBallPos) == 37) 
		{
			m_lBallPosLabel.text += "\n00";
		}
		else
			m_lBallPosLabel.text += "\n" + m_sBallPos;
		
		double tot=notEnoughToRebet?totalBetCache:totalBet;
		m_lPlayLabel.text += "\n" + tot;

		m_lWonLabel.text += "\n" + m_sWon;
		m_lNoLabel.text += "\n" + count;
		m_lHandIDLabel.text += "\n" + m_sHandID;
		flag = 1;
		m_sBallPos = "";
		m_sWon = "";
		m_sHandID = "";
	}
	public GameObject m_gUICam;
	private Observer observer1;
	private bool isleavetable;
	private bool isleavetableClick;
	private bool isrefreshcame;
	private bool isinvalidres;
	private bool toolStatus;
	[SerializeField]
	private GameObject tooltip;
	public Canvas parentCanvas;
	private float aspect;
	private int correction;
	private bool notEnoughToRebet;
	private string wheelResult;
	private string handid;
	private string winamount;
	private bool resultArrivedFlag;
	private bool wheelResultArrived;
	private double totalBetCache;

	/// <summary>
	/// History and rules are never open together. Clear and double are hidden, and isclearenable
	/// remembers to show them again on close.
	/// </summary>
	public void ShowHistory()
	{   
		if (isRefreshChips) {
			ShowTweenLabel ("Accept Refresh Amount");
		} else {

			if (isWindowopend) {
				HideRules ();
			}

			isWindowopend = true;
			m_gHistory.SetActive (true);
			// Depth 2 draws the UI camera in front of the table, and HideHistory and HideRules set
			// it back to 1.
			m_CUICamera.GetComponent<Camera> ().depth = 2f;
			if (bIsRebetNSpinOn) {
				rebetButton.SetActive (false);
			} else {
				if (clearButton.active) {
					clearButton.SetActive (false);
					doubleButton.SetActive (false);
					isclearenable = true;
				}
			}
		}
	}
	public void HideHistory()
	{
		m_gHistory.SetActive(false);
		if (bIsRebetNSpinOn) {
			rebetButton.SetActive (true);
		} else {
			if (isclearenable) {
				clearButton.SetActive (true);
				doubleButton.SetActive (true);
				isclearenable = false;
			}
		}
		isWindowopend = false;
		m_CUICamera.GetComponent<Camera>().depth = 1f;
	}
	public void ShowRules()
	{
		if (isRefreshChips) {
			ShowTweenLabel ("Accept Refresh Amount");
		} else {
			if (isWindowopend) {
				HideHistory ();
			}
			updatePayoutsDetails ();
			isWindowopend = true;
			m_gRulesWindow.SetActive (true);
			m_CUICamera.GetComponent<Camera> ().depth = 2f;
			if (bIsRebetNSpinOn) {
				rebetButton.SetActive (false);
			} else if (clearButton.active) {
				clearButton.SetActive (false);
				doubleButton.SetActive (false);
				isclearenable = true;
			}
		}
	}
	public void HideRules(){
		m_gRulesWindow.SetActive (false);
		m_CUICamera.GetComponent<Camera> ().depth = 1f;
		if (bIsRebetNSpinOn) {
			rebetButton.SetActive (true);
		} else {
			if (isclearenable) {
				clearButton.SetActive (true);
				doubleButton.SetActive (true);
				isclearenable = false;
			}
		}
		isWindowopend = false;
	}
	public double getDBalance()
	{
		return dBalance;
	}
	void Awake(){
		try{
			Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
		}
		catch (Exception e) {

		}
	}
	protected override void Start()
	{
		results= (ERShowResultsTimer) UnityEngine.Object.FindObjectOfType(typeof(ERShowResultsTimer));
		bingoAtlas = otherScript.GetComponent<BingoAtlas> ();
		pinkCircle = GameObject.Find ("pink_circle");
		networkManager = GameObject.FindGameObjectWithTag ("NetworkManager").GetComponent<NetworkManager> ();
		sfxServer = networkManager.SfxServer;
		sfxServer.AddEventListener (Sfs2X.Core.SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);


		tot=networkManager.getTimeValue;

		// iscorrectionTime must be true while this coroutine runs. Otherwise a TIME reply starts a
		// second one and tot would count twice per second.
		StartCoroutine ("timerStart");
		iscorrectionTime=true;


		getTime ();

		m_gDisableClick= GameObject.FindGameObjectsWithTag ("Disable");
		m_gBetRegion = GameObject.FindGameObjectsWithTag ("BetRegion");
		m_gHistory=GameObject.Find("HistoryWindow");
		m_gHistory.SetActive(false);
		allBets = new SFSArray ();
		allBetsInfo = new List<betInfo> ();
		ballManager = ballPosition.parent.GetComponent<ERBallSpeedManagerTimer>();

		placement= GameObject.Find ("BetRegion").transform;

		maxTotalBetLimit = 1000000;
		bIsSpAmRoulette = true;

		clearButton.SetActive (false);
		doubleButton.SetActive (false);

		GetComponent<AudioSource>().clip = clipSound;
		playerIDLabel.text = networkManager.userID;
		HashId = GetHashCode ();
		StartCoroutine(GetBalance ());
		m_gRulesWindow.SetActive (false);
		Time.timeScale = 1.0f;
		RefreshButton.SetActive (false);
		rebetButton.SetActive (false);
		try{
			AlertBox = GameObject.Find ("AlertBox");
			AlertLabel = GameObject.Find ("AlertMsg");
		}catch(Exception e){

		}

		hideAlertBox ();

		initmaxbets ();

		ButtonHistory.interactable = true;
		ButtonRules.interactable = true;
		pastResult();
	}

	public void getTime(){
		ISFSObject obj = new SFSObject();
		sfxServer.Send (new ExtensionRequest ("GET_TIME", obj, sfxServer.LastJoinedRoom));
	}

	/// <summary>
	/// The first matching aspect wins, for example 16:9 (1.78) takes the first branch, 16:10 the
	/// second, 3:2 the third and 4:3 the last. The ball's rest position is captured again because
	/// StartWheelRotation puts the ball back there.
	/// </summary>
	private void SetWheelPosition(){
		float aspect=Camera.main.aspect;
		if (Camera.main.aspect >= 1.7f) {
			wheelPanel.localPosition = new Vector3 (0.97f, -3.8f, 1.20f);
			SetBallPosition ();
		} else if (Camera.main.aspect >= 1.6f) {
			wheelPanel.localPosition = new Vector3 (0.9f, -3.8f, 1.20f);
			SetBallPosition ();
		} else if (Camera.main.aspect >= 1.5f) {
			wheelPanel.localPosition = new Vector3 (0.86f, -3.8f, 1.20f);
			SetBallPosition ();
		} else {
			wheelPanel.localPosition = new Vector3 (0.8f, -3.8f, 1.20f);
			SetBallPosition ();
		}
	}

	private void SetBallPosition()
	{
		baseBallPosition = ballPosition.position;
	}
	public void downloadApp(){
		Application.OpenURL(new System.Uri("http://downloads.example/unity/sfs/download/casino.apk").AbsoluteUri);
	}
	private void initmaxbets(){
		for (int i = 0; i < doublearrbets.Length; i++) {
			doublearrbets [i] = 0;
		}
	}
	private void hideAlertBox(){

		alert.text = "";
		AlertBox.SetActive (false);
		AlertLabel.GetComponent<Text> ().text = "";

	}
	/// <summary>
	/// Type 1 hides after 2 seconds, type 2 after 3 seconds and then reloads the login screen, and
	/// type 10 after 3 seconds and then leaves the table. Other types stay on screen.
	/// </summary>
	private void showAlertBox(String msg,int type){
		
		alert.text = "Alert !";
		AlertBox.SetActive (true);
		AlertLabel.GetComponent<Text> ().text = msg;
		if (type == 1) {
			StartCoroutine ("HideAlert");
		} else if (type == 2) {
			StartCoroutine ("HideAlertNetwork");
		} else if (type == 10) {
			StartCoroutine ("HideAlertInvalid");
		}
				 
	}
	IEnumerator HideAlertInvalid(){
		yield return new WaitForSeconds (3);
		hideAlertBox ();
		LevelSelect ();
	}
	IEnumerator HideAlert(){
		yield return new WaitForSeconds (2);
		hideAlertBox ();
	}
	IEnumerator HideAlertNetwork(){
		yield return new WaitForSeconds (3);
		hideAlertBox ();
		networkManager.reLoadLoginScreen ();
	}
	public void EnableClick(){
		foreach (GameObject gDisableclick in m_gDisableClick) {
			Component[] componentButtons = gDisableclick.GetComponentsInChildren<Button> ();
			foreach (Button button in componentButtons) {
				button.enabled = true;
			}
		}
		foreach (GameObject gBetRegion in m_gBetRegion) {
			gBetRegion.SetActive (true);
		}
	}
	public void DisableClick(){
		foreach (GameObject gDisableclick in m_gDisableClick) {
			Component[] componentButtons = gDisableclick.GetComponentsInChildren<Button> ();
			foreach (Button button in componentButtons) {
				button.enabled = false;
			}
		}
		foreach (GameObject gBetRegion in m_gBetRegion) {
			gBetRegion.SetActive (false);
		}
	}
	/// <summary>
	/// The balance is split into whole and fractional parts, for example 123.45 gives 123 and about
	/// 0.45. The label pattern pads to two integer digits, so 5.5 shows "05.50".
	/// </summary>
	IEnumerator GetBalance()
	{
		float time=0f;
		yield return new WaitForSeconds(0.01f);
		time += Time.deltaTime;
		double_dBalance=networkManager.DRealChips;
		dBalance = (int)double_dBalance;
		fractdBalance=double_dBalance-dBalance;
		balanceLabel.text = String.Format("{0:00.00}",dBalance+fractdBalance);
	}

	public bool BetAcceptFlag
	{
		get
		{
			return betAcceptFlag;
		}
	}
	/// <summary>
	/// Server replies only raise these flags, and the matching work runs here in Update.
	/// </summary>
	void Update()
	{
		//Keyboard clear bets
		if (Input.GetKeyDown (KeyCode.C) && clearButton.active) {
			ClearAllBet ();
		}

		// aspect starts at 0, so the wheel is positioned on the first frame and again whenever the
		// window shape changes.
		if (aspect != Camera.main.aspect) {
			aspect = Camera.main.aspect;
			SetWheelPosition ();
		}

		//Keyboard shortcut
		if (Input.GetKeyDown(KeyCode.D) && doubleButton.active)
		{
			DoubleBet();
		}
		if(wheelResultArrived)
		{
			wheelResultArrived = false;
			wheelResults(wheelResult);
		}

		if(resultArrivedFlag)
		{
			resultArrivedFlag = false;
			resultAction (winamount,handid);
		}
		if(isleavetable)
		{
			isleavetable = false;
			loadLobby ();
		}

		if(isrefreshcame)
		{
			isrefreshcame = false;
			strtBlinkRefresh ();
		}

		if(isinvalidres)
		{
			isinvalidres = false;
			quitApplicationHere();
		}

		if (toolStatus) {
			Vector2 screenPosition;
			RectTransformUtility.ScreenPointToLocalPointInRectangle ((Transform)parentCanvas.transform as RectTransform, (Vector2)Input.mousePosition, parentCanvas.worldCamera, out screenPosition);
			Vector3 vec = parentCanvas.transform.TransformPoint (screenPosition);	
			tooltip.transform.position = vec;
		}
	}
	private void setCorrection(int v)
	{
		correction = v - ((int)(NetworkManager.st.ElapsedMilliseconds/1000) + networkManager.getTimeValue);
		networkManager.timeValue = networkManager.timeValue + correction;
		correction = 0;
	}
	/// <summary>
	/// tot at or above 69 wraps to 0 and starts a new round. waitFlag is false for the whole call
	/// so FixedUpdate skips its work meanwhile.
	/// </summary>
	public void setRalvoniaLucky36TimerValue(int v)
	{
		waitFlag=false;
		if (v >= wlglucky36timervalue) {
			tot = 0;
			totflag = false;
		} else if (tot < 0) {
			if (v == 0) {
				tot = 0;
				totflag = false;
			}
		}
		waitFlag=true;
	}
	IEnumerator timerStart()
	{
		while (true) {
			yield return new WaitForSecondsRealtime (1);
			tot++;
		}
	}
	/// <summary>
	/// Round state machine, driven by tot, the seconds since the round started. With totalTimer 60,
	/// remaining time over 30 is green, 11 to 30 is yellow, and 10 or less is red with bets closed.
	/// For example, tot 45 leaves 15 seconds (yellow) and tot 50 leaves 10 (red).
	/// </summary>
	void FixedUpdate()
	{
		if (waitFlag) {
			setRalvoniaLucky36TimerValue (tot);
			checkNetWork ();
			if (baseWheel.getFinalRotationFlag ()) {
				baseWheel.setFinalRotationFlag (false);
			}
			if (totInitFlag) {
				totInitFlag = false;
			} else {
				// Bets go to the server once, on the first step with tot between 52 and 60.
				// sentStatusFlag blocks repeats until it is reset near the end of the cycle.
				if (tot >= deltatime && tot <= totalTimer && !sentStatusFlag) {
					sendFlag = true;
					sentStatusFlag = true;
					bIsWheelRotating = false;
				}         
				if (tot >= wlglucky36timervalue) {
					try {
						totInitFlag = true;
					} catch (Exception e) {
					}
				}
			}

			if(tot==0){
				if (totalBet>0 && !bIsnewBet) {
					rebetButton.SetActive (true);
					bIsRebetNSpinOn = true;
				}
				if (totalBet>0 && rebetButton.active) {
					ShowTweenLabel ("Please click on Rebet button");
				} else if(dBalance>=2) {
					ShowTweenLabel ("Please Place The Bet");
				}	
			}
			if (!totflag) {
				if (tot >= 0 && tot <= totalTimer + 1) {
					if (totalBet>0 && !bIsnewBet) {
						rebetButton.SetActive (true);
						bIsRebetNSpinOn = true;
					}
					if (totalTimer - tot <= 30 && totalTimer - tot > 10) {     //yellow zone
						if (!ButtonRules.interactable) {
							ButtonHistory.interactable = true;
							ButtonRules.interactable = true;
						}
						betAcceptFlag = true;
						pinkCircle.GetComponent<Image> ().color = Color.yellow;
					} else if (totalTimer - tot <= 10) {     //red zone
						// This runs only on the step where betting turns from open to closed, so
						// the previous result display is cleared once per round.
						if (betAcceptFlag) {
							AppendPrevResult ();
							results.ClearBet ();
						}
						betAcceptFlag = false;

						pinkCircle.GetComponent<Image> ().color = Color.red;

						ButtonHistory.interactable = false;
						ButtonRules.interactable = false;
						leaveTable.interactable = false;
						if (isWindowopend) {
							HideHistory ();
							HideRules ();
						}
					} else {    //green zone
						if (!ButtonRules.interactable) {
							ButtonHistory.interactable = true;
							ButtonRules.interactable = true;
							leaveTable.interactable = true;
						}
						betAcceptFlag = true;
						pinkCircle.GetComponent<Image> ().color = Color.green;
					}
					// The ring drains with time, for example tot 15 gives 1 - 15/60 = 0.75.
					pinkCircle.GetComponent<Image> ().fillAmount = 1 - tot / (totalTimer + 0.0f);
					// Reaching 60 or 61 latches totflag, which freezes the countdown display until
					// setRalvoniaLucky36TimerValue resets it when tot wraps.
					if (tot == totalTimer || tot == totalTimer + 1) {
						totflag = true;
						betAcceptFlag = false;
					}
					TimerLabel.text = "Time Left: " + (totalTimer - tot).ToString();
				}
			}
			else {
				if (tot == totalTimer || tot == 61 || tot == 62){
					totflag = true;
					betAcceptFlag = false;
					TimerLabel.text = " ";
				}

				if (tot > totalTimer && tot <= wlglucky36timervalue) {
					betAcceptFlag = false;
					pinkCircle.GetComponent<Image> ().color = Color.clear;
					TimerLabel.text = " ";
					pinkCircle.GetComponent<Image> ().fillAmount = 0;
				}

				// From tot 67 onward the send latch is reopened for the next round and the
				// carried-over bets are checked against the balance.
				if (tot >= wlglucky36timervalue - 2) {
					sentStatusFlag = false;
					checkNclearReBet();       
					pinkCircle.GetComponent<Image> ().fillAmount = 0;
				}

			}
				
			if(sendSpin)
			{
				try{
					sendSpin = false;
				}catch(Exception e){

				}
			}
			if(sendFlag)
			{
				try{
					// Bets are sent only when they were placed, rebet or doubled this round.
					// Otherwise the bets left from the last spin were not confirmed, so the table
					// is cleared and an empty bet list is sent.
					if(bIsRebet || bIsInitbet || bIsnewBet){
						if (bIsRebet)
							bIsRebet = false;
						else if (totalBet > 0)
							bIsInitbet = false;
						
						if (totalBet > 0) {
							SendBetDetails();
						}
						else{
							SendEmptyBetDetails();
						}
					}
					else
					{
						ClearAllBetOnTable();
						SendEmptyBetDetails();
					}
				}catch(Exception e)
				{

				}
			}
			// The timer is resynced with the server at seconds 30 and 49. calsec stops a second
			// request in the same second, and isTimeCalled stays set until the TIME reply clears
			// it.
			if (tot == 30 || tot == 49) {
				if (!isTimeCalled) {
					if (calsec != tot) {
						calsec = tot;
						isTimeCalled = true;
						getTime ();
					}
				}
			}

		}
	}
	private void checkNetWork()
	{
		if (!sfxServer.IsConnected) {
			showAlertBox("Please Wait Network is not Responding",2);
		}
	}
	private void checkNetWork1()
	{
		showAlertBox("Please Wait Network is not Responding",2);
	}
	/// <summary>
	/// Every rule is checked, and each failure shows its own message, so the last failing rule's
	/// text is the one left on screen. The max rule looks only at the amount already on the spot,
	/// and larger chips are capped later.
	/// </summary>
	private bool checkValidness(int bettype, string betpos, int minBet, int maxBet,double betAmt)
	{
		bool valid= true;
		if (totalBet >= maxTotalBetLimit) {
			ShowTweenLabel("Max Bet Limit Reached!");
			valid=false;
		} 
		if (dBalance <= 0|| betAmt > dBalance) {
			ShowTweenLabel("Insufficient Balance To Place Bet");
			valid=false;
		}
		if (getBetAmtOnPos (bettype, betpos) + betAmt < minBet) {
			if (dBalance < minBet) {
				ShowTweenLabel ("Insufficient Balance To Place Bet");
			} else {
				ShowTweenLabel ("Minimum Bet Amount is :" + minBet);
			}
			valid=false;
		}
		if (getBetAmtOnPos (bettype, betpos) >= maxBet) {
			ShowTweenLabel ("Maximum Bet Amount is :" + maxBet);
			valid = false;
		}
		return valid;
	}
	private double getBetAmtOnPos(int bettype,string betPos)
	{
		double bet = 0;
		SFSObject sfsObj = new SFSObject ();
		for (int i = 0; i < allBets.Size (); i++) {
			sfsObj = (SFSObject) allBets.GetSFSObject(i);
			if (betPos == sfsObj.GetUtfString (betPosition) && bettype == sfsObj.GetInt (betType)) {
				bet += sfsObj.GetDouble (betAmount);
			}
		}
		return bet;
	}
	private bool checkNclearReBet()
	{
		bool Returnflg = false;
		if(dBalance < prevBetTotal )
		{
			UnityEngine.Debug.Log ("nclear rebet called due to no sufficent balance ");
			ShowTweenLabel("Insufficient Balance to Replay");

			ClearAllBetOnTable();
			notEnoughToRebet = true;
			AppendPrevResult();
		}else{
			notEnoughToRebet = false;
			Returnflg = true;
		}
		return Returnflg;
	}
	public override void AddSFSBetObject(int _betType,string _betPos,Vector3 _betPosition,ref Collider _betCollider, int _minBet, int _maxBet) 
	{
		
	}
	public void AddSFSBetObject(int _betType,string _betPos,Vector3 _betPosition, int _minBet, int _maxBet) 
	{
		if (bIsRebetNSpinOn) {
			UnityEngine.Debug.Log ("rebet called from add sfs bisrebetnspinon: " + bIsRebetNSpinOn);
			if (rebetButton.active) {
				ShowTweenLabel ("Please click on Rebet button");
			} else {
				ShowTweenLabel ("Please Click on Rebet button");
			}
		} else {
			if (checkMaxBetForStraightBets(getnos(_betType,int.Parse(_betPos)),betAmt))
			{
				ShowTweenLabel ("Straight play should be less than "+STRAIGHTMAX);
			}
			else
			{
				if(results.isAnim){
					results.ClearBet();
					AppendPrevResult();
				}

				winLabel.text = "";

				if(checkValidness(_betType,_betPos,_minBet,_maxBet,betAmt))
				{
					// The first new chip after a spin decides the carried bets. If the balance
					// covers last round's total, those bets are charged and kept; otherwise the
					// table is cleared.
					if(!bIsnewBet)
					{
						if(checkNclearReBet())
						{
							totalBet = prevBetTotal;
							prevBetTotal = 0;
							dBalance -= totalBet;
							bIsnewBet = true;
							bIsRebetNSpinOn = false;
						}
						else
						{
							prevBetTotal = 0;
							bIsnewBet = true;
							bIsRebetNSpinOn = false;
						}
					}

					double amt = betAmt;

					if (amt > _maxBet) {
						amt = _maxBet;
						ShowTweenLabel("Max Bet Limit Reached!");
					}

					// dBalance may have dropped just above, when the carried bets were charged, so
					// the chip can exceed it here even after checkValidness passed. The remaining
					// balance is used only if it lifts the spot above the minimum.
					if (amt > dBalance) {
						if (getBetAmtOnPos (_betType, _betPos) + dBalance > _minBet) {
							amt = dBalance;
						} else {
							ShowTweenLabel ("Insufficient balance to play");
							return;
						}
					}

					// Returns true when the chip was merged into an existing entry at this spot or
					// was refused. False means there is no entry yet, so a new one is appended
					// below.
					if (!CheckForOverrideBet (_betPos, _betType, amt, _maxBet, _betPosition)) {
						if ((totalBet + amt) > maxTotalBetLimit) {
							ShowTweenLabel ("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
						} else {
							totalBet += amt;

							if (totalBet > maxTotalBetLimit) {
								amt = maxTotalBetLimit - (totalBet - amt);
								totalBet = maxTotalBetLimit;
								bIsTableMaxBetLimit = true;
								ShowTweenLabel ("Max Bet Limit Reached!");
							}

							GetComponent<AudioSource> ().clip = clipSound;
							GetComponent<AudioSource> ().Play ();
							totalBetLabel.text = totalBet.ToString ();
							dBalance -= amt;

							int[] bets = getnos (_betType, int.Parse (_betPos));
							updateBetamounts (bets, amt);
							balanceLabel.text = String.Format ("{0:00.00}", dBalance + fractdBalance);
							chipPos = _betPosition;
							List<double> chipSet = FindChips (amt);
							List<Transform> ListChips = new List<Transform> ();
							foreach (double chipbet in chipSet) {
								ListChips.Add (InstantiateChip (chipbet, pfChipPlaced));
							}

							// allBetsInfo (chip stacks) and allBets (server entries) are parallel
							// lists. Index i in one must always match index i in the other,
							// because RemoveBet, DoubleBet and CheckForOverrideBet address both by
							// the same index.
							allBetsInfo.Add (new betInfo (ListChips, null, _maxBet));

							SFSObject obj = new SFSObject ();
							obj.PutInt (betType, _betType);
							obj.PutUtfString (betPosition, _betPos);
							obj.PutDouble (betAmount, amt);
							obj.PutInt (maxbetlimit, _maxBet);
							allBets.AddSFSObject (obj);


							if (!clearButton.active) {
								clearButton.SetActive (true);
								doubleButton.SetActive (true);
								rebetButton.SetActive (false);
							}
						}
					}

				}
			}
		}	
	}
	/// <summary>
	/// Each covered number gets an even share, for example a 100 split puts 50 on each. The result
	/// is true when any number's rounded total would then exceed STRAIGHTMAX.
	/// </summary>
	private bool checkMaxBetForStraightBets(int[] betson,double betamt)
	{
		bool valid = false;
		double tot = betson.Length;
		double calbetamt = betamt / tot;

		for (int i = 0; i < betson.Length && !valid; i++) {
			double existingBetamt=Utils.getCustomRoundedNumber(doublearrbets [betson [i]],2);
			double sumOfExistingNupdated=Utils.getCustomRoundedNumber(calbetamt,2) + existingBetamt;
			if (sumOfExistingNupdated - STRAIGHTMAX >0) {
				valid = true;
			}
		}
		return valid;
	}
	/// <summary>
	/// For example, a street of 30 adds 10 to each of its three numbers.
	/// </summary>
	private void updateBetamounts(int[] betson,double amt)
	{
		double calbetamt = amt / betson.Length;
		for (int i = 0; i < betson.Length; i++) {
			doublearrbets [betson [i]] += calbetamt;
		}
	}
	/// <summary>
	/// Adds a chip to an existing entry with the same type and position and redraws its stack for
	/// the combined amount. It refuses when the spot is at its max, the table limit is flagged, or
	/// the sum would pass either limit.
	/// </summary>
	private bool CheckForOverrideBet(String _betPos, int _betType, double amt, int _maxBet,Vector3 _betPosition) 
	{
		double holdAmount = 0;
		individualMaxFlag=false;
		totalMaxFlag=false;
		double tempTotalBet = totalBet;
		double tempAmt = 0;
		SFSObject obj = new SFSObject ();
		for (int i = 0; i < allBets.Size (); i++) {
			tempAmt = 0;
			obj = (SFSObject) allBets.GetSFSObject(i);
			if (_betPos == obj.GetUtfString (betPosition) && _betType == obj.GetInt (betType)) {
				if (obj.GetDouble (betAmount) == _maxBet) {
					ShowTweenLabel ("Max Bet Limit Reached!");
					return true;
				} else if (bIsTableMaxBetLimit) {
					ShowTweenLabel ("Max Bet Limit Reached!");
					return true;
				} else {
					double tempamt=amt;
					tempAmt = obj.GetDouble (betAmount);
					amt += obj.GetDouble (betAmount);

					if ((tempamt +tempTotalBet) > maxTotalBetLimit) {
						ShowTweenLabel ("Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!");
						return true;
					} else if(amt > maxTotalBetLimit){
						ShowTweenLabel ("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
						return true;
					} else if(amt>_maxBet){
						ShowTweenLabel ("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
						return true;
					} else {
						tempTotalBet = tempTotalBet+ tempamt;
						if (tempTotalBet > maxTotalBetLimit) {
							if(!individualMaxFlag)
							{
								holdAmount = _maxBet - totalBet;
								amt = holdAmount + tempAmt; // amt - net amt , holdamount - max limit till
							}


							ShowTweenLabel ("amt"+amt+"TempAmt"+tempamt+"totalBet"+totalBet+"holdAmount"+ tempAmt);
							totalBet = maxTotalBetLimit;
							bIsTableMaxBetLimit = true;
							totalMaxFlag = true;
						}else{

							totalBet = tempTotalBet;
						}

						if(individualMaxFlag)
						{
							dBalance -= tempamt;
							int[] bets = getnos(_betType, int.Parse(_betPos));	
							updateBetamounts (bets, tempamt);

						}else if(totalMaxFlag)
						{
							dBalance -= holdAmount;
							int[] bets = getnos(_betType, int.Parse(_betPos));	
							updateBetamounts (bets, holdAmount);
						}else{
							dBalance -= tempamt;
							int[] bets = getnos(_betType, int.Parse(_betPos));	
							updateBetamounts (bets, tempamt);
						}

						balanceLabel.text =String.Format("{0:00.00}",dBalance+fractdBalance);
						totalBetLabel.text = totalBet.ToString ();

						removePlacedChips(allBetsInfo,i);

						chipPos = _betPosition;
						List<double> chipSet = FindChips (amt);
						List<Transform> ListChips = new List<Transform> ();
						foreach (double chipbet in chipSet) {
							ListChips.Add (InstantiateChip (chipbet, pfChipPlaced));
						}

						// Entry i is replaced in place so that both parallel lists stay aligned.
						allBetsInfo [i] = new betInfo (ListChips, null, _maxBet);
						allBets.GetSFSObject (i).PutDouble (betAmount, amt);
						GetComponent<AudioSource> ().clip = clipSound;
						GetComponent<AudioSource> ().Play ();
						showToolTip (_betType, _betPos, chipPos);
						return true;
					}
				}

			}
		}

		return false;
	}
	private Transform InstantiateChip(double betamt,Transform pfChip)
	{
		Transform chip = (Transform)Instantiate (pfChip);
		// The chip sprite is looked up by a name equal to the amount's text, for example 500
		// matches "500". First throws if no sprite has that name.
		chip.GetComponent<Image> ().sprite= SpriteChips.First (x => x.name.Equals (betamt.ToString ()));
		chip.SetParent (placement, false);
		chip.localScale = new Vector3 (1, 1, 1);
		chip.position = chipPos;
		// Each chip is lifted 0.01 above the previous one so the stack stays visible.
		chipPos.Set (chipPos.x, chipPos.y + 0.01f, chipPos.z);
		chip.localEulerAngles = new Vector3 (0, 0, 0);
		return chip;
	}
	private void removePlacedChips(List<betInfo> allBetsInfo,int i)
	{
		try {
			int j = 0;
			foreach (Transform t in allBetsInfo [i].chipsPlaced) {
				j++;
				Destroy (t.gameObject);
			}
		}catch(Exception e) {
			UnityEngine.Debug.Log ("while removing error");
		}
	}
	/// <summary>
	/// Greedy split into chip denominations, largest first. i++ retries the same chip. For example,
	/// 1107 gives 1000, 100, 5, 2, and 3 gives 2, 2 because a remainder below 2 is shown as one
	/// more 2 chip.
	/// </summary>
	private List<double> FindChips(double betamt)
	{
		double[] arrChips = { 2, 5, 10, 50, 100,500,1000,3000 };
		List<double> newlist = new List<double>();
		for (int i = arrChips.Length - 1; i >= 0; i--) {
			if (betamt >= arrChips[i])
			{
				newlist.Add(arrChips[i]);
				betamt -= arrChips[i];
				if (betamt == 0)
				{
					break;
				}
				i++;
			}else if(i == 0)
			{
				newlist.Add(arrChips[i]);
				break;
			}
		}
		return newlist;
	}
	public void showToolTip(int _betType,string _betPos,Vector3 position)
	{
		double betamt = getBetAmtOnPos(_betType,_betPos);
		if (betamt > 1) {
			tooltip.SetActive (true);
			tooltip.transform.position = position;
			tooltip.GetComponentInChildren<Text> ().text = betamt.ToString();
			toolStatus = true;
		}
	}
	public void hideToolTip()
	{
		if (toolStatus) {
			tooltip.SetActive (false);
			tooltip.GetComponentInChildren<Text> (true).text = "";
			toolStatus = false;
		}
	}
	private void wheelResults(String result)
	{
		GetComponent<ERCloseCamTimer> ().camPosition.GetComponent<Camera>().enabled=true;
		StartWheelRotation();
		getTime();
		pinkCircle.GetComponent<Image> ().fillAmount = 0;
		
		sendSpin = true;
		try{
			DestFinalWheelPosition(result);
		}catch(Exception e){
			checkNetWork1();
		}
		result = "";
		wheelResult = "";
	}
	/// <summary>
	/// A hand id of "0" becomes "-----", which later suppresses the history row.
	/// </summary>
	private void resultAction(string winamount,string handid)
	{
		this.winAmt = winamount;


		String str = handid;
		try {
			if (str!="0".Trim()) {
				this.m_sHandID = str;
			}
			else { 
				this.m_sHandID = "-----"; 
			}
		}
		catch (Exception e) {}

		clr = false;
	}
    

	/// <summary>
	/// Acts only in this scene and only for the instance registered in HashId. Replies only set
	/// fields and flags, and Update does the rest.
	/// </summary>
	protected override void OnGameMoveResponse(Sfs2X.Core.BaseEvent evt)
	{
		if (UnityEngine.Application.loadedLevelName == loadLevelLabel) {
			// HashId is static and set in Start, so only the most recently started instance
			// handles server replies.
			if (GetHashCode () == HashId) {
				String cmd = (String)evt.Params ["cmd"];
				ISFSObject obj = (SFSObject)evt.Params ["params"];
				if (cmd == ("PMR"))
				{
					try{
						wheelResult = obj.GetUtfString("result");
						wheelResultArrived = true;
					}catch (Exception e) {
						checkNetWork1();
						isinvalidres=true;
					}



				}
				if (cmd == ("MR"))
				{
					try{
						winamount = obj.GetUtfString("winamount");
						handid = obj.GetUtfString("handid").Trim();
						arrivedBalance=double.Parse(obj.GetUtfString("realchips"));
						resultArrivedFlag = true;
						refreshatend=false;
						mrflag=true;
					}catch (Exception e) {
						checkNetWork1();
						isinvalidres=true;
					}

					//Display invalid  message
					String comment = obj.GetUtfString ("comment");
					if (comment.Equals ("Request Arrived At Invalid Time", StringComparison.InvariantCultureIgnoreCase)) {
						showAlertBox ("Play request did not reach the server in time,Play amount not deducted",10);
					}

					if (comment.Trim ().Equals ("-1")) {
						showAlertBox ("Play request did not reach the server in time,Play amount not deducted",10);
					}
					clr = false;
				}

				if (cmd == ("TIME"))
				{
					if (obj.GetUtfString ("game_name").Trim ().Equals (loadLevelLabel, StringComparison.InvariantCultureIgnoreCase)) {
						if (iscorrectionTime) {
							int time = obj.GetInt ("timer");
							// The server timer replaces tot only if it differs from the second at
							// which it was requested.
							if (calsec != time) {
								tot = time;
							}
							isTimeCalled = false;
						} else {
							tot = obj.GetInt ("timer");
							StartCoroutine ("timerStart");
							iscorrectionTime = true;
						}

					}
				}
				if (cmd=="INVALID_BET")
				{
					if(obj.GetUtfString ("comment").Equals ("Request Arrived At Invalid Time", StringComparison.InvariantCultureIgnoreCase))
					{
						arrivedBalance=double.Parse(obj.GetUtfString ("realchips"));
						showAlertBox ("Play request did not reach the server in time,Play amount not deducted",10);
					}
				}
				// Between 0 and 50 seconds, and after a finished round, refresh amounts add up,
				// for example 100 then 50 gives 150, and the button blinks. At 60, or after 60
				// with a result pending, the new balance is held until the wheel stops.
				if (cmd == "refreshChips")
				{
					if(UnityEngine.Application.loadedLevelName==loadLevelLabel)
					{
						if (tot == totalTimer) {
							if (mrflag) {
								tempDBalance = obj.GetDouble ("realchips");
								isRefreshChips = true;
							}
						} else if (tot < redZone + 1 && tot <= totalTimer) {
							isRefreshChips = true;
							if (!isRefreshTaken) {
								try {
									refreshAmt = obj.GetDouble ("refreshAmount");
									isrefreshcame = true;
									isRefreshTaken = true;	
								} catch (Exception e) {

								}

							} else {
								double refreshamt = obj.GetDouble ("refreshAmount");
								refreshAmt = refreshAmt + refreshamt;
							}
						}else if(tot>totalTimer){
							if(refreshatend){
								isRefreshChips = true;
								if (!isRefreshTaken) {
									try {
										refreshAmt = obj.GetDouble ("refreshAmount");
										isrefreshcame = true;
										isRefreshTaken = true;	
									} catch (Exception e) {

									}

								} else {
									double refreshamt = obj.GetDouble ("refreshAmount");
									refreshAmt = refreshAmt + refreshamt;
								}
							}else if(mrflag){
								tempDBalance = obj.GetDouble ("realchips");
								isRefreshChips = true;
							}
						}
					}
				}

			}
		}
	}
	public override void SendBetDetails()
	{
		sendFlag = false;
		emptyflag = false;
		ISFSObject obj = new SFSObject ();
		obj.PutSFSArray ("MDOS", allBets);
		Debug.Log ("msdos :" + obj.GetDump());
		sfxServer.Send (new ExtensionRequest ("MD", obj, sfxServer.LastJoinedRoom));
	}

	public void SendEmptyBetDetails()
	{
		sendFlag = false;
		emptyflag = true;
		totalBetLabel.text = "0";
		ISFSObject obj = new SFSObject ();
		ISFSArray arr =new SFSArray ();
		obj.PutSFSArray ("MDOS",arr);
		sfxServer.Send (new ExtensionRequest ("MD", obj, sfxServer.LastJoinedRoom));
	}
	/// <summary>
	/// Only the first position is used.
	/// </summary>
	public void DestFinalWheelPosition(string r1Pos, string r2Pos="", string r3Pos=""){
		
		nInnerWheel = int.Parse(r1Pos);
		innerWheel.SetResult(int.Parse(r1Pos));
		ballManager.SetPosition (int.Parse(r1Pos));
		m_sBallPos = r1Pos;

		r1Pos = "";
	}
	private void pastResult(){
		if (ispastResult) {
			ispastResult = false;
			if (networkManager.gamePastResult.Count > 0) {
				foreach (String str in networkManager.gamePastResult) {
					try {
						int resultnum = int.Parse (str);
						results.ShowPastResult (resultnum);
					} catch {
						UnityEngine.Debug.Log ("exception came in pastresult");
					}

					AppendPrevPastResult ();
				}
			}
		}
	}
	/// <summary>
	/// Only the last ten results are kept.
	/// </summary>
	public void AppendPrevPastResult(){
		
		if(pr.Count >=10){
			pr.RemoveFirst ();
		}
		
		pr.AddLast (results.previewsResult);

		previousResultsLabel.text = "";

		int i = 0;
		foreach (String num in pr) {
			if (i < 10) {
				previousResultsLabel.text += num;
			}
			i++;
		}
		results.resultsLabel.text="";
	}
	void AppendPrevResult(){
		hid.text = "";
		winLabel.text = "";
	}
	/// <summary>
	/// clr limits this to once per result, and it is cleared again when a new result arrives.
	/// </summary>
	void AppendPrevResultHere(){
		if (!clr) {
			if (pr.Count >= 10) {
				pr.RemoveFirst ();
			}

			pr.AddLast (results.previewsResult);

			previousResultsLabel.text = "";

			int i = 0;
			foreach (String num in pr) {
				if (i < 10) {
					previousResultsLabel.text += num;
				}
				i++;
			}
			clr = true;
		}

	}
	//Spin the Marble and pop the ball
	public override void StartWheelRotation()
	{
		sendSpin = false;

		GetComponent<ERCloseCamTimer>().m_bGetBallPos = false;
		ERBaseRotationTimer.m_bkeepRotating = false;

		GetComponent<AudioSource>().clip = SpinSounds;
		GetComponent<AudioSource>().Play ();
		GetComponent<AudioSource>().loop = true;

		ballPosition.position = baseBallPosition;
		ballPosition.rotation = Quaternion.identity;

		bIsWheelRotating = true;
		isWheelRotating = true;
		ballManager.OnBallAddVelocity ();
		baseWheel.StartRotating();

		// The bet total is kept for Rebet. bIsnewBet false marks the chips on the table as
		// belonging to the finished spin, not yet charged again.
		prevBetTotal = totalBet;
		clearButton.SetActive(false);
		doubleButton.SetActive (false);
		rebetButton.SetActive(false);
		bIsnewBet=false;	//Reset Flag :new btn
	}


	/// <summary>
	/// lastBetChip is the 1-based index of the selected chip, with 0 meaning none. The selected
	/// chip is enlarged and disabled so it cannot be pressed again.
	/// </summary>
	public void AddChip2()
	{
		betAmt = 2;
		if (lastBetChip != 0) {
			betChips [lastBetChip - 1].interactable = true;
			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1f, 1f, 1f);
			lastBetChip = 1;

			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			betChips [lastBetChip - 1].interactable = false;

		} else {
			lastBetChip = 1;
			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			betChips [lastBetChip - 1].interactable = false;
		}
	}
	public void AddChip5()
	{
		betAmt = 5;
		if (lastBetChip != 0) {
			betChips [lastBetChip - 1].interactable = true;
			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1, 1, 1);
			lastBetChip = 2;

			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			betChips [lastBetChip - 1].interactable = false;

		} else {
			lastBetChip = 2;
			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			betChips [lastBetChip - 1].interactable = false;
		}
	}
	public void AddChip10()
	{
		betAmt = 10;
		if (lastBetChip != 0) {
			betChips [lastBetChip - 1].interactable = true;
			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1, 1, 1);
			lastBetChip = 3;

			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			betChips [lastBetChip - 1].interactable = false;

		} else {
			lastBetChip = 3;
			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			betChips [lastBetChip - 1].interactable = false;
		}
	}
	public void AddChip50()
	{
		betAmt = 50;	
		if (lastBetChip != 0) {
			betChips [lastBetChip - 1].interactable = true;
			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1, 1, 1);
			lastBetChip = 4;

			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			betChips [lastBetChip - 1].interactable = false;

		} else {
			lastBetChip = 4;
			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			betChips [lastBetChip - 1].interactable = false;
		}
	}
	public void AddChip100()
	{
		betAmt = 100;
		if (lastBetChip != 0) {
			betChips [lastBetChip - 1].interactable = true;
			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1, 1, 1);
			lastBetChip = 5;

			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			betChips [lastBetChip - 1].interactable = false;

		} else {
			lastBetChip = 5;
			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			betChips [lastBetChip - 1].interactable = false;
		}
	}
	public void AddChip500()
	{
		betAmt = 500;
		if (lastBetChip != 0) {
			betChips [lastBetChip - 1].interactable = true;
			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1, 1, 1);
			lastBetChip = 6;

			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			betChips [lastBetChip - 1].interactable = false;

		} else {
			lastBetChip = 6;
			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			betChips [lastBetChip - 1].interactable = false;
		}
	}
	public void AddChip1k()
	{
		betAmt = 1000;
		if (lastBetChip != 0) {
			betChips [lastBetChip - 1].interactable = true;
			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1, 1, 1);
			lastBetChip = 7;

			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			betChips [lastBetChip - 1].interactable = false;

		} else {
			lastBetChip = 7;
			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			betChips [lastBetChip - 1].interactable = false;
		}
	}
	public void AddChip3k()
	{
		betAmt = 3000;
		if (lastBetChip != 0) {
			betChips [lastBetChip - 1].interactable = true;
			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1, 1, 1);
			lastBetChip = 8;

			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			betChips [lastBetChip - 1].interactable = false;

		} else {
			lastBetChip = 8;
			GameObject.Find (betChips [lastBetChip - 1].name).transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			betChips [lastBetChip - 1].interactable = false;
		}
	}

	/// <summary>
	/// Entries are removed from the end until the array is empty. Money is refunded only when the
	/// bets were charged this round (bIsnewBet). Carried-over bets were not deducted, so nothing is
	/// returned for them.
	/// </summary>
	protected override void ClearAllBetOnTable()
	{
		int i = allBets.Size () - 1;
		while (allBets.Size () != 0) {
			allBets.RemoveElementAt (i);
			i = allBets.Size () - 1;
		}
		foreach (betInfo bet in allBetsInfo) {
			foreach (Transform t in bet.chipsPlaced) {
				Destroy (t.gameObject);
			}
		}
		allBetsInfo.Clear ();
		// The total is cached before it is zeroed so that HistoryContent can still report the
		// stake after an insufficient-balance clear.
		totalBetCache = totalBet;
		if (bIsnewBet) {
			dBalance = dBalance + totalBet;
			balanceLabel.text = String.Format("{0:00.00}",dBalance+fractdBalance);
		}
		prevBetTotal = totalBet;
		totalBet = 0;
		bIsTableMaxBetLimit =false;
		totalBetLabel.text = "";
		paidAmt.text = "";
		winLabel.text = "";
		hid.text = "";
		results.ClearBet ();
		bIsRebetNSpinOn = false;
		clearButton.SetActive(false);
		doubleButton.SetActive (false);
		bIsnewBet=true;	//Reset Flag :new btn
		bIsInitbet=true;
		bIsRebet=false;
		rebetButton.SetActive(false);
		isdisable=false;

		initmaxbets();
	}
	public override void CheckIfWheelHasStop()
	{
		numWheelStopMoving++;
		int num = 0;

		if (numWheelStopMoving >= num)
		{
			if (bIsSpAmRoulette) {
				GetComponent<ERCloseCamTimer> ().SetCamPosition ();

			}
			
			numWheelStopMoving = 0;
			if (mrflag) {
				double amt = double.Parse(winAmt);
				winAmt = Math.Round (amt,2).ToString();
				m_sWon = winAmt;
				if (!m_sHandID.Equals("0")) {


					if (amt > 0) {
						winLabel.text = "<color=#11F02EFF> You Won  : " + winAmt + "</color>";
					} else {
						winLabel.text = " You Won  : " + winAmt;
					}
					hid.text = m_sHandID;
					if (!m_sHandID.Equals("-----")) {
						HistoryContent ();
					}
				}else {
					winLabel.text = "";
					hid.text = "-----";
				}
				// A refresh arriving while the result was pending holds the newer balance in
				// tempDBalance, and that value takes the place of the balance from the result.
				if (!isRefreshChips) {
					double_dBalance = arrivedBalance;
					dBalance = (int)double_dBalance;
					fractdBalance = double_dBalance - dBalance;
				} else {
					double_dBalance = tempDBalance;
					dBalance = (int)double_dBalance;
					fractdBalance = double_dBalance - dBalance;
					tempDBalance = 0.0;
					isRefreshChips = false;
				}
				balanceLabel.text = String.Format("{0:00.00}",dBalance+fractdBalance);
				AppendPrevResultHere ();
			}else{
				clr = false;
				AppendPrevResultHere ();
				showAlertBox ("Network Is Unstable To Fetch Results", 10);
			}
			// Chips are hidden, not destroyed, so that Rebet can show the same stacks again.
			if ((object)allBetsInfo != null)
				foreach (betInfo betInfo in allBetsInfo)
				{
					foreach (Transform t in betInfo.chipsPlaced)
					{
						t.gameObject.SetActive(false);
					}
				}
			
			hideToolTip();
			isdisable=true;
			bIsWheelRotating = false;
			isWheelRotating = false;
			mrflag = false;
			refreshatend=true;
			winAmt = "";

		}
		StartCoroutine ("stopCloseCam");

	}
	IEnumerator stopCloseCam()
	{
		yield return new WaitForSeconds (1f);
		GetComponent<ERCloseCamTimer> ().camPosition.GetComponent<Camera> ().enabled = false;
		stopCloseCamCR ();
	}
	void stopCloseCamCR(){
		StopCoroutine ("stopCloseCam");
	}
	public void ShowTweenLabel(string label)
	{
		showAlertBox (label, 1);
	}
	public void ShowTweenLabel1(string label)
	{
		alert.text = "Alert !";
		AlertBox.SetActive (true);
		AlertLabel.GetComponent<Text> ().text = label;
		StartCoroutine ("HideAlert");
	}
	/// <summary>
	/// Removes the first matching entry from both lists and refunds it. While a rebet is pending,
	/// the remaining carried bets are charged instead.
	/// </summary>
	public void RemoveBet(int _betType,String _betPos)
	{
		SFSObject obj = new SFSObject ();
		int i = 0;
		bool isfound = false;
		for (int j = 0; j < allBets.Size (); j++) {
			obj = (SFSObject) allBets.GetSFSObject(j);
			if (obj.GetInt (betType) == _betType && obj.GetUtfString (betPosition) == _betPos) {
				if (!bIsRebetNSpinOn) {
					double amt = obj.GetDouble (betAmount);
					clearBetamountsArray (getnos (_betType, int.Parse (_betPos)), amt);
					totalBet -= amt;
					totalBetLabel.text = totalBet.ToString ();
					dBalance += amt;
					balanceLabel.text = String.Format("{0:00.00}",dBalance+fractdBalance);
				} else {
					double amt = obj.GetDouble (betAmount);
					clearBetamountsArray(getnos (_betType, int.Parse (_betPos)), amt);
					totalBet -= amt;
					if(!bIsnewBet)
					{
						prevBetTotal = 0;
						dBalance -= totalBet;
						bIsnewBet = true;
						bIsRebetNSpinOn = false;
					}
					totalBetLabel.text = totalBet.ToString ();
					prevBetTotal=totalBet;
				}
				balanceLabel.text =String.Format("{0:00.00}",dBalance+fractdBalance);

				foreach (Transform t in allBetsInfo[j].chipsPlaced) {
					Destroy (t.gameObject);
				}

				i = j;
				isfound = true;
				break;
			}
		}
		if (isfound) {
			allBets.RemoveElementAt (i);
			allBetsInfo.RemoveAt (i);
			if (bIsTableMaxBetLimit) {
				bIsTableMaxBetLimit = false;
			}
		}
		try{
			if (allBets.Size () <= 0||(object)allBets == null) {
				clearButton.SetActive (false);
				doubleButton.SetActive (false);
			}
		}catch(Exception e){

		}
	}
	public void ClearAllBet()
	{
		if (isWheelRotating) {
			ShowTweenLabel("Please wait");
		} else {
			if (isRefreshChips) {
				ShowTweenLabel ("Accept Refresh Amount");
			} else if (!bIsWheelRotating && BetAcceptFlag) {
				initmaxbets ();
				AppendPrevResult ();
				ClearAllBetOnTable ();
			} else if (!BetAcceptFlag) {
				ShowTweenLabel ("No More Play Please");
			}
		}
	}
	private void AnimateChipClear()
	{
		StartCoroutine("WaitAndClear");
	}
	private void RestorePreviousResults(){
		previousResultsLabel.text = "";
	}
	private IEnumerator WaitAndClear()
	{
		yield return new WaitForSeconds(0f);
		ClearAllBetOnTable();
	}
	/// <summary>
	/// totalBet still holds last round's total because the table was not cleared, so that amount is
	/// charged again. bIsRebet makes the next send go out.
	/// </summary>
	public void Rebet()
	{
		if (!BetAcceptFlag) {
			ShowTweenLabel("No More Play Please");
		} else if (isRefreshChips) {
			ShowTweenLabel ("Accept Refresh Amount");
		} else {
			if (!bIsWheelRotating) {
				if (dBalance - totalBet >= 0) {
					dBalance -= totalBet;
					balanceLabel.text =String.Format("{0:00.00}",dBalance+fractdBalance);
				
					bIsnewBet = true;
					bIsInitbet = false;
					AppendPrevResult ();
					results.ClearBet ();
					bIsRebetNSpinOn = false;
					rebetButton.SetActive(false);
					clearButton.SetActive(true);
					doubleButton.SetActive(true);
					foreach (betInfo betInfo in allBetsInfo)
					{
						foreach (Transform t in betInfo.chipsPlaced)
						{
							t.gameObject.SetActive(true);
						}
					}
					totalBetLabel.text = prevBetTotal.ToString ();

					bIsRebet = true;
					winLabel.text = "";
				}
				else
				{
					ShowTweenLabel ("Insufficient Balance");
					rebetButton.SetActive (false);
					ClearAllBet ();
				}
			}
		}
	}
    
	/// <summary>
	/// True if doubling any entry would pass its own limit, for example 300 on a spot with a 500
	/// limit.
	/// </summary>
	public bool isAnyBetReachedMaxBet()
	{
		bool maxbetreached = false;
		int i = 0;
		SFSObject obj = new SFSObject();
		while (i<allBets.Size () && maxbetreached==false) {
			obj = (SFSObject) allBets.GetSFSObject(i);
			double tempbetamt = obj.GetDouble (betAmount);
			double maxbet = 0+obj.GetInt (maxbetlimit);
			if ((tempbetamt+tempbetamt) > maxbet) {
				maxbetreached = true;
			}
			i++;
		}
		return maxbetreached;
	}
	/// <summary>
	/// Returns true while every number could be doubled within STRAIGHTMAX, and false as soon as
	/// one could not.
	/// </summary>
	private bool isStriaghtPlayReached()
	{
		bool maxStraightreached = true;
		int i = 0;
		while (i<doublearrbets.Length && maxStraightreached) {
			
			if ((doublearrbets[i]+ doublearrbets[i]) > STRAIGHTMAX) {
				maxStraightreached = false;
			}
			i++;
		}
		return maxStraightreached;
	}
	private void updatePayoutsDetails()
	{
	}
	public void DoubleBet()
	{
		if (isWheelRotating) {
			ShowTweenLabel("Please wait");
		} else if (!BetAcceptFlag) {
			ShowTweenLabel("No More Play Please");
		}else if (isRefreshChips) {
			ShowTweenLabel ("Accept Refresh Amount");
		}else 
		if (!isStriaghtPlayReached ()) {
			ShowTweenLabel ("Max Straight Bet Reached ");
		} else if (isAnyBetReachedMaxBet ()) {
			ShowTweenLabel ("Some Bets Will Reach MaxBet Limit, While Doing Double");
		} else {

			// When the bets are carried over they are charged as well as doubled, so the balance
			// must cover twice the total, for example 200 for a 100 total.
			if (totalBet > dBalance || (!bIsnewBet && totalBet + totalBet > dBalance)) {
				ShowTweenLabel ("Insufficient Balance!");
			} else {
				if (!bIsWheelRotating && (dBalance - totalBet) >= 0 && BetAcceptFlag) {

					if ((dBalance - totalBet) >= 0 && !bIsnewBet) {
						dBalance -= totalBet;

					}
					bIsnewBet = true;

					results.ClearBet ();
					AppendPrevResult ();
					bIsRebetNSpinOn = false;

					for (int i = 0; i < allBets.Size (); i++) {
						double tempBetAmt = ((SFSObject)allBets.GetSFSObject (i)).GetDouble (betAmount);

						// Returning here, or on a negative balance below, leaves the remaining
						// entries at their old amounts and skips doubleStriaghtBets.
						if (totalBet >= maxTotalBetLimit) {
							
							return;
						}

						if (tempBetAmt == allBetsInfo [i].maxBet) {
							ShowTweenLabel ("Max Bet Limit Reached!");
						} else {
							double amt = tempBetAmt;
							// An entry that would reach its max exactly is topped up to the max,
							// for example 250 with a max of 500 adds 250. Entries whose double
							// would pass the max were refused by isAnyBetReachedMaxBet.
							if ((tempBetAmt + tempBetAmt) >= allBetsInfo [i].maxBet) {
								amt = allBetsInfo [i].maxBet - tempBetAmt;
								totalBet +=amt;
								tempBetAmt = allBetsInfo [i].maxBet;
								dBalance =(dBalance-amt);
								if (dBalance < 0) {
									return;
								}
								balanceLabel.text = String.Format("{0:00.00}",dBalance+fractdBalance);
							} else {
								totalBet += tempBetAmt;
								dBalance = dBalance-tempBetAmt;
								if (dBalance < 0) {
									return;
								}
								balanceLabel.text = String.Format("{0:00.00}",dBalance+fractdBalance);
								tempBetAmt += tempBetAmt;
							}
							if (totalBet > maxTotalBetLimit) {

								dBalance += totalBet - maxTotalBetLimit;
								balanceLabel.text = String.Format("{0:00.00}",dBalance+fractdBalance);
								tempBetAmt = maxTotalBetLimit - (totalBet-tempBetAmt);
								totalBet = maxTotalBetLimit;
								bIsTableMaxBetLimit = true;

							}
							totalBetLabel.text = totalBet.ToString ();
							List<Transform> t = allBetsInfo[i].chipsPlaced;
							// The new stack is placed where the old one stood. The position is
							// read before the old chips are destroyed, and this throws if the
							// stack is empty.
							chipPos = t [0].position;
							removePlacedChips (allBetsInfo, i);
							try {


								List<double> chipSet = FindChips (tempBetAmt);
								List<Transform> ListChips = new List<Transform> ();
								foreach (double chipbet in chipSet) {
									ListChips.Add (InstantiateChip (chipbet, pfChipPlaced));
								}
								allBetsInfo [i] = new betInfo (ListChips, null, allBetsInfo [i].maxBet);
							} catch (Exception e) {
								UnityEngine.Debug.Log ("exception in double bet");
							}
							allBets.GetSFSObject (i).PutDouble (betAmount, tempBetAmt);
						}
					}
					doubleStriaghtBets ();
				} else if (!BetAcceptFlag) {
					ShowTweenLabel ("No More Play Please");
				}
			}
		}
	}
	private void doubleStriaghtBets()
	{
		for (int i = 0; i < doublearrbets.Length; i++) {
			doublearrbets [i] = doublearrbets [i] * 2;
		}
	}

	public void RefreshChips()
	{
		stopBlinkRefresh ();
	}
	void strtBlinkRefresh()
	{
		RefreshButton.SetActive (true);
		StartCoroutine ("blinkButton");
	}

	/// <summary>
	/// The refresh is added, and the balance is then split again into whole and fractional parts.
	/// </summary>
	void stopBlinkRefresh()
	{
		StopCoroutine ("blinkButton");
		isRefreshChips = false;
		RefreshButton.SetActive (false);
		dBalance = dBalance + refreshAmt;
		refreshAmt = 0.0;

		double_dBalance=dBalance+fractdBalance;
		dBalance = (int)double_dBalance;
		fractdBalance=double_dBalance-dBalance;

		balanceLabel.text = String.Format("{0:00.00}",dBalance+fractdBalance);
		isRefreshTaken = false;
	}

	/// <summary>
	/// timer is positive after the first frame, so the loop runs until StopCoroutine is called.
	/// Between 50 and 59 seconds the refresh is accepted automatically.
	/// </summary>
	IEnumerator blinkButton()
	{
		float timer=0f;
		timer += Time.deltaTime;
		while(timer > 0)
		{
			RefreshButton.GetComponent<Image> ().sprite = bingoAtlas.GetSpriteOfName ("refresh");
			yield return new WaitForSeconds (0.4f);
			RefreshButton.GetComponent<Image> ().sprite = bingoAtlas.GetSpriteOfName ("refresh2");
			yield return new WaitForSeconds (0.4f);
			if (tot >= redZone && tot < totalTimer) {
				//redzone timer:
				stopBlinkRefresh ();
			}
		}
	}

	/// <summary>
	/// Leaves the room, asks for the chip balance, and stops listening for replies from this table.
	/// </summary>
	public void LevelSelect()
	{
		if (sfxServer.IsConnected == true) {
			isleavetableClick = true;
			sfxServer.Send (new LeaveRoomRequest ());
			sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
			reset ();
		} else {
			showAlertBox ("Server Disconnected, please close the game !",2);
		}
	}

	public void quitApplicationHere()
	{
		showAlertBox ("Please Wait Network is not Responding",2);
	}

	void sendLeaveTableCommand()
	{
	}

	private void loadLobby()
	{
		Application.LoadLevel ("MainMenu");
		Destroy (this);
	}

	void reset()
	{
		sfxServer.RemoveEventListener (Sfs2X.Core.SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
	}
	/// <summary>
	/// A share is taken off only where the stored amount, rounded, still covers it, which keeps the
	/// stored amounts from going below zero.
	/// </summary>
	private void clearBetamountsArray(int[] clearson,double betamt)
	{
		double calbetamt = betamt / clearson.Length;
		for (int i = 0; i < clearson.Length; i++) {
			if (Math.Round (doublearrbets [clearson [i]]) >= Math.Round (calbetamt)) {
				doublearrbets [clearson [i]] -= calbetamt;
			}
		}
	}
	/// <summary>
	/// Maps a bet type and position to the wheel numbers it covers, in the range 0 to 37, where 37
	/// is shown as "00" in the history. Unknown types, and outside or zero-area positions not
	/// listed, return null, and callers that read Length on the result will then throw.
	/// </summary>
	public int[] getnos(int bettype,int betpos)
	{
		switch(bettype)
		{
			case 0 : 
				switch(betpos)
			{
			// Outside bets: 1 gives 1,3,5,7,9,12,14,16,18,19,21,23,25,27,30,32,34,36 and 2 gives
			// the other eighteen. 3 is evens, 4 is odds, 5 is 1 to 18 and 6 is 19 to 36.
			case 1 : 
				int[] arr = new int[18];
				for (int i = 0; i < 18; i++) {
					if (i<5 || (i>8 && i<14)) {
						arr [i] = 2 * i + 1;
					} else {
						arr [i] = 2 * (i + 1);
					}
				}
				return arr;
				case 2 : 
					int[] arr2 = new int[18];
					for (int i = 0; i < 18; i++) {
						if (i<5 || ( i > 8 && i < 14)) {
							arr2 [i] = 2 * (i + 1);
						} else {
							arr2 [i] = 2 * i + 1;
						}
					}
				return arr2;
				case 3 : 
					int[] arr3 = new int[18];
					for (int i = 0; i < 18; i++)
						arr3 [i] = 2 * (i + 1);
				return arr3;
				case 4 : 
					int[] arr4 = new int[18];
					for (int i = 0; i < 18; i++)
						arr4 [i] = 2 * i + 1;
				return arr4;
				case 5 : 
					int[] arr5 = new int[18];
					for (int i = 0; i < 18; i++)
						arr5 [i] = i + 1;
				return arr5;
				case 6 : 
					int[] arr6 = new int[18];
					for (int i = 0; i < 18; i++)
						arr6 [i] = i + 19;
					return arr6;
			}
			break;
		case 1: 
			int[] arr7 = new int[1]{betpos};
			return arr7;
			case 2:
				int[] splitNos = new int[2];
			// Positions 1-11, 12-22 and 23-33 are vertical splits in each column, for example 1
			// gives 1,4, 12 gives 2,5 and 23 gives 3,6. Positions 34-66 are horizontal splits, for
			// example 34 gives 1,2 and 46 gives 2,3. Any other position returns {0,0}.
			switch((betpos-1)/11)
			{
			case 0:
				splitNos[0]=3*betpos-2;
				splitNos[1]=3*betpos+1;
				return splitNos;
				case 1:
					splitNos[0]=3*(betpos-11)-1;
					splitNos[1]=3*(betpos-11)+2;
					return splitNos;
				case 2:
					splitNos[0]=3*(betpos-22);
					splitNos[1]=3*(betpos-22)+3;
					return splitNos;
				case 3:
				case 4:
				case 5:
					splitNos[0]=3*((betpos-34) %12) +1+((betpos-34)/12);
					splitNos[1]=3*((betpos-34) %12) +2+((betpos-34)/12);
					return splitNos;
				default:
					return splitNos;
			}
		case 3: 
			// Street p covers 3p-2 to 3p, for example 2 gives 4,5,6. A line (type 6) adds the next
			// street, so 1 gives 1 to 6.
			int[] streetNos = {3 * betpos-2, 3 * betpos-1, 3 * betpos};
			return streetNos;
		case 4:
			int[] bets4 = new int[4];
			// Corners, for example 1 gives 1,2,4,5 and 11 gives 31,32,34,35. From 12 the second
			// column is used, for example 12 gives 2,3,5,6 and 22 gives 32,33,35,36.
			if(betpos<12)
			{
			bets4[0] = 3 * betpos- 2;
			bets4[1] = 3 * betpos-1;

			bets4[2] = 3 * betpos+1;
			bets4[3] = 3 * betpos+2;
			}
			else
			{
				bets4[0] = 3 * ((betpos+1) % 12) - 1;
				bets4[1] = 3 * ((betpos+1) % 12) ;

				bets4[2] = 3 * ((betpos+1) % 12) + 2;
				bets4[3] = 3 * ((betpos+1) % 12) + 3;
			}

				return bets4;
		case 5 : 
				switch(betpos)
				{
				case 1:
					return new int[]{0,37 };
				case 2:
					return new int[]{0,1 };
				case 3:
					return new int[]{0,2 };
				case 5:
					return new int[]{3,0 };
				case 6:
					return new int[]{0 , 1 , 2 };
				case 8:
					return new int[]{2 , 0 , 3 };
				case 9:
					return new int[]{0 , 1 , 2 , 3 };		

				}
				break;
		case 6 : 
			int[] arr8 = {3 * betpos-2, 3 * betpos-1, 3 * betpos, 3 * betpos+1, 3 * betpos+2, 3 * betpos+3};
			return arr8;
			case 7:
				switch(betpos)
				{
				case 1:
					int[] arr9 = new int[12];
					for(int i=0;i<12;i++){
						arr9[i]=i+1;
					}
					return arr9;
					case 2:
						int[] arr10 = new int[12];
					for(int i=0;i<12;i++){
						arr10[i]=12+(i+1);
					}
						return arr10;
					case 3:
						int[] arr11 = new int[12];
					for(int i=0;i<12;i++){
						arr11[i]=24+(i+1);
					}
						return arr11;
				}
				break;
			case 8:
			switch(betpos)
				{
				case 1:
					int[] arr = new int[12];
					for(int i=0;i<12;i++){
						arr[i]=3*i+1;
					}
					return arr;
				case 2:
					int[] arr1 = new int[12];
					for(int i=0;i<12;i++){
						arr1[i]=3*i+2;
					}
					return arr1;
				case 3:
					int[] arr2 = new int[12];
					for(int i=0;i<12;i++){
						arr2[i]=3*i+3;
					}
					return arr2;
				}
				break;
				default:
					return null;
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
