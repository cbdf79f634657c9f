/*
 * Runs a single player's table for a wheel game over a SmartFoxServer connection. It places,
 * merges, doubles and removes chip bets, sends them as one extension request, and animates and
 * settles the result the server returns. Each bet is held twice: as an SFSObject in allBets, which
 * is sent to the server, and as a betInfo with its chip transform in allBetsInfo. Every edit in
 * this class keeps the two lists aligned index for index. A spin runs SendBetInfo and
 * SendBetDetails; then the "MR" response in OnGameMoveResponse starts the wheel and the multiplier
 * blinking, and CheckIfWheelHasStop settles the win, balance and history before ActivateMainWindow
 * offers a rebet or the next auto spin. Flags such as bIsnewBet, bIsRebetNSpinOn, isRefreshChips,
 * isWaitingForResponse and bIsWheelRotating decide which actions each button or key may take at
 * any moment.
 */
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// The class is not partial, so the fields used here without being declared (allBets, allBetsInfo,
/// totalBet, betAmt, prevBetTotal, maxTotalBetLimit, the wheel and the button references) come from
/// LCGameManager.
/// </summary>
public class LCLogic : LCGameManager
{
    public LCTeamSelector TeamSelector;

    [SerializeField] private Button spinButton;
    [SerializeField] private Button stopAutoSpinButton;
    [SerializeField] private Button clearButton;
    [SerializeField] private Button rebetButton;
    [SerializeField] private Button doubleButton;
    [SerializeField] private Button RefreshButton;
    [SerializeField] private Button autoIncreaseButton;
    [SerializeField] private Button autoDecreaseButton;
    [SerializeField] private Text txtAutoSpinAmount;
    [SerializeField] private Transform alertBox;
    [SerializeField] private Transform winScreen;
    [SerializeField] private Transform bonusScreen;
    [SerializeField] private Transform bonusScreenParent;

    [SerializeField] private TextMeshProUGUI bonusScreenText;
    [SerializeField] private Text winLabel;
    [SerializeField] private Text previousResultsLabel;
    [SerializeField] private Text balanceLabel;
    [SerializeField] private Text playerIDLabel;
    [SerializeField] private Text HandIdLabel;
    [SerializeField] private Text LblMessage;
    [SerializeField] private Image highlightBG;

    [SerializeField] private AudioClip clickSound;
    [SerializeField] private AudioClip spinSound;
    [SerializeField] private AudioClip trySound;
    [SerializeField] private AudioClip winSound;
    [SerializeField] private Text LblWinningHand;
    [SerializeField] private Text m_lPlayLabel;
    [SerializeField] private Text m_lWonLabel;
    [SerializeField] private Text m_lNoLabel;
    [SerializeField] private Text LbHandId;

    public Canvas m_Canvas;

    public string LC_Result { get; set; }
    public string m_sWon { get; set; }
    LCWinScreen m_currentWinScreen;
    public Text[] payoutLabels;

    private int bonusAmt, comboBonus;
    /// <summary>
    /// Thresholds that UpdatePlacedChip uses to pick a chip sprite: the sprite index is that of the
    /// largest entry not above the amount, so chips needs at least as many sprites as this array
    /// has entries.
    /// </summary>
    private int[] chipsAmount = { 2, 5, 10, 50, 100, 500 };
    /// <summary>
    /// double_dBalance is the last balance given to SetBalanceAmout. dBalance is its whole part,
    /// which local bets, refunds and checks change. fractdBalance is the remainder, which is only
    /// added back when the label is drawn.
    /// </summary>
    private double double_dBalance, dBalance, fractdBalance;
    public GameObject otherScript;
    BingoAtlas bingoAtlas;
    [SerializeField] private Sprite[] chips;
    private LCResults results;
    /// <summary>
    /// Balance from the latest spin response. SetWinAmount applies it after the wheel stops, unless
    /// a chip refresh arrived during the spin.
    /// </summary>
    private double arrivedBalance;
    private bool individualMaxFlag = false;
    private bool totalMaxFlag = false;
    /// <summary>
    /// Balance carried by a refreshChips message that arrived while the wheel was turning or the
    /// table was not ready. SetWinAmount uses it in place of arrivedBalance and then zeroes it.
    /// </summary>
    private double tempDBalance;
    /// <summary>
    /// Sum of refresh amounts waiting for the player to accept them. isRefreshTaken records that
    /// the first one has already started the blinking refresh button, so later ones only add to the
    /// sum.
    /// </summary>
    private double refreshAmt;
    private bool isRefreshTaken = false;
    /// <summary>
    /// Objects tagged Disable. SetClickButtons turns off all of their child buttons while the
    /// history or rules window is open.
    /// </summary>
    GameObject[] m_gDisableClick;
    /// <summary>
    /// flag becomes 1 after the first history entry, so every later entry is preceded by a blank
    /// separator line. count gives each entry its row number.
    /// </summary>
    int flag = 0;
    int count = 0;
    /// <summary>
    /// True while the chips on the table were placed and paid for locally since the last spin.
    /// StartWheelRotation sets it to false, after which the chips still show the previous stake.
    /// ClearAllBetOnTable refunds only when it is true, and an edit of a false table first charges
    /// the old stake again.
    /// </summary>
    private bool bIsnewBet = true;
    /// <summary>
    /// Hand id from the last spin response. SetWinAmount sets it back to "0" once a result has been
    /// settled.
    /// </summary>
    string handId;
    protected int numWheelStopMoving = 0;
    private AudioSource audioSrc;
    string loadLevelLabel = "LuckyCricket";

    /// <summary>
    /// Index into autoSpinOption for the spin count chosen by the player. 0 means a single spin,
    /// and SendBetInfo shows the stop-auto-spin button only when it is above 0.
    /// </summary>
    int indexAutoSpin = 0;
    [SerializeField]
    Text txtBonus;
    [SerializeField]
    Image imageBonus;

    [SerializeField] private Transform LightAnimation;
    [SerializeField] private Transform BonusLightAnimation;
    [SerializeField]
    private LCBetRegion[] betRegions;

    [SerializeField]
    private LCHistoryResult[] m_prevResults;
    [SerializeField]
    private Color[] numberColors;

    /// <summary>
    /// Number of history slots filled so far. It stops growing once every slot in m_prevResults is
    /// in use; after that UpdateHistoryBar shifts the entries left instead.
    /// </summary>
    private int m_prevResultCount = 0;
    [SerializeField]
    private Transform[] m_Multipliers;
    [SerializeField]
    private Text multiplierText;

    [SerializeField]
    private Sprite[] m_SelectionSprite;

    /// <summary>
    /// Last camera aspect seen by Update. SetWheelPosition chooses the wheel size from it.
    /// </summary>
    private float m_aspect;
    /// <summary>
    /// isDirty is set while the history or rules window is open, so the other one can't be opened
    /// on top of it. spinflag records whether the spin button was visible at the moment the window
    /// opened.
    /// </summary>
    bool isDirty = false;
    bool spinflag;
    bool bFreeSpins = false;
    bool bfsWheel = false;
    int freeSpinsRemaining;
    int freeSpinsResult;
    double freeSpinsWinAmt;
    int bonusResult;
    bool bBonus = false;
    bool clr = false;
    /// <summary>
    /// Win amount string from the last spin response. SetWinAmount reads it with double.Parse, so
    /// it must hold a number by then.
    /// </summary>
    string m_winAmt = "0";
    /// <summary>
    /// Smallest total stake that SendBetInfo will send.
    /// </summary>
    double minBetAmount = 2;
    /// <summary>
    /// Set from the moment a spin is sent until its "MR" response arrives. While it is set,
    /// refreshChips messages are ignored and DoubleBet and OddEvenBet refuse to act.
    /// </summary>
    bool isWaitingForResponse = false;
    LinkedList<string> prevResults = new LinkedList<string>();
    [SerializeField]
    List<int> m_UsedMultipliers = new List<int>();
    /// <summary>
    /// Spin counts offered by the auto-spin stepper. txtAutoSpinAmount shows the entry at
    /// indexAutoSpin, and ActivateMainWindow later reads the remaining count back from that label.
    /// </summary>
    int[] autoSpinOption = new int[8] { 1, 3, 5, 10, 25, 50, 100, 200 };
    Image m_LastSelected;
    /// <summary>
    /// True while the wheel spins. StartBonusUpdating and StartBlinkingMultipliers keep cycling
    /// until StopUpdatingBonus clears it.
    /// </summary>
    bool updateBonus = false;
    int m_indexBonusResult;
    /// <summary>
    /// Set while an alert or a win message is showing. A temporary ShowAlert call shows nothing new
    /// while it is set.
    /// </summary>
    bool bMsgDirty;
    /// <summary>
    /// Setting this ends PlayResultAnimation's colour loop at its next step.
    /// </summary>
    bool stopResultAnimation;
    private string bonusValue = "";
    /// <summary>
    /// Multipliers in shuffled order. Shuffle works in place and returns its argument, so this is
    /// the same list object as m_UsedMultipliers. Index i matches tile m_Multipliers[i] and caption
    /// bonusStrings[i].
    /// </summary>
    private List<int> SuffledValues = new List<int>();
    private string[] bonusStrings;
    public Button mainSpinBtn
    {
        get { return spinButton; }
    }
    public Button mainclearBtn
    {
        get { return clearButton; }
    }
    public Button maindoubleBtn
    {
        get { return doubleButton; }
    }
    public int m_totalBonusAmount { get; set; }
    /// <summary>
    /// Creates the dictionary that OnBetRegionCreated fills, and hides every history slot until
    /// UpdateHistoryBar gives it a result.
    /// </summary>
    private void Awake()
    {
        dictBetRegions = new Dictionary<LCBetRegion.BetType, List<LCBetRegion>>();
        for (int i = 0; i < m_prevResults.Length; i++)
        {
            m_prevResults[i].gameObject.SetActive(false);
        }
        BetAcceptFlag = true;
    }

