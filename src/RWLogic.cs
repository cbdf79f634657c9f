/*
 * Runs a zodiac wheel betting table over a SmartFoxServer connection. The player picks a chip and
 * taps bet regions to stack chips, then spins, which sends every bet to the server in one "MD"
 * extension request. Each bet is held twice, as an SFSObject in allBets for the server and as a
 * betInfo holding its chip Transform in allBetsInfo, and both lists share indexes. The balance is
 * kept locally as an integer part that stakes are taken from, plus a separate fraction, and it is
 * reset from the server's realchips figure when the wheel stops. An "MR" reply starts the wheel;
 * when the wheel stops, the win is shown, the history is updated, and the round either runs the
 * next auto-spin or waits for Rebet, while "refreshChips" messages hold extra chips until the
 * player accepts them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reads and writes state declared in RWGameManager directly (allBets, allBetsInfo, totalBet,
/// betAmt, the limits, the bIs… flags and the SFS key names); the override methods are its hooks
/// from that base type.
/// </summary>
public class RWLogic : RWGameManager
{
    /// <summary>
    /// The visibility of spin, clear, double and rebet doubles as game state: Update's shortcuts,
    /// ShowHistory and ShowRules read activeSelf to decide what is allowed.
    /// </summary>
    [SerializeField] private Button spinButton;
    /// <summary>
    /// Active while an auto-spin series runs. AddSFSBetObject refuses chips while it shows, and
    /// StartAutoSpin checks it after its pause, so hiding it ends the series.
    /// </summary>
    [SerializeField] private Button stopAutoSpinButton;
    [SerializeField] private Button clearButton;
    [SerializeField] private Button rebetButton;
    [SerializeField] private Button doubleButton;
    /// <summary>
    /// Shown and blinking while refreshed chips are waiting for the player to accept them.
    /// </summary>
    [SerializeField] private Button RefreshButton;
    [SerializeField] private Button autoIncreaseButton;
    [SerializeField] private Button autoDecreaseButton;
    /// <summary>
    /// Holds the remaining auto-spin count as text; ActivateMainWindow reads it back with
    /// int.Parse, so it must only ever hold a plain integer.
    /// </summary>
    [SerializeField] private Text txtAutoSpinAmount;

    /// <summary>
    /// Shared by ShowAlert and the network alert; its single child Text carries the message.
    /// </summary>
    [SerializeField] private Transform alertBox;
    [SerializeField] private Transform winScreen, bonuWinScreen;
    [SerializeField] private Text winLabel;
    [SerializeField] private Text previousResultsLabel;
    [SerializeField] private Text balanceLabel;
    [SerializeField] private Text playerIDLabel;
    [SerializeField] private Text HandIdLabel, LblMessage;
    /// <summary>
    /// Backdrop shown while the result light animation plays; Rebet, ClearAllBet and auto-spin hide
    /// it again.
    /// </summary>
    [SerializeField] private Image highlightBG;
    [SerializeField] private AudioClip clickSound, spinSound, trySound, winSound;

    [SerializeField] private Text LblWinningHand, m_lPlayLabel, m_lWonLabel, m_lNoLabel;
    [SerializeField] private Text LbHandId;
    public Canvas m_Canvas;
    
    /// <summary>
    /// Chip denominations in ascending order, matching the AddChip buttons. UpdatePlacedChip uses
    /// the same index into chips, so the two arrays must stay in the same order.
    /// </summary>
    private int[] chipsAmount = new int[] { 2, 5, 10, 50, 100, 500 };

    /// <summary>
    /// The winning number as the server sent it; int.Parse turns it into an index for betRegions,
    /// numberColors and the "Bet" sprite names.
    /// </summary>
    public string RW_Result { get; set; }
    public string m_sWon { get; set; }
    private RWWinScreen m_currentWinScreen;
    public Text[] payoutLabels;
    /// <summary>
    /// Filled from the reply's bonusamount and bonuscomboamount; on a bonus win ShowTweenLabel sums
    /// them into m_totalBonusAmount and zeroes both.
    /// </summary>
    private int bonusAmt = 0, comboBonus = 0;
    public int m_totalBonusAmount { get; set; }
    /// <summary>
    /// The balance split into parts. double_dBalance is the full figure. dBalance is its integer
    /// part, which stakes are taken from and refunds go back to. fractdBalance is the remainder,
    /// added back only for display. For example, 250.75 gives 250 and 0.75, and a 10 chip then
    /// shows 240.75.
    /// </summary>
    private double double_dBalance = 0, dBalance = 0, fractdBalance = 0;
    public GameObject otherScript;

    private BingoAtlas bingoAtlas;
    [SerializeField] Sprite[] chips;
    /// <summary>
    /// The win amount string from the last "MR" reply; SetWinAmount parses it with double.Parse.
    /// </summary>
    private string m_winAmt = "0";
    /// <summary>
    /// Set to false when a spin starts. While false, the chips on the table are last round's and
    /// their total has not been taken from dBalance again. Code that edits the table has to charge
    /// prevBetTotal first, or clear the table.
    /// </summary>
    private bool bIsnewBet = true;

    /// <summary>
    /// Server replies are only acted on while the active scene has this name.
    /// </summary>
    string loadLevelLabel = "RashiWheel";
    /// <summary>
    /// The smallest table total SendBetInfo will send.
    /// </summary>
    double minBetAmount = 2;
    private RWResults results;

    /// <summary>
    /// The realchips value from the last "MR" reply, held until the wheel stops and SetWinAmount
    /// applies it.
    /// </summary>
    double arrivedBalance;
    bool individualMaxFlag = false;
    bool totalMaxFlag = false;
    /// <summary>
    /// The realchips value from a refreshChips message that arrived during a spin or before the
    /// table was ready; SetWinAmount uses it instead of arrivedBalance.
    /// </summary>
    double tempDBalance;
    /// <summary>
    /// The sum of refreshAmount values waiting to be accepted. Two messages of 100 and 50 add 150
    /// when the player presses refresh.
    /// </summary>
    double refreshAmt;
    /// <summary>
    /// False until the first refresh message of a batch starts the blinking; later messages only
    /// add to refreshAmt.
    /// </summary>
    bool isRefreshTaken = false;
    LinkedList<string> prevResults = new LinkedList<string>();
    /// <summary>
    /// Objects tagged "Disable", whose child Buttons are switched off while the history or rules
    /// window is open.
    /// </summary>
    GameObject[] m_gDisableClick;
    /// <summary>
    /// 0 until the first history row is written; after that each new row starts with an extra
    /// separating newline.
    /// </summary>
    int flag = 0;
    /// <summary>
    /// The running row number shown in the history's number column.
    /// </summary>
    int count = 0;
    /// <summary>
    /// "0" means there is no live hand: the server sends it on a rejected bet, and SetWinAmount
    /// resets it after each round.
    /// </summary>
    string handId;

    protected int numWheelStopMoving;
    AudioSource audioSrc;
    /// <summary>
    /// Index into autoSpinOption for the chosen series length; 0 means a single spin, and
    /// SendBetInfo shows the stop button only when it is above 0.
    /// </summary>
    int indexAutoSpin = 0;
    private int[] autoSpinOption = new int[] { 1, 3, 5, 10, 25, 50, 100, 200 };
    string bonusValue = "";
    [SerializeField] Text txtBonus;
    [SerializeField] Image imageBonus;

    [SerializeField] Transform LightAnimation, BonusLightAnimation;
    /// <summary>
    /// Indexed by wheel number: blinkResult lights betRegions[result], and the odd/even bets pick
    /// entries by index parity.
    /// </summary>
    [SerializeField] RWBetRegion[] betRegions;
    /// <summary>
    /// History bar slots. They are revealed left to right until all are used, then scrolled left
    /// one per result.
    /// </summary>
    [SerializeField] RWHistoryResult[] m_prevResults;
    /// <summary>
    /// Colour for each wheel number, indexed by the parsed result.
    /// </summary>
    [SerializeField] Color[] numberColors;
    /// <summary>
    /// How many history slots are filled; it stops growing once it equals the slot count.
    /// </summary>
    int m_prevResultCount = 0;
    /// <summary>
    /// The last camera aspect seen. It starts at 0, so the first Update always sizes the wheel.
    /// </summary>
    private float m_aspect = 0;
    /// <summary>
    /// isDirty is true while the history or rules window is open and blocks opening the other one.
    /// spinflag records whether spin was visible when the window opened, so closing it restores the
    /// bet buttons only in that case.
    /// </summary>
    bool isDirty = false, spinflag = false;
    
    

    bool bFreeSpins = false;
    bool bfsWheel = false;

    int freeSpinsRemaining = 0;
    int freeSpinsResult;

    double freeSpinsWinAmt = 0;

    bool bBonus = false;
    /// <summary>
    /// Index into bonusStrings and bonusSprites for this round's bonus. It is parsed with TryParse,
    /// so a missing or bad value gives 0, which the code treats as no bonus.
    /// </summary>
    int m_indexBonusResult;
    bool clr = false;
    /// <summary>
    /// True from sending "MD" until the "MR" reply arrives; refreshChips messages are ignored and
    /// doubling is refused during that time.
    /// </summary>
    bool isWaitingForResponse;

    /// <summary>
    /// Hides every history slot so UpdateHistoryBar can reveal them one at a time. Creates
    /// dictBetRegions, which must exist before any region calls OnBetRegionCreated.
    /// </summary>
    private void Awake()
    {
        dictBetRegions = new Dictionary<RWBetRegion.BetType, List<RWBetRegion>>();
        for (int i = 0; i < m_prevResults.Length; i++)
        {
            m_prevResults[i].gameObject.SetActive(false);
        }
        BetAcceptFlag = true;
    }

    // Use this for initialization
    void Start()
    {
        // Goes fullscreen at the display's current resolution; any exception is swallowed so the
        // rest of start-up still runs.
        try
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        catch (Exception)
        {

        }
        // Results and audio come from this object and the network manager from the object tagged
        // NetworkManager. Server replies go to OnGameMoveResponse until OnDestroy removes the
        // listener.
        results = GetComponent<RWResults>();
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        audioSrc = GetComponent<AudioSource>();
        sfxServer = networkManager.SfxServer;
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);

        // allBets and allBetsInfo start empty and grow together, one entry each per bet position.
        allBets = new SFSArray(); // empty array

        allBetsInfo = new List<betInfo>();
        m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");
        bingoAtlas = otherScript.GetComponent<BingoAtlas>();

        HistoryWindow.SetActive(false);
        RulesWindow.SetActive(false);
        alertBox.gameObject.SetActive(false);
        RefreshButton.GetComponent<Image>().color = Color.green;
        RefreshButton.gameObject.SetActive(false);

        // UI reset in one try block: an exception on any line skips the rest of the block,
        // including setting the click sound.
        try
        {

            rebetButton.gameObject.SetActive(false);
            spinButton.gameObject.SetActive(false);
            stopAutoSpinButton.gameObject.SetActive(false);
            EnableClearButton(false);
            EnableDoubleButton(false);
            EnableAutoSpinButton(true);
            highlightBG.gameObject.SetActive(false);
            txtBonus.gameObject.SetActive(false);
            imageBonus.gameObject.SetActive(false);
            audioSrc.clip = clickSound;
        }
        catch (Exception)
        {

        }
        playerIDLabel.text = networkManager.userID;
        HandIdLabel.text = "";
        // Copies the network manager's chip count into the balance fields.
        StartCoroutine(GetBalance());
        previousResultsLabel.text = "";
        // Enables the keyboard shortcuts, SendBetInfo and the end-of-round steps in SetWinAmount
        // and ResetWinScreen.
        IsReady = true;
    }

    private void FixedUpdate()
    {
        // Polls the connection on every physics step; checkNetwork latches, so the alert fires
        // only once.
        checkNetwork();
    }
    // Update is called once per frame

    void Update()
    {
        // Re-sizes the wheel only when the aspect ratio changes, for example after a window
        // resize.
        if (m_aspect != Camera.main.aspect) 
        {
            m_aspect = Camera.main.aspect;
            SetWheelPosition();
        }

        // The shortcuts act only when no window is open, and each one only when its button is
        // visible, so they follow the same rules as clicking. The else-if chain handles at most
        // one key per frame.
        if (!IsWindowOpened && IsReady)
        {
            if (Input.GetKeyDown(KeyCode.C))
            {
                if (clearButton.gameObject.activeSelf)
                {
                    ClearAllBet();
                }
            }
            else if (Input.GetKeyDown(KeyCode.D))
            {
                if (doubleButton.gameObject.activeSelf)
                {
                    DoubleBet();
                }
            }
            else if (Input.GetKeyDown(KeyCode.KeypadMultiply))
            {
                if (rebetButton.gameObject.activeSelf)
                {
                    Rebet();
                }
            }
            else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                if (spinButton.gameObject.activeSelf)
                {
                    SendBetInfo();
                }
            }
        }
    }

    /// <summary>
    /// Set once the connection loss is noticed, so the alert and the return to login run only once.
    /// </summary>
    private bool networkAlertStarted = false;

    void checkNetwork()
    {
        if (!sfxServer.IsConnected && !networkAlertStarted)
        {
            networkAlertStarted = true;
            showAlertBoxNW("Please Wait Network is not Responding", 2);
        }

    }

    /// <summary>
    /// Shows the same alert as checkNetwork but without the latch; used when reading an "MR" reply
    /// throws.
    /// </summary>
    void checkNetwork1()
    {
        showAlertBoxNW("Please Wait Network is not Responding", 2);
    }

    /// <summary>
    /// Type 2 hides the alert after 3 seconds and sends the player back to the login screen; any
    /// other type leaves the alert up. bMsgDirty is not touched.
    /// </summary>
    void showAlertBoxNW(String msg, int type)
    {
        alertBox.gameObject.SetActive(true);
        alertBox.GetComponentInChildren<Text>().text = msg;
        if (type == 2)
        {
            StartCoroutine(HideAlertNetwork());
        }
    }
    IEnumerator HideAlertNetwork()
    {
        yield return new WaitForSeconds(3);
        hideAlertBox();
        networkManager.reLoadLoginScreen();
    }
    void hideAlertBox()
    {
        alertBox.gameObject.SetActive(false);
        alertBox.GetComponentInChildren<Text>().text = "";
    }

    /// <summary>
    /// Picks a square size for the wheel panel from aspect bands, checked from widest down. 16:9
    /// (about 1.78) gets 580, 16:10 (1.6) gets 575, 3:2 gets 555, 1.25 to 1.5 such as 4:3 gets 490,
    /// and anything narrower gets 515.
    /// </summary>
    private void SetWheelPosition()
    {
        RectTransform wheelPos = wheelPanel.GetComponent<RectTransform>();
        if (m_aspect >= 1.7f) 
        {
            wheelPos.sizeDelta = new Vector3(580, 580);
        }
        else if (m_aspect >= 1.6f)
        {
            wheelPos.sizeDelta = new Vector3(575, 575);
        }
        else if (m_aspect >= 1.5f) 
        {
            wheelPos.sizeDelta = new Vector3(555, 555);
        }
        else if (m_aspect >= 1.25f)
        {
            wheelPos.sizeDelta = new Vector3(490, 490);
        }
        else
        {
            wheelPos.sizeDelta = new Vector3(515, 515);
        }
    }

    /// <summary>
    /// Groups regions by bet type, creating the list when the first region of a type registers.
    /// </summary>
    public override void OnBetRegionCreated(RWBetRegion region)
    {
        List<RWBetRegion> betRegionLst;
        if(!dictBetRegions.TryGetValue(region.betType, out betRegionLst))
        {
            betRegionLst = new List<RWBetRegion>();
            dictBetRegions.Add(region.betType, betRegionLst);
        }
        betRegionLst.Add(region);
    }

    private void OnDestroy()
    {
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    /// <summary>
    /// Appends one row to five parallel Text columns (row number, hand id, result, stake, win).
    /// Every column gets the same number of newlines so that rows line up across columns.
    /// </summary>
    public void HistoryContent()
    {
        // After the first row, every column gets an extra newline, so later rows are separated by
        // a blank line.
        if (flag != 0)
        {
            LbHandId.text = LbHandId.text + "\n";
            LblWinningHand.text = LblWinningHand.text + "\n";
            m_lPlayLabel.text = m_lPlayLabel.text + "\n";
            m_lWonLabel.text = m_lWonLabel.text + "\n";
            m_lNoLabel.text = m_lNoLabel.text + "\n";
        }
        // A normal round writes the row number, hand id and stake. In a free-spin round the win
        // column shows "-" while freeSpinsRemaining is above zero, then the win. The else branch
        // leaves number and hand id blank, shows "-" as the stake and writes only the win.
        if (!bfsWheel || bFreeSpins)
        {
            count++;
            m_lNoLabel.text = m_lNoLabel.text + "\n" + count.ToString();
            LbHandId.text = LbHandId.text + "\n" + handId;
            m_lPlayLabel.text = m_lPlayLabel.text + "\n" + totalBet.ToString();
            if (!bFreeSpins)
            {
                m_lWonLabel.text = m_lWonLabel.text + "\n" + m_sWon;
            }
            else if (freeSpinsRemaining > 0)
            {
                m_lWonLabel.text += "\n-";
            }
            else
            {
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
        // The wheel number is turned into its sign name; a bonus result above 0 adds its bonus
        // label in brackets.
        LblWinningHand.text = LblWinningHand.text + "\n"+getResultName(int.Parse(RW_Result));
        if (m_indexBonusResult > 0)
        {
            LblWinningHand.text += $" ({bonusStrings[m_indexBonusResult]})";
        }
        flag = 1;
    }

    /// <summary>
    /// Maps wheel numbers 0 to 11 to sign names in the order of this switch; any other number gives
    /// an empty string.
    /// </summary>
    string getResultName(int no)
    {
        string result = "";
        switch (no)
        {
            case 0:
                result = "Libra";
                break;
            case 1:
                result = "Capricorn";
                break;
            case 2:
                result = "Aquarius";
                break;
            case 3:
                result = "Pisces";
                break;
            case 4:
                result = "Aries";
                break;
            case 5:
                result = "Taurus";
                break;
            case 6:
                result = "Gemini";
                break;
            case 7:
                result = "Cancer";
                break;
            case 8:
                result = "Leo";
                break;
            case 9:
                result = "Virgo";
                break;
            case 10:
                result = "Scorpio";
                break;
            case 11:
                result = "Sagittarius";
                break;
        }
        return result;
    }

    public void ShowHistory()
    {
        // Opening is refused while another window is open or while refreshed chips are still
        // unaccepted.
        if (isDirty)
        {
            return;
        }
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        isDirty = true;

        if (spinButton.gameObject.activeSelf)
        {
            spinflag = true;
        }
        else
        {
            spinflag = false;
        }

        // spinflag was set just above, so DisplayHistory(false) later knows whether the bet
        // buttons were showing.
        DisplayHistory(true);
    }

    public void HideHistory()
    {
        DisplayHistory(false);
        isDirty = false;
    }

    /// <summary>
    /// In rebet state only the rebet button is toggled. Otherwise bet buttons hide when the window
    /// opens, and come back on close only if spinflag is set, so an empty table does not gain spin,
    /// clear or double buttons.
    /// </summary>
    void DisplayHistory(bool bShow)
    {
        HistoryWindow.SetActive(bShow);
        if (bIsRebetNSpinOn)
        {
            rebetButton.gameObject.SetActive(!bShow);
        }
        else if (bShow || spinflag)
        {

            EnableClearButton(!bShow);
            EnableDoubleButton(!bShow);
            EnableAutoSpinButton(!bShow);
            spinButton.gameObject.SetActive(!bShow);
        }
        EnableRulesButton(!bShow);
        SetClickButtons(!bShow);
        IsWindowOpened = bShow;
    }

    /// <summary>
    /// Same guards and spinflag capture as ShowHistory, for the rules window.
    /// </summary>
    public void ShowRules()
    {
        if (isDirty)
        {
            return;
        }
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        isDirty = true;
        if (spinButton.gameObject.activeSelf)
        {
            spinflag = true;
        }
        else
        {
            spinflag = false;
        }

        DisplayRules(true);
    }

    public void HideRules()
    {
        DisplayRules(false);
        isDirty = false;
    }
    /// <summary>
    /// Mirrors DisplayHistory, but greys the History button instead of the Rules button.
    /// </summary>
    void DisplayRules(bool bShow)
    {
        IsWindowOpened = bShow;
        RulesWindow.SetActive(bShow);
        if (bIsRebetNSpinOn)
        {
            rebetButton.gameObject.SetActive(!bShow);
        }
        else if (bShow || spinflag)
        {
            EnableClearButton(!bShow);
            EnableDoubleButton(!bShow);
            EnableAutoSpinButton(!bShow);
            spinButton.gameObject.SetActive(!bShow);
        }
        EnableHistoryButton(!bShow);
        SetClickButtons(!bShow);
    }

    /// <summary>
    /// Turns off the Button components under every "Disable"-tagged object; the objects themselves
    /// stay active and visible.
    /// </summary>
    private void SetClickButtons(bool bEnable)
    {
        foreach (GameObject g in m_gDisableClick)
        {
            var buttons =  g.GetComponentsInChildren<Button>();
            foreach(var button in buttons)
            {
                button.enabled = bEnable;
            }
        }
    }

    /// <summary>
    /// Loads the balance from the network manager's DRealChips, then finishes after one frame.
    /// </summary>
    IEnumerator GetBalance()
    {
        float tempDBalance = Time.deltaTime;
        SetBalanceAmout(networkManager.DRealChips);

        yield return null;
    }

    /// <summary>
    /// The cast to int truncates toward zero, so 99.99 becomes 99 and 0.99. The label prints their
    /// sum with two decimals.
    /// </summary>
    void SetBalanceAmout(double _balanceAmt)
    {
        double_dBalance = _balanceAmt;
        dBalance = (int)double_dBalance;
        fractdBalance = (double_dBalance - (dBalance));
        balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
    }

    /// <summary>
    /// After 3 seconds it shows an alert and loads scene index 0.
    /// </summary>
    IEnumerator reLoadLoginScreen()
    {
        yield return new WaitForSeconds(3);
        ShowAlert("ReLogin Again", true);
        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// Runs every check and raises each failing alert in turn, returning false if any check fails.
    /// ShowAlert ignores a new temporary message while one is showing, so usually only the first
    /// failure is seen.
    /// </summary>
    bool checkValidness(int bettype, string betpos, int minBet, int maxBet, double betAmt)
    {
        bool flag = true;
        if (totalBet >= maxTotalBetLimit)
        {
            ShowAlert("Total Max Bet Limit Reached!", true);
            flag = false;
        }
        if (betAmt > dBalance)
        {
            ShowAlert("Insufficient Balance To Place Bet", true);
            flag = false;
        }
        // Fails when the stake already on this position plus the chip is still below the region
        // minimum. For example, with minBet 10, nothing placed and a 5 chip, 5 is below 10. The
        // message then depends on whether the balance itself is below the minimum.
        if ((getBetAmtOnPos(bettype, betpos) + betAmt) < minBet)
        {
            if (dBalance < minBet)
                ShowAlert("Insufficient Balance To Place Bet", true);
            else
                ShowAlert("Minimum play amount is " + minBet + " Board Bet position", true);
            flag = false;
        }
        // Only refuses a position that is already at or above its maximum; whether the new chip
        // would overshoot is checked later in AddSFSBetObject and CheckForOverrideBet.
        if (getBetAmtOnPos(bettype, betpos) >= maxBet)
        {
            ShowAlert("Maximum play amount is " + maxBet + " Board Bet position", true);
            flag = false;
        }
        return flag;

    }

    /// <summary>
    /// Sums every allBets entry with this position and type. Chips on the same position are merged
    /// into one entry, so normally there is at most one match.
    /// </summary>
    double getBetAmtOnPos(int bettype, string betPos)
    {
        double tmp = 0;
        SFSObject obj1 = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            obj1 = (SFSObject)allBets.GetSFSObject(i);
            if (betPos == obj1.GetUtfString(betPosition) && bettype == obj1.GetInt(betType))
            {
                {
                    tmp += obj1.GetDouble(betAmount);
                }
            }
        }
        return tmp;
    }

    /// <summary>
    /// The path for a chip dropped on a region. It validates the chip, charges any unpaid stake
    /// from last round, clamps the chip to the balance, then either grows an existing stack or
    /// creates a new chip and bet entry.
    /// </summary>
    public override void AddSFSBetObject(RWBetRegion betRegion)
    {
        // No chip can be added while an auto-spin series is running.
        if (stopAutoSpinButton.IsActive())
        {
            ShowAlert("Please Wait! ", true);
        }
        else
        {
            // After a round the player must press Rebet (or clear) before changing the table.
            if (bIsRebetNSpinOn)
            {
                ShowAlert("Please Click on Rebet button", true);
            }
            else
            {
                if (checkValidness(betRegion.BetTypeNumber, betRegion.BetPos, betRegion.minBetLimit, betRegion.maxBetLimit, betAmt))
                {
                    //differentiation between old rebet and new bet
                    if (!bIsnewBet)
                    {
                        // The chips on the table are last round's and unpaid. If dBalance covers
                        // prevBetTotal they stay, and that total is deducted now; otherwise
                        // checkNclearRebet clears the table.
                        if (checkNclearRebet())
                        {
                            totalBet = prevBetTotal;
                            dBalance -= totalBet;
                        }
                        prevBetTotal = 0;
                        bIsnewBet = true;
                        bIsRebetNSpinOn = false;
                    }

                    // A chip above the region maximum is refused. A chip above the balance is cut
                    // to the balance if that plus the existing stake is above the region minimum.
                    // For example, balance 7, chip 10 and minimum 5 places 7, but balance 5 and
                    // minimum 5 is refused because the test is strict.
                    double tempBetAmt = betAmt;
                    if (tempBetAmt > betRegion.maxBetLimit)
                    {
                        tempBetAmt = betRegion.maxBetLimit;
                        ShowAlert("Maximum play amount is " + betRegion.maxBetLimit + " Board Bet position", true);
                        return;
                    }
                    else if (tempBetAmt > dBalance)
                    {
                        if ((getBetAmtOnPos(betRegion.BetTypeNumber, betRegion.BetPos) + dBalance) > (betRegion.minBetLimit))
                        {
                            tempBetAmt = dBalance;
                        }
                        else
                        {
                            ShowAlert("Insufficient balance to play", true);
                            return;
                        }
                    }

                    /* Condition to add the bets on top, if Bet is Already Placed */
                    if (!CheckForOverrideBet(betRegion.BetPos, betRegion.BetTypeNumber, tempBetAmt, betRegion.maxBetLimit))
                    {
                        // A new position is refused if it would push the table total above
                        // maxTotalBetLimit.
                        if ((totalBet + tempBetAmt) > maxTotalBetLimit)
                        {
                            ShowAlert("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip", true);
                            return;
                        }

                        // The stake is taken from dBalance right away, so the label shows the
                        // balance left for more chips.
                        totalBet += tempBetAmt;
                        totalBetLabel.text = (totalBet).ToString();
                        dBalance -= tempBetAmt;

                        balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);

                        // The chip is parented to the region's "BetPos" child and its scale is
                        // reset after parenting, so it sits at that spot at unit size.
                        var tmp = Instantiate(chipPlacedPrefab);
                        tmp.localScale = new Vector3(1f, 1f, 1f);

                        var tmp2 = betRegion.transform.Find("BetPos");
                        tmp.SetParent(tmp2);
                        tmp.position = tmp2.position;
                        tmp.localScale = new Vector3(1f, 1f, 1f);
                        UpdatePlacedChip(tmp, tempBetAmt);
                        // The betInfo and the SFSObject are appended together, so index i in
                        // allBetsInfo and allBets refers to the same bet, as CheckForOverrideBet
                        // and RemoveBet expect.
                        allBetsInfo.Add(new betInfo(tmp, betRegion.maxBetLimit, tempBetAmt.ToString(), (int)betRegion.betType, betRegion.BetPos));

                        SFSObject sfsobj = new SFSObject();
                        sfsobj.PutInt(betType, betRegion.BetTypeNumber);
                        sfsobj.PutUtfString(betPosition, betRegion.BetPos);
                        sfsobj.PutDouble(betAmount, tempBetAmt);
                        sfsobj.PutInt(maxbetlimit, betRegion.maxBetLimit);
                        allBets.AddSFSObject(sfsobj);
                        // A missing AudioSource or clip must not stop the bet from being placed,
                        // so errors here are swallowed.
                        try
                        {
                            audioSrc.clip = clickSound;
                            audioSrc.Play();
                        }
                        catch (Exception)
                        {

                        }
                        // The first chip on an empty table shows spin, clear and double and hides
                        // rebet.
                        if (!spinButton.gameObject.activeSelf)
                        {
                            spinButton.gameObject.SetActive(true);
                            if (rebetButton.gameObject.activeSelf)
                                rebetButton.gameObject.SetActive(false);
                            EnableClearButton(true);
                            EnableDoubleButton(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true when the position already has a bet, whether or not the chip was added, with
    /// alerts covering refusals; false tells AddSFSBetObject to create a new entry.
    /// </summary>
    bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet)
    {
        double tempAmt = 0;
        individualMaxFlag = false;
        totalMaxFlag = false;
        double tempTotalBetAmt = totalBet;
        SFSObject sfsobj = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            sfsobj = (SFSObject)allBets.GetSFSObject(i);
            double actualAmt = sfsobj.GetDouble(betAmount);
            if (_betPos == sfsobj.GetUtfString(betPosition) && _betType == sfsobj.GetInt(betType))
            {
                // A stack exactly at the region maximum, or any stack once the table is flagged at
                // its total limit, takes no more chips.
                if (actualAmt == _maxBet || bIsTableMaxBetLimit) //Check for Individual Max Bet Limit
                {
                    ShowAlert("Max Bet Limit Reached!", true);
                    return true;
                }

                // oldBet keeps the chip value while amt becomes the new stack size.
                double oldBet = amt;

                amt += actualAmt; // Increment with the same Chip Amount;
                // Refuses when the current table total plus this chip would exceed the table
                // limit.
                if ((oldBet + tempTotalBetAmt) > (maxTotalBetLimit))
                {
                    ShowAlert("Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!", true);
                    return true;
                }

                /* 
                 * Check whether Individual Bet Limit/ Table Max Bet Limit some Betting Place
                 * will exceed because of this Selected Chip
                 */
                if (amt > maxTotalBetLimit)
                {
                    ShowAlert("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!", true);
                    return true;
                }

                if (amt > _maxBet)
                {
                    ShowAlert("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!", true);
                    return true;
                }

                // tempTotalBetAmt becomes the table total including this chip; the else branch
                // commits it to totalBet.
                tempTotalBetAmt += oldBet;
                if (tempTotalBetAmt > maxTotalBetLimit)
                {
                    if (!individualMaxFlag)/* Condition to add some Amount on Same Bet Location if
                    adding the amount exceeds Max Bet */
                    {
                        tempAmt = (_maxBet - totalBet);
                        amt = tempAmt + actualAmt;
                    }
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                    totalMaxFlag = true;
                }
                else
                {
                    totalBet = tempTotalBetAmt;
                }

                // In the usual case (neither flag set) the balance drops by the chip just added.
                if (individualMaxFlag)
                {
                    dBalance -= oldBet;
                }
                else if (totalMaxFlag)
                {
                    dBalance -= tempAmt;
                }
                else
                {
                    dBalance -= oldBet;
                }
                balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
                totalBetLabel.text = (totalBet).ToString();

                // allBetsInfo[i] is used because it is aligned with allBets[i]; the stored amount
                // is replaced in place.
                UpdatePlacedChip(allBetsInfo[i].chipsPlaced, amt);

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
    /// Shows the stack amount and picks the sprite of the largest denomination not above it. 75
    /// gives index 3 (the 50 chip); any amount below 2 keeps index 0.
    /// </summary>
    void UpdatePlacedChip(Transform bet, double amt)
    {
        bet.GetComponentInChildren<Text>().text = amt.ToString();
        Image img = bet.GetComponentInChildren<Image>();

        int index = 0;
        for (int i = 0; i < chipsAmount.Length; ++i)
        {
            if (amt >= chipsAmount[i])
            {
                index = i;
            }
        }
        img.sprite = chips[index];
    }
    /// <summary>
    /// Handles extension replies. "MR" is the server's spin result or rejection; "refreshChips"
    /// announces extra chips.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        string cmd = (string)evt.Params[BaseEvent.PARAM_CMD];
        ISFSObject param = (SFSObject)evt.Params[BaseEvent.PARAM_PARAMS];

        if (cmd == "MR")
        {
            Scene currentScene = SceneManager.GetActiveScene();
            // A reply that arrives after leaving the wheel scene is dropped.
            if (currentScene.name == loadLevelLabel)
            {
                string errString = String.Empty;
                // If reading these keys throws, handId keeps its earlier value and the error text
                // stays empty.
                try
                {
                    handId = param.GetUtfString("handid");
                    errString = param.GetUtfString("comment");
                }
                catch (Exception)
                {

                }
                // A hand id of "0" means the server refused the bets: the spin is cancelled and
                // the betting buttons return.
                if (handId == "0")
                {
                    ShowAlert("ERROR - Server response: " + errString, true);
                    isWaitingForResponse = false;
                    bIsWheelRotating = false;
                    bIsRebetNSpinOn = false;
                    stopAutoSpinButton.gameObject.SetActive(false);
                    spinButton.gameObject.SetActive(true);
                    EnableClearButton(true);
                    EnableDoubleButton(true);
                    EnableWindows(true);
                    EnableAutoSpinButton(true);
                    return;
                }
                else
                {
                    isWaitingForResponse = false;
                    // The wheel starts spinning before its stop number is set, and the bonus
                    // ticker it starts reads m_indexBonusResult only when it ends, after the
                    // values below are parsed.
                    StartWheelRotation();
                    try
                    {
                        string innerwheelresult = param.GetUtfString("innerwheelresult");
                        if (innerwheelresult != null)
                        {
                            DestFinalWheelPosition(innerwheelresult);
                        }
                        string bonusResult = param.GetUtfString("bonus");
                        string bonus = param.GetUtfString("bonusamount");
                        string bonuscomboamt = param.GetUtfString("bonuscomboamount");
                        // TryParse leaves 0 when a value is missing or not a number, so such a
                        // reply counts as no bonus.
                        int.TryParse(bonusResult, out m_indexBonusResult);
                        int.TryParse(bonus, out bonusAmt);
                        int.TryParse(bonuscomboamt, out comboBonus);
                    }
                    catch (Exception)
                    {
                        checkNetwork1();
                    }
                    m_winAmt = param.GetUtfString("winamount");
                    try
                    {
                        // The new balance waits in arrivedBalance until the wheel stops. If
                        // parsing fails, dBalance is set to -1 and arrivedBalance keeps its
                        // previous value.
                        arrivedBalance = double.Parse(param.GetUtfString("realchips"));
                    }
                    catch (Exception)
                    {
                        dBalance = -1;
                    }
                    clr = false;
                }
            }

        }
        else if (cmd == "refreshChips")
        {
            Scene currentScene = SceneManager.GetActiveScene();
            bool boo = isWaitingForResponse;
            // Refresh messages are ignored while a spin is waiting for its reply.
            if (currentScene.name == loadLevelLabel && boo == false)
            {
                // Blocks history, rules, spin, clear, rebet, double and odd/even until the refresh
                // is accepted or a round ends.
                isRefreshChips = true;
                // During a spin, or before the table is ready, only the new balance is stored, for
                // SetWinAmount. Otherwise the amount waits for the refresh button, and each later
                // message adds to it.
                if (bIsWheelRotating || !IsReady)
                {
                    tempDBalance = param.GetDouble("realchips");
                }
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
                        double tempR = param.GetDouble("refreshAmount");
                        refreshAmt += tempR;
                    }
                }
            }
        }
        else if (cmd == "comment")
        {
            // The keys are read but nothing is done with them.
            var sfsArray = param.GetKeys();
        }
    }

    /// <summary>
    /// Writes ten times each payout with two decimals; 1.5 shows as "15.00". An index past
    /// payoutLabels is caught and logged, and the loop carries on.
    /// </summary>
    void UpdatePayoutWithLabels(List<double> payouts)
    {
        for(int i = 0; i < payouts.Count;i++)
        {
            try
            {
                payoutLabels[i].text = ((10 * payouts[i])).ToString("F2");
            }
            catch (Exception e)
            {
                Debug.Log("exception coming " + e.Message);
            }
        }
    }

    /// <summary>
    /// Sends the whole allBets array under key "MDOS" in an "MD" extension request to the last
    /// joined room.
    /// </summary>
    public override void SendBetDetails(bool bEmpty = false)
    {
        SFSObject sfsobj = new SFSObject();
        sfsobj.PutSFSArray("MDOS", allBets);
        sfxServer.Send(new ExtensionRequest("MD", sfsobj, sfxServer.LastJoinedRoom));
    }

    /// <summary>
    /// int.Parse throws on a non-numeric value; in OnGameMoveResponse that lands in the catch that
    /// shows the network alert.
    /// </summary>
    public void DestFinalWheelPosition(string r1Pos)
    {
        baseWheel.NumberToStop = int.Parse(r1Pos);
        RW_Result = r1Pos;
    }

    /// <summary>
    /// Lights the winning region, then records the result. While free slots remain, the next one is
    /// revealed; once all are used, each slot copies its right neighbour and the newest result goes
    /// into the last slot.
    /// </summary>
    void UpdateHistoryBar()
    {
        int res = int.Parse(RW_Result);
        blinkBetRegion();
        if (m_prevResultCount < m_prevResults.Length)
        {
            RWHistoryResult lastHistoryResult = m_prevResults[m_prevResultCount];
            lastHistoryResult.gameObject.SetActive(true);
            lastHistoryResult.background.sprite = bingoAtlas.GetSpriteOfName("Bet" + RW_Result);
            lastHistoryResult.SetResult(RW_Result, bonusStrings[m_indexBonusResult], numberColors[res]);
            // Called before the count increments, so it greens the slot just filled.
            resetPrevResultHighlight(true);
            m_prevResultCount++;
        }
        else
        {
            for (int it = 0; it < m_prevResults.Length - 1; it++)
            {
                m_prevResults[it].background.sprite = bingoAtlas.GetSpriteOfName("Bet" + m_prevResults[it + 1].textResult.text.Trim());
                m_prevResults[it].SetResult(m_prevResults[it + 1]);
            }
            m_prevResults[m_prevResults.Length - 1].background.sprite = bingoAtlas.GetSpriteOfName("Bet" + res.ToString());
            m_prevResults[m_prevResults.Length - 1].SetResult(RW_Result, bonusStrings[m_indexBonusResult], numberColors[res]);
            resetPrevResultHighlight(true);
        }
    }

    void blinkBetRegion()
    {
        // Started by name so that stopBlinkResult can stop it by name.
        StartCoroutine("blinkResult");
    }
    /// <summary>
    /// Stops the blink and leaves the winning region white; it does nothing before the first
    /// result.
    /// </summary>
    private void stopBlinkResult()
    {
        if (RW_Result != null)
        {
            StopCoroutine("blinkResult");
            var res = int.Parse(RW_Result);
            betRegions[res].GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
    }
    /// <summary>
    /// Flashes the winning region green and white every 0.3 seconds; the loop runs until
    /// stopBlinkResult stops it.
    /// </summary>
    IEnumerator blinkResult()
    {
        int res = int.Parse(RW_Result);
        float timer = 0;
        timer += Time.deltaTime;
        while (timer > 0)
        {
            betRegions[res].GetComponent<Image>().color = Color.green;
            yield return new WaitForSeconds(0.3f);
            betRegions[res].GetComponent<Image>().color = Color.white;
            yield return new WaitForSeconds(0.3f);
        }
    }


    /// <summary>
    /// true greens the newest history slot and false turns it white again. Slot 11 is used once
    /// more than 11 results are counted; otherwise the slot index follows m_prevResultCount (for
    /// example, after 5 results the false path whitens slot 4).
    /// </summary>
    void resetPrevResultHighlight(bool flag)
    {
        if (flag)
        {
            if (m_prevResultCount > 11)
            {
                m_prevResults[11].background.color = new Color(0, 1, 0, 1);
            }
            else
            {
                m_prevResults[m_prevResultCount].background.color = new Color(0, 1, 0, 1);
            }
        }
        else
        {
            if (m_prevResultCount > 11)
            {
                m_prevResults[11].background.color = new Color(1, 1, 1, 1);
            }
            else if (m_prevResultCount != 0)
            {
                m_prevResults[m_prevResultCount - 1].background.color = new Color(1, 1, 1, 1);
            }
        }
    }

    /// <summary>
    /// Sends the table's bets if every gate passes: no pending refresh, table ready, not in rebet
    /// state, and the total at least minBetAmount.
    /// </summary>
    public void SendBetInfo()
    {
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        if (IsReady)
        {
            if (IsRebet)
            {
                ShowAlert("Please click on Rebet button", true);
                return;
            }
            if (totalBet < minBetAmount)
            {
                ShowAlert("Minimum bet amount is: " + minBetAmount, true);
            }
            else
            {
                // In rebet-and-spin state the table's stake has not been charged yet, so it is
                // deducted here, or the spin is refused.
                if (bIsRebetNSpinOn)
                {
                    if (dBalance - totalBet >= 0)
                    {
                        dBalance -= totalBet;
                        balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
                    }
                    else
                    {
                        Debug.Log("Not Enought Balance");
                        ShowAlert("Not Enough Balance!", true);
                        return;
                    }
                }
                // Only sends when the wheel is idle, a chip is selected, at least one bet exists,
                // and balance plus stake reaches the minimum.
                if (bIsWheelRotating == false && betAmt != 0 && allBetsInfo.Count > 0 && (dBalance + totalBet) >= minBetAmount)
                {
                    results.ClearBet();
                    lastWin.text = "";
                    bIsWheelRotating = true;
                    isWaitingForResponse = true;
                    SendBetDetails();
                    spinButton.gameObject.SetActive(false);
                    EnableClearButton(false);
                    EnableDoubleButton(false);
                    EnableHistoryButton(false);
                    EnableRulesButton(false);
                    EnableAutoSpinButton(false);

                    // During an auto-spin series the stop button replaces spin.
                    if (indexAutoSpin > 0)
                    {
                        stopAutoSpinButton.gameObject.SetActive(true);
                        spinButton.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears any alert and spins. It records the stake as prevBetTotal and marks the chips as last
    /// round's, so the next edit to the table charges them again.
    /// </summary>
    public override void StartWheelRotation()
    {
        HideAlertBox();
        RotateWheel();
        prevBetTotal = totalBet;
        bIsnewBet = false;
    }
    void RotateWheel()
    {
        bIsWheelRotating = true;
        StartCoroutine(StartBonusUpdating());
        baseWheel.StartRotating();
    }

    bool updateBonus;
    /// <summary>
    /// Cycles the bonus labels every 0.2 seconds until StopUpdatingBonus is called, then shows the
    /// real bonus label, plus its sprite when the index is above 0.
    /// </summary>
    IEnumerator StartBonusUpdating() 
    {
        updateBonus = true;
        var delay = new WaitForSeconds(0.2f);
        txtBonus.gameObject.SetActive(true);

        int indexBonus = 0;
        while (updateBonus)
        {
            txtBonus.text = bonusStrings[indexBonus++ % bonusStrings.Length];
            yield return delay;
        }

        txtBonus.text = bonusStrings[m_indexBonusResult];
        if (m_indexBonusResult > 0) 
        {
            imageBonus.sprite = bonusSprites[m_indexBonusResult];
            imageBonus.gameObject.SetActive(true);
        }
    }

    public override void StopUpdatingBonus()
    {
        updateBonus = false;
    }

    /// <summary>
    /// Selects a chip value. _chip is a 1-based index into betChips, and lastBetChip 0 means no
    /// chip was chosen yet. The chosen button is disabled and the previous one re-enabled.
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

    public void AddChip2()
    {
        AddChip(2, 1);
    }

    public void AddChip5()
    {
        AddChip(5, 2);
    }

    public void AddChip10()
    {
        AddChip(10, 3);
    }

    public void AddChip50()
    {
        AddChip(50, 4);
    }

    public void AddChip100()
    {
        AddChip(100, 5);
    }

    public void AddChip500()
    {
        AddChip(500, 6);
    }

    /// <summary>
    /// Removes entries from the end until allBets is empty, destroys every placed chip, and refunds
    /// the stake only if it was paid (bIsnewBet). The cleared total is kept in prevBetTotal, and
    /// the auto-spin count goes back to 1.
    /// </summary>
    protected override void ClearAllBetOnTable()
    {
        int counter = allBets.Size();
        int temp = allBets.Size() - 1;
        while (allBets.Size() != 0)
        {
            allBets.RemoveElementAt(temp);
            temp = allBets.Size() - 1;
        }
        foreach (var chip in allBetsInfo)
        {
            Destroy(chip.chipsPlaced.gameObject);
        }
        allBetsInfo.Clear();
        if (bIsnewBet)
        {
            dBalance += totalBet;
            balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
        }
        prevBetTotal = totalBet;

        totalBet = 0;
        bIsTableMaxBetLimit = false;
        totalBetLabel.text = "";
        lastWin.text = "";
        results.ClearBet();
        bIsRebetNSpinOn = false;
        spinButton.gameObject.SetActive(false);
        EnableClearButton(false);
        EnableDoubleButton(false);
        stopAutoSpinButton.gameObject.SetActive(false);
        indexAutoSpin = 0;
        txtAutoSpinAmount.text = "" + 1;
        EnableAutoSpinButton(true);
        bIsnewBet = true;
    }

    /// <summary>
    /// Finishes a round: shows the win, adds a history row for a real hand, and plays the win or
    /// try sound. The balance is set from the server figure, or from tempDBalance when a refresh
    /// arrived during the spin, and the table is left in rebet state.
    /// </summary>
    public void SetWinAmount()
    {
        lastWin.text = m_winAmt;
        m_sWon = m_winAmt;
        if (!handId.Equals("0"))
        {
            HandIdLabel.text = handId;
            HistoryContent();
        }
        else
        {
            HandIdLabel.text = "-----";
        }
        double winAmt = double.Parse(m_winAmt);
        if (winAmt > 0)
        {
            GetComponent<AudioSource>().clip = winSound;
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().clip = trySound;
            GetComponent<AudioSource>().Play();
        }
        ShowTweenLabel(winAmt);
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

        if(IsReady)
        {
            handId = "0";
            bIsRebetNSpinOn = true;
        }
    }

    /// <summary>
    /// Runs when the win display ends. A remaining count above 1 starts the next auto-spin if the
    /// balance covers the stake. For example, "5" leads to StartAutoSpin(4), and the series ends
    /// after the spin that leaves "1", five spins in all.
    /// </summary>
    private void ActivateMainWindow()
    {
        int autoSpinCount = int.Parse(txtAutoSpinAmount.text);
        if (autoSpinCount > 1)
        {
            bIsRebetNSpinOn = false;
            highlightBG.gameObject.SetActive(false);
            txtBonus.gameObject.SetActive(false);
            imageBonus.gameObject.SetActive(false);
            stopResultAnimation = true;

            stopAutoSpinButton.gameObject.SetActive(true);
            if (dBalance - totalBet >= 0)
            {
                autoSpinCount = autoSpinCount - 1;
                StartCoroutine(StartAutoSpin(autoSpinCount));
            }
            else
            {
                ShowAlert("Not Enough Balance!", true);
                ClearAllBet();
                stopAutoSpinButton.gameObject.SetActive(false);
                txtAutoSpinAmount.text = "" + 1;
                EnableWindows(true);
            }
        }
        else
        {
            stopAutoSpinButton.gameObject.SetActive(false);
            ActivateRebet();
            EnableWindows(true);
        }
    }

    /// <summary>
    /// Ends the round in rebet state: only Rebet is offered and the auto-spin selection goes back
    /// to the first option.
    /// </summary>
    void ActivateRebet()
    {
        rebetButton.gameObject.SetActive(true);
        doubleButton.gameObject.SetActive(false);
        indexAutoSpin = 0;
        bIsRebetNSpinOn = true;
        ShowAlert("Please click on Rebet", true);
    }

    /// <summary>
    /// Wheel-stop hook. Turns off audio looping, shows the win (outside free-spin and bonus
    /// rounds), updates the history bar, and then hides clear and double.
    /// </summary>
    public override void CheckIfWheelHasStop()
    {
        GetComponent<AudioSource>().loop = false;
        bIsWheelRotating = false;
        if (!handId.Equals("0"))
        {
            HandIdLabel.text = handId;
        }
        if (!bFreeSpins && !bBonus)
        {
            SetWinAmount();
        }
        UpdateHistoryBar();
        EnableWoRWheel(false);
    }

    /// <summary>
    /// Waits 1 second. If the stop button was hidden meanwhile, the series ends in rebet state.
    /// Otherwise the blink is stopped and the same bets are sent again; when this is the last spin,
    /// the stop button is hidden.
    /// </summary>
    IEnumerator StartAutoSpin(int autoSpinCount)
    {
        yield return new WaitForSeconds(1f);
        if (!stopAutoSpinButton.gameObject.activeSelf)
        {
            ActivateRebet();
            EnableWindows(true);
            yield break;
        }
        stopBlinkResult();
        SendBetInfo();
        resetPrevResultHighlight(false);
        txtAutoSpinAmount.text = "" + autoSpinCount;
        if (autoSpinCount == 1)
        {
            stopAutoSpinButton.gameObject.SetActive(false);
        }
    }
    void EnableClearButton(bool bEnabled)
    {
        clearButton.gameObject.SetActive(bEnabled);
    }

    void EnableDoubleButton(bool bEnabled)
    {
        doubleButton.gameObject.SetActive(bEnabled);
    }

    /// <summary>
    /// Each arrow is usable only when there is an option in its direction; disabling locks both.
    /// </summary>
    void EnableAutoSpinButton(bool enable)
    {
        if (enable)
        {
            autoDecreaseButton.interactable = (indexAutoSpin > 0);
            autoIncreaseButton.interactable = (indexAutoSpin < autoSpinOption.Length - 1);
        }
        else
        {
            autoDecreaseButton.interactable = false;
            autoIncreaseButton.interactable = false;
        }
    }

    /// <summary>
    /// Does nothing when the History button is hidden; otherwise it sets whether the button can be
    /// clicked and greys it when disabled.
    /// </summary>
    void EnableHistoryButton(bool bEnabled)
    {
        if (Historybutton.gameObject.activeSelf)
        {
            Historybutton.interactable = bEnabled;
            if (bEnabled)
            {
                Historybutton.GetComponentInChildren<Image>().color = Color.white;
            }
            else
            {
                Historybutton.GetComponentInChildren<Image>().color = Color.grey;
            }
        }
    }

    void EnableRulesButton(bool bEnabled)
    {
        if (Rulesbutton.gameObject.activeSelf)
        {
            Rulesbutton.interactable = bEnabled;
            if (bEnabled)
            {
                Rulesbutton.GetComponentInChildren<Image>().color = Color.white;
            }
            else
            {
                Rulesbutton.GetComponentInChildren<Image>().color = Color.grey;
            }
        }
    }

    void EnableWoRWheel(bool bEnabled)
    {
        EnableClearButton(bEnabled);
        EnableDoubleButton(bEnabled);
    }
    void EnableWindows(bool bEnabled)
    {
        EnableHistoryButton(bEnabled);
        EnableRulesButton(bEnabled);
    }

    /// <summary>
    /// True while an alert or win screen is showing; new temporary alerts are dropped until it
    /// clears.
    /// </summary>
    bool bMsgDirty = false;
    /// <summary>
    /// Returns true when the balance covers last round's stake. Otherwise it clears the table, with
    /// no refund since that stake was never charged again, and returns false.
    /// </summary>
    bool checkNclearRebet()
    {
        bool result = false;
        if (dBalance < prevBetTotal)
        {
            ClearAllBetOnTable();
        }
        else
        {
            result = true;
        }
        return result;
    }
    /// <summary>
    /// A temporary alert is dropped while another message is showing and hides itself after 2
    /// seconds. A non-temporary one always replaces the current text and stays until HideAlertBox
    /// runs, blocking temporary alerts meanwhile.
    /// </summary>
    public override void ShowAlert(string msg, bool temp = true)
    {
        if (!bMsgDirty || !temp)
        {
            bMsgDirty = true;
            alertBox.gameObject.SetActive(true);
            alertBox.GetComponentInChildren<Text>().text = msg;
            if (temp)
            {
                StartCoroutine("HideAlert");
            }
        }
    }

    /// <summary>
    /// Run by name so that ShowTweenLabel can cancel a pending hide before it shows a win.
    /// </summary>
    IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(2);
        HideAlertBox();
    }
    private void HideAlertBox()
    {
        if (alertBox.gameObject.activeSelf)
        {
            alertBox.gameObject.SetActive(false);
            bMsgDirty = false;
        }
    }
    /// <summary>
    /// Starts the light animation. On a win it clears any alert and picks the bonus or normal win
    /// screen, passing the summed bonus, then plays it. ResetWinScreen continues the round about
    /// 2.2 seconds later.
    /// </summary>
    public void ShowTweenLabel(double winAmt)
    {
        highlightBG.gameObject.SetActive(true);
        StartCoroutine(PlayResultAnimation());

        if (winAmt > 0)
        {
            if (bMsgDirty)
            {
                StopCoroutine("HideAlert");
                HideAlertBox();
            }
            bMsgDirty = true;
            winLabel.text = m_winAmt;
            if (m_indexBonusResult > 0)
            {
                m_currentWinScreen = bonuWinScreen.GetComponent<RWWinScreen>();
                m_totalBonusAmount = bonusAmt + comboBonus;
                bonusAmt = 0;
                comboBonus = 0;
            }
            else
            {
                m_currentWinScreen = winScreen.GetComponent<RWWinScreen>();
            }

            //Assigning the Actual win Amount
            m_currentWinScreen.SetWinAmount(m_winAmt, bonusStrings[m_indexBonusResult], m_totalBonusAmount);
            m_currentWinScreen.GetComponent<Animator>().SetBool("Play", true);
        }
        m_totalBonusAmount = 0;
        StartCoroutine(ResetWinScreen());
    }

    /// <summary>
    /// Stops the win screen's animation if one is showing, waits a little longer, then moves to the
    /// next auto-spin or to rebet.
    /// </summary>
    IEnumerator ResetWinScreen()
    {
        yield return new WaitForSeconds(2.0f);
        if (bMsgDirty && m_currentWinScreen)
        {
            m_currentWinScreen.GetComponent<Animator>().SetBool("Play", false);
        }
        yield return new WaitForSeconds(0.2f);
        if (IsReady)
        {
            ActivateMainWindow();
        }
        bMsgDirty = false;
    }

    private bool stopResultAnimation;
    /// <summary>
    /// Cycles the light children through green, red and yellow every 0.4 seconds until
    /// stopResultAnimation is set by Rebet or ActivateMainWindow.
    /// </summary>
    IEnumerator PlayResultAnimation()
    {
        var animationColors = new Color[] { Color.green, Color.red, Color.yellow };
        stopResultAnimation = false;
        LightAnimation.gameObject.SetActive(true);
        if (m_indexBonusResult > 0)
        {
            BonusLightAnimation.gameObject.SetActive(true);
        }

        int counter = 0;
        var delay = new WaitForSeconds(0.4f);
        while (!stopResultAnimation)
        {
            var col = animationColors[counter++ % animationColors.Length];
            foreach (Transform child in LightAnimation)
            {
                child.GetComponent<Image>().color = col;
            }
            yield return delay;
        }
        LightAnimation.gameObject.SetActive(false);
        BonusLightAnimation.gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes one position's bet and chip. Outside rebet state the stake goes back to the balance.
    /// In rebet state the remaining chips are charged instead. For example, stacks of 10 and 20
    /// with balance 25, removing the 10, gives total 20 and balance 5; too little balance clears
    /// the table.
    /// </summary>
    public override void RemoveBet(int _betType, string _betPos)
    {
        SFSObject sfsobj = new SFSObject();
        int temp = 0;
        bool isFound = false;
        for (int i = 0; i < allBets.Size(); i++)
        {
            sfsobj = (SFSObject)allBets.GetSFSObject(i);
            if (sfsobj.GetInt(betType) == _betType && sfsobj.GetUtfString(betPosition) == _betPos)
            {
                if (!bIsRebetNSpinOn)
                {
                    double tempAmt = sfsobj.GetDouble(betAmount);
                    totalBet -= tempAmt;
                    totalBetLabel.text = (totalBet).ToString();
                    dBalance += tempAmt;
                }
                else
                {
                    double tempAmt = sfsobj.GetDouble(betAmount);
                    if (!bIsnewBet && dBalance < totalBet - tempAmt)
                    {
                        ClearAllBetOnTable();
                        return;
                    }
                    totalBet -= tempAmt;

                    if (!bIsnewBet)
                    {
                        prevBetTotal = 0;
                        dBalance -= totalBet;
                        bIsnewBet = true;
                        bIsRebetNSpinOn = false;
                    }
                    totalBetLabel.text = (totalBet).ToString();
                    prevBetTotal = totalBet;
                }
                balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
                Destroy(allBetsInfo[i].chipsPlaced.gameObject);
                temp = i;
                isFound = true;
                break;
            }
        }
        // The same index is removed from both lists to keep them aligned, and the table-limit flag
        // is lifted because the total has dropped.
        if (isFound)
        {
            allBets.RemoveElementAt(temp);
            allBetsInfo.RemoveAt(temp);
            if (bIsTableMaxBetLimit)
            {
                bIsTableMaxBetLimit = false;
            }
        }
        try
        {
            // With no bets left, spin, clear and double are hidden.
            if (allBets.Size() <= 0 || allBets == null)
            {
                spinButton.gameObject.SetActive(false);
                EnableClearButton(false);
                EnableDoubleButton(false);
            }
        }
        catch (Exception)
        {

        }
    }

    public void ClearAllBet()
    {
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        if (IsRebet)
        {
            ShowAlert("Please click on Rebet button", true);
        }
        else
        {
            // The table is cleared unless a spin is both rotating and waiting for its reply.
            if (!bIsWheelRotating || !isWaitingForResponse)
            {
                results.ClearBet();
                ClearAllBetOnTable();
                resetPrevResultHighlight(false);
                stopBlinkResult();
                highlightBG.gameObject.SetActive(false);
            }
        }
    }

    IEnumerator WaitAndClear()
    {
        yield return new WaitForSeconds(0f);
        ClearAllBetOnTable();
    }

    /// <summary>
    /// Leaves rebet state and resets the result visuals. When the wheel is idle and the balance
    /// covers the stake, last round's total is charged again and spin is offered; otherwise the
    /// table is cleared.
    /// </summary>
    public void Rebet()
    {
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        lastWin.text = "";
        rebetButton.gameObject.SetActive(false);
        bIsRebetNSpinOn = false;
        highlightBG.gameObject.SetActive(false);
        txtBonus.gameObject.SetActive(false);
        imageBonus.gameObject.SetActive(false);
        stopResultAnimation = true;
        resetPrevResultHighlight(false);
        EnableAutoSpinButton(true);
        if (!bIsWheelRotating)
        {
            if ((dBalance - totalBet) >= 0)
            {
                dBalance -= totalBet;
                // The "00.00" format pads to two integer digits, so 5.5 shows as "05.50".
                balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
                bIsnewBet = true;
                results.ClearBet();
                bIsRebetNSpinOn = false;
                spinButton.gameObject.SetActive(true);
                EnableClearButton(true);
                EnableDoubleButton(true);
            }
            else
            {
                ShowAlert("Insufficient Balance", true);
                spinButton.gameObject.SetActive(false);
                EnableClearButton(false);
                EnableDoubleButton(false);
                ClearAllBet();
                stopBlinkResult();
                return;
            }
        }
        stopBlinkResult();
        HandIdLabel.text = "";
    }

    /// <summary>
    /// True when doubling any stack would exceed its own maximum; for example, 30 with maximum 50
    /// gives 60.
    /// </summary>
    public bool isAnyBetReachedMaxBet()
    {
        bool flag = false;
        SFSObject obj1 = new SFSObject();
        for (int i = 0; ((i < allBets.Size()) && !flag); i++)
        {
            obj1 = (SFSObject)allBets.GetSFSObject(i);
            double chipsAmt = obj1.GetDouble(betAmount);
            double maxLimit = 0 + obj1.GetInt(maxbetlimit);
            if ((chipsAmt * 2) > maxLimit)
            {
                flag = true;
            }
        }
        return flag;
    }
    /// <summary>
    /// odd picks indexes 1, 3, 5 and so on, and even picks 0, 2, 4. Each chosen region is run
    /// through checkValidness with the current chip, stopping at the first failure, whose alert is
    /// shown.
    /// </summary>
    bool isAnyOddEvenBetReachedMaxBet(bool odd)
    {
        bool flag = false;
        SFSObject obj1 = new SFSObject();
        for (int i = 0; i < betRegions.Length; i++)
        {
            bool isValid = false;
            if (odd)
            {
                isValid = (((i + 1) % 2) == 0);
            }
            else
            {
                isValid = ((i % 2) == 0);
            }
            if (isValid)
            {
                var region = betRegions[i];
                if (!checkValidness(region.BetTypeNumber, region.BetPos, region.minBetLimit, region.maxBetLimit, this.betAmt))
                {
                    flag = true;
                    break;
                }
            }
        }
        return flag;
    }

    /// <summary>
    /// Doubles every stack. When last round's stake is unpaid, the balance must cover twice the
    /// total: the old stake is charged first and the doubling charges again per bet.
    /// </summary>
    public void DoubleBet()
    {
        if (bIsWheelRotating || isWaitingForResponse)
        {
            ShowAlert("Please Wait", true);
            return;
        }
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        if (IsRebet)
        {
            ShowAlert("Please click on Rebet button", true);
        }
        else
        {
            if ((dBalance - totalBet) >= 0)
            {
                if ((totalBet + totalBet) > maxTotalBetLimit)
                {
                    ShowAlert("Double Bet Can't be done, due to Max Bet Limit ", true);
                    return;
                }
                if (isAnyBetReachedMaxBet())
                {
                    ShowAlert("Max Bet limit would be exceeded for one or more bets", true);
                    return;
                }
                if ((dBalance - totalBet) >= 0 && !bIsnewBet)/* Condition to add the bets on top, if Bet is Already Placed */
                {
                    if ((dBalance - totalBet - totalBet) < 0)
                    {
                        ShowAlert("Insufficient balance to Double", true);
                        return;
                    }
                    dBalance -= totalBet;
                }
                bIsnewBet = true;
                results.ClearBet();
                lastWin.text = "";
                bIsRebetNSpinOn = false;

                SFSObject sfsobj1 = new SFSObject();
                for (int i = 0; i < allBets.Size(); i++)
                {
                    double actualAmt = (allBets.GetSFSObject(i) as SFSObject).GetDouble(betAmount);
                    if (totalBet >= maxTotalBetLimit)
                    {
                        ShowAlert("Total Max Bet Limit Reached!", true);
                        return;
                    }
                    // A stack already at its maximum is skipped. A stack that doubling would push
                    // to or past its maximum is only topped up; for example, 30 with maximum 50
                    // adds 20.
                    if (actualAmt == allBetsInfo[i].maxBet)
                    {
                        ShowAlert("Max Bet Limit Reached!", true);
                        continue;
                    }
                    else
                    {
                        double mul = actualAmt;

                        /* 
                         * Checking whether the Total Bet Amount Value is
                         * Greater Than Max Allowed Bet
                         */
                        if ((actualAmt + actualAmt) >= allBetsInfo[i].maxBet)
                        {
                            mul = allBetsInfo[i].maxBet - actualAmt;
                            totalBet += mul;
                            actualAmt = allBetsInfo[i].maxBet;
                            dBalance -= mul;
                            // Stops at the first bet that drives the balance below zero; bets
                            // handled before it keep their new amounts.
                            if (dBalance < 0)
                            {
                                return;
                            }
                            balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
                        }
                        else
                        {
                            totalBet += actualAmt;
                            dBalance -= actualAmt;
                            if (dBalance < 0)
                            {
                                return;
                            }
                            balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
                            actualAmt += actualAmt;
                        }

                        // If the table total passed its limit, this stack is cut so the total
                        // equals the limit, and the table is flagged as full.
                        if (totalBet > maxTotalBetLimit)
                        {
                            actualAmt = maxTotalBetLimit - (totalBet - actualAmt);
                            totalBet = maxTotalBetLimit;
                            bIsTableMaxBetLimit = true;
                        }
                        totalBetLabel.text = (totalBet).ToString();
                        UpdatePlacedChip(allBetsInfo[i].chipsPlaced, actualAmt);
                        allBets.GetSFSObject(i).PutDouble(betAmount, actualAmt);
                    }

                }
            }
            else
            {
                if ((dBalance - totalBet) <= 0)
                    ShowAlert("Insufficient balance to Double", true);

            }
        }
    }

    /// <summary>
    /// Places the current chip on every other region through AddSFSBetObject, which validates each
    /// placement again. The balance and table limit are pre-checked against five times the chip; a
    /// 10 chip needs 50.
    /// </summary>
    public void OddEvenBet(bool odd)
    {
        if (bIsWheelRotating || isWaitingForResponse)
        {
            ShowAlert("Please Wait", true);
            return;
        }
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        if (IsRebet)
        {
            ShowAlert("Please click on Rebet button", true);
        }
        else if (BetAmt == 0)
        {
            ShowAlert("Please select a Chip before placing bets!", true);
        }
        else
        {
            double tempOddEvenBetAmount;
            if (odd)
            {
                tempOddEvenBetAmount = BetAmt * 5;
            }
            else tempOddEvenBetAmount = BetAmt * 5;
            if ((dBalance - tempOddEvenBetAmount) >= 0)
            {
                if ((totalBet + tempOddEvenBetAmount) > maxTotalBetLimit)
                {
                    ShowAlert("Odd/Even Bet Can't be done, due to Max Bet Limit ", true);
                    return;
                }
                if (isAnyOddEvenBetReachedMaxBet(odd))
                {
                    ShowAlert("Max Bet limit would be exceeded for one or more bets", true);
                    return;
                }
                bIsnewBet = true;
                results.ClearBet();
                lastWin.text = "";
                bIsRebetNSpinOn = false;
                for (int i = 0; i < betRegions.Length; i++)
                {
                    bool isValid = false;
                    if (odd)
                    {
                        isValid = (((i + 1) % 2) == 0);
                    }
                    else
                    {
                        isValid = ((i % 2) == 0);
                    }
                    if (isValid)
                    {
                        var region = betRegions[i];
                        AddSFSBetObject(region);
                    }
                }
            }
            else
            {
                ShowAlert("Insufficient balance to Double", true);
            }
        }
    }

    /// <summary>
    /// The refresh button's handler: accepts the pending refreshed chips.
    /// </summary>
    public void RefreshChips()
    {
        stopBlinkRefresh();
    }
    /// <summary>
    /// Steps through autoSpinOption; from index 0 it moves to 1 and shows "3".
    /// </summary>
    public void IncreaseAutoSpin()
    {
        if (indexAutoSpin < (autoSpinOption.Length - 1))
        {
            txtAutoSpinAmount.text = "" + (autoSpinOption[++indexAutoSpin]);
        }
        EnableAutoSpinButton(true);
    }

    public void DecreaseAutoSpin()
    {
        if (indexAutoSpin > 0)
        {
            txtAutoSpinAmount.text = "" + (autoSpinOption[--indexAutoSpin]);
        }
        EnableAutoSpinButton(true);
    }

    /// <summary>
    /// Resets the count to the first option and hides the stop button, which StartAutoSpin reads as
    /// the signal to end the series.
    /// </summary>
    public void StopAutoSpin()
    {
        indexAutoSpin = 0;
        txtAutoSpinAmount.text = "" + (autoSpinOption[indexAutoSpin]);
        stopAutoSpinButton.gameObject.SetActive(false);
    }
    /// <summary>
    /// Started by name so that stopBlinkRefresh can stop it by name.
    /// </summary>
    void strtBlinkRefresh()
    {
        RefreshButton.gameObject.SetActive(true);
        StartCoroutine("blinkButton");
    }
    /// <summary>
    /// Adds the pending amount to the balance and re-splits it. For example, dBalance 100, fraction
    /// 0.5 and a refresh of 50 give SetBalanceAmout(150.5), so 150 and 0.5.
    /// </summary>
    void stopBlinkRefresh()
    {
        StopCoroutine("blinkButton");
        isRefreshChips = false;
        RefreshButton.GetComponent<Image>().color = Color.green;
        RefreshButton.gameObject.SetActive(false);
        dBalance += refreshAmt;
        refreshAmt = 0;
        SetBalanceAmout(dBalance + fractdBalance);
        isRefreshTaken = false;
    }

    /// <summary>
    /// Flashes the refresh button green and red every 0.4 seconds until stopBlinkRefresh stops it.
    /// </summary>
    IEnumerator blinkButton()
    {
        float timer = 0;
        timer += Time.deltaTime;
        while (timer > 0)
        {
            RefreshButton.GetComponent<Image>().color = Color.green;
            yield return new WaitForSeconds(0.4f);
            RefreshButton.GetComponent<Image>().color = Color.red;
            yield return new WaitForSeconds(0.4f);
        }
    }

    /// <summary>
    /// Leaves the room and sends a "getchips" request; nothing here changes the scene.
    /// </summary>
    public void LevelSelect()
    {
        sfxServer.Send(new LeaveRoomRequest());
        sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));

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
