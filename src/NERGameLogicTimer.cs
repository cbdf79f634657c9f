/*
 * Runs one client's timed roulette table. A one-second counter, tot, cycles through a 0–59 round,
 * and FixedUpdate turns that round into betting, closing, sending and reset phases. Chip buttons
 * set betAmt, and bet regions call AddSFSBetObject. That method checks limits, merges repeat chips
 * on one position through CheckForOverrideBet, deducts from the local balance and tracks
 * per-number stakes in doublearrbets, keeping the parallel allBets (sent to the server) and
 * allBetsInfo (chip sprites) lists in step. Server replies reach OnGameMoveResponse; PMR and MR
 * only store values and raise flags that Update consumes to spin the wheel and record the outcome.
 * CheckIfWheelHasStop then applies the server balance, writes history and hides the chips, which
 * stay in both lists so Rebet or a carry-over can reuse them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using Newtonsoft.Json.Linq;
using System.Linq;

public class NERGameLogicTimer : NERGameManagerTimer
{
    
	
	/// <summary>
	/// Moved by SetWheelPosition to one of four x offsets chosen by the camera aspect ratio.
	/// </summary>
	public Transform wheelPanel;

    public NERBaseRotationTimer innerWheel;
    public NERBaseRotationTimer baseWheel;
    /// <summary>
    /// Found by type in Start; supplies previewsResult, resultsLabel, isAnim, ShowPastResult and
    /// ClearBet to the result and history steps.
    /// </summary>
    NERShowResultsTimer results;

    
    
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
    /// The balance is kept in three parts. double_dBalance is the full value as received. dBalance
    /// is its integer part, which every stake lowers and every refund raises. fractdBalance is the
    /// leftover fraction, added back only when the label is formatted.
    /// </summary>
    private double double_dBalance;
    private double dBalance;
	private double fractdBalance;
    /// <summary>
    /// realchips from the last MR or INVALID_BET reply; it becomes the balance when the wheel
    /// stops, unless a refresh balance is pending.
    /// </summary>
    private double arrivedBalance;
    
    public Transform ballPosition;
    /// <summary>
    /// Captured by SetBallPosition after the wheel panel moves; StartWheelRotation puts the ball
    /// back here before each spin.
    /// </summary>
    protected Vector3 baseBallPosition;
    NERBallSpeedManagerTimer ballManager;
    /// <summary>
    /// Incremented by CheckIfWheelHasStop and reset to 0 inside the same call.
    /// </summary>
    protected int numWheelStopMoving;
    private int nInnerWheel;

    public string num = "0";

    private string winAmt = "0";
	
    
    /// <summary>
    /// deltatime is the first tot at which the round's bets are sent. totalTimer is the length of
    /// the betting countdown in seconds. redZone (40) bounds the windows in which refresh replies
    /// are taken and in which a blinking refresh is applied automatically.
    /// </summary>
    private int deltatime = 41;
    public int totalTimer= 50;
    private int redZone = 40;
    private bool individualMaxFlag = false;
    private bool totalMaxFlag = false;

    /// <summary>
    /// bIsnewBet is true while the chips on the table were placed and charged in the current round;
    /// StartWheelRotation sets it false, so the table then holds last round's bets. bIsInitbet is
    /// cleared once a round's bets have been charged, and together with bIsRebet it decides in
    /// FixedUpdate whether the table is sent or cleared.
    /// </summary>
    private bool bIsInitbet = true;
    private bool bIsnewBet = true;
	/// <summary>
	/// Set by SendEmptyBetDetails and cleared by SendBetDetails, recording which kind of MD request
	/// went out last.
	/// </summary>
	private bool emptyflag = true;
    public AudioClip clipSound;
   
   
    public AudioClip SpinSounds;

    /// <summary>
    /// Set by Rebet after it re-charges the retained bets; the send step clears it and sends the
    /// table.
    /// </summary>
    bool bIsRebet;
    public bool bIsSpAmRoulette;

    private double minBetAmount = 2;
   
	private string loadLevelLabel2 = "RouletteNeighboursTimer";
    private string loadLevelLabel1 = "ERouletteTimer";

    GameObject pinkCircle;
    System.Threading.Timer t;
    /// <summary>
    /// Seconds into the current round. timerStart increments it once per real second, TIME replies
    /// can overwrite it, and setRalvoniaLucky36TimerValue wraps it to 0 at wlglucky36timervalue.
    /// </summary>
    int tot;
    bool sendSpin;
    /// <summary>
    /// sendFlag asks the next FixedUpdate to send the table and is cleared by both send methods.
    /// sentStatusFlag keeps that to one send per round until it is reset near the round's end.
    /// </summary>
    bool sendFlag;
    bool sentStatusFlag;
    public Text TimerLabel;

    
    bool finalRotationFlag;
    /// <summary>
    /// When set, the next FixedUpdate clears it and skips the send-window check once.
    /// </summary>
    private bool totInitFlag; 
    /// <summary>
    /// Bets, clears, doubles and rebets are accepted only while true; it turns false ten seconds
    /// before totalTimer.
    /// </summary>
    bool betAcceptFlag;
    /// <summary>
    /// Set at round start when last round's bets are still on the table and were not rebet. It
    /// blocks new chips until Rebet, RemoveBet or a clear turns it off, and it controls which
    /// buttons the history and rules windows hide.
    /// </summary>
    bool bIsRebetNSpinOn;
    /// <summary>
    /// True while either the history or the rules window is open; opening one closes the other
    /// first.
    /// </summary>
    bool isWindowopend;
    /// <summary>
    /// realchips from a refreshChips reply; CheckIfWheelHasStop uses it instead of arrivedBalance
    /// when isRefreshChips is set.
    /// </summary>
    double tempDBalance;
    
    /// <summary>
    /// While true, ShowHistory, ShowRules, ClearAllBet, Rebet and DoubleBet only show "Accept
    /// Refresh Amount". refreshAmt sums refreshAmount values until stopBlinkRefresh adds them to
    /// dBalance. isRefreshTaken marks that the first amount started the blinking, so later ones are
    /// only added.
    /// </summary>
    public bool isRefreshChips;
    public GameObject RefreshButton;
    double refreshAmt;
    bool isRefreshTaken;
   
		
    public GameObject m_gRulesWindow;
    GameObject AlertBox;
    GameObject AlertLabel;
    public Text alert;

    /// <summary>
    /// Running stake per number slot, indexes 0–37 (HistoryContent shows 37 as "00"). A bet
    /// covering n numbers adds amt/n to each slot, and checkMaxBetForStraightBets compares the
    /// result with STRAIGHTMAX.
    /// </summary>
    double[] doublearrbets = new double[38];
    double STRAIGHTMAX = 10000;
    double OUTSTRAIGHTMAX = 50000;
    GameObject[] m_gDisableClick;
    GameObject[] m_gBetRegion;

    GameObject m_gHistory;
    
	public Text  m_lBallPosLabel;
	public Text  m_lPlayLabel;
	public Text  m_lWonLabel;
	public Text  m_lNoLabel;
	public Text  m_lHandIDLabel;
	
	
	
	public string m_sBallPos;
	public string m_sWon;
	public string m_sHandID;
	
	/// <summary>
	/// flag becomes 1 after the first history row, so each later row is preceded by an extra line
	/// break; count is the row number shown in the history.
	/// </summary>
	int flag;
	int count;
    /// <summary>
    /// True after AppendPrevResultHere has added the current result to the previous-results strip;
    /// MR and resultAction clear it so the next result is added once.
    /// </summary>
    bool clr;

     /// <summary>
     /// FixedUpdate runs its round logic only while true; setRalvoniaLucky36TimerValue clears it
     /// for the length of its own body.
     /// </summary>
     private bool waitFlag = true;
    /// <summary>
    /// Round length in seconds: when tot reaches 59 it is reset to 0 and a new round starts.
    /// </summary>
    int wlglucky36timervalue = 59;

    /// <summary>
    /// Bet type codes. They are compared with the type stored in each bet entry and switched on in
    /// getnos to list the numbers a bet covers.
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
    /// <summary>
    /// Filled once by addNeighbourBets; maps a region number to the comma-separated region numbers
    /// that a neighbour bet on it places chips on.
    /// </summary>
    IDictionary<int, string> numberNames = new Dictionary<int, string>();

    public GameObject m_gBalanceBet;
    public Transform ChipbetPos;
    /// <summary>
    /// Remembers that ShowHistory or ShowRules hid visible clear and double buttons, so the
    /// matching Hide method shows them again.
    /// </summary>
    bool isclearenable;
    /// <summary>
    /// Set when an MR reply parses; CheckIfWheelHasStop takes its presence as "the result arrived"
    /// and clears it afterwards.
    /// </summary>
    bool mrflag;
    /// <summary>
    /// True once the round's countdown has finished (tot 50 or 51); cleared when tot wraps to 0,
    /// which restarts the countdown display.
    /// </summary>
    bool totflag;
    /// <summary>
    /// iscorrectionTime makes TIME replies correct tot rather than restart the tick. calsec holds
    /// the tot at which the last GET_TIME was sent. isTimeCalled blocks another request until the
    /// reply arrives.
    /// </summary>
    bool iscorrectionTime;
    bool isTimeCalled;
    int calsec;
    /// <summary>
    /// Parent transform for every chip instance, found by name in Start.
    /// </summary>
    Transform placement;
    /// <summary>
    /// Indexed directly by the numbers parsed from a neighbour list, so element k must be the
    /// region for number k.
    /// </summary>
    [SerializeField]
    private NERAllBetsTimer[] betRegions;
    public Transform pfChipPlaced;
    public GameObject androidIcon;
    public Text appMessage;
    public Button ButtonHistory;
    public Button ButtonRules;
    public bool isWheelRotating;
    public GameObject m_CUICamera;
    public Text hid;
    public Transform ChipObj;
    bool isdisable;
    public GameObject otherScript;
    BingoAtlas bingoAtlas;
    public Text payoutforstraight;
    public Text payoutforsplit;
    public Text payoutforstreet;
    public Text payoutforcorner;
    public Text payoutfordozen;
    public Text payoutforevenodd;
    public Text payoutforsix;
    /// <summary>
    /// Set when the wheel stops and cleared by the next MR; refreshChips replies after the
    /// countdown use it to choose between adding a refresh amount and storing a balance.
    /// </summary>
    bool refreshatend;
    public GameObject m_gUICam;
    Observer observer1;
    bool isleavetable;
    bool isleavetableClick;
    bool isrefreshcame;
    bool isinvalidres;
    bool toolStatus;
    [SerializeField]
    private GameObject tooltip;
    public Canvas parentCanvas;
    /// <summary>
    /// wheelResult, handid and winamount are written by the network handler and read in Update when
    /// wheelResultArrived or resultArrivedFlag is set.
    /// </summary>
    string wheelResult;
    string handid;
    string winamount;
    bool resultArrivedFlag;
    bool wheelResultArrived;
    /// <summary>
    /// Strings shown in the previous-results strip; both append methods drop the oldest once it
    /// holds 15.
    /// </summary>
    LinkedList<string> pr = new LinkedList<string>();
    LinkedList<string> handslist = new LinkedList<string>();
    bool ispastResult = true;
    /// <summary>
    /// Where InstantiateChip puts the next chip; each placement raises y by 0.01, so the chips for
    /// one bet stack.
    /// </summary>
    Vector3 chipPos = Vector3.zero;
    /// <summary>
    /// Static, so a later instance's Start overwrites it; OnGameMoveResponse then ignores events on
    /// any instance whose hash code differs.
    /// </summary>
    private static int HashId = -1;

	 public void HistoryContent()
	{
	    // Appends one row to the five history columns from m_sBallPos, totalBet, m_sWon, count and
	    // m_sHandID. Ball position 37 is written as "00". m_sBallPos must parse as a number, or
	    // Double.Parse throws before anything is appended. The three strings are emptied
	    // afterwards so the same values are not written twice.
	    count += 1;
		if(flag != 0)
		{
			m_lBallPosLabel.text += "\n";
			m_lPlayLabel.text += "\n";
			m_lWonLabel.text += "\n";
			m_lNoLabel.text += "\n";
			m_lHandIDLabel.text += "\n";
		}
		if(Double.Parse(m_sBallPos) == 37)
		{
			m_lBallPosLabel.text += "\n00";
		}
		else
        {
			m_lBallPosLabel.text += "\n" + m_sBallPos;
		}
		m_lPlayLabel.text += "\n" + totalBet;
		m_lWonLabel.text += "\n" + m_sWon;
		m_lNoLabel.text += "\n" + count;
		m_lHandIDLabel.text += "\n" + m_sHandID;
		flag = 1;
		m_sBallPos = "";
		m_sWon = "";
		m_sHandID = "";
	}
	
	
	public void ShowHistory()
	{
        // A pending refresh blocks the window until the player accepts it. Opening closes the
        // rules window first, and camera depth 2 draws the UI camera above the table camera. If a
        // rebet is pending, only the rebet button is hidden; otherwise visible clear and double
        // buttons are hidden and isclearenable records that they must come back.
        if (isRefreshChips) {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (isWindowopend) {
            HideRules();
        }
        isWindowopend = true;
        m_gHistory.SetActive(true);
       
		m_CUICamera.GetComponent<Camera>().depth = 2;

        if (bIsRebetNSpinOn) {
            rebetButton.SetActive(false);
        }
        else {
            if (clearButton.active) {
                clearButton.SetActive(false);
                doubleButton.SetActive(false);
                isclearenable = true;
            }
        }
      
	}
	
	/// <summary>
	/// Undoes ShowHistory: the rebet button returns if a rebet is still pending, otherwise clear
	/// and double return only if ShowHistory or ShowRules hid them, and the UI camera drops back to
	/// depth 1.
	/// </summary>
	public void HideHistory()
	{
        
        m_gHistory.SetActive(false);

        if (bIsRebetNSpinOn) {
            rebetButton.SetActive(true);
        }
        
        else if (isclearenable) {
            clearButton.SetActive(true);
            doubleButton.SetActive(true);
            isclearenable = false;
        }

        isWindowopend = false;

        m_CUICamera.GetComponent<Camera>().depth = 1;
	}

    /// <summary>
    /// Same pattern as ShowHistory for the rules window, with updatePayoutsDetails called before
    /// the window is shown.
    /// </summary>
    public void ShowRules()
	{
        if (isRefreshChips) {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (isWindowopend) {
            HideHistory();
        }
        updatePayoutsDetails();
        isWindowopend = true;
		m_gRulesWindow.SetActive(true);

        m_CUICamera.GetComponent<Camera>().depth = 2;

        if(bIsRebetNSpinOn){
            rebetButton.SetActive(false);
        }
        else
        {
            if (clearButton.active)
            {
                clearButton.SetActive(false);
                doubleButton.SetActive(false);
                isclearenable = true;
            }
        }
    }

    /// <summary>
    /// Mirror of HideHistory for the rules window.
    /// </summary>
    public void HideRules()
	{
		m_gRulesWindow.SetActive(false);

         m_CUICamera.GetComponent<Camera>().depth = 1;
        if(bIsRebetNSpinOn){
		    rebetButton.SetActive(true);
        }
        else if (isclearenable)
        {
            clearButton.SetActive(true);
            doubleButton.SetActive(true);
            isclearenable = false;
        }
        isWindowopend = false;
	}

    /// <summary>
    /// Returns only the integer part; the fraction in fractdBalance is not included.
    /// </summary>
    public double getDBalance()
    {
        return dBalance;
    }

    /// <summary>
    /// Requests full-screen at the current monitor resolution; any exception is swallowed.
    /// </summary>
    void Awake()
    {
        try
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        catch (Exception e) { }

    }

    /// <summary>
    /// Order matters here. The network manager and SFS client must be found before the listener is
    /// added and tot is seeded from getTimeValue. The one-second tick starts before the first
    /// GET_TIME. iscorrectionTime is set before getTime, so the TIME reply corrects tot instead of
    /// starting a second tick.
    /// </summary>
    protected override void Start()
    {
       
        results = (NERShowResultsTimer)FindObjectOfType(typeof(NERShowResultsTimer));
        bingoAtlas = otherScript.GetComponent<BingoAtlas>();

        pinkCircle = GameObject.Find("pink_circle");
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        sfxServer = networkManager.SfxServer;
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        tot = networkManager.getTimeValue;
        Debug.Log("network manager "+networkManager.getTimeValue.ToString());
       
        StartCoroutine("timerStart");

        

		
       iscorrectionTime = true;
        getTime();

        // Find all the disable click and bet region objects.
        m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");
        m_gBetRegion = GameObject.FindGameObjectsWithTag("BetRegion");

            m_gHistory = GameObject.Find("HistoryWindow");
            m_gHistory.SetActive(false);

        allBets = new SFSArray();//maintains all the bets placed
        allBetsInfo = new List<betInfo>();//stores useful information about each bet placed

        ballManager = ballPosition.parent.GetComponent<NERBallSpeedManagerTimer>();

        placement = GameObject.Find("BetRegion").transform;
        
        // Table-wide cap on the sum of all stakes, checked by AddSFSBetObject, CheckForOverrideBet
        // and DoubleBet.
        maxTotalBetLimit = 1000000;
        bIsSpAmRoulette = true;

        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        GetComponent<AudioSource>().clip = clipSound;
      
        playerIDLabel.text = networkManager.userID;

        //generate unique hash id for this game on this client, so that the response to this game will be processed only on this client
        HashId = this.GetHashCode();

        // Reads the balance a frame later; see GetBalance for the integer and fraction split.
        StartCoroutine(GetBalance());

        m_gRulesWindow.SetActive(false);//hide the rules window at first
        Time.timeScale = 1;
        RefreshButton.SetActive(false);

        rebetButton.SetActive(false);

        try
        {
            AlertBox = GameObject.Find("AlertBox");
            AlertLabel = GameObject.Find("AlertMsg");
        }
        catch (Exception e)
        {

        }

        // hideAlertBox needs the AlertBox and AlertMsg objects found just before. addNeighbourBets
        // must run only once per instance, because Dictionary.Add throws on a duplicate key.
        hideAlertBox();
        initmaxbets();
        addNeighbourBets();
        ButtonHistory.interactable = true;
        ButtonRules.interactable = true;
        // Fills the previous-results strip from the network manager's stored results once.
        pastResult();
        
    }
 /// <summary>
 /// Sends GET_TIME with an empty payload to the last joined room; the TIME branch of
 /// OnGameMoveResponse handles the reply.
 /// </summary>
 public void getTime()
    {
        ISFSObject sendData = new SFSObject();
        ExtensionRequest request = new ExtensionRequest("GET_TIME", sendData, sfxServer.LastJoinedRoom);
        sfxServer.Send(request);
    }
    /// <summary>
    /// Picks the wheel panel's x offset from aspect-ratio bands and then records the ball's base
    /// position at the moved panel. For example, 16:9 (about 1.78) falls in the first band and gets
    /// 0.97, while 4:3 (about 1.33) falls through to 0.8.
    /// </summary>
    void SetWheelPosition()
    {
       
        if(Camera.main.aspect >= 1.7)
        {
            wheelPanel.localPosition = new Vector3(0.97f, -3.8f, 1.2f);
            SetBallPosition();
        }
        else if (Camera.main.aspect >= 1.6 &&  Camera.main.aspect < 1.7)
        {
            wheelPanel.localPosition = new Vector3(0.90f, -3.8f, 1.2f);
            SetBallPosition();
        }
        else if (Camera.main.aspect >= 1.5 && Camera.main.aspect < 1.6)
        {
            wheelPanel.localPosition = new Vector3(0.86f, -3.8f, 1.2f);
            SetBallPosition();
        }
        else
        {
            wheelPanel.localPosition = new Vector3(0.8f, -3.8f, 1.2f);
            SetBallPosition();
        }
    }

    void SetBallPosition()
    {
        baseBallPosition = ballPosition.position;
    }

	/// <summary>
	/// Opens a fixed download address in the system browser.
	/// </summary>
	public void downloadApp(){
        Application.OpenURL("http://downloads.example/unity/sfs/download/casino.apk");
	}
    /// <summary>
    /// Zeroes every per-number stake slot; used at start and by every clear.
    /// </summary>
    void initmaxbets()
    {
        for (int x = 0; x < doublearrbets.Length; x++)
        {
            doublearrbets[x] = 0;
        }
    }
    void hideAlertBox()
    {
        alert.text = "";
        AlertBox.SetActive(false);
        AlertLabel.GetComponent<Text>().text = "";
    }
    /// <summary>
    /// Type 1 hides the box after 2 seconds. Type 2 hides it after 3 seconds and reloads the login
    /// screen. Type 10 hides it after 3 seconds and leaves the table through LevelSelect. Any other
    /// type leaves the box showing.
    /// </summary>
    void showAlertBox(string msg, int type)
    {
        alert.text = "Alert !";
        AlertBox.SetActive(true);
        AlertLabel.GetComponent<Text>().text = msg;
        if (type == 1)
        {
            StartCoroutine(HideAlert());
        }else if(type == 2)
        {
            StartCoroutine(HideAlertNetwork());
        }else if(type == 10)
        {
            StartCoroutine(HideAlertInvalid());
        }
    }

    /// <summary>
    /// Runs for type 10 alerts: after 3 seconds the box closes and LevelSelect leaves the room.
    /// </summary>
    IEnumerator HideAlertInvalid()
    {
        yield return new WaitForSeconds(3.0f);
        hideAlertBox();
        LevelSelect();
    }

    IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(2.0f);
        hideAlertBox();
    }

    /// <summary>
    /// Runs for type 2 alerts: after 3 seconds the box closes and the network manager reloads the
    /// login screen.
    /// </summary>
    IEnumerator HideAlertNetwork()
    {
        yield return new WaitForSeconds(3.0f);
        hideAlertBox();
        networkManager.reLoadLoginScreen();
    }

    /// <summary>
    /// Re-enables Button components under every object tagged Disable and reactivates every bet
    /// region; both lists are gathered once in Start, so objects tagged later are not affected.
    /// </summary>
    public void EnableClick()
    {
        foreach (GameObject loopObject in m_gDisableClick)
        {
            Component[] components = loopObject.GetComponentsInChildren(typeof(Button));
            foreach (Button buttonComponent in components)
            {
                buttonComponent.enabled = true;
            }
        }
        foreach (GameObject loopObject in m_gBetRegion)
        {
            loopObject.SetActive(true);
        }
    }

    /// <summary>
    /// Opposite of EnableClick over the same two lists gathered in Start.
    /// </summary>
    public void DisableClick()
    {
        foreach (GameObject loopObject in m_gDisableClick)
        {
            Component[] components = loopObject.GetComponentsInChildren(typeof(Button));
            foreach (Button buttonComponent in components)
            {
                buttonComponent.enabled = false;
            }
        }
        foreach(GameObject loopObject in m_gBetRegion)
        {
            loopObject.SetActive(false);
        }
    }

    /// <summary>
    /// Waits 0.01 s, then splits the network manager's DRealChips into integer and fraction. For
    /// example, 1234.75 gives dBalance 1234 and fractdBalance 0.75, shown as "1234.75"; the "00.00"
    /// format pads small values, so 5.5 shows as "05.50".
    /// </summary>
    private IEnumerator GetBalance()
    {
        float time = 0;
        yield return new WaitForSeconds(0.01f);
        time += Time.deltaTime;
        double_dBalance = networkManager.DRealChips;
        dBalance = (int)double_dBalance;
		fractdBalance = double_dBalance - dBalance;
		balanceLabel.text = String.Format("{0:00.00}",(dBalance+fractdBalance)) + "";
    }

    public bool BetAcceptFlag
    {
        get { return betAcceptFlag; }
    }

    /// <summary>
    /// Last aspect ratio applied; it starts at 0, so the first Update always positions the wheel.
    /// </summary>
    private float aspect;
    // Update is called once per frame
    void Update()
    {
        // The C and D keys act like the clear and double buttons, but only while those buttons are
        // active.
        if (Input.GetKeyDown(KeyCode.C))
        {
            if (clearButton.active)
            {
                ClearAllBet();
            }
        }
        if(aspect != Camera.main.aspect)
        {
            aspect = Camera.main.aspect;
            SetWheelPosition();
        }

        

        if (Input.GetKeyDown(KeyCode.D))
        {
			if (doubleButton.active)
			{
				DoubleBet();
			}
        }

       
        // Network replies are applied here, one per flag, each flag cleared before its action
        // runs, so a reply is handled on the frame after it arrives.
        if (wheelResultArrived)
        {
            wheelResultArrived = false;
            wheelResults(wheelResult);

        }
        if (resultArrivedFlag)
        {
            resultArrivedFlag = false;
            resultAction(winamount, handid);
        }
        if (isleavetable)
        {
            isleavetable = false;
            loadLobby();
        }
        if (isrefreshcame)
        {
            isrefreshcame = false;
            strtBlinkRefresh();
        }
        if (isinvalidres) {
            isinvalidres = false;
            quitApplicationHere();
        }
        // While a tooltip is shown it follows the mouse, converted from screen space into the
        // parent canvas's world space.
        if (toolStatus)
        {
            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, 
                                 Input.mousePosition, parentCanvas.worldCamera, out localPoint);

            Vector3 globalPointOfLocalCanvasPoint = parentCanvas.transform.TransformPoint(localPoint);

            tooltip.transform.position = globalPointOfLocalCanvasPoint;
        }
    }
    /// <summary>
    /// Sets the network manager's timeValue so that the stopwatch's elapsed seconds plus
    /// getTimeValue equal v; correction is zeroed again afterwards.
    /// </summary>
    void setCorrection(int v) {
        correction = v - ((int)(NetworkManager.st.ElapsedMilliseconds / 1000) + networkManager.getTimeValue);
        networkManager.timeValue += correction;
        correction = 0;
    }

    /// <summary>
    /// Wraps the round: any v at or above wlglucky36timervalue (59) resets tot to 0 and clears
    /// totflag, which restarts the countdown. waitFlag is held false while this runs.
    /// </summary>
    public void setRalvoniaLucky36TimerValue(int v)
    {
        waitFlag = false;
        if (v >= wlglucky36timervalue)
        {
            tot = 0;
            totflag = false;
        }
        else if (tot < 0 && v == 0)
        {
            tot = 0;
            totflag = false;
        }

        waitFlag = true;
    }

    int correction = 0;

    /// <summary>
    /// Uses real-time waits, so Time.timeScale does not change how fast tot advances; the loop runs
    /// until the coroutine is stopped.
    /// </summary>
    IEnumerator timerStart()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(1);
            tot++;
        }
    }

    void FixedUpdate()
    {
        // Round phases by tot: 0–19 green betting, 20–39 yellow, 40 onward red with bets closed,
        // 41–50 bets sent once, 50–51 countdown finished, 57 onward rebet affordability checked,
        // and 59 wraps to 0.
        if (waitFlag)
        {
            setRalvoniaLucky36TimerValue(tot);
            checkNetWork();
            if (baseWheel.getFinalRotationFlag()) {
                
                baseWheel.setFinalRotationFlag(false);
            }

            if (totInitFlag) {
                totInitFlag = false;
            }
            else {
                // The send window is tot 41 to 50; sentStatusFlag keeps it to one send until it is
                // reset near the end of the round.
                if (tot >= deltatime && tot <= totalTimer &&  !sentStatusFlag)
                {
                    sendFlag = true;
                    sentStatusFlag = true;
                    bIsWheelRotating = false;
                }
                
                if (tot >= wlglucky36timervalue) {
                    try {
                        totInitFlag = true;
                    }
                    catch (Exception e) { }
                }
            }

            // At round start, bets still on the table from the last spin put the table into
            // rebet-pending mode and prompt the player to rebet; otherwise a balance of at least 2
            // prompts a new bet.
            if (tot == 0) {
                
                if (totalBet > 0 && !bIsnewBet)
                {
                    rebetButton.SetActive(true);
                    bIsRebetNSpinOn = true;
                }

                if (totalBet > 0 && rebetButton.active)
                {
                    ShowTweenLabel("Please click on Rebet button");
                }
                else if (dBalance >= 2)
                {
                    ShowTweenLabel("Please Place The Bet");
                }
            }

            if (!totflag)
            {
                if (tot >= 0 && tot <= (totalTimer + 1))
                {
                    if (totalBet > 0 && !bIsnewBet)
                    {
                        rebetButton.SetActive(true);
                        bIsRebetNSpinOn = true;
                    }

                    // totalTimer - tot is the time left. For example, at tot 25 there are 25
                    // seconds left, which lies in (10, 30], so the circle is yellow; at tot 42
                    // there are 8 seconds left, so it turns red.
                    if (((totalTimer - tot) <= 30) && ((totalTimer - tot) > 10))
                    {

                        if (!ButtonRules.interactable) {
                            ButtonHistory.interactable = true;
                            ButtonRules.interactable = true;
                        }
                        betAcceptFlag = true;
						pinkCircle.GetComponent<Image>().color = Color.yellow;
                    }
                    else if ((totalTimer - tot) <= 10)
                    {
                        // Runs the result-label and result-display clearing once per round, when
                        // betting first closes.
                        if (betAcceptFlag) {
                            AppendPrevResult();
                            results.ClearBet();

                        }
                        betAcceptFlag = false;
						pinkCircle.GetComponent<Image>().color = Color.red;

                        ButtonHistory.interactable = false;
                        ButtonRules.interactable = false;

                        // Closes whichever window is open so the table is visible when the wheel
                        // spins.
                        if (isWindowopend) {
                            HideHistory();
                            HideRules();
                        }

                    }
                    else
                    {
                        if (!ButtonRules.interactable)
                        {
                            ButtonHistory.interactable = true;
                            ButtonRules.interactable = true;
                        }

                        betAcceptFlag = true;
						pinkCircle.GetComponent<Image>().color = Color.green;
                    }
                    // The circle empties as time passes: tot 10 of 50 gives a fill of 0.8.
                    pinkCircle.GetComponent<Image>().fillAmount = 1.0f - (tot / ((float)totalTimer));
                    // Either second is accepted in case a tick or time correction skips tot 50.
                    if (tot == totalTimer || tot == (totalTimer + 1))
                    {
                        totflag = true;
                        betAcceptFlag = false;
                    }

                    TimerLabel.text = "Time Left: " + (totalTimer - tot).ToString();
                }
            }
            else
            {
				if(tot == 55 || tot == 56 || tot == 57){
					totflag = true;
					betAcceptFlag = false;
					TimerLabel.text = " ";
				}
                if (tot > totalTimer && tot <= wlglucky36timervalue)
                {
                    betAcceptFlag = false;
					pinkCircle.GetComponent<Image>().color = Color.clear;
					TimerLabel.text = " ";
                    pinkCircle.GetComponent<Image>().fillAmount = 0;
                }
                // From tot 57 the send flag is re-armed for the next round, and checkNclearReBet
                // clears the table if the balance can no longer cover last round's stake.
                if (tot >= wlglucky36timervalue - 2)
				{
                    sentStatusFlag = false;
                    checkNclearReBet();
					pinkCircle.GetComponent<Image>().fillAmount = 0;
                }
            }


            if (sendSpin)
            {
                try
                {
                    sendSpin = false;
                   
                }
                catch (Exception e)
                {
                    
                }
            }

            if (sendFlag)
            {
                try
                {
                    // A rebet, bets charged this round or a fresh round sends the table. A round
                    // with none clears the table and sends an empty bet list, so the server always
                    // gets one MD request per round.
                    if (bIsRebet || bIsInitbet || bIsnewBet)
                    {
                        if (bIsRebet){
                            bIsRebet = false;
                        }
                        else if (totalBet > 0)
                        {
                            bIsInitbet = false;                          
                        }

                        if (totalBet > 0)
                        {
                            Debug.Log("bet sent with amount: " + totalBet.ToString() + "and time :" + tot.ToString());
                            SendBetDetails(); 
                        }
                        else
                        {
                            SendEmptyBetDetails();
                        }
                    }
                    else
                    {
                        ClearAllBetOnTable();
                        SendEmptyBetDetails();
                    }
                }
                catch (Exception e) { }
            }

            // Asks the server for the time at tot 30 and 49. calsec stops a second request in the
            // same second, and isTimeCalled blocks further requests until the TIME reply clears
            // it.
            if ((tot == 30 || tot == 49) && !isTimeCalled)
            {
                if (calsec != tot)
                {
                    calsec = tot;
                    isTimeCalled = true;
                    
                    getTime();
                }
            }
        }
    }

    void checkNetWork()
    {
        if (!sfxServer.IsConnected)
        {
        }
    }

    void checkNetWork1()
    {
       
    }


    /// <summary>
    /// Every failing check shows its own message, and a later failing check overwrites an earlier
    /// one. The minimum test adds the new chip to what is already on the position: with minBet 10,
    /// a first chip of 5 is refused, but a second 5 is accepted. The maximum test looks only at
    /// what is already there, so a chip that would pass the limit is handled later in
    /// AddSFSBetObject and CheckForOverrideBet.
    /// </summary>
    bool checkValidness(int bettype, string betpos, int minBet, int maxBet, double betAmt)
    {
        bool valid = true;

        if (totalBet >= maxTotalBetLimit)
        {
            ShowTweenLabel("Max Bet Limit Reached!");
            valid = false;
        }

        if (dBalance <= 0 || betAmt > dBalance)
        {
            ShowTweenLabel("Insufficient Balance To Place Bet");
            valid = false;
        }

        if (getBetAmtOnPos(bettype, betpos) + betAmt < minBet)
        {
            if (dBalance < minBet)
            {
                ShowTweenLabel("Insufficient Balance To Place Bet");
            }
            else
            {
                ShowTweenLabel("Minimum Bet Amount is :" + minBet.ToString());
            }
            valid = false;
        }
        if ((getBetAmtOnPos((int)bettype, betpos)) >= (double)maxBet)
        {
            ShowTweenLabel("Maximum Bet Amount is :" + maxBet.ToString());
            valid = false;
        }

        return valid;
    }

    /// <summary>
    /// Sums the amounts of every entry matching both position name and type; returns 0 when the
    /// position has no bet.
    /// </summary>
    private double getBetAmtOnPos(int bettype, string betPos)
    {
        double sumbetamt = 0;
        SFSObject temp = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            temp = (SFSObject)allBets.GetSFSObject(i);
            if ((betPos == temp.GetUtfString(betPosition)) && (bettype == temp.GetInt(betType)))
            {
                sumbetamt += temp.GetDouble(betAmount);
            }
        }
        return sumbetamt;
    }

    /// <summary>
    /// If the balance is below last round's stake, the table is cleared without a refund, because
    /// bIsnewBet is false after a spin, and false is returned.
    /// </summary>
    bool checkNclearReBet()
    {
       
        bool reBetValid = false;
        if (dBalance < prevBetTotal)
        {
            Debug.Log("nclear rebet called due to no sufficent balance ");
            ShowTweenLabel("Insufficient Balance to Rebet");
            ClearAllBetOnTable();
            AppendPrevResult();
        }
        else
        {
            reBetValid = true;
        }
        return reBetValid;
    }

    /// <summary>
    /// Keys 0 to 36 each list five region numbers, the key among them; keys 37, 38 and 39 list 12,
    /// 8 and 17 numbers.
    /// </summary>
    private void addNeighbourBets()
    {
        numberNames.Add(0, "0,3,15,26,32");
        numberNames.Add(1, "1,14,16,20,33");
        numberNames.Add(2, "2,4,17,21,25");
        numberNames.Add(3, "0,3,12,26,35");
        numberNames.Add(4, "2,4,15,19,21");
        numberNames.Add(5, "5,10,16,23,24");
        numberNames.Add(6, "6,13,17,27,34");
        numberNames.Add(7, "7,12,18,28,29");
        numberNames.Add(8, "8,10,11,23,30");
        numberNames.Add(9, "9,14,18,22,31");
        numberNames.Add(10, "5,8,10,23,24");
        numberNames.Add(11, "8,11,13,30,36");
        numberNames.Add(12, "3,7,12,28,35");
        numberNames.Add(13, "6,11,13,27,36");
        numberNames.Add(14, "1,9,14,20,31");
        numberNames.Add(15, "0,4,15,19,32");
        numberNames.Add(16, "1,5,16,24,33");
        numberNames.Add(17, "2,6,17,25,34");
        numberNames.Add(18, "7,9,18,22,29");
        numberNames.Add(19, "4,15,19,21,32");
        numberNames.Add(20, "1,14,20,31,33");
        numberNames.Add(21, "2,4,19,21,25");
        numberNames.Add(22, "9,18,22,29,31");
        numberNames.Add(23, "5,8,10,23,30");
        numberNames.Add(24, "5,10,16,24,33");
        numberNames.Add(25, "2,17,21,25,34");
        numberNames.Add(26, "0,3,26,32,35");
        numberNames.Add(27, "6,13,27,34,36");
        numberNames.Add(28, "7,12,28,29,35");
        numberNames.Add(29, "7,18,22,28,29");
        numberNames.Add(30, "8,11,23,30,36");
        numberNames.Add(31, "9,14,20,22,31");
        numberNames.Add(32, "0,15,19,26,32");
        numberNames.Add(33, "1,16,20,24,33");
        numberNames.Add(34, "6,17,25,27,34");
        numberNames.Add(35, "3,12,26,28,35");
        numberNames.Add(36, "11,13,27,30,36");

        numberNames.Add(37, "5,10,8,11,13,16,23,24,27,30,33,36");
        numberNames.Add(38, "1,6,9,14,17,20,31,34");
        numberNames.Add(39, "0,2,3,4,7,12,15,18,19,21,22,25,26,28,29,32,35");
    }
 //neighbour bets
    public override void AddSFSBetObject(NERAllBetsTimer betRegion)
	{
        // Places one full chip of betAmt on every region in the neighbour list, so a five-number
        // list with a 10 chip stakes 50 in total, each part checked and merged like a single bet.
        string[] neigboursBets = NeighbourbetsList(betRegion);
        foreach(string nBets in neigboursBets)
        {
            int position = int.Parse(nBets);
            AddSFSBetObject((int)betRegions[position].betType, betRegions[position].name, betRegions[position].transform.position, betRegions[position].minBetLimit, betRegions[position].maxBetLimit, neigboursBets.Length);
        }      
	}

    /// <summary>
    /// Sums what is already staked on every region in the neighbour list, which is what the tooltip
    /// shows for neighbour regions.
    /// </summary>
    public double getNeighbourBetsAmt(NERAllBetsTimer betRegion)
    {
        string[] neigboursBets = NeighbourbetsList(betRegion);
        double neighbourBetsSum = 0;
        foreach (string nBets in neigboursBets)
        {
            int position = int.Parse(nBets);
            neighbourBetsSum += getBetAmtOnPos((int)betRegions[position].betType, betRegions[position].name);
        }
        return neighbourBetsSum;
    }

    /// <summary>
    /// The region's name must parse as an integer key of numberNames.
    /// </summary>
    private string[] NeighbourbetsList(NERAllBetsTimer betRegion)
    {
        int regionPos = int.Parse(betRegion.name);
        return getNumbersList(regionPos).Split(new char[] { ',' });
    }


    /// <summary>
    /// Returns an empty string when the key is absent; splitting that gives one empty element, on
    /// which the callers' int.Parse throws.
    /// </summary>
    private string getNumbersList(int keyPos)
    {
        string returnvalue = "";
        foreach (KeyValuePair<int, string> item in numberNames)
        {
            if (item.Key == keyPos)
            {
                returnvalue = item.Value;
                break;
            }
        }
        return returnvalue;
    }


    /// <summary>
    /// The collider overload is accepted but places nothing.
    /// </summary>
    public override void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
    {
        return;
    }

    /// <summary>
    /// Gets a chip onto one position in order: refuse in rebet-pending mode, refuse if any covered
    /// number would pass STRAIGHTMAX, clear a running result animation, then run checkValidness.
    /// After that, last round's bets are carried over if they are still on the table, the amount is
    /// clamped, and the chip is merged into an existing bet or added as a new one.
    /// </summary>
    public void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, int _minBet, int _maxBet, int nsize)
    {
        if (bIsRebetNSpinOn)
        {
            Debug.Log("rebet called from add sfs bisrebetnspinon: " + bIsRebetNSpinOn.ToString());
            if (rebetButton.active)
            {
                ShowTweenLabel("Please click on Rebet button");
            }
            else
            {
                ShowTweenLabel("Please Click on Rebet button");
            }
            return;
        }

        // getnos must return numbers for this type and position; a null result makes the check
        // throw.
        if (checkMaxBetForStraightBets(getnos(_betType,int.Parse(_betPos)),betAmt)) {
            ShowTweenLabel("Straight play should be less than "+STRAIGHTMAX);
            return;
        }

        if (results.isAnim)
        {
            results.ClearBet();
            AppendPrevResult();
        }
        winLabel.text = "";
        if (checkValidness(_betType, _betPos, _minBet, _maxBet, betAmt))
        {
                // reset prevBet amount to 0 if it is a new bet.
                if (!bIsnewBet)
                {
                    // Carrying over charges last round's stake again. For example, with 30 on the
                    // table and a balance of 100, dBalance drops to 70 before the new chip is
                    // taken.
                    if (checkNclearReBet())
                    {
                        totalBet = prevBetTotal;
                        prevBetTotal = 0;
                        dBalance = dBalance - totalBet;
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
                // A chip above the position's maximum is cut down to that maximum.
                if (amt > _maxBet)
                {
                    amt = _maxBet;
                    ShowTweenLabel("Max Bet Limit Reached!");
                }

                // checkValidness ran before the carry-over charge, so the balance can now be below
                // the chip. If the position's stake plus the remaining balance exceeds the
                // minimum, the whole balance is staked: a balance of 7 with a 10 chip bets 7.
                if (amt > dBalance)
                {
                    if ( (getBetAmtOnPos(_betType, _betPos)+dBalance) > _minBet)
                    {
                        amt = dBalance;

                    }
                    else
                    {
                        ShowTweenLabel("Insufficient balance to play");
                        return;
                    }
                }

                // Returns true when the position already holds a bet; that path merges the chip or
                // refuses it, so only a first bet on a position continues here.
                if (!CheckForOverrideBet(_betPos, _betType, amt, _maxBet,_betPosition))
                {
                    if (totalBet + amt > maxTotalBetLimit)
                    {
                        ShowTweenLabel("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
                        return;
                    }

                    totalBet += amt;
                    if (totalBet > maxTotalBetLimit)
                    {
                        amt = maxTotalBetLimit - (totalBet - amt);
                        totalBet = maxTotalBetLimit;
                        bIsTableMaxBetLimit = true;
                        ShowTweenLabel("Max Bet Limit Reached!");
                    }

                    GetComponent<AudioSource>().clip = clipSound;
                    GetComponent<AudioSource>().Play();
                    totalBetLabel.text = "" + totalBet;
                    // The new chip is taken from the balance and spread over the covered numbers
                    // in doublearrbets.
                    dBalance = dBalance - amt;

                    int[] updateSons = getnos(_betType, int.Parse(_betPos));
                    updateBetamounts(updateSons, amt);
                    balanceLabel.text = String.Format("{0:00.00}", (dBalance + fractdBalance)) + "";

                    Transform t = Instantiate(pfChipPlaced) as Transform;
                    // The sprite is looked up by the text of the largest chip value that fits in
                    // the amount, so a clamped amount shows that chip.
                    t.GetComponent<Image>().sprite = SpriteChips.First(x => x.name.Equals(FindChips(amt)[0].ToString()));

                    t.SetParent(placement, false);
                    t.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    t.position = _betPosition;
                    t.localEulerAngles = new Vector3(0, 0, 0);
                    // allBetsInfo and allBets are appended together, so index i in one always
                    // describes the same bet as index i in the other; RemoveBet,
                    // CheckForOverrideBet and DoubleBet rely on this.
                    allBetsInfo.Add(new betInfo(t, null, _maxBet));

                    SFSObject bet = new SFSObject();
                    bet.PutInt(betType, _betType);
                    bet.PutUtfString(betPosition, _betPos);
                    bet.PutDouble(betAmount, amt);
                    bet.PutInt(maxbetlimit, _maxBet);
                    allBets.AddSFSObject(bet);

                    // The first chip of a round shows clear and double and hides rebet.
                    if (!clearButton.active)
                    {
                        clearButton.SetActive(true);
                        doubleButton.SetActive(true);
                        rebetButton.SetActive(false);
                    }
                }
            
        }
    }

    /// <summary>
    /// Splits the chip evenly over the covered numbers and reports true if any slot would go over
    /// STRAIGHTMAX. For example, a 100 chip on a two-number split adds 50 to each, so a slot
    /// already at 9960 would reach 10010 and the chip is refused. Both sides are rounded with
    /// Utils.getCustomRoundedNumber to 2 places before the comparison.
    /// </summary>
    private bool checkMaxBetForStraightBets(int[] betson,double betamt) {
        bool maxreach = false;
        double len =(double) betson.Length;
        double partAmt = betamt / len;
        for (int i = 0; i < betson.Length && !maxreach; i++) {
            if ((Utils.getCustomRoundedNumber(doublearrbets[betson[i]],2) + Utils.getCustomRoundedNumber(partAmt,2)) - STRAIGHTMAX > 0) {
                maxreach = true;
            }
        }
        return maxreach;
    }

    /// <summary>
    /// Adds amt/n to each of the n covered slots; a 30 street bet adds 10 to three numbers.
    /// </summary>
    private void updateBetamounts(int[] betson, double amt) {
        double partAmt =  amt / betson.Length;
        for (int i = 0; i < betson.Length; i++) {
            doublearrbets[betson[i]] = doublearrbets[betson[i]] + partAmt;
        }
    }

    /// <summary>
    /// Looks for an existing bet with the same position and type. None found returns false, leaving
    /// the caller to add a new bet. If one is found, the chip is refused when that bet is at its
    /// maximum, the table limit is flagged, or the combined amount passes either limit. Otherwise
    /// the chip is added: 10 already there plus a 5 chip gives 15, totalBet and the balance change
    /// by 5, and the stack is rebuilt as chips 10 and 5. Either way true is returned.
    /// </summary>
    private bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet,Vector3 _betPosition)
    {
        double HoldAmount = 0;
        
		individualMaxFlag = false;
		totalMaxFlag = false;
        double Totalamt = totalBet;
        double limitamt = 0;
		SFSObject bet = new SFSObject();
		for (int i = 0; i < allBets.Size(); i++)
		{
            limitamt = 0;
            bet = (SFSObject)allBets.GetSFSObject(i);
			if((_betPos == bet.GetUtfString(betPosition)) && (_betType == bet.GetInt(betType)))
			{
                if (bet.GetDouble(betAmount) == _maxBet || bIsTableMaxBetLimit == true)
				{
					ShowTweenLabel("Max Bet Limit Reached!");
					return true;
				}
				
                // TempAmt keeps the new chip alone while amt becomes the position's combined
                // stake; limitamt keeps the old stake.
                double TempAmt = amt;
                limitamt = bet.GetDouble(betAmount);
                amt += bet.GetDouble(betAmount);
                
                

				if ((TempAmt + Totalamt > maxTotalBetLimit)) 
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

                
                // Totalamt becomes the table total including this chip.
                Totalamt += TempAmt;

                
				if(Totalamt > maxTotalBetLimit)
				{
                    if (!individualMaxFlag) {
                        HoldAmount = _maxBet - totalBet;
                        amt = HoldAmount+limitamt;
                    }
                    ShowTweenLabel("amt" + amt.ToString() + "TempAmt" + TempAmt.ToString() + "totalBet" + totalBet.ToString() + "holdAmount" + limitamt.ToString());
					totalBet = maxTotalBetLimit;
					bIsTableMaxBetLimit = true;
					totalMaxFlag = true;
				}
				else 
				{
					totalBet = Totalamt;
				}

               
					if(individualMaxFlag)
					{
						dBalance = dBalance - TempAmt;
                        int[] updateSons = getnos(_betType, int.Parse(_betPos));
                        updateBetamounts(updateSons, TempAmt);
					}
					else if(totalMaxFlag)
					{
                        dBalance = dBalance - HoldAmount;
                        int[] updateSons = getnos(_betType, int.Parse(_betPos));
                        updateBetamounts(updateSons, HoldAmount);
					}
					else 
					{
						dBalance = dBalance - TempAmt;
                        int[] updateSons = getnos(_betType, int.Parse(_betPos));
                        updateBetamounts(updateSons, TempAmt);
					}
				
				balanceLabel.text = String.Format("{0:00.00}", (dBalance + fractdBalance)) + "";
                totalBetLabel.text = "" + totalBet;
                

                // Replace the previously placed chips
                removePlacedChips(allBetsInfo, i);
                // The stack is rebuilt from the combined amount at the clicked position, replacing
                // the entry at the same index i so both lists stay aligned.
                chipPos = _betPosition;
                List<double> chips = FindChips(amt);
                List<Transform> t ;
                t = new List<Transform>();
                foreach (double x in chips)
                {
                    t.Add(InstantiateChip(x, pfChipPlaced));
                }
                allBetsInfo[i] = new betInfo(t, null, _maxBet);

                
                
                // The stored amount is overwritten with the combined stake, which is what
                // SendBetDetails later sends.
                bet.PutDouble(betAmount, amt);
                GetComponent<AudioSource>().clip = clipSound;
                GetComponent<AudioSource>().Play();
                
                return true;
            }

		}
		return false;
    }

    /// <summary>
    /// Looks up the chip sprite whose name equals the value's text, for example "50"; First throws
    /// if no sprite has that name. Each call advances chipPos by 0.01 in y so successive chips
    /// stack.
    /// </summary>
    private Transform InstantiateChip(double betamt,Transform pfChip) {

        Transform t = Instantiate(pfChip) as Transform;
        t.GetComponent<Image>().sprite = SpriteChips.First(x => x.name.Equals(betamt.ToString()));
         
        t.SetParent(placement, false);
        t.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        t.position = chipPos;
        chipPos.Set(chipPos.x, chipPos.y+0.01f, chipPos.z);
        t.localEulerAngles = new Vector3(0, 0, 0);
        return t;
    }

    /// <summary>
    /// Destroys the chip objects recorded at index i but leaves the list entry in place for the
    /// caller to replace; errors are logged and swallowed.
    /// </summary>
    private void removePlacedChips(List<betInfo> allBetsInfo, int i) {
        try
        {
            int n = 0;
            foreach (Transform chip in allBetsInfo[i].chipsPlaced)
            {
                n++;
                Destroy(chip.gameObject);
            }
        }
        catch(Exception e){
            Debug.Log("while removing error");
        }
    }

    /// <summary>
    /// Greedy breakdown into chip values, largest first. Incrementing i before the loop's decrement
    /// retries the same value, so 57 gives 50, 5 and 2. A remainder below 2 adds one more 2 chip: 3
    /// gives 2 and 2, and 0 gives a single 2. The list is never empty, which the callers rely on
    /// when they take its first element.
    /// </summary>
    private List<double> FindChips(double betamt)
    {
        double[] arrtypes = { 2, 5, 10, 50, 100, 500, 1000 ,3000};
        List<double> chipsArr = new List<double>();
        for (int i = arrtypes.Length - 1; i >= 0; --i) {
            if (betamt >= arrtypes[i])
            {
                
                chipsArr.Add(arrtypes[i]);
                betamt -= arrtypes[i];
                if (betamt == 0)
                {
                    break;
                }
                else
                {
                    ++i;
                }
            }
            else if (i == 0)
            {
                chipsArr.Add(arrtypes[i]);
                break;
            }
        }
        return chipsArr;
    }

    /// <summary>
    /// Bet type 10 shows the sum over the region's neighbour list; other types show the stake on
    /// that one position. Nothing is shown for a stake of 1 or less.
    /// </summary>
    public void showToolTip(int _betType, string _betPos, Vector3 position,NERAllBetsTimer betRegion) {
        if (_betType != 10)
        {
            double currentBetAmt = getBetAmtOnPos(_betType, _betPos);
            if (currentBetAmt > 1)
            {
                tooltip.SetActive(true);
                tooltip.transform.position = position;
                tooltip.GetComponentInChildren<Text>().text = ("" + currentBetAmt);
                toolStatus = true;
            }
        }
        else {
            double currentBetAmt = getNeighbourBetsAmt(betRegion);
            if (currentBetAmt > 1)
            {
                tooltip.SetActive(true);
                tooltip.transform.position = position;
                tooltip.GetComponentInChildren<Text>().text = ("" + currentBetAmt);
                toolStatus = true;
            }
        }
    }

    /// <summary>
    /// Only acts when a tooltip is showing, so it can be called freely.
    /// </summary>
    public void hideToolTip() {
        if (toolStatus)
        {
            tooltip.SetActive(false);
            tooltip.GetComponentInChildren<Text>(true).text = "";
            toolStatus = false;

        }
    }

    /// <summary>
    /// Handles a PMR result on the main thread. It enables the close-up camera, starts the spin,
    /// asks for the time again and empties the circle, then sets the wheel and ball destination. A
    /// result that does not parse is caught, so the spin still runs without a destination.
    /// </summary>
    void wheelResults(string result)
    {
        GetComponent<NERCloseCamTimer>().camPosition.GetComponent<Camera>().enabled = true;
        StartWheelRotation();
        getTime();
		pinkCircle.GetComponent<Image>().fillAmount = 0;
        sendSpin = true;

        try
        {
            DestFinalWheelPosition(result, "", "");
        }
        catch (Exception e)
        {
           
            checkNetWork1();
        }
        result = "";
        wheelResult = "";
    }

    /// <summary>
    /// Stores the win for CheckIfWheelHasStop. A hand id of "0" is stored as "-----", which later
    /// keeps that round out of the history. clr is cleared so the next result is appended.
    /// </summary>
    void resultAction(string winamount, string handid)
    {
        winAmt = winamount;
        Debug.Log("result action handid is " + handid);
        try {
            string tempHid = handid.ToString();
            if (!tempHid.Equals("0".Trim()))
            {
                m_sHandID = tempHid;
            }
            else
            {
                m_sHandID = "-----";
            }
        }
        catch (Exception e) { }
        clr = false;


    }

    /// <summary>
    /// Events are handled only when the loaded scene is one of the two table scenes and this
    /// instance's hash equals HashId; anything else leaves the event untouched. PMR and MR only
    /// store values and raise flags for Update, while TIME, INVALID_BET and refreshChips act here
    /// directly.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        if(Application.loadedLevelName == loadLevelLabel1 || Application.loadedLevelName == loadLevelLabel2)
        if (this.GetHashCode() != HashId)
        {
        }
        else
        {


            string cmd = (string)evt.Params["cmd"];
            ISFSObject dt = (SFSObject)evt.Params["params"];

            if (cmd == "PMR")
            {
                    try
                    {
                        // A missing or unreadable result sets isinvalidres, which makes Update
                        // show the network alert that leads back to the login screen.
                        wheelResult = dt.GetUtfString("result");
                        wheelResultArrived = true;
                    }
                    catch (Exception e)
                    {
                        
                        checkNetWork1();
                        isinvalidres = true;
                    }
            }
            else if (cmd == "MR")
            {
                    try
                    {
                        // winamount and handid are strings and realchips is parsed as a double;
                        // any failure here sets isinvalidres instead of resultArrivedFlag.
                        winamount = dt.GetUtfString("winamount");
                        handid = dt.GetUtfString("handid").Trim();
                        arrivedBalance = Double.Parse(dt.GetUtfString("realchips"));
                        resultArrivedFlag = true;
                    refreshatend = false;
                        mrflag = true;
                    }
                    catch (Exception e)
                    {
                        
                        checkNetWork1();
                        isinvalidres = true;
                    }
                    // Both comment forms mean the bets were not accepted this round and raise a
                    // type 10 alert, which leaves the table after 3 seconds.
                    string comment = dt.GetUtfString("comment");
                    if (comment.Equals("Request Arrived At Invalid Time", StringComparison.OrdinalIgnoreCase)) {
                        showAlertBox("Play request did not reach the server in time,Play amount not deducted",10);
                    }
                    if (comment.Trim().Equals("-1")) {
                        showAlertBox("Play request did not reach the server in time,Play amount not deducted",10);
                    }
                clr = false;
            }
            else if (cmd == "TIME")
            {
                // Replies for other games are ignored. A correction adopts the server timer only
                // when it differs from the tot at which the request was sent: asked at 30 with a
                // reply of 32, tot becomes 32; a reply of 30 leaves the local count, which may
                // already be 31.
                string globalTime = dt.GetUtfString("game_name");
                if (globalTime.Trim().Equals(loadLevelLabel1, StringComparison.OrdinalIgnoreCase) || globalTime.Trim().Equals(loadLevelLabel2, StringComparison.OrdinalIgnoreCase))
                {
                    if (iscorrectionTime)
                    {
                        var timer = dt.GetInt("timer");
                        if (calsec != timer) {
                            tot = timer;
                        }
                        isTimeCalled = false;

                    }
                    else
                    {
                        tot = dt.GetInt("timer");
                        StartCoroutine("timerStart");
                        iscorrectionTime = true;
                        
                        
                    }
                }

            }else if(cmd == "INVALID_BET")
            {
                
                    // A late bet reply takes the server balance and shows the type 10 alert that
                    // leaves the table.
                    if (dt.GetUtfString("comment").Equals("Request Arrived At Invalid Time", StringComparison.OrdinalIgnoreCase))
                    {
						arrivedBalance = Double.Parse(dt.GetUtfString("realchips"));//from server
                        showAlertBox("Play request did not reach the server in time,Play amount not deducted",10);
                    }

            }

            else if (cmd == "refreshChips")
            {
                
                if (Application.loadedLevelName == loadLevelLabel1 || Application.loadedLevelName == loadLevelLabel2)
                {
                        // Reply timing picks the handling. At tot 50, with a result already in,
                        // only the balance is stored for the wheel stop. After the countdown, if
                        // the wheel has already stopped, refreshAmount is added and blinking
                        // starts; otherwise the balance is stored. Up to tot 40, refreshAmount is
                        // added. From 41 to 49 the reply is ignored.
                        if (tot == totalTimer)
                        {
                            if (mrflag)
                            {
                                tempDBalance = dt.GetDouble("realchips");
                                isRefreshChips = true;
                            }

                        }
                        else if (tot < (redZone + 1) || tot > totalTimer)
                        {
                            if (tot > totalTimer)
                            {
                            if (refreshatend)
                            {
                                    isRefreshChips = true;
                                if (!isRefreshTaken) {
                                    try
                                    {
                                        refreshAmt = dt.GetDouble("refreshAmount");
                                        isrefreshcame = true;
                                        isRefreshTaken = true;
                                    }
                                    catch (Exception e) { }
                                } else {
                                    double tempref = dt.GetDouble("refreshAmount");
                                    refreshAmt += tempref;
                                }
                            }
                            else
                            {
                                if (mrflag)
                                {
                                    tempDBalance = dt.GetDouble("realchips");
                                    isRefreshChips = true;

                                }
                            }
                            }
                            else{
                                    isRefreshChips = true;
                                if (!isRefreshTaken)
                                {
                                    try
                                    {
                                        refreshAmt = dt.GetDouble("refreshAmount");
                                        isrefreshcame = true;
                                        isRefreshTaken = true;
                                    }
                                    catch (Exception e) { }
                                }
                                else
                                {
                                    double tempref = dt.GetDouble("refreshAmount");
                                    refreshAmt += tempref;
                                }
                            }
                        }
                    

                    

                }
            }
        }

    }


    /// <summary>
    /// Logs a summary of the form "count,type'position'amount," (two bets give "2,1'17'10,2'5'20,")
    /// and sends the whole allBets array as MDOS in an MD request to the last joined room.
    /// </summary>
    public override void SendBetDetails()


    {
        int i = allBets.Size();
        string tempString = "";
        tempString = tempString + i.ToString() + ",";
        for (int j = 0; j < i; j++)
        {
            ISFSObject bet = allBets.GetSFSObject(j);
            tempString = tempString + bet.GetInt(betType).ToString() + "'" + bet.GetUtfString(betPosition) + "'" + bet.GetDouble(betAmount).ToString();
            tempString = tempString + ",";
        }
        Debug.LogError("totalbets ... "+i.ToString());
        Debug.LogError("Checking ... " + tempString);

        sendFlag = false;
        emptyflag = false;
        SFSObject dataObj = new SFSObject();
        dataObj.PutSFSArray("MDOS", allBets);
        sfxServer.Send(new Sfs2X.Requests.ExtensionRequest("MD", dataObj, sfxServer.LastJoinedRoom));


    }

    /// <summary>
    /// Sends the same MD request with an empty MDOS array, so the server still gets a request for
    /// the round, and shows a table total of 0.
    /// </summary>
    public void SendEmptyBetDetails()


    {
        sendFlag = false;
        emptyflag = true;
        totalBetLabel.text = "0";
        ISFSObject dataObj = new SFSObject();
        SFSArray blank = new SFSArray();
        dataObj.PutSFSArray("MDOS", blank);
        sfxServer.Send(new Sfs2X.Requests.ExtensionRequest("MD", dataObj, sfxServer.LastJoinedRoom));
        Debug.Log("roulette timer sent empty bet : "+tot.ToString());

    }
    /// <summary>
    /// Only the first position is used. It must parse as an integer; otherwise the FormatException
    /// reaches wheelResults' catch. The inner wheel and the ball both get the same number, and
    /// m_sBallPos keeps it for the history.
    /// </summary>
    public void DestFinalWheelPosition(string r1Pos, string r2Pos = "", string r3Pos = "") {

        nInnerWheel = int.Parse(r1Pos);
        innerWheel.SetResult(int.Parse(r1Pos));
        ballManager.SetPosition(int.Parse(r1Pos));
        m_sBallPos = r1Pos;
        r1Pos = "";
    }

    
    /// <summary>
    /// Runs at most once per instance; a stored result that does not parse is logged, but its entry
    /// is still appended from whatever the result display holds.
    /// </summary>
    private void pastResult()
    {

        if (ispastResult)
        {
            ispastResult = false;
            if (networkManager.gamePastResult.Count > 0)
            {
                foreach (string nums in networkManager.gamePastResult)
                {
                    try {
                        int result = int.Parse(nums);
                        results.ShowPastResult(result);
                    }
                    catch {
                        Debug.Log("exception came in pastresult");
                    }
                    AppendPrevPastResult();
                }
            }
        }
    }
    
    /// <summary>
    /// Keeps at most 15 entries by dropping the oldest before adding, then rebuilds the label from
    /// the list.
    /// </summary>
    private void AppendPrevPastResult(){
        if (pr.Count > 14)
            pr.RemoveFirst();
        pr.AddLast(results.previewsResult);
        previousResultsLabel.text = "";
        int incr = 0;
        foreach (string _str in pr)
        {
            if (incr < 15)
            {
                previousResultsLabel.text += _str;
            }
            incr++;
        }
        results.resultsLabel.text = "";
    }

   
    /// <summary>
    /// Clears only the hand id and win labels; the previous-results strip is untouched.
    /// </summary>
    void AppendPrevResult()
    {
        hid.text = "";
        winLabel.text = "";
    }

    /// <summary>
    /// Same capped append as AppendPrevPastResult, but guarded by clr, so each result is added
    /// once.
    /// </summary>
    void AppendPrevResultHere()
    {
        if (!clr) {
            if (pr.Count > 14)
                pr.RemoveFirst();
            pr.AddLast(results.previewsResult);
            previousResultsLabel.text = "";
            int incr = 0;
            foreach (string _str in pr)
            {
                if (incr < 15)
                {
                    previousResultsLabel.text += _str;
                }
                incr++;
            }
            clr = true;
        }
    }

    /// <summary>
    /// Starts the spin and turns the table into last round's bets. prevBetTotal remembers the stake
    /// and bIsnewBet goes false, which the carry-over, rebet, double and clear paths read. The ball
    /// is reset to its base position first, and the spin sound loops.
    /// </summary>
    public override void StartWheelRotation()
    {
        sendSpin = false;
        GetComponent<NERCloseCamTimer>().m_bGetBallPos = false;
        NERBaseRotationTimer.m_bkeepRotating = false;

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
    /// Each AddChip method sets betAmt and highlights its own button. lastBetChip is a 1-based
    /// index into betChips (0 means none), so chip 2 uses index 0 and chip 3000 uses index 7. The
    /// previously selected button is shrunk back and re-enabled, and the new one is enlarged to 1.3
    /// and disabled.
    /// </summary>
    public void AddChip2()
    {
        
        betAmt = 2;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            
            lastBetChip = 1;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            betChips[lastBetChip - 1].interactable = false;
        }
        else
        {
            lastBetChip =1;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            betChips[lastBetChip - 1].interactable = false;
        }
        
        
    }

	public void AddChip5()
    {
        
        betAmt = 5;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            
            lastBetChip = 2;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            betChips[lastBetChip - 1].interactable = false;
        }
        else
        {
            lastBetChip =2;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            betChips[lastBetChip - 1].interactable = false;
        }
    }

	public void AddChip10()
    {
        
        betAmt = 10;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            
            lastBetChip =3;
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
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            
            lastBetChip =4;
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
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            
            lastBetChip =5;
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
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            
            lastBetChip =6;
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
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            
            lastBetChip =7;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            betChips[lastBetChip - 1].interactable = false;
        }
        else
        {
            lastBetChip =7;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            betChips[lastBetChip - 1].interactable = false;
        }
    }

	public void AddChip3k()
	{
	
		betAmt = 3000;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            
            lastBetChip = 8;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            betChips[lastBetChip - 1].interactable = false;
        }
        else
        {
            lastBetChip =8;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            betChips[lastBetChip - 1].interactable = false;
        }
	}
	
	
	
	

    /// <summary>
    /// Empties allBets from the end and destroys every chip. The stake is refunded only when
    /// bIsnewBet is true, meaning the chips were charged this round; after a spin, last round's
    /// stake is not given back. prevBetTotal keeps the cleared total, and every round flag returns
    /// to its fresh-round value.
    /// </summary>
    protected override void ClearAllBetOnTable()
    {
        int len = allBets.Size()-1;
        while (allBets.Size() != 0)
        {
            allBets.RemoveElementAt(len);
            len = allBets.Size() - 1;
        }

        foreach (betInfo b in allBetsInfo)
        {
            foreach (Transform t in b.chipsPlaced)
            {
                Destroy(t.gameObject);

            }
        }
        allBetsInfo.Clear();


        if (bIsnewBet)
        {
            
            dBalance += totalBet;
			balanceLabel.text = String.Format("{0:00.00}",(dBalance+fractdBalance)) + "";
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
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        bIsnewBet = true;
        bIsInitbet = true;
        bIsRebet = false;
        rebetButton.SetActive(false);
        isdisable = false;
        initmaxbets();
    }

    /// <summary>
    /// With spinningWheels at 0, the threshold passes on every call. If an MR reply arrived, the
    /// win and hand id are shown, a history row is added unless the hand id is "-----", and the
    /// balance is replaced by arrivedBalance, or by tempDBalance when a refresh is pending. Without
    /// MR, a type 10 alert leaves the table. In both cases the chips are hidden but stay in allBets
    /// and allBetsInfo for Rebet.
    /// </summary>
    public override void CheckIfWheelHasStop()
    {
        numWheelStopMoving++;
        int spinningWheels = 0;

        if (numWheelStopMoving >= spinningWheels)
        {
            if (bIsSpAmRoulette)
            {
                GetComponent<NERCloseCamTimer>().SetCamPosition();
            }
            

            numWheelStopMoving = 0;
            if (mrflag)
            {
                // winAmt must parse as a number; it is rounded to two places before display.
                double tempAmt = Double.Parse(winAmt);
                winAmt = Math.Round(tempAmt,2).ToString();

                m_sWon = winAmt;
                if (!m_sHandID.Equals("0"))
                {
                    if (tempAmt > 0)
                    { 
                        winLabel.text = "<color=#11F02EFF> You Won  : " + winAmt + "</color>";
                    }
                    else
                    {
                        winLabel.text = " You Won  : " + winAmt;
                    }
                    hid.text = m_sHandID;

                    if (!m_sHandID.Equals("-----"))
                    {
                        HistoryContent();
                    }
                }
                else
                {
                    winLabel.text = "";
                    hid.text = ("-----");
                }
                if (!isRefreshChips)
                {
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
                balanceLabel.text = String.Format("{0:00.00}", (dBalance + fractdBalance)) + "";

                AppendPrevResultHere();
            }
            else {
                clr = false;
                AppendPrevResultHere();
                showAlertBox("Network Is Unstable To Fetch Results", 10);

            }
            
            
            
            if (allBetsInfo != null)
            {
                foreach (betInfo b in allBetsInfo)
                {
                    foreach (Transform t in b.chipsPlaced)
                    {
                        t.gameObject.SetActive(false);
                    }
                }
            }
            hideToolTip();
            isdisable = true;
            bIsWheelRotating = false;
            isWheelRotating = false;
            mrflag = false;
            refreshatend = true;
            winAmt = "";
        }

        StartCoroutine("stopCloseCam");
    }

    /// <summary>
    /// Turns off the close-up camera one second after the wheel stops.
    /// </summary>
    IEnumerator stopCloseCam()
    {
        yield return new WaitForSeconds(1.0f);
        
        GetComponent<NERCloseCamTimer>().camPosition.GetComponent<Camera>().enabled = false;

        stopCloseCamCR();
    }

    void stopCloseCamCR()
    {
        StopCoroutine("stopCloseCam");
    }
    /// <summary>
    /// Shows a type 1 alert, so the message disappears after 2 seconds; a newer message replaces
    /// the text while older timers still run.
    /// </summary>
    public void ShowTweenLabel(string label)
    {
        showAlertBox(label, 1);
    }

    public void ShowTweenLabel1(string label)
    {
        alert.text = "Alert !";
        AlertBox.SetActive(true);
        AlertLabel.GetComponent<Text>().text = label;
        StartCoroutine(HideAlert());
    }

    //Remove bet on click on "chip image".
    public void RemoveBet(int _betType, string _betPos)
    {
        // Removes the first bet matching type and position, together with its chips, at the same
        // index in both lists. In normal mode the stake is refunded. In rebet-pending mode nothing
        // is refunded; instead, the bets that remain are charged as a carry-over. For example,
        // last round's 10 and 20 with the 20 removed charges 10, and prevBetTotal becomes 10.
        SFSObject temp = new SFSObject();
        int rIndex = 0;
        bool bIsFound = false;
        for (int i = 0; i < allBets.Size(); i++)
        {
            temp = (SFSObject)allBets.GetSFSObject(i);
            if (temp.GetInt(betType) == _betType && temp.GetUtfString(betPosition) == _betPos)
            {
                double SubtractAmt = temp.GetDouble(betAmount);
                if (!bIsRebetNSpinOn)
                {
                    clearBetamountsArray(getnos(_betType, int.Parse(_betPos)), SubtractAmt);
                    totalBet -= SubtractAmt;
                    totalBetLabel.text = "" + totalBet;
                    dBalance = dBalance + SubtractAmt;
                    balanceLabel.text = String.Format("{0:00.00}", (dBalance + fractdBalance)) + "";
                }
                else
                {
                    clearBetamountsArray(getnos(_betType, int.Parse(_betPos)), SubtractAmt);
                    totalBet -= SubtractAmt;
                    if (!bIsnewBet){
                        prevBetTotal = 0;
                        dBalance = dBalance - totalBet;
                        bIsnewBet = true;
                        bIsRebetNSpinOn = false;
                    }
                    

                    totalBetLabel.text = "" + totalBet;
                    prevBetTotal = totalBet;

                }
                balanceLabel.text = String.Format("{0:00.00}", (dBalance + fractdBalance)) + "";

                foreach (Transform t in allBetsInfo[i].chipsPlaced)
                {
                    Destroy(t.gameObject);

                }
                rIndex = i;
                bIsFound = true;
                break;
            }
        }
        // Any removal lifts the table-limit flag so chips can be added again.
        if (bIsFound)
        {
            allBets.RemoveElementAt(rIndex);
            allBetsInfo.RemoveAt(rIndex);
            if (bIsTableMaxBetLimit)
            {
                bIsTableMaxBetLimit = false;
            }
        }
        try{
            if (allBets.Size() <= 0 || allBets == null)
            {
                clearButton.SetActive(false);
                doubleButton.SetActive(false);
            }
        }catch(Exception e){
            
        }

    }

    /// <summary>
    /// Refused while the wheel turns, while a refresh is pending, or after betting has closed;
    /// otherwise the stake slots are zeroed and the table is cleared, with a refund only for chips
    /// charged this round.
    /// </summary>
    public void ClearAllBet()
    {
        if (isWheelRotating)
        {
            ShowTweenLabel("Please wait");

        }
        else if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
        }
        else
        {
            if (!bIsWheelRotating && BetAcceptFlag)
            {
                initmaxbets();
                AppendPrevResult();
                ClearAllBetOnTable();
            }
            else if (!BetAcceptFlag)
            {
                ShowTweenLabel("No More Play Please");
            }
        }
    }

    /// <summary>
    /// Clears the table through a coroutine that waits zero seconds, so the clear happens on a
    /// later frame.
    /// </summary>
    private void AnimateChipClear()
    {
        StartCoroutine("WaitAndClear");
    }

    void RestorePreviousResults()
    {
        previousResultsLabel.text = "";
    }
    IEnumerator WaitAndClear()
    {
        yield return new WaitForSeconds(0f);
        ClearAllBetOnTable();
    }

    /// <summary>
    /// Replays last round's bets, which stayed in both lists after the spin. totalBet is charged
    /// again, the hidden chips are shown, and bIsRebet makes the send step send them. If the
    /// balance cannot cover it, the rebet button is hidden and the table is cleared.
    /// </summary>
    public void Rebet()
    {
        
        if (!BetAcceptFlag)
        {
            ShowTweenLabel("No More Play Please");
        }
        else if (isRefreshChips) {
            ShowTweenLabel("Accept Refresh Amount");
        }else if (!bIsWheelRotating)
        {
            if(dBalance-totalBet>=0){
                dBalance -=totalBet;
                balanceLabel.text = String.Format("{0:00.00}",(dBalance+fractdBalance)) + "";
                bIsnewBet = true;
                bIsInitbet = false;
                AppendPrevResult();
                results.ClearBet();

                bIsRebetNSpinOn = false;

                rebetButton.SetActive(false);
                
                clearButton.SetActive(true);
                doubleButton.SetActive(true);
                foreach (betInfo b in allBetsInfo)
                {
                    foreach (Transform t in b.chipsPlaced)
                    {
                        t.gameObject.SetActive(true);
                    }
                }
                totalBetLabel.text = prevBetTotal.ToString();
                bIsRebet = true;
                winLabel.text = "";
            }
            else{
                ShowTweenLabel("Insufficient Balance");
                rebetButton.SetActive(false);
                ClearAllBet();
            }
        }



    }

    /// <summary>
    /// True as soon as any bet, doubled, would exceed its own stored maximum.
    /// </summary>
    public bool isAnyBetReachedMaxBet() {
        bool maxbetcheck = false;
        SFSObject bet = new SFSObject();
        for (int i = 0; i < allBets.Size() && !maxbetcheck; i++)
        {
            bet = (SFSObject)allBets.GetSFSObject(i);
            double currentAmt = bet.GetDouble(betAmount);
            double maxbetamt = ((double)bet.GetInt(maxbetlimit));
            if ((currentAmt + currentAmt) > maxbetamt)
            {
                maxbetcheck = true;
                
            }
        }
        return maxbetcheck;
    }

    /// <summary>
    /// Returns true while no slot, doubled, would exceed STRAIGHTMAX; DoubleBet refuses when this
    /// returns false.
    /// </summary>
    private bool isStriaghtPlayReached() {
        bool maxreached = true;
        for (int i = 0; i < doublearrbets.Length & maxreached; i++)
        {
            if ((doublearrbets[i] + doublearrbets[i]) > STRAIGHTMAX)
            {
                maxreached = false;
            }
        }
        return maxreached;
    }


    private void updatePayoutsDetails() {
    }

    /// <summary>
    /// Doubling first checks the straight limit, each bet's maximum and the balance. After a spin,
    /// bIsnewBet is false, and twice the stake must fit, because the carried-over stake is charged
    /// before doubling. For example, 40 on the table with a balance of 100 ends at 20. Each bet is
    /// then doubled or topped up to its maximum: 30 with a maximum of 50 adds 20, while 10 adds 10
    /// to make 20. Its chips are rebuilt at the first chip's position.
    /// </summary>
    public void DoubleBet()
    {
        if (isWheelRotating)
        {
            ShowTweenLabel("Please wait");

        }
        else
        {
            if (!BetAcceptFlag)
            {
                ShowTweenLabel("No More Play Please");
            }
            else if (isRefreshChips)
            {
                ShowTweenLabel("Accept Refresh Amount");
            }
            else
            {
                if (!isStriaghtPlayReached())
                {
                    ShowTweenLabel("Max Straight Bet Reached ");
                }
                else if (isAnyBetReachedMaxBet())
                {
                    ShowTweenLabel("Some Bets Will Reach MaxBet Limit, While Doing Double");
                }
                else if (totalBet > dBalance || (!bIsnewBet && totalBet + totalBet > dBalance))
                {
                   ShowTweenLabel("Insufficient Balance!");
                }
                else if (!bIsWheelRotating && dBalance - totalBet >= 0 && BetAcceptFlag)
                {
                    if (dBalance - totalBet >= 0 && !bIsnewBet)
                    {
                        dBalance = dBalance - totalBet;
                    }
                    bIsnewBet = true;

                    results.ClearBet();

                    AppendPrevResult();
                    bIsRebetNSpinOn = false;

                    SFSObject bet = new SFSObject();
                    for (int i = 0; i < allBets.Size(); i++)
                    {

                        

                        bet = (SFSObject)allBets.GetSFSObject(i);

                        double currentAmt = bet.GetDouble(betAmount);
                        if (totalBet < maxTotalBetLimit)
                        {
                            if (currentAmt == allBetsInfo[i].maxBet)
                            {
                                ShowTweenLabel("Max Bet Limit Reached!");
                            }
                            else
                            {
                                

                                double DoubleAmt = currentAmt;

                                if (currentAmt + currentAmt >= allBetsInfo[i].maxBet)
                                {
                                    // Only add up to the individual bet limit.
                                    DoubleAmt = allBetsInfo[i].maxBet - currentAmt;
                                    totalBet += DoubleAmt;
                                    currentAmt = allBetsInfo[i].maxBet;
                                    dBalance -= DoubleAmt;
                                    if (dBalance < 0)
                                    {
                                        return;
                                    }
                                    balanceLabel.text = String.Format("{0:00.00}", (dBalance + fractdBalance)) + "";
                                }
                                else
                                {
                                    totalBet += currentAmt;
                                    dBalance -= currentAmt;
                                    if (dBalance < 0)
                                    {
                                        return;
                                    }
                                    balanceLabel.text = String.Format("{0:00.00}", (dBalance + fractdBalance)) + "";
                                    currentAmt = currentAmt + currentAmt;
                                }
                                // A step that pushes the table past its limit gives back the
                                // excess and trims this bet to fit.
                                if (totalBet > maxTotalBetLimit)
                                {
                                    dBalance += totalBet - maxTotalBetLimit;
                                    balanceLabel.text = String.Format("{0:00.00}", (dBalance + fractdBalance)) + "";
                                    currentAmt = maxTotalBetLimit - (totalBet - currentAmt);
                                    totalBet = maxTotalBetLimit;
                                    bIsTableMaxBetLimit = true;
                                }
                               
                                totalBetLabel.text = "" + totalBet;

                                List<Transform> APosition = allBetsInfo[i].chipsPlaced;
                                chipPos = APosition[0].position;

                                removePlacedChips(allBetsInfo, i);

                                try
                                {
                                    List<double> chips = FindChips(currentAmt);
                                    List<Transform> t;
                                    t = new List<Transform>();

                                    foreach (double x in chips)
                                    {
                                        t.Add(InstantiateChip(x, pfChipPlaced));
                                    }

                                    allBetsInfo[i] = new betInfo(t, null, allBetsInfo[i].maxBet);

                                }
                                catch (Exception e)
                                {
                                    Debug.Log("exception in double bet");
                                }
                                bet.PutDouble(betAmount, currentAmt);
                                
                            }
                            
                        }
                        else
                        {
                            return;
                        }
                        

                    }
                    doubleStriaghtBets();
                }
                else if (!BetAcceptFlag)
                {
                    ShowTweenLabel("No More Play Please");
                }

            }
        }

    }

    /// <summary>
    /// Doubles every per-number stake slot to match the doubled table.
    /// </summary>
    private void doubleStriaghtBets() {
        for (int i = 0; i < doublearrbets.Length; i++)
        {
            doublearrbets[i] = doublearrbets[i] * 2;
        }
    }

    /// <summary>
    /// Called when the player accepts the refresh; applies the collected amount.
    /// </summary>
    public void RefreshChips()
    {
        stopBlinkRefresh();

    }
    private void strtBlinkRefresh() {
        RefreshButton.SetActive(true);
        StartCoroutine("blinkButton");

    }
    /// <summary>
    /// Stops the blinking, adds refreshAmt to the balance and splits it again into integer and
    /// fraction. For example, 120 plus a fraction of 0.5 with a 30 refresh becomes 150 and 0.5.
    /// </summary>
    private void stopBlinkRefresh()
    {
        StopCoroutine("blinkButton");
        isRefreshChips = false;
        RefreshButton.SetActive(false);
        dBalance = dBalance + refreshAmt;
        refreshAmt = 0;
        double_dBalance = dBalance + fractdBalance;
        dBalance = (int)double_dBalance;
        fractdBalance = double_dBalance - dBalance;
        balanceLabel.text = String.Format("{0:00.00}", (dBalance + fractdBalance)) + "";
        isRefreshTaken = false;
    }

    /// <summary>
    /// Alternates the "refresh" and "refresh2" sprites every 0.4 s until stopped by name. If the
    /// player has not accepted by tot 40 to 49, the refresh is applied automatically.
    /// </summary>
    IEnumerator blinkButton()
    {
        float timer = 0;
        timer += Time.deltaTime;
        while (timer > 0)
        {
            RefreshButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("refresh");
            yield return new WaitForSeconds(0.4f);
            RefreshButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("refresh2");
            yield return new WaitForSeconds(0.4f);
            if (tot >= redZone && tot < totalTimer)
            {
                stopBlinkRefresh();
            }
        }
    }

    /// <summary>
    /// When connected, leaves the room, requests the chip count and removes the response listener,
    /// so this instance handles no more replies. When disconnected, a type 2 alert sends the player
    /// back to login after 3 seconds.
    /// </summary>
    public void LevelSelect()
    {
        if (sfxServer.IsConnected)
        {
            isleavetableClick = true;
            sfxServer.Send(new LeaveRoomRequest());
            sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
            reset();
            
        }
        else
        {
           showAlertBox("Server Disconnected, please close the game !",2);
        }

    }

    /// <summary>
    /// Shows a type 2 alert, so the login screen reloads after 3 seconds.
    /// </summary>
    public void quitApplicationHere()
    {
        showAlertBox("Please Wait Network is not Responding", 2);
    }

    void sendLeaveTableCommand()
    {
    }

    /// <summary>
    /// Loads the MainMenu scene and destroys this component.
    /// </summary>
    void loadLobby()
    {
        
        Application.LoadLevel("MainMenu");
        Destroy(this);
    }

    void reset(){
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }


    /// <summary>
    /// Removes amt/n from each covered slot, but only where the slot, rounded, is at least the
    /// part, rounded; this stops a slot from going negative through rounding. For example, a slot
    /// at 5 with a part of 5 drops to 0.
    /// </summary>
    private void clearBetamountsArray(int[] clearson, double betamt)
    {
        double partAmt = betamt / clearson.Length;
        for (int i = 0; i < clearson.Length; i++)
        {
            if (Math.Round(doublearrbets[clearson[i]]) >= Math.Round(partAmt))
            {
                doublearrbets[clearson[i]] = doublearrbets[clearson[i]] - partAmt;
            }

        }

    }

    //return all the numbers for the particular bet on the table. Useful for calculating payout amount.
    public int[] getnos(int bettype, int betpos)
    {
        // Returns the numbers a bet covers from its type and position, or null when nothing
        // matches, such as a type above 8 or an unlisted position.
        switch (bettype)
        {
            case OTHERBETS:
                switch (betpos)
                {
                    // Other-bet positions give 18 numbers each. Position 1 gives 1, 3, 5, 7, 9,
                    // 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34 and 36, and position 2 the
                    // other 18 of 1–36. Positions 3 and 4 give the even and odd numbers, and
                    // positions 5 and 6 give 1–18 and 19–36.
                    case 1:
                        int[] firstColumn = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            if (i < 5 || (i > 8 && i < 14))
                                firstColumn[i] = (i) * 2 + 1;//Odd numbers
                            else
                                firstColumn[i] = (i + 1) * 2;//even numbers
                        }
                        return firstColumn;

                    case 2:
                        int[] secondColumn = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            if (i < 5 || (i > 8 && i < 14))
                                secondColumn[i] = (i + 1) * 2;
                            else
                                secondColumn[i] = (i) * 2 + 1;
                        }
                        return secondColumn;

                    case 3:
                        int[] thirdColumn = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            thirdColumn[i] = (i + 1) * 2;
                        }
                        return thirdColumn;

                    case 4:
                        int[] fourthColumn = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            fourthColumn[i] = (i) * 2 + 1;
                        }
                        return fourthColumn;

                    case 5:
                        int[] fifthColumn = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            fifthColumn[i] = i + 1;
                        }
                        return fifthColumn;

                    case 6:
                        int[] sixthColumn = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            sixthColumn[i] = i + 19;
                        }
                        return sixthColumn;
                }
                break;
            /* Straight bettype = 1. Used for single place bets*/
            case STRAIGHT:

                int[] seventhColumn = new int[1];
                seventhColumn[0] = betpos;
                return seventhColumn;

            /* Split bettype = 2. Used for double place bets*/
            case SPLIT:
                int[] eithColumn = new int[2];
                // Splits come in groups of 11 positions. Positions 1–11 pair 3p-2 with 3p+1 (1
                // gives 1 and 4). Positions 12–22 pair 3(p-11)-1 with 3(p-11)+2 (12 gives 2 and
                // 5). Positions 23–33 pair 3(p-22) with 3(p-22)+3 (23 gives 3 and 6). Positions
                // 34–66 use k = p-34 to give two adjacent numbers (34 gives 1 and 2, 46 gives 2
                // and 3). Anything else returns two zeros.
                switch ((betpos - 1) / 11)
                {
                    case 0:  //First 11 bets

                        eithColumn[0] = 3 * (betpos) - 2;
                        eithColumn[1] = 3 * (betpos) + 1;
                        return eithColumn;
                    case 1:  // Second 11 bets

                        eithColumn[0] = 3 * (betpos - 11) - 1;
                        eithColumn[1] = 3 * (betpos - 11) + 2;
                        return eithColumn;
                    case 2:// last 11 bets

                        eithColumn[0] = 3 * (betpos - 22);
                        eithColumn[1] = 3 * (betpos - 22) + 3;
                        return eithColumn;
                    case 3:
                    case 4:
                    case 5: //Special bets

                        eithColumn[0] = 3 * ((betpos - 34) % 12) + 1 + (betpos - 34) / 12;
                        eithColumn[1] = 3 * ((betpos - 34) % 12) + 2 + (betpos - 34) / 12;
                        return eithColumn;
                }
                return eithColumn;
            /* Street bettype = 3. Used for 3 bets*/
            case STREET:
                // Street p covers 3p-2, 3p-1 and 3p, so 1 gives 1, 2 and 3.
                int[] temp3Column = new int[3];
                temp3Column[0] = 3 * (betpos) - 2;
                temp3Column[1] = 3 * (betpos) - 1;
                temp3Column[2] = 3 * (betpos);
                return temp3Column;

            /* Corner bettype = 4. Used for 4 bets*/
            case CORNER:
                int[] tempColumn = new int[4];
                // Below 12, corner p covers 3p-2, 3p-1, 3p+1 and 3p+2 (1 gives 1, 2, 4 and 5).
                // From 12 up, q = (p+1) % 12 gives 3q-1, 3q, 3q+2 and 3q+3 (12 gives 2, 3, 5 and
                // 6).
                if (betpos < 12)
                {
                    tempColumn[0] = 3 * (betpos) - 2;
                    tempColumn[1] = 3 * (betpos) - 1;
                    tempColumn[2] = 3 * (betpos) + 1;
                    tempColumn[3] = 3 * (betpos) + 2;
                }
                else
                {
                    tempColumn[0] = 3 * ((betpos + 1) % 12) - 1;
                    tempColumn[1] = 3 * ((betpos + 1) % 12);
                    tempColumn[2] = 3 * ((betpos + 1) % 12) + 2;
                    tempColumn[3] = 3 * ((betpos + 1) % 12) + 3;
                }

                return tempColumn;
            case FIVE:
                // Fixed sets that include 0 or 37; positions 4 and 7 match nothing and fall
                // through to null.
                switch (betpos)
                {
                    case 1:
                        return new int[2] { 0, 37 };
                    case 2:
                        return new int[2] { 0, 1 };
                    case 3:
                        return new int[2] { 0, 2 };
                    case 5:
                        return new int[2] { 3, 0 };
                    case 6:
                        return new int[3] { 0, 1, 2 };
                    case 8:
                        return new int[3] { 2, 0, 3 };
                    case 9:
                        return new int[4] { 0, 1, 2, 3 };
                }
                break;
            case LINE:
                // Line p covers six numbers from 3p-2 to 3p+3, so 1 gives 1 through 6.
                int[] sixColumn = new int[6];
                sixColumn[0] = 3 * (betpos) - 2;
                sixColumn[1] = 3 * (betpos) - 1;
                sixColumn[2] = 3 * (betpos);
                sixColumn[3] = 3 * (betpos) + 1;
                sixColumn[4] = 3 * (betpos) + 2;
                sixColumn[5] = 3 * (betpos) + 3;
                return sixColumn;
            case DOZEN:
                // Dozens 1, 2 and 3 cover 1–12, 13–24 and 25–36.
                switch (betpos)
                {
                    case 1:
                        int[] tenColumn = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            tenColumn[i] = (i + 1);
                        }
                        return tenColumn;
                    case 2:
                        int[] elevenColumn = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            elevenColumn[i] = 12 + (i + 1);
                        }
                        return elevenColumn;
                    case 3:
                        int[] twelveColumn = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            twelveColumn[i] = 24 + (i + 1);
                        }
                        return twelveColumn;
                }
                break;
            case COLUMN:
                // Column c covers 3i+c for i from 0 to 11, so column 1 is 1, 4, …, 34.
                switch (betpos)
                {
                    case 1:
                        int[] thirteenColumn = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            thirteenColumn[i] = 3 * (i) + 1;
                        }
                        return thirteenColumn;
                    case 2:
                        int[] fourteenColumn = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            fourteenColumn[i] = 3 * (i) + 2;
                        }
                        return fourteenColumn;
                    case 3:
                        int[] ffteenColumn = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            ffteenColumn[i] = 3 * (i) + 3;
                        }
                        return ffteenColumn;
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