    void Start()
    {
        // A failure to set the resolution is swallowed, so the rest of Start still runs.
        try
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        catch (System.Exception)
        {

        }
        results = GetComponent<LCResults>();
        // Needs a GameObject tagged NetworkManager in the scene. Its SFS client becomes sfxServer,
        // which carries every request and response in this class.
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        audioSrc = GetComponent<AudioSource>();
        sfxServer = networkManager.SfxServer;
        // From here on, every extension response reaches OnGameMoveResponse until OnDestroy
        // removes the listener.
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        allBets = new SFSArray();
        allBetsInfo = new List<LCGameManager.betInfo>();
        m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");
        bingoAtlas = otherScript.GetComponent<BingoAtlas>();

        HistoryWindow.SetActive(false);
        RulesWindow.SetActive(false);
        alertBox.gameObject.SetActive(false);
        RefreshButton.GetComponent<Image>().color = Color.green;
        RefreshButton.gameObject.SetActive(false);

        // Setting up the buttons is wrapped in a try block, so an exception here does not stop the
        // player id, balance and multiplier setup that follow.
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
        catch (System.Exception)
        {
        }

        playerIDLabel.text = networkManager.userID;
        HandIdLabel.text = "";
        StartCoroutine(GetBalance());

        previousResultsLabel.text = "";

        IsReady = true;
        // The multipliers are shuffled once, when the scene starts; every later spin uses that
        // same order and the same tile captions.
        SetObjectValues();
    }

