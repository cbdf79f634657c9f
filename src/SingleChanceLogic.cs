/*
 * Runs a single-wheel betting table in a Unity scene. The player places chips on bet regions while
 * a local balance and total bet are kept; the bet list is then sent to a SmartFoxServer room
 * extension, and the wheel result that comes back is played out. Bets are held in two lists that
 * must stay index-aligned: allBets holds the SFSObjects sent to the server and allBetsInfo holds
 * the chips on screen, and removal, stacking and doubling address both by the same index. A round
 * runs from SendBetInfo to the "MR" response, which starts the wheel, then to CheckIfWheelHasStop
 * and SetWinAmount, and finally to ResetWinScreen, which either continues auto-spin or asks for a
 * rebet. Flags such as bIsWheelRotating, isWaitingForResponse, bIsRebetNSpinOn, bIsnewBet and
 * isRefreshChips decide which buttons and keys may act at each stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Members used here but not declared, such as allBets, allBetsInfo, totalBet, betAmt, prevBetTotal
/// and bIsWheelRotating, come from SingleChanceGameManager; this class supplies the concrete table
/// behaviour through its overrides.
/// </summary>
public class SingleChanceLogic : SingleChanceGameManager
{
    /// <summary>
    /// Button references assigned in the Inspector; Start and the Enable helpers show or hide them
    /// so that only the actions allowed at the current stage of a round are visible.
    /// </summary>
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
    [SerializeField] private Transform bonuWinScreen;
    [SerializeField] private Text winLabel;
    [SerializeField] private Text previousResultsLabel;
    [SerializeField] private Text balanceLabel;
    [SerializeField] private Text playerIDLabel;
    [SerializeField] private Text HandIdLabel;
    [SerializeField] private Text LblMessage;
    [SerializeField] private Image highlightBG;


    /// <summary>
    /// Clips are swapped onto the one shared AudioSource before each Play, so only one of these
    /// sounds plays at a time.
    /// </summary>
    [SerializeField] private AudioClip clickSound;
    [SerializeField] private AudioClip spinSound;
    [SerializeField] private AudioClip trySound;
    [SerializeField] private AudioClip winSound;


    /// <summary>
    /// Column labels of the history window; HistoryContent appends one line to each per round so
    /// the columns stay aligned row by row.
    /// </summary>
    [SerializeField] private Text LblWinningHand;
    [SerializeField] private Text m_lPlayLabel;
    [SerializeField] private Text m_lWonLabel;
    [SerializeField] private Text m_lNoLabel;
    [SerializeField] private Text LbHandId;
    private SingleChanceWinScreen m_currentWinScreen;
    /// <summary>
    /// Filled by index from UpdatePayoutWithLabels, so it needs at least as many entries as the
    /// payout list passed in.
    /// </summary>
    public Text[] payoutLabels;
    /// <summary>
    /// Ascending thresholds that UpdatePlacedChip compares a stake against to pick a sprite from
    /// chips; chips needs at least as many sprites as there are thresholds here.
    /// </summary>
    private int[] chipsAmount = new[] { 2, 5, 10, 50, 100, 500 };
    /// <summary>
    /// Win amount text from the server, kept until the wheel stops; SetWinAmount parses it with
    /// double.Parse, so it must hold a number.
    /// </summary>
    private string m_winAmt = "0";
    private int bonusAmt;
    private int ButtonClickCount;
    private int comboBonus;

    /// <summary>
    /// The balance is split three ways: double_dBalance is the full value, dBalance its integer
    /// part used in all bet arithmetic, and fractdBalance the remainder, added back only when the
    /// label is drawn; for example 123.45 becomes 123 and 0.45.
    /// </summary>
    private double double_dBalance;
    private double dBalance;
    private double fractdBalance;
    [SerializeField] private Sprite[] chips;
    private SingleChanceResults results;

    /// <summary>
    /// Balance reported in the "MR" response, held back until SetWinAmount so the shown balance
    /// does not change while the wheel is still turning.
    /// </summary>
    private double arrivedBalance;
    /// <summary>
    /// True when the chips on the table have been paid from dBalance; StartWheelRotation sets it
    /// false, so the layout left over from the last round must be charged again or cleared before
    /// it is edited.
    /// </summary>
    private bool bIsnewBet = true;

    private bool individualMaxFlag;
    private bool totalMaxFlag;
    private string loadLevelLabel = "SingleChance";
    /// <summary>
    /// Smallest total bet that SendBetInfo will send.
    /// </summary>
    private double minBetAmount = 2;
    /// <summary>
    /// Balance carried by a refreshChips message that arrived during a spin or before the table was
    /// ready; SetWinAmount applies it instead of arrivedBalance.
    /// </summary>
    private double tempDBalance;
    /// <summary>
    /// Sum of refreshAmount values received until the player accepts them; stopBlinkRefresh credits
    /// it to dBalance.
    /// </summary>
    private double refreshAmt;
    private bool isRefreshTaken;
    /// <summary>
    /// Objects tagged "Disable" whose child buttons are switched off while the history or rules
    /// window is open.
    /// </summary>
    private GameObject[] m_gDisableClick;
    /// <summary>
    /// Zero until the first history row is written; afterwards HistoryContent puts a blank
    /// separator line before each new row.
    /// </summary>
    private int flag;
    private LinkedList<string> prevResults = new LinkedList<string>();
    /// <summary>
    /// Running row number written into the history's number column.
    /// </summary>
    private int count;
    /// <summary>
    /// Index into betRegions of the last result, stored when the response arrives and used only
    /// after the wheel stops.
    /// </summary>
    private int resutToHighlight;

    private string handId;
    protected int numWheelStopMoving;
    /// <summary>
    /// Spin counts the auto-spin arrows step through by indexAutoSpin; index 0 (one spin) means no
    /// auto-spin.
    /// </summary>
    private int[] autoSpinOption = new[] { 1, 3, 5, 10, 25, 50, 100, 200 };
    private AudioSource audioSrc;
    private int indexAutoSpin;
    private string bonusValue = "";

    public string SC_Result { get; set; }
    public string m_sWon { get; set; }
    public int m_totalBonusAmount { get; set; }
    [SerializeField] private Text txtBonus;
    [SerializeField] private Image imageBonus;
    [SerializeField] private Transform LightAnimation;
    [SerializeField] private Transform BonusLightAnimation;
    /// <summary>
    /// Indexed directly by the wheel result for highlighting and by index parity for odd/even bets,
    /// so its order must match the wheel numbers.
    /// </summary>
    [SerializeField] private SingleChanceBetRegion[] betRegions;
    /// <summary>
    /// Fixed slots of the result history bar, filled left to right and then scrolled.
    /// </summary>
    [SerializeField] private SCHistoryResult[] m_prevResults;
    /// <summary>
    /// Indexed by the result number, so it needs an entry for every number the wheel can return.
    /// </summary>
    [SerializeField] private Color[] numberColors;
    /// <summary>
    /// Index into bonusStrings and bonusSprites taken from the server's "bonus" field; 0 means no
    /// bonus, which is also what a failed parse leaves.
    /// </summary>
    private int m_indexBonusResult;
    /// <summary>
    /// Number of history bar slots in use; it stops growing at m_prevResults.Length, after which
    /// the bar scrolls.
    /// </summary>
    private int m_prevResultCount;
    /// <summary>
    /// Last camera aspect seen; it starts at 0, so the first Update always sizes the wheel.
    /// </summary>
    private float m_aspect;
    /// <summary>
    /// Set while the history or rules window was opened through ShowHistory or ShowRules, so the
    /// other window cannot be opened on top of it.
    /// </summary>
    private bool isDirty;
    /// <summary>
    /// Remembers whether the spin button was visible when a window opened, so closing the window
    /// restores the betting buttons only if they were showing before.
    /// </summary>
    private bool spinflag;


    /// <summary>
    /// bFreeSpins and bBonus, when set, keep CheckIfWheelHasStop from calling SetWinAmount;
    /// HistoryContent also reads bFreeSpins, bfsWheel and freeSpinsRemaining to choose a row
    /// format.
    /// </summary>
    private bool bFreeSpins;
    private bool bfsWheel;
    private int freeSpinsRemaining;
    private int freeSpinsResult;
    private double freeSpinsWinAmt;

    private bool bBonus;
    private bool clr;
    /// <summary>
    /// True from sending the bets until "MR" arrives; while set, refreshChips messages are ignored
    /// and double and odd/even bets are refused.
    /// </summary>
    private bool isWaitingForResponse;

    /// <summary>
    /// Keeps StartBonusUpdating cycling bonus names until StopUpdatingBonus clears it.
    /// </summary>
    private bool updateBonus;
    /// <summary>
    /// True while the alert box or a win screen owns the message area; temporary alerts are dropped
    /// while it is set.
    /// </summary>
    private bool bMsgDirty;
    /// <summary>
    /// Ends the PlayResultAnimation loop at its next step; Rebet and the auto-spin path set it.
    /// </summary>
    private bool stopResultAnimation;
    private bool highLightResult;

    /// <summary>
    /// Creates dictBetRegions, which OnBetRegionCreated needs to exist before any region registers,
    /// and hides every history slot until a result fills it.
    /// </summary>
    private void Awake()
    {
        dictBetRegions = new Dictionary<SingleChanceBetRegion.BetType, List<SingleChanceBetRegion>>();
        for (var i = 0; i < m_prevResults.Length; i++)
        {
            m_prevResults[i].gameObject.SetActive(false);
        }
        BetAcceptFlag = true;
    }


    // Use this for initialization
    private void Start()
    {
        // If the resolution change throws, the error is swallowed so the rest of Start still runs.
        try
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        catch (Exception)
        {
            // ignored
        }

        // Needs a GameObject tagged NetworkManager in the scene; without one the lookup returns
        // null, the chained GetComponent throws, and IsReady is never set.
        results = GetComponent<SingleChanceResults>();
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        audioSrc = GetComponent<AudioSource>();
        sfxServer = networkManager.SfxServer;
        // Every extension response from the server goes to OnGameMoveResponse; OnDestroy removes
        // the same listener.
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();
        m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");
        HistoryWindow.SetActive(false);
        RulesWindow.SetActive(false);

        alertBox.gameObject.SetActive(false);

        RefreshButton.GetComponent<Image>().color = Color.green;
        RefreshButton.gameObject.SetActive(false);
        // If any reference in this block is unassigned, the steps after it in the block are
        // skipped, but Start carries on.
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

        // The coroutine runs up to its first yield at once, so the balance label is set on this
        // frame.
        StartCoroutine(GetBalance());
        previousResultsLabel.text = "";
        // Set last; keyboard shortcuts, refresh handling, SetWinAmount and ResetWinScreen all
        // check it.
        IsReady = true;
    }

    private void FixedUpdate()
    {
        checkNetwork();
    }

    // Update is called once per frame
    private void Update()
    {
        // Resizes the wheel only when the camera aspect changes, for example after the window is
        // resized.
        if (m_aspect != Camera.main.aspect)
        {
            m_aspect = Camera.main.aspect;
            SetWheelPosition();
        }

        // Shortcuts mirror the on-screen buttons and act only while the matching button is
        // visible, so they follow the same state rules; the else-if chain handles at most one key
        // per frame.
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
            else if (Input.GetKeyDown(KeyCode.Keypad0))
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

    private void checkNetwork()
    {
        var isConnected = sfxServer.IsConnected;
    }

    private void checkNetwork1()
    {
    }

    /// <summary>
    /// Picks a square wheel size by aspect ratio, testing the widest threshold first: 16:9 (1.78)
    /// gives 580, 16:10 (1.6) gives 575, 3:2 (1.5) gives 555, and 4:3 (1.33) falls through to 515.
    /// </summary>
    private void SetWheelPosition()
    {
        var transform = wheelPanel.GetComponent<RectTransform>();
        if (m_aspect >= 1.7)
        {
            transform.sizeDelta = new Vector3(580, 580);
        }
        else if (m_aspect >= 1.6)
        {
            transform.sizeDelta = new Vector3(575, 575);
        }
        else if (m_aspect >= 1.5)
        {
            transform.sizeDelta = new Vector3(555, 555);
        }
        else
        {
            transform.sizeDelta = new Vector3(515, 515);
        }
    }

    /// <summary>
    /// Groups regions by betType and creates the list the first time a type appears; a region that
    /// registers twice is added twice.
    /// </summary>
    public override void OnBetRegionCreated(SingleChanceBetRegion region)
    {
        List<SingleChanceBetRegion> list;
        if (!dictBetRegions.TryGetValue(region.betType, out list))
        {
            list = new List<SingleChanceBetRegion>();
            dictBetRegions.Add(region.betType, list);
        }
        list.Add(region);
    }

    private void OnDestroy()
    {
        // Unregisters the handler so the server connection, which outlives the scene, stops
        // calling this destroyed component.
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    /// <summary>
    /// Appends one row to five parallel column labels; each branch adds exactly one newline-led
    /// entry to every column, which keeps the rows lined up across labels.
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

        // Normal spins and free spins get a numbered row with hand id and stake; a free-spin wheel
        // outside free-spin mode gets an unnumbered row showing only the win, and while free spins
        // remain the win column shows "-".
        if (!bfsWheel || bFreeSpins)
        {
            count++;
            m_lNoLabel.text += "\n" + count;

            LbHandId.text += "\n" + handId;

            m_lPlayLabel.text += "\n" + totalBet;

            if (!bFreeSpins)
            {
                m_lWonLabel.text += "\n" + m_sWon;
            }
            else
            {
                if (freeSpinsRemaining > 0)
                {
                    m_lWonLabel.text += "\n-";
                }
                else
                {
                    m_lWonLabel.text += "\n" + m_sWon;
                }
            }
        }
        else
        {
            m_lNoLabel.text += "\n";
            LbHandId.text += "\n";
            m_lWonLabel.text += "\n" + m_sWon;
            m_lPlayLabel.text += "\n-";
        }


        LblWinningHand.text += "\n" + SC_Result;
        // A bonus result adds its name in brackets after the number, for example "7 (name)".
        if (m_indexBonusResult > 0)
        {
            LblWinningHand.text += " (" + bonusStrings[m_indexBonusResult] + ")";
        }

        flag = 1;
    }

    /// <summary>
    /// Refused while a refresh is pending or a window is already open; records whether the spin
    /// button was showing so DisplayHistory can restore it on close.
    /// </summary>
    public void ShowHistory()
    {
        if (isDirty)
            return;
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount");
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

        DisplayHistory(true);
    }

    public void HideHistory()
    {
        DisplayHistory(false);
        isDirty = false;
    }

    /// <summary>
    /// In rebet state only the rebet button is toggled; otherwise the betting controls are hidden
    /// on open and brought back on close only when spinflag says they were visible. IsWindowOpened
    /// turns off the keyboard shortcuts.
    /// </summary>
    private void DisplayHistory(bool bShow)
    {
        HistoryWindow.SetActive(bShow);
        if (bIsRebetNSpinOn)
        {
            rebetButton.gameObject.SetActive(!bShow);
        }
        else
        {
            if (bShow || spinflag)
            {
                EnableClearButton(!bShow);
                EnableDoubleButton(!bShow);
                EnableAutoSpinButton(!bShow);
                spinButton.gameObject.SetActive(!bShow);
            }
        }

        EnableRulesButton(!bShow);
        SetClickButtons(!bShow);
        IsWindowOpened = bShow;
    }

    /// <summary>
    /// Same guards and bookkeeping as ShowHistory, for the rules window.
    /// </summary>
    public void ShowRules()
    {
        if (isDirty)
            return;
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount");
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
    /// Mirrors DisplayHistory but toggles the history button instead of the rules button, so
    /// neither window can be opened from the other.
    /// </summary>
    private void DisplayRules(bool bShow)
    {
        IsWindowOpened = bShow;
        RulesWindow.SetActive(bShow);
        if (bIsRebetNSpinOn)
        {
            rebetButton.gameObject.SetActive(!bShow);
        }
        else
        {
            if (bShow || spinflag)
            {
                EnableClearButton(!bShow);
                EnableDoubleButton(!bShow);
                EnableAutoSpinButton(!bShow);
                spinButton.gameObject.SetActive(!bShow);
            }
        }

        EnableHistoryButton(!bShow);
        SetClickButtons(!bShow);
    }

    /// <summary>
    /// Disables the Button components under each "Disable" object rather than hiding the objects,
    /// so they stay visible but ignore clicks.
    /// </summary>
    private void SetClickButtons(bool bEnable)
    {
        foreach (var g in m_gDisableClick)
        {
            var c = g.GetComponentsInChildren<Button>();
            foreach (var b in c)
            {
                b.enabled = bEnable;
            }
        }
    }

    /// <summary>
    /// Reads the network manager's chip balance once and shows it.
    /// </summary>
    private IEnumerator GetBalance()
    {
        var timer = Time.deltaTime;
        SetBalanceAmout(networkManager.DRealChips);
        yield return null;
    }


    /// <summary>
    /// Casting to int drops the fraction toward zero, so 57.8 gives dBalance 57 and fractdBalance
    /// 0.8; the label shows their sum with two decimals.
    /// </summary>
    private void SetBalanceAmout(double _balanceAmt)
    {
        double_dBalance = _balanceAmt;
        dBalance = (int) double_dBalance;
        fractdBalance = double_dBalance - dBalance;

        balanceLabel.text = String.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
    }

    /// <summary>
    /// Waits three seconds, shows a re-login alert, then loads the scene at build index 0.
    /// </summary>
    private IEnumerator reLoadLoginScreen()
    {
        yield return new WaitForSeconds(3);
        ShowAlert("ReLogin Again");
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Runs every check even after one fails, so it returns false if any rule is broken; ShowAlert
    /// drops temporary alerts while one is showing, so the first failing check's message is the one
    /// seen. Example: minBet 2, nothing yet on the position and a chip of 1 gives 0 + 1 &lt; 2,
    /// which fails.
    /// </summary>
    private bool checkValidness(int bettype, string betpos, int minBet, int maxBet, double betAmt)
    {
        var isValid = true;

        if (totalBet >= maxTotalBetLimit)
        {
            ShowAlert("Total Max Bet Limit Reached!");
            isValid = false;
        }

        if (betAmt > dBalance)
        {
            ShowAlert("Insufficient Balance To Place Bet");
            isValid = false;
        }

        if (getBetAmtOnPos(bettype, betpos) + betAmt < minBet)
        {
            if (dBalance < minBet)
            {
                ShowAlert("Insufficient Balance To Place Bet");
            }
            else
            {
                ShowAlert("Minimum play amount is " + minBet + " Board Bet position");
            }

            isValid = false;
        }

        // Rejects only when the position already holds maxBet or more; an addition that would go
        // past it is caught later by AddSFSBetObject and CheckForOverrideBet.
        if (getBetAmtOnPos(bettype, betpos) >= maxBet)
        {
            ShowAlert("Maximum play amount is " + maxBet + " Board Bet position");
            isValid = false;
        }

        return isValid;
    }


    /// <summary>
    /// Sums every entry matching both type and position and returns 0 when none match; stacking
    /// normally keeps one entry per position.
    /// </summary>
    private double getBetAmtOnPos(int bettype, string betPos)
    {
        double betAmt = 0;
        var b = new SFSObject();
        for (var i = 0; i < allBets.Size(); i++)
        {
            b = (SFSObject) allBets.GetSFSObject(i);
            var amt = b.GetDouble(betAmount);
            var _betType = b.GetInt(betType);
            var _betPos = b.GetUtfString(betPosition);
            if (betPos == _betPos && bettype == _betType)
            {
                betAmt += amt;
            }
        }

        return betAmt;
    }


    /// <summary>
    /// Places the selected chip on a region. It is refused in rebet state and by checkValidness. A
    /// layout left from the last round is then either charged again or cleared. Next the chip is
    /// capped to the balance, stacked onto an existing entry or appended as a new pair to
    /// allBetsInfo and allBets, and finally the balance and total labels are updated.
    /// </summary>
    public override void AddSFSBetObject(SingleChanceBetRegion betRegion)
    {
        if (bIsRebetNSpinOn)
        {
            ShowAlert("Please Click on Rebet button");
            return;
        }

        if (!checkValidness(betRegion.BetTypeNumber, betRegion.BetPos, betRegion.minBetLimit, betRegion.maxBetLimit,
                betAmt))
        {
            return;
        }

        if (!bIsnewBet)
        {
            // When the balance covers the old layout, totalBet is restored from prevBetTotal and
            // charged; otherwise checkNclearRebet has already emptied the table. In both cases the
            // layout counts as a new bet from here on.
            if (checkNclearRebet())
            {
                totalBet = prevBetTotal;
                dBalance -= totalBet;
            }

            prevBetTotal = 0;
            bIsnewBet = true;
            bIsRebetNSpinOn = false;
        }

        var _amt = betAmt;
        // A chip above the region maximum is refused outright, because the method returns right
        // after the cap.
        if (_amt > betRegion.maxBetLimit)
        {
            _amt = betRegion.maxBetLimit;
            ShowAlert("Maximum play amount is " + betRegion.maxBetLimit + " Board Bet position");
            return;
        }

        // When the chip exceeds the balance, the whole remaining balance is staked if it brings
        // the position above its minimum; for example, with balance 3, chip 5, an empty position
        // and minimum 2, 3 is staked.
        if (_amt > dBalance)
        {
            if (getBetAmtOnPos(betRegion.BetTypeNumber, betRegion.BetPos) + dBalance > betRegion.minBetLimit)
            {
                _amt = dBalance;
            }
            else
            {
                ShowAlert("Insufficient balance to play");
                return;
            }
        }

        // If the position already has an entry, CheckForOverrideBet updates it or alerts and
        // returns true, so no new chip is created here.
        if (CheckForOverrideBet(betRegion.BetPos, betRegion.BetTypeNumber, _amt, betRegion.maxBetLimit)) return;

        if (totalBet + _amt > maxTotalBetLimit)
        {
            ShowAlert("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
            return;
        }

        totalBet += _amt;
        totalBetLabel.text = totalBet.ToString();
        dBalance -= _amt;
        balanceLabel.text = String.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
        // The chip is parented under the region's child named "BetPos", and its scale is set again
        // after parenting so it keeps unit size inside the region's transform.
        var newbut = Instantiate(chipPlacedPrefab);
        newbut.localScale = new Vector3(1f, 1f, 1f);
        var BetPos = betRegion.transform.Find("BetPos");
        newbut.SetParent(BetPos);

        newbut.position = BetPos.position;
        newbut.localScale = new Vector3(1f, 1f, 1f);

        UpdatePlacedChip(newbut, _amt);
        // Added at the same index as the allBets entry below; RemoveBet and DoubleBet depend on
        // the two lists matching by index.
        allBetsInfo.Add(new betInfo(newbut, betRegion.maxBetLimit, _amt.ToString(), (int) betRegion.betType,
            betRegion.BetPos));


        var newButton = new SFSObject();
        newButton.PutInt(betType, betRegion.BetTypeNumber);
        newButton.PutUtfString(betPosition, betRegion.BetPos);
        newButton.PutDouble(betAmount, _amt);
        newButton.PutInt(maxbetlimit, betRegion.maxBetLimit);
        allBets.AddSFSObject(newButton);

        try
        {
            audioSrc.clip = clickSound;
            audioSrc.Play();
        }
        catch (Exception)
        {
        }

        // The first chip of a layout shows spin, clear and double and hides rebet.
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

    /// <summary>
    /// Looks for the first entry at this position. If there is none it returns false so the caller
    /// creates one; otherwise it returns true, either after an alert or after adding amt to that
    /// entry. Example: stake 10, chip 5, max 50, totalBet 10 gives a stake of 15, totalBet 15 and 5
    /// taken from dBalance.
    /// </summary>
    private bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet)
    {
        double _amt1 = 0;
        individualMaxFlag = false;
        totalMaxFlag = false;
        var _totalbetamt = totalBet;
        var newObject = new SFSObject();
        for (var i = 0; i < allBets.Size(); i++)
        {
            newObject = (SFSObject) allBets.GetSFSObject(i);
            var previousAmt = newObject.GetDouble(betAmount);
            if (_betPos == newObject.GetUtfString(betPosition) && _betType == newObject.GetInt(betType))
            {
                // Refuses when the stake sits exactly at the region max or the table-limit flag is
                // already set.
                if (previousAmt == _maxBet || bIsTableMaxBetLimit)
                {
                    ShowAlert("Max Bet Limit Reached!");
                    return true;
                }

                var prev1Amt = amt;
                amt += previousAmt;

                if (prev1Amt + _totalbetamt > maxTotalBetLimit)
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

                _totalbetamt += prev1Amt;
                if (_totalbetamt > maxTotalBetLimit)
                {
                    if (!individualMaxFlag)
                    {
                        _amt1 = _maxBet - totalBet;
                        amt = _amt1 + previousAmt;
                    }

                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                    totalMaxFlag = true;
                }
                else
                {
                    totalBet = _totalbetamt;
                }

                if (individualMaxFlag)
                {
                    dBalance -= prev1Amt;
                }
                else
                {
                    dBalance -= totalMaxFlag ? _amt1 : prev1Amt;
                }

                // Updates the labels, the existing chip sprite and text, and the server entry in
                // place, so the position keeps a single entry.
                balanceLabel.text = String.Format("{0:0.00}", dBalance + fractdBalance) ?? "";

                totalBetLabel.text = totalBet.ToString() ?? "";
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
    /// The chip shows the last threshold the amount reaches: 60 passes 2, 5, 10 and 50, so chips[3]
    /// is used; an amount below 2 keeps index 0.
    /// </summary>
    private void UpdatePlacedChip(Transform bet, double amt)
    {
        bet.GetComponentInChildren<Text>().text = amt.ToString();
        var img = bet.GetComponentInChildren<Image>();
        var s = 0;
        for (var i = 0; i < chipsAmount.Length; i++)
        {
            if (amt >= chipsAmount[i])
            {
                s = i;
            }
        }

        img.sprite = chips[s];
    }

    // Event Handling methods
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        // Each response carries a command name under "cmd" and its data under "params"; only the
        // cases below are acted on.
        var cmd = (string) evt.Params["cmd"];
        var dataObject = (SFSObject) evt.Params["params"];
        switch (cmd)
        {
            case "MR":
            {
                var sceneName = SceneManager.GetActiveScene();
                // Acts only while the table scene is active, since the same listener can receive
                // responses meant for other scenes.
                if (sceneName.name == loadLevelLabel)
                {
                    var _comment = String.Empty;
                    try
                    {
                        handId = dataObject.GetUtfString("handid");
                        _comment = dataObject.GetUtfString("comment");
                    }
                    catch (Exception)
                    {
                    }

                    // A hand id of "0" is treated as a rejected bet: the server comment is shown,
                    // spin and auto-spin state is reset, and the betting controls and windows come
                    // back.
                    if (handId == "0")
                    {
                        ShowAlert("ERROR - Server response: " + _comment);
                        bIsWheelRotating = false;
                        isWaitingForResponse = false;
                        bIsRebetNSpinOn = false;
                        StopAutoSpin();
                        spinButton.gameObject.SetActive(true);
                        EnableClearButton(true);
                        EnableDoubleButton(true);
                        EnableWindows(true);
                        EnableAutoSpinButton(true);
                        return;
                    }

                    isWaitingForResponse = false;
                    // The wheel starts before the result fields are read, but they are stored in
                    // the same call, before any frame passes, so the stop number is set before the
                    // wheel can stop.
                    StartWheelRotation();
                    try
                    {
                        var r1Pos = dataObject.GetUtfString("innerwheelresult");
                        if (r1Pos != null)
                        {
                            DestFinalWheelPosition(r1Pos);
                        }

                        var strBonus = dataObject.GetUtfString("bonus");
                        var strBonusAmount = dataObject.GetUtfString("bonusamount");
                        var strBonusComboAmount = dataObject.GetUtfString("bonuscomboamount");
                        // TryParse leaves 0 when a field is missing or not a number, so a missing
                        // bonus field means no bonus.
                        int.TryParse(strBonus, out m_indexBonusResult);
                        int.TryParse(strBonusAmount, out bonusAmt);
                        int.TryParse(strBonusComboAmount, out comboBonus);
                    }
                    catch (Exception)
                    {
                        checkNetwork1();
                    }

                    m_winAmt = dataObject.GetUtfString("winamount");

                    try
                    {
                        // Kept in arrivedBalance until SetWinAmount shows it; if parsing fails,
                        // dBalance is set to -1 instead.
                        arrivedBalance = double.Parse(dataObject.GetUtfString("realchips"));
                    }
                    catch (Exception)
                    {
                        dBalance = -1;
                    }

                    clr = false;
                }

                break;
            }
            case "refreshChips":
            {
                var sceneName = SceneManager.GetActiveScene();
                // Ignored while a bet response is awaited; otherwise isRefreshChips blocks bet
                // edits, history, rules and spin until the player accepts the refresh.
                if (sceneName.name == loadLevelLabel && !isWaitingForResponse)
                {
                    isRefreshChips = true;
                    // During a spin or before setup finishes, only the new balance is stored and
                    // the method returns, so SetWinAmount can apply it later.
                    if (bIsWheelRotating || !IsReady)
                    {
                        tempDBalance = dataObject.GetDouble("realchips");
                        return;
                    }

                    // The first refresh starts the blinking button; later ones only add to
                    // refreshAmt until the player accepts.
                    if (!isRefreshTaken)
                    {
                        try
                        {
                            refreshAmt = dataObject.GetDouble("refreshAmount");
                            strtBlinkRefresh();
                            isRefreshTaken = true;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        var tempRefresh = dataObject.GetDouble("refreshAmount");
                        refreshAmt += tempRefresh;
                    }
                }

                break;
            }
            case "comment":
            {
                var keys = dataObject.GetKeys();
                break;
            }
        }
    }

    /// <summary>
    /// Shows each payout times ten with two decimals, so 3.5 becomes "35.00"; a payout with no
    /// matching label throws inside the try, is logged, and the loop moves on.
    /// </summary>
    private void UpdatePayoutWithLabels(List<double> payouts)
    {
        for (var i = 0; i < payouts.Count; i++)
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
    /// Sends the whole allBets array under "MDOS" as extension command "MD" to the last joined
    /// room.
    /// </summary>
    public override void SendBetDetails(bool bEmpty = false)
    {
        var request = new SFSObject();
        request.PutSFSArray("MDOS", allBets);
        sfxServer.Send(new ExtensionRequest("MD", request, sfxServer.LastJoinedRoom));
    }

    /// <summary>
    /// The result string is parsed both as the wheel stop number and as the highlight index; a
    /// non-numeric value throws into the caller's try, which then skips reading the bonus fields.
    /// </summary>
    public void DestFinalWheelPosition(string r1Pos)
    {
        baseWheel.NumberToStop = int.Parse(r1Pos);
        SC_Result = r1Pos;
        var resultT = int.Parse(SC_Result);
        Debug.Log("result is " + int.Parse(SC_Result));
        SetHighLightResultValue(resultT);
    }


    private void SetHighLightResultValue(int highResult)
    {
        resutToHighlight = highResult;
    }

    private void ShowHighlightOnResult(int highResult)
    {
        StartCoroutine(blinkResult(highResult));
    }

    /// <summary>
    /// Alternates the result region between yellow and green every half second while timer stays
    /// positive, then leaves it yellow; result indexes betRegions directly, so it must be a valid
    /// index.
    /// </summary>
    private IEnumerator blinkResult(int result = -1)
    {
        var timer = 0f;
        timer += Time.deltaTime;

        //Make sure to use only a while loop to avoid an extra frame delay. 
        while (timer > 0f)
        {
            betRegions[result].gameObject.GetComponent<Image>().color = new Color(1.0f, 1.0f, 0.0f, 1.0f);
            yield return new WaitForSeconds(0.5f);
            betRegions[result].gameObject.GetComponent<Image>().color = Color.green;

            yield return new WaitForSeconds(0.5f);
            timer -= Time.deltaTime;
        }

        betRegions[result].gameObject.GetComponent<Image>().color = new Color(1.0f, 1.0f, 0.0f, 1.0f);
    }

    /// <summary>
    /// Fills the empty slots left to right; once all are full, each slot takes the content of the
    /// one to its right and the newest result goes into the last slot, so with ten slots the
    /// eleventh result pushes out the oldest.
    /// </summary>
    private void UpdateHistoryBar()
    {
        var result = int.Parse(SC_Result);
        if (m_prevResultCount < m_prevResults.Length)
        {
            var res = m_prevResults[m_prevResultCount];
            res.gameObject.SetActive(true);
            res.SetResult(SC_Result, bonusStrings[m_indexBonusResult], numberColors[result]);
            m_prevResultCount++;
        }
        else
        {
            for (var i = 0; i < m_prevResults.Length - 1; i++)
            {
                m_prevResults[i].SetResult(m_prevResults[i + 1]);
            }

            m_prevResults[m_prevResults.Length - 1].SetResult(SC_Result, bonusStrings[m_indexBonusResult],
                numberColors[result]);
        }
    }

    /// <summary>
    /// Spin request. Pending refresh, rebet state and a total below minBetAmount stop it with an
    /// alert. In rebet-and-spin state the layout is charged first. The request is then sent and the
    /// betting controls are hidden until the response or the win screen brings them back.
    /// </summary>
    public void SendBetInfo()
    {
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount");
            return;
        }

        if (!IsReady)
            return;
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
                dBalance -= totalBet;
                balanceLabel.text = String.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
            }
            else
            {
                Debug.Log("Not Enought Balance");
                ShowAlert("Not Enough Balance!");
                return;
            }
        }

        // Silent guards: a spin already running, no chip selected, no bets, or too little money;
        // dBalance + totalBet is the balance before this layout was charged.
        if (bIsWheelRotating || betAmt == 0 || allBetsInfo.Count == 0 || (dBalance + totalBet) < minBetAmount) return;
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
        // During auto-spin the stop button takes the place of the spin button.
        if (indexAutoSpin > 0)
        {
            stopAutoSpinButton.gameObject.SetActive(true);
            spinButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Saves the staked total as prevBetTotal and marks the layout as old, so the next edit must
    /// charge it again through Rebet or AddSFSBetObject.
    /// </summary>
    public override void StartWheelRotation()
    {
        HideAlertBox();
        RotateWheel();
        prevBetTotal = totalBet;
        bIsnewBet = false;
    }

    private void RotateWheel()
    {
        bIsWheelRotating = true;
        StartCoroutine(StartBonusUpdating());
        baseWheel.StartRotating();
    }

    /// <summary>
    /// Cycles the bonus names every 0.2 seconds while the wheel turns; updateBonus is only checked
    /// after each delay, so the server's bonus name and sprite appear up to 0.2 seconds after
    /// StopUpdatingBonus.
    /// </summary>
    private IEnumerator StartBonusUpdating()
    {
        updateBonus = true;
        var delay = new WaitForSeconds(0.2f);
        txtBonus.gameObject.SetActive(true);
        var indexBonus = 0;
        while (updateBonus)
        {
            txtBonus.text = bonusStrings[indexBonus % bonusStrings.Length];
            indexBonus++;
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
    /// Sets the chip value and marks the chosen chip button non-interactable to show it is
    /// selected; lastBetChip is 1-based and 0 means no chip yet. While rebet is offered, two chip
    /// presses within 0.3 seconds run Rebet and then clear the table, starting a fresh layout with
    /// this chip selected.
    /// </summary>
    private void AddChip(int _amt, int _chip)
    {
        betAmt = _amt;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
        }

        if (rebetButton.IsActive())
        {
            ButtonClickCount++;
            if (ButtonClickCount >= 2)
            {
                Rebet();
                ClearAllBetOnTable();
                ButtonClickCount = 0;
                lastBetChip = _chip;
                betChips[lastBetChip - 1].interactable = false;
                clearButton.gameObject.SetActive(false);
                doubleButton.gameObject.SetActive(false);
            }

            // Each press starts a timer that zeroes the click count 0.3 seconds later, so only
            // presses close together count as a double press.
            StartCoroutine(ButtonDoubleClickCountHandler());
        }
        else
        {
            lastBetChip = _chip;
            betChips[lastBetChip - 1].interactable = false;
        }
    }
    

    /// <summary>
    /// Chip handlers for the values 1, 5, 10, 50, 100 and 500, which map to positions 1 to 6 in
    /// betChips.
    /// </summary>
    public void AddChip1()
    {
        AddChip(1, 1);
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

    IEnumerator ButtonDoubleClickCountHandler()
    {
        yield return new WaitForSecondsRealtime(0.3f);
        ButtonClickCount = 0;
    }

    /// <summary>
    /// Empties both bet lists, removing from the end, and destroys the placed chips. The total is
    /// refunded only when bIsnewBet says it was paid; a leftover layout was never charged again, so
    /// refunding it would add money. prevBetTotal keeps the cleared total, and the table returns to
    /// the new-bet state.
    /// </summary>
    protected override void ClearAllBetOnTable()
    {
        Debug.Log("Clear all Bet on table");
        var count = allBets.Size();
        var i = allBets.Size() - 1;
        while (allBets.Size() != 0)
        {
            allBets.RemoveElementAt(i);
            i = allBets.Size() - 1;
        }

        foreach (var b in allBetsInfo)
        {
            Destroy(b.chipsPlaced.gameObject);
        }

        allBetsInfo.Clear();
        if (bIsnewBet)
        {
            dBalance += totalBet;
            balanceLabel.text = String.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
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
        bIsnewBet = true;
    }

    /// <summary>
    /// Called when the wheel stops. It shows the win and adds a history row unless the hand id is
    /// "0". It then plays the win or try sound, starts the win display, and replaces the local
    /// balance with the server's value, or with the refresh value when one arrived during the spin.
    /// Last it resets handId and enters rebet-and-spin state. m_winAmt must parse as a number or
    /// double.Parse throws.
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

        var amt = double.Parse(m_winAmt);

        if (amt > 0)
        {
            GetComponent<AudioSource>().clip = winSound;
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().clip = trySound;
            GetComponent<AudioSource>().Play();
        }

        ShowTweenLabel(amt);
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

        if (IsReady)
        {
            handId = "0";
            bIsRebetNSpinOn = true;
        }
    }

    /// <summary>
    /// Runs after the win display. The label holds the spins left, including the one just played;
    /// above 1 the next spin is scheduled with one fewer if the balance covers the total, otherwise
    /// auto-spin ends and the table is cleared. With 1 left, rebet is offered.
    /// </summary>
    private void ActivateMainWindow()
    {
        var autoSpins = int.Parse(txtAutoSpinAmount.text);
        if (autoSpins > 1)
        {
            bIsRebetNSpinOn = false;
            highlightBG.gameObject.SetActive(false);
            txtBonus.gameObject.SetActive(false);
            imageBonus.gameObject.SetActive(false);
            stopResultAnimation = true;
            stopAutoSpinButton.gameObject.SetActive(true);
            if (dBalance - totalBet >= 0)
            {
                // Example: starting from "5", the chain calls StartAutoSpin with 4, 3, 2 and 1, so
                // five spins are played in all before rebet is offered.
                StartCoroutine(StartAutoSpin(--autoSpins));
            }
            else
            {
                ShowAlert("Not Enough Balance!");
                ClearAllBet();
                stopAutoSpinButton.gameObject.SetActive(false);
                txtAutoSpinAmount.text = 1.ToString();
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
    /// Ends auto-spin and puts the table into rebet state, so the old layout cannot be edited until
    /// Rebet charges it again.
    /// </summary>
    private void ActivateRebet()
    {
        rebetButton.gameObject.SetActive(true);
        doubleButton.gameObject.SetActive(false);
        indexAutoSpin = 0;
        bIsRebetNSpinOn = true;
        ShowAlert("Please click on Rebet Button");
    }

    /// <summary>
    /// End-of-spin sequence: stop the looping sound, show the win unless in free-spin or bonus
    /// mode, push the result into the history bar, hide clear and double, and blink the winning
    /// region.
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

        ShowHighlightOnResult(resutToHighlight);
    }

    /// <summary>
    /// Waits one second so the result can be seen; a hidden stop button means StopAutoSpin ran, so
    /// rebet is offered instead of spinning. The label shows the spins left, and at 1 the stop
    /// button is hidden because that spin is the last.
    /// </summary>
    private IEnumerator StartAutoSpin(int autoSpinCount)
    {
        Debug.LogError("StartAutoSpin: " + autoSpinCount);
        yield return new WaitForSeconds(1);
        if (!stopAutoSpinButton.gameObject.activeSelf)
        {
            ActivateRebet();
            EnableWindows(true);
            yield break;
        }
        SendBetInfo();
        txtAutoSpinAmount.text = autoSpinCount.ToString();
        if (autoSpinCount == 1)
        {
            stopAutoSpinButton.gameObject.SetActive(false);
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
    /// Each arrow is interactable only while a step that way exists; at index 0 decrease is
    /// disabled, and at the last option increase is.
    /// </summary>
    private void EnableAutoSpinButton(bool enable)
    {
        if (enable)
        {
            autoDecreaseButton.interactable = indexAutoSpin > 0;
            autoIncreaseButton.interactable = indexAutoSpin < autoSpinOption.Length - 1;
        }
        else
        {
            autoDecreaseButton.interactable = false;
            autoIncreaseButton.interactable = false;
        }
    }

    /// <summary>
    /// Changes only a history button that is visible, greying its image while disabled.
    /// </summary>
    private void EnableHistoryButton(bool bEnabled)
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

    /// <summary>
    /// Same behaviour as EnableHistoryButton, for the rules button.
    /// </summary>
    private void EnableRulesButton(bool bEnabled)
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

    /// <summary>
    /// Hides or shows clear and double together.
    /// </summary>
    private void EnableWoRWheel(bool bEnabled)
    {
        EnableClearButton(bEnabled);
        EnableDoubleButton(bEnabled);
    }

    /// <summary>
    /// Toggles the history and rules buttons together.
    /// </summary>
    private void EnableWindows(bool bEnabled)
    {
        EnableHistoryButton(bEnabled);
        EnableRulesButton(bEnabled);
    }

    /// <summary>
    /// Returns true when the balance covers the previous round's total so the layout can be kept;
    /// otherwise it clears the table and returns false.
    /// </summary>
    private bool checkNclearRebet()
    {
        var isclear = false;
        if (dBalance < prevBetTotal)
        {
            ClearAllBetOnTable();
        }
        else
        {
            isclear = true;
        }

        return isclear;
    }

    /// <summary>
    /// Temporary alerts are ignored while another message is showing and hide themselves after two
    /// seconds; an alert with temp false always shows and stays until HideAlertBox runs.
    /// </summary>
    public override void ShowAlert(string msg, bool temp = true, int type = 1)
    {
        if (bMsgDirty && temp) return;
        bMsgDirty = true;
        alertBox.gameObject.SetActive(true);
        alertBox.GetComponentInChildren<Text>().text = msg;
        if (temp)
        {
            // Started by name so ShowTweenLabel can stop it by the same name when a win screen
            // takes over.
            StartCoroutine("HideAlert");
        }
    }

    private IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(2f);
        HideAlertBox();
    }

    /// <summary>
    /// Clears bMsgDirty only when the alert box was visible, so a win screen's claim on the message
    /// area stays until ResetWinScreen releases it.
    /// </summary>
    private void HideAlertBox()
    {
        if (alertBox.gameObject.activeSelf)
        {
            alertBox.gameObject.SetActive(false);
            bMsgDirty = false;
        }
    }

    /// <summary>
    /// Starts the result lights. On a win it closes any alert, reserves the message area and plays
    /// the bonus or normal win screen; for a bonus the screen gets bonusAmt + comboBonus, for
    /// example 20 + 5 = 25, and both are then zeroed. The total is reset after the call, so a plain
    /// win passes 0.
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
                m_currentWinScreen = bonuWinScreen.GetComponent<SingleChanceWinScreen>();
                m_totalBonusAmount = bonusAmt + comboBonus;
                bonusAmt = 0;
                comboBonus = 0;
            }
            else m_currentWinScreen = winScreen.GetComponent<SingleChanceWinScreen>();

            m_currentWinScreen.SetWinAmount(m_winAmt, bonusStrings[m_indexBonusResult], m_totalBonusAmount);
            m_currentWinScreen.GetComponent<Animator>().SetBool("Play",true);
        }

        m_totalBonusAmount = 0;
        StartCoroutine(ResetWinScreen());
    }

    /// <summary>
    /// After two seconds the win animation is stopped; 0.2 seconds later, if the table is ready,
    /// the next auto-spin or the rebet prompt follows and the message area is released.
    /// </summary>
    private IEnumerator ResetWinScreen()
    {
        highLightResult = false;
        yield return new WaitForSeconds(2);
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

    /// <summary>
    /// Every 0.4 seconds all child images of LightAnimation take the next of green, red and yellow,
    /// so the fifth step (i = 4) is red; the bonus lights show only for a bonus result, and both
    /// are hidden when the loop ends.
    /// </summary>
    private IEnumerator PlayResultAnimation()
    {
        var animationColors = new Color[]
        {
            Color.green,
            Color.red,
            Color.yellow
        };
        stopResultAnimation = false;
        LightAnimation.gameObject.SetActive(true);
        if (m_indexBonusResult > 0)
        {
            BonusLightAnimation.gameObject.SetActive(true);
        }

        var i = 0;
        var delay = new WaitForSeconds(0.4f);
        while (!stopResultAnimation)
        {
            var color = animationColors[i++ % animationColors.Length];
            // Each direct child of LightAnimation needs an Image component or GetComponent returns
            // null here.
            foreach (var o in LightAnimation)
            {
                ((Transform) o).GetComponent<Image>().color = color;
            }

            yield return delay;
        }

        LightAnimation.gameObject.SetActive(false);
        BonusLightAnimation.gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes the first entry at this type and position along with its chip. Outside rebet state
    /// the stake is simply refunded. In rebet state an old layout the balance cannot pay for is
    /// cleared completely; otherwise the stake is taken off and the rest is charged as a new bet,
    /// for example layout 30, chip 10, balance 100 leaves totalBet 20 and balance 80.
    /// </summary>
    public override void RemoveBet(int _betType, string _betPos)
    {
        var newObject = new SFSObject();
        var indexCount = 0;
        var isRefundRequired = false;
        for (var i = 0; i < allBets.Size(); i++)
        {
            newObject = (SFSObject) allBets.GetSFSObject(i);
            if (newObject.GetInt(betType) == _betType && newObject.GetUtfString(betPosition) == _betPos)
            {
                if (!bIsRebetNSpinOn)
                {
                    var amt = newObject.GetDouble(betAmount);
                    totalBet -= amt;
                    totalBetLabel.text = totalBet.ToString() ?? "";
                    dBalance += amt;
                }
                else
                {
                    var _amt = newObject.GetDouble(betAmount);
                    if (!bIsnewBet && dBalance < totalBet - _amt)
                    {
                        ClearAllBetOnTable();
                        return;
                    }
                    totalBet -= _amt;
                    if (!bIsnewBet)
                    {
                        prevBetTotal = 0;
                        dBalance -= totalBet;
                        bIsnewBet = true;
                        bIsRebetNSpinOn = false;
                    }

                    totalBetLabel.text = totalBet.ToString() ?? "";
                    prevBetTotal = totalBet;
                }

                balanceLabel.text = String.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
                Destroy(allBetsInfo[i].chipsPlaced.gameObject);
                indexCount = i;
                isRefundRequired = true;
                break;
            }
        }

        // Both lists lose the same index, and the table-limit flag is cleared because the total
        // has just gone down.
        if (isRefundRequired)
        {
            allBets.RemoveElementAt(indexCount);
            allBetsInfo.RemoveAt(indexCount);
            if (bIsTableMaxBetLimit)
            {
                bIsTableMaxBetLimit = false;
            }
        }

        // With no bets left, spin, clear and double are hidden.
        try
        {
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

    /// <summary>
    /// Button handler; blocked by a pending refresh or rebet state, and otherwise clears unless the
    /// wheel is turning and a response is still awaited at the same time.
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

        if (!bIsWheelRotating || !isWaitingForResponse)
        {
            results.ClearBet();
            ClearAllBetOnTable();
        }
    }

    /// <summary>
    /// Clears the table after one yield instead of at once.
    /// </summary>
    private IEnumerator WaitAndClear()
    {
        yield return new WaitForSeconds(0);
        ClearAllBetOnTable();
    }

    /// <summary>
    /// Reuses the previous round's layout. Rebet and the result visuals are hidden and auto-spin
    /// arrows are re-enabled; if the wheel is idle and the balance covers totalBet, the layout is
    /// charged and spin, clear and double return, otherwise the table is cleared. This label format
    /// pads to two integer digits, so 5.5 shows "05.50".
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
        highlightBG.gameObject.SetActive(false);
        txtBonus.gameObject.SetActive(false);
        imageBonus.gameObject.SetActive(false);
        stopResultAnimation = true;
        EnableAutoSpinButton(true);
        if (!bIsWheelRotating)
        {
            if (dBalance - totalBet >= 0)
            {
                dBalance -= totalBet;
                balanceLabel.text = String.Format("{0:00.00}", dBalance + fractdBalance) ?? "";
                bIsnewBet = true;
                results.ClearBet();
                bIsRebetNSpinOn = false;
                spinButton.gameObject.SetActive(true);
                EnableClearButton(true);
                EnableDoubleButton(true);
            }
            else
            {
                ShowAlert("Insufficient Balance");
                spinButton.gameObject.SetActive(false);
                EnableClearButton(false);
                EnableDoubleButton(false);
                ClearAllBet();
                return;
            }
        }

        HandIdLabel.text = "";
    }

    /// <summary>
    /// Returns true as soon as doubling any stake would exceed the max stored with it; for example
    /// 30 with max 50 gives 60 &gt; 50.
    /// </summary>
    public bool isAnyBetReachedMaxBet()
    {
        var maxBetFlag = false;
        var newObject = new SFSObject();
        for (var i = 0; i < allBets.Size() && !maxBetFlag; i++)
        {
            newObject = (SFSObject) allBets.GetSFSObject(i);
            var amt = newObject.GetDouble(betAmount);
            var max = 0 + newObject.GetInt(maxbetlimit);
            if (amt * 2 > max)
            {
                maxBetFlag = true;
            }
        }

        return maxBetFlag;
    }

    /// <summary>
    /// Selects regions by index parity, odd indices 1, 3, 5 when odd is true and 0, 2, 4 otherwise,
    /// and runs checkValidness with the current chip on each, returning true at the first failure;
    /// checkValidness shows its own alerts.
    /// </summary>
    private bool isAnyOddEvenBetReachedMaxBet(bool odd)
    {
        var maxBetFlag = false;
        var newObject = new SFSObject();

        for (var i = 0; i < betRegions.Length; i++)
        {
            var betOddOrEven = false;
            if (odd)
            {
                betOddOrEven = (i + 1) % 2 == 0;
            }
            else
            {
                betOddOrEven = i % 2 == 0;
            }

            if (betOddOrEven)
            {
                var region = betRegions[i];
                {
                    if (!checkValidness(region.BetTypeNumber, region.BetPos, region.minBetLimit, region.maxBetLimit,
                            betAmt))
                    {
                        maxBetFlag = true;
                        break;
                    }
                }
            }
        }

        return maxBetFlag;
    }

    /// <summary>
    /// Doubles every stake on the table. A leftover layout must first be affordable twice: totalBet
    /// 20 and balance 50 pass (50 - 40 = 10), the old layout is charged, leaving 30, and doubling
    /// takes another 20.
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
            if (totalBet + totalBet > maxTotalBetLimit)
            {
                ShowAlert("Double Bet Can't be done, due to Max Bet Limit ");
                return;
            }

            if (isAnyBetReachedMaxBet())
            {
                ShowAlert("Max Bet limit would be exceeded for one or more bets");
                return;
            }

            if (!bIsnewBet && dBalance - totalBet - totalBet < 0)
            {
                ShowAlert("Insufficient balance to Double");
                return;
            }
            if (dBalance - totalBet >= 0 && !bIsnewBet)
                dBalance -= totalBet;
            bIsnewBet = true;
            results.ClearBet();
            lastWin.text = "";
            bIsRebetNSpinOn = false;

            var newObject = new SFSObject();
            for (var i = 0; i < allBets.Size(); i++)
            {
                var _amt = ((SFSObject) allBets.GetSFSObject(i)).GetDouble(betAmount);
                if (totalBet >= maxTotalBetLimit)
                {
                    ShowAlert("Total Max Bet Limit Reached!");
                    return;
                }

                if (_amt == allBetsInfo[i].maxBet)
                {
                    ShowAlert("Max Bet Limit Reached!");
                    continue;
                }

                var prevAmt = _amt;
                // When doubling reaches or passes the entry's max, the stake is set to the max and
                // only the difference is charged: 25 with max 50 charges 25 and becomes 50.
                if ((_amt + _amt) >= allBetsInfo[i].maxBet)
                {
                    prevAmt = allBetsInfo[i].maxBet - _amt;
                    totalBet += prevAmt;
                    _amt = allBetsInfo[i].maxBet;

                    dBalance -= prevAmt;
                    // If the balance goes negative the method returns at once, and entries already
                    // doubled keep their new amounts.
                    if (dBalance < 0)
                        return;
                    balanceLabel.text = String.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
                }
                else
                {
                    totalBet += _amt;

                    dBalance -= _amt;
                    if (dBalance < 0)
                        return;
                    balanceLabel.text = String.Format("{0:0.00}", dBalance + fractdBalance) ?? "";

                    _amt += _amt;
                }


                // A total above the table limit is trimmed back to it, and this entry is reduced
                // by the excess.
                if (totalBet > maxTotalBetLimit)
                {
                    _amt = maxTotalBetLimit - (totalBet - _amt);
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                }

                totalBetLabel.text = totalBet.ToString();
                UpdatePlacedChip(allBetsInfo[i].chipsPlaced, _amt);
                allBets.GetSFSObject(i).PutDouble(betAmount, _amt);
            }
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
    /// Places the current chip on every region of one index parity through AddSFSBetObject, so each
    /// placement gets the usual per-region checks. The pre-checks count the combined cost as BetAmt
    /// × 5, so a chip of 10 must leave 50 in the balance and under the table limit.
    /// </summary>
    public void OddEvenBet(bool odd)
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

        if (BetAmt == 0)
        {
            ShowAlert("Please select a Chip before placing bets!");
            return;
        }
        var _oddEvenAmount = BetAmt * 5;

        if (dBalance - _oddEvenAmount >= 0)
        {
            if ((totalBet + _oddEvenAmount) > maxTotalBetLimit)
            {
                ShowAlert("Odd/Even Bet Can't be done, due to Max Bet Limit ");
                return;
            }


            if (isAnyOddEvenBetReachedMaxBet(odd))
            {
                ShowAlert("Max Bet limit would be exceeded for one or more bets");
                return;
            }

            bIsnewBet = true;
            results.ClearBet();
            lastWin.text = "";
            bIsRebetNSpinOn = false;
            for (var i = 0; i < betRegions.Length; i++)
            {
                var betOddOrEven = false;
                if (odd)
                {
                    betOddOrEven = (i + 1) % 2 == 0;
                }
                else
                {
                    betOddOrEven = i % 2 == 0;
                }

                if (betOddOrEven) AddSFSBetObject(betRegions[i]);
            }
        }
        else
        {
            ShowAlert("Insufficient balance to Double");
        }
    }


    /// <summary>
    /// Button handler that accepts a pending chip refresh.
    /// </summary>
    public void RefreshChips()
    {
        stopBlinkRefresh();
    }


    /// <summary>
    /// Steps to the next option and shows it, for example index 2 (5) becomes index 3, showing
    /// "10"; it does nothing at the last option.
    /// </summary>
    public void IncreaseAutoSpin()
    {
        if (indexAutoSpin < autoSpinOption.Length - 1)
        {
            txtAutoSpinAmount.text = autoSpinOption[++indexAutoSpin].ToString();
        }

        EnableAutoSpinButton(true);
    }

    public void DecreaseAutoSpin()
    {
        if (indexAutoSpin > 0)
        {
            txtAutoSpinAmount.text = autoSpinOption[--indexAutoSpin].ToString();
        }

        EnableAutoSpinButton(true);
    }

    /// <summary>
    /// Resets to the first option (1) and hides the stop button; StartAutoSpin checks that button
    /// and ends the chain when it is hidden.
    /// </summary>
    public void StopAutoSpin()
    {
        indexAutoSpin = 0;
        txtAutoSpinAmount.text = autoSpinOption[indexAutoSpin].ToString();
        stopAutoSpinButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Started by name so stopBlinkRefresh can stop it by the same name.
    /// </summary>
    private void strtBlinkRefresh()
    {
        RefreshButton.gameObject.SetActive(true);
        StartCoroutine("blinkButton");
    }

    /// <summary>
    /// Credits the pending refresh and runs SetBalanceAmout again to recompute the integer and
    /// fraction split: balance 100 with fraction 0.5 and a refresh of 20 gives 120.5, split into
    /// 120 and 0.5.
    /// </summary>
    private void stopBlinkRefresh()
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
    /// Alternates the refresh button between green and red every 0.4 seconds; timer is never
    /// changed inside the loop, so it runs until stopBlinkRefresh stops it.
    /// </summary>
    private IEnumerator blinkButton()
    {
        var timer = 0f;
        timer += Time.deltaTime;

        //Make sure to use only a while loop to avoid an extra frame delay. 
        while (timer > 0f)
        {
            RefreshButton.GetComponent<Image>().color = Color.green;
            yield return new WaitForSeconds(0.4f);
            RefreshButton.GetComponent<Image>().color = Color.red;

            yield return new WaitForSeconds(0.4f);
        }
    }

    /// <summary>
    /// When connected, leaves the room and asks for the chip balance with "getchips"; otherwise it
    /// only alerts.
    /// </summary>
    public void LevelSelect()
    {
        if (sfxServer.IsConnected)
        {
            sfxServer.Send(new LeaveRoomRequest());
            sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
        }
        else
        {
            ShowAlert("Server Disconnected, please close the game !");
        }
    }

    /// <summary>
    /// Lets other components read the table-limit and wheel-rotation flags kept here.
    /// </summary>
    public override bool BIsTableMaxBetLimit()
    {
        return bIsTableMaxBetLimit;
    }

    public override bool BIsWheelRotating()
    {
        return bIsWheelRotating;
    }
}
