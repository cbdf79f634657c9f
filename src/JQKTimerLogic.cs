/*
 * Runs a timed betting round for a card wheel. The player picks a chip value and clicks bet
 * regions. Each stake is kept twice: as an SFSArray entry that is sent to the server, and as a
 * chip object on the table. Both are charged against a locally tracked balance. FixedUpdate turns
 * a shared stopwatch into a round time that colours the countdown, closes betting and, at
 * deltatime, sends the "MD" bet request. The server's "MR" reply sets the wheel's stop number and
 * stores the win, bonus and balance, which CheckIfWheelHasStop and SetWinAmount apply once the
 * wheel stops. Rebet, double, odd/even, clear, remove and refresh paths each change totalBet and
 * dBalance together with allBets and allBetsInfo, and those two lists must stay index-aligned.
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
/// Bet state used here but not declared here (allBets, allBetsInfo, totalBet, betAmt, prevBetTotal,
/// bIsRebetNSpinOn, bIsWheelRotating, isRefreshChips and others) comes from JQKGameManager. This
/// class overrides its hooks for placing, removing and sending bets.
/// </summary>
public class JQKTimerLogic : JQKGameManager {
    JQKResults results;
    [SerializeField] private Button clearButton, rebetButton, doubleButton;
    [SerializeField] private Button RefreshButton;
    [SerializeField] private Transform alertBox;
    [SerializeField] private Transform winScreen;
    [SerializeField] private Transform bonusWinScreen;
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

    private JQKWinScreen m_currentWinScreen;
    private int bonusAmt;
    private int comboBonus;
    /// <summary>
    /// UpdatePayoutWithLabels fills these slots in order. A payout list longer than this array
    /// raises an exception per extra index, which is caught and logged there.
    /// </summary>
    public Text[] payoutLabels = new Text[11];    
    /// <summary>
    /// SetBalanceAmout splits the server balance into a whole part (dBalance) and a fraction
    /// (fractdBalance), and double_dBalance keeps the unsplit value. Stakes are only taken from
    /// dBalance, so the fraction survives the round, and every balance label shows dBalance +
    /// fractdBalance.
    /// </summary>
    private double double_dBalance = 0;
    private double dBalance = 0;
    private double fractdBalance = 0;    
    public GameObject otherScript;
    private bool ispastResult = true;
    private BingoAtlas bingoAtlas;
    [SerializeField] Sprite[] chips;
    /// <summary>
    /// Thresholds for the chip sprites in chips. UpdatePlacedChip uses the index of the largest
    /// threshold not above a stake, so this array and chips must have matching order and length.
    /// </summary>
    private int[] chipsAmount = { 2, 5, 10, 50, 100, 500, 1000, 3000 };
    string m_winAmt = "0";
    /// <summary>
    /// False from StartWheelRotation until the stakes left on the table are charged again
    /// (AddSFSBetObject, Rebet, DoubleBet, RemoveBet). While it is false, the table shows last
    /// round's bets, which have not been paid for this round.
    /// </summary>
    private bool bIsnewBet = true;
    private string loadLevelLabel = "CardRouletteTimer";
    private double minBetAmount = 2;
    private double arrivedBalance;
    bool individualMaxFlag = false; bool totalMaxFlag = false;
    private double tempDBalance;
    private double refreshAmt;
    private bool isRefreshTaken;
    private LinkedList<string> prevResults = new LinkedList<string>();
    private GameObject[] m_gDisableClick; // Panel to prevent any click
    private int flag = 0;
    private int count = 0;
    string handId;
    /// <summary>
    /// The betting window lasts m_greenZone seconds of round time. The countdown is green while
    /// more than m_yellowZone seconds remain, yellow from there down to above m_redZone, and red at
    /// or below m_redZone, when betting closes. Example with 40/15/5: at tot 30, 10 seconds remain,
    /// so the clock is yellow; at tot 36, 4 remain, so it is red.
    /// </summary>
    [SerializeField] private float m_greenZone = 40f, m_yellowZone = 15f, m_redZone = 5f;
    protected int numWheelStopMoving; 
    private AudioSource audioSrc;
    bool emptyflag= true;     
    /// <summary>
    /// Round time, in whole seconds, at which FixedUpdate sends the bets. With the default zones,
    /// betting closes at tot 35 (5 seconds left), so the bets are already locked one second before
    /// they are sent.
    /// </summary>
    int deltatime = 36;
    #region SpecialEffects
    [SerializeField] private Text txtBonus;
    [SerializeField] private Image imageBonus;
    [SerializeField] private Transform LightAnimation;
    [SerializeField] private Transform BonusLightAnimation;
    [SerializeField] private JQKBetRegion[] betRegions;
    [SerializeField] private JQKHistoryResult[] m_prevResults;
    [SerializeField] private Color[] numberColors;
    public Canvas m_Canvas;
    private int m_prevResultCount;
    #endregion

    #region Timer
    [SerializeField] private Text m_timerLabel;
    [SerializeField] private Image m_clockTimer;
    /// <summary>
    /// Round time built from whole seconds, so the exact == comparisons in FixedUpdate hold for a
    /// whole second of fixed steps, not for a single frame.
    /// </summary>
    float tot = 0;
    bool mrFlag=false;
    bool sendFlag = false;
    bool sentStatusFlag = false;
    bool refreshatend = false;
    /// <summary>
    /// Set when tot reaches networkManager.LuckyChanceTimerValue. It makes the next FixedUpdate
    /// pass skip the send and round-end checks once, then clears itself.
    /// </summary>
    bool totInitFlag = false;
    
    #endregion
    private float m_aspect;
    private int correction = 0;
    private bool isDirty = false;
    private bool spinflag;
    private bool clearable;
    private bool bFreeSpins;
    private bool bfsWheel;
    private int freeSpinsRemaining;
    private int freeSpinsResult;
    private double freeSpinsWinAmt;
    private bool bBonus;
    private bool clr;
    /// <summary>
    /// Cleared when an "MR" reply arrives. While set, refresh replies are ignored, DoubleBet and
    /// OddEvenBet refuse, and ClearAllBet's guard takes it into account.
    /// </summary>
    private bool isWaitingForResponse;
    private bool updateBonus;
    /// <summary>
    /// Index into bonusStrings and bonusSprites parsed from the "bonus" field. The code treats 0 as
    /// no bonus: labels, bonus images and the bonus win screen are only used when it is above 0.
    /// </summary>
    private int m_indexBonusResult;
    private bool bIsInitbet = true;
    private bool _newSession = true;
    private string bonusValue = "";
    
    public String JQK_Result { get; set; }
    public string m_sWon { get; set; }
    public int m_totalBonusAmount { get; set; }
    
    /// <summary>
    /// Creates the region dictionary that OnBetRegionCreated fills. It also hides every history
    /// slot, which UpdateHistoryBar and UpdatePastHistoryBar later switch on one by one as results
    /// arrive.
    /// </summary>
    void Awake () {
        dictBetRegions = new Dictionary<JQKBetRegion.BetType, List<JQKBetRegion>>();
        for (int i = 0; i < m_prevResults.Length; i++) {
            Debug.LogError(m_prevResults[i].gameObject.name);
            m_prevResults[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The order matters. networkManager must be found before sfxServer is taken from it, and the
    /// EXTENSION_RESPONSE listener added here is removed in OnDestroy. IsReady is set last, so the
    /// keyboard shortcuts in Update and the IsReady checks elsewhere wait for this setup.
    /// </summary>
    void Start() {
        try
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        catch (Exception)
        {}

        results = GetComponent<JQKResults>();

        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        audioSrc = GetComponent<AudioSource>();
        sfxServer = networkManager.SfxServer;
        // All server replies ("MR", "refreshChips" and others) reach OnGameMoveResponse through
        // this one listener.
        sfxServer.AddEventListener(Sfs2X.Core.SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();
        // Every object tagged "Disable". SetClickButtons switches off the Buttons beneath them
        // while the history or rules window is open.
        m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");
        bingoAtlas = otherScript.GetComponent<BingoAtlas>();

        HistoryWindow.SetActive(false);
        RulesWindow.SetActive(false);
        alertBox.gameObject.SetActive(false);
        RefreshButton.GetComponent<Image>().color = Color.green;
        RefreshButton.gameObject.SetActive(false);
        // Any exception in these UI resets is swallowed, so the player ID, hand label, balance and
        // IsReady below are still set.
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
        catch (Exception)
        {}
        playerIDLabel.text = networkManager.userID;
        HandIdLabel.text = "";        
        // The coroutine runs to its first yield at once, so the balance label is filled during
        // Start.
        StartCoroutine(GetBalance());
        IsReady = true;
    }

    /// <summary>
    /// The round clock comes from the stopwatch in whole seconds, so several fixed steps can see
    /// the same tot. The one-shot checks below need their flags (sentStatusFlag, totflag), and the
    /// alert at tot 0 is held back by bMsgDirty while an alert is showing.
    /// </summary>
    void FixedUpdate() {
        checkNetwork();
	    if(networkManager.waitFlag)
	    {        
            
            // c_time is pushed to the network manager before the round time is built. correction
            // is zero outside SetTime, so c_time is normally just ElapsedSeconds.
            int c_time = correction + ElapsedSeconds;
            networkManager.SetLuckyChanceTimerValue(c_time);
            c_time = correction + ElapsedSeconds;

            // Example: the stopwatch at 12 700 ms gives 12; with getTimeValue 20, tot is 32, so 8
            // seconds of betting remain and the clock is yellow.
            tot = (float)(c_time + networkManager.getTimeValue);
            
            if (totInitFlag)
            {
                totInitFlag = false;
            }
            else 
            {
                // sentStatusFlag lets the bets be queued only once per round, even though tot
                // stays at deltatime for many fixed steps. It is cleared again near the end of the
                // round.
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
                    catch (Exception e) { Debug.LogError("EXCEPTION: in decrement Time:  " + e); }
                }
            }

            // Only one prompt is shown at tot 0, chosen in this order: a pending refresh first,
            // then a pending rebet, then no chip selected, then a general reminder.
            if (tot == 0)
            {
                if (isRefreshChips)
                {
                    ShowAlert("Accept Refresh Amount", true);
                }
                else if (totalBet > 0 && bIsRebetNSpinOn)
                {
                    ShowAlert("Please click on Rebet button", true);
                }
                else if (betAmt == 0)
                {
                    ShowAlert("Please select a Chip before placing bets!", true);
                }
                else
                { 
                    ShowAlert("Please Place The Bet", true);
                }
            }
                
            // totflag false means the betting phase. It is set when tot reaches m_greenZone, and
            // from then on the else branch handles the wheel phase until the network manager
            // resets it.
            if (!networkManager.totflag)
            {
                if (tot >= 0 && tot <= m_greenZone)
                {
                    if ((m_greenZone - tot) <= m_yellowZone && (m_greenZone - tot) > m_redZone)
                    {
                        if (!Historybutton.interactable)
                        {
                            Historybutton.interactable = true;
                            Rulesbutton.interactable = true;
                        }
                        BetAcceptFlag = true;
                        m_clockTimer.color = Color.yellow;
                        m_timerLabel.color = Color.yellow;
                    }
                    else if ((m_greenZone - tot) <= m_redZone)
                    {
                        BetAcceptFlag = false;
                        m_clockTimer.color = Color.red;
                        m_timerLabel.color = Color.red;
                        Historybutton.interactable = false;
                        Rulesbutton.interactable = false;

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
                        BetAcceptFlag = true;
                        m_clockTimer.color = Color.green;
                        m_timerLabel.color = Color.green;

                        if (bIsRebetNSpinOn && !rebetButton.gameObject.activeSelf)
                        {
                            EnableRebetButton(true);
                        }
                        
                        
                        txtBonus.gameObject.SetActive(false);
                        imageBonus.gameObject.SetActive(false);
                        stopResultAnimation = true;
                    }

                    // The fill runs from 1 at tot 0 down to 0 at tot = m_greenZone. Example: tot
                    // 10 with a 40-second window gives 0.75.
                    m_clockTimer.fillAmount = 1 - tot / m_greenZone;

                    // The end of the window switches to the wheel phase on the next pass and
                    // closes betting.
                    if (tot == m_greenZone) {
                        networkManager.totflag = true;
                        BetAcceptFlag = false;
                    }

                    // Shows whole seconds left with two digits. Example: window 40, tot 31, so the
                    // label reads "00:09".
                    m_timerLabel.text = "00:" + (m_greenZone - tot).ToString("00");
                }
            }
            else
            {
                // During the wheel phase the countdown is made invisible, not disabled.
                if (tot > m_greenZone && tot <= networkManager.LuckyChanceTimerValue)
                {
                    BetAcceptFlag = false;
                    m_clockTimer.color = Color.clear;
                    m_timerLabel.color = Color.clear;
                    m_timerLabel.text = " ";                    
                    m_clockTimer.fillAmount = 0;
                }
                // One second before LuckyChanceTimerValue, the send guard is re-armed for the next
                // round. checkNclearRebet drops the table if the balance cannot cover
                // prevBetTotal, and any stakes that remain mark a rebet as pending.
                if (tot >= networkManager.LuckyChanceTimerValue - 1)
                {
                    sentStatusFlag = false;
                    checkNclearRebet();
                    if (totalBet > 0) bIsRebetNSpinOn = true;
                    
                    
                    m_clockTimer.fillAmount = 0;
                }
            }

            // sendFlag is raised once per round at deltatime. SendBetDetails clears it first, so
            // the request goes out once.
            if (sendFlag)
            {
                try
                {
                    // When IsRebet is set, the table is cleared and an empty request is sent
                    // instead of the current stakes.
                    if (!IsRebet)
                    {
                        // With no stake on the table, the request is sent without the "MDOS"
                        // array.
                        SendBetDetails(totalBet == 0);
                        stopBlinkResult();
                    }
                    else
                    {
                        ClearAllBetOnTable();
                        SendBetDetails(true);
                        stopBlinkResult();

                    }
                }
                catch (Exception) {}
            }
        }
    }

    /// <summary>
    /// m_aspect starts at 0, so the first frame always sizes the wheel, and later frames only when
    /// the camera aspect changes. The C, D and keypad-period shortcuts work only when no window is
    /// open, setup has finished, and the matching button is visible, so they follow the same rules
    /// as the buttons.
    /// </summary>
    void Update() {
        if (m_aspect != Camera.main.aspect) {
            m_aspect = Camera.main.aspect;
            SetWheelPosition();
        }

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
    /// networkAlertStarted makes the alert fire only once per instance. The alert's coroutine then
    /// asks the network manager to reload the login screen after three real-time seconds.
    /// </summary>
    void checkNetwork() {
        if (!sfxServer.IsConnected && !networkAlertStarted) {
            networkAlertStarted = true;
            showAlertBoxNW("Please Wait Network is not Responding", 2);
        }
    }

    void checkNetwork1() {
        showAlertBoxNW("Please Wait Network is not Responding", 2);
    }

    /// <summary>
    /// Waits three seconds, shows a persistent alert, then loads build index 0.
    /// </summary>
    private IEnumerator reLoadLoginScreen()
    {
        yield return new WaitForSeconds(3);
        ShowAlert("ReLogin Again");
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Shifts networkManager.timeValue by the gap between v and the current ElapsedSeconds +
    /// getTimeValue. correction is then reset, so FixedUpdate does not add it again. Example: v 25,
    /// elapsed 10, getTimeValue 12, so 3 is added.
    /// </summary>
    void SetTime(int v) {
        correction = v - (ElapsedSeconds + networkManager.getTimeValue);
        networkManager.timeValue += correction;
        correction = 0;
    }



    /// <summary>
    /// Integer division truncates. Example: 12 999 ms on the shared stopwatch gives 12.
    /// </summary>
    public int ElapsedSeconds {
        get { return (int)(NetworkManager.st.ElapsedMilliseconds / 1000); }
    }

    /// <summary>
    /// Call this when resolution is changed, etc
    /// </summary>
    void SetWheelPosition() {
        // Aspect ratios are checked from widest down, and the first match returns; the effect is
        // always 20 units smaller than the panel. Example: 16:9 (about 1.78) gives 580/560, 4:3
        // (about 1.33) gives 500/480, and anything under 1.25, such as 5:4, falls through to
        // 515/495.
        RectTransform panelRect = wheelPanel.GetComponent<RectTransform>();
        RectTransform effectRect = effect.GetComponent<RectTransform>();
	
        if (m_aspect >= 1.7f) 
        {
            panelRect.sizeDelta = new Vector3 (580, 580, 0);
            effectRect.sizeDelta = new Vector3 (560, 560, 0);
            return;
        }

        if (m_aspect >= 1.6f) 
        {
            panelRect.sizeDelta = new Vector3(575, 575, 0);
            effectRect.sizeDelta = new Vector3(555, 555, 0);
            return;
        }

        if (m_aspect >= 1.5f) 
        {
            panelRect.sizeDelta = new Vector3(555, 555, 0);
            effectRect.sizeDelta = new Vector3(535, 535, 0);
            return;
        }

        if (m_aspect >= 1.25f) 
        {
            panelRect.sizeDelta = new Vector3(500, 500, 0);
            effectRect.sizeDelta = new Vector3 (480, 480, 0);
            return;
        }

        panelRect.sizeDelta = new Vector3(515, 515, 0);
        effectRect.sizeDelta = new Vector3 (495, 495, 0);
    }

    /// <summary>
    /// Groups regions by betType. The first region of a type creates its list, and later regions of
    /// that type are appended to it.
    /// </summary>
    public override void OnBetRegionCreated(JQKBetRegion region) {
        List<JQKBetRegion> regions;
        if (!dictBetRegions.TryGetValue(region.betType, out regions))
        {
            regions = new List<JQKBetRegion>();
            dictBetRegions.Add(region.betType, regions);
        }
        regions.Add(region);
    }

    void OnDestroy() {
        sfxServer.RemoveEventListener(Sfs2X.Core.SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    /// <summary>
    /// Appends one row to five parallel text columns. After the first row, each column also gets an
    /// extra newline, so rows are separated by a blank line. When bfsWheel is set without
    /// bFreeSpins, the number and hand-id cells stay blank and the play cell shows "-". During free
    /// spins, the won cell shows "-" until freeSpinsRemaining reaches 0.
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
            m_lNoLabel.text += "\n" + count.ToString();
            LbHandId.text += "\n" + handId;
            m_lPlayLabel.text += "\n" + totalBet.ToString();
            if (!bFreeSpins)
            {
                m_lWonLabel.text += "\n" + m_sWon;
            }
            else
            {
                if (freeSpinsRemaining > 0)
                    m_lWonLabel.text += "\n-";
                else
                    m_lWonLabel.text += "\n" + m_sWon;
            }
        }
        else
        {
            m_lNoLabel.text += "\n";
            LbHandId.text += "\n";           
            m_lWonLabel.text += "\n" + m_sWon;
            m_lPlayLabel.text += "\n-";
        }
        
        // JQK_Result must be a numeric string at this point, as set from the "MR" reply. A bonus
        // above 0 adds its name in brackets.
        LblWinningHand.text += "\n" + getResultName(int.Parse(JQK_Result));
        if (m_indexBonusResult > 0)
        {
            LblWinningHand.text += " (" + bonusStrings[m_indexBonusResult] + ")";
        }
        
        flag = 1;
    }

    /// <summary>
    /// Results 0 to 11 run through Club, Spade, Heart and Diamond, each as J, Q, K; 12 is Joker,
    /// and any other value gives an empty string. Example: 7 is suit 7/3 = 2 (Heart) and rank 7%3 =
    /// 1 (Q), so "Heart Q".
    /// </summary>
    string getResultName(int no) 
    {
        string name = "";
        switch (no)
        {
            case 0:
                name = "Club J";
                break;
            case 1:
                name = "Club Q";
                break;
            case 2:
                name = "Club K";
                break;
            case 3:
                name = "Spade J";
                break;
            case 4:
                name = "Spade Q";
                break;
            case 5:
                name = "Spade K";
                break;
            case 6:
                name = "Heart J";
                break;
            case 7:
                name = "Heart Q";
                break;
            case 8:
                name = "Heart K";
                break;
            case 9:
                name = "Diamond J";
                break;
            case 10:
                name = "Diamond Q";
                break;
            case 11:
                name = "Diamond K";
                break;
            case 12:
                name = "Joker";
                break;
        }
        return name;
    }

    /// <summary>
    /// isDirty is shared with ShowRules, so only one of the two windows can be open at a time.
    /// Nothing opens while a refresh is waiting to be accepted.
    /// </summary>
    public void ShowHistory()
    {
        if (isDirty) return;
        if (isRefreshChips)
                {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        
        isDirty = true;        
        DisplayHistory(true);
    }

    public void HideHistory() {
        DisplayHistory(false);
        isDirty = false;
    }

    /// <summary>
    /// With a rebet pending, only the rebet button is toggled. Otherwise clear and double are
    /// hidden on open and shown again on close, and clearable records that they were hidden by the
    /// window.
    /// </summary>
    void DisplayHistory(bool bShow) {
        HistoryWindow.SetActive(bShow);

        if (bIsRebetNSpinOn) {
            EnableRebetButton(!bShow);
        }
        else if (bShow || clearable)
        {
            EnableClearButton(!bShow);
            EnableDoubleButton(!bShow);
            clearable = bShow;
        }
        EnableRulesButton(!bShow);
        SetClickButtons(!bShow);
        IsWindowOpened = bShow;
    }

    public void ShowRules() {
        if (isDirty) return;
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount", true);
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

    /// <summary>
    /// Same button handling as DisplayHistory, but it disables the history button instead of the
    /// rules button.
    /// </summary>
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
            EnableClearButton(!bShow);
            EnableDoubleButton(!bShow);
            clearable = bShow;
        }
        EnableHistoryButton(!bShow);
        SetClickButtons(!bShow);
    }

    /// <summary>
    /// Sets Button.enabled rather than interactable, so the buttons stop taking clicks without
    /// changing how they look.
    /// </summary>
    void SetClickButtons(bool bEnable) {
        foreach (GameObject go in m_gDisableClick) {
            Button[] b = go.GetComponentsInChildren<Button>();
            foreach (Button btn in b) btn.enabled = bEnable;
        }
    }

    /// <summary>
    /// Takes the balance held by the network manager when the scene starts.
    /// </summary>
    IEnumerator GetBalance() {
        var float_deltatime = Time.deltaTime;
        SetBalanceAmout(networkManager.DRealChips);
        yield return null;
    }

    /// <summary>
    /// The cast truncates toward zero. Example: 150.75 gives dBalance 150, fractdBalance 0.75 and
    /// the label "150.75".
    /// </summary>
    void SetBalanceAmout(double _balanceAmt) {
        double_dBalance = _balanceAmt;
        dBalance = (int)double_dBalance;
        fractdBalance = double_dBalance - dBalance;
        balanceLabel.text = string.Format("{0:0.00}", (dBalance + fractdBalance)) ?? "";
    }

    /// <summary>
    /// All four checks run, so several alerts may be requested, but while one temporary alert is
    /// up, ShowAlert ignores the rest. Example: position minimum 10, nothing on the position and a
    /// chip of 5 gives 0 + 5 &lt; 10, so the bet is rejected.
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

            if (getBetAmtOnPos(bettype, betpos) + betAmt < minBet)
            {
                if (dBalance < minBet)
                {
                    ShowAlert("Insufficient Balance To Place Bet", true);
                }
                else
                {
                    ShowAlert("Minimum play amount is " + minBet.ToString() + " Board Bet position", true);
                }
                flag = false;
            }
            if (getBetAmtOnPos(bettype, betpos) >= maxBet)
            {
                ShowAlert("Maximum play amount is " + maxBet.ToString() + " Board Bet position", true);
                flag = false;
            }

        return flag;
    }

    /// <summary>
    /// Sums every entry with the same type and position. CheckForOverrideBet merges chips into one
    /// entry per position, so this is normally that entry's amount.
    /// </summary>
    double getBetAmtOnPos(int bettype, string betPos) {
        double flag = 0; SFSObject extObj = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++) {
            extObj = (SFSObject)allBets.GetSFSObject(i);
            // record only those bets from server which are in this betRegion
            if (betPos == extObj.GetUtfString(betPosition) && bettype == extObj.GetInt(betType)) {
                flag += extObj.GetDouble(betAmount);
            }
        }

        return flag;
    }

    public override double getTotalBetAmount(JQKBetRegion betRegion)
    {
        return getBetAmtOnPos(betRegion.BetTypeNumber, betRegion.BetPos);
    }

    /// <summary>
    /// Order of steps: validate the chip, settle any uncharged rebet, cap or shrink the chip, merge
    /// into an existing stake if there is one, otherwise add a new stake to both lists and charge
    /// it.
    /// </summary>
    public override void AddSFSBetObject(JQKBetRegion betRegion) {
        if (totalBet <= 0)
        {
            stopBlinkResult();
            highlightBG.gameObject.SetActive(false);
        }
        
        if (bIsRebetNSpinOn)
        {
            ShowAlert("Please Click on Rebet button", true);
            return;
        }
        if (checkValidness(betRegion.BetTypeNumber, betRegion.BetPos, betRegion.minBetLimit, betRegion.maxBetLimit, betAmt)) {
            
            // Last round's stakes are still on the table and not yet charged. checkNclearRebet
            // either clears them, because the balance is too low, or keeps them, and they are
            // charged here, so the new chip adds on top of the rebet.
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
                                    
            double _totalBetAmt = betAmt;
            
            // A single chip larger than the position maximum is refused outright, not trimmed.
            if (_totalBetAmt > betRegion.maxBetLimit) {
                _totalBetAmt = betRegion.maxBetLimit;
                ShowAlert("Maximum play amount is " + betRegion.maxBetLimit.ToString() + " Board Bet position", true);
                return;
            }
            // checkValidness already refused chips above the balance, so this case comes up when
            // the rebet charge above has just lowered dBalance. Example: dBalance 30, chip 50,
            // nothing on the position, minimum 10, so 30 is staked.
            if (_totalBetAmt > dBalance )
            {
                if ( getBetAmtOnPos(betRegion.BetTypeNumber, betRegion.BetPos) + dBalance > betRegion.minBetLimit) //This means still some amount is left
                {
                    _totalBetAmt = dBalance;
                }
                else
                {
                    ShowAlert("Insufficient balance to play",true);
                    return;
                }
            }
            
                
            
            // If the position already holds a stake, the chip is merged into it, or refused,
            // inside CheckForOverrideBet. Either way, no second entry is created.
            if (CheckForOverrideBet(betRegion.BetPos, betRegion.BetTypeNumber, _totalBetAmt, betRegion.maxBetLimit))
                return;


            
            // Only new positions reach this point; the whole chip must fit under the table limit.
            if (totalBet + _totalBetAmt > maxTotalBetLimit)
            {
                ShowAlert("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip", true);
                return;
            }
            totalBet += _totalBetAmt;
            totalBetLabel.text = totalBet.ToString();
                      
            dBalance -= _totalBetAmt;            
            balanceLabel.text = string.Format("{0:0.00}", (dBalance + fractdBalance)) ?? "";

            //for placing chips
            Transform placedTr = Instantiate(chipPlacedPrefab); 
            placedTr.localScale = new Vector3(1, 1, 1);           
            Transform bPos = betRegion.transform.Find("BetPos");
            placedTr.SetParent(bPos);
            placedTr.position = bPos.position;
            placedTr.localScale = new Vector3(1, 1, 1);
            UpdatePlacedChip(placedTr, _totalBetAmt);            
            // This allBetsInfo entry and the allBets entry below are added together, so index i
            // refers to the same bet in both lists. CheckForOverrideBet, DoubleBet and RemoveBet
            // rely on this.
            allBetsInfo.Add(new betInfo(placedTr, (int)betRegion.maxBetLimit, _totalBetAmt.ToString(), (int)betRegion.betType, betRegion.BetPos));
            
            SFSObject obj = new SFSObject();
            obj.PutInt(betType, betRegion.BetTypeNumber);
            obj.PutUtfString(betPosition, betRegion.BetPos);
            obj.PutDouble(betAmount, _totalBetAmt);
            obj.PutInt(maxbetlimit, betRegion.maxBetLimit);
            allBets.AddSFSObject(obj);

            try
            {
                audioSrc.clip = clickSound;
                audioSrc.Play();
            }
            catch (Exception) {
            }
            // The first chip of a round swaps the rebet button for clear and double.
            if (!clearButton.gameObject.activeSelf)
            {
                if (rebetButton.gameObject.activeSelf)
                {
                    EnableRebetButton(false);
                }
                EnableClearButton(true);
                EnableDoubleButton(true);
            }
        }        
    }

    /// <summary>
    /// this will search for particular bet if found Selected amount will
    /// be added to it. 
    /// and returns  true
    /// if not found false
    /// </summary>
    /// <param name="_betPos"></param>
    /// <param name="_betType"></param>
    /// <returns></returns>
    bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet) {
        double temp=0; 
        individualMaxFlag = false;
        totalMaxFlag = false;
        double tempTotal = totalBet;
        SFSObject obj = new SFSObject();
	
        // Scans for an entry with the same position and type, and handles at most one match.
        for (int i = 0; i < allBets.Size(); i++) {
            obj = (SFSObject)allBets.GetSFSObject(i);
            double tempBetAmt = obj.GetDouble(betAmount);

            if (_betPos == obj.GetUtfString(betPosition)
                && _betType == obj.GetInt(betType)) {
                // A stake already exactly at its maximum, or a table that has hit its limit, takes
                // no more chips.
                if (tempBetAmt == _maxBet || bIsTableMaxBetLimit) {
                    ShowAlert("Max Bet Limit Reached!", true);
                    return true;
                }

                double _prevAmt = amt;
                amt += tempBetAmt;

                // Checks the chip against the table total, then checks the merged stake against
                // the table limit and the position maximum. Example: position max 100, 60 already
                // staked and a chip of 50 gives 110 > 100, so it is refused.
                if (_prevAmt + tempTotal > maxTotalBetLimit) {
                    ShowAlert("Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!", true);
                    
                    return true;
                }
                if (amt > maxTotalBetLimit) {
                    ShowAlert("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!", true);
                    return true;
                }
                else if (amt > _maxBet) {
                    ShowAlert("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!", true);
                    return true;
                }


                // tempTotal is totalBet plus the chip. The capping path sets bIsTableMaxBetLimit
                // so later chips are refused; otherwise totalBet just grows by the chip.
                tempTotal += _prevAmt;
                if (tempTotal > maxTotalBetLimit) {
                    if (!individualMaxFlag) {
                        temp = (_maxBet - totalBet);
                        amt = temp + tempBetAmt;
                    }
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                    totalMaxFlag = true;
                }
                else {
                    totalBet = tempTotal;
                }
                // The balance drops by the chip amount, or by the capped difference in temp when
                // the table limit was applied.
                if (individualMaxFlag) {
                    dBalance -= _prevAmt;
                }
                else if (totalMaxFlag) {
                    dBalance -= temp;
                }
                else {
                    dBalance -= _prevAmt;
                }

                balanceLabel.text = string.Format("{0:0.00}", (dBalance + fractdBalance)) ?? "";
                totalBetLabel.text = totalBet.ToString() ?? "";

                //this is for changing Chips Image
                UpdatePlacedChip(allBetsInfo[i].chipsPlaced, amt);
                // The merged amount is written back into the same index, so the server array holds
                // the new total for that position.
                allBets.GetSFSObject(i).PutDouble(betAmount, amt);
                try {
                    audioSrc.clip = clickSound;
                    audioSrc.Play();
                }
                catch (Exception ) {
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Example: 75 passes the thresholds 2, 5, 10 and 50, giving index 3, so chips[3] is used.
    /// Amounts under 2 keep index 0.
    /// </summary>
    void UpdatePlacedChip(Transform bet, double amt)
    {
        bet.GetComponentInChildren<Text>().text = amt.ToString();
        Image chipImage = bet.GetComponentInChildren<Image>();
        int idx = 0;        
        for (int i = 0; i < chipsAmount.Length; i++)
        {
            if (amt >= chipsAmount[i])
                idx = i;
        }
        chipImage.sprite = chips[idx];
    }
    
    /// <summary>
    /// Replies are only acted on while the active scene is named loadLevelLabel. "MR" starts the
    /// wheel and stores the result; "refreshChips" queues a balance top-up.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
    {        
        string cmd = (string)evt.Params["cmd"];
        ISFSObject responseParams = (SFSObject)evt.Params["params"];
        
        if (cmd == "MR") {
            switch (SceneManager.GetActiveScene().name.Equals(loadLevelLabel))
            {
                case true:
                    string comment = string.Empty;
                    try
                    {
                        handId = responseParams.GetUtfString("handid");
                        comment = responseParams.GetUtfString("comment");
                    }
                    catch (Exception) { }
                    // If reading the fields threw, comment stays empty, which is not "0", so the
                    // error alert is shown and the wheel does not spin.
                    if (comment != "0")
                    {
                        ShowAlert("ERROR - Server response: " + comment);
                        return;
                    }

                    mrFlag = true;

                    isWaitingForResponse = false;
                    // StartWheelRotation runs before the result is read, but both happen in this
                    // one call, so NumberToStop and m_indexBonusResult are set before any later
                    // frame of the wheel or bonus coroutines.
                    StartWheelRotation();

                    try
                    {
                        string r1 = responseParams.GetUtfString("result");
                        if (r1 != null)
                            DestFinalWheelPosition(r1);

                        string bonus_loc = responseParams.GetUtfString("bonus");
                        string bonus = responseParams.GetUtfString("bonusamount");
                        string comboBonus = responseParams.GetUtfString("bonuscomboamount");
                        // TryParse sets the target to 0 on a missing or non-numeric field, so an
                        // absent bonus reads as no bonus.
                        Int32.TryParse(bonus_loc, out m_indexBonusResult);
                        Int32.TryParse(bonus, out bonusAmt);
                        Int32.TryParse(comboBonus, out this.comboBonus);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("WoR: Exception arrived" + e.Message);
                        checkNetwork1();
                    }
                    m_winAmt = responseParams.GetUtfString("winamount");

                    // A balance that cannot be parsed leaves arrivedBalance unchanged and sets
                    // dBalance to -1.
                    try
                    {
                        arrivedBalance = double.Parse(responseParams.GetUtfString("realchips"));
                    }
                    catch (Exception)
                    {
                        dBalance = -1;
                    }

                    clr = false;
                    break;
                case false:
                    break;
            }
        }
        else if (cmd == "refreshChips")          
        {
             switch(SceneManager.GetActiveScene().name==loadLevelLabel)     
             {
               case true:                
                // The new balance is always kept in tempDBalance for SetWinAmount, but the refresh
                // amount is only recorded when no response is awaited, the wheel is not spinning
                // and setup is done. The first refresh starts the blinking button. Later ones
                // before acceptance are added up; for example, 100 then 50 gives refreshAmt 150.
                if ((tot==networkManager.getTimeValue) && mrFlag)
                {
                    tempDBalance = responseParams.GetDouble("realchips");
                    isRefreshChips = true;
                }

                if (isWaitingForResponse)
                    break;

                isRefreshChips = true;
                tempDBalance = responseParams.GetDouble("realchips");
                
                if ((bIsWheelRotating == true) || IsReady==false)
                {
                    tempDBalance = responseParams.GetDouble("realchips");
                    break;
                }
                if (!isRefreshTaken)
                {
                    try
                    {
                        refreshAmt = responseParams.GetDouble("refreshAmount");
                        strtBlinkRefresh();
                        isRefreshTaken = true;
                    }
                    catch (Exception)
                    { }
                }
                else
                {
                    double d_refreshAmt = responseParams.GetDouble("refreshAmount");
                    refreshAmt += d_refreshAmt;
                }
                break;
             case false:
                break;
             }

        }
        else if (cmd == "comment") {
            responseParams.GetKeys();
        }
        else if (cmd == "payoutdetails") { 
        }
    }

    /// <summary>
    /// Shows each payout times ten with two decimals. Example: 2.5 becomes "25.00".
    /// </summary>
    void UpdatePayoutWithLabels(List<double> payouts) {
        for (int i = 0; i < payouts.Count; i++) {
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
    /// Sends extension "MD" to the last joined room, with the stakes under "MDOS" unless bEmpty.
    /// sendFlag is cleared first so FixedUpdate does not send again, and the current history slot
    /// is turned back to white.
    /// </summary>
    public override void SendBetDetails(bool bEmpty = false) {        
        sendFlag = false;
        emptyflag = bEmpty;
        SFSObject sendObj = new SFSObject();
        if (!bEmpty)
        {
            sendObj.PutSFSArray("MDOS", allBets);
        }

        sfxServer.Send(new ExtensionRequest("MD", sendObj, sfxServer.LastJoinedRoom));
        resetPrevResultHighlight(false);
        highlightBG.gameObject.SetActive(false);
    }

    /// <summary>
    /// int.Parse throws on a non-numeric result, and the "MR" handler catches that. JQK_Result is
    /// the string that history, blinking and result names later parse.
    /// </summary>
    public void DestFinalWheelPosition(string r1Pos) {
        baseWheel.NumberToStop = int.Parse(r1Pos);
        JQK_Result = r1Pos;
    }

            /// <summary>
            /// ispastResult makes the bar fill from networkManager.gamePastResult only once. An
            /// entry that fails is logged and skipped.
            /// </summary>
            private void pastResult() {
                if (ispastResult == true)
                {
                    ispastResult = false;
                    if (networkManager.gamePastResult.Count > 0)
                    {
                        foreach (string res in networkManager.gamePastResult)
                        {
                            try
                            {
                                UpdatePastHistoryBar(res);
                            }
                            catch
                            {
                                Debug.Log("exception came in pastresult");
                            }
                        }
                        resetPrevResultHighlight(true);
                    }
                }
            }

    /// <summary>
    /// Slots are filled in order until every slot is in use. After that, each new result shifts
    /// slot i+1 into slot i and writes the newest into the last slot, so the bar reads oldest to
    /// newest left to right. The bonus label uses m_indexBonusResult as it currently stands.
    /// </summary>
    void UpdatePastHistoryBar(string res)
    {
        int resultNo = int.Parse(res);
        if (m_prevResultCount < m_prevResults.Length)
        {
            JQKHistoryResult slot = m_prevResults[m_prevResultCount];
            slot.gameObject.SetActive(true);
            slot.background.sprite = bingoAtlas.GetSpriteOfName("Bet" + res);
            slot.SetResult(res, bonusStrings[m_indexBonusResult], numberColors[resultNo]);
            m_prevResultCount++;
            return;
        }

        for (int i = 0; i < m_prevResults.Length - 1; i++)
        {
            m_prevResults[i].background.sprite = bingoAtlas.GetSpriteOfName("Bet" + m_prevResults[i + 1].textResult.text.Trim());
            m_prevResults[i].SetResult(m_prevResults[i + 1]);
        }
        JQKHistoryResult lastSlot = m_prevResults[m_prevResults.Length - 1];
        lastSlot.background.sprite = bingoAtlas.GetSpriteOfName("Bet" + resultNo.ToString());
        lastSlot.SetResult(res, bonusStrings[m_indexBonusResult], numberColors[resultNo]);
    }

    /// <summary>
    /// Same fill-then-shift scheme as UpdatePastHistoryBar, but for the result just received. It
    /// also starts the blinking of the winning region and highlights the newest slot in green.
    /// </summary>
    void UpdateHistoryBar()
    {
        int resultNo = int.Parse(JQK_Result);
        blinkBetRegion();
        if (m_prevResultCount < m_prevResults.Length)
        {
            JQKHistoryResult slot = m_prevResults[m_prevResultCount];
            slot.gameObject.SetActive(true);
            slot.background.sprite = bingoAtlas.GetSpriteOfName("Bet" + JQK_Result);
            slot.SetResult(JQK_Result, bonusStrings[m_indexBonusResult], numberColors[resultNo]);
            resetPrevResultHighlight(true);
            m_prevResultCount++;
            return;
        }

        for (int i = 0; i < m_prevResults.Length - 1; i++)
        {
            m_prevResults[i].background.sprite = bingoAtlas.GetSpriteOfName("Bet" + m_prevResults[i + 1].textResult.text.Trim());
            m_prevResults[i].SetResult(m_prevResults[i + 1]);
        }
        JQKHistoryResult lastSlot = m_prevResults[m_prevResults.Length - 1];
        lastSlot.background.sprite = bingoAtlas.GetSpriteOfName("Bet" + resultNo.ToString());
        lastSlot.SetResult(JQK_Result, bonusStrings[m_indexBonusResult], numberColors[resultNo]);
        resetPrevResultHighlight(true);
    }

    void blinkBetRegion()
    {
        // Started by name so that stopBlinkResult can stop it with StopCoroutine("blinkResult").
        StartCoroutine("blinkResult");
    }

    /// <summary>
    /// Does nothing before the first result. Otherwise it stops the blink and leaves the winning
    /// region fully transparent.
    /// </summary>
    void stopBlinkResult()
    {
        if (JQK_Result != null)
        {
            StopCoroutine("blinkResult");
            int resultNo = int.Parse(JQK_Result);
            betRegions[resultNo].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        }
    }

    /// <summary>
    /// timer is set once and never lowered, so the loop runs until stopBlinkResult stops it. Each
    /// cycle is 0.4 s green and 0.3 s clear.
    /// </summary>
    IEnumerator blinkResult()
    {
        int res = int.Parse(JQK_Result);
        float timer = 0;
        timer += Time.deltaTime;
        while (timer > 0)
        {
            betRegions[res].GetComponent<Image>().color = Color.green;
            yield return new WaitForSeconds(0.4f);
            betRegions[res].GetComponent<Image>().color = Color.clear;
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// true paints the slot at m_prevResultCount green, which is the slot UpdateHistoryBar has just
    /// written before it increments the count. Once the count is past 11, slot 11 is used, and only
    /// after the first settled round (_newSession false). false turns that slot white again.
    /// Example: after three results the count is 3, so slot 2 is reset.
    /// </summary>
    void resetPrevResultHighlight(bool flag)
    {
        if (flag)
        {
            if (m_prevResultCount > 11)
            {
                if (!_newSession)
                    m_prevResults[11].background.color = new Color(0f, 1f, 0f, 1f);
            }
            else
            {
                m_prevResults[m_prevResultCount].background.color = new Color(0f, 1f, 0f, 1f);
            }
        }
        else
        {
            if (m_prevResultCount > 11)
            {
                m_prevResults[11].background.color = new Color(1f, 1f, 1f, 1f);
            }
            else if (m_prevResultCount != 0)
            {
                m_prevResults[m_prevResultCount - 1].background.color = new Color(1f, 1f, 1f, 1f);
            }
        }
    }

    public void SendBetInfo()
    {
        // Only logs this method's name.
        Debug.LogError(System.Reflection.MethodBase.GetCurrentMethod().Name);
    }
    
    /// <summary>
    /// Called from the "MR" reply. Recording prevBetTotal and setting bIsnewBet false marks the
    /// table stakes as uncharged, ready for the next round's rebet.
    /// </summary>
    public override void StartWheelRotation() {
        HideAlertBox();
        RotateWheel();       
        prevBetTotal = totalBet;
	bIsnewBet = false;
    }

    void RotateWheel() {        
        bIsWheelRotating = true;
        StartCoroutine(StartBonusUpdating());
        baseWheel.StartRotating();  
    }

    /// <summary>
    /// Cycles through bonusStrings every 0.2 s until StopUpdatingBonus clears updateBonus. It then
    /// shows the real bonus, adding its sprite only when the index is above 0.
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
    /// _chip is 1-based into betChips, and lastBetChip 0 means no chip yet. The selected chip
    /// button is made non-interactable and the previous one re-enabled. Example: AddChip50 sets
    /// betAmt 50 and disables betChips[3].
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

    public void AddChip1k()
    {
        AddChip(1000, 7);
    }

    public void AddChip3k()
    {
        AddChip(3000, 8);
    }

    /// <summary>
    /// Removes allBets entries from the end and destroys every placed chip. Stakes are refunded
    /// only when bIsnewBet is true, because uncharged rebet stakes were never taken from the
    /// balance. prevBetTotal keeps the cleared total.
    /// </summary>
    protected override void ClearAllBetOnTable()
    {
        int i = allBets.Size() - 1;
        while (allBets.Size() != 0)
        { 
            allBets.RemoveElementAt(i);
            i = allBets.Size() - 1;
        }
        
        foreach (betInfo item in allBetsInfo)
        {

            Destroy(item.chipsPlaced.gameObject);
        }

        
        allBetsInfo.Clear();

        if (bIsnewBet)
        {
            dBalance += totalBet;
            balanceLabel.text = string.Format("{0:0.00}", (dBalance + fractdBalance)) ?? "";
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
        highlightBG.gameObject.SetActive(false);
        bIsnewBet = true;
    }

    /// <summary>
    /// A history row and the hand id are only shown when handId is not "0". The balance comes from
    /// the "MR" reply, or from the pending refresh balance, which also ends the refresh. Setting
    /// handId back to "0" keeps a later stop without a new reply from adding another row.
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
            HandIdLabel.text = "-----";
        
        double win = double.Parse(m_winAmt);
        if (win > 0)
        {
            this.GetComponent<AudioSource>().clip = winSound;
            this.GetComponent<AudioSource>().Play();
        }
        else {
            this.GetComponent<AudioSource>().clip = trySound;
            this.GetComponent<AudioSource>().Play();
        }
        ShowTweenLabel(win);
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
            handId = "0";
    }

    void ActivateMainWindow() {
        EnableWindows(true);
    }

    /// <summary>
    /// Called when the wheel stops. The chips are hidden, not destroyed, so Rebet can show the same
    /// stakes again. Win settlement is skipped while free spins or a bonus are active.
    /// </summary>
    public override void CheckIfWheelHasStop() {
        this.GetComponent<AudioSource>().loop = false;
        bIsWheelRotating = false;
        if (!handId.Equals("0"))
            HandIdLabel.text = handId;

        if (!bFreeSpins  && !bBonus)
        {
            SetWinAmount();
            _newSession = false;
            
        }

        if (allBetsInfo != null)
        {
            foreach (betInfo item in allBetsInfo)
            {
                foreach (Transform chip in item.chipsPlaced)
                {
                    chip.gameObject.SetActive(false);
                }
            }
        }
        UpdateHistoryBar();

        EnableWoRWheel(false);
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
    /// Only changes a history button that is active. The icon is greyed while disabled.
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

    void EnableWoRWheel(bool bEnabled) {
        EnableClearButton(bEnabled);
        EnableDoubleButton(bEnabled);
    }

    void EnableWindows(bool bEnabled) {
        EnableHistoryButton(bEnabled);
        EnableRulesButton(bEnabled);
    }

    /// <summary>
    /// Returns true when the balance covers the last round's stakes. Otherwise it clears the table.
    /// Example: dBalance 40 with prevBetTotal 50 clears the table and returns false.
    /// </summary>
    bool checkNclearRebet()
    {
        bool flag = false;
        //if balance is less than prev bet then clear all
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
    bool bMsgDirty = false;
    /// <summary>
    /// Temporary alerts are ignored while any alert is marked shown (bMsgDirty); temp false always
    /// shows and stays until HideAlertBox. HideAlert is started by name so ShowTweenLabel can
    /// cancel it.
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
        yield return new WaitForSeconds(2f);
        HideAlertBox();
    }

    void HideAlertBox() {
        if (alertBox.gameObject.activeSelf == true)
        {
            alertBox.gameObject.SetActive(false);
            bMsgDirty = false;
        }
    }
    
    
    
    /// <summary>
    /// Ignores bMsgDirty. Type 2 hides the alert after three real-time seconds, unaffected by
    /// timeScale, and then asks the network manager to reload the login screen.
    /// </summary>
    void showAlertBoxNW(string msg,int type) {
        alertBox.gameObject.SetActive(true);
        alertBox.GetComponentInChildren<Text>().text = msg;
        if (type == 2)
        {
            StartCoroutine(HideAlertNetwork());
        }
    }

    IEnumerator HideAlertNetwork()
    {
        yield return new WaitForSecondsRealtime(3f);
        hideAlertBox();
        networkManager.reLoadLoginScreen();
    }

    /// <summary>
    /// Unlike HideAlertBox, this leaves bMsgDirty as it is and also blanks the text.
    /// </summary>
    void hideAlertBox() {
        alertBox.gameObject.SetActive(false);
        alertBox.GetComponentInChildren<Text>().text = "";
    }

    /// <summary>
    /// Lights the result highlight and animation. On a win it cancels any pending alert, holds
    /// bMsgDirty while the win screen plays, and uses the bonus screen with bonus plus combo amount
    /// when a bonus hit. ResetWinScreen closes it after 1.5 s and frees alerts 0.2 s later.
    /// </summary>
    public void ShowTweenLabel(double winAmt) {
        highlightBG.gameObject.SetActive(true);
        StartCoroutine(PlayResultAnimation());
        if (winAmt > 0)
        {
            //if something is going on dont bother about it
            if (bMsgDirty)
            {
                StopCoroutine("HideAlert");
                HideAlertBox();
            }

            bMsgDirty = true;
            if (m_indexBonusResult > 0)
            {
                m_currentWinScreen = bonusWinScreen.GetComponent<JQKWinScreen>();
                m_totalBonusAmount = bonusAmt + comboBonus;
                bonusAmt = 0;
                this.comboBonus = 0;
            }
            else
            {
                m_currentWinScreen = winScreen.GetComponent<JQKWinScreen>();
            }
            m_currentWinScreen.SetWinAmount(m_winAmt, bonusStrings[m_indexBonusResult], m_totalBonusAmount);
            m_currentWinScreen.GetComponent<Animator>().SetBool("Play", true);

        }
        m_totalBonusAmount = 0;
        StartCoroutine(ResetWinScreen());
    }

    IEnumerator ResetWinScreen()
    {
        yield return new WaitForSeconds(1.5f);        
        if (bMsgDirty)
            if (m_currentWinScreen)
                m_currentWinScreen.GetComponent<Animator>().SetBool("Play", false);
        yield return new WaitForSeconds(0.2f);
        if (IsReady)
        {
            ActivateMainWindow();
        }
        bMsgDirty = false;
    }

    bool stopResultAnimation = false;
    /// <summary>
    /// Cycles green, red and yellow every 0.4 s over LightAnimation's children until
    /// stopResultAnimation is set, either by the green zone in FixedUpdate or by Rebet.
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
        while(!stopResultAnimation) {

            Color color = animationColors[(indexColor++)  % animationColors.Length];
            foreach (Transform image in LightAnimation)
            {
                image.GetComponent<Image>().color = color;
            }
            yield return delay;
        }

        LightAnimation.gameObject.SetActive(false);
        BonusLightAnimation.gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes the first stake matching type and position from both lists at the same index.
    /// Without a pending rebet, the stake is refunded. With one, the stakes are uncharged, so the
    /// rest is cleared if unaffordable or charged now. Example: 60 in stakes, dBalance 100, remove
    /// 20 gives totalBet 40 and dBalance 60.
    /// </summary>
    public override void RemoveBet(int _betType, string _betPos)
    {
        SFSObject sfsBetObj = new SFSObject();
        int pos = 0;
        bool flag = false;
        
        for (int i = 0; i < allBets.Size(); i++)
        {
            sfsBetObj = (SFSObject)allBets.GetSFSObject(i);
            if (sfsBetObj.GetInt(betType) == _betType && sfsBetObj.GetUtfString(betPosition) == _betPos)
            {
                if (!bIsRebetNSpinOn)
                {
                    var amount = sfsBetObj.GetDouble(betAmount);
                    totalBet -= amount;
                    totalBetLabel.text = totalBet.ToString() ?? "";
                    dBalance += amount;
                }
                else
                {
                    var amount = sfsBetObj.GetDouble(betAmount);
                    if (!bIsnewBet && dBalance < totalBet - amount)
                    {
                        ClearAllBetOnTable();
                        return;
                    }
                    totalBet -= amount;
                    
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
                balanceLabel.text = string.Format("{0:0.00}", (dBalance + fractdBalance)) ?? "";
                Destroy(allBetsInfo[i].chipsPlaced.gameObject);
                pos = i;
                flag = true;
                break;
            }
        }
        if (flag)
        {
            allBets.RemoveElementAt(pos);
            allBetsInfo.RemoveAt(pos);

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
        catch (Exception) { 
    }
    }

    /// <summary>
    /// Refused while a refresh is pending, betting is closed, or IsRebet is set.
    /// </summary>
    public void ClearAllBet() {
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        if (!BetAcceptFlag)
        {
            ShowAlert("No More Play Please", true);
            return;
        }
        if (IsRebet)
        {
            ShowAlert("Please click on Rebet button", true);
            return;
        }
	if (!bIsWheelRotating || !isWaitingForResponse) {
            results.ClearBet();
            ClearAllBetOnTable();
            stopBlinkResult();
            resetPrevResultHighlight(false);
            highlightBG.gameObject.SetActive(false);
        }
    }

    IEnumerator WaitAndClear() {
        yield return new WaitForSeconds (0.0f);
        ClearAllBetOnTable();
    }

    /// <summary>
    /// Reuses the stakes still on the table. If the balance covers totalBet, it is charged and the
    /// hidden chips are shown. Otherwise the table is cleared. The balance here is formatted with
    /// at least two integer digits; for example, 5.5 shows "05.50".
    /// </summary>
    public void Rebet() {
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        if (!BetAcceptFlag)
        {
            ShowAlert("No More Play Please", true);
            return;
        }

        lastWin.text = "";

        EnableRebetButton(false);
        bIsRebetNSpinOn = false;
        highlightBG.gameObject.SetActive(false);
        txtBonus.gameObject.SetActive(false);
        imageBonus.gameObject.SetActive(false);
        stopResultAnimation = true;
        resetPrevResultHighlight(false);

        if (!bIsWheelRotating)
        {
            if (dBalance - totalBet >= 0)
            {
                dBalance -= totalBet;
                balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) ?? "";
                bIsnewBet = true;
                bIsInitbet = false;
                results.ClearBet();

                bIsRebetNSpinOn = false;
                EnableClearButton(true);
                EnableDoubleButton(true);

                foreach (betInfo item in allBetsInfo)
                {
                    foreach (Transform chip in item.chipsPlaced)
                    {
                        chip.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                ShowAlert("Insufficient Balance", true);
                EnableClearButton(false);
                EnableDoubleButton(false);
                ClearAllBet();
                stopBlinkResult();
                return;
            }
        }

        HandIdLabel.text = "";
        stopBlinkResult();
    }

    /// <summary>
    /// True when any stake, once doubled, would exceed its own maximum. Example: 60 with max 100
    /// gives 120 &gt; 100.
    /// </summary>
    public bool isAnyBetReachedMaxBet () {
        bool flag = false; 
        SFSObject obj = new SFSObject();
        for (int i = 0; i < allBets.Size() && !flag; i++) {
            obj = (SFSObject)allBets.GetSFSObject(i);
            double betAmt = obj.GetDouble(betAmount);
            double maxBet = 0.0 + obj.GetInt(maxbetlimit);
            if (betAmt * 2 > maxBet) {
		flag = true;	
            }
        }
        return flag;
    }

    /// <summary>
    /// odd selects regions at indices 1, 3, 5 and so on; even selects 0, 2, 4 and so on. It uses
    /// checkValidness with the current chip, so a failing region also shows its alert.
    /// </summary>
    bool isAnyOddEvenBetReachedMaxBet(bool odd) {
        bool flag = false;
        SFSObject obj = new SFSObject();
        for (int i = 0; i < betRegions.Length; i++) {
            bool _iscorrect = false;
            if (odd) {
                _iscorrect = ((i + 1) % 2 == 0)?true:false;
            }
            else {
                _iscorrect = (i % 2 == 0)?true:false;
            }
            if (_iscorrect) {
                JQKBetRegion _br = betRegions[i];
                if (!checkValidness(_br.BetTypeNumber, _br.BetPos, _br.minBetLimit, _br.maxBetLimit, betAmt))  {
                    flag = true;	
                    break;
                }
            }
            
        }
        return flag;
    }

    /// <summary>
    /// Doubles every stake, capping each at its maximum, and charges the added amount. With an
    /// uncharged rebet, the rebet is charged first, so the balance must cover twice totalBet.
    /// Example: stakes 10 and 20, dBalance 100, gives stakes 20 and 40, totalBet 60 and dBalance
    /// 70.
    /// </summary>
    public void DoubleBet() {
        if (bIsWheelRotating || isWaitingForResponse) {
            ShowAlert("Please Wait");
            return;
        }

        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        if (!BetAcceptFlag)
        {
            ShowAlert("No More Play Please", true);
            return;
        }
        if (IsRebet)
        {
            ShowAlert("Please click on Rebet button", true);
            return;
        }
        if (dBalance - totalBet >= 0) {
            if (totalBet + totalBet > maxTotalBetLimit) {
                ShowAlert("Double Bet Can't be done, due to Max Bet Limit ",true);
                return;
            }
            if (isAnyBetReachedMaxBet()) {
                ShowAlert("Max Bet limit would be exceeded for one or more bets",true);
                return;
            }
            
            if (dBalance - totalBet >= 0) {
                if (!bIsnewBet) {
                    if (dBalance - totalBet - totalBet < 0) {
                        ShowAlert("Insufficient balance to Double", true);
                        return;
                    }
                    dBalance -= totalBet;
                }
                
            }
            bIsnewBet = true;
            results.ClearBet();
            lastWin.text = "";

            bIsRebetNSpinOn = false;

            SFSObject obj = new SFSObject();

            for (int i = 0; i < allBets.Size(); i++) {
                
                double tempAmt = ((SFSObject)allBets.GetSFSObject(i)).GetDouble(betAmount);
                if (totalBet >= maxTotalBetLimit)
                {
                    ShowAlert("Total Max Bet Limit Reached!", true);
                         return;
                }
                if (tempAmt == allBetsInfo[i].maxBet)
                {
                    ShowAlert("Max Bet Limit Reached!");
                    continue;
                }
                double _totalBetAmt = tempAmt;
                if (tempAmt + tempAmt >= allBetsInfo[i].maxBet)
                {
                    _totalBetAmt = allBetsInfo[i].maxBet - tempAmt;
                    totalBet += _totalBetAmt;
                    tempAmt = allBetsInfo[i].maxBet;
                    dBalance -= _totalBetAmt;
                    if (dBalance < 0)
                        return;
                    balanceLabel.text = string.Format("{0:0.00}", (dBalance + fractdBalance)) ?? "";
                }
                else
                {
                    totalBet += tempAmt;
                    dBalance -= tempAmt;
                    if (dBalance < 0)
                        return;
                    balanceLabel.text = string.Format("{0:0.00}", (dBalance + fractdBalance)) ?? "";
                    tempAmt += tempAmt;

                }
                if (totalBet > maxTotalBetLimit)
                {
                    tempAmt = maxTotalBetLimit - (totalBet - tempAmt);
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                }
                totalBetLabel.text = totalBet.ToString();
                UpdatePlacedChip(allBetsInfo[i].chipsPlaced, tempAmt);
                allBets.GetSFSObject(i).PutDouble(betAmount, tempAmt);
            }
        }
        else if(dBalance-totalBet <= 0)
        {
            ShowAlert("Insufficient balance to Double",true);
        }
    }

    /// <summary>
    /// Places the current chip on every odd- or even-indexed region through AddSFSBetObject. Before
    /// placing, it checks balance and table limit for five times the chip. Example: chip 10 needs
    /// 50.
    /// </summary>
    public void OddEvenBet(bool odd) {
        if (bIsWheelRotating || isWaitingForResponse) {
            ShowAlert("Please Wait");
            return;
        }
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        if (!BetAcceptFlag)
        {
            ShowAlert("No More Play Please", true);
            return;
        }
        if (IsRebet)
        {
            ShowAlert("Please click on Rebet button", true);
            return;
        }

        if (BetAmt == 0)
        {
            ShowAlert("Please select a Chip before placing bets!");
            return;
        }

        double requiredAmt = BetAmt * 5;
        
        if (dBalance - requiredAmt >= 0)
        {
            if (totalBet + requiredAmt > maxTotalBetLimit)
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
                bool _iscorrect = false;
                if (odd)
                {
                    _iscorrect = ((i + 1) % 2 == 0) ? true : false;
                }
                else
                {
                    _iscorrect = (i % 2 == 0) ? true : false;
                }
                if (_iscorrect)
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
    /// Player accepts the queued refresh. stopBlinkRefresh credits refreshAmt and ends the refresh
    /// state.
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

    void stopBlinkRefresh()
    {
        StopCoroutine("blinkButton");
        isRefreshChips = false;
        RefreshButton.GetComponent<Image>().color = Color.green;
        RefreshButton.gameObject.SetActive(false);
        dBalance += refreshAmt;
        refreshAmt = 0;
        // Recombines and re-splits the balance. Example: dBalance 120, fraction 0.5, refresh 30
        // gives 150.5.
        SetBalanceAmout(dBalance + fractdBalance);
        isRefreshTaken = false;
    }

    /// <summary>
    /// Runs until stopBlinkRefresh stops it by name, alternating green and red every 0.4 s.
    /// </summary>
    IEnumerator blinkButton() {
        float timer = 0;
        timer += Time.deltaTime;
        while (timer > 0) {
            RefreshButton.GetComponent<Image>().color = Color.green;
            yield return new WaitForSeconds(0.4f);
            RefreshButton.GetComponent<Image>().color = Color.red;
            yield return new WaitForSeconds(0.4f);
	    }
    }

    ////////////////////////////Level Select/////////////////////////////
    public void LevelSelect() {
        // Leaves the current room and sends a "getchips" extension request.
        sfxServer.Send(new Sfs2X.Requests.LeaveRoomRequest());
        sfxServer.Send(new Sfs2X.Requests.ExtensionRequest("getchips", new SFSObject()));
    }

    public override bool BIsTableMaxBetLimit() {
        return bIsTableMaxBetLimit;
    }
    public override bool BIsWheelRotating() {
        return bIsWheelRotating;
    }
}
