/*
 * Drives a client-side roulette table. The player picks a chip amount, taps bet regions to stack
 * chips, and spins; the server's result then moves the wheel and updates the win display, history
 * and balance. Each bet is kept twice at the same index: as an SFSObject in allBets (type,
 * position, amount, limit) that is sent to the server, and as a betInfo in allBetsInfo that holds
 * the chip objects. doublearrbets tracks how much of all bets falls on each wheel number. A spin
 * sends the bets, and the response handler only stores the result in fields. Update then starts
 * the wheel, and CheckIfWheelHasStop settles the round and leaves the layout in a rebet state that
 * Rebet, DoubleBet, RemoveBet or a new chip resolves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.UI;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X;


/// <summary>
/// Fields such as allBets, allBetsInfo, totalBet, betAmt, prevBetTotal and maxTotalBetLimit are not
/// declared in this class and come from CRGameManager.
/// </summary>
public class CRGameLogic : CRGameManager
{
    public string num = "0";
    /// <summary>
    /// Win amount string from the latest result; it is held until the wheel stops, then rounded,
    /// shown and reset to empty.
    /// </summary>
    private string winAmt = "0";
    /// <summary>
    /// True while the chips on the table have already been charged to dBalance for the coming spin.
    /// StartWheelRotation sets it false, so after a spin the same chips stay unpaid until Rebet,
    /// DoubleBet, RemoveBet or a new chip charges them. ClearAllBetOnTable refunds totalBet only
    /// while this is true.
    /// </summary>
    private bool bIsnewBet = true;

    /// <summary>
    /// sendBetsInfo refuses to spin when dBalance plus totalBet is below this.
    /// </summary>
    private Double minBetAmount = 2;
    /// <summary>
    /// Scene names in which results are handled; responses arriving while any other scene is loaded
    /// are ignored.
    /// </summary>
    private string loadLevelLabel = "SpecialRoulette12";
    private string loadLevelLabel2 = "CR";
    /// <summary>
    /// Per-number share of all bets, indexed by wheel number 0 to 37; index 37 is used only by the
    /// five-bet position that covers 0 and 37. Each bet's amount is split evenly over the numbers
    /// getnos returns for it.
    /// </summary>
    double[] doublearrbets = new double[38];

    /// <summary>
    /// Cap on any single number's share in doublearrbets, checked when a chip is placed and when
    /// the layout is doubled.
    /// </summary>
    double STRAIGHTMAX = 10000;
    double OUTSTRAIGHTMAX = 50000;
    /// <summary>
    /// double_dBalance is the full balance, dBalance its whole part after an int cast, and
    /// fractdBalance the remainder, so 1250.75 splits into 1250 and 0.75. Bets are taken from
    /// dBalance only, and every display adds the two back together.
    /// </summary>
    private double double_dBalance = 0, dBalance = 0, fractdBalance = 0;

    public Transform wheelPanel;
    private string comment = "1";
    public CRBaseRotation innerWheel, baseWheel;
    private CRShowResults results;
    public GameObject spinButton;
    public GameObject clearButton;
    public GameObject rebetButton;
    public GameObject doubleButton;
    public Text paidAmt, winLabel, previousResultsLabel, balanceLabel, playerIDLabel, ReloginLabel;
    /// <summary>
    /// Balance reported with the latest result; it is applied only when the wheel stops, so the
    /// shown balance does not change mid-spin.
    /// </summary>
    private double arrivedBalance = 0;
    public Transform ballPosition;

    /// <summary>
    /// Reset at the start of each CheckForOverrideBet call and read by its merge branches.
    /// </summary>
    private bool individualMaxFlag = false, totalMaxFlag = false;

    public AudioClip clipSound;
    public AudioClip SpinSounds;
    protected Vector3 baseBallPosition;
    /// <summary>
    /// Found on the parent of ballPosition in Start; it is given the target number and a launch
    /// velocity on each spin.
    /// </summary>
    private CRBallSpeedManager ballManager;
    /// <summary>
    /// Counts wheel stops in CheckIfWheelHasStop and is reset to zero once the round is settled.
    /// </summary>
    protected int numWheelStopMoving;
    private int nInnerWheel;
    private bool bIsRebet;
    public bool bIsSpAmRoulette;
    private float tot;
    private bool totflag;
    /// <summary>
    /// True from the moment the wheel stops until the old layout is recharged or cleared. While it
    /// is set only the rebet button is offered, and a new chip, spin or removal first resolves the
    /// unpaid layout.
    /// </summary>
    private bool bIsRebetNSpinOn;
    /// <summary>
    /// True while the history or rules window is shown; opening either window first closes the
    /// other.
    /// </summary>
    private bool isWindowopend;
    /// <summary>
    /// Balance from a refreshChips message that arrived mid-spin; CheckIfWheelHasStop uses it
    /// instead of arrivedBalance and then zeroes it.
    /// </summary>
    private double tempDBalance;
    /// <summary>
    /// While true, most table actions stop with the Accept Refresh Amount message until
    /// RefreshChips or the next wheel stop clears it.
    /// </summary>
    public bool isRefreshChips;
    public GameObject RefreshButton;
    /// <summary>
    /// Chips offered by refreshChips messages, added to dBalance when the player presses the
    /// refresh button.
    /// </summary>
    private double refreshAmt;
    private bool isRefreshTaken;

    /// <summary>
    /// Appends one row for the finished round to the five history columns: ball position, total
    /// stake, win, running round number and hand id. From the second row on, each column first gets
    /// an extra line break, so rows are separated by a blank line while the columns stay aligned;
    /// flag records that a first row exists.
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
        m_lBallPosLabel.text += "\n" + m_sBallPos;
        m_lPlayLabel.text += "\n" + totalBet;
        m_lWonLabel.text += "\n" + m_sWon;
        m_lNoLabel.text += "\n" + count;
        m_lHandIDLabel.text += "\n" + m_sHandID;
        // Cleared so the next round starts without stale values; m_sHandID is cleared later by
        // CheckIfWheelHasStop.
        m_sBallPos = "";
        m_sWon = "";
        flag = 1;
    }



    /// <summary>
    /// Opens the history window over the table, closing the rules window first if it is open.
    /// spinflag records whether the spin button was visible so HideHistory can restore the betting
    /// buttons. The UI camera depth is raised to 2 so the window draws above the table. It then
    /// hides either the rebet button or the clear, double and spin buttons, depending on the table
    /// state.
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

        if (spinButton.activeSelf)
        {
            spinflag = true;
        }
        else
        {
            spinflag = false;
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
            clearButton.SetActive(false);
            doubleButton.SetActive(false);
            spinButton.SetActive(false);
        }
    }
    /// <summary>
    /// Reverses ShowHistory. In the rebet state it restores the rebet button; otherwise it restores
    /// the betting buttons only if spinflag says they were visible. It then drops the UI camera
    /// back to depth 1.
    /// </summary>
    public void HideHistory()
    {
        m_gHistory.SetActive(false);

        if (bIsRebetNSpinOn)
        {
            rebetButton.SetActive(true);
        }
        else if (spinflag == true)
        {
            clearButton.SetActive(true);
            doubleButton.SetActive(true);
            spinButton.SetActive(true);
        }

        isWindowopend = false;
        m_CUICamera.GetComponent<Camera>().depth = 1;
    }
    /// <summary>
    /// Follows the same sequence as ShowHistory for the rules window, calling updatePayoutsDetails
    /// before the window is shown.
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

        if (spinButton.activeSelf)
        {
            spinflag = true;
        }
        else
        {
            spinflag = false;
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
            clearButton.SetActive(false);
            doubleButton.SetActive(false);
            spinButton.SetActive(false);
        }

    }


    /// <summary>
    /// Mirrors HideHistory for the rules window.
    /// </summary>
    public void HideRules()
    {
        m_gRulesWindow.SetActive(false);
        m_CUICamera.GetComponent<Camera>().depth = 1;


        if (bIsRebetNSpinOn)
        {
            rebetButton.SetActive(true);
        }
        else if (spinflag == true)
        {
            clearButton.SetActive(true);
            doubleButton.SetActive(true);
            spinButton.SetActive(true);
        }

        isWindowopend = false;

    }
    /// <summary>
    /// Closes the open window before a spin; when the rules window is inactive the history path
    /// runs, even if that window is already hidden.
    /// </summary>
    private void closeWindows()
    {
        if (m_gRulesWindow.activeSelf)
        {
            HideRules();
        }
        else
        {
            HideHistory();
        }
    }
    private void setIsAutoPlay(bool flag)
    {
        isautoplay = flag;
    }
    /// <summary>
    /// Checked by the refreshChips handler, which ignores refresh offers while auto-play is
    /// running.
    /// </summary>
    public bool getIsAutoPlay()
    {
        return isautoplay;
    }

    public double getDBalance()
    {
        return dBalance;
    }

    /// <summary>
    /// Switches to full screen at the display's current resolution before Start runs; any exception
    /// from the call is swallowed.
    /// </summary>
    private void Awake()
    {
        try
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        catch (Exception e)
        {

        }
    }




    /// <summary>
    /// Wires the table up in a fixed order. It looks up CRShowResults, the atlas, the
    /// NetworkManager (by tag) and its Sfs2X client, then subscribes OnGameMoveResponse to
    /// extension responses. After that it caches objects by tag and name, creates the empty bet
    /// lists and sets the table limit to 1,000,000. Finally it hides the betting, rebet, refresh
    /// and alert elements, starts the balance read and records HashId.
    /// </summary>
    protected override void Start()
    {
        results = (CRShowResults)FindObjectOfType(typeof(CRShowResults));
        bingoAtlas = otherScript.GetComponent<BingoAtlas>();

        networkManager = (NetworkManager)GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        sfxServer = networkManager.SfxServer;
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);


        m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");
        m_gBetRegion = GameObject.FindGameObjectsWithTag("BetRegion");
        m_gHistory = GameObject.Find("HistoryWindow");
        m_gHistory.SetActive(false);

        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();
        placement = GameObject.Find("BetRegion").transform;

        ballManager = ballPosition.parent.GetComponent<CRBallSpeedManager>();
        maxTotalBetLimit = 1000000;
        bIsSpAmRoulette = true;

        // The toggle switches auto-play; sendBetsInfo, CheckIfWheelHasStop and sendAutoPlayBets
        // read its isOn state.
        try
        {
            m_Toggle = GameObject.Find("Toggle").GetComponent<Toggle>();
            m_Toggle.onValueChanged.AddListener((bool a) =>
            {
                ToggleValueChanged(m_Toggle);

            });
        }
        catch (Exception e)
        {

        }

        spinButton.SetActive(false);
        clearButton.SetActive(false);
        doubleButton.SetActive(false);

        GetComponent<AudioSource>().clip = clipSound;

        playerIDLabel.text = networkManager.userID;
        StartCoroutine(GetBalance());

        m_gRulesWindow.SetActive(false);

        // Responses and results are handled only by the instance whose hash code matches this
        // static value, so the instance that ran Start last owns the table.
        HashId = this.GetHashCode();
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
        hideAlertBox();

        initmaxbets();
    }

    /// <summary>
    /// Zeroes every per-number share; called from Start and whenever the table is cleared.
    /// </summary>
    private void initmaxbets()
    {
        for(int i=0;i<doublearrbets.Length;i++)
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
    /// Shows msg in the alert box. Type 1 hides it again after two seconds through HideAlert; any
    /// other type leaves it open. ShowTweenLabel always uses type 1.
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

    IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(2f);
        hideAlertBox();
    }

    /// <summary>
    /// Re-enables every Button under the objects tagged Disable and reactivates all objects tagged
    /// BetRegion; DisableClick does the opposite. Both work from the arrays cached in Start, so
    /// objects tagged afterwards are not affected.
    /// </summary>
    public void EnableClick()
    {
        GameObject[] disableObjs;
        disableObjs = m_gDisableClick;
        foreach (GameObject disableObjs11 in disableObjs)
        {
            Button[] b = disableObjs11.GetComponentsInChildren<Button>();
            foreach (Button bt in b)
            {
                bt.enabled = true;
            }
        }
        GameObject[] BetRegions;
        BetRegions = m_gBetRegion;
        foreach (GameObject BetRegions11 in BetRegions)
        {
            BetRegions11.SetActive(true);
        }
    }

    public void DisableClick()
    {
        GameObject[] disableObjs;
        disableObjs = m_gDisableClick;
        foreach (GameObject disableObjs11 in disableObjs)
        {
            Button[] b = disableObjs11.GetComponentsInChildren<Button>();
            foreach (Button bt in b)
            {
                bt.enabled = false;
            }
        }
        GameObject[] BetRegions;
        BetRegions = m_gBetRegion;
        foreach (GameObject BetRegions11 in BetRegions)
        {
            BetRegions11.SetActive(false);
        }
    }

    /// <summary>
    /// After a 0.01 second wait, reads the real chip balance from NetworkManager and splits it into
    /// whole and fractional parts. The format 00.00 shows two decimals and at least two integer
    /// digits, so 5.25 reads 05.25 and 1250.75 reads 1250.75.
    /// </summary>
    IEnumerator GetBalance()
    {
        float time = 0;
        yield return new WaitForSeconds(0.01f);
        time += Time.deltaTime;
        double_dBalance = networkManager.DRealChips;

        dBalance = (int)double_dBalance;
        fractdBalance = double_dBalance - dBalance;
        balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance) ?? "";
    }

    /// <summary>
    /// Opens the app download page in the system browser.
    /// </summary>
    public void downloadApp()
    {
        Application.OpenURL("http://downloads.example/unity/sfs/download/casino.apk");
    }


    /// <summary>
    /// Polls the flags set by the network handler, so the work a server response triggers (playing
    /// the result, leaving, showing the refresh button, quitting) runs here in a frame update
    /// rather than inside the handler.
    /// </summary>
    void Update()
    {
        // The keyboard shortcuts mirror the buttons and act only while the matching button is
        // shown.
        if (Input.GetKeyDown(KeyCode.C) && clearButton.activeSelf == true)
        {
            ClearAllBet();
        }
        if ((Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)))
        {
            if (spinButton.activeSelf == true)
                sendBetsInfo();
        }
        // When the camera aspect ratio changes, the wheel is repositioned and the ball's reset
        // position is recaptured.
        if (aspect != Camera.main.aspect)
        {
            countaspect++;
            aspect = Camera.main.aspect;
            SetWheelPosition();
        }

        if (Input.GetKeyDown(KeyCode.D) && doubleButton.activeSelf)
        {
            DoubleBet();
        }

        // The flag is cleared before acting, so each result is played only once.
        if (resultArrivedFlag == true)
        {
            resultArrivedFlag = false;
            resultAction(wheelResult, winamount, handid);
        }

        if (isleavetable == true)
        {
            isleavetable = false;
            loadLobby();
        }

        if (isrefreshcame == true)
        {
            isrefreshcame = false;
            strtBlinkRefresh();
        }

        if (isinvalidres == true)
        {
            quitApplicationHere();
        }
        // While a bet tooltip is shown it follows the mouse: the screen point is converted into
        // the canvas's local space and then back to a world position.
        if (toolStatus)
        {
            Vector2 pos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
        parentCanvas.transform as RectTransform,
        Input.mousePosition, parentCanvas.worldCamera,
        out pos);
            Vector3 mouseWorldPos = parentCanvas.transform.TransformPoint(pos);
            tooltip.transform.position = mouseWorldPos;
        }


    }

    /// <summary>
    /// Picks the wheel panel's x offset from the aspect ratio, widest first. 16:9 (about 1.78)
    /// gives 0.97, 16:10 (1.6) gives 0.9, 3:2 (1.5) gives 0.86, and anything narrower gives 0.8.
    /// Each branch then records the ball's new world position as its reset point.
    /// </summary>
    private void SetWheelPosition()
    {
        float aspectratio = Camera.main.aspect;

        if (Camera.main.aspect >= 1.7)
        {
            wheelPanel.localPosition = new Vector3(.97f, -3.8f, 1.2f);
            SetBallPosition();
        }
        else if (Camera.main.aspect >= 1.6)
        {
            wheelPanel.localPosition = new Vector3(.9f, -3.8f, 1.2f);
            SetBallPosition();
        }
        else if (Camera.main.aspect >= 1.5)
        {
            wheelPanel.localPosition = new Vector3(.86f, -3.8f, 1.2f);
            SetBallPosition();
        }
        else if (Camera.main.aspect >= 1.0)
        {
            wheelPanel.localPosition = new Vector3(.8f, -3.8f, 1.2f);
            SetBallPosition();
        }
        else
        {
            wheelPanel.localPosition = new Vector3(.8f, -3.8f, 1.2f);
            SetBallPosition();
        }

    }

    /// <summary>
    /// StartWheelRotation puts the ball back at this world position before each spin.
    /// </summary>
    private void SetBallPosition()
    {
        baseBallPosition = ballPosition.position;
    }

    /// <summary>
    /// On each physics step, clears the base wheel's final-rotation flag whenever it is set.
    /// </summary>
    void FixedUpdate()
    {
        if (baseWheel.getFinalRotationFlag() == true)
        {
            baseWheel.setFinalRotationFlag(false);

        }







    }

    #region GameLogic     
    /// <summary>
    /// When the Sfs2X client reports no connection, shows a lasting alert and asks NetworkManager
    /// to return to the login screen.
    /// </summary>
    private void checkNetWork()
    {
        if (sfxServer.IsConnected == false)
        {
            showAlertBox("Please Wait Network is not Responding", 2);
            networkManager.reLoadLoginScreen();
        }


    }

    /// <summary>
    /// Shows the same alert and return to login without checking the connection; used when a result
    /// cannot be parsed or a hand id repeats.
    /// </summary>
    private void checkNetWork1()
    {
     
            showAlertBox("Please Wait Network is not Responding", 2);
            networkManager.reLoadLoginScreen();
        }

    
    /// <summary>
    /// Shows a two-second alert and loads scene index 0.
    /// </summary>
    void reLoadLoginScreen()
    {
        showAlertBox("ReLogin Again", 1);
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Runs every check and returns false if any fails. Each failing check shows its own message,
    /// and the last one shown stays visible. The checks are: table total already at
    /// maxTotalBetLimit; balance empty or below the chip; amount already on this position plus the
    /// chip below minBet (worded as a balance problem when dBalance itself is below minBet); and
    /// position already at maxBet. Example: minBet 10, nothing placed, chip 5 gives 0 + 5 &lt; 10
    /// and the minimum message.
    /// </summary>
    private bool checkValidness(int bettype, string betpos, int minBet, int maxBet, Double betAmt)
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

        if ((getBetAmtOnPos(bettype, betpos) + betAmt) < minBet)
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
    /// Sums the amounts of all entries in allBets with this type and position. Merging in
    /// CheckForOverrideBet normally keeps at most one such entry, and an empty table gives 0.
    /// </summary>
    private Double getBetAmtOnPos(int bettype, string betPos)
    {
        Double betamt = 0;
        SFSObject prevBet = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            prevBet = (SFSObject)allBets.GetSFSObject(i);
            if ((betPos == prevBet.GetUtfString(CRGameManager.betPosition)) && (bettype == prevBet.GetInt(CRGameManager.betType)))
            {
                betamt += prevBet.GetDouble(CRGameManager.betAmount);
            }
        }
        return betamt;
    }

    /// <summary>
    /// Decides whether last round's layout can be paid again. If dBalance is below prevBetTotal it
    /// clears the table and returns false; otherwise it returns true without charging anything.
    /// </summary>
    private bool checkNclearReBet()
    {
        bool status = false;
        if (dBalance < prevBetTotal)
        {
            ShowTweenLabel("Insufficient Balance to Replay");
            ClearAllBetOnTable();
        }
        else
        {
            status = true;
        }
        return status;
    }

    /// <summary>
    /// This overload with a collider has an empty body; placement goes through the five-argument
    /// overload below.
    /// </summary>
    public override void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
    {
    }


    /// <summary>
    /// Places the selected chip (betAmt) on one bet position. It first resolves a leftover rebet
    /// layout. It then rejects the chip if any covered number would pass STRAIGHTMAX or
    /// checkValidness fails, and trims the amount to the position limit and the balance. The chip
    /// either merges into an existing entry through CheckForOverrideBet or becomes a new entry,
    /// which charges dBalance, updates the per-number shares, draws a chip and appends matching
    /// records to allBets and allBetsInfo.
    /// </summary>
    public void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, int _minBet, int _maxBet)
    {
        // Taps are ignored during the pause between auto-play spins.
        if (autowaittime)
        {
            return;
        }
        // A tap after a spin discards the old layout. When the balance covers it, Rebet charges
        // the layout and sets bIsnewBet, and ClearAllBet then refunds the same total, so the
        // balance ends where it was and the table is empty.
        if (bIsRebetNSpinOn == true)
        {
            Rebet();
            ClearAllBet();
        }
        // Uses the full chip amount, before any of the trimming below.
        if(checkMaxBetForStraightBets(getnos(_betType,int.Parse(_betPos)),betAmt)==true)
        {
            ShowTweenLabel("Straight play should be less than "+STRAIGHTMAX);
            return;
        }
        winLabel.text = "";

        if (checkValidness(_betType, _betPos, _minBet, _maxBet, betAmt))
        {
            // If the chips on the table are still unpaid from the last spin, they are charged now
            // when the balance covers prevBetTotal; otherwise checkNclearReBet has already cleared
            // them. Either way the table leaves the rebet state.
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

            Double tempAmt = betAmt;

            // Trims to the position limit, then to the balance. The rest of the balance is used
            // only if it lifts the position strictly above minBet. Example: chip 100, dBalance 40,
            // 30 already placed, minBet 10 gives 30 + 40 > 10, so 40 is placed.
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


            // false means no entry exists yet for this type and position, so a new one is created;
            // true means the chip was merged or refused there.
            if (CheckForOverrideBet(_betPos, _betType, tempAmt, _maxBet, _betPosition) == false)
            {
                // A chip that would push the table total over the limit is refused outright rather
                // than trimmed.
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

                totalBetLabel.text = totalBet.ToString() ?? "";
                // Only the whole part of the balance is charged; fractdBalance is kept for
                // display.
                dBalance -= tempAmt;

               // Spreads tempAmt over the covered numbers; for example, 100 on a corner adds 25 to
               // each of its four numbers.
               int [] nos = getnos(_betType, int.Parse(_betPos));
               updateBetamounts(nos, tempAmt);



                balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) ?? "";
                Transform chip = (Transform)Instantiate(pfChipPlaced);
                // Chip sprites are looked up by name through the amount's string form; a capped
                // amount shows the largest chip denomination that fits in it.
                chip.GetComponent<Image>().sprite = SpriteChips.First(x => x.name.Equals(FindChips(tempAmt)[0].ToString()));
                chip.SetParent(placement, false);
                chip.localScale = new Vector3(1, 1, 1);
                chip.position = _betPosition;
                chip.localEulerAngles = new Vector3(0, 0, 0);


                // allBetsInfo and allBets are appended together so that index i names the same bet
                // in both; RemoveBet, DoubleBet and CheckForOverrideBet rely on this.
                allBetsInfo.Add(new betInfo(chip, null, _maxBet));



                // The record sent to the server holds type, position, amount and the position
                // limit, which isAnyBetReachedMaxBet later reads back.
                SFSObject ChipBet = new SFSObject();
                ChipBet.PutInt(betType, _betType);
                ChipBet.PutUtfString(betPosition, _betPos);
                ChipBet.PutDouble(betAmount, tempAmt);
                ChipBet.PutInt(maxbetlimit, _maxBet);
                allBets.AddSFSObject(ChipBet);
                // The first chip of a layout brings up the spin, clear and double buttons.
                if (spinButton.activeSelf == false)
                {
                    clearButton.SetActive(true);
                    spinButton.SetActive(true);
                    doubleButton.SetActive(true);
                    rebetButton.SetActive(false);
                }
            }
        }

    }

    /// <summary>
    /// Returns true, meaning refuse, if adding an even share of betamt to any covered number would
    /// take it past STRAIGHTMAX. Both values go through Utils.getCustomRoundedNumber with 2 before
    /// the comparison, and the loop stops at the first offending number. Example: a 3000 split adds
    /// 1500 to each of two numbers; if one already holds 9000, then 9000 + 1500 exceeds 10000 and
    /// the chip is refused.
    /// </summary>
    private bool checkMaxBetForStraightBets(int[] betson,double betamt)
    {
        bool status=false;
        double floatstraightmax = STRAIGHTMAX;
        double tempbetamt=betamt/betson.Length;
        double floatmaxbetvalue, floattemp1,floattemp2;


        for (int i=0;i< betson.Length && status==false;i++) 
        {
            floatmaxbetvalue = Utils.getCustomRoundedNumber(doublearrbets[betson[i]], 2);
            floattemp1= floatmaxbetvalue;
            floattemp2= Utils.getCustomRoundedNumber(tempbetamt, 2);


            if ((floattemp1+floattemp2)-floatstraightmax>0)
            {
                status = true;
            }
            
        }

        return status;
    }

    /// <summary>
    /// Adds amt, divided evenly over the covered numbers, to doublearrbets; a dozen bet of 120 adds
    /// 10 to each of twelve numbers.
    /// </summary>
    private void updateBetamounts(int[] betson,double amt)
    {
        double tempbetamt = amt / betson.Length;

        for(int i=0;i<betson.Length;i++)
        {
            doublearrbets[betson[i]] = doublearrbets[betson[i]] + tempbetamt;
        }

    }

    /// <summary>
    /// Handles a chip dropped on a position that already has an entry, returning false when there
    /// is none. Otherwise it returns true whether the chip was refused (position or table at its
    /// limit, or the combined amount over either limit) or merged. On a merge it charges the new
    /// chip to dBalance and adds it to the per-number shares and totalBet. It then replaces the old
    /// chips with a fresh stack for the combined amount at _betPosition, writes that amount into
    /// the SFS entry and shows the tooltip.
    /// </summary>
    bool CheckForOverrideBet(string _betPos, int _betType, Double tempAmt, int _maxBet, Vector3 _betPosition)
    {
        Double delta = 0;
        individualMaxFlag = false;
        totalMaxFlag = false;

        double tempTotal = totalBet;
        double holdAmount = 0;
        SFSObject tempBet = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            holdAmount = 0;
            tempBet = (SFSObject)allBets.GetSFSObject(i);
            if ((_betPos == tempBet.GetUtfString(CRGameManager.betPosition)) && (_betType == tempBet.GetInt(CRGameManager.betType)))
            {
                // An exact match with _maxBet means the position is full, so any further chip is
                // refused.
                if (tempBet.GetDouble(CRGameManager.betAmount) == _maxBet || bIsTableMaxBetLimit == true)
                {
                    ShowTweenLabel("Max Bet Limit Reached!");
                    return true;
                }
                // prevAmt keeps the new chip alone while tempAmt becomes the combined stake; for
                // example, 50 placed plus a 100 chip gives prevAmt 100 and tempAmt 150.
                double prevAmt = tempAmt;
                holdAmount = tempBet.GetDouble(CRGameManager.betAmount);
                tempAmt += tempBet.GetDouble(CRGameManager.betAmount);

                if (prevAmt + tempTotal > maxTotalBetLimit)
                {
                    ShowTweenLabel("Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }

                if (tempAmt > maxTotalBetLimit)
                {
                    ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }

                if (tempAmt > _maxBet)
                {
                    ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }

                tempTotal += prevAmt;

                if (tempTotal > maxTotalBetLimit)
                {
                    if (individualMaxFlag == false)
                    {
                        delta = _maxBet - totalBet;
                        tempAmt = delta + holdAmount;
                    }
                    ShowTweenLabel("amt" + tempAmt + "TempAmt" + prevAmt + "totalBet" + totalBet + "holdAmount" + holdAmount);
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                    totalMaxFlag = true;
                }
                else
                {
                    totalBet = tempTotal;
                }

                if (individualMaxFlag == true)
                {
                    dBalance -= prevAmt;

                    int[] nos = getnos(_betType, int.Parse(_betPos));
                    updateBetamounts(nos, prevAmt);
                }
                else if (totalMaxFlag == true)
                {
                    dBalance -= delta;
                    int[] nos = getnos(_betType, int.Parse(_betPos));
                    updateBetamounts(nos, delta);
                    tempAmt = (double)tempAmt;
                }
                else
                {
                    // In a normal merge only the new chip is charged and spread, since the old
                    // amount was charged when it was placed.
                    dBalance -= prevAmt;
                    int[] nos = getnos(_betType, int.Parse(_betPos));
                    updateBetamounts(nos, prevAmt);

                }
                balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) ?? "";
                totalBetLabel.text = totalBet.ToString() ?? "";
                // The old stack is destroyed and rebuilt from FindChips, so a 150 stake becomes a
                // 100 chip with a 50 chip on top, stacked upward from _betPosition by
                // InstantiateChip.
                removePlacedChips(allBetsInfo, i);
                chipPos = _betPosition;
                List<double> tempChipAmt = FindChips(tempAmt);
                List<Transform> tempSet;
                tempSet = new List<Transform>();
                foreach (double Val in tempChipAmt)
                {
                    tempSet.Add(InstantiateChip(Val, pfChipPlaced));
                }
                    allBetsInfo[i] = new betInfo(tempSet, null, _maxBet);
                // The SFS entry keeps the combined amount, not the increment.
                allBets.GetSFSObject(i).PutDouble(CRGameManager.betAmount, tempAmt);



                GetComponent<AudioSource>().clip = clipSound;
                GetComponent<AudioSource>().Play();
                showToolTip(_betType,  _betPos,  chipPos);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Destroys the chip objects of entry i but leaves the entry in the list for the caller to
    /// replace or remove; any exception is logged and ignored.
    /// </summary>
    private void removePlacedChips(List<betInfo> allBetsInfo, int i)
    {
        try
        {
            int k = 0;
            foreach (var pos in allBetsInfo[i].chipsPlaced)
            {
                k++;
                Destroy(pos.gameObject);
            }
        }
        catch (Exception)
        {
            Debug.Log("while removing error");
        }
    }
    /// <summary>
    /// Rebuilds entry i as a fresh stack for amt. chipPos must be set to the stack's base
    /// beforehand, since InstantiateChip reads and advances it.
    /// </summary>
    private void addChipsStack(List<betInfo> allBetsInfo, int i, Double amt, int _maxBet)
    {

        List<double> tempAmts = FindChips(amt);
        List<Transform> tempSet;
        tempSet = new List<Transform>();
        foreach (double Val in tempAmts)
        {
            tempSet.Add(InstantiateChip(Val, pfChipPlaced));
        }
        allBetsInfo[i] = new betInfo(tempSet, null, _maxBet);
    }
    /// <summary>
    /// Creates one chip under the bet placement parent, with its sprite found by the amount's
    /// string form, so 500 finds the sprite named 500. It places the chip at chipPos and then
    /// raises chipPos by 0.01 in y, so successive calls build a stack.
    /// </summary>
    private Transform InstantiateChip(Double betamt, Transform pfChip)
    {
        Transform tempChip = (Transform)Instantiate(pfChip) as Transform;
        tempChip.GetComponent<Image>().sprite = SpriteChips.First(x => x.name.Equals(betamt.ToString()));
        tempChip.SetParent(placement, false);
        tempChip.localScale = new Vector3(1, 1, 1);
        tempChip.position = chipPos;
        chipPos.Set(chipPos.x, chipPos.y + .01f, chipPos.z);
        tempChip.localEulerAngles = new Vector3(0, 0, 0);
        return tempChip;
    }

    /// <summary>
    /// Breaks an amount into chip values greedily from the largest, retrying the same value after
    /// each take through i++. Example: 17 gives 10, 5, 2. A remainder below the smallest chip adds
    /// one extra 2 chip, so 3 gives 2, 2, and an amount of 0 or 1 gives a single 2.
    /// </summary>
    private List<double> FindChips(Double betamt)
    {
        Double[] chips = { 2, 5, 10, 50, 100, 500, 1000,3000 };
        List<Double> Chips = new List<Double>();
        for (int i = chips.Length - 1; i >= 0; i--)
        {
            if (betamt >= chips[i])
            {
                Chips.Add(chips[i]);
                betamt -= chips[i];
                if (betamt == 0)
                    break;
                else
                    i++;
            }
            else
            {
                if (i == 0)
                {
                    Chips.Add(chips[i]);
                    break;
                }
            }
        }
        return Chips;
    }

    /// <summary>
    /// Shows the total staked on this position at the given point when it is above 1, and sets
    /// toolStatus so Update keeps the tooltip under the mouse.
    /// </summary>
    public void showToolTip(int _betType, string _betPos, Vector3 position)
    {
        double betamt = getBetAmtOnPos(_betType,_betPos);
        if (betamt > 1)
        {
            tooltip.SetActive(true);
            tooltip.transform.position = position;
            tooltip.GetComponentInChildren<Text>().text = betamt.ToString() ?? "";
            toolStatus = true;
        }
    }

    public void hideToolTip()
    {
        if (toolStatus == true)
        {
            tooltip.SetActive(false);
            tooltip.GetComponentInChildren<Text>().text = "";
            toolStatus = false;
        }
    }



    /// <summary>
    /// Plays a result that Update picked up, but only in one of the two table scenes and on the
    /// owning instance. It enables the close-up camera, starts the wheel and ball, and gives them
    /// the winning number; a number that fails to parse sends the player back to login. The win
    /// amount and hand id are stored for CheckIfWheelHasStop, with a hand id of 0 shown as -----.
    /// Clearing clr lets AppendPrevResult add this result once.
    /// </summary>
    private void resultAction(string wheelresult, String winamount, string handid)
    {
        if ((Application.loadedLevelName == loadLevelLabel || Application.loadedLevelName == loadLevelLabel2) && this.GetHashCode() == HashId)
        {

            GetComponent<CRCloseCam>().camPosition.GetComponent<Camera>().enabled = true;
            StartWheelRotation();
            try
            {
                DestFinalWheelPosition(wheelresult);
            }
            catch (Exception e)
            {
                checkNetWork1();
            }
            wheelresult = "";
            winAmt = winamount;


            try
            {
                string hid = handid;
                if (hid != "0".Trim())
                {
                    m_sHandID = hid;
                }
                else
                {
                    m_sHandID = "-----";
                }
            }
            catch (Exception e)
            {
            }
            clr = false;
        }
    }
    /// <summary>
    /// Handles server extension responses for this table. "MR" carries the spin result: with
    /// comment "0" it stores the wheel result, win amount, hand id and new balance, and sets
    /// resultArrivedFlag for Update. Any other comment cancels the spin, refunds the layout and
    /// re-enables the windows. "refreshChips" offers extra chips and is ignored during auto-play.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        string response = (string)evt.Params["cmd"];
        ISFSObject resObj = (SFSObject)evt.Params["params"];

        if (response == "MR")
        {
            if ((Application.loadedLevelName == loadLevelLabel || Application.loadedLevelName == loadLevelLabel2) && this.GetHashCode() == HashId)
            {

                try
                {
                    comment = resObj.GetUtfString("comment");
                }
                catch (Exception e)
                {

                }
                if (("0" == comment.Trim()))
                {
                    try
                    {
                        wheelResult = resObj.GetUtfString("wheelresult");
                        winamount = resObj.GetUtfString("winamount");
                        // Only the flag is set here; Update calls resultAction on its next frame.
                        resultArrivedFlag = true;
                    }
                    catch (Exception e)
                    {
                        checkNetWork1();
                        // isinvalidres makes Update quit the application.
                        isinvalidres = true;
                    }


                    try
                    {
                        handid = resObj.GetUtfString("handid").Trim();
                    }
                    catch (Exception e)
                    {

                    }



                    // Held until the wheel stops, as described for arrivedBalance.
                    arrivedBalance = double.Parse(resObj.GetUtfString("realchips"));
                }
                else
                {
                    m_sHandID = "-----";
                    ShowTweenLabel("Internal server problem occured please try again");
                    // Setting bIsnewBet and clearing the rotating flags lets ClearAllBet run and
                    // return totalBet to the balance, since the chips were charged when placed and
                    // the spin did not happen.
                    bIsnewBet = true;
                    bIsWheelRotating = isWheelRotating = false;
                    ClearAllBet();

                    ButtonHistory.interactable = true;
                    ButtonRules.interactable = true;
                }
            }
        }

        if (response == "refreshChips")
        {
            if ((Application.loadedLevelName == loadLevelLabel || Application.loadedLevelName == loadLevelLabel2) && getIsAutoPlay() == false)
            {
                // Mid-spin, the whole new balance is parked in tempDBalance and applied when the
                // wheel stops, in place of arrivedBalance.
                if (bIsWheelRotating)
                {
                    tempDBalance = resObj.GetDouble("realchips");
                    isRefreshChips = true;
                    return;
                }
                isRefreshChips = true;
                try
                {
                    // In the rebet state the offered amount replaces any pending one; otherwise
                    // offers accumulate until accepted.
                    if (bIsRebetNSpinOn)
                    {
                        refreshAmt = resObj.GetDouble("refreshAmount");
                    }
                    else
                    {
                        Double tempVal;
                        tempVal = resObj.GetDouble("refreshAmount");
                        refreshAmt += tempVal;
                    }

                    // Update starts the blinking refresh button when it sees isrefreshcame.
                    isrefreshcame = true;
                    isRefreshTaken = true;
                }
                catch (Exception e)
                {

                }
            }



        }


    }

    /// <summary>
    /// Sends the whole allBets array under MDOS as an MD extension request to the last joined room;
    /// the reply arrives as MR.
    /// </summary>
    public override void SendBetDetails()
    {
        SFSObject obj = new SFSObject();

        obj.PutSFSArray("MDOS", allBets);

        sfxServer.Send(new ExtensionRequest("MD", obj, sfxServer.LastJoinedRoom));

    }

    private void sendPayoutRequest()
    {
    }
    #endregion

    #region GamePlay

    /// <summary>
    /// Parses the first result as the winning number and hands it to the inner wheel and the ball
    /// manager; it also becomes m_sBallPos for the history row. The other two parameters are not
    /// read.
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
    /// Adds the latest result from CRShowResults to the recent-results strip once per round,
    /// guarded by clr. The list is trimmed before adding whenever it holds more than 14, so it
    /// never exceeds 15 entries, oldest first.
    /// </summary>
    private void AppendPrevResult()
    {
        if (clr == false)
        {
            if (pr.Count > 14)
                pr.RemoveFirst();
            pr.AddLast(results.previewsResult);
            previousResultsLabel.text = "";
            int i = 0;
            foreach (string s in pr)
            {
                if (i < 15)
                {
                    previousResultsLabel.text += s;
                }
                i++;
            }
            clr = true;
        }
    }

    /// <summary>
    /// Starts a spin. In the rebet state it first charges the layout again, or refuses and clears
    /// when the balance is short. It then does nothing while the wheel turns, when no chip is
    /// selected, when the table is empty, or when balance plus stake is below minBetAmount.
    /// Otherwise it closes any window, marks the wheel as rotating, sends the bets, hides the
    /// betting buttons and locks history and rules until the wheel stops.
    /// </summary>
    public void sendBetsInfo()
    {


        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }



        if (bIsRebetNSpinOn == true)
        {
            // The unpaid rebet layout is charged here before spinning; when the balance is short,
            // checkNclearReBet clears it instead.
            if ((dBalance - totalBet) >= 0)
            {
                dBalance = (dBalance - totalBet);
                balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) ?? "";
            }
            else
            {
                checkNclearReBet();
                ShowTweenLabel("Not Enough Balance To Rebet");
                return;
            }
        }

        if (bIsWheelRotating || betAmt == 0 || allBetsInfo.Count == 0 || (dBalance + totalBet) < minBetAmount)
        {
            return;
        }

        results.ClearBet();
        winLabel.text = "";

        if (isWindowopend == true)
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

        // Each auto-play spin uses up one of noofautospins and marks auto-play active, which also
        // makes the handler ignore refreshChips offers.
        if (m_Toggle.isOn)
        {
            noofautospins--;
            autospinvalue.text = noofautospins.ToString() ?? "";
            setIsAutoPlay(true);
        }
    }

    /// <summary>
    /// Steps the auto-spin count down through 10, 25, 50, 100 and 200. For example, 51 to 100
    /// become 50, anything up to 25 becomes 10, and a value above 200 also falls to 10. It does
    /// nothing while auto-play is on.
    /// </summary>
    public void autoSpinMinus()
    {
        if (m_Toggle.isOn)
            return;
        if (noofautospins <= 25)
        {
            noofautospins = 10;

        }
        else if (noofautospins > 25 && noofautospins <= 50)
        {
            noofautospins = 25;
        }
        else if (noofautospins > 50 && noofautospins <= 100)
        {
            noofautospins = 50;
        }
        else if (noofautospins > 100 && noofautospins <= 200)
        {
            noofautospins = 100;
        }
        else
        {
            noofautospins = 10;
        }
        autospinvalue.text = noofautospins.ToString() ?? "";


    }
    /// <summary>
    /// Steps the count up through the same ladder, so 30 becomes 50; 200 or more wraps round to 10.
    /// </summary>
    public void autoSpinPlus()
    {
        if (m_Toggle.isOn)
            return;

        if (noofautospins < 10)
        {
            noofautospins = 10;

        }
        else if (noofautospins >= 10 && noofautospins < 25)
        {
            noofautospins = 25;
        }
        else if (noofautospins >= 25 && noofautospins < 50)
        {
            noofautospins = 50;
        }
        else if (noofautospins >= 50 && noofautospins < 100)
        {
            noofautospins = 100;
        }
        else if (noofautospins >= 100 && noofautospins < 200)
        {
            noofautospins = 200;
        }
        else
        {
            noofautospins = 10;
        }
        autospinvalue.text = noofautospins.ToString() ?? "";
    }




    /// <summary>
    /// Registered in Start for the auto-play toggle; the body is empty, so the toggle's state is
    /// read only where it is needed.
    /// </summary>
    void ToggleValueChanged(Toggle change)
    {
    }
    /// <summary>
    /// Resets the ball to its recorded start position and rotation, starts the looping spin sound,
    /// and launches the ball and the base wheel. It then records the stake in prevBetTotal and sets
    /// bIsnewBet false, marking the table's chips as spent on this spin.
    /// </summary>
    public override void StartWheelRotation()
    {
        GetComponent<CRCloseCam>().m_bGetBallPos = false;
        CRBaseRotation.m_bkeepRotating = false;
        GetComponent<AudioSource>().clip = SpinSounds;
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = true;
        ballPosition.position = baseBallPosition;
        ballPosition.rotation = Quaternion.identity;
        ballManager.OnBallAddVelocity();
        baseWheel.StartRotating();
        prevBetTotal = totalBet;
        bIsnewBet = false;
    }

    #endregion

    #region BettingOptions
    /// <summary>
    /// Selects the 2 chip as betAmt. lastBetChip is a 1-based index into betChips, 0 when none is
    /// chosen. The previous chip is shrunk back to scale 1 and made clickable; the new one is
    /// enlarged to 1.3 and made unclickable so it reads as selected. The other AddChip methods
    /// repeat this with their own amount and index.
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
    /// Index 8 and 3000 match the largest value FindChips uses.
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
    /// <summary>
    /// Empties the table: removes every SFS entry from the end, destroys all chip objects, and
    /// resets totals, labels, flags, buttons and per-number shares. The stake goes back to dBalance
    /// only when bIsnewBet is true, because after a spin the chips on the table were already spent
    /// and not yet recharged.
    /// </summary>
    protected override void ClearAllBetOnTable()
    {
       

        int count = allBets.Size();

        int i = allBets.Size() - 1;
        while (allBets.Size() != 0)
        {
            allBets.RemoveElementAt(i);
            i = allBets.Size() - 1;
        }
        foreach (betInfo Set in allBetsInfo)
        {
            foreach (Transform trns in Set.chipsPlaced)
            {
                Destroy(trns.gameObject);
            }
        }
        allBetsInfo.Clear();
        if (bIsnewBet == true)
        {
            dBalance = dBalance + totalBet;
            balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) ?? "";
        }
        // prevBetTotal keeps the cleared total, which checkNclearReBet later compares with the
        // balance.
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
    #endregion

    /// <summary>
    /// Settles a round when the wheel stops. A hand id already in handslist, other than -----, is
    /// treated as a network problem and sends the player to login. Otherwise the id is recorded and
    /// the round is settled: the win is rounded and shown (green when above zero), a history row is
    /// added, and the balance is taken from the result or from a mid-spin refresh. Recent results
    /// are then appended and the table enters the rebet state. Finally it schedules the next
    /// auto-play spin or resets the spin count.
    /// </summary>
    public override void CheckIfWheelHasStop()
    {

        if(m_sHandID.Trim() != "-----" && handslist.Contains(m_sHandID.Trim()))
        {
            ShowTweenLabel("Network Disconnected");
            checkNetWork1();
        }
        else
        {
            // handslist grows by one id per round, and each new id is checked against it.
            handslist.AddFirst(m_sHandID.Trim());
        
        numWheelStopMoving++;
        // With wheelCount at 0, this condition holds on every call.
        int wheelCount = 0;
        if (numWheelStopMoving >= wheelCount)
        {
            if (this.bIsSpAmRoulette == true)
            {
                GetComponent<CRCloseCam>().SetCamPosition();
            }
            numWheelStopMoving = 0;
            var doubleResult = double.Parse(winAmt);

            // Rounds to two places and keeps the result as a string for the history and the label;
            // 15 stays 15 and 7.5 stays 7.5.
            winAmt = Math.Round(doubleResult, 2) + "";

            m_sWon = winAmt;
            if (doubleResult > 0)
            {
                winLabel.text = "<color=#11F02EFF> You Won  : " + winAmt + "</color>";
            }
            else
            {
                winLabel.text = " You Won  : " + winAmt;
            }

            //History
            HistoryContent();

            // A refresh that arrived mid-spin supplies the balance instead, and its pending state
            // is cleared.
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



            balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) ?? "";

            AppendPrevResult();



            bIsWheelRotating = false;
            isWheelRotating = false;
            rebetButton.SetActive(true);
            // From here Rebet, DoubleBet, RemoveBet or a new chip must charge the same layout
            // again before it can spin.
            bIsRebetNSpinOn = true;


            ButtonHistory.interactable = true;
            ButtonRules.interactable = true;
            hid.text = m_sHandID ?? "";
            m_sHandID = "";
            winAmt = "";
        }

        if (m_Toggle.isOn)
        {
            // autowaittime blocks taps until startautoplay fires three seconds later.
            autowaittime = true;
            StartCoroutine(startautoplay());
        }
        else
        {
            if (noofautospins == 0)
            {
                noofautospins = 10;

                autospinvalue.text = noofautospins.ToString() ?? "";
            }
        }
        }
        // The close-up camera is switched off half a second after every stop.
        StartCoroutine("stopCloseCam");
    }


    IEnumerator startautoplay()
    {
        yield return new WaitForSeconds(3);
        sendAutoPlayBets();
    }

    /// <summary>
    /// Disables the close-up camera after half a second.
    /// </summary>
    IEnumerator stopCloseCam()
    {
        yield return new WaitForSeconds(0.5f);

        GetComponent<CRCloseCam>().camPosition.GetComponent<Camera>().enabled = false;
        stopCloseCamCR();
    }
    void stopCloseCamCR()
    {
        StopCoroutine("stopCloseCam");
    }



    /// <summary>
    /// All table messages go through the alert box and disappear after two seconds.
    /// </summary>
    public void ShowTweenLabel(string label)
    {

        showAlertBox(label, 1);
    }

    /// <summary>
    /// Removes the first entry with this type and position and destroys its chips, deleting the
    /// same index from allBets and allBetsInfo to keep them aligned. On a paid layout the amount is
    /// refunded to dBalance. On an unpaid rebet layout the rest is charged now and the rebet state
    /// ends: with 300 unpaid and a 100 bet removed, totalBet becomes 200 and dBalance drops by 200.
    /// Removing a bet clears the table limit flag, and an empty table hides the betting buttons.
    /// </summary>
    public void RemoveBet(int _betType, string _betPos)
    {
        if (autowaittime)
        {
            return;
        }
        SFSObject prevBet = new SFSObject();
        int index = 0;

        bool stat = false;
        for (int i = 0; i < allBets.Size(); i++)
        {
            prevBet = (SFSObject)allBets.GetSFSObject(i);
            if (prevBet.GetInt(betType) == _betType && prevBet.GetUtfString(betPosition) == _betPos)
            {
                if (bIsRebetNSpinOn == false)
                {
                    Double tempBetAmtAt = prevBet.GetDouble(betAmount);
                    clearBetamountsArray(getnos(_betType, int.Parse(_betPos)), tempBetAmtAt);
                    totalBet = totalBet - tempBetAmtAt;
                    totalBetLabel.text = totalBet.ToString() ?? "";
                    dBalance = dBalance + tempBetAmtAt;
                    balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) ?? "";
                }
                else
                {
                    Double tempBetAmtAt = prevBet.GetDouble(betAmount);

                    clearBetamountsArray(getnos(_betType, int.Parse(_betPos)), tempBetAmtAt);
                    totalBet = totalBet - tempBetAmtAt;

                    if (bIsnewBet == false)
                    {
                        prevBetTotal = 0;
                        dBalance -= totalBet;
                        bIsnewBet = true;
                        bIsRebetNSpinOn = false;

                    }
                    totalBetLabel.text = totalBet.ToString() ?? "";
                    prevBetTotal = totalBet;
                }
                balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) ?? "";
                foreach (var item in allBetsInfo[i].chipsPlaced)
                {
                    Destroy(item.gameObject);
                }
                index = i;
                stat = true;

                break;
            }
        }
        if (stat)
        {
            allBets.RemoveElementAt(index);
            allBetsInfo.RemoveAt(index);
            if (bIsTableMaxBetLimit == true)
            {
                bIsTableMaxBetLimit = false;
            }
        }
        try
        {
            if ((allBets.Size() <= 0) || allBets == null)
            {
                spinButton.SetActive(false);
                clearButton.SetActive(false);
                doubleButton.SetActive(false);
            }
        }
        catch (Exception)
        {


        }
    }

    /// <summary>
    /// Refused while the wheel turns or a refresh awaits acceptance; otherwise zeroes the
    /// per-number shares and clears the table.
    /// </summary>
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

        if (bIsWheelRotating == false)
        {
            initmaxbets();
            ClearAllBetOnTable();
        }

    }

    /// <summary>
    /// WaitForSeconds(0) still yields, so the table is cleared on a later frame rather than inside
    /// the caller.
    /// </summary>
    private void AnimateChipClear()
    {

        StartCoroutine("WaitAndClear");
    }
    private void RestorePreviousResults()
    {
        previousResultsLabel.text = "";
    }

    IEnumerator WaitAndClear()
    {
        yield return new WaitForSeconds(0f);
        ClearAllBetOnTable();
    }

    /// <summary>
    /// Runs three seconds after a stop in auto-play. With the toggle on and spins left, it reopens
    /// taps and calls Rebet with isrebetforauto set, which charges the layout and spins it.
    /// Otherwise auto-play ends: a used-up count goes back to 10 and the toggle is switched off.
    /// </summary>
    void sendAutoPlayBets()
    {
        if (m_Toggle.isOn && noofautospins > 0)
        {
            autowaittime = false;
            isrebetforauto = true;
            Rebet();
        }
        else
        {
            if (noofautospins == 0)
            {
                noofautospins = 10;
                autospinvalue.text = noofautospins.ToString() ?? "";
                m_Toggle.isOn = false;
            }
            autowaittime = false;
            setIsAutoPlay(false);
            isrebetforauto = false;
        }
    }


    /// <summary>
    /// Charges the last layout again and returns the table to betting: totalBet is taken from
    /// dBalance, bIsnewBet is set, and the betting buttons replace the rebet button. When the
    /// balance is short it clears the table and stops auto-play. For auto-play it goes straight on
    /// to sendBetsInfo.
    /// </summary>
    public void Rebet()
    {
        if (autowaittime)
        {
            return;
        }

        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }

        if (bIsWheelRotating == false)
        {
            if ((dBalance - totalBet) >= 0)
            {
                dBalance = (dBalance - totalBet);
                balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) ?? "";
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
                if (m_Toggle.isOn)
                {
                    m_Toggle.isOn = false;
                }

                return;

            }
            hid.text = "";
            if (isrebetforauto)
            {
                sendBetsInfo();
                isrebetforauto = false;
            }
        }

    }


    /// <summary>
    /// True if doubling any entry would pass the limit stored with it, for example 600 against a
    /// limit of 1000 gives 1200; the search stops at the first such entry.
    /// </summary>
    public bool isAnyBetReachedMaxBet()
    {
        bool flag = false;
        SFSObject prevBet = new SFSObject();
        for (int i = 0; i < allBets.Size() && flag == false; i++)
        {
            prevBet = (SFSObject)allBets.GetSFSObject(i);
            Double _betAmount = prevBet.GetDouble(CRGameManager.betAmount);
            Double _maxBet = 0 + prevBet.GetInt(CRGameManager.maxbetlimit);


            if (_betAmount + _betAmount > _maxBet)
            {
                flag = true;
            }
        }
        return flag;
    }

    /// <summary>
    /// Returns true only while doubling every number's share keeps each one within STRAIGHTMAX. It
    /// returns false as soon as one would exceed it, as a share of 6000 does, doubling to 12000.
    /// </summary>
    private bool isStriaghtPlayReached()
    {
        bool flag = true;
        for (int i = 0; i < doublearrbets.Length & flag == true; i++)
        {
            if (doublearrbets[i] + doublearrbets[i] > STRAIGHTMAX)
            {
                flag = false;
            }
        }
        return flag;
    }

    /// <summary>
    /// Doubles every entry on the table. It refuses when taps are blocked, the wheel turns, a
    /// refresh waits, a number would pass STRAIGHTMAX, the doubled table would reach its limit, any
    /// entry would pass its own limit, or the balance cannot cover the extra stake. Unpaid rebet
    /// chips are charged first. Each entry then grows by its own amount, capped at its limit, and
    /// is redrawn as a new stack at its first chip's position.
    /// </summary>
    public void DoubleBet()
    {
        if (autowaittime)
        {
            return;
        }
        if (isWheelRotating == true)
        {
            ShowTweenLabel("Please wait");
            return;
        }

        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }

        if(isStriaghtPlayReached()==false)
        {
            ShowTweenLabel("Max Straight Bet Reached ");
            return;
        }

        if (totalBet + totalBet >= maxTotalBetLimit)
        {
            ShowTweenLabel("Spot play Reached MaxBet ");
            return;
        }

        if (isAnyBetReachedMaxBet() == true)
        {
            ShowTweenLabel("SomeBets Will Reach MaxBet Limit, While Doing Double");
            return;
        }

        // In the rebet state the balance must cover both recharging the layout and the doubled
        // amount, hence twice totalBet.
        if (totalBet > dBalance || (bIsnewBet == false && totalBet + totalBet > dBalance))
        {
            ShowTweenLabel("Insufficient Balance!");
            return;
        }


        if (!bIsWheelRotating && (dBalance - totalBet) >= 0)
        {

            // Only an unpaid rebet layout is charged here; a paid one was charged as its chips
            // were placed.
            if ((dBalance - totalBet) >= 0 && bIsnewBet == false)
            {
                dBalance = (dBalance - totalBet);
            }
            bIsnewBet = true;
            results.ClearBet();
            bIsRebetNSpinOn = false;
            SFSObject debBet = new SFSObject();
            for (int i = 0; i < allBets.Size(); i++)
            {
                Double _Amt = ((SFSObject)allBets.GetSFSObject(i)).GetDouble(betAmount);

                if (totalBet >= maxTotalBetLimit)
                {
                    return;
                }
                if (_Amt == allBetsInfo[i].maxBet)
                {
                    ShowTweenLabel("Max Bet Limit Reached!");
                }
                else
                {
                    Double holdAmount = _Amt;
                    // isAnyBetReachedMaxBet has already refused any entry whose double exceeds its
                    // limit, so this branch sees only an exact double; 250 with a limit of 500
                    // becomes 500.
                    if (_Amt + _Amt >= allBetsInfo[i].maxBet)
                    {
                        holdAmount = allBetsInfo[i].maxBet - _Amt;
                        totalBet += holdAmount;
                        _Amt = allBetsInfo[i].maxBet;
                        dBalance -= holdAmount;
                        if (dBalance < 0)
                            return;
                        balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) ?? "";
                    }
                    else
                    {
                        totalBet += _Amt;
                        dBalance -= _Amt;
                        if (dBalance < 0)
                            return;
                        balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) ?? "";
                        _Amt += _Amt;
                    }
                    if (totalBet > maxTotalBetLimit)
                    {
                        _Amt = maxTotalBetLimit - (totalBet - _Amt);
                        totalBet = maxTotalBetLimit;
                        bIsTableMaxBetLimit = true;
                    }

                    totalBetLabel.text = totalBet.ToString() ?? "";
                    List<Transform> tempSet = allBetsInfo[i].chipsPlaced;


                    // The first chip's position becomes the base of the new stack before the old
                    // chips are destroyed.
                    chipPos = tempSet[0].position;
                    removePlacedChips(allBetsInfo, i);


                    try
                    {
                        List<double> tempChipAmt = FindChips(_Amt);
                        List<Transform> tempSet1;
                        tempSet1 = new List<Transform>();
                        foreach (double Val in tempChipAmt)
                        {
                            tempSet1.Add(InstantiateChip(Val, pfChipPlaced));
                        }
                        allBetsInfo[i] = new betInfo(tempSet1, null, allBetsInfo[i].maxBet);
                    }
                    catch (Exception e)
                    {
                        Debug.Log("exception in double bet");
                    }
                    allBets.GetSFSObject(i).PutDouble(betAmount, _Amt);
                }
            }

            // The per-number shares are doubled to match.
            doubleStriaghtBets();
        }
    }

    private void doubleStriaghtBets()
    {
        for(int i=0;i<doublearrbets.Length;i++)
        {
            doublearrbets[i] = doublearrbets[i] * 2;
        }
    }

    /// <summary>
    /// Button handler that accepts the pending refresh chips.
    /// </summary>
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
    /// Stops the blinking, adds refreshAmt to the balance and splits it again into whole and
    /// fractional parts: 100 plus 0.5 with a refresh of 20.25 becomes 120.75, stored as 120 and
    /// 0.75.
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
        balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) ?? "";
        isRefreshTaken = false;
    }


    /// <summary>
    /// timer starts above zero and is never decreased, so the loop alternates the two sprites every
    /// 0.4 seconds until stopBlinkRefresh stops the coroutine by name.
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
        }
    }
    /// <summary>
    /// Leaves the room, asks the server for chips through a getchips extension request, and
    /// unsubscribes from responses.
    /// </summary>
    public void LevelSelect()
    {
        isleavetableClick = true;
        sfxServer.Send(new LeaveRoomRequest());
        sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
        reset();
    }

    /// <summary>
    /// Shows the network alert, lets NetworkManager close its side, then quits.
    /// </summary>
    public void quitApplicationHere()
    {
        showAlertBox("Please Wait Network is not Responding", 2);
        networkManager.OnApplicationQuit();
        Application.Quit();
    }

    void sendLeaveTableCommand()
    {
    }

    /// <summary>
    /// Loads the MainMenu scene and removes this component.
    /// </summary>
    void loadLobby()
    {
        Application.LoadLevel("MainMenu");
        Destroy(this);
    }

    void reset()
    {
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, new EventListenerDelegate(OnGameMoveResponse));
    }
    #region Randoms

    /// <summary>
    /// Takes back an even share of betamt from each covered number, the reverse of
    /// updateBetamounts. Any number whose rounded share is smaller than the rounded amount to
    /// remove is skipped.
    /// </summary>
    private void clearBetamountsArray(int[] clearson,double betamt)
    {
        double tempbetamt = betamt / clearson.Length;
        for (int i = 0; i < clearson.Length; i++)
        {
            if(System.Math.Round(doublearrbets[clearson[i]])>= System.Math.Round(tempbetamt))
            {
                doublearrbets[clearson[i]] = doublearrbets[clearson[i]] - tempbetamt;
            }
            
        }

    }

    private void updatePayoutsDetails()
    {
    }


    /// <summary>
    /// Lists the wheel numbers a bet covers, from its type (0 to 8, matching the constants below)
    /// and its position id; the result drives the per-number shares. Any type or position not
    /// matched falls out of the switch and returns null.
    /// </summary>
    public int[] getnos(int bettype,int betpos)
    {
        switch (bettype)
        {
            /*
             * 0-Table
             * 1-Straight
             * 2-Split
             * 3-Street
             * 4-Corner(Square)
             * 5-Five(Basket)
             * 6-Line(6 bet) 
             * 7-Dozen
             * 8-Column
             */

            case 0:
                // Type 0 holds the outside bets. Position 1 yields 1, 3, 5, 7, 9, 12, 14, 16, 18,
                // 19, 21, 23, 25, 27, 30, 32, 34, 36, and position 2 the other eighteen numbers
                // from 1 to 36; both switch between odd and even formulas at i = 5, 9 and 14.
                switch (betpos)
                {
                    case 1:
                        int i;
                        int[] OddBetson = new int[18];
                        for (i = 0; i < 18; i++)
                        {
                            if (i < 5 || (i > 8 && i < 14))
                            {
                                OddBetson[i] = 2 * i + 1;
                            }
                            else
                            {
                                OddBetson[i] = 2 * (i + 1);
                            }
                        }
                        return OddBetson;
                    case 2:
                        int j;
                        int[] EvenBetson = new int[18];
                        for (j = 0; j < 18; j++)
                        {
                            if (j < 5 || (j > 8 && j < 14))
                            {
                                EvenBetson[j] = 2 * (j + 1);
                            }
                            else
                            {
                                EvenBetson[j] = 2 * j + 1;

                            }

                        }
                        return EvenBetson;
                    // Position 3 yields the even numbers 2 to 36, and position 4 the odd numbers 1
                    // to 35.
                    case 3:
                        int k;
                        int[] OddBetson1 = new int[18];
                        for (k = 0; k < 18; k++)
                        {
                            OddBetson1[k] = 2 * (k + 1);
                        }
                        return OddBetson1;
                    case 4:
                        int l;
                        int[] EvenBetson1 = new int[18];
                        for (l = 0; l < 18; l++)
                        {
                            EvenBetson1[l] = 2 * l + 1;
                        }
                        return EvenBetson1;
                    case 5:
                        /*Numbers 1 to 18*/
                        int m;
                        int[] MinBetson = new int[18];
                        for (m = 0; m < 18; m++)
                        {
                            MinBetson[m] = m + 1;
                        }
                        return MinBetson;
                    case 6:
                        /*Numbers 19 to 36*/
                        int n;
                        int[] MaxBetsOn = new int[18];
                        for (n = 0; n < 18; n++)
                        {
                            MaxBetsOn[n] = n + 19;
                        }
                        return MaxBetsOn;
                }
                break;

            case 1:
                /*Straight*/
                int[] StraightBetson = new int[1];
                StraightBetson[0] = betpos;
                return StraightBetson;
            case 2:
                /*Split*/
                int[] SplitBetson = new int[2];
                // Split ids 1 to 11, 12 to 22 and 23 to 33 pair numbers three apart: id 1 gives 1
                // and 4, id 12 gives 2 and 5, id 23 gives 3 and 6. Ids from 34 up pair consecutive
                // numbers: id 34 gives 1 and 2, and id 46 gives 2 and 3.
                if ((betpos - 1) / 11 == 0)
                {
                    SplitBetson[0] = 3 * betpos - 2;
                    SplitBetson[1] = 3 * betpos + 1;
                }
                else if ((betpos - 1) / 11 == 1)
                {
                    SplitBetson[0] = 3 * (betpos - 11) - 1;
                    SplitBetson[1] = 3 * (betpos - 11) + 2;
                }
                else if ((betpos - 1) / 11 == 2)
                {
                    SplitBetson[0] = 3 * (betpos - 22);
                    SplitBetson[1] = 3 * (betpos - 22) + 3;
                }
                else if ((betpos - 1) / 11 == 3 || (betpos - 1) / 11 == 4 || (betpos - 1) / 11 == 5)
                {
                    SplitBetson[0] = 3 * ((betpos - 34) % 12) + 1 + ((betpos - 34) / 12);
                    SplitBetson[1] = 3 * ((betpos - 34) % 12) + 2 + ((betpos - 34) / 12);
                }
                return SplitBetson;
            case 3:
                /*Street*/
                int[] StreetBetson = new int[3];
                // Street id b covers 3b-2 to 3b, so id 1 is 1, 2, 3 and id 12 is 34, 35, 36.
                StreetBetson[0] = 3 * betpos - 2;
                StreetBetson[1] = 3 * betpos - 1;
                StreetBetson[2] = 3 * betpos;
                return StreetBetson;
            case 4:
                /*Corner*/
                int[] CornerBetson = new int[4];
                // Corner ids below 12 start from 3b-2, so id 1 gives 1, 2, 4, 5. From 12 on the
                // base is (betpos + 1) % 12 one column over, so id 12 gives 2, 3, 5, 6.
                if (betpos < 12)
                {
                    CornerBetson[0] = 3 * betpos - 2;
                    CornerBetson[1] = 3 * betpos - 1;
                    CornerBetson[2] = 3 * betpos + 1;
                    CornerBetson[3] = 3 * betpos + 2;
                }
                else
                {
                    CornerBetson[0] = 3 * ((betpos + 1) % 12) - 1;
                    CornerBetson[1] = 3 * ((betpos + 1) % 12);
                    CornerBetson[2] = 3 * ((betpos + 1) % 12) + 2;
                    CornerBetson[3] = 3 * ((betpos + 1) % 12) + 3;
                }

                return CornerBetson;
            case 5:
                /*Five*/
                switch (betpos)
                {
                    // Positions around zero map to fixed sets, and index 37 appears only in
                    // position 1.
                    case 1:
                        return (new int[] { 0, 37 });
                    case 2:
                        return (new int[] { 0, 1 });
                    case 3:
                        return (new int[] { 0, 2 });
                    case 5:
                        return (new int[] { 3, 0 });
                    case 6:
                        return (new int[] { 0, 1, 2 });
                    case 8:
                        return (new int[] { 2, 0, 3 });
                    case 9:
                        return (new int[] { 0, 1, 2, 3 });
                }
                break;
            case 6:
                /*Six Line*/
                int[] LineBetson = new int[6];
                // Line id b covers six numbers from 3b-2, so id 1 is 1 to 6.
                LineBetson[0] = 3 * betpos - 2;
                LineBetson[1] = 3 * betpos - 1;
                LineBetson[2] = 3 * betpos;
                LineBetson[3] = 3 * betpos + 1;
                LineBetson[4] = 3 * betpos + 2;
                LineBetson[5] = 3 * betpos + 3;
                return LineBetson;
            case 7:
                /*Dozen*/
                switch (betpos)
                {
                    // Dozens 1, 2 and 3 cover 1 to 12, 13 to 24 and 25 to 36.
                    case 1:
                        {
                            int p;
                            int[] DozenBetson = new int[12];
                            for (p = 0; p < 12; p++)
                            {
                                DozenBetson[p] = p + 1;
                            }
                            return DozenBetson;
                        }
                    case 2:
                        {
                            int p;
                            int[] DozenBetson = new int[12];
                            for (p = 0; p < 12; p++)
                            {
                                DozenBetson[p] = 12 + (p + 1);
                            }
                            return DozenBetson;
                        }
                    case 3:
                        {
                            int p;
                            int[] DozenBetson = new int[12];
                            for (p = 0; p < 12; p++)
                            {
                                DozenBetson[p] = 24 + (p + 1);
                            }
                            return DozenBetson;
                        }
                }
                break;
            case 8:
                /*Column*/
                switch (betpos)
                {
                    // Column c covers 3p + c for p from 0 to 11, so column 1 is 1, 4 and so on up
                    // to 34.
                    case 1:
                        {
                            int p;
                            int[] ColsBetson = new int[12];
                            for (p = 0; p < 12; p++)
                            {
                                ColsBetson[p] = 3 * p + 1;
                            }
                            return ColsBetson;
                        }
                    case 2:
                        {
                            int p;
                            int[] ColsBetson = new int[12];
                            for (p = 0; p < 12; p++)
                            {
                                ColsBetson[p] = 3 * p + 2;
                            }
                            return ColsBetson;
                        }
                    case 3:
                        {
                            int p;
                            int[] ColsBetson = new int[12];
                            for (p = 0; p < 12; p++)
                            {
                                ColsBetson[p] = 3 * p + 3;
                            }
                            return ColsBetson;
                        }
                }
                break;
        }
        return null;
    }

    /// <summary>
    /// Exposes the selected chip amount, the table limit flag and the rotating flag through the
    /// base class's overridable members.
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
    #endregion

    /// <summary>
    /// Static, so it outlives scene reloads and holds the hash of the instance that ran Start most
    /// recently; it is -1 until then.
    /// </summary>
    private static int HashId = -1;

    GameObject[] m_gDisableClick;
    GameObject[] m_gBetRegion;
    GameObject m_gHistory;

    GameObject AlertBox;
    public GameObject m_gRulesWindow;
    GameObject AlertLabel;

    public Text m_lBallPosLabel, m_lPlayLabel, m_lWonLabel, m_lNoLabel, m_lHandIDLabel, alert;
    public string m_sBallPos, m_sWon, m_sHandID;
    /// <summary>
    /// flag marks that the history already has a row, and count numbers the rows.
    /// </summary>
    int flag = 0, count = 0;
    
    #region BetAreaType
    /// <summary>
    /// Bet Area types
    /// </summary>
    private const int OTHERBETS = 0;
    /// <summary>
    /// These values are the bet types getnos switches on, with 0 for the outside bets.
    /// </summary>
    private const int STRAIGHT = 1;
    private const int SPLIT = 2;
    private const int STREET = 3;
    private const int CORNER = 4;
    private const int FIVE = 5;
    private const int LINE = 6;
    private const int DOZEN = 7;
    private const int COLUMN = 8;
    #endregion

    /// <summary>
    /// False from resultAction until AppendPrevResult has added the round's result.
    /// </summary>
    bool clr = false;

    public GameObject m_gBalanceBet;
    public Transform ChipbetPos;
    Transform placement;

    public Button ButtonHistory;
    public Button ButtonRules;
    public bool isWheelRotating = false;

    public GameObject m_CUICamera;

    /// <summary>
    /// Whether the spin button was visible when a window opened.
    /// </summary>
    bool spinflag = false;
    /// <summary>
    /// Recent result strings, at most 15; handslist holds every hand id settled so far, newest
    /// first.
    /// </summary>
    System.Collections.Generic.LinkedList<string> pr = new System.Collections.Generic.LinkedList<string>();
    System.Collections.Generic.LinkedList<string> handslist = new System.Collections.Generic.LinkedList<string>();

    public Text hid;
    public Transform ChipObj;
    public Transform pfChipPlaced;
    public GameObject otherScript;

    private BingoAtlas bingoAtlas;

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

    private bool isleavetable = false, isinvalidres = false, isleavetableClick = false, isrefreshcame = false;

    /// <summary>
    /// Spins left for auto-play; 10 by default and again after a run ends.
    /// </summary>
    int noofautospins = 10;
    /// <summary>
    /// Base position for the next chip InstantiateChip creates; each chip moves it upward.
    /// </summary>
    Vector3 chipPos = Vector3.zero;
    private Toggle m_Toggle;
    public Text autospinvalue;


    public bool isautoplay = false;
    /// <summary>
    /// True between a stop and the next auto-play spin; chip taps, removal, rebet and double are
    /// ignored meanwhile.
    /// </summary>
    public bool autowaittime = false;
    /// <summary>
    /// Tells Rebet to spin immediately after recharging.
    /// </summary>
    bool isrebetforauto = false;

    bool toolStatus = false;

    [SerializeField]
    private GameObject tooltip;

    public Canvas parentCanvas;
    /// <summary>
    /// Set by OnGameMoveResponse together with wheelResult and winamount, and consumed by Update.
    /// </summary>
    private bool resultArrivedFlag = false;
    private string wheelResult, handid, winamount;
    /// <summary>
    /// Last aspect ratio seen by Update; it starts at 0, so the first frame always positions the
    /// wheel.
    /// </summary>
    float aspect;
    int countaspect = 0;
}