    /// <summary>
    /// Polls the connection on every physics step. checkNetwork raises its alert only once.
    /// </summary>
    void FixedUpdate()
    {
        checkNetwork();
    }
    // Update is called once per frame
    void Update()
    {
        if (m_aspect != Camera.main.aspect)
        {
            m_aspect = Camera.main.aspect;
        }
        if (!IsWindowOpened && IsReady)
        {
            if (Input.GetKeyDown(KeyCode.C))
            {
                if (clearButton.gameObject.activeSelf)
                    ClearAllBet();
            }
            else if (Input.GetKeyDown(KeyCode.D))
            {
                if (doubleButton.gameObject.activeSelf)
                    DoubleBet();
            }
            else if (Input.GetKeyDown(KeyCode.KeypadPeriod))
            {
                if (rebetButton.gameObject.activeSelf)
                    Rebet();
            }
            else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                if (spinButton.gameObject.activeSelf)
                    SendBetInfo();
            }
        }
    }
    /// <summary>
    /// Keeps the lost-connection alert from starting more than once. It is never set back to false
    /// in this class.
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
    void checkNetwork1()
    {
        showAlertBoxNW("Please Wait Network is not Responding", 2);
    }
    /// <summary>
    /// Type 2 also starts HideAlertNetwork, which hides the box after three seconds and calls
    /// networkManager.reLoadLoginScreen. Any other type only shows the message.
    /// </summary>
    void showAlertBoxNW(string msg, int type)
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
        yield return new WaitForSeconds(3F);
        hideAlertBox();
        networkManager.reLoadLoginScreen();

    }
    void hideAlertBox()
    {
        alertBox.gameObject.SetActive(false);
        alertBox.GetComponentInChildren<Text>().text = "";
    }

    /// <summary>
    /// The first threshold the aspect reaches sets the size. For example, 16:9 (about 1.78) gives
    /// 580, 16:10 (1.6) gives 575, 3:2 gives 555, 4:3 (about 1.33) gives 490, and anything below
    /// 1.25 gives 515.
    /// </summary>
    private void SetWheelPosition()
    {
        var pos = wheelPanel.GetComponent<RectTransform>();
        if (m_aspect >= 1.7)
            pos.sizeDelta = new Vector3(580, 580);
        else if (m_aspect >= 1.6)
            pos.sizeDelta = new Vector3(575, 575);
        else if (m_aspect >= 1.5)
            pos.sizeDelta = new Vector3(555, 555);
        else if (m_aspect >= 1.25)
            pos.sizeDelta = new Vector3(490, 490);
        else
            pos.sizeDelta = new Vector3(515, 515);
    }
    /// <summary>
    /// Groups regions by bet type. The first region of a type creates that type's list, and later
    /// regions are appended to it.
    /// </summary>
    public override void OnBetRegionCreated(LCBetRegion region)
    {
        List<LCBetRegion> l;
        if (!dictBetRegions.TryGetValue(region.betType, out l))
        {
            l = new List<LCBetRegion>();
            dictBetRegions.Add(region.betType, l);
        }
        l.Add(region);
    }

    private void OnDestroy()
    {
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    /// <summary>
    /// Adds one row to five parallel text columns (row number, hand id, stake, win and result
    /// name). Every column gets the same number of newlines, so the rows stay aligned.
    /// </summary>
    public void HistoryContent()
    {

        if (flag != 0)
        {
            LbHandId.text += "\n";
            LblWinningHand.text += "\n";
            m_lPlayLabel.text += "\n";
            m_lWonLabel.text += "\n";
            m_lNoLabel.text += "\n";
        }
        // A normal spin, or a free spin, gets a numbered row with its stake. While free spins
        // remain the win shows "-", and the last free spin shows m_sWon.
        if (!bfsWheel || bFreeSpins)
        {
            count++;
            m_lNoLabel.text += "\n" + count;
            LbHandId.text += "\n" + handId;
            m_lPlayLabel.text += "\n" + totalBet;
            if (!bFreeSpins)
                m_lWonLabel.text += "\n" + m_sWon;
            else if (freeSpinsRemaining > 0)
                m_lWonLabel.text += "\n" + "-";
            else
                m_lWonLabel.text += "\n" + m_sWon;
        }
        else
        {
            // Any other case gets a row with no number, no hand id and "-" as the stake, with only
            // the win filled in.
            m_lNoLabel.text += "\n";
            LbHandId.text += "\n";
            m_lWonLabel.text += "\n" + m_sWon;
            m_lPlayLabel.text += "\n" + "-";
        }
        // LC_Result indexes the names returned by TeamSelector. With result 4 and multiplier 3,
        // the row shows the name at index 4 followed by " (3X)".
        LblWinningHand.text += "\n" + getResultName(int.Parse(LC_Result));
        Debug.Log("bonus index:" + m_indexBonusResult);
        if (m_indexBonusResult > 0)
        {
            LblWinningHand.text += " (" + m_indexBonusResult + "X)";
        }
        flag = 1;
    }

    string getResultName(int no)
    {
        return TeamSelector.GiveTeamPlayerName()[no];
    }
    /// <summary>
    /// Refused while the rules window is open or a chip refresh is waiting. Otherwise it records
    /// whether the spin button was showing, so that closing the window can restore the bet buttons.
    /// </summary>
    public void ShowHistory()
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
            spinflag = true;
        else
            spinflag = false;
        DisplayHistory(true);
    }
    public void HideHistory()
    {
        DisplayHistory(false);
        isDirty = false;
    }
    /// <summary>
    /// While a rebet is pending, only the rebet button is toggled. Otherwise the spin, clear,
    /// double and auto-spin controls are hidden on opening, and on closing they come back only if
    /// spinflag shows they were visible before.
    /// </summary>
    private void DisplayHistory(bool bShow)
    {
        HistoryWindow.gameObject.SetActive(bShow);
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
            spinflag = true;
        else
            spinflag = false;
        DisplayRules(true);
    }
    public void HideRules()
    {
        DisplayRules(false);
        isDirty = false;
    }
    /// <summary>
    /// Does the same as DisplayHistory, but toggles the history button rather than the rules
    /// button, and sets IsWindowOpened before changing anything else.
    /// </summary>
    private void DisplayRules(bool bShow)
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
    /// Switches the Button components off instead of hiding them, so the table stays visible behind
    /// an open window but can't be clicked.
    /// </summary>
    private void SetClickButtons(bool bEnable)
    {
        foreach (GameObject g in m_gDisableClick)
        {
            var buttons = g.GetComponentsInChildren<Button>();
            foreach (var button in buttons)
            {
                button.enabled = bEnable;
            }
        }
    }
    /// <summary>
    /// Copies networkManager.DRealChips into the balance fields and label at once; the log line
    /// runs one frame later.
    /// </summary>
    IEnumerator GetBalance()
    {
        float timer = 0.0f;
        timer += Time.deltaTime;
        SetBalanceAmout(networkManager.DRealChips);

        yield return null;
        Debug.Log("Balance: " + dBalance + ":" + networkManager.DRealChips);
    }

    /// <summary>
    /// Splits a balance into its whole and fractional parts. For example, 123.45 gives dBalance 123
    /// and fractdBalance 0.45, and the label shows "123.45".
    /// </summary>
    void SetBalanceAmout(double _balanceAmt)
    {
        double_dBalance = _balanceAmt;
        Debug.Log("F:" + double_dBalance);

        dBalance = (int)double_dBalance;
        Debug.Log("FD:" + dBalance);

        fractdBalance = double_dBalance - dBalance;
        Debug.Log("FDDDD:" + fractdBalance);

        balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance) ?? "";

    }
    IEnumerator reLoadLoginScreen()
    {
        yield return new WaitForSeconds(3F);
        ShowAlert("ReLogin Again", true);
        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// Runs every check and shows an alert for each one that fails, but while an alert is up
    /// ShowAlert ignores new temporary messages, so only the first failure is seen. The result is
    /// false if any check failed.
    /// </summary>
    bool checkValidness(int bettype, string betpos, int minBet, int maxBet, double betAmt)
    {
        Debug.Log("total bet:" + dBalance + ":::" + betAmt + ":" + minBet + ":" + maxBet);
        bool isValid = true;
        if (totalBet >= maxTotalBetLimit)
        {
            ShowAlert("Total Max Bet Limit Reached!", true);
            isValid = false;
        }
        if (betAmt > dBalance)
        {
            ShowAlert("Insufficient Balance To Place Bet", true);
            isValid = false;
        }

        // Checks the position's stake after this chip is added. For example, with minBet 5, 2
        // already on the position and a chip of 2, the total is 4, which is below 5, so the check
        // fails.
        if ((getBetAmtOnPos(bettype, betpos) + betAmt) < minBet)
        {
            if (dBalance < minBet)
                ShowAlert("Insufficient Balance To Place Bet", true);
            else
                ShowAlert("Minimum play amount is " + minBet + " Board Bet position", true);
            isValid = false;
        }
        // The maximum check looks at the position's current stake without the new chip.
        // Overshooting by the chip itself is caught later in AddSFSBetObject and
        // CheckForOverrideBet.
        if (getBetAmtOnPos(bettype, betpos) >= maxBet)
        {
            ShowAlert("Maximum play amount is " + maxBet + " Board Bet position", true);
            isValid = false;

        }
        return isValid;

    }
    /// <summary>
    /// Adds up the amounts of every allBets entry that matches both the position string and the bet
    /// type. It returns 0 when none match.
    /// </summary>
    double getBetAmtOnPos(int bettype, string betPos)
    {
        double rsgultAmt = 0;
        SFSObject allButObj = new SFSObject();
        for (int i = 0; i < this.allBets.Size(); i++)
        {
            allButObj = ((SFSObject)allBets.GetSFSObject(i));
            if (betPos == allButObj.GetUtfString(betPosition) && bettype == allButObj.GetInt(betType))
            {
                rsgultAmt += allButObj.GetDouble(betAmount);
            }
        }
        return rsgultAmt;
    }
    /// <summary>
    /// Entry point when the player clicks a region. After the state guards and checkValidness, it
    /// either adds the chip to an existing bet on that position through CheckForOverrideBet or
    /// creates a new chip, betInfo and SFSObject.
    /// </summary>
    public override void AddSFSBetObject(LCBetRegion betRegion)
    {
        if (stopAutoSpinButton.IsActive())
        {
            ShowAlert("Please Wait! ", true);
            return;
        }
        if (bIsRebetNSpinOn)
        {
            ShowAlert("Please Click on Rebet button", true);
            return;
        }
        if (checkValidness(betRegion.BetTypeNumber, betRegion.BetPos, betRegion.minBetLimit, betRegion.maxBetLimit, betAmt))
        {
            // The table still shows the last spin's stake. If the balance covers prevBetTotal,
            // that stake is charged again and kept; if not, checkNclearRebet clears the table
            // before the new chip goes down.
            if (bIsnewBet == false)
            {
                if (checkNclearRebet())
                {
                    totalBet = prevBetTotal;
                    dBalance -= totalBet;
                }
                prevBetTotal = 0;
                bIsnewBet = true;
                bIsRebetNSpinOn = false;
            }

            var amt = betAmt;
            // A chip above the position's maximum is rejected outright; the clamped amount is not
            // used.
            if (amt > betRegion.maxBetLimit)
            {
                amt = betRegion.maxBetLimit;
                ShowAlert("Maximum play amount is " + betRegion.maxBetLimit + " Board Bet position", true);
                return;
            }
            // A chip larger than the balance is reduced to the balance if the position would then
            // still exceed its minimum. For example, a chip of 50 with a balance of 30, an empty
            // position and a minimum of 5 places 30.
            if (amt > dBalance)
            {
                if ((getBetAmtOnPos(betRegion.BetTypeNumber, betRegion.BetPos) + dBalance) > betRegion.minBetLimit)
                    amt = dBalance;
                else
                {
                    ShowAlert("Insufficient balance to play", true);
                    return;
                }
            }
            //check for override Bet
            if (!CheckForOverrideBet(betRegion.BetPos, betRegion.BetTypeNumber, amt, betRegion.maxBetLimit))
            {
                // Only reached when the position has no bet yet. The new chip must keep totalBet
                // within maxTotalBetLimit.
                if ((totalBet + amt) > maxTotalBetLimit)
                {
                    ShowAlert("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip", true);
                    return;
                }
                totalBet += amt;

                totalBetLabel.text = totalBet + "";
                dBalance -= amt;
                balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance) ?? "";

                var chip = Instantiate(chipPlacedPrefab) as Transform;
                chip.localScale = new Vector3(1f, 1f, 1f);
                // The chip is placed on the region's child named BetPos, so every region needs
                // that child.
                var placeholder = betRegion.transform.Find("BetPos");
                chip.SetParent(placeholder);
                chip.position = placeholder.position;
                chip.localScale = new Vector3(1f, 1f, 1f);

                UpdatePlacedChip(chip, amt);
                // allBetsInfo and allBets receive their entries together, so index i refers to the
                // same chip in both. CheckForOverrideBet, DoubleBet and RemoveBet depend on this.
                allBetsInfo.Add(new LCGameManager.betInfo(chip, betRegion.maxBetLimit, amt + "", (int)betRegion.betType, betRegion.BetPos));

                SFSObject allBetObj = new SFSObject();
                allBetObj.PutInt(betType, betRegion.BetTypeNumber);
                allBetObj.PutUtfString(betPosition, betRegion.BetPos);
                allBetObj.PutDouble(betAmount, amt);
                allBetObj.PutInt(maxbetlimit, betRegion.maxBetLimit);
                Debug.Log("Bet Type: " + (int)betRegion.betType + " BetPos: " + betRegion.BetPos + " betAmt: " + amt + ":BetTypeNum:" + betRegion.BetTypeNumber + ":BetPOsNumber:" + betRegion.BetPosNumber);
                allBets.AddSFSObject(allBetObj);

                try
                {
                    audioSrc.clip = clickSound;
                    audioSrc.Play();
                }
                catch (System.Exception)
                {
                }
                // The first chip of a round brings up the spin, clear and double buttons and hides
                // rebet.
                if (!spinButton.gameObject.activeSelf)
                {
                    spinButton.gameObject.SetActive(true);
                    if (rebetButton.gameObject.activeSelf)
                    {
                        rebetButton.gameObject.SetActive(false);
                    }
                    EnableClearButton(true);
                    EnableDoubleButton(true);
                }
            }
        }
    }
    /// <summary>
    /// Returns true when the position already has a bet, whether the chip was merged into it or
    /// refused, and false when the caller must create a new bet. For example, with 10 already on
    /// the position, a chip of 5, a position maximum of 100 and a table total of 10, the chip
    /// becomes 15, totalBet becomes 15 and the balance drops by 5.
    /// </summary>
    bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet)
    {
        double tempChipValue = 0;
        individualMaxFlag = false;
        totalMaxFlag = false;
        double tempcheck = totalBet;
        SFSObject allBetObj = new SFSObject();

        for (int i = 0; i < allBets.Size(); i++)
        {
            allBetObj = ((SFSObject)allBets.GetSFSObject(i));
            double betAmtTemp = allBetObj.GetDouble(betAmount);
            if (_betPos == allBetObj.GetUtfString(betPosition) && _betType == allBetObj.GetInt(betType))
            {

                // A position that already holds exactly its maximum, or a table flagged as at its
                // total limit, accepts nothing more.
                if (betAmtTemp == _maxBet || bIsTableMaxBetLimit)
                {
                    ShowAlert("Max Bet Limit Reached!", true);
                    return true;
                }

                // check keeps the chip's own value for the balance and total, while amt becomes
                // the position's new combined stake.
                double check = amt;
                amt += betAmtTemp;

                if ((check + tempcheck) > maxTotalBetLimit)
                {
                    ShowAlert("Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!", true);
                    return true;
                }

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

                // tempcheck starts at totalBet and becomes the table total with this chip added.
                tempcheck += check;
                if (tempcheck > maxTotalBetLimit)
                {
                    if (!individualMaxFlag)
                    {
                        tempChipValue = _maxBet - totalBet;
                        amt = tempChipValue + betAmtTemp;
                    }
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                    totalMaxFlag = true;
                }
                else
                {
                    totalBet = tempcheck;
                }
                if (individualMaxFlag)
                {
                    dBalance -= check;
                }
                else if (totalMaxFlag)
                {
                    dBalance -= tempChipValue;
                }
                else
                {
                    dBalance -= check;
                }

                balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
                totalBetLabel.text = totalBet + "" ?? "";

                // The existing chip is relabelled and its stored amount replaced, so the position
                // keeps one chip and one allBets entry.
                UpdatePlacedChip(allBetsInfo[i].chipsPlaced, amt);
                allBets.GetSFSObject(i).PutDouble(betAmount, amt);
                try
                {
                    audioSrc.clip = clickSound;
                    audioSrc.Play();
                }
                catch (System.Exception)
                {
                }
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Shows the amount on the chip and picks the sprite of the largest threshold not above it. For
    /// example, 75 uses the sprite for 50 (index 3), 200 the one for 100, and any amount below 2
    /// keeps index 0.
    /// </summary>
    void UpdatePlacedChip(Transform bet, double amt)
    {
        bet.GetComponentInChildren<Text>().text = amt + "";
        var imageChip = bet.GetComponentInChildren<Image>();
        var chipIndex = 0;
        for (int i = 0; i < chipsAmount.Length; i++)
        {
            if (amt >= chipsAmount[i])
                chipIndex = i;
        }
        imageChip.sprite = chips[chipIndex];
    }

    /// <summary>
    /// Handles server replies. "MR" carries a spin result: it starts the wheel, sets the stop
    /// number and stores the multiplier, bonus amounts, win and new balance for when the wheel
    /// stops. "refreshChips" queues chips added from outside the game.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        string cmd = (string)evt.Params["cmd"];
        ISFSObject sfsObj = (SFSObject)evt.Params["params"];
        Debug.Log("Response Called At Point:" + sfsObj.Size());
        if (cmd == "MR")
        {
            Debug.Log("CASE:" + SceneManager.GetActiveScene().name + ":" + loadLevelLabel);
            // Responses are acted on only while the scene named in loadLevelLabel is active.
            if (SceneManager.GetActiveScene().name == loadLevelLabel)
            {
                string msg = string.Empty;
                try
                {
                    handId = sfsObj.GetUtfString("handid");
                    msg = sfsObj.GetUtfString("comment");
                }
                catch (System.Exception)
                {

                }
                // A hand id of "0" marks a rejected spin. The comment from the server is shown,
                // the wheel is not started, and the table is given back to the player.
                if (handId == "0")
                {
                    ShowAlert("ERROR - Server response: " + msg, true);
                    isWaitingForResponse = false;
                    bIsWheelRotating = false;
                    stopAutoSpinButton.gameObject.SetActive(false);
                    spinButton.gameObject.SetActive(true);
                    EnableClearButton(true);
                    EnableDoubleButton(true);
                    EnableWindows(true);
                    EnableAutoSpinButton(true);
                    return;
                }
                isWaitingForResponse = false;
                // bonusResult is read before the wheel starts because StartBlinkingMultipliers
                // later settles on the tile that holds it. int.Parse throws if the field is
                // missing or not a number, whereas the TryParse below leaves m_indexBonusResult at
                // 0 in that case.
                bonusResult = int.Parse(sfsObj.GetUtfString("bonus"));
                StartWheelRotation();
                try
                {
                    var result = sfsObj.GetUtfString("result");
                    Debug.Log("RESULT:" + result);
                    if (result != null)
                        DestFinalWheelPosition(result);
                    var bonusCode = sfsObj.GetUtfString("bonus");
                    var bonusAmount = sfsObj.GetUtfString("bonusamount");
                    var comboBonusAmount = sfsObj.GetUtfString("bonuscomboamount");
                    Debug.Log("bonus code is :" + bonusCode + "bonuscomboamount is :" + comboBonusAmount + "bonus amount is :" + bonusAmount);
                    int.TryParse(bonusCode, out m_indexBonusResult);
                    int.TryParse(bonusAmount, out bonusAmt);
                    int.TryParse(comboBonusAmount, out comboBonus);

                }
                catch (System.Exception)
                {
                    checkNetwork1();
                }
                // Stored for SetWinAmount, which shows and parses it after the wheel stops.
                m_winAmt = sfsObj.GetUtfString("winamount");
                try
                {
                    // If realchips can't be parsed, dBalance becomes -1 and arrivedBalance keeps
                    // the value from the previous spin.
                    arrivedBalance = double.Parse(sfsObj.GetUtfString("realchips"));
                }
                catch (System.Exception)
                {
                    dBalance = -1;
                }
                clr = false;
            }
        }
        else if (cmd == "refreshChips")
        {
            Debug.Log("CASE:" + SceneManager.GetActiveScene().name + ":" + loadLevelLabel + ":" + isWaitingForResponse);
            // Ignored while a spin request is waiting for its response. Otherwise isRefreshChips
            // blocks spin, clear, double, rebet and the windows until RefreshChips accepts the
            // amount, or, when the message arrived mid-spin, until SetWinAmount applies the stored
            // balance.
            if (SceneManager.GetActiveScene().name == loadLevelLabel && !isWaitingForResponse)
            {
                isRefreshChips = true;
                // During a spin, or before Start has finished, only the full new balance is kept,
                // for SetWinAmount to apply when the wheel stops.
                if (bIsWheelRotating || !IsReady)
                {
                    tempDBalance = sfsObj.GetDouble("realchips");
                    return;
                }

                // The first refresh while idle stores its amount and starts the blinking refresh
                // button. If refreshAmount is missing, the exception is swallowed and
                // isRefreshTaken stays false.
                if (!isRefreshTaken)
                {

                    try
                    {
                        refreshAmt = sfsObj.GetDouble("refreshAmount");
                        strtBlinkRefresh();
                        isRefreshTaken = true;
                    }
                    catch (System.Exception)
                    {

                    }
                    return;
                }
                // Later refreshes before acceptance add up. For example, 20 followed by 30 waits
                // as 50.
                double refreshAmount = sfsObj.GetDouble("refreshAmount");
                refreshAmt = refreshAmt + refreshAmount;
                return;

            }
        }
        else if (cmd == "comment")
        {
            var tempobj = sfsObj.GetKeys();
        }
        else if (cmd == "payoutdetails")
        {
        }
    }
    /// <summary>
    /// Each label shows ten times its payout with two decimals, so a payout of 3.5 shows "35.00".
    /// Payouts beyond the last label are caught and logged.
    /// </summary>
    private void UpdatePayoutWithLabels(List<double> payouts)
    {
        for (int i = 0; i < payouts.Count; i++)
        {
            try
            {
                payoutLabels[i].text = (10 * payouts[i]).ToString("F2");
            }
            catch (System.Exception e)
            {
                Debug.Log("exception coming " + e.Message);
            }
        }
    }

    /// <summary>
    /// Builds "md" as "0," and the bet count, followed by one "type`position`amount" group per bet,
    /// separated by commas. For example, bets of 10 on type 1 position "3" and 5 on type 1 position
    /// "5" give "0,2,1`3`10,1`5`5", with betamt 15.
    /// </summary>
    public override void SendBetDetails(bool bEmpty = false)
    {
        Debug.Log("sending movedetails to server:");
        SFSObject moveObj = new SFSObject();
        string betData = "0" + "," + allBets.Size().ToString() + ",";
        double totBetAmount = 0;
        for (int i = 0; i < allBets.Size(); i++)
        {
            SFSObject sfsObject = (SFSObject)allBets.GetSFSObject(i);
            int _betType = sfsObject.GetInt(betType);

            string bType = _betType + "" + "`";
            string pos = sfsObject.GetUtfString(betPosition) + "" + "`";
            double amt = sfsObject.GetDouble(betAmount);
            totBetAmount += amt;
            string eAmt = amt + (i == allBets.Size() - 1 ? "" : ",");

            string combinedbet1 = bType + pos + eAmt;
            betData += combinedbet1;
        }
        Debug.Log("Final Data:" + betData + ":Amount:" + totBetAmount);
        moveObj.PutUtfString("md", betData);
        moveObj.PutDouble("betamt", totBetAmount);
        sfxServer.Send(new ExtensionRequest("R1", moveObj, sfxServer.LastJoinedRoom));
    }
    /// <summary>
    /// The result string becomes both the wheel's stop number and LC_Result, which the history,
    /// blinking and region lookups parse back into an int.
    /// </summary>
    public void DestFinalWheelPosition(string r1Pos)
    {
        baseWheel.NumberToStop = int.Parse(r1Pos);
        LC_Result = r1Pos;
    }
    /// <summary>
    /// Fills history slots from left to right until all are used. After that, each new result
    /// pushes the oldest one out. The newest slot is highlighted, and the winning region starts
    /// blinking.
    /// </summary>
    void UpdateHistoryBar()
    {
        Debug.LogError("UpdateHistoryBar - Result: " + LC_Result);
        Debug.Log("HIST:" + LC_Result);
        int i = int.Parse(LC_Result);
        blinkBetRegion();
        if (m_prevResultCount < m_prevResults.Length)
        {
            LCHistoryResult hRes = m_prevResults[m_prevResultCount];
            hRes.gameObject.SetActive(true);
            Debug.Log("result is Bet" + LC_Result);
            hRes.background.sprite = bingoAtlas.GetSpriteOfName("Bet" + LC_Result);
            hRes.SetResult(LC_Result, m_indexBonusResult.ToString(), numberColors[i]);
            resetPrevResultHighlight(true);
            m_prevResultCount += 1;
            Debug.Log("came here if ");
        }
        else
        {
            Debug.Log("length is :" + m_prevResults.Length);
            // Each slot copies the sprite and result of its right-hand neighbour, which frees the
            // last slot for the new result.
            for (int j = 0; j < m_prevResults.Length - 1; j++)
            {
                m_prevResults[j].background.sprite = bingoAtlas.GetSpriteOfName("Bet" + m_prevResults[j + 1].textResult.text.Trim());
                m_prevResults[j].SetResult(m_prevResults[j + 1]);
            }
            m_prevResults[m_prevResults.Length - 1].background.sprite = bingoAtlas.GetSpriteOfName("Bet" + i);
            Debug.Log("came here else Bet" + i);
            m_prevResults[m_prevResults.Length - 1].SetResult(LC_Result, m_indexBonusResult.ToString(), numberColors[i]);
            resetPrevResultHighlight(true);
        }
    }
    /// <summary>
    /// Started by name so that stopBlinkResult can stop it with StopCoroutine by the same name.
    /// </summary>
    void blinkBetRegion()
    {
        StartCoroutine("blinkResult");
    }
    /// <summary>
    /// Stops the blinking and sets the winning region back to white. Nothing happens before the
    /// first result, while LC_Result is still null.
    /// </summary>
    void stopBlinkResult()
    {
        if (LC_Result != null)
        {
            StopCoroutine("blinkResult");
            int res = int.Parse(LC_Result);
            betRegions[res].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
    }
    /// <summary>
    /// Switches the winning region between green and white every 0.3 seconds, so LC_Result must be
    /// a valid index into betRegions. The loop ends only when the coroutine is stopped.
    /// </summary>
    IEnumerator blinkResult()
    {
        int res = int.Parse(LC_Result);
        float timer = 0.0f;
        timer += Time.deltaTime;
        while (timer > 0.0f)
        {
            betRegions[res].GetComponent<Image>().color = Color.green;
            yield return new WaitForSeconds(0.3f);
            betRegions[res].GetComponent<Image>().color = Color.white;
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// With true, tints the newest slot green; with false, sets it back to white. From index 11 on,
    /// the slot at index 11 is used. Before the first result, false does nothing, and true uses
    /// slot 0.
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
    /// Sends the table's bets as a spin once every guard passes. Pending refresh, IsRebet, a stake
    /// under minBetAmount, a turning wheel, no chip selected or an empty table each stop it.
    /// </summary>
    public void SendBetInfo()
    {
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        if (!IsReady)
        {
            return;
        }
        if (IsRebet)
        {
            ShowAlert("Please click on Rebet button", true);
            return;
        }

        if (totalBet < minBetAmount)
        {
            ShowAlert("Minimum bet amount is: " + minBetAmount, true);
            return;
        }

        // When the table still holds the last spin's stake, spinning again charges that stake
        // here, or stops if the balance can't cover it.
        if (bIsRebetNSpinOn)
        {
            if (dBalance - totalBet >= 0)
            {
                dBalance -= totalBet;
                balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
            }
            else
            {
                Debug.Log("Not Enought Balance");
                ShowAlert("Not Enough Balance!", true);
                return;
            }
        }

        if (bIsWheelRotating || betAmt == 0 || allBetsInfo.Count == 0 || (dBalance + totalBet < minBetAmount))
        {
            return;
        }
        else
        {
            results.ClearBet();
        }
        lastWin.text = "";
        // Both flags are set before the request goes out, so repeated Enter presses or clicks
        // return at the guard above until the response arrives.
        bIsWheelRotating = true;
        isWaitingForResponse = true;
        SendBetDetails();
        spinButton.gameObject.SetActive(false);
        EnableClearButton(false);
        EnableDoubleButton(false);
        EnableHistoryButton(false);
        EnableRulesButton(false);
        EnableAutoSpinButton(false);
        // During auto spin the stop button replaces the spin button.
        if (indexAutoSpin > 0)
        {
            stopAutoSpinButton.gameObject.SetActive(true);
            spinButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Writes the shuffled values onto the tiles and builds captions such as "5X" in the same
    /// order. StartBonusUpdating relies on caption i matching SuffledValues[i].
    /// </summary>
    void SetObjectValues()
    {
        SuffledValues = Shuffle(m_UsedMultipliers);
        for (int i = 0; i < SuffledValues.Count; i++)
        {
            m_Multipliers[i].GetChild(0).GetComponent<Text>().text = SuffledValues[i].ToString();
        }

        bonusStrings = new string[SuffledValues.Count];
        for (int i = 0; i < SuffledValues.Count; i++)
        {
            bonusStrings[i] = SuffledValues[i].ToString() + "X";
        }
    }
    /// <summary>
    /// In-place Fisher–Yates shuffle. Each position i swaps with a random index from i to the end,
    /// and the same list is returned.
    /// </summary>
    public static List<T> Shuffle<T>(List<T> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            T temp = list[i];
            int randomIndex = UnityEngine.Random.Range(i, list.Count);
            list[i] = list[randomIndex];
            list[randomIndex] = temp;
        }
        return list;
    }
    /// <summary>
    /// Every 0.2 seconds it highlights a random tile and copies its value into multiplierText. Once
    /// updateBonus is cleared, it moves the highlight to a tile holding bonusResult.
    /// </summary>
    IEnumerator StartBlinkingMultipliers()
    {
        int rn = UnityEngine.Random.Range(0, m_Multipliers.Length);
        if (m_LastSelected)
        {
            m_LastSelected.sprite = m_SelectionSprite[0];
        }
        m_LastSelected = m_Multipliers[rn].GetComponent<Image>();
        m_LastSelected.sprite = m_SelectionSprite[1];
        multiplierText.text = m_LastSelected.GetComponentInChildren<Text>().text;
        yield return new WaitForSeconds(0.2f);
        if (updateBonus)
        {
            StartCoroutine(StartBlinkingMultipliers());
        }
        else
        {
            int slotId = GetSelectedSlotId();
            m_LastSelected.sprite = m_SelectionSprite[0];
            m_LastSelected = m_Multipliers[slotId].GetComponent<Image>();
            m_LastSelected.sprite = m_SelectionSprite[1];
            multiplierText.text = m_LastSelected.GetComponentInChildren<Text>().text;
        }
    }

    /// <summary>
    /// Keeps drawing random indices until one holds bonusResult, so when a multiplier appears on
    /// more than one tile, any of those tiles can be chosen.
    /// </summary>
    int GetSelectedSlotId()
    {
        int i = UnityEngine.Random.Range(0, SuffledValues.Count);
        if (SuffledValues[i] == bonusResult)
            return i;
        return GetSelectedSlotId();
    }

    /// <summary>
    /// Saving prevBetTotal and clearing bIsnewBet here marks the chips left on the table as the
    /// spun stake, which rebet and the next bet edit charge again.
    /// </summary>
    public override void StartWheelRotation()
    {
        StartCoroutine(StartBlinkingMultipliers());
        HideAlertBox();
        RotateWheel();
        prevBetTotal = totalBet;
        bIsnewBet = false;
    }
    void RotateWheel()
    {
        Debug.Log("Rotation Started");
        bIsWheelRotating = true;
        StartCoroutine(StartBonusUpdating());
        baseWheel.StartRotating();
    }
    /// <summary>
    /// Cycles the captions every 0.2 seconds while the wheel turns. For example, with 4 captions
    /// the index runs 0, 1, 2, 3, 0, 1 and so on.
    /// </summary>
    IEnumerator StartBonusUpdating()
    {
        updateBonus = true;

        var delay = new WaitForSeconds(0.2f);
        txtBonus.gameObject.SetActive(true);
        int indexBonus = 0;
        while (updateBonus)
        {
            txtBonus.text = bonusStrings[(indexBonus++) % bonusStrings.Length];
            yield return delay;
        }
        Debug.Log("INDEX:" + m_indexBonusResult);
        // After StopUpdatingBonus the caption is that of the multiplier the server sent, wherever
        // the shuffle placed it.
        txtBonus.text = bonusStrings[SuffledValues.IndexOf(m_indexBonusResult)];

    }

    /// <summary>
    /// Ends both multiplier loops: StartBonusUpdating then shows the final caption, and
    /// StartBlinkingMultipliers lands on the bonusResult tile.
    /// </summary>
    public override void StopUpdatingBonus()
    {
        updateBonus = false;
    }
    /// <summary>
    /// Selects a chip value and makes only that chip's button non-interactable, which marks it as
    /// chosen. lastBetChip counts from 1, and 0 means no chip has been picked yet.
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
    /// <summary>
    /// Button handlers. The second argument is the chip button's position in betChips, counted from
    /// 1.
    /// </summary>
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
    public void AddChip75()
    {
        AddChip(75, 5);
    }
    public void AddChip100()
    {
        AddChip(100, 6);
    }
    public void AddChip200()
    {
        AddChip(200, 7);
    }
    public void AddChip500()
    {
        AddChip(500, 8);
    }

    /// <summary>
    /// Empties allBets from the end and destroys every placed chip. It then resets totals, flags,
    /// auto spin and buttons so a fresh bet can start.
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

        foreach (LCGameManager.betInfo _chipInfo in allBetsInfo)
        {
            Destroy(_chipInfo.chipsPlaced.gameObject);
        }
        allBetsInfo.Clear();
        // Only chips paid for locally since the last spin are refunded. After a spin, the stake
        // was already settled through the server balance.
        if (bIsnewBet == true)
        {
            dBalance += totalBet;
            balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
        }
        // Saved before totalBet is zeroed, so prevBetTotal holds the cleared stake.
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
        txtAutoSpinAmount.text = 1 + "" ?? "";
        EnableAutoSpinButton(true);
        bIsnewBet = true;
    }
    /// <summary>
    /// Settles a finished spin. It shows the win, adds a history row when a hand id arrived, plays
    /// the win or try sound, starts the result animation, and sets the balance from the response or
    /// from a refresh that arrived mid-spin.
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

        double wAmt = double.Parse(m_winAmt);

        ShowTweenLabel(wAmt);

        if (wAmt > 0)
        {
            GetComponent<AudioSource>().clip = winSound;
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().clip = trySound;
            GetComponent<AudioSource>().Play();
        }

        // A refresh that arrived mid-spin supplies the newer balance, and accepting it here clears
        // the refresh block.
        if (isRefreshChips == false)
        {
            SetBalanceAmout(arrivedBalance);
        }
        else
        {
            SetBalanceAmout(tempDBalance);
            tempDBalance = 0;
            isRefreshChips = false;
        }
        // Leaves the table in the rebet state, with the spun chips still in place.
        if (IsReady)
        {
            handId = "0";
            bIsRebetNSpinOn = true;
        }
    }

    /// <summary>
    /// Reads the remaining count from the auto-spin label. For example, with "3", a result calls
    /// StartAutoSpin(2); the next result calls StartAutoSpin(1), which hides the stop button; and
    /// the result after that, with the label at "1", falls through to the rebet state. That makes
    /// three spins in all.
    /// </summary>
    void ActivateMainWindow()
    {
        int value = int.Parse(txtAutoSpinAmount.text);
        if (value > 1)
        {
            bIsRebetNSpinOn = false;
            highlightBG.gameObject.SetActive(false);
            txtBonus.gameObject.SetActive(false);
            imageBonus.gameObject.SetActive(false);
            stopResultAnimation = true;
            stopAutoSpinButton.gameObject.SetActive(true);
            // The next auto spin starts only if the balance covers the stake. Otherwise the table
            // is cleared and the count set back to 1.
            if (dBalance - totalBet >= 0)
            {
                StartCoroutine(StartAutoSpin(--value));
            }
            else
            {
                ShowAlert("Not Enough Balance!", true);
                ClearAllBet();
                stopAutoSpinButton.gameObject.SetActive(false);
                txtAutoSpinAmount.text = 1 + "" ?? "";
                EnableWindows(true);
            }
            return;
        }
        stopAutoSpinButton.gameObject.SetActive(false);
        ActivateRebet();
        EnableWindows(true);
    }

    /// <summary>
    /// Shows only the rebet button among the bet controls and resets the auto-spin choice. Further
    /// chip clicks are refused until Rebet is pressed.
    /// </summary>
    private void ActivateRebet()
    {
        rebetButton.gameObject.SetActive(true);
        doubleButton.gameObject.SetActive(false);
        indexAutoSpin = 0;
        bIsRebetNSpinOn = true;
        ShowAlert("Please click on Rebet", true);
    }

    /// <summary>
    /// Settles the spin once the wheel stops. The win and balance are settled only outside
    /// free-spin and bonus play. Either way, the history bar is updated and clear and double are
    /// hidden.
    /// </summary>
    public override void CheckIfWheelHasStop()
    {
        GetComponent<AudioSource>().loop = false;
        bIsWheelRotating = false;
        if (handId.Equals("0") == false)
        {
            HandIdLabel.text = handId;
        }
        if ((!bFreeSpins) && !(bBonus))
        {
            StopUpdatingBonus();
            SetWinAmount();
        }
        UpdateHistoryBar();
        EnableWoLCheel(false);
    }

    /// <summary>
    /// Waits one second. If the stop button was hidden meanwhile, through StopAutoSpin or
    /// ClearAllBetOnTable, auto spin ends in the rebet state; otherwise the same bets are sent
    /// again and the label shows the spins left.
    /// </summary>
    IEnumerator StartAutoSpin(int autoSpinCount)
    {
        yield return new WaitForSeconds(1);
        if (!stopAutoSpinButton.gameObject.activeSelf)
        {
            ActivateRebet();
            EnableWindows(true);
            yield break;
        }
        stopBlinkResult();
        SendBetInfo();
        resetPrevResultHighlight(false);
        txtAutoSpinAmount.text = autoSpinCount + "";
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
    /// Decrease is usable only above the first option and increase only below the last. For
    /// example, index 0 enables only increase, and index 7 enables only decrease.
    /// </summary>
    void EnableAutoSpinButton(bool enable)
    {
        if (enable)
        {
            autoDecreaseButton.interactable = indexAutoSpin > 0;
            autoIncreaseButton.interactable = indexAutoSpin < (autoSpinOption.Length - 1);
        }
        else
        {
            autoDecreaseButton.interactable = false;
            autoIncreaseButton.interactable = false;
        }
    }
    /// <summary>
    /// Only a visible history button is changed. It is greyed out while disabled.
    /// </summary>
    void EnableHistoryButton(bool bEnabled)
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
    void EnableRulesButton(bool bEnabled)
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
    void EnableWoLCheel(bool bEnabled)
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
    /// Returns true when the balance covers the previous stake, so it can be charged again.
    /// Otherwise it clears the table and returns false.
    /// </summary>
    bool checkNclearRebet()
    {
        bool check = false;
        if (dBalance < prevBetTotal)
        {
            ClearAllBetOnTable();
        }
        else
        {
            check = true;
        }
        return check;
    }
    /// <summary>
    /// A temporary message is shown only if no message is already up, and hides itself after two
    /// seconds. A message with temp false is always shown and stays until hidden.
    /// </summary>
    public override void ShowAlert(string msg, bool temp = true)
    {
        if (!bMsgDirty || !temp)
        {
            bMsgDirty = true;
            alertBox.gameObject.SetActive(true);
            alertBox.GetComponentInChildren<Text>().text = msg;
            if (temp)
                StartCoroutine("HideAlert");
        }
    }
    IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(2);
        HideAlertBox();
    }
    /// <summary>
    /// Clearing bMsgDirty here lets the next temporary alert show.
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
    /// Always starts the light animation and the ResetWinScreen timer. A positive win also replaces
    /// any alert with the win label and plays the win or bonus screen animation.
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
            Debug.Log("WIN SCreen:" + m_indexBonusResult);
            // A positive multiplier picks the bonus screen and shows the multiplier on it. Any
            // other value picks the plain win screen.
            if (m_indexBonusResult > 0)
            {
                bonusScreenParent.gameObject.SetActive(true);
                m_currentWinScreen = bonusScreen.GetComponent<LCWinScreen>();
                bonusScreenText.text = m_indexBonusResult.ToString();
                m_totalBonusAmount = bonusAmt + comboBonus;
                bonusAmt = 0;
                comboBonus = 0;
            }
            else
            {
                m_currentWinScreen = winScreen.GetComponent<LCWinScreen>();
            }
            // The animation state name depends on the multiplier, for example "BonusAnim0" for a
            // plain win and "BonusAnim3" for a 3X result.
            m_currentWinScreen.GetComponent<Animator>().Play("BonusAnim" + m_indexBonusResult);

        }

        m_totalBonusAmount = 0;
        StartCoroutine(ResetWinScreen());

    }
    /// <summary>
    /// After two seconds, hides the bonus screen if a win screen was used. About 0.2 seconds later
    /// it hands over to ActivateMainWindow for the rebet or the next auto spin, then frees the
    /// alert box.
    /// </summary>
    IEnumerator ResetWinScreen()
    {
        yield return new WaitForSeconds(2);
        if (bMsgDirty && m_currentWinScreen)
        {
            bonusScreenParent.gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(0.2f);
        if (IsReady)
        {
            ActivateMainWindow();
        }
        bMsgDirty = false;
    }

    /// <summary>
    /// Cycles green, red and yellow across LightAnimation's children every 0.4 seconds, and hides
    /// both light groups once stopResultAnimation is set.
    /// </summary>
    IEnumerator PlayResultAnimation()
    {
        var colors = new Color[3] { Color.green, Color.red, Color.yellow };

        stopResultAnimation = false;
        LightAnimation.gameObject.SetActive(true);
        if (m_indexBonusResult > 0)
        {
            BonusLightAnimation.gameObject.SetActive(true);
        }
        int i = 0;
        var delay = new WaitForSeconds(0.4f);
        while (!stopResultAnimation)
        {
            var color = colors[(i++) % colors.Length];
            foreach (Transform tr in LightAnimation)
            {
                tr.GetComponent<Image>().color = color;
            }
            yield return delay;
        }

        LightAnimation.gameObject.SetActive(false);
        BonusLightAnimation.gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes the first bet matching type and position from both lists at the same index, destroys
    /// its chip and corrects the totals. With the table empty, spin, clear and double are hidden.
    /// </summary>
    public override void RemoveBet(int _betType, string _betPos)
    {
        SFSObject allBetObj = new SFSObject();
        int index = 0;
        bool removeFlag = false;
        for (int i = 0; i < allBets.Size(); i++)
        {
            allBetObj = ((SFSObject)allBets.GetSFSObject(i));
            if (allBetObj.GetInt(betType) == _betType && allBetObj.GetUtfString(betPosition) == _betPos)
            {
                // Outside the rebet state the chip was paid for locally, so its amount goes back
                // to the balance.
                if (!bIsRebetNSpinOn)
                {
                    double amt = allBetObj.GetDouble(betAmount);
                    totalBet = totalBet - amt;
                    totalBetLabel.text = totalBet + "" ?? "";
                    dBalance = dBalance + amt;

                }
                else
                {
                    double amt = allBetObj.GetDouble(betAmount);
                    // In the rebet state the remaining stake is charged as a fresh bet. If the
                    // balance can't cover it, the whole table is cleared instead. For example,
                    // with a stake of 30 and 10 removed, 20 must be covered.
                    if (bIsnewBet == false && dBalance < totalBet - amt)
                    {
                        ClearAllBetOnTable();
                        return;
                    }
                    totalBet = totalBet - amt;
                    if (bIsnewBet == false)
                    {
                        prevBetTotal = 0;
                        dBalance = dBalance - totalBet;
                        bIsnewBet = true;
                        bIsRebetNSpinOn = false;
                    }
                    totalBetLabel.text = totalBet + "" ?? "";
                    prevBetTotal = totalBet;
                }

                balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
                Destroy(allBetsInfo[i].chipsPlaced.gameObject);
                index = i;
                removeFlag = true;
                break;
            }
        }
        if (removeFlag == true)
        {
            allBets.RemoveElementAt(index);
            allBetsInfo.RemoveAt(index);
            if (bIsTableMaxBetLimit)
                bIsTableMaxBetLimit = false;
        }

        try
        {
            if (allBets.Size() <= 0 || allBets == null)
            {
                spinButton.gameObject.SetActive(false);
                EnableClearButton(false);
                EnableDoubleButton(false);
            }
        }
        catch (System.Exception)
        {

        }
    }

    /// <summary>
    /// Refused while a refresh or rebet is pending, and while a spin awaits its response. Otherwise
    /// it clears the table along with the result highlight and blinking.
    /// </summary>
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
            return;
        }
        if (bIsWheelRotating && isWaitingForResponse)
        {
            return;
        }
        else
        {
            results.ClearBet();
        }
        ClearAllBetOnTable();
        resetPrevResultHighlight(false);
        stopBlinkResult();
        highlightBG.gameObject.SetActive(false);
    }
    IEnumerator WaitAndClear()
    {
        yield return new WaitForSeconds(0F);
        ClearAllBetOnTable();
    }
    /// <summary>
    /// Puts the last spin's bets back in play by charging their total again. If the balance is too
    /// low, the table is cleared. Either way, the result animation, bonus display and hand id are
    /// cleared.
    /// </summary>
    public void Rebet()
    {
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        m_LastSelected.sprite = m_SelectionSprite[0];
        lastWin.text = "";
        rebetButton.gameObject.SetActive(false);
        bIsRebetNSpinOn = false;
        highlightBG.gameObject.SetActive(false);
        txtBonus.gameObject.SetActive(false);
        imageBonus.gameObject.SetActive(false);
        stopResultAnimation = true;
        resetPrevResultHighlight(false);
        EnableAutoSpinButton(true);
        if (bIsWheelRotating == false)
        {
            // Charges the previous stake and marks the chips as newly paid, so a later clear
            // refunds them.
            if (dBalance - totalBet >= 0)
            {
                dBalance = dBalance - totalBet;
                balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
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
    /// True if doubling any single bet would take it above that position's maximum. For example, 60
    /// on a position with a maximum of 100 gives 120, which is over 100, so the result is true.
    /// </summary>
    public bool isAnyBetReachedMaxBet()
    {
        bool isReachedMax = false;
        SFSObject allButObj = new SFSObject();
        for (int i = 0; i < allBets.Size() && !isReachedMax; i++)
        {
            allButObj = ((SFSObject)allBets.GetSFSObject(i));
            double amt = allButObj.GetDouble(betAmount);
            double tempMaxBet = 0 + allButObj.GetInt(maxbetlimit);
            if (amt * 2 > tempMaxBet)
            {
                isReachedMax = true;
            }
        }
        return isReachedMax;
    }
    /// <summary>
    /// Odd selects the regions at indices 1, 3, 5 and so on, and even selects 0, 2, 4 and so on.
    /// Each selected region is checked through checkValidness, which also shows the failure alert.
    /// </summary>
    bool isAnyOddEvenBetReachedMaxBet(bool odd)
    {
        bool isReachedMax = false;
        SFSObject allButObj = new SFSObject();
        for (int i = 0; i < betRegions.Length; i++)
        {
            bool check = false;
            if (odd)
            {
                check = (i + 1) % 2 == 0;
            }
            else
            {
                check = (i % 2 == 0);
            }
            if (check)
            {
                LCBetRegion betRegion = betRegions[i];
                if (!checkValidness(betRegion.BetTypeNumber, betRegion.BetPos, betRegion.minBetLimit, betRegion.maxBetLimit, betAmt))
                {
                    isReachedMax = true;
                    break;
                }
            }
        }
        return isReachedMax;
    }
    /// <summary>
    /// Doubles every bet on the table after checking the balance, the table total and each
    /// position's maximum. For example, bets of 10 and 20 become 20 and 40, totalBet goes from 30
    /// to 60, and the balance drops by 30.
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
            return;
        }
        if (dBalance - totalBet >= 0)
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
            // When the chips are still the last spin's stake, that stake is charged first, so the
            // balance must cover twice totalBet.
            if (dBalance - totalBet >= 0 && bIsnewBet == false)
            {
                if (dBalance - totalBet - totalBet < 0)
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

            SFSObject allBetObj = new SFSObject();
            for (int i = 0; i < allBets.Size(); i++)
            {
                allBetObj = ((SFSObject)allBets.GetSFSObject(i));
                double amt = allBetObj.GetDouble(betAmount);
                if (totalBet >= maxTotalBetLimit)
                {
                    ShowAlert("Total Max Bet Limit Reached!", true);
                    return;
                }
                if (amt == allBetsInfo[i].maxBet)
                {
                    ShowAlert("Max Bet Limit Reached!", true);
                    continue;
                }

                double amtTempOld = amt;
                // A doubled bet that would reach the position's maximum is raised only to the
                // maximum. For example, 40 with a maximum of 80 adds 40, and 50 with a maximum of
                // 80 adds 30.
                if ((amt + amt) >= allBetsInfo[i].maxBet)
                {
                    amtTempOld = allBetsInfo[i].maxBet - amt;
                    totalBet += amtTempOld;
                    amt = allBetsInfo[i].maxBet;
                    dBalance -= amtTempOld;
                    if (dBalance < 0)
                        return;
                    balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
                }
                else
                {
                    totalBet += amt;
                    dBalance -= amt;
                    if (dBalance < 0)
                        return;
                    balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
                    amt = amt + amt;
                }

                // If the table total is exceeded, this bet keeps only what fits. For example, a
                // maximum total of 500, totalBet 520 and this bet at 80 give 500 − 440 = 60.
                if (totalBet > maxTotalBetLimit)
                {
                    amt = maxTotalBetLimit - (totalBet - amt);
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                }


                totalBetLabel.text = totalBet + "";
                UpdatePlacedChip(allBetsInfo[i].chipsPlaced, amt);
                allBets.GetSFSObject(i).PutDouble(betAmount, amt);

            }
        }
        else if ((dBalance - totalBet) <= 0)
        {
            ShowAlert("Insufficient balance to Double", true);
        }
    }
    /// <summary>
    /// Places the selected chip on every odd-indexed or even-indexed region through
    /// AddSFSBetObject, after checking the balance and limits for the whole batch.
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
            return;
        }
        if (BetAmt == 0)
        {
            ShowAlert("Please select a Chip before placing bets!", true);
            return;
        }
        // The balance and the table limit are checked against five times the selected chip.
        double oddEven = BetAmt * 5;
        if (dBalance - oddEven >= 0)
        {
            if ((totalBet + oddEven) > maxTotalBetLimit)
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
                bool check = false;
                if (odd)
                {
                    check = (i + 1) % 2 == 0;
                }
                else
                {
                    check = (i % 2 == 0);
                }
                if (check)
                {
                    AddSFSBetObject(betRegions[i]);
                }
            }
        }
        else
        {
            ShowAlert("Insufficient balance to Double", true);
        }

    }

    /// <summary>
    /// The refresh button's handler, which accepts the waiting refresh amount.
    /// </summary>
    public void RefreshChips()
    {
        stopBlinkRefresh();
    }

    public override bool BIsTableMaxBetLimit()
    {
        return bIsTableMaxBetLimit;
    }

    public override bool BIsWheelRotating()
    {
        return bIsWheelRotating;
    }

    /// <summary>
    /// Steps through autoSpinOption and shows the new count. At either end the index stays where it
    /// is.
    /// </summary>
    public void IncreaseAutoSpin()
    {
        if (indexAutoSpin < (autoSpinOption.Length - 1))
        {
            txtAutoSpinAmount.text = autoSpinOption[++indexAutoSpin] + "";
        }
        EnableAutoSpinButton(true);
    }
    public void DecreaseAutoSpin()
    {
        if (indexAutoSpin > 0)
        {
            txtAutoSpinAmount.text = autoSpinOption[--indexAutoSpin] + "";
        }
        EnableAutoSpinButton(true);
    }
    /// <summary>
    /// Hiding the stop button is what StartAutoSpin checks for, so the next auto spin ends in the
    /// rebet state.
    /// </summary>
    public void StopAutoSpin()
    {
        indexAutoSpin = 0;
        txtAutoSpinAmount.text = autoSpinOption[indexAutoSpin] + "";
        stopAutoSpinButton.gameObject.SetActive(false);
    }
    void strtBlinkRefresh()
    {
        RefreshButton.gameObject.SetActive(true);
        StartCoroutine("blinkButton");
    }
    /// <summary>
    /// Adds the waiting refresh amount to the balance and redraws it. For example, 100 plus 0.5
    /// with 20 waiting becomes 120.5, which splits into 120 and 0.5.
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
    /// Switches the refresh button between green and red every 0.4 seconds until stopBlinkRefresh
    /// stops it by name.
    /// </summary>
    IEnumerator blinkButton()
    {
        float timer = 0.0f;
        timer += Time.deltaTime;
        while (timer > 0.0f)
        {
            RefreshButton.GetComponent<Image>().color = Color.green;
            yield return new WaitForSeconds(0.4f);
            RefreshButton.GetComponent<Image>().color = Color.red;
            yield return new WaitForSeconds(0.4f);

        }
    }
    /// <summary>
    /// Leaves the current room, then sends "getchips" with an empty object and no room argument.
    /// </summary>
    public void LevelSelect()
    {
        SFSObject moveObj = new SFSObject();
        sfxServer.Send(new LeaveRoomRequest());
        sfxServer.Send(new ExtensionRequest("getchips", moveObj));
    }
}
