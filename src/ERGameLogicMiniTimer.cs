/*
 * Drives one mini-timer roulette table. A per-second counter, tot, runs a repeating cycle: the
 * player places chips, the bets are sent to the server, the wheel spins and the result is applied.
 * Chip placement, merging, doubling, rebet and removal keep three structures in step: allBets (the
 * records sent in the MD request), allBetsInfo (the chip objects at the same indices) and
 * doublearrbets (the amount covering each number). FixedUpdate reads tot to move between the open,
 * closing and closed phases and to send the bets once per cycle. OnGameMoveResponse stores server
 * replies and raises flags that Update turns into spins, results, refresh prompts and alerts, and
 * CheckIfWheelHasStop settles the balance and history when the wheel stops.
 */
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ERGameLogicMiniTimer : ERGameManagerMiniTimer
{
    /// <summary>
    /// Full balance as a double. It is split into dBalance, the whole part that bets are debited
    /// from, and fractdBalance, and every balance label shows their sum; 123.75 becomes 123 and
    /// 0.75.
    /// </summary>
    private double double_dBalance=0;
    private double dBalance=0;
    // Fract Balance is used to hold fractional part of balance.The value after decimal
    private double fractdBalance=0;
    public Transform wheelPanel;
    public ERBaseRotationMiniTimer innerWheel;
    public ERBaseRotationMiniTimer baseWheel;
    private ERShowResultsMiniTimer results;
    public GameObject clearButton;
    public GameObject rebetButton;
    public GameObject doubleButton;
    public Text winLabel;
    public Text previousResultsLabel;
    public Text balanceLabel;
    public Text playerIDLabel;
    public Text ReloginLabel;
    /// <summary>
    /// Balance reported with the MR result. It replaces the shown balance only when the wheel
    /// stops, in CheckIfWheelHasStop, and only if no refresh balance is waiting.
    /// </summary>
    private double arrivedBalance = 0;
    public Transform ballPosition;
    private bool individualMaxFlag = false;
    private bool totalMaxFlag = false;
    public AudioClip clipSound;
    public AudioClip SpinSounds;
    protected Vector3 baseBallPosition;
    private ERBallSpeedManagerMiniTimer ballManager;
    /// <summary>
    /// Incremented by CheckIfWheelHasStop and compared there with a local threshold of 0, so it is
    /// reset to 0 within the same call.
    /// </summary>
    protected int numWheelStopMoving = 0;
    private int nInnerWheel;
    private bool bIsRebet;
    public bool bIsSpAmRoulette;
    private GameObject pinkCircle;
    private System.Threading.Timer t;
    /// <summary>
    /// Second within the current round cycle. miniTimerStart adds 1 each real second, TIME replies
    /// overwrite it, and setMiniTimerValue sets it back to 0 once it reaches rouletteminitimervalue
    /// (49).
    /// </summary>
    private int tot = 0;
    /// <summary>
    /// Set by wheelResults; cleared by StartWheelRotation and by the next FixedUpdate step.
    /// </summary>
    private bool sendSpin = false;
    /// <summary>
    /// Raised by FixedUpdate inside the send window, with tot from deltatime to totalTimer;
    /// SendBetDetails or SendEmptyBetDetails lowers it once the MD request goes out.
    /// </summary>
    private bool sendFlag = false;
    /// <summary>
    /// FixedUpdate runs many times per second, so this keeps sendFlag from being raised again
    /// within one cycle. It is reset once tot reaches rouletteminitimervalue - 2.
    /// </summary>
    private bool sentStatusFlag = false;
    public Text TimerLabel;
    private bool finalRotationFlag = false;
    /// <summary>
    /// Set when tot reaches rouletteminitimervalue. The following FixedUpdate step then skips the
    /// send-window checks once and clears it.
    /// </summary>
    private bool totInitFlag = false;
    /// <summary>
    /// True while the betting phase is open (green or yellow circle). Clear, Rebet and Double
    /// refuse with an alert while it is false.
    /// </summary>
    private bool betAcceptFlag = false;
    /// <summary>
    /// True when bets from the finished spin are still on the table, waiting for Rebet. While it is
    /// set, new chips are refused, and the History and Rules windows hide and restore the rebet
    /// button instead of clear and double.
    /// </summary>
    private bool bIsRebetNSpinOn = false;
    /// <summary>
    /// Lets only one of the History and Rules windows be open at a time; opening one hides the
    /// other first.
    /// </summary>
    private bool isWindowopend = false;
    /// <summary>
    /// Balance from a refreshChips message, held back until the wheel stops. CheckIfWheelHasStop
    /// then uses it in place of arrivedBalance.
    /// </summary>
    private double tempDBalance = 0;
    /// <summary>
    /// While true, history, rules, clear, rebet and double show "Accept Refresh Amount" instead of
    /// acting. It is cleared when the refresh is accepted, or when the wheel stop applies
    /// tempDBalance.
    /// </summary>
    public bool isRefreshChips = false;
    public GameObject RefreshButton;
    /// <summary>
    /// Sum of the refreshAmount values received before the player accepts; stopBlinkRefresh adds it
    /// to the balance and zeroes it.
    /// </summary>
    private double refreshAmt = 0;
    /// <summary>
    /// False until the first refreshAmount of a batch arrives. The first one replaces refreshAmt
    /// and starts the blinking button; later ones are added to it.
    /// </summary>
    private bool isRefreshTaken = false;
    public GameObject m_gRulesWindow;
    private GameObject AlertBox;
    private GameObject AlertLabel;
    public Text alert;
    /// <summary>
    /// Found once in Start by tag: the objects whose child buttons DisableClick and EnableClick
    /// toggle, and the bet regions they hide and show.
    /// </summary>
    private GameObject[] m_gDisableClick;
    private GameObject[] m_gBetRegion;
    private GameObject m_gHistory;
    public Text m_lBallPosLabel;
    public Text m_lPlayLabel;
    public Text m_lWonLabel;
    public Text m_lNoLabel;
    public Text m_lHandIDLabel;
    /// <summary>
    /// Values of the current round, filled from the wheel result, the win and the hand id.
    /// HistoryContent writes them as one history row and then blanks them.
    /// </summary>
    public String m_sBallPos;
    public String m_sWon;
    public String m_sHandID;
    /// <summary>
    /// 0 until the first history row is written; after that, each new row gets an extra line break
    /// in every column.
    /// </summary>
    private int flag=0;
    private int count=0;
    /// <summary>
    /// Guards AppendPrevResultHere so the previous-results strip gets one entry per spin.
    /// resultAction and a missing MR result set it back to false.
    /// </summary>
    bool clr = false;
    /// <summary>
    /// Bet type codes. getnos, the straight-limit check and the bet records all use the same
    /// values, 0 to 8.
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
    /// Remembers that clear and double were visible when a window opened, so closing the window
    /// shows them again.
    /// </summary>
    private bool isclearenable;
    /// <summary>
    /// Set when an MR result arrives for the current spin and cleared when the wheel stops.
    /// CheckIfWheelHasStop uses it to choose between applying the result and showing the
    /// unstable-network alert.
    /// </summary>
    private bool mrflag;
    /// <summary>
    /// False during the betting phase. It is set once tot reaches totalTimer, or one of the two
    /// seconds after it, so FixedUpdate switches to the closed-phase branch; it is cleared when tot
    /// wraps to 0.
    /// </summary>
    private bool totflag;
    /// <summary>
    /// When true, TIME replies only correct tot. When false, a TIME reply sets tot and starts
    /// miniTimerStart.
    /// </summary>
    private bool iscorrectionTime;
    /// <summary>
    /// FixedUpdate sees the same tot many times. isTimeCalled and calsec make the mid-round
    /// GET_TIME request at tot 20 and 34 go out once per second value; the TIME reply clears
    /// isTimeCalled.
    /// </summary>
    private bool isTimeCalled;
    private int calsec;
    /// <summary>
    /// Parent transform under which every chip instance is created.
    /// </summary>
    private Transform placement;
    public Transform pfChipPlaced;
    /// <summary>
    /// True while the bet tooltip is shown; Update then moves the tooltip to follow the mouse.
    /// </summary>
    private bool toolStatus;
    [SerializeField]
    private GameObject tooltip;
    public Canvas parentCanvas;
    public Button ButtonHistory;
    public Button ButtonRules;
    public Button leaveTable;
    public bool isWheelRotating;
    public GameObject m_CUICamera;
    public Text hid;
    public Transform ChipObj;
    public GameObject otherScript;
    private BingoAtlas bingoAtlas;
    private bool isdisable;
    public Text payoutforstraight;
    public Text payoutforsplit;
    public Text payoutforstreet;
    public Text payoutforcorner;
    public Text payoutfordozen;
    public Text payoutforevenodd;
    public Text payoutforsix;
    public GameObject androidIcon;
    public Text appMessage;
    /// <summary>
    /// True from the wheel stop until the next MR arrives. It selects which refreshChips branch
    /// applies after totalTimer.
    /// </summary>
    private bool refreshatend;
    public GameObject m_gUICam;
    private Observer observer1;
    /// <summary>
    /// isleavetable, isrefreshcame and isinvalidres are consumed by Update, which clears each flag
    /// before acting on it once.
    /// </summary>
    private bool isleavetable;
    private bool isleavetableClick;
    private bool isrefreshcame;
    private bool isinvalidres;
     /// <summary>
     /// Appends one row to five parallel column labels: ball, play, won, row number and hand id.
     /// The play column uses totalBet at call time, and ball position 37 is shown as 00. m_sBallPos
     /// must hold a number, as DestFinalWheelPosition sets it. After writing, the round values are
     /// blanked.
     /// </summary>
     public void HistoryContent() {
        count++;
        if (flag != 0) {
            m_lBallPosLabel.text += "\n";
            m_lPlayLabel.text += "\n";
            m_lWonLabel.text += "\n";
            m_lNoLabel.text += "\n";
            m_lHandIDLabel.text += "\n";
        }
        if (Double.Parse(m_sBallPos) == 37)
            m_lBallPosLabel.text += "\n00";
        else
            m_lBallPosLabel.text += "\n" + m_sBallPos;
        m_lPlayLabel.text += "\n" + totalBet.ToString();
        m_lWonLabel.text += "\n" + m_sWon;
        m_lNoLabel.text += "\n" + count.ToString();
        m_lHandIDLabel.text += "\n" + m_sHandID;
        flag = 1;
        m_sBallPos = "";
        m_sWon = "";
        m_sHandID = "";
    }
    /// <summary>
    /// Refused while a refresh is pending. Raising the UI camera depth to 2 draws the window above
    /// the table, and HideHistory sets it back to 1. The buttons that act on bets are hidden while
    /// the window is open.
    /// </summary>
    public void ShowHistory() {
        if(isRefreshChips) {ShowTweenLabel("Accept Refresh Amount");return;}
        if (isWindowopend) {
            HideRules();
        }
        isWindowopend = true;
        m_gHistory.SetActive(true);
        m_CUICamera.GetComponent<Camera>().depth = 2;
        if (bIsRebetNSpinOn) {
            rebetButton.SetActive(false);
        }
        else
        {
            if (clearButton.active) {
                clearButton.SetActive(false);
                doubleButton.SetActive(false);
                isclearenable = true;
            }

        }
    }
    /// <summary>
    /// Reverses ShowHistory: it restores the rebet button, or restores clear and double if
    /// ShowHistory hid them.
    /// </summary>
    public void HideHistory()
    {
        m_gHistory.SetActive(false);
        if (bIsRebetNSpinOn) {
            rebetButton.SetActive(true);
        }
        else
        {
            if (isclearenable)
            {
                clearButton.SetActive(true);
                doubleButton.SetActive(true);
                isclearenable=false;
            }
           
        }
        isWindowopend = false;
        m_CUICamera.GetComponent<Camera>().depth = 1;
    }
    /// <summary>
    /// Same pattern as ShowHistory. It closes History first and refreshes the payout texts before
    /// showing the Rules window.
    /// </summary>
    public void ShowRules()
    {
        if(isRefreshChips) {ShowTweenLabel("Accept Refresh Amount");return;}
        if (isWindowopend) {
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
            if (clearButton.active) {
                clearButton.SetActive(false);
                doubleButton.SetActive(false);
                isclearenable = true;
            }

        }
    }
    /// <summary>
    /// Reverses ShowRules and lowers the UI camera depth back to 1.
    /// </summary>
    public void HideRules() {
        m_gRulesWindow.SetActive(false);
        m_CUICamera.GetComponent<Camera>().depth = 1;
        if (bIsRebetNSpinOn)
        {
            rebetButton.SetActive(true);
        }
        else
        {
            if (isclearenable) {
                clearButton.SetActive(true);
                doubleButton.SetActive(true);
                isclearenable = false;
            }
        }
        isWindowopend = false;
    }
    /// <summary>
    /// Returns the whole part only; the fraction kept in fractdBalance is not included.
    /// </summary>
    public double getDBalance() {
        return dBalance;
    }

    /// <summary>
    /// Switches to full screen at the current screen resolution; any exception from this call is
    /// ignored.
    /// </summary>
    private void Awake()
    {
        try
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        catch (Exception) { }
    }

	// Use this for initialization
	protected override void Start()
    {
        // Order matters. sfxServer must exist before the listener is added and getTime is sent,
        // and allBets, allBetsInfo, the alert objects and the history window must be found before
        // Update or FixedUpdate use them.
        results = (ERShowResultsMiniTimer)FindObjectOfType(typeof(ERShowResultsMiniTimer));
        bingoAtlas = otherScript.GetComponent<BingoAtlas>();
        pinkCircle = GameObject.Find("pink_circle");
        // The extension-response listener registered here is removed in reset when the player
        // leaves the table.
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        sfxServer = networkManager.SfxServer;
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        // tot starts from the network manager's time value and the per-second coroutine starts
        // counting. getTime then asks the server for the real second, which the TIME branch
        // applies.
        tot = networkManager.getTimeValue;
        StartCoroutine("miniTimerStart");
        iscorrectionTime = true;
        getTime();
        placement = GameObject.Find("BetRegion").transform;
        m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");
        m_gBetRegion = GameObject.FindGameObjectsWithTag("BetRegion");
        m_gHistory = GameObject.Find("HistoryWindow");
        m_gHistory.SetActive(false);
        // allBets and allBetsInfo are parallel: entry i of one describes the same spot as entry i
        // of the other. Every add, replace and remove must touch both at the same index.
        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();
        // Captured so each spin can put the ball back at its rest position.
        baseBallPosition = ballPosition.position; 
        ballManager = ballPosition.parent.GetComponent<ERBallSpeedManagerMiniTimer>();
        maxTotalBetLimit = 1000000;
        bIsSpAmRoulette = true;
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        GetComponent<AudioSource>().clip = clipSound;
        playerIDLabel.text = networkManager.userID;
        // The static HashId records this instance. OnGameMoveResponse and resultAction act only
        // while the instance hash still matches it.
        HashId = this.GetHashCode();
        StartCoroutine(GetBalance());
        m_gRulesWindow.SetActive(false);
        Time.timeScale = 1;
        RefreshButton.SetActive(false);
        rebetButton.SetActive(false);
        try {
            AlertBox = GameObject.Find("AlertBox");
            AlertLabel = GameObject.Find("AlertMsg");
        }
        catch (Exception) { }
        // hideAlertBox needs the AlertBox and AlertLabel objects found just above.
        hideAlertBox();
        initmaxbets();
        ButtonHistory.interactable = true;
        ButtonRules.interactable = true;
        // Fills the previous-results strip from the network manager's stored results, once per
        // instance.
        pastResult();
  }

    /// <summary>
    /// Asks the server for the current round second; the reply arrives as a TIME command in
    /// OnGameMoveResponse.
    /// </summary>
    public void getTime() {
        SFSObject obj = new SFSObject();
        sfxServer.Send(new ExtensionRequest("GET_TIME", obj, sfxServer.LastJoinedRoom));
    }
    /// <summary>
    /// Moves the wheel sideways by screen aspect: 16:9 (1.78) gives x 0.97, 16:10 (1.6) gives 0.9,
    /// 3:2 (1.5) gives 0.86, and 4:3 (1.33) gives 0.8. The ball rest position is read again after
    /// each move, so spins start from the moved ball.
    /// </summary>
    private void SetWheelPosition() {
        if (Camera.main.aspect >= 1.7f) {
            wheelPanel.localPosition = new Vector3(0.97f, -3.8f, 1.2f);
            SetBallPosition();
        }
        else if (Camera.main.aspect >= 1.6f) {
            wheelPanel.localPosition = new Vector3(0.9f, -3.8f, 1.2f);
            SetBallPosition();
        }
        else if (Camera.main.aspect >= 1.5f) {
            wheelPanel.localPosition = new Vector3(0.86f, -3.8f, 1.2f);
            SetBallPosition();
        }
        else {
                wheelPanel.localPosition = new Vector3(0.8f, -3.8f, 1.2f);
            SetBallPosition();
        }
    }
    private void SetBallPosition() {
        baseBallPosition = ballPosition.position; 
    }

    public void downloadApp() {
        Application.OpenURL("http://apps.example/unity/sfs/download/casino.apk");
    }
    /// <summary>
    /// Zeros the amount covering each number, indices 0 to 37.
    /// </summary>
    private void initmaxbets() {
        for (int i=0;i<doublearrbets.Length; i++) {
            doublearrbets[i] = 0;
        }
    }

    private void hideAlertBox() {
        alert.text = "";
        AlertBox.SetActive(false);
        AlertLabel.GetComponent<Text>().text = "";
    }

    /// <summary>
    /// type picks how the box closes. Type 1 hides after 2 seconds. Type 10 hides after 3 seconds
    /// and leaves the table through LevelSelect. Type 2 hides after 3 seconds and reloads the login
    /// screen. Any other type stays open.
    /// </summary>
    private void showAlertBox(String msg,int type) {
        alert.text = "Alert !";
        AlertBox.SetActive(true);
        AlertLabel.GetComponent<Text>().text = msg;
        if (type==1) {
            StartCoroutine(HideAlert());

        }
        if (type == 10) {
            StartCoroutine(HideAlertInvalid());
           
        }
        if (type==2) {
            StartCoroutine(HideAlertNetwork());
        }
    }

    IEnumerator HideAlertInvalid() {
        yield return new WaitForSeconds(3f);
        hideAlertBox();
        LevelSelect();
    }

    IEnumerator HideAlertNetwork() {
        yield return new WaitForSeconds(3f);
        hideAlertBox();
        networkManager.reLoadLoginScreen();
    }

    IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(2f);
        hideAlertBox();
    }

    /// <summary>
    /// Re-enables the buttons under every Disable-tagged object and shows every bet region;
    /// DisableClick does the reverse.
    /// </summary>
    public void EnableClick() {
        foreach (GameObject go in m_gDisableClick) {
           foreach(var bt in go.GetComponentsInChildren<Button>()){
                bt.enabled = true;
            }
        }
        foreach (GameObject go in m_gBetRegion) {
            go.SetActive(true);
        }
    }

    public void DisableClick() {
        foreach (GameObject go in m_gDisableClick) {
           foreach(var bt in go.GetComponentsInChildren<Button>())
            {
                bt.enabled = false;
            }
        }
        foreach (GameObject go in m_gBetRegion) {
            go.SetActive(false);
        }
    }
    /// <summary>
    /// Waits 0.01 seconds, then splits the network manager's real chips into whole and fractional
    /// parts. For 250.5, dBalance becomes 250, fractdBalance 0.5, and the label reads 250.50. The
    /// format pads to two integer digits, so 5.5 shows as 05.50.
    /// </summary>
    IEnumerator GetBalance() {
        float time = 0.0f;
        yield return new WaitForSeconds(0.01f);
        time += Time.deltaTime;
        double_dBalance = networkManager.DRealChips;
        dBalance = (int)double_dBalance;
        fractdBalance = double_dBalance - dBalance;
        balanceLabel.text = "" + string.Format("{0:00.00}", (dBalance + fractdBalance));
    }

    public bool BetAcceptFlag {
        get { return betAcceptFlag; }
    }


    /// <summary>
    /// Runs each frame. It handles the C and D shortcuts, repositions the wheel when the aspect
    /// changes, and acts once on each flag raised by OnGameMoveResponse or other code.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.C) && clearButton.active)
        {
            ClearAllBet();
        }
        Debug.Log(string.Format("totMini{0}", tot));
        if (aspect != Camera.main.aspect) {
            aspect = Camera.main.aspect;
            SetWheelPosition();
        }

        if (Input.GetKeyDown(KeyCode.D) && doubleButton.active) {
            DoubleBet();
        }
        // Each flag is cleared before its handler runs, so a handler that throws is not repeated
        // on the next frame.
        if (wheelResultArrived) {
            wheelResultArrived = false;
            wheelResults(wheelResult);
        }

        if (resultArrivedFlag) {
            resultArrivedFlag = false;
            resultAction(winamount, handid);
        }
        if (isleavetable) {
            isleavetable = false;
            loadLobby();
        }
        if (isrefreshcame) {
            isrefreshcame = false;
            strtBlinkRefresh();
        }
        if (isinvalidres) {
            isinvalidres = false;
            quitApplicationHere();
        }

        // Converts the mouse screen point into the canvas rectangle and back to world space, so
        // the tooltip sits under the cursor whatever camera the canvas uses.
        if (toolStatus) {
            Vector2 localPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition,parentCanvas.worldCamera, out localPos);
            Vector3 worldPos = parentCanvas.transform.TransformPoint(localPos);
            tooltip.transform.position = worldPos;

        }
    }

    /// <summary>
    /// Starts at 0, so the first Update always positions the wheel.
    /// </summary>
    private float aspect;

    private int correction=0;
    /// <summary>
    /// Takes the difference between the server second v and the local estimate (stopwatch seconds
    /// plus the base time value) and adds it to the network manager's time value. For v 30, 25
    /// elapsed seconds and a base of 3, the correction is 2.
    /// </summary>
    private void setCorrection(int v) {
        correction = v - ((int)(NetworkManager.st.ElapsedMilliseconds / 1000) + networkManager.getTimeValue);
        networkManager.timeValue = networkManager.timeValue + correction;
        correction = 0;
    }
    /// <summary>
    /// Wraps the cycle. Once v reaches rouletteminitimervalue (49), tot returns to 0 and totflag is
    /// cleared, so the betting phase opens again. waitFlag is held false while this runs.
    /// </summary>
    public void setMiniTimerValue(int v) {
        waitFlag = false;
        if (v >= rouletteminitimervalue) {
            tot = 0;
            totflag = false;
        }
        else if (tot<0 && v==0) {
            tot = 0;
            totflag = false;
        }

        waitFlag = true;
    }
    /// <summary>
    /// Counts real-time seconds, so Time.timeScale does not affect it. It runs until stopped and is
    /// started by name.
    /// </summary>
    IEnumerator miniTimerStart()
    {
        while (true) {
            yield return new WaitForSecondsRealtime(1f);
            tot++;
        }
    }
    /// <summary>
    /// Written by OnGameMoveResponse and consumed by Update. Update turns them into a spin
    /// (wheelResult) and a stored result (winamount, handid).
    /// </summary>
    string wheelResult;
    string handid;
    string winamount;
    bool resultArrivedFlag;
    bool wheelResultArrived;
    /// <summary>
    /// Runs the round state machine on every physics step, not once per second, so any check on a
    /// tot value can fire on many steps in a row. sentStatusFlag, betAcceptFlag, totflag and calsec
    /// keep the one-shot actions from repeating.
    /// </summary>
    private void FixedUpdate() {
        if (waitFlag) {
            setMiniTimerValue(tot);
            checkNetWork();
            if (baseWheel.getFinalRotationFlag()) {
                baseWheel.setFinalRotationFlag(false);
            }
            if (totInitFlag) {
                totInitFlag = false;
            }
            else {
                // Send window: with deltatime 36 and totalTimer 40, the bets are flagged for
                // sending once between seconds 36 and 40 of the cycle.
                if (tot >= deltatime && tot <= totalTimer && !sentStatusFlag) {
                    sendFlag = true;
                    sentStatusFlag = true;
                    bIsWheelRotating = false;
                }
                if (tot >= rouletteminitimervalue) {
                    try {
                        totInitFlag = true;
                    }
                    catch (Exception) { }
                }
            }
            // At the start of a cycle, bets still on the table from the last spin bring up the
            // rebet button and its prompt. These are bets where totalBet is above 0 but none were
            // placed this round.
            if (tot == 0)
            {
                if (totalBet > 0 && !bIsnewBet) {
                    rebetButton.SetActive(true);
                    bIsRebetNSpinOn = true;//Rebet and spin panel flag
                }
                if (totalBet > 0 && rebetButton.active) {
                    ShowTweenLabel("Please click on Rebet button");
                }
                else if(dBalance >= minBetAmount) {
                    ShowTweenLabel("Please Place The Bet");
                }

            }
            // Open phase: more than 15 seconds left is green, 15 to 6 is yellow, and 5 or fewer is
            // red. With totalTimer 40, tot 10 is green with fill 0.75, tot 30 is yellow, and tot
            // 35 is red.
            if (!totflag)
            {
                if (tot >= 0 && tot <= totalTimer + 2)
                {
                    
                    if (totalBet > 0 && !bIsnewBet) {
                        rebetButton.SetActive(true);
                        bIsRebetNSpinOn = true;//Rebet and spin panel flag
                    }

                    if (totalTimer - tot <= 15 && totalTimer - tot > 5)
                    {
                        if (!ButtonRules.interactable) {
                            ButtonHistory.interactable = true;
                            ButtonRules.interactable = true;
                        }
                        betAcceptFlag = true;
                        pinkCircle.GetComponent<Image>().color = Color.yellow;
                    }
                    else if (totalTimer - tot <= 5)
                    {
                        // After the open phase, betAcceptFlag is still true only on the first red
                        // step, so the last result display is cleared once.
                        if (betAcceptFlag)
                        {
                            AppendPrevResult();
                            results.ClearBet();
                        }
                        betAcceptFlag = false;
                        pinkCircle.GetComponent<Image>().color = Color.red;
                       ButtonHistory.interactable = false;
                        ButtonRules.interactable = false;
                        leaveTable.interactable = false;
                        // Open windows are closed in the red zone, where their buttons are also
                        // disabled.
                        if (isWindowopend)
                        {
                            HideHistory();
                            HideRules();
                        }
                    }
                    else
                    {
                        if (!ButtonRules.interactable) {
                            ButtonHistory.interactable = true;
                            ButtonRules.interactable = true;
                            leaveTable.interactable = true;
                        }
                        betAcceptFlag = true;
                        pinkCircle.GetComponent<Image>().color = Color.green;
                    }

                    pinkCircle.GetComponent<Image>().fillAmount = (1 - tot * 1f / totalTimer);
                    // Matching totalTimer to totalTimer + 2 still closes the phase if tot reaches
                    // 41 or 42 without passing 40.
                    if (tot == totalTimer || tot == totalTimer + 1 || tot == totalTimer + 2)
                    {
                        totflag = true;
                        betAcceptFlag = false;
                    }
                    TimerLabel.text = "Time Left: " + (totalTimer - tot).ToString();
                }
            }
            else
            {
                // Closed phase, after totalTimer: the timer circle and label are blanked. From
                // rouletteminitimervalue - 2 (47) on, the send guard is reset, and bets the
                // balance cannot cover again are cleared from the table.
                if (tot == totalTimer || tot == totalTimer + 1 || tot == totalTimer + 2) {
                    totflag = true;
                    betAcceptFlag = false;
                    TimerLabel.text = " ";
                }
                if (tot>totalTimer && tot <= rouletteminitimervalue)
                {
                    betAcceptFlag = false;
                    pinkCircle.GetComponent<Image>().color = Color.clear;
                    TimerLabel.text = " ";
                    pinkCircle.GetComponent<Image>().fillAmount = 0;
                }
                if (tot >= rouletteminitimervalue-2)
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
                catch (Exception) { }
            }

            // Bets placed or confirmed this round (rebet, first bets or new bets) are sent as they
            // are, or an empty list is sent if the table is empty. Bets left from the last spin
            // without a rebet are cleared from the table, and an empty list is sent instead.
            if (sendFlag)
            {
                try
                {
                    if (bIsRebet || bIsInitbet || bIsnewBet) {
                        if (bIsRebet) { bIsRebet = false; }
                        else if (totalBet > 0) {
                            bIsInitbet = false;
                        }
                        if (totalBet > 0)
                        {
                            SendBetDetails();
                        }
                        else { SendEmptyBetDetails(); }
                    }
                    else
                    {
                        ClearAllBetOnTable();
                        SendEmptyBetDetails();
                    }
                }
                catch (Exception) { }
            }
            // Mid-round time resync at seconds 20 and 34. calsec holds the second already
            // requested, so the many steps at that second send only one GET_TIME.
            if(tot == 20 || tot == 34)
            {
                if (!isTimeCalled && calsec != tot)
                {
                    calsec = tot;
                    isTimeCalled = true;
                    getTime();
                }
            }
        }
    }
    /// <summary>
    /// Runs every step while disconnected; the type 2 alert reloads the login screen after 3
    /// seconds.
    /// </summary>
    private void checkNetWork() {
        if (!sfxServer.IsConnected) {
            showAlertBox("Please Wait Network is not Responding",2); 
        }
    }
    private void checkNetWork1()
    {
        showAlertBox("Please Wait Network is not Responding", 2);
    }

    /// <summary>
    /// Every check runs and shows its own alert, so the last failing check is the text left on
    /// screen. The result is false if any check fails. With minBet 10 and a 5 chip on an empty
    /// spot, 0 + 5 &lt; 10 fails; with 5 already there, 5 + 5 passes.
    /// </summary>
    bool checkValidness(int bettype, string betpos, int minBet, int maxBet, double betAmt) {
        bool valid = true; ;

        if (totalBet >= maxTotalBetLimit)
        {
            ShowTweenLabel("Max Bet Limit Reached!");
            valid = false;
        }
        if (dBalance <= 0 || betAmt>dBalance)
        {
            ShowTweenLabel("Insufficient Balance To Place Bet");
            valid = false;
        }
        if (getBetAmtOnPos(bettype, betpos) + betAmt < minBet)
        {
            if (dBalance < minBet) ShowTweenLabel("Insufficient Balance To Place Bet");
            else ShowTweenLabel("Minimum Bet Amount is :" + minBet.ToString());
            valid = false;
        }
        if (getBetAmtOnPos(bettype, betpos) >= maxBet)
        {
            ShowTweenLabel("Maximum Bet Amount is :" + maxBet.ToString());
            valid = false;
        }
        return valid;
    }
    /// <summary>
    /// Sums every record whose type and position both match. CheckForOverrideBet merges chips on
    /// one spot, so normally there is at most one such record.
    /// </summary>
    double getBetAmtOnPos(int bettype, string betPos)
    {
        double temp = 0;
        SFSObject sfsObj = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            sfsObj = ((SFSObject) allBets.GetSFSObject(i));
            if (betPos == sfsObj.GetUtfString(betPosition) && bettype == sfsObj.GetInt(betType))
            {
                temp += sfsObj.GetDouble(betAmount);
            }
        }
        return temp;
    }
    /// <summary>
    /// Returns true when the balance covers the previous round's total. Otherwise it alerts and
    /// clears the table.
    /// </summary>
    bool checkNclearReBet() {
        bool valid = false;
        if (dBalance < prevBetTotal)
        {
            ShowTweenLabel("Insufficient Balance to Replay");
            ClearAllBetOnTable();
            AppendPrevResult();
        }
        else
        {
            valid = true;
        }
        return valid; 
    }
    /// <summary>
    /// Empty override; chips arrive through the overload below, which takes no collider.
    /// </summary>
    public  override void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
    {
    }
    /// <summary>
    /// Places one chip of the selected amount. It is refused while a rebet is pending, or when any
    /// covered number would pass STRAIGHTMAX. The first chip after a spin first takes over the bets
    /// still on the table, debiting their total, or clears them if the balance is short. The amount
    /// is then capped by the spot maximum and the balance, and either merged into the spot's
    /// existing record or added as a new record with its chip.
    /// </summary>
    public void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, int _minBet, int _maxBet)
    {
        if (bIsRebetNSpinOn) {
            if (rebetButton.active) ShowTweenLabel("Please click on Rebet button");
            else ShowTweenLabel("Please click on Replay button");
            return;
        }

        // _betPos must be numeric text, because getnos takes it as an int.
        if(checkMaxBetForStraightBets(getnos(_betType,int.Parse(_betPos)),betAmt)) {
            ShowTweenLabel("Straight play should be less than " + STRAIGHTMAX); return;
        }
        if (results.isAnim)
        {
            results.ClearBet();
            AppendPrevResult();
        }
        winLabel.text = "";
        if (checkValidness(_betType, _betPos, _minBet, _maxBet, betAmt)){
            // bIsnewBet is set false only by StartWheelRotation, so this takeover runs for the
            // first chip after a spin.
            if (!bIsnewBet) {
                if (checkNclearReBet())
                {
                    totalBet = prevBetTotal;
                    prevBetTotal = 0;
                    dBalance -= (totalBet);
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
            double temp = betAmt;
            if (temp > _maxBet)
            {
                temp = _maxBet;
                ShowTweenLabel("Max Bet Limit Reached!");
            }
            // A chip larger than the balance is cut to the balance when the spot would still pass
            // its minimum. For example, balance 30, chip 50 and minimum 10 give a 30 bet.
            if (temp > dBalance)
            {
                if (getBetAmtOnPos(_betType, _betPos) + dBalance > _minBet)
                {
                    temp = dBalance;
                }
                else
                {
                    ShowTweenLabel("Insufficient balance to play"); return;
                }
            }
            // A true return means the chip was merged into the spot's existing record, or refused
            // there, so no new record is added.
            if (CheckForOverrideBet(_betPos, _betType, temp, _maxBet, _betPosition)) { return; }
            if (totalBet + temp > maxTotalBetLimit)
            {
                ShowTweenLabel("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
                return;
            }
            totalBet += temp;
            // Clamps the bet to the table limit and marks the table as full.
            if (totalBet > maxTotalBetLimit)
            {
                temp = maxTotalBetLimit - (totalBet - temp);
                totalBet = maxTotalBetLimit;
                bIsTableMaxBetLimit = true;
                ShowTweenLabel("Max Bet Limit Reached!");
            }
            GetComponent<AudioSource>().clip = clipSound;
            GetComponent<AudioSource>().Play();
            totalBetLabel.text = totalBet.ToString();
            dBalance -= temp;
            // The amount is split over the numbers the bet covers in doublearrbets.
            int[] temparrbets = getnos(_betType, int.Parse(_betPos));
            updateBetamounts(temparrbets, temp);
            balanceLabel.text = "" + string.Format("{0:00.00}", (dBalance + fractdBalance));

            Transform go = Instantiate(pfChipPlaced);
            // The chip sprite is looked up by name equal to the amount's text, e.g. "50". An
            // amount with no sprite, such as a balance-capped 37, shows the largest chip that
            // fits in it.
            go.GetComponent<Image>().sprite = SpriteChips.FirstOrDefault(x => x.name.Equals(temp.ToString())) ?? SpriteChips.First(x => x.name.Equals(FindChips(temp)[0].ToString()));
            go.SetParent(placement, false);
            go.localScale = new Vector3(1, 1, 1);
            go.position = _betPosition;
            go.localEulerAngles = new Vector3(0, 0, 0);

            // Added to both lists at the same index. The record sent to the server carries type,
            // position, amount and the spot maximum.
            allBetsInfo.Add(new betInfo(go, null, _maxBet));
            SFSObject obj = new SFSObject();
            obj.PutInt(betType, _betType);
            obj.PutUtfString(betPosition, _betPos);
            obj.PutDouble(betAmount, temp);
            obj.PutInt(maxbetlimit, _maxBet);
            allBets.AddSFSObject(obj);
            if (!clearButton.active)
            {
                clearButton.SetActive(true);
                doubleButton.SetActive(true);
                rebetButton.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Returns true when the limit would be exceeded. The chip is split evenly over the covered
    /// numbers; each number's exposure and share go through Utils.getCustomRoundedNumber with 2,
    /// and any sum passing STRAIGHTMAX fails. A 100 split puts 50 on each number, so a number
    /// already at 9960 reaches 10010 and fails.
    /// </summary>
    private  bool checkMaxBetForStraightBets(int[] betson,double betamt) {
        bool valid = false;
        double div = (double)betson.Length;
        double amtperpos = betamt / (div);
        for (int i=0;i<betson.Length && !valid;i++){
            if (Utils.getCustomRoundedNumber(doublearrbets[ betson[i]], 2) + Utils.getCustomRoundedNumber(amtperpos,2) - STRAIGHTMAX > 0)  { valid = true; }
        }
        return valid;
    }

    /// <summary>
    /// Adds an even share of amt to each covered number; a 60 dozen bet adds 5 to each of its 12
    /// numbers.
    /// </summary>
    private void updateBetamounts(int[] betson, double amt) {
        double div = (double)betson.Length;
        double amtperpos = amt / (div);
        for (int i = 0; i < betson.Length; i++) {
            doublearrbets[betson[i]] += amtperpos;
        }
    }



    /// <summary>
    /// Returns false when no record exists for this spot. Otherwise it handles the chip here and
    /// returns true. The chip is refused when the spot is at its maximum, the table is full, or it
    /// would pass the table or spot limit. Otherwise totals, balance and exposure are updated and
    /// the spot's chips are rebuilt for the new total. A 50 spot with a 10 chip and maximum 100
    /// becomes 60, drawn as a 50 and a 10 chip.
    /// </summary>
    private bool CheckForOverrideBet(String _betPos,int _betType,double amt,int _maxBet, Vector3 _betPosition) {
        double diffamount = 0;
        double holdAmount = 0;
        individualMaxFlag = false;
        totalMaxFlag = false;
        Double OrgtotalBet = totalBet;
        for (int i = 0; i < allBets.Size(); i++) {
            holdAmount = 0;
            SFSObject sfsObj = ((SFSObject)allBets.GetSFSObject(i));
            if (_betPos == sfsObj.GetUtfString(betPosition) && _betType == sfsObj.GetInt(betType)) {
                if ((sfsObj.GetDouble(betAmount) == _maxBet)||(bIsTableMaxBetLimit)) {
                    ShowTweenLabel("Max Bet Limit Reached!");
                    return true;
                }
                
                double tempamt = amt;
                holdAmount = sfsObj.GetDouble(betAmount);
                amt += sfsObj.GetDouble(betAmount);
                // amt now holds the spot's new total; the chip alone (tempamt) is checked with the
                // table total, which already holds the spot's old amount.
                if (tempamt + OrgtotalBet > maxTotalBetLimit) {
                    ShowTweenLabel("Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }
                if (amt > maxTotalBetLimit) {
                    ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }

                if(amt > _maxBet) {
                    ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }

                // The table total grows by the chip only, since it already holds the spot's old
                // amount.
                OrgtotalBet += tempamt;

                if (OrgtotalBet > maxTotalBetLimit)
                {
                    if (!individualMaxFlag)
                    {
                        diffamount = _maxBet - (totalBet);
                        amt = diffamount + holdAmount;
                    }
                    ShowTweenLabel("amt" + amt.ToString() + "TempAmt" + tempamt.ToString() + "totalBet" + totalBet.ToString() + "holdAmount" + holdAmount.ToString());
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                    totalMaxFlag = true;
                }
                else
                {
                    totalBet = OrgtotalBet;
                }
                // The debit and exposure update use the chip amount, or diffamount when the table
                // limit was hit.
                if (individualMaxFlag)
                {
                    dBalance -= tempamt;
                    int[] temparrbets = getnos(_betType, int.Parse(_betPos));
                    updateBetamounts(temparrbets, tempamt);
                }
                else if (totalMaxFlag)
                {
                    dBalance -= diffamount;
                    int[] temparrbets = getnos(_betType, int.Parse(_betPos));
                    updateBetamounts(temparrbets, diffamount);
                }
                else
                {
                    dBalance -= tempamt;
                    int[] temparrbets = getnos(_betType, int.Parse(_betPos));
                    updateBetamounts(temparrbets, tempamt);
                }
                balanceLabel.text = "" + string.Format("{0:00.00}", (dBalance + fractdBalance));
                totalBetLabel.text = totalBet.ToString() ;
                // The old chip objects are destroyed and replaced by a fresh stack starting at the
                // bet position, then entry i in both lists is updated.
                removePlacedChips(allBetsInfo, i);
                chipPos = _betPosition;
                List<double> fitchipamt = FindChips(amt);
                List<Transform> chiparry = new List<Transform>();
                foreach (double fitchip in fitchipamt)
                {
                    chiparry.Add(InstantiateChip(fitchip, pfChipPlaced));
                }
                allBetsInfo[i] = new betInfo(chiparry, null, _maxBet);
                allBets.GetSFSObject(i).PutDouble(betAmount, amt);
                GetComponent<AudioSource>().clip = clipSound;
                GetComponent<AudioSource>().Play();
                showToolTip(_betType, _betPos, chipPos);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Creates one chip whose sprite is named after the amount. First throws if no sprite has that
    /// name, so amounts come from FindChips values. chipPos is raised by 0.01 after each chip, so
    /// the next one stacks above it.
    /// </summary>
    Transform InstantiateChip(double betamt,Transform pfChip) {
        Transform go = (Instantiate(pfChip));
        go.GetComponent<Image>().sprite = SpriteChips.First(x => x.name.Equals(betamt.ToString()));
        go.SetParent(placement, false);
        go.localScale = new Vector3(1, 1, 1);
        go.position = chipPos;
        chipPos.Set(chipPos.x, chipPos.y + 0.01f, chipPos.z);
        go.localEulerAngles = new Vector3(0, 0, 0);
        return go;
    }
    /// <summary>
    /// Destroys the chip objects of entry i. Any error is logged and swallowed, and the entry
    /// itself stays in the list.
    /// </summary>
    private void removePlacedChips(List<betInfo> allBetsInfo,int i) {
        try{
            foreach (Transform chip in allBetsInfo[i].chipsPlaced)
            {
                Destroy(chip.gameObject);
            }
        }
        catch (Exception) { Debug.Log("while removing error"); } 
    }
    /// <summary>
    /// Greedy split into chip values, largest first. After a match, i++ cancels the loop's i--, so
    /// the same value is tried again; 157 gives 100, 50, 5 and 2. A remainder below 2 adds one more
    /// 2 chip and stops, so 7.5 gives 5, 2, 2, and 3 gives 2, 2.
    /// </summary>
    List<double> FindChips(double betamt) {
        double[] chipVales = new double[8] {2, 5, 10, 50, 100, 500, 1000, 3000 };
        List<double> tempchips = new List<double>();
        for (int i = chipVales.Length - 1; i >= 0; i--) {
            if (betamt >= chipVales[i]) {
                tempchips.Add(chipVales[i]);
                betamt -= chipVales[i];
                if (betamt == 0) { break; }
                else {
                    i++;
                }
            }
            else if (i == 0) {
                tempchips.Add(chipVales[i]);
                break;
            }
        }
        return tempchips;
    }
    /// <summary>
    /// Shows the spot's total at the given position, but only when it is above 1.
    /// </summary>
    public void showToolTip(int _betType,string _betPos,Vector3 position) {
        double amt = getBetAmtOnPos(_betType,_betPos);
        if (amt > 1) {
            tooltip.SetActive(true);
            tooltip.transform.position = position;
            tooltip.GetComponentInChildren<Text>().text = amt.ToString();
            toolStatus = true;
        }
    }
    public void hideToolTip() {
            if (toolStatus)
            {
                tooltip.SetActive(false);
                tooltip.GetComponentInChildren<Text>(true).text = "";
                toolStatus = false;
            }
    }


    /// <summary>
    /// Starts the spin, resyncs the time, empties the timer circle and hands the result number to
    /// the wheel and ball. A non-numeric result shows the network alert.
    /// </summary>
    private void wheelResults(string r1Pos)
    {
        StartWheelRotation();
        getTime();
        pinkCircle.GetComponent<Image>().fillAmount = 0;
        sendSpin = true;
        try
        {
            DestFinalWheelPosition(r1Pos, "", "");
        }
        catch (Exception)
        {
            checkNetWork1();
        }
        r1Pos = "";
        wheelResult = "";
    }

    /// <summary>
    /// Acts only for this scene and the registered instance. A hand id of "0" is stored as "-----",
    /// which CheckIfWheelHasStop shows without writing a history row. clr is reset so this spin
    /// adds one entry to the strip.
    /// </summary>
    private void resultAction(string winamount,string handid) {
       
        if (Application.loadedLevelName == loadLevelLabel && this.GetHashCode() == HashId) {
             winAmt = winamount;
            Debug.Log("winAmt : " + winAmt);
            try
            {
                 
                String temp = handid;
                if (temp != "0".Trim())
                {
                    m_sHandID = temp;
                    
                }
                else
                {
                    m_sHandID = "-----";
                   
                }
            }
            catch (Exception) { }
            clr = false;
        }


    }
    /// <summary>
    /// Handles the commands PMR (result number), MR (win, hand id, balance and comment), TIME,
    /// INVALID_BET and refreshChips. PMR and MR only store values and raise flags; Update does the
    /// visible work. A payload that fails to read raises isinvalidres and the network alert.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        if (Application.loadedLevelName == loadLevelLabel && this.GetHashCode()==HashId )
        {
            string chatcmd = (string)evt.Params["cmd"];
            ISFSObject objParams = (SFSObject)evt.Params["params"];
            if (chatcmd.Equals("PMR"))
            {
                try
                {
                    // Enables the close-up camera for the coming spin; stopCloseCam disables it
                    // again one second after the wheel stops.
                    GetComponent<ERCloseCamMiniTimer>().camPosition.GetComponent<Camera>().enabled = true;
                    wheelResult = objParams.GetUtfString("result");
                    wheelResultArrived = true;
                }
                catch (Exception) {
                    isinvalidres = true;
                    checkNetWork1(); }
            }
            if (chatcmd.Equals("MR"))
            {
                try {
                    winamount = objParams.GetUtfString("winamount");
                    handid = objParams.GetUtfString("handid").Trim();
                    resultArrivedFlag = true;
                    refreshatend = false;
                    mrflag = true;
                    // Parsed last, so a bad realchips value still leaves the win, hand id and
                    // flags set.
                    arrivedBalance = Double.Parse(objParams.GetUtfString("realchips"));
                }
                catch (Exception)
                {
                    isinvalidres = true;
                    checkNetWork1();
                }
                // Either rejection comment shows a type 10 alert, which leaves the table after 3
                // seconds.
                string comment = objParams.GetUtfString("comment");
                if (comment.Equals("Request Arrived At Invalid Time", StringComparison.OrdinalIgnoreCase))
                {
                    showAlertBox("Play request did not reach the server in time,Play amount not deducted",10);
                }
                if (comment.Trim().Equals("-1"))
                {
                    showAlertBox("Play request did not reach the server in time,Play amount not deducted", 10);
                }
            }
            // Only TIME replies for this game's level are used. After Start, a reply changes tot
            // only when it differs from calsec, the second at which the mid-round request went
            // out; a request at 20 answered with 22 sets tot to 22.
            if (chatcmd.Equals("TIME"))
            {
                if (objParams.GetUtfString("game_name").Trim().Equals(loadLevelLabel, StringComparison.OrdinalIgnoreCase))
                {
                   
                    if (iscorrectionTime)
                    {
                        int tempsec = objParams.GetInt("timer");
                        if (calsec != tempsec)
                        {
                            tot = tempsec;
                        }
                        isTimeCalled = false;
                    }
                    else {
                        tot = objParams.GetInt("timer");
                        StartCoroutine("miniTimerStart");
                        Debug.Log("start coroutine started" + tot);
                        iscorrectionTime = true;
                    }
                }
            }
            // A late bet puts the reported balance into arrivedBalance and shows the type 10
            // alert.
            if (chatcmd.Equals("INVALID_BET"))
            {
                if (objParams.GetUtfString("comment").Equals("Request Arrived At Invalid Time", StringComparison.OrdinalIgnoreCase)) {
                    arrivedBalance = Double.Parse(objParams.GetUtfString("realchips"));
                    showAlertBox("Play request did not reach the server in time,Play amount not deducted",10);
                }
            }
            // Which value applies depends on tot. At exactly totalTimer with MR in, the new
            // balance waits in tempDBalance. Before second 36 (redZone + 1), refreshAmount values
            // pile into refreshAmt, and the first one starts the blinking refresh button. After
            // totalTimer, the same happens if the wheel has already stopped; if MR arrived while
            // the wheel turns, the balance waits in tempDBalance instead. From 36 to 39 the
            // message is ignored.
            if (chatcmd.Equals("refreshChips"))
            {
                if (Application.loadedLevelName == loadLevelLabel)
                {
                    if (tot == totalTimer)
                    {
                        if (mrflag)
                        {
                            tempDBalance = objParams.GetDouble("realchips");
                            isRefreshChips = true;
                        }
                    }
                    else if (tot < redZone + 1 || tot > totalTimer)
                    {
                        if (tot > totalTimer)
                        {
                            if (refreshatend)
                            {
                                isRefreshChips = true;
                                if (!isRefreshTaken)
                                {
                                    try
                                    {
                                        refreshAmt = objParams.GetDouble("refreshAmount");
                                        isrefreshcame = true;
                                        isRefreshTaken = true;
                                    }
                                    catch (Exception) { }
                                }
                                else
                                {
                                    double refreshhold = objParams.GetDouble("refreshAmount");
                                    refreshAmt += refreshhold;
                                }
                            }
                            else if (mrflag)
                            {
                                tempDBalance = objParams.GetDouble("realchips");
                                isRefreshChips = true;
                            }
                        }
                        else
                        {
                            isRefreshChips = true;
                            if (!isRefreshTaken)
                            {
                                try
                                {
                                    refreshAmt = objParams.GetDouble("refreshAmount");
                                    isrefreshcame = true;
                                    isRefreshTaken = true;
                                }
                                catch (Exception) { }
                            }
                            else
                            {
                                double refreshhold = objParams.GetDouble("refreshAmount");
                                refreshAmt += refreshhold;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sends the whole allBets array as MDOS in an MD request to the last joined room. Clearing
    /// sendFlag keeps FixedUpdate from sending again.
    /// </summary>
    public override void SendBetDetails()
    {
        sendFlag = false;
        emptyflag = false;
        SFSObject betObj = new SFSObject();
        betObj.PutSFSArray("MDOS", allBets);
        Debug.Log("msdos :" + betObj.GetDump());
        sfxServer.Send(new ExtensionRequest("MD", betObj, sfxServer.LastJoinedRoom));
    }
    /// <summary>
    /// Sends an MD request with an empty MDOS array. Only the total label is reset, not totalBet.
    /// </summary>
    public void SendEmptyBetDetails()
    {
        sendFlag = false;
        emptyflag = true;
        totalBetLabel.text = "0";
        SFSObject betObj = new SFSObject();
        betObj.PutSFSArray("MDOS", new SFSArray());
        sfxServer.Send(new ExtensionRequest("MD", betObj, sfxServer.LastJoinedRoom));
    }


    /// <summary>
    /// Parses r1Pos for the inner wheel and the ball, and keeps it as text for the history row. A
    /// non-numeric value throws, which wheelResults catches.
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
    /// Runs once per instance. Each stored past result is shown and appended to the strip, even
    /// when it fails to parse.
    /// </summary>
    private void pastResult() {
        if (ispastResult) {
            ispastResult = false;
            if (networkManager.gamePastResult.Count>0) {
                foreach (string result in networkManager.gamePastResult) {
                    try {
                        int temp = int.Parse(result);
                        results.ShowPastResult(temp);
                    } catch {
                        Debug.Log("exception came in pastresult");
                    }
                    AppendPrevPastResult();
                }
            }
        }
    }

    /// <summary>
    /// Keeps at most ten entries in pr by dropping the oldest, then rebuilds the strip by joining
    /// them in order. The 11th result pushes out the 1st.
    /// </summary>
    private void AppendPrevPastResult()
    {
        if (pr.Count >= 10)
        {
            pr.RemoveFirst();
        }
        pr.AddLast(results.previewsResult);
        previousResultsLabel.text = "";
        int i = 0;
        foreach (string history in pr)
        {
            if (i < 10)
            {
                previousResultsLabel.text += history;
            }
            i++;
        }
        results.resultsLabel.text = "";
    }

    /// <summary>
    /// Blanks only the hand id and win labels.
    /// </summary>
    private void AppendPrevResult()
    {
        hid.text = "";
        winLabel.text = "";
    }

    /// <summary>
    /// Same ten-entry strip update as AppendPrevPastResult, done once per spin through clr.
    /// </summary>
    private void AppendPrevResultHere() {
            if (!clr) {
                if (pr.Count >= 10) {
                pr.RemoveFirst();
                }
                pr.AddLast(results.previewsResult);
                previousResultsLabel.text = "";
                int i = 0;
                foreach (string history in pr) {
                    if (i < 10) {
                        previousResultsLabel.text += history;
                    }
                    i++;
                }
                clr = true;
        }
    }

    /// <summary>
    /// Resets the ball to its rest position, loops the spin sound, and starts the ball and the base
    /// wheel. prevBetTotal keeps the round's total for Rebet and checkNclearReBet. bIsnewBet false
    /// marks the bets on the table as belonging to this spin.
    /// </summary>
    public override void StartWheelRotation()
    {
        sendSpin = false;
        (GetComponent<ERCloseCamMiniTimer>().m_bGetBallPos) = false;
        (ERBaseRotationMiniTimer.m_bkeepRotating) = false;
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
    /// Selects the smallest chip (minBetAmount, 2). lastBetChip is a 1-based index into betChips,
    /// and 0 before any pick. The old chip is shrunk back and re-enabled; the new one is scaled to
    /// 1.3 and disabled so it shows as selected. The other AddChip methods repeat this with their
    /// own amount and index.
    /// </summary>
    public  void AddChip2()
    {
        betAmt = minBetAmount;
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
    public  void AddChip50()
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
    /// Largest chip, at index 8 of betChips.
    /// </summary>
    public void AddChip3k()
    {
        betAmt = 3000;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1, 1, 1);
            lastBetChip = 8 ;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            betChips[lastBetChip - 1].interactable = false;
        }
        else
        {
            lastBetChip = 8 ;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            betChips[lastBetChip - 1].interactable = false;
        }
    }
    /// <summary>
    /// Empties allBets from the end and destroys every chip. The total is refunded only when the
    /// bets were placed this round (bIsnewBet), since bets left from the last spin were not debited
    /// again. Flags are reset so the next chip starts a fresh round.
    /// </summary>
    protected override void ClearAllBetOnTable()
    {
        int i = allBets.Size() - 1;
        while (allBets.Size() != 0) {
            allBets.RemoveElementAt(i);
            i = allBets.Size() - 1;
        }
        foreach (betInfo val in allBetsInfo)
        {
            foreach (Transform chip in val.chipsPlaced)
            {
                Destroy(chip.gameObject);
            }
        }
        allBetsInfo.Clear();
        if (bIsnewBet) {
            dBalance += totalBet;
            balanceLabel.text = "" + string.Format("{0:00.00}", (dBalance + fractdBalance));
        }
        prevBetTotal = totalBet;
        totalBet = 0;
        bIsTableMaxBetLimit = false;
        totalBetLabel.text = "";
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
    /// Settles the spin when the wheel stops. With an MR result, the win is rounded to 2 places
    /// ("123.456" shows 123.46). A hand id other than 0 gets a win label, and also a history row
    /// unless it is -----. The balance becomes arrivedBalance, or tempDBalance if a refresh came
    /// in. Without MR, the unstable-network alert leaves the table. Chips are hidden, not
    /// destroyed, so Rebet can show them again.
    /// </summary>
    public override void CheckIfWheelHasStop()
    {
        numWheelStopMoving++;
        int numWheelStop = 0;
        if (numWheelStopMoving >= numWheelStop)
        {
            if (bIsSpAmRoulette)
            {
                (GetComponent<ERCloseCamMiniTimer>() as ERCloseCamMiniTimer).SetCamPosition();
            }
            numWheelStopMoving = 0;
            if (mrflag) {
                double winmoney = double.Parse(winAmt);
                winAmt = System.Math.Round(winmoney, 2).ToString();
                m_sWon = winAmt;
                Debug.Log("... 1 2 Hello " + m_sHandID);
                if (!m_sHandID.Equals("0"))
                {
                    if (winmoney > 0)
                        winLabel.text = "<color=#11F02EFF> You Won  : " + winAmt + "</color>";
                    else
                        winLabel.text = " You Won  : " + winAmt;
                    hid.text = m_sHandID;
                    if (!m_sHandID.Equals("-----")) {
                        Debug.Log("... Hello " + m_sHandID);
                        HistoryContent();
                    }
                }
                else
                {
                    winLabel.text = "";
                    hid.text = "-----";
                }

                // The new balance is split into whole and fractional parts as in GetBalance;
                // 1040.5 gives 1040 and 0.5.
                if (!isRefreshChips) {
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

                balanceLabel.text = "" + string.Format("{0:00.00}", (dBalance + fractdBalance));
                AppendPrevResultHere();
            }
            else
            {
                clr = false;
                AppendPrevResultHere();
                showAlertBox("Network Is Unstable To Fetch Results",10);                  
            }

            // Hidden chips stay in allBetsInfo; Rebet reactivates them and ClearAllBetOnTable
            // destroys them.
            if (allBetsInfo != null)
            {
                foreach (betInfo val in allBetsInfo)
                {
                    foreach (Transform chip in val.chipsPlaced)
                    {
                        chip.gameObject.SetActive(false);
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
        // Disables the close-up camera one second later.
        StartCoroutine("stopCloseCam");
    }
    IEnumerator stopCloseCam()
    {
        yield return new WaitForSeconds(1f);
        ((ERCloseCamMiniTimer)base.GetComponent<ERCloseCamMiniTimer>()).camPosition.GetComponent<Camera>().enabled = false;
        stopCloseCamCR();
    }

    void stopCloseCamCR()
    {
        StopCoroutine("stopCloseCam");
    }

    /// <summary>
    /// Type 1 alert that hides itself after 2 seconds.
    /// </summary>
    public void ShowTweenLabel(string label)
    {
        showAlertBox(label, 1);
    }

    /// <summary>
    /// Same display as ShowTweenLabel, built directly rather than through showAlertBox.
    /// </summary>
    public void ShowTweenLabel1(string label)
    {
        alert.text = "Alert !";
        AlertBox.SetActive(true);
        AlertLabel.GetComponent<Text>().text = label;
        StartCoroutine(HideAlert());
    }

    /// <summary>
    /// Removes the first record matching the spot. With no rebet pending, its amount is refunded.
    /// While a rebet is pending, the amount leaves the total, and if those bets were not yet taken
    /// over, the remaining total is debited; 100 left with a 30 spot removed debits 70. The chips
    /// are destroyed and the entry is removed from both lists at the same index.
    /// </summary>
    public void RemoveBet(int _betType, string _betPos)
    {   
        SFSObject tempObj = new SFSObject();
        int temp1 = 0;
        bool tempb = false;
        for (int i=0;i< allBets.Size();i++) {
            tempObj = (SFSObject)allBets.GetSFSObject(i);
            if(tempObj.GetInt(betType) == _betType && tempObj.GetUtfString(betPosition) == _betPos) {
                if (bIsRebetNSpinOn == false)
                {
                    double tempAmt = tempObj.GetDouble(betAmount);
                    clearBetamountsArray(getnos(_betType, int.Parse(_betPos)), tempAmt);
                    totalBet -= tempAmt;
                    totalBetLabel.text = totalBet.ToString();
                    dBalance += tempAmt;
                    balanceLabel.text = "" + string.Format("{0:00.00}", (dBalance + fractdBalance));
                }
                else {
                    double tempAmt = tempObj.GetDouble(betAmount);
                    clearBetamountsArray(getnos(_betType, int.Parse(_betPos)), tempAmt);
                     totalBet -= tempAmt;
                    if (bIsnewBet == false)
                    {
                        prevBetTotal = 0;
                        dBalance -= (totalBet);
                        bIsnewBet = true;
                        bIsRebetNSpinOn = false;
                    }

                    totalBetLabel.text = totalBet.ToString();
                    prevBetTotal = totalBet;
                }
                balanceLabel.text = "" + string.Format("{0:00.00}", (dBalance + fractdBalance));
               foreach(Transform go in allBetsInfo[i].chipsPlaced) {
                    Destroy(go.gameObject);
                }
                temp1 = i;
                tempb = true;
                break;
            }
        }
        if (tempb)
        {
           
            allBets.RemoveElementAt(temp1);
            allBetsInfo.RemoveAt(temp1);
            if (bIsTableMaxBetLimit)
            {
                bIsTableMaxBetLimit = false;
            }

        }
        try
        {
            if (allBets.Size() <= 0 || allBets==null)
            {
                clearButton.SetActive(false);
                doubleButton.SetActive(false);
            }
        }
        catch (Exception) { }
    }

   
    /// <summary>
    /// Refused while the wheel turns or a refresh is pending. It clears the table only during the
    /// betting phase.
    /// </summary>
    public void ClearAllBet()
    {
        if (isWheelRotating) {
            ShowTweenLabel("Please wait");
            return;
        }

        if (isRefreshChips) {ShowTweenLabel("Accept Refresh Amount");return; }

        if (!bIsWheelRotating && BetAcceptFlag)
          {
            initmaxbets();
            AppendPrevResult();
            ClearAllBetOnTable();
        }
        else if(!BetAcceptFlag)
        {
            ShowTweenLabel("No More Play Please");
        }
    }

    /// <summary>
    /// Runs ClearAllBetOnTable through a coroutine, so it happens on a later frame.
    /// </summary>
    void AnimateChipClear() {
        StartCoroutine("WaitAndClear");
    }
    void RestorePreviousResults() {
        previousResultsLabel.text = "";
    }
    IEnumerator WaitAndClear()
    {
        yield return new WaitForSeconds(0f);
        ClearAllBetOnTable();
    }

    /// <summary>
    /// Bets from the last spin are still in allBets with hidden chips. Rebet debits their total
    /// again, shows the chips and sets bIsRebet so FixedUpdate sends them. When the balance is
    /// short, the table is cleared instead.
    /// </summary>
    public void Rebet()
    {
        if (!BetAcceptFlag) { ShowTweenLabel("No More Play Please"); return; }
        if (isRefreshChips) {ShowTweenLabel("Accept Refresh Amount");return; }
        if (!bIsWheelRotating)
        {
            if (dBalance - totalBet >= 0)
            {
                dBalance -= totalBet;
                balanceLabel.text = "" + string.Format("{0:00.00}", (dBalance + fractdBalance));
                bIsnewBet = true;
                bIsInitbet = false;
                AppendPrevResult();
                results.ClearBet();
                bIsRebetNSpinOn = false;
                rebetButton.SetActive(false);
                clearButton.SetActive(true);
                doubleButton.SetActive(true);
                foreach (betInfo val in allBetsInfo)
                {
                    foreach (Transform chip in val.chipsPlaced)
                    {
                        chip.gameObject.SetActive(true);
                    }
                }
                totalBetLabel.text = "" + prevBetTotal;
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
    /// True when doubling any record would pass its spot maximum; 60 with maximum 100 gives 120, so
    /// Double is refused.
    /// </summary>
    public bool isAnyBetReachedMaxBet() {
        bool valid = false;
        SFSObject sfsObj = new SFSObject();
        for(int i=0;i<allBets.Size() && !valid; i++) {
            sfsObj = ((SFSObject)allBets.GetSFSObject(i));
            double bpamt = sfsObj.GetDouble(betAmount);
            double bmaxlimt = 0+ sfsObj.GetInt(maxbetlimit);
            if ( (bpamt + bpamt) > (bmaxlimt) ) { valid = true; }
        }
        return valid;
    }
    /// <summary>
    /// True only while doubling every number's exposure stays within STRAIGHTMAX.
    /// </summary>
    private bool isStriaghtPlayReached() {
        bool valid = true;
        for (int i = 0; i < doublearrbets.Length & valid; i++) {
            if ((doublearrbets[i] + doublearrbets[i]) > (STRAIGHTMAX)) {
                valid = false;
            }
        }
        return valid;
    }

    /// <summary>
    /// Doubles every record in turn. Bets left from the last spin are debited first. Each record is
    /// then doubled, topped up to its maximum, or skipped with an alert if already at it; a 30 spot
    /// with maximum 50 gains 20. Each changed spot gets a new chip stack at its first chip's
    /// position, and the exposure array is doubled at the end.
    /// </summary>
    public void DoubleBet()
    {
        SFSObject tempDObj = new SFSObject();
        if (isWheelRotating) { ShowTweenLabel("Please wait"); return; }
        if (!BetAcceptFlag) { ShowTweenLabel("No More Play Please"); return; }
        if (isRefreshChips) {ShowTweenLabel("Accept Refresh Amount");return; }
        if (!isStriaghtPlayReached()) { ShowTweenLabel("Max Straight Bet Reached "); return; } 
        if(isAnyBetReachedMaxBet()) { ShowTweenLabel("Some Bets Will Reach MaxBet Limit, While Doing Double"); return; }
        // New bets need one more total in the balance. Bets left from the last spin need two: one
        // to take them over and one to double.
        if(totalBet>dBalance || (!bIsnewBet && totalBet + totalBet > dBalance)) { ShowTweenLabel("Insufficient Balance!");return; }

        if (!bIsWheelRotating && dBalance - totalBet >= 0 && BetAcceptFlag)
        {
            if (dBalance - totalBet >= 0 && !bIsnewBet)
            {
                dBalance -= totalBet;
            }
            bIsnewBet = true;
            results.ClearBet();
            AppendPrevResult();
            bIsRebetNSpinOn = false;
            for (int i=0;i<allBets.Size(); i++)
            {
                tempDObj = ((SFSObject)allBets.GetSFSObject(i));
                double TempDoubleAmt = tempDObj.GetDouble(betAmount);
                // The method returns at the table limit, and after any step that drives the
                // balance below zero.
                if (totalBet >= maxTotalBetLimit) {return;}
                if(TempDoubleAmt == allBetsInfo[i].maxBet) {
                    ShowTweenLabel("Max Bet Limit Reached!"); 
                }
                else {
                    double temp = TempDoubleAmt;
                    if (TempDoubleAmt + TempDoubleAmt >= allBetsInfo[i].maxBet)
                    {
                        temp = allBetsInfo[i].maxBet - TempDoubleAmt;
                        totalBet += temp;
                        TempDoubleAmt = allBetsInfo[i].maxBet;
                        dBalance -= temp;
                        if (dBalance < 0) {
                            return;
                        }
                        balanceLabel.text = "" + string.Format("{0:00.00}", (dBalance + fractdBalance));
                    }
                    else
                    {
                        totalBet += TempDoubleAmt;
                        dBalance -= TempDoubleAmt;
                        if(dBalance < 0) {
                            return; }
                        balanceLabel.text = "" + string.Format("{0:00.00}", (dBalance + fractdBalance));
                        TempDoubleAmt += TempDoubleAmt;
                    }
                    // Any overflow past the table limit is returned to the balance and cut from
                    // this record's new amount.
                    if (totalBet > maxTotalBetLimit)
                    {
                        dBalance += totalBet - maxTotalBetLimit;
                        balanceLabel.text = "" + string.Format("{0:00.00}", (dBalance + fractdBalance));
                        TempDoubleAmt = maxTotalBetLimit - (totalBet - TempDoubleAmt);
                        totalBet = maxTotalBetLimit;
                        bIsTableMaxBetLimit = true;
                    }
                    totalBetLabel.text = totalBet.ToString();
                    List<Transform> holdtrf = allBetsInfo[i].chipsPlaced;
                    // The new stack starts where the old first chip stood.
                    chipPos = holdtrf[0].position;
                    removePlacedChips(allBetsInfo, i);
                    try
                    {
                        List<double> fitchip = FindChips(TempDoubleAmt);
                        List<Transform> chiparry = new List<Transform>();
                        foreach (double fitch in fitchip)
                        {
                            chiparry.Add(InstantiateChip(fitch, pfChipPlaced));

                        }
                        allBetsInfo[i] = new betInfo(chiparry, null, allBetsInfo[i].maxBet);
                    }


                    catch (Exception) { Debug.Log("exception in double bet"); }
                    allBets.GetSFSObject(i).PutDouble(betAmount, TempDoubleAmt);
                }

            }
            doubleStriaghtBets();//just double striaght straight bets for maintaning it in doublearrbets
        }  
        else if(!BetAcceptFlag)
        {
            ShowTweenLabel("No More Play Please");
        }
    }

    /// <summary>
    /// Doubles each number's exposure to match the doubled bets.
    /// </summary>
    private void doubleStriaghtBets() {
        for(int i=0;i<doublearrbets.Length; i++) {
            doublearrbets[i] =  doublearrbets[i]*2;
        }
    }
    /// <summary>
    /// Handler for accepting the refresh.
    /// </summary>
    public void RefreshChips() {
        stopBlinkRefresh();
    }


    void strtBlinkRefresh() {
        RefreshButton.SetActive(true);
        StartCoroutine("blinkButton");
    }

    /// <summary>
    /// Stops the blinking, then adds refreshAmt to the whole part and splits again. A balance of
    /// 100 and 0.5 with a 25.25 refresh gives 125.75, so 125 and 0.75.
    /// </summary>
    void stopBlinkRefresh() {
        StopCoroutine("blinkButton");
        isRefreshChips = false;
        RefreshButton.SetActive(false);
        dBalance += refreshAmt;
        refreshAmt = 0;
        double_dBalance = dBalance + fractdBalance;
        dBalance = (int)double_dBalance;
        fractdBalance = double_dBalance - dBalance;
        balanceLabel.text = "" + string.Format("{0:00.00}", (dBalance + fractdBalance));
        isRefreshTaken = false;
    }
    /// <summary>
    /// Alternates the two refresh sprites every 0.4 seconds until stopped. Once tot is between
    /// redZone and totalTimer - 1 (35 to 39), the refresh is accepted automatically.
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
            if (tot >= (redZone) && tot < (totalTimer))
            {
                stopBlinkRefresh();
            }
        }
    }

    /// <summary>
    /// Leaves the room, asks for the chip count and removes the response listener.
    /// </summary>
    public void LevelSelect()
    {
        isleavetableClick = true;

        sfxServer.Send(new LeaveRoomRequest());
        sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
        reset();
    }

    /// <summary>
    /// Type 2 alert, which reloads the login screen after 3 seconds.
    /// </summary>
    public void quitApplicationHere() {
        showAlertBox("Please Wait Network is not Responding", 2);
    }

    private void sendLeaveTableCommand()
    {
    }
    /// <summary>
    /// Loads the MainMenu scene and destroys this component.
    /// </summary>
    private void loadLobby()
    {
        Application.LoadLevel("MainMenu");
        Destroy(this);
    }
    private void reset()
    {
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }
    /// <summary>
    /// Removes an even share of betamt from each covered number. A number whose rounded exposure is
    /// below the rounded share is left as it is.
    /// </summary>
    void clearBetamountsArray(int[] clearson,double betamt) {
        double div = (double)clearson.Length;
        double amtperpos = betamt / (div);
        for (int i=0;i<clearson.Length;i++)
        {if(Math.Round(doublearrbets[clearson[i]]) >= Math.Round(amtperpos))
            { doublearrbets[clearson[i]] = doublearrbets[clearson[i]] - amtperpos; }
        }
    }

    private void updatePayoutsDetails()
    {
    }


    /// <summary>
    /// Maps a bet type and a numeric position to the numbers it covers, with 37 for 00, or returns
    /// null for combinations not listed. Type 0: position 1 gives 1, 3, 5, 7, 9, 12, 14, 16, 18,
    /// 19, 21, 23, 25, 27, 30, 32, 34, 36 (the red numbers of the standard wheel) and 2 the other
    /// eighteen. Position 3 gives the evens, 4 the odds, 5 gives 1 to 18 and 6 gives 19 to 36.
    /// </summary>
    public int[] getnos(int bettype,int betpos) {
        if (bettype == 0) {
            if(betpos == 1) {
                int[] tempArray = new int[18];
                for (int i = 0; i < 18; i++)
                {
                    if (i < 5 || (i >= 9 && i < 14))
                    {
                        tempArray[i] = (2 * i) + 1;
                    }
                    else {
                        tempArray[i] = (2 * (i + 1));
                    }
                }
                return tempArray;
            }
            if (betpos == 2) {
                int[] tempArray = new int[18];
                for (int i = 0; i < 18; i++) {
                    if (i < 5 || (i >= 9 && i < 14))
                    {
                        tempArray[i] = (2 * (i + 1));
                    }
                    else {
                        tempArray[i] = (2 * i) + 1;
                    }
                }
                return tempArray;
            }
            if (betpos == 3) {
                int[] tempArray = new int[18];
                for (int i = 0; i < 18; i++) {
                    tempArray[i] = (2 * (i + 1));
                }
                return tempArray;
            }
            if (betpos == 4) {
                int[] tempArray = new int[18];
                for (int i = 0; i < 18; i++) {
                    tempArray[i] = (2 * i) + 1;
                }
                return tempArray;
            }
            if (betpos == 5) {
                int[] tempArray = new int[18];
                for (int i = 0; i < 18; i++) {
                    tempArray[i] = (i + 1);
                }
                return tempArray;
            }
            if (betpos == 6) {
                int[] tempArray = new int[18];
                for (int i = 0; i < 18; i++) {
                    tempArray[i] = (i + 19);
                }
                return tempArray;
            }
        }
        if (bettype == 1)
        {
            return (new int[] { betpos });
        }
        // Splits. Positions 1 to 11 pair n with n+3 starting from 1 (1 gives 1 and 4). Positions
        // 12 to 22 start from 2 (12 gives 2 and 5), and 23 to 33 start from 3 (23 gives 3 and 6).
        // From 34, adjacent numbers within a street are paired (34 gives 1 and 2, 46 gives 2 and
        // 3).
        if (bettype == 2) {
            int[] tempArray = new int[2];
            int div = (betpos - 1) / 11;
            if (div == 0)
            {
                tempArray[0] = ((3 * betpos) - 2);
                tempArray[1] = ((3 * betpos) + 1);


            }
            if (div == 1)
            {
                tempArray[0] = ((3 * (betpos - 11)) - 1);
                tempArray[1] = ((3 * (betpos - 11)) + 2);

            }
            if (div == 2)
            {
                tempArray[0] = ((3 * (betpos - 22)) + 0);
                tempArray[1] = ((3 * (betpos - 22)) + 3);

            }
            if (div == 3 || div == 4 || div == 5)
            {
                int rem = (betpos - 34) % 12;
                tempArray[0] = ((3 * rem) + 1) + ((betpos - 34) / 12);
                tempArray[1] = ((3 * rem) + 2) + ((betpos - 34) / 12);

            }
            return tempArray;
        }
        // Street p covers 3p-2 to 3p, so 1 gives 1, 2, 3.
        if (bettype == 3) {
            return (new int[] { ((3 * betpos) - 2), ((3 * betpos) - 1), ((3 * betpos)) });
        }
        // Corners below 12 use 3p-2, 3p-1, 3p+1 and 3p+2 (1 gives 1, 2, 4, 5). From 12, m = (p +
        // 1) % 12 gives 3m-1, 3m, 3m+2 and 3m+3 (12 gives 2, 3, 5, 6).
        if (bettype == 4) {
            int[] tempArray = new int[4];
            if (betpos < 12)
            {
                tempArray[0] = ((3 * betpos) - 2);
                tempArray[1] = ((3 * betpos) - 1);
                tempArray[2] = ((3 * betpos) + 1);
                tempArray[3] = ((3 * betpos) + 2);

            }
            else
            {
                tempArray[0] = ((3 * ((betpos + 1) % 12)) - 1);
                tempArray[1] = ((3 * ((betpos + 1) % 12)) + 0);
                tempArray[2] = ((3 * ((betpos + 1) % 12)) + 2);
                tempArray[3] = ((3 * ((betpos + 1) % 12)) + 3);
            }
            return tempArray;
        }
        // Combinations with 0 and 37 (00), such as 0 and 1, or the four numbers 0 to 3.
        if (bettype == 5) {
            if (betpos == 1) {
                return new int[] { 0, 37 };
            }
            if(betpos == 2) {
                return new int[] { 0, 1 };
            }
            if (betpos == 3)
            {
                return new int[] { 0, 2 };
            }
            if (betpos == 5)
            {
                return new int[] { 3, 0 };
            }
            if (betpos == 6)
            {
                return new int[] { 0, 1, 2 };
            }
            if (betpos == 8)
            {
                return new int[] { 2, 0, 3 };
            }
            if (betpos == 9)
            {
                return new int[] { 0, 1, 2, 3 };
            }
        }
        // Line p covers the six numbers 3p-2 to 3p+3.
        if (bettype == 6) {
            return (new int[] { ((3 * betpos) - 2), ((3 * betpos) - 1), ((3 * betpos)), ((3 * betpos) + 1), ((3 * betpos) + 2), ((3 * betpos) + 3) });
        }
        // Dozens: 1 to 12, 13 to 24, and 25 to 36.
        if (bettype == 7) {
            if (betpos == 1) {
                int[] tempArray = new int[12];
                for (int i = 0; i < 12; i++) {
                    tempArray[i] = i + 1;
                }
                return tempArray;
            }
            if (betpos == 2)
            {
                int[] tempArray = new int[12];
                for (int i = 0; i < 12; i++)
                {
                    tempArray[i] = 12 + (i + 1);
                }
                return tempArray;
            }
            if (betpos == 3) {
                int[] tempArray = new int[12];
                for (int i = 0; i < 12; i++)
                {
                    tempArray[i] = (24) + (i + 1);
                }
                return tempArray;
            }
        }
        // Columns start at 1, 2 or 3 and step by 3 up to 34, 35 or 36.
        if (bettype == 8) {
            if (betpos == 1) {
                int[] tempArray = new int[12];
                for (int i = 0; i < 12; i++) {
                    tempArray[i] = (3 * i) + 1;
                }
                return tempArray;
            }
            if (betpos == 2) {
                int[] tempArray = new int[12];
                for (int i = 0; i < 12; i++) {
                    tempArray[i] = (3 * i) + 2;
                }
                return tempArray;
            }
            if (betpos == 3) {
                int[] tempArray = new int[12];
                for (int i = 0; i < 12; i++)
                {
                    tempArray[i] = (3 * i) + 3;
                }
                return tempArray;
            }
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

    public string num = "0";
    string winAmt = "0";
    /// <summary>
    /// Cycle timing in seconds of tot: the red zone starts at 35, bets are sent from 36, betting
    /// closes at 40, and the cycle wraps to 0 at 49.
    /// </summary>
    int deltatime = 36;
    int totalTimer = 40;
    int redZone = 35;
    bool bIsInitbet = true;
    /// <summary>
    /// True when the bets on the table belong to the current round and are already debited. It is
    /// false from a spin start until those bets are taken over, rebet, doubled, removed or cleared.
    /// </summary>
    bool bIsnewBet = true;
    bool emptyflag = true;
    double minBetAmount = 2;
    string loadLevelLabel = "ERouletteMiniTimer";
    /// <summary>
    /// Amount covering each number 0 to 37, checked against STRAIGHTMAX number by number.
    /// </summary>
    double[] doublearrbets = new double[38];
    double STRAIGHTMAX = 10000;
    double OUTSTRAIGHTMAX = 50000;
    bool waitFlag = true;
    int rouletteminitimervalue = 49;
    bool ispastResult = true;
    /// <summary>
    /// Previous-results strip, at most ten entries.
    /// </summary>
    LinkedList<string> pr = new LinkedList<string>();
    LinkedList<string> handslist = new LinkedList<string>();
    /// <summary>
    /// Position for the next chip of a stack being built; InstantiateChip raises it after each
    /// chip.
    /// </summary>
    Vector3 chipPos = Vector3.zero;
    /// <summary>
    /// Static, so it is shared by every instance of this class; Start overwrites it with the newest
    /// instance.
    /// </summary>
    private static int HashId = -1;
}
