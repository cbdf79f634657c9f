/*
 * Runs the client side of one roulette table. Chip clicks are merged into an SFS array of bet
 * objects, with a matching list of on-table chip visuals kept at the same index, and each bet's
 * cost comes off a local balance held as a whole part and a fractional part. Spinning sends the
 * whole array as an "MD" extension request. An "MR" response with status "0" starts the wheel and
 * ball and sets the result; when CheckIfWheelHasStop is called, it applies the server's balance,
 * writes a history row and leaves the chips in place for rebet. bIsnewBet, bIsRebetNSpinOn,
 * prevBetTotal and totalBet together record whether the chips on the table have been charged to
 * the local balance, and doublearrbets tracks each number's share of all stakes to enforce
 * STRAIGHTMAX.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Core;
using Sfs2X.Entities;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class Roulette12GameLogic : Roulette12GameManager {
	/// <summary>
	/// The full balance is split with an int cast. For example, 125.75 gives dBalance 125 and
	/// fractdBalance 0.75. Bets are charged against dBalance only, and labels show the sum of the
	/// two parts.
	/// </summary>
	private double double_dBalance;
	private double dBalance;
	private double fractdBalance;
	
	public Roulette12BaseRotation innerWheel; 
	public Roulette12BaseRotation baseWheel;
	
	Roulette12ShowResults results;
	
	/// <summary>
	/// True while the chips on the table have already been charged to dBalance. StartWheelRotation
	/// sets it false, so chips left from a finished round count as uncharged until Rebet, a new
	/// chip, DoubleBet or RemoveBet charges them.
	/// </summary>
	private bool bIsnewBet = true;
	public string num = "0";
	/// <summary>
	/// Win amount string from the "MR" response. It is shown and rounded only when the wheel stops.
	/// </summary>
	private string winAmt = "0";
	
	public GameObject spinButton;
	public GameObject clearButton;
	public GameObject rebetButton;
	public GameObject doubleButton;
	public Text paidAmt;
	public Text winLabel;
	public Text previousResultsLabel;
	public Text balanceLabel;
	public Text playerIDLabel;
	public Text ReloginLabel;
	/// <summary>
	/// Server "realchips" value from "MR". It is held back until CheckIfWheelHasStop so the balance
	/// does not change mid-spin.
	/// </summary>
	private double arrivedBalance;
	public Transform ballPosition;
	
	private bool individualMaxFlag;
	private bool totalMaxFlag;
	
	public AudioClip clipSound;
	public AudioClip SpinSounds;
	
	/// <summary>
	/// Ball start point captured in Start. StartWheelRotation puts the ball back here before every
	/// spin.
	/// </summary>
	protected Vector3 baseBallPosition;
	private Roulette12BallSpeedManager ballManager;
	/// <summary>
	/// Count of stop notifications. It is compared against a limit of 0, so the first call already
	/// passes.
	/// </summary>
	protected int numWheelStopMoving = 0;
	private int nInnerWheel;
    bool bIsRebet = false;
	public bool bIsSpRoulette12;
	
	private System.Threading.Timer t;
	private float tot;
	bool totflag = false;
    /// <summary>
    /// Set true once the wheel stops with chips still on the table. While it is true, new chips are
    /// refused and Spin first charges totalBet again.
    /// </summary>
    private bool bIsRebetNSpinOn = false;
    /// <summary>
    /// Only one of the history and rules windows is open at a time. Opening one closes the other
    /// through this flag.
    /// </summary>
    private bool isWindowopend;
    /// <summary>
    /// Balance from a "refreshChips" response that arrived mid-spin. It is used instead of
    /// arrivedBalance at the next stop.
    /// </summary>
    private double tempDBalance;
   
	/// <summary>
	/// Server status from "MR", where "0" means the round went through. If reading it throws, the
	/// earlier value is kept.
	/// </summary>
	string comment = "1";
	/// <summary>
	/// Newest result first. AppendPrevResult shows only the first six entries.
	/// </summary>
	LinkedList<string> pr = new LinkedList<string>(); //pr - previous result
	/// <summary>
	/// Hand IDs already settled. A repeated ID at wheel stop raises a network alert instead of
	/// settling again.
	/// </summary>
	LinkedList<string> handslist = new LinkedList<string>();
	/// <summary>
	/// Remembers whether Spin was visible when a window opened, so that closing the window restores
	/// Clear, Double and Spin only in that case.
	/// </summary>
	bool spinflag;
	public bool isRefreshChips = false;
	public GameObject RefreshButton;
	/// <summary>
	/// Sum of refresh amounts waiting for the player to accept. For example, refreshes of 100 and
	/// then 50 leave 150.
	/// </summary>
	double refreshAmt = 0;
	bool isRefreshTaken = false;
	public GameObject m_gRulesWindow;

    private GameObject AlertBox;
    private GameObject AlertLabel;
    public Text alert;

	/// <summary>
	/// Buttons under "Disable"-tagged objects and all "BetRegion"-tagged objects. They are toggled
	/// together by EnableClick and DisableClick while a window is open.
	/// </summary>
	GameObject[] m_gDisableClick;
	GameObject[] m_gBetRegion;
	
	GameObject m_gHistory;
	
	public Text m_lBallPosLabel;
	public Text m_lPlayLabel;
    public Text m_lWonLabel;
    public Text m_lNoLabel;
    public Text m_lHandIDLabel;
	public string m_sBallPos = "";
    public string m_sWon = "";
    public string m_sHandID = "";
    /// <summary>
    /// Running row number for the history window. flag turns 1 after the first row so that later
    /// rows get an extra blank line.
    /// </summary>
    int count;
    int flag;
    double temp;
    double OUTSTRAIGHTMAX = 18000;
    /// <summary>
    /// Cap on the stake share any single number may carry, checked against doublearrbets.
    /// </summary>
    double STRAIGHTMAX = 3000;
    /// <summary>
    /// Latch making AppendPrevResult add the last result once per round. An accepted "MR" response
    /// clears it.
    /// </summary>
    bool clr = false;

    /// <summary>
    /// Bet-type codes. getnos switches on the same literal values, and codes it does not handle
    /// yield null.
    /// </summary>
    private const int OTHERBETS = 0;
    private const int STRAIGHT = 1;
    private const int SPLIT = 2;
    private const int STREET = 3;
    private const int CORNER = 4;
    private const int FIVE = 5;
    private const int LINE = 6;
    private const int DOZEN = 7;
    private const int COLUMN = 8;

    public bool isWheelRotating;
    public Button ButtonHistory;
    public Button ButtonRules;
    public Transform ChipObj;
    public Text hid;
    public GameObject m_gUICam;
    public GameObject otherScript;
    private BingoAtlas bingoAtlas;
    public Text payoutforstraight;
    public Text payoutforsplit;
    public Text payoutforstreet;
    public Text payoutforcorner;
    public Text payoutforevenodd;
    public Text payoutforsix;

    /// <summary>
    /// Spin is refused when dBalance plus the stake on the table is below this amount.
    /// </summary>
    private double minBetAmount = 2;
    /// <summary>
    /// Responses are processed only while the loaded scene has this name.
    /// </summary>
    private string loadLevelLabel = "SpecialRoulette12";
    /// <summary>
    /// Stake share per number, indexed by the numbers getnos returns. A bet's amount is divided
    /// evenly across the numbers it covers, so every covered number must be below 20.
    /// </summary>
    private double[] doublearrbets = new double[20];
    /// <summary>
    /// Static so that it outlives the instance. Start stores this instance's hash code, and an "MR"
    /// response is acted on only by the instance whose GetHashCode matches the stored value.
    /// </summary>
    private static int HashId = -1;

	/// <summary>
	/// Adds one row to the five column labels: ball, stake, win, row number and hand ID. It runs
	/// from CheckIfWheelHasStop while the finished round's chips are still on the table, so
	/// totalBet is that round's stake. Ball position and win text are cleared afterwards; the hand
	/// ID is cleared by the caller.
	/// </summary>
	public void HistoryContent()
	{
		count++;

		if(flag != 0)
		{
			m_lBallPosLabel.text += "\n";
			m_lPlayLabel.text += "\n";
			m_lWonLabel.text += "\n";
			m_lNoLabel.text += "\n";
			m_lHandIDLabel.text += "\n"; 
		}

		m_lBallPosLabel.text += "\n" + m_sBallPos;
		m_lPlayLabel.text += "\n" + totalBet;
		m_lWonLabel.text += "\n" + m_sWon;
		m_lNoLabel.text +=  "\n" + count;
        m_lHandIDLabel.text += "\n" + m_sHandID;

        m_sBallPos = "";
        m_sWon = "";

		flag = 1;
		
	}
    
	/// <summary>
	/// Refused while a chip refresh is pending. It closes the rules window if that is open, then
	/// hides only Rebet in the rebet state, or Clear, Double and Spin otherwise, and blocks table
	/// clicks until HideHistory.
	/// </summary>
	public void ShowHistory()
	{
        if(isRefreshChips) {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if(isWindowopend) {
            HideRules();
        }
        if(spinButton.active) {
            spinflag = true;
        }
        else {
            spinflag = false;
        }
        isWindowopend = true;
		m_gHistory.SetActive(true);
        if(bIsRebetNSpinOn)
        {
            rebetButton.SetActive(false);    
        }
        else
        {
            clearButton.SetActive(false);
            doubleButton.SetActive(false);
            spinButton.SetActive(false);
        }
		DisableClick();
	}
	
	/// <summary>
	/// Undoes ShowHistory. Clear, Double and Spin return only if Spin was visible when the window
	/// opened.
	/// </summary>
	public void HideHistory()
	{
		m_gHistory.SetActive(false);
        EnableClick();
        if (bIsRebetNSpinOn)
        {
            rebetButton.SetActive(true);
        }
        else if (spinflag) {
            clearButton.SetActive(true);
            doubleButton.SetActive(true);
            spinButton.SetActive(true);
        }
		isWindowopend = false;
	}

    /// <summary>
    /// Same flow as ShowHistory for the rules window, and it also fills in the payout labels each
    /// time the window opens.
    /// </summary>
    public void ShowRules() {
        if (isRefreshChips) {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if(isWindowopend) {
            HideHistory();
        }
        if (spinButton.active) {
            spinflag = true;
        }
        else {
            spinflag = false;
        }
        updatePayoutsDetails();
        isWindowopend = true;
        m_gRulesWindow.SetActive(true);
        if (bIsRebetNSpinOn) {
            rebetButton.SetActive(false);
        } else {
            clearButton.SetActive(false);
            doubleButton.SetActive(false);
            spinButton.SetActive(false);
        }
        DisableClick();
    }
    public void HideRules() {
        m_gRulesWindow.SetActive(false);
        EnableClick();
        if (bIsRebetNSpinOn) {
            rebetButton.SetActive(true);
        } else if(spinflag) {
            clearButton.SetActive(true);
            doubleButton.SetActive(true);
            spinButton.SetActive(true);
        }
        isWindowopend = false;
    }

	public double getDBalance(){
		return dBalance;
	}
	
	/// <summary>
	/// Setup order matters here. The network listener is registered before any bet can be sent,
	/// allBets exists before the first chip click, and HashId is stored so responses reach only
	/// this instance.
	/// </summary>
	protected override void Start()
    {
         try
        {
            // Any exception from the fullscreen switch is ignored.
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        catch (Exception e)
        {

        }
        results = (Roulette12ShowResults) FindObjectOfType(typeof(Roulette12ShowResults));
        bingoAtlas = otherScript.GetComponent<BingoAtlas>();

		networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
		sfxServer = networkManager.SfxServer; 
		sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);                   
        
		m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");
		m_gBetRegion = GameObject.FindGameObjectsWithTag("BetRegion");
        // GameObject.Find returns only active objects, so the history window must be looked up
        // before it is deactivated.
        m_gHistory = GameObject.Find("HistoryWindow");
		m_gHistory.SetActive(false);

        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();
        baseBallPosition = ballPosition.position;
        ballManager = ballPosition.transform.parent.GetComponent<Roulette12BallSpeedManager>();

  		// Table-wide limit on totalBet. Both chip placement and doubling check against it.
  		maxTotalBetLimit = 1000000;
		spinButton.SetActive(false);
        clearButton.SetActive(false);
		doubleButton.SetActive(false);
		GetComponent<AudioSource>().clip = clipSound;
		playerIDLabel.text= networkManager.userID;
        // The balance is read from the network manager after a short delay rather than
        // immediately.
        StartCoroutine(GetBalance());
        m_gRulesWindow.SetActive(false);
        HashId = GetHashCode();
        RefreshButton.SetActive(false);	
        rebetButton.SetActive(false);
		try {
            AlertBox = GameObject.Find("AlertBox");
            AlertLabel = GameObject.Find("AlertMsg");
        }
        catch (Exception e) { }
		hideAlertBox();
		initmaxbets();
		
    }

    /// <summary>
    /// Clears the per-number stake tracker. It runs at start and whenever the table is cleared.
    /// </summary>
    private void initmaxbets() {
        for (int i = 0; i < doublearrbets.Length;i++ ) {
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
    /// Type 1 alerts hide after two seconds through HideAlert. Other types, such as the network
    /// alert, stay until something hides them.
    /// </summary>
    private void showAlertBox(string msg, int type)
    {
        alert.text = "Alert !";
        AlertBox.SetActive(true);
        AlertLabel.GetComponent<Text>().text = msg;
        if (type == 1) {
            StartCoroutine(HideAlert());
        }
    }
    private IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(2f);
        hideAlertBox();
    }
    /// <summary>
    /// Restores the buttons and bet regions that DisableClick turned off. Bet regions are
    /// reactivated as whole objects.
    /// </summary>
    public void EnableClick(){
		foreach(GameObject go in m_gDisableClick){
			Component [] childScripts = go.GetComponentsInChildren<Button>();
            foreach (Button c in childScripts)
            {
                c.enabled = true;
            }
		}
		foreach(GameObject go in m_gBetRegion){
            go.SetActive(true);
        }
	}
	
    public void DisableClick(){
		foreach(GameObject go in m_gDisableClick){
			Component [] childScripts = go.GetComponentsInChildren<Button>();
			foreach (Button c in childScripts)                
            {
                c.enabled = false;
            }
		}
		foreach (GameObject go in m_gBetRegion)
        {
            go.SetActive(false);
		}
	}
    
	/// <summary>
	/// Reads DRealChips once after the short wait and splits it into whole and fractional parts.
	/// For example, 50.25 becomes 50 and 0.25, and the label shows "50.25".
	/// </summary>
	IEnumerator GetBalance(){
	    float time = 0f;
		yield return new WaitForSeconds(0.01f);
		time += Time.deltaTime;
		
		double_dBalance = networkManager.DRealChips;
		dBalance = (int)double_dBalance;
		fractdBalance = double_dBalance - dBalance;
	
		balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
	}
	
	/// <summary>
	/// Keyboard shortcuts: C for Clear, Enter or keypad Enter for Spin, and D for Double. Each
	/// works only while its button is active.
	/// </summary>
	void Update(){
        if (Input.GetKeyDown(KeyCode.C) && clearButton.active) {
				ClearAllBet();
		}				
        if ((Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))) {
			if(spinButton.activeInHierarchy)
				sendBetsInfo();
        }
		if(Input.GetKeyDown(KeyCode.D) && doubleButton.active){
			DoubleBet();
		}
	}
	
	/// <summary>
	/// The connection is checked every physics step. While disconnected, every step shows the alert
	/// again and asks for the login screen.
	/// </summary>
	void FixedUpdate (){
        checkNetWork();
		
	}

    void checkNetWork()
    {
        if (!sfxServer.IsConnected) {
            showAlertBox("Please Wait Network is not Responding", 2);
            networkManager.reLoadLoginScreen();
        }
    }
    /// <summary>
    /// Unconditional form of the network alert. It is used when an "MR" response cannot be read.
    /// </summary>
    void checkNetWork1() {
        showAlertBox("Please Wait Network is not Responding", 2);
        networkManager.reLoadLoginScreen();
    }

    void reLoadLoginScreen()
    {
        showAlertBox("ReLogin Again", 1);
        Application.LoadLevel(0);
    }

	/// <summary>
	/// Every rule is checked, so several messages can fire; the last one shown replaces the earlier
	/// ones. For example, with minBet 10, nothing on the position and a chip of 5, the sum 5 is
	/// under 10 and the bet is refused. The maxBet rule tests only the amount already on the
	/// position.
	/// </summary>
	private bool checkValidness(int bettype, string betpos, int minBet, int maxBet, double betAmt) {
		bool isValid = true;
		if (totalBet >= maxTotalBetLimit) {
			ShowTweenLabel("Max Bet Limit Reached!");
			isValid = false;
		}
		if (dBalance <= 0 || betAmt > dBalance) {
			ShowTweenLabel("Insufficient Balance To Place Bet");
			isValid = false;
		}
		if (getBetAmtOnPos(bettype, betpos) + betAmt < minBet) {
			if (dBalance < minBet) {
				ShowTweenLabel("Insufficient Balance To Place Bet");
			}
			else {
				ShowTweenLabel("Minimum Bet Amount is :" + minBet);
			}
			isValid = false;
		}
		if (getBetAmtOnPos(bettype, betpos) >= maxBet) {
			ShowTweenLabel("Maximum Bet Amount is :" + maxBet);
			isValid = false;
		}
		return isValid;
	}

	/// <summary>
	/// Sums every entry matching both type and position. CheckForOverrideBet merges repeats, so
	/// normally at most one entry matches.
	/// </summary>
	private double getBetAmtOnPos(int bettype, string betPos) {
		double amountOnPos = 0;
		SFSObject currentBet = new SFSObject();
		for (int i = 0; i < allBets.Size(); i++) {
			currentBet = (SFSObject)allBets.GetSFSObject(i);
			if (betPos == currentBet.GetUtfString(betPosition) && bettype == currentBet.GetInt(betType)) {
				amountOnPos += currentBet.GetDouble(betAmount);
			}
		}
		return amountOnPos;
	}
    
    //Adds bet objects to SFSArray allBets, 
    public override void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet) {
        
		if (bIsRebetNSpinOn) {
            ShowTweenLabel("Please Click on Rebet button");
            return;
        }
		// Uses the selected chip value before clamping. For example, a chip of 10 on a two-number
		// split adds 5 to each covered number.
		if (checkMaxBetForStraightBets(getnos(_betType,int.Parse(_betPos)),betAmt)) {
			ShowTweenLabel("Max straight bet is " + STRAIGHTMAX);
			return;
		}
		winLabel.text = "";
		if (checkValidness(_betType,_betPos,_minBet,_maxBet,betAmt))
		{
            if (!bIsnewBet)
            {
                // If the balance covers the last round's stake, that stake is charged and the
                // chips stay. Otherwise the table is cleared without a refund, because bIsnewBet
                // is still false.
                if (checkNclearReBet()) {
                    //if there is balance deduct with prev bet and continue
                    totalBet = prevBetTotal;
                    prevBetTotal = 0;
                    dBalance -= totalBet;
                    bIsnewBet = true;
                    bIsRebetNSpinOn = false;
                } else{
                    prevBetTotal = 0;
                    bIsnewBet = true;
                    bIsRebetNSpinOn = false;
                }
                
            }
			// For example, a chip of 500 on a position capped at 300 becomes 300.
			double tempBetAmt = betAmt;
			if (tempBetAmt > _maxBet) {
				tempBetAmt = _maxBet;
                ShowTweenLabel("Max Bet Limit Reached!");
			}
			// A chip larger than the balance is replaced by the whole balance when that plus the
			// existing stake exceeds the minimum. For example, with balance 3, nothing placed and
			// minimum 2, a chip of 5 becomes 3.
			if(tempBetAmt > dBalance)
			{
				if (getBetAmtOnPos(_betType,_betPos) + dBalance > _minBet) {
					tempBetAmt = dBalance;
		        }
				else {
                    ShowTweenLabel("Insufficient balance to play");
                    return;
                }
			}
            
			// A false result means no entry exists for this type and position, so a new chip and
			// SFS entry are created below.
			if(!CheckForOverrideBet(_betPos, _betType, tempBetAmt, _maxBet))
			{
                if (this.totalBet + tempBetAmt > maxTotalBetLimit)
				{
					ShowTweenLabel("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
					return;
				}
				
                this.totalBet += tempBetAmt;
				// Trims the chip to the room left under the table limit and sets
				// bIsTableMaxBetLimit, which CheckForOverrideBet then treats as full.
				if (this.totalBet > maxTotalBetLimit)
				{
					tempBetAmt = (maxTotalBetLimit - (this.totalBet - tempBetAmt));
					this.totalBet = maxTotalBetLimit;
					bIsTableMaxBetLimit = true;
                    ShowTweenLabel("Max Bet Limit Reached!");
				}
				GetComponent<AudioSource>().clip = clipSound;
				GetComponent<AudioSource>().Play();
				totalBetLabel.text = totalBet.ToString();
				// Records this chip's share on each covered number for later straight-cap checks.
				int[] temp = getnos(_betType, int.Parse(_betPos));
                dBalance -= tempBetAmt;
                updateBetamounts(temp, tempBetAmt);
                balanceLabel.text = string.Format("{0:00.00}", (dBalance+fractdBalance));

                  Transform chipsPlaced = (Transform)Instantiate(ChipObj);
                chipsPlaced.SetParent(GameObject.Find("BetRegion").transform);
				chipsPlaced.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
				
				chipsPlaced.position = _betCollider.bounds.center;
                chipsPlaced.localEulerAngles = new Vector3(0f, 0f, 0f);
                chipsPlaced.GetComponentInChildren<Text>().text = tempBetAmt.ToString();
                // allBetsInfo and allBets are appended together, so index i refers to the same bet
                // in both. CheckForOverrideBet, RemoveBet and DoubleBet rely on this.
                allBetsInfo.Add(new betInfo(chipsPlaced, _betCollider, _maxBet, tempBetAmt.ToString(), _betType, _betPos));

				SFSObject oneBet = new SFSObject ();

				oneBet.PutInt (betType, _betType);
				oneBet.PutUtfString (betPosition, _betPos);
				oneBet.PutDouble (betAmount, tempBetAmt);
				oneBet.PutInt (maxbetlimit, _maxBet);
				allBets.AddSFSObject (oneBet);

				// Clear, Spin and Double appear with the first chip.
				if (!spinButton.active) {
					clearButton.SetActive (true);
					spinButton.SetActive (true);
					doubleButton.SetActive(true);
				}
			}
		}
	}
    /// <summary>
    /// Divides the amount evenly over the covered numbers and reports true when any number would
    /// pass STRAIGHTMAX. Both values are put through Utils.getCustomRoundedNumber with 2 first. For
    /// example, 100 on four numbers gives 25 each, and a number already holding 2990 would reach
    /// 3015, which is over 3000.
    /// </summary>
    private bool checkMaxBetForStraightBets(int[] betson,double betamt) {
        bool maxFlag = false;
        double betslength=betson.Length;
        double dividedAmt= betamt / betslength;
        for (int i = 0; (i < betson.Length) && !maxFlag; i++) {
            if(Utils.getCustomRoundedNumber(doublearrbets[betson[i]],2)+Utils.getCustomRoundedNumber(dividedAmt,2)-STRAIGHTMAX > 0)
            {
                    maxFlag = true;
            }
        }
        return maxFlag;

    }

	//returns false if both balance and prev stored sum total are not enough.
	private bool checkNclearReBet() {
		bool balflag = false;
		// The balance must cover the whole previous stake. There is no partial rebet.
		if(dBalance < prevBetTotal) {
			ClearAllBetOnTable();
			AppendPrevResult();
		}
		else {
			balflag = true;
		}
		return balflag;
	}

    /// <summary>
    /// Even split across covered numbers. For example, 30 on a street adds 10 to each of its three
    /// numbers.
    /// </summary>
    private void updateBetamounts(int[] betson, double amt) {
        double dividedAmt = amt / betson.Length;
        for (int i = 0; i < betson.Length; i++) {
            doublearrbets[betson[i]] += dividedAmt;
        }
    }
    //Logic for aumatically increase the bet value when clicked on the same bet again.
	//returns true or false while changing the bet value.
	private bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet)
    {
       
        double remainAmt = 0;
		individualMaxFlag = false;
		totalMaxFlag = false;
		double tempAmt = totalBet;
		double holdAmount = 0;
        SFSObject currentBet = new SFSObject();

        for (int i = 0; i < allBets.Size(); i++)
		{
            holdAmount = 0;
			currentBet = (SFSObject) allBets.GetSFSObject(i);
			if(_betPos == currentBet.GetUtfString(betPosition) && _betType== currentBet.GetInt(betType))
			{
				// An entry exactly at its maximum, or a table that has hit its limit, takes no
				// more chips.
				if((currentBet.GetDouble(betAmount) == _maxBet) || bIsTableMaxBetLimit)
				{
					ShowTweenLabel ("Max Bet Limit Reached!");
					return true;
				}
				double tempBetAmt = amt;
				holdAmount = currentBet.GetDouble(betAmount);
				amt += currentBet.GetDouble(betAmount);
				
				// amt now holds the merged stake; the chip alone is tested against the table limit
				// together with the current total, then amt against the position maximum.
				if ((tempBetAmt+tempAmt) > maxTotalBetLimit)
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
				
				// tempAmt becomes the table total including this chip.
				tempAmt += tempBetAmt;
				if(tempAmt > maxTotalBetLimit)
				{
					if (!individualMaxFlag) {
						remainAmt = (_maxBet-totalBet);
						amt = remainAmt + holdAmount;
					}
				
					ShowTweenLabel("amt" + amt + "TempAmt" + tempBetAmt + "totalBet" + totalBet + "holdAmount" + holdAmount);
					totalBet = maxTotalBetLimit;
					bIsTableMaxBetLimit = true;
					totalMaxFlag = true;
				}
				else {
					totalBet = tempAmt;
				}
                if (individualMaxFlag)
                {
                    dBalance -= tempBetAmt;
                    int[] temp = getnos(_betType, int.Parse(_betPos));
                    updateBetamounts(temp, tempBetAmt);
                } else if (totalMaxFlag) {
                    dBalance -= remainAmt;
                    int[] temp = getnos(_betType, int.Parse(_betPos));
                    updateBetamounts(temp, remainAmt);
                } else {
                    dBalance -= tempBetAmt;
                    int[] temp = getnos(_betType, int.Parse(_betPos));
                    updateBetamounts(temp, tempBetAmt);
                }
                balanceLabel.text = string.Format("{0:00.00}", (dBalance+fractdBalance));
				
				totalBetLabel.text = totalBet.ToString();
				// Index i in allBetsInfo matches index i in allBets, so the same chip's label is
				// updated.
				allBetsInfo[i].chipsPlaced.GetComponentInChildren<Text>().text = amt.ToString();
				
                allBets.GetSFSObject (i).PutDouble (betAmount, amt);
				GetComponent<AudioSource>().clip = clipSound;
	            GetComponent<AudioSource>().Play ();
				return true;
			}
		}
		return false;
    }

    
	// Handles the SFS2X extension response.

	protected override void OnGameMoveResponse(BaseEvent evt) {
		
		string cmd = (string) evt.Params ["cmd"];
		ISFSObject moveParams = (SFSObject) evt.Params ["params"];
		// The result is acted on only in this scene and only by the instance whose hash was stored
		// in Start.
		if (cmd == "MR")
		{
			if(Application.loadedLevelName == loadLevelLabel && GetHashCode() == HashId) {

				try {
					comment = moveParams.GetUtfString ("comment");
				}
				catch(Exception e) {
				
				}
				string tempStr = "";
				
				try {
					tempStr = moveParams.GetUtfString ("wheelresult");
				}
				catch(Exception e) {
					checkNetWork1 ();
				}
				// The balance is not applied here. It waits in arrivedBalance until the wheel
				// stops.
				arrivedBalance = double.Parse (moveParams.GetUtfString ("realchips"));

				if ("0" == comment.Trim()) {
						// StartWheelRotation runs first. It records prevBetTotal and marks the
						// chips as played before the result is set.
						StartWheelRotation ();
						try {
							DestFinalWheelPosition (tempStr, "", "");
						}
						catch (Exception e) {
							checkNetWork1 ();
						}

						tempStr = "";
						winAmt = moveParams.GetUtfString ("winamount");
                    try {
                        string handid = moveParams.GetUtfString("handid").Trim();
                        // Hand ID "0" is shown as "-----", which CheckIfWheelHasStop excludes from
                        // its duplicate check.
                        if(handid != "0".Trim()) {
                            m_sHandID = handid;
                        }
                        else {
                            m_sHandID = "-----";
                        }

                    }
                    catch (Exception e) {
                    
                    }
                    // Lets AppendPrevResult add this round's result once at the next spin or
                    // clear.
                    clr = false;
                } else {

                    ShowTweenLabel("Internal server problem occured please try again");
                    // bIsnewBet is set true before ClearAllBet so that ClearAllBetOnTable refunds
                    // the stake. The rotating flags are cleared first because ClearAllBet refuses
                    // while isWheelRotating is set.
                    bIsnewBet = true;
                    bIsWheelRotating = isWheelRotating = false;
                    ClearAllBet();
                    ButtonHistory.interactable = true;
                    ButtonRules.interactable = true;
                }
            }
        } else if (cmd == "refreshChips") {
			// During a spin, only the new balance is stored, for the wheel stop to apply.
			// Otherwise the first refresh starts the blinking button and later ones add to
			// refreshAmt. isRefreshChips blocks spin, clear, double, rebet and windows until
			// RefreshChips is called.
			if(Application.loadedLevelName == loadLevelLabel) {
				if(bIsWheelRotating) {
					tempDBalance = moveParams.GetDouble("realchips");
                    isRefreshChips = true;
					return;
				}
            
				isRefreshChips = true;

				if(!isRefreshTaken)	{
					try {
						refreshAmt = moveParams.GetDouble("refreshAmount");
						strtBlinkRefresh();
						isRefreshTaken = true ;
					}
					catch(Exception e) {
					
					}
				}
				else {
					double temp = moveParams.GetDouble("refreshAmount");
					refreshAmt = refreshAmt + temp ;
				}
			}
		}
	}
	
	/// <summary>
	/// Sends every entry of allBets, including merged and doubled amounts, in one "MD" request to
	/// the last joined room.
	/// </summary>
	public override void SendBetDetails()
	{
		SFSObject obj = new SFSObject ();
		obj.PutSFSArray ("MDOS", allBets);
    	sfxServer.Send(new ExtensionRequest("MD", obj, sfxServer.LastJoinedRoom));
	}
	
	/// <summary>
	/// Only the first position is used. It sets the inner wheel's result, the ball's target and the
	/// history's ball text.
	/// </summary>
	public void DestFinalWheelPosition (string r1Pos, string r2Pos = "", string r3Pos = ""){
        nInnerWheel = int.Parse(r1Pos);
		innerWheel.SetResult(int.Parse(r1Pos));
        ballManager.SetPosition(int.Parse(r1Pos));
        m_sBallPos = r1Pos;

		r1Pos = "";
	}

		/// <summary>
		/// Runs once per round because of clr. It prepends the latest result and rebuilds the label
		/// from the first six entries, joined with no separator.
		/// </summary>
		private void AppendPrevResult() {
		if (!clr) {
			pr.AddFirst (results.previewsResult);
			previousResultsLabel.text = "";
			int i = 0;
			foreach (var prl in pr) {
				if (i < 6) {
					previousResultsLabel.text += prl;
				}
				i++;
			}
			clr = true;
		}
	}
	/// <summary>
	/// In the rebet state the last round's stake is charged before spinning; if the balance is
	/// short, the table is cleared instead. The spin is then refused while rotating, with no chip
	/// selected, with no chips on the table, or when balance plus stake is under minBetAmount.
	/// History and rules stay disabled until the wheel stops.
	/// </summary>
	public void sendBetsInfo()
	{
        if(isRefreshChips) {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
		if (bIsRebetNSpinOn) {
			if ((dBalance - totalBet) >= 0) {
				dBalance -= totalBet;
				balanceLabel.text = string.Format("{0:00.00}", (dBalance+fractdBalance));
			}
			else {
				checkNclearReBet();
				ShowTweenLabel("Not Enough Balance To Rebet");
				return;
			}
		}

		if (bIsWheelRotating || betAmt == 0 || allBetsInfo.Count == 0 || (dBalance + totalBet) < minBetAmount) {
			return;
		}
        AppendPrevResult();
        results.ClearBet();
		winLabel.text = "";
		bIsWheelRotating = true;
        isWheelRotating = true;
        SendBetDetails();
		spinButton.SetActive(false);
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        ButtonHistory.interactable = false;
        ButtonRules.interactable = false;
       
	}
	// Starts wheel rotation.
	public override void StartWheelRotation () {
        GetComponent<Roulette12CloseCam>().m_bGetBallPos = false;
		Roulette12BaseRotation.m_bkeepRotating = false;
        GetComponent<AudioSource>().clip = SpinSounds;
		GetComponent<AudioSource>().Play ();
        GetComponent<AudioSource>().loop = true;
        ballPosition.position = baseBallPosition;
        ballPosition.rotation = Quaternion.identity;
		ballManager.OnBallAddVelocity();
		baseWheel.StartRotating();
        prevBetTotal = totalBet;
        bIsnewBet = false;
	}

    /// <summary>
    /// Chip selection: betAmt is set, the previously chosen chip button (lastBetChip is 1-based, 0
    /// means none) is returned to normal size and made clickable, and the new one is enlarged and
    /// made unclickable. Buttons are found by name through GameObject.Find.
    /// </summary>
    public void AddChip2()
    {
        betAmt = 2;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1f, 1f, 1f);

            lastBetChip = 1;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            betChips[lastBetChip - 1].interactable = false;
        }
        else
        {
            lastBetChip = 1;

            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            betChips[lastBetChip - 1].interactable = false;
        }
    }

	/// <summary>
	/// Same selection pattern as AddChip2, with amount 5 in slot 2.
	/// </summary>
	public void AddChip5()
	{
		betAmt = 5;
		if (lastBetChip != 0)
		{
			betChips[lastBetChip - 1].interactable = true;
			GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1f, 1f, 1f);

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

	/// <summary>
	/// Same selection pattern, with amount 10 in slot 3.
	/// </summary>
	public void AddChip10()
    {
        betAmt = 10;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1f, 1f, 1f);

            lastBetChip = 3;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            betChips[lastBetChip - 1].interactable = false;
        }
        else
        {
            lastBetChip = 3;
			Debug.Log("betChips: "+betChips.Length);
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            betChips[lastBetChip - 1].interactable = false;
        }
    }

    /// <summary>
    /// Same selection pattern, with amount 50 in slot 4.
    /// </summary>
    public void AddChip50()
    {
        betAmt = 50;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1f, 1f, 1f);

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

    /// <summary>
    /// Same selection pattern, with amount 100 in slot 5.
    /// </summary>
    public void AddChip100()
    {
        betAmt = 100;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1f, 1f, 1f);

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

    /// <summary>
    /// Same selection pattern, with amount 500 in slot 6.
    /// </summary>
    public void AddChip500()
    {
        betAmt = 500;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1f, 1f, 1f);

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

    /// <summary>
    /// Same selection pattern, with amount 1000 in slot 7.
    /// </summary>
    public void AddChip1k()
    {
        betAmt = 1000;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1f, 1f, 1f);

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
    /// Same selection pattern, with amount 3000 in slot 8.
    /// </summary>
    public void AddChip3k()
    {
        betAmt = 3000;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1f, 1f, 1f);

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
     
	// Clear all bets on table.
    protected override void ClearAllBetOnTable()
    {
		// Removes SFS entries from the end until the array is empty.
		int i = allBets.Size();
		int lastIndex = i - 1;
		while(allBets.Size() != 0) {
			allBets.RemoveElementAt(lastIndex);
			lastIndex = allBets.Size() - 1;
		}

        foreach (betInfo binfo in allBetsInfo)
        {
            Destroy((binfo.chipsPlaced).gameObject);
            // The collider is re-enabled so the spot can take a chip again.
            binfo.betCollider.enabled = true;
        }
        allBetsInfo.Clear();
        // Refunds only a stake charged locally. For example, 40 on the table with dBalance 60
        // gives 100. Chips left from a played round, where bIsnewBet is false, are removed without
        // a refund.
        if (bIsnewBet)
        {
            dBalance += totalBet;
            balanceLabel.text = string.Format("{0:00.00}", (dBalance+fractdBalance));
        }

        // The cleared stake is remembered before totalBet is zeroed.
        prevBetTotal = totalBet;
        totalBet = 0;
        bIsTableMaxBetLimit = false;
        totalBetLabel.text = "";
        paidAmt.text = "";
        winLabel.text = "";
        results.ClearBet();
        bIsRebetNSpinOn = false;

		spinButton.SetActive(false);
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        bIsnewBet = true;
		initmaxbets();
    }
	
	 // Check if wheel have stopped moving.
	public override void CheckIfWheelHasStop (){
		if(m_sHandID.Trim() != "-----" && handslist.Contains(m_sHandID.Trim())) {

		    showAlertBox("Network Disconnected",1);
            checkNetWork1();
		    return;
		
		}
        handslist.AddFirst(m_sHandID.Trim());
		numWheelStopMoving +=1;
		int stopLimit = 0;

		if(numWheelStopMoving >= stopLimit)
		{
				GetComponent<Roulette12CloseCam>().SetCamPosition();
				
				numWheelStopMoving = 0;

		    try {
		    temp = double.Parse(winAmt);
		    winAmt = System.Math.Round(temp, 2).ToString();
		    } catch(Exception e) {
		    }
			winLabel.text = winAmt;
			m_sWon = winAmt;
			HistoryContent();
		    // A refresh that arrived mid-spin supplies the balance instead of arrivedBalance and
		    // clears the pending flag.
		    if(!isRefreshChips) {
		        double_dBalance = arrivedBalance;
		        dBalance = (int)double_dBalance;
		        fractdBalance = double_dBalance - dBalance;
		    }
		    else {
                double_dBalance = tempDBalance;
                dBalance = (int)double_dBalance;
                fractdBalance = double_dBalance - dBalance;
		        tempDBalance = 0;
                isRefreshChips = false;
		    }
		    balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance));
		    bIsWheelRotating = false;
            isWheelRotating = false;
            rebetButton.SetActive(true);
            bIsRebetNSpinOn = true;
            ButtonHistory.interactable = true;
            ButtonRules.interactable = true;
            hid.text = m_sHandID;
            m_sHandID = "";
            winAmt = "";

		}
 	}

    public void ShowTweenLabel(string label) {
        showAlertBox(label, 1);
	}

	/// <summary>
	/// Removes the first entry matching the type and position. In the normal state its amount is
	/// refunded. In the rebet state it is only subtracted from the stake; if those chips were still
	/// uncharged, the remaining stake is charged now and the table leaves the rebet state. For
	/// example, with uncharged chips of 20 and 30, removing the 20 charges 30.
	/// </summary>
	public void RemoveBet(int _betType, string _betPos) {
        SFSObject currentBet = new SFSObject();
        int index = 0;
        bool foundBet = false;
        for (int i = 0; i < allBets.Size(); i++)
        {
            currentBet = (SFSObject)allBets.GetSFSObject(i);
            if (currentBet.GetInt(betType) == _betType && currentBet.GetUtfString(betPosition) == _betPos)
			{
				
                if (!bIsRebetNSpinOn) {
					double temp3 = currentBet.GetDouble(betAmount);
                    clearBetamountsArray(getnos(_betType,int.Parse(_betPos)),temp3);
                    totalBet -= temp3;
                    totalBetLabel.text = totalBet.ToString();
                    dBalance += temp3;
                    balanceLabel.text = string.Format("{0:00.00}", (dBalance+fractdBalance));
                } else {
					double temp3 = currentBet.GetDouble(betAmount);
                    clearBetamountsArray(getnos(_betType, int.Parse(_betPos)), temp3);
                    totalBet -= temp3;
                    if (!bIsnewBet)
                    {
                        prevBetTotal = 0;
						dBalance -= totalBet;
                        bIsnewBet = true;
                        bIsRebetNSpinOn = false;
                    }
                    totalBetLabel.text = totalBet.ToString();
                    prevBetTotal = totalBet;
                }
                balanceLabel.text = string.Format("{0:00.00}", (dBalance+fractdBalance));
                Destroy((allBetsInfo[i].chipsPlaced).gameObject);
                index = i;
                foundBet = true;
                break;
			}		
		}

        if (foundBet) {
            // Both lists are removed at the same index to keep them aligned.
            allBets.RemoveElementAt(index);
            allBetsInfo.RemoveAt(index);
            if (bIsTableMaxBetLimit) {
                bIsTableMaxBetLimit = false;
            }
        }
        try
        {
            if (allBets.Size() <= 0 || allBets == null)
            {
				spinButton.GetComponentInChildren<Text>().text = "Spin";
                spinButton.SetActive(false);
                clearButton.SetActive(false);
                doubleButton.SetActive(false);
            }
        }
        catch (System.Exception e)
        { }
	}
	
	// Clears all bets.
    public void ClearAllBet() {
        if (isWheelRotating) {
            ShowTweenLabel("Please wait");
            return;
        }
        if (isRefreshChips) {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
		if (!bIsWheelRotating)
		{
			initmaxbets();
			AppendPrevResult();
			ClearAllBetOnTable();
			return;
		}
	}
	private void AnimateChipClear()
	{
		StartCoroutine("WaitAndClear");
	}
	private void RestorePreviousResults()
	{
	}
    /// <summary>
    /// Started by name so that it can be found as a string coroutine. It clears the table after 0.1
    /// seconds.
    /// </summary>
    private IEnumerator WaitAndClear()
    {
		
        yield return new WaitForSeconds(0.1f);
        ClearAllBetOnTable();
       
    }

	public void PayDetails() {
    }

    /// <summary>
    /// Charges the last round's stake again and keeps the chips. It sets bIsnewBet true so a later
    /// clear refunds them, and shows the normal buttons. If the balance is short, the table is
    /// cleared without a refund.
    /// </summary>
    public void Rebet() {
        if (isRefreshChips) {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (!bIsWheelRotating)
        {
            if ((dBalance - totalBet) >= 0)
            {
                dBalance -= totalBet;
                balanceLabel.text = string.Format("{0:00.00}", (dBalance+fractdBalance));
                bIsnewBet = true;
                AppendPrevResult();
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
                return;
            }
			hid.text = "";
        }
    }

    /// <summary>
    /// True when doubling any entry would pass that entry's stored limit. For example, 60 with a
    /// limit of 100 gives 120, which is over 100.
    /// </summary>
    public bool isAnyBetReachedMaxBet() {
        SFSObject currentBet = new SFSObject();
        bool isReachedMax = false;
        for (int i = 0; i < allBets.Size() && !isReachedMax; i++) {
            currentBet = (SFSObject)allBets.GetSFSObject(i);
            double temp1 = currentBet.GetDouble(betAmount);
            double temp2 = 0 + currentBet.GetInt(maxbetlimit);
            if (temp1 + temp1 > temp2) {
                isReachedMax = true;
            }
        }
        return isReachedMax;
    }
    /// <summary>
    /// True while doubling every number's share stays within STRAIGHTMAX.
    /// </summary>
    private bool isStriaghtPlayReached() {
        bool isAllow = true;
        for (int i = 0; (i < doublearrbets.Length) && isAllow; i++) {
            if(doublearrbets[i]+doublearrbets[i]>STRAIGHTMAX) {
                isAllow = false;
            }
        }
        return isAllow;
    }
	/// <summary>
	/// Doubles every entry, but an entry that would pass its maximum is raised only to that
	/// maximum. For example, 40 with a limit of 50 becomes 50 and costs 10, while 20 with a limit
	/// of 100 becomes 40. Chips from a played round are charged again first, which is why the
	/// balance check then needs twice the stake.
	/// </summary>
	public void DoubleBet()
	{
        if (isWheelRotating) {
            ShowTweenLabel("Please wait");
            return;
        }
        if (isRefreshChips) {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (isAnyBetReachedMaxBet()) {
            ShowTweenLabel("Some Bets Will Reach MaxBet Limit, While Doing Double");
            return;
        }
		if (!isStriaghtPlayReached()) {
			ShowTweenLabel("Max Straight Bet Reached ");
            return;
		}

		if (totalBet > dBalance || (bIsnewBet == false && totalBet + totalBet > dBalance)) {
			ShowTweenLabel("Insufficient Balance!");
			return;
		}

		if (!bIsWheelRotating)
		{
			if ((dBalance - totalBet) >= 0) {
				if ((dBalance - totalBet) >= 0 && !bIsnewBet) {
					dBalance -= totalBet;
				}
                bIsnewBet = true;
                results.ClearBet();
				AppendPrevResult();
				spinButton.GetComponentInChildren<Text>().text = "Spin";
				
	            bIsRebetNSpinOn = false;
				SFSObject currentBet = new SFSObject();
	            for (int i = 0; i < allBets.Size(); i++)
	            {
	                double temp1 = ((SFSObject)allBets.GetSFSObject(i)).GetDouble(betAmount);  
                  	// Stops once the table limit is reached, leaving later entries as they are.
                  	if (totalBet >=  maxTotalBetLimit) {                      
	                		return;
	            	}
					if(temp1 == allBetsInfo[i].maxBet) {
						ShowTweenLabel("Max Bet Limit Reached!");
					}
					else {
	                   double remainingAmt =temp1;
	                  	if((temp1+temp1) >= allBetsInfo[i].maxBet) {
	                      	remainingAmt = allBetsInfo[i].maxBet - temp1;
	                      	totalBet += remainingAmt;
	                      	temp1 = (allBetsInfo[i].maxBet);
	                      	dBalance -= remainingAmt;
	                  		if (dBalance < 0) {
	                  			return;
	                 			}
	                  		balanceLabel.text = string.Format("{0:00.00}", (dBalance+fractdBalance));
	                  	}
						else {
	                      	totalBet += temp1;
	                      	dBalance -= temp1;
	                  		if (dBalance < 0) {
	                  			return;
	                 			}
	                  		balanceLabel.text = string.Format("{0:00.00}", (dBalance+fractdBalance));
	                      	temp1 += temp1;
	                  	}
						
					    // Any excess over the table limit is refunded and the entry trimmed, and
					    // the limit flag is set.
					    if (totalBet > maxTotalBetLimit) {
						    dBalance += totalBet - maxTotalBetLimit;
						    balanceLabel.text = string.Format("{0:00.00}", (dBalance+fractdBalance));
						    temp1 = (maxTotalBetLimit - (totalBet - temp1));
							totalBet = maxTotalBetLimit;
							bIsTableMaxBetLimit = true;
					   }
	                    totalBetLabel.text = totalBet.ToString();
	                    allBetsInfo[i].chipsPlaced.GetComponentInChildren<Text>().text = temp1.ToString();
	                    allBets.GetSFSObject(i).PutDouble(betAmount, temp1);
					}
	            }
                // The per-number tracker is doubled as a whole to match the doubled chips.
                doubleStriaghtBets();
	        }
        }
    }
    private void doubleStriaghtBets() {
        for (int i = 0; i < doublearrbets.Length;i++) {
            doublearrbets[i]*=2;
        }
    }

    public void RefreshChips() {
        stopBlinkRefresh();
    }

    private void strtBlinkRefresh() {

        RefreshButton.SetActive(true);
        StartCoroutine("blinkButton");
    }
    /// <summary>
    /// Adds the accepted refresh to the balance and re-splits it into whole and fractional parts.
    /// For example, dBalance 100 and fraction 0.5 plus a refresh of 20.25 give 120.25, then 120.75,
    /// then 120 and 0.75.
    /// </summary>
    private void stopBlinkRefresh() {
        StopCoroutine( "blinkButton");
        isRefreshChips = false;
        RefreshButton.SetActive(false);
        dBalance += refreshAmt;
        refreshAmt =0;

        double_dBalance = dBalance + fractdBalance;
        dBalance = (int)double_dBalance;
        fractdBalance   = double_dBalance - dBalance;

        balanceLabel.text = string.Format("{0:00.00}", (dBalance+fractdBalance));
        isRefreshTaken = false;
    }

    /// <summary>
    /// Swaps the button sprite every 0.4 seconds. timer is not changed inside the loop, so it runs
    /// until stopBlinkRefresh stops it.
    /// </summary>
    private IEnumerator blinkButton() {
        float timer = 0f;
        timer += Time.deltaTime;
        while (timer > 0) {
            
            RefreshButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("refresh");
			yield return new WaitForSeconds(0.4f);
            RefreshButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("refresh2");
			yield return new WaitForSeconds(0.4f);
        }
    }

    /// <summary>
    /// Leaves the room, asks the server for chips and removes this object's response listener, so
    /// that later responses no longer reach it.
    /// </summary>
    public void LevelSelect() {
        sfxServer.Send(new LeaveRoomRequest());
        sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
        reset();
    }

    //unregister events.
    private void reset()
    {
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    /// <summary>
    /// Removes a bet's even share from each covered number. A number whose rounded share is below
    /// the rounded amount is left unchanged. For example, 10 removed from a split takes 5 from each
    /// of the two numbers.
    /// </summary>
    private void clearBetamountsArray(int[] clearson, double betamt) {
        double dividedAmt = betamt / clearson.Length;
        for (int i = 0; i < clearson.Length;i++ ) {
            if(Math.Round(doublearrbets[clearson[i]]) >= Math.Round(dividedAmt))
            {
                    doublearrbets[clearson[i]] -= dividedAmt;
            }
        }
    }
    /// <summary>
    /// Each label shows the WheelGamesPayoutDetails value multiplied by 10.
    /// </summary>
    private void updatePayoutsDetails()
    {
        int maxOdds = 10;

        payoutforstraight.text = (WheelGamesPayoutDetails.getStraightBet() * maxOdds).ToString();
        payoutforsplit.text = (WheelGamesPayoutDetails.getSplitBet() * maxOdds).ToString();
        payoutforstreet.text = (WheelGamesPayoutDetails.getStreetBet() * maxOdds).ToString();
        payoutforcorner.text = (WheelGamesPayoutDetails.getCarnorBet() * maxOdds).ToString();
        payoutforevenodd.text = (WheelGamesPayoutDetails.getEvenoddBet() * maxOdds).ToString();
        payoutforsix.text = (WheelGamesPayoutDetails.getDozenBet() * maxOdds).ToString();

    }
	
	/// <summary>
	/// Maps a bet type and position to the numbers it covers. It returns null for types or
	/// positions with no case, so callers need a mapped pair. Examples: type 3 position 2 gives
	/// {4,5,6}; type 8 position 1 gives {1,4,7,10}; type 7 position 2 gives {4,...,9}.
	/// </summary>
	public int[] getnos(int bettype, int betpos){
        switch (bettype)
        {
			
            case 0:
                switch (betpos)
                {
                    case 1:
                    case 4:
                        int[] gogV = new int[6];
                        for (int i = 0; i < 6; i++)
                        {
                            // Positions 1 and 4 cover 1, 3, 5, 7, 9 and 11. Positions 2 and 3
                            // cover 2 through 12, even numbers only.
                            gogV[i] = 2 * i + 1;
                        }
                        return gogV;
                    case 2:
                    case 3:
                        int[] gogS = new int[6];
                        for (int i = 0; i < 6; i++)
                        {
                            gogS[i] = 2 * (i + 1);
                        }
                        return gogS;
                }
                break;
			
            case 1:
				return new int[]{betpos};
				
            case 2:
				int[] tempsplit = new int[2];
                // (betpos - 1) / 3 picks the formula. Position 1 gives {1,4}, 4 gives {2,5}, 7
                // gives {3,6}, 10 gives {1,2} and 14 gives {2,3}.
                switch ((betpos - 1) / 3)
                {
                    case 0:
						tempsplit[0] = 3 * betpos - 2;
						tempsplit[1] = 3 * betpos + 1;
                        return tempsplit;
                    case 1:
						tempsplit[0] = 3 * (betpos - 3) - 1;
						tempsplit[1] = 3 * (betpos - 3) + 2;
                        return tempsplit;
                    case 2:
						tempsplit[0] = 3 * (betpos - 5) - 3;
						tempsplit[1] = 3 * (betpos - 5) + 0;
                        return tempsplit;
                    case 3:
                    case 4:
                    case 5:
						tempsplit[0] = 3 * ((betpos - 10) % 4) + 1 + ((betpos - 10) / 4);
						tempsplit[1] = 3 * ((betpos - 10) % 4) + 2 + ((betpos - 10) / 4);
                        return tempsplit;
                }
				return tempsplit;
            case 3:
            	return new int[] { 3 * betpos - 2, 3 * betpos - 1, 3 * betpos };      
            case 4:            
				int[] temp2 = new int[4];
                // Positions 1 to 3 use the first formula, so 1 gives {1,2,4,5}. Higher positions
                // use (betpos + 1) % 4, so 5 gives {5,6,8,9}.
                if (betpos < 4)
                {
						temp2[0] = 3 * betpos - 2;
						temp2[1] = 3 * betpos - 1;
						temp2[2] = 3 * betpos + 1;
						temp2[3] = 3 * betpos + 2;
                }
				else
                {
                    temp2[0] = 3 * ((betpos + 1) % 4) - 1;
					temp2[1] = 3 * ((betpos + 1) % 4) + 0;
					temp2[2] = 3 * ((betpos + 1) % 4) + 2;
					temp2[3] = 3 * ((betpos + 1) % 4) + 3;
				}
					return temp2;
			
            case 5:
				// Fixed sets that include 0, for positions 2, 3, 5, 6, 8 and 9 only.
				switch (betpos)
                {
					case 2:
						return new int[] { 0,1 };
					case 3:
						return new int[] { 0, 2 };
                case 5:
						return new int[] { 3, 0 };
                case 6:
						return new int[] { 0,1,2 };
                case 8:
						return new int[] { 2, 0,3 };
                case 9:
						return new int[] { 0, 1, 2, 3 };
            }
            break;

			//Dozen
            case 7:
				switch (betpos)
                {
                case 1:
					int [] temp3 = new int[6];
						for (int i =0; i<6;i++){
						temp3[i] = i+1;
						}
					return temp3;
                case 2:
					int [] temp4 = new int[6];
						for (int i =0; i<6;i++){
						temp4[i] = 3 + (i+1);
						}
					return temp4;
				case 3:
						int [] temp5 = new int[6];
						for (int i =0; i<6;i++){
						temp5[i] = 6 + (i+1);
						}
					return temp5;
                }
                break;
            case 8:
                switch (betpos)
                {
                case 1:
						int [] gc1 = new int[4];
						for (int i =0; i<4;i++){
						gc1[i] = 3*i + 1;
						}
					return gc1;
                case 2:
						int [] gc2 = new int[4];
						for (int i =0; i<4;i++){
						gc2[i] = 3*i + 2;
						}
					return gc2;
                case 3:
						int [] gc3 = new int[4];
						for (int i =0; i<4;i++){
						gc3[i] = 3*i + 3;
						}
					return gc3;
                }
                break;
            default:
                return null;
        }
        return null;
    }

	/// <summary>
	/// Overrides exposing this table's chip value, limit flag and rotation flag to the shared game
	/// manager.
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
