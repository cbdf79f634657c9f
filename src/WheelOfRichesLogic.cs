/*
 * Runs the betting table and spin cycle of a wheel game on top of a base game manager and a
 * SmartFoxServer connection. Chip clicks go through AddSFSBetObject and CheckForOverrideBet, which
 * keep the SFSArray of bets (allBets) and the list of placed chip objects (allBetsInfo) in step,
 * index for index, while charging a locally held balance. SendBetInfo sends the bets as an "MD"
 * extension request, and the "MR" response sets the stop number, win amount and new balance and
 * starts the wheel. CheckIfWheelHasStop then settles the spin or hands over to the free-spins or
 * bonus objects. After a settled spin the bets stay on the table and most actions are refused
 * until Rebet is pressed, and server refresh-chip messages are held until the player accepts them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Core;
using System.Collections;
using Sfs2X.Entities.Data;
using System.Collections.Generic;
using Sfs2X.Requests;

public class WheelOfRichesLogic : WheelOfRichesGameManager
{
    /// <summary>
    /// Stop number string from the latest MR or MRFS response; HistoryContent overwrites it with a
    /// display text for the history column.
    /// </summary>
    public string WoR_Result { get; set; }
    /// <summary>
    /// Win amount text of the last settled spin; ShowTweenLabel parses it as a double, so it has to
    /// be numeric by the time the win label is shown.
    /// </summary>
    public string m_sWon { get; set; }
    /// <summary>
    /// False while a free-spin or bonus round is pending; it blocks the C and D shortcuts and
    /// SendBetInfo, and decides whether SetWinAmount puts the table into the rebet state.
    /// </summary>
    public bool IsReady { get; set; }
    public WheelOfRichesSpin baseWheel;
    public Button spinButton;
    public Button clearButton;
    public Button rebetButton;
    public Button doubleButton;
    public Button redoButton;
    public Button undoButton;

    public Transform alertBox;
    public Transform winScreen;
    public Text lastWin;
    public Text winLabel;
    public Text previousResultsLabel;
    public Text balanceLabel;
    public Text playerIDLabel;
    public Text HandIdLabel;
    public Text LblMessage;
    public AudioClip clickSound;

    public Button RefreshButton;
    public GameObject m_tCloseCam;
    public GameObject m_gChipOutLine;
    public GameObject RulesWindow;
    public GameObject HistoryWindow;
    public Text LblWinningHand;
    public Text m_lPlayLabel;
    public Text m_lWonLabel;
    public Text m_lNoLabel;
    public Text LbHandId;
    public Button Historybutton;
    public Button Rulesbutton;
    public Image spriteTitle;
    public Image freeSpinsTitle;
    public Image background;
    public WheelOfRichesBonusLogic BonusLogic;
    public WheelOfRichesFreeSpinsLogic FreeSpinsLogic;
    public Image widgetFreeSpinsRemaining;
    public Text[] payoutLabels;
    public GameObject androidIcon;
    public Text appMessage;

    public string num = "0";
    /// <summary>
    /// Win amount string from the last MR or MRFS response, shown and parsed in SetWinAmount.
    /// </summary>
    private string winAmt = "0";

    /// <summary>
    /// Full balance last passed to SetBalanceAmout.
    /// </summary>
    private double double_dBalance;
    /// <summary>
    /// Whole-number part of the balance; this is the working value that bets are charged against
    /// and refunds are added to.
    /// </summary>
    private double dBalance;
    /// <summary>
    /// Fractional part of the balance, only added back for display; for 123.45, dBalance is 123 and
    /// this is 0.45, so labels show "123.45".
    /// </summary>
    private double fractdBalance;

    /// <summary>
    /// True while the chips on the table have already been charged to dBalance as a new bet.
    /// StartWheelRotation clears it, so after a spin the remaining chips count as not charged until
    /// Rebet, Double, a new chip or RemoveBet charges them again.
    /// </summary>
    private bool bIsnewBet = true;
    private WheelOfRichesResults results;
    /// <summary>
    /// Bet regions grouped by bet type, filled through OnBetRegionCreated.
    /// </summary>
    public Dictionary<WheelOfRichesBetRegion.BetType, List<WheelOfRichesBetRegion>> dictBetRegions;

    /// <summary>
    /// Server responses change the table only while the loaded scene has this name.
    /// </summary>
    private string loadLevelLabel = "WheelOfRiches";
    /// <summary>
    /// Balance from the latest spin response; it is applied in SetWinAmount, after the wheel stops,
    /// so the balance label does not change while the wheel turns.
    /// </summary>
    private double arrivedBalance;
    private bool individualMaxFlag = false;
    private bool totalMaxFlag = false;
    /// <summary>
    /// Set when a "refreshChips" message arrives; while set, spins, clearing, doubling and
    /// rebetting are refused with an alert until the refresh is accepted.
    /// </summary>
    private bool isRefreshChips = false;
    public bool IsRefreshChips
    {
        get { return isRefreshChips; }
    }

    public bool IsRebet
    {
        get { return bIsRebetNSpinOn; }
    }

    /// <summary>
    /// True once a spin has been settled and the table is waiting for Rebet. Rebet,
    /// ClearAllBetOnTable, DoubleBet, RemoveBet and a chip on a new bet clear it.
    /// </summary>
    private bool bIsRebetNSpinOn = false;

    /// <summary>
    /// Balance from a refresh message that arrived while the wheel was turning or a round was
    /// pending; SetWinAmount uses it in place of arrivedBalance.
    /// </summary>
    private double tempDBalance = 0;
    /// <summary>
    /// Sum of refresh amounts waiting to be accepted; stopBlinkRefresh adds it to dBalance.
    /// </summary>
    private double refreshAmt = 0;
    /// <summary>
    /// Whether a refresh is already blinking, so further refresh messages add to refreshAmt instead
    /// of starting the blink again.
    /// </summary>
    private bool isRefreshTaken = false;
    /// <summary>
    /// SendBetInfo refuses a spin whose table total is below this amount.
    /// </summary>
    double minBetAmount = 2;

    /// <summary>
    /// Objects tagged "Disable", collected once in Start; the buttons under them are switched off
    /// while the history or rules window is open.
    /// </summary>
    private GameObject[] m_gDisableClick;

    /// <summary>
    /// Previous results, newest first; AppendPrevResult shows only the first 15.
    /// </summary>
    LinkedList<string> prevResults = new LinkedList<string>();

    /// <summary>
    /// Set while the history or rules window is open; it blocks the C and D shortcuts.
    /// </summary>
    private bool isWindowOpened;
    /// <summary>
    /// Hand id from the latest MR response; "0" means no hand, so SetWinAmount neither shows it nor
    /// writes a history row.
    /// </summary>
    private string handId;
    /// <summary>
    /// Protected counter shared with derived or base code; nothing in this class reads or writes
    /// it.
    /// </summary>
    protected int numWheelStopMoving;
    private AudioSource audioSrc;
    /// <summary>
    /// Set when bets are sent and cleared when MR arrives; refresh messages are ignored and
    /// doubling is refused in between.
    /// </summary>
    private bool isWaitingForResponse;

    /// <summary>
    /// Creating the dictionary in Awake has it ready before any scene object's Start, so regions
    /// can register through OnBetRegionCreated from their own Start.
    /// </summary>
    void Awake()
    {
        dictBetRegions = new Dictionary<WheelOfRichesBetRegion.BetType, List<WheelOfRichesBetRegion>>();
    }

    /// <summary>
    /// flag becomes 1 after the first history row, so later rows get an extra line break before
    /// them; count numbers the history rows.
    /// </summary>
    int flag;
    int count;
    string R1, R2, R3;
    /// <summary>
    /// Sets up the scene: finds the network manager, subscribes to server responses, resets bet
    /// storage and hides every window and button that needs bets or a pending round.
    /// </summary>
    protected override void Start()
    {
        try
        {
            // Switches to full screen at the current resolution; a failure here is ignored so
            // setup continues.
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        catch (Exception)
        {
        }
        results = GetComponent<WheelOfRichesResults>();

        // FindGameObjectWithTag returns null when no object carries the tag, so Start throws here
        // without a NetworkManager in the scene.
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        audioSrc = GetComponent<AudioSource>();

        sfxServer = networkManager.SfxServer;
        // Registered here and removed in OnDestroy, so every extension response reaches
        // OnGameMoveResponse while this scene is loaded.
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);

        // Default table total limit; a "betdetails" message replaces it with the server's maxbet.
        maxTotalBetLimit = 1000000;
        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();
        // Collected once; objects tagged "Disable" later are not affected by SetClickButtons.
        m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");

        HistoryWindow.SetActive(false);
        RulesWindow.SetActive(false);
        BonusLogic.gameObject.SetActive(false);
        FreeSpinsLogic.gameObject.SetActive(false);
        freeSpinsTitle.gameObject.SetActive(false);
        widgetFreeSpinsRemaining.gameObject.SetActive(false);

        alertBox.gameObject.SetActive(false);
        RefreshButton.GetComponent<Image>().color = Color.green;
        RefreshButton.gameObject.SetActive(false);

        try
        {
            rebetButton.gameObject.SetActive(false);
            // Spin, clear and double stay unavailable until the first chip is placed.
            spinButton.interactable = false;
            EnableClearButton(false);
            EnableDoubleButton(false);
            undoButton.gameObject.SetActive(false);
            redoButton.gameObject.SetActive(false);

            audioSrc.clip = clickSound;
        }
        catch (Exception)
        {
        }
        playerIDLabel.text = networkManager.userID;
        HandIdLabel.text = "";
        StartCoroutine(GetBalance());

        previousResultsLabel.text = "";
        IsReady = true;
    }

    /// <summary>
    /// Adds the region to the list for its bet type, creating that list the first time a type is
    /// seen.
    /// </summary>
    public void OnBetRegionCreated(WheelOfRichesBetRegion region)
    {
        List<WheelOfRichesBetRegion> list;
        if (!dictBetRegions.TryGetValue(region.betType, out list))
        {
            list = new List<WheelOfRichesBetRegion>();
            dictBetRegions.Add(region.betType, list);
        }
        list.Add(region);
    }

    void OnDestroy()
    {
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    bool bfsWheel = false;
    /// <summary>
    /// Appends one row to five parallel text columns, each cell as a line break plus a value. An
    /// ordinary spin, or the spin that awards free spins, gets a row number, hand id and total bet;
    /// the won cell shows "-" while free spins remain. During free-spin spins (bfsWheel set,
    /// bFreeSpins clear) the row has no number or hand id, "-" as the bet and the free-spin win.
    /// Example: on the first call flag is 0, so count becomes 1 and the number column gets "\n1".
    /// </summary>
    public void HistoryContent()
    {
        // From the second row on, every column gets an extra line break first, keeping the rows
        // aligned with a gap between them.
        if (flag != 0)
        {
            LbHandId.text = LbHandId.text + "\n";
            LblWinningHand.text = LblWinningHand.text + "\n";
            m_lPlayLabel.text = m_lPlayLabel.text + "\n";
            m_lWonLabel.text = m_lWonLabel.text + "\n";
            m_lNoLabel.text = m_lNoLabel.text + "\n";
        }

        if (!bfsWheel || bFreeSpins)
        {
            count++;
            m_lNoLabel.text = m_lNoLabel.text + "\n" + count.ToString();
            LbHandId.text = LbHandId.text + "\n" + handId;
            m_lPlayLabel.text = m_lPlayLabel.text + "\n" + totalBet.ToString();
            if (!bFreeSpins)
                m_lWonLabel.text = m_lWonLabel.text + "\n" + m_sWon;
            else
            {
                if (freeSpinsRemaining > 0)
                    m_lWonLabel.text = m_lWonLabel.text + "\n-";

                else
                    m_lWonLabel.text = m_lWonLabel.text + "\n" + m_sWon;
            }

        }
        else
        {
            m_lNoLabel.text = m_lNoLabel.text + "\n";
            LbHandId.text = LbHandId.text + "\n";
            m_lWonLabel.text = m_lWonLabel.text + "\n" + m_sWon;
            m_lPlayLabel.text = m_lPlayLabel.text + "\n-";
        }

        {
            // A result containing "37" is shown as the free-spin count and one containing "38" as
            // the bonus multiplier; WoR_Result itself is overwritten with that text.
            if (WoR_Result.Contains("37"))
                WoR_Result = "Free Spins: " + freeSpinsRemaining.ToString();
            else if (WoR_Result.Contains("38"))
                WoR_Result = "Bonus: x" + bonusValue;

            LblWinningHand.text = LblWinningHand.text + "\n" + WoR_Result;
            flag = 1;
        }

    }

    /// <summary>
    /// Opens a fixed download address through Application.OpenURL.
    /// </summary>
    public void downloadApp()
    {
        Application.OpenURL("http://downloads.example/unity/sfs/download/casino.apk");
    }

    /// <summary>
    /// isDirty is set while the history or rules window is open, so a second open request is
    /// ignored; spinflag records whether Spin was available when the window opened.
    /// </summary>
    bool isDirty = false, spinflag = false;
    public void ShowHistory()
    {
        // Opening is refused while a window is already open or a chip refresh is waiting to be
        // accepted.
        if (isDirty) { return; }
        else if (isRefreshChips) { ShowAlert("Please Accept Refresh Amount"); return; }

        isDirty = true;

        if (spinButton.IsInteractable()) spinflag = true;
        else spinflag = false;

        DisplayHistory(true);
    }

    public void HideHistory()
    {
        DisplayHistory(false);
        isDirty = false;
    }

    /// <summary>
    /// In the rebet state only the rebet button is hidden or shown. Otherwise opening turns off
    /// Spin, Clear and Double, and closing turns them back on only if Spin was available when the
    /// window opened. Example: opened with no chips on the table, spinflag is false, so closing
    /// leaves Spin off.
    /// </summary>
    void DisplayHistory(bool bShow)
    {
        HistoryWindow.SetActive(bShow);
        if (bIsRebetNSpinOn) rebetButton.gameObject.SetActive(!bShow);
        else if (bShow || spinflag)
        {
            EnableClearButton(!bShow);
            EnableDoubleButton(!bShow);
            spinButton.interactable = !bShow;
        }
        EnableRulesButton(!bShow);
        SetClickButtons(!bShow);
        isWindowOpened = bShow;
    }


    public void ShowRules()
    {
        if (isDirty) { return; }
        else if (isRefreshChips) { ShowAlert("Please Accept Refresh Amount"); return; }

        isDirty = true;

        if (spinButton.IsInteractable()) spinflag = true;
        else spinflag = false;

        DisplayRules(true);
    }

    public void HideRules()
    {
        DisplayRules(false);
        isDirty = false;
    }

    /// <summary>
    /// Same handling as DisplayHistory, except that the history button is greyed instead of the
    /// rules button.
    /// </summary>
    void DisplayRules(bool bShow)
    {
        isWindowOpened = bShow;
        RulesWindow.SetActive(bShow);
        if (bIsRebetNSpinOn) rebetButton.gameObject.SetActive(!bShow);
        else if (bShow || spinflag)
        {
            EnableClearButton(!bShow);
            EnableDoubleButton(!bShow);
            spinButton.interactable = !bShow;
        }
        EnableHistoryButton(!bShow);
        SetClickButtons(!bShow);
    }

    /// <summary>
    /// Turns off the Button components under every "Disable" object, so they stop reacting to
    /// clicks.
    /// </summary>
    private void SetClickButtons(bool bEnable)
    {
        foreach (GameObject go in m_gDisableClick)
        {
            Button[] arrButtons = go.GetComponentsInChildren<Button>();
            foreach (Button tButton in arrButtons)
            {
                tButton.enabled = bEnable;
            }
        }
    }

    /// <summary>
    /// Copies the network manager's real-chip balance into the table once, then ends after one
    /// frame.
    /// </summary>
    IEnumerator GetBalance()
    {
        float timestart = Time.deltaTime;
        SetBalanceAmout(networkManager.DRealChips);
        yield return null;
    }

    /// <summary>
    /// Splits the balance into its whole and fractional parts. Example: 250.75 gives dBalance 250
    /// and fractdBalance 0.75, and the label shows "250.75". The cast truncates toward zero.
    /// </summary>
    private void SetBalanceAmout(double _balanceAmt)
    {
        double_dBalance = _balanceAmt;
        dBalance = (int)double_dBalance;
        fractdBalance = double_dBalance - dBalance;
        balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
    }

    /// <summary>
    /// Polls the connection every fixed step. A dropped connection sends the
    /// player back to login.
    /// </summary>
    void FixedUpdate()
    {
        checkNetwork();
    }

    /// <summary>
    /// C and D need no window open, IsReady set and their button shown; Enter goes straight to
    /// SendBetInfo, which runs its own checks; Delete or keypad period triggers Rebet only when the
    /// rebet button is shown.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C) && !isWindowOpened && IsReady && clearButton.gameObject.active) ClearAllBet();
        if (Input.GetKeyDown(KeyCode.D) && !isWindowOpened && IsReady && doubleButton.gameObject.active) DoubleBet();
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) SendBetInfo();
        if (Input.GetKeyDown(KeyCode.Delete) || Input.GetKeyDown(KeyCode.KeypadPeriod)) { if (rebetButton.gameObject.active) Rebet(); }
    }

    void checkNetwork()
    {
        // The alert is shown with temp false so it appears even when another message is up.
        if (!sfxServer.IsConnected)
        {
            ShowAlert("Please Wait Network is not Responding", false);
            networkManager.reLoadLoginScreen();
        }
    }

    /// <summary>
    /// Same alert and return to login as checkNetwork, without checking the connection; used when
    /// the MR wheel result cannot be read.
    /// </summary>
    void checkNetwork1()
    {
        ShowAlert("Please Wait Network is not Responding", false);
        networkManager.reLoadLoginScreen();
    }

    /// <summary>
    /// Waits three seconds, shows a relogin alert and loads scene index 0.
    /// </summary>
    private IEnumerator reLoadLoginScreen()
    {
        yield return new WaitForSeconds(3);
        ShowAlert("ReLogin Again");
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Runs every check and returns false if any fails. Each failure calls ShowAlert with temp set,
    /// so at most the first failing message appears. The maximum check looks only at the amount
    /// already on the position; whether the new chip would pass the limit is checked later in
    /// AddSFSBetObject and CheckForOverrideBet. Example: minBet 10, nothing on the position, a 5
    /// chip and a balance of 100 gives the minimum-amount alert.
    /// </summary>
    private bool checkValidness(int bettype,string betpos,int minBet, int maxBet, double betAmt)
    {
        bool cont = true;
        if(totalBet >= maxTotalBetLimit)
        {
            ShowAlert("Total Max Bet Limit Reached!");
            cont = false;
        }
        if(betAmt > dBalance)
        {
            ShowAlert("Insufficient Balance To Place Bet");
            cont = false;
        }
        if(getBetAmtOnPos(bettype,betpos) + betAmt < minBet)
        {
            if(dBalance < minBet)
                ShowAlert("Insufficient Balance To Place Bet");
            else
                ShowAlert("Minimum play amount is "+ minBet + " Board Bet position");
            cont = false;
        }
        if(getBetAmtOnPos(bettype,betpos) >= maxBet)
        {
            ShowAlert("Maximum play amount is "+ maxBet + " Board Bet position");
            cont = false;
        }
        return cont;
    }

    /// <summary>
    /// Sums every entry in allBets whose bet type and position both match; returns 0 when none do.
    /// </summary>
    double getBetAmtOnPos(int bettype,string betPos)
    {
        double positionAmt = 0;
        SFSObject BetInfo = new SFSObject();
        for(int i=0;i<allBets.Size();i++)
        {
            BetInfo = (SFSObject)allBets.GetSFSObject(i);
            if(betPos == BetInfo.GetUtfString(betPosition) && bettype == BetInfo.GetInt(WheelOfRichesGameManager.betType))
            {
                positionAmt = positionAmt +  BetInfo.GetDouble(betAmount);
            }
        }
        return positionAmt;
    }

    /// <summary>
    /// Any exception while reading the region gives 0.
    /// </summary>
    public double getTotalBetAmount(WheelOfRichesBetRegion wheelOfRichesBetRegion)
    {
        try
        {
            return getBetAmtOnPos((int)wheelOfRichesBetRegion.betType, wheelOfRichesBetRegion.BetPos);
        }
        catch
        {
            return 0;
        }
    }
    /// <summary>
    /// Places the selected chip on a region. Refused in the rebet state or when checkValidness
    /// fails. The first chip after a settled spin starts a new bet. The chip is cut to the position
    /// limit or the balance, merged into an existing entry for the same position or added as a new
    /// entry, and charged to dBalance.
    /// </summary>
    public void AddSFSBetObject(WheelOfRichesBetRegion betRegion)
    {
        if (bIsRebetNSpinOn)
        {
            ShowAlert("Please Click on Rebet button");
            return;
        }
        if (checkValidness(betRegion.BetTypeNumber,betRegion.BetPos,betRegion.minBetLimit,betRegion.maxBetLimit,betAmt))
        {
            // First chip after a settled spin: if the balance covers the previous total, the chips
            // still on the table are kept and charged again; otherwise checkNclearRebet clears
            // them without refund.
            if (!bIsnewBet)
            {

                if (checkNclearRebet())
                {
                    totalBet = prevBetTotal;
                    dBalance = dBalance - totalBet;
                }
                prevBetTotal = 0;
                bIsnewBet = true;
                bIsRebetNSpinOn = false;
            }
            double amt = betAmt;
            // A chip larger than the position limit is refused with an alert.
            if (amt > betRegion.maxBetLimit)
            {
                amt = betRegion.maxBetLimit;
                ShowAlert("Maximum play amount is " + betRegion.maxBetLimit + " Board Bet position");
                return;
            }

            // A chip larger than the remaining balance is cut to that balance when it still lifts
            // the position above its minimum. Example: balance 30, chip 50, nothing on the
            // position, minimum 10: 0 + 30 > 10, so 30 is placed.
            if (amt > dBalance)
            {
                if (getBetAmtOnPos(betRegion.BetTypeNumber,betRegion.BetPos) + dBalance > betRegion.minBetLimit)
                {
                    amt = dBalance;
                }
                else
                {
                    ShowAlert("Insufficient balance to play");
                    return;
                }
            }


            // CheckForOverrideBet returns true both when it merged the chip into an existing entry
            // and when it refused it, so a position never gets a second entry; false means a new
            // chip object and entry are created.
            if (!CheckForOverrideBet(betRegion.BetPos, betRegion.BetTypeNumber, amt, betRegion.maxBetLimit))
            {

                if (totalBet + amt > maxTotalBetLimit)
                {
                    ShowAlert("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
                    return;
                }
                else
                    totalBet = totalBet + amt;
                totalBetLabel.text = totalBet.ToString();
                dBalance = dBalance - amt;
                balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);


                // The chip object is parented to the region and placed at its position; the final
                // scale has z 0.
                Transform chipsPlayed = (Transform)Transform.Instantiate(chipPlacedPrefab);
                chipsPlayed.localScale = new Vector3(0.7f, 0.7f, 0.7f);

                chipsPlayed.SetParent(betRegion.transform);
                chipsPlayed.position = betRegion.transform.position;

                chipsPlayed.localScale = new Vector3(0.45f, 0.45f, 0f);

                Text txt = chipsPlayed.GetComponentInChildren<Text>();
                txt.color = Color.white;
                txt.text = amt.ToString();

                // allBetsInfo and allBets are appended together so index i in both refers to the
                // same bet; RemoveBet, DoubleBet and CheckForOverrideBet rely on this.
                allBetsInfo.Add(new betInfo(chipsPlayed,betRegion.maxBetLimit,amt.ToString(),(int)betRegion.betType, betRegion.BetPos));

                SFSObject soBetInfo = new SFSObject();
                soBetInfo.PutInt(betType, betRegion.BetTypeNumber);
                soBetInfo.PutUtfString(betPosition, betRegion.BetPos);
                soBetInfo.PutDouble(betAmount, amt);
                soBetInfo.PutInt(maxbetlimit, betRegion.maxBetLimit);

                allBets.AddSFSObject(soBetInfo);
                try
                {
                    audioSrc.clip = clickSound;
                    audioSrc.Play();
                }
                catch (Exception)
                {
                }
                // The first chip of a new bet makes Spin, Clear and Double available and swaps the
                // rebet button for Double.
                if (!spinButton.IsInteractable())
                {
                    spinButton.interactable = true;
                    if (rebetButton.gameObject.activeSelf)
                    {
                        rebetButton.gameObject.SetActive(false);
                        doubleButton.gameObject.SetActive(true);
                    }
                    EnableClearButton(true);
                    EnableDoubleButton(true);
                }
            }
        }
    }

    /// <summary>
    /// Looks for the first entry with the same position and bet type and merges the chip into it.
    /// It refuses the chip when that entry is already exactly at the position limit or the table
    /// limit flag is set. Returns false only when no entry matches, leaving the caller to add one.
    /// </summary>
    private bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet)
    {
        double diffBet = 0;
        individualMaxFlag = false;
        totalMaxFlag = false;
        double temptotalBet = totalBet;
        SFSObject SOBetInfo = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            SOBetInfo = (SFSObject)allBets.GetSFSObject(i);
            double prevAmt = SOBetInfo.GetDouble(betAmount);
            if (_betPos == SOBetInfo.GetUtfString(betPosition) && _betType == SOBetInfo.GetInt(betType))
            {
                if (prevAmt == _maxBet || bIsTableMaxBetLimit)
                {
                    ShowAlert("Max Bet Limit Reached!");
                    return true;
                }

                var tempAmt = amt;
                amt = tempAmt + prevAmt;

                // The checks below test the added chip against the table total, and the combined
                // amount against the table limit and the position limit. Any one of them refuses
                // the chip without changing any state.
                if (tempAmt + temptotalBet > maxTotalBetLimit)
                {
                    ShowAlert("Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }
                else if (amt > maxTotalBetLimit)
                {
                    ShowAlert("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }
                else if (amt > _maxBet)
                {
                    ShowAlert("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }
                // Example: table total 90, limit 100, a 5 chip on a position holding 10 with limit
                // 50: all checks pass, the table total becomes 95 and the entry 15.
                temptotalBet = temptotalBet + tempAmt;
                // If the table total would pass the limit, totalBet is pinned at the limit and
                // bIsTableMaxBetLimit is set, which makes every later chip on an existing position
                // be refused.
                if (temptotalBet > maxTotalBetLimit)
                {
                    if (!individualMaxFlag)
                    {
                        diffBet = _maxBet - totalBet;
                        amt = diffBet + prevAmt;
                    }
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                    totalMaxFlag = true;
                }
                else
                {
                    totalBet = temptotalBet;
                }

                // The balance is charged with the chip, or with diffBet when the table limit was
                // hit; then the labels, the chip text at index i and the SFS entry are all
                // rewritten with the combined amount.
                if (individualMaxFlag)
                {
                    dBalance = dBalance - tempAmt;
                }
                else if (totalMaxFlag)
                {
                    dBalance = dBalance - diffBet;
                    amt = amt;
                }
                else
                    dBalance = dBalance - tempAmt;
                balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
                totalBetLabel.text = totalBet.ToString();
                allBetsInfo[i].chipsPlaced.GetComponentInChildren<Text>().text = amt.ToString();
                allBets.GetSFSObject(i).PutDouble(betAmount, amt);
                try
                {
                    audioSrc.clip = clickSound;
                    audioSrc.Play();
                }
                catch (Exception)
                {
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Dispatches server extension responses on their "cmd" value. Most cases act only while the
    /// loaded scene is the wheel scene. Parse failures inside the try blocks are swallowed, so the
    /// rest of a response still applies.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        string cmd = (string)evt.Params["cmd"];
        ISFSObject param = (SFSObject)evt.Params["params"];
        switch (cmd)
        {
	        // Builds the payout list in a fixed order that UpdatePayoutWithLabels maps onto
	        // payoutLabels by index; one missing or non-numeric value skips the whole update.
	        case "PAYOUT":
	        {
		        if(Application.loadedLevelName == loadLevelLabel)
		        {
			        try
			        {
				        string strt = param.GetUtfString("straight");
				        string split = param.GetUtfString("split");
				        string onerow = param.GetUtfString("onerow");
				        string tworow = param.GetUtfString("tworow");
				        string corner = param.GetUtfString("corner");
				        string column = param.GetUtfString("column");
				        string evenodd = param.GetUtfString("evenodd");
				        string redblack = param.GetUtfString("redblack");
				        string dozen = param.GetUtfString("dozen");
				        List<double> payouts = new List<double>();
				        payouts.Add(double.Parse(strt));
				        payouts.Add(double.Parse(split));
				        payouts.Add(double.Parse(onerow));
				        payouts.Add(double.Parse(corner));
				        payouts.Add(double.Parse(tworow));
				        payouts.Add(double.Parse(dozen));
				        payouts.Add(double.Parse(column));
				        payouts.Add(double.Parse(evenodd));
				        payouts.Add(double.Parse(evenodd));
				        payouts.Add(double.Parse(redblack));
                
				        UpdatePayoutWithLabels(payouts);
			        }
			        catch (Exception)
			        {
			        }
		        }
		        break;
	        }
            // Spin result for sent bets: stops waiting and starts the wheel, then reads hand id,
            // stop number, win, balance and the free-spin and bonus flags.
            case "MR":
                {
                    if (Application.loadedLevelName == loadLevelLabel)
                    {
                        isWaitingForResponse = false;
                        StartWheelRotation();

                        try
                        {
                            string hanId = param.GetUtfString("handid");
                            // "0" marks a spin with no hand, which SetWinAmount and
                            // CheckIfWheelHasStop treat as not recorded in history.
                            if (hanId != "0") 
                            	handId = hanId;
                            else 
                            	handId = "0";
                        }
                        catch (Exception)
                        {
                        }

                        try
                        {
                            // If the wheel result cannot be read or parsed as an integer, the
                            // player is sent back to the login screen through checkNetwork1.
                            string r1 = param.GetUtfString("wheelresult");
                            string comment = param.GetUtfString("comment");
                            if (r1 != null)
                                DestFinalWheelPosition(r1);
                        }
                        catch (Exception)
                        {
                            checkNetwork1();
                        }

                        winAmt = param.GetUtfString("winamount");
                        try
                        {
                            // Kept in arrivedBalance until the wheel stops; if it cannot be
                            // parsed, dBalance is set to -1 and arrivedBalance keeps its previous
                            // value.
                            arrivedBalance = Double.Parse(param.GetUtfString("realchips"));
                        }
                        catch (Exception)
                        {
                            dBalance = -1;
                        }

                        try
                        {
                            // A free-spin or bonus award clears IsReady, so SetWinAmount does not
                            // put the table into the rebet state until that round ends.
                            bFreeSpins = param.GetBool("freespin");
                            if (bFreeSpins)
                            {
                                IsReady = false;
                                freeSpinsRemaining = param.GetInt("freespincount");
                            }
                        }
                        catch (Exception)
                        {
                        }

                        try
                        {
                            bBonus = param.GetBool("bonus");
                            if (bBonus)
                            {
                                IsReady = false;
                                bonusValue = param.GetUtfString("bonusvalue");
                            }
                        }
                        catch (Exception)
                        {
                        }

                        // Lets the next AppendPrevResult push this spin's result.
                        clr = false;
                    }
                }
                break;

            // Result of one free spin, handled only while free spins remain. It sets the stop
            // number, win and balance, and drops any pending refresh, since this balance replaces
            // it. It then updates the remaining count and passes the result to FreeSpinsLogic.
            case "MRFS":
                {
                    if (Application.loadedLevelName == loadLevelLabel)
                    {
                        string freeSpinResult;
                        string freeSpinWinAmt;
                        try
                        {
                            if (freeSpinsRemaining > 0)
                            {
                                freeSpinResult = param.GetUtfString("freespinresult");
                                freeSpinsResult = int.Parse(freeSpinResult);
                                DestFinalWheelPosition(freeSpinResult);

                                freeSpinWinAmt = param.GetUtfString("freespinwin");
                                freeSpinsWinAmt = double.Parse(freeSpinWinAmt);
                                winAmt = freeSpinWinAmt;
                                arrivedBalance = double.Parse(param.GetUtfString("realchips"));
                                if (isRefreshChips)
                                {
                                    tempDBalance = 0;
                                    isRefreshChips = false;
                                    refreshAmt = 0;
                                }

                                var remainingSpins = param.GetInt("remainingspins");
                                var fsprev = freeSpinsRemaining;
                                freeSpinsRemaining = remainingSpins;

                                if (widgetFreeSpinsRemaining.gameObject.activeSelf)
                                    widgetFreeSpinsRemaining.GetComponentInChildren<Text>().text = "Free Spins Remaining: " + freeSpinsRemaining.ToString();

                                FreeSpinsLogic.SetFreeSpinsResult(freeSpinsResult, freeSpinsWinAmt, freeSpinsRemaining);
                                clr = false;
                            }
                        }
                        catch (Exception)
                        {
                        }

                    }
                }
                break;

            // Refresh messages are ignored while bets are waiting for their spin response. While
            // the wheel turns or a round is pending, only the new balance is stored for
            // SetWinAmount. Otherwise the first refresh amount starts the blinking Refresh button
            // and later ones are added to it.
            case "refreshChips":
                {
                    if (Application.loadedLevelName == loadLevelLabel)
                    {
                        if (isWaitingForResponse)
                            break;

                        isRefreshChips = true;
                        if (bIsWheelRotating || !IsReady)
                            tempDBalance = param.GetDouble("realchips");
                        else
                        {
                            if (!isRefreshTaken)
                            {
                                try
                                {
                                    refreshAmt = param.GetDouble("refreshAmount");
                                    strtBlinkRefresh();
                                    isRefreshTaken = true;
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else
                            {
                                double tempDB = param.GetDouble("refreshAmount");
                                refreshAmt = refreshAmt + tempDB;
                            }
                        }
                    }
                }
                break;

            // Reads the keys and changes no state.
            case "comment":
                {
                    param.GetKeys();

                }
                break;

	        case "COLORS":
		        break;

	        // Only maxbet is applied, as the table total limit; the other values are read but not
	        // stored.
	        case "betdetails":
	        {
		        if (Application.loadedLevelName == loadLevelLabel)
		        {
			        try
			        {
				        param.GetUtfString("minbet");
				        string maxBet = param.GetUtfString("maxbet");
				        string maxStraightBet = param.GetUtfString("maxstraightbet");
				        string maxcornerBet = param.GetUtfString("maxcornerbet");
				        string minrowsBet = param.GetUtfString("minrowbet");
				        string maxrowsBet = param.GetUtfString("maxrowsbet");
				        string maxoddevenBet = param.GetUtfString("maxoddevenbet");
				        string maxdiamondBet = param.GetUtfString("maxdiamondsbet");
				        string maxhalfBet = param.GetUtfString("maxhalfsbet");
				        maxTotalBetLimit = double.Parse(maxBet);
			        }
			        catch (Exception)
			        {
			        }
		        }
	        }
		        break;
            
            default:
                break;
        }
    }

    /// <summary>
    /// Shows each payout times 10 with two decimals; example: 3.5 becomes "35.00". An index past
    /// the end of payoutLabels is logged and the loop continues.
    /// </summary>
    void UpdatePayoutWithLabels(List<double> payouts)
    {
	    for (int i = 0; i < payouts.Count; i++)
	    {
		    try
		    {
			    payoutLabels[i].text = (10 * payouts[i]).ToString("F2");
		    }
		    catch (Exception e)
		    {
			    Debug.Log("exception coming " + e.Message);
		    }
	    }
    }

    /// <summary>
    /// Sends the whole allBets array as "MDOS" in an "MD" request to the last joined room.
    /// </summary>
    public override void SendBetDetails()
    {
        SFSObject resObj = new SFSObject();
        resObj.PutSFSArray("MDOS", allBets);
        sfxServer.Send(new ExtensionRequest("MD", resObj, sfxServer.LastJoinedRoom));
    }

    /// <summary>
    /// Same request shape as SendBetDetails, but the array holds one object flagged freespin
    /// instead of bets.
    /// </summary>
    void sendFreeSpinsDetail()
    {
        SFSArray details = new SFSArray();
        SFSObject detail = new SFSObject();
        detail.PutBool("freespin", true);
        details.AddSFSObject(detail);
        SFSObject resObj = new SFSObject();
        resObj.PutSFSArray("MDOS", details);
        sfxServer.Send(new ExtensionRequest("MD", resObj, sfxServer.LastJoinedRoom));
    }

    /// <summary>
    /// Called when the free-spin award screen closes. With spins left it writes the award row to
    /// history while bFreeSpins is still set, shows the free-spin title and counter, and starts
    /// FreeSpinsRotation; with none it settles through SetWinAmount. bFreeSpins is cleared either
    /// way, so each later free spin settles through SetWinAmount in CheckIfWheelHasStop.
    /// </summary>
    public void OnFreeSpinsStop(int spinsCount)
    {
        FreeSpinsLogic.gameObject.SetActive(false);
        bfsWheel = true;
        if (spinsCount > 0)
        {
            HistoryContent();

            FreeSpinsLogic.ActivateFreeSpins(false, 0);
            freeSpinsTitle.gameObject.SetActive(true);
            widgetFreeSpinsRemaining.gameObject.SetActive(true);
            widgetFreeSpinsRemaining.GetComponentInChildren<Text>().text = "Free Spins Remaining: " + freeSpinsRemaining.ToString();
            StartCoroutine(FreeSpinsRotation());
        }
        else
        {
            SetWinAmount();
        }
        bFreeSpins = false;
    }

    /// <summary>
    /// Each time the wheel is idle, waits two seconds, records the previous result, requests a free
    /// spin and starts the wheel. The loop ends once an MRFS response reports no remaining spins.
    /// </summary>
    private IEnumerator FreeSpinsRotation()
    {
        while (freeSpinsRemaining > 0)
        {
            if (!bIsWheelRotating)
            {
                yield return new WaitForSeconds(2f);
                AppendPrevResult();
                results.ClearBet();
                lastWin.text = "";
                // Set before the request so the next frame does not send another;
                // CheckIfWheelHasStop clears it.
                bIsWheelRotating = true;
                sendFreeSpinsDetail();
                baseWheel.StartRotating();
            }
            yield return null;
        }
    }

    /// <summary>
    /// int.Parse throws on a non-numeric value; both callers catch it.
    /// </summary>
    public void DestFinalWheelPosition(string r1Pos)
    {
        baseWheel.NumberToStop = int.Parse(r1Pos);
        WoR_Result = r1Pos;
    }

    /// <summary>
    /// The clr guard pushes each spin's result once, although several actions call this. Only the
    /// 15 newest entries are displayed; older ones stay in the list.
    /// </summary>
    void AppendPrevResult()
    {
        if (!clr)
        {
            prevResults.AddFirst(results.resultsLabel.text);
            previousResultsLabel.text = "";
            int i = 0;
            foreach (string value in prevResults)
            {
                if (i < 15)
                {
                    previousResultsLabel.text += value;
                }
                i++;
            }
            clr = true;
        }
    }

    /// <summary>
    /// Starts a spin. It refuses while a refresh waits, outside IsReady, in the rebet state or
    /// below the minimum total, then sends the bets and locks the betting controls until the
    /// response and the wheel stop.
    /// </summary>
    public void SendBetInfo()
    {
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount");
            return;
        }
        else if (!IsReady) { return; }


        if (IsRebet)
        {
            ShowAlert("Please click on Rebet button");
            return;
        }
        if (totalBet < minBetAmount)
        {
            ShowAlert("Minimum bet amount is: " + minBetAmount);
            return;
        }

        if (bIsRebetNSpinOn)
        {

            if (dBalance - totalBet >= 0)
            {
                dBalance = dBalance - totalBet;
                balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
            }
            else
            {
                ShowAlert("Not Enough Balance!");
                return;
            }
        }

        // A spin starts only with the wheel idle, a chip selected, at least one chip on the table
        // and balance plus bets at least the minimum. Example: total 2 and balance 0 gives 2 >= 2,
        // so the spin is sent.
        if (!bIsWheelRotating && betAmt != 0 && allBetsInfo.Count != 0 && (dBalance + totalBet >= minBetAmount))
        {
            AppendPrevResult();
            results.ClearBet();
            lastWin.text = "";
            bIsWheelRotating = true;
            isWaitingForResponse = true;
            SendBetDetails();
            spinButton.interactable = false;
            EnableClearButton(false);
            EnableDoubleButton(false);
            EnableHistoryButton(false);
            EnableRulesButton(false);
        }
    }

    /// <summary>
    /// Records the spun total in prevBetTotal and marks the table as not charged, so Rebet or a new
    /// chip can charge the same bets again.
    /// </summary>
    public override void StartWheelRotation()
    {
        HideAlertBox();
        bIsWheelRotating = true;
        baseWheel.StartRotating();
        prevBetTotal = totalBet;
        bIsnewBet = false;
    }

    /// <summary>
    /// Stores the chip value and disables that chip's button to mark it selected, re-enabling the
    /// previous one; _chip is a 1-based index into betChips. Example: AddChip25 sets betAmt 25 and
    /// disables betChips[3].
    /// </summary>
    void AddChip(int _amt, int _chip)
    {
        betAmt = _amt;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
        }
        lastBetChip = _chip;
        betChips[lastBetChip - 1].interactable = false;
    }

    public void AddChip2() { AddChip(2, 1); }

    public void AddChip5() { AddChip(5, 2); }

    public void AddChip10() { AddChip(10, 3); }

    public void AddChip25() { AddChip(25, 4); }

    public void AddChip50() { AddChip(50, 5); }

    public void AddChip100() { AddChip(100, 6); }

    public void AddChip500() { AddChip(500, 7); }

    /// <summary>
    /// Removes every entry from the end, destroys the chip objects and resets totals and
    /// table-limit state. totalBet is refunded only when bIsnewBet is set, because after a spin the
    /// chips on the table were not charged again. prevBetTotal keeps the cleared total.
    /// </summary>
    protected override void ClearAllBetOnTable()
    {

        int size = allBets.Size();
        int index = allBets.Size() - 1;
        while (allBets.Size() != 0)
        {
            allBets.RemoveElementAt(index);
            index = allBets.Size() - 1;
        }
        foreach (betInfo bi in allBetsInfo)
        {
            Destroy(bi.chipsPlaced.gameObject);
        }
        allBetsInfo.Clear();
        if (bIsnewBet)
        {
            dBalance = dBalance + totalBet;
            balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
        }
        prevBetTotal = totalBet;
        totalBet = 0;
        bIsTableMaxBetLimit = false;
        totalBetLabel.text = "";
        lastWin.text = "";
        results.ClearBet();
        bIsRebetNSpinOn = false;
        spinButton.interactable = false;
        EnableClearButton(false);
        EnableDoubleButton(false);
        bIsnewBet = true;
    }
    /// <summary>
    /// True while an alert or the win label is shown; alerts shown with temp set are dropped
    /// meanwhile.
    /// </summary>
    bool bMsgDirty = false;
    bool bFreeSpins = false;
    bool bBonus = false;
    /// <summary>
    /// Free spins left, from MR and then from each MRFS; FreeSpinsRotation runs until it reaches 0.
    /// </summary>
    int freeSpinsRemaining = 0;
    int freeSpinsResult = 0;
    double freeSpinsWinAmt = 0;
    string bonusValue = "";
    /// <summary>
    /// True once the current result has been added to prevResults; each MR or MRFS response clears
    /// it.
    /// </summary>
    bool clr = false;

    /// <summary>
    /// Settles a finished spin. It shows the win, writes a history row when there is a hand id and
    /// picks the win-screen sprite. It then applies the server balance, or the held refresh
    /// balance, and ends a bonus or finished free-spin round. When IsReady, it clears the hand id
    /// and enters the rebet state. winAmt has to parse as a number: double.Parse throws otherwise
    /// and the rest of the method does not run.
    /// </summary>
    public void SetWinAmount()
    {
        lastWin.text = winAmt;
        m_sWon = winAmt;
        Debug.Log(winAmt + " winAmt");
        if (!handId.Equals("0"))
        {
            winLabel.text = winAmt;
            HandIdLabel.text = handId;
            HistoryContent();
        }
        else
        {
            winLabel.text = "";
            HandIdLabel.text = "-----";
        }
        if (double.Parse(winAmt) > 0)
        {
            Debug.Log("winAmt greater");
            winScreen.GetComponent<Image>().sprite = GetComponent<SpriteAtlas>().GetSpriteOfName("MsgBoxWon");
        }
        else
        {
            Debug.Log("winAmt less equal to zero");
            winScreen.GetComponent<Image>().sprite = GetComponent<SpriteAtlas>().GetSpriteOfName("MsgBox");
        }
		
        ShowTweenLabel(winLabel.text);
		
        // A refresh that arrived during the spin carries a newer balance, so it replaces
        // arrivedBalance and the refresh is treated as taken.
        if (!isRefreshChips)
        {
            SetBalanceAmout(arrivedBalance);
        }
        else
        {
            SetBalanceAmout(tempDBalance);
            tempDBalance = 0;
            isRefreshChips = false;
        }

        if (bBonus)
        {
            BonusLogic.gameObject.SetActive(false);
            bBonus = false;
            bonusValue = "";
            IsReady = true;
        }
        else if (bfsWheel && freeSpinsRemaining== 0)
        {
            bfsWheel = false;
            freeSpinsTitle.gameObject.SetActive(false);
            widgetFreeSpinsRemaining.gameObject.SetActive(false);
            FreeSpinsLogic.ActivateFreeSpins(false, 0);
            IsReady = true;
        }

        if (IsReady)
        {
            ActivateWoR(true);
            handId = "0";
            bIsRebetNSpinOn = true;
        }
    }

    /// <summary>
    /// Called after the win screen closes: when ready, shows the rebet button and re-enables
    /// history and rules.
    /// </summary>
    private void ActivateMainWindow()
    {
        if (IsReady)
        {
            ActivateRebet();
            EnableWindows(true);
        }
    }

    /// <summary>
    /// The alert uses temp false so it appears even while another message is marked as shown.
    /// </summary>
    private void ActivateRebet()
    {
        rebetButton.gameObject.SetActive(true);
        doubleButton.gameObject.SetActive(false);
        bIsRebetNSpinOn = true;
        ShowAlert("Please click on Rebet", false);
    }

    private void ActivateWoR(bool bEnabled)
    {
    }

    /// <summary>
    /// Runs when the wheel stops. An ordinary spin is settled now; a free-spin or bonus award is
    /// settled later by its own object. Clear and Double are hidden either way.
    /// </summary>
    public override void CheckIfWheelHasStop()
    {
        bIsWheelRotating = false;
        if (!handId.Equals("0"))
        {
            HandIdLabel.text = handId;
        }
        if (!bFreeSpins && !bBonus) SetWinAmount();
        EnableWoRWheel(false);

        if (bFreeSpins)
        {
            ActivateWoR(false);
            FreeSpinsLogic.gameObject.SetActive(true);
            FreeSpinsLogic.ActivateFreeSpins(true, freeSpinsRemaining);
        }

        else if (bBonus)
        {
            ActivateWoR(false);
            BonusLogic.gameObject.SetActive(true);
            BonusLogic.SetBonusValue(bonusValue);
            BonusLogic.ActivateBonus(true);
        }
    }

    private void EnableClearButton(bool bEnabled)
    {
        clearButton.gameObject.SetActive(bEnabled);
    }
    private void EnableDoubleButton(bool bEnabled)
    {
        doubleButton.gameObject.SetActive(bEnabled);
    }
    /// <summary>
    /// Only changes a history button that is shown; when disabled its image is greyed.
    /// </summary>
    private void EnableHistoryButton(bool bEnabled)
    {
        if (Historybutton.gameObject.activeSelf)
        {
            Historybutton.interactable = bEnabled;
            if (bEnabled)
                Historybutton.GetComponentInChildren<Image>().color = Color.white;
            else
                Historybutton.GetComponentInChildren<Image>().color = Color.grey;
        }
    }
    /// <summary>
    /// Only changes a rules button that is shown; when disabled its image is greyed.
    /// </summary>
    private void EnableRulesButton(bool bEnabled)
    {
        if (Rulesbutton.gameObject.activeSelf)
        {
            Rulesbutton.interactable = bEnabled;
            if (bEnabled)
                Rulesbutton.GetComponentInChildren<Image>().color = Color.white;
            else
                Rulesbutton.GetComponentInChildren<Image>().color = Color.grey;
        }
    }

    private void EnableWoRWheel(bool bEnabled)
    {
        EnableClearButton(bEnabled);
        EnableDoubleButton(bEnabled);
    }

    private void EnableWindows(bool bEnabled)
    {
        EnableHistoryButton(bEnabled);
        EnableRulesButton(bEnabled);
    }

    /// <summary>
    /// Returns true when the balance covers the previous total. Otherwise it clears the table
    /// without refund, since bIsnewBet is false here, and returns false. Example: previous total
    /// 50, balance 30: the table is cleared.
    /// </summary>
    private bool checkNclearRebet()
    {
        bool retVal = false;
        if (dBalance < prevBetTotal)
        {
            ClearAllBetOnTable();
            AppendPrevResult();
        }
        else
        {
            retVal = true;
        }
        return retVal;
    }

    /// <summary>
    /// A message shown with temp set is dropped while another is up; temp false forces it.
    /// HideAlert is started by name so StopCoroutine("HideAlert") in ShowTweenLabel can cancel it.
    /// </summary>
    public void ShowAlert(string msg, bool temp = true)
    {
        if (!bMsgDirty || !temp)
        {
            bMsgDirty = true;
            alertBox.gameObject.SetActive(true);
            alertBox.GetComponentInChildren<Text>().text = msg;
            StartCoroutine("HideAlert");
        }
    }

    private IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(2f);
        HideAlertBox();
    }
    /// <summary>
    /// bMsgDirty is cleared only when the alert box was visible.
    /// </summary>
    void HideAlertBox()
    {
        if (alertBox.gameObject.activeSelf)
        {
            alertBox.gameObject.SetActive(false);
            bMsgDirty = false;
        }
    }

    /// <summary>
    /// Cancels a pending alert, shows the win screen only when m_sWon is above 0 and schedules
    /// ResetWinScreen; m_sWon must parse as a number.
    /// </summary>
    public void ShowTweenLabel(string label)
    {
        if (bMsgDirty)
        {
            StopCoroutine("HideAlert");
            HideAlertBox();
        }
        bMsgDirty = true;

        winLabel.text = label;
        Debug.Log("winScreen set active true " + m_sWon);
        if (double.Parse(m_sWon) > 0)
        {
            winScreen.gameObject.SetActive(true);
        }
        StartCoroutine(ResetWinScreen());
    }

    /// <summary>
    /// Hides the win screen after three seconds and, when ready, shows the rebet state; alerts with
    /// temp set stay blocked for another 0.3 seconds.
    /// </summary>
    private IEnumerator ResetWinScreen()
    {
        yield return new WaitForSeconds(3f);
        winScreen.gameObject.SetActive(false);
        if (IsReady)
            ActivateMainWindow();
        yield return new WaitForSeconds(.3f);
        bMsgDirty = false;
    }

    /// <summary>
    /// Removes the first entry matching type and position, together with its chip object at the
    /// same index. Outside the rebet state the amount is refunded. In the rebet state the remaining
    /// chips become a new bet charged to the balance, or the whole table is cleared if the balance
    /// cannot cover them. Example: previous total 30, removing 10 with balance 25: 25 &gt;= 20, so
    /// totalBet becomes 20 and dBalance 5.
    /// </summary>
    public void RemoveBet(int _betType, string _betPos)
    {
        // Leaving the rebet state by removing a chip brings back Spin, Clear and Double.
        if (rebetButton.gameObject.activeSelf)
        {
            rebetButton.gameObject.SetActive(false);
            doubleButton.gameObject.SetActive(true);
            spinButton.interactable = true;
            EnableClearButton(true);
            EnableDoubleButton(true);
        }
        SFSObject betInfo = new SFSObject();
        int foundIndex = 0;
        bool found = false;
        for (int i = 0; i < allBets.Size(); i++)
        {
            betInfo = (SFSObject)allBets.GetSFSObject(i);
            if (betInfo.GetInt(betType) == _betType && betInfo.GetUtfString(betPosition) == _betPos)
            {
                if (!bIsRebetNSpinOn)
                {
                    double amt = betInfo.GetDouble(WheelOfRichesGameManager.betAmount);
                    totalBet = totalBet - amt;
                    totalBetLabel.text = totalBet.ToString();
                    dBalance = dBalance + amt;
                }
                else
                {
                    double amt = betInfo.GetDouble(WheelOfRichesGameManager.betAmount);
                    if (!bIsnewBet && dBalance < totalBet - amt)
                    {
                        ClearAllBetOnTable();
                        return;
                    }
                    totalBet = totalBet - amt;
                    if (!bIsnewBet)
                    {
                        prevBetTotal = 0;
                        dBalance = dBalance - totalBet;
                        bIsnewBet = true;
                        bIsRebetNSpinOn = false;
                    }
                    totalBetLabel.text = totalBet.ToString();
                    prevBetTotal = totalBet;
                }
                balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
                Destroy(allBetsInfo[i].chipsPlaced.gameObject);
                foundIndex = i;
                found = true;
                break;
            }
        }
        if (found)
        {
            allBets.RemoveElementAt(foundIndex);
            allBetsInfo.RemoveAt(foundIndex);
            if (bIsTableMaxBetLimit) bIsTableMaxBetLimit = false;

        }
        try
        {
            // With the table empty, Spin, Clear and Double are turned off.
            if (allBets.Size() <= 0 || allBets == null)
            {
                spinButton.interactable = false;
                EnableClearButton(false);
                EnableDoubleButton(false);
            }
        }
        catch (Exception)
        { }
    }

    /// <summary>
    /// Clears every bet through the button or the C key; refused while a refresh waits or in the
    /// rebet state.
    /// </summary>
    public void ClearAllBet()
    {
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount");
            return;
        }
        if (IsRebet)
        {
            ShowAlert("Please click on Rebet button");
            return;
        }
        // Skipped only when the wheel is turning and the spin response is still awaited at the
        // same time.
        if (!bIsWheelRotating || !isWaitingForResponse)
        {
            AppendPrevResult();
            results.ClearBet();
            ClearAllBetOnTable();
        }
    }

    void AnimateChipClear()
    {
        StartCoroutine("WaitAndClear");
    }

    void RestorePreviousResults()
    {
    }

    /// <summary>
    /// Clears the table from a coroutine after WaitForSeconds(0).
    /// </summary>
    private IEnumerator WaitAndClear()
    {
        yield return new WaitForSeconds(0f);
        ClearAllBetOnTable();
    }

    /// <summary>
    /// Takes up the bets left from the last spin: charges their total again and makes them a new
    /// bet. If the balance cannot cover it, the controls are turned off and the table is cleared
    /// without refund. Example: balance 40, total 50: the table is cleared.
    /// </summary>
    public void Rebet()
    {
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount");
            return;
        }
        lastWin.text = "";
        rebetButton.gameObject.SetActive(false);
        bIsRebetNSpinOn = false;
        if (!bIsWheelRotating)
        {
            if (dBalance - totalBet >= 0)
            {
                dBalance = dBalance - totalBet;
                balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
                bIsnewBet = true;
                AppendPrevResult();
                results.ClearBet();
                bIsRebetNSpinOn = false;
                spinButton.interactable = true;
                EnableClearButton(true);
                EnableDoubleButton(true);
            }
            else
            {
                ShowAlert("Insufficient Balance");
                spinButton.interactable = false;
                EnableClearButton(false);
                EnableDoubleButton(false);
                // bIsRebetNSpinOn was already cleared above, so ClearAllBet is not blocked by the
                // rebet check.
                ClearAllBet();
                return;
            }
        }
        HandIdLabel.text = "";
    }

    /// <summary>
    /// True when any entry doubled would exceed its position limit. Example: 30 with limit 50 gives
    /// 60 &gt; 50; 25 with limit 50 gives exactly 50 and passes.
    /// </summary>
    public bool isAnyBetReachedMaxBet()
    {
        bool found = false;
        SFSObject BetInfo = new SFSObject();
        for (int i = 0; i < allBets.Size() && !found; i++)
        {
            BetInfo = (SFSObject)allBets.GetSFSObject(i);
            double betAmt = BetInfo.GetDouble(WheelOfRichesGameManager.betAmount);
            double maxBetLimit = 0.0 + BetInfo.GetInt(WheelOfRichesGameManager.maxbetlimit);
            if ((betAmt * 2) > maxBetLimit)
            {
                found = true;
            }
        }
        return found;
    }

    public void RedoBet()
    {
    }

    public void UndoBet()
    {
    }

    /// <summary>
    /// Doubles every bet on the table. It refuses while spinning, while a refresh waits, in the
    /// rebet state, when the doubled total would reach the table limit or when any position would
    /// pass its own limit. Leftover bets from a spin are charged once for the rebet and again for
    /// the doubling.
    /// </summary>
    public void DoubleBet()
    {
        if (bIsWheelRotating || isWaitingForResponse)
        {
            ShowAlert("Please Wait");
            return;
        }
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount");
            return;
        }
        if (IsRebet)
        {
            ShowAlert("Please click on Rebet button");
            return;
        }
        if (dBalance - totalBet >= 0)
        {
            if (totalBet + totalBet >= maxTotalBetLimit)
            {
                ShowAlert("Double Bet Can't be done, due to Max Bet Limit ");
                return;
            }

            if (isAnyBetReachedMaxBet())
            {
                ShowAlert("Max Bet limit would be exceeded for one or more bets");
                return;
            }
            // Example for bets from the last spin: total 20, balance 50: 50 - 40 = 10 >= 0, so 20
            // is charged here and another 20 in the loop, leaving 10 and a total of 40.
            if (!bIsnewBet && dBalance - totalBet - totalBet < 0)
            {
                ShowAlert("Insufficient balance to Double");
                return;
            }
            if ((dBalance - totalBet >= 0) && !bIsnewBet)
                dBalance = dBalance - totalBet;
            bIsnewBet = true;
            AppendPrevResult();
            results.ClearBet();
            lastWin.text = "";
            bIsRebetNSpinOn = false;
            SFSObject betObj = new SFSObject();
            for (int i = 0; i < allBets.Size(); i++)
            {
                SFSObject SOBetInfo = (SFSObject)allBets.GetSFSObject(i);
                double prevAmt = SOBetInfo.GetDouble(betAmount);
                if (totalBet >= maxTotalBetLimit)
                {
                    ShowAlert("Total Max Bet Limit Reached!");
                    return;
                }
                else if (prevAmt == allBetsInfo[i].maxBet)
                {
                    ShowAlert("Max Bet Limit Reached!");
                }
                else
                {
                    double amtTemp = prevAmt;
                    // An entry whose double would reach its position limit is only topped up to
                    // the limit. Example: 30 with limit 50 adds 20 and becomes 50.
                    if ((prevAmt + prevAmt) >= allBetsInfo[i].maxBet)
                    {
                        amtTemp = allBetsInfo[i].maxBet - prevAmt;

                        totalBet = totalBet + amtTemp;
                        prevAmt = allBetsInfo[i].maxBet;
                        dBalance = dBalance - amtTemp;
                        if (dBalance < 0) return;
                        balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
                    }
                    else
                    {
                        totalBet = totalBet + prevAmt;
                        dBalance = dBalance - prevAmt;
                        if (dBalance < 0) return;
                        balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
                        prevAmt = prevAmt + prevAmt;
                    }
                    // If the table total passes its limit, this entry is cut so the total equals
                    // the limit and bIsTableMaxBetLimit is set.
                    if (totalBet > maxTotalBetLimit)
                    {
                        prevAmt = maxTotalBetLimit - (totalBet - prevAmt);
                        totalBet = maxTotalBetLimit;
                        bIsTableMaxBetLimit = true;
                    }
                    totalBetLabel.text = totalBet.ToString();
                    allBetsInfo[i].chipsPlaced.GetComponentInChildren<Text>().text = prevAmt.ToString();
                    allBets.GetSFSObject(i).PutDouble(betAmount, prevAmt);
                }
            }
            return;
        }
        else
        {
            if (dBalance - totalBet <= 0)
            {
                ShowAlert("Insufficient balance to Double");
                return;
            }
        }
    }

    /// <summary>
    /// Refresh button handler: accepts the pending refresh.
    /// </summary>
    public void RefreshChips()
    {
        stopBlinkRefresh();
    }

    void strtBlinkRefresh()
    {
        RefreshButton.gameObject.SetActive(true);
        StartCoroutine("blinkButton");
    }

    /// <summary>
    /// Stops the blinking, adds the accumulated refresh amount and rebuilds the balance through
    /// SetBalanceAmout so the whole/fraction split is redone. Example: dBalance 100, fraction 0.5,
    /// refresh 20 gives 120.5, split into 120 and 0.5.
    /// </summary>
    void stopBlinkRefresh()
    {
        StopCoroutine("blinkButton");
        isRefreshChips = false;
        RefreshButton.GetComponent<Image>().color = Color.green;
        RefreshButton.gameObject.SetActive(false);
        dBalance = dBalance + refreshAmt;
        refreshAmt = 0;

        SetBalanceAmout(dBalance + fractdBalance);

        isRefreshTaken = false;
    }

    /// <summary>
    /// Alternates the button between green and red every 0.4 seconds; timer is never changed inside
    /// the loop, so once entered it runs until stopBlinkRefresh stops it by name.
    /// </summary>
    IEnumerator blinkButton()
    {
        float timer = Time.deltaTime;
        while (timer > 0f)
        {
            RefreshButton.GetComponent<Image>().color = Color.green;
            yield return new WaitForSeconds(0.4f);
            RefreshButton.GetComponent<Image>().color = Color.red;
            yield return new WaitForSeconds(0.4f);
        }
    }

    /// <summary>
    /// Leaves the current room and sends a "getchips" extension request.
    /// </summary>
    public void LevelSelect()
    {
        sfxServer.Send(new LeaveRoomRequest());
        sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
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
