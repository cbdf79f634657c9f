/*
 * Runs one table of a card wheel game. The player picks a chip value and places chips on bet
 * regions, and a spin sends every placed bet to a SmartFoxServer extension. The server's "MR"
 * reply gives the wheel's stop position, the bonus and the win, and the wheel starts only after
 * that reply arrives. Bets are kept in two parallel lists that must stay aligned index for index
 * through every add, double, remove and clear: allBets, the SFSArray sent to the server, and
 * allBetsInfo, which holds the placed chip objects. The local balance is charged as chips go down
 * and is replaced by the server's realchips value once the result is shown. After each result,
 * bIsnewBet and bIsRebetNSpinOn mark the chips left on the table as part of a finished hand, so
 * the next chip click, rebet, double or remove charges them again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Receives bet regions, the wheel stop callbacks and server replies through the JQKGameManager
/// overrides, and drives all table buttons, history and win screens itself.
/// </summary>
public class JQKLogic : JQKGameManager
{
    // Variables
    [SerializeField] private Button spinButton;
    /// <summary>
    /// Visible only while an auto-spin run is active. AddSFSBetObject refuses chips while it shows,
    /// and StartAutoSpin treats it being hidden as the player stopping the run.
    /// </summary>
    [SerializeField] private Button stopAutoSpinButton;
    [SerializeField] private Button clearButton;
    [SerializeField] private Button rebetButton;
    [SerializeField] private Button doubleButton;
    [SerializeField] private Button RefreshButton;
    [SerializeField] private Button autoIncreaseButton;
    [SerializeField] private Button autoDecreaseButton;
    /// <summary>
    /// Holds the number of spins left in the current run. ActivateMainWindow reads it back with
    /// int.Parse, so it must always show a plain integer.
    /// </summary>
    [SerializeField] private Text txtAutoSpinAmount;
    /// <summary>
    /// Shared by ShowAlert and the network alert; the message goes into its first child Text.
    /// </summary>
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
    [SerializeField] private AudioClip clickSound;
    [SerializeField] private AudioClip spinSound;
    [SerializeField] private AudioClip trySound;
    [SerializeField] private AudioClip winSound;
    [SerializeField] private Text LblWinningHand;
    [SerializeField] private Text m_lPlayLabel;

    [SerializeField] private Text m_lWonLabel;
    [SerializeField] private Text m_lNoLabel;
    [SerializeField] private Text LbHandId;

    /// <summary>
    /// The win screen whose animator is running, either the regular or the bonus one, so
    /// ResetWinScreen can stop the right animation.
    /// </summary>
    private JQKWinScreen m_currentWinScreen;

    /// <summary>
    /// Raw "winamount" string from the last reply. SetWinAmount parses it with double.Parse, so the
    /// "0" default keeps that parse valid.
    /// </summary>
    private String m_winAmt = "0";

    public Text[] payoutLabels;

    /// <summary>
    /// Chip denominations in ascending order, matching the AddChip wrappers. UpdatePlacedChip uses
    /// a position in this array as the index into chips, so the two arrays must line up entry for
    /// entry.
    /// </summary>
    int[] chipsAmount = {2, 5, 10, 50, 100, 500, 1000, 3000};

    /// <summary>
    /// True while the chips on the table were charged in the current round. StartWheelRotation sets
    /// it false, which makes later chip, double and remove actions charge the leftover chips again,
    /// and ClearAllBetOnTable refunds only while it is true.
    /// </summary>
    private bool bIsnewBet = true;
    /// <summary>
    /// Server replies are handled only while the active scene has this name.
    /// </summary>
    private String loadLevelLabel = "CardRoulette";

    /// <summary>
    /// Smallest table total that SendBetInfo lets through to the server.
    /// </summary>
    private double minBetAmount = 2;
    private int bonusAmt = 0;
    private int comboBonus = 0;

    LinkedList<string> prevResults = new LinkedList<string>();

    /// <summary>
    /// Full balance as last received from the server or a refresh.
    /// </summary>
    double double_dBalance = 0;
    /// <summary>
    /// Whole-number part of the balance. This running value is what chips are charged against, so a
    /// balance of 7.5 cannot cover a chip of 8.
    /// </summary>
    double dBalance = 0;
    /// <summary>
    /// Fraction split off in SetBalanceAmout; it is added back only for display and when a refresh
    /// is applied.
    /// </summary>
    double fractdBalance = 0;

    public GameObject otherScript;
    private BingoAtlas bingoAtlas;

    [SerializeField] private Sprite[] chips;
    private JQKResults results;
    /// <summary>
    /// Server balance from the last "MR" reply; SetWinAmount applies it after the result is shown.
    /// </summary>
    double arrivedBalance = 0;
    bool individualMaxFlag = false;
    bool totalMaxFlag = false;

    /// <summary>
    /// Server balance from a refresh that arrived while the wheel was turning, applied in place of
    /// arrivedBalance by SetWinAmount.
    /// </summary>
    double tempDBalance = 0;
    /// <summary>
    /// Total of all refresh amounts not yet accepted. The first refresh sets it and later ones add
    /// to it until RefreshChips applies it.
    /// </summary>
    private double refreshAmt = 0.0;
    bool isRefreshTaken = false;
    bool leftTable = false;

    /// <summary>
    /// Objects tagged "Disable"; every Button under them is switched off while the history or rules
    /// window is open.
    /// </summary>
    GameObject[] m_gDisableClick;

    /// <summary>
    /// Choices for the auto-spin count, stepped through by indexAutoSpin. Index 0 means a single
    /// spin, so no auto-spin run.
    /// </summary>
    private int[] autoSpinOption = {1, 3, 5, 10, 25, 50, 100, 200};
    private string bonusValue = "";

    private void Awake()
    {
        // Filled by OnBetRegionCreated, which the regions can call before Start, so the dictionary
        // is created in Awake.
        dictBetRegions = new Dictionary<JQKBetRegion.BetType, List<JQKBetRegion>>();
        // History slots start hidden; UpdateHistoryBar reveals them one at a time as results
        // arrive.
        for (var i = 0; i < m_prevResults.Length; i++)
        {
            m_prevResults[i].gameObject.SetActive(false);
        }

        BetAcceptFlag = true;
    }

    void Start()
    {
        try
        {
            // Tries to go full screen at the current resolution; any failure is ignored and the
            // game keeps its window mode.
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        catch (Exception e)
        {
        }

        results = GetComponent<JQKResults>();
        // The NetworkManager must exist under this tag, because the server connection, user id and
        // starting balance all come from it.
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager")
            .GetComponent<NetworkManager>();
        audioSrc = GetComponent<AudioSource>();
        sfxServer = networkManager.SfxServer;
        // All extension replies for this table arrive in OnGameMoveResponse through this listener;
        // OnDestroy removes it.
        sfxServer.AddEventListener(Sfs2X.Core.SFSEvent.EXTENSION_RESPONSE,
            new Sfs2X.Core.EventListenerDelegate(OnGameMoveResponse));

        // Bet state starts empty. allBets and allBetsInfo are filled together by AddSFSBetObject.
        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();
        // Collected once here, so objects tagged "Disable" later are not affected by
        // SetClickButtons.
        m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");

        bingoAtlas = otherScript.GetComponent<BingoAtlas>();
        
        HistoryWindow.SetActive(false);
        RulesWindow.SetActive(false);
        alertBox.gameObject.SetActive(false);
        // The refresh button stays hidden until a "refreshChips" reply starts it blinking.
        RefreshButton.GetComponent<Image>().color = Color.green;
        RefreshButton.gameObject.SetActive(false);

        // With no chips placed yet, only chip selection and the auto-spin steppers are usable.
        // Failures from missing references are ignored so Start can still finish.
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
        catch (Exception e)
        {
        }

        playerIDLabel.text = networkManager.userID;
        HandIdLabel.text = "";

        // Shows the balance the NetworkManager already holds; later balances come from server
        // replies.
        StartCoroutine(GetBalance());
        previousResultsLabel.text = "";

        // Keyboard shortcuts, ActivateMainWindow and SetWinAmount's rebet handoff all wait for
        // this flag.
        IsReady = true;
    }

    /// <summary>
    /// Polls the connection on every physics step; networkAlertStarted keeps the alert from firing
    /// more than once.
    /// </summary>
    void FixedUpdate()
    {
        checkNetwork();
    }

    private float m_aspect = 0;

    void Update()
    {
        // Recomputes the wheel size only when the camera's aspect changes, including the first
        // frame, because m_aspect starts at 0.
        if (m_aspect != Camera.main.aspect)
        {
            m_aspect = Camera.main.aspect;
            SetWheelPosition();
        }

        // Shortcuts work only with no history or rules window open, and each one acts only when
        // its on-screen button is visible, so keys follow the same state rules as clicks.
        if (IsWindowOpened == false && IsReady)
        {
            if (Input.GetKeyDown(KeyCode.C))
            {
                // Clear All Bet
                if (clearButton.gameObject.activeSelf)
                    ClearAllBet();
            }
            else if (Input.GetKeyDown(KeyCode.D))
            {
                // Double Bet
                if (doubleButton.gameObject.activeSelf)
                    DoubleBet();
            }
            else if (Input.GetKeyDown(KeyCode.KeypadPeriod))
            {
                // Rebet
                if (rebetButton.gameObject.activeSelf)
                    Rebet();
            }
            else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                // Enter spins only when the spin button is shown, which means at least one bet is
                // on the table.
                if (spinButton.gameObject.activeSelf)
                    SendBetInfo();
            }
        }
    }

    /// <summary>
    /// Set on the first lost connection and never cleared, because HideAlertNetwork sends the
    /// player back to the login screen anyway.
    /// </summary>
    private bool networkAlertStarted = false;

    /// <summary>
    /// On a lost connection, shows the network alert once; three seconds later HideAlertNetwork
    /// returns to login.
    /// </summary>
    void checkNetwork()
    {
        if (!sfxServer.IsConnected && !networkAlertStarted)
        {
            networkAlertStarted = true;
            showAlertBoxNW("Please Wait Network is not Responding", 2);
        }
    }

    /// <summary>
    /// Used when an "MR" reply cannot be read. It gives the same alert and return to login as a
    /// lost connection, without the once-only guard.
    /// </summary>
    void checkNetwork1()
    {
        showAlertBoxNW("Please Wait Network is not Responding", 2);
    }

    /// <summary>
    /// Type 2 is the only type that schedules the hide and return to login; other types leave the
    /// message up.
    /// </summary>
    private void showAlertBoxNW(string msg, int type)
    {
        alertBox.gameObject.SetActive(true);
        alertBox.GetComponentInChildren<UnityEngine.UI.Text>().text = msg;
        if (type == 2)
        {
            StartCoroutine(HideAlertNetwork());
        }
    }

    /// <summary>
    /// Waits three seconds so the message can be read, then clears it and hands control to the
    /// NetworkManager's login reload.
    /// </summary>
    IEnumerator HideAlertNetwork()
    {
        yield return new WaitForSeconds(3);
        hideAlertBox();
        networkManager.reLoadLoginScreen();
    }

    private void hideAlertBox()
    {
        alertBox.gameObject.SetActive(false);
        alertBox.GetComponentInChildren<UnityEngine.UI.Text>().text = "";
    }

    /// <summary>
    /// Picks the wheel size from the screen aspect, with the effect ring always 20 units smaller.
    /// For example, 16:9 (about 1.78) gives 580, 16:10 (1.6) gives 575, 4:3 (about 1.33) gives 500,
    /// and anything under 1.25 gives 515.
    /// </summary>
    private void SetWheelPosition()
    {
        var rt = wheelPanel.GetComponent<RectTransform>();
        var rte = effect.GetComponent<RectTransform>();
        if (m_aspect >= 1.7)
        {
            rt.sizeDelta = new Vector3(580, 580, 0);
            rte.sizeDelta = new Vector3(560, 560, 0);
        }
        else if (m_aspect >= 1.6)
        {
            rt.sizeDelta = new Vector3(575, 575, 0);
            rte.sizeDelta = new Vector3(555, 555, 0);
        }
        else if (m_aspect >= 1.5)
        {
            rt.sizeDelta = new Vector3(555, 555, 0);
            rte.sizeDelta = new Vector3(535, 535, 0);
        }
        else if (m_aspect >= 1.25)
        {
            rt.sizeDelta = new Vector3(500, 500, 0);
            rte.sizeDelta = new Vector3(480, 480, 0);
        }
        else
        {
            rt.sizeDelta = new Vector3(515, 515, 0);
            rte.sizeDelta = new Vector3(495, 495, 0);
        }
    }


    /// <summary>
    /// Groups regions by bet type and creates each type's list the first time that type appears.
    /// </summary>
    public override void OnBetRegionCreated(JQKBetRegion region)
    {
        List<JQKBetRegion> regList;
        if (!dictBetRegions.TryGetValue(region.betType, out regList))
        {
            regList = new List<JQKBetRegion>();
            dictBetRegions.Add(region.betType, regList);
        }

        regList.Add(region);
    }


    /// <summary>
    /// A new delegate for the same method on the same instance compares equal to the one added in
    /// Start, so this removal detaches that listener.
    /// </summary>
    private void OnDestroy()
    {
        sfxServer.RemoveEventListener(Sfs2X.Core.SFSEvent.EXTENSION_RESPONSE,
            new Sfs2X.Core.EventListenerDelegate(OnGameMoveResponse));
    }

    /// <summary>
    /// Zero until the first history row is written. After that, each new row is preceded by an
    /// extra line break in every column.
    /// </summary>
    private int flag = 0;
    private int count = 0;

    private string handId;
    protected int numWheelStopMoving;
    private AudioSource audioSrc;
    /// <summary>
    /// Position in autoSpinOption chosen with the steppers. A value above 0 makes SendBetInfo show
    /// the stop button for the run.
    /// </summary>
    private int indexAutoSpin;

    [SerializeField] private Text txtBonus;
    [SerializeField] private Image imageBonus;
    [SerializeField] private Transform LightAnimation;
    [SerializeField] private Transform BonusLightAnimation;

    /// <summary>
    /// Appends one row to the five history column labels, kept in step by adding a line to each. In
    /// a free-spin wheel round, the number, hand id and stake cells are left blank and only the win
    /// is recorded.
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
            m_lPlayLabel.text += "\n" + totalBet;

            // During free spins the win cell shows "-" until freeSpinsRemaining reaches 0; then
            // the accumulated win is written.
            if (bFreeSpins == false)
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

        // JQK_Result must be a plain integer string, and any bonus index above 0 adds that bonus's
        // name in brackets, for example "Heart Q (…)" with the bonusStrings entry inside.
        LblWinningHand.text += "\n" + getResultName(int.Parse(JQK_Result));
        if (m_indexBonusResult > 0)
            LblWinningHand.text += " (" + bonusStrings[m_indexBonusResult] + ")";

        flag = 1;
    }

    /// <summary>
    /// Maps result numbers 0 to 12 to card names in suit order Club, Spade, Heart, Diamond, each J,
    /// Q, K, with 12 as Joker. Any other number gives an empty string.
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
    /// isDirty stops the history and rules windows from opening together, and an unaccepted refresh
    /// blocks both.
    /// </summary>
    public void ShowHistory()
    {
        if (isDirty) return;
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount");
            return;
        }

        isDirty = true;
        // Records whether the spin button was visible, so closing the window restores the bet
        // buttons only if they were shown before.
        spinflag = spinButton.gameObject.activeSelf;
        DisplayHistory(true);
    }


    public void HideHistory()
    {
        Debug.Log("Hide History");
        DisplayHistory(false);
        isDirty = false;
    }

    /// <summary>
    /// In rebet mode only the rebet button is hidden and restored. Otherwise opening the window
    /// hides the bet buttons, and closing brings them back only when spinflag says they were
    /// visible.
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
            Debug.Log("Display History: Show: " + bShow + ", spinflag" + spinflag);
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
        if (isDirty) return;
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount");
            return;
        }

        isDirty = true;
        spinflag = spinButton.gameObject.activeSelf;
        DisplayRules(true);
    }


    public void HideRules()
    {
        DisplayRules(false);
        isDirty = false;
    }

    /// <summary>
    /// Mirrors DisplayHistory for the rules window, greying out the history button instead of the
    /// rules button.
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
    /// Switches off the Button components themselves, not their GameObjects, so the table stays
    /// visible but cannot be clicked behind the open window.
    /// </summary>
    void SetClickButtons(bool bEnable)
    {
        foreach (GameObject go in m_gDisableClick)
        {
            var childButtons = go.GetComponentsInChildren<Button>();
            foreach (var button in childButtons)
            {
                button.enabled = bEnable;
            }
        }
    }

    /// <summary>
    /// Runs the balance update once and then ends after one yield.
    /// </summary>
    IEnumerator GetBalance()
    {
        var delta = Time.deltaTime;
        SetBalanceAmout(networkManager.DRealChips);
        yield return null; 
    }

    /// <summary>
    /// Splits the balance into a whole-number part, which bets are charged against, and a fraction
    /// kept aside. For example, 1234.567 gives dBalance 1234, fractdBalance 0.567 and a label of
    /// "1234.57".
    /// </summary>
    void SetBalanceAmout(double _balanceAmt)
    {
        double_dBalance = _balanceAmt;
        dBalance = (Int32) double_dBalance;
        fractdBalance = double_dBalance - dBalance;
        balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
    }


    /// <summary>
    /// Waits three seconds, shows the alert and loads scene index 0.
    /// </summary>
    IEnumerator reLoadLoginScreen()
    {
        yield return new WaitForSeconds(3f);
        ShowAlert("ReLogin Again");
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Runs every check, not only the first failing one, and returns false if any fails. ShowAlert
    /// shows only the first message while bMsgDirty holds. The checks are: table total at its
    /// limit, chip larger than the whole-number balance, position total after the chip still under
    /// the minimum, and position already at or over its maximum.
    /// </summary>
    bool checkValidness(int bettype, string betpos, int minBet, int maxBet, double betAmt)
    {
        bool flag = true;
        if (totalBet >= maxTotalBetLimit)
        {
            ShowAlert("Total Max Bet Limit Reached!");
            flag = false;
        }

        if (betAmt > dBalance)
        {
            ShowAlert("Insufficient Balance To Place Bet");
            flag = false;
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

            flag = false;
        }

        if (getBetAmtOnPos(bettype, betpos) >= maxBet)
        {
            ShowAlert("Maximum play amount is " + maxBet + " Board Bet position");
            flag = false;
        }

        return flag;
    }

    /// <summary>
    /// Sums every allBets entry whose type and position both match; with no match the total is 0.
    /// </summary>
    double getBetAmtOnPos(int bettype, string betPos)
    {
        double amt = 0d;
        var sfsobj = new SFSObject();

        for (int i = 0; i < allBets.Size(); i++)
        {
            sfsobj = (SFSObject) allBets.GetSFSObject(i);
            if (betPos == sfsobj.GetUtfString(betPosition) && bettype == sfsobj.GetInt(betType))
            {
                amt += sfsobj.GetDouble(betAmount);
            }
        }

        return amt;
    }

    public override double getTotalBetAmount(JQKBetRegion betRegion)
    {
        return getBetAmtOnPos(betRegion.BetTypeNumber, betRegion.BetPos);
    }

    /// <summary>
    /// Places the selected chip on a region, either by topping up that position's existing stack
    /// through CheckForOverrideBet or by creating a new stack. A new stack is recorded in allBets
    /// and allBetsInfo at the same index.
    /// </summary>
    public override void AddSFSBetObject(JQKBetRegion betRegion)
    {
        if (stopAutoSpinButton.IsActive() == true)
        {
            ShowAlert("Please Wait! ");
            return;
        }
        if (bIsRebetNSpinOn)
        {
            ShowAlert("Please Click on Rebet button");
            return;
        }

        if (checkValidness(betRegion.BetTypeNumber, betRegion.BetPos, betRegion.minBetLimit, betRegion.maxBetLimit,
            betAmt))
        {
            // The chips on the table belong to a finished hand. If the balance still covers that
            // hand's total it is charged again; if not, checkNclearRebet clears the table before
            // this chip is placed.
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


            // A chip above the position's maximum is refused outright rather than trimmed.
            double betAmountBefore = betAmt;
            if (betAmountBefore > betRegion.maxBetLimit)
            {
                betAmountBefore = betRegion.maxBetLimit;
                ShowAlert("Maximum play amount is " + betRegion.maxBetLimit + " Board Bet position");
                return;
            }

            // This can happen after the re-charge above. If the position's existing stake plus the
            // whole-number balance clears the minimum, the chip shrinks to the balance. For
            // example, with a balance of 7, a chip of 10 and a minimum of 2, a chip of 7 is
            // placed.
            if (betAmountBefore > dBalance)
            {
                if (getBetAmtOnPos(betRegion.BetTypeNumber, betRegion.BetPos) + dBalance > betRegion.minBetLimit)
                {
                    betAmountBefore = dBalance;
                }
                else
                {
                    ShowAlert("Insufficient balance to play");
                    return;
                }
            }

            // CheckForOverrideBet returns true whenever the position already has an entry, whether
            // it topped that entry up or refused. A new entry is created only for an empty
            // position, so each type and position has at most one entry.
            if (!CheckForOverrideBet(betRegion.BetPos, betRegion.BetTypeNumber, betAmountBefore,
                betRegion.maxBetLimit))
            {
                if (totalBet + betAmountBefore > maxTotalBetLimit)
                {
                    ShowAlert("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
                    return;
                }

                totalBet += betAmountBefore;

                totalBetLabel.text = totalBet.ToString();

                dBalance = dBalance - betAmountBefore;
                balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);

                // To place betAmount
                Transform chipsPlaced =
                    Instantiate(chipPlacedPrefab); // Instantiate an Object from the Prefab
                // The prefab gets its scale set both before and after it is moved under the
                // region's "BetPos" child, so it keeps scale 1 in its new parent.
                chipsPlaced.localScale = new Vector3(1, 1, 1);
                Transform betTransform =
                    betRegion.transform.Find("BetPos"); // Find child gameobject With Name BetPos
                chipsPlaced.SetParent(betTransform); // Take BetPos GameObject as its parent
                chipsPlaced.position = betTransform.position;
                chipsPlaced.localScale = new Vector3(1, 1, 1);
                UpdatePlacedChip(chipsPlaced, betAmountBefore);

                // To add betAmount & betPosition In sfsObject
                allBetsInfo.Add(new betInfo(chipsPlaced, betRegion.maxBetLimit, betAmountBefore.ToString(),
                    (int) betRegion.betType, betRegion.BetPos));

                // The four keys written here are the fields the server reads from each element of
                // the "MDOS" array.
                SFSObject sfsobj = new SFSObject();
                sfsobj.PutInt(betType, betRegion.BetTypeNumber);
                sfsobj.PutUtfString(betPosition, betRegion.BetPos);
                sfsobj.PutDouble(betAmount, betAmountBefore);
                sfsobj.PutInt(maxbetlimit, betRegion.maxBetLimit);
                allBets.AddSFSObject(sfsobj);

                try
                {
                    audioSrc.clip = clickSound;
                    audioSrc.Play();
                }
                catch (Exception e)
                {
                }

                // The first chip of a round shows spin, clear and double and hides rebet.
                if (spinButton.gameObject.activeSelf == false)
                {
                    spinButton.gameObject.SetActive(true);
                    if (rebetButton.gameObject.activeSelf == true)
                        rebetButton.gameObject.SetActive(false);
                    EnableClearButton(true);
                    EnableDoubleButton(true);
                }
            }
        }
    }

    /// <summary>
    /// Tops up the existing stack at the given position, updating the chip label, the allBets
    /// amount at the same index, totalBet and the balance. Returns true if a matching entry exists,
    /// even when the top-up is refused; returns false for an empty position.
    /// </summary>
    bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet)
    {
        var remainingAmt = 0d;
        individualMaxFlag = false;
        totalMaxFlag = false;
        var total2 = totalBet;
        var sfsobj = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            sfsobj = (SFSObject) allBets.GetSFSObject(i);
            double _betAmt = sfsobj.GetDouble(betAmount);
            if (_betPos == sfsobj.GetUtfString(betPosition)
                && _betType == sfsobj.GetInt(betType))
            {
                // A stack exactly at its maximum, or a table already marked full, refuses any
                // further chip.
                if (_betAmt == _maxBet || bIsTableMaxBetLimit)
                {
                    ShowAlert("Max Bet Limit Reached!");
                    return true;
                }
                        
                // temp keeps the chip value, while amt becomes the new stack value. For example, a
                // stack of 10 with a chip of 5, a position maximum of 50 and a table total of 30
                // becomes a stack of 15 and a total of 35, and the balance drops by 5.
                var temp = amt;
                        
                amt += _betAmt;

                // These checks refuse the chip if the table total after the chip, or the new
                // stack, would pass the table limit, or if the stack would pass the position's
                // maximum.
                if (temp + total2 > maxTotalBetLimit)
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
                        
                total2 += temp;

                if (total2 > maxTotalBetLimit)
                {
                    if (!individualMaxFlag)
                    {
                        remainingAmt = _maxBet - totalBet;
                        amt = remainingAmt + _betAmt;
                    }

                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                    totalMaxFlag = true;
                }
                else
                {
                    totalBet = total2;
                }

                if (individualMaxFlag == true)
                {
                    dBalance -= temp;
                }
                else
                {
                    if (totalMaxFlag == true)
                    {
                        dBalance -= remainingAmt;
                    }
                    else
                    {
                        dBalance -= temp;
                    }
                }

                balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);

                totalBetLabel.text = totalBet.ToString() + "";


                // Uses index i in allBetsInfo, so this relies on allBetsInfo and allBets being
                // aligned.
                UpdatePlacedChip(allBetsInfo[i].chipsPlaced, amt);
                allBets.GetSFSObject(i).PutDouble(betAmount, amt);

                try
                {
                    audioSrc.clip = clickSound;
                    audioSrc.Play();
                }
                catch (Exception e)
                {
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Writes the amount on the stack and shows the sprite of the largest denomination not above
    /// it. For example, 75 matches 2, 5, 10 and 50 and shows the 50 chip; anything under 2 keeps
    /// index 0.
    /// </summary>
    void UpdatePlacedChip(Transform bet, double amt)
    {
        bet.GetComponentInChildren<Text>().text = amt.ToString();
        Image chip = bet.GetComponentInChildren<Image>();
        int index = 0;
        for (int i = 0; i < chipsAmount.Length; i++)
        {
            if (amt >= chipsAmount[i])
                index = i;
        }

        chip.sprite = chips[index];
    }

    /// <summary>
    /// Handles the replies from the table's server extension: "MR" carries the spin result and
    /// "refreshChips" carries a balance top-up.
    /// </summary>
    protected override void OnGameMoveResponse(Sfs2X.Core.BaseEvent evt)
    {
        String cmd = (string) evt.Params["cmd"];
        ISFSObject dataObj = (SFSObject) evt.Params["params"];
 
        if (cmd == "MR")
        {
            Scene scene = SceneManager.GetActiveScene();
            // Replies are handled only while this table's scene is active.
            if (scene.name == loadLevelLabel)
            {
                var respReason = string.Empty;
                try
                {
                    handId = dataObj.GetUtfString("handid");
                    respReason = dataObj.GetUtfString("comment");
                }
                catch (Exception e)
                {
                }

                // A hand id of "0" marks a rejected bet. The wheel is not started, the server
                // comment is shown, and the table is given back to the player.
                if (handId == "0")
                {
                    ShowAlert("ERROR - Server response: " + respReason);
                    Debug.Log("server res is :" + respReason);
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

                // The wheel starts before the stop position is set; DestFinalWheelPosition sets
                // NumberToStop from "innerwheelresult" while the wheel is already turning.
                isWaitingForResponse = false;
                StartWheelRotation();
                try
                {
                    var r1pos = dataObj.GetUtfString("innerwheelresult");
                    if (r1pos != null)
                    {
                        DestFinalWheelPosition(r1pos);
                    }

                    var bonusResult = dataObj.GetUtfString("bonus");
                    var strBonusAmount = dataObj.GetUtfString("bonusamount");
                    var strComboBonusAmount = dataObj.GetUtfString("bonuscomboamount");

                    // A missing or non-numeric bonus field leaves that value at 0 because of
                    // TryParse, and a bonus index of 0 means no bonus everywhere else in the
                    // class.
                    Int32.TryParse(bonusResult, out m_indexBonusResult);
                    Int32.TryParse(strBonusAmount, out bonusAmt);
                    Int32.TryParse(strComboBonusAmount, out comboBonus);
                }
                catch (Exception e)
                {
                    // An exception while reading these fields sends the player back to login
                    // through the network alert.
                    checkNetwork1();
                }

                m_winAmt = dataObj.GetUtfString("winamount");
                try
                {
                    // The new server balance is held until SetWinAmount, so the balance does not
                    // change while the wheel is still turning.
                    arrivedBalance = Double.Parse(dataObj.GetUtfString("realchips"));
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
            Scene scene = SceneManager.GetActiveScene();
            // A refresh that arrives while a spin request awaits its reply is ignored. Any other
            // refresh blocks history, rules, spin, clear and rebet until the player accepts it.
            if (scene.name == loadLevelLabel && !isWaitingForResponse)
            {
                isRefreshChips = true;
                if (bIsWheelRotating || !IsReady) //when wheel is rotating or player not ready; just save balance
                {
                    // While the wheel turns, only the server balance is kept. SetWinAmount applies
                    // it after the result and clears isRefreshChips.
                    tempDBalance = dataObj.GetDouble("realchips");
                    return;
                }

                // The first refresh starts the blinking button. Further refreshes add to
                // refreshAmt, so one click on the button accepts them all.
                if (!isRefreshTaken)
                {
                    try
                    {
                        refreshAmt = dataObj.GetDouble("refreshAmount");
                        strtBlinkRefresh();
                        isRefreshTaken = true;
                    }
                    catch (Exception e)
                    {
                    }
                }
                else
                {
                    var temp = dataObj.GetDouble("refreshAmount");
                    refreshAmt += temp;
                }
            }
        }
        else if (cmd == "comment")
        {
            String[] keys= dataObj.GetKeys();
        }
    }

    /// <summary>
    /// Shows each payout multiplied by 10 with two decimals; for example, 11.5 shows as "115.00". A
    /// payout with no matching label is logged and skipped.
    /// </summary>
    void UpdatePayoutWithLabels(List<double> payouts)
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
    /// Sends every current bet as the "MDOS" array of an "MD" request to the last joined room.
    /// </summary>
    public override void SendBetDetails(bool bEmpty = false)
    {
        var sfsobj = new SFSObject();
        sfsobj.PutSFSArray("MDOS", allBets);
        sfxServer.Send(new Sfs2X.Requests.ExtensionRequest("MD", sfsobj, sfxServer.LastJoinedRoom));
    }

    /// <summary>
    /// r1Pos must parse as an integer. JQK_Result keeps the string form for the history, the
    /// blinking region and the history bar.
    /// </summary>
    public void DestFinalWheelPosition(String r1Pos)
    {
        baseWheel.NumberToStop = int.Parse(r1Pos);
        JQK_Result = r1Pos;
    }

    /// <summary>
    /// Shows the new result in the history bar. Slots fill left to right; once all are used, each
    /// slot takes the sprite and result of the one after it and the newest goes in the last slot.
    /// </summary>
    void UpdateHistoryBar()
    {
        int iRegionIndex = int.Parse(JQK_Result);

        blinkBetRegion();

        // While slots remain, the highlight is applied before m_prevResultCount moves on, so it
        // lands on the slot just filled.
        if (m_prevResultCount < m_prevResults.Length)
        {
            var result = m_prevResults[m_prevResultCount];
            result.gameObject.SetActive(true);
            result.background.sprite = bingoAtlas.GetSpriteOfName("Bet" + JQK_Result);
            result.SetResult(JQK_Result, bonusStrings[m_indexBonusResult],numberColors[iRegionIndex]);
            resetPrevResultHighlight(true);
            m_prevResultCount++;
        }
        else
        {
            // Each slot's sprite name is rebuilt from the next slot's displayed text, so that text
            // must stay a bare result number.
            for (var i = 0; i < m_prevResults.Length - 1; i++)
            {
                m_prevResults[i].background.sprite =
                    bingoAtlas.GetSpriteOfName("Bet" + m_prevResults[i + 1].textResult.text.Trim());
                m_prevResults[i].SetResult(m_prevResults[i + 1]);
            }

            m_prevResults[m_prevResults.Length - 1].background.sprite =
                bingoAtlas.GetSpriteOfName("Bet" + iRegionIndex);
            m_prevResults[m_prevResults.Length - 1].SetResult(JQK_Result, bonusStrings[m_indexBonusResult],numberColors[iRegionIndex]);
            resetPrevResultHighlight(true);
        }
        
    }

    /// <summary>
    /// Indexed by result number in blinkResult and by position in the odd/even bets, so the array's
    /// order must match the result numbering.
    /// </summary>
    [SerializeField] private JQKBetRegion[] betRegions;
    /// <summary>
    /// The history bar slots, oldest first.
    /// </summary>
    [SerializeField] private JQKHistoryResult[] m_prevResults;

    [SerializeField] private Color[] numberColors;
    public String JQK_Result { get; set; }
    /// <summary>
    /// Number of history slots filled so far; it stops at the slot count once the bar is full.
    /// </summary>
    private int m_prevResultCount = 0;
    public Canvas m_Canvas;

    /// <summary>
    /// The coroutine is started by name so that stopBlinkResult can stop it by name.
    /// </summary>
    private void blinkBetRegion()
    {
            StartCoroutine("blinkResult");
    }

    /// <summary>
    /// Stops the blinking and leaves the winning region fully transparent. It does nothing before
    /// the first result.
    /// </summary>
    private void stopBlinkResult()
    {
        if (JQK_Result != null)
        {
            StopCoroutine("blinkResult");
            int res = Int32.Parse(JQK_Result);
            betRegions[res].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
        }
    }

    /// <summary>
    /// timer is never changed inside the loop, so the region flashes green for 0.4 s and clear for
    /// 0.3 s until stopBlinkResult stops it.
    /// </summary>
    IEnumerator blinkResult()
    {
        int res = Int32.Parse(JQK_Result);
        float timer = 0.0f;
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
    /// true paints the newest filled slot green and false returns it to white. More than 11 results
    /// always target slot 11, and false with no results does nothing.
    /// </summary>
    void resetPrevResultHighlight(bool flag)
    {
        if (flag)
        {
            if (m_prevResultCount > 11)
            {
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
   
    

    /// <summary>
    /// Set while the history or rules window is open, so only one of them can be open at a time.
    /// </summary>
    bool isDirty = false;
    bool spinflag = false;

    private bool bFreeSpins;
    private bool bfsWheel;
    private int freeSpinsRemaining;
    private int freeSpinsResult;
    private double freeSpinsWinAmt;
    private bool bBonus;
    private bool clr;

    /// <summary>
    /// Sends the table's bets for a spin. In rebet mode the leftover chips are charged again first,
    /// and the request goes out only if the wheel is idle, a chip value is chosen and bets exist.
    /// </summary>
    public void SendBetInfo()
    {
        if (isRefreshChips)
        {
            ShowAlert("Please Accept Refresh Amount");
            return;
        }

        if (!IsReady)
        {
            return;
        }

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

        // bIsRebetNSpinOn is set by SetWinAmount after a result, when the chips on the table are
        // left from that hand and have not been paid for again.
        if (bIsRebetNSpinOn)
        {
            if ((dBalance - totalBet) >= 0)
            {
                dBalance -= totalBet;
                balanceLabel.text = string.Format("{0:0.00}", (dBalance + fractdBalance));
            }
            else
            {
                Debug.Log("Not Enought Balance");
                ShowAlert("Not Enough Balance!");
                return;
            }
        }

        // This stops a second spin while one is turning, and a spin with no chip value selected or
        // an empty table.
        if (bIsWheelRotating || (betAmt == 0) || allBetsInfo.Count == 0 ||
            (dBalance + totalBet < minBetAmount))
            return;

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
        // An auto-spin run swaps the spin button for the stop button for the length of the run.
        if (indexAutoSpin > 0)
        {
            stopAutoSpinButton.gameObject.SetActive(true);
            spinButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs on an accepted "MR" reply. prevBetTotal keeps this hand's stake, and bIsnewBet false
    /// marks the chips left on the table as needing to be charged again.
    /// </summary>
    public override void StartWheelRotation()
    {
        HideAlertBox();
        RotateWheel();
        prevBetTotal = totalBet;
        bIsnewBet = false;
    }

    /// <summary>
    /// The bonus text starts cycling together with the wheel; StopUpdatingBonus ends the cycling.
    /// </summary>
    void RotateWheel()
    {
        bIsWheelRotating = true;
        StartCoroutine(StartBonusUpdating());
        baseWheel.StartRotating();
    }

    private bool updateBonus;

    private int m_indexBonusResult;

    /// <summary>
    /// Steps through bonusStrings every 0.2 s, wrapping with the modulo. With four entries it shows
    /// 0, 1, 2, 3, 0 and so on. When stopped it settles on the result's bonus and shows its image
    /// only for an index above 0.
    /// </summary>
    IEnumerator StartBonusUpdating()
    {
        updateBonus = true;
        var delay = new WaitForSeconds(0.2f);
        txtBonus.gameObject.SetActive(true);
        var indexBonus = 0;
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
    /// Chip numbers start at 1, matching the order of betChips, and 0 means no chip selected yet.
    /// The selected chip's button is made non-interactable and the previous one is enabled again.
    /// </summary>
    void AddChip(int _amt, int _chip)
    {
        betAmt = _amt;
        if (lastBetChip != 0)
            betChips[lastBetChip - 1].interactable = true;
        lastBetChip = _chip;
        betChips[lastBetChip - 1].interactable = false;
    }

    /// <summary>
    /// Each wrapper pairs a chipsAmount value with its 1-based button number.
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
    /// Removes every bet and placed chip. The stake is refunded only when it was charged in this
    /// round; prevBetTotal keeps the cleared total. Auto-spin is reset to a single spin.
    /// </summary>
    protected override void ClearAllBetOnTable()
    {
        SFSObject sfsobj;
        int i = allBets.Size();
        i--;
        // Removes elements from the end, working out the last index again after each removal,
        // until the array is empty.
        while (allBets.Size() != 0)
        {
            allBets.RemoveElementAt(i);
            i = allBets.Size();
            i--;
        }

        foreach (var destroyBet in allBetsInfo)
        {
            Destroy(destroyBet.chipsPlaced.gameObject); // Destroying All Instantiated placed_Chips/Objects
        }

        allBetsInfo.Clear();


        // When bIsnewBet is false the stake belongs to a finished hand the server already settled,
        // so nothing is refunded.
        if (bIsnewBet == true)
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
        txtAutoSpinAmount.text = 1 + "";
        EnableAutoSpinButton(true);
        bIsnewBet = true;
    }

    public string m_sWon { get; set; }

    public int m_totalBonusAmount { get; set; }

    /// <summary>
    /// Shows the finished hand's win, records it in history, plays the win or try sound, starts the
    /// result animation and then applies the server balance.
    /// </summary>
    public void SetWinAmount()
    {
        lastWin.text = m_winAmt;
        m_sWon = m_winAmt;

        // A hand id of "0" marks no accepted hand, so no history row is written.
        if (!handId.Equals("0"))
        {
            HandIdLabel.text = handId;
            HistoryContent();
        }
        else
        {
            HandIdLabel.text = "-----";
        }

        var winAmount = double.Parse(m_winAmt);
        if (winAmount > 0)
        {
    	    GetComponent<AudioSource>().clip = winSound;
            GetComponent<AudioSource>().Play();
        }
        else
        {
    	   GetComponent<AudioSource>().clip = trySound;
            GetComponent<AudioSource>().Play();
        }

        //ShowWin
        
        ShowTweenLabel(winAmount);

        // A refresh that arrived during the spin replaces the "MR" balance and is consumed here.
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

        // handId goes back to "0" and rebet mode starts, so the chips left on the table must be
        // charged again before the next spin.
        if (IsReady)
        {
            handId = "0";
            bIsRebetNSpinOn = true;
        }
    }

    /// <summary>
    /// Runs from ResetWinScreen after each result and reads the spin count left from the label. For
    /// a run of 3, the label goes 3 to 2 to 1 across two automatic spins, and the third result
    /// brings up rebet.
    /// </summary>
    private void ActivateMainWindow() //Decide whether to Re-bet or to Start AutoSping after Showing Result
    {
        int count = int.Parse(txtAutoSpinAmount.text);
        if (count > 1)
        {
            bIsRebetNSpinOn = false;
            highlightBG.gameObject.SetActive(false);

            txtBonus.gameObject.SetActive(false);
            imageBonus.gameObject.SetActive(false);

            stopResultAnimation = true;

            stopAutoSpinButton.gameObject.SetActive(true);

            // This only tests the whole-number balance; the balance shown is replaced by the
            // server value when the next result arrives.
            if ((dBalance - totalBet) >= 0)
            {
                count -= 1;
                StartCoroutine(StartAutoSpin(count));
            }
            else
            {
                ShowAlert("Not Enough Balance!");
                ClearAllBet();
                stopAutoSpinButton.gameObject.SetActive(false);
                txtAutoSpinAmount.text = 1 + "";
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
    /// Hides double and shows rebet, which must be clicked to charge the leftover chips before the
    /// next spin. The "Please click on Rebet" message is shown with temp set to false, so it clears
    /// itself after two seconds.
    /// </summary>
    void ActivateRebet()
    {
        rebetButton.gameObject.SetActive(true);
        doubleButton.gameObject.SetActive(false);

        indexAutoSpin = 0;
        bIsRebetNSpinOn = true;
        ShowAlert("Please click on Rebet", false);
    }

    /// <summary>
    /// Runs when the wheel stops. The win is shown here unless bFreeSpins or bBonus is set; the
    /// history bar is updated and clear and double stay hidden until a rebet or new bet.
    /// </summary>
    public override void CheckIfWheelHasStop()
    {
        GetComponent<AudioSource>().loop = false;

        bIsWheelRotating = false;

        if (!handId.Equals("0"))
        {
            HandIdLabel.text = handId;
        }

        if (bFreeSpins == false && bBonus == false)
        {
            SetWinAmount();
        }

        UpdateHistoryBar();
        EnableWoRWheel(false);
    }

    /// <summary>
    /// Waits one second after the result. If the player stopped the run meanwhile, the stop button
    /// is hidden, so the table falls back to rebet instead of spinning.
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
        // The stop button is hidden as the last spin of the run goes out, so that spin's result
        // leads to rebet.
        if (autoSpinCount == 1)
        {
            stopAutoSpinButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// True from sending a spin until its "MR" reply; clear is ignored and refreshes are dropped
    /// during this time.
    /// </summary>
    bool isWaitingForResponse = false;

    void EnableClearButton(bool bEnabled)
    {
        clearButton.gameObject.SetActive(bEnabled);
    }

    void EnableDoubleButton(bool bEnabled)
    {
        doubleButton.gameObject.SetActive(bEnabled);
    }

    /// <summary>
    /// When enabled, the minus stepper works only above the first option and the plus stepper only
    /// below the last.
    /// </summary>
    void EnableAutoSpinButton(bool enable)
    {
        if (enable == true)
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
    /// Acts only on a visible button: it changes the button's interactable state and tints its
    /// first child Image grey when disabled.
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

    /// <summary>
    /// Shows or hides the clear and double buttons together.
    /// </summary>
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
    /// Returns true if the balance still covers the previous hand's stake; otherwise clears the
    /// table and returns false.
    /// </summary>
    bool checkNclearRebet()
    {
        bool flag = false;
        if ((dBalance - prevBetTotal) < 0)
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
    /// Set while an alert or the win screen is up. Default ShowAlert calls are dropped until it is
    /// cleared.
    /// </summary>
    private bool bMsgDirty = false;

    /// <summary>
    /// With temp true (the default), the message appears only if nothing holds bMsgDirty, and it
    /// stays until HideAlertBox runs. With temp false, it replaces any shown message and closes
    /// itself after two seconds through HideAlert.
    /// </summary>
    public override void ShowAlert(string msg, bool temp = true)
    {
        if (!bMsgDirty || !temp)
        {
            bMsgDirty = true;
            alertBox.gameObject.SetActive(true);
            alertBox.GetComponentInChildren<UnityEngine.UI.Text>().text = msg;
            if (!temp)
                StartCoroutine("HideAlert");
        }
    }

    IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(2);
        HideAlertBox();
    }

    /// <summary>
    /// Clears bMsgDirty only if the box is actually showing.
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
    /// Starts the light animation for every result. A win closes any alert and takes bMsgDirty for
    /// the win screen, choosing the bonus screen when a bonus index above 0 came with the result.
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

            // The bonus screen gets the bonus plus combo amounts. Both are zeroed here so the next
            // result cannot show them again.
            if (m_indexBonusResult > 0)
            {
                m_currentWinScreen = bonuWinScreen.GetComponent<JQKWinScreen>();
                m_totalBonusAmount = bonusAmt + comboBonus;

                bonusAmt = 0;
                comboBonus = 0;
            }
            else
            {
                m_currentWinScreen = winScreen.GetComponent<JQKWinScreen>();
            }

            m_currentWinScreen.SetWinAmount(m_winAmt, bonusStrings[m_indexBonusResult], m_totalBonusAmount);
            m_currentWinScreen.GetComponent<Animator>().SetBool("Play", true);
        }

        // The bonus total is passed to the screen first and cleared after, so it never carries
        // into the next result.
        m_totalBonusAmount = 0;
        StartCoroutine(ResetWinScreen());
    }

    /// <summary>
    /// Stops the win animation after two seconds, then hands over to ActivateMainWindow for the
    /// next step and releases bMsgDirty.
    /// </summary>
    IEnumerator ResetWinScreen()
    {
        yield return new WaitForSeconds(2);
        if (bMsgDirty && m_currentWinScreen)
            m_currentWinScreen.GetComponent<Animator>().SetBool("Play", false);
        yield return new WaitForSeconds(0.2f);

        if (IsReady)
            ActivateMainWindow();
        bMsgDirty = false;
    }


    private bool stopResultAnimation = false;

    /// <summary>
    /// Cycles the lights through green, red and yellow every 0.4 s until stopResultAnimation is set
    /// by Rebet or by the next auto-spin.
    /// </summary>
    private IEnumerator PlayResultAnimation()
    {
        Color[] animationColors = {Color.green, Color.red, Color.yellow};
        stopResultAnimation = false;
        LightAnimation.gameObject.SetActive(true);
        if (m_indexBonusResult > 0)
            BonusLightAnimation.gameObject.SetActive(true);

        int index = 0;
        var delay = new WaitForSeconds(0.4f);

        while (!stopResultAnimation)
        {
            var color = animationColors[index++ % animationColors.Length];

            foreach (Transform lightTransfrom in LightAnimation)
            {
                lightTransfrom.GetComponent<Image>().color = color;
            }

            yield return delay;
        }

        LightAnimation.gameObject.SetActive(false);
        BonusLightAnimation.gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes the first bet matching the type and position, destroys its chip and takes it out of
    /// both lists at the same index. When the table becomes empty, spin, clear and double are
    /// hidden.
    /// </summary>
    public override void RemoveBet(int _betType, string _betPos)
    {
        SFSObject sfsobj = new SFSObject();
        int betIndex = 0;
        bool flag = false;

        for (int i = 0; i < allBets.Size(); i++)
        {
            sfsobj = (SFSObject) allBets.GetSFSObject(i);
            if (sfsobj.GetInt(betType) == _betType && sfsobj.GetUtfString(betPosition) == _betPos)
            {
                // Outside rebet mode the bet was already paid this round, so its amount goes back
                // to the balance.
                if (!bIsRebetNSpinOn)
                {
                    double amount = (double) sfsobj.GetDouble(betAmount);
                    totalBet = totalBet - amount;
                    totalBetLabel.text = totalBet + "";
                    dBalance += amount;
                }
                else
                {
                    double amount = (double) sfsobj.GetDouble(betAmount);
                    // In rebet mode the remaining chips are charged as a new round. For example,
                    // with a hand total of 30 (10 + 20) and a balance of 100, removing the 10
                    // leaves a total of 20 and a balance of 80. If the balance cannot cover the
                    // remainder, the table is cleared instead.
                    if (!bIsnewBet && dBalance < totalBet - amount)
                    {
                        ClearAllBetOnTable();
                        return;
                    }
                    totalBet = totalBet - amount;

                    // If bIsnewBet is already true, only the totals change and no balance moves.
                    if (!bIsnewBet)
                    {
                        prevBetTotal = 0;
                        dBalance -= totalBet;
                        bIsnewBet = true;
                        bIsRebetNSpinOn = false;
                    }

                    totalBetLabel.text = totalBet + "";
                    prevBetTotal = totalBet;
                }

                balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);

                Destroy(allBetsInfo[i].chipsPlaced.gameObject); // Destroying Instantiated placed_Chips/Objects
                betIndex = i;
                flag = true;
                break;
            }
        }

        if (flag == true)
        {
            allBets.RemoveElementAt(betIndex);
            allBetsInfo.RemoveAt(betIndex);
            if (bIsTableMaxBetLimit == true)
            {
                bIsTableMaxBetLimit = false;
            }
        }

        //window with no bets
        try
        {
            // Any exception raised here is ignored.
            if (allBets.Size() <= 0 || allBets == null)
            {
                spinButton.gameObject.SetActive(false);
                EnableClearButton(false);
                EnableDoubleButton(false);
            }
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Does nothing while a spin request awaits its reply. Otherwise it clears the bets, refunding
    /// them if they were charged this round, and stops the result highlight and blinking.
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

        if (bIsWheelRotating && isWaitingForResponse)
        {
        }
        else
        {
            results.ClearBet();
            ClearAllBetOnTable();
            resetPrevResultHighlight(false);
            stopBlinkResult();
            highlightBG.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Yields once before clearing the table.
    /// </summary>
    IEnumerator WaitAndClear()
    {
        yield return new WaitForSeconds(0f);
        ClearAllBetOnTable();
    }

    /// <summary>
    /// Charges the leftover chips of the last hand again and re-enables spin, clear and double. If
    /// the balance cannot cover them, the table is cleared instead.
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

        resetPrevResultHighlight(false);

        EnableAutoSpinButton(true);
        if (!bIsWheelRotating)
        {
            if ((dBalance - totalBet) >= 0)
            {
                dBalance -= totalBet;
                // This format pads the whole part to two digits, so 5.5 shows as "05.50".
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
                ShowAlert("Insufficient Balance");
                spinButton.gameObject.SetActive(false);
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
    /// Returns true if doubling any bet would exceed its own limit. For example, a bet of 30 with a
    /// limit of 50 gives 60 &gt; 50.
    /// </summary>
    public bool isAnyBetReachedMaxBet()
    {
        var flag = false;
        SFSObject sfsobj = new SFSObject();
        for (int i = 0; i < allBets.Size() && flag == false; i++)
        {
            sfsobj = (SFSObject) allBets.GetSFSObject(i);
            double _betAmt = sfsobj.GetDouble(betAmount);
            double maxim = 0 + sfsobj.GetInt(maxbetlimit);

            if ((_betAmt * 2) > maxim)
            {
                flag = true;
            }
        }

        return flag;
    }

    /// <summary>
    /// Odd picks regions 1, 3, 5 and so on, and even picks 0, 2, 4 and so on. Each chosen region is
    /// run through checkValidness with the current chip value, which can also show an alert.
    /// </summary>
    private bool isAnyOddEvenBetReachedMaxBet(bool odd)
    {
        var flag = false;
        SFSObject sfsobj = new SFSObject();
        for (int i = 0; i < betRegions.Length; i++)
        {
            bool check = false;
            if (odd)
            {
                check = (i + 1) % 2 == 0;
            }
            else
            {
                check = (i) % 2 == 0;
            }

            if (check)
            {
                var region = betRegions[i];
                if (!checkValidness(region.BetTypeNumber, region.BetPos, region.minBetLimit, region.maxBetLimit,
                    betAmt))
                {
                    flag = true;
                    break;
                }
            }
        }

        return flag;
    }

    /// <summary>
    /// Doubles every bet on the table. For example, bets of 10 and 20 with a balance of 100 become
    /// 20 and 40, with a total of 60 and a balance of 70. If the bets belong to a finished hand,
    /// the old total is charged first, so the balance must cover twice the total.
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

        if ((dBalance - totalBet) >= 0)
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

            if ((dBalance - totalBet) >= 0)
            {
                // This charges the leftover chips again before doubling, so 100 with a total of 30
                // drops to 70 and then to 40.
                if (!bIsnewBet)
                {
                    if ((dBalance - totalBet - totalBet) < 0)
                    {
                        ShowAlert("Insufficient balance to Double");
                        return;
                    }

                    dBalance -= totalBet;
                }
            }

            bIsnewBet = true;

            results.ClearBet();
            lastWin.text = "";

            bIsRebetNSpinOn = false;

            SFSObject sfsobj = new SFSObject();
            for (int i = 0; i < allBets.Size(); i++)
            {
                sfsobj = (SFSObject) allBets.GetSFSObject(i);
                double _betAmt = sfsobj.GetDouble(betAmount);
                // Checked before each bet, so a full table stops the doubling partway and leaves
                // the earlier bets doubled.
                if (totalBet >= maxTotalBetLimit)
                {
                    ShowAlert("Total Max Bet Limit Reached!");
                    return;
                }

                // A bet already at its maximum is skipped; the alert shows, but the other bets are
                // still doubled.
                if (_betAmt == allBetsInfo[i].maxBet)
                {
                    ShowAlert("Max Bet Limit Reached!");
                    continue;
                }

                double amt = _betAmt;

                // A doubled bet that reaches its maximum is set to the maximum, and only the added
                // part is charged.
                if ((_betAmt + _betAmt) >= allBetsInfo[i].maxBet)
                {
                    amt = allBetsInfo[i].maxBet - _betAmt;
                    totalBet += amt;
                    _betAmt = allBetsInfo[i].maxBet;
                    dBalance -= amt;
                    if (dBalance < 0)
                        return;
                    balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
                }
                else
                {
                    totalBet += _betAmt;
                    dBalance -= _betAmt;
                    if (dBalance < 0)
                        return;
                    balanceLabel.text = string.Format("{0:0.00}", dBalance + fractdBalance);
                    _betAmt = _betAmt + _betAmt;
                }

                // If the table total would pass its limit, this bet is cut back so the total lands
                // exactly on the limit, and the table is marked full.
                if (totalBet > maxTotalBetLimit)
                {
                    _betAmt = maxTotalBetLimit - (totalBet - _betAmt);
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                }

                totalBetLabel.text = totalBet.ToString();

                UpdatePlacedChip(allBetsInfo[i].chipsPlaced, _betAmt);
                sfsobj.PutDouble(betAmount, _betAmt);
            }
        }
        else
        {
            if ((dBalance - totalBet) <= 0)
                ShowAlert("Insufficient balance to Double");
        }
    }

    /// <summary>
    /// Places the selected chip on every other region through AddSFSBetObject, so each placement
    /// goes through the usual validation. First it checks that the balance covers five chips and
    /// the table limit allows them.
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

        // Five chips are assumed per side for the balance and table-limit checks.
        var totalBetAmount = BetAmt * 5;
        if ((dBalance - totalBetAmount) >= 0)
        {
            if (totalBet + totalBetAmount > maxTotalBetLimit)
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
                bool check = false;
                if (odd)
                {
                    check = (i + 1) % 2 == 0;
                }
                else
                {
                    check = (i) % 2 == 0;
                }

                if (check)
                {
                    AddSFSBetObject(betRegions[i]);
                }
            }
        }
        else
        {
            ShowAlert("Insufficient balance to Double");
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

    /// <summary>
    /// Accepting the refresh stops the blinking, credits the summed refresh amount and unblocks
    /// betting.
    /// </summary>
    public void RefreshChips()
    {
        stopBlinkRefresh();
    }

    /// <summary>
    /// The label shows the selected count, which ActivateMainWindow later reads as the spins left.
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
    /// Resets the count to a single spin and hides the stop button, which StartAutoSpin reads as
    /// the run being stopped.
    /// </summary>
    public void StopAutoSpin()
    {
        indexAutoSpin = 0;
        txtAutoSpinAmount.text = autoSpinOption[indexAutoSpin] + "";
        stopAutoSpinButton.gameObject.SetActive(false);
        Debug.Log("autospin vules is :" + int.Parse(txtAutoSpinAmount.text));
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
    /// Adds the summed refresh to the whole-number balance, then recombines it with the fraction
    /// and splits it again. For example, 90 + 10 with 0.5 gives a label of "100.50".
    /// </summary>
    private void stopBlinkRefresh()
    {
        StopCoroutine("blinkButton");
        isRefreshChips = false;
        RefreshButton.GetComponent<Image>().color = Color.green;
        RefreshButton.gameObject.SetActive(false);
        dBalance += refreshAmt;
        refreshAmt = 0.0;
        SetBalanceAmout(dBalance + fractdBalance);
        isRefreshTaken = false;
    }

    /// <summary>
    /// timer never changes inside the loop, so the button flashes green and red every 0.4 s until
    /// stopBlinkRefresh.
    /// </summary>
    IEnumerator blinkButton()
    {
        float timer = 0.0f;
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
    /// Leaves the room and asks the server for the chip balance with "getchips", then marks the
    /// table as left.
    /// </summary>
    public void LevelSelect()
    {
        sfxServer.Send(new Sfs2X.Requests.LeaveRoomRequest());
        sfxServer.Send(new Sfs2X.Requests.ExtensionRequest("getchips", new Sfs2X.Entities.Data.SFSObject()));
        leftTable = true;
    }
}
