/*
 * Runs the client side of a timed round on two result wheels, an outer and an inner digit. The
 * player picks a chip and places bets, which are kept twice: as Sfs2X objects in allBets for the
 * server, and as betInfo chip records in allBetsInfo for the table. FixedUpdate turns a stopwatch
 * plus the network manager's offset into a round clock, tot. Seconds 0 to 60 are the betting
 * window, and when tot equals deltatime the bets go out as an "MD" extension request. The server's
 * "MR" reply sets where both wheels stop, the win and the new balance, which CheckIfWheelHasStop
 * applies once both wheels report a stop. Chips stay on the table after a spin, so the next round
 * needs Rebet, a removal or a clear before new bets are taken, and "refreshChips" replies add
 * credit that the player accepts through the refresh button.
 */
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;
using Sfs2X.Core;
using Sfs2X.Requests;
using UnityEngine.SceneManagement;
using System.Linq;
using UnityEngine.UI;
using System;

public class DCTimerGameLogic : DCGameManager
{


    /// <summary>
    /// Win amount as the server sent it, as a string. When the wheels stop it is parsed and rounded
    /// to two places, then set back to "0".
    /// </summary>
    private string winAmt = "0";
    private string bonus = "0";
    /// <summary>
    /// Set to false by StartWheelRotation and to true again by Rebet, ClearAllBetOnTable,
    /// DoubleBet, a removal, or the first bet after a spin. While it is false, the chips on the
    /// table belong to a round already spun, and their amounts have not yet been taken from
    /// dBalance for the next round.
    /// </summary>
    private bool bIsnewBet = true;
    /// <summary>
    /// The balance is split in three. double_dBalance holds the full value, dBalance its integer
    /// part (which every bet debits and credits), and fractdBalance the remainder. Every balance
    /// label shows dBalance + fractdBalance.
    /// </summary>
    private double double_dBalance;
    private double dBalance;	
	private double fractdBalance;

    /// <summary>
    /// MR and refreshChips responses are acted on only while the loaded scene has this name.
    /// </summary>
    private string loadLevelLabel = "DoubleChanceTimer";
    /// <summary>
    /// Lets pastResult load the network manager's past results only once per instance.
    /// </summary>
    private bool ispastResult = true;

    

    private DCShowResults results;
    public GameObject clearButton;
    public GameObject rebetButton;
    public GameObject doubleButton;
    public Text paidAmt;
    public Text winLabel;
    public Text bonusLabel;
    /// <summary>
    /// Wheel results of the current spin, as the server's strings. They are set by setResultWheels
    /// and emptied when the result animation is stopped.
    /// </summary>
    private string outerres, innerres;
    public DCTimerWheelSpin baseWheel;
    public DCTimerInnerWheelSpin baseInnerWheel;
    public Text previousResultsLabel;
    public Text balanceLabel;
    public Text playerIDLabel;
    public Text ReloginLabel;



    private double tempval;

    /// <summary>
    /// Value of the smallest chip; AddChip2 selects it.
    /// </summary>
    private double minBetAmount = 2;
    /// <summary>
    /// Running straight amounts per number 0 to 99. initmaxbets zeroes them and doubleStriaghtBets
    /// doubles every entry when the table is doubled.
    /// </summary>
    private double[] doublearrbets = new double[100];

    /// <summary>
    /// Balance from the last MR response. It is applied only when both wheels stop, so the label
    /// does not change before the result is shown.
    /// </summary>
    private double arrivedBalance;

    /// <summary>
    /// Per-number cap that isStriaghtPlayReached and checkMaxBetForStraightBets compare straight
    /// amounts against.
    /// </summary>
    private double STRAIGHTMAX = 1000;
    private double OUTSTRAIGHTMAX = 50000;

    private int singleDigitMaxLimit = 50000;
    private bool individualMaxFlag = false;
    private bool totalMaxFlag = false;
    string comment = "1";

    /// <summary>
    /// Outer and inner result histories, appended in step so that both labels show the same rounds
    /// side by side.
    /// </summary>
    private LinkedList<string> pr = new LinkedList<string>();
    private LinkedList<string> pr2 = new LinkedList<string>();
    /// <summary>
    /// Hand ids already received. A repeated id from the server is handled as a network fault and
    /// sends the player back to the login screen.
    /// </summary>
    private LinkedList<string> handslist = new LinkedList<string>();

    public AudioClip clipSound;
    public AudioClip trySound;
    public AudioClip winSound;

	protected Vector3 baseBallPosition;
    
	/// <summary>
	/// Counts wheel-stop notifications within one spin; CheckIfWheelHasStop resets it once
	/// numWheelCheck is reached.
	/// </summary>
	protected int numWheelStopMoving;


	/// <summary>
	/// True after an empty bet list was sent and false after a real one; only the two send methods
	/// write it.
	/// </summary>
	private bool emptyflag = true;
 
  

    /// <summary>
    /// Clock value at which the round's bets are sent, six seconds before the 60-second betting
    /// window closes.
    /// </summary>
    private int deltatime = 54;
    /// <summary>
    /// Read together with bIsRebet when the bets are sent, to choose between sending the table bets
    /// and clearing the table. ClearAllBetOnTable sets it back to true.
    /// </summary>
    private bool bIsInitbet = true;
    private int nInnerWheel;
    private bool bIsRebet;
    /// <summary>
    /// True when chips from the previous round remain on the table. New bets, clear and double are
    /// refused until Rebet or a removal restakes them.
    /// </summary>
    private bool bIsRebetNSpinOn;
    public bool isWindowopend = false;
    /// <summary>
    /// Balance carried by a refreshChips message that arrived while a result was pending. It
    /// replaces arrivedBalance when the wheels stop.
    /// </summary>
    private double tempDBalance;

    public GameObject RefreshButton;
    private double refreshAmt = 0;
    /// <summary>
    /// True once a refresh amount is waiting to be accepted. Later refreshChips messages then add
    /// to refreshAmt instead of starting a second blink.
    /// </summary>
    private bool isRefreshTaken = false;




    public GameObject m_gRulesWindow;

    private GameObject AlertBox;
    private GameObject AlertLabel;
    public Text alert;

    public Transform WinScreen;
    public Text LblWinScreen;

    public Transform wheelPanel;

    private GameObject[] m_gDisableClick;

    private GameObject[] m_gBetRegion;
   
    private GameObject m_gHistory;
    public Text m_lBallPosLabel;
    public Text m_lPlayLabel;
    public Text m_lWonLabel;
    public Text m_lNoLabel;
    public Text m_lHandIDLabel;

    /// <summary>
    /// Hand id of the current result. "0" marks a round in which the server recorded no bet, and
    /// CheckIfWheelHasStop then shows dashes instead of a history row.
    /// </summary>
    private string m_sHandID;


    public string m_sBallPos { get; set; }

    public string m_sWon { get; set; }

    /// <summary>
    /// Stays 0 until the first history row is written; after that, each new row is preceded by an
    /// extra line break.
    /// </summary>
    private int flag;
    private int count = 0;

    /// <summary>
    /// Guards AppendPrevResult so a result is prepended only once; OnGameMoveResponse clears it for
    /// each MR reply.
    /// </summary>
    private bool clr;

    private double betLimit = 0;
	

	

    public Button ButtonHistory;
    public Button ButtonRules;

    public GameObject m_CUICamera;

    public Text hid;

    public Transform ChipObj;
    private Transform placement;
	
	public Transform pfChipPlaced;


    public GameObject otherScript; //for bingoatlas

    /// <summary>
    /// Sprite source for chips and button states; chip sprites are looked up by the denomination
    /// names that getChipName returns.
    /// </summary>
    private BingoAtlas bingoAtlas;

    public Canvas parentCanvas;
    private bool toolStatus = false;
    /// <summary>
    /// The tooltip follows the mouse in Update while toolStatus is true.
    /// </summary>
    [SerializeField]
    private GameObject tooltip;

    public GameObject androidIcon;
    public RectTransform[] dccolliders;

    public bool maxBetCheckFlag;

    public GameObject m_gUICam;
    public bool ShowOuterwheelResult;
    public bool ShowInnerwheelResult;
    public bool StopRotation;
    public float Speed;
    public float StopSpeed;
    private float outerwheelspeed;
    private float innerwheelspeed;
    public Text OuterResultLabel;
    public Text InnerResultLabel;
    private string CombineResult;
    public Text resultlabel;
    public GameObject[] m_gOuterResult;
    public GameObject[] m_gInnerResult;
    public GameObject[] m_gStraightResult;
    public GameObject m_gResultAnimation;
    public GameObject m_gResultAnimBonus;
    public Text TextResult;
    public GameObject m_gCombineLabel;
    private bool isclearenable;
    public Text TimerLabel;
    private GameObject ClockTimer;
    /// <summary>
    /// Round clock in whole seconds: stopwatch seconds plus correction plus the network manager's
    /// time offset. Values 0 to 60 are the betting window; above 60 the round runs until
    /// Tripletimervalue.
    /// </summary>
    private float tot;
    private bool totflag;
    /// <summary>
    /// Set when an MR result arrives and cleared when the wheels stop. A refreshChips message
    /// arriving in that gap stores its balance in tempDBalance.
    /// </summary>
    private bool mrflag;
    private bool sendSpin;
    private bool sendFlag;
    /// <summary>
    /// Makes the bets go out only once per round: it is set when tot hits deltatime and cleared at
    /// the end of the round.
    /// </summary>
    private bool sentStatusFlag;
    /// <summary>
    /// Set when the wheels stop. A refreshChips message after second 60 then queues a refresh
    /// amount instead of replacing the balance that is still pending.
    /// </summary>
    private bool refreshatend;
    /// <summary>
    /// Set when tot reaches Tripletimervalue. It makes the next FixedUpdate skip the deltatime and
    /// end-value tests once.
    /// </summary>
    private bool totInitFlag;
    private bool isAnimationPlaying;
    /// <summary>
    /// Zero outside SetTime, which uses it only as scratch while shifting networkManager.timeValue.
    /// </summary>
    private int correction;
    private float aspect;
    private int countaspect;

    private Vector3 chipPos = Vector3.zero;
    /// <summary>
    /// Number of stop notifications that mark the spin as finished, one per wheel.
    /// </summary>
    private int numWheelCheck = 2;

    /// <summary>
    /// Hash code of the instance whose Start ran last. An MR response is applied only by that
    /// instance, so a listener left by an earlier instance ignores it.
    /// </summary>
    private static int HashId = -1;
    /// <summary>
    /// Static, so it is shared by every instance; addColliders replaces it with a new list.
    /// </summary>
    private static List<Collider> doubleColliders = new List<Collider>();
	
	


    public bool IsPlacingBet { get; set; }

    public bool isRefreshChips { get; set; }

    /// <summary>
    /// True during the green and yellow phases of the betting window. Clear, Rebet and Double are
    /// refused while it is false.
    /// </summary>
    public bool BetAcceptFlag { get; private set; }

    protected override void Start()
    {

        try
        {
            // Switches to full screen at the display's current resolution; any exception is
            // swallowed so the rest of setup still runs.
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        catch (System.Exception e)
        {

        }

        isRefreshChips = false;
        bIsWheelRotating = false;
        bingoAtlas = otherScript.GetComponent<BingoAtlas>();

        m_gOuterResult = GameObject.FindGameObjectsWithTag("OuterResult");
        m_gInnerResult = GameObject.FindGameObjectsWithTag("InnerResult");
        m_gStraightResult = GameObject.FindGameObjectsWithTag("StraightResult");

        m_gResultAnimation.SetActive(false);
        m_gResultAnimBonus.SetActive(false);

        IsPlacingBet = false;
        
        results = (DCShowResults)FindObjectOfType(typeof(DCShowResults));

        ClockTimer = GameObject.Find("pink_circle");

        // From here on, every extension response from the server goes to OnGameMoveResponse, until
        // OnDestroy or reset removes the listener.
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        sfxServer = networkManager.SfxServer;
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);

        m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");



        m_gBetRegion = GameObject.FindGameObjectsWithTag("BetRegion");
        
        // GameObject.Find returns only active objects, so both windows are looked up before they
        // are hidden; once hidden, they stay reachable only through these fields.
        m_gHistory = GameObject.Find("HistoryWindow");
        m_gHistory.SetActive(false);

        m_gRulesWindow = GameObject.Find("RulesWindow");
        m_gRulesWindow.SetActive(false);

        // Both bet stores start empty. allBets is what SendBetDetails sends, and allBetsInfo holds
        // the chip shown on screen for each entry.
        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();
		
		placement = GameObject.Find("BetRegion").transform;

        // Table-wide cap on totalBet. It is checked in checkValidness, AddSFSBetObject,
        // CheckForOverrideBet and DoubleBet.
        maxTotalBetLimit = 200000;

        WinScreen.gameObject.SetActive(false);

        clearButton.SetActive(false);
        doubleButton.SetActive(false);

        GetComponent<AudioSource>().clip = clipSound;


        playerIDLabel.text = networkManager.userID;
        // Runs as a coroutine so the network manager's chip balance is read one short wait after
        // start.
        StartCoroutine("GetBalance");
        // Records this instance as the one that accepts MR results; see HashId.
        HashId = this.GetHashCode();

        RefreshButton.SetActive(false);


        stopBlinkRebetButton();

        try
        {
            // Both alert objects must be found before hideAlertBox, which dereferences them.
            AlertBox = GameObject.Find("AlertBox");
            AlertLabel = GameObject.Find("AlertMsg");
        }
        catch (Exception e)
        {

        }


        hideAlertBox();
		
		initmaxbets();



        addColliders();

        // Fills the result labels from the results the network manager already holds, before the
        // first MR result arrives.
        pastResult();


    }

