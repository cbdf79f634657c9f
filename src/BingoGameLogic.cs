/*
 * Runs the client side of a six-table bingo betting game in Unity and talks to a SmartFoxServer
 * extension. Players place stakes on six tables by clicking, by typing amounts or by pressing
 * number keys. The BetOnTable methods keep the per-table stakes, totalBet and a locally adjusted
 * dBalance in step, and SendSpinDetails packs the stakes into allBets and sends them as an MD
 * request. OnGameMoveResponse handles the MR reply and, using the state the request was sent in,
 * hands off to coroutines that reveal the drawn numbers, blink winning cells or flip the double-up
 * card. Those handlers copy the server balance into dBalance, switch between the table buttons and
 * the take, big, small or jackpot buttons, and add a history row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using UnityEngine.UI;
using System.Text.RegularExpressions;

/// <summary>
/// Relies on members it inherits, such as sfxServer, networkManager, allBets, totalBet,
/// maxTotalBetLimit and the bettype and betAmount keys, and overrides the base hooks for building,
/// sending and receiving bets.
/// </summary>
public class BingoGameLogic : BingoGameManager
{
    /// <summary>
    /// Filled in Start from objects tagged Ticket. Each ticket must have children named by number,
    /// which the reveal and hide coroutines turn on and off.
    /// </summary>
    public GameObject[] m_gTicket;
    /// <summary>
    /// Scratch reference that the ticket coroutines reuse for the cell they are changing. It
    /// carries nothing from one call to the next.
    /// </summary>
    public Transform TicketRes;
    AnimateTexture m_oAnimateTexture;
    Jackpot m_oJackpot;

    public Transform m_tCard;

    public Text balanceLabel;
    public Text paidAmt;
    public Text winLabel;
    public Text WinAmtLable1;
    public Text WinAmtLable2;
    public Text WinAmtLable3;
    public Text WinAmtLable4;
    public Text WinAmtLable5;
    public Text WinAmtLable6;
    public Text betLableOne;
    public Text betLableTwo;
    public Text betLableThree;
    public Text betLableFour;
    public Text betLableFive;
    public Text betLableSix;
    public Text DoubleLable;
    public Text playerName;

    /// <summary>
    /// Update reads the active state of these objects, so a shortcut key only works while its
    /// button is shown.
    /// </summary>
    public GameObject startButton;
    public GameObject clearButton;
    public GameObject bigButton;
    public GameObject smallButton;
    public GameObject takeButton;
    public GameObject jackpotButton;

    /// <summary>
    /// The six table buttons. setTableButtons always changes all six together.
    /// </summary>
    public Button table1;
    public Button table2;
    public Button table3;
    public Button table4;
    public Button table5;
    public Button table6;

    /// <summary>
    /// The double-up card image. Its sprite name equals emptycard while the card is face down.
    /// </summary>
    public Transform Card;

    /// <summary>
    /// The balance shown to the player. Stakes are subtracted from it at once on the client, and
    /// each server result replaces it with realchips, so between results it is only a local figure.
    /// </summary>
    private double dBalance;
    private int jacktemp;
    public bool m_bCardMove;
    private string loadlevelName = "Bingo";

    /// <summary>
    /// Stake steps. A table below initialBet gets initialBet on a click, and any later click adds
    /// minbet, so successive clicks take a table from 0 to 2, 3, 4.
    /// </summary>
    private int minbet = 1;
    private int initialBet = 2;

    /// <summary>
    /// When true, the next AddSFSBetObject call first puts a header holding the current state into
    /// allBets. It is cleared after that and set again by each MR response.
    /// </summary>
    private bool isValid = true;

    /// <summary>
    /// Stakes on tables one to six. Their sum is kept in totalBet, and SendSpinDetails sends each
    /// positive one with table index 0 to 5.
    /// </summary>
    private double tbet1;
    private double tbet2;
    private double tbet3;
    private double tbet4;
    private double tbet5;
    private double tbet6;

    /// <summary>
    /// Sprite name of the face-down double-up card. ShowCardAnim only turns the card while this
    /// sprite is showing.
    /// </summary>
    private string emptycard = "--";
    private bool isRemoved;
    /// <summary>
    /// Set after each send. It means the stakes on screen are carried over from the last round and
    /// have not yet been charged to dBalance; the next bet or spin subtracts totalBet once.
    /// </summary>
    private bool bisnewBet;
    /// <summary>
    /// The server's bonusimage flag stored as the text true or false.
    /// </summary>
    public string m_sBonus = "";
    /// <summary>
    /// Description of winning cells that WinOnTicket parses. Each spin and each clear empties it.
    /// </summary>
    public string m_sWinOn = "";

    /// <summary>
    /// Request mode read by SendSpinDetails, AddSFSBetObject and OnGameMoveResponse. It is 0 for a
    /// new round, set to 1 by TakeMoney, 2 by BigMoney and SmallMoney, 3 by TakeJackpot and
    /// JockpotMoney, and 10 by ShowWinonTickets while a win waits for a choice.
    /// </summary>
    private int state = 0;
    /// <summary>
    /// Bet type sent with a double-up request. BigMoney sets it to 11 and SmallMoney to 10.
    /// </summary>
    private int btype;
    /// <summary>
    /// Star count from the last MR response. ShowSuite colours that many of the ten stars.
    /// </summary>
    private int jackpot;
    /// <summary>
    /// Copy of the five drawn numbers that StopResultTicket works from, filled when a hide starts.
    /// </summary>
    private int[] m_iresult = new int[5];
    /// <summary>
    /// The winAmount at the moment of a take, shown as the win in that take's history row.
    /// </summary>
    private double takeTemp;
    /// <summary>
    /// The winAmount staked on a big or small choice, shown as the stake in that history row.
    /// </summary>
    private double doubleUpBet;
    private string remBetValue = "";

    /// <summary>
    /// The five numbers drawn in the last new round. Each one names a child cell on every ticket.
    /// </summary>
    public int m_iResult1;
    public int m_iResult2;
    public int m_iResult3;
    public int m_iResult4;
    public int m_iResult5;
    public double winAmount;

    public AudioClip bingBell;
    public AudioClip clipSound;
    public AudioClip trySound;
    public AudioClip winSound;
    public AudioClip takeSound;
    /// <summary>
    /// Button transforms whose sprites the blink coroutines swap.
    /// </summary>
    public Transform m_tStartButton;
    public Transform m_tClearButton;
    public Transform m_tTakeButton;
    public Transform m_tBigButton;
    public Transform m_tSmallButton;

    /// <summary>
    /// False while drawn numbers are marked on the tickets. SendSpinDetails and ClearAllBets check
    /// it so the marks are removed once, and then set it to true.
    /// </summary>
    public bool m_bStopShowResult = false;

    public GameObject suiteobject;


    /// <summary>
    /// Set by ClearOneBet. The next BetOnTable call for any table sees it, clears it and returns
    /// without adding a stake.
    /// </summary>
    private bool test;
    private GameObject m_gHistory;
    private string action = "";
    private string handid = "";
    public Text hist_ResultLabel;
    public Text hist_PlayPositionLabel;
    public Text hist_WonLabel;
    public Text hist_NoLabel;
    public Text hist_HandIDLabel;
    public Text hist_TotalBetLabel;
    public Text handidtext;
    /// <summary>
    /// The state the server says the request was made in. HistoryContent picks its row layout from
    /// it, and a game that is not over restores it as the client state.
    /// </summary>
    private int prevstate;
    /// <summary>
    /// Server flag. While it is true, LevelSelect may leave the room and history rows show the hand
    /// id; while it is false, makeInputBetOne does nothing.
    /// </summary>
    private bool isgameover = true;
    private string histResult = "";
    /// <summary>
    /// Stays 0 until the first history row is written. After that, each row starts with an extra
    /// newline.
    /// </summary>
    private int flag;
    /// <summary>
    /// Running number given to each new-round history row.
    /// </summary>
    private int countNo;

    private double tempDBalance;

    /// <summary>
    /// Set by a refreshChips message in state 0. While it is true, nearly every action only shows
    /// Accept Refresh Amount, until RefreshChips accepts the refresh.
    /// </summary>
    private bool isRefreshChips;
    public GameObject RefreshButton;
    /// <summary>
    /// Refresh total waiting to be accepted. Later refreshChips messages add to it, and
    /// stopBlinkRefresh adds it to dBalance and sets it back to zero.
    /// </summary>
    private double refreshAmt;
    /// <summary>
    /// True once the first pending refresh has started the blinking button, so further messages
    /// only add their amount.
    /// </summary>
    private bool isRefreshTaken;
    private GameObject AlertBox;
    private GameObject AlertLabel;
    /// <summary>
    /// Server balance from the last MR response. The result handlers copy it into dBalance.
    /// </summary>
    private double realchips;
    /// <summary>
    /// True while the rules or history window is open. Update ignores every keyboard shortcut while
    /// it is set.
    /// </summary>
    private bool isWindowopend;
    private GameObject m_gRulesWindow;
    /// <summary>
    /// Seconds between repeated bets while a number key is held. The default of 0.05 gives about
    /// twenty bets a second.
    /// </summary>
    public float timeFreq = 0.05f;
    private GameObject[] m_gDisableClick;
    private GameObject[] m_gBetRegion;
    /// <summary>
    /// Static, so it holds the hash of the instance whose Start ran last. OnGameMoveResponse
    /// ignores MR messages on any other instance that is still listening.
    /// </summary>
    private static int HashId = -1;

    public Button ButtonHistory;
    public Button ButtonRules;

    public GameObject otherScript;
    /// <summary>
    /// Components taken from otherScript in Start: the slot animation and the two sprite atlases
    /// that every sprite lookup goes through.
    /// </summary>
    ResultPlaneAnimation slotAnimScript;
    CardsAtlas cardAtlas;
    BingoAtlas bingoAtlas;

    public GameObject androidIcon;
    public Text appMessage;
    /// <summary>
    /// When m_bRemoveBet is set, the BetOnTable methods clear that table's whole stake through
    /// ClearBetField instead of adding to it.
    /// </summary>
    private bool m_bPressed;
    private bool m_bRemoveBet;

    /// <summary>
    /// Key-repeat timer. myTime grows by the frame time, and a held key bets again once it passes
    /// nextHit.
    /// </summary>
    private float myTime = 0f;
    private float nextHit = 0.05f;
    
    /// <summary>
    /// Set 0.2 seconds after a number key starts being held. It and waitCalled clear only when no
    /// key at all is held.
    /// </summary>
    private bool anyKeyPressed;
    private bool waitCalled = false;
    /// <summary>
    /// True while a bet InputField is being edited, so typed digits do not also place number-key
    /// bets.
    /// </summary>
    bool isInputStarted;

    /// <summary>
    /// Resets the repeat timer. The two steps reduce to nextHit = timeFreq and myTime = 0, so the
    /// next repeat fires timeFreq seconds later whatever myTime was.
    /// </summary>
    void onPressAction()
    {
        nextHit = myTime + timeFreq;
        nextHit = nextHit - myTime;
        myTime = 0f;
    }

    /// <summary>
    /// Hold delay. waitCalled keeps further copies from starting while the key stays down, and
    /// after 0.2 seconds anyKeyPressed lets the GetKey blocks in Update start repeating.
    /// </summary>
    IEnumerator waitSomeTime()
    {
        waitCalled = true;
        yield return new WaitForSeconds(0.2f);
        anyKeyPressed = true;
    }


    /// <summary>
    /// Bet entry fields for the six tables, read by makeInputBetOne and emptied by clearInputValue.
    /// </summary>
    public InputField input1;
    public InputField input2;
    public InputField input3;
    public InputField input4;
    public InputField input5;
    public InputField input6;
    private String lastTicketName = null;

    /// <summary>
    /// Hooked to the bet input fields. SendSpinDetails also calls inputEntryEnd so that number keys
    /// work again after a spin.
    /// </summary>
    public void inputEntryStart()
    {
        isInputStarted = true;
    }

    public void inputEntryEnd()
    {
        isInputStarted = false;
    }
    /// <summary>
    /// Maps keys to the same handlers as the buttons. Keys 1 to 6 on the top row or keypad bet on a
    /// table, B is big, S is small, Delete or keypad 0 is take, C is clear, and Enter or Return is
    /// start.
    /// </summary>
    void Update()
    {
        // myTime keeps advancing even while a window is open.
        myTime = myTime + Time.deltaTime;
        if (!isWindowopend)
        {
            // Releasing every key rearms the hold delay, so the next hold again waits 0.2 seconds
            // before repeating.
            if (!Input.anyKey)
            {
                anyKeyPressed = false;
                waitCalled = false;
            }
            if (!isInputStarted) // when entering text eliminate update methods
            {
                // A fresh press bets once straight away. Holding the key is handled by the GetKey
                // blocks below.
                if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
                {
                    if (table1.interactable)
                    {
                        BetOnTableOne();
                    }
                }
                if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
                {
                    if (table2.interactable)
                    {
                        BetOnTableTwo();
                    }
                }
                if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
                {
                    if (table3.interactable)
                    {
                        BetOnTableThree();
                    }
                }
                if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4))
                {
                    if (table4.interactable)
                    {
                        BetOnTableFour();
                    }
                }
                if (Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5))
                {
                    if (table5.interactable)
                    {
                        BetOnTableFive();
                    }
                }
                if (Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Keypad6))
                {
                    if (table6.interactable)
                    {
                        BetOnTableSix();
                    }
                }
                // Hold repeat. On the press frame only waitSomeTime starts; once it sets
                // anyKeyPressed, a bet is placed each time myTime passes nextHit. With timeFreq
                // 0.05 the first repeat fires after the 0.2 s delay, then myTime resets to 0 and
                // nextHit becomes 0.05, so bets follow every 0.05 s until the key is released.
                if (Input.GetKey(KeyCode.Alpha1) || Input.GetKey(KeyCode.Keypad1))
                {
                    if (table1.interactable)
                    {
                        if (myTime > nextHit)
                        {
                            if (!waitCalled)
                                StartCoroutine(waitSomeTime());
                            if (anyKeyPressed)
                            {
                                onPressAction();
                                BetOnTableOne();
                            }
                        }
                    }
                }

                if (Input.GetKey(KeyCode.Alpha2) || Input.GetKey(KeyCode.Keypad2))
                {
                    if (table2.interactable)
                    {
                        if (myTime > nextHit)
                        {
                            if (!waitCalled)
                                StartCoroutine(waitSomeTime());
                            if (anyKeyPressed)
                            {
                                onPressAction();
                                BetOnTableTwo();
                            }
                        }
                    }
                }
                if (Input.GetKey(KeyCode.Alpha3) || Input.GetKey(KeyCode.Keypad3))
                {
                    if (table3.interactable)
                    {
                        if (myTime > nextHit)
                        {
                            if (!waitCalled)
                                StartCoroutine(waitSomeTime());
                            if (anyKeyPressed)
                            {
                                onPressAction();
                                BetOnTableThree();
                            }
                        }
                    }
                }
                if (Input.GetKey(KeyCode.Alpha4) || Input.GetKey(KeyCode.Keypad4))
                {
                    if (table4.interactable)
                    {
                        if (myTime > nextHit)
                        {
                            if (!waitCalled)
                                StartCoroutine(waitSomeTime());
                            if (anyKeyPressed)
                            {
                                onPressAction();
                                BetOnTableFour();
                            }
                        }
                    }
                }
                if (Input.GetKey(KeyCode.Alpha5) || Input.GetKey(KeyCode.Keypad5))
                {
                    if (table5.interactable)
                    {
                        if (myTime > nextHit)
                        {
                            if (!waitCalled)
                                StartCoroutine(waitSomeTime());
                            if (anyKeyPressed)
                            {
                                onPressAction();
                                BetOnTableFive();
                            }
                        }
                    }
                }
                if (Input.GetKey(KeyCode.Alpha6) || Input.GetKey(KeyCode.Keypad6))
                {
                    if (table6.interactable)
                    {
                        if (myTime > nextHit)
                        {
                            if (!waitCalled)
                                StartCoroutine(waitSomeTime());
                            if (anyKeyPressed)
                            {
                                onPressAction();
                                BetOnTableSix();
                            }
                        }
                    }
                }
            }
            // These keys are not blocked by isInputStarted, only by an open window.
            if (Input.GetKeyDown(KeyCode.B))
            {
                if (bigButton.active)
                {
                    BigMoney();
                }
            }
            if (Input.GetKeyDown(KeyCode.S))
            {
                if (smallButton.active)
                {
                    SmallMoney();
                }
            }
            // Take also answers to keypad 0, which the table keys do not use.
            if (Input.GetKeyDown(KeyCode.Delete) || Input.GetKeyDown(KeyCode.Keypad0))
            {
                if (takeButton.active)
                {
                    TakeMoney();
                }
            }
            if (Input.GetKeyDown(KeyCode.C))
            {
                if (clearButton.active)
                {
                    ClearAllBets();
                }
            }
            if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
            {
                if (startButton.active)
                {
                    SendSpinDetails();
                }
            }
        }
    }

    /// <summary>
    /// The order matters here. The listener is added before any request can be sent, HashId is
    /// recorded for the MR filter, and the windows and alert box are looked up by name before being
    /// hidden, because GameObject.Find does not return inactive objects.
    /// </summary>
    protected override void Start()
    {
        // Switches to full screen at the current display resolution.
        Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        sfxServer = networkManager.SfxServer;
        // Every extension response reaches OnGameMoveResponse, which filters by command and scene.
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        allBets = new SFSArray();
        cloneArray = new SFSArray();
        // Limit on totalBet used by validateBets and the BetOnTable checks.
        maxTotalBetLimit = 2000;
        betAmt = 0.0;
        totalBet = 0.0;
        // The balance is read after a short delay by the GetBalance coroutine.
        StartCoroutine(GetBalance());
        playerName.text = networkManager.userID;
        slotAnimScript = otherScript.GetComponent<ResultPlaneAnimation>();
        cardAtlas = otherScript.GetComponent<CardsAtlas>();
        bingoAtlas = otherScript.GetComponent<BingoAtlas>();
        // Starting layout: tables usable, and no win, jackpot, start or clear buttons.
        setWinButtons(false);
        setTableButtons(true);
        setJackpotButton(false);
        startButton.SetActive(false);
        clearButton.SetActive(false);
        HashId = this.GetHashCode();
        m_gRulesWindow = GameObject.Find("BingoRules");
        m_gRulesWindow.SetActive(false);
        GetComponent<AudioSource>().clip = clipSound;
        m_gHistory = GameObject.Find("HistoryWindow");
        m_gHistory.SetActive(false);
        RefreshButton.SetActive(false);
        // Tickets are found by tag here, which replaces anything assigned in the inspector.
        m_gTicket = GameObject.FindGameObjectsWithTag("Ticket");
        AlertBox = GameObject.Find("AlertBox");
        AlertLabel = GameObject.Find("AlertMsg");
        // FindGameObjectsWithTag throws when the Disable tag is not defined. The exception is
        // ignored and m_gDisableClick then stays unset.
        try
        {
            m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");
        }
        catch (Exception e)
        {
            // ignored
        }
        hideAlertBox();
    }

    //Rules Window
    public void ShowRules()
    {
        // The rules window cannot open while a refresh is waiting or while any window is already
        // open.
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
        }
        else
        {
            if (isWindowopend)
            {
                return;
            }
            isWindowopend = true;
            m_gRulesWindow.SetActive(true);
        }
    }
    /// <summary>
    /// Clearing isWindowopend turns the keyboard shortcuts back on. ShowHistory also calls this
    /// when it swaps rules for history.
    /// </summary>
    public void HideRules()
    {
        m_gRulesWindow.SetActive(false);
        isWindowopend = false;
    }
    //Enable Disable Click
    public void EnableClick()
    {
        // Turns back on every Button found under the objects tagged Disable; DisableClick below
        // does the reverse. Both need m_gDisableClick to have been filled in Start.
        foreach (GameObject t in m_gDisableClick)
        {
            Component[] btns = t.GetComponentsInChildren<Button>();
            foreach (Button btn in btns)
            {
                btn.enabled = true;
                print("Enabled " + btn.name);
            }
        }
    }
    /**
     * Disable Click
     */
    public void DisableClick()
    {
        foreach (GameObject t in m_gDisableClick)
        {
            Component[] btns = t.GetComponentsInChildren<Button>();
            foreach (Button btn in btns)
            {
                btn.enabled = false;
                print("Disable " + btn.name);
            }
        }
    }

    /// <summary>
    /// Waits 0.3 seconds before reading networkManager.DRealChips, then shows it with two decimals,
    /// so 12.5 appears as 12.50.
    /// </summary>
    IEnumerator GetBalance()
    {
        float time = 0.0f;
        yield return new WaitForSeconds(0.3f);
        time += Time.deltaTime;
        dBalance = networkManager.DRealChips;
        balanceLabel.text = string.Format("{0:0.00}", dBalance) + "";
    }

    public void downloadApp()
    {
        // Opens a fixed download address through Application.OpenURL.
        Application.OpenURL("http://games.example/unity/sfs/download/casino.apk");
    }

    /// <summary>
    /// Removes the whole stake on one table, named table1 to table6. It is ignored while the tables
    /// are locked; table1.interactable stands for all six because setTableButtons sets them
    /// together. The first switch reads the stake, the middle block refunds it, and the second
    /// switch writes the zero back. Example with bisnewBet false: tbet3 5, totalBet 8 and balance
    /// 92 become tbet3 0, totalBet 3 and balance 97.
    /// </summary>
    public void ClearBetField(string f_name)
    {
        if (!table1.interactable)
        {
            return;
        }
        double tBet = 0.0;
        Text betLable = null;
        switch (f_name)
        {
            case "table1":
                {
                    tBet = tbet1;
                    betLable = betLableOne;
                }
                break;
            case "table2":
                {
                    tBet = tbet2;
                    betLable = betLableTwo;
                }
                break;
            case "table3":
                {
                    tBet = tbet3;
                    betLable = betLableThree;
                }
                break;
            case "table4":
                {
                    tBet = tbet4;
                    betLable = betLableFour;
                }
                break;
            case "table5":
                {
                    tBet = tbet5;
                    betLable = betLableFive;
                }
                break;
            case "table6":
                {
                    tBet = tbet6;
                    betLable = betLableSix;
                }
                break;
        }
        if (betLable != null)
        {
            totalBet -= tBet;
            // Carried-over stakes were never charged to dBalance, so nothing is refunded for them.
            if (!bisnewBet)
            {
                dBalance = dBalance + tBet;
            }
            balanceLabel.text = string.Format("{0:0.00}", dBalance) + "";
            paidAmt.text = totalBet + "";
            tBet = 0;
            betLable.text = "";
        }
        switch (f_name)
        {
            case "table1":
                {
                    tbet1 = tBet;
                    betLableOne = betLable;
                }
                break;
            case "table2":
                {
                    tbet2 = tBet;
                    betLableTwo = betLable;
                }
                break;
            case "table3":
                {
                    tbet3 = tBet;
                    betLableThree = betLable;
                }
                break;
            case "table4":
                {
                    tbet4 = tBet;
                    betLableFour = betLable;
                }
                break;
            case "table5":
                {
                    tbet5 = tBet;
                    betLableFive = betLable;
                }
                break;
            case "table6":
                {
                    tbet6 = tBet;
                    betLableSix = betLable;
                }
                break;
        }
        // With no stake left, starting or clearing has nothing to act on, so both buttons are
        // hidden.
        if (totalBet <= 0)
        {
            startButton.SetActive(false);
            clearButton.SetActive(false);
        }
    }

    private bool isinputBet = false;
    private double inputBet = 0;

    /// <summary>
    /// Empties all six bet fields and drops any pending typed stake. SendSpinDetails calls it
    /// before sending.
    /// </summary>
    private void clearInputValue()
    {
        input1.text = "";
        input2.text = "";
        input3.text = "";
        input4.text = "";
        input5.text = "";
        input6.text = "";
        inputBet = 0;
        isinputBet = false;
    }
    /// <summary>
    /// Checks a positive typed stake against a pending refresh, zero, the limit, the balance and
    /// its sum with totalBet. Here inputBet is the parameter, not the field. Every check runs and
    /// each failure shows its own message, so the last failing message stays on screen. Example:
    /// totalBet 1990 plus a typed 20 gives 2010 &gt; 2000 and shows Max Bet Limit 2000.
    /// </summary>
    private bool validateBets(double inputBet)
    {
        bool isvalid = true;
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            isvalid = false;
        }

        if (inputBet == 0)
        {
            ShowTweenLabel("Please make a bet");
            isvalid = false;
        }
        if (inputBet > maxTotalBetLimit)
        {
            ShowTweenLabel("Max Bet Limit " + maxTotalBetLimit);
            isvalid = false;
        }
        if (totalBet >= maxTotalBetLimit)
        {
            ShowTweenLabel("Max Bet Limit Reached!");
            isvalid = false;
        }
        if (dBalance < inputBet)
        {
            ShowTweenLabel("Insufficient Balance");
            isvalid = false;
        }

        if ((totalBet + inputBet) > maxTotalBetLimit)
        {
            ShowTweenLabel("Max Bet Limit " + maxTotalBetLimit);
            isvalid = false;
        }
        return isvalid;
    }

    /// <summary>
    /// Checks a zero or negative typed stake. The zero test reads the field inputBet, which
    /// makeInputBetOne has just set to the same parsed value. The last test stops a removal larger
    /// than totalBet: totalBet 5 with -6 fails.
    /// </summary>
    private bool validateRemoveBet(double value)
    {
        bool isvalid = true;
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            isvalid = false;
        }
        if (inputBet == 0)
        {
            ShowTweenLabel("Please make a bet");
            isvalid = false;
        }

        if ((maxTotalBetLimit + value) < 0)
        {
            ShowTweenLabel("Invalid Bet " );
            isvalid = false;
        }
        if ((totalBet + value) < 0)
        {
            ShowTweenLabel("Invalid Bet!");
            isvalid = false;
        }
        return isvalid;
    }

    /// <summary>
    /// Applies a typed whole number to one table, named table1 to table6, only while the tables are
    /// usable and the server reports the game over. A positive number is a stake to add and goes
    /// through validateBets and the per-table minimum. Zero or a negative number goes through
    /// validateRemoveBet and may not take the table below zero. When the number is accepted,
    /// isinputBet makes the BetOnTable method add inputBet instead of its fixed steps.
    /// </summary>
    public void makeInputBetOne(String name)
    {
        if (table1.interactable)
        // checking for the game is running or not
        {
            if (isgameover)
            {
                // This local isValid hides the field of the same name, so the request header flag
                // is not changed here.
                bool isValid = false;
                // isinputBet also lets BetOnTable skip its own total-limit check, since
                // validateBets has already done it.
                isinputBet = true;
                switch (name)
                {
                    case "table1":
                        String value1 = input1.text.Trim();
                        // Empty text and a lone minus sign are ignored; Trim removes surrounding
                        // spaces first.
                        if (!(value1.Equals("") || value1.Equals("-")))
                        {
                            input1.Select();
                            input1.text = "";
                            try
                            {
                                // Int32.Parse throws on text that is not a whole number. The catch
                                // leaves inputBet as it was, normally 0, so such text falls to the
                                // remove branch and shows Please make a bet.
                                inputBet = System.Int32.Parse(value1);
                            }
                            catch (Exception ex)
                            {

                            }

                            if (inputBet > 0)
                            {
                                isValid = validateBets(inputBet);
                                // A table below initialBet needs at least initialBet: with tbet1
                                // at 0, typing 1 shows Min Bet 2.
                                if (tbet1 < initialBet && inputBet < initialBet)
                                {
                                    ShowTweenLabel("Min Bet " + initialBet);
                                    isValid = false;
                                }
                            }
                            else
                            {
                                isValid = validateRemoveBet(inputBet);
                                // Example: with tbet1 at 5, typing -3 is accepted and leaves 2 on
                                // the table, while -6 shows Invalid Bet.
                                if ((tbet1 + inputBet) < 0)
                                {
                                    ShowTweenLabel("Invalid Bet ");
                                    isValid = false;
                                }
                            }

                            if (isValid)
                            {
                                BetOnTableOne();
                            }
                        }
                        input1.text = "";
                        break;
                    case "table2":
                        String value2 = input2.text.Trim();
                        if (!(value2.Equals("") || value2.Equals("-")))
                        {
                            input2.Select();
                            input2.text = "";
                            try
                            {
                                inputBet = System.Int32.Parse(value2);
                            }
                            catch (Exception ex)
                            {

                            }


                            if (inputBet > 0)
                            {
                                isValid = validateBets(inputBet);
                                if (tbet2 < initialBet && inputBet < initialBet)
                                {
                                    ShowTweenLabel("Min Bet " + initialBet);
                                    isValid = false;
                                }
                            }
                            else
                            {
                                isValid = validateRemoveBet(inputBet);
                                if ((tbet2 + inputBet) < 0)
                                {
                                    ShowTweenLabel("Invalid Bet ");
                                    isValid = false;
                                }
                            }

                            if (isValid)
                            {
                                BetOnTableTwo();

                            }
                        }

                        input2.text = "";
                        inputBet = 0;
                        break;
                    case "table3":
                        String value3 = input3.text.Trim();
                        if (!(value3.Equals("") || value3.Equals("-")))
                        {
                            input3.Select();
                            input3.text = "";
                            try
                            {
                                inputBet = System.Int32.Parse(value3);
                            }
                            catch (Exception ex)
                            {

                            }


                            if (inputBet > 0)
                            {
                                isValid = validateBets(inputBet);
                                if (tbet3 < initialBet && inputBet < initialBet)
                                {
                                    ShowTweenLabel("Min Bet " + initialBet);
                                    isValid = false;
                                }
                            }
                            else
                            {
                                isValid = validateRemoveBet(inputBet);
                                if ((tbet3 + inputBet) < 0)
                                {
                                    ShowTweenLabel("Invalid Bet ");
                                    isValid = false;
                                }
                            }

                            if (isValid)
                            {
                                BetOnTableThree();

                            }
                        }


                        input3.text = "";
                        inputBet = 0;
                        break;
                    case "table4":
                        String value4 = input4.text.Trim();
                        if (!(value4.Equals("") || value4.Equals("-")))
                        {
                            input4.Select();
                            input4.text = "";
                            try
                            {
                                inputBet = System.Int32.Parse(value4);
                            }
                            catch (Exception ex)
                            {

                            }


                            if (inputBet > 0)
                            {
                                isValid = validateBets(inputBet);
                                if (tbet4 < initialBet && inputBet < initialBet)
                                {
                                    ShowTweenLabel("Min Bet " + initialBet);
                                    isValid = false;
                                }
                            }
                            else
                            {
                                isValid = validateRemoveBet(inputBet);
                                if ((tbet4 + inputBet) < 0)
                                {
                                    ShowTweenLabel("Invalid Bet ");
                                    isValid = false;
                                }
                            }

                            if (isValid)
                            {
                                BetOnTableFour();

                            }
                        }

                        input4.text = "";
                        inputBet = 0;

                        break;
                    case "table5":
                        String value5 = input5.text.Trim();
                        if (!(value5.Equals("") || value5.Equals("-")))
                        {
                            input5.Select();
                            input5.text = "";
                            try
                            {
                                inputBet = System.Int32.Parse(value5);
                            }
                            catch (Exception ex)
                            {

                            }


                            if (inputBet > 0)
                            {
                                isValid = validateBets(inputBet);
                                if (tbet5 < initialBet && inputBet < initialBet)
                                {
                                    ShowTweenLabel("Min Bet " + initialBet);
                                    isValid = false;
                                }
                            }
                            else
                            {
                                isValid = validateRemoveBet(inputBet);
                                if ((tbet5 + inputBet) < 0)
                                {
                                    ShowTweenLabel("Invalid Bet ");
                                    isValid = false;
                                }
                            }

                            if (isValid)
                            {
                                BetOnTableFive();

                            }
                        }

                        input5.text = "";
                        inputBet = 0;
                        break;
                    case "table6":
                        String value6 = input6.text.Trim();
                        if (!(value6.Equals("") || value6.Equals("-")))
                        {
                            input6.Select();
                            input6.text = "";
                            try
                            {
                                inputBet = System.Int32.Parse(value6);
                            }
                            catch (Exception ex)
                            {

                            }
                            if (inputBet > 0)
                            {
                                isValid = validateBets(inputBet);
                                if (tbet6 < initialBet && inputBet < initialBet)
                                {
                                    ShowTweenLabel("Min Bet " + initialBet);
                                    isValid = false;
                                }

                            }
                            else
                            {
                                isValid = validateRemoveBet(inputBet);
                                if ((tbet6 + inputBet) < 0)
                                {
                                    ShowTweenLabel("Invalid Bet ");
                                    isValid = false;
                                }
                            }

                            if (isValid)
                            {
                                BetOnTableSix();

                            }
                        }

                        input6.text = "";
                        inputBet = 0;
                        break;

                }
                // Reset so that later clicks bet with the fixed steps again.
                inputBet = 0;
                isinputBet = false;

            }
        }

    }

    /// <summary>
    /// Adds a stake to table one; the other five BetOnTable methods are the same apart from their
    /// table. The guards run in this order: refresh pending, remove mode, balance under 1 or a
    /// pending skip from ClearOneBet, total limit, and balance below initialBet for a table under
    /// it. Example with bisnewBet false, balance 100 and tbet1 at 0: two clicks give tbet1 2 and
    /// then 3, with balance 98 and then 97.
    /// </summary>
    public void BetOnTableOne()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }

        if (m_bRemoveBet)
        {
            ClearBetField("table1");
            return;
        }

        // test is used up here even when the balance is fine, so exactly one call after
        // ClearOneBet does nothing.
        if (dBalance < 1 || test == true)
        {
            if (dBalance < 1)
            {
                ShowTweenLabel("Insufficient Balance");
            }
            test = false;
            return;
        }

        // Typed stakes skip this check because validateBets has already compared them with the
        // limit.
        if (totalBet >= maxTotalBetLimit && !isinputBet)
        {
            ShowTweenLabel("Max Bet Limit Reached!");
            return;
        }

        if (tbet1 < initialBet && dBalance < initialBet)
        {
            ShowTweenLabel("Insufficient Balance, Min Bet " + initialBet);
            return;
        }
        // With carried-over stakes, a balance exactly equal to totalBet leaves nothing for a
        // further stake.
        if (bisnewBet)
        {
            if (totalBet == dBalance)
            {
                ShowTweenLabel("Insufficient Balance");
                return;
            }

        }
        // Charges the carried-over stakes once before adding. Example: balance 100, totalBet 5 and
        // tbet1 5 become balance 95, and then the click makes tbet1 6, totalBet 6 and balance 94.
        if (bisnewBet)
        {
            dBalance = dBalance - totalBet;
        }
        bisnewBet = false;

        //trying bet as input

        if (isinputBet)
        {
            // A typed stake may be negative, in which case the table, totalBet and the balance
            // move the other way.
            tbet1 += inputBet;
            totalBet += inputBet;
            dBalance = dBalance - inputBet;
            inputBet = 0;
            isinputBet = false;
        }
        else
        {
            // Fixed step: initialBet for a table still below it, otherwise minbet.
            if (tbet1 < initialBet)
            {
                tbet1 += initialBet;
                totalBet += initialBet;
                dBalance = dBalance - initialBet;
            }
            else
            {
                tbet1 += minbet;
                totalBet += minbet;
                dBalance = dBalance - minbet;
            }
        }
        betLableOne.text = tbet1 + "";
        balanceLabel.text = string.Format("{0:0.00}", dBalance) + "";
        paidAmt.text = totalBet + "";
        PlayAudio(clipSound, false);
        // Any stake makes start and clear available, and the hand id from the last round is
        // cleared.
        clearButton.SetActive(true);
        startButton.SetActive(true);
        handidtext.text = "";
        inputBet = 0;
    }

    /// <summary>
    /// Same as BetOnTableOne for table two, which SendSpinDetails sends as index 1.
    /// </summary>
    public void BetOnTableTwo()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (m_bRemoveBet)
        {
            ClearBetField("table2");
            return;
        }
        if (dBalance < 1 || test == true)
        {
            if (dBalance < 1)
            {
                ShowTweenLabel("Insufficient Balance");
            }
            test = false;
            return;
        }

        if (totalBet >= maxTotalBetLimit && !isinputBet)
        {
            ShowTweenLabel("Max Bet Limit Reached!");
            return;
        }

        if (tbet2 < initialBet && dBalance < initialBet)
        {
            ShowTweenLabel("Insufficient Balance, Min Bet " + initialBet);
            return;
        }

        if (bisnewBet)
        {
            if (totalBet == dBalance)
            {
                ShowTweenLabel("Insufficient Balance");
                return;
            }
        }

        if (bisnewBet)
        {
            dBalance = dBalance - totalBet;
        }
        bisnewBet = false;

        //trying bet as input

        if (isinputBet)
        {
            tbet2 += inputBet;
            totalBet += inputBet;
            dBalance = dBalance - inputBet;
            inputBet = 0;
            isinputBet = false;
        }
        else
        {
            if (tbet2 < initialBet)
            {
                tbet2 += initialBet;
                totalBet += initialBet;
                dBalance = dBalance - initialBet;
            }
            else
            {
                tbet2 += minbet;
                totalBet += minbet;
                dBalance = dBalance - minbet;
            }
        }
        betLableTwo.text = tbet2 + "";
        balanceLabel.text = string.Format("{0:0.00}", dBalance) + "";
        paidAmt.text = totalBet + "";
        PlayAudio(clipSound, false);
        clearButton.SetActive(true);
        startButton.SetActive(true);
        handidtext.text = "";
        inputBet = 0;
    }
    /// <summary>
    /// Same as BetOnTableOne for table three, sent as index 2.
    /// </summary>
    public void BetOnTableThree()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (m_bRemoveBet)
        {
            ClearBetField("table3");
            return;
        }
        if (dBalance < 1 || test == true)
        {
            if (dBalance < 1)
            {
                ShowTweenLabel("Insufficient Balance");

            }
            test = false;
            return;
        }

        if (totalBet >= maxTotalBetLimit && !isinputBet)
        {
            ShowTweenLabel("Max Bet Limit Reached!");
            return;
        }

        if (tbet3 < initialBet && dBalance < initialBet)
        {
            ShowTweenLabel("Insufficient Balance, Min Bet " + initialBet);
            return;
        }

        if (bisnewBet)
        {
            if (totalBet == dBalance)
            {
                ShowTweenLabel("Insufficient Balance");
                return;
            }
        }

        if (bisnewBet)
        {
            dBalance = dBalance - totalBet;
        }
        bisnewBet = false;

        //trying bet as input

        if (isinputBet)
        {
            tbet3 += inputBet;
            totalBet += inputBet;
            dBalance = dBalance - inputBet;
            inputBet = 0;
            isinputBet = false;
        }
        else
        {
            if (tbet3 < initialBet)
            {
                tbet3 += initialBet;
                totalBet += initialBet;
                dBalance = dBalance - initialBet;
            }
            else
            {
                tbet3 += minbet;
                totalBet += minbet;
                dBalance = dBalance - minbet;
            }
        }
        betLableThree.text = tbet3 + "";
        balanceLabel.text = string.Format("{0:0.00}", dBalance) + "";
        paidAmt.text = totalBet + "";
        PlayAudio(clipSound, false);
        clearButton.SetActive(true);
        startButton.SetActive(true);
        handidtext.text = "";
        inputBet = 0;
    }

    /// <summary>
    /// Same as BetOnTableOne for table four, sent as index 3.
    /// </summary>
    public void BetOnTableFour()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (m_bRemoveBet)
        {
            ClearBetField("table4");
            return;
        }
        if (dBalance < 1 || test == true)
        {
            if (dBalance < 1)
            {
                ShowTweenLabel("Insufficient Balance");

            }
            test = false;
            return;
        }

        if (totalBet >= maxTotalBetLimit && !isinputBet)
        {
            ShowTweenLabel("Max Bet Limit Reached!");
            return;
        }

        if (tbet4 < initialBet && dBalance < initialBet)
        {
            ShowTweenLabel("Insufficient Balance, Min Bet " + initialBet);
            return;
        }

        if (bisnewBet)
        {
            if (totalBet == dBalance)
            {
                ShowTweenLabel("Insufficient Balance");
                return;
            }
        }

        if (bisnewBet)
        {
            dBalance = dBalance - totalBet;
        }
        bisnewBet = false;

        //trying bet as input

        if (isinputBet)
        {
            tbet4 += inputBet;
            totalBet += inputBet;
            dBalance = dBalance - inputBet;
            inputBet = 0;
            isinputBet = false;
        }
        else
        {
            if (tbet4 < initialBet)
            {
                tbet4 += initialBet;
                totalBet += initialBet;
                dBalance = dBalance - initialBet;
            }
            else
            {
                tbet4 += minbet;
                totalBet += minbet;
                dBalance = dBalance - minbet;
            }
        }
        betLableFour.text = tbet4 + "";
        balanceLabel.text = string.Format("{0:0.00}", dBalance) + "";
        paidAmt.text = totalBet + "";
        PlayAudio(clipSound, false);
        clearButton.SetActive(true);
        startButton.SetActive(true);
        handidtext.text = "";
        inputBet = 0;
    }

    /// <summary>
    /// Same as BetOnTableOne for table five, sent as index 4.
    /// </summary>
    public void BetOnTableFive()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (m_bRemoveBet)
        {
            ClearBetField("table5");
            return;
        }
        if (dBalance < 1 || test == true)
        {
            if (dBalance < 1)
            {
                ShowTweenLabel("Insufficient Balance");

            }
            test = false;
            return;
        }

        if (totalBet >= maxTotalBetLimit && !isinputBet)
        {
            ShowTweenLabel("Max Bet Limit Reached!");
            return;
        }
        if (tbet5 < initialBet && dBalance < initialBet)
        {
            ShowTweenLabel("Insufficient Balance, Min Bet " + initialBet);
            return;
        }

        if (bisnewBet)
        {
            if (totalBet == dBalance)
            {
                ShowTweenLabel("Insufficient Balance");
                return;
            }

        }
        if (bisnewBet)
        {
            dBalance = dBalance - totalBet;
        }
        bisnewBet = false;

        //trying bet as input

        if (isinputBet)
        {
            tbet5 += inputBet;
            totalBet += inputBet;
            dBalance = dBalance - inputBet;
            inputBet = 0;
            isinputBet = false;
        }
        else
        {
            if (tbet5 < initialBet)
            {
                tbet5 += initialBet;
                totalBet += initialBet;
                dBalance = dBalance - initialBet;
            }
            else
            {
                tbet5 += minbet;
                totalBet += minbet;
                dBalance = dBalance - minbet;
            }
        }
        betLableFive.text = tbet5 + "";
        balanceLabel.text = string.Format("{0:0.00}", dBalance) + "";
        paidAmt.text = totalBet + "";
        PlayAudio(clipSound, false);
        clearButton.SetActive(true);
        startButton.SetActive(true);
        handidtext.text = "";
        inputBet = 0;
    }

    /// <summary>
    /// Same as BetOnTableOne for table six, sent as index 5.
    /// </summary>
    public void BetOnTableSix()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (m_bRemoveBet)
        {
            ClearBetField("table6");
            return;
        }
        if (dBalance < 1 || test == true)
        {
            if (dBalance < 1)
            {
                ShowTweenLabel("Insufficient Balance");

            }
            test = false;
            return;
        }

        if (totalBet >= maxTotalBetLimit && !isinputBet)
        {
            ShowTweenLabel("Max Bet Limit Reached!");
            return;
        }

        if (tbet6 < initialBet && dBalance < initialBet)
        {
            ShowTweenLabel("Insufficient Balance, Min Bet " + initialBet);
            return;
        }

        if (bisnewBet)
        {
            if (totalBet == dBalance)
            {
                ShowTweenLabel("Insufficient Balance");
                return;
            }
        }


        if (bisnewBet)
        {
            dBalance = dBalance - totalBet;
        }
        bisnewBet = false;

        //trying bet as input

        if (isinputBet)
        {
            tbet6 += inputBet;
            totalBet += inputBet;
            dBalance = dBalance - inputBet;
            inputBet = 0;
            isinputBet = false;
        }
        else
        {
            if (tbet6 < initialBet)
            {
                tbet6 += initialBet;
                totalBet += initialBet;
                dBalance = dBalance - initialBet;
            }
            else
            {
                tbet6 += minbet;
                totalBet += minbet;
                dBalance = dBalance - minbet;
            }
        }
        betLableSix.text = tbet6 + "";
        balanceLabel.text = string.Format("{0:0.00}", dBalance) + "";
        paidAmt.text = totalBet + "";
        PlayAudio(clipSound, false);
        clearButton.SetActive(true);
        startButton.SetActive(true);
        handidtext.text = "";
        inputBet = 0;
    }

    /// <summary>
    /// All sounds share one AudioSource, so a new clip cuts off the one playing. Looping is used
    /// for the bell, which ShowWinonTickets stops through StopAudio.
    /// </summary>
    void PlayAudio(AudioClip clip, bool loop)
    {
        GetComponent<AudioSource>().clip = clip as AudioClip;
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = loop;
    }

    void StopAudio()
    {
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Sends whatever the current state asks for. TakeMoney, BigMoney, SmallMoney and the jackpot
    /// methods also call it after setting the state. It refuses while a refresh is waiting, clears
    /// everything on a negative balance, and needs a totalBet of at least 1. In state 0 it rebuilds
    /// allBets from the positive table stakes and sends them; in any other state AddSFSBetObject
    /// decides what is sent.
    /// </summary>
    public void SendSpinDetails()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (dBalance < 0)
        {
            ShowTweenLabel("Invalid bet");
            ClearAllBets();
            return;
        }
        if (totalBet < 1)
        {
            ShowTweenLabel("Please make a bet");
            return;
        }

        m_sWinOn = "";
        clearButton.SetActive(false);
        startButton.SetActive(false);

        // Any half-typed stake is dropped and typing mode ends, so number keys work again.
        clearInputValue();
        inputEntryEnd();

        // The tables stay locked until a result handler unlocks them.
        setTableButtons(false);
        if (getState() == 0)
        {
            // allBets is emptied so it holds only this request: the state header when isValid is
            // set, then one object per staked table. For example, stakes on tables one and three
            // are sent as indices 0 and 2.
            RemoveSfsObjects();
            if (tbet1 > 0)
            {
                AddSFSBetObject(0, tbet1);
            }
            if (tbet2 > 0)
            {
                AddSFSBetObject(1, tbet2);
            }
            if (tbet3 > 0)
            {
                AddSFSBetObject(2, tbet3);
            }
            if (tbet4 > 0)
            {
                AddSFSBetObject(3, tbet4);
            }
            if (tbet5 > 0)
            {
                AddSFSBetObject(4, tbet5);

            }
            if (tbet6 > 0)
            {

                AddSFSBetObject(5, tbet6);
            }
            // Spinning again with carried-over stakes charges them here, before bisnewBet is set
            // for the next round below.
            if (bisnewBet)
            {
                dBalance = dBalance - totalBet;
                balanceLabel.text = String.Format("{0:0.00}", dBalance) + "";
            }
            handidtext.text = "";
            SendBetDetails();
        }
        else if (getState() == 3)
        {
            // In states other than 0, btype and totalBet are passed on, but AddSFSBetObject only
            // adds a bet object in state 2.
            AddSFSBetObject(btype, totalBet);
        }
        else
        {
            AddSFSBetObject(btype, totalBet);
        }

        // Turns the double-up card face down so that ShowCardAnim can flip it.
        if (Card.GetComponent<Image>().sprite.name != emptycard)
        {
            Card.GetComponent<Image>().sprite = cardAtlas.GetSpriteOfName(emptycard);
        }
        // From here on, the stakes on screen count as carried over.
        bisnewBet = true;

        // Blinking stops at once while the marks are hidden in a coroutine that first yields, so
        // the colour reset in StopResultTicket runs after the blinks have stopped.
        if (!m_bStopShowResult)
        {
            StopShowResultTicket();
            stopBlinkWinOn();
            m_bStopShowResult = true;
        }

    }

    /// <summary>
    /// Returns the inherited betAmt field, which Start sets to 0.
    /// </summary>
    public override double BetAmt()
    {
        return betAmt;
    }

    /// <summary>
    /// Builds or sends allBets according to the state. When isValid is set, a header holding the
    /// state goes in first. State 0 only appends a table index and stake. State 2 appends btype
    /// without an amount and sends. States 1 and 3 send at once with nothing added after the
    /// header. In any other state, such as 10, at most the header is added and nothing is sent.
    /// </summary>
    public override void AddSFSBetObject(int _betType, double betAmt)
    {
        SFSObject betDetails = new SFSObject();

        if (isValid)
        {
            SFSObject betDetai = new SFSObject();
            betDetai.PutInt("state", getState());
            allBets.AddSFSObject(betDetai);
            // Cleared so the header is added once per response cycle; OnGameMoveResponse sets it
            // again.
            isValid = false;
        }

        if (getState() == 0)
        {
            betDetails.PutInt(bettype, _betType);
            betDetails.PutDouble(betAmount, betAmt);
            allBets.AddSFSObject(betDetails);
        }
        else if (getState() == 2)
        {
            betDetails.PutInt(bettype, _betType);
            allBets.AddSFSObject(betDetails);
            SendBetDetails();
            return;
        }
        else if (getState() == 1 || getState() == 3)
        {
            SendBetDetails();
            return;
        }

    }

    /// <summary>
    /// Handles two commands. MR, a result, is used only in the Bingo scene and only by the instance
    /// whose hash is in HashId. refreshChips is used only in the Bingo scene while the state is 0.
    /// For MR, the handler is chosen by the state the request was sent in.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        string Cmd = (string)evt.Params["cmd"];
        ISFSObject messages = (SFSObject)evt.Params["params"];
        switch (Cmd)
        {
            case "MR":
                // Application.loadedLevelName gives the name of the active scene, which is
                // compared with loadlevelName.
                if (Application.loadedLevelName == loadlevelName && HashId == this.GetHashCode())
                {
                    prevstate = messages.GetInt("prevstate");
                    int jackp = messages.GetInt("jackpot");
                    isgameover = messages.GetBool("gameover");
                    double winamountrec = messages.GetDouble("winamount");
                    double jackpotamt = messages.GetDouble("jackpotamt");
                    realchips = messages.GetDouble("realchips");
                    winAmount = winamountrec;
                    string oncorners = messages.GetUtfString("oncorners");
                    handid = messages.GetUtfString("handid");
                    // The next request gets a state header again.
                    isValid = true;
                    setJackpot(jackp);

                    // While the server says the game is not over, the client takes on the server's
                    // prevstate and drops anything it had queued.
                    if (!isgameover)
                    {
                        setState(prevstate);
                        RemoveSfsObjects();
                    }

                    if (getState() == 0)
                    {
                        int result1 = messages.GetInt("result1");
                        int result2 = messages.GetInt("result2");
                        int result3 = messages.GetInt("result3");
                        int result4 = messages.GetInt("result4");
                        int result5 = messages.GetInt("result5");
                        bool bonusimage = messages.GetBool("bonusimage");
                        string winontickets = messages.GetUtfString("winontickets");
                        string winon = messages.GetUtfString("winon");
                        double jackwinamt = messages.GetDouble("jackpotwinamount");
                        // The displayed win of a new round includes any jackpot win.
                        winAmount = winAmount + jackwinamt;
                        ShowResultsOne(result1, result2, result3, result4, result5, bonusimage, winontickets, winon, winAmount, jackpotamt, jackwinamt);
                        // Kept for the history row, for example 3-17-8-22-5.
                        histResult = (result1 + "-" + result2 + "-" + result3 + "-" + result4 + "-" + result5);
                    }
                    else if (getState() == 2)
                    {
                        string doubleupcard = messages.GetUtfString("doubleupcard");
                        double jackwinamt = messages.GetDouble("jackpotwinamount");
                        ShowCard(doubleupcard, winAmount, jackpotamt, jackwinamt);
                    }
                    else if (getState() == 1)
                    {
                        ShowTakeResult(winAmount, jackpotamt);

                    }
                    else if (getState() == 3)
                    {
                        ShowJackpotTakeResult(winAmount, jackpotamt);
                    }
                    // Any result under 1 makes the next request a new round.
                    if (winAmount < 1)
                    {
                        setState(0);
                    }
                }
                break;
            case "refreshChips":
                // A refresh is recorded only between rounds. The first message starts the blinking
                // button, and later ones that arrive before acceptance add to the amount.
                if (Application.loadedLevelName == loadlevelName && getState() == 0)
                {
                    isRefreshChips = true;
                    if (!isRefreshTaken)
                    {

                        try
                        {
                            refreshAmt = messages.GetDouble("refreshAmount");
                            strtBlinkRefresh();
                            isRefreshTaken = true;
                        }
                        catch (Exception e)
                        {
                        }

                    }
                    else
                    {
                        double addamt = messages.GetDouble("refreshAmount");
                        refreshAmt += addamt;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Sends allBets under the key MDOS as the MD extension request to the last joined room. The
    /// array is not cleared here; RemoveSfsObjects does that, called by SendSpinDetails in state 0
    /// and by the MR handler.
    /// </summary>
    protected override void SendBetDetails()
    {
        var sfsParam = new SFSObject();
        sfsParam.PutSFSArray("MDOS", allBets);
        sfxServer.Send(new ExtensionRequest("MD", sfsParam, sfxServer.LastJoinedRoom));
    }

    /// <summary>
    /// This class does no work here.
    /// </summary>
    public override void PlayAnimation()
    {
    }

    private void setState(int st)
    {
        state = st;
    }

    private int getState()
    {
        return state;
    }

    /// <summary>
    /// Starts the visible result of a new round. It stores the five numbers for the ticket
    /// coroutines, keeps the bonus flag as text and the win description for WinOnTicket, loops the
    /// bell, starts the slot animation and queues the ticket reveal.
    /// </summary>
    private void ShowResultsOne(int result1, int result2, int result3, int result4, int result5, bool bonusimage, string winontickets, string winon, double winamount, double jackpotamt, double jackwinamt)
    {
        m_iResult1 = result1;
        m_iResult2 = result2;
        m_iResult3 = result3;
        m_iResult4 = result4;
        m_iResult5 = result5;
        if (bonusimage)
        {
            m_sBonus = "true";
        }
        else
        {
            m_sBonus = "false";
        }
        m_sWinOn = winon;
        PlayAudio(bingBell, true);
        slotAnimScript.PlayButton();
        // Any exception from the jackpot animation is swallowed so that the ticket reveal below
        // still runs.
        try
        {
            m_oJackpot.play();
        }
        catch (Exception e)
        {
        }
        ShowResultOnTickets(winontickets, winamount, jackpotamt, jackwinamt, winon);
    }

    /// <summary>
    /// Flips the double-up card. It turns the card about y at 120 degrees a second while the
    /// face-down sprite shows, until past 90 degrees (about 0.75 s), then resets the angle and
    /// shows the dealt card. It then sets the buttons by outcome, as ShowWinonTickets does for a
    /// round, and copies realchips into dBalance.
    /// </summary>
    IEnumerator ShowCardAnim(string doubleupcard, double winamount, double jackpotamt, double jackpotwinamount)
    {
        while (Card.localEulerAngles.y <= 90)
        {
            if (Card.GetComponent<Image>().sprite.name == emptycard)
            {
                Card.localEulerAngles = new Vector3(Card.localEulerAngles.x, Card.localEulerAngles.y + Time.deltaTime * 120, Card.localEulerAngles.z);
            }
            yield return null;
        }
        Card.localEulerAngles = new Vector3(Card.localEulerAngles.x, 0, Card.localEulerAngles.z);
        // The sprite name is the card text reversed, so a code abc is looked up as cba.
        string crdr = new string(doubleupcard.ToCharArray().Reverse().ToArray());
        Card.GetComponent<Image>().sprite = cardAtlas.GetSpriteOfName(crdr);
        // The card text becomes the result column of the double-up history row.
        histResult = doubleupcard;
        HistoryContent();
        // A jackpot win is checked first, then a normal win that offers take, big or small again;
        // otherwise the round ends and the tables unlock.
        if (jackpotwinamount > 0)
        {
            setJackpotButton(true);
        }
        else if (winamount >= 1)
        {
            setWinButtons(true);
            setTableButtons(false);
        }
        else
        {
            setWinButtons(false);
            setTableButtons(true);
            // Carried-over stakes that cost more than the balance are dropped; otherwise start and
            // clear let the player repeat them.
            if (bisnewBet && totalBet > dBalance)
            {
                BalanceLess();
                totalBet = 0;
            }
            else
            {
                startButton.SetActive(true);
                clearButton.SetActive(true);
            }
            PlayAudio(trySound, false);
        }
        ShowSuite();
        winLabel.text = winamount + "";
        // The server balance replaces the local figure.
        dBalance = realchips;
        balanceLabel.text = string.Format("{0:0.00}", dBalance) + "";
        DoubleLable.text = jackpotamt + "";

        if (winamount < 1)
        {
            WinAmtLable1.text = "";
            WinAmtLable2.text = "";
            WinAmtLable3.text = "";
            WinAmtLable4.text = "";
            WinAmtLable5.text = "";
            WinAmtLable6.text = "";
        }

    }

    private void ShowCard(string doubleupcard, double winamount, double jackpotamt, double jackpotwinamount)
    {
        StartCoroutine(ShowCardAnim(doubleupcard, winamount, jackpotamt, jackpotwinamount));
    }

    /// <summary>
    /// Banks the current win. The state is set to 1 before SendSpinDetails so that AddSFSBetObject
    /// sends the take request, and takeTemp records the amount for the history row.
    /// </summary>
    public void TakeMoney()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        setState(1);
        setWinButtons(false);
        SendSpinDetails();
        takeTemp = winAmount;
        slotAnimScript.stopBonusImageAnim();
    }

    /// <summary>
    /// Sends a state 3 request for the jackpot win, hides the jackpot button and records takeTemp
    /// like TakeMoney.
    /// </summary>
    public void TakeJackpot()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        setState(3);
        setJackpotButton(false);
        SendSpinDetails();

        takeTemp = winAmount;

        slotAnimScript.stopBonusImageAnim();
    }

    /// <summary>
    /// Stakes the current win on big: state 2 with btype 11 goes out as a bet object, and action
    /// and doubleUpBet feed the history row.
    /// </summary>
    public void BigMoney()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        setState(2);
        btype = 11;
        setWinButtons(false);
        SendSpinDetails();
        action = "Big";
        doubleUpBet = winAmount;
    }

    /// <summary>
    /// Same as BigMoney with btype 10 and the Small label.
    /// </summary>
    public void SmallMoney()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        setState(2);
        btype = 10;
        setWinButtons(false);
        SendSpinDetails();
        action = "Small";
        doubleUpBet = winAmount;
    }

    /// <summary>
    /// Sends a state 3 request like TakeJackpot, but hides the win buttons instead and records no
    /// takeTemp.
    /// </summary>
    public void JockpotMoney()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        setState(3);
        setWinButtons(false);
        SendSpinDetails();
    }

    private void setJackpot(int jp)
    {
        jackpot = jp;
    }

    private int getJackpot()
    {
        return jackpot;
    }

    /// <summary>
    /// Empties allBets by removing the last element until none are left, re-reading cnt as Size
    /// minus 1 each time. With an empty array the loop does not run.
    /// </summary>
    private void RemoveSfsObjects()
    {
        int cnt = allBets.Size() - 1;
        while (allBets.Size() != 0)
        {
            allBets.RemoveElementAt(cnt);
            cnt = allBets.Size() - 1;
        }
        isRemoved = true;
    }

    /// <summary>
    /// Drops every stake and clears the win labels, the win description and the ticket marks.
    /// </summary>
    public void ClearAllBets()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        // Carried-over stakes were never charged, so they are zeroed without a refund and the card
        // is turned face down. Fresh stakes are refunded first: totalBet 6 placed this round with
        // balance 94 gives balance 100.
        if (bisnewBet)
        {
            tbet1 = tbet2 = tbet3 = tbet4 = tbet5 = tbet6 = totalBet = 0;
            betLableOne.text = "";
            betLableTwo.text = "";
            betLableThree.text = "";
            betLableFour.text = "";
            betLableFive.text = "";
            betLableSix.text = "";
            paidAmt.text = totalBet + "";
            if (Card.GetComponent<Image>().sprite.name != emptycard == true)
            {
                Card.GetComponent<Image>().sprite = cardAtlas.GetSpriteOfName(emptycard);
            }
        }
        else
        {
            dBalance += totalBet;
            tbet1 = tbet2 = tbet3 = tbet4 = tbet5 = tbet6 = totalBet = 0;
            betLableOne.text = "";
            betLableTwo.text = "";
            betLableThree.text = "";
            betLableFour.text = "";
            betLableFive.text = "";
            betLableSix.text = "";
            balanceLabel.text = String.Format("{0:0.00}", dBalance) + "";
            paidAmt.text = totalBet + "";
        }
        WinAmtLable1.text = "";
        WinAmtLable2.text = "";
        WinAmtLable3.text = "";
        WinAmtLable4.text = "";
        WinAmtLable5.text = "";
        WinAmtLable6.text = "";
        m_sWinOn = "";
        startButton.SetActive(false);
        clearButton.SetActive(false);
        bisnewBet = false;
        handidtext.text = "";
        if (!m_bStopShowResult)
        {
            StopShowResultTicket();
            stopBlinkWinOn();
            m_bStopShowResult = true;
        }
    }

    /// <summary>
    /// Shows or hides take, small and big together, and starts or stops their blinking.
    /// </summary>
    private void setWinButtons(bool flag)
    {
        takeButton.SetActive(flag);
        smallButton.SetActive(flag);
        bigButton.SetActive(flag);
        if (flag)
        {
            strtBlinkButton(m_tBigButton);
            strtBlinkButton(m_tSmallButton);
            strtBlinkButton(m_tTakeButton);
        }
        else
        {
            stopBlinkButton(m_tBigButton);
            stopBlinkButton(m_tSmallButton);
            stopBlinkButton(m_tTakeButton);
        }
    }

    /// <summary>
    /// Hiding sets the jack-pot sprite and an empty fill, and then stopBlinkJackpot sets the green
    /// sprite with zero fill, so the green sprite is what remains.
    /// </summary>
    private void setJackpotButton(bool flag)
    {
        jackpotButton.SetActive(flag);
        if (!flag)
        {
            jackpotButton.gameObject.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("jack-pot");
            jackpotButton.gameObject.GetComponent<Image>().fillAmount = 0f;
        }
        if (flag)
        {
            strtBlinkJackpot();
        }
        else
        {
            stopBlinkJackpot();
        }
    }

    /// <summary>
    /// All six table buttons change together, which is why other methods read table1.interactable
    /// for all of them.
    /// </summary>
    private void setTableButtons(bool flag)
    {
        table1.interactable = flag;
        table2.interactable = flag;
        table3.interactable = flag;
        table4.interactable = flag;
        table5.interactable = flag;
        table6.interactable = flag;
    }

    public void ShowResultOnTickets(string winontickets, double winamount, double jackpotamt, double jackwinamt, string winon)
    {
        StartCoroutine(ShowResultTicket(winontickets, winamount, jackpotamt, jackwinamt, winon));
    }

    public void StopShowResultTicket()
    {
        StartCoroutine(StopResultTicket());
    }

    /// <summary>
    /// A drawn number of 0 is replaced by 26 before being used as a child name, both here and in
    /// InitializedStopResult.
    /// </summary>
    private void InitializedShowResult()
    {
        m_iResult1 = (m_iResult1 == 0) ? 26 : m_iResult1;
        m_iResult2 = (m_iResult2 == 0) ? 26 : m_iResult2;
        m_iResult3 = (m_iResult3 == 0) ? 26 : m_iResult3;
        m_iResult4 = (m_iResult4 == 0) ? 26 : m_iResult4;
        m_iResult5 = (m_iResult5 == 0) ? 26 : m_iResult5;
    }

    /// <summary>
    /// Copies the five numbers into m_iresult with the same substitution, so StopResultTicket works
    /// on its own copy.
    /// </summary>
    private void InitializedStopResult()
    {
        m_iresult[0] = (m_iResult1 == 0) ? 26 : m_iResult1;
        m_iresult[1] = (m_iResult2 == 0) ? 26 : m_iResult2;
        m_iresult[2] = (m_iResult3 == 0) ? 26 : m_iResult3;
        m_iresult[3] = (m_iResult4 == 0) ? 26 : m_iResult4;
        m_iresult[4] = (m_iResult5 == 0) ? 26 : m_iResult5;
    }

    /// <summary>
    /// Reveals the draw. It waits 1.6 s, then turns on the image and text of the cell named by each
    /// number on every ticket, one number every 0.3 s, so the fifth appears 2.8 s after the call.
    /// It then marks the results as shown, fills the win labels and queues the blinking of winning
    /// cells.
    /// </summary>
    private IEnumerator ShowResultTicket(string winontickts, double winamount, double jackpotamt, double jackwinamt, string winon)
    {
        InitializedShowResult();
        yield return new WaitForSeconds(1.6f);
        foreach (GameObject t in m_gTicket)
        {
            // Transform.Find with a plain name looks for a direct child, so 17 finds the child
            // called 17.
            TicketRes = t.transform.Find(m_iResult1.ToString());
            TicketRes.GetComponentInChildren<Image>().enabled = true;
            if (TicketRes)
            {
                TicketRes.GetComponent<Text>().enabled = true;
            }
        }

        yield return new WaitForSeconds(0.3f);
        foreach (GameObject t in m_gTicket)
        {
            TicketRes = t.transform.Find(m_iResult2.ToString());
            TicketRes.GetComponentInChildren<Image>().enabled = true;
            if (TicketRes)
            {
                TicketRes.GetComponent<Text>().enabled = true;
            }
        }
        yield return new WaitForSeconds(0.3f);
        foreach (GameObject t in m_gTicket)
        {
            TicketRes = t.transform.Find(m_iResult3.ToString());
            TicketRes.GetComponentInChildren<Image>().enabled = true;
            if (TicketRes)
            {
                TicketRes.GetComponent<Text>().enabled = true;
            }
        }
        yield return new WaitForSeconds(0.3f);
        foreach (GameObject t in m_gTicket)
        {
            TicketRes = t.transform.Find(m_iResult4.ToString());
            TicketRes.GetComponentInChildren<Image>().enabled = true;
            if (TicketRes)
            {
                TicketRes.GetComponent<Text>().enabled = true;
            }
        }
        yield return new WaitForSeconds(0.3f);
        foreach (GameObject t in m_gTicket)
        {
            TicketRes = t.transform.Find(m_iResult5.ToString());
            TicketRes.GetComponentInChildren<Image>().enabled = true;
            if (TicketRes)
            {
                TicketRes.GetComponent<Text>().enabled = true;
            }
        }
        // Lets the next spin or clear hide these marks.
        m_bStopShowResult = false;
        ShowWinonTickets(winontickts, winamount, jackpotamt, jackwinamt);
        StartCoroutine(WinOnTicket());
    }

    /// <summary>
    /// Hides the five numbers on every ticket and sets their images back to white, undoing both the
    /// reveal and any green blink.
    /// </summary>
    private IEnumerator StopResultTicket()
    {
        InitializedStopResult();
        // Yields once before changing anything, so stopBlinkWinOn, called right after
        // StopShowResultTicket, has already stopped the blinks.
        yield return new WaitForSeconds(0.0f);
        for (int i = 0; i < m_iresult.Length; i++)
        {
            foreach (GameObject t in m_gTicket)
            {
                TicketRes = t.transform.Find(m_iresult[i].ToString());
                TicketRes.GetComponentInChildren<Image>().color = Color.white;
                TicketRes.GetComponentInChildren<Image>().enabled = false;
                if (TicketRes)
                {
                    TicketRes.GetComponentInChildren<Image>().color = Color.white;
                    TicketRes.GetComponentInChildren<Image>().enabled = false;
                }
            }
        }
    }

    #region "----------------- Blink Start -----------------"
    /// <summary>
    /// Started by name so it can be stopped by name. StopCoroutine with a name stops every
    /// blinkButton coroutine on this object, so stopping one button stops all three.
    /// </summary>
    public void strtBlinkButton(Transform t)
    {
        StartCoroutine("blinkButton", t);
    }
    /// <summary>
    /// Resets only the given button to yellow; setWinButtons calls it once for each button.
    /// </summary>
    public void stopBlinkButton(Transform t)
    {
        StopCoroutine("blinkButton");
        t.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("Btn_Yellow");
    }
    /// <summary>
    /// Runs until stopped. timer gets one frame time and never changes, so the loop condition stays
    /// true. The sprite alternates pink and yellow every 0.5 s.
    /// </summary>
    private IEnumerator blinkButton(Transform m_t)
    {
        float timer = 0.0f;
        timer += Time.deltaTime;
        while (timer > 0.0f)
        {
            m_t.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("Btn_Pink");
            yield return new WaitForSeconds(0.5f);
            m_t.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("Btn_Yellow");
            yield return new WaitForSeconds(0.5f);
        }
    }
    /// <summary>
    /// Shows the jackpot button filled and blinking green and pink until stopBlinkJackpot is
    /// called.
    /// </summary>
    public void strtBlinkJackpot()
    {
        jackpotButton.gameObject.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("Btn_Pink");
        jackpotButton.gameObject.GetComponent<Image>().fillAmount = 100f;
        StartCoroutine("blinkJackpotButton");
    }
    public void stopBlinkJackpot()
    {
        StopCoroutine("blinkJackpotButton");
        jackpotButton.gameObject.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("Btn_Green");
        jackpotButton.gameObject.GetComponent<Image>().fillAmount = 0f;
    }
    #endregion "----------------- Blink Start -----------------"

    /// <summary>
    /// Finishes a new round. winontickets must hold at least six parts separated by apostrophes,
    /// each with a colon; label i shows the second colon field of part i, so parts 0:15 and 1:0
    /// show 15 and 0. It then stops the bell, adds history and picks jackpot, win or loss handling.
    /// </summary>
    private void ShowWinonTickets(string winontickts, double winamount, double jackpotamt, double jackwinamt)
    {
        string[] winOnTickets = winontickts.Split(char.Parse("\'"));
        WinAmtLable1.text = winOnTickets[0].Split(char.Parse(":"))[1] + "";
        WinAmtLable2.text = winOnTickets[1].Split(char.Parse(":"))[1] + "";
        WinAmtLable3.text = winOnTickets[2].Split(char.Parse(":"))[1] + "";
        WinAmtLable4.text = winOnTickets[3].Split(char.Parse(":"))[1] + "";
        WinAmtLable5.text = winOnTickets[4].Split(char.Parse(":"))[1] + "";
        WinAmtLable6.text = winOnTickets[5].Split(char.Parse(":"))[1] + "";
        StopAudio();
        HistoryContent();

        if (jackwinamt >= 1)
        {
            setJackpotButton(true);
            setWinButtons(false);
            setTableButtons(false);
        }
        else if (winamount >= 1)
        {
            setWinButtons(true);
            setTableButtons(false);
            // State 10 matches none of the MR handlers; the take, big or small choice sets the
            // next state.
            setState(10);
        }
        else
        {
            setWinButtons(false);
            setTableButtons(true);
            setState(0);
            // This comparison uses dBalance before realchips is copied in below.
            if (totalBet > dBalance)
            {
                BalanceLess();
                totalBet = 0;
            }
            else
            {
                startButton.SetActive(true);
                clearButton.SetActive(true);
            }
            PlayAudio(trySound, false);
        }
        ShowSuite();
        winLabel.text = winAmount + "";
        DoubleLable.text = jackpotamt + "";
        // The server balance replaces the local figure.
        dBalance = realchips;
        balanceLabel.text = String.Format("{0:0.00}", dBalance) + "";
    }

    /// <summary>
    /// Drops stakes the balance cannot cover and clears their labels, including the inherited
    /// totalBetLabel.
    /// </summary>
    private void BalanceLess()
    {
        tbet1 = tbet2 = tbet3 = tbet4 = tbet5 = tbet6 = totalBet = 0;
        betLableOne.text = "";
        betLableTwo.text = "";
        betLableThree.text = "";
        betLableFour.text = "";
        betLableFive.text = "";
        betLableSix.text = "";
        totalBetLabel.text = "";
    }

    /// <summary>
    /// Result of a take. The win label goes to 0, the server balance is shown, the tables unlock,
    /// and the stakes can be repeated if the balance covers them.
    /// </summary>
    private void ShowTakeResult(double winamount, double jackpotamt)
    {
        winLabel.text = 0 + "";
        dBalance = realchips;
        balanceLabel.text = String.Format("{0:0.00}", dBalance) + "";
        DoubleLable.text = jackpotamt + "";
        setTableButtons(true);
        HistoryContent();
        if (totalBet > dBalance)
        {
            BalanceLess();
            totalBet = 0;
        }
        else
        {
            startButton.SetActive(true);
            clearButton.SetActive(true);
        }
        WinAmtLable1.text = "";
        WinAmtLable2.text = "";
        WinAmtLable3.text = "";
        WinAmtLable4.text = "";
        WinAmtLable5.text = "";
        WinAmtLable6.text = "";
        PlayAudio(winSound, false);
        ShowSuite();
    }

    /// <summary>
    /// Result of a state 3 request. A remaining win of at least 1 keeps the tables locked and
    /// offers take, big and small again; otherwise the round ends as a loss does.
    /// </summary>
    private void ShowJackpotTakeResult(double win, double jack)
    {
        dBalance = realchips;
        HistoryContent();
        if (win >= 1)
        {
            setTableButtons(false);
            setWinButtons(true);
        }
        else
        {
            setTableButtons(true);
            if (totalBet > dBalance)
            {
                BalanceLess();
                totalBet = 0;
            }
            else
            {
                startButton.SetActive(true);
                clearButton.SetActive(true);
            }
            setWinButtons(false);
            setState(0);
        }
        winLabel.text = win + "";
        WinAmtLable1.text = "";
        WinAmtLable2.text = "";
        WinAmtLable3.text = "";
        WinAmtLable4.text = "";
        WinAmtLable5.text = "";
        WinAmtLable6.text = "";
        balanceLabel.text = String.Format("{0:0.00}", dBalance) + "";
        DoubleLable.text = jack + "";
        PlayAudio(winSound, false);
        ShowSuite();
    }

    /// <summary>
    /// Colours the ten stars tagged 0 to 9: the first jackpot of them red and the rest enabled.
    /// Example: jackpot 3 turns tags 0, 1 and 2 red and tags 3 to 9 enabled, and jackpot 0 leaves
    /// all ten enabled.
    /// </summary>
    private void ShowSuite()
    {
        int jack = getJackpot();
        if (jack == 0)
        {
            for (int i = jack; i < 10; i++)
            {
                // i + "".Trim() is just i as text, so the tag is the number itself.
                suiteobject = GameObject.FindWithTag(i + "".Trim());
                suiteobject.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("Star_Enable");
            }
        }

        if (jack > 0)
        {
            for (int i = 0; i < jack; i++)
            {
                suiteobject = GameObject.FindWithTag(i + "".Trim());
                suiteobject.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("Red_Star");
            }
            for (int i = jack; i < 10; i++)
            {
                suiteobject = GameObject.FindWithTag(i + "".Trim());
                suiteobject.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("Star_Enable");
            }
        }
    }

    /// <summary>
    /// Sets all ten stars to the devup sprite with zero fill.
    /// </summary>
    private void disableStar()
    {
        for (int i = 0; i < 10; i++)
        {
            suiteobject = GameObject.FindWithTag(i + "".Trim());
            suiteobject.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("devup");
            suiteobject.GetComponent<Image>().fillAmount = 0f;
        }
    }

    /// <summary>
    /// Blinks the winning cells 1.1 s after the reveal ends. m_sWinOn is split by backticks into
    /// entries, each entry by colons into parts, and each part by apostrophes into groups. Example:
    /// entry 4:5'6'7 gives ticket 4 and cells 5, 6 and 7, which ShowWinOnTicket finds on Ticket5.
    /// </summary>
    private IEnumerator WinOnTicket()
    {
        yield return new WaitForSeconds(1.1f);
        string cardno = "";
        string[] tcell = new string[25];
        string[] twinon = Regex.Split(m_sWinOn, "`");
        if (m_sWinOn != null && m_sWinOn != "")
        {
            for (int i = 0; i < twinon.Length; i++)
            {
                string[] tres = Regex.Split(twinon[i], ":");
                for (int j = 0; j < tres.Length; j++)
                {
                    string[] tresval = Regex.Split(tres[j], "'");
                    // The body runs once per element of tresval, so a matching group is passed to
                    // ShowWinOnTicket as many times as it has elements.
                    for (int k = 0; k < tresval.Length; k++)
                    {
                        // Only even part counts from 2 to 12 set cardno: two parts take the first
                        // part, the other counts take the last. Any other count keeps the earlier
                        // value.
                        if (tres.Length == 2)
                        {
                            cardno = tres[0];
                        }
                        else if (tres.Length == 4)
                        {
                            cardno = tres[3];
                        }
                        else if (tres.Length == 6)
                        {
                            cardno = tres[5];
                        }
                        else if (tres.Length == 8)
                        {
                            cardno = tres[7];
                        }
                        else if (tres.Length == 10)
                        {
                            cardno = tres[9];
                        }
                        else if (tres.Length == 12)
                        {
                            cardno = tres[11];
                        }

                        // Groups of 3, 4, 7, 8, 11, 12, 15, 16, 19, 20, 23 or 24 cells are
                        // blinked; groups of any other size are passed over.
                        if (tresval.Length == 3)
                        {
                            tcell = new[] { tresval[0], tresval[1], tresval[2] };
                            ShowWinOnTicket(cardno, tcell);
                        }

                        if (tresval.Length == 4)
                        {
                            tcell = new[] { tresval[0], tresval[1], tresval[2], tresval[3] };
                            ShowWinOnTicket(cardno, tcell);
                        }

                        if (tresval.Length == 7)
                        {
                            tcell = new[] { tresval[0], tresval[1], tresval[2], tresval[3], tresval[4], tresval[5], tresval[6] };
                            ShowWinOnTicket(cardno, tcell);
                        }

                        if (tresval.Length == 8)
                        {
                            tcell = new[] { tresval[0], tresval[1], tresval[2], tresval[3], tresval[4], tresval[5], tresval[6], tresval[7] };
                            ShowWinOnTicket(cardno, tcell);
                        }

                        if (tresval.Length == 11)
                        {
                            tcell = new[] { tresval[0], tresval[1], tresval[2], tresval[3], tresval[4], tresval[5], tresval[6], tresval[7], tresval[8], tresval[9], tresval[10] };
                            ShowWinOnTicket(cardno, tcell);
                        }

                        if (tresval.Length == 12)
                        {
                            tcell = new[] { tresval[0], tresval[1], tresval[2], tresval[3], tresval[4], tresval[5], tresval[6], tresval[7], tresval[8], tresval[9], tresval[10], tresval[11] };
                            ShowWinOnTicket(cardno, tcell);
                        }

                        if (tresval.Length == 15)
                        {
                            tcell = new[] { tresval[0], tresval[1], tresval[2], tresval[3], tresval[4], tresval[5], tresval[6], tresval[7], tresval[8], tresval[9], tresval[10], tresval[11], tresval[12], tresval[13], tresval[14] };
                            ShowWinOnTicket(cardno, tcell);
                        }

                        if (tresval.Length == 16)
                        {
                            tcell = new[] { tresval[0], tresval[1], tresval[2], tresval[3], tresval[4], tresval[5], tresval[6], tresval[7], tresval[8], tresval[9], tresval[10], tresval[11], tresval[12], tresval[13], tresval[14], tresval[15] };
                            ShowWinOnTicket(cardno, tcell);
                        }

                        if (tresval.Length == 19)
                        {
                            tcell = new[] { tresval[0], tresval[1], tresval[2], tresval[3], tresval[4], tresval[5], tresval[6], tresval[7], tresval[8], tresval[9], tresval[10], tresval[11], tresval[12], tresval[13], tresval[14], tresval[15], tresval[16], tresval[17], tresval[18] };
                            ShowWinOnTicket(cardno, tcell);
                        }

                        if (tresval.Length == 20)
                        {
                            tcell = new[] { tresval[0], tresval[1], tresval[2], tresval[3], tresval[4], tresval[5], tresval[6], tresval[7], tresval[8], tresval[9], tresval[10], tresval[11], tresval[12], tresval[13], tresval[14], tresval[15], tresval[16], tresval[17], tresval[18], tresval[19] };
                            ShowWinOnTicket(cardno, tcell);
                        }

                        if (tresval.Length == 23)
                        {
                            tcell = new[] { tresval[0], tresval[1], tresval[2], tresval[3], tresval[4], tresval[5], tresval[6], tresval[7], tresval[8], tresval[9], tresval[10], tresval[11], tresval[12], tresval[13], tresval[14], tresval[15], tresval[16], tresval[17], tresval[18], tresval[19], tresval[20], tresval[21], tresval[22] };
                            ShowWinOnTicket(cardno, tcell);
                        }
                        if (tresval.Length == 24)
                        {
                            tcell = new[] { tresval[0], tresval[1], tresval[2], tresval[3], tresval[4], tresval[5], tresval[6], tresval[7], tresval[8], tresval[9], tresval[10], tresval[11], tresval[12], tresval[13], tresval[14], tresval[15], tresval[16], tresval[17], tresval[18], tresval[19], tresval[20], tresval[21], tresval[22], tresval[23] };
                            ShowWinOnTicket(cardno, tcell);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The ticket number is raised by one to form the object name, so 0 finds Ticket1; text that
    /// does not parse counts as 0. Each cell name is then found as a direct child and blinked.
    /// </summary>
    public void ShowWinOnTicket(string m_sNo, string[] m_sRes)
    {
        int m_iCno = 0;
        int.TryParse(m_sNo, out m_iCno);
        m_iCno = m_iCno + 1;
        GameObject m_gTickets = GameObject.Find("Ticket" + m_iCno);
        for (int i = 0; i < m_sRes.Length; i++)
        {
            Transform m_tWinNo;
            m_tWinNo = m_gTickets.transform.Find(m_sRes[i]);
            strtBlinkWinOn(m_tWinNo);
        }
    }

    /// <summary>
    /// Started by name so that stopBlinkWinOn stops every cell's blink at once.
    /// </summary>
    public void strtBlinkWinOn(Transform t)
    {
        StartCoroutine("blinkWinOn", t);
    }

    public void stopBlinkWinOn()
    {
        StopCoroutine("blinkWinOn");
    }

    /// <summary>
    /// Runs until stopped, switching the cell's image between green and white every 0.5 s.
    /// StopResultTicket sets it back to white afterwards.
    /// </summary>
    private IEnumerator blinkWinOn(Transform m_t)
    {
        float timer = 0.0f;
        timer += Time.deltaTime;
        while (timer > 0.0f)
        {
            m_t.GetComponentInChildren<Image>().color = Color.green;
            yield return new WaitForSeconds(0.5f);
            m_t.GetComponentInChildren<Image>().color = Color.white;
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Takes minbet off one table, named table1 to table6, if it has a stake. With carried-over
    /// stakes it first charges totalBet to dBalance, then refunds minbet and clears bisnewBet.
    /// Example: carried tbet2 3, totalBet 3 and balance 100 give balance 98, tbet2 2 and totalBet
    /// 2.
    /// </summary>
    public void ClearOneBet(string tname)
    {
        if (tname == "table1")
        {
            if (bisnewBet)
            {
                if (tbet1 > 0)
                {
                    dBalance -= totalBet;
                    tbet1 -= minbet;
                    totalBet -= minbet;
                    dBalance += minbet;
                    betLableOne.text = tbet1 + "";
                    bisnewBet = false;
                }
            }
            else
            {
                if (tbet1 > 0)
                {
                    totalBet -= minbet;
                    dBalance += minbet;
                    tbet1 -= minbet;
                    betLableOne.text = tbet1 + "";
                }
            }

        }
        else if (tname == "table2")
        {
            if (bisnewBet)
            {
                if (tbet2 > 0)
                {
                    dBalance -= totalBet;
                    tbet2 -= minbet;
                    totalBet -= minbet;
                    dBalance += minbet;
                    betLableTwo.text = tbet2 + "";
                    bisnewBet = false;
                }
            }
            else
            {
                if (tbet2 > 0)
                {
                    totalBet -= minbet;
                    dBalance += minbet;
                    tbet2 -= minbet;
                    betLableTwo.text = tbet2 + "";
                }
            }

        }
        else if (tname == "table3")
        {
            if (bisnewBet)
            {
                if (tbet3 > 0)
                {
                    dBalance -= totalBet;
                    tbet3 -= minbet;
                    totalBet -= minbet;
                    dBalance += minbet;
                    betLableThree.text = tbet3 + "";
                    bisnewBet = false;
                }
            }
            else
            {
                if (tbet3 > 0)
                {
                    totalBet -= minbet;
                    dBalance += minbet;
                    tbet3 -= minbet;
                    betLableThree.text = tbet3 + "";
                }
            }

        }
        else if (tname == "table4")
        {
            if (bisnewBet)
            {
                if (tbet4 > 0)
                {
                    dBalance -= totalBet;
                    tbet4 -= minbet;
                    totalBet -= minbet;
                    dBalance += minbet;
                    betLableFour.text = tbet4 + "";
                    bisnewBet = false;
                }
            }
            else
            {
                if (tbet4 > 0)
                {
                    totalBet -= minbet;
                    dBalance += minbet;
                    tbet4 -= minbet;
                    betLableFour.text = tbet4 + "";
                }
            }

        }
        else if (tname == "table5")
        {
            if (bisnewBet)
            {
                if (tbet5 > 0)
                {
                    dBalance -= totalBet;
                    tbet5 -= minbet;
                    totalBet -= minbet;
                    dBalance += minbet;
                    betLableFive.text = tbet5 + "";
                    bisnewBet = false;
                }
            }
            else
            {
                if (tbet5 > 0)
                {
                    totalBet -= minbet;
                    dBalance += minbet;
                    tbet5 -= minbet;
                    betLableFive.text = tbet5 + "";
                }
            }

        }
        else if (tname == "table6")
        {
            if (bisnewBet)
            {
                if (tbet6 > 0)
                {
                    dBalance -= totalBet;
                    tbet6 -= minbet;
                    totalBet -= minbet;
                    dBalance += minbet;
                    betLableSix.text = tbet6 + "";
                    bisnewBet = false;
                }
            }
            else
            {
                if (tbet6 > 0)
                {
                    totalBet -= minbet;
                    dBalance += minbet;
                    tbet6 -= minbet;
                    betLableSix.text = tbet6 + "";
                }
            }

        }
        // test is set even when no table changed, so the next BetOnTable call of any table adds
        // nothing.
        test = true;
        balanceLabel.text = String.Format("{0:0.00}", (object)dBalance) + "";
        paidAmt.text = totalBet + "";
        if (totalBet == 0)
        {
            startButton.SetActive(false);
            clearButton.SetActive(false);
        }
    }
    /// <summary>
    /// Leaves the room only between rounds, in state 0 with the game over, then asks for chips with
    /// an empty getchips extension request. Otherwise the press is ignored.
    /// </summary>
    public void LevelSelect()
    {
        if (getState() == 0)
        {
            if (isgameover)
            {
                sfxServer.Send(new LeaveRoomRequest());
                sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
            }
        }

    }

    /// <summary>
    /// Appends one row to the six history columns, laid out by prevstate. State 0 writes a new
    /// round with its number, results, stakes per table, total and win. State 2 writes a double-up
    /// with the card, Big or Small, the stake and the win. States 1 and 3 write a take or jackpot
    /// take with -- as the stake and takeTemp as the win.
    /// </summary>
    public void HistoryContent()
    {
        // From the second row on, an extra newline goes first, so together with the newline at the
        // end the rows are separated by an empty line.
        if (flag == 1)
        {
            hist_NoLabel.text += '\n';
            hist_HandIDLabel.text += '\n';
            hist_ResultLabel.text += '\n';
            hist_PlayPositionLabel.text += '\n';
            hist_TotalBetLabel.text += '\n';
            hist_WonLabel.text += '\n';
        }

        if (prevstate == 0)
        {
            countNo++;
            action = "Start";
            hist_NoLabel.text += countNo.ToString();
            if (isgameover)
            {
                hist_HandIDLabel.text += handid;
            }
            else
            {
                // Before the game is over, the hand id column shows Start instead.
                hist_HandIDLabel.text += action;
            }
            hist_ResultLabel.text += histResult;
            hist_PlayPositionLabel.text += getAllTableBets();
            hist_TotalBetLabel.text += totalBet;
            hist_WonLabel.text += winAmount;
        }
        if (prevstate == 2)
        {
            // The ?? lines keep the column text as it is unless it is null, so this cell stays
            // empty.
            hist_NoLabel.text = hist_NoLabel.text ?? "";
            if (isgameover)
            {
                hist_HandIDLabel.text += handid;
            }
            else
            {
                hist_HandIDLabel.text = hist_HandIDLabel.text ?? "";
            }
            hist_ResultLabel.text += histResult;
            hist_PlayPositionLabel.text += action;
            hist_TotalBetLabel.text += doubleUpBet;
            hist_WonLabel.text += winAmount;
        }
        if (prevstate == 1 || prevstate == 3)
        {
            if (prevstate == 1)
            {
                action = "Taken";
            }
            if (prevstate == 3)
            {
                action = "Jackpot";
            }
            hist_NoLabel.text = hist_NoLabel.text ?? "";
            if (isgameover)
            {
                hist_HandIDLabel.text += handid;
            }
            else
            {
                hist_HandIDLabel.text = hist_HandIDLabel.text ?? "";
            }

            hist_ResultLabel.text = hist_ResultLabel.text ?? "";
            hist_PlayPositionLabel.text += action;
            hist_TotalBetLabel.text += "--";
            hist_WonLabel.text += takeTemp;
        }
        hist_NoLabel.text += '\n';
        hist_HandIDLabel.text += '\n';
        hist_ResultLabel.text += '\n';
        hist_PlayPositionLabel.text += '\n';
        hist_TotalBetLabel.text += '\n';
        hist_WonLabel.text += '\n';
        flag = 1;
        // The last hand id also appears on the main screen; placing a new bet clears it.
        handidtext.text = handid;
    }
    //History Window
    public void ShowHistory()
    {
        // Refused while a refresh is waiting. Opening history closes the rules window first,
        // because both share isWindowopend.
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
    }
    public void HideHistory()
    {
        m_gHistory.SetActive(false);
        isWindowopend = false;
    }
    /// <summary>
    /// Lists the staked tables as number-stake pairs joined by commas, so tbet1 5 and tbet3 2 give
    /// 1-5,3-2. count decides whether a comma is needed, and no stakes give an empty string.
    /// </summary>
    private string getAllTableBets()
    {
        string bets = "";
        int count = 0;
        if (tbet1 > 0)
        {
            bets = "1-" + tbet1;
            count += 1;
        }
        if (tbet2 > 0)
        {
            if (count > 0)
            {
                bets = bets + ",2-" + tbet2; ;
            }
            else
            {
                bets = "2-" + tbet2;
            }
            count += 1;
        }
        if (tbet3 > 0)
        {
            if (count > 0)
            {
                bets = bets + ",3-" + tbet3;
            }
            else
            {
                bets = "3-" + tbet3;
            }
            count += 1;
        }
        if (tbet4 > 0)
        {
            if (count > 0)
            {
                bets = bets + ",4-" + tbet4;
            }
            else
            {
                bets = "4-" + tbet4;
            }
            count += 1;
        }
        if (tbet5 > 0)
        {
            if (count > 0)
            {
                bets = bets + ",5-" + tbet5;
            }
            else
            {
                bets = "5-" + tbet5;
            }
            count += 1;
        }
        if (tbet6 > 0)
        {
            if (count > 0)
            {
                bets = bets + ",6-" + tbet6;
            }
            else
            {
                bets = "6-" + tbet6;
            }
        }
        return bets;
    }
    //alert msg
    public void ShowTweenLabel(string label)
    {
        // Shows a message that hides itself after 2 seconds.
        showAlertBox(label, 1);
    }

    void hideAlertBox()
    {
        AlertBox.SetActive(false);
        AlertLabel.GetComponent<Text>().text = "";
    }

    /// <summary>
    /// Type 1 starts the 2-second hide. Other types, such as the network alert, stay up until
    /// hidden or replaced.
    /// </summary>
    void showAlertBox(string msg, int type)
    {
        AlertBox.SetActive(true);
        AlertLabel.GetComponent<Text>().text = msg;
        if (type == 1)
        {
            StartCoroutine(HideAlert());
        }

    }
    IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(2.0f);
        hideAlertBox();
    }
    //RefreshChips
    public void RefreshChips()
    {
        // Accepts the pending refresh through stopBlinkRefresh.
        stopBlinkRefresh();
    }
    void strtBlinkRefresh()
    {
        RefreshButton.SetActive(true);
        StartCoroutine("blinkRefreshButton");
    }
    /// <summary>
    /// Adds the pending refresh to dBalance, sets it back to zero and clears both refresh flags so
    /// betting can resume.
    /// </summary>
    void stopBlinkRefresh()
    {
        StopCoroutine("blinkRefreshButton");

        isRefreshChips = false;
        RefreshButton.SetActive(false);
        dBalance += refreshAmt;
        refreshAmt = 0;
        balanceLabel.text = String.Format("{0:0.00}", dBalance) + "";
        isRefreshTaken = false;
    }

    /// <summary>
    /// Alternates green and yellow every 0.4 s until stopped.
    /// </summary>
    private IEnumerator blinkRefreshButton()
    {
        float timer = 0.0f;
        timer += Time.deltaTime;
        while (timer > 0.0f)
        {
            RefreshButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("Btn_Green");
            yield return new WaitForSeconds(0.4f);
            RefreshButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("Btn_Yellow");
            yield return new WaitForSeconds(0.4f);
        }
    }

    /// <summary>
    /// Alternates green and pink every 0.4 s until stopBlinkJackpot stops it.
    /// </summary>
    private IEnumerator blinkJackpotButton()
    {
        float timer = 0.0f;
        timer += Time.deltaTime;
        while (timer > 0.0f)
        {
            jackpotButton.gameObject.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("Btn_Green");
            yield return new WaitForSeconds(0.4f);
            jackpotButton.gameObject.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("Btn_Pink");
            yield return new WaitForSeconds(0.4f);
        }
    }

    /// <summary>
    /// While disconnected, shows a lasting alert and starts reLoadLoginScreen. Because FixedUpdate
    /// calls this on every physics step, a new coroutine starts on each step until the scene
    /// changes.
    /// </summary>
    void checkNetWork()
    {

        if (!sfxServer.IsConnected)
        {
            showAlertBox("Please Wait Network is not Responding", 2);
            StartCoroutine(reLoadLoginScreen());
        }
    }
    /// <summary>
    /// After 3 s, shows a re-login message and loads scene 0 with Application.LoadLevel.
    /// </summary>
    IEnumerator reLoadLoginScreen()
    {
        yield return new WaitForSeconds(3.0f);
        showAlertBox("ReLogin Again", 1);
        Application.LoadLevel(0);
    }
    /// <summary>
    /// Checks the connection on every physics step.
    /// </summary>
    void FixedUpdate()
    {
        checkNetWork();
    }

}
