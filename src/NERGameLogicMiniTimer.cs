/*
 * Runs one timed roulette table. It takes chip picks and clicks on bet regions, and keeps each
 * placed bet as an SFS object in allBets, with that bet's chip visuals at the same index in
 * allBetsInfo. It also tracks stakes per number in doublearrbets and shows the balance as an
 * integer part plus a fraction. A seconds counter, tot, is advanced by a coroutine and corrected
 * from server TIME replies; FixedUpdate reads it to colour the countdown ring, open and close
 * betting, and from second 36 send the bet list once per round as an MD request. Server replies
 * reach OnGameMoveResponse, which only stores values and raises flags; Update then starts the spin
 * or stores the win, and CheckIfWheelHasStop closes the round by setting the balance, history and
 * results strip. Start registers the listener, creates allBets and records HashId, which every
 * reply is matched against.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

using Sfs2X.Entities.Data;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities;



public class NERGameLogicMiniTimer : NERGameManagerMiniTimer {

	public string num="0";
	/// <summary>
	/// Win text from the last MR reply; CheckIfWheelHasStop parses it, rounds it to two places and
	/// clears it to "" at the end of the round.
	/// </summary>
	string winAmt = "0";
	double double_dBalance=0;
	double dBalance =0;//number part of decimal
	/// <summary>
	/// Fraction kept apart from dBalance so the label can show dBalance + fractdBalance; for
	/// example 123.45 chips split into 123 and 0.45.
	/// </summary>
	double fractdBalance = 0;
	public Transform wheelPanel;
	/// <summary>
	/// Seconds of tot at which sending the round's bets becomes allowed (36 to 40 inclusive in
	/// FixedUpdate).
	/// </summary>
	int deltatime = 36;
	/// <summary>
	/// Second at which the betting countdown ends; FixedUpdate shows 40 - tot as time left and
	/// refresh handling treats tot == 40 as the result moment.
	/// </summary>
	int totalTimer = 40;
	/// <summary>
	/// Start of the closing window for the refresh button: blinking stops once tot is between 35
	/// and 39.
	/// </summary>
	int redZone=35;
	
	public NERBaseRotationMiniTimer innerWheel;
	public NERBaseRotationMiniTimer baseWheel;
	NERShowResultsMiniTimer results;
	public GameObject clearButton;
	public GameObject rebetButton; 
	public GameObject doubleButton;
	public Text winLabel;
	public Text previousResultsLabel;
	
	public Text balanceLabel;
	public Text playerIDLabel;
	
	public Text ReloginLabel;
	/// <summary>
	/// Real-chip balance from the last MR reply, applied to the display only when the wheel stops.
	/// </summary>
	double arrivedBalance;
	/// <summary>
	/// Set while the table holds a first bet that has not been sent yet; FixedUpdate clears it
	/// after sending a non-empty list.
	/// </summary>
	bool bIsInitbet = true;
	/// <summary>
	/// True while the bets on the table were charged this round; false after a spin, when the chips
	/// still shown belong to the previous round and were not charged again.
	/// </summary>
	bool bIsnewBet = true;
	public Transform ballPosition;
	bool individualMaxFlag;
	bool totalMaxFlag;
	bool emptyflag = true;
	
	public AudioClip clipSound;
	public AudioClip SpinSounds;
	protected Vector3 baseBallPosition;
	NERBallSpeedManagerMiniTimer ballManager;
	/// <summary>
	/// Counter bumped on each wheel-stop callback and reset to zero as soon as the round is closed.
	/// </summary>
	protected int numWheelStopMoving = 0;
	int nInnerWheel;
	bool bIsRebet = false;
	public bool bIsSpAmRoulette = true;

	private double minBetAmount = 2.00;
	private string loadLevelLabel="ERouletteMiniTimer";
	private string loadLevelLabel2="RouletteNeighboursMiniTimer";
	/// <summary>
	/// Stake per number, indexes 0 to 37 as produced by getnos; a multi-number bet adds an equal
	/// share to each of its numbers, and the straight limit is checked against these sums.
	/// </summary>
	private double[] doublearrbets = new double[38];
	/// <summary>
	/// Per-number cap checked by checkMaxBetForStraightBets and isStriaghtPlayReached against the
	/// shares in doublearrbets.
	/// </summary>
	private double STRAIGHTMAX =10000.00;
	private double OUTSTRAIGHTMAX = 50000.00;
	/// <summary>
	/// Neighbour lookup filled by addNeighbourBets: key is a region name parsed as int, value a
	/// comma list of numbers to bet on together.
	/// </summary>
	IDictionary<int, string> numberNames=new Dictionary<int, string>();	
	private GameObject pinkCircle;
	System.Threading.Timer t;
	int tot = 0;
	string wheelResult=""; 
	string handid="";
	string winamount="";
	bool sendSpin=false;
	bool sendFlag=false;
	bool sentStatusFlag=false;
	public Text TimerLabel;

    private bool finalRotationFlag = false;

    
    /// <summary>
    /// Strip of recent result texts, capped at 15 entries with the oldest dropped first.
    /// </summary>
    LinkedList<string> pr=new LinkedList<string>();
    LinkedList<string> handslist=new LinkedList<string>();
    /// <summary>
    /// tot value that ends a round cycle: setMiniTimerValue resets tot to 0 when it reaches this,
    /// and two seconds before it the send flag is re-armed.
    /// </summary>
    int rouletteminitimervalue=49;

	/// <summary>
	/// Guards FixedUpdate's timer logic; setMiniTimerValue drops it while adjusting tot and raises
	/// it again at the end.
	/// </summary>
	bool waitFlag = true;

	private bool totInitFlag=false;

   /// <summary>
   /// Bets may be placed, cleared, doubled or replayed only while this is true; FixedUpdate sets it
   /// from tot.
   /// </summary>
   private bool betAcceptFlag = false;
	
	
	
	/// <summary>
	/// True when last round's bets are shown and the Replay button is up; new chip clicks are
	/// refused until the replay is taken or a bet is removed.
	/// </summary>
	bool bIsRebetNSpinOn = false;
	
   /// <summary>
   /// Set while the history or rules window is open, so opening one closes the other first.
   /// </summary>
   private bool isWindowopend = false;
	
	/// <summary>
	/// Balance from a refreshChips reply that arrived around the result; CheckIfWheelHasStop uses
	/// it instead of arrivedBalance and then zeroes it.
	/// </summary>
	double tempDBalance;
	
	public bool isRefreshChips;
	public GameObject RefreshButton;
	/// <summary>
	/// Refresh chips waiting to be accepted; repeated refresh replies add to it until
	/// stopBlinkRefresh moves it into dBalance.
	/// </summary>
	double refreshAmt = 0;
	/// <summary>
	/// Marks that the first refresh amount of a batch was taken, so later replies add to refreshAmt
	/// instead of replacing it.
	/// </summary>
	bool isRefreshTaken = false;

   public GameObject m_gRulesWindow;
	
   private GameObject AlertBox;
    private GameObject AlertLabel;
    public Text alert;

    private GameObject[] m_gDisableClick;
    private GameObject[] m_gBetRegion;
    private GameObject m_gHistory;
    public GameObject m_gUICam;
    private Observer observer1;

    public Text m_lBallPosLabel;
    public Text m_lPlayLabel;
    public Text m_lWonLabel;
    public Text m_lNoLabel;
    public Text m_lHandIDLabel;

    public string m_sBallPos = "";
    public string m_sWon;
    public string m_sHandID;
	
	/// <summary>
	/// Zero until the first history row is written, so the first row gets no extra separating line.
	/// </summary>
	int flag = 0;
	int count = 0;
	
	bool ispastResult = true;

	bool clr = false;

	/// <summary>
	/// Bet type codes sent in each bet's betType field; getnos switches on them to list the numbers
	/// a bet covers.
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

	public GameObject m_gBalanceBet;
	public Transform ChipbetPos;
	/// <summary>
	/// Remembers that Clear and Double were visible when a window opened, so hiding the window
	/// restores them.
	/// </summary>
	private bool isclearenable;
	/// <summary>
	/// Raised when an MR reply arrives; CheckIfWheelHasStop shows the win and balance only when it
	/// is set, otherwise it raises a network alert.
	/// </summary>
	private bool mrflag;
	/// <summary>
	/// Set once tot reaches 40 to 42, switching FixedUpdate from countdown display to the
	/// post-betting branch until tot is reset.
	/// </summary>
	private bool totflag;
	private bool iscorrectionTime;
	private bool isTimeCalled;
	/// <summary>
	/// Second (20 or 34) at which the last GET_TIME was sent; a TIME reply whose timer equals it
	/// leaves tot alone.
	/// </summary>
	private int calsec;
	private Transform placement;
	[SerializeField]
	private NERAllBetsMiniTimer[] betRegions;
	public Transform pfChipPlaced;
	private bool toolStatus;
	[SerializeField]
	private GameObject tooltip;
	public GameObject m_CUICamera;
	public Text hid;
	public Transform ChipObj;
	public GameObject otherScript;
	private BingoAtlas bingoAtlas;
	public GameObject androidIcon;
	public Text appMessage;
	/// <summary>
	/// True once the wheel has stopped; a refresh reply after second 40 is taken as a chip refresh
	/// only in this state.
	/// </summary>
	private bool refreshatend;
	/// <summary>
	/// Next spawn position for InstantiateChip, which raises it by 0.01 on y after each chip so a
	/// stack spreads upward.
	/// </summary>
	private Vector3 chipPos = Vector3.zero;
	/// <summary>
	/// Static, so it holds the hash of the instance whose Start ran last; server replies are acted
	/// on only by that instance.
	/// </summary>
	private static int HashId = -1;
	
	/// <summary>
	/// Appends one row to the five history columns from m_sBallPos, totalBet, m_sWon and m_sHandID,
	/// then clears those strings. Each row after the first gets an extra newline, so rows are
	/// separated by a blank line.
	/// </summary>
	public void HistoryContent()
	{
		count++;
		if(flag!=0)
		{
		 	 m_lBallPosLabel.text +="\n";
		 	 m_lPlayLabel.text +="\n";
		 	 m_lWonLabel.text +="\n";
		 	 m_lNoLabel.text +="\n";
             m_lHandIDLabel.text += "\n";
		}
		// Ball position 37 is written as "00"; any other value is shown as received. The text must
		// parse as a number or double.Parse throws.
		if(double.Parse(m_sBallPos) == 37)
		{
			m_lBallPosLabel.text +="\n"+"00";
		}
		else
		{
		 	 m_lBallPosLabel.text +="\n"+m_sBallPos;
		}
	     m_lPlayLabel.text +="\n"+totalBet.ToString();
		 m_lWonLabel.text +="\n"+m_sWon;
		 m_lNoLabel.text +="\n"+count.ToString()  ;
         m_lHandIDLabel.text += "\n" + m_sHandID;
		 flag = 1;
         m_sBallPos = "";
         m_sWon = "";
         m_sHandID = "";
	}
   /// <summary>
   /// Opens the history window on top by raising the UI camera depth to 2. It is refused while a
   /// chip refresh waits to be accepted.
   /// </summary>
   public void ShowHistory()
   {
      if(isRefreshChips)
          ShowTweenLabel("Accept Refresh Amount");
       else
       {
           if (isWindowopend)
           {
               HideRules();
           }
           isWindowopend = true;
           m_gHistory.SetActive(true);
           m_CUICamera.GetComponent<Camera>().depth = 2;
           if (bIsRebetNSpinOn)
           {
               rebetButton.SetActive(false);
           }
           else
           {
               // Clear and Double are hidden while a window is open, and isclearenable records
               // that HideHistory or HideRules must bring them back.
               if (clearButton.active)
               {
                   clearButton.SetActive(false);
                   doubleButton.SetActive(false);
                   isclearenable = true;
               }
           }
       }
   }
   /// <summary>
   /// Undoes ShowHistory: restores Replay or the Clear/Double pair, whichever was hidden, and puts
   /// the camera depth back to 1.
   /// </summary>
   public void HideHistory()
   {
      m_gHistory.SetActive(false);
       if(bIsRebetNSpinOn)
       {
           rebetButton.SetActive(true);
       }
       else
       {
           if (isclearenable)
           {
               clearButton.SetActive(true);
               doubleButton.SetActive(true);
               isclearenable = false;
           }
       }
      isWindowopend = false;
      m_CUICamera.GetComponent<Camera>().depth = 1;
   }
   /// <summary>
   /// Same flow as ShowHistory for the rules window, closing an open history window first.
   /// </summary>
   public void ShowRules()
   {
       if (isRefreshChips)
           ShowTweenLabel("Accept Refresh Amount");
        else
       {
           if(isWindowopend)
           {
             HideHistory();
           }
           updatePayoutsDetails();
           isWindowopend = true;
           m_gRulesWindow.SetActive(true);
           m_CUICamera.GetComponent<Camera>().depth = 2;
           if (bIsRebetNSpinOn)
           {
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
   }
   public void HideRules()
   {
      m_gRulesWindow.SetActive(false);
      m_CUICamera.GetComponent<Camera>().depth = 1;
      if (bIsRebetNSpinOn)
      {
          rebetButton.SetActive(true);
      }
      else
      {
          if (isclearenable)
          {
              clearButton.SetActive(true);
              doubleButton.SetActive(true);
              isclearenable = false;
          }
      }
      isWindowopend = false;
    }

  
   public double getDBalance()
   {
	   return dBalance;		
   }

   /// <summary>
   /// Switches to fullscreen at the display's current resolution; failures are ignored.
   /// </summary>
   void Awake()
    {
        try
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        catch (Exception)
        { 
            
        }
    }
    
     /// <summary>
     /// Wires the scene: finds helpers, registers OnGameMoveResponse for extension replies, seeds
     /// tot from the network manager and starts the per-second counter. It then resets UI and bet
     /// state, and finally loads the neighbour table and past results. allBets and allBetsInfo must
     /// exist before any bet is placed or any timer step sends them.
     /// </summary>
     protected override void Start() {
    	results = FindObjectOfType(typeof(NERShowResultsMiniTimer)) as NERShowResultsMiniTimer;
    	bingoAtlas = otherScript.GetComponent<BingoAtlas>();
    	pinkCircle = GameObject.Find("pink_circle");
         networkManager = GameObject.FindGameObjectWithTag ("NetworkManager").GetComponent<NetworkManager>();
    	sfxServer = networkManager.SfxServer;
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
		// Local seed for tot; the GET_TIME request just below asks the server for the
		// authoritative value.
		tot = networkManager.getTimeValue;
		StartCoroutine ("miniTimerStart");
		iscorrectionTime = true;
		getTime ();
		placement = GameObject.Find("BetRegion").transform;
        m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");
        m_gBetRegion = GameObject.FindGameObjectsWithTag("BetRegion");
        m_gHistory = GameObject.Find("HistoryWindow");
        m_gHistory.SetActive(false);
        allBets = new SFSArray();
    	allBetsInfo= new List< betInfo>();
    	
    	baseBallPosition = ballPosition.transform.position;
    	ballManager = ballPosition.transform.parent.GetComponent<NERBallSpeedManagerMiniTimer>();
    	maxTotalBetLimit = 1000000.00; 
    	bIsSpAmRoulette = true;
    	clearButton.SetActive (false);
    	doubleButton.SetActive (false);
    	
    	GetComponent<AudioSource>().clip = clipSound;
    	
    	playerIDLabel.text=networkManager.userID;
    	// Recorded so OnGameMoveResponse and resultAction ignore replies that reach a different
    	// instance.
    	HashId=GetHashCode();
    	
    	StartCoroutine(GetBalance());
    	
    	m_gRulesWindow.SetActive(false);
    	Time.timeScale = 1.0f;
    	
    	RefreshButton.SetActive(false);
      rebetButton.SetActive(false);
    	
        try
        {
            AlertBox = GameObject.Find("AlertBox");
            AlertLabel = GameObject.Find("AlertMsg");
        }
        catch (Exception)
        {
        }
        hideAlertBox();
        initmaxbets();
        addNeighbourBets();
        ButtonHistory.interactable = true;
        ButtonRules.interactable = true;
          // Runs after results was found above, because each past result is drawn through it.
          pastResult();
    }
    /// <summary>
    /// Asks the server for the current round second; the TIME branch of OnGameMoveResponse applies
    /// the answer to tot.
    /// </summary>
    public void getTime()
	{
		ISFSObject para = new SFSObject();
  		sfxServer.Send(new ExtensionRequest("GET_TIME", para, sfxServer.LastJoinedRoom));
   }
   
    /// <summary>
    /// Picks the wheel panel x offset by screen aspect band: 1.7 and up, 1.6, 1.5, then anything
    /// narrower. A 16:9 screen (about 1.78) gets 0.97. The ball's base position is re-read after
    /// each move because the ball follows the panel.
    /// </summary>
    void SetWheelPosition()
    {
        float a = UnityEngine.Camera.main.aspect;

        if(UnityEngine.Camera.main.aspect >= 1.7f)
        {
        	wheelPanel.localPosition = new Vector3(0.97f, -3.8f,1.2f);
            SetBallPosition();
        }
        else if(UnityEngine.Camera.main.aspect >= 1.6f)
        {
        	wheelPanel.localPosition = new Vector3(0.9f, -3.8f, 1.2f);
            SetBallPosition();
    	}
    	else if(UnityEngine.Camera.main.aspect >= 1.5f)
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
		baseBallPosition = ballPosition.transform.position;
		
	}
    
     public void downloadApp()
    {
        Application.OpenURL("http://casino-downloads.example/unity/sfs/download/casino.apk");
    }

    /// <summary>
    /// Zeroes every per-number stake; called when the table is cleared.
    /// </summary>
    void initmaxbets()
    {
    	for (int i = 0; i < doublearrbets.Length; i++)
    	{
    		doublearrbets[i] = 0;
    	}
    }

    void hideAlertBox()
    {
        alert.text = "";
        AlertBox.SetActive(false);
        AlertLabel.GetComponent<Text>().text = "";
    }

    /// <summary>
    /// Shows msg in the alert box; type picks the follow-up. Type 1 hides after 2 seconds, 10 hides
    /// after 3 and leaves the table, 2 hides after 3 and returns to login, and any other type stays
    /// up.
    /// </summary>
    void showAlertBox(string msg, int type)
    {
        alert.text = "Alert !";
        AlertBox.SetActive(true);
        AlertLabel.GetComponent<Text>().text = msg;
        if (type == 1)
        {
            StartCoroutine(HideAlert());
        }
        if (type == 10)
        {
            StartCoroutine(HideAlertInvalid());
        }
        if (type == 2)
        {
            StartCoroutine(HideAlertNetwork());
        }

   }
     IEnumerator HideAlertInvalid()
    {
          yield return new WaitForSeconds(3);
          hideAlertBox();
          LevelSelect();
    }

    IEnumerator HideAlertNetwork()
    {
          yield return new WaitForSeconds(3);
          hideAlertBox();
          networkManager.reLoadLoginScreen();
    }

    IEnumerator HideAlert()
    {
          yield return new WaitForSeconds(2);
          hideAlertBox();
     }
    
    /// <summary>
    /// Re-enables every Button under objects tagged Disable and shows every BetRegion object;
    /// DisableClick does the reverse.
    /// </summary>
    public void EnableClick()
    {
        foreach (GameObject m_gDis in m_gDisableClick)
        {
            Button[] m_gDBut = m_gDis.GetComponentsInChildren<Button>();
            for (int i = 0; i < m_gDBut.Length; i++)
            {
                m_gDBut[i].enabled = true;
            }
        }
        foreach (GameObject m_gDis in m_gBetRegion)
        {
            m_gDis.SetActive(true);
        }
    }

    public void DisableClick()
    {
        foreach (GameObject m_gDis in m_gDisableClick)
        {
            Button[] m_gDBut = m_gDis.GetComponentsInChildren<Button>();
            for (int i = 0; i < m_gDBut.Length; i++)
            {
                m_gDBut[i].enabled = false;
            }
        }
        foreach (GameObject m_gDis in m_gBetRegion)
        {
            m_gDis.SetActive(false);
        }
    }

    /// <summary>
    /// Reads the chip balance one short wait after start and splits it; 250.75 gives dBalance 250
    /// and fractdBalance 0.75.
    /// </summary>
    IEnumerator GetBalance()
    {
    	float time = 0;
        yield return new WaitForSeconds(0.01f);
        time += Time.deltaTime;

        double_dBalance = networkManager.DRealChips;
        dBalance = (int)double_dBalance;  
        fractdBalance = double_dBalance - dBalance;
        // The format pads the integer part to two digits, so 5.5 shows as 05.50.
        balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
	}

   public bool BetAcceptFlag
    {
        get { return betAcceptFlag; }
    }

    /// <summary>
    /// Adds one to tot every real second, so Time.timeScale does not slow the countdown.
    /// </summary>
    IEnumerator miniTimerStart()
	{
		while (true) {
			yield return new WaitForSecondsRealtime (1);
			tot++;
		}
		
	}
	
	void setCorrection(int v)
	{
        correction = v - ((int)(NetworkManager.st.ElapsedMilliseconds / 1000)+networkManager.getTimeValue);       
        networkManager.timeValue = networkManager.timeValue + correction;
        correction = 0;
	}

    /// <summary>
    /// Wraps tot back to 0 once it reaches rouletteminitimervalue and clears totflag, so the next
    /// round's countdown branch runs again.
    /// </summary>
    public void setMiniTimerValue(int v)
	{
		waitFlag = false;
		if (v >= rouletteminitimervalue) 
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

    /// <summary>
    /// Sends the whole bet list under MDOS in an MD request. sendFlag is cleared first so
    /// FixedUpdate sends once per round.
    /// </summary>
    public override void SendBetDetails()
    {
        sendFlag = false; 
        emptyflag = false;
        var sob = new SFSObject();
	    sob.PutSFSArray("MDOS", allBets);
		sfxServer.Send(new ExtensionRequest("MD", sob, sfxServer.LastJoinedRoom));
    }

    /// <summary>
    /// Sends an MD request with an empty MDOS array and shows 0 as the total, so the server still
    /// hears from this table in a round without bets.
    /// </summary>
    public void SendEmptyBetDetails()
    {
        sendFlag = false;
        emptyflag = true;
        totalBetLabel.text = "0";
        var sob = new SFSObject();
		     	sob.PutSFSArray("MDOS", new SFSArray());
				sfxServer.Send(new ExtensionRequest("MD", sob, sfxServer.LastJoinedRoom));
    }
	
	/// <summary>
	/// Sets the inner wheel and ball to the result number. Only r1Pos is used, and it is kept in
	/// m_sBallPos for the history row. A non-numeric value makes int.Parse throw, which
	/// wheelResults catches.
	/// </summary>
	public void  DestFinalWheelPosition(string r1Pos, string r2Pos = "", string r3Pos = "")
	{
        nInnerWheel = int.Parse(r1Pos);
         innerWheel.SetResult(nInnerWheel);
         ballManager.SetPosition(int.Parse(r1Pos));
		
         m_sBallPos = r1Pos;
				r1Pos = "";
	}
	
	/// <summary>
	/// Runs once per instance: each stored past result is drawn through results and then added to
	/// the strip. A value that fails to parse is logged but still appended.
	/// </summary>
	void pastResult()
	{
		if(ispastResult)
		{
		    ispastResult = false;
			if(networkManager.gamePastResult.Count > 0)
			{
			      foreach(string res in networkManager.gamePastResult)
			      {  
				  try{
				           int number = int.Parse(res);
				           results.ShowPastResult(number);
				  }catch{
				  	
				  	Debug.Log("exception came in pastresult");
				  }
				   AppendPrevPastResult();
			      }
        }
		}
	}
	
	
	/// <summary>
	/// Keeps the strip at 15 entries: with 15 already stored the oldest is dropped before the new
	/// one is added. The label is then rebuilt from the list.
	/// </summary>
	void AppendPrevPastResult()
	{
		  if(pr.Count > 14)
            {
                pr.RemoveFirst();
            }
                    pr.AddLast(results.previewsResult);
                    previousResultsLabel.text = "";
                    int i = 0;
                    foreach(string list in pr)
                    {
                      if (i < 15)
                      {
                          previousResultsLabel.text += list;
                      }
                      i++; 
                    }
                    results.resultsLabel.text = "";
	}

/// <summary>
/// Clears the shown hand id and win text when a new bet or replay starts.
/// </summary>
void AppendPrevResult()
{
	    hid.text = "";
        winLabel.text = "";
}
/// <summary>
/// Same append as AppendPrevPastResult, but guarded by clr so a result is added once; resultAction
/// resets clr for each new MR.
/// </summary>
void AppendPrevResultHere()
{
    if (!clr)
    {
        if (pr.Count > 14)
        {
            pr.RemoveFirst();
        }
        pr.AddLast(results.previewsResult);
        previousResultsLabel.text = "";
        int i = 0;
        foreach (string list in pr)
        {
            if (i < 15)
            {
                previousResultsLabel.text += list;
            }
            i++;
        }
        clr = true;
    }
}
   /// <summary>
   /// Starts the spin: sound loops, the ball goes back to its base spot, the ball gets velocity and
   /// the base wheel turns.
   /// </summary>
   public override void StartWheelRotation()
	{
		sendSpin = false;
        GetComponent<NERCloseCamMiniTimer>().m_bGetBallPos = false;
        NERBaseRotationMiniTimer.m_bkeepRotating = false;
        GetComponent<AudioSource>().clip = SpinSounds;
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = true;
        ballPosition.position = baseBallPosition;  
        ballPosition.rotation = Quaternion.identity;
        bIsWheelRotating = true;
        isWheelRotating=true;
        ballManager.OnBallAddVelocity();
        baseWheel.StartRotating();
        // The current total is kept as the previous total so Rebet and checkNclearReBet know what
        // a replay costs.
        prevBetTotal = totalBet;
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        rebetButton.SetActive(false);
    // Marks the chips on the table as last round's bets, which are not charged again until
    // replayed.
    bIsnewBet = false;

	}


	
	
	/// <summary>
	/// Selects the 2 chip. lastBetChip is a 1-based index into betChips; the old chip is shrunk
	/// back to 1.0 and made clickable. The new one is scaled to 1.3 and made unclickable so the
	/// current choice stands out. The other AddChip methods do the same with their own value and
	/// index.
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
    		lastBetChip = 1;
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
    		lastBetChip = 2;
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
		if (lastBetChip != 0)
		{
			betChips[lastBetChip - 1].interactable = true;
	    	GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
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
		if (lastBetChip != 0)
		{
			betChips[lastBetChip - 1].interactable = true;
	    	GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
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
		if (lastBetChip != 0)
		{
			betChips[lastBetChip - 1].interactable = true;
	    	GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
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
		if (lastBetChip != 0)
		{
			betChips[lastBetChip - 1].interactable = true;
	    	GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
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
	/// Selects the 3000 chip, index 8, the largest in the set FindChips uses.
	/// </summary>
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
    		lastBetChip = 8;
    		GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
    		betChips[lastBetChip - 1].interactable = false;
    	}
	}
	
	
	/// <summary>
	/// Empties allBets and destroys every chip in allBetsInfo. The total is refunded to dBalance
	/// only when the bets were charged this round; for example a 30 total after a spin is not
	/// refunded. Flags are reset for a fresh first bet.
	/// </summary>
	protected  override void ClearAllBetOnTable()
	{ 
		int sizeOfAllBets = allBets.Size();
        int i = allBets.Size() - 1;
        // Removes from the end until the SFS array is empty, since it offers no clear call here.
        while(allBets.Size()!=0)
        {
            allBets.RemoveElementAt(i); 
            i = allBets.Size() - 1;
        }
		foreach (var nextbetInfo in allBetsInfo)
		{
			foreach (var chips in nextbetInfo.chipsPlaced)
			{
				Destroy(chips.gameObject);
			}
		}
		allBetsInfo.Clear();
		if(bIsnewBet) 
		{	
			dBalance = dBalance + totalBet;
	       balanceLabel.text = string.Format("{0:00.00}", dBalance+fractdBalance);           
		 }     
		prevBetTotal = totalBet;
		totalBet = 0;
		bIsTableMaxBetLimit = false;
		totalBetLabel.text = "";
		winLabel.text = "";
	   
        hid.text = "";
        
		results.ClearBet();
		bIsRebetNSpinOn=false;
        clearButton.SetActive(false);//clear
        doubleButton.SetActive(false);
       bIsnewBet = true;
       bIsInitbet = true;
       bIsRebet = false;
       rebetButton.SetActive(false);
       isdisable = false;
       initmaxbets();
	}
	
	
   /// <summary>
   /// Closes the round after the wheel stops. When an MR reply has arrived it shows the win and
   /// hand id, adds a history row, and loads the balance from the MR reply or from a pending
   /// refresh. It then appends the result to the strip. Without MR it raises the type 10 alert,
   /// which leaves the table. The chips are hidden, not destroyed, so Rebet can show them again.
   /// </summary>
   public override void CheckIfWheelHasStop()
	{
		numWheelStopMoving = numWheelStopMoving + 1;
		int index = 0;
		if (numWheelStopMoving >= index)
		{
			if (bIsSpAmRoulette) {
				GetComponent<NERCloseCamMiniTimer> ().SetCamPosition ();
			}
			numWheelStopMoving = 0;
         if(mrflag)
         {
         	double winamountnew = double.Parse(winAmt);
		    // Rounding to two places: a win of 12.3456 displays and logs as 12.35.
		    winAmt = Math.Round(winamountnew, 2).ToString(); 
                    m_sWon = winAmt;
                    if(!m_sHandID.Equals("0"))
                        {
						if (winamountnew > 0)
						{
	                         winLabel.text = "<color=#11F02EFF> You Won  : "+ winAmt+"</color>";
						}else{
							winLabel.text = " You Won  : "+ winAmt;
						}

                        hid.text = m_sHandID;
                        // resultAction turns a hand id of "0" into "-----", and such hands get no
                        // history row.
                        if(!m_sHandID.Equals("-----"))
                        {	
                        	 HistoryContent();
                        }
                        }
                       else
                        {
                          winLabel.text = "";
                          hid.text = "-----";
                        }
               
                        // A refresh reply that arrived near the result replaces the MR balance
                        // once, and the refresh state is then cleared.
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
                        balanceLabel.text = string.Format("{0:00.00}", dBalance +fractdBalance);
                        AppendPrevResultHere();
			}
			else
			{
			    clr = false;
				AppendPrevResultHere();
				// Type 10 hides the box after 3 seconds and calls LevelSelect.
				showAlertBox("Network Is Unstable To Fetch Results",10);
			}
               if (allBetsInfo != null)
                {
                    foreach (betInfo nextbetInfo in allBetsInfo)
                    {
                        foreach (Transform chips in nextbetInfo.chipsPlaced)
                        {
                            chips.gameObject.SetActive(false);
                        }
                    }
               }
               hideToolTip();

           
            isdisable = true;
            bIsWheelRotating = false;
            isWheelRotating=false;
            mrflag = false;
            refreshatend = true;
            winAmt = "";
		}
        		 this.StartCoroutine("stopCloseCam");
	}

    /// <summary>
    /// Turns off the close-up camera one second after the stop, once the result has been seen.
    /// </summary>
    IEnumerator stopCloseCam()
    {
        yield return new WaitForSeconds(1);
        GetComponent<NERCloseCamMiniTimer>().camPosition.GetComponent<Camera>().enabled = false;
        stopCloseCamCR();
    }
	void stopCloseCamCR()
	{
		StopCoroutine("stopCloseCam");
	}

    /// <summary>
    /// Shows a message and hides it after 2 seconds through showAlertBox type 1.
    /// </summary>
    public void ShowTweenLabel(string label)
    {

        showAlertBox(label,1);
    }

    public void ShowTweenLabel1(string label)
   {
        alert.text = "Alert !";
        AlertBox.SetActive(true);
        AlertLabel.GetComponent<Text>().text = label; 
        StartCoroutine(HideAlert());
    }

    /// <summary>
    /// Removes the first bet matching type and position from both lists at the same index. Its
    /// amount comes off the per-number shares and the total. In normal play the amount is refunded.
    /// In replay mode the remaining total is charged as this round's play and the round is marked
    /// as new.
    /// </summary>
    public void RemoveBet(int _betType, string _betPos)
    {
       
        SFSObject eachBet = new SFSObject();
    	int deleteBetIndex = 0;
        bool bIsFound = false;
           for (int i=0; i<allBets.Size(); i++)
           {
               eachBet = (SFSObject) allBets.GetSFSObject(i);
                // Matches on both type and position string; the same position string under another
                // type is a different bet.
                if (eachBet.GetInt(betType) == _betType && eachBet.GetUtfString(betPosition) == _betPos) 
                {
                    
                    if(!bIsRebetNSpinOn)
                    {
                    double betamt = eachBet.GetDouble(betAmount);
							clearBetamountsArray(getnos(_betType,int.Parse(_betPos)),betamt);
                    totalBet = totalBet - betamt;
                    totalBetLabel.text = totalBet.ToString();
                    dBalance = dBalance + betamt;
                    balanceLabel.text = string.Format("{0:00.00}", dBalance+fractdBalance);
                    }else
                    {
                    	double betamt = eachBet.GetDouble(betAmount);
							clearBetamountsArray(getnos(_betType,int.Parse(_betPos)),betamt);
                    		totalBet = totalBet - betamt;
                    
                    // First removal from an uncharged replay: after subtracting the removed bet,
                    // the rest of the total is taken from the balance.
                    if (!bIsnewBet) {
							prevBetTotal = 0;
							dBalance = dBalance - totalBet;
							bIsnewBet = true;
							bIsRebetNSpinOn=false;
							bIsRebet = true;
						}
                    
                    totalBetLabel.text = totalBet.ToString();
                    prevBetTotal = totalBet;
                    }
                    balanceLabel.text = string.Format("{0:00.00}", dBalance+fractdBalance);
                    foreach (Transform chips in allBetsInfo[i].chipsPlaced)
                    { 
                        Destroy(chips.gameObject);
                    }
                    deleteBetIndex = i;
                    bIsFound = true;
                    break;
                    
                }
              
           }

           // Removing from allBets and allBetsInfo together keeps their indexes paired.
           if (bIsFound) {
               allBets.RemoveElementAt(deleteBetIndex);
               allBetsInfo.RemoveAt(deleteBetIndex);
               if (bIsTableMaxBetLimit) {
                   bIsTableMaxBetLimit = false;
               }
           } 
             try
               {
                   if (allBets.Size() <= 0 || allBets == null)
                   {
                       clearButton.SetActive(false);//clear
                       doubleButton.SetActive(false);

                   }
               }
               catch (Exception e)
               {

               }     	

    }
    
	/// <summary>
	/// Clears the table only when the wheel is idle, no refresh is pending and betting is open;
	/// otherwise a reason is shown.
	/// </summary>
	public void ClearAllBet()
	{ 
		if (isWheelRotating)
		{
			ShowTweenLabel("Please wait");
		}
		else
		{
		    if (isRefreshChips)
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
                 else
                {
					if (!BetAcceptFlag)
					{
                        ShowTweenLabel("No More Play Please");

                    }
				}
			}
		}
	}
	
	
	void AnimateChipClear()
	{
		StartCoroutine("WaitAndClear");
	}
	
	void RestorePreviousResults()
	{
		previousResultsLabel.text = "";
	}
	
	/// <summary>
	/// The zero-second wait puts the clear off to the next frame.
	/// </summary>
	IEnumerator WaitAndClear()
	{
		yield return new WaitForSeconds(0.0f);
		ClearAllBetOnTable();
	}
	/// <summary>
	/// Replays last round's bets. They stay in allBets after a spin, so the previous total is
	/// charged again and the hidden chips are shown. bIsRebet then makes FixedUpdate send the same
	/// list. If the balance cannot cover the total, the table is cleared instead.
	/// </summary>
	public void Rebet()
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
			if (!bIsWheelRotating)
			{    
				 if (dBalance-totalBet>=0)
    				  {
    				  	dBalance = dBalance - totalBet;
				        balanceLabel.text = string.Format("{0:00.00}", dBalance+fractdBalance);
                        bIsnewBet = true;
                        bIsInitbet = false;
				       AppendPrevResult();
				       results.ClearBet();
				       bIsRebetNSpinOn = false;
                            rebetButton.SetActive(false);
                        clearButton.SetActive(true);
                        doubleButton.SetActive(true);
				        var enumerator = allBetsInfo.GetEnumerator();
                        while (enumerator.MoveNext())
				        {
                            foreach (var chips in enumerator.Current.chipsPlaced)
                            {
                                chips.gameObject.SetActive(true);
                            }
				        }

				        totalBetLabel.text = prevBetTotal.ToString();
                        bIsRebet = true;
			            winLabel.text = "";
				
            }
            else
            {
				ShowTweenLabel("Insufficient Balance");
				rebetButton.SetActive(false);
				ClearAllBet();
            }
			}    
		}
	}
	
	
	/// <summary>
	/// True if doubling any single bet would exceed the max stored with it; a 60 bet with max 100
	/// gives 120 &gt; 100 and returns true.
	/// </summary>
	public bool isAnyBetReachedMaxBet()
	{
		bool flag = false;
		SFSObject eachBet = new SFSObject();
		for(int i=0;i<allBets.Size()&&!flag;i++)
		{
			eachBet = (SFSObject)allBets.GetSFSObject(i);
			double betamount = eachBet.GetDouble(betAmount);
			Double maxamountOfThisBet = 0 +eachBet.GetInt(maxbetlimit);
			if((betamount+betamount)>maxamountOfThisBet)
			{
				flag = true;
			}
		}
		return flag;
	}
	
	/// <summary>
	/// Returns true while every number's share could be doubled within STRAIGHTMAX; a share of 6000
	/// doubles to 12000 and returns false.
	/// </summary>
	bool isStriaghtPlayReached()
	{
		bool nstraight = true;
		for(int i=0;i<doublearrbets.Length&&nstraight;i++)
		{
			if((doublearrbets[i]+doublearrbets[i])>STRAIGHTMAX)
			{
				nstraight = false;
			}
		}	
	return nstraight;
	}
	
	/// <summary>
	/// Doubles each bet on the table after the straight limit, per-bet max and balance checks pass.
	/// Each bet is raised to twice its amount or trimmed to its own max, and the total is capped at
	/// maxTotalBetLimit. The chip stack is rebuilt where the bet's first chip sat, and every
	/// per-number share is then doubled.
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
				if(!isStriaghtPlayReached())
				{
					ShowTweenLabel("Max Straight Bet Reached ");
				}
				else if(isAnyBetReachedMaxBet())
				{
					ShowTweenLabel("Some Bets Will Reach MaxBet Limit, While Doing Double");
				}
                else if(totalBet > dBalance || (!bIsnewBet && totalBet + totalBet > dBalance))
                {
				    ShowTweenLabel("Insufficient Balance!");
                }
				else
				{
				if (!bIsWheelRotating && dBalance-totalBet >= 0 && BetAcceptFlag) {
			if (dBalance - totalBet >= 0) {
				// Bets carried from the previous round are charged once here before the doubling
				// amounts are taken.
				if (!bIsnewBet)
					dBalance = dBalance - totalBet;
			}
			bIsnewBet = true;
			results.ClearBet();
			AppendPrevResult();
			bIsRebetNSpinOn=false;
			var eachBet = new SFSObject();
			for (int i=0; i<allBets.Size(); i++)
			{
				double betamt = (allBets.GetSFSObject(i) as SFSObject).GetDouble(betAmount);
				
				if(totalBet >= maxTotalBetLimit)
				 {
					
					 return;
				}
				
				    if (betamt==allBetsInfo[i].maxBet) {
                    ShowTweenLabel("Max Bet Limit Reached!");
				   }
				    else {
				     // Capping example: a 50 bet with max 80 would double to 100, so only 30 is
				     // added and the bet becomes 80.
				     if (betamt+betamt >= allBetsInfo[i].maxBet) {
					     double correctionAmt = allBetsInfo[i].maxBet - (betamt);
					     totalBet = totalBet + correctionAmt;
					     betamt = allBetsInfo[i].maxBet;
					     dBalance = dBalance - correctionAmt;
					    if (dBalance<0) return;
					     balanceLabel.text = string.Format("{0:00.00}", dBalance+fractdBalance);
				     }
				     else {
				     	
				     	totalBet = totalBet + betamt;
					     dBalance = dBalance - betamt;
					     if (dBalance<0) return;
					
					     balanceLabel.text = string.Format("{0:00.00}", dBalance+fractdBalance);
					     betamt = betamt + betamt;
				     }
				    // Table cap: any excess over maxTotalBetLimit is returned to the balance and
				    // taken off this bet, and bIsTableMaxBetLimit blocks further chips.
				    if(totalBet > maxTotalBetLimit)
				    {
				     	  dBalance = dBalance + (totalBet - maxTotalBetLimit);
				     	  balanceLabel.text = string.Format("{0:00.00}", dBalance+fractdBalance);
				     	  betamt = maxTotalBetLimit - (totalBet-betamt);
				     	  totalBet = maxTotalBetLimit;
				     	  bIsTableMaxBetLimit = true;
				     }
				     	 totalBetLabel.text = totalBet.ToString(); 
				        List<Transform>  tempchipslist = allBetsInfo[i].chipsPlaced;
				        // The first chip's position is read before the old chips are destroyed, so
				        // the new stack is built at the same spot.
				        chipPos =tempchipslist[0].position;
				        
                        removePlacedChips(allBetsInfo , i);
				        try{
				        List<double> ChipType = FindChips(betamt);
				        List<Transform> chiplist=new List<Transform>();
			            foreach (var item in ChipType)
			            {
			                chiplist.Add(InstantiateChip(item, pfChipPlaced));
			            }
				        // The rebuilt entry replaces the old one at index i, keeping it paired
				        // with allBets[i].
				        allBetsInfo[i] = new betInfo(chiplist, null, allBetsInfo[i].maxBet);
				        }
				        catch(Exception e)
				        {
				        	Debug.Log("exception in double bet");
				        }
				    
				     (allBets.GetSFSObject(i) as SFSObject).PutDouble(betAmount, betamt);
				    }
				}

				doubleStriaghtBets();
			}
            else
            {
 					if (!BetAcceptFlag)
					{
                        ShowTweenLabel("No More Play Please");

                    } 
            }
				}
		  }
		}
	}
	
	
	/// <summary>
	/// Doubles every per-number share to match a completed DoubleBet.
	/// </summary>
	void doubleStriaghtBets()
	{
		for(int i= 0;i<doublearrbets.Length;i++)
		{
			doublearrbets[i] = (doublearrbets[i]*2);
		}
	}

    public void RefreshChips()
    {
        stopBlinkRefresh();
    }
    void strtBlinkRefresh()
    {
        RefreshButton.SetActive(true);
        StartCoroutine("blinkButton"); 

    }

    /// <summary>
    /// Accepts a pending refresh: stops the blink, adds refreshAmt to the balance and splits the
    /// sum again into integer and fraction parts.
    /// </summary>
    void stopBlinkRefresh()
    {
     StopCoroutine("blinkButton");
     isRefreshChips = false;
     RefreshButton.SetActive(false);
     dBalance += refreshAmt;
     refreshAmt = 0;
     double_dBalance = dBalance+fractdBalance;
     dBalance = (int)double_dBalance;  
     fractdBalance = double_dBalance - dBalance;
     balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
     isRefreshTaken = false;

    }

    /// <summary>
    /// Swaps the refresh button between two sprites every 0.4 seconds, and stops the blink once tot
    /// enters the 35–39 window.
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
            if (tot >= redZone && tot < (totalTimer))
            {
                stopBlinkRefresh();
            }
            
        }
    }
    /// <summary>
    /// Leaves the room, asks the server for chips and detaches the response listener, so no replies
    /// reach this table after leaving.
    /// </summary>
    public void LevelSelect()
    {
        isleavetableClick = true;
        sfxServer.Send(new LeaveRoomRequest());
        sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
        reset();
    }

    public void quitApplicationHere()
    {
        showAlertBox("Please Wait Network is not Responding", 2);
    }

    void sendLeaveTableCommand()
    {
    }
    
    

    /// <summary>
    /// Loads the main menu scene and removes this component.
    /// </summary>
    void loadLobby()
    {
        Application.LoadLevel("MainMenu");
        Destroy(this);
    }
    
    void reset()
    {
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        
    }
    
    
  	/// <summary>
  	/// Takes an equal share of betamt off each covered number. A number is reduced only if its
  	/// rounded stake is at least the rounded share; 10 on a split takes 5 from each of two numbers.
  	/// </summary>
  	void clearBetamountsArray(int[] clearson,double betamt)
  	{
  		double perchipbetamt = betamt/(clearson.Length);
  		for(int i=0;i<clearson.Length;i++)
  		{
  			if(Math.Round(doublearrbets[clearson[i]]) >= Math.Round(perchipbetamt))
  			{
  				doublearrbets[clearson[i]] = (doublearrbets[clearson[i]] - perchipbetamt);
  			}
  		}
  	}
  	
  	void updatePayoutsDetails()
  	{
   	}

	/// <summary>
	/// Lists the numbers a bet covers, from bet type and position; the results index doublearrbets.
	/// Unknown types or positions return null.
	/// </summary>
	public int[] getnos(int bettype, int betpos)
	{
		switch (bettype)
		{
			case OTHERBETS:
				switch (betpos)
				{
					// Position 1 yields 1,3,5,7,9,12,14,16,18,19,21,23,25,27,30,32,34,36; position
					// 2 yields the other eighteen of 1 to 36.
					case 1:
					{
						int[] nos = new int[18];
						for (int i = 0; i < 18; i++)
						{
							if (i < 5 || (i > 8 && i < 14))
								nos[i] = 2 * i + 1;
							else
								nos[i] = 2 * (i + 1);
						}
						return nos;
					}
					case 2:
					{
						int[] nos = new int[18];
						for (int i = 0; i < 18; i++)
						{
							if (i < 5 || (i > 8 && i < 14))
								nos[i] = 2 * (i + 1);
							else
								nos[i] = 2 * i + 1;
						}
						return nos;
					}
					// Positions 3 to 6: all evens, all odds, 1 to 18 and 19 to 36.
					case 3:
					{
						int[] nos = new int[18];
						for (int i = 0; i < 18; i++)
						{
							nos[i] = 2 * (i + 1);
						}
						return nos;
					}
					case 4:
					{
						int[] nos = new int[18];
						for (int i = 0; i < 18; i++)
						{
							nos[i] = 2 * i + 1;
						}
						return nos;
					}
					case 5:
					{
						int[] nos = new int[18];
						for (int i = 0; i < 18; i++)
						{
							nos[i] = i + 1;
						}
						return nos;
					}
					case 6:
					{
						int[] nos = new int[18];
						for (int i = 0; i < 18; i++)
						{
							nos[i] = i + 19;
						}
						return nos;
					}
				}
				break;
			case STRAIGHT:
				return new int[] { betpos };
			// Splits are grouped by (betpos - 1) / 11. Positions 1–11 pair a number with the one 3
			// above (1 → 1,4), 12–22 do so from the second column (12 → 2,5) and 23–33 from the
			// third (23 → 3,6).
			case SPLIT:
			{
				int[] nos = new int[2];
				switch ((betpos - 1) / 11)
				{
					case 0:
						nos[0] = 3 * betpos - 2;
						nos[1] = 3 * betpos + 1;
						break;
					case 1:
						nos[0] = 3 * (betpos - 11) - 1;
						nos[1] = 3 * (betpos - 11) + 2;
						break;
					case 2:
						nos[0] = 3 * (betpos - 22);
						nos[1] = 3 * (betpos - 22) + 3;
						break;
					// Positions 34 and up pair side-by-side numbers: 34 → 1,2, 35 → 4,5, and from
					// 46 the pairs move one number right (46 → 2,3).
					case 3:
					case 4:
					case 5:
						nos[0] = 3 * ((betpos - 34) % 12) + 1 + (betpos - 34) / 12;
						nos[1] = 3 * ((betpos - 34) % 12) + 2 + (betpos - 34) / 12;
						break;
				}
				return nos;
			}
			// Street position n covers 3n-2 to 3n; position 1 covers 1,2,3.
			case STREET:
				return new int[] { 3 * betpos - 2, 3 * betpos - 1, 3 * betpos };
			case CORNER:
			{
				int[] nos = new int[4];
				// Corners below 12 start at the first column (1 → 1,2,4,5); from 12 on they use
				// (betpos + 1) % 12 and start one column right (12 → 2,3,5,6).
				if (betpos < 12)
				{
					nos[0] = 3 * betpos - 2;
					nos[1] = 3 * betpos - 1;
					nos[2] = 3 * betpos + 1;
					nos[3] = 3 * betpos + 2;
				}
				else
				{
					nos[0] = 3 * ((betpos + 1) % 12) - 1;
					nos[1] = 3 * ((betpos + 1) % 12);
					nos[2] = 3 * ((betpos + 1) % 12) + 2;
					nos[3] = 3 * ((betpos + 1) % 12) + 3;
				}
				return nos;
			}
			// Fixed lists for positions next to 0; 37 also appears here. Positions 4 and 7 have no
			// entry and reach the null return.
			case FIVE:
				switch (betpos)
				{
					case 1: return new int[] { 0, 37 };
					case 2: return new int[] { 0, 1 };
					case 3: return new int[] { 0, 2 };
					case 5: return new int[] { 3, 0 };
					case 6: return new int[] { 0, 1, 2 };
					case 8: return new int[] { 2, 0, 3 };
					case 9: return new int[] { 0, 1, 2, 3 };
				}
				break;
			// Line position n covers six numbers 3n-2 to 3n+3; position 1 covers 1 to 6.
			case LINE:
				return new int[] { 3 * betpos - 2, 3 * betpos - 1, 3 * betpos, 3 * betpos + 1, 3 * betpos + 2, 3 * betpos + 3 };
			case DOZEN:
				switch (betpos)
				{
					case 1:
					{
						int[] nos = new int[12];
						for (int i = 0; i < 12; i++)
						{
							nos[i] = i + 1;
						}
						return nos;
					}
					case 2:
					{
						int[] nos = new int[12];
						for (int i = 0; i < 12; i++)
						{
							nos[i] = 12 + (i + 1);
						}
						return nos;
					}
					case 3:
					{
						int[] nos = new int[12];
						for (int i = 0; i < 12; i++)
						{
							nos[i] = 24 + (i + 1);
						}
						return nos;
					}
				}
				break;
			// Column n covers 3i + n for i from 0 to 11; column 1 is 1,4,...,34.
			case COLUMN:
				switch (betpos)
				{
					case 1:
					{
						int[] nos = new int[12];
						for (int i = 0; i < 12; i++)
						{
							nos[i] = 3 * i + 1;
						}
						return nos;
					}
					case 2:
					{
						int[] nos = new int[12];
						for (int i = 0; i < 12; i++)
						{
							nos[i] = 3 * i + 2;
						}
						return nos;
					}
					case 3:
					{
						int[] nos = new int[12];
						for (int i = 0; i < 12; i++)
						{
							nos[i] = 3 * i + 3;
						}
						return nos;
					}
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
	
	private bool isdisable=false;
    public Text payoutforstraight, payoutforsplit, payoutforstreet, payoutforcorner, payoutfordozen, payoutforevenodd, payoutforsix;

    /// <summary>
    /// Fills numberNames: keys 0 to 36 map to five numbers each, including the key itself, and keys
    /// 37 to 39 map to longer lists. Neighbour bets split these strings on commas.
    /// </summary>
    private void addNeighbourBets()
	{
			
        //adding neighbour numbers
    	numberNames.Add(0,"0,3,15,26,32");
    	numberNames.Add(1,"1,14,16,20,33");
    	numberNames.Add(2,"2,4,17,21,25");
    	numberNames.Add(3,"0,3,12,26,35");
    	numberNames.Add(4,"2,4,15,19,21");
    	numberNames.Add(5,"5,10,16,23,24");
    	numberNames.Add(6,"6,13,17,27,34");
    	numberNames.Add(7,"7,12,18,28,29");
    	numberNames.Add(8,"8,10,11,23,30");
    	numberNames.Add(9,"9,14,18,22,31");
    	numberNames.Add(10,"5,8,10,23,24");
    	numberNames.Add(11,"8,11,13,30,36");
    	numberNames.Add(12,"3,7,12,28,35");
    	numberNames.Add(13,"6,11,13,27,36");
    	numberNames.Add(14,"1,9,14,20,31");
    	numberNames.Add(15,"0,4,15,19,32");
    	numberNames.Add(16,"1,5,16,24,33");
    	numberNames.Add(17,"2,6,17,25,34");
    	numberNames.Add(18,"7,9,18,22,29");
    	numberNames.Add(19,"4,15,19,21,32");
    	numberNames.Add(20,"1,14,20,31,33");
    	numberNames.Add(21,"2,4,19,21,25");
    	numberNames.Add(22,"9,18,22,29,31");
    	numberNames.Add(23,"5,8,10,23,30");
    	numberNames.Add(24,"5,10,16,24,33");
    	numberNames.Add(25,"2,17,21,25,34");
    	numberNames.Add(26,"0,3,26,32,35");
    	numberNames.Add(27,"6,13,27,34,36");
    	numberNames.Add(28,"7,12,28,29,35");
    	numberNames.Add(29,"7,18,22,28,29");
    	numberNames.Add(30,"8,11,23,30,36");
    	numberNames.Add(31,"9,14,20,22,31");
    	numberNames.Add(32,"0,15,19,26,32");
    	numberNames.Add(33,"1,16,20,24,33");
    	numberNames.Add(34,"6,17,25,27,34");
    	numberNames.Add(35,"3,12,26,28,35");
    	numberNames.Add(36,"11,13,27,30,36");
    	numberNames.Add(37,"5,10,8,11,13,16,23,24,27,30,33,36");
    	numberNames.Add(38,"1,6,9,14,17,20,31,34");
    	numberNames.Add(39,"0,2,3,4,7,12,15,18,19,21,22,25,26,28,29,32,35");
    }
	
	/// <summary>
	/// Scans numberNames for keyPos and returns its list; a missing key yields an empty string.
	/// </summary>
	string getNumbersList(int keyPos)
	{
	   string numberslist = "";
	   foreach(var entry in numberNames)
       {
       	    if(entry.Key == keyPos)
       	    {
       	    	numberslist = entry.Value;
       	    	break;
       	    }
       }
       return numberslist;
	}
	
	/// <summary>
	/// Places a neighbour bet as separate bets: each listed number indexes betRegions, and that
	/// region's type, name, position and limits go through the five-argument AddSFSBetObject.
	/// </summary>
	public override void AddSFSBetObject(NERAllBetsMiniTimer betRegion)
	{
		string[] nlist = NeighbourbetsList(betRegion);
   	   
		foreach(string s in nlist)
   	   {
   	   	   int keyvalue = int.Parse(s);
   	   	   AddSFSBetObject(((int) betRegions[keyvalue].betType),betRegions[keyvalue].name,betRegions[keyvalue].transform.position,betRegions[keyvalue].minBetLimit,betRegions[keyvalue].maxBetLimit);
   	   } 	
   	 
   	  
	}
	
	/// <summary>
	/// Sums the amounts already placed on every region in the neighbour list, for the tooltip.
	/// </summary>
	public double getNeighbourBetsAmt(NERAllBetsMiniTimer betRegion)
	{
	  string[] nlist= NeighbourbetsList(betRegion);
   	  double neighbourbetamt = 0;
	  foreach(string s in nlist)
   	   {
   	   	   int keyvalue = int.Parse(s);
   	   	   neighbourbetamt+= getBetAmtOnPos(((int) betRegions[keyvalue].betType),betRegions[keyvalue].name);
   	   } 	
   	  
   	   return neighbourbetamt;
	}
	
	/// <summary>
	/// The region's name is parsed as the numberNames key, so these regions must be named with
	/// integers.
	/// </summary>
	string[] NeighbourbetsList(NERAllBetsMiniTimer betRegion)
	{
	    int sele = int.Parse(betRegion.name);
	    string  numbersNList = getNumbersList(sele);
   	    string[] nlist = numbersNList.Split(',');
   		return nlist;
	}
	
	
	public override void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, 
			ref Collider _betCollider, int _minBet, int _maxBet)
	{ 	
	}
	
	public void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, 
			int _minBet, int _maxBet)
	{
   	   // While the Replay button is up, chip clicks are refused until the player replays or
   	   // removes a bet.
   	   if (bIsRebetNSpinOn) 
		{
		    bool flag = rebetButton.active;
                    ShowTweenLabel("Please click on Replay button");
                   
		}
		else 
		{
			// Rejects the chip if its share would push any covered number past STRAIGHTMAX.
			if(checkMaxBetForStraightBets(getnos(_betType,int.Parse(_betPos)),betAmt)) {
			  ShowTweenLabel ("Straight play should be less than " + STRAIGHTMAX.ToString ());
			} else {
				// A result animation still on screen is cleared before a new bet goes down.
				if (results.isAnim)
				{
				    results.ClearBet();
				    AppendPrevResult();
				}
                winLabel.text = "";
				if (checkValidness(_betType, _betPos, _minBet, _maxBet, betAmt)) {
                    // Last round's bets are still shown but uncharged: if the balance covers them
                    // they are charged now, otherwise checkNclearReBet clears the table.
                    if (!bIsnewBet)
					{
						if (checkNclearReBet()) {
							totalBet = prevBetTotal;
							prevBetTotal = 0;
							dBalance = dBalance - totalBet;
							bIsnewBet = true;
							bIsRebetNSpinOn=false;
						}
						else
						{
							prevBetTotal = 0;
							bIsnewBet = true;
							bIsRebetNSpinOn=false;
						}
					}
			// The chip is trimmed first to the spot's max and then to the balance. For example, a
			// 100 chip with 40 left and nothing on a spot with minimum 2 places 40.
			double tempBetAmt = betAmt;
			
			if (tempBetAmt>_maxBet)
			{
				tempBetAmt = _maxBet;
				ShowTweenLabel("Max Bet Limit Reached!");
			}
			
			
			if (tempBetAmt>dBalance)
			{
                if ((getBetAmtOnPos(_betType, _betPos) + dBalance) > _minBet)
				{
					tempBetAmt = dBalance;
				}
				else
				{
					ShowTweenLabel("Insufficient balance to play");
					return; 
				}
			}
			
			// Returns true when a bet already sits on this spot; it then either merged the chip
			// into it or refused it.
			if (!CheckForOverrideBet(_betPos, _betType, tempBetAmt, _maxBet, _betPosition))
			{

				// A chip that would take the table total past maxTotalBetLimit is refused whole
				// rather than trimmed.
				if(totalBet + tempBetAmt>maxTotalBetLimit)
				{
					 ShowTweenLabel("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
					 return;
				 }else
				 {
	                totalBet = totalBet + tempBetAmt;
				 }
				if (totalBet>maxTotalBetLimit)
				{
					tempBetAmt = maxTotalBetLimit - (totalBet-tempBetAmt);
					totalBet = maxTotalBetLimit;
					bIsTableMaxBetLimit = true;
					ShowTweenLabel("Max Bet Limit Reached!");
				}
				GetComponent<AudioSource>().clip = clipSound;
				GetComponent<AudioSource>().Play();
				totalBetLabel.text = totalBet.ToString();
				dBalance = dBalance - tempBetAmt;
				// Each number the bet covers gets an equal share for the straight limit.
				int[] ptotemp = getnos(_betType,int.Parse(_betPos));
				updateBetamounts(ptotemp,tempBetAmt);
				balanceLabel.text = string.Format("{0:00.00}", dBalance+fractdBalance);

				Transform newChip = Instantiate(pfChipPlaced);
				// The chip sprite is looked up by the text of the largest chip value that fits in
				// the amount, so a balance-trimmed amount shows that chip.
				newChip.GetComponent<Image> ().sprite = SpriteChips.First (x => x.name.Equals (FindChips (tempBetAmt)[0].ToString ()));
				newChip.SetParent(placement,false);
				newChip.localScale = new Vector3(1, 1, 1);
				newChip.position = _betPosition;
				newChip.localEulerAngles = new Vector3(0,0,0);
				
				// The chip entry and the SFS bet are added together so index i refers to the same
				// bet in both lists.
				allBetsInfo.Add(new betInfo(newChip, null, _maxBet));

				SFSObject sob = new SFSObject();
		        sob.PutInt(betType, _betType);
		        sob.PutUtfString(betPosition, _betPos);
		        sob.PutDouble(betAmount, tempBetAmt);
                sob.PutInt(maxbetlimit, _maxBet);
		        allBets.AddSFSObject(sob);
				
				 // Clear and Double appear with the first chip of a round, and Replay is hidden.
				 if(clearButton.active==false)
	              {
	                  clearButton.SetActive (true);//clear
	                  doubleButton.SetActive (true);
                      rebetButton.SetActive(false);

                 }
			}
		} 
	}
  }
  }
	
	
	/// <summary>
	/// Returns true if adding an equal share of betamt would take any covered number over
	/// STRAIGHTMAX. A split of 10 gives 5 per number, so a number already at 9998 is refused. Both
	/// values are rounded to two places first.
	/// </summary>
	bool checkMaxBetForStraightBets(int [] betson,double betamt)
	{
		bool nstraight = false;
		double num_bet_on = (double)betson.Length;
		double chip_amt_per_number = betamt/num_bet_on;
		for(int i=0;i<betson.Length&&!nstraight;i++)
		{
			if((Utils.getCustomRoundedNumber(doublearrbets[betson[i]],2)+Utils.getCustomRoundedNumber(chip_amt_per_number,2)-STRAIGHTMAX)>0)
			{
				nstraight = true;
			}
		}
		return nstraight;
	}
	
	/// <summary>
	/// Adds an equal share of amt to each covered number; a 12 street bet adds 4 to each of three
	/// numbers.
	/// </summary>
	void updateBetamounts(int[] betson,double amt)
	{
		double perchipamount = (double)amt/(double)betson.Length;
		for(int i=0;i<betson.Length;i++)
		{
			doublearrbets[betson[i]] = doublearrbets[betson[i]]+perchipamount;
		}
	}

    /// <summary>
    /// Merges a new chip into an existing bet on the same type and position, and returns false if
    /// there is none. It refuses, with a message, when the spot is at its max, the table cap is
    /// hit, or the sum would pass either limit. On success it updates totals, balance and
    /// per-number shares and rebuilds the chip stack.
    /// </summary>
    private bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet, Vector3 _betPosition)
    {
        double diff = 0;

        individualMaxFlag = false;
        totalMaxFlag = false;
        double currentTotal = totalBet;
        double holdAmount = 0;
        SFSObject eachBet = new SFSObject();
            for (int i = 0; i < allBets.Size(); i++)
            {
                holdAmount = 0;
                 eachBet = (SFSObject) allBets.GetSFSObject(i);
                // Bets are matched on both position string and type.
                if (_betPos == eachBet.GetUtfString(betPosition) && _betType == eachBet.GetInt(betType)) {
                    if (eachBet.GetDouble (betAmount) == _maxBet || bIsTableMaxBetLimit)
					{
						ShowTweenLabel("Max Bet Limit Reached!");
						return true;
					}
					double tempAmt = amt;
					holdAmount = eachBet.GetDouble (betAmount);
                    // amt now holds the merged amount; tempAmt keeps the chip alone for total and
                    // balance updates.
                    amt = amt + eachBet.GetDouble(betAmount);
                    
                      if((tempAmt+currentTotal)>maxTotalBetLimit)
						{
						  ShowTweenLabel("Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!");
						  return true;
						}
						else if(amt>maxTotalBetLimit)
						{
						  ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
						  return true;
						}
						else if(amt>(_maxBet))
					    {
							  ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
							  return true;
						}
						// currentTotal starts at totalBet and includes this chip only after the
						// limit checks pass.
						currentTotal=currentTotal+tempAmt;
					  if(currentTotal>maxTotalBetLimit)
					  {
						  if(individualMaxFlag==false)
						  {
							 diff=_maxBet-totalBet;
							 amt=diff+holdAmount;

						  }
						  ShowTweenLabel("amt"+amt.ToString()+"TempAmt"+tempAmt.ToString()+"totalBet"+totalBet.ToString()+"holdAmount"+holdAmount.ToString());
						  totalBet=maxTotalBetLimit;
						  bIsTableMaxBetLimit=true;

						  totalMaxFlag=true;
					  }else{
						   totalBet=currentTotal;
					  }
                      if (individualMaxFlag)
						{
							dBalance = dBalance - tempAmt;
							
						   int[] chipsonstemp = getnos(_betType,int.Parse(_betPos));
						   updateBetamounts(chipsonstemp,tempAmt);
						}else if(totalMaxFlag)
						{
							dBalance = dBalance - diff;
							int[] chipsonstemp = getnos(_betType,int.Parse(_betPos));
						    updateBetamounts(chipsonstemp,diff);
						}else{
						   dBalance = dBalance - tempAmt;
						   int[] chipsonstemp = getnos(_betType,int.Parse(_betPos));
						   updateBetamounts(chipsonstemp,tempAmt);
						}
						balanceLabel.text = string.Format("{0:00.00}", dBalance+fractdBalance);
						totalBetLabel.text = totalBet.ToString();
						
						// The old chips are destroyed and the stack is rebuilt from the merged
						// amount at the clicked position.
						removePlacedChips(allBetsInfo, i);
						chipPos = _betPosition;
						
						List<double> ChipType = FindChips(amt);
						List<Transform>  tempchipslist=new List<Transform>();

			            foreach (var item in ChipType)
			            {
			                tempchipslist.Add(InstantiateChip(item, pfChipPlaced));
			            }
						
						allBetsInfo[i] = new betInfo(tempchipslist, null, _maxBet);
						// The SFS entry gets the merged amount, so the next MD send carries the
						// new stake for this spot.
						allBets.GetSFSObject(i).PutDouble(betAmount, amt);
                        GetComponent<AudioSource>().clip = clipSound;
                        GetComponent<AudioSource>().Play();
                        return true;
                   }
			}

            return false;
    }
	
	/// <summary>
	/// Spawns a chip whose sprite name equals the amount's text (for example "50") at chipPos, then
	/// raises chipPos for the next chip in the stack.
	/// </summary>
	Transform InstantiateChip(double betamt, Transform pfChip)
	{
		Transform newChip = (Transform)Instantiate(pfChip);
		newChip.GetComponent<Image> ().sprite = SpriteChips.First (x => x.name.Equals (betamt.ToString ()));
		newChip.SetParent(placement, false);
		newChip.localScale = new Vector3(1, 1, 1);
		newChip.position = chipPos;
		chipPos.Set(chipPos.x, chipPos.y + 0.01f, chipPos.z);
		newChip.localEulerAngles = new Vector3(0, 0, 0);
		return newChip;
	}
	
	/// <summary>
	/// Destroys every chip object of entry i; errors are logged and ignored.
	/// </summary>
	void removePlacedChips(List<betInfo> allBetsInfo , int i )
	{
        try
        {
            int temp = 0;
            foreach (var chips in allBetsInfo[i].chipsPlaced)
            {
                temp++;
                Destroy(chips.gameObject);
            }
        }
        catch (Exception e) { Debug.Log("while removing error"); }
	}
	
	/// <summary>
	/// Breaks an amount into chips, largest first, reusing a chip while it still fits. 17 becomes
	/// 10, 5, 2. A leftover under 2 adds one more 2, so 3 becomes 2, 2.
	/// </summary>
	List<double> FindChips(double betamt)
	{
		double[] chips = new double[]{2,5,10,50,100,500,1000,3000};
		List<double> chiplist = new List<double>();
		// The i++ after a match cancels the loop's i--, so the same chip is tried again.
		for(int i=chips.Length-1;i>=0;i--)
		{
			if(betamt >= chips[i])
			{
				chiplist.Add(chips[i]);
				betamt -= chips[i];
				if(betamt==0)
				{
					break;
				}
				else i++;
			}
			else if(i == 0)
			{
				chiplist.Add(chips[i]);
				break;
			}
		}
		return chiplist;
	}
	
	/// <summary>
	/// Shows the amount on a spot when it exceeds 1. Bet type 10 shows the summed neighbour bets
	/// instead of the spot's own amount.
	/// </summary>
	public void showToolTip(int _betType, string _betPos,Vector3 position,NERAllBetsMiniTimer betRegion)
	{
	    if(_betType!=10)
	    {
	    double betonNum = getBetAmtOnPos(_betType, _betPos);
	    if(betonNum > 1)
	    {
        tooltip.SetActive(true);
        tooltip.transform.position = position;
        tooltip.GetComponentInChildren<Text>().text = betonNum.ToString();
        toolStatus = true;
	    }
	    }
	    else
	    {
	    double neighbourbets = getNeighbourBetsAmt(betRegion);
	    if(neighbourbets > 1)
	    {
			tooltip.SetActive(true);
	        tooltip.transform.position = position;
	        tooltip.GetComponentInChildren<Text>().text = neighbourbets.ToString();
	        toolStatus = true;
	    }	
    	}
	}
	
	/// <summary>
	/// Hides the tooltip and clears its text, if it is showing.
	/// </summary>
	public void hideToolTip()
	{
		if(toolStatus)
		{
			tooltip.SetActive(false);
	        tooltip.GetComponentInChildren<Text>(true).text = "";
	        toolStatus = false;
		}
	}
	
	public Canvas parentCanvas;
	public Button ButtonHistory, ButtonRules;
	
	/// <summary>
	/// Runs in Update after a PMR reply. It starts the spin, asks for the time and empties the
	/// ring. It then sets the wheel to the result; a bad result raises the network alert.
	/// </summary>
	void wheelResults(string result)
	{
        StartWheelRotation();
        getTime();
        pinkCircle.GetComponent<Image>().fillAmount = 0;
        sendSpin = true;
		try
		{            
		DestFinalWheelPosition(result, "", "");
		}
		catch(Exception e)
		{
    	checkNetWork1();
		}
        
        result =""; 
        wheelResult="";
	}

    public bool isWheelRotating = false;

	/// <summary>
	/// Stores the win and hand id from an MR reply for CheckIfWheelHasStop; a hand id of "0" is
	/// stored as "-----". clr is reset so the coming result is appended to the strip.
	/// </summary>
	void resultAction(string winamount,string handid)
	{
		if (Application.loadedLevelName == loadLevelLabel || Application.loadedLevelName == loadLevelLabel2)
		{
			// Only the instance recorded in HashId acts on the reply.
			if ((this.GetHashCode()) == HashId)
            
              {
				winAmt = winamount;
				
				try
				{
                string handId = handid;
                if (handId != "0".Trim())
                {

                    m_sHandID = handId;
                }
                else
                {
                    m_sHandID = "-----";
                }
				}catch(Exception e)
				{
				  
				}
				clr = false;
             }
		}
		
		
	}
	
	 /// <summary>
	 /// Handles extension replies for this table's scenes. PMR carries the wheel result, MR the
	 /// win, hand id and balance, and TIME the round second. INVALID_BET means a play arrived late,
	 /// and refreshChips brings a chip refresh. Spin and result work is left to Update through
	 /// flags.
	 /// </summary>
	 protected override void OnGameMoveResponse(BaseEvent evt)
    {  

    	if (Application.loadedLevelName == loadLevelLabel || Application.loadedLevelName == loadLevelLabel2)
    	{
    	if ((this.GetHashCode()) == HashId)
    	{
        string cmd = (string)evt.Params["cmd"];
        ISFSObject dataObj = (SFSObject)evt.Params["params"];
       
       
        if (cmd == "PMR")
        {
        	
                try
                {
                    GetComponent<NERCloseCamMiniTimer>().camPosition.GetComponent<Camera>().enabled = true;
                    wheelResult = dataObj.GetUtfString("result");
                    // Update sees this flag and calls wheelResults with the stored result.
                    wheelResultArrived = true;
                }
                catch (Exception e)
                {
                    isinvalidres = true;
                    checkNetWork1();
                }

        }
        else if(cmd == "MR")
        {
            //winamount, handid, realchips
            try
            {
			    // Fields are read one after another, so a failure partway leaves the earlier ones
			    // stored and raises the invalid-result flag.
			    winamount = dataObj.GetUtfString("winamount");
			    handid = dataObj.GetUtfString("handid").Trim();
                resultArrivedFlag = true;
			    refreshatend = false;
			    mrflag = true;
        		arrivedBalance = double.Parse(dataObj.GetUtfString("realchips"));
			}
			catch(Exception e)
			{
				isinvalidres = true;
	            checkNetWork1();
			}
          
            // Either late-arrival marker raises the type 10 alert, which hides after 3 seconds and
            // leaves the table.
            string comment = dataObj.GetUtfString("comment");
            if(comment.Equals("Request Arrived At Invalid Time",StringComparison.OrdinalIgnoreCase)){
	           showAlertBox("Play request did not reach the server in time,Play amount not deducted",10);
            }
            if(comment.Trim().Equals("-1")){
	           showAlertBox("Play request did not reach the server in time,Play amount not deducted",10);
            }
        }
        else if (cmd == "TIME")
        {
	        // Only TIME replies for this scene's game name change tot.
	        string gn = dataObj.GetUtfString("game_name");
	        if(gn.Trim().Equals(loadLevelLabel,StringComparison.OrdinalIgnoreCase) || gn.Trim().Equals(loadLevelLabel2,StringComparison.OrdinalIgnoreCase))
	        {
	         if(iscorrectionTime)
             {
               int temp=dataObj.GetInt("timer");
	         // A timer equal to the second when GET_TIME was sent leaves tot untouched; any other
	         // value replaces it.
	         if(calsec!=temp)
	         {
	             tot = temp;
	         }
	             isTimeCalled = false;
	         }
	         else
	         {
				tot = dataObj.GetInt("timer");
				StartCoroutine ("miniTimerStart");
				UnityEngine.Debug.Log("start coroutine started"+tot.ToString());
				iscorrectionTime = true;
             }
	           
	        }
        }
        
        else if(cmd == "INVALID_BET")
        {
	        // A late play returns the server's balance, stored for the end of the round.
	        string comment = dataObj.GetUtfString("comment");
	        if(comment.Equals("Request Arrived At Invalid Time",StringComparison.OrdinalIgnoreCase)){
		        arrivedBalance = double.Parse(dataObj.GetUtfString("realchips"));
	           showAlertBox("Play request did not reach the server in time,Play amount not deducted",10);
            }
            
        }
        
        else if(cmd == "refreshChips")
        {
	        
	        
	        if (Application.loadedLevelName == loadLevelLabel || Application.loadedLevelName == loadLevelLabel2)
        {

            // At second 40, with MR in, the refreshed balance is held in tempDBalance for
            // CheckIfWheelHasStop.
            if (tot == totalTimer)
			{
			if(mrflag)
		      {
                tempDBalance = dataObj.GetDouble("realchips");
                isRefreshChips = true;
		      }
			}
               else if(tot < (redZone+1)  || tot > (totalTimer))
            {
                // After second 40 the refresh is taken as chips only once the wheel has stopped;
                // before that it holds the new balance, as at second 40. Replies from second 36 to
                // 39 are ignored.
                if (tot > totalTimer)
                {
                     if(refreshatend)
		     {
                    isRefreshChips = true;
                    // The first amount starts the blink through isrefreshcame; later ones add up
                    // until accepted.
                    if (!isRefreshTaken)
					{
					 try
					{
                    refreshAmt = dataObj.GetDouble("refreshAmount");
                    isrefreshcame = true;
                    isRefreshTaken = true;
					}
					catch (Exception e)
					{
                    
					}
					}
					else
					{
						double test = dataObj.GetDouble("refreshAmount");
						refreshAmt += test;
					}
                     }else
                     {
                     	 if(mrflag)
		                  {
                        tempDBalance = dataObj.GetDouble("realchips");
                        isRefreshChips = true;
		                }

                     }

                }
                else
                {
                    isRefreshChips = true;
                    if (!isRefreshTaken)
					{
					 try
					{
                    refreshAmt = dataObj.GetDouble("refreshAmount");
                    isrefreshcame = true;
                    isRefreshTaken = true;
					}
					catch (Exception e)
					{
                    
					}
					}
					else
					{
						double test =dataObj.GetDouble("refreshAmount");
						refreshAmt += test;
					}

                }
                }
            }

        }
       }
       }
    }
	
	private bool isrefreshcame = false;
	
	private bool isinvalidres=false;
	
    private bool isleavetable=false;
	private bool isleavetableClick = false;

    float aspect;
	// Update is called once per frame
	void Update () {
		// Handles the C and D shortcuts when their buttons are visible, re-positions the wheel
		// when the aspect changes and runs the work flagged by server replies. It also keeps a
		// visible tooltip under the pointer.
		if(Input.GetKeyDown (KeyCode.C) && clearButton.active == true)
		{
			ClearAllBet();
		}
		// aspect starts at 0, so the wheel is positioned on the first frame and again whenever the
		// screen shape changes.
		if (aspect != Camera.main.aspect) {
		aspect = Camera.main.aspect;
		SetWheelPosition ();
		}
		if (Input.GetKeyDown (KeyCode.D) && doubleButton.active == true) {
			DoubleBet ();
		}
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
		if(isleavetable)
		{
        isleavetable=false;
		loadLobby();
		}
		if(isrefreshcame)
		{
		isrefreshcame = false;
		strtBlinkRefresh();
		}
		if(isinvalidres)
		{
		isinvalidres = false;
		quitApplicationHere();
		}
		if(toolStatus){
		Vector2 movepos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition, parentCanvas.worldCamera, out movepos);
        Vector3 mousepos = parentCanvas.transform.TransformPoint(movepos);
        tooltip.transform.position = mousepos;
		}
	    }
	
	
 
	
	private int correction = 0;
	private bool resultArrivedFlag = false;
	private bool wheelResultArrived = false;
	    /// <summary>
	    /// Steps the round from tot. It wraps the counter and checks the connection, then arms the
	    /// one-time send between 36 and 40. Over 0 to 42 it drives the ring and opens or closes
	    /// betting, and it sends bets when armed. At seconds 20 and 34 it asks the server for the
	    /// time.
	    /// </summary>
	    void FixedUpdate()
	    {	
	    	if (waitFlag) {
    		setMiniTimerValue(tot);
		    checkNetWork();
			if (baseWheel.getFinalRotationFlag())
			{
			    baseWheel.setFinalRotationFlag(false);
			}
			
			
			if(totInitFlag)
        	{
        	    totInitFlag = false;
        	}else
        	{
    			// sentStatusFlag lets sendFlag rise once per round; it is re-armed two seconds
    			// before the wrap.
    			if(tot>=deltatime&&tot<=totalTimer){
    			if(!sentStatusFlag){
				sendFlag = true;
				sentStatusFlag = true;
				bIsWheelRotating = false;
				}
				}
        		if(tot >= rouletteminitimervalue)
        		{
        			try{
          			totInitFlag = true;
					}catch(Exception e)
					{
					}
        		}
        	}
        	// At the start of a round, carried bets raise the Replay button; otherwise players
        	// with at least 2 chips are asked to bet.
        	if(tot == 0)
        	{
        		if(totalBet>0&&!bIsnewBet)
            	{
				 rebetButton.SetActive(true);
				 bIsRebetNSpinOn = true;
				}
	        	if(totalBet>0&&rebetButton.active)
	        	{
	        	ShowTweenLabel("Please click on Replay button");
	        	}
	        	else if(dBalance >=2)
	        	{
		        	ShowTweenLabel("Please Place The Bet");
		        }   
        	}
			if(!totflag){
					 if(tot>=0&&tot<=42)
	          {	
                if (totalBet > 0 && !bIsnewBet)
	            {
				 rebetButton.SetActive(true);
				 bIsRebetNSpinOn = true;
				 }
		        // Ring colour by time left: green above 15 seconds (tot 0–24), yellow from 15 to 6
		        // (tot 25–34), red at 5 or less (tot 35–39), when betting closes and open windows
		        // shut.
		        if(40-tot<=15&&40-tot>5)
		        {
		        	if(!ButtonRules.interactable)
		        	{
		        	ButtonHistory.interactable = true;
		        	ButtonRules.interactable = true;
		        	}
		        	betAcceptFlag = true;
		        	pinkCircle.GetComponent<Image>().color = Color.yellow;
		        }else if(40-tot <= 5)
		        {
		        	// Results are cleared once, on the step betting closes.
		        	if(betAcceptFlag)
		        	{
		        	AppendPrevResult();
		        	results.ClearBet();
		        	}
		        	betAcceptFlag = false;
		        	pinkCircle.GetComponent<Image>().color = Color.red;
		        	ButtonHistory.interactable = false;
                    ButtonRules.interactable = false;
                    if (isWindowopend)
					{
					 
					 HideHistory();
					 HideRules();
					}
		        }else
		        {
		        	if(!ButtonRules.interactable)
		        	{
		        	ButtonHistory.interactable = true;
		        	ButtonRules.interactable = true;
		        	}
		        	betAcceptFlag = true;
		        	
		        	pinkCircle.GetComponent<Image>().color= Color.green;
		        }	
		        // The ring drains linearly: tot 10 gives fill 0.75, tot 40 gives 0.
		        pinkCircle.GetComponent<Image>().fillAmount = 1.0f - tot/40f;
		        if(tot == 40 || tot == 41 || tot == 42)
	            {
		           totflag = true;
		           betAcceptFlag = false;
	            }
	            TimerLabel.text = "Time Left: " + (40 - tot);
	          }
			}						
			else{
				if(tot == 40 || tot == 41 || tot == 42)
				{
					totflag = true;
					betAcceptFlag = false;
					TimerLabel.text = " ";
				}
				// From second 41 to the wrap the ring and timer text are hidden and betting stays
				// closed.
				if(tot>40&&tot<=rouletteminitimervalue)
			    {
			    	betAcceptFlag = false;
			    	pinkCircle.GetComponent<Image>().color = Color.clear;
			    	TimerLabel.text = " ";
	                pinkCircle.GetComponent<Image>().fillAmount = 0.0f;
			    }
	          // Near the wrap the send is re-armed, and carried bets are dropped if the balance
	          // cannot cover them.
	          if(tot >= rouletteminitimervalue-2)
	          {
		          sentStatusFlag = false;
			            checkNclearReBet();
                     pinkCircle.GetComponent<Image> ().fillAmount = 0.0f;
  		        }
			}
	          if(sendSpin)
	          {
	          try
	          {
	           sendSpin = false;
	          }catch(Exception e)
	          {
	          }
	          }
              if(sendFlag)
	          {
		          
		          try
		          {
				      // Bets are sent only on a first bet, a replay or bets charged this round. Otherwise the
				      // table is cleared and an empty bet list is sent, so the server still gets
				      // an MD message for every round.
				      if(bIsRebet||bIsInitbet||bIsnewBet){
						// A replay clears bIsRebet, and a non-empty first send clears bIsInitbet.
						if(bIsRebet)
					    {
					        bIsRebet = false;
					    }else if(totalBet>0)
                        {
					        bIsInitbet = false;
					    }
					        if(totalBet > 0)
		                      {
                              SendBetDetails();
						      }
					        else
					          {
						      SendEmptyBetDetails();   
					          }
				      }else{
					        ClearAllBetOnTable();
					        SendEmptyBetDetails();
				        }
			        }catch(Exception e)
			        {
			        }
			 }
 			
	  	          
		        // Time is re-synced at seconds 20 and 34, at most once per second value.
		        if(tot == 20 || tot == 34)
			    {
				  if(!isTimeCalled&&calsec!=tot)
				  {
					calsec = tot;
					isTimeCalled = true;
					getTime();
				  }
				}
	    	}
	  }
    /// <summary>
    /// Raises the return-to-login alert when the server connection is down.
    /// </summary>
    void checkNetWork()
    {
        if (!sfxServer.IsConnected)
        {
            showAlertBox("Please Wait Network is not Responding",2);
        }
    }
    void checkNetWork1()
    {
        showAlertBox("Please Wait Network is not Responding", 2);

    }
	 /// <summary>
	 /// Checks a chip against the table cap, the balance and the spot's min and max. Every failing
	 /// check shows its own message, and any failure returns false. Example: minimum 5 with nothing
	 /// placed and a 2 chip gives 2 &lt; 5, so it is refused.
	 /// </summary>
	 bool checkValidness(int bettype,string betpos,int minBet,int maxBet,double betAmt)
	 {
	 	bool success = true;
        if (totalBet >= maxTotalBetLimit)
		    {
			    ShowTweenLabel("Max Bet Limit Reached!");
			    success = false;
		    }
		    if (dBalance<=0 || betAmt>dBalance)
		    {
			    ShowTweenLabel("Insufficient Balance To Place Bet");
			    success = false;
		    }
			// The minimum is tested on the spot's total after this chip, so small chips can add to
			// a spot that already meets it.
			double amtexceed = getBetAmtOnPos(bettype, betpos) + betAmt ;
		    if (amtexceed < minBet)
		    {
		    	if(dBalance<minBet)
		    	{
				    ShowTweenLabel("Insufficient Balance To Place Bet");
			    }else
			    {
				    ShowTweenLabel("Minimum Bet Amount is :"+minBet.ToString());
			    }
			    success = false;
		    }
		    if (getBetAmtOnPos(bettype, betpos) >= maxBet)
		    {
			    ShowTweenLabel("Maximum Bet Amount is :"+maxBet.ToString());
			    success = false;
		    }
			return success;
	 }
	 
	/// <summary>
	/// Sums every bet entry with this type and position.
	/// </summary>
	double getBetAmtOnPos(int bettype,string betPos)
   	{
   		 double amt = 0;
   		 SFSObject eachBet = new SFSObject();
   		 for(int i=0;i<allBets.Size();i++)
   		 {
   		 	eachBet = (SFSObject)allBets.GetSFSObject(i);
   		 	if( betPos == eachBet.GetUtfString(betPosition) && bettype == eachBet.GetInt(betType))
		    {
                amt += eachBet.GetDouble(betAmount);
		    } 
   		 }
	    return amt;
   	}
   	
   	/// <summary>
   	/// Returns true if the balance covers last round's total; otherwise it clears the table and the
   	/// previous result view.
   	/// </summary>
   	bool checkNclearReBet()
    {
         bool flag = false;
	     if (dBalance < prevBetTotal)
		    {
				    ShowTweenLabel("Insufficient Balance to Replay");
				    ClearAllBetOnTable();
				    AppendPrevResult();
		    }
		    else
		    {
			    flag = true;
		    }
		    return flag;
    }
}
