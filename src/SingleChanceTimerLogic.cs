/*
 * Runs one player's side of a timed wheel-betting round and keeps the betting table, balance and
 * clock on screen in step with the server. FixedUpdate derives the round clock `tot` from a shared
 * stopwatch plus a server offset. It colours the timer through the green, yellow and red zones,
 * and at `deltatime` it sends the table to the server as an "MD" request. The server's "MR" reply
 * arrives in OnGameMoveResponse, which starts the wheel and stores the stop number, bonus, win and
 * new balance. When the wheel stops, CheckIfWheelHasStop and SetWinAmount apply those values and
 * update the history. Bets live in two parallel collections, `allBets` for the server and
 * `allBetsInfo` for the chip objects, which every add and remove keeps at the same index. The
 * flags `bIsnewBet` and `bIsRebetNSpinOn` track whether last round's chips, still on the table,
 * have been charged again.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Requests;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using UnityEngine.SceneManagement;

public class SingleChanceTimerLogic : SingleChanceGameManager
{
    /// <summary>
    /// Chip thresholds, matched by index against the `chips` sprites in UpdatePlacedChip. The seven
    /// values line up with the seven AddChip buttons, so `chips` needs at least seven sprites.
    /// </summary>
    int[] chipsAmount = { 2, 5, 10, 50, 100, 500, 1000 };
    /// <summary>
    /// Raw win string from the last "MR" reply. SetWinAmount parses it with double.Parse, so it
    /// must stay numeric; it holds "0" before the first reply.
    /// </summary>
    string m_winAmt = "0";

    /// <summary>
    /// True when the chips on the table belong to the current round and their cost has already come
    /// off dBalance. StartWheelRotation sets it false, so the chips left after a spin are uncharged
    /// until Rebet, DoubleBet, a new chip or RemoveBet charges them.
    /// </summary>
    bool bIsnewBet = true;

    [SerializeField]
    UnityEngine.UI.Button clearButton;
    [SerializeField]
    UnityEngine.UI.Button rebetButton;
    [SerializeField]
    UnityEngine.UI.Button doubleButton;
    [SerializeField]
    UnityEngine.UI.Button RefreshButton;
    [SerializeField]
    Transform alertBox;
    [SerializeField]
    Transform winScreen;
    [SerializeField]
    Transform bonusWinScreen;
    [SerializeField]
    Text balanceLabel;
    [SerializeField]
    Text playerIDLabel;
    [SerializeField]
    Text HandIdLabel;
    [SerializeField]
    Text LblMessage;
    [SerializeField]
    Image highlightBG;
    [SerializeField]
    AudioClip clickSound;
    [SerializeField]
    AudioClip spinSound;
    [SerializeField]
    AudioClip trySound;
    [SerializeField]
    AudioClip winSound;
    [SerializeField]
    Text LblWinningHand;
    [SerializeField]
    Text m_lPlayLabel;
    [SerializeField]
    Text m_lWonLabel;
    [SerializeField]
    Text m_lNoLabel;
    [SerializeField]
    Text LbHandId;
    /// <summary>
    /// Chosen in ShowTweenLabel: the bonus win screen when the result carries a bonus, otherwise
    /// the plain one.
    /// </summary>
    SingleChanceWinScreen m_currentWinScreen;
    /// <summary>
    /// Bonus and combo amounts from "MR", read with int.TryParse, so a missing or non-numeric value
    /// becomes 0. ShowTweenLabel adds them together and zeroes them again.
    /// </summary>
    int bonusAmt;
    int comboBonus;
    /// <summary>
    /// "MR" and "refreshChips" replies are ignored unless the active scene has this name.
    /// </summary>
    string loadLevelLabel = "SingleChanceTimer";

    double minBetAmount = 2;
    public Text[] payoutLabels;
    /// <summary>
    /// The full balance is split in two. dBalance is the whole-number part used for all bet
    /// arithmetic, and fractdBalance is the remainder, added back only for display. For example,
    /// 123.45 becomes 123 and 0.45, and the label reads "123.45".
    /// </summary>
    double double_dBalance;
    double dBalance, fractdBalance;

    [SerializeField]
    Sprite[] chips;

    LinkedList<string> prevResults = new LinkedList<string>();

    SingleChanceResults results;
    /// <summary>
    /// Balance ("realchips") from "MR". It is written to the label only in SetWinAmount after the
    /// wheel stops, not when the reply arrives.
    /// </summary>
    double arrivedBalance;
    /// <summary>
    /// Both flags are reset at the start of every CheckForOverrideBet call. totalMaxFlag is raised
    /// when a merged bet pushes the table total past the limit, and it decides which amount is
    /// taken from the balance.
    /// </summary>
    bool individualMaxFlag = false;
    bool totalMaxFlag = false;

    /// <summary>
    /// Balance from a "refreshChips" reply that arrived during a spin or before the scene was
    /// ready. SetWinAmount applies it instead of arrivedBalance and then zeroes it.
    /// </summary>
    double tempDBalance=0;
    /// <summary>
    /// Refresh amounts add up here while an offer is pending (isRefreshTaken). stopBlinkRefresh
    /// adds the sum to dBalance when the player accepts.
    /// </summary>
    double refreshAmt = 0;
    bool isRefreshTaken= false;
    /// <summary>
    /// Objects tagged "Disable", found once in Start. SetClickButtons switches their child buttons
    /// off while the History or Rules window is open.
    /// </summary>
    GameObject[] m_gDisableClick;

    [SerializeField]
    GameObject RaycastBlocker;

    /// <summary>
    /// Stays 0 until the first history row is written. After that, each new row is preceded by an
    /// extra line break in all five columns.
    /// </summary>
    int flag = 0;
    /// <summary>
    /// Running row number shown in the history "No" column.
    /// </summary>
    int count = 0;
    /// <summary>
    /// Hand id from "MR". The value "0" means no history row is written, and SetWinAmount resets it
    /// to "0" once the round is recorded.
    /// </summary>
    string handId;

    /// <summary>
    /// Zone lengths in seconds. While `tot` runs from 0 to m_greenZone, bets are open, and the
    /// seconds left are m_greenZone - tot. With the defaults 40/15/5: more than 15 seconds left is
    /// green, 6 to 15 is yellow with blinking, and 5 or fewer is red, where bets close. For
    /// example, tot 30 leaves 10 seconds, which is yellow.
    /// </summary>
    [SerializeField]
    float m_greenZone = 40;

    [SerializeField]
    float m_yellowZone = 15;

    [SerializeField]
    float m_redZone = 5;

    bool emptyflag = true;
    /// <summary>
    /// The tot value at which the table is sent. With the default green zone of 40, that is 4
    /// seconds before the close, inside the red zone where BetAcceptFlag is already false.
    /// </summary>
    int deltatime = 36;
    bool bIsInitbet = true;

    AudioSource audioSrc;
    protected int numWheelStopMoving;
    #region BonusUIDecalrations
    [SerializeField]
    Text txtBonus;
    [SerializeField]
    Image imageBonus;
    [SerializeField]
    Transform LightAnimation;
    [SerializeField]
    Transform BonusLightAnimation;
    /// <summary>
    /// Stop number as a string, set by DestFinalWheelPosition. UpdateHistoryBar parses it to index
    /// numberColors, so it must be a valid index.
    /// </summary>
    public string SC_Result
    {
        get; set;
    }
    /// <summary>
    /// Win amount copied into the history "Won" column by HistoryContent.
    /// </summary>
    public string m_sWon
    {
        get; set;
    }
    #endregion

    /// <summary>
    /// blinkResult indexes this by result number, and the odd/even helpers use its parity, so
    /// inspector order has to follow the wheel numbers.
    /// </summary>
    [SerializeField]
    SingleChanceBetRegion[] betRegions;
    /// <summary>
    /// Fixed slots of the history bar. They are shown one by one until full, then shifted left as
    /// new results arrive.
    /// </summary>
    [SerializeField]
    SCHistoryResult[] m_prevResults;
    /// <summary>
    /// Colour per result number, looked up by the parsed result in both history-bar methods.
    /// </summary>
    [SerializeField]
    Color[] numberColors;
    /// <summary>
    /// Number of history slots made visible so far.
    /// </summary>
    int m_prevResultCount = 0;

    [SerializeField]
    Text m_timerLabel;
    [SerializeField]
    Image m_clockTimer;
    [SerializeField]
    BlinkEffect timerBg;

    public int m_totalBonusAmount
    {
        get; set;
    }
    /// <summary>
    /// Seconds into the current round, from the stopwatch plus the server offset. It is compared
    /// with == against whole numbers, which works because both parts are integers.
    /// </summary>
    float tot;
    /// <summary>
    /// Set by the first valid "MR" reply. It gates the "refreshChips" branch that parks realchips
    /// when tot equals the server time value.
    /// </summary>
    bool mrFlag = false;
    /// <summary>
    /// sendFlag asks the same FixedUpdate tick to send the table. sentStatusFlag stops a resend
    /// while tot stays at deltatime across the many fixed steps within one second, and it is
    /// cleared near the end of the round.
    /// </summary>
    bool sendFlag = false;
    bool sentStatusFlag = false;
    bool refreshatend = false;
    /// <summary>
    /// Raised when tot reaches the full round length. The next tick only clears it and skips the
    /// send and round-end checks once.
    /// </summary>
    bool totInitFlag = false;
    /// <summary>
    /// Lets pastResult fill the history bar from the server list only once.
    /// </summary>
    bool ispastResult = true;
    String bonusValue = "";
    /// <summary>
    /// Stop number saved from "MR" and blinked on its bet region after the wheel stops.
    /// </summary>
    int resutToHighlight;
    /// <summary>
    /// Last camera aspect seen. It starts at 0, so the first Update always sizes the wheel, and
    /// later frames resize it only on a change.
    /// </summary>
    float m_aspect;
    /// <summary>
    /// Added to the elapsed seconds in FixedUpdate. SetTime folds it into networkManager.timeValue
    /// and sets it back to 0.
    /// </summary>
    int correction = 0;

    /// <summary>
    /// True while History or Rules is open; it stops the other window from opening on top.
    /// </summary>
    bool isDirty = false;

    bool spinflag = false;

    /// <summary>
    /// Set when opening a window hides the Double button, so that closing the window shows the
    /// button again and clears the flag.
    /// </summary>
    bool clearable = false;

    #region FreeSpins
    /// <summary>
    /// HistoryContent reads these to pick a row layout. A free-spin round with spins remaining
    /// writes "-" as its win, and a bare free-spin wheel row leaves No, Hand and Play blank.
    /// </summary>
    bool bFreeSpins = false;
    bool bfsWheel = false;
    int freeSpinsRemaining = 0;
    int freeSpinsResult = 0;
    double freeSpinsWinAmt = 0;
    #endregion

    /// <summary>
    /// When true, CheckIfWheelHasStop skips SetWinAmount.
    /// </summary>
    bool bBonus = false;
    bool clr = false;
    /// <summary>
    /// Cleared on "MR". While it is true, refreshChips is ignored, and DoubleBet and OddEvenBet
    /// refuse with "Please Wait".
    /// </summary>
    bool isWaitingForResponse = false;

    /// <summary>
    /// Loop condition for StartBonusUpdating; StopUpdatingBonus clears it to show the final bonus.
    /// </summary>
    bool updateBonus = false;
    /// <summary>
    /// Set by checkNclearRebet. HistoryContent takes the Play column from totalBetCache when a
    /// rebet was unaffordable, otherwise from totalBetCacheOnRebet.
    /// </summary>
    double totalBetCache = 0;
    bool notEnoughToRebet = false;
    double totalBetCacheOnRebet = 0;
    /// <summary>
    /// Ends the PlayResultAnimation loop; the green zone and Rebet set it.
    /// </summary>
    bool stopResultAnimation = false;
    /// <summary>
    /// The dictionary is created in Awake, which Unity runs before any Start in the scene. History
    /// slots start hidden and are shown as results arrive.
    /// </summary>
    private void Awake()
    {
        dictBetRegions = new Dictionary<SingleChanceBetRegion.BetType, List<SingleChanceBetRegion>>();
        for (int i = 0; i < m_prevResults.Length; i++)
        {
            m_prevResults[i].gameObject.SetActive(false);
        }
    }
    void Start()
    {
        try
        {
            // A failure to set full-screen resolution is ignored, so the rest of the start-up
            // still runs.
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        catch (Exception e)
        {
        }
        results = GetComponent<SingleChanceResults>();
        RaycastBlocker.SetActive(false);
        // The NetworkManager is found by tag, and its SmartFox connection is shared. The response
        // listener added here is removed in OnDestroy; otherwise the connection would keep calling
        // into a destroyed component.
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        audioSrc = GetComponent<AudioSource>();
        sfxServer = networkManager.SfxServer;
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();
        m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");
        HistoryWindow.SetActive(false);
        RulesWindow.SetActive(false);
        alertBox.gameObject.SetActive(false);
        RefreshButton.GetComponent<Image>().color = Color.green;
        RefreshButton.gameObject.SetActive(false);
        cursor.StopBlinkEffect();
        try
        {
            EnableRebetButton(false);
            EnableClearButton(false);
            EnableDoubleButton(false);
            highlightBG.gameObject.SetActive(false);
            txtBonus.gameObject.SetActive(false);
            imageBonus.gameObject.SetActive(false);
            audioSrc.clip = clickSound;
        }
        catch (Exception e) { }
        playerIDLabel.text = networkManager.userID;
        HandIdLabel.text = "";

        // Copies the NetworkManager's real-chip balance into the balance fields and the label.
        StartCoroutine(GetBalance());
        // IsReady has to be true here, because SetWinAmount, ResetWinScreen and the keyboard
        // shortcuts check it.
        IsReady = true;
        pastResult();
    }

    void FixedUpdate()
    {
        // The whole clock runs only while the NetworkManager's waitFlag is set.
        if (networkManager.waitFlag)
        {
            // Stopwatch seconds plus the server's time value give tot. For example, 12 seconds
            // elapsed and an offset of 20 give tot 32, which leaves 8 seconds and a yellow timer.
            int timeVal = correction + ElapsedSeconds;
            networkManager.SetLuckyChanceTimerValue(timeVal);
            timeVal = correction + ElapsedSeconds;
            tot = timeVal + networkManager.getTimeValue;
            // Shows the "not responding" alert once if the connection drops, and that alert then
            // returns to login.
            checkNetwork();
            if (totInitFlag)
            {
                totInitFlag = false;
            }
            else
            {
                if (tot == deltatime && !sentStatusFlag)
                {
                    sendFlag = true;
                    sentStatusFlag = true;
                    bIsWheelRotating = false;
                }
                if (tot == networkManager.LuckyChanceTimerValue)
                {
                    try
                    {
                        totInitFlag = true;
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("EXCEPTION: in decrement Time:  " + e);
                    }
                }
            }
            if (tot == 0)
            {
                if (isRefreshChips)
                {
                    ShowAlert("Accept Refresh Amount");
                }
                else if (prevBetTotal > 0 && dBalance >= prevBetTotal)
                {
                    ShowAlert("Please click on Prev button");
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
            // totflag false is the betting phase. It turns true when tot reaches m_greenZone, and
            // the else branch then covers the wait until the round ends.
            if (!networkManager.totflag)
            {
                if (tot >= 0 && tot <= m_greenZone)
                {
                    if (m_greenZone - tot <= m_yellowZone && m_greenZone - tot > m_redZone)
                    {
                        if (!Historybutton.interactable)
                        {
                            Historybutton.interactable = true;
                            Rulesbutton.interactable = true;
                        }
                        BetAcceptFlag = true;
                        m_clockTimer.color = Color.yellow;
                        m_timerLabel.color = Color.yellow;
                        timerBg.StartBlinkEffect();
                        cursor.StopBlinkEffect();
                    }
                    else if (m_greenZone - tot <= m_redZone)
                    {
                        BetAcceptFlag = false;
                        m_clockTimer.color = Color.red;
                        m_timerLabel.color = Color.red;
                        Historybutton.interactable = false;
                        Rulesbutton.interactable = false;
                        leaveTable.interactable = false;
                        timerBg.StopBlinkEffect();

                        if (IsWindowOpened)
                        {
                            HideHistory();
                            HideRules();
                        }
                        if (rebetButton.gameObject.activeSelf)
                        {
                            EnableRebetButton(false);
                        }
                        if (clearButton.gameObject.activeSelf)
                        {
                            clearButton.gameObject.SetActive(false);
                            doubleButton.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        if (!Historybutton.interactable)
                        {
                            Historybutton.interactable = true;
                            Rulesbutton.interactable = true;
                        }
                        leaveTable.interactable = true;
                        BetAcceptFlag = true;
                        m_clockTimer.color = Color.green;
                        m_timerLabel.color = Color.green;
                        if (bIsRebetNSpinOn)
                        {
                            Debug.Log("we reached enabled RebetBtn");
                            EnableRebetButton(true);
                        }
                        // Entering the green zone clears last round's result highlight, bonus
                        // display and light animation.
                        highlightBG.gameObject.SetActive(false);
                        txtBonus.gameObject.SetActive(false);
                        imageBonus.gameObject.SetActive(false);
                        stopResultAnimation = true;
                    }
                    // The clock empties as the round runs: tot 0 gives a full clock, tot 10 of 40
                    // gives 0.75, and tot 40 gives an empty one.
                    m_clockTimer.fillAmount = 1 - (tot / m_greenZone);

                    if (tot == m_greenZone)
                    {
                        networkManager.totflag = true;
                        BetAcceptFlag = false;
                    }
                    // Shows the seconds left; for example, tot 32 with a green zone of 40 reads
                    // "00:08".
                    m_timerLabel.text = "00:" + (m_greenZone - tot).ToString("00");
                }
            }
            else
            {
                // After the close, the timer is hidden until the round ends.
                if (tot > m_greenZone && tot <= networkManager.LuckyChanceTimerValue)
                {
                    BetAcceptFlag = false;
                    m_clockTimer.color = Color.clear;
                    m_timerLabel.color = Color.clear;
                    m_timerLabel.text = " ";
                    m_clockTimer.fillAmount = 0;
                }
                // One second before the round ends, the send guard is reset for the next round,
                // and the cursor blinks if chips are on the table.
                if (tot >= networkManager.LuckyChanceTimerValue - 1)
                {
                    sentStatusFlag = false;
                    if (totalBet > 0)
                    {
                        cursor.StartBlinkEffect();
                    }
                    m_clockTimer.fillAmount = 0;
                }
            }
            if (sendFlag)
            {
                // When a rebet is pending (IsRebet), the table is cleared and an empty request is
                // sent; otherwise an empty request goes out only when nothing is bet. Exceptions
                // are swallowed.
                try
                {
                    if (!IsRebet)
                    {
                        SendBetDetails(totalBet == 0);
                    }
                    else
                    {
                        ClearAllBetOnTable();
                        SendBetDetails(true);
                    }
                }
                catch (Exception e)
                {

                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        Debug.Log("totalBet" + totalBet + "totalBetCache" + totalBetCache + "totalBetCacheWhenRebet" + prevBetTotal);
         // The wheel is resized only when the camera aspect changes.
         if (m_aspect != Camera.main.aspect)
         {
         m_aspect = Camera.main.aspect;
         SetWheelPosition();
         }
        // Keyboard shortcuts C, D and keypad period act only when no window is open and only if
        // the matching button is currently visible.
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
            else if (Input.GetKeyDown(KeyCode.KeypadPeriod))
            {
                if (rebetButton.gameObject.activeSelf)
                {
                    Rebet();
                }
            }
        }
    }

    private bool networkAlertStarted = false;

    /// <summary>
    /// networkAlertStarted is never reset here, so the alert and the trip back to login happen once
    /// for this component.
    /// </summary>
    void checkNetwork()
    {
        if (!sfxServer.IsConnected && !networkAlertStarted)
        {
            networkAlertStarted = true;
            // temp=false bypasses any alert already showing, and type 2 sends the player back to
            // login after 2 seconds.
            ShowAlert("Please Wait Network is not Responding", false, 2);
        }
    }

    void checkNetwork1()
    {
        ShowAlert("Please Wait Network is not Responding", false, 1);
    }

    /// <summary>
    /// Waits 3 seconds, shows an alert, then loads build index 0.
    /// </summary>
    IEnumerator reLoadLoginScreen()
    {
        yield return new WaitForSeconds(3);
        ShowAlert("ReLogin Again");
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Moves the server offset so that tot equals v. For example, 10 elapsed seconds plus 20 is 30;
    /// v=25 gives a correction of -5, which is added to timeValue.
    /// </summary>
    void SetTime(int v)
    {
        correction = v - (ElapsedSeconds + networkManager.getTimeValue);
        networkManager.timeValue = networkManager.timeValue + correction;
        correction = 0;
    }

    /// <summary>
    /// Whole seconds from the shared static stopwatch, truncated. tot therefore changes once per
    /// second even though FixedUpdate runs many times in that second.
    /// </summary>
    public int ElapsedSeconds
    {
        get
        {
            return (int)(NetworkManager.st.ElapsedMilliseconds / 1000);
        }
    }

    /// <summary>
    /// Aspect thresholds are tried from widest down: 16:9 (1.78) gives 580, 16:10 (1.6) gives 575,
    /// 3:2 (1.5) gives 555, and 4:3 (1.33) falls through to 515.
    /// </summary>
    void SetWheelPosition()
    {
        RectTransform wheelTransform = wheelPanel.GetComponent<RectTransform>();
        if (m_aspect >= 1.7)
        {
            wheelTransform.sizeDelta = new Vector3(580, 580);
            return;
        }
        if (m_aspect >= 1.6)
        {
            wheelTransform.sizeDelta = new Vector3(575, 575);
            return;
        }
        if (m_aspect >= 1.5)
        {
            wheelTransform.sizeDelta = new Vector3(555, 555);
            return;
        }
        wheelTransform.sizeDelta = new Vector3(515, 515);
    }

    /// <summary>
    /// Groups regions by bet type, making a list the first time a type is seen. The same region
    /// registered twice is listed twice.
    /// </summary>
    public override void OnBetRegionCreated(SingleChanceBetRegion region)
    {
        List<SingleChanceBetRegion> regions;
        if (!dictBetRegions.TryGetValue(region.betType, out regions))
        {
            regions = new List<SingleChanceBetRegion>();
            dictBetRegions.Add(region.betType, regions);
        }
        regions.Add(region);
    }
    void OnDestroy()
    {
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    /// <summary>
    /// Appends one row to five parallel Text columns. Every branch writes to all five, so the rows
    /// stay aligned; the free-spin-wheel branch leaves No, Hand and Play blank. The Play amount is
    /// the cleared total when a rebet was unaffordable (totalBetCache), otherwise the total carried
    /// into the rebet. A bonus result adds its name after the winning number.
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
        if (!bfsWheel || bFreeSpins)
        {
            count++;
            m_lNoLabel.text += "\n" + count;
            LbHandId.text += "\n" + handId;
            Debug.Log("WhenReachedHistory" + totalBetCache + " " + totalBetCacheOnRebet + " " + notEnoughToRebet);

            double playAmount = notEnoughToRebet ? totalBetCache : totalBetCacheOnRebet;
            m_lPlayLabel.text += "\n" + playAmount;
            if (!bFreeSpins)
            {
                m_lWonLabel.text += "\n" + m_sWon;
            }
            else if (freeSpinsRemaining > 0)
            {
                m_lWonLabel.text += "\n-";
            }
            else
            {
                m_lWonLabel.text += "\n" + m_sWon;
            }
        }
        else if (bfsWheel)
        {
            m_lNoLabel.text += "\n";
            LbHandId.text += "\n";
            m_lWonLabel.text += "\n" + m_sWon;
            m_lPlayLabel.text += "\n-";
        }
        LblWinningHand.text += "\n" + SC_Result;
        if (m_indexBonusResult > 0)
        {
            LblWinningHand.text += " (" + bonusStrings[m_indexBonusResult] + ")";
        }
        flag = 1;
    }

    /// <summary>
    /// History is refused while a refresh is unaccepted or another window is open.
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
        DisplayHistory(true);
    }
    public void HideHistory()
    {
        DisplayHistory(false);
        isDirty = false;
    }
    /// <summary>
    /// Opening the window hides the Rebet button if a rebet is pending, otherwise the Double
    /// button, greys out Rules and disables the tagged buttons; closing it reverses these steps.
    /// </summary>
    void DisplayHistory(bool bShow)
    {
        HistoryWindow.SetActive(bShow);
        if (bIsRebetNSpinOn)
        {
            EnableRebetButton(!bShow);
        }
        else if (bShow || clearable)
        {
            EnableDoubleButton(!bShow);
            clearable = bShow;
        }
        EnableRulesButton(!bShow);
        SetClickButtons(!bShow);
        IsWindowOpened = bShow;
    }

    /// <summary>
    /// Rules is refused while a refresh is unaccepted or another window is open.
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
        DisplayRules(true);
    }

    public void HideRules()
    {
        DisplayRules(false);
        isDirty = false;
    }

    void DisplayRules(bool bShow)
    {
        IsWindowOpened = bShow;
        RulesWindow.SetActive(bShow);
        if (bIsRebetNSpinOn)
        {
            EnableRebetButton(!bShow);
        }
        else if (bShow || clearable)
        {
            EnableDoubleButton(!bShow);
            clearable = bShow;
        }
        EnableHistoryButton(!bShow);
        SetClickButtons(!bShow);
    }

    /// <summary>
    /// Disabling the Button component blocks clicks but leaves the button drawn as it was.
    /// </summary>
    void SetClickButtons(bool bEnable)
    {
        foreach (GameObject m_g in m_gDisableClick)
        {
            var buttons = m_g.GetComponentsInChildren<Button>();
            foreach (Button b in buttons)
            {
                b.enabled = bEnable;
            }
        }
    }

    IEnumerator GetBalance()
    {
        double time = Time.deltaTime;
        SetBalanceAmout(networkManager.DRealChips);
        yield return null;
    }

    /// <summary>
    /// The cast to int truncates, so the fraction goes to fractdBalance. For example, 57.80 becomes
    /// 57 and 0.80, and the label reads "57.80".
    /// </summary>
    void SetBalanceAmout(double _balanceAmt)
    {
        double_dBalance = _balanceAmt;
        dBalance = (int)double_dBalance;
        fractdBalance = double_dBalance - dBalance;
        this.balanceLabel.text = String.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
    }
    /// <summary>
    /// Every check runs even after one fails, so several alerts may be requested, but ShowAlert
    /// shows only the first while one is up. The table-limit check compares the current total with
    /// ≥ and leaves out the new chip. For example, a region with a minimum of 10, nothing on it and
    /// a 5 chip fails because 0+5&lt;10.
    /// </summary>
    bool checkValidness(int bettype, string betpos, int minBet, int maxBet, double betAmt)
    {
        bool bRetVal = true;
        if (totalBet >= maxTotalBetLimit)
        {
            ShowAlert("Total Max Bet Limit Reached!");
            bRetVal = false;
        }
        if (betAmt > dBalance)
        {
            ShowAlert("Insufficient Balance To Place Bet");
            bRetVal = false;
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
            bRetVal = false;
        }
        if (getBetAmtOnPos(bettype, betpos) >= maxBet)
        {
            ShowAlert("Maximum play amount is " + maxBet + " Board Bet position");
            bRetVal = false;
        }
        return bRetVal;
    }
    /// <summary>
    /// Adds up every entry with this type and position. CheckForOverrideBet merges repeat bets, so
    /// there is normally at most one.
    /// </summary>
    double getBetAmtOnPos(int bettype, string betPos)
    {
        double amt = 0;
        SFSObject sfsBet = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            sfsBet = (SFSObject)allBets.GetSFSObject(i);
            if (betPos == sfsBet.GetUtfString(betPosition) && bettype == sfsBet.GetInt(betType))
            {
                amt += sfsBet.GetDouble(betAmount);
            }
        }
        return amt;
    }
    /// <summary>
    /// Places the selected chip on a region. A pending rebet blocks it. If last round's chips are
    /// still uncharged, they are charged now when affordable, or cleared by checkNclearRebet when
    /// not.
    /// </summary>
    public override void AddSFSBetObject(SingleChanceBetRegion betRegion)
    {
        if (bIsRebetNSpinOn)
        {
            ShowAlert("Please Click on Prev button");
            return;
        }
        if (checkValidness(betRegion.BetTypeNumber, betRegion.BetPos, betRegion.minBetLimit, betRegion.maxBetLimit, betAmt))
        {
            if (!bIsnewBet)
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
            // A chip above the region's maximum is refused. A chip above the balance shrinks to
            // the balance when that, plus what is already on the spot, clears the minimum: with a
            // balance of 3, a 5 chip and a minimum of 2, the bet becomes 3.
            double tempAmt = betAmt;
            if (tempAmt > betRegion.maxBetLimit)
            {
                tempAmt = betRegion.maxBetLimit;
                ShowAlert("Maximum play amount is " + betRegion.maxBetLimit + " Board Bet position");
                return;
            }
            if (tempAmt > dBalance)
            {
                if (getBetAmtOnPos(betRegion.BetTypeNumber, betRegion.BetPos) + dBalance > betRegion.minBetLimit)
                {
                    tempAmt = dBalance;
                }
                else
                {
                    ShowAlert("Insufficient balance to play");
                    return;
                }
            }
            // A false result means no bet exists on this spot yet. A new chip object and server
            // entry are then appended together, so index i matches in both collections.
            if (!CheckForOverrideBet(betRegion.BetPos, betRegion.BetTypeNumber, tempAmt, betRegion.maxBetLimit))
            {
                if (totalBet + tempAmt > maxTotalBetLimit)
                {
                    ShowAlert("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
                    return;
                }
                totalBet += tempAmt;
                totalBetLabel.text = totalBet.ToString();
                dBalance -= tempAmt;
                balanceLabel.text = String.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
                Transform chip = Instantiate(chipPlacedPrefab);
                chip.localScale = new Vector3(1, 1, 1);
                Transform chipParent = betRegion.transform.Find("BetPos");
                chip.SetParent(chipParent);
                chip.position = chipParent.position;
                chip.localScale = new Vector3(1, 1, 1);
                UpdatePlacedChip(chip, tempAmt);

                allBetsInfo.Add(new betInfo(chip, betRegion.maxBetLimit, tempAmt.ToString(), (int)betRegion.betType, betRegion.BetPos));
                SFSObject tempBet = new SFSObject();
                tempBet.PutInt(betType, betRegion.BetTypeNumber);
                tempBet.PutUtfString(betPosition, betRegion.BetPos);
                tempBet.PutDouble(betAmount, tempAmt);
                tempBet.PutInt(maxbetlimit, betRegion.maxBetLimit);
                allBets.AddSFSObject(tempBet);
                
                try
                {
                    audioSrc.clip = clickSound;
                    audioSrc.Play();
                }
                catch (Exception e) { }

                // After the first chip the Rebet button is replaced by Clear and Double.
                if (!clearButton.gameObject.activeSelf)
                {
                    if (rebetButton.gameObject.activeSelf)
                        EnableRebetButton(false);
                    EnableClearButton(true);
                    EnableDoubleButton(true);
                }
            }
        }
    }

    /// <summary>
    /// Returns true whenever the spot already has a bet, whether the chip was merged or refused;
    /// false tells the caller to add a new entry. For example, 50 on a spot with a maximum of 100
    /// plus a 50 chip merges to 100 and takes 50 from the balance; the next chip is then refused by
    /// the first check.
    /// </summary>
    bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet)
    {
        double savedamt = 0;
        individualMaxFlag = false;
        totalMaxFlag = false;
        double tempTotalBet = totalBet;
        SFSObject tempBet = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            tempBet = (SFSObject)allBets.GetSFSObject(i);
            double dbetAmount = tempBet.GetDouble(betAmount);

            if (_betPos == tempBet.GetUtfString(betPosition) && _betType == tempBet.GetInt(betType))
            {
                if (dbetAmount == _maxBet || bIsTableMaxBetLimit)
                {
                    ShowAlert("Max Bet Limit Reached!");
                    return true;
                }
                double saveAmt2 = amt;
                amt += dbetAmount;
                if (saveAmt2 + tempTotalBet > maxTotalBetLimit)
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
                tempTotalBet += saveAmt2;
                if (tempTotalBet > maxTotalBetLimit)
                {
                    if (!individualMaxFlag)
                    {
                        savedamt = _maxBet - totalBet;
                        amt = (savedamt + dbetAmount);
                    }
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                    totalMaxFlag = true;
                }
                else
                    totalBet = tempTotalBet;
                if (individualMaxFlag)
                {
                    dBalance -= saveAmt2;
                }
                else if (totalMaxFlag)
                {
                    dBalance -= savedamt;
                }
                else
                {
                    dBalance -= saveAmt2;
                }
                balanceLabel.text = String.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
                totalBetLabel.text = totalBet.ToString() ?? "";
                // allBetsInfo[i] points at the chip for allBets entry i, which relies on both
                // lists staying in step.
                UpdatePlacedChip(allBetsInfo[i].chipsPlaced, amt);
                allBets.GetSFSObject(i).PutDouble(betAmount, amt);
                try
                {
                    audioSrc.clip = clickSound;
                    audioSrc.Play();
                }
                catch (Exception e) { }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Shows the amount on the chip and picks the largest threshold it reaches. For example, 75
    /// picks the 50 sprite at index 3, and anything under 2 keeps index 0.
    /// </summary>
    void UpdatePlacedChip(Transform bet, double amt)
    {
        bet.GetComponentInChildren<Text>().text = amt.ToString();
        Image chipImage = bet.GetComponentInChildren<Image>();
        int chipInd = 0;
        for (int i = 0; i < chipsAmount.Length; i++)
        {
            if (amt >= chipsAmount[i])
                chipInd = i;
        }
        chipImage.sprite = chips[chipInd];
    }
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        string cmd = (string)evt.Params["cmd"];
        ISFSObject param_obj = (SFSObject)evt.Params["params"];

        // "MR" carries the round result. If reading comment fails, it stays empty and is treated
        // as an error, as is any value other than "0".
        if (cmd == "MR")
        {
            Scene currentScene = SceneManager.GetActiveScene();
            if (currentScene.name.Equals(loadLevelLabel))
            {
                String comment = string.Empty;
                try
                {
                    handId = param_obj.GetUtfString("handid");
                    comment = param_obj.GetUtfString("comment");
                }
                catch (Exception e) { }

                if (comment != "0")
                {
                    ShowAlert("ERROR - Server response: " + comment);
                    return;
                }

                mrFlag = true;

                isWaitingForResponse = false;
                // The wheel starts before its stop number is set from "wheelresult". A parse
                // failure anywhere in this block shows the network alert.
                StartWheelRotation();
                try
                {
                    string r1Pos = param_obj.GetUtfString("wheelresult");
                    if (r1Pos != null)
                        DestFinalWheelPosition(r1Pos);
                    string bonusId = param_obj.GetUtfString("bonus");
                    string bAmount = param_obj.GetUtfString("bonusamount");
                    string cAmount = param_obj.GetUtfString("bonuscomboamount");

                    // TryParse leaves 0 for a missing bonus, and index 0 counts as no bonus
                    // everywhere else.
                    int.TryParse(bonusId, out m_indexBonusResult);
                    int.TryParse(bAmount, out bonusAmt);
                    int.TryParse(cAmount, out comboBonus);
                }
                catch (Exception e) { checkNetwork1(); }
                m_winAmt = param_obj.GetUtfString("winamount");
                try
                {
                    // If realchips cannot be parsed, dBalance is set to -1 and arrivedBalance
                    // keeps its previous value.
                    arrivedBalance = Double.Parse(param_obj.GetUtfString("realchips"));
                }
                catch (Exception e)
                {
                    dBalance = -1;
                }
                clr = false;
            }
        }
        else if (cmd == "refreshChips")
        {
            Scene currentScene = SceneManager.GetActiveScene();
            if (currentScene.name.Equals(loadLevelLabel))
            {
                if (mrFlag && tot == networkManager.getTimeValue)
                {
                    tempDBalance = param_obj.GetDouble("realchips");
                    isRefreshChips = true;
                }
                // While the wheel spins or before the scene is ready, realchips is parked for
                // SetWinAmount. Otherwise refreshAmount is offered through the blinking Refresh
                // button, and further offers add to the one pending. Either way isRefreshChips
                // blocks betting actions until the refresh is accepted.
                if (!isWaitingForResponse)
                {
                    isRefreshChips = true;
                    if (bIsWheelRotating || !IsReady)
                    {
                        tempDBalance = param_obj.GetDouble("realchips");
                    }
                    else
                    {
                        if (isRefreshTaken)
                        {
                            double tempRefresh = param_obj.GetDouble("refreshAmount");
                           
                            refreshAmt += tempRefresh;
                        }
                        else
                        {
                            try
                            {
                                refreshAmt = param_obj.GetDouble("refreshAmount");
                                strtBlinkRefresh();
                                isRefreshTaken = true;
                            }
                            catch (Exception e)
                            {
                            }
                        }
                    }
                }
            }
        }
        else if (cmd == "comment")
        {
            param_obj.GetKeys();
        }
    }

    /// <summary>
    /// Each label shows ten times the payout, formatted "F2": 3.5 becomes "35.00". Payouts beyond
    /// the label array throw, and each one is logged and skipped.
    /// </summary>
    protected void UpdatePayoutWithLabels(List<double> payouts)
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
    /// sendFlag is cleared first, so the send fires once. An empty table sends an "MD" request with
    /// no MDOS array.
    /// </summary>
    public override void SendBetDetails(bool bEmpty = false)
    {
        sendFlag = false;
        emptyflag = bEmpty;
        SFSObject data = new SFSObject();
        if (!bEmpty)
        {
            data.PutSFSArray("MDOS", allBets);
            Debug.Log("msdos :" + data.GetDump());
        }
        sfxServer.Send(new ExtensionRequest("MD", data, sfxServer.LastJoinedRoom));
    }

    /// <summary>
    /// int.Parse throws on a non-numeric stop, and the caller's catch turns that into the network
    /// alert.
    /// </summary>
    public void DestFinalWheelPosition(string r1Pos)
    {
        baseWheel.NumberToStop = int.Parse(r1Pos);
        SC_Result = r1Pos;
        int hResult = int.Parse(SC_Result);
        Debug.Log("result is " + int.Parse(SC_Result));
        SetHighLightResultValue(hResult);
    }

    void SetHighLightResultValue(int highResult)
    {
        resutToHighlight = highResult;
    }

    void ShowHighlightOnResult(int highResult)
    {
        StartCoroutine(blinkResult(highResult));
    }

    /// <summary>
    /// Alternates yellow and green every half second. The loop subtracts each frame's delta from
    /// the first frame's delta, so the number of cycles depends on frame timing. The region then
    /// holds yellow for 1.5 seconds and returns to white.
    /// </summary>
    IEnumerator blinkResult(int result)
    {
        float timer = 0;
        timer += Time.deltaTime;
        while (timer > 0)
        {
            betRegions[result].gameObject.GetComponent<Image>().color = new Color(1, 1, 0, 1);
            yield return new WaitForSeconds(0.5f);
            betRegions[result].gameObject.GetComponent<Image>().color = Color.green;
            yield return new WaitForSeconds(0.5f);
            timer -= Time.deltaTime;
        }
        betRegions[result].gameObject.GetComponent<Image>().color = new Color(1, 1, 0, 1);
        yield return new WaitForSeconds(1.5f);
        betRegions[result].gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Runs once. Each past result that fails to parse is logged and skipped. All past entries take
    /// their bonus label from the current m_indexBonusResult.
    /// </summary>
    void pastResult()
    {
        if (ispastResult)
        {
            ispastResult = false;
            if (networkManager.gamePastResult.Count > 0)
            {
                foreach (string pastRes in networkManager.gamePastResult)
                {
                    try
                    {
                        UpdatePastHistoryBar(pastRes);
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
    /// Fills empty slots first. Once all are used, each slot copies its right neighbour, which
    /// drops the oldest at index 0, and the newest goes into the last slot.
    /// </summary>
    void UpdatePastHistoryBar(string res)
    {
        int resultNumber = int.Parse(res);
        if (m_prevResultCount < m_prevResults.Length)
        {
            SCHistoryResult historyResult = m_prevResults[m_prevResultCount];
            historyResult.gameObject.SetActive(true);
            historyResult.SetResult(res, bonusStrings[m_indexBonusResult], numberColors[resultNumber]);
            m_prevResultCount++;
            return;
        }
        for (int i = 0; i < m_prevResults.Length - 1; i++)
        {
            m_prevResults[i].SetResult(m_prevResults[i + 1]);
        }
        m_prevResults[m_prevResults.Length - 1].SetResult(res, bonusStrings[m_indexBonusResult], numberColors[resultNumber]);
    }

    void UpdateHistoryBar()
    {
        int resultNumber = int.Parse(SC_Result);
        if (m_prevResultCount < m_prevResults.Length)
        {
            SCHistoryResult historyResult = m_prevResults[m_prevResultCount];
            historyResult.gameObject.SetActive(true);
            historyResult.SetResult(SC_Result, bonusStrings[m_indexBonusResult], numberColors[resultNumber]);
            m_prevResultCount++;
            return;
        }
        for (int i = 0; i < m_prevResults.Length - 1; i++)
        {
            m_prevResults[i].SetResult(m_prevResults[i + 1]);
        }
        m_prevResults[m_prevResults.Length - 1].SetResult(SC_Result, bonusStrings[m_indexBonusResult], numberColors[resultNumber]);
    }

    public void SendBetInfo()
    {
        Debug.LogError(System.Reflection.MethodBase.GetCurrentMethod().Name);
    }

    /// <summary>
    /// Remembers the table total and marks the chips as uncharged for the next round, which is what
    /// Rebet and checkNclearRebet rely on.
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
        ballRollingAnimation.enabled = true;
        ballRollingAnimation.Play("BallRolling");
    }

    /// <summary>
    /// Cycles the bonus names every 0.2 seconds until StopUpdatingBonus, then shows the real one.
    /// The bonus image appears only for an index above 0.
    /// </summary>
    IEnumerator StartBonusUpdating()
    {
        updateBonus = true;
        WaitForSeconds delay = new WaitForSeconds(0.2f);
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
    /// _chip is a 1-based index into betChips. For example, AddChip50 sets betAmt to 50, disables
    /// betChips[3] and re-enables the chip chosen before.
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

    public void AddChip1()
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

    public void AddChip1000()
    {
        AddChip(1000, 7);
    }

    /// <summary>
    /// Removes every server entry from the end and destroys the chip objects. The balance is
    /// refunded only when the chips had been charged (bIsnewBet). prevBetTotal keeps the cleared
    /// total for the tot-0 prompt.
    /// </summary>
    protected override void ClearAllBetOnTable()
    {
        int lastIndex = allBets.Size() - 1;
        while (allBets.Size() != 0)
        {
            allBets.RemoveElementAt(lastIndex);
            lastIndex = allBets.Size() - 1;
        }
        foreach (betInfo info in allBetsInfo)
        {
            Destroy(info.chipsPlaced.gameObject);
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
        bIsInitbet = true;
        bIsRebetNSpinOn = false;
        EnableClearButton(false);
        EnableDoubleButton(false);
        bIsnewBet = true;
    }

    /// <summary>
    /// Plays the win or try sound, then sets the balance from the "MR" balance or from one parked
    /// during a refresh. checkNclearRebet must run after the balance update, so that affordability
    /// is judged on the new balance.
    /// </summary>
    public void SetWinAmount()
    {
        double doubleWinAmount = double.Parse(m_winAmt);
        if (doubleWinAmount > 0)
        {
            GetComponent<AudioSource>().clip = winSound;
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().clip = trySound;
            GetComponent<AudioSource>().Play();
        }
        ShowTweenLabel(doubleWinAmount);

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
        checkNclearRebet();

        lastWin.text = m_winAmt;
        m_sWon = m_winAmt;

        // Only a real hand id writes a history row.
        if (!handId.Equals("0"))
        {
            HandIdLabel.text = handId;
            HistoryContent();
        }
        else
        {
            HandIdLabel.text = "-----";
        }
        if (IsReady)
        {
            handId = "0";
        }
    }

    void ActivateMainWindow()
    {
        EnableWindows(true);
    }

    /// <summary>
    /// Marks the spin finished, settles the win unless a free-spin or bonus round is running,
    /// updates the history bar, hides Clear and Double, and blinks the winning region.
    /// </summary>
    public override void CheckIfWheelHasStop()
    {
        GetComponent<AudioSource>().loop = false;
        bIsWheelRotating = false;
        
        if(!bFreeSpins && !bBonus)
            SetWinAmount();
        if (!handId.Equals("0"))
        {
            HandIdLabel.text = handId;
        }

        UpdateHistoryBar();

        EnableWoRWheel(false);
        ShowHighlightOnResult(resutToHighlight);
    }

    void EnableRebetButton(bool bEnabled)
    {
        rebetButton.gameObject.SetActive(bEnabled);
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
    /// Only a visible History button is changed; the icon greys out while disabled.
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
    /// Decides whether last round's chips can be replayed. For example, a balance of 30 against a
    /// previous total of 50 clears the table and returns false. Otherwise chips on the table enter
    /// rebet mode and the method returns true.
    /// </summary>
    bool checkNclearRebet()
    {
        bool checkVal = false;
        if (dBalance < prevBetTotal)
        {
            notEnoughToRebet = true;
            bIsRebetNSpinOn = false;
            totalBetCache = prevBetTotal;
            ClearAllBetOnTable();
        }
        else
        {
            if (totalBet > 0)
            {
                bIsRebetNSpinOn = true;
            }
            totalBetCacheOnRebet = totalBet;

            notEnoughToRebet = false;
            checkVal = true;
        }

        return checkVal;
    }

    /// <summary>
    /// A temp alert shows only if none is up; temp=false replaces the current one. Type 1 hides
    /// after 2 seconds, type 2 hides and returns to login, and any other type stays until
    /// HideAlertBox. HideAlert is started by name so that ShowTweenLabel can stop it by name.
    /// </summary>
    public override void ShowAlert(string msg, bool temp = true, int type = 1)
    {
        if (!bMsgDirty || !temp)
        {
            bMsgDirty = true;
            alertBox.gameObject.SetActive(true);
            alertBox.GetComponentInChildren<Text>().text = msg;
            RaycastBlocker.SetActive(true);
            if (type == 1)
                StartCoroutine("HideAlert");
            else if (type == 2)
            {
                StartCoroutine(HideAlert2());
            }
        }
    }

    IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(2);
        HideAlertBox();
    }

    IEnumerator HideAlert2()
    {
        yield return new WaitForSeconds(2);
        HideAlertBox();
        networkManager.reLoadLoginScreen();
    }
    /// <summary>
    /// Clears the message lock and the input blocker together with the box.
    /// </summary>
    void HideAlertBox()
    {
        if (alertBox.gameObject.activeSelf)
        {
            alertBox.gameObject.SetActive(false);
            RaycastBlocker.SetActive(false);
            bMsgDirty = false;
        }
    }

    bool bMsgDirty = false;

    /// <summary>
    /// Starts the result lights. On a win, any alert is dismissed and bMsgDirty stays set, so temp
    /// alerts are suppressed until ResetWinScreen clears it about 1.7 seconds later.
    /// </summary>
    public void ShowTweenLabel(double winAmt)
    {
        highlightBG.gameObject.SetActive(true);
        StartCoroutine(PlayResultAnimation());

        if (winAmt > 0)
        {
            if(bMsgDirty)
            {
                StopCoroutine("HideAlert");
                HideAlertBox();
            }
            bMsgDirty = true;
            if (m_indexBonusResult > 0)
            {
                m_currentWinScreen = bonusWinScreen.GetComponent<SingleChanceWinScreen>();
                m_totalBonusAmount = bonusAmt + comboBonus;
                bonusAmt = 0;
                comboBonus = 0;
            }
            else
            {
                m_currentWinScreen = winScreen.GetComponent<SingleChanceWinScreen>();
            }
        }
        m_totalBonusAmount = 0;
        StartCoroutine(ResetWinScreen());
    }

    IEnumerator ResetWinScreen()
    {
        yield return new WaitForSeconds(1.5f);

        yield return new WaitForSeconds(0.2f);
        if (IsReady)
        {
            ActivateMainWindow();
        }

        bMsgDirty = false;
    }

    /// <summary>
    /// Sets every child of LightAnimation to green, red and then yellow, changing every 0.4 seconds
    /// until stopResultAnimation is set.
    /// </summary>
    IEnumerator PlayResultAnimation()
    {
        Color[] animationColors = { Color.green, Color.red, Color.yellow };
        stopResultAnimation = false;
        LightAnimation.gameObject.SetActive(true);
        if (m_indexBonusResult > 0)
        {
            BonusLightAnimation.gameObject.SetActive(true);
        }
        int indexColor = 0;
        WaitForSeconds delay = new WaitForSeconds(0.4f);
        while (!stopResultAnimation)
        {
            Color animationColor = animationColors[indexColor++ % animationColors.Length];
            foreach (Transform img in LightAnimation)
            {
                img.GetComponent<Image>().color = animationColor;
            }
            yield return delay;
        }
        LightAnimation.gameObject.SetActive(false);
        BonusLightAnimation.gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes the first bet matching type and position. Normally it refunds that amount. In rebet
    /// mode with uncharged chips, if the balance cannot cover the remaining total, the whole table
    /// is cleared; otherwise the remaining total is charged. For example, with a rebet table of 60
    /// and a balance of 100, removing 10 leaves 50, and the balance becomes 50.
    /// </summary>
    public override void RemoveBet(int _betType, string _betPos)
    {
        SFSObject sfsBet = new SFSObject();
        int removeIndex = 0;
        bool isFound = false;
        for (int i = 0; i < allBets.Size(); i++)
        {
            sfsBet = (SFSObject)allBets.GetSFSObject(i);
            if (sfsBet.GetInt(betType) == _betType && sfsBet.GetUtfString(betPosition) == _betPos)
            {
                double removedAmt = sfsBet.GetDouble(betAmount);
                totalBet -= removedAmt;
                if (!bIsRebetNSpinOn)
                {
                    totalBetLabel.text = totalBet.ToString() ?? "";
                    dBalance += removedAmt;
                }
                else
                {
                    if (!bIsnewBet && dBalance < totalBet)
                    {
                        ClearAllBetOnTable();
                        return;
                    }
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
                removeIndex = i;
                isFound = true;
                break;
            }
        }
        if (isFound)
        {
            // Both lists are removed at the same index to keep them aligned, and the table-limit
            // lock is lifted.
            allBets.RemoveElementAt(removeIndex);
            allBetsInfo.RemoveAt(removeIndex);
            if (bIsTableMaxBetLimit)
            {
                bIsTableMaxBetLimit = false;
            }
        }
        try
        {
            if (allBets.Size() <= 0 || allBets == null)
            {
                EnableClearButton(false);
                EnableDoubleButton(false);
            }
        }
        catch (Exception e) { }
    }

    /// <summary>
    /// Refused while a refresh is pending, after bets close, or while a rebet is pending. Otherwise
    /// it clears unless the wheel is both spinning and waiting for a reply.
    /// </summary>
    public void ClearAllBet()
    {
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount");
            return;
        }
        if (!BetAcceptFlag)
        {
            ShowAlert("No More Play Please");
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

    IEnumerator WaitAndClear()
    {
        yield return new WaitForSeconds(0);
        ClearAllBetOnTable();
    }

    /// <summary>
    /// Replays the chips still on the table by charging their total again and showing them. For
    /// example, a total of 40 with a balance of 100 leaves 60. If the balance is short, the table
    /// is cleared instead.
    /// </summary>
    public void Rebet()
    {
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount");
            return;
        }
        if (!BetAcceptFlag)
        {
            ShowAlert("No More Play Please");
            return;
        }
        lastWin.text = "";
        EnableRebetButton(false);
        bIsRebetNSpinOn = false;
        highlightBG.gameObject.SetActive(false);
        txtBonus.gameObject.SetActive(false);
        imageBonus.gameObject.SetActive(false);
        stopResultAnimation = true;
        cursor.StopBlinkEffect();
        if (!bIsWheelRotating)
        {
            if (dBalance - totalBet >= 0)
            {
                dBalance -= totalBet;
                balanceLabel.text = String.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
                bIsnewBet = true;
                bIsInitbet = false;
                results.ClearBet();
                bIsRebetNSpinOn = false;
                EnableClearButton(true);
                EnableDoubleButton(true);
                foreach (betInfo info in allBetsInfo)
                {
                    foreach (Transform chipInst in info.chipsPlaced)
                    {
                        chipInst.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                ShowAlert("Insufficient Balance");
                EnableClearButton(false);
                EnableDoubleButton(false);
                ClearAllBet();
                return;
            }
        }
        HandIdLabel.text = "";
    }

    /// <summary>
    /// True if doubling any single bet would pass its own maximum. For example, 60 with a maximum
    /// of 100 fails because 120 &gt; 100.
    /// </summary>
    public bool isAnyBetReachedMaxBet()
    {
        bool isReached = false;
        SFSObject sfsBet = new SFSObject();
        for (int i = 0; i < allBets.Size() && !isReached; i++)
        {
            sfsBet = (SFSObject)allBets.GetSFSObject(i);
            double amt = sfsBet.GetDouble(betAmount);
            double maxAmt = sfsBet.GetInt(maxbetlimit);
            if (amt * 2 > maxAmt)
            {
                isReached = true;
            }
        }
        return isReached;
    }

    /// <summary>
    /// odd selects indices 1, 3, 5 and so on; even selects 0, 2, 4 and so on. It validates each
    /// selected region with the current chip and stops at the first that fails.
    /// </summary>
    bool isAnyOddEvenBetReachedMaxBet(bool odd)
    {
        bool isReached = false;
        for (int i = 0; i < betRegions.Length; i++)
        {
            bool isSelected = false;
            if (odd)
            {
                isSelected = (i + 1) % 2 == 0;
            }
            else
            {
                isSelected = i % 2 == 0;
            }
            if (isSelected)
            {
                SingleChanceBetRegion region = betRegions[i];
                if (!checkValidness(region.BetTypeNumber, region.BetPos, region.minBetLimit, region.maxBetLimit, betAmt))
                {
                    isReached = true;
                    break;
                }
            }
        }
        return isReached;
    }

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
        if (!BetAcceptFlag)
        {
            ShowAlert("No More Play Please");
            return;
        }
        if (IsRebet)
        {
            ShowAlert("Please click on Rebet button");
            return;
        }
        // Each bet is doubled in turn. A bet that would reach its maximum is raised only to it: 30
        // with a maximum of 50 gets 20 more. The loop stops once the table limit is reached.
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
            // A kept rebet is charged again here when the balance covers it and its double.
            if (!bIsnewBet && dBalance - totalBet - totalBet < 0)
            {
                ShowAlert("Insufficient balance to Double");
                return;
            }
            if (dBalance - totalBet >= 0 && !bIsnewBet)
            {
                dBalance -= totalBet;
            }
            bIsnewBet = true;
            results.ClearBet();
            lastWin.text = "";
            bIsRebetNSpinOn = false;
            for (int i = 0; i < allBets.Size(); i++)
            {
                double amt = allBets.GetSFSObject(i).GetDouble(betAmount);
                if (totalBet >= maxTotalBetLimit)
                {
                    ShowAlert("Total Max Bet Limit Reached!");
                    return;
                }
                if (amt == allBetsInfo[i].maxBet)
                {
                    ShowAlert("Max Bet Limit Reached!");
                }
                else
                {
                    if (amt + amt >= allBetsInfo[i].maxBet)
                    {
                        double addAmt = allBetsInfo[i].maxBet - amt;
                        totalBet += addAmt;
                        amt = allBetsInfo[i].maxBet;
                        dBalance -= addAmt;
                        if (dBalance < 0)
                            return;
                        balanceLabel.text = String.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
                    }
                    else
                    {
                        totalBet += amt;
                        dBalance -= amt;
                        if (dBalance < 0)
                            return;
                        balanceLabel.text = String.Format("{0:0.00}", dBalance + fractdBalance) ?? "";
                        amt += amt;
                    }
                    if (totalBet > maxTotalBetLimit)
                    {
                        amt = maxTotalBetLimit - (totalBet - amt);
                        totalBet = maxTotalBetLimit;
                        bIsTableMaxBetLimit = true;
                    }
                    totalBetLabel.text = totalBet.ToString();
                    UpdatePlacedChip(allBetsInfo[i].chipsPlaced, amt);
                    allBets.GetSFSObject(i).PutDouble(betAmount, amt);
                }
            }
        }
        else if (dBalance - totalBet <= 0)
        {
            ShowAlert("Insufficient balance to Double");
        }
    }

    /// <summary>
    /// Places the selected chip on every odd or even region. The up-front check costs five chips,
    /// so a 10 chip needs 50, and each placement still goes through AddSFSBetObject's own checks.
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
        if (!BetAcceptFlag)
        {
            ShowAlert("No More Play Please");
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
        double oddEvenTotal = BetAmt * 5;
        if (dBalance - oddEvenTotal >= 0)
        {
            if (totalBet + oddEvenTotal > maxTotalBetLimit)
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
            for (int i = 0; i < betRegions.Length; i++)
            {
                bool isSelected = false;
                if (odd)
                {
                    isSelected = (i + 1) % 2 == 0;
                }
                else
                {
                    isSelected = i % 2 == 0;
                }
                if (isSelected)
                {
                    AddSFSBetObject(betRegions[i]);
                }
            }
            return;
        }
        ShowAlert("Insufficient balance to Double");
    }

    /// <summary>
    /// Accepts the pending refresh amount.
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
    /// Adds the pending sum to the whole-number balance, then re-splits it with the fraction. For
    /// example, 57 + 0.80 with a refresh of 100 shows "157.80".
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
    /// Blinks the Refresh button between green and red every 0.4 seconds until stopBlinkRefresh
    /// stops it by name.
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
    /// Leaves the room and asks the server for the chip balance; when disconnected it only shows an
    /// alert.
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

    public override bool BIsTableMaxBetLimit()
    {
        return bIsTableMaxBetLimit;
    }

    public override bool BIsWheelRotating()
    {
        return bIsWheelRotating;
    }
}
