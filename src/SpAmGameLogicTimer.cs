/*
 * Runs the client side of a timed roulette table whose numbers run 0 to 37, with 37 shown as "00".
 * It records chips, keeps a local balance, drives the betting countdown and exchanges bet and
 * result messages over the Sfs2X connection. Each bet sits at the same index in allBets, the
 * SFSObject list sent to the server, and in allBetsInfo, which holds its chip visual. FixedUpdate
 * reads the shared round clock on each step, opens and closes betting, and at second 44 sends the
 * bets in an "MD" request. An "MR" reply spins the wheel to the server's result;
 * CheckIfWheelHasStop then shows the win, writes history and applies the returned balance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using System.Linq;
using System.Net.Sockets;

/// <summary>
/// Overrides the SpAmGameManagerTimer hooks for a timed table: Start, AddSFSBetObject,
/// OnGameMoveResponse, SendBetDetails, ClearAllBetOnTable, CheckIfWheelHasStop, StartWheelRotation
/// and the small getters at the end.
/// </summary>
public class SpAmGameLogicTimer : SpAmGameManagerTimer
{
    /// <summary>
    /// The balance is split into a whole part, dBalance, and the remainder, fractdBalance;
    /// double_dBalance holds the unsplit source value. Bets are deducted from dBalance only, and
    /// every balance label shows dBalance + fractdBalance. Example: 250.75 becomes 250 and 0.75,
    /// because the int cast truncates.
    /// </summary>
    double double_dBalance, dBalance, fractdBalance;

    public SpAmBaseRotationTimer innerWheel, baseWheel;

    [SerializeField]
    private Animator DiamondAnim;

    /// <summary>
    /// Located once in Start with FindObjectOfType; it supplies previewsResult for the
    /// previous-results strip and clears the win display through ClearBet.
    /// </summary>
    private SpAmShowResultsTimer results;
    public GameObject clearButton, rebetButton, doubleButton;
    public Text paidAmt, winLabel, previousResultsLabel, balanceLabel, playerIDLabel, ReloginLabel;
    /// <summary>
    /// Balance taken from the last "MR" message; CheckIfWheelHasStop applies it unless a later
    /// message has queued tempDBalance.
    /// </summary>
    private double arrivedBalance;

    public Transform ballPosition;
    bool individualMaxFlag = false;
    /// <summary>
    /// Reset by CheckForOverrideBet on each call; totalMaxFlag marks that adding to an existing bet
    /// pushed the table total past maxTotalBetLimit.
    /// </summary>
    bool totalMaxFlag = false;

    public AudioClip clipSound;
    public AudioClip SpinSounds;

    /// <summary>
    /// The ball's starting world position, captured in Start and restored at the start of every
    /// spin.
    /// </summary>
    protected Vector3 baseBallPosition;
    private SpAmBallSpeedManagerTimer ballManager;
    public string num = "0";
    /// <summary>
    /// Win amount string from the last "MR" message; CheckIfWheelHasStop rounds it to two places
    /// and then empties it.
    /// </summary>
    string winAmt = "0";

    /// <summary>
    /// Incremented on each wheel-stop callback and set back to 0 once the stop handling runs.
    /// </summary>
    protected int numWheelStopMoving;
    int deltatime = 44;
    /// <summary>
    /// totalTimer is the length of the betting countdown in seconds on the round clock (tot runs 0
    /// to 50 during betting). redZone bounds the window in which refresh messages are accepted in
    /// OnGameMoveResponse.
    /// </summary>
    int totalTimer = 50, redZone = 40;
    private int nInnerWheel;
    /// <summary>
    /// bIsInitbet selects the normal send path at second 44 and is cleared after a non-empty send.
    /// bIsnewBet is true once the chips on the table have been charged to dBalance locally;
    /// StartWheelRotation sets it false. bIsRebet is set by Rebet so the kept bets are sent again.
    /// bIsRebetNSpinOn is true while the Prev (rebet) button is offered, and new chips are refused
    /// during that time.
    /// </summary>
    private bool bIsInitbet = true, bIsnewBet = true, bIsRebet = false, emptyflag = true, bIsRebetNSpinOn = false;
    public bool bIsSpAmRoulette;
    private GameObject pinkCircle;
    private Timer t;
    /// <summary>
    /// Current second of the round cycle, recomputed on every FixedUpdate from the stopwatch plus
    /// the network manager's time offset. It is a float built from whole numbers, so the
    /// exact-equality tests against 0, 44 and 50 can match.
    /// </summary>
    private float tot = 0;
    /// <summary>
    /// sendFlag is raised at second 44 and consumed by FixedUpdate, which sends the bets;
    /// sentStatusFlag makes sure it is raised only once per cycle and is reset near the cycle's
    /// end; sendSpin is set by "MR" and cleared on the next step.
    /// </summary>
    private bool sendSpin = false, sendFlag = false, sentStatusFlag = false;
    public Text TimerLabel;
    private bool finalRotationFlag = false;
    /// <summary>
    /// Set when tot reaches Amtimervalue, so the following step skips the second-44 and
    /// Amtimervalue checks once.
    /// </summary>
    private bool totInitFlag = false;
   double minBetAmount = 1;
    /// <summary>
    /// True while the countdown has more than 10 seconds left; all bet editing is gated on it
    /// through BetAcceptFlag.
    /// </summary>
    private bool betAcceptFlag = false;
    string loadLevelLabel = "SpecialAmRouletteTimer";
    /// <summary>
    /// Static, so it holds the hash code of the instance whose Start ran last; only that instance
    /// acts on "MR" messages.
    /// </summary>
    private static int HashId = -1;
    public bool isWindowopend = false;
    /// <summary>
    /// Balance from a non-"MR" message that arrived after a result; it replaces arrivedBalance when
    /// the wheel stops and is then zeroed.
    /// </summary>
    double tempDBalance = 0;
    /// <summary>
    /// True while a refresh or balance update is pending; History, Rules, Clear, Rebet and Double
    /// all refuse to run until it is cleared.
    /// </summary>
    public bool isRefreshChips = false;
    public GameObject RefreshButton;
    /// <summary>
    /// refreshAmt adds up the "refreshAmount" values received until the player accepts them;
    /// isRefreshTaken marks that the first one has arrived and the button is already blinking.
    /// </summary>
    double refreshAmt = 0;
    bool isRefreshTaken = false;
    /// <summary>
    /// Exposure per number, indexed 0 to 37. Each bet spreads its amount evenly over the numbers
    /// getnos returns for it, and STRAIGHTMAX caps every entry. Example: 10 on a split adds 5 to
    /// each of its two numbers.
    /// </summary>
    double[] doublearrbets = new double[38];
    /// <summary>
    /// Cap on the exposure of any single number, checked through doublearrbets when a chip is
    /// placed and when bets are doubled.
    /// </summary>
    double STRAIGHTMAX = 5000;
    double OUTSTRAIGHTMAX = 50000;
    public GameObject m_gRulesWindow;
    private GameObject AlertBox, AlertLabel;
    public Text alert;
    private GameObject[] m_gDisableClick, m_gBetRegion;
    [SerializeField]
    private GameObject GlobalRawImage;
    private GameObject m_gHistory;
    public Text m_lBallPosLabel, m_lPlayLabel, m_lWonLabel, m_lNoLabel, m_lHandIDLabel;
    public string m_sBallPos = "", m_sWon = "", m_sHandID = "";
    /// <summary>
    /// flag stays 0 until the first history row is written, after which each row gets an extra
    /// blank line; count is the running row number shown in the history.
    /// </summary>
    int flag = 0, count = 0;
    /// <summary>
    /// pr holds previous result strings and is displayed from its front, at most five; handslist
    /// holds every hand id received, newest first, so that a repeated "MR" for the same hand can be
    /// detected.
    /// </summary>
    private LinkedList<string> pr = new LinkedList<string>();
    private LinkedList<string> handslist = new LinkedList<string>();
    /// <summary>
    /// Guards AppendPrevResult so it runs once per round; an "MR" message sets it back to false.
    /// </summary>
    private bool clr = false;
    /// <summary>
    /// Makes pastResult load the stored results only on its first call.
    /// </summary>
    private bool ispastResult = true;

    /// <summary>
    /// Bet type codes. The values match the cases getnos switches on: 1 covers one number, 6 covers
    /// six numbers in a row, 7 a dozen, 8 a column, and 0 the even-money groups.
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
    /// Set when the History or Rules window hides the clear and double buttons; the hide methods
    /// reset it.
    /// </summary>
    private bool isclearenable;
    /// <summary>
    /// True from the arrival of an "MR" message until the wheel stops; refresh handling uses it to
    /// queue a pending balance instead.
    /// </summary>
    private bool mrflag;
    public Button ButtonHistory, ButtonRules, leaveTable;
    public bool isWheelRotating;
    public GameObject m_CUICamera;
    public Text hid;
    public Transform ChipObj;
    public GameObject otherScript;
    private BingoAtlas bingoAtlas;
    public Text payoutforstraight, payoutforsplit, payoutforstreet, payoutforcorner, payoutfordozen, payoutforevenodd, payoutforsix, payoutforzerofivebets;
    /// <summary>
    /// False from the arrival of "MR" until the wheel stops. Once true, refresh amounts that arrive
    /// after second 60 are accumulated rather than treated as a balance.
    /// </summary>
    private bool refreshatend;
    public GameObject m_gUICam;
    /// <summary>
    /// Table total saved by ClearAllBetOnTable, so the history can still show the stake after the
    /// table was cleared because the balance could not cover a rebet.
    /// </summary>
    double totalBetCache;

    /// <summary>
    /// Appends one row to the five parallel history columns. It is called from CheckIfWheelHasStop
    /// only when the hand id is not "0", and it consumes and then empties m_sBallPos, m_sWon and
    /// m_sHandID.
    /// </summary>
    public void HistoryContent()
    {
        count++;
        if (flag != 0)
        {
            m_lBallPosLabel.text += "\n";
            m_lPlayLabel.text += "\n";
            m_lWonLabel.text += "\n";
            m_lNoLabel.text += "\n";
            m_lHandIDLabel.text += "\n";
        }
        // Index 37 is shown as "00". double.Parse throws if m_sBallPos is empty or not a number,
        // so DestFinalWheelPosition must have set it first.
        if (double.Parse(m_sBallPos) == 37)
        {
            m_lBallPosLabel.text += "\n" + "00";
        }
        else
        {
            m_lBallPosLabel.text += "\n" + m_sBallPos;
        }
        // When the previous bets were dropped for lack of balance, totalBet is already 0, so the
        // amount saved at clearing time is shown instead.
        double temp = notEnoughToRebet ? totalBetCache : totalBet;
        m_lPlayLabel.text += "\n" + temp.ToString();
        m_lWonLabel.text += "\n" + m_sWon;
        m_lNoLabel.text += "\n" + count.ToString();
        m_lHandIDLabel.text += "\n" + m_sHandID;
        flag = 1;
        m_sBallPos = "";
        m_sWon = "";
        m_sHandID = "";
    }
    /// <summary>
    /// Opens the history panel. Only one panel is open at a time, so an open Rules panel is closed
    /// first through the shared isWindowopend flag. The UI camera depth is raised to 2 while a
    /// panel is open.
    /// </summary>
    public void ShowHistory()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (isWindowopend)
        {
            HideRules();
        }
        isWindowopend = true;
        m_gHistory.SetActive(true);
        m_CUICamera.GetComponent<Camera>().depth = 2;
        // Hides the rebet button, or the clear and double buttons, while the panel covers the
        // table; isclearenable records that the clear button was hidden.
        if (bIsRebetNSpinOn)
        {
            rebetButton.SetActive(false);
        }
        else if(clearButton.active)
        {
            clearButton.SetActive(false);
            doubleButton.SetActive(false);
            isclearenable = true;
        }
    }
    /// <summary>
    /// Closes the history panel and lowers the camera depth to 1. The rebet button is shown again
    /// in the Prev state; the clear and double buttons are not re-activated here, and only the
    /// isclearenable marker is reset.
    /// </summary>
    public void HideHistory()
    {
        m_gHistory.SetActive(false);
        if (bIsRebetNSpinOn)
        {
            rebetButton.SetActive(true);
        }
        else if(isclearenable)
        {
            isclearenable = false;
        }
        isWindowopend = false;
        m_CUICamera.GetComponent<Camera>().depth = 1;
    }
    /// <summary>
    /// Same flow as ShowHistory for the Rules panel, except that the payout labels are refreshed
    /// from WheelGamesPayoutDetails each time the panel opens.
    /// </summary>
    public void ShowRules()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (isWindowopend)
        {
            HideHistory();
        }
        isWindowopend = true;
        updatePayoutsDetails();
        m_gRulesWindow.SetActive(true);
        m_CUICamera.GetComponent<Camera>().depth = 2;
        if (bIsRebetNSpinOn)
        {
            rebetButton.SetActive(false);
        }
        else if(clearButton.active)
        {
            clearButton.SetActive(false);
            doubleButton.SetActive(false);
            isclearenable = true;
        }
    }
    /// <summary>
    /// Also hides GlobalRawImage; otherwise it mirrors HideHistory.
    /// </summary>
    public void HideRules()
    {
        m_gRulesWindow.SetActive(false);
        GlobalRawImage.SetActive(false);
        m_CUICamera.GetComponent<Camera>().depth = 1;
        if (bIsRebetNSpinOn)
        {
            rebetButton.SetActive(true);
        }
        else if(isclearenable)
        {
            isclearenable = false;
        }
        isWindowopend = false;
    }

    public double getDBalance()
    {
        return dBalance;
    }
    /// <summary>
    /// Order matters here: networkManager must be found before sfxServer is read and the response
    /// listener is added, results must exist before pastResult runs, and the alert objects must be
    /// found before hideAlertBox uses them.
    /// </summary>
    protected override void Start()
    {
        try
        {
            // Switches to full screen at the current display resolution; any exception is ignored.
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        catch (System.Exception e) { }
        results = (SpAmShowResultsTimer)FindObjectOfType(typeof(SpAmShowResultsTimer));
        bingoAtlas = otherScript.GetComponent<BingoAtlas>();
        pinkCircle = GameObject.Find("pink_circle");
        // Needs an active object tagged "NetworkManager"; without one this line throws and the
        // rest of Start is skipped.
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        sfxServer = networkManager.SfxServer;
        // Listener for every extension response; reset() removes it again when the player leaves
        // through LevelSelect.
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);

        // The tag arrays are cached once; FindGameObjectsWithTag returns only active objects, so a
        // region that is inactive at this point is never toggled by EnableClick or DisableClick.
        m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");
        m_gBetRegion = GameObject.FindGameObjectsWithTag("BetRegion");

        // Found before it is deactivated, because GameObject.Find does not return inactive
        // objects.
        m_gHistory = GameObject.Find("HistoryWindow");
        m_gHistory.SetActive(false);

        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();
        baseBallPosition = ballPosition.position;
        // The ball speed manager must sit on the parent of ballPosition.
        ballManager = ballPosition.parent.GetComponent<SpAmBallSpeedManagerTimer>();

        // Table-wide cap on the sum of all bets in one round.
        maxTotalBetLimit = 1000000;
        bIsSpAmRoulette = true;
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        GetComponent<AudioSource>().clip = clipSound;
        playerIDLabel.text = networkManager.userID;
        // Makes this instance the one that handles "MR" messages.
        HashId = this.GetHashCode();
        // Reads the starting balance a moment later through a coroutine.
        StartCoroutine(GetBalance());
        m_gRulesWindow.SetActive(false);
        RefreshButton.SetActive(false);
        rebetButton.SetActive(false);
        try
        {
            // Found by name, so these objects must be active when Start runs.
            AlertBox = GameObject.Find("AlertBox");
            AlertLabel = GameObject.Find("AlertMsg");
        }
        catch (System.Exception e) { }
        hideAlertBox();
        // Clears all per-number exposure before the first bet.
        initmaxbets();
        ButtonHistory.interactable = true;
        // Loads the stored previous results into the results strip.
        pastResult();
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

    /// <summary>
    /// type 1 hides the alert after two seconds; any other type leaves it up, as the network alerts
    /// do.
    /// </summary>
    private void showAlertBox(string msg, int type)
    {
        alert.text = "Alert !";
        AlertBox.SetActive(true);
        AlertLabel.GetComponent<Text>().text = msg;
        if (type == 1)
        {
            StartCoroutine(HideAlert());
        }
    }
    private IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(2);
        hideAlertBox();
    }
    /// <summary>
    /// Enables every Button under the objects tagged "Disable" and shows the bet regions;
    /// DisableClick below does the reverse with the same cached arrays.
    /// </summary>
    public void EnableClick()
    {
        foreach (GameObject g in m_gDisableClick)
        {
            Button[] b;
            b = g.GetComponentsInChildren<Button>();
            foreach (Button x in b)
            {
                x.enabled = true;
            }
        }
        foreach (GameObject gg in m_gBetRegion)
        {
            gg.SetActive(true);
        }
    }
    public void DisableClick()
    {
        foreach (GameObject g in m_gDisableClick)
        {
            Button[] b;
            b = g.GetComponentsInChildren<Button>();
            foreach (Button x in b)
            {
                x.enabled = false;
            }
        }
        foreach (GameObject gg in m_gBetRegion)
        {
            gg.SetActive(false);
        }
    }

    /// <summary>
    /// After a 0.01 second wait, reads DRealChips and splits it into whole and fractional parts.
    /// The "00.00" format pads to at least two integer digits, so 5.5 shows as "05.50".
    /// </summary>
    private IEnumerator GetBalance()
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
    /// Read-only view of whether bets are being accepted at this point in the countdown.
    /// </summary>
    public bool BetAcceptFlag
    {
        get { return betAcceptFlag; }
    }

    /// <summary>
    /// Keyboard shortcuts: "c" clears and "d" doubles, each only while its button is active.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown("c"))
        {
            if (clearButton.active == true)
            {
                ClearAllBet();
            }
        }
        if (Input.GetKeyDown("d"))
        {
            if (doubleButton.active == true)
            {
                DoubleBet();
            }
        }
    }
    /// <summary>
    /// Normally 0; setCorrection sets it and resets it within the same call.
    /// </summary>
    int correction = 0;

    /// <summary>
    /// Shifts networkManager.timeValue by the gap between v and the current clock reading (whole
    /// stopwatch seconds plus getTimeValue). Example: reading 135 and v = 50 gives a correction of
    /// -85. "MR" calls this with 50, jumping the clock to the end of the countdown.
    /// </summary>
    private void setCorrection(int v)
    {
        correction = v - ((int)(NetworkManager.st.ElapsedMilliseconds / 1000) + networkManager.getTimeValue);
      networkManager.timeValue += correction;
        correction = 0;
    }
    /// <summary>
    /// Drives the round from the shared clock while networkManager.waitFlag is set. Each step
    /// computes tot, checks the connection, flags the bet send at second 44, updates the countdown
    /// ring and betting state, and sends pending bets.
    /// </summary>
    private void FixedUpdate()
    {
        if (networkManager.waitFlag == true)
        {
            // Whole seconds from the shared stopwatch; the integer division drops the
            // milliseconds.
            int v = (correction + (int)(NetworkManager.st.ElapsedMilliseconds / 1000));
            Debug.Log("duBefore" + v.ToString());
            this.networkManager.setTimeValue(v);
            v = (correction + (int)(NetworkManager.st.ElapsedMilliseconds / 1000));
            Debug.Log("duAfter" + v.ToString());
            Debug.Log("timeValue" + networkManager.timeValue.ToString());
            // A step can run several times within the same second, so every exact-match check
            // below fires repeatedly in that second unless a flag guards it.
            tot = v+networkManager.getTimeValue;
            // Runs on every step, so a dropped connection keeps re-showing the alert and
            // re-requesting the login screen.
            checkNetWork();
            if (baseWheel.getFinalRotationFlag() == true)
            {
                
                baseWheel.setFinalRotationFlag(false);
            }
            if (totInitFlag == true)
            {
                totInitFlag = false;
            }
            else
            {
                // Second 44 triggers the bet send exactly once per cycle; sentStatusFlag stays set
                // until the end-of-cycle block clears it.
                if (tot == 44 && sentStatusFlag == false)
                {
                    sendFlag = true;
                    sentStatusFlag = true;
                    bIsWheelRotating = false;
                }

                if (tot == networkManager.Amtimervalue)
                {
                    try
                    {
                        totInitFlag = true;                      
                    }
                    catch (Exception e) { }
                }
            }
            // Prompts at the start of the countdown; with chips still on the table the player is
            // asked to confirm them with Prev.
            if (tot == 0)
            {
                if (totalBet > 0)
                {
                    ShowTweenLabel("Please click on Prev button");
                }
                else
                {
                    ShowTweenLabel("Please Place The Bet");
                }

            }
            // totflag false means the countdown phase. The state follows the seconds left (50 -
            // tot): more than 25 is green and open, 11 to 25 is yellow and still open, 10 or fewer
            // is red and closed. Example: tot 20 gives 30 left (green), tot 30 gives 20 (yellow),
            // tot 40 gives 10 (red).
            if (networkManager.totflag == false)
            {
                if (tot >= 0 && tot <= totalTimer)
                {
                    if ((totalTimer - tot) <= 25 && (totalTimer - tot) > 10)
                    {
                        if (ButtonHistory.interactable == false)
                        {
                            ButtonHistory.interactable = true;
                        }
                        betAcceptFlag = true;
                        pinkCircle.GetComponent<Image>().color = Color.yellow;
                    }
                    else if ((totalTimer - tot) <= 10)
                    {
                        // betAcceptFlag is still true only on the first step into the red zone, so
                        // the result strip is updated and the win display cleared once.
                        if (betAcceptFlag == true)
                        {
                            AppendPrevResult();
                            results.ClearBet();
                        }
                        betAcceptFlag = false;
                        pinkCircle.GetComponent<Image>().color = Color.red;
                        ButtonHistory.interactable = false;
                        ButtonRules.interactable = false;
                        leaveTable.interactable = false;
                        // Open panels are closed when betting closes, because the buttons that
                        // reopen them are now disabled.
                        if (isWindowopend)
                        {
                            HideHistory();
                            HideRules();
                        }
                    }
                    else
                    {
                        if (ButtonHistory.interactable == false)
                        {
                            ButtonHistory.interactable = true;
                            leaveTable.interactable = true;
                        }
                        betAcceptFlag = true;
                        pinkCircle.GetComponent<Image>().color = Color.green;
                    }
                    // The ring empties as time passes: tot 0 gives 1, tot 25 gives 0.5, tot 50
                    // gives 0.
                    pinkCircle.GetComponent<Image>().fillAmount = 1 - (tot) / totalTimer;

                    // At the end of the countdown the switch to the post-countdown branch below
                    // happens and betting is closed.
                    if (tot == totalTimer)
                    {
                        networkManager.totflag = true;
                        betAcceptFlag = false;
                    }
                    TimerLabel.text = "Time Left: " + (totalTimer - tot);
                    Debug.Log("tot:" + tot);
                }
            }
            else
            {
                // Between the end of the countdown and Amtimervalue the ring and timer label are
                // hidden.
                if (tot > totalTimer && tot <= networkManager.Amtimervalue)
                {
                    betAcceptFlag = false;
                    pinkCircle.GetComponent<Image>().color = Color.clear;
                    TimerLabel.text = " ";
                    pinkCircle.GetComponent<Image>().fillAmount = 0;
                }
                // From one second before Amtimervalue, the next cycle is prepared on every step:
                // the send guard is released, the bets are dropped if the balance no longer covers
                // the previous total, and the Prev button is offered when bets remain.
                if (tot >= networkManager.Amtimervalue - 1)
                {
                    sentStatusFlag = false;
                    checkNclearReBet();
                    Debug.Log("totalBet" + totalBet);
                    if (totalBet > 0)
                    {
                        rebetButton.SetActive(true);
                        bIsRebetNSpinOn = true;
                    }
                    pinkCircle.GetComponent<Image>().fillAmount = 0;
                }
            }


            if (sendSpin == true)
            {
                try
                {
                    sendSpin = false;
                }
                catch (Exception e) { }
            }
            // Sends the pending bets. With bIsRebet or bIsInitbet set, allBets is sent when
            // totalBet is positive and an empty list otherwise. When both are false (for example,
            // previous-round chips left untouched after a spin), the table is cleared and an empty
            // list is sent. Both Send methods clear sendFlag.
            if (sendFlag == true)
            {
                try
                {
                    if (bIsRebet == true || bIsInitbet == true)
                    {
                        if (bIsRebet == true)
                        {
                            bIsRebet = false;
                        }
                        else
                        {
                            if (totalBet > 0)
                            {
                                bIsInitbet = false;
                            }
                        }
                        if (totalBet > 0)
                        {
                            SendBetDetails();

                            if (clearButton.activeInHierarchy == true)
                            {
                                clearButton.SetActive(false);
                            }
                            Debug.Log("SentBetDetails");
                        }
                        else
                        {
                            SendEmptyBetDetails();
                            if (clearButton.activeInHierarchy == true)
                            {
                                clearButton.SetActive(false);
                            }
                            Debug.Log("CantSentBetDetails");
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
            
            
        }
    }
    /// <summary>
    /// On a lost connection it shows an alert that does not auto-hide and asks the network manager
    /// to reload the login screen.
    /// </summary>
    void checkNetWork()
    {
        if (sfxServer.IsConnected == false)
        {
            showAlertBox("Please Wait Network is not Responding", 2);
            networkManager.reLoadLoginScreen();
        }
    }
    /// <summary>
    /// Same reaction without the connection test; used when an "MR" message cannot be read or
    /// repeats a hand id.
    /// </summary>
    void checkNetWork1()
    {
            showAlertBox("Please Wait Network is not Responding", 2);
            networkManager.reLoadLoginScreen();
    }
    /// <summary>
    /// Shows a short alert and loads scene index 0.
    /// </summary>
    void reLoadLoginScreen()
    {
        showAlertBox("ReLogin Again", 1);
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Runs every check without stopping early, so several alerts can be issued and the last one
    /// written stays on screen. The minimum test adds the new chip to what is already on the
    /// position; the maximum test looks only at the existing amount, because the chip itself is
    /// capped later. Example: minBet 10, nothing placed, chip 5 gives "Minimum Bet Amount", or
    /// "Insufficient Balance" when dBalance is under 10.
    /// </summary>
    bool checkValidness(int bettype, string betpos, int minBet, int maxBet,double betAmt)
    {
        bool flag = true;
        if (totalBet >= maxTotalBetLimit)
        {
            ShowTweenLabel("Max Bet Limit Reached!");
            flag = false;
        }
        if (dBalance <= 0 || betAmt > dBalance)
        {
            ShowTweenLabel("Insufficient Balance To Place Bet");
            flag = false;
        }
        if (getBetAmtOnPos(bettype, betpos) + betAmt < minBet)
        {
            if (dBalance < minBet)
            {
                ShowTweenLabel("Insufficient Balance To Place Bet");
            }
            else
            {
                ShowTweenLabel("Minimum Bet Amount is :" + minBet);
            }
            flag = false;
        }
        if (getBetAmtOnPos(bettype, betpos) >= maxBet)
        {
            ShowTweenLabel("Maximum Bet Amount is :" + maxBet);
            flag = false;
        }
        return flag;
    }

    /// <summary>
    /// Sums every allBets entry matching both type and position string. Bets on one position are
    /// merged by CheckForOverrideBet, so there is at most one match and the sum equals that entry's
    /// amount.
    /// </summary>
    double getBetAmtOnPos(int bettype, string betPos)
    {
        double amt = 0;
        SFSObject currObj = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            currObj = (SFSObject)allBets.GetSFSObject(i);
            if (betPos == currObj.GetUtfString(betPosition) && bettype == currObj.GetInt(betType))
            {
                amt += currObj.GetDouble(betAmount);
            }
        }
        return amt;
    }
    /// <summary>
    /// Returns true when dBalance covers prevBetTotal. Otherwise it marks notEnoughToRebet, drops
    /// the table (ClearAllBetOnTable refunds only if bIsnewBet is set) and updates the result
    /// strip, then returns false.
    /// </summary>
    bool checkNclearReBet()
    {
        bool toReturn = false;
        if (dBalance < prevBetTotal)
        {
            notEnoughToRebet = true;
            ClearAllBetOnTable();
            AppendPrevResult();
        }
        else
        {
            toReturn = true;
            notEnoughToRebet = false;
        }
        return toReturn;
    }
    /// <summary>
    /// Same lookup as getBetAmtOnPos with the arguments in the opposite order.
    /// </summary>
    public double getBetRegionAmount(string _betPos, int _betType)
    {

        return getBetAmtOnPos(_betType, _betPos);

    }
    /// <summary>
    /// Set when the previous round's bets were dropped because the balance could not cover them;
    /// HistoryContent then shows totalBetCache.
    /// </summary>
    bool notEnoughToRebet = false;
    /// <summary>
    /// Places one chip of betAmt on a position. It checks per-number exposure and validity, charges
    /// bets kept from the last spin on the first chip after it, caps the chip at the position
    /// maximum and the balance, then either merges into an existing bet or creates a new entry in
    /// both lists plus a chip visual.
    /// </summary>
    public override void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
    {

        // Chips cannot be added while the kept bets await Prev or Clear.
        if (bIsRebetNSpinOn==true)
        {
            ShowTweenLabel("Please Click on Prev button");
            return;
        }
        // Tested before anything else. int.Parse means positions must be numeric strings, and the
        // covered numbers come from getnos.
        if (checkMaxBetForStraightBets(getnos(_betType, int.Parse(_betPos)), betAmt))
        {
            ShowTweenLabel("Max straight bet is " + STRAIGHTMAX);
            return;
        }
        // A new chip clears the previous result display if its animation is still running.
        if (results.isAnim)
        {
            results.ClearBet();
            AppendPrevResult();
        }
        winLabel.text = "";
        if (checkValidness(_betType, _betPos, _minBet, _maxBet,betAmt))
        {
            // First chip after a spin: the kept bets are charged now if the balance covers them,
            // otherwise they were already dropped. Example: prevBetTotal 30, dBalance 100 gives
            // totalBet 30 and dBalance 70 before the new chip is added.
            if (bIsnewBet == false)
            {
                if (checkNclearReBet())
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

            // The chip is capped at the position maximum, then at the balance. Example: chip 50,
            // dBalance 20, nothing on the position, minBet 10 gives a placed amount of 20. If
            // existing plus balance does not exceed minBet, the chip is refused.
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
            // Returns true both when the chip was merged into an existing bet and when the merge
            // was refused; only a position with no bet yet continues below.
            if (CheckForOverrideBet(_betPos, _betType, tempAmt, _maxBet))
            {
            }
            else
            {
                // The chip is refused rather than trimmed when it would take the table total past
                // the cap.
                if (totalBet + tempAmt > maxTotalBetLimit)
                {

                    ShowTweenLabel("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
                    return;
                }

                totalBet += tempAmt;
                if (totalBet > maxTotalBetLimit)
                {
                    tempAmt = maxTotalBetLimit - (totalBet - tempAmt);
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                    ShowTweenLabel("Max Bet Limit Reached!");
                }
                GetComponent<AudioSource>().clip = clipSound;
                GetComponent<AudioSource>().Play();
                totalBetLabel.text = totalBet.ToString();
                dBalance -= tempAmt;

                // Adds the placed amount to the exposure of each covered number, keeping
                // doublearrbets in step with allBets.
                int[] betOn = getnos(_betType, int.Parse(_betPos));
                updateBetamounts(betOn, tempAmt);

                balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
                // The chip visual is parented under the "BetRegion" object and centred on the
                // clicked collider; its label shows the amount actually placed.
                Transform clonedChip = (Transform)Instantiate(ChipObj);
                clonedChip.parent = GameObject.Find("BetRegion").transform;
                clonedChip.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                clonedChip.position = _betCollider.bounds.center;
                clonedChip.localEulerAngles = new Vector3(0, 0, 0);
                clonedChip.GetComponentInChildren<Text>().text = tempAmt.ToString();
                // Both lists gain one entry here, keeping their indices aligned; RemoveBet,
                // DoubleBet and CheckForOverrideBet rely on that alignment.
                allBetsInfo.Add(new betInfo(clonedChip, _betCollider, _maxBet));
                SFSObject currBetObject = new SFSObject();
                currBetObject.PutInt(betType, _betType);
                currBetObject.PutUtfString(betPosition, _betPos);
                currBetObject.PutDouble(betAmount, tempAmt);
                currBetObject.PutInt(maxbetlimit, _maxBet);
                allBets.AddSFSObject(currBetObject);
                if (clearButton.active == false)
                {
                    clearButton.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Returns true if any covered number would exceed STRAIGHTMAX after adding an even share of
    /// the chip. Both terms are rounded with Utils.getCustomRoundedNumber to two places. Example:
    /// 100 on a corner adds 25 to each of four numbers; a straight of 5000 on a number already
    /// holding 1 gives 1 + 5000 - 5000 &gt; 0, so the chip is refused.
    /// </summary>
    private bool checkMaxBetForStraightBets(int[] betson, double betamt)
    {
        bool check = false;
        double length = (double)betson.Length;
        double betAmtToAdd = betamt / length;
        for (int i = 0; i < betson.Length && check != true; i++)
        {
            if (Utils.getCustomRoundedNumber(doublearrbets[betson[i]], 2) + Utils.getCustomRoundedNumber(betAmtToAdd, 2) - STRAIGHTMAX > 0)
            {
                check = true;
            }
        }
        return check;
    }
    /// <summary>
    /// Adds amt divided by the number of covered numbers to each of their exposure entries.
    /// </summary>
    private void updateBetamounts(int[] betson, double amt)
    {
        double betAmtToAdd = amt / ((double)betson.Length);
        for (int i = 0; i < betson.Length; i++)
        {
            doublearrbets[betson[i]] = doublearrbets[betson[i]] + betAmtToAdd;
        }
    }

    /// <summary>
    /// Looks for an existing bet with the same type and position and, if found, adds the chip to
    /// it: it checks the position maximum and the table caps, updates totalBet, dBalance, exposure,
    /// the chip label and the stored SFS amount, and returns true. Example: existing 20, chip 10,
    /// maximum 100, totalBet 50 gives 30 on the position and totalBet 60, with 10 deducted. It
    /// returns false when no matching bet exists.
    /// </summary>
    private bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet)
    {
        double prevAmt = 0;
        individualMaxFlag = false;
        totalMaxFlag = false;
        double tempTotal = totalBet;
        double holdAmount = 0;
        SFSObject currBetObject = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            holdAmount = 0;
            currBetObject = (SFSObject)allBets.GetSFSObject(i);
            if (_betPos == currBetObject.GetUtfString(betPosition) && _betType == currBetObject.GetInt(betType))
            {
                // A position already at its maximum, or a table already at the table cap, refuses
                // any further chip.
                if (currBetObject.GetDouble(betAmount) == _maxBet || bIsTableMaxBetLimit)
                {
                    ShowTweenLabel("Max Bet Limit Reached!");
                    return true;
                }
                double temp = amt;
                holdAmount = currBetObject.GetDouble(betAmount);
                amt += currBetObject.GetDouble(betAmount);
                // amt now holds the combined amount on the position; tempTotal still excludes the
                // new chip, so this tests the table total with the chip (temp) added.
                if (temp + tempTotal > maxTotalBetLimit)
                {
                    ShowTweenLabel("Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }
                if (amt > maxTotalBetLimit)
                {
                    ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }
                if (amt > _maxBet)
                {
                    ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }


                //if continuing, override exisiting one by adding new
                tempTotal += temp;
                if (tempTotal > maxTotalBetLimit)
                {
                    if (individualMaxFlag == false)
                    {
                        prevAmt = _maxBet - totalBet;
                        amt = prevAmt + holdAmount;
                    }
                    ShowTweenLabel("amt" + amt + "TempAmt" + temp + "totalBet" + totalBet + "holdAmount" + holdAmount);
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                    totalMaxFlag = true;
                }
                else
                {
                    totalBet = tempTotal;
                }
                // Deducts only the chip amount and adds only that to the exposure, because the
                // existing part of the bet was charged when it was placed.
                if (individualMaxFlag == true)
                {
                    dBalance -= temp;
                    int[] betOn = getnos(_betType, int.Parse(_betPos));
                    updateBetamounts(betOn, temp);
                }
                else if (totalMaxFlag == true)
                {
                    dBalance -= prevAmt;
                    int[] betOn = getnos(_betType, int.Parse(_betPos));
                    updateBetamounts(betOn, prevAmt);
                }
                else
                {

                    dBalance -=temp;
                    int[] betOn = getnos(_betType, int.Parse(_betPos));
                    updateBetamounts(betOn, temp);
                }
                balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
                totalBetLabel.text = totalBet.ToString();
                // Index i is shared by allBets and allBetsInfo, so the same index updates the chip
                // label and the amount that will be sent.
                allBetsInfo[i].chipsPlaced.GetComponentInChildren<Text>().text = amt.ToString();
                allBets.GetSFSObject(i).PutDouble(betAmount, amt);
                GetComponent<AudioSource>().clip = clipSound;
                GetComponent<AudioSource>().Play();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Handles extension responses. "refreshChips" is ignored, and "MR" carries the spin result.
    /// Any other command is treated as a balance or refresh update. Both handled paths act only
    /// while the timer scene named in loadLevelLabel is loaded.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        string cmd = (string)evt.Params["cmd"];
        ISFSObject msg = (SFSObject)evt.Params["params"];
        if (cmd == "refreshChips")
        {
            return;
        }
        else if (cmd == "MR")
        {
            if (Application.loadedLevelName == loadLevelLabel)
            {
                // Only the instance recorded in HashId reacts, so at most one spin starts per
                // message.
                if (this.GetHashCode() == HashId)
                {
                    // The wheel starts spinning before the result is read; if reading or applying
                    // the result throws, the network-failure path runs.
                    StartWheelRotation();
                    string r1Pos = "";
                    try
                    {
                        r1Pos = msg.GetUtfString("result");
                    }
                    catch (System.Exception e)
                    {
                        checkNetWork1();
                    }
                    try
                    {
                         DestFinalWheelPosition(r1Pos);
                    }
                    catch (System.Exception e)
                    {
                       checkNetWork1();
                    }

                    r1Pos = "";
                    winAmt = msg.GetUtfString("winamount");
                    refreshatend = false;
                    mrflag = true;
                    arrivedBalance = double.Parse(msg.GetUtfString("realchips"));
                    try
                    {
                        // A hand id of "0" produces no history row. A nonzero id already in
                        // handslist is treated as a disconnect; new ids are added to its front.
                        string tempHandID = msg.GetUtfString("handid").Trim();
                        if (tempHandID != "0".Trim())
                        {
                            m_sHandID = tempHandID;
                            if (handslist.Contains(m_sHandID.Trim()))
                            {
                                ShowTweenLabel("Network Disconnected");
                                checkNetWork1();
                            }
                            else
                            {
                                handslist.AddFirst(m_sHandID.Trim());
                            }
                        }
                        else
                        {
                            m_sHandID = "0".Trim();
                        }
                    }
                    catch (System.Exception e) { }
                    // Moves the clock to 50, the end of the countdown, so that betting is closed
                    // while the wheel spins.
                    setCorrection(50);
                    sendSpin = true;
                }
                // Lets AppendPrevResult run once more in the next round.
                clr = false;
            }
        }
        else
        {
            if (Application.loadedLevelName == loadLevelLabel)
            {
                // At exactly second 50 after a result, the realchips value is queued as the
                // pending balance.
                if (tot == totalTimer)
                {
                    if (mrflag == true)
                    {
                        tempDBalance = msg.GetDouble("realchips");
                        isRefreshChips = true;
                    }
                }
                else
                {
                    // Outside that second, messages are handled only when tot is at most redZone
                    // (40) or past 50; those arriving between 41 and 49 are ignored. Past 60, a
                    // finished spin makes the message a refresh amount, while a spin still running
                    // queues its realchips as the pending balance. Otherwise the message is
                    // treated as a refresh amount.
                    if (tot < redZone + 1 || tot > (float)(totalTimer))
                    {
                        if (tot > 60)
                        {
                            if (refreshatend == true)
                            {

                                // The first refresh amount starts the blinking button; later ones
                                // are added to refreshAmt until the player accepts.
                                isRefreshChips = true;
                                if (isRefreshTaken == false)
                                {
                                    try
                                    {
                                        refreshAmt = msg.GetDouble("refreshAmount");
                                        strtBlinkRefresh();
                                        isRefreshTaken = true;
                                    }
                                    catch (System.Exception e) { }
                                }
                                else
                                {
                                    double temprefreshchips = msg.GetDouble("refreshAmount");
                                    refreshAmt += temprefreshchips;
                                }

                            }
                            else if (mrflag == true)
                            {
                                tempDBalance = msg.GetDouble("realchips");
                                isRefreshChips = true;
                            }
                        }
                        else
                        {
                            isRefreshChips = true;
                            if (isRefreshTaken == false)
                            {
                                try
                                {
                                    refreshAmt = msg.GetDouble("refreshAmount");
                                    strtBlinkRefresh();
                                    isRefreshTaken = true;
                                }
                                catch (System.Exception e) { }
                            }
                            else
                            {
                                double temprefreshchips = msg.GetDouble("refreshAmount");
                                refreshAmt += temprefreshchips;
                            }
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Sends the whole allBets array under the key "MDOS" in an "MD" request to the last joined
    /// room.
    /// </summary>
    public override void SendBetDetails()
    {
        sendFlag = false;
        emptyflag = false;
        SFSObject obj = new SFSObject();
        obj.PutSFSArray("MDOS", allBets);
        Debug.Log("msdos :" + obj.GetDump());
        sfxServer.Send(new ExtensionRequest("MD", obj, sfxServer.LastJoinedRoom));
    }

    /// <summary>
    /// Sends the same request with a new, empty local array, which hides the field of the same
    /// name, so the bets on the table are left untouched.
    /// </summary>
    public void SendEmptyBetDetails()
    {
        sendFlag = false;
        emptyflag = true;
        SFSObject obj = new SFSObject();
        SFSArray allBets = new SFSArray();
        obj.PutSFSArray("MDOS", allBets);
        sfxServer.Send(new ExtensionRequest("MD", obj, sfxServer.LastJoinedRoom));
    }

    /// <summary>
    /// Feeds the server result to the inner wheel and the ball and keeps it for the history row.
    /// Only r1Pos is used; int.Parse throws on an empty or non-numeric result, and the caller
    /// catches that.
    /// </summary>
    public void DestFinalWheelPosition(string r1Pos, string r2Pos = "", string r3Pos = "")
    {
        nInnerWheel = int.Parse(r1Pos);
        innerWheel.SetResult(int.Parse(r1Pos));
        ballManager.SetPosition(int.Parse(r1Pos));
        m_sBallPos = r1Pos;
        r1Pos = "";
    }

    /// <summary>
    /// Once per round (guarded by clr), pushes the current result to the front of pr and rebuilds
    /// the label from its first five entries. pr itself is not trimmed here.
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
    /// Feeds each stored past result through results.ShowPastResult and appends whatever
    /// previewsResult then holds. An entry that fails to parse is logged and still appended.
    /// </summary>
    private void pastResult()
    {
        if (ispastResult == true)
        {
            ispastResult = false;
            if (networkManager.gamePastResult.Count > 0)
            {
                foreach (string y in networkManager.gamePastResult)
                {
                    try
                    {
                        int t = int.Parse(y);
                        results.ShowPastResult(t);
                    }
                    catch
                    {
                        Debug.Log("exception came in pastresult");
                    }

                    AppendPrevPastResult();
                }
            }
        }
    }
    /// <summary>
    /// Adds to the end, keeping pr at no more than six entries by dropping the front when it
    /// already has six or more. Example: six entries lose the first and gain one, giving six. The
    /// label shows the first five.
    /// </summary>
    public void AppendPrevPastResult()
    {
        if (pr.Count >= 6)
        {
            pr.RemoveFirst();
        }
        pr.AddLast(results.previewsResult);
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
        results.resultsLabel.text = "";
    }

    /// <summary>
    /// Starts a spin: it resets the ball, plays the looping spin sound, and starts the ball, the
    /// wheel and the diamond animation. prevBetTotal records the staked total for a later rebet,
    /// and bIsnewBet false marks the bets as belonging to this finished spin.
    /// </summary>
    public override void StartWheelRotation()
    {
        sendSpin = false;
        GetComponent<SpAmCloseCamTimer>().m_bGetBallPos = false;
        GetComponent<AudioSource>().clip = SpinSounds;
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = true;
        ballPosition.position = baseBallPosition;
        ballPosition.rotation = Quaternion.identity;
        bIsWheelRotating = true;
        isWheelRotating = true;
        ballManager.OnBallAddVelocity();
        baseWheel.StartRotating();
        DiamondAnim.enabled = true;
        DiamondAnim.Play("DiamondRotation");
        prevBetTotal = totalBet;
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        rebetButton.SetActive(false);
        bIsnewBet = false;
    }

    // chip add functions.
    public void AddChip2()
    {
        // Each AddChip method sets betAmt and selects a button in betChips by its 1-based index
        // lastBetChip (0 means none selected). The old choice is restored to scale 1 and made
        // interactable; the new one is enlarged to 1.3 and made non-interactable so it cannot be
        // picked again. This one sets an amount of 1 at index 1.
        betAmt = 1;
    if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1, 1, 1);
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
    /// Chip amount 5 at index 2; same selection steps as AddChip2.
    /// </summary>
    public void AddChip5()
    {
        betAmt = 5;
        if (lastBetChip != 0)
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
    /// <summary>
    /// Chip amount 10 at index 3.
    /// </summary>
    public void AddChip10()
    {
        betAmt = 10;
        if (lastBetChip != 0)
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
    /// <summary>
    /// Chip amount 50 at index 4.
    /// </summary>
    public void AddChip50()
    {
        betAmt = 50;
        if (lastBetChip != 0)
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
    /// <summary>
    /// Chip amount 100 at index 5.
    /// </summary>
    public void AddChip100()
    {
        betAmt = 100;

        if (lastBetChip != 0)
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
    /// <summary>
    /// Chip amount 500 at index 6.
    /// </summary>
    public void AddChip500()
    {
        betAmt = 500;

        if (lastBetChip != 0)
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
    /// <summary>
    /// Chip amount 1000 at index 7.
    /// </summary>
    public void AddChip1k()
    {
        betAmt = 1000;
        if (lastBetChip != 0)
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
    /// Chip amount 5000 at index 8, so betChips needs at least eight buttons; GameObject.Find by
    /// button name also needs unique, active names.
    /// </summary>
    public void AddChip5k()
    {
        betAmt = 5000;
        if (lastBetChip != 0)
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
    /// Drops every bet: it removes allBets entries from the end, destroys the chip visuals and
    /// re-enables their colliders. totalBet is refunded to dBalance only when bIsnewBet shows that
    /// it was charged locally. The state is reset so the next send at second 44 takes the
    /// bIsInitbet path, and per-number exposure is zeroed.
    /// </summary>
    protected override void ClearAllBetOnTable()
    {
        
        int index = allBets.Size() - 1;
       
            while (allBets.Size() != 0)
            {
                allBets.RemoveElementAt(index);
                index = allBets.Size() - 1;
            }
            foreach (betInfo x in allBetsInfo)
            {
                Destroy(x.chipsPlaced.gameObject);
                x.betCollider.enabled = true;
            }
            allBetsInfo.Clear();
            // Saved before totalBet is zeroed so the history can still show the stake.
            totalBetCache = totalBet;
            if (bIsnewBet == true)
            {
                dBalance += totalBet;
                balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
            }
            // prevBetTotal takes the cleared total, which checkNclearReBet compares with the
            // balance.
            prevBetTotal = totalBet;
            totalBet = 0;
            bIsTableMaxBetLimit = false;
            totalBetLabel.text = "";
            paidAmt.text = "";
            winLabel.text = "";
            results.ClearBet();
            bIsRebetNSpinOn = false;
            clearButton.SetActive(false);
            doubleButton.SetActive(false);
            bIsnewBet = true;
            bIsInitbet = true;
            bIsRebet = false;
            rebetButton.SetActive(false);
        initmaxbets();
    }
    /// <summary>
    /// Wheel-stop callback. With num fixed at 0 the condition holds on every call. It moves the
    /// camera, rounds and shows the win, writes a history row for a real hand, applies the server
    /// or pending balance, hides the chips, and marks the spin as finished.
    /// </summary>
    public override void CheckIfWheelHasStop()
    {
        numWheelStopMoving++;
        int num = 0;
       
        if (numWheelStopMoving >= num)
        {
            
            if (bIsSpAmRoulette)
            {
                GetComponent<SpAmCloseCamTimer>().SetCamPosition();
            }
            numWheelStopMoving = 0;
            // Rounded to two places for display and history; for example "12.3456" becomes
            // "12.35". An empty winAmt would make double.Parse throw.
            double tempAmt = double.Parse(winAmt);
            winAmt = Math.Round(tempAmt, 2).ToString();
            m_sWon = winAmt;
            if (m_sHandID.Equals("0") == false)
            {
                winLabel.text = winAmt;
                hid.text = m_sHandID;
                HistoryContent();
            }
            else
            {
                winLabel.text = "";
                hid.text = "-----";
            }

            // The balance from "MR" is used unless a later message queued tempDBalance, which is
            // consumed here.
            if (isRefreshChips == false)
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
            balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
            if (allBetsInfo != null)
            {
                // The chips are hidden, not destroyed, so Rebet can show them again.
                foreach (betInfo x in allBetsInfo)
                {
                    x.chipsPlaced.gameObject.SetActive(false);
                }
            }
            bIsWheelRotating = false;
            isWheelRotating = false;
            /* Diamond Animation*/
            StartCoroutine(DiamondAnimStop());
           
            // From now on, refresh messages after second 60 are accumulated as refresh amounts.
            mrflag = false;
            refreshatend = true;
            winAmt = "";
        }
    }

    /// <summary>
    /// After 3 seconds the diamond animation slows to half speed; after 2 more it is disabled until
    /// the next spin re-enables it.
    /// </summary>
    IEnumerator DiamondAnimStop()
    {
        yield return new WaitForSeconds(3f);
        DiamondAnim.speed = 0.5f;
        yield return new WaitForSeconds(2.0f);
        DiamondAnim.enabled = false;
    }


    /// <summary>
    /// Every table message goes through the alert box with the two-second auto-hide.
    /// </summary>
    public void ShowTweenLabel(string label)
    {
        showAlertBox(label, 1);
    }
    /// <summary>
    /// Same as ShowTweenLabel with the steps inlined.
    /// </summary>
    public void ShowTweenLabel1(string label)
    {
        alert.text = "Alert !";
        AlertBox.SetActive(true);
        AlertLabel.GetComponent<Text>().text = label;
        StartCoroutine(HideAlert());
    }
    /// <summary>
    /// Removes the first bet matching type and position from both lists at the same index and
    /// removes its exposure. Normally the amount is refunded. In the Prev state the kept bets were
    /// never charged, so the removed amount is not refunded, and if they belong to the last spin
    /// the remaining total is charged. Example: kept total 30, remove 10, gives totalBet 20 and
    /// dBalance reduced by 20.
    /// </summary>
    public void RemoveBet(int _betType, string _betPos)
    {
        SFSObject currBetObject = new SFSObject();
        int index = 0;
        
        bool flag = false;
        for (int i = 0; i < allBets.Size(); i++)
        {

            currBetObject = (SFSObject)allBets.GetSFSObject(i);
            if (currBetObject.GetInt(betType) == _betType && currBetObject.GetUtfString(betPosition) == _betPos)
            {
                if (bIsRebetNSpinOn == false)
                {
                    double amt = currBetObject.GetDouble(betAmount);
                    int[] clearOn = getnos(_betType, int.Parse(_betPos));
                    clearBetamountsArray(clearOn, amt);
                    totalBet -= amt;
                    totalBetLabel.text = totalBet.ToString();
                    dBalance += amt;
                    balanceLabel.text =
                        string.Format("{0:00.00}", dBalance + fractdBalance);
                }
                else
                {
                    double amt = currBetObject.GetDouble(betAmount);
                    int[] clearOn = getnos(_betType, int.Parse(_betPos));
                    clearBetamountsArray(clearOn, amt);
                    totalBet -= amt;
                    if (bIsnewBet == false)
                    {
                        prevBetTotal = 0;
                        dBalance -= totalBet;
                        bIsnewBet = true;
                        bIsRebetNSpinOn = false;
                    }
                    totalBetLabel.text = totalBet.ToString();
                    prevBetTotal = totalBet;
                    balanceLabel.text =
                        string.Format("{0:00.00}", dBalance + fractdBalance);
                }
                balanceLabel.text =
                        string.Format("{0:00.00}", dBalance + fractdBalance);
                Destroy(allBetsInfo[i].chipsPlaced.gameObject);
                index = i;
                flag = true;
                break;
            }
        }
        if (flag == true)
        {
            allBets.RemoveElementAt(index);
            allBetsInfo.RemoveAt(index);
            if (bIsTableMaxBetLimit == true)
            {
                bIsTableMaxBetLimit = false;
            }
        }
        // The clear and double buttons are hidden once no bets remain.
        try
        {
            if (allBets.Size() <= 0 || allBets == null)
            {
                clearButton.SetActive(false);
                doubleButton.SetActive(false);
            }
        }
        catch (System.Exception e) { }
    }

    /// <summary>
    /// Clears the table only while betting is open and the wheel is not spinning; a pending refresh
    /// must be accepted first.
    /// </summary>
    public void ClearAllBet()
    {
        if(isWheelRotating == true)
        {
            ShowTweenLabel("Please wait");
            return;
        }
        if(isRefreshChips == true)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (bIsWheelRotating == false && BetAcceptFlag == true)
        {
            initmaxbets();
            AppendPrevResult();
            ClearAllBetOnTable();
            
        }
        else if (BetAcceptFlag == false)
        {
            ShowTweenLabel("No More Play Please");
        }
    }
    /// <summary>
    /// Starts WaitAndClear by name; WaitForSeconds(0) lets the clearing happen on a later frame
    /// instead of immediately.
    /// </summary>
    void AnimateChipClear()
    {
        StartCoroutine("WaitAndClear");
    }
    void RestorePreviousResults()
    {
        previousResultsLabel.text = "";
    }
    IEnumerator WaitAndClear()
    {

        yield return new WaitForSeconds(0);
        ClearAllBetOnTable();
    }

    /// <summary>
    /// Accepts the bets kept from the last spin: it charges their total, shows the hidden chips
    /// again and sets bIsRebet so the send at second 44 includes them. If the balance is too low,
    /// the bets are cleared instead.
    /// </summary>
    public void Rebet()
    {
        if (BetAcceptFlag == false)
        {
            ShowTweenLabel("No More Play Please");
            return;
        }
        if(isRefreshChips == true)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (bIsWheelRotating == false)
        {
            if ((dBalance - totalBet) >= 0)
            {
                dBalance -= totalBet;
                balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);

                bIsnewBet = true;
                bIsInitbet = false;
                AppendPrevResult();
                results.ClearBet();
                bIsRebetNSpinOn = false;
                rebetButton.SetActive(false);
                clearButton.SetActive(true);
                foreach (betInfo x in allBetsInfo)
                {
                    x.chipsPlaced.gameObject.SetActive(true);
                }
                // The label shows prevBetTotal, which StartWheelRotation set to the same total
                // that is now being charged.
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
    /// <summary>
    /// Returns true if doubling any single bet would go past the maximum stored with it. Example:
    /// 30 with a limit of 50 gives 60 &gt; 50, so true.
    /// </summary>
    public bool isAnyBetReachedMaxBet()
    {
        bool flag = false;
        SFSObject currBetObject = new SFSObject();
        double temp;
        for (int i = 0; i < allBets.Size() && flag == false; i++)
        {
            currBetObject = (SFSObject)allBets.GetSFSObject(i);
            temp = currBetObject.GetDouble(betAmount);
            double maxBetAllowed = currBetObject.GetInt(maxbetlimit);
            if (temp + temp > maxBetAllowed)
            {
                flag = true;
            }
        }
        return flag;
    }
    /// <summary>
    /// Returns true when each number's doubled exposure stays within STRAIGHTMAX, and false as soon
    /// as one would exceed it.
    /// </summary>
    bool isStriaghtPlayReached()
    {
        bool val = true;
        for (int i = 0; (i < doublearrbets.Length)&val; i++)
        {
            if ((doublearrbets[i] + doublearrbets[i]) > STRAIGHTMAX)
            {
                val = false;
            }
        }
        return val;
    }
    /// <summary>
    /// Doubles every bet after a chain of guards (spin, betting closed, pending refresh, per-bet
    /// maximum, per-number cap, table cap, balance). Bets kept from the last spin need a balance of
    /// twice their total, and the first copy is charged here. Each entry then adds its own amount,
    /// capped at its maximum. Example: 30 with maximum 50 adds 20 and ends at 50; 10 with maximum
    /// 100 becomes 20.
    /// </summary>
    public void DoubleBet()
    {
        if (isWheelRotating == true)
        {
            ShowTweenLabel("Please wait");
            return;
        }
        if (BetAcceptFlag == false)
        {
            ShowTweenLabel("No More Play Please");
            return;
        }
        if(isRefreshChips == true)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (isAnyBetReachedMaxBet())
        {
            ShowTweenLabel("Some Bets Will Reach MaxBet Limit, While Doing Double");
            return;
        }
        if (isStriaghtPlayReached() == false)
        {
            ShowTweenLabel("Max Straight Bet Reached ");
            return;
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
        if (bIsWheelRotating == false)
        {
            if ((dBalance - totalBet) >= 0 && BetAcceptFlag == true)
            {

                if (dBalance - totalBet >= 0 && bIsnewBet == false)
                {
                    if (dBalance - totalBet - totalBet < 0)
                    {
                        ShowTweenLabel("Insufficient Balance!");
                        return;
                    }
                    dBalance -= totalBet;
                }
                bIsnewBet = true;
                results.ClearBet();
                AppendPrevResult();
                bIsRebetNSpinOn = false;
                SFSObject currBetObject = new SFSObject();
                for (int i = 0; i < allBets.Size(); i++)
                {
                    double temp = (((SFSObject)allBets.GetSFSObject(i))).GetDouble(betAmount);
                    if (totalBet >= maxTotalBetLimit)
                    {
                        return;
                    }
                    // An entry already at its maximum is left unchanged and the loop moves on.
                    if (temp == allBetsInfo[i].maxBet)
                    {
                        ShowTweenLabel("Max Bet Limit Reached!");
                        continue;
                    }
                    double actualDoubledAmount = temp;
                    if ((temp + temp) >= allBetsInfo[i].maxBet)
                    {
                        actualDoubledAmount = allBetsInfo[i].maxBet - temp;
                        totalBet += actualDoubledAmount;
                        temp = allBetsInfo[i].maxBet;
                        dBalance -= actualDoubledAmount;
                        if (dBalance < 0)
                        {
                            return;
                        }
                        balanceLabel.text =
                            string.Format("{0:00.00}", dBalance + fractdBalance);
                    }
                    else
                    {
                        totalBet += temp;
                        dBalance -= temp;
                        if (dBalance < 0)
                        {
                            return;
                        }
                        balanceLabel.text =
                            string.Format("{0:00.00}", dBalance + fractdBalance);
                        temp = temp + temp;
                    }
                    if (totalBet > maxTotalBetLimit)
                    {
                        temp = maxTotalBetLimit - (totalBet - temp);
                        totalBet = maxTotalBetLimit;
                        bIsTableMaxBetLimit = true;
                    }
                    totalBetLabel.text = totalBet.ToString();
                    allBetsInfo[i].chipsPlaced.GetComponentInChildren<Text>().text = temp.ToString();
                    allBets.GetSFSObject(i).PutDouble(betAmount, temp);
                }
                // The whole exposure array is doubled once after the loop.
                doubleStriaghtBets();
            }
            else
            {
                if (BetAcceptFlag == false)
                {
                    ShowTweenLabel("No More Play Please");
                }
            }
        }
    }

    void doubleStriaghtBets()
    {
        for (int i = 0; i < doublearrbets.Length; i++)
        {
            doublearrbets[i] = doublearrbets[i] * 2;
        }
    
    }

    /// <summary>
    /// Button handler that accepts the pending refresh amount.
    /// </summary>
    public void RefreshChips()
    {
        stopBlinkRefresh();
    }
    /// <summary>
    /// Started by name so that stopBlinkRefresh can stop it by name.
    /// </summary>
    void strtBlinkRefresh()
    {
        RefreshButton.SetActive(true);
        StartCoroutine("blinkButton");
    }
    /// <summary>
    /// Adds the accumulated refresh to the balance and splits it again, because refreshAmt may
    /// carry a fraction. Example: 100 and 0.5 plus 20.25 gives 120.75, shown as 120 and 0.75. This
    /// also clears the pending-refresh state that blocks the other buttons.
    /// </summary>
    void stopBlinkRefresh()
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
    /// Swaps the refresh sprites every 0.4 seconds. The loop only ends through StopCoroutine. It
    /// accepts the refresh by itself when tot is between 50 and 59.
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
            if (tot >= 50 && tot < 60)
            {
                stopBlinkRefresh();
            }
        }
    }

    /// <summary>
    /// Leaves the room, sends a "getchips" request with no room, and removes this table's response
    /// listener.
    /// </summary>
    public void LevelSelect()
    {
        sfxServer.Send(new LeaveRoomRequest());
        sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
        reset();
    }
    void reset()
    {
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    /// <summary>
    /// Maps a bet type code and a numeric position to the numbers it covers (0 to 37, where 37 is
    /// "00"), and returns null for unlisted combinations. Type 0, position 1 yields 1,3,5,7,9,
    /// 12,14,16,18, 19,21,23,25,27, 30,32,34,36; position 2 yields the other eighteen numbers from
    /// 1 to 36.
    /// </summary>
    public int[] getnos(int bettype, int betpos)
    {
        int[] arr;
        switch (bettype)
        {
            case 0:
                switch (betpos)
                {
                    case 1: //Red(Diamond)
                        arr = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            if (i < 5 || (i > 8 && i < 14))
                            {
                                arr[i] = (2 * (i) + 1);
                            }
                            else
                            {
                                arr[i] = (2 * (i + 1));
                            }
                        }
                        return arr;
                    case 2: //Black(green)
                        arr = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            if (i < 5 || (i > 8 && i < 14))
                            {
                                arr[i] = (2 * (i + 1));
                            }
                            else
                            {
                                arr[i] = (2 * (i) + 1);
                            }
                        }
                        return arr;
                    case 3://Even
                        arr = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            arr[i] = (2 * (i + 1));
                        }
                        return arr;
                    case 4: //odd
                        arr = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            arr[i] = (2 * (i) + 1);
                        }
                        return arr;
                    case 5: //Low(1 to 18)
                        arr = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            arr[i] = (i + 1);
                        }
                        return arr;
                    case 6: //High(19 to 36)
                        arr = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            arr[i] = (i + 19);
                        }
                        return arr;
                }
                break;
            case 1:

                return new int[] { betpos };
            case 2:
                arr = new int[2];
                // Split positions come in groups: 1 to 11 pair columns 1 and 2 (1 gives 1 and 4),
                // 12 to 22 columns 2 and 3 (12 gives 2 and 5), 23 to 33 columns 3 and 4 (23 gives
                // 3 and 6), and 34 to 66 pair numbers within a row (34 gives 1 and 2, 46 gives 2
                // and 3).
                switch ((int)(betpos - 1) / 11)
                {
                    case 0:
                        //colm 1-2
                        arr[0] = 3 * (betpos) - 2;
                        arr[1] = 3 * (betpos) + 1;
                        break;
                    case 1:
                        //colm2-3
                        arr[0] = 3 * (betpos - 11) - 1;
                        arr[1] = 3 * (betpos - 11) + 2;
                        break;
                    case 2:
                        //colm3-4
                        arr[0] = 3 * (betpos - 22);
                        arr[1] = 3 * (betpos - 22) + 3;
                        break;
                    case 3:
                    case 4:
                    case 5:
                        //colm1-4
                        arr[0] = 3 * ((betpos - 34) % 12) + 1 + (int)((betpos - 34) / 12);
                        arr[1] = 3 * ((betpos - 34) % 12) + 2 + (int)((betpos - 34) / 12);
                        break;
                }
                return arr;
            case 3:
                // Street n covers 3n-2 to 3n; for example 12 gives 34, 35 and 36.
                return new int[] { 3 * (betpos) - 2, 3 * (betpos) - 1, 3 * (betpos) };
            case 4:
                arr = new int[4];
                // Corners below 12 start at 3n-2 (1 gives 1, 2, 4, 5); from 12 on, m = (n + 1) %
                // 12 and the corner starts at 3m-1 (12 gives 2, 3, 5, 6).
                if (betpos < 12)
                {
                    arr = new int[] { 3 * (betpos) - 2, 3 * (betpos) - 1, 3 * (betpos) + 1, 3 * (betpos) + 2 };
                }
                else
                {
                    arr = new int[] { 3 * ((betpos + 1) % 12) - 1, 3 * ((betpos + 1) % 12), 3 * ((betpos + 1) % 12) + 2, 3 * ((betpos + 1) % 12) + 3 };
                }
                return arr;
            // Fixed groups that all include 0 or 37.
            case 5:
                switch (betpos)
                {
                    case 1:
                        return new int[] { 0, 37 };
                    case 2:
                        return new int[] { 0, 1 };
                    case 3:
                        return new int[] { 0, 2 };
                    case 4:
                        return new int[] { 2, 37 };
                    case 5:
                        return new int[] { 3, 37 };
                    case 6:
                        return new int[] { 0, 1, 2 };
                    case 7:
                        return new int[] { 0, 37, 2 };
                    case 8:
                        return new int[] { 2, 37, 3 };
                    case 9:
                        return new int[] { 0, 37, 1, 2, 3 };
                }
                break;
            case 6:
                // Line n covers six numbers, 3n-2 to 3n+3; for example 1 gives 1 to 6.
                return new int[] { 3 * (betpos) - 2, 3 * (betpos) - 1, 3 * (betpos), 3 * (betpos) + 1, 3 * (betpos) + 2, 3 * (betpos) + 3 };
            case 7:
                switch (betpos)
                {
                    case 1:
                        arr = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            arr[i] = (i + 1);
                        }
                        return arr;
                    case 2:
                        arr = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            arr[i] = (12 + (i + 1));
                        }
                        return arr;
                    case 3:
                        arr = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            arr[i] = (24 + (i + 1));
                        }
                        return arr;
                }
                break;
            case 8:
                switch (betpos)
                {
                    case 1:
                        arr = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            // Column k covers 3i + k for i from 0 to 11, so column 1 is 1, 4, ...,
                            // 34.
                            arr[i] = (3 * (i) + 1);
                        }
                        return arr;
                    case 2:
                        arr = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            arr[i] = (3 * (i) + 2);
                        }
                        return arr;
                    case 3:
                        arr = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            arr[i] = (3 * (i) + 3);
                        }
                        return arr;
                }
                break;
        }
        return null;
    }

    /// <summary>
    /// Removes an even share of betamt from each covered number, skipping an entry whose rounded
    /// exposure is smaller than the rounded share. Example: 10 on a split removes 5 from each of
    /// the two numbers.
    /// </summary>
    private void clearBetamountsArray(int[] clearson, double betamt)
    {
        double perAmt = betamt / ((double)clearson.Length);
        for (int i = 0; i < clearson.Length; i++)
        {
            if (Math.Round(doublearrbets[clearson[i]]) >= Math.Round(perAmt))
            {
                doublearrbets[clearson[i]] = doublearrbets[clearson[i]] - perAmt;
            }
        }
    }


    /// <summary>
    /// Each payout label shows its WheelGamesPayoutDetails value multiplied by servicecharge (10).
    /// </summary>
    private void updatePayoutsDetails()
    {
        int servicecharge = 10;
        payoutforstraight.text = (WheelGamesPayoutDetails.getStraightBet() * servicecharge).ToString();
        payoutforsplit.text = (WheelGamesPayoutDetails.getSplitBet() * servicecharge).ToString();
        payoutforstreet.text = (WheelGamesPayoutDetails.getStreetBet() * servicecharge).ToString();
        payoutforcorner.text = (WheelGamesPayoutDetails.getCarnorBet() * servicecharge).ToString();
        payoutfordozen.text = (WheelGamesPayoutDetails.getDozenBet() * servicecharge).ToString();
        payoutforevenodd.text = (WheelGamesPayoutDetails.getEvenoddBet() * servicecharge).ToString();
        payoutforsix.text = (WheelGamesPayoutDetails.getSixBet() * servicecharge).ToString();
        payoutforzerofivebets.text = (WheelGamesPayoutDetails.getDoublezeroonerowBet() * servicecharge).ToString();
    }

    /// <summary>
    /// Current chip amount set by the AddChip methods.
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