    void OnDestroy()
    {
        // Stops this destroyed instance from receiving further server responses.
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);

    }

   



  private void addColliders()
    {
        // Rebuilds the shared list from this instance's dccolliders, one entry per element: the
        // first Collider found in that element's children.
        doubleColliders = new List<Collider>();
       
        foreach (RectTransform tr in dccolliders)
        {
       
            doubleColliders.Add(tr.GetComponentInChildren<Collider>());
        }

    }

   

   

    /// <summary>
    /// Linear search returning the first collider whose object name equals name exactly, or null
    /// when none matches.
    /// </summary>
    public Collider getColliderByName(string name)
    {
        bool flag = false;
        Collider temp = null;
        for (int i = 0; i < doubleColliders.Count && !flag; i++)
        {
 
            if (name.Equals(doubleColliders[i].name))
            {
                temp = doubleColliders[i];
                flag = true;
      
            }
        }

        return temp;
    }
    

   

    void pastResult()
    {

        // The flag is cleared before the loop, so a second call adds nothing even if parsing
        // failed.
        if (ispastResult)
        {
            ispastResult = false;

            if (networkManager.gamePastResult.Count > 0)
            {
                foreach (string pRes in networkManager.gamePastResult)
                {
                    try
                    {
                        // A two-digit result splits into outer tens and inner units, so 47 shows
                        // as 4 and 7. A value of 9 or less shows as outer 0, inner value. A value
                        // that fails to parse is logged and skipped.
                        int count1 = int.Parse(pRes);
                        if (count1 > 9)
                        {
                            showPastResults(count1 / 10, count1 % 10);
                        }
                        else
                        {
                            showPastResults(0, count1);
                        }
                    }
                    catch
                    {
                        Debug.Log("exception came in pastresult");
                    }



                }
            }


        }
    }


    /// <summary>
    /// Appends one result pair and rebuilds both labels from at most the newest 13 entries, each
    /// preceded by two spaces.
    /// </summary>
    private void showPastResults(int outerres, int innerres)
    {

        pr.AddLast(outerres + "");
        pr2.AddLast(innerres + "");

        OuterResultLabel.text = "";
        InnerResultLabel.text = "";

        int i = 13;

        int count = pr.Count;
        bool isValidNext = true;
        var OuterEnumerator = pr.GetEnumerator();
        var InnerEnumerator = pr2.GetEnumerator();

        if (count < i)
        {
            i = count;
        }

        // Skips the older entries. With 20 stored results, i stays 13, the first loop advances
        // past 7 entries, and the second loop prints entries 8 to 20.
        for (int y = 0; y < (count - i); y++)
        {

            OuterEnumerator.MoveNext();
            InnerEnumerator.MoveNext();
        }

        for (int x = count - i; x < count && isValidNext != false; x++)
        {


            if (!OuterEnumerator.MoveNext())
            {
                isValidNext = false;
            }
            if (!InnerEnumerator.MoveNext())
            {
                isValidNext = false;
            }

            OuterResultLabel.text += "  " + OuterEnumerator.Current;
            InnerResultLabel.text += "  " + InnerEnumerator.Current;



        }
    }

    /// <summary>
    /// Records the finished spin in the history labels as showPastResults does, then marks it on
    /// the board and plays the win or try sound. CombineResult must already hold outer followed by
    /// inner, which AnimationCombineResult sets just before this call.
    /// </summary>
    private void showResults()
    {
        pr.AddLast(outerres);
        pr2.AddLast(innerres);

        OuterResultLabel.text = "";
        InnerResultLabel.text = "";

        int i = 13;

        int count = pr.Count;
        bool isValidNext = true;
        var OuterEnumerator = pr.GetEnumerator();
        var InnerEnumerator = pr2.GetEnumerator();

        if (count < i)
        {
            i = count;
        }

        for (int y = 0; y < (count - i); y++)
        {

            OuterEnumerator.MoveNext();
            InnerEnumerator.MoveNext();
        }

        for (int x = count - i; x < count && isValidNext != false; x++)
        {


            if (!OuterEnumerator.MoveNext())
            {
                isValidNext = false;
            }
            if (!InnerEnumerator.MoveNext())
            {
                isValidNext = false;
            }

            OuterResultLabel.text += "  " + OuterEnumerator.Current;
            InnerResultLabel.text += "  " + InnerEnumerator.Current;

        }




        // Tints in red the outer cell whose object name equals the outer result, and the inner
        // cell named "Inner" plus the inner result.
        foreach (GameObject outres in m_gOuterResult)
        {

            if (outres.name == outerres)
            {



                GameObject.Find(outres.name).GetComponent<Image>().color = new Color(1f, 0f, 0f, 0.7f);
            }
        }
        foreach (GameObject outres in m_gInnerResult)
        {

            if (outres.name == "Inner" + innerres)
            {


                GameObject.Find(outres.name).GetComponent<Image>().color = new Color(1f, 0f, 0f, 0.7f);
            }
        }
        // The straight cell named "Straight" plus the combined result, for example "Straight47",
        // blinks until HideResult stops it.
        foreach (GameObject checkBlack in m_gStraightResult)
        {
            if (checkBlack.name == "Straight" + CombineResult)
            {


                GameObject tmpGo = GameObject.Find(checkBlack.name);
                ShowCombineResult(tmpGo);
            }
        }

        // tempval is the win amount parsed from the MR reply; any positive win plays the win
        // sound.
        if (tempval > 0)
        {
            GetComponent<AudioSource>().clip = winSound;
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().clip = trySound;
            GetComponent<AudioSource>().Play();


        }

    }

    /// <summary>
    /// Concatenates the two result strings, so outer "4" and inner "7" give "47". That value is
    /// shown in the result animation and used by showResults to find the straight cell.
    /// </summary>
    void AnimationCombineResult()
    {
        GetComponent<AudioSource>().loop = false;

        isAnimationPlaying = true;
        CombineResult = outerres + innerres;
        m_gResultAnimation.SetActive(true);
        TextResult.text = CombineResult;


        isAnimationPlaying = false;
    }
    void AnimationCombineBonusResult()
    {
        GetComponent<AudioSource>().loop = false;

        isAnimationPlaying = true;
        CombineResult = outerres + innerres;
        m_gResultAnimBonus.SetActive(true);
        TextResult.text = CombineResult;


        isAnimationPlaying = false;
    }

    /// <summary>
    /// Besides hiding the animation, it empties outerres, innerres and CombineResult, so nothing
    /// from the finished round carries into the next.
    /// </summary>
    void StopAnimationCombineResult()
    {
        m_gResultAnimation.SetActive(false);
        TextResult.text = "";
        setResultWheels("", "");
        CombineResult = "";
    }

    private void setResultWheels(string r1, string r2)
    {
        outerres = r1;
        innerres = r2;
    }

    void StopAnimationCombineBonusResult()
    {
        m_gResultAnimBonus.SetActive(false);
        TextResult.text = "";
        setResultWheels("", "");
        CombineResult = "";
    }

    void ShowCombineResult(GameObject go)
    {
        StartCoroutine("BlinkResult",go);
    }

    /// <summary>
    /// timer is positive after the first frame and never lowered, so the loop runs until
    /// StopCoroutine("BlinkResult"), toggling full and zero opacity every half second. It is
    /// started by name for that reason.
    /// </summary>
    IEnumerator BlinkResult(GameObject go)
    {
        float timer = 0;
        timer += Time.deltaTime;


        while (timer > 0)
        {
            go.GetComponent<Image>().color = new Color(1f, 1f, 0f, 1);
            yield return new WaitForSeconds(0.5f);
            go.GetComponent<Image>().color = new Color(1f, 1f, 0f, 0);
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Clears every result highlight and stops the straight blink. FixedUpdate calls it when
    /// betting closes, and Rebet also calls it.
    /// </summary>
    void HideResult()
    {
        foreach (GameObject outres in m_gOuterResult)
        {
            outres.GetComponent<Image>().color = new Color(1f, 0f, 0f, 0f);

        }
        foreach (GameObject outres in m_gInnerResult)
        {

            outres.GetComponent<Image>().color = new Color(1f, 0f, 0f, 0f);
        }
        foreach (GameObject checkBlack in m_gStraightResult)
        {

            StopCoroutine("BlinkResult");
            checkBlack.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        }


        StopAnimationCombineResult();

    }

    /// <summary>
    /// Appends one row to the five history columns: ball position, amount played (totalBet), win,
    /// running row number and hand id. It then empties the per-round values so a row is not written
    /// twice.
    /// </summary>
    public void HistoryContent()
    {
        count++;
        if (flag > 0)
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
        m_lNoLabel.text += "\n" + count;
        m_lHandIDLabel.text += "\n" + m_sHandID;

        m_sBallPos = "";
        m_sWon = "";
        flag = 1;
        m_sBallPos = "";
        m_sWon = "";
        m_sHandID = "";


    }
    /// <summary>
    /// Refused while a refresh amount waits to be accepted. Otherwise it hides the clear and double
    /// buttons, or the rebet blink, while the window is open; isclearenable remembers whether
    /// HideHistory must bring the buttons back.
    /// </summary>
    public void ShowHistory()
    {

        if (isRefreshChips)
        {
            ShowAlert("Accept Refresh Amount");
        }
        else
        {
            isWindowopend = true;
            m_gHistory.SetActive(true);
            if (bIsRebetNSpinOn)
            {
                stopBlinkRebetButton();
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
    /// <summary>
    /// Reverses ShowHistory: it resumes the rebet blink if the table still needs restaking, or
    /// restores clear and double if they were showing before.
    /// </summary>
    public void HideHistory()
    {
        m_gHistory.SetActive(false);

        if (bIsRebetNSpinOn)
        {
            rebetBlink();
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
    /// Opening the rules sets isWindowopend, which disables the keyboard shortcuts in Update and
    /// makes FixedUpdate close the window when betting closes.
    /// </summary>
    public void ShowRules()
    {
        if (isRefreshChips)
        {
            ShowAlert("Accept Refresh Amount");
        }
        else
        {
            isWindowopend = true;
            m_gRulesWindow.SetActive(true);
        }
    }



    public void HideRules()
    {
        m_gRulesWindow.SetActive(false);

        isWindowopend = false;
    }

    public double getDBalance()
    {
        return dBalance;
    }

    /// <summary>
    /// Zeroes the per-number straight totals; ClearAllBet calls it before clearing the table.
    /// </summary>
    void initmaxbets()
    {

        for (int i = 0; i < doublearrbets.Length; i++)
        {
            doublearrbets[i] = 0;
        }
    }

    public void downloadApp()
    {
        Application.OpenURL("http://downloads.example/unity/sfs/download/casino.apk");
    
    }

    /// <summary>
    /// Turns on every collider under objects tagged "Disable"; DisableClick turns them off again.
    /// </summary>
    public void EnableClick()
    {


        foreach (GameObject go in m_gDisableClick)
        {
            Collider[] cycolliders = go.GetComponentsInChildren<Collider>();


            foreach (Collider cyCollider in cycolliders)
            {

                cyCollider.GetComponent<Collider>().enabled = true;
            }

        }
    }

    public void DisableClick()
    {
        foreach (GameObject go in m_gDisableClick)
        {

            Collider[] cycolliders = go.GetComponentsInChildren<Collider>();


            foreach (Collider cyCollider in cycolliders)
            {

                cyCollider.GetComponent<Collider>().enabled = false;
            }

        }
    }

    /// <summary>
    /// Splits the network manager's real chips into integer and fraction. For example, 123.45 gives
    /// dBalance 123 and fractdBalance about 0.45, and the label shows "123.45"; the format pads
    /// small values, so 5.5 shows as "05.50".
    /// </summary>
    IEnumerator GetBalance()
    {
        float time = 0;
        yield return new WaitForSeconds(0.01f);
        time += Time.deltaTime;

        double_dBalance = networkManager.DRealChips;
        dBalance = (int)double_dBalance;
        fractdBalance = double_dBalance - dBalance;

        balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
    }
    /// <summary>
    /// Shifts networkManager.timeValue by the gap between v and the clock value FixedUpdate
    /// computes. With 100 elapsed seconds and an offset of -45, tot is 55, so the correction is 5,
    /// aiming the clock at 60 at the moment the result arrives.
    /// </summary>
    private void SetTime(int v)
    {
        correction = (v - ((int)(NetworkManager.st.ElapsedMilliseconds / 1000) + networkManager.getTimeValue));
        networkManager.timeValue = networkManager.timeValue + correction;
        correction = 0;

    }

    /// <summary>
    /// Keyboard shortcuts: C clears, D doubles, and Delete or keypad period rebets while the rebet
    /// button shows. Opening a history or rules window disables them.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.C) && !isWindowopend)
        {
            ClearAllBet();
        }

        if ((Input.GetKeyDown(KeyCode.Delete) || Input.GetKeyDown(KeyCode.KeypadPeriod)))
        {
            if (rebetButton.active && !isWindowopend)
            {
                this.Rebet();
            }

        }

        // Repositions the wheel panel only when the camera aspect changes, including on the first
        // frame, since aspect starts at 0.
        if (aspect != Camera.main.aspect)
        {
            countaspect++;
            aspect = Camera.main.aspect;
            SetWheelPosition();
        }

        if (Input.GetKeyDown(KeyCode.D) && !isWindowopend)
        {
            DoubleBet();
        }

        // Converts the mouse position into the canvas plane so the tooltip tracks the pointer.
        if (toolStatus)
        {
            Vector2 moveto;

            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition, parentCanvas.worldCamera, out moveto);
            Vector3 local = parentCanvas.transform.TransformPoint(moveto);

            tooltip.transform.position = local;
        }

    }

    /// <summary>
    /// Picks the first aspect band the camera reaches. A 16:9 screen (about 1.78) takes the first
    /// branch, 16:10 the second, and 4:3 (about 1.33) the fourth. Aspects under 1.25 reuse the 4:3
    /// scale with a lower panel position.
    /// </summary>
    private void SetWheelPosition()
    {
        float tt = Camera.main.aspect;

        if (Camera.main.aspect >= 1.7)
        {
            wheelPanel.localPosition = new Vector3(1.16f, 0.152f, 4);
            wheelPanel.localScale = new Vector3(0.1744107f, 0.1744107f, 0.1744107f);
        }
        else if (Camera.main.aspect >= 1.6)
        {
            wheelPanel.localPosition = new Vector3(1.043f, 0.15f, 4);
            wheelPanel.localScale = new Vector3(0.1687431f, 0.1687431f, 0.1687431f);

        }
        else if (Camera.main.aspect >= 1.5)
        {
            wheelPanel.localPosition = new Vector3(0.978f, 0.18f, 4);
            wheelPanel.localScale = new Vector3(0.1585419f, 0.1585419f, 0.1585419f);

        }
        else if (Camera.main.aspect >= 1.33)
        {
            wheelPanel.localPosition = new Vector3(0.87168f, 0.21f, 4);
            wheelPanel.localScale = new Vector3(0.14458f, 0.14458f, 0.14458f);

        }

        else if (Camera.main.aspect >= 1.25)
        {
            wheelPanel.localPosition = new Vector3(0.809f, 0.27f, 4);
            wheelPanel.localScale = new Vector3(0.1364013f, 0.1364013f, 0.1364013f);

        }
        else
        {
            wheelPanel.localPosition = new Vector3(0.87168f, 0.27f, 4);
            wheelPanel.localScale = new Vector3(0.14458f, 0.14458f, 0.14458f);

        }
    }

    /// <summary>
    /// Drives the round from the clock: it computes tot, flags the bet send at deltatime, colours
    /// and fills the countdown ring, opens and closes betting, and at the end of the round decides
    /// whether the table must be restaked. It does nothing until the network manager's waitFlag is
    /// set.
    /// </summary>
    void FixedUpdate()
    {
        if (networkManager.waitFlag)
        {
            // Passes the stopwatch seconds to the network manager first, then recomputes them, so
            // tot uses the same reading as the value just stored.
            int int_time = correction + (int)(NetworkManager.st.ElapsedMilliseconds / 1000);
            networkManager.setTripleTimeValue(int_time);

            int_time = correction + (int)(NetworkManager.st.ElapsedMilliseconds / 1000);

            tot = int_time + networkManager.getTimeValue;


            // Runs every fixed step, so losing the connection is noticed within one step.
            checkNetWork();

            if (totInitFlag)
            {
                totInitFlag = false;
            }
            else
            {
                // Flags the send once when tot equals deltatime. The wheel-rotating flag is
                // dropped here so bets sent this round are not blocked by the previous spin.
                if (tot == deltatime && !sentStatusFlag)
                {
                    sendFlag = true;
                    sentStatusFlag = true;
                   
                    bIsWheelRotating = false;
                }

                if (tot == networkManager.Tripletimervalue)
                {
                    try
                    {
                        totInitFlag = true;
                    }
                    catch (System.Exception e)
                    {

                    }
                }
            }
            // At the start of the window, prompts for the one action the player is missing: accept
            // the refresh, restake with Rebet, pick a chip, or place a bet.
            if (tot == 0)
            {

                if (isRefreshChips)
                {
                    ShowAlert("Accept Refresh Amount");
                }

                else
                {

                    if(totalBet >0 && bIsRebetNSpinOn)
                    {
                        ShowAlert("Please click on Rebet button");
                    
                    }
                    else if (betAmt == 0)
                    {
                        ShowAlert("Please select a Chip before placing bets!");
                    }
                    else
                    {
                        ShowAlert("Please Place The Bet");
                    }

                    
                }
            }

            // networkManager.totflag separates the betting window (false) from the spin phase
            // (true); it is set below when tot reaches 60.
            if (!networkManager.totflag)//before60
            {
                if (tot >= 0 && tot <= 60)
                {
                    // Remaining seconds decide the phase. For example, tot 40 leaves 20, which is
                    // yellow with bets still taken; tot 52 leaves 8, which is red with bets
                    // closed; tot 20 leaves 40, which is green.
                    if (((60 - tot) <= 25) && ((60 - tot) > 10))
                    {
                        if (!ButtonHistory.interactable)
                        {
                            ButtonHistory.interactable = true;
                            ButtonRules.interactable = true;
                        }
                     
                        BetAcceptFlag = true;
                        ClockTimer.GetComponent<Image>().color = Color.yellow;
                       
                        
                    }
                    else if ((60 - tot) <= 10)
                    {

                        // On the first red step only, while BetAcceptFlag is still true from the
                        // yellow phase, the previous result highlights and the blinking result
                        // label are cleared.
                        if (BetAcceptFlag)
                        {
                            HideResult();
                            stopBlinkLabel(resultlabel);
                            resultlabel.text = "";
                        }
                        BetAcceptFlag = false;
                        ClockTimer.GetComponent<Image>().color = Color.red;

                        ButtonHistory.interactable = false;
                        ButtonRules.interactable = false;

                        // Open windows are closed when betting closes, so no dialog stays up over
                        // the spin.
                        if (isWindowopend)
                        {
                            this.HideHistory();
                            this.HideRules();
                        }

                      

                        if (rebetButton.active)
                        {
                            stopBlinkRebetButton();
                            stopBlinkLabel(resultlabel);
                            resultlabel.text = "";
                        }
                        if (clearButton.active)
                        {
                            clearButton.SetActive(false);
                            doubleButton.SetActive(false);
                        }
                    }
                    else
                    {
                        // Green phase. If the table still holds last round's chips, the rebet
                        // button blinks to ask for a restake.
                        if (!ButtonHistory.interactable)
                        {
                            ButtonHistory.interactable = true;
                            ButtonRules.interactable = true;
                        }
                        BetAcceptFlag = true;
                        ClockTimer.GetComponent<Image>().color = Color.green;
                        if (bIsRebetNSpinOn && !rebetButton.active)
                        {
                            rebetBlink();
                        }
                    }
                    // The ring empties as the round runs. At tot 15 it is three quarters full; at
                    // tot 60 it is empty.
                    ClockTimer.GetComponent<Image>().fillAmount = (1f - (tot / 60f));

                    // From here on the after-60 branch takes over and bets stay refused.
                    if (tot == 60)
                    {
                        networkManager.totflag = true;
                        BetAcceptFlag = false;
                    }
                    TimerLabel.text = (60 - tot) + "";
                    
                }

            }

            else if (networkManager.totflag)//after60
            {

                // During the spin the countdown ring and label are blanked.
                if (tot > 60 && tot <= networkManager.Tripletimervalue)
                {
                    BetAcceptFlag = false;
                    ClockTimer.GetComponent<Image>().color = Color.clear;
                    TimerLabel.text = " ";
                    ClockTimer.GetComponent<Image>().fillAmount = 0;

                }
                // At the end of the round the send flag is re-armed. The table is cleared if the
                // balance cannot cover last round's total; if chips remain, the player must
                // restake them before betting again.
                if (tot >= (networkManager.Tripletimervalue - 1))
                {
                    sentStatusFlag = false;
                    checkNclearReBet();
                    if (totalBet > 0)
                    {
                        bIsRebetNSpinOn = true;
                    }

                    ClockTimer.GetComponent<Image>().fillAmount = 0;
                   


                }
            }

            if (sendSpin)
            {
                try
                {
                    sendSpin = false;

                }
                catch (System.Exception e)
                {

                }
            }

            // Chooses what to send. After a Rebet or in a first round the table bets go out, or an
            // empty list if there are none. If chips from a spun round were neither restaked nor
            // changed, the table is cleared and an empty list is sent.
            if (sendFlag)
            {
                try
                {

                    if (bIsRebet || bIsInitbet)
                    {
                        // bIsInitbet is cleared only when there are bets, so a round with no bets
                        // keeps the next round in the initial state.
                        if (bIsRebet)
                        {

                            bIsRebet = false;

                        }
                        else if(totalBet > 0)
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

                    }
                    else
                    {
                        ClearAllBetOnTable();
                        SendEmptyBetDetails();
                    }
                    

                }
                catch (System.Exception e)
                {

                }


            }



        }
       
        
    }

    /// <summary>
    /// A lost connection shows a persistent alert (type 2 is not auto-hidden) and asks the network
    /// manager to reload the login screen.
    /// </summary>
    private void checkNetWork()
    {
        if (!sfxServer.IsConnected)
        {

            showAlertBox("Please Wait Network is not Responding", 2);


            networkManager.reLoadLoginScreen();

        }
    }

    /// <summary>
    /// Same alert and reload as checkNetWork, without testing the connection; used when an MR reply
    /// cannot be read or repeats a hand id.
    /// </summary>
    private void checkNetWork1()
    {
        showAlertBox("Please Wait Network is not Responding", 2);

        networkManager.reLoadLoginScreen();


    }

    /// <summary>
    /// Loads scene index 0 after a short alert.
    /// </summary>
    private void reLoadLoginScreen()
    {

        showAlertBox("ReLogin Again", 1);

        Application.LoadLevel(0);

    }


    

    /// <summary>
    /// Expands a group bet into ten numbers. Type 3 gives the row betpos*10 to betpos*10+9, so 2
    /// gives 20 to 29; type 4 gives the column betpos, betpos+10 and so on up to betpos+90, so 3
    /// gives 3, 13, ... 93. Any other type returns ten zeros.
    /// </summary>
    private int[] generateGroupBetNumbers(int bettype, int betpos)
    {
        int[] tempArr = new int[10];
        if (bettype == 3)
        {
            for (int i = 0; i < 10; i++)
            {
                tempArr[i] = (((int)betpos * 10) + i);
            }
        }
        else if (bettype == 4)
        {
            for (int i = 0; i < 10; i++)
            {
                tempArr[i] = ((i * 10) + ((int)betpos));
            }
        }

        return tempArr;
    }

    private bool isGroupBet(int bettype)
    {

        if (bettype == 3 || bettype == 4)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sums what is staked on one number through types 3, 4 and 1, which share a number's chip.
    /// firstRemNo and firstDenNo do not affect the result.
    /// </summary>
    private double getTotalBetOnNumber(int betpos)
    {
        
        double tempBetAmount = 0;
        int firstNo = betpos;
        int firstRemNo = (((int)firstNo % 10));
        int firstDenNo = ((((int)firstNo - firstRemNo) / 10));

        tempBetAmount += getBetAmtOnPos(3, betpos + "");

        tempBetAmount += getBetAmtOnPos(4, betpos + "");

        tempBetAmount += getBetAmtOnPos(1, betpos + "");

        

        return tempBetAmount;
    }

    /// <summary>
    /// Amount staked on the position as type 5 only.
    /// </summary>
    private double getTotalBetOnNumberBahar(int betpos)
    {
        double tempBetAmount = 0;
        int firstNo = betpos;
        int firstRemNo = (((int)firstNo % 10));
        int firstDenNo = ((((int)firstNo - firstRemNo) / 10));



        tempBetAmount += getBetAmtOnPos(5, betpos + "");



        return tempBetAmount;
    }

    /// <summary>
    /// Amount staked on the position as type 2 only.
    /// </summary>
    private double getTotalBetOnNumberAndar(int betpos)
    {
        double tempBetAmount = 0;
        int firstNo = betpos;
        int firstRemNo = (((int)firstNo % 10));
        int firstDenNo = ((((int)firstNo - firstRemNo) / 10));



        tempBetAmount += getBetAmtOnPos(2, betpos + "");



        return tempBetAmount;
    }

    

    /// <summary>
    /// Returns the amount to place, which may be trimmed below betAmt. A zero or negative result
    /// means the bet is rejected. Later tests overwrite earlier results, so the last failing test
    /// decides the value.
    /// </summary>
    private double checkValidness(int bettype, string betpos, int minBet, int maxBet, double betAmt)
    {
        double tempBetAmount = betAmt;

        double tempo = 0;

        if (bettype == 1)
        {
            tempo = getTotalBetOnNumber(System.Int32.Parse(betpos));

            // Per-number cap of 1000 across types 1, 3 and 4. With 980 already on the number and a
            // 50 chip, the method returns 20 right away, so the balance and limit tests below are
            // not reached; AddSFSBetObject caps against dBalance afterwards.
            if ((tempo + betAmt) > 1000)
            {
                tempBetAmount = (1000 - tempo);
                if (tempBetAmount <= 0)
                {
                    ShowTweenLabel("Max Bet Limit Will Reach!");
                }
                return tempBetAmount;
            }

        }
        else if (bettype == 3 || bettype == 4)
        {
            tempo = getTotalBetOnNumber(System.Int32.Parse(betpos));
            if ((tempo + betAmt) > 1000)
            {
                tempBetAmount = (1000 - tempo);
                return tempBetAmount;
            }

        }
        else if (bettype == 5)
        {
            // Type 5 is capped by the caller's maxBet on that position instead of 1000. Types 2
            // and 6 and above skip straight to the general tests.
            tempo = getBetAmtOnPos(5, betpos);
            if ((tempo + betAmt) > maxBet)
            {
                tempBetAmount = (maxBet - tempo);
                return tempBetAmount;
            }

        }

        // Table at its total limit: reject with -1.
        if (totalBet >= maxTotalBetLimit)
        {
            ShowAlert("Max Bet Limit Reached!");
            tempBetAmount = -1;
        }


        if ((dBalance <= 0) || (betAmt > dBalance))
        {
            ShowAlert("Insufficient Balance To Place Bet");
            tempBetAmount = -1;
        }

        // The position's total after this chip must reach minBet. The message distinguishes a
        // balance below minBet from a chip that is simply too small.
        if ((getBetAmtOnPos(bettype, betpos) + betAmt) < minBet)
        {
            if (dBalance < minBet)
            {
                ShowAlert("Insufficient Balance To Place Bet");
            }
            else
            {
                ShowAlert("Minimum play amount is " + minBet + " " + "Board Bet position");
            }

            tempBetAmount = -1;
        }

        // Position already at or over its limit. The result becomes the non-positive headroom,
        // which the caller treats as a rejection.
        if (getBetAmtOnPos(bettype, betpos) >= maxBet)
        {

            ShowTweenLabel("Maximum play amount is " + maxBet + " " + "Board Bet position");
            tempBetAmount = (maxBet - getBetAmtOnPos(bettype, betpos));
           
        }


        return tempBetAmount;
    }

    /// <summary>
    /// Sums every allBets entry of this type whose position equals betPos as an integer, so "07"
    /// and "7" match. A position that is not an integer throws FormatException.
    /// </summary>
    private double getBetAmtOnPos(int bettype, string betPos)
    {
        double tempBetAmt = 0;
        SFSObject tempBet = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            tempBet = (SFSObject)allBets.GetSFSObject(i);
            if (int.Parse(betPos) == int.Parse(tempBet.GetUtfString(betPosition)) && bettype == tempBet.GetInt(betType))
            {
                tempBetAmt += tempBet.GetDouble(betAmount);
            }
        }


        return tempBetAmt;
    }

    /// <summary>
    /// Total staked on one bet type across all positions.
    /// </summary>
    private double getBetAmtType(int bettype)
    {
        double tempBetAmt = 0;
        SFSObject tempBet = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            tempBet = (SFSObject)allBets.GetSFSObject(i);
            if (bettype == tempBet.GetInt(betType))
            {
                tempBetAmt += tempBet.GetDouble(betAmount);
            }
        }


        return tempBetAmt;
    }

    /// <summary>
    /// Called at round end and when the first bet follows a spin. Last round's chips stay only if
    /// the balance covers prevBetTotal; otherwise the table is cleared. Returns true when the chips
    /// stay.
    /// </summary>
    private bool checkNclearReBet()
    {
        bool flag = false;

        if (dBalance < prevBetTotal)
        {
            ClearAllBetOnTable();
        }
        else
        {
            flag = true;
        }
        return flag;
    }

    /// <summary>
    /// Adds nothing while maxBetCheckFlag is set; otherwise it behaves exactly like
    /// AddSFSBetObject.
    /// </summary>
    public void AddSFSBetObjectGroup(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
    {
        if (maxBetCheckFlag == false)
        {
            AddSFSBetObject(_betType, _betPos, _betPosition, ref _betCollider, _minBet, _maxBet);
        }


    }
    // Adding Bet
    public override void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
    {


        // Places betAmt on a board position. The amount is validated and trimmed, merged into an
        // existing entry for the same position and type when there is one, otherwise recorded as a
        // new allBets entry with a chip on the board. The balance is debited as it goes. Refused
        // while the table still needs a Rebet.
        if (bIsRebetNSpinOn)
        {
            ShowAlert("Please Click on Rebet button");
        }
        else
        {
            Collider tempBetCollider = _betCollider;
            winLabel.text = "";
            bonusLabel.text = "";

            

            // amt1 is the validated and possibly trimmed chip amount; see checkValidness.
            double amt1 = checkValidness(_betType, _betPos, _minBet, _maxBet, betAmt);

            if (amt1 > 0)
            {
                // First bet after a spin. If the old chips stay, their total is counted again and
                // taken from the balance, so they are restaked along with the new chip.
                if (!bIsnewBet)
                {
                    if (checkNclearReBet())
                    {
                        totalBet = prevBetTotal;
                        dBalance -= totalBet;
                    }
                    prevBetTotal = 0;

                    bIsnewBet = true;

                    bIsRebetNSpinOn = false;
                    stopBlinkLabel(resultlabel);
                    resultlabel.text = "";
                }


                double amt = amt1;
                // A trimmed amount larger than the position's limit aborts the bet instead of
                // being capped.
                if (amt > _maxBet)
                {
                    amt = _maxBet;
                    ShowAlert("Maximum play amount is " + _maxBet + " " + "Board Bet position");
                    return;
                }

                // Uses the remaining balance when the position would still be above minBet. For
                // example, with 30 staked, a balance of 7, a 50 chip and minBet 2, the bet becomes
                // 7.
                if (amt > dBalance)
                {
                    if ((getBetAmtOnPos(_betType, _betPos) + dBalance) > _minBet)
                    {
                        amt = dBalance;

                    }
                    else
                    {
                        ShowAlert("Insufficient balance to play");
                        return;
                    }

                }

                // CheckForOverrideBet returns true when it handled the bet by merging into an
                // existing entry or by refusing it. Only when no entry exists for this position
                // and type does the code below create one.
                if (!CheckForOverrideBet(_betPos, _betType, amt, _maxBet, _betPosition, tempBetCollider))
                {


                    if ((totalBet + amt) > maxTotalBetLimit)
                    {

                        ShowAlert("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
                        return;
                    }

                    totalBet += amt;
                    if (totalBet > maxTotalBetLimit)
                    {
                        amt = maxTotalBetLimit - (totalBet - amt);
                        totalBet = maxTotalBetLimit;
                        bIsTableMaxBetLimit = true;
                        ShowAlert("Max Bet Limit Reached!");
                    }
                    totalBetLabel.text = totalBet + "";




                    dBalance -= amt;

                    GetComponent<AudioSource>().clip = clipSound;
                    GetComponent<AudioSource>().Play();
                    balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);

                    // Another type already has a chip on this number (types 1, 3 and 4 share one,
                    // as haveAllBetsInfoByPosAndType decides). The chip's label and sprite grow by
                    // amt, and a new betInfo pointing at the same chip is added.
                    if ((haveAllBetsInfoByPosAndType(_betPos, _betType) != -1))
                    {
                        //to Add Placed Chips
                        int _betTypeTemp = -1;
                        // For types 6 and up the lookup uses the shared tripleRange offset; other
                        // types pass -1.
                        if (_betType >= 6)
                        {
                            _betTypeTemp = ChangeBetPositions.tripleRange;
                        }
                        betInfo tempBetInfo1 = getAllBetsInfoByColName(_betCollider.name, _betTypeTemp, _betType, false, false);

                        if (tempBetInfo1.range != -999)
                        {
                            Transform tt = tempBetInfo1.chipsPlaced;
                            Text txt = tt.GetComponentInChildren<Text>();
                            double temp1 = double.Parse(txt.text) + amt;

                            tt.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(getChipName(temp1));
                            txt.text = temp1 + "";




                            allBetsInfo.Add(new betInfo(tt, _betCollider, _maxBet, amt.ToString(), _betType, _betPos));
                        }

                    }
                    else
                    {
                        //Instantiating the PlachedChips
                        Transform PlacedChips = (Transform)Instantiate(pfChipPlaced);
                        // This first sprite is looked up from the chip sprite list by exact
                        // amount; it is null when no sprite has that name, for example for a
                        // trimmed amount such as 37. The atlas sprite set two lines below replaces
                        // it.
                        PlacedChips.GetComponent<Image>().sprite = SpriteChips.FirstOrDefault(x => x.name.Equals(amt + ""));
                        PlacedChips.SetParent(placement, false);
                        PlacedChips.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                        // The chip sits at the centre of the collider's bounds, and the position's
                        // own label moves to the upper left so both stay readable.
                        PlacedChips.position = _betCollider.bounds.center;
                        PlacedChips.localEulerAngles = new Vector3(0, 0, 0);
                        _betCollider.GetComponentInChildren<Text>().alignment = TextAnchor.UpperLeft;
                        PlacedChips.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(getChipName(amt));
                        PlacedChips.GetComponentInChildren<Text>().text = amt + "";
                        allBetsInfo.Add(new betInfo(PlacedChips, _betCollider, _maxBet, amt.ToString(), _betType, _betPos));

                        //to Add Placed Chips Ends
                    }


                    // The server-side record: type, position string, amount and the position's
                    // limit. DoubleBet reads the limit back as maxbetlimit.
                    SFSObject bet1 = new SFSObject();
                    bet1.PutInt(betType, _betType);
                    bet1.PutUtfString(betPosition, _betPos);
                    bet1.PutDouble(betAmount, amt);
                    bet1.PutInt(maxbetlimit, _maxBet);

                    allBets.AddSFSObject(bet1);

                    // The tooltip with the number's total is shown only for straight bets here.
                    if (_betType == 1)
                    {
                        showToolTip(_betType, _betPos, chipPos);
                    }

                    if (!clearButton.active)
                    {
                        clearButton.SetActive(true);
                        doubleButton.SetActive(true);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Spreads betamt evenly over the given numbers and returns true if any number would exceed
    /// STRAIGHTMAX. For example, 50 over ten numbers adds 5 each, so a number already at 996 gives
    /// true. Both values pass through Utils.getCustomRoundedNumber with 2 first.
    /// </summary>
    private bool checkMaxBetForStraightBets(int[] betson, double betamt)
    {
        bool flag = false;
        double tempLen = (double)betson.Length;
        double tempAmount = (betamt / tempLen);
        for (int i = 0; i < betson.Length && !flag; i++)
        {
            if (Utils.getCustomRoundedNumber(doublearrbets[betson[i]], 2) + (Utils.getCustomRoundedNumber(tempAmount, 2)) - STRAIGHTMAX > 0)
            {
                flag = true;
            }
        }

        return flag;
    }

    /// <summary>
    /// Adds an even share of amt to each listed number; 50 over ten numbers adds 5 to each.
    /// </summary>
    private void updateBetamounts(int[] betson, double amt)
    {
        double eachAmt = (amt / (double)betson.Length);
        for (int i = 0; i < betson.Length; i++)
        {
            doublearrbets[betson[i]] = doublearrbets[betson[i]] + eachAmt;
        }

    }

    /// <summary>
    /// Merges the chip into an existing allBets entry with the same position string and type,
    /// updating totalBet, balance, chip and entry. Returns true when it merged or refused with an
    /// alert, and false when no such entry exists, so the caller creates one.
    /// </summary>
    private bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet, Vector3 _betPosition, Collider _betCollider)
    {
        double differenceAmt = 0;
        individualMaxFlag = false;
        totalMaxFlag = false;
        double tempTotalBet = totalBet;
        double oldBet = 0;

        SFSObject oldSfsobj = new SFSObject();

       

        // Entries left at zero by a removal are dropped first, so a removed bet is not treated as
        // existing.
        removeZeroBets();
        for (int i = 0; i < allBets.Size(); i++)
        {
            oldBet = 0;
            //getting an Element from SfsOBject
            oldSfsobj = (SFSObject)allBets.GetSFSObject(i);
            if (_betPos == oldSfsobj.GetUtfString(betPosition) && _betType == oldSfsobj.GetInt(betType))
            {
                // An entry already at its limit, or a table flagged at its total limit, refuses
                // any more chips on that spot.
                if ((oldSfsobj.GetDouble(betAmount) == _maxBet) || bIsTableMaxBetLimit)
                {
                    ShowAlert("Max Bet Limit Reached!");
                    return true;

                }
                else
                {
                    double tempAmt1 = amt;
                    //amt=old+New(chips amount)
                    oldBet = oldSfsobj.GetDouble(betAmount);
                    // amt now holds the combined stake. With 20 staked and a 10 chip it is 30;
                    // with 40 staked, a 20 chip and a limit of 50 it is 60, which the test below
                    // refuses.
                    amt += oldSfsobj.GetDouble(betAmount);


                    // Only the new chip, tempAmt1, counts against the table limit, because
                    // totalBet already holds the old stake.
                    if ((tempAmt1 + tempTotalBet) > maxTotalBetLimit)
                    {

                        ShowAlert("Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!");
                        return true;
                    }

                    if (amt > maxTotalBetLimit)
                    {

                        ShowAlert("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
                        return true;


                    }
                    if (amt > _maxBet)
                    {

                        ShowAlert("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
                        return true;


                    }

                    // Moves totalBet by the new chip. If that passes the table limit, totalBet is
                    // pinned to the limit and the table is flagged full.
                    tempTotalBet += tempAmt1;

                    if (tempTotalBet > maxTotalBetLimit)
                    {

                        if (!individualMaxFlag)
                        {
                            differenceAmt = _maxBet - totalBet;
                            amt = differenceAmt + oldBet;

                        }
                        totalBet = maxTotalBetLimit;

                        bIsTableMaxBetLimit = true;

                        totalMaxFlag = true;
                    }
                    else
                    {
                        totalBet = tempTotalBet;
                    }

                    // The balance is debited by the chip. In the table-limit case it is debited by
                    // differenceAmt, the adjusted figure computed above.
                    if (individualMaxFlag)
                    {
                        dBalance -= tempAmt1;
                    }
                    else if (totalMaxFlag)
                    {
                        dBalance -= differenceAmt;

                    }
                    else
                    {
                        dBalance -= tempAmt1;
                    }

                    balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);

                    totalBetLabel.text = totalBet + "";

                    //New Chips Update
                    if (haveAllBetsInfoByPosAndType(_betPos, _betType) != -1)
                    {
                        // A chip shared with another type at this number: its label grows by the
                        // new chip only, since the shared label already includes the old stake.
                        int _betTypeTemp = -1;
                        if (_betType >= 6)
                        {
                            _betTypeTemp = ChangeBetPositions.tripleRange;
                        }
                        betInfo tempBetInfo1 = getAllBetsInfoByColName(_betPos, _betTypeTemp, _betType, false, true);
                        if (tempBetInfo1.range != -999)
                        {
                            Transform tt = tempBetInfo1.chipsPlaced;
                            Text txt = tt.GetComponentInChildren<Text>();
                            double temp1 = double.Parse(txt.text) + tempAmt1;
                            tt.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(getChipName(temp1));
                            txt.text = temp1 + "";
                        }

                    }
                    else
                    {
                        // A chip of its own: label and sprite are set to the combined stake. If
                        // that update throws, the method returns false before the entry is
                        // updated.
                        betInfo tempBetInfoType = getAllBetsInfoByPosAndType(_betPos, _betType);

                        if (tempBetInfoType.range != -999)
                        {
                            Transform tt1 = tempBetInfoType.chipsPlaced;
                            try
                            {
                                tt1.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(getChipName(amt));
                                tt1.GetComponentInChildren<Text>().text = amt + "";
                            }
                            catch (System.Exception e)
                            {
                                return false;

                            }
                        }

                    }//new chips update end

                    // The existing entry is overwritten with the combined amount; no new entry is
                    // added.
                    allBets.GetSFSObject(i).PutDouble(betAmount, amt);
                    GetComponent<AudioSource>().clip = clipSound;
                    GetComponent<AudioSource>().Play();
                    showToolTip(_betType, _betPos, chipPos);
                    return true;
                }

            }
        }
        return false;
    }
    /// <summary>
    /// Picks the sprite name of the largest denomination not above the amount. 37 gives "20", 1500
    /// gives "1000", and anything under 2 falls back to "2".
    /// </summary>
    string getChipName(double totbet)
    {
        string chipAmt = "2";
        if (totbet >= 2 && totbet < 5)
        {
            chipAmt = "2";
        }
        else if (totbet >= 5 && totbet < 10)
        {
            chipAmt = "5";
        }
        else if (totbet >= 10 && totbet < 20)
        {
            chipAmt = "10";
        }
        else if (totbet >= 20 && totbet < 50)
        {
            chipAmt = "20";
        }
        else if (totbet >= 50 && totbet < 100)
        {
            chipAmt = "50";
        }
        else if (totbet >= 100 && totbet < 500)
        {
            chipAmt = "100";
        }
        else if (totbet >= 500 && totbet < 1000)
        {
            chipAmt = "500";
        }
        else if (totbet >= 1000)
        {
            chipAmt = "1000";
        }

        return chipAmt;

    }

        

    /// <summary>
    /// Destroys every child object of the chip at index i; errors are logged and ignored.
    /// </summary>
    private void removePlacedChips(List<betInfo> allBetsInfo, int i)
    {
        try
        {
            int t = 0;

            foreach (Transform c in allBetsInfo[i].chipsPlaced)
            {
                t++;
                GameObject.Destroy(c.gameObject);

            }
        }
        catch (Exception e)
        {
            Debug.Log("while removing error");
        }
    }

    /// <summary>
    /// Builds a chip whose sprite name must equal the amount exactly. First throws if no sprite in
    /// SpriteChips has that name.
    /// </summary>
    private Transform InstantiateChip(double betamt,Transform pfChip,Collider betCollider)
    {
        Collider tempBetCollider = betCollider;
        Transform chipPosition = (Transform)Instantiate(pfChip);

        chipPosition.GetComponent<Image>().sprite = SpriteChips.First(x => x.name.Equals(betamt+""));
        chipPosition.SetParent(placement, false);
        chipPosition.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        chipPosition.position = betCollider.bounds.center;
        chipPosition.localEulerAngles = new Vector3(0, 0, 0);

        return chipPosition;
      
    }

    /// <summary>
    /// Breaks an amount into chip denominations, largest first. For 37, the loop takes 20, 10, 5
    /// and 2 and stops at zero. A remainder under 2 is covered by one more 2 chip, so 3 gives 2 and
    /// 2.
    /// </summary>
    private List<double> FindChips(double betamt)
    {
        double[] tempR = { 2, 5, 10, 20, 50, 100, 500, 1000 };
        List<double> tempList = new List<double>();

        for (int i = tempR.Length - 1; i >= 0; i--)
        {

            if (betamt >= tempR[i])
            {
                tempList.Add(tempR[i]);
                betamt -= tempR[i];

                if (betamt == 0)
                {
                    break;
                }
                else
                {
                    // Cancels the loop's decrement so the same denomination is tried again, so
                    // 2000 yields 1000 twice.
                    i++;
                }
            }
            else if (i == 0)
            {
                tempList.Add(tempR[i]);
                break;
            }
        }

        return tempList;
    }


    /// <summary>
    /// Shows the total staked on the number for types 1, 2 and 5 (type 1 counts types 1, 3 and 4
    /// together). Totals of 1 or less leave the tooltip hidden.
    /// </summary>
    public void showToolTip(int _betType, string _betPos, Vector3 position)
    {
        double tempAmt = 0;

        if (_betType == 1)
        {
            tempAmt = getTotalBetOnNumber(System.Int32.Parse(_betPos));
        }
        else if (_betType == 2)
        {
            tempAmt = getTotalBetOnNumberAndar(System.Int32.Parse(_betPos));
        }
        else if (_betType == 5)
        {
            tempAmt = getTotalBetOnNumberBahar(System.Int32.Parse(_betPos));
        }
        if (tempAmt > 1)
        {
            tooltip.SetActive(true);

            tooltip.transform.position = position;
            tooltip.GetComponentInChildren<Text>().text = tempAmt + "";
            toolStatus = true;
        }
    }

    /// <summary>
    /// Hides the tooltip and stops Update from moving it.
    /// </summary>
    public void hideToolTip()
    {
        if (toolStatus)
        {
            tooltip.SetActive(false);
            tooltip.GetComponentInChildren<Text>().text = "";
            toolStatus = false;
        }
    }



    // Communicate with Server-Process Result from server

    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        // Handles the two server replies. "MR" carries the spin result, win, balance and hand id.
        // "refreshChips" carries credit or a new balance, handled by clock phase.
        string cmd = (string)evt.Params["cmd"];
        ISFSObject dt = (SFSObject)evt.Params["params"];

        if (cmd == "MR")
        {
            // Ignored unless this scene is loaded and this instance is the one whose hash was
            // recorded in HashId.
            if (!Application.loadedLevelName.Equals(loadLevelLabel) || (this.GetHashCode() != HashId))
            {
            }
            else
            {
             
             

                try
                {

                    // A missing "comment" field is handled like a network failure.
                    comment = dt.GetUtfString("comment").Trim();
                }
                catch (System.Exception e)
                {


                    checkNetWork1();
                }


             

                // Results are emptied first, so a reply without wheel fields leaves no stale
                // result.
                setResultWheels("", "");

                string tempInnerWheel = "";
                string tempOuterWheel = "";
                try
                {
                    tempInnerWheel = dt.GetUtfString("innerwheelresult");
                    tempOuterWheel = dt.GetUtfString("outerwheelresult");
                    setResultWheels(tempOuterWheel, tempInnerWheel);
                    // Sets the numbers both wheels stop on. A non-numeric result throws and is
                    // handled as a network failure.
                    DestFinalWheelPosition(tempOuterWheel, tempInnerWheel);
                }
                catch (System.Exception e)
                {

                    checkNetWork1();
                }
                winAmt = dt.GetUtfString("winamount");
                bonus = "0";

                // The win is parsed now for the result sound; the displayed value is rounded when
                // the wheels stop.
                tempval = double.Parse(winAmt);
                refreshatend = false;
                mrflag = true;

                // Held in arrivedBalance and not shown yet; CheckIfWheelHasStop applies it once
                // both wheels stop.
                arrivedBalance = double.Parse(dt.GetUtfString("realchips"));
                try
                {
                    StartWheelRotation();
                    StartRotation(tempOuterWheel, tempInnerWheel);
                    string tempHandID = dt.GetUtfString("handid").Trim();
                    // A hand id seen before is handled as a network fault. "0" means no bet was
                    // recorded, so the table is cleared.
                    if (tempHandID != "0")
                    {
                        m_sHandID = tempHandID;
                        if (handslist.Contains(m_sHandID))
                        {
                            ShowAlert("Network Disconnected");
                            checkNetWork1();

                            
                        }
                        else
                        {
                            handslist.AddFirst(m_sHandID);
                        }

                    }
                    else
                    {


                        m_sHandID = "0";
                        ClearAllBetOnTable();
                    }
                }
                catch (System.Exception e)
                {

                }


                // Lets AppendPrevResult prepend this round's result once.
                clr = false;

                // Realigns the clock to 60 at the moment the result arrives; see SetTime.
                SetTime(60);

                sendSpin = true;

            }

        }
        else if (cmd == "refreshChips")
        {
          
            if (Application.loadedLevelName == loadLevelLabel)
            {
                
                // At second 60 with a result pending, the new balance is held until the wheels
                // stop. From 51 to 59 the message is dropped.
                if (tot == 60)
                {
                    if (mrflag)
                    {
                        tempDBalance = dt.GetDouble("realchips");
                        isRefreshChips = true;
                    }
                }

                else if (tot >= 51 && tot <= 60)
                {


                }
                else if (tot > 60)
                {
                    // After 60, if the wheels have already stopped, the message is a refresh
                    // amount. The first one starts the blinking refresh button and later ones add
                    // to it. Otherwise the balance is held as at 60.
                    if (refreshatend)
                    {
                        isRefreshChips = true;
                        if (!isRefreshTaken)
                        {
                            try
                            {
                                refreshAmt = dt.GetDouble("refreshAmount");
                                strtBlinkRefresh();
                                isRefreshTaken = true;
                            }
                            catch (System.Exception e)
                            {

                            }

                        }
                        else
                        {
                            double taken = dt.GetDouble("refreshAmount");
                            refreshAmt += taken;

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
                else
                {
                    // Before second 51 the message is always a refresh amount, accumulated as
                    // above.
                    isRefreshChips = true;
                    if (!isRefreshTaken)
                    {
                        try
                        {
                            refreshAmt = dt.GetDouble("refreshAmount");
                            strtBlinkRefresh();
                            isRefreshTaken = true;
                        }
                        catch (System.Exception e)
                        {

                        }
                    }
                    else
                    {
                        double taken = dt.GetDouble("refreshAmount");
                        refreshAmt += taken;

                    }
                }

            }

        }
    }



    /// <summary>
    /// Sends the table bets for the round. Group types 3 and 4 are reported as type 1, and all
    /// type-1 stakes on the same position string are merged into one entry. For example, type 1 on
    /// "23" for 10 and type 3 on "23" for 5 go out as one type-1 entry of 15.
    /// </summary>
    public override void SendBetDetails()
    {
        sendFlag = false;
       
        emptyflag = false;
        

        SFSObject sfso = new SFSObject();

        SFSArray actualBets = new SFSArray();
        for (int i = 0; i < allBets.Size(); i++)
        {

            SFSObject oldCas = (SFSObject)allBets.GetSFSObject(i);
            SFSObject actualAddingObj = new SFSObject();

            int kk = allBets.GetSFSObject(i).GetInt(betType);

            // Group entries are stored per number (RemoveBet expands a group into its ten
            // numbers), so each becomes a straight bet on its number.
            if (kk == 3 || kk == 4)
            {
                actualAddingObj.PutInt(betType, 1);
            }
            else
            {
                actualAddingObj.PutInt(betType, kk);
            }


            actualAddingObj.PutUtfString(betPosition, oldCas.GetUtfString(betPosition));
            actualAddingObj.PutDouble(betAmount, oldCas.GetDouble(betAmount));

            actualBets.AddSFSObject(actualAddingObj);
        }

        List<string> updaredBetPositionSingleDigitBet = new List<string>();

        SFSArray finalBetList = new SFSArray();

        // Type-1 positions are collected without repeats here; every other entry passes through
        // unchanged.
        for (int i = 0; i < actualBets.Size(); i++)
        {
            string tempBetPos = actualBets.GetSFSObject(i).GetUtfString(betPosition);
            if ((actualBets.GetSFSObject(i).GetInt(betType) == 1))
            {
                if (!updaredBetPositionSingleDigitBet.Contains(tempBetPos))
                {
                    updaredBetPositionSingleDigitBet.Add(tempBetPos);
                }

            }
            else
            {
                finalBetList.AddSFSObject(actualBets.GetSFSObject(i));
            }
        }

        // One merged type-1 entry per distinct position, summed over the converted list.
        foreach (string bp in updaredBetPositionSingleDigitBet)
        {
            SFSObject kk = new SFSObject();
            kk.PutInt(betType, 1);
            kk.PutUtfString(betPosition, bp);
            kk.PutDouble(betAmount, getBetAmtSum(1, bp, actualBets));
            finalBetList.AddSFSObject(kk);

        }





        // The list goes under "MDOS" in an "MD" extension request to the last joined room; the
        // maxbetlimit field is not sent.
        sfso.PutSFSArray("MDOS", finalBetList);
        sfxServer.Send(new ExtensionRequest("MD", sfso, sfxServer.LastJoinedRoom));
    }

    /// <summary>
    /// Sums entries of one type whose position string matches exactly, with no integer parsing.
    /// </summary>
    private double getBetAmtSum(int bettype, string betpos, SFSArray bets)
    {
        double tempBetamt = 0;
        for (int i = 0; i < bets.Size(); i++)
        {
            SFSObject kk = (SFSObject)bets.GetSFSObject(i);
            if ((kk.GetInt(betType) == bettype) && (kk.GetUtfString(betPosition) == betpos))
            {
                tempBetamt += kk.GetDouble(betAmount);
            }
        }

        return tempBetamt;
    }

    /// <summary>
    /// Sends an empty "MDOS" list, so the round is reported even with no bets.
    /// </summary>
    public void SendEmptyBetDetails()
    {
        sendFlag = false;
      
        emptyflag = true;

        SFSObject sfso = new SFSObject();

        sfso.PutSFSArray("MDOS", new SFSArray());
        sfxServer.Send(new ExtensionRequest("MD", sfso, sfxServer.LastJoinedRoom));
    }

    /// <summary>
    /// Prepends the previous-results label and shows the first six entries of pr, once per round as
    /// guarded by clr.
    /// </summary>
    private void AppendPrevResult()
    {
        if (!clr)
        {
            pr.AddFirst(results.presultsLabel);

            previousResultsLabel.text = "";
            int nn = 0;

            foreach (string s in pr)
            {
                if (nn < 6)
                {
                    previousResultsLabel.text += s;
                }
                nn++;
            }
            clr = true;
        }
    }

    /// <summary>
    /// Stop numbers for the two wheels. Both strings must parse as integers.
    /// </summary>
    public void DestFinalWheelPosition(string r1Pos, string r2Pos)
    {

        baseWheel.NumberToStop = int.Parse(r1Pos);

        baseInnerWheel.NumberToStop = int.Parse(r2Pos);

    }

    /// <summary>
    /// Starts both wheels and freezes the table. prevBetTotal keeps the staked total for Rebet and
    /// the round-end check, and bIsnewBet false marks the chips on the table as belonging to a spun
    /// round.
    /// </summary>
    public override void StartWheelRotation()
    {
        sendSpin = false;


        bIsWheelRotating = true;

        baseWheel.StartRotating();
        baseInnerWheel.StartRotating();
        prevBetTotal = totalBet;
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        ButtonHistory.interactable = false;
        ButtonRules.interactable = false;
        bIsnewBet = false;

    }

    /// <summary>
    /// Stores "outer , inner" as the ball position for the next history row.
    /// </summary>
    public void StartRotation(string outer, string inner)
    {
        m_sBallPos = outer + " , " + inner;

    }

    

    /// <summary>
    /// Selects a chip. The previous chip button is re-enabled and reset to normal size; the new one
    /// is enlarged and disabled so it cannot be selected twice. _chip is 1-based, so chip 1 is
    /// betChips[0].
    /// </summary>
    private void AddChip(int _amt, int _chip)
    {
        betAmt = _amt;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1f, 1f, 1f);
        }
        lastBetChip = _chip;
        GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);

        betChips[lastBetChip - 1].interactable = false;
    }

    public void AddChip2()
    {
        AddChip((int)minBetAmount, 1);
    }

    public void AddChip5()
    {


        AddChip(5, 2);
    }

    public void AddChip10()
    {

        AddChip(10, 3);
    }
    public void AddChip20()
    {

        AddChip(20, 4);
    }
    public void AddChip50()
    {

        AddChip(50, 5);
    }
    public void AddChip100()
    {

        AddChip(100, 6);
    }
    public void AddChip500()
    {

        AddChip(500, 7);
    }
    public void AddChip1k()
    {

        AddChip(1000, 8);
    }

    public void AddChip3k()
    {

        AddChip(3000, 9);
    }

    /// <summary>
    /// Empties allBets from the end and destroys every chip, restoring each position label to
    /// centre alignment. Stakes are refunded only while bIsnewBet is true; after a spin the balance
    /// already comes from the server.
    /// </summary>
    protected override void ClearAllBetOnTable()
    {

       

        int noOfBets = allBets.Size();
         int indexofbets = allBets.Size()-1;
        while (allBets.Size() != 0)
        {
            allBets.RemoveElementAt(indexofbets);
                indexofbets = allBets.Size()-1;
        }


        foreach (betInfo tempBetCol in allBetsInfo)
        {
            tempBetCol.betCollider.GetComponentInChildren<Text>().alignment = TextAnchor.MiddleCenter;
            Destroy(tempBetCol.chipsPlaced.gameObject);
            tempBetCol.betCollider.enabled = true;
        }
        allBetsInfo.Clear();


        if (bIsnewBet)
        {
            dBalance += totalBet;
            balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);

        }
        // prevBetTotal keeps the cleared total before totalBet is zeroed.
        prevBetTotal = totalBet;
        totalBet = 0;
        bIsTableMaxBetLimit = false;
        totalBetLabel.text = "";
        paidAmt.text = "";
        winLabel.text = "";
        bonusLabel.text = "";
        hid.text = "";
        bIsRebetNSpinOn = false;
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        bIsnewBet = true; ;
        bIsInitbet = true;
        bIsRebet = false;
        stopBlinkRebetButton();

    }

    
    

    /// <summary>
    /// Counts stop notifications. On the numWheelCheck-th one it resets the count and finishes the
    /// round: result animation, rounded win, history row, the new balance, highlights and the
    /// blinking result label.
    /// </summary>
    public override void CheckIfWheelHasStop()
    {
        numWheelStopMoving++;
        if (numWheelStopMoving >= numWheelCheck)
        {


            numWheelStopMoving = 0;
            AnimationCombineResult();
            // Rounds to two places for display. "12.345" gives "12.35" under the default banker's
            // rounding of Math.Round; a positive win also shows the win pop-up.
            double temp = double.Parse(winAmt);
            winAmt = System.Math.Round(temp, 2) + "";
            if (temp > 0)
            {
                ShowTweenLabel(winAmt);
            }
            m_sWon = winAmt;

            // Rounds with a real hand id get a history row; rounds with id "0" show dashes and no
            // win.
            if (!m_sHandID.Equals("0"))
            {
                winLabel.text = winAmt;
                hid.text = m_sHandID;
                HistoryContent();
            }
            else
            {
                winLabel.text = "";
                bonusLabel.text = "";
                hid.text = "-----";
            }
            
            // A balance held from a refreshChips message wins over the MR balance. Either way it
            // is split again into integer and fraction.
            if(!isRefreshChips)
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

            // showResults must come after AnimationCombineResult, which set CombineResult.
            showResults();
            resultlabel.text = CombineResult;
            startBlinkLabel(resultlabel);
            balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
            bIsWheelRotating = false;
           
            m_sHandID = "";
            winAmt = "0";
            mrflag = false;
            refreshatend = true;
        }


    }

    /// <summary>
    /// Clears the alert and releases bMsgDirty so the next message can show.
    /// </summary>
    private void hideAlertBox()
    {
        alert.text = "";
        AlertBox.SetActive(false);
        AlertLabel.GetComponent<Text>().text = "";
        bMsgDirty = false;
    }

    private bool bMsgDirty = false;
    /// <summary>
    /// While one message (alert or win pop-up) is showing, new ones are dropped. Type 1 hides
    /// itself after 1.5 seconds; any other type stays until hideAlertBox is called.
    /// </summary>
    private void showAlertBox(string msg, int type)
    {
        if (bMsgDirty)
        {
            return;
        }
        bMsgDirty = true;
        alert.text = "Alert !";
        AlertBox.SetActive(true);
        AlertLabel.GetComponent<Text>().text = msg;

        if (type == 1)
        {
            StartCoroutine("HideAlert");
        }

    }

    IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(1.5f);
        hideAlertBox();
    }

    public void ShowAlert(string label)
    {
        showAlertBox(label, 1);
    }

    /// <summary>
    /// Win or limit pop-up. It shares bMsgDirty with the alert box, so it never overlaps one, and
    /// it closes itself after 1.5 seconds.
    /// </summary>
    private void ShowTweenLabel(string label)
    {
        if (!bMsgDirty)
        {
            bMsgDirty = true;
            WinScreen.gameObject.SetActive(true);
            LblWinScreen.text = label;

            StartCoroutine("ResetWinScreen");
        }
    }

    IEnumerator ResetWinScreen()
    {

        yield return new WaitForSeconds(1.5f);
        LblWinScreen.text = "";

        WinScreen.gameObject.SetActive(false);
        bMsgDirty = false;
    }

   


    /// <summary>
    /// Removes the stake of one type at one position and returns it to the balance. Group types 3
    /// and 4 remove each of their ten numbers through RemoveGroupBet. While a Rebet is pending,
    /// removing a bet also restakes the chips that remain.
    /// </summary>
    public void RemoveBet(int _betType, string _betPos)
    {
        //Storing the betposition to the sfsobject
        SFSObject temp = new SFSObject();
        int tpos = 0;
        bool z = false;
        double bet = 0;


        if (isGroupBet(_betType))
        {
            int[] tempPosArry = this.generateGroupBetNumbers(_betType,System.Int32.Parse(_betPos));
            for (int r = 0; r < tempPosArry.Length; r++)
            {
                if (_betType == 3 || _betType == 4)
                {
                    RemoveGroupBet(_betType, tempPosArry[r] + "");
                }
            }
        }
        else
        {
            // Finds the chip by collider name equal to the position; colData true means no range
            // offset is added, and fromRemove does not affect the search.
            betInfo tempBetInfo1 = getAllBetsInfoByColName(_betPos, ChangeBetPositions.tripleRange, _betType, true, true);

            for (int t = 0; t < allBets.Size(); t++)
            {
                temp = (SFSObject)allBets.GetSFSObject(t);

                if (tempBetInfo1.range != -999 && (temp.GetInt(betType) == _betType) && (temp.GetUtfString(betPosition) == _betPos))
                {

                    // The normal case: the stake leaves totalBet and returns to the balance.
                    if (!bIsRebetNSpinOn)
                    {
                        double tempb1 = temp.GetDouble(betAmount);
                        bet = tempb1;
                        totalBet -= tempb1;
                        totalBetLabel.text = totalBet + "";
                        dBalance += tempb1;
                        balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
                    }
                    else
                    {
                        double tempb1 = temp.GetDouble(betAmount);
                        totalBet -= tempb1;
                        bet = tempb1;
                        // Chips from a spun round: removing one restakes the rest. The remaining
                        // total is taken from the balance and bIsRebet makes it be sent, much as
                        // Rebet would.
                        if (!bIsnewBet)
                        {
                            

                            prevBetTotal = 0;

                            dBalance -= totalBet;
                            bIsnewBet = true;
                            bIsRebet = true;

                            bIsRebetNSpinOn = false;
                           
                        }

                        totalBetLabel.text = totalBet + "";

                        prevBetTotal = totalBet;
                    }

                    balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
                    betInfo tempBetInfo = tempBetInfo1;

                    try
                    {
                        // The chip is destroyed only when it shows exactly this stake. A shared
                        // chip showing more is kept and relabelled below.
                        if (double.Parse(tempBetInfo.chipsPlaced.GetComponentInChildren<Text>().text) == bet)
                        {
                            tempBetInfo.betCollider.GetComponentInChildren<Text>().alignment = TextAnchor.MiddleCenter;
                            Destroy(tempBetInfo.chipsPlaced.gameObject);
                        }


                    }
                    catch (System.Exception jp)
                    {
                        Debug.LogError(jp);
                        tempBetInfo.betCollider.GetComponentInChildren<Text>().alignment = TextAnchor.MiddleCenter;
                        Destroy(tempBetInfo.chipsPlaced.gameObject);

                    }
                tpos = t;
                    z = true;
                    break;
                }



            }

            if (z)
            {
                if (tpos >= 0)
                {
                    betInfo tobj = getAllBetsInfoByPosAndType(_betPos, _betType);

                    if (tobj.range != -999)
                    {

                        double temppm = double.Parse(tobj.chipsPlaced.GetComponentInChildren<Text>().text);
                        // A shared chip: the stake is taken out of it. For example, a chip showing
                        // 30 (type 1 for 20, type 3 for 10) loses 20 when type 1 is removed: it
                        // shows 10 with sprite "10", and the type-1 entry is set to 0, which
                        // removeZeroBets drops later.
                        if (temppm == bet)
                        {
                            allBets.RemoveElementAt(tpos);
                            allBetsInfo.Remove(tobj);

                        }
                        else
                        {
                            double ptemp = ((SFSObject)allBets.GetSFSObject(tpos)).GetDouble(betAmount);

                            
                            ((SFSObject)allBets.GetSFSObject(tpos)).PutDouble(betAmount, (ptemp - bet));
                            int tobjInd = getAllBetsInfoIndexByPosAndType(_betPos, _betType);

                            if (tobjInd != -1)
                            {
                                tobj.betPlaced = (ptemp - bet) + "";

                                tobj.chipsPlaced.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(getChipName(temppm - bet));
                                updateChipLabel(_betType, _betPos, (temppm - bet) + "");

                                allBetsInfo.RemoveAt(tobjInd);

                            }
                        }

                    }
                }
               
            }

            try
            {
                if ((allBets.Size() <= 0) || (allBets) == null)
                {
                    clearButton.SetActive(false);
                    doubleButton.SetActive(false);
                }
            }
            catch (System.Exception e)
            {

            }
        }
    }


    /// <summary>
    /// Removes one number of a group bet the same way RemoveBet removes a single bet. Unlike
    /// RemoveBet, when a shared chip keeps its label it removes the entry outright instead of
    /// zeroing it.
    /// </summary>
    public void RemoveGroupBet(int _betType, string _betPos)
    {
        //Storing the betposition to the sfsobject
        SFSObject temp = new SFSObject();
        int tpos = 0;
        bool z = false;
        double bet = 0;


        // Looked up once before the loop, by exact position and type.
        betInfo tempBetInfo = getAllBetsInfoByPosAndType(_betPos, _betType);

        for (int t = 0; t < allBets.Size(); t++)
        {
            temp = (SFSObject)allBets.GetSFSObject(t);

            if ((temp.GetInt(betType) == _betType) && (temp.GetUtfString(betPosition) == _betPos))
            {

                if (!bIsRebetNSpinOn)
                {
                    double tempb1 = temp.GetDouble(betAmount);
                    bet = tempb1;
                    totalBet -= tempb1;
                    totalBetLabel.text = totalBet + "";
                    dBalance += tempb1;
                    balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
                }
                else
                {
                    double tempb1 = temp.GetDouble(betAmount);
                    bet = tempb1;
                    totalBet -= tempb1;
                    if (!bIsnewBet)
                    {
                        prevBetTotal = 0;

                        dBalance -= totalBet;
                        bIsnewBet = true;
                        bIsRebet = true;

                        bIsRebetNSpinOn = false;
                    }

                    totalBetLabel.text = totalBet + "";

                    prevBetTotal = totalBet;
                }

                balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);

                if (tempBetInfo.range != -999)
                {
                    if (double.Parse(tempBetInfo.chipsPlaced.GetComponentInChildren<Text>().text) == bet)
                    {
                        tempBetInfo.betCollider.GetComponentInChildren<Text>().alignment = TextAnchor.MiddleCenter;
                        Destroy(tempBetInfo.chipsPlaced.gameObject);
                    }
                }
                tpos = t;
                z = true;
                break;
            }

        }


        if (z)
        {
            betInfo tobj = getAllBetsInfoByPosAndType(_betPos, _betType);

            if (tobj.range != -999)
            {

                double temppm = double.Parse(tobj.chipsPlaced.GetComponentInChildren<Text>().text);
                if (temppm == bet)
                {
                    allBets.RemoveElementAt(tpos);
                    allBetsInfo.Remove(tobj);

                }
                else
                {
                    double ptemp = ((SFSObject)allBets.GetSFSObject(tpos)).GetDouble(betAmount);

                    ((SFSObject)allBets.GetSFSObject(tpos)).PutDouble(betAmount, (ptemp - bet));
                    int tobjInd = getAllBetsInfoIndexByPosAndType(_betPos, _betType);

                    if (tobjInd != -1)
                    {
                        tobj.betPlaced = (ptemp - bet) + "";

                        tobj.chipsPlaced.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(getChipName(temppm - bet));
                        updateChipLabel(_betType, _betPos, (temppm - bet) + "");
                        allBets.RemoveElementAt(tpos);
                        allBetsInfo.RemoveAt(tobjInd);

                    }
                }

            }
        }


        try
        {
            if ((allBets.Size() <= 0) || (allBets) == null)
            {
                clearButton.SetActive(false);
                doubleButton.SetActive(false);
            }
        }
        catch (System.Exception e)
        {

        }

    }

    /// <summary>
    /// Returns the bet type of an existing chip at this position that the new bet may share, or -1.
    /// Types 1, 3 and 4 share one chip per number; types 2 and 5 match only themselves; types 6 and
    /// up also need an equal range.
    /// </summary>
    public int haveAllBetsInfoByPosAndType(string betpos, int bettype)
    {
        int temp = -1;
        betInfo tBInfo;
        tBInfo = new betInfo();
        int range = -1;
        // range stays -1 for types below 6; the shared tripleRange is used for the others.
        if (bettype >= 6)
        {
            range = ChangeBetPositions.tripleRange;
        }
        for (int j = 0; j < allBetsInfo.Count && temp == -1; j++)
        {
            tBInfo = allBetsInfo[j];

            if (tBInfo.betpos == betpos)
            {
                if (range == -1)
                {


                    switch (bettype)
                    {

                        case 2:
                            break;
                        case 5:
                            break;
                        default:

                            if ((tBInfo.bettype == 1) || (tBInfo.bettype == 3) || (tBInfo.bettype == 4))
                            {
                                temp = tBInfo.bettype;
                            }
                            break;
                    }

                    if ((bettype == 2) && (tBInfo.bettype == 2))
                    {
                        temp = tBInfo.bettype;
                    }
                    else if ((bettype == 5) && (tBInfo.bettype == 5))
                    {
                        temp = tBInfo.bettype;
                    }
                }
                else
                {
                    // A straight or group chip is shared with any type below 6 except 2 and 5. For
                    // those two, continue moves on to the next betInfo.
                    if ((tBInfo.bettype == 1) || (tBInfo.bettype == 3) || (tBInfo.bettype == 4))
                    {

                        switch (bettype)
                        {

                            case 2:
                                continue;
                            case 5:
                                continue;
                            default:
                                if (bettype < 6)
                                {
                                    temp = tBInfo.bettype;
                                }
                                break;
                        }


                    }
                    else if ((bettype == 2) && (tBInfo.bettype == 2))
                    {
                        temp = tBInfo.bettype;
                    }
                    else if ((bettype == 5) && (tBInfo.bettype == 5))
                    {
                        temp = tBInfo.bettype;
                    }
                    else if (range == tBInfo.range && tBInfo.bettype >= 6)
                    {
                        temp = tBInfo.bettype;
                    }

                }
            }

        }
        return temp;
    }

    /// <summary>
    /// Finds a chip by collider name with the same sharing rules as haveAllBetsInfoByPosAndType.
    /// For types 6 and up, when colData is false, range is added to the numeric position to form
    /// the name. Returns a betInfo whose range is -999 when nothing matches.
    /// </summary>
    public betInfo getAllBetsInfoByColName(string colname, int range, int actualbettype, bool fromRemove, bool colData)
    {
        bool flag = false;
        betInfo tBInfo;
        tBInfo = new betInfo(-999); ;

        int tempcolName = int.Parse(colname);
        if (actualbettype < 6)
        {
            range = -1;
        }
        else if ((actualbettype >= 6) && !(colData))
        {
            tempcolName = range + (int)tempcolName;
            colname = tempcolName + "";
        }
        for (int j = 0; j < allBetsInfo.Count && !flag; j++)
        {
            tBInfo = allBetsInfo[j];

            if (tBInfo.betCollider.name.Equals(colname.Trim()))
            {
                if (range == -1)
                {
                    switch (actualbettype)
                    {

                        case 2:
                            break;
                        case 5:
                            break;

                        default:

                            if ((tBInfo.bettype == 1) || (tBInfo.bettype == 3) || (tBInfo.bettype == 4))
                            {
                                flag = true;
                            }
                            break;
                    }

                    if ((actualbettype == 2) && (tBInfo.bettype == 2))
                    {
                        flag = true;
                    }
                    else if ((actualbettype == 5) && (tBInfo.bettype == 5))
                    {
                        flag = true;
                    }
                }
                else
                {

                    if ((tBInfo.bettype == 1) || (tBInfo.bettype == 3) || (tBInfo.bettype == 4))
                    {
                        switch (actualbettype)
                        {

                            case 2:
                                continue;
                            case 5:
                                continue;
                            default:
                                if (actualbettype < 6)
                                {
                                    flag = true;
                                }
                                break;
                        }


                    }
                    else if ((actualbettype == 2) && (tBInfo.bettype == 2))
                    {
                        flag = true;
                    }
                    else if ((actualbettype == 5) && (tBInfo.bettype == 5))
                    {
                        flag = true;
                    }
                    else if (range == tBInfo.range && tBInfo.bettype >= 6)
                    {
                        flag = true;
                    }
                }
            }

        }

        // A sentinel with range -999 replaces the last scanned entry, so callers test range before
        // using the chip.
        if (!flag)
        {
            tBInfo = new betInfo(-999);
        }

        return tBInfo;
    }

    /// <summary>
    /// Exact match on position and type. Returns the range -999 sentinel when nothing matches.
    /// </summary>
    public betInfo getAllBetsInfoByPosAndType(string betpos, int bettype)
    {
        bool flag = false;
        betInfo tBInfo;
        tBInfo = new betInfo(-999);
        tBInfo.range = -100;

        for (int j = 0; j < allBetsInfo.Count && !flag; j++)
        {
            tBInfo = allBetsInfo[j];

            if ((tBInfo.betpos == betpos) && (tBInfo.bettype == bettype))
            {
                flag = true;
            }
        }
        if (!flag)
        {
            tBInfo = new betInfo(-999);
        }

        return tBInfo;
    }

    /// <summary>
    /// Sets the label of the chip found for this position and type; does nothing if none is found.
    /// </summary>
    private void updateChipLabel(int _betType, string betPos, string chipamt)
    {

        betInfo tempBetInfoType = getAllBetsInfoByPosAndType(betPos, _betType);

        if (tempBetInfoType.range != -999)
        {
            Transform tt1 = tempBetInfoType.chipsPlaced;

            tt1.GetComponentInChildren<Text>().text = chipamt;

        }

    }

    /// <summary>
    /// Collects the indices of zero-amount entries, then removes them from the highest down so the
    /// lower indices stay valid.
    /// </summary>
    private void removeZeroBets()
    {
        List<string> tempAllBets = new List<string>();

        for (int t = 0; t < allBets.Size(); t++)
        {
            if (((SFSObject)allBets.GetSFSObject(t)).GetDouble(betAmount) == 0)
            {
                if (!tempAllBets.Contains(t + ""))
                {
                    tempAllBets.Add(t + "");
                }

            }

        }

        for (int u = tempAllBets.Count - 1; u >= 0; u--)
        {
            allBets.RemoveElementAt(int.Parse(tempAllBets[u]));

        }
    }


    /// <summary>
    /// Index in allBetsInfo of the first entry with this position and type, or -1.
    /// </summary>
    public int getAllBetsInfoIndexByPosAndType(string betpos, int bettype)
    {
        int temp = -1;
        betInfo tBInfo;
        tBInfo = new betInfo(-999);
        for (int j = 0; j < allBetsInfo.Count && temp == -1; j++)
        {
            tBInfo = allBetsInfo[j];

            if ((tBInfo.betpos == betpos) && (tBInfo.bettype == bettype))
            {
                temp = j;
            }
        }
        return temp;
    }


    //Button Configuration
    public void ClearAllBet()
    {
        // Clears only while betting is open, no spin, refresh or Rebet is pending; otherwise it
        // shows the reason.
        if (bIsWheelRotating)
        {
            ShowAlert("Please wait");
        }
        else if (!BetAcceptFlag)
        {
            ShowAlert("No More Play Please");

        }

        else if (isRefreshChips)
        {
            ShowAlert("Accept Refresh Amount");

        }
        else if (bIsRebetNSpinOn)
        {
            ShowAlert("Please Click on Rebet button");
        }


        else
        {
            initmaxbets();
            ClearAllBetOnTable();
        }
    }

    /// <summary>
    /// Restakes the chips left from the previous round: their total is taken from the balance and
    /// bIsRebet makes FixedUpdate send them. If the balance is too small, the table is cleared
    /// through ClearAllBet, which applies its own checks.
    /// </summary>
    public void Rebet()
    {
        if (!BetAcceptFlag)
        {
            ShowAlert("No More Play Please");

        }
        else if (isRefreshChips)
        {
            ShowAlert("Accept Refresh Amount");
        }
        else if (!bIsWheelRotating)
        {
            // totalBet still holds the previous round's total, since the table was not cleared.
            // For example, a balance of 100 and 30 on the table leave 70.
            if ((dBalance - totalBet) >= 0)
            {
                dBalance = dBalance - totalBet;
                balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);

                bIsnewBet = true; ;
                bIsInitbet = false;
                bIsRebetNSpinOn = false;
                stopBlinkRebetButton();
                clearButton.SetActive(true);
                doubleButton.SetActive(true);

                totalBetLabel.text = prevBetTotal + "";

                bIsRebet = true;
                winLabel.text = "";
                bonusLabel.text = "";
            }
            else
            {
                ShowAlert("Insufficient Balance");
                stopBlinkRebetButton();
                ClearAllBet();
                hid.text = "";
                HideResult();
                stopBlinkLabel(resultlabel);
                resultlabel.text = "";
                return;
            }
            stopBlinkLabel(resultlabel);
            resultlabel.text = "";
            hid.text = "";
            HideResult();
        }

    }

    /// <summary>
    /// True when doubling any entry would pass the limit stored with it. That limit is kept in
    /// betLimit for DoubleBet's message.
    /// </summary>
    public bool isAnyBetReachedMaxBet()
    {
        bool isreached = false;
        SFSObject bet = new SFSObject();
        for (int t = 0; t < allBets.Size() && !isreached; t++)
        {
            bet = (SFSObject)allBets.GetSFSObject(t);
            double oldBetAmt = bet.GetDouble(betAmount);
            int oldMaxBetLimit = 0 + bet.GetInt(maxbetlimit);
            if ((oldBetAmt + oldBetAmt) > oldMaxBetLimit)
            {
                isreached = true;
                betLimit = oldMaxBetLimit;
            }
        }

        return isreached;
    }

    /// <summary>
    /// True while no number's straight total, doubled, exceeds STRAIGHTMAX. DoubleBet refuses when
    /// it returns false.
    /// </summary>
    private bool isStriaghtPlayReached()
    {

        bool isreached = true;
        for (int t = 0; t < doublearrbets.Length & isreached; t++)
        {
            if ((doublearrbets[t] + doublearrbets[t]) > STRAIGHTMAX)
            {
                isreached = false;

            }
        }

        return isreached;
    }

    /// <summary>
    /// Doubles every stake on the table, capping each at its betInfo limit and stopping at the
    /// table limit or when the balance goes negative. It then doubles the per-number straight
    /// totals. Refused when a check above fails.
    /// </summary>
    public void DoubleBet()
    {

        if (bIsWheelRotating)
        {
            ShowAlert("Please wait");

        }
        else if (!BetAcceptFlag)
        {
            ShowAlert("No More Play Please");

        }
        else if (isRefreshChips)
        {
            ShowAlert("Accept Refresh Amount");
        }
			
			
        else if (bIsRebetNSpinOn)
        {
            ShowAlert("Please Click on Rebet button");
        }


        else if (!isStriaghtPlayReached())
        {
            ShowAlert("Max Straight Bet Reached ");
        }
        else if ((totalBet + totalBet) >= maxTotalBetLimit)
        {
            ShowAlert("Spot play Reached MaxBet ");
        }

        else if (isAnyBetReachedMaxBet())
        {
            ShowAlert("Spot play is exceeding maximum play amount  " + betLimit + " for Board Bets");
        }
        else
        {


            betLimit = 0;
            if (totalBet > dBalance)
            {
                ShowAlert("Insufficient Balance!");
            }
            else if (!bIsWheelRotating && (dBalance - totalBet) >= 0 && BetAcceptFlag)
            {
                // Chips from a spun round are restaked first, by taking their total from the
                // balance.
                if ((dBalance - totalBet) >= 0 && !bIsnewBet)
                {
                    dBalance = dBalance - totalBet;
                }
                bIsnewBet = true;

                bIsRebetNSpinOn = false;

                

                SFSObject sobj = new SFSObject();
                for (int t = 0; t < allBets.Size(); t++)
                {
                    sobj = (SFSObject)allBets.GetSFSObject(t);
                    double tempBet = sobj.GetDouble(betAmount);

                    if (totalBet >= maxTotalBetLimit)
                    {
                        return;
                    }

                    betInfo tempBetInfo = getAllBetsInfoByPosAndType(sobj.GetUtfString(betPosition), sobj.GetInt(betType));

                    if (tempBetInfo.range != -999)
                    {

                        // An entry already at its limit is skipped with a pop-up; the rest are
                        // still doubled.
                        if (tempBet == tempBetInfo.maxBet)
                        {
                            ShowTweenLabel("Max Bet Limit Reached!");
                            continue;
                        }
                        double tempBetAmtPlus = tempBet;
                        double tempBetAmt = 0;
                        // Doubling up to the limit: with 30 staked and a limit of 50, 20 is added
                        // and the entry becomes 50. Below the limit, 10 becomes 20 and the balance
                        // drops by 10.
                        if ((tempBet + tempBet) >= tempBetInfo.maxBet)
                        {
                            tempBetAmtPlus = tempBetInfo.maxBet - tempBet;
                            totalBet += tempBetAmtPlus;
                            tempBet = tempBetInfo.maxBet;
							
                            dBalance -= tempBetAmtPlus;
                            tempBetAmt = tempBet;

                            if (dBalance < 0)
                            {
                                return;
                            }
                            balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
                        }
                        else
                        {
                            totalBet += tempBet;
                            dBalance -= tempBet;
                            tempBetAmt = tempBet;
                            if (dBalance < 0)
                            {
                                return;
                            }
                            balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
                            tempBet = tempBet + tempBet;
                        }

                        


                        // If this step passes the table limit, the entry and the chip label are
                        // cut back so totalBet ends exactly at the limit.
                        if (totalBet > maxTotalBetLimit)
                        {

                            tempBetAmt = tempBet - (maxTotalBetLimit - (totalBet - tempBet));
                            tempBet = maxTotalBetLimit - (totalBet - tempBet);
                            totalBet = maxTotalBetLimit;

                            bIsTableMaxBetLimit = true;

                        }
                        totalBetLabel.text = totalBet + "";

                        double tempText = double.Parse(tempBetInfo.chipsPlaced.GetComponentInChildren<Text>().text);
                        tempText += tempBetAmt;

                        tempBetInfo.chipsPlaced.GetComponentInChildren<Text>().text = tempText + "";
                        tempBetInfo.chipsPlaced.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(getChipName(tempText));

						// The doubled amount is written back to the same allBets entry.
						allBets.GetSFSObject(t).PutDouble(betAmount, tempBet);
                    }

                }

                doubleStriaghtBets();
            }
        }

    }

    private void doubleStriaghtBets()
    {
        for (int t = 0; t < doublearrbets.Length; t++)
        {
            doublearrbets[t] = doublearrbets[t] * 2;
        }
    }

    /// <summary>
    /// Accepts the pending refresh amount; see stopBlinkRefresh.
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
    /// Adds the refresh amount and splits the balance again. dBalance 100 with fraction 0.25 plus
    /// 50.5 gives 150.75, stored as 150 and 0.75.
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

        balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
        isRefreshTaken = false;

    }

    /// <summary>
    /// Blinks green and red until accepted. Between seconds 50 and 59 it accepts the refresh by
    /// itself, before betting closes.
    /// </summary>
    IEnumerator blinkButton()
    {
        float timer = 0;
        timer += Time.deltaTime;

        while (timer > 0)
        {
            RefreshButton.GetComponent<Image>().color = new Color(0, 1, 0, .8f);
            yield return new WaitForSeconds(.4f);
            RefreshButton.GetComponent<Image>().color = new Color(1, 0, 0, .8f);
            yield return new WaitForSeconds(.4f);

            if ((tot >= 50) && (tot < 60))
            {
                stopBlinkRefresh();
            }
        }
    }


    /// <summary>
    /// Starts the rebet blink only if the button is not already showing, so one coroutine runs at a
    /// time.
    /// </summary>
    private void rebetBlink()
    {
        if (!rebetButton.activeSelf)
        {
            rebetButton.SetActive(true);
            StartCoroutine("blinkRebetButton");
        }
    }

    IEnumerator blinkRebetButton()
    {
        float timer = 0;
        timer += Time.deltaTime;
        while (timer > 0)
        {
            rebetButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("Btnbgspin");
            yield return new WaitForSeconds(.2f);
            rebetButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("BtnHighlight");
            yield return new WaitForSeconds(.2f);
        }
    }

    /// <summary>
    /// Stops the blink coroutine by name and hides the button, but only if it is showing.
    /// </summary>
    private void stopBlinkRebetButton()
    {
        if (rebetButton.activeSelf)
        {
            StopCoroutine("blinkRebetButton");
            rebetButton.SetActive(false);
        }
    }

    /// <summary>
    /// Started by name so stopBlinkLabel can stop it; the label blinks green and white until then.
    /// </summary>
    public void startBlinkLabel(Text t)
    {
        StartCoroutine("blinkLabel", t);
    }

    public void stopBlinkLabel(Text t)
    {
        StopCoroutine("blinkLabel");
        t.color = Color.white;
    }

    /// <summary>
    /// Toggles the label every 0.4 seconds; the loop ends only when stopBlinkLabel stops it.
    /// </summary>
    IEnumerator blinkLabel(Text m_t)
    {
        float timer = 0;
        timer += Time.deltaTime;

        while (timer > 0)
        {
            m_t.color = Color.green;
            yield return new WaitForSeconds(.4f);
            m_t.color = Color.white;
            yield return new WaitForSeconds(.4f);
        }
    }


    /// <summary>
    /// Leaves the game room, asks the server for chips, and stops listening for responses.
    /// </summary>
    public void LevelSelect()
    {
        
        sfxServer.Send(new LeaveRoomRequest());
        sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
        
        this.reset();


    }

    private void reset()
    {


        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);

    }

    /// <summary>
    /// Currently selected chip value, as set by AddChip.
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
