/*
 * Runs one roulette table client: it takes chip selections and table clicks, keeps a local record
 * of the bets and the balance, sends the bets to the game server, then animates and settles the
 * spin the server reports. A placed bet is stored twice at the same index: as an SFSObject in
 * allBets, which is sent, and as a betInfo in allBetsInfo, which holds the chip sprites shown.
 * Stakes come off dBalance as they are placed. Server replies arrive in OnGameMoveResponse, which
 * only sets fields and flags; Update picks these up and starts the wheel, and CheckIfWheelHasStop
 * later loads the server balance, writes history and sets up rebet or the next auto spin. A
 * per-number ledger, doublearrbets, caps how much can ride on any single number through every kind
 * of bet.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.SceneManagement;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class ERGameLogic : ERGameManager
{
	/// <summary>
	/// The balance is split into an integer part here and a fraction in fractdBalance. Bets are
	/// only ever taken from the integer part, and the label shows the sum of both.
	/// </summary>
	public string num="0";
	string winAmt="0";
	private bool bIsnewBet = true;
	private double dBalance;
	private double minBetAmount=2;
	private string loadLevelLabel="ERoulette";
	/// <summary>
	/// Per-number exposure ledger. Each bet spreads its amount evenly over the numbers getnos
	/// returns for it, and no slot may pass STRAIGHTMAX. It is zeroed whenever the table is
	/// cleared.
	/// </summary>
	private double[] doublearrbets=new double[38];
	private double STRAIGHTMAX=10000;
	private double OUTSTRAIGHTMAX=50000;
	
	private double double_dBalance;
	private double fractdBalance;
	
	/// <summary>
	/// Static, so it is shared by every instance. Start stores the hash of the instance that
	/// started last, and server results are acted on only by that instance.
	/// </summary>
	private static int HashId=-1 ;

	string comment="1";

	public Transform wheelPanel;		// For setting the wheel size and position.
	public ERBaseRotation innerWheel;
	public ERBaseRotation baseWheel;

	/// <summary>
	/// Recent wheel results shown in previousResultsLabel. AppendPrevResult keeps at most 15 of
	/// them.
	/// </summary>
	LinkedList<string> pr = new LinkedList<string>();

	private ERShowResults results;

	public GameObject spinButton;
	public GameObject clearButton;
	public GameObject rebetButton;
	public GameObject doubleButton;
	public Text  paidAmt;
	public Text winLabel;
	public Text previousResultsLabel;
	
	public Text balanceLabel;

	public Text playerIDLabel;

	public Text ReloginLabel;


	private double arrivedBalance;

	public Transform ballPosition;			// The ball.
	private bool individualMaxFlag = false;
	private bool totalMaxFlag = false;

	public AudioClip clipSound;
	public AudioClip SpinSounds;
	
	protected Vector3 baseBallPosition;
	private ERBallSpeedManager ballManager;
	protected int numWheelStopMoving;

	/// <summary>
	/// Hand ids already settled. A repeated id is treated as a lost connection in
	/// CheckIfWheelHasStop.
	/// </summary>
	private LinkedList<string> handslist = new LinkedList<string>();

	 private int nInnerWheel;

	private int noofautospins=10;
	
	/// <summary>
	/// bIsRebetNSpinOn is set once a spin has settled and its chips are still on the table. Adding,
	/// removing or rebetting then decides whether that standing stake is charged again.
	/// </summary>
	private bool bIsRebet;
	public bool bIsSpAmRoulette;

	private float tot;
	private bool totflag;

	private bool bIsRebetNSpinOn;

	// Window
	private bool isWindowopend=false;


	private double tempDBalance;
    public bool isRefreshChips = false;
	public GameObject RefreshButton;

	private double refreshAmt;

	private bool isRefreshTaken = false;




	//Rules
	public GameObject m_gRulesWindow;

	private GameObject AlertBox;

	private GameObject AlertLabel;

	public Text alert;

	private GameObject[] m_gDisableClick;

	private GameObject[] m_gBetRegion;



	//History
	private GameObject m_gHistory;
	
	public Text m_lBallPosLabel;
	public Text m_lPlayLabel;
	public Text m_lWonLabel;
	public Text m_lNoLabel;
	public Text m_lHandIDLabel;

	public string m_sBallPos;
	private string winamount;
	public string m_sWon;
	string handid;
	public string m_sHandID;
	private int flag = 0;
	private int count = 0;

	// Bet types
	private const int OTHERBETS = 0;
	/// <summary>
	/// These values match the outer switch cases in getnos: 0 for colour, parity and half bets,
	/// then 1 straight, 2 split, 3 street, 4 corner, 5 the zero-area bets, 6 line, 7 dozen and 8
	/// column.
	/// </summary>
	private const int STRAIGHT = 1;
	private const int SPLIT = 2;
	private const int STREET = 3;
	private const int CORNER = 4;
	private const int FIVE = 5;
	private const int LINE = 6;
	private const int DOZEN = 7;
	private const int COLUMN = 8;

	public GameObject m_gBalanceBet;
	public Transform ChipbetPos;
	private Transform placement;
	public Button ButtonHistory;
	public Button ButtonRules;
	public bool isWheelRotating;
	public GameObject m_CUICamera;
	public Text hid;
	public Transform ChipObj;
	public Transform pfChipPlaced;
	public GameObject otherScript;
	private BingoAtlas bingoAtlas;

	// Payouts
	public Text payoutforstraight;
	public Text payoutforsplit;
	public Text payoutforstreet;
	public Text payoutforcorner;
	public Text payoutfordozen;
	public Text payoutforevenodd;
	public Text payoutforsix;

	public GameObject androidIcon;
	public Text appMessage;
	public GameObject m_gUICam;

	private bool isrefreshcame;

	// Auto play
	private Toggle m_Toggle;
	public Text autospinvalue;
	public bool isautoplay;
	public bool autowaittime;
	private bool isrebetforauto;

	// Tooltip
	private bool toolStatus;
	[SerializeField]
	private GameObject tooltip;
	public Canvas parentCanvas;

	/// <summary>
	/// Records whether the spin button was visible when a rules or history window opened, so
	/// closing the window brings back clear, double and spin only if they were there before.
	/// </summary>
	private bool spinflag;
	private float aspect;
	private int countaspect;

	private Vector3 chipPos = Vector3.zero;

	/// <summary>
	/// Set by OnGameMoveResponse and read by Update, which then calls resultAction with the stored
	/// wheelResult, winamount and handid.
	/// </summary>
	bool resultArrivedFlag=false;
	/// <summary>
	/// Appends one row to the five history columns using the current totalBet as the amount played.
	/// After the first row, each row also gets an extra blank line first. The ball position and win
	/// strings are cleared afterwards, so each result is written only once.
	/// </summary>
	public void HistoryContent()
	{
	    
		count++;
		if(flag!=0)
		{
			m_lBallPosLabel.text += "\n";
			m_lPlayLabel.text += "\n";
			m_lWonLabel.text += "\n";
			m_lNoLabel.text += "\n";
			m_lHandIDLabel.text +="\n";
		}
		
		m_lBallPosLabel.text += "\n"+ m_sBallPos;
		m_lPlayLabel.text += "\n"+ totalBet.ToString();
		m_lWonLabel.text += "\n"+ m_sWon;
		m_lNoLabel.text += "\n"+ count.ToString();
		m_lHandIDLabel.text+="\n"+ m_sHandID ;
		m_sBallPos = "";
		m_sWon = "";
		flag = 1;
		
	}
	
	
	
	
	/// <summary>
	/// Opens the history window over the table. It is blocked while a refresh amount waits to be
	/// accepted. It closes the rules window first, raises the UI camera to depth 2 and hides the
	/// betting buttons. In rebet state only the rebet button is hidden.
	/// </summary>
	public void ShowHistory()
	{

		if(isRefreshChips){

			ShowTweenLabel("Accept Refresh Amount");
			return;
		}
		if(isWindowopend)
		{
			HideRules();
		}

		if(spinButton.active){
			spinflag = true;
		}

		else{
			spinflag = false;
		}

		isWindowopend = true;
		
		
		m_gHistory.SetActive(true);
		m_CUICamera.GetComponent<Camera>().depth = 2;
		if(bIsRebetNSpinOn == true)
		{
			rebetButton.SetActive(false);
		}
		else
		{
			clearButton.SetActive(false);
		
			doubleButton.SetActive(false);
		
			spinButton.SetActive(false);
	
		}
		
	}
	
	/// <summary>
	/// Reverses ShowHistory. Clear, double and spin come back only when spinflag says spin was
	/// showing when the window opened.
	/// </summary>
	public void HideHistory()
	{
		m_gHistory.SetActive(false);
		if(bIsRebetNSpinOn == true)
		{
			rebetButton.SetActive(true);
		}
		else
		{
			if(spinflag==true){
			clearButton.SetActive(true);
		
			doubleButton.SetActive(true);
		
			spinButton.SetActive(true);
			}

		}

		isWindowopend = false;
		
		m_CUICamera.GetComponent<Camera>().depth = 1;
	}
	
	
	/// <summary>
	/// Same flow as ShowHistory, but for the rules window. It closes an open history window and
	/// refreshes the payout text before showing the rules.
	/// </summary>
	public void ShowRules()
	{

		if(isRefreshChips){

			ShowTweenLabel("Accept Refresh Amount");
			return;
		}

		if(isWindowopend)
		{
			HideHistory();
		}


			if(spinButton.active){
			spinflag = true;
			}

			else{
				spinflag = false;
			}

		
			updatePayoutsDetails();
		isWindowopend = true;
		m_gRulesWindow.SetActive(true);
		m_CUICamera.GetComponent<Camera>().depth = 2;
		if(bIsRebetNSpinOn == true)
		{
			rebetButton.SetActive(false);
		}
		else
		{
			clearButton.SetActive(false);
		
			doubleButton.SetActive(false);
		
			spinButton.SetActive(false);
		}
		
	}
	
	public void HideRules()
	{
		m_gRulesWindow.SetActive(false);
		
		m_CUICamera.GetComponent<Camera>().depth = 1;
		
		if(bIsRebetNSpinOn == true)
		{
			rebetButton.SetActive(true);
		}
		else
		{
			if(spinflag==true){
					clearButton.SetActive(true);
		
				doubleButton.SetActive(true);
		
				spinButton.SetActive(true);
			}

		}

		isWindowopend = false;
	}
	
	/// <summary>
	/// Closes whichever window is open. If the rules window is not active, HideHistory is called.
	/// </summary>
	private void closeWindows(){
		if(m_gRulesWindow.activeSelf == true)
		{
			HideRules();
		}
		else
		{
			HideHistory();
		}
	}

	private void  setIsAutoPlay(bool flag){
		isautoplay=flag;
	}
	
	public bool getIsAutoPlay(){

		return isautoplay;
	}
	
	public double getDBalance(){
		
		return dBalance;
	}

	/// <summary>
	/// Switches to full screen at the display's current resolution. Any exception here is ignored.
	/// </summary>
	private void Awake(){

		try{
		Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
		}catch(Exception e){
			}
	}

	// Use this for initialization
	protected override void Start ()
	{
		// Start wires the scene in order. It finds the result display, the network manager and its
		// SmartFox connection, then registers the extension-response listener. Next it gathers the
		// tagged button groups and bet regions, hides the panels, and begins reading the balance.
		// HashId is set here, so this instance becomes the one that handles results.
		results = (ERShowResults)FindObjectOfType (typeof(ERShowResults));
		bingoAtlas=otherScript.GetComponent<BingoAtlas>();
		// Register all the event listeners
		networkManager = GameObject.FindGameObjectWithTag ("NetworkManager").GetComponent<NetworkManager> ();
		sfxServer = networkManager.SfxServer;
		
		sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);

		m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");	
		
		
		m_gBetRegion = GameObject.FindGameObjectsWithTag("BetRegion");	
		
		//HISTORY
		m_gHistory = GameObject.Find("HistoryWindow");
		
		m_gHistory.SetActive(false);
		
		
		allBets =  new SFSArray();


		
		allBetsInfo = new List<betInfo>();
		

		
		placement = GameObject.Find("BetRegion").transform;
		
		ballManager = ballPosition.parent.GetComponent<ERBallSpeedManager> ();
		
		maxTotalBetLimit = 1000000.0;
		
		bIsSpAmRoulette = true;

		try{
			// The toggle lookup is wrapped in a try, but the toggle is used just below, so a scene
			// without a "Toggle" object fails at that point.
			m_Toggle = GameObject.Find("Toggle").GetComponent<Toggle>();
			
			m_Toggle.onValueChanged.AddListener((change) => {
				ToggleValueChanged (m_Toggle);
			});
		}catch(Exception e){}

		m_Toggle.isOn=false;
		autospinvalue.text = noofautospins.ToString();

		spinButton.SetActive (false);
		clearButton.SetActive (false);
		doubleButton.SetActive (false);
	
		GetComponent<AudioSource> ().clip = clipSound;
		
		playerIDLabel.text = networkManager.userID;
		
	
		// Started as a coroutine so that the balance is read after a short wait rather than during
		// Start.
		StartCoroutine(GetBalance());
		
	
		m_gRulesWindow.SetActive(false);
		
		HashId = this.GetHashCode();

		RefreshButton.SetActive(false);
		rebetButton.SetActive(false);
		
		try{
			AlertBox = GameObject.Find("AlertBox");
			AlertLabel = GameObject.Find("AlertMsg");
			
		}catch(Exception e){}
		
		hideAlertBox();
		initmaxbets();
	}
	/// <summary>
	/// Sets every number's exposure back to zero.
	/// </summary>
	private void initmaxbets()
	{
		for(int i = 0 ; i < doublearrbets.Length ; i++)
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
	
	/// <summary>
	/// Shows a modal message. Type 1 hides it again after two seconds. Any other type, as used for
	/// network alerts, stays on screen until something hides it.
	/// </summary>
	private void showAlertBox(String msg, int type)
	{
		alert.text = "Alert !";
		AlertBox.SetActive(true);
		AlertLabel.GetComponent<Text>().text = msg;
		
		if(type == 1)
		{
			StartCoroutine(HideAlert());
		}
	}
	
	private IEnumerator HideAlert()
	{
		yield return new WaitForSeconds(2f);
		hideAlertBox();
	}
	
	/// <summary>
	/// Re-enables the Button components under every object tagged "Disable" and reactivates all
	/// objects tagged "BetRegion". DisableClick does the opposite.
	/// </summary>
	public void EnableClick()
	{
		foreach(GameObject go in m_gDisableClick)
		{
			Component[] comp =  go.GetComponentsInChildren<Button>();
			
			foreach(Button btnComp in comp)
			{
				btnComp.enabled = true;
			}
		}
		
		foreach(GameObject go in m_gBetRegion)
		{
			go.SetActive(true);
		}
		
		
	}
	
	public void DisableClick()
	{
		foreach(GameObject go in m_gDisableClick)
		{
			Component[] comp =  go.GetComponentsInChildren<Button>();
			
			foreach(Button btnComp in comp)
			{
				btnComp.enabled = false;
			}
		}
		

		
		foreach(GameObject go in m_gBetRegion)
		{
			go.SetActive(false);
		}
		
		
	}
	
	
	/// <summary>
	/// Splits the network manager's real-chip balance into integer and fraction. For example,
	/// 125.75 gives dBalance 125 and fractdBalance 0.75, and the label shows "125.75".
	/// </summary>
	private IEnumerator GetBalance()
	{
		float time = 0;

		yield return new WaitForSeconds(0.01f);
		
		time += Time.deltaTime;
		
		double_dBalance = networkManager.DRealChips;
		dBalance = (int)double_dBalance;
		fractdBalance = double_dBalance - dBalance;
		balanceLabel.text = string.Format ("{0:00.00}", dBalance + fractdBalance);

	}
	
	public void downloadApp()
	{
		Application.OpenURL ("http://apps.example/unity/sfs/download/casino.apk");
	}
	bool clr=false;
	
	// Update is called once per frame
	void Update () {
		// Keyboard shortcuts mirror the on-screen buttons: C clears, Enter or keypad Enter spins,
		// D doubles. Each works only while its button is active.
		if((Input.GetKeyDown(KeyCode.C) && clearButton.active==true))
		{
			ClearAllBet();
		}	
		if((Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)))
		{
			if(spinButton.active==true)
			sendBetsInfo();
		}
	// Moves the wheel whenever the camera aspect changes, including the first frame, because
	// aspect starts at zero.
	if(aspect!=Camera.main.aspect){
		countaspect++;
			aspect=Camera.main.aspect;
			SetWheelPosition();
		
	}
		if(Input.GetKeyDown(KeyCode.D) && doubleButton.active==true)
		{
			DoubleBet();

		}
		
			// The flags below carry work from the network handler into the frame loop: result
			// animation, leaving to the lobby, the refresh prompt and quitting on an unreadable
			// result.
			if(resultArrivedFlag){
				resultArrivedFlag=false;
				resultAction(wheelResult,winamount,handid);
			}

				if(isleavetable){
				isleavetable=false;
				loadLobby();
			}

			if(isrefreshcame){
				isrefreshcame = false;
				strtBlinkRefresh();
			}

			if(isinvalidres){
				quitApplicationHere();
			}

			// While a bet tooltip is open, it follows the mouse. The screen point is turned into a
			// point local to the canvas and then back into world space.
			if(toolStatus){

        	Vector2 pos;

			RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition, parentCanvas.worldCamera, out pos);
			 Vector3 m = parentCanvas.transform.TransformPoint(pos);

			 tooltip.transform.position = m;

			}

	}

	/// <summary>
	/// Sets the wheel position.
	/// </summary>
	/// Asect ratio 16:9 equiv to 1.7
	///
	void SetWheelPosition()
	{

		// Picks the wheel's x offset by screen shape. For example, 16:9 (about 1.78) uses 0.97,
		// 16:10 (1.6) uses 0.9, 3:2 (1.5) uses 0.86, and 4:3 (about 1.33) falls through to 0.8.
		if(Camera.main.aspect >= 1.7)
		{	

			
			wheelPanel.localPosition = new Vector3(0.97f, -3.8f, 1.2f);
			SetBallPosition();

		}else if(Camera.main.aspect >= 1.6)
		{
			wheelPanel.localPosition = new Vector3(0.9f, -3.8f, 1.2f);
			SetBallPosition();
		}else if(Camera.main.aspect >= 1.5)
		{
			wheelPanel.localPosition = new Vector3(0.86f, -3.8f, 1.2f);
			SetBallPosition();
		}else
		{
			wheelPanel.localPosition = new Vector3(0.8f, -3.8f, 1.2f);
			SetBallPosition();

		}
		
	}
	
	
	/// <summary>
	/// Caches the ball's world position as its starting point. StartWheelRotation puts the ball
	/// back here before every spin.
	/// </summary>
	private void SetBallPosition()
	{
		baseBallPosition = ballPosition.position;
		
	}
	
	void FixedUpdate()
	{
		
		// The connection is checked on every physics step. A dropped connection shows a lasting
		// alert and sends the player back to login.
		checkNetWork();
		if(baseWheel.getFinalRotationFlag())
		{
			baseWheel.setFinalRotationFlag(false);
		}
		
		
	}

	
	void checkNetWork()
	{
		if(!sfxServer.IsConnected){
				showAlertBox("Please Wait Network is not Responding", 2);
			networkManager.reLoadLoginScreen();
			}
		
	}
	
	/// <summary>
	/// Same as checkNetWork but without testing the connection. It is used when a result or hand id
	/// cannot be trusted.
	/// </summary>
	void checkNetWork1()
	{

				showAlertBox("Please Wait Network is not Responding", 2);
				networkManager.reLoadLoginScreen();

		}
	
	void reLoadLoginScreen()
	{
		showAlertBox("ReLogin Again", 1);
		Application.LoadLevel(0);
	}
	
	/// <summary>
	/// Runs every table-level check and shows a message for each one that fails, so a later message
	/// replaces an earlier one on screen. Example: with minBet 10, nothing yet on that spot and a 5
	/// chip, 0 + 5 &lt; 10 fails with the minimum-bet message.
	/// </summary>
	bool checkValidness(int bettype, string betpos, int minBet, int maxBet, double betAmt)
	{
		bool status = true;
		
		if(totalBet >= maxTotalBetLimit)
		{
			ShowTweenLabel("Max Bet Limit Reached!");
			status = false;
		}
		
		if(dBalance<=0 || betAmt>dBalance)
		{
			ShowTweenLabel("Insufficient Balance To Place Bet");
			status = false;
		}
		
		if((getBetAmtOnPos(bettype, betpos) + betAmt) < minBet)
		{

			if(dBalance < minBet)
			{
				ShowTweenLabel("Insufficient Balance To Place Bet");
			}
			else
			{
				ShowTweenLabel("Minimum Bet Amount is :"+minBet.ToString());
			}
			status = false;
		}
		
		if(getBetAmtOnPos(bettype, betpos) >= maxBet)
		{
			ShowTweenLabel("Maximum Bet Amount is :"+maxBet.ToString());
			status = false;
		} 		
		
		return status;
	}
	
	
	/// <summary>
	/// Sums the amounts of every stored bet with this type and position. CheckForOverrideBet merges
	/// repeat clicks into one entry, so this is normally that entry's amount, or 0.
	/// </summary>
	double getBetAmtOnPos(int bettype, string betPos)
	{
		double betOnPos = 0;
		
		SFSObject obj = new SFSObject();
		
		

		for(int i = 0; i < allBets.Size(); i++)
		{
			obj = (SFSObject)allBets.GetSFSObject(i);
			
			if(betPos == obj.GetUtfString(betPosition) && bettype == obj.GetInt(betType))
			{
				
				betOnPos += obj.GetDouble(betAmount);
				
			}
		}
		
		
		
		return betOnPos;
	}
	
	/// <summary>
	/// Used when the standing stake from the last spin must be charged again. If the balance cannot
	/// cover it, the table is cleared and false is returned.
	/// </summary>
	bool checkNclearReBet()
	{
		bool verify = false;
		if(dBalance < prevBetTotal)
		{
			ShowTweenLabel("Insufficient Balance to Replay");
			ClearAllBetOnTable();
		}
		else
		{
			verify = true;
		}
		
		return verify;
		
	}
	
	/// <summary>
	/// This overload with a collider does nothing. Table clicks are handled by the overload below.
	/// </summary>
	public override void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
	{
	
			
	}
	
	/// <summary>
	/// Places or adds to one bet. Rebet state is resolved first, then the per-number cap, then
	/// table validity. The amount is then clamped to the spot maximum and to the balance, repeat
	/// clicks are merged through CheckForOverrideBet, and only a new spot gets a fresh chip and a
	/// new entry in both parallel lists.
	/// </summary>
	public void AddSFSBetObject (int _betType, string _betPos, Vector3 _betPosition, int _minBet, int _maxBet)
	{
		if(autowaittime){		
		return;
}
		
		// Rebet charges the standing stake and marks the round as new. ClearAllBet then refunds
		// that same amount and empties the table, so the balance ends unchanged and this click
		// starts a fresh layout.
		if(bIsRebetNSpinOn == true)
		{
			Rebet();
			ClearAllBet();
		}		
		// The check uses the selected chip value before any clamping. For example, a split with a
		// 100 chip adds 50 to each of its two numbers.
		if(checkMaxBetForStraightBets(getnos(_betType,int.Parse(_betPos)),betAmt)){

			ShowTweenLabel("Straight play should be less than "+STRAIGHTMAX.ToString());
			return;
		}
		
		winLabel.text="";
		
		if(checkValidness(_betType, _betPos, _minBet, _maxBet, this.betAmt))
		{
			//BEW
			if(bIsnewBet == false)
			{
				
				//Check whether the previous balance is sufficient or not.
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
			
			
			double amt = this.betAmt;
			
			
			//Check if the bet amount is greater than the max limit
			if(amt > _maxBet)
			{
				amt = _maxBet;
				
				ShowTweenLabel("Max Bet Limit Reached!");
				
				
				
			}
			
			
			//Checking whether there is sufficient balance or not.
			if(amt > dBalance)
			{
				
				// Short balance is still allowed if what is already on the spot plus the whole
				// balance passes the spot minimum. Then the bet uses everything left.
				if((getBetAmtOnPos(_betType, _betPos) + dBalance) > _minBet )
				{
					amt = dBalance;
				}
				else
				{
					ShowTweenLabel("Insufficient balance to play");
					return;
				}
				
				
			}		
			
			
			
			
			
			
			
			if(CheckForOverrideBet (_betPos, _betType, amt, _maxBet, _betPosition))
			{
				
				return;
			}
			
			
			
			
			//Check for maximum table bet limit reached
			if(totalBet + amt > maxTotalBetLimit)
			{
				ShowTweenLabel("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
				return;
				
				
				
			}
			
			
			totalBet += amt;
			
			
			if(totalBet > maxTotalBetLimit)
			{
				amt = maxTotalBetLimit - (totalBet - amt);
				totalBet = maxTotalBetLimit;
				bIsTableMaxBetLimit = true;
				
				
				ShowTweenLabel("Max Bet Limit Reached!");
				
				
			}
			
			
			GetComponent<AudioSource> ().clip = clipSound;
			GetComponent<AudioSource> ().Play ();
			
			totalBetLabel.text = totalBet.ToString();
			
			
			
			dBalance -= amt;
			// The amount is spread over the numbers this bet covers in the exposure ledger.
			int[] nos = getnos(_betType ,int.Parse( _betPos));

			updateBetamounts(nos,amt);
			
			balanceLabel.text = string.Format ("{0:00.00}", dBalance + fractdBalance);
			
			
			Transform chip = (Transform)Instantiate(pfChipPlaced);
			
			// With amt clamped to the max or the balance, the sprite shown is the largest chip
			// denomination that fits in the amount.
			chip.GetComponent<Image>().sprite = SpriteChips.First(x => x.name.Equals(FindChips(amt)[0].ToString()));
			
			chip.SetParent(placement, false);
			chip.localScale = new Vector3(1, 1, 1);
			
			chip.position = _betPosition;
			chip.localEulerAngles = new Vector3(0, 0, 0);
			
			allBetsInfo.Add(new betInfo(chip, null, _maxBet));
			
			
			
			// The entry sent to the server carries type, position, amount and the spot limit.
			// isAnyBetReachedMaxBet later reads the limit back from here.
			SFSObject newBet = new SFSObject();
			
			newBet.PutInt(betType, _betType);
			
			newBet.PutUtfString(betPosition, _betPos);
			
			
			
			//BetAmt
			newBet.PutDouble(betAmount, amt);
			newBet.PutInt(maxbetlimit, _maxBet);
			
			allBets.AddSFSObject(newBet);
			
			// The first bet of a layout shows clear, spin and double and hides rebet.
			if(!spinButton.active)
			{
				
				clearButton.SetActive(true);
				
				spinButton.SetActive(true);
				
				doubleButton.SetActive(true);
				
				rebetButton.SetActive(false);
				
			}
			
		}
		
		
	}
	
	/// <summary>
	/// Returns true when adding betamt, split evenly, would push any covered number past
	/// STRAIGHTMAX. Both values are rounded to two places first. Example: a slot holding 9990 with
	/// a straight 20 chip gives 9990 + 20 - 10000 = 10 &gt; 0, so it overflows.
	/// </summary>
	private bool checkMaxBetForStraightBets(int[] betson,double betamt){
		bool overflow = false;
		double noofbets = betson.Length;
		double betOnOne = betamt/noofbets;
		for(int i = 0 ; i < betson.Length && !overflow ; i++)
		{
			if((Utils.getCustomRoundedNumber(doublearrbets[betson[i]],2) +Utils.getCustomRoundedNumber(betOnOne,2)- STRAIGHTMAX)>0)
			{
				overflow=true;
			}
			
		}
		return overflow;
	}
	/// <summary>
	/// Adds an equal share of amt to each covered number. A corner of 40 adds 10 to each of its
	/// four numbers.
	/// </summary>
	private void updateBetamounts(int[] betson, double amt){
		double betOnOne = amt/betson.Length;
		for(int i = 0 ; i < betson.Length ; i++)
		{
			doublearrbets[betson[i]] = doublearrbets[betson[i]]+betOnOne;
		}		
	}
	
	/// <summary>
	/// Returns true when the click was handled here, whether merged or refused. It returns false
	/// only when no bet exists yet at this type and position. A merge adds the chip to the stored
	/// amount, charges the chip to the balance, rebuilds the chip stack for the new total, and
	/// updates the stored amount at the same index in both lists.
	/// </summary>
	bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet, Vector3 _betPosition)
	{
		double temp = 0;
	
		individualMaxFlag = false;
		totalMaxFlag = false;
	
		double tempTotBet = this.totalBet;
		double holdAmount = 0;
		SFSObject obj = new SFSObject();
		
		
		
		for(int i = 0; i < allBets.Size(); i++)
		{
			holdAmount = 0;
			obj = (SFSObject)allBets.GetSFSObject(i);
			
			if(_betPos == obj.GetUtfString(betPosition) && _betType == obj.GetInt(betType))
			{
				
				// A spot already exactly at its limit, or a table already at its limit, accepts
				// nothing more.
				if(obj.GetDouble(betAmount)== _maxBet || this.bIsTableMaxBetLimit == true)
				{
					ShowTweenLabel("Max Bet Limit Reached!");
					return true;
				}
				
				double tempAmt = amt;
				holdAmount = obj.GetDouble(betAmount);
				
				amt = amt + obj.GetDouble(betAmount);
				
				
				// If the chip would push the table total over the cap, the click is refused before
				// any state changes.
				if(tempAmt + tempTotBet > maxTotalBetLimit)
				{
					ShowTweenLabel("Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!");
					
					
					
					return true;
				}
				
				
				if(amt > maxTotalBetLimit)
				{
					ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
					return true;
				}
				if(amt > _maxBet)
				{
					ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
					return true;
				}
				
				
				tempTotBet += tempAmt;
				
				// If the summed table total passes the cap, totalBet is pinned to the cap and
				// bIsTableMaxBetLimit is set. In that branch the balance is charged temp instead
				// of the chip value.
				if(tempTotBet > maxTotalBetLimit)
				{	
					if(individualMaxFlag == false)
					{
						temp = _maxBet - totalBet;
						amt = temp + holdAmount;
						
					}
					ShowTweenLabel ("amt"+amt+"TempAmt"+tempAmt+"totalBet"+totalBet + "holdAmount" + holdAmount);
					
					totalBet = maxTotalBetLimit;
					bIsTableMaxBetLimit = true;
					totalMaxFlag = true;
					
					
				}
				else
				{
					totalBet = tempTotBet;
				}
				
				
				
				if(individualMaxFlag)
				{
					dBalance -= tempAmt;
					int[] nos = getnos(_betType ,int.Parse( _betPos));
					updateBetamounts(nos,tempAmt);
				}
				else if(totalMaxFlag)
				{
					dBalance -= temp;
					int[] nos = getnos(_betType ,int.Parse( _betPos));
					updateBetamounts(nos,temp);
				}
				else
				{
					dBalance -= tempAmt;
					int[] nos = getnos(_betType ,int.Parse( _betPos));
					updateBetamounts(nos,tempAmt);
				}
				balanceLabel.text = string.Format ("{0:00.00}", dBalance + fractdBalance);
				totalBetLabel.text = totalBet.ToString();
				
				
				// The old sprites for this spot are destroyed and a stack is rebuilt from chipPos
				// upward. For example, an existing 50 plus a 10 chip becomes 60, shown as a 50
				// chip with a 10 chip above it.
				removePlacedChips(allBetsInfo,i);
				chipPos = _betPosition;
				List<double> chips = FindChips(amt);
				List<Transform> chipsPlace = new List<Transform>();
				foreach(double c in chips)
				{
					chipsPlace.Add(InstantiateChip(c,pfChipPlaced));
				}
				allBetsInfo[i] = new betInfo (chipsPlace, null, _maxBet);
			
				
				allBets.GetSFSObject(i).PutDouble(betAmount, amt);
				
				//BEW end
				
				GetComponent<AudioSource> ().clip = clipSound;
				GetComponent<AudioSource> ().Play ();
				showToolTip( _betType ,_betPos, chipPos);
				return true;
			}
		}
		
		return false;
		
		
	}
	
	/// <summary>
	/// Destroys the sprites of entry i. Any exception is only logged, and the caller then replaces
	/// the entry.
	/// </summary>
	private void removePlacedChips(List<betInfo> allBetsInfo,int i){
		try{
			
			int x = 0;
			foreach(Transform t in  allBetsInfo[i].chipsPlaced)
			    
			{
				x++;
				
				Destroy(t.gameObject);
			}
			
			
		}catch (Exception e)
		{
			UnityEngine.Debug.Log("while removing error");
		}
	}
	
	
	private void addChipsStack(List<betInfo> allBetsInfo,int i,double amt,int _maxBet){
		List<double> chips = FindChips(amt);
		List<Transform> chipsPlace = new List<Transform>();
		foreach(double c in chips)
		{
			chipsPlace.Add(InstantiateChip(c,pfChipPlaced));
		}
		allBetsInfo[i] =new betInfo (chipsPlace, null, _maxBet);
	}
	
	/// <summary>
	/// Creates one chip whose sprite is named after its value. chipPos then moves up by 0.01, so
	/// the next chip sits slightly higher in the stack.
	/// </summary>
	private Transform InstantiateChip(double betamt,Transform pfChip){
		Transform chip = (Transform)Instantiate(pfChip);
		chip.GetComponent<Image>().sprite = SpriteChips.First(x => x.name.Equals(betamt.ToString()));
		chip.SetParent(placement, false);
		chip.localScale = new Vector3(1, 1, 1);
		
		chip.position = chipPos;
		chipPos.Set(chipPos.x,chipPos.y + 0.01f,chipPos.z) ;
		chip.localEulerAngles = new Vector3(0, 0, 0);
		
		
		return chip;
	}
	
	/// <summary>
	/// Greedy split into denominations. After taking a chip, ++i cancels the loop's decrement, so
	/// the same denomination is tried again. Example: 7 takes 5 and retries 5 with 2 left, fails,
	/// then takes 2, giving [5, 2]. A remainder above zero but below 2 adds a single 2 chip, so 1.5
	/// gives [2].
	/// </summary>
	private List<double> FindChips(double betamt)
	{
		double[] values = new double[] { 2,5,10,50,100,500,1000,3000};
		List<double> chips =new List<double>();
		
		for (int i = values.Length - 1; i >= 0; i--)
		{
			if(betamt >= values[i])
			{
				chips.Add(values[i]);
				betamt -= values[i];
				if(betamt == 0){
				     break;   
			}
				++i;
			}
			else{
				if(i == 0){
					
					chips.Add(values[i]);
					break;
				}
			}
		}
		return chips;
	}
	
	/// <summary>
	/// Shows the total on a spot at the given position, but only when it is above 1. Update then
	/// makes the tooltip follow the mouse until hideToolTip.
	/// </summary>
	public void showToolTip(int _betType, string _betPos ,Vector3 position)
	{

		double betAmt = getBetAmtOnPos(_betType, _betPos);
		
		if(betAmt > 1)
		{
			tooltip.SetActive(true);
			
			tooltip.transform.position = position;
			
			tooltip.GetComponentInChildren<Text>().text = betAmt.ToString();

			toolStatus = true;

		}
		
		
	}
	
	public void hideToolTip()
	{
		if(toolStatus){
		
				tooltip.SetActive(false);
		
				tooltip.GetComponentInChildren<Text>(true).text = "";

				toolStatus = false;
			}
	}
	
	
	String wheelResult;

	/// <summary>
	/// Runs in Update once a result has arrived. Only the current instance on the roulette scene
	/// acts. It turns on the close camera, spins the wheel and sets where it stops. A result that
	/// cannot be parsed sends the player to login. A hand id of "0" is stored as "-----".
	/// </summary>
	void resultAction(string wheelresult,string winamount,string handid){
			Debug.Log("resultAction"+Application.loadedLevelName+" "+loadLevelLabel);
			if(Application.loadedLevelName == loadLevelLabel && this.GetHashCode() == HashId)
			{			
				Debug.Log("inside resultAction");
				GetComponent<ERCloseCam>().camPosition.GetComponent<Camera>().enabled = true;
				
				StartWheelRotation();
				try{
	
				DestFinalWheelPosition(wheelresult);
				}catch(Exception e){
					checkNetWork1();
					
					}
				wheelresult = "";
			
				this.winAmt = winamount;
				try {
					String str1 = handid;
					if (str1 != ("0").Trim ()) {
						this.m_sHandID = str1;
					} else {
						this.m_sHandID = "-----";
					}
				}catch(Exception e){}

				
				this.clr = false;
				
			}
		
	}
	/// <summary>
	/// Handles extension responses. "MR" carries the spin result. A comment of "0" means success
	/// and stores wheel number, win, hand id and the new server balance for later. Any other
	/// comment cancels the round and clears the bets. "refreshChips" offers extra chips outside
	/// auto play.
	/// </summary>
	protected override void OnGameMoveResponse(BaseEvent evt)
	{
		
		string cmd = (string)evt.Params ["cmd"];
		var moveResultParams  =  (SFSObject)evt.Params ["params"];	
		
		if(cmd == "MR")	
		{
			
			if ((Application.loadedLevelName == loadLevelLabel && this.GetHashCode() == HashId))
			{
				
				try{
					
					comment = moveResultParams.GetUtfString("comment");
				}catch(Exception e){}
				if("0" == comment.Trim ())
				{
					
					
					
					try{
						wheelResult = moveResultParams.GetUtfString("wheelresult");
						winamount= moveResultParams.GetUtfString("winamount");
						resultArrivedFlag = true;
					}catch(Exception e){
						checkNetWork1();
						isinvalidres = true;
						}
					try {
						 handid = moveResultParams.GetUtfString("handid").Trim();
					} catch (Exception e) {
					}
					// The server balance is only held here. CheckIfWheelHasStop copies it into
					// dBalance once the wheel stops, so the local deductions stay on screen during
					// the spin.
					arrivedBalance = double.Parse(moveResultParams.GetUtfString("realchips"));
				}
				else
				{
					
					m_sHandID = "-----";
					
					ShowTweenLabel("Internal server problem occured please try again");
					
					bIsnewBet = true;
					bIsWheelRotating = isWheelRotating = false;
					ClearAllBet();
					
					ButtonHistory.interactable = true;
					
					ButtonRules.interactable = true;
					
				}
			}			
		}
		
		else if(cmd == "refreshChips")
		{
			
			
			if(Application.loadedLevelName == loadLevelLabel && !getIsAutoPlay())
			{
				// During a spin, the full new balance waits in tempDBalance and is applied when
				// the wheel stops. No blinking refresh button is shown for it.
				if(bIsWheelRotating ==true)
				{
					tempDBalance = (double)moveResultParams.GetDouble("realchips");
					isRefreshChips = true;
				}
				else
				{
					
					isRefreshChips = true;
					
					
					
					
					try{
						// In rebet state the offered amount replaces any earlier one. Otherwise
						// offers add up until the player accepts them.
						if(bIsRebetNSpinOn == true)
						{
							refreshAmt = moveResultParams.GetDouble("refreshAmount");
						}
						else
						{
							double amt = moveResultParams.GetDouble("refreshAmount");
							refreshAmt += amt;
						}
						
						isrefreshcame = true;
						isRefreshTaken = true;
					}catch(Exception e){
						
						
					}
					
				}
			}
		}		
		
		
		
	}
	
	bool isleavetable=false;
	bool isinvalidres=false;
	bool isleavetableClick=false;
	
	/// <summary>
	/// Sends every stored bet as the "MDOS" array of an "MD" extension request to the last joined
	/// room.
	/// </summary>
	public override void SendBetDetails() 
	{
		
		SFSObject dataBets = new SFSObject();
		
		dataBets.PutSFSArray("MDOS", allBets);

		
		sfxServer.Send( new ExtensionRequest("MD", dataBets, sfxServer.LastJoinedRoom));

		
	}
	
	void sendPayoutRequest()
	{
		
	}
	
	/// <summary>
	/// Only the first position is used. It sets the inner wheel's result and the ball's landing
	/// number, and is kept for the history row.
	/// </summary>
	public void DestFinalWheelPosition(string r1Pos, string r2Pos = "", string r3Pos = "")
	{
		
		nInnerWheel = int.Parse (r1Pos);
		innerWheel.SetResult (int.Parse (r1Pos));
		ballManager.SetPosition(int.Parse(r1Pos));
		m_sBallPos = r1Pos;
		r1Pos = "";
	}
	
	/// <summary>
	/// Adds the latest result once per spin, since clr is reset in resultAction. When 15 entries
	/// are already kept, the oldest is dropped, so the 16th result pushes out the 1st.
	/// </summary>
	void AppendPrevResult()
	{
		if(!clr) {
			if (pr.Count > 14) pr.RemoveFirst ();
			pr.AddLast (results.previewsResult);
			previousResultsLabel.text = "";
			int counter = 0;
			foreach(string data in pr) {
				if (counter < 15 ) {
					previousResultsLabel.text += data;
				}
				counter ++;
			}
			clr = true;
		}
	}

	/// <summary>
	/// Starts a spin. It is blocked while a refresh waits, while the wheel turns, or with no chip
	/// selected, no bets or too little money. In rebet state the standing stake is charged here
	/// first. With the auto toggle on, each spin lowers the remaining count by one.
	/// </summary>
	public void sendBetsInfo()
	{
		if(isRefreshChips){
			ShowTweenLabel("Accept Refresh Amount");
			return;
		}
		if(bIsRebetNSpinOn == true)
		{
			if((dBalance - totalBet) >= 0)
			{
				dBalance -= totalBet;	
				balanceLabel.text = string.Format ("{0:00.00}", dBalance + fractdBalance);
				
			}
			else
			{
				checkNclearReBet();
				ShowTweenLabel("Not Enough Balance To Rebet");
				return;			
			}		
		}
		
		if(bIsWheelRotating == true)
		{
			
			
			
			return;
		}
		// dBalance already excludes the placed stakes, so adding totalBet gives the balance before
		// betting, which is compared with minBetAmount (2).
		if(betAmt == 0 || allBetsInfo.Count == 0 || dBalance+totalBet < minBetAmount)
		{
			return;
		}
		
		results.ClearBet();
		//BEW
		winLabel.text="";
		if(isWindowopend == true)
		{
			closeWindows();
		}
		
		bIsWheelRotating = true;
		isWheelRotating = true;
		SendBetDetails();
		
		spinButton.SetActive(false);
		clearButton.SetActive(false);
		doubleButton.SetActive(false);
		
		ButtonHistory.interactable = false;
		
		ButtonRules.interactable = false;
		
		if(m_Toggle.isOn){
			noofautospins--;

			autospinvalue.text = noofautospins.ToString();

			setIsAutoPlay(true);
		}

		
	}

	/// <summary>
	/// Steps the auto-spin count down the ladder 200, 100, 50, 25, 10, and only while the toggle is
	/// off. For example, 100 becomes 50, and 25 or less becomes 10.
	/// </summary>
	public void autoSpinMinus(){
	if(!m_Toggle.isOn){
	if(noofautospins <= 25){
		noofautospins = 10;
		
		}else if(noofautospins > 25 && noofautospins <= 50){
			
			noofautospins = 25;	
		} else if(noofautospins > 50 && noofautospins <=100){
			
			noofautospins = 50;
		}else if(noofautospins > 100 && noofautospins <=200){
			
			noofautospins = 100;
		}else{
			noofautospins = 10;
		}
		autospinvalue.text = noofautospins.ToString();
	}
	}
	/// <summary>
	/// Steps the count up the ladder 10, 25, 50, 100, 200, and only while the toggle is off. From
	/// 200 it wraps back to 10.
	/// </summary>
	public void autoSpinPlus(){
	if(!m_Toggle.isOn){
	if(noofautospins < 10){
		
		noofautospins = 10;
		
	}else if(noofautospins >= 10 && noofautospins < 25){
		
		noofautospins = 25;	
	} else if(noofautospins >= 25 && noofautospins < 50){
		
		noofautospins = 50;
	}else if(noofautospins >= 50 && noofautospins < 100){
		
		noofautospins = 100;
	}else if(noofautospins >= 100 && noofautospins <200){
		
		noofautospins = 200;
	}else{
		noofautospins = 10;
	}
	autospinvalue.text = noofautospins.ToString();
	}
	}

	private void ToggleValueChanged(Toggle change)
	{		
		
		
	}
	
	
	/// <summary>
	/// Starts the spin sound on loop, puts the ball back at its cached start and starts ball and
	/// wheel. It also records the stake as prevBetTotal and clears bIsnewBet, so clearing the table
	/// afterwards does not refund chips that have already been played.
	/// </summary>
	public override void StartWheelRotation()
	{
		
		GetComponent<ERCloseCam>().m_bGetBallPos = false;
		
		ERBaseRotation.m_bkeepRotating = false;
		
		GetComponent<AudioSource> ().clip = SpinSounds;
		GetComponent<AudioSource> ().Play ();
		GetComponent<AudioSource> ().loop = true;
		
		ballPosition.position = baseBallPosition;
		ballPosition.rotation = Quaternion.identity;
		
		ballManager.OnBallAddVelocity();
		
		baseWheel.StartRotating();
		
		
		prevBetTotal = totalBet;
		bIsnewBet = false;
	}
	
	/// <summary>
	/// lastBetChip is a 1-based index into betChips, with 0 meaning nothing selected yet. The old
	/// chip gets normal scale and becomes clickable again. The new chip is enlarged to 1.3 and made
	/// non-interactable to mark it as selected. The other AddChip methods do the same with their
	/// own value and index.
	/// </summary>
	public void AddChip2()
	{
		betAmt = 2;
		if(lastBetChip!=0)
		{
			
			betChips[lastBetChip - 1].interactable = true;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1, 1, 1);
			
			lastBetChip = 1;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			
			
			betChips[lastBetChip - 1].interactable = false;
			return;
		}
		lastBetChip = 1;
		GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		
		
		betChips[lastBetChip - 1].interactable = false;
		
		
	}
	
	public void AddChip5()
	{
		betAmt = 5;
		if(lastBetChip!=0)
		{
			
			betChips[lastBetChip - 1].interactable = true;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1, 1, 1);
			
			lastBetChip = 2;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			
			
			betChips[lastBetChip - 1].interactable = false;
		}
		else
		{
			lastBetChip = 2;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			
			
			betChips[lastBetChip - 1].interactable = false;
			
		}
	}
	
	public void AddChip10()
	{
		betAmt = 10;
		if(lastBetChip!=0)
		{
			
			betChips[lastBetChip - 1].interactable = true;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1, 1, 1);
			
			lastBetChip = 3;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			
			
			betChips[lastBetChip - 1].interactable = false;
		}
		else
		{
			lastBetChip = 3;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			
			
			betChips[lastBetChip - 1].interactable = false;
		}
		
	}
	
	public void AddChip50()
	{
		betAmt = 50;
		
		if(lastBetChip!=0)
		{
			
			betChips[lastBetChip - 1].interactable = true;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1, 1, 1);
			
			lastBetChip = 4;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			
			
			betChips[lastBetChip - 1].interactable = false;
		}
		else
		{
			lastBetChip = 4;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			
			
			betChips[lastBetChip - 1].interactable = false;
			
		}
		
		
	}
	
	public void AddChip100()
	{
		betAmt = 100;
		if(lastBetChip!=0)
		{
			
			betChips[lastBetChip - 1].interactable = true;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1, 1, 1);
			
			lastBetChip = 5;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			
			
			betChips[lastBetChip - 1].interactable = false;
		}
		else
		{
			lastBetChip = 5;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			
			
			betChips[lastBetChip - 1].interactable = false;
			
		}
		
		
	}
	
	public void AddChip500()
	{
		betAmt = 500;
		if(lastBetChip!=0)
		{
			
			betChips[lastBetChip - 1].interactable = true;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1, 1, 1);
			
			lastBetChip = 6;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			
			
			betChips[lastBetChip - 1].interactable = false;
		}
		else
		{
			lastBetChip = 6;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			
			
			betChips[lastBetChip - 1].interactable = false;
			
		}
		
	}
	
	public void AddChip1k()
	{
		betAmt = 1000;
		if(lastBetChip!=0)
		{
			
			betChips[lastBetChip - 1].interactable = true;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1, 1, 1);
			
			lastBetChip = 7;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			
			
			betChips[lastBetChip - 1].interactable = false;
		}
		else
		{
			lastBetChip = 7;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			
			
			betChips[lastBetChip - 1].interactable = false;
			
		}
		
		
	}
	
	/// <summary>
	/// Selects the 3000 chip, index 8, the highest denomination FindChips uses.
	/// </summary>
	public void AddChip3k()
	{
		betAmt = 3000;
		if(lastBetChip!=0)
		{
			
			betChips[lastBetChip - 1].interactable = true;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1, 1, 1);
			
			lastBetChip = 8;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			
			
			betChips[lastBetChip - 1].interactable = false;
		}
		else
		{
			lastBetChip = 8;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			
			
			betChips[lastBetChip - 1].interactable = false;
			
		}
		
		
	}
	
	
	/// <summary>
	/// Empties both parallel lists and destroys every chip. Stakes are refunded only if they have
	/// not yet been spun (bIsnewBet true). prevBetTotal keeps the cleared total before totalBet is
	/// reset, and the ledger is zeroed.
	/// </summary>
	protected override void ClearAllBetOnTable()
	{
		int i = allBets.Size() - 1;
		
		while(allBets.Size() != 0)
		{
			allBets.RemoveElementAt(i);
			i = allBets.Size() - 1;
		}
		
		foreach(betInfo info in allBetsInfo)
		{
			foreach (Transform c in info.chipsPlaced)
			{
				Destroy(c.gameObject);
			}
		}
		
		allBetsInfo.Clear();
		
		
		
		if(bIsnewBet == true)
		{
			dBalance += totalBet;
			balanceLabel.text = string.Format ("{0:00.00}", dBalance + fractdBalance);
		}
		
		prevBetTotal = totalBet;
		totalBet = 0;
		bIsTableMaxBetLimit = false;
		totalBetLabel.text = "";
		
		
		paidAmt.text = "";
		winLabel.text = "";
		hid.text = "";
		
		results.ClearBet();
		
		bIsRebetNSpinOn = false;
		
		spinButton.SetActive(false);
		clearButton.SetActive(false);
		doubleButton.SetActive(false);
		
		bIsnewBet = true;
		initmaxbets();
	}
	
	/// <summary>
	/// Settles a stopped wheel. A hand id seen before is treated as a lost connection. Otherwise it
	/// formats the win, writes history, loads the server balance (or the held refresh balance),
	/// updates recent results and enters rebet state with the chips left on the table. With auto
	/// play on, the next spin is scheduled.
	/// </summary>
	public override void CheckIfWheelHasStop()
	{
		if(m_sHandID.Trim() != "-----" && handslist.Contains(m_sHandID.Trim())){
			ShowTweenLabel("Network Disconnected");
			
			checkNetWork1();
			
		}else{
			handslist.AddFirst(m_sHandID.Trim());
			numWheelStopMoving++;
			int currCount = 0;
			if(numWheelStopMoving >= currCount)
			{
				if(bIsSpAmRoulette == true)
				{
					GetComponent<ERCloseCam>().SetCamPosition();
				}
				
				numWheelStopMoving = 0;
				
				
				
				//Update money on win.
				double winamt = double.Parse(winAmt);
				//	need @wheel@winlabel to display upto 2 decimal places
				winAmt = Math.Round (winamt, 2).ToString ();
				m_sWon = winAmt;
				if(winamt>0){
					winLabel.text = "<color=#11F02EFF> You Won  : "+winAmt+"</color>";
				}
				else{
					winLabel.text = " You Won  : "+winAmt;
				}
				
				
				//Update history results.
				HistoryContent();
				
				//balance
				
				
				if(isRefreshChips == false)
				{
					// The server balance replaces every local adjustment. For example, 240.5 gives
					// dBalance 240 and fractdBalance 0.5.
					double_dBalance = arrivedBalance;
					dBalance = (int)double_dBalance;
					fractdBalance = double_dBalance - dBalance;
					
				}
				else
				{
					double_dBalance = tempDBalance;
					dBalance = (int)double_dBalance;
					fractdBalance = double_dBalance - dBalance;
					tempDBalance = 0;
					
					isRefreshChips = false;
					
				}
				
				balanceLabel.text = string.Format ("{0:00.00}", dBalance + fractdBalance);
				
				//Append Previous Results
				AppendPrevResult();
				
				bIsWheelRotating = false;
				isWheelRotating = false;
				
				//REbet
				
				rebetButton.SetActive(true);
				
				
				bIsRebetNSpinOn = true;
				
				ButtonHistory.interactable = true;
				
				ButtonRules.interactable = true;
				
				hid.text = m_sHandID;
				m_sHandID = "";
				winAmt="";
				
				
			}
			
			// autowaittime blocks bet edits, doubling and rebet by hand during the three-second
			// pause before the next auto spin.
			if(m_Toggle.isOn)
			{
				autowaittime=true;
				StartCoroutine(startautoplay());
			}
			else if(noofautospins == 0){
				noofautospins = 10;
				autospinvalue.text = noofautospins.ToString();
			}
		}
		StartCoroutine("stopCloseCam");
	}
	
	/// <summary>
	/// Waits three seconds after a result, then tries the next auto spin.
	/// </summary>
	private IEnumerator startautoplay()
	{	
		yield return new WaitForSeconds(3.0f);
		
		sendAutoPlayBets();
	}
	
	/// <summary>
	/// Turns off the close camera half a second after the wheel stops.
	/// </summary>
	private IEnumerator stopCloseCam()
	{	
		yield return new WaitForSeconds(0.5f);
		
		GetComponent<ERCloseCam>().camPosition.GetComponent<Camera>().enabled = false;
		stopCloseCamCR();
	}
	
	private void stopCloseCamCR(){
		StopCoroutine("stopCloseCam");
	}
	
	public void ShowTweenLabel(String label)
	{
		showAlertBox(label, 1);
	}
	
	/// <summary>
	/// Removes the first stored bet at this type and position. Its share is taken out of the
	/// ledger, and the same index is removed from both lists. Before a spin, the amount goes back
	/// to the balance. In rebet state after a spin, the rest is charged as a new stake. For
	/// example, a total of 30 minus a 10 bet leaves 20, which comes off the balance.
	/// </summary>
	public void RemoveBet(int _betType, string _betPos)
	{
		if(autowaittime){		
		return;
		}
		SFSObject obj = new SFSObject();
		int tempIndex = 0;
		
		bool found = false;
		
		for(int i = 0; i < allBets.Size(); i++)
		{
			obj = (SFSObject)allBets.GetSFSObject(i);
			
			if(obj.GetInt(betType) == _betType && obj.GetUtfString(betPosition) == _betPos)
			{	//BEW
				if(bIsRebetNSpinOn != true)
				{
					double amt = obj.GetDouble(betAmount);
					clearBetamountsArray(getnos(_betType,int.Parse(_betPos)) , amt);
					totalBet -= amt;
					totalBetLabel.text = totalBet.ToString();
					dBalance += amt;	
					
					balanceLabel.text = string.Format ("{0:00.00}", dBalance + fractdBalance);
					//BEW 
				}
				else
				{
					double amt = obj.GetDouble(betAmount);
					clearBetamountsArray(getnos(_betType,int.Parse(_betPos)) , amt);
					totalBet -= amt;
					
					
					if(bIsnewBet == false)
					{
						prevBetTotal = 0;
						dBalance -= totalBet;
						bIsnewBet = true;
						bIsRebetNSpinOn = false;
						
					}
					
					totalBetLabel.text = totalBet.ToString();
					prevBetTotal = totalBet;
				}
				
				balanceLabel.text = string.Format ("{0:00.00}", dBalance + fractdBalance);
				
				foreach (Transform c in allBetsInfo[i].chipsPlaced)
				{
					Destroy(c.gameObject);
					
				}
				
				
				
				
				tempIndex = i;
				found = true;
				break;
			}
		}
		
		if(found)
		{
			
			allBets.RemoveElementAt(tempIndex);
			allBetsInfo.RemoveAt(tempIndex);
			
			if(bIsTableMaxBetLimit == true)
			{
				bIsTableMaxBetLimit = false;
				
			}
			
		}
		
		
		
		try{
			// When the last bet goes, the spin, clear and double buttons are hidden.
			if(allBets.Size() <= 0 || allBets == null)
			{
				spinButton.SetActive(false);
				clearButton.SetActive(false);
				doubleButton.SetActive(false);
				
			}
		} catch ( Exception e) {
			
		}
		
		
	}
	
	
	/// <summary>
	/// Refused while the wheel turns or a refresh waits. Otherwise it clears the table, with a
	/// refund only for stakes not yet spun.
	/// </summary>
	public void ClearAllBet()
	{
		
		if(isWheelRotating == true)
		{
			ShowTweenLabel("Please wait");
			return;
		}
		if(isRefreshChips){

			ShowTweenLabel("Accept Refresh Amount");
			return;
		}
		
		if(bIsWheelRotating == false)
			{
				initmaxbets();	
				ClearAllBetOnTable();
			}
		
		
	}
	//BEW
	
	void AnimateChipClear()
	{
		StartCoroutine("WaitAndClear");
	}
	
	void RestorePreviousResults()
	{
		previousResultsLabel.text = "";
	}
	
	/// <summary>
	/// WaitForSeconds(0) still waits one frame, so the clear runs on the next frame.
	/// </summary>
	IEnumerator WaitAndClear()
	{
		
		yield return new WaitForSeconds(0);
		ClearAllBetOnTable();
	}
	//BEW
	
	void  sendAutoPlayBets()
	{
		
		if(m_Toggle.isOn && noofautospins > 0)
		{
			autowaittime = false;
			isrebetforauto = true;
			Rebet();
			
		}
		else{
			if(noofautospins == 0){
				noofautospins = 10;
				autospinvalue.text = noofautospins.ToString();
				m_Toggle.isOn = false;

			}
			autowaittime = false;
			setIsAutoPlay(false);
			isrebetforauto = false;
		}
		
	}
	
	/// <summary>
	/// Charges the standing totalBet again and leaves rebet state, showing clear, double and spin.
	/// If the balance is short, it clears the table and turns auto play off. bIsRebetNSpinOn is
	/// cleared before sendBetsInfo is called, so the auto spin does not charge the stake twice.
	/// </summary>
	public void Rebet()
	{
		//BEW
		
		if(autowaittime){		
		return;
}

		if(isRefreshChips){
			ShowTweenLabel("Accept Refresh Amount");
			return;
		}
		
		if(bIsWheelRotating == false)
		{
			if((dBalance - totalBet) >= 0)
			{
				dBalance -= totalBet;	
				balanceLabel.text = string.Format ("{0:00.00}", dBalance + fractdBalance);
				
				bIsnewBet = true;
				
				results.ClearBet();
				bIsRebetNSpinOn = false;
				rebetButton.SetActive(false);
				
				clearButton.SetActive(true);
				
				doubleButton.SetActive(true);
				
				spinButton.SetActive(true);
				
				winLabel.text = "";
				
			}
			else
			{
				ShowTweenLabel("Insufficient Balance");
				rebetButton.SetActive(false);
				ClearAllBet();
				isrebetforauto = false;
				if(m_Toggle.isOn)
				{
					m_Toggle.isOn=false; 
				}
				return;
			}
			
			hid.text = "";
			if(isrebetforauto)
			{
				sendBetsInfo();
				isrebetforauto = false;
			}
		
		
		}
	
	}
	
	/// <summary>
	/// True when doubling any stored bet would pass that bet's own limit. For example, a 60 bet
	/// with a 100 limit gives 120 &gt; 100.
	/// </summary>
	public bool isAnyBetReachedMaxBet()
	{
		bool verify = false;
		
		SFSObject obj = new SFSObject();
		for(int i = 0; i < allBets.Size() && !verify; i++)
		{
			obj = (SFSObject)allBets.GetSFSObject(i);
			
			double setBetAmount = obj.GetDouble(betAmount);
			double maxlimitBet = 0 + obj.GetInt(maxbetlimit);
			if((setBetAmount + setBetAmount) > maxlimitBet)
			{
				verify = true;
				
			}
		}
		
		
		return verify;
	}
	/// <summary>
	/// Despite its name, it returns true when doubling keeps every number within STRAIGHTMAX.
	/// DoubleBet refuses when it returns false.
	/// </summary>
	private bool isStriaghtPlayReached ()
	{
		bool verify = true;
		for(int i = 0; i < doublearrbets.Length & verify ; i++)
		{
			if((doublearrbets[i]+doublearrbets[i]) > STRAIGHTMAX )
			{
				verify = false;
			}
		}
		
		
		return verify;
	}
	
	/// <summary>
	/// Doubles the whole layout after several checks: per-number cap, table cap, each spot's limit
	/// and balance. After a settled spin, the standing stake is charged once more first. Each bet
	/// is then doubled, or raised only up to its limit. Its chips are rebuilt at the old stack's
	/// base, and the ledger is doubled as a whole.
	/// </summary>
	public void DoubleBet()
	{
		if(autowaittime){		
		return;
}
		if(isWheelRotating){
			ShowTweenLabel("Please wait");
			return;
		}
		if(isRefreshChips){

			ShowTweenLabel("Accept Refresh Amount");
			return;
		}

		if(!isStriaghtPlayReached ())
		{
			ShowTweenLabel("Max Straight Bet Reached ");
			return;
		}
		if((totalBet + totalBet) >= maxTotalBetLimit)
		{
			
			ShowTweenLabel("Spot play Reached MaxBet ");
			return;
		}
		if(isAnyBetReachedMaxBet() == true)
		{
			
			ShowTweenLabel("SomeBets Will Reach MaxBet Limit, While Doing Double");
			return;
		}
		if(totalBet > dBalance || (bIsnewBet == false && totalBet + totalBet > dBalance))
		{
			
			ShowTweenLabel("Insufficient Balance!");
			return;
		}
		if(bIsWheelRotating == false && (dBalance - totalBet) >= 0 )
		{
			//BEW
			if((dBalance - totalBet) >= 0 && bIsnewBet == false)
			{
				dBalance -= totalBet;
			}
			
			bIsnewBet = true;
			
			results.ClearBet();
			bIsRebetNSpinOn = false;
			
			for(int i = 0; i < allBets.Size(); i++)
			{
				
				double amt = ((SFSObject)allBets.GetSFSObject(i)).GetDouble(betAmount);
				
				
				
				if(totalBet >= maxTotalBetLimit)
				{
					return;
				}
				
				
				if(amt == allBetsInfo[i].maxBet)
				{
					ShowTweenLabel("Max Bet Limit Reached!");
				}
				else
				{
					double tempAmt;
					// When doubling lands on the limit, only the gap is charged. For example, 40
					// with an 80 limit charges 40 and stores 80.
					if((amt + amt) >= allBetsInfo[i].maxBet)
					{
						tempAmt = allBetsInfo[i].maxBet - amt;
						
						totalBet += tempAmt;
						
						amt = allBetsInfo[i].maxBet;
						
						
						
						//balance
						
						dBalance -= tempAmt;
						if(dBalance <0)
						{
							return;
						}
						balanceLabel.text = string.Format ("{0:00.00}", dBalance + fractdBalance);
						
						
					}
					else
					{
						totalBet += amt;
						
						//balance
						
						dBalance -= amt;
						if(dBalance <0)
						{
							return;
						}
						balanceLabel.text = string.Format ("{0:00.00}", dBalance + fractdBalance);
						
						amt += amt;
						
					}
					
					if(totalBet > maxTotalBetLimit)
					{
						amt = maxTotalBetLimit - (totalBet - amt);
						totalBet = maxTotalBetLimit;
						bIsTableMaxBetLimit = true;
					}
					totalBetLabel.text = totalBet.ToString();
					
					List<Transform> temp = allBetsInfo[i].chipsPlaced;
					chipPos = temp[0].position;
					removePlacedChips(allBetsInfo,i);
					try{
						
						List<double> chips = FindChips(amt);
						List<Transform> chipsPlace = new List<Transform>();
						foreach(double c in chips)
						{
							chipsPlace.Add(InstantiateChip(c,pfChipPlaced));
						}
						allBetsInfo[i] = new betInfo (chipsPlace, null, allBetsInfo[i].maxBet);
						
					}catch(Exception e){
						UnityEngine.Debug.Log("exception in double bet");
						
					}
					
					allBets.GetSFSObject(i).PutDouble(betAmount, amt);
					
					
					
					
					
					
				}		
			}
			
			//BEW
			
			doubleStriaghtBets();
			
			//BEW end
			
			
			
		}
	}
	
	private void doubleStriaghtBets(){
		for(int i =0 ;i < doublearrbets.Length ; i++)
		{
			doublearrbets[i] = doublearrbets[i] * 2;
		}
	}
	
	/// <summary>
	/// Called by the refresh button. It takes the waiting refresh amount into the balance.
	/// </summary>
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
	/// Stops the blinking and adds the pending amount, then splits the balance again. For example,
	/// 100 with fraction 0.5 plus 20.25 gives 120.75, stored as 120 and 0.75.
	/// </summary>
	private void stopBlinkRefresh()
	{
		
		StopCoroutine("blinkButton");
		
		isRefreshChips = false;
		
		RefreshButton.SetActive(false);
		
		dBalance += refreshAmt;
		refreshAmt = 0;	
		double_dBalance = dBalance + fractdBalance;
		
		dBalance = (int)double_dBalance;
		fractdBalance = double_dBalance - dBalance;
		balanceLabel.text = string.Format ("{0:00.00}", dBalance + fractdBalance);
		isRefreshTaken = false;
	}
	
	/// <summary>
	/// timer is only ever increased, so the loop keeps swapping the two sprites every 0.4 seconds
	/// until stopBlinkRefresh stops the coroutine by name.
	/// </summary>
	IEnumerator blinkButton()
	{
		float timer = 0;
		
		timer += Time.deltaTime;
		
		while(timer > 0)
		{
			
			RefreshButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("refresh");
			
			yield return new WaitForSeconds(0.4f);
			
			RefreshButton.GetComponent<Image>().sprite =bingoAtlas.GetSpriteOfName("refresh2");
			yield return new WaitForSeconds(0.4f);
		}
		
	}
	
	/// <summary>
	/// Leaves the room, asks for the chip balance and removes the result listener, so this instance
	/// stops reacting to server replies.
	/// </summary>
	public void LevelSelect()
	{
		isleavetableClick = true;
		
		sfxServer.Send(new LeaveRoomRequest());
		
		sfxServer.Send( new ExtensionRequest("getchips", new SFSObject()));
		
		reset();
		
	}
	
	public void quitApplicationHere()
	{
		showAlertBox("Please Wait Network is not Responding", 2);
			networkManager.OnApplicationQuit();
		Application.Quit ();
	}
	
	void sendLeaveTableCommand()
	{
		
		
	}
	
	
	/// <summary>
	/// Loads the lobby scene and removes this component.
	/// </summary>
	void loadLobby()
	{
		 Application.LoadLevel("MainMenu");

		Destroy (this);
		
		
	}
	void reset(){
		
		sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
			
	}
	
	
	/// <summary>
	/// Takes an equal share of betamt off each covered number. A slot is only reduced when its
	/// rounded value is at least the rounded share, so a slot under the share is left unchanged.
	/// </summary>
	private void clearBetamountsArray(int[] clearson, double betamt){
		double betOnOne = betamt/clearson.Length;
		for(int i = 0 ; i < clearson.Length; i++)
		{
			if((System.Math.Round(doublearrbets[clearson[i]])>= System.Math.Round(betOnOne))){
			doublearrbets[clearson[i]] = doublearrbets[clearson[i]] - betOnOne;
			}
		}		
	}
	
	private void updatePayoutsDetails()
	{
	
	}
	
	/// <summary>
	/// Maps a bet type and position to the wheel numbers it covers, for the exposure ledger.
	/// Unknown types, and inner positions without a case, return null.
	/// </summary>
	public int[] getnos(int bettype, int betpos){
		switch (bettype)
		{
						case 0:	// Check OTHERBET 
							switch(betpos){
									case 1:
									 	//DISPLAY =  RED
										int[] red=new int[18];
										// Red is built in pieces. Indexes 0 to 4 give 1 to 9 odd,
										// 5 to 8 give 12 to 18 even, 9 to 13 give 19 to 27 odd,
										// and 14 to 17 give 30 to 36 even. Black uses the opposite
										// rule for each range.
										for(int os=0 ; os < 18 ; os++){
										      if((os < 5) || ( os > 8 && os < 14) ){
													red[os] = 2*os+1;
										      }
										      else{
										      red[os] = 2*(os+1);
										      }
										}
										return red;
									case 2:
										//DISPLAY = BLACK
										int[] black=new int[18];
										for(int os=0 ; os < 18 ; os++){
										 if((os < 5) || ( os > 8 && os < 14) ){
													black[os] = 2*(os+1);
										      }
										      else{
										      		black[os] = 2*os+1;
										      } 
										}
										return black;
									case 3:
										//DISPLAY= Odd
										int[] odd=new int[18];
										// Case 3 fills 2, 4 up to 36, and case 4 fills 1, 3 up to
										// 35.
										for(int os=0 ; os < 18 ; os++){
										       odd[os] = 2*(os+1);
										}
										return odd; 
									case 4:
										//DISPLAY = Even
										int[] even=new int[18];
										for(int os=0 ; os < 18 ; os++){
										       even[os] = 2*os+1;
										}
										return even;
									case 5:
										//DISPLAY = 1-18
										int[] fst=new int[18];
										for(int os=0 ; os < 18 ; os++){
										       fst[os] = os+1;
										}
										return fst;
									case 6:
										//DISPLAY= 19-36
										int[] snd=new int[18];
										for(int os=0 ; os < 18 ; os++){
										       snd[os] = os+19;
										}
										return snd;
							

							}
							break;// for inside cases for OTHERBETS
						case 1:	// Check STRAIGHT 
							int[] single = {betpos};
							return single;
						case 2:  // SPLIT  
							int[] split = new int[2];
							// Positions come in bands of 11 for the first three groups and 12 for
							// the later ones. For example, 1 gives {1, 4}, 12 gives {2, 5}, 23
							// gives {3, 6}, 34 gives {1, 2}, and 46 gives {2, 3}.
							switch((betpos-1)/11){
							case 0:
								split[0] = 3*betpos - 2;
								split[1] = 3*betpos + 1;
								return split;
							case 1:
								split[0] = 3*(betpos - 11) -1;
								split[1] = 3*(betpos - 11) +2;
								return split;
							case 2:
								split[0] = 3*(betpos - 22) ;
								split[1] = 3*(betpos - 22) +3;
								return split;
							case 3:
								split[0] = 3*((betpos - 34) % 12) +1+((betpos - 34)/12);
								split[1] = 3*((betpos - 34) % 12) +2+((betpos - 34)/12);
								return split;
							case 4:
								split[0] = 3*((betpos - 34) % 12) +1+((betpos - 34)/12);
								split[1] = 3*((betpos - 34) % 12) +2+((betpos - 34)/12);
								return split;
							case 5:
								split[0] = 3*((betpos - 34) % 12) +1+((betpos - 34)/12);
								split[1] = 3*((betpos - 34) % 12) +2+((betpos - 34)/12);
								return split;
							default:
								return split;
							}
						case 3:  // STREET
							// Street n covers 3n-2 to 3n, so street 1 is {1, 2, 3}.
							return new int[]{3*betpos - 2 , 3*betpos - 1 , 3*betpos};
						case 4:	// CORNER 
							int[] corner = new int[4];
							// Positions below 12 give {1, 2, 4, 5} for 1. From 12 on, the index
							// wraps by 12, so 12 gives {2, 3, 5, 6}.
							if(betpos < 12){
								corner[0] = 3*betpos - 2;
								corner[1] = 3*betpos - 1;
								corner[2] = 3*betpos + 1;
								corner[3] = 3*betpos + 2;
							}
							else{
							    corner[0] = 3*((betpos+1)%12) - 1;
							    corner[1] = 3*((betpos+1)%12);
							    corner[2] = 3*((betpos+1)%12) + 2;
							    corner[3] = 3*((betpos+1)%12) + 3;
							}
							return corner;
						case 5:	// FIVE 
							switch(betpos){
							case 1:
							int[] five1 = {0,37};
								return five1;
							case 2:
							int[] five2 = {0,1};
								return five2;
							case 3:
							int[] five3 = {0,2};
								return five3;
							case 5:
							int[] five5 = {3,0};
								return five5;
								
							case 6:
							int[] five6 = {0,1,2};
								return five6;
							case 8:
							int[] five8 = {2,0,3};
								return five8;
							case 9:
							int[] five9 = {0,1,2,3};
								return five9;
							}
							break;
						case 6:	// LINE
							return (new int[]{3*betpos - 2 , 3*betpos - 1, 3*betpos, 3*betpos+1, 3*betpos+2, 3*betpos+3});
						case 7:
							switch(betpos)
							{
							case 1:
								int[] diz1=new int[12];
								// Dozens cover 1 to 12, 13 to 24 and 25 to 36.
								for(int z=0;z<12;z++){
									diz1[z]=(z+1);
								}
								return diz1;
							case 2:
								int[] diz2= new int[12];
								for(int z=0;z<12;z++){
									diz2[z]=12+(z+1);
								}
								return diz2;
							case 3:
								
								int[] diz3= new int[12];
								for(int z=0;z<12;z++){
									diz3[z]=24+(z+1);
								}
								return diz3;
							}
							break;	// for inside cases for DOZEN										
						case 8:	// COLUMN
							switch(betpos)
							{
							case 1:
								  int[] col=new int[12]; 
								  // Column k covers k, k+3 and so on up to k+33, so column 1 is 1,
								  // 4 up to 34.
								  for(int x=0;x<12;x++){
								  col[x]=3*(x)+1;
								  }
								  return col;
							case 2:
								  int[] col1=new int[12]; 
								  for(int x=0;x<12;x++){
								  col1[x]=3*(x)+2;
								  }
								  return col1;
							case 3:
								  int[] col2=new int[12]; 
								  for(int x=0;x<12;x++){
								  col2[x]=3*(x)+3;
								  }
								  return col2;
							}	// for inside cases for COLUMN
							break;	
						default:
						return null;
		}
	return null;
	}
	

	
	
	/// <summary>
	/// These overrides expose the selected chip value, the table-limit flag and the spin flag
	/// through the base class.
	/// </summary>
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
