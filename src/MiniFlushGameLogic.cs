/*
 * Client-side table controller for a five-seat card game with a dealer hand, driven by
 * SmartFoxServer extension messages. Start joins the table as an observer and registers
 * OnGameMoveResponse. Each E307 message is parsed from JSON into activeMr; then updateUserDetails
 * redraws the seats and other players' chips, handleMsgType reacts to the message type, and the
 * gameon branch decides whether deal or play controls appear. Local bets go through the
 * AddSFSBetObject overloads, which check limits and balance and keep allBets (the request payload)
 * and allBetsInfo (the chip objects) aligned by index until sendDealRequest serializes them.
 * Dealing, revealing and folding run as coroutines over per-seat card lists, and Update counts
 * down timerNgTot for the start or reset banner and the turn timer.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using Newtonsoft.Json;
using Extensions;
using System.Linq;
using Custom.beans;
using TMPro;

/// <summary>
/// The MiniFlushGameLogic class contains all the game logic that governs the behaviour of the game.
/// It extends the MiniFlushGameManager class because MiniFlushGameManager has properties and methods
/// that are common to all games.
/// </summary>
public class MiniFlushGameLogic : MiniFlushGameManager
{
    Sfs2X.Entities.Data.ISFSObject obj = new Sfs2X.Entities.Data.SFSObject();
    Sfs2X.Entities.Data.ISFSArray temparr = new Sfs2X.Entities.Data.SFSArray();

    private int currentTurnPosition = -1;
    private string currentTurnUser = "";
    private bool playSentFlag;
    private bool dealSentFlag;
	private bool dealCardsShownFlag;
    private const string joinTableCode_ = "64";
    public Text userid;
    public Text pchips;
    public Text handid;
    /// <summary>
    /// Stays true until the local user presses deal. While it is true, clearAllBets refunds
    /// totalBet to the displayed balance. processMoveResponse shows the hand id only once it is
    /// false.
    /// </summary>
    private bool bIsnewBet = true;
    List<User> GameOverUsersList = new List<User>();
    /// <summary>
    /// Seat-to-user snapshot taken in dealGameWhenPlay for seats whose cards are not all hidden.
    /// dealGameWhenGameover reads card names from it rather than from the latest message. Cleared
    /// in clearAllBets.
    /// </summary>
    Dictionary<int, User> GameOverUsersListDict = new Dictionary<int, User>();
    /// <summary>
    /// Seats whose cards have already been flipped face up this round. It is checked before each
    /// reveal so that a seat's cards start their rotation at most once, and it is cleared in
    /// clearAllBets.
    /// </summary>
    Dictionary<int, bool> UserRotationStateDict = new Dictionary<int, bool>();
    Dictionary<int, bool> UserRotationStateDict2 = new Dictionary<int, bool>();
    /// <summary>
    /// Maps seat to folded flag. setUpFoldDictionary adds false for each occupied seat on
    /// PLAY_FOLD, the fold handlers set the local seat to true, and the reveal methods skip seats
    /// marked true. It is read with the indexer, so the PLAY_FOLD entries are expected to exist
    /// before the PLAY or GAMEOVER reveals run.
    /// </summary>
    Dictionary<int, bool> UserRotationStateDictWhenFold = new Dictionary<int, bool>();
    private int historyCount ;

    public bool SelfTurn
    {
        get { return selfTurn; }
        set { selfTurn = value; }
    }
    private bool selfTurn;


    public Text betText;
    public Text winText;

    public string CurrentTurnUser
    {
        get
        {
            return currentTurnUser;
        }

        set
        {
            currentTurnUser = value;
        }
    }

    public int CurrentTurnPosition
    {
        get
        {
            return currentTurnPosition;
        }

        set
        {
            currentTurnPosition = value;
        }
    }

    public int totPlayers;
    public GameObject chipPrefab,cardPrefab;


    /// <summary>
    /// Card landing anchors: indexes 0 to 4 are seats and index 5 is the dealer in
    /// DistributeCardToDeck. Each anchor is shifted sideways after a card lands so the next card
    /// sits beside it; resetDeckArrayPos moves them back.
    /// </summary>
    public GameObject[] availDeckArray;
    /// <summary>
    /// Card objects in dealing order. Index j in a list matches the j-th name from the dealer or
    /// user card string when cards are revealed.
    /// </summary>
    List<GameObject> deckCards = new List<GameObject>();
    List<GameObject> player1Cards = new List<GameObject>();
    List<GameObject> player2Cards = new List<GameObject>();
    List<GameObject> player3Cards = new List<GameObject>();
    List<GameObject> player4Cards = new List<GameObject>();
    List<GameObject> player5Cards = new List<GameObject>();
    string dealerCards = "";

    Vector3[] duplicateDeckArray;
    public float chipDistributionTime;
    public float cardDistributionTime;
    private GameObject selfPlayer;
    GameObject[] deckObj;
    List<GameObject> availDeckList;
    bool isUserRotated = false;
    /// <summary>
    /// Per-seat bet areas indexed by seat 0 to 4. allowTOBet and allowBetTurn toggle them, and
    /// disableDealButtons hides all of them.
    /// </summary>
    public List<GameObject> betArea = new List<GameObject>();
    public List<GameObject> avatars = new List<GameObject>();
    public List<GameObject> openSeats = new List<GameObject>();
    bool initBool;
    Sfs2X.Entities.Data.ISFSObject temp;
    int currentUserPos = -1;
    int bettingUserPos = -1;
    public GameObject playButton, dealButton, foldButton, lowButton, highButton, lfButton, clearButton, rejoinButton;
    public User[] usersDetails = new User[5];
    public List<GameObject> timerOnPosition = new List<GameObject>();
    public List<GameObject> timerbg = new List<GameObject>();

    /// <summary>
    /// Maps seat number to a comma-separated triple of betRegions indexes in ante, low, high order,
    /// filled by addBetRegions. For example, seat 2 maps to 6,7,8, the same seat*3+type layout that
    /// otherPlayersBets and AnteBetPlacement compute directly.
    /// </summary>
    IDictionary<int, string> Bets = new Dictionary<int, string>();

    MoveResponse activeMr = new MoveResponse();
    bool[] playerBetPlaced = new bool[5];
    public GameObject otherScript;
    BingoAtlas bingoAtlas;

    string loggedUser = "";
    private string playChips = "0";
    private string realChips = "0";

    public AudioClip cardSound;
    public AudioClip beepSound;
    public AudioClip clipSound;
    public AudioClip trySound;
    public AudioClip winSound;
    public AudioClip countDownSound;

    private GameObject AlertBox;
    private GameObject AlertLabel;
    public Text alert;

    private bool individualMaxFlag;
    private bool totalMaxFlag;
    private bool gameon;
    private Transform placement;

    [SerializeField]
    private GameObject announcementBG;
    [SerializeField]
    private Text announcementMsg;
    public Text startGameCount;

    private int playerPosition;
    private double timerNgTot;
    private TableDetails selectedTable;
    private bool rcSentFlag;
    private MoveResponse prevMr;
    public Text statusMsg;

    /// <summary>
    /// Indexed as seat*3 plus bet type (0 ante, 1 low, 2 high), so the high region of seat 4 is
    /// index 14.
    /// </summary>
    [SerializeField]
    private MiniFlushBets[] betRegions;
    /// <summary>
    /// Local ante total. It is raised only by ante chips of 500 or more, before validation, and
    /// reduced again when CheckForOverrideBet refuses such a chip. clearAllBets sets it to 0 and
    /// game over sets it to -1. dealRequest needs it above zero, and sendPlayRequest sends and
    /// deducts it as the play amount.
    /// </summary>
    private double anteAmt;

    public Text m_lNoLabel;
    public Text m_lHandIDLabel;
    public Text m_lPlayLabel;
    public Text m_lWonLabel;
    private string m_sWon;
    private string m_sHandID;
    private int hisFlag;

    private User loggedUserObj;
    private int[] vactions;
    private bool gameTimerFlag;
    private bool timebankTimerFlag;
    private string[] dealerCardsArray;
    private bool firstTime;
    private int leftUser;
    private bool isMyPlayRequest;
    private int dealCardShownFlagFirstTime;
    /// <summary>
    /// Static, so the value is shared across instances of this component. It is set by the first
    /// qualifying ante chip and cleared in clearAllBets; low and high bets are refused while it is
    /// false.
    /// </summary>
    private static bool anteAmtPlaced;
    private bool isDirty;
    private bool rotationComplete;
    private bool foldedFlag;

    /// <summary>
    /// Per-seat switch for whether activateTimerCount may show that seat's timer object; the text
    /// and fill are updated either way. JOIN_TABLE sets all five back to true.
    /// </summary>
    private bool[] timerFlag = new bool[] { true, true, true, true, true };
    private int dealerPosition = -1;
    private int mfPlayerPosition = -1;
    private List<User> prevUserList = new List<User>();
    private List<User> newUserListAfterLeft = new List<User>();
    private List<User> LeftUserList1 = new List<User>();
    private List<User> LeftUserList2 = new List<User>();
    private List<User> LeftUserList = new List<User>();
    private Vector3 chipPos1 = Vector3.zero;
    private Vector3 chipPos = Vector3.zero;
    /// <summary>
    /// Points at whichever bet info list last received a bet, allBetsInfo or dummyAllBetsInfo; it
    /// does not copy it. responseOnLeftTable uses it to remove a departing seat's chips.
    /// </summary>
    private List<betInfo> cachBetinfo = new List<betInfo>();

    #region METHODS

    public GameObject[] winEffect;
    public GameObject[] InfoStatus;
    public TextMeshProUGUI[] InfoStatusTxt;

    /// <summary>
    /// Message type of the latest E307 response. handleMsgType, GetAnnouncementMsg and resetTable
    /// branch on it.
    /// </summary>
    private int activeMsgType
    {
        get
        {
            return activeMr.tableDetails.msgType;
        }
    }

    private void Awake()
    {
    }
    /// <summary>
    /// Setup order matters. networkManager and sfxServer are fetched first because the join request
    /// and the listener use them, and addBetRegions must fill Bets before any bet can be placed.
    /// The observer join is sent only while rcSentFlag is still false.
    /// </summary>
    protected override void Start()
    {
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager")
                             .GetComponent<NetworkManager>();
        sfxServer = networkManager.SfxServer;

        if (!rcSentFlag)
        {
            sendJoinTableRequest();
        }

        userid.text = networkManager.userID + "";
        pchips.text = networkManager.DRealChips + "";

        // Register response handler
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        GetComponent<AudioSource>().clip = cardSound;
        UnityEngine.Debug.Log("selected table id is: " + networkManager.TableId);
        selectedTable = networkManager.SelectedTable;

        StartCoroutine(GetBalance());
        initAnimationRelatedCode();
        disableDealButtons(false);
        disablePlayButtons(false);
        announcementBG.SetActive(false);
       
        placement = GameObject.Find("BetRegion").transform;
        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();
        dummyAllBets = new SFSArray();
        dummyAllBetsInfo = new List<betInfo>();

        UnityEngine.Debug.Log("avail pos is " + availDeckArray[3].transform.position.ToString());

        ResetPlayerBetsPlaced();

        try
        {
            AlertBox = GameObject.Find("AlertBox");
            AlertLabel = GameObject.Find("AlertMsg");
        }
        catch (Exception) { }
        // Deactivated only after the lookups, since GameObject.Find returns active objects only.
        // showAlert and hideAlertBox reuse these cached references.
        AlertBox.SetActive(false);

        // Set Table Limit to 1 million
        maxTotalBetLimit = 1000000;

        // A position of 5 or more with flag true shows every seat button with this label.
        openSeatsButton(true, "Take Seat",6);

        addBetRegions();

        HistoryWindow.SetActive(false);
        RulesWindow.SetActive(false);
        rejoinEnable(false);
        clearButton.SetActive(false);
    }
    /// <summary>
    /// Clears the table selection held by NetworkManager when this component is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        if (networkManager != null)
        {
            networkManager.SelectedTable = null;
        }
    }

    int count;
    bool hisCame;


    /// <summary>
    /// Runs every frame off timerNgTot, which checkAndSetInitialTimeBar and resetFlagsOnGameOver
    /// set from server values. Between rounds it shows the countdown banner and, once the count
    /// reaches zero, clears cards and bets on every frame. During a round it drives the turn timer
    /// of nextMovePos.
    /// </summary>
    void Update()
    {
        UnityEngine.Debug.Log("DealCardShown" + dealCardsShownFlag.ToString());
        UnityEngine.Debug.Log(string.Format("dbalance is{0} and fractbalance is{1} and double balance is {2}", dBalance, fractdBalance, double_dBalance));
        UnityEngine.Debug.Log("timer is" + activeMr.tableDetails.timerNG);
        if (!gameon)
        {
            if (timerNgTot > 0)
            {
                UnityEngine.Debug.Log("timePending" + activeMr.tableDetails.timebank);
                UnityEngine.Debug.Log("timerNG" + timerNgTot);
                timerNgTot -= Time.deltaTime;

                //send count down sounds
                gameCountDownTimerSound((int)timerNgTot);

                announcementBG.SetActive(true);
                startGameCount.text = ((int)timerNgTot) + "";
            }
            else
            {
                // This repeats on each frame after the countdown ends. clearAllBets zeroes
                // totalBet on its first run, so later calls refund nothing more.
                clearAllCards();
                clearAllBets();
                announcementBG.SetActive(false);

            }
            // Snapshot of the seated users taken while no round is running. responseOnLeftTable
            // compares a later list against it to find who left.
            prevUserList = activeMr.tableDetails.users;
        }
        else
        {
            announcementBG.SetActive(false);
            if (timerNgTot > 0)
            {
                timerNgTot -= Time.deltaTime;

            }
            if (activeMr.moveInfo.nextMovePos != -1)
            {
                // Shows the remaining whole seconds; for example, timerNgTot 17.6 displays 17.
                activateTimerCount(true, activeMr.moveInfo.nextMovePos, ((int)timerNgTot) + "");
            }

        }
    }

    private void ResetPlayerBetsPlaced()
    {
        playerBetPlaced.Populate<bool>(false);
    }

    /// <summary>
    /// The chip balance is kept as an integer part in dBalance and a fraction in fractdBalance. Bet
    /// math works on dBalance, and every display adds the fraction back.
    /// </summary>
    private double double_dBalance = 0, dBalance = 0, fractdBalance = 0;


    //For Testing purpose
    void test()
    {
        timerOnPosition[0].SetActive(true);
        StartCoroutine("timerStart");
    }

    //for delaring countdown sound
    int ttot = 8;
    /// <summary>
    /// Plays the countdown clip once each time the whole-second value changes. ttot remembers the
    /// last value, so going from 5.9 to 4.9 plays once, at the switch to 4.
    /// </summary>
    private void gameCountDownTimerSound(int t)
    {
        if (ttot != t)
        {
            GetComponent<AudioSource>().clip = countDownSound;
            GetComponent<AudioSource>().Play();
            ttot = t;
        }
    }

    
    /// <summary>
    /// Fills the first seat's timer ring over eight seconds. Each real-time second ttot drops by
    /// one and the fill becomes 1 - ttot/8, so ttot 6 gives 0.25. It loops until stopped and shares
    /// ttot with gameCountDownTimerSound.
    /// </summary>
    IEnumerator timerStart()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(1);
            ttot--;
            Debug.Log("test timer :" + ttot);
            timerbg[0].GetComponent<UnityEngine.UI.Image>().fillAmount = 1 - ttot / 8.0f;
        }
    }
    /// <summary>
    /// After a short wait, splits the server's real-chip balance into integer and fraction (1234.56
    /// gives dBalance 1234 and fractdBalance about 0.56) and shows it with two decimals. The format
    /// pads the integer part to at least two digits.
    /// </summary>
    IEnumerator GetBalance()
    {
        float time = 0.0f;

        yield return new WaitForSeconds(0.01f);
        time += Time.deltaTime;

        double_dBalance = networkManager.DRealChips;

        dBalance = (int)double_dBalance;
        fractdBalance = double_dBalance - dBalance;

        pchips.text = string.Format("{0:00.00}", dBalance + fractdBalance).ToString();
    }

    #region ButtonsSetup
    private bool isDealButtonVisible()
    {
        return dealButton.activeSelf;
    }

    /// <summary>
    /// Bet areas and timers are hidden whatever flag is, so showing the deal controls also needs
    /// allowTOBet afterwards, as processMoveResponse does. The clear button is only ever hidden
    /// here, never shown.
    /// </summary>
    private void disableDealButtons(bool flag)
    {
        dealButton.SetActive(flag);
        highButton.SetActive(flag);

        lowButton.SetActive(flag);
        disableAllBetAreas();
        disableTimerPositions();


        if (flag == false)
        {
            clearButton.SetActive(flag);
        }
    }

    private void disablePlayButtons(bool flag)
    {
        playButton.SetActive(flag);
        foldButton.SetActive(flag);
        lfButton.SetActive(flag);
    }

    #endregion

    /// <summary>
    /// Uses alert type 1, which hides itself and then calls onComplete.
    /// </summary>
    public void ShowTweenLabel(string label, System.Action onComplete = null)
    {
        showAlertBox(label, 1, onComplete);
    }

    private void hideAlertBox()
    {
        alert.text = "";
        AlertBox.SetActive(false);
        AlertLabel.GetComponent<Text>().text = "";
    }

    #region showBetInfo

    private void addBetRegions()
    {
        Bets.Add(0, "0,1,2");
        Bets.Add(1, "3,4,5");
        Bets.Add(2, "6,7,8");
        Bets.Add(3, "9,10,11");
        Bets.Add(4, "12,13,14");
    }

    /// <summary>
    /// Returns the seat's region triple, or an empty string when the seat has no entry, such as -1
    /// before a seat is taken. Split on commas, that empty string yields a single empty element.
    /// </summary>
    private string getNumbersList(int keyPos)
    {
        Debug.Log("key pos" + keyPos);
        string numBetPlaced = "";

        foreach (KeyValuePair<int, string> row in Bets)
        {
            if (row.Key == keyPos)
            {
                numBetPlaced = row.Value;
                break;
            }
        }
        Debug.Log("key pos value" + numBetPlaced);
        return numBetPlaced;

    }

    private string[] highLowNAntebetsList(MiniFlushBets betRegion, int pos)
    {
        string[] numberArr = getNumbersList(pos).Split(',');
        return numberArr;
    }
    #endregion

    #region localfunctions

    /// <summary>
    /// Acts only when flag is true and pos is at least 5, showing and relabelling every seat
    /// button. Any other call changes nothing.
    /// </summary>
    private void openSeatWithInactive(bool flag, string value,int pos)
    {
        if (flag == true && pos >= 5)
        {
            foreach (GameObject button in openSeats)
            {
                button.SetActive(flag);
                button.GetComponentInChildren<Text>().text = value;
                openSeats[pos].GetComponent<Button>().interactable = flag;
            }
            return;
        }
    }

    /// <summary>
    /// Has two modes. With pos of 5 or more and flag true, it shows and relabels every seat button.
    /// With pos below 5, it hides that seat's button and relabels and disables all the others,
    /// which is how taking a seat locks the rest. flag false with pos of 5 or more does nothing.
    /// </summary>
    private void openSeatsButton(bool flag, string value, int pos)
    {
        if (flag == true && pos >= 5)
        {
            foreach (GameObject button in openSeats)
            {
                button.SetActive(true);
                button.GetComponentInChildren<Text>().text = value;
            }
        }
        else if (pos < 5)
        {
            for (int i = 0; i < openSeats.Count; i++)
            {
                if (i == pos)
                {
                    openSeats[i].SetActive(false);
                }
                else
                {
                    openSeats[i].GetComponentInChildren<Text>().text = value;
                    openSeats[i].GetComponent<Button>().interactable = false;
                }
            }
        }
    }


    private void takeSeatButton(bool flag, int i)
    {
        if (i < 5)
        {
            openSeats[i].SetActive(flag);
        }
    }

    private void allowTOBet(bool flag, int i)
    {
        if (i < 5)
        {
            betArea[i].SetActive(flag);
        }
    }
    /// <summary>
    /// Leaves one seat's bet area active, the one at n. An n outside 0 to 4 hides all five.
    /// </summary>
    private void allowBetTurn(int n)
    {
        for (int i = 0; i < 5; i++)
        {
            if (i == n)
            {
                betArea[i].SetActive(true);
            }
            else
            {
                betArea[i].SetActive(false);
            }
        }
    }
    private void disableAllBetAreas()
    {
        for (int k = 0; k < 5; k++)
        {
            betArea[k].SetActive(false);
        }
    }

    /// <summary>
    /// A shown avatar is tinted blue for a waiting user and white otherwise, and the seat's
    /// take-seat button is set to the opposite of the avatar. Seats of 5 or more are ignored.
    /// Hiding callers pass -1 as state.
    /// </summary>
    private void showAvatar(bool flag, int i, int state)
    {
        if (i < 5)
        {
            Debug.LogError("Color Changed: "+state);
            avatars[i].SetActive(flag);
            if (flag)
            {
                if (state == (int)User.UserState.WAITING)
                {
                    avatars[i].GetComponent<UnityEngine.UI.Image>().color = Color.blue;
                }
                else
                {
                    avatars[i].GetComponent<UnityEngine.UI.Image>().color = Color.white;
                }
            }
            takeSeatButton(!flag, i);
        }
    }
    /// <summary>
    /// Red marks time-bank time, flagged by the last move string or by any timebank value other
    /// than -1; green is a normal turn. The fill is whole seconds over 30, so 15 seconds left fills
    /// half. Timers of all other seats are hidden afterwards, even when pos is 5 or more.
    /// </summary>
    private void activateTimerCount(bool flag, int pos, string value)
    {
        if (pos < 5)
        {
            if (timerFlag[pos])
            {
                timerOnPosition[pos].SetActive(flag);
            }

            timerOnPosition[pos].GetComponentInChildren<Text>().text = value;
            Image i = timerbg[pos].GetComponent<UnityEngine.UI.Image>();

            //here show color of timerbg
            if (((activeMr.tableDetails.lastMvStr).Equals("TimeBank")) || ((activeMr.tableDetails.timebank) != -1))
            {
                i.color = Color.red;
                i.fillAmount = (((int)timerNgTot) + 0.0f) / 30;
            }
            else
            {
                i.color = Color.green;
                i.fillAmount = (((int)timerNgTot) + 0.0f) / 30;
            }



        }

        for (int i = 0; i < 5; i++)
        {
            if (i != pos)
            {
                timerOnPosition[i].SetActive(false);
            }

        }
    }

    //disable all timer postions on screen
    private void disableTimerPositions()
    {
        for (int k = 0; k < 5; k++)
        {
            timerOnPosition[k].SetActive(false);
        }
    }

    #endregion

    #region PlayerActions
    /// <summary>
    /// Sends R64 with md made of table id, seat, JOIN_TABLE type, -1 and the user id text; seat 3
    /// gives tableId,3,type,-1,user. The other seat buttons are locked at once. The seat is
    /// recorded in playerPosition and userSelectedSeat, which later requests and the turn checks
    /// against nextMovePos rely on.
    /// </summary>
    public void takeSeat(int position)
    {

        int msgtype = (int)MsgTypes.JOIN_TABLE;
        openSeatsButton(false, "Open Seat", position);

        SFSObject reqObj = new SFSObject();
        string md = networkManager.TableId + "," + position.ToString() + "," + msgtype + ",-1," + userid.text;
        reqObj.PutUtfString("md", md);
        sfxServer.Send(new ExtensionRequest("R64", reqObj, sfxServer.LastJoinedRoom));
        playerPosition = position;
        Debug.LogError("[R64] Sending Take Seat Request: " + md);

        setUserSelectedSeat(position);
    }

    /// <summary>
    /// A deal is sent only when a positive ante has been placed. The flags below are set either
    /// way, and bIsnewBet false stops clearAllBets from refunding the bets.
    /// </summary>
    public void dealRequest()
    {
        if (anteAmt > 0)
        {
            sendDealRequest();
        }
        else
        {
            ShowTweenLabel("Please place Ante Amount");
        }
        Debug.Log("deal button pressed");
        statusMsg.text = "";
        bIsnewBet = false;
        wasPlaying = true;
    }

    public void playRequest()
    {
        sendPlayRequest();
        isMyPlayRequest = true;

        Debug.Log("play button pressed");
    }

    public void highRequest()
    {
        Debug.Log("high button pressed");
    }

    public void lowRequest()
    {
        
        Debug.Log("low button pressed");
    }

    /// <summary>
    /// Finds the local user by name among the first five user entries and turns their cards face
    /// down with the fold rotation, using the hidden card name xx. It marks the seat folded, stops
    /// at the first match, and then sends the LF request.
    /// </summary>
    public void lowNFoldRequest()
    {
        foldedFlag = true;
        for (int k = 0; k < 5; k++)
        {
            User obj = activeMr.tableDetails.users[k];
            List<GameObject> playerCardsList = getPlayerDeckByPos(obj.position);
            if(obj.name.Equals(userid.text))
            {
                UserRotationStateDictWhenFold[obj.position] = true;
                for (var i = 0; i < playerCardsList.Count; i++)
                {
                    //Rotate Card
                    try
                    {
                        Debug.LogError("milo play time cards called");
                        StartCoroutine(cardRotationWhenFold(playerCardsList[i], 5.0f, ("xx")));
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e);
                    }
                }

                break;
            }
        }
        sendLfRequest();
        Debug.Log("low and fold button pressed");
    }

    /// <summary>
    /// Does the same face-down flip as lowNFoldRequest, but the seat comes from currentUserPos
    /// rather than a name search, and the FOLD request is sent instead.
    /// </summary>
    public void foldRequest()
    {
        foldedFlag = true;


        List<GameObject> playerCardsList = getPlayerDeckByPos(currentUserPos);

        UserRotationStateDictWhenFold[currentUserPos] = true;
        for (var i = 0; i < playerCardsList.Count; i++)
        {
            //Rotate Card
            try
            {
                Debug.LogError("milo play time cards called");
                StartCoroutine(cardRotationWhenFold(playerCardsList[i], 5.0f, ("xx")));
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }


        sendFoldRequest();
        Debug.Log("fold button pressed");
    }


    /// <summary>
    /// Sends R1024 for the current seat and clears the local table right away, without waiting for
    /// the reply. rcSentFlag true keeps Start from sending another observer join.
    /// dealCardsShownFlag false lets the next DEAL message replay the dealing animation.
    /// </summary>
    public void rejoinRequest()
    {
        int msgtype = (int)MsgTypes.REJOIN_TABLE;
        rejoinEnable(false);

        string md = networkManager.TableId + "," + currentUserPos.ToString() + "," + msgtype
            + ",-1," + userid.text;


        Debug.LogError("[R1024] Rejoining Table Request: " + md);
        SFSObject obj = new SFSObject();
        obj.PutUtfString("md", md);

        rcSentFlag = true;
        sfxServer.Send(new ExtensionRequest("R1024", obj, sfxServer.LastJoinedRoom));

        clearAllCards();
        clearAllBets();
        resetDeckArrayPos();
        dummyClearAllBets();
        ClearAllAnimation();
        dealCardsShownFlag = false;
    }

    /// <summary>
    /// dealCardShownFlagFirstTime counts calls. Other seats' avatars are kept on the very first
    /// reset and cleared on every later one, and also whenever the active message is TJ_ALLOWED.
    /// historyCount returns to 0 so that the next round adds one history row.
    /// </summary>
    private void resetTable()
    {
        clearAllCards();
        clearAllBets();
        resetDeckArrayPos();

        if (dealCardShownFlagFirstTime != 0)
        {
            resetAvatarPositions();
        }

        if (activeMsgType.Equals((int)MiniFlushCode.MsgTypes.TJ_ALLOWED))
        {
            resetAvatarPositions();
        }
        dummyClearAllBets();
        dealCardsShownFlag = false;
        foldedFlag = false;

        ClearAllAnimation();
        historyCount = 0;
        dealCardShownFlagFirstTime++;
    }

    /// <summary>
    /// Hides every avatar except the local user's seat; with currentUserPos -1, all five are
    /// hidden.
    /// </summary>
    private void resetAvatarPositions()
    {
        for (int i = 0; i < 5; i++)
        {
            if (i != currentUserPos)
            {
                showAvatar(false,i,-1);
                openSeatWithInactive(true, "Open Seat", i);
            }
        }
    }

    //show rejoin button only after take seat event is done
    private void rejoinEnable(bool flag)
    {
        if (tookSeat)
        {
            rejoinButton.SetActive(flag);
        }
    }

    void showAlertBox(string msg, int type, System.Action onComplete)
    {
        alert.text = "Alert !";
        StartCoroutine(showAlert(1.5f, msg, type, onComplete));
    }

    /// <summary>
    /// The box stays up for _sec seconds. Type 1 then hides it after another 0.8 seconds and runs
    /// onComplete, so ShowTweenLabel callbacks fire about 2.3 seconds after the call. Other types
    /// leave the box visible and run no callback.
    /// </summary>
    IEnumerator showAlert(float _sec, string msg, int type, System.Action onComplete)
    {
        AlertLabel.GetComponent<Text>().text = msg;
        AlertBox.SetActive(true);
        yield return new WaitForSeconds(_sec);

        if (type == 1)
        {
            StartCoroutine(HideAlert(onComplete));
        }
    }
    IEnumerator HideAlert(System.Action onComplete)
    {
        yield return new WaitForSeconds(0.8f);
        hideAlertBox();
        onComplete?.Invoke();
    }
    /// <summary>
    /// R32 uses the same md layout as the other table requests: table id, seat, message type, -1,
    /// user id.
    /// </summary>
    private void sendLeaveTableRequest()
    {
        int msgtype = (int)MsgTypes.LEFT_TABLE;
        string md = networkManager.TableId + "," + playerPosition.ToString() + "," + msgtype
            + ",-1," + networkManager.userID;

        ISFSObject obj = new SFSObject();
        obj.PutUtfString("md", md);

        Debug.LogError("[R32] Leave Table Request: " + md + " | Scene: " +
            UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        sfxServer.Send(new ExtensionRequest("R32", obj, sfxServer.LastJoinedRoom));
    }

    /// <summary>
    /// R32 is sent before LeaveRoomRequest, so it goes to the table room while that is still the
    /// last joined room. reset then removes the response listener. tableOpened is static, so it is
    /// cleared for the next table this client opens.
    /// </summary>
    public void leaveGameScreen()
    {
        sendLeaveTableRequest();
        sfxServer.Send(new LeaveRoomRequest());
        sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
        reset();
       resetTable();
      
        tableOpened = false;
    }

    // RESET ALL FLAGS WHEN GAME OVER
    private void resetFlagsOnGameOver()
    {
        gameon = false;
        
        Debug.LogError("reset to "+ activeMr.tableDetails.resetTO);
        if (activeMr.tableDetails.resetTO > 0)
        {
            Debug.LogError("********** resetTO: " + activeMr.tableDetails.resetTO + " **********");
            // The +1 makes the banner start at the full value after truncation: resetTO 10 gives
            // 11, shown as 10 once the first frame subtracts a little.
            timerNgTot = activeMr.tableDetails.resetTO + 1;
            Debug.Log("TimerNgTot" + timerNgTot);
            announcementMsg.text = GetAnnouncementMsg();
        }
        else
        {
            timerNgTot = 0;
        }
        isCardsPlaced = false;
        dealSentFlag = false;
        playSentFlag = false;
        // With anteAmt at -1, dealRequest refuses a deal until clearAllBets sets it back to 0 and
        // a new ante is placed.
        anteAmt = -1;
        dealerCards = "";
        disableDealButtons(false);
        disablePlayButtons(false);
        statusMsg.text = "";
    }

    /// <summary>
    /// Unregisters the response handler; after this, extension responses no longer reach
    /// OnGameMoveResponse until Start registers it again.
    /// </summary>
    private void reset()
    {
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    #region Place Bet
    /// <summary>
    /// Chooses the region for the local seat by bet type: the first, second or third entry of the
    /// seat's triple for ante, low or high. For example, seat 1 with BETHIGH reads "3,4,5" and uses
    /// region 5. An unknown type leaves n at 0.
    /// </summary>
    public override void AddSFSBetObject(MiniFlushBets betRegion)
    {
        string[] numFromPosArr = highLowNAntebetsList(betRegion, currentUserPos);

        int type = (int)betRegion.betType;
        UnityEngine.Debug.Log("type is: " + type);
        bettingUserPos = currentUserPos;

        int n = 0;
        switch (betRegion.betType)
        {
            case MiniFlushBets.BetType.ANTE:
                n = int.Parse(numFromPosArr[0]);
                break;
            case MiniFlushBets.BetType.BETLOW:
                n = int.Parse(numFromPosArr[1]);
                break;
            case MiniFlushBets.BetType.BETHIGH:
                n = int.Parse(numFromPosArr[2]);
                break;
            default:
                UnityEngine.Debug.LogError("****************** Unknown Bet Type ******************");
                break;
        }

        // This overload uses the current betAmt, so a chip must already have been chosen with
        // AddChip or setBetAmt. The chosen region's own limits are passed on.
        AddSFSBetObject((int)betRegions[n].betType,
            betRegions[n].name,
            betRegions[n].transform.position,
            betRegions[n].minBetLimit,
            betRegions[n].maxBetLimit
        );
    }

    //Place Bet in Table
    public void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition,
        int _minBet, int _maxBet, double betAmount)
    {
        // betAmount becomes the shared betAmt that the five-argument overload reads. Ante chips of
        // 500 or more are added to anteAmt before validation, and the placement itself runs only
        // when checkValidness passes.
        betAmt = betAmount;
        if (_betType == 0 && betAmount >= 500)
        {
            anteAmtPlaced = true;
            anteAmt += betAmt;
            UnityEngine.Debug.Log("ANTE BET VALUE IS :"+betAmt);
        }

        if (checkValidness(_betType, _betPos, _minBet, _maxBet, betAmt))
        {
            AddSFSBetObject(_betType, _betPos, _betPosition, _minBet, _maxBet);
        }

    }
    /// <summary>
    /// Checks run in order: the chip against the region max, ante required before low or high, a
    /// reserve of twice the ante plus 100 (an ante of 1000 needs a balance of 2100), then the
    /// balance. An existing bet on the same region is merged by CheckForOverrideBet; otherwise a
    /// new entry is appended.
    /// </summary>
    public void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, int _minBet, int _maxBet)
    {
        double betAmt_ = betAmt;


        if (betAmt_ > _maxBet)
        {
            ShowTweenLabel("Max Bet Limit Reached! " + _maxBet);
            return;
        }

        if (_betType == 2 && anteAmtPlaced == false)
        {
            ShowTweenLabel("Please Place Ante Bet First!");
            return;
        }
        else if (_betType == 1 && anteAmtPlaced == false)
        {
            ShowTweenLabel("Please Place Ante Bet First!");
            return;
        }

        if (dBalance < anteAmt * 2 + 100)
        {
            ShowTweenLabel("Insufficient Balance To Place Bet");
            return;
        }

        UnityEngine.Debug.LogError(System.Reflection.MethodBase.GetCurrentMethod().Name +
            " - betType: " + _betType +
            " | betAmt: " + betAmt +
            " | betPosition: " + _betPosition +
            " | betPos: " + _betPos +
            " | dealCardsShownFlag: " + dealCardsShownFlag +
            " | minBet: " + _minBet +
            " | maxBet: " + _maxBet
        );

        // From here a negative balance is used by its absolute value.
        dBalance = dBalance < 0 ? dBalance * -1 : dBalance;

        if (betAmt_ > dBalance)
        {
            // A chip larger than the balance is cut down to the whole balance when the region
            // total plus the balance would exceed the region minimum. With balance 300, chip 500,
            // nothing placed yet and minimum 20, 300 is placed.
            if (getBetAmtOnPos(_betType, _betPos) + dBalance > _minBet)
            {
                betAmt_ = dBalance;
            }
            else
            {
                ShowTweenLabel("Insufficient balance to play dBalance " +  dBalance + "\t amt " + betAmt_);
                return;
            }
        }

        if (!CheckForOverrideBet(_betPos, _betType, betAmt_, _maxBet, _betPosition))
        {

            if (totalBet + betAmt_ > maxTotalBetLimit)
            {
                ShowTweenLabel("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip"); return;
            }
            else
            {
                totalBet = totalBet + betAmt_;
                if (totalBet > maxTotalBetLimit)
                {
                    betAmt_ = maxTotalBetLimit - (totalBet - betAmt_);
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                    ShowTweenLabel("Max Bet Limit Reached!");
                }

                // ----- Play Sound -----
                GetComponent<AudioSource>().clip = clipSound;
                GetComponent<AudioSource>().Play();

                totalBetLabel.text = totalBet + "";
                dBalance = dBalance - betAmt_;
                pchips.text = string.Format("{0:00.00}", dBalance + fractdBalance).ToString();

                chipPos = _betPosition;
                // The amount is drawn as a denomination breakup, stacked upward from the region's
                // position by InstantiateChip.
                List<double> breakup = FindChips(betAmt_);
                List<Transform> chips_ = new List<Transform>();
                foreach (double item in breakup)
                {
                    chips_.Add(InstantiateChip(item, pfChipPlaced));
                }

                // ----- Log Seleted Bet -----
                allBetsInfo.Add(new betInfo(chips_, null, _maxBet, bettingUserPos));
                cachBetinfo = allBetsInfo;
                SFSObject bet = CreateBetObject(_betType, _betPos, betAmt_, _maxBet, bettingUserPos);
                allBets.AddSFSObject(bet);

                // The clear button is offered only before the deal request has gone out.
                if (dealSentFlag == false)
                {
                    clearButton.SetActive(true);
                }

            }
        }
    }

    /// <summary>
    /// Key names for type, region, amount and limit come from fields inherited from the base class.
    /// The seat is stored under upos so that bets can be told apart by seat.
    /// </summary>
    private SFSObject CreateBetObject(int _betType, string _betPos, double amt, int _maxBet, int _userPos)
    {
        SFSObject bet = new SFSObject();
        bet.PutInt(betType, _betType);
        bet.PutUtfString(betPosition, _betPos);
        bet.PutDouble(betAmount, amt);
        bet.PutInt(maxbetlimit, _maxBet);
        bet.PutInt("upos", _userPos);
        return bet;
    }
    private int getBettingPos()
    {
        // Falls back to the local seat when no betting seat has been set.
        if (bettingUserPos != -1)
        {
            return bettingUserPos;
        }
        return currentUserPos;
    }
    /// <summary>
    /// Draws a bet that the server reports for another seat. Unlike the local path there are no
    /// limit or balance checks. The seat comes from bettingUserPos, which updateUserDetails sets
    /// before calling.
    /// </summary>
    public void dummyAddSFSBetObject(MiniFlushBets betRegion, double bets, int ipos)
    {
        dummyAddSFSBetObject((int)betRegion.betType,
           betRegion.name,
           betRegion.transform.position,
           betRegion.minBetLimit,
           betRegion.maxBetLimit, bets
       );
    }

    public void dummyAddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, int _minBet, int _maxBet, double bet)
    {
        betAmt = bet;
        double betAmt_ = betAmt;

        if (!CheckForOverrideBetOther(_betPos, _betType, betAmt_, _maxBet, _betPosition))
        {
            // ----- Play Sound -----
            GetComponent<AudioSource>().clip = clipSound;
            GetComponent<AudioSource>().Play();

            Debug.Log("chip is :" + betAmt_);
            // Other players' chips stack from chipPos1, kept apart from chipPos so that a local
            // bet keeps its own stacking point.
            chipPos1 = _betPosition;
            List<double> breakup = FindChips(betAmt_);
            List<Transform> chips_ = new List<Transform>();
            foreach (double item in breakup)
            {
                chips_.Add(InstantiateChipOther(item, pfChipPlaced));
            }

            // ----- Log Seleted Bet -----
            dummyAllBetsInfo.Add(new betInfo(chips_, null, _maxBet, bettingUserPos));
            cachBetinfo = dummyAllBetsInfo;
            SFSObject betObj = CreateBetObject(_betType, _betPos, betAmt_, _maxBet, bettingUserPos);
            dummyAllBets.AddSFSObject(betObj);
        }
    }

    /// <summary>
    /// Returns true when nothing more should be drawn: either the seat is the local user's, whose
    /// chips come from the local bet path, or an entry for the same region, type and seat existed
    /// and has been redrawn. The new amount replaces the old one instead of adding to it, so a seat
    /// reported with 300 and then 500 shows 500 in chips. False means the caller appends a new
    /// entry.
    /// </summary>
    private bool CheckForOverrideBetOther(string _betPos, int _betType, double amt, int _maxBet, Vector3 _betPosition)
    {
        if (bettingUserPos == currentUserPos)
        {
            return true;
        }
        SFSObject placedBet = new SFSObject();
        for (int i = 0; i < dummyAllBets.Size(); i++)
        {
            placedBet = (SFSObject)dummyAllBets.GetSFSObject(i);

            if ((_betPos == placedBet.GetUtfString(betPosition)) &&
                (_betType == placedBet.GetInt(betType)) &&
                (bettingUserPos == placedBet.GetInt("upos")))
            {
                removePlacedChips(dummyAllBetsInfo, i);
                chipPos1 = _betPosition;
                List<double> breakup = FindChips(amt);
                List<Transform> chips_ = new List<Transform>();
                foreach (double item in breakup)
                {
                    chips_.Add(InstantiateChipOther(item, pfChipPlaced));
                }
                dummyAllBetsInfo[i] = new betInfo(chips_, null, _maxBet, bettingUserPos);
                dummyAllBets.GetSFSObject(i).PutDouble(betAmount, amt);
                dummyAllBets.GetSFSObject(i).PutInt("upos", bettingUserPos);
                // ----- Play Sound -----
                GetComponent<AudioSource>().clip = clipSound;
                GetComponent<AudioSource>().Play();
                return true;
            }
        }


        return false;
    }

    /// <summary>
    /// Merges a local chip into an existing bet on the same region and type, and returns true
    /// whether it merged or refused. False means no such bet exists yet and the caller appends one.
    /// It refuses when the region is at its max or the table is flagged full, or when adding the
    /// chip would pass the table total, the table limit or the region max. A refused ante chip of
    /// 500 or more is taken back out of anteAmt.
    /// </summary>
    private bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet, Vector3 _betPosition)
    {

        double overRiddenbetAmt = 0;

        individualMaxFlag = false;
        totalMaxFlag = false;

        double doubleTotalBet = totalBet;

        for (int i = 0; i < allBets.Size(); i++)
        {
            double holdAmount = 0;
            SFSObject placedBet = (SFSObject)allBets.GetSFSObject(i);
            if ((_betPos == placedBet.GetUtfString(betPosition)) &&
                (_betType == placedBet.GetInt(betType)))
            {
                if ((placedBet.GetDouble(betAmount) == _maxBet) || (bIsTableMaxBetLimit == true))
                {
                    ShowTweenLabel("Max Bet Limit Reached!");
                    return true;
                }

                double tempAmount = amt;
                holdAmount = placedBet.GetDouble(betAmount);
                // From here amt is the new region total (old amount plus chip), while tempAmount
                // is the chip alone. The table total check adds the chip alone, the other limit
                // checks compare the region total; totalBet grows by the chip only.
                amt = amt + placedBet.GetDouble(betAmount);

                Debug.LogError("CheckForOverrideBet - amt: " + amt + " | maxTotalBetLimit: " + maxTotalBetLimit + " | _maxBet: " + _maxBet);

                if (tempAmount + doubleTotalBet > maxTotalBetLimit)
                {
                    ShowTweenLabel("Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!"); if (_betType == 0 && betAmt >= 500) anteAmt -= betAmt;
                    return true;
                }

                if (amt > maxTotalBetLimit)
                {
                    ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!"); if (_betType == 0 && betAmt >= 500) anteAmt -= betAmt;
                    return true;
                }
                if (amt > _maxBet)
                {
                    ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!"); if (_betType == 0 && betAmt >= 500) anteAmt -= betAmt;
                    return true;
                }

                // Example: the region holds 100, the chip is 500, totalBet is 100, and the limits
                // are 10000 and 1000000. amt becomes 600, doubleTotalBet 600 becomes totalBet,
                // dBalance drops by 500, and the region is redrawn as chips 500 and 100.
                doubleTotalBet = doubleTotalBet + tempAmount;

                if (doubleTotalBet > maxTotalBetLimit)
                {
                    if (individualMaxFlag == false)
                    {
                        overRiddenbetAmt = _maxBet - totalBet;
                        amt = overRiddenbetAmt + holdAmount;
                    }

                    ShowTweenLabel("amt: " + amt + " | TempAmt: " + tempAmount + " | totalBet: " + totalBet + " | holdAmount: " + holdAmount);

                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                    totalMaxFlag = true;
                }
                else
                {
                    totalBet = doubleTotalBet;
                }

                if (individualMaxFlag == true)
                {
                    dBalance = dBalance - tempAmount;
                }
                else if (totalMaxFlag == true)
                {
                    dBalance = dBalance - overRiddenbetAmt;
                }
                else
                {
                    dBalance = dBalance - tempAmount;
                }

                pchips.text = string.Format("{0:00.00}", dBalance + fractdBalance).ToString();
                totalBetLabel.text = totalBet + "";

                // The old chips of entry i are destroyed and replaced in place at the same index,
                // which keeps allBets and allBetsInfo aligned.
                removePlacedChips(allBetsInfo, i);
                chipPos = _betPosition;

                List<double> breakup = FindChips(amt);
                List<Transform> chips_ = new List<Transform>();
                foreach (double item in breakup)
                {
                    chips_.Add(InstantiateChip(item, pfChipPlaced));
                }
                allBetsInfo[i] = new betInfo(chips_, null, _maxBet, currentUserPos);
                allBets.GetSFSObject(i).PutDouble(betAmount, amt);
                allBets.GetSFSObject(i).PutInt("upos", currentUserPos);

                // ----- Play Sound -----
                GetComponent<AudioSource>().clip = clipSound;
                GetComponent<AudioSource>().Play();

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// isDirty is shared with the rules window, so only one of the two panels can be opened at a
    /// time. The matching Hide call releases it.
    /// </summary>
    public void ShowHistory()
    {
        if (isDirty)
            return;
        isDirty = true;

        DisplayHistory(true);
    }

    public void HideHistory()
    {
        DisplayHistory(false);

        isDirty = false;
    }
    private void DisplayHistory(bool bShow)
    {
        HistoryWindow.SetActive(bShow);
    }
    public void ShowRules()
    {
        if (isDirty)
            return;
        isDirty = true;

        DisplayRules(true);
    }

    public void HideRules()
    {
        DisplayRules(false);

        isDirty = false;
    }

    private void DisplayRules(bool bShow)
    {
        RulesWindow.SetActive(bShow);
    }
    /// <summary>
    /// _chip is a 1-based index into betChips. The chosen button is disabled to mark it selected
    /// and the previous one is re-enabled; lastBetChip -1 means no chip was chosen yet. betAmt and
    /// selectedBetAmt both take the chip value.
    /// </summary>
    private void AddChip(int _amt, int _chip)
    {
        betAmt = _amt;
        selectedBetAmt = _amt;

        if (lastBetChip != -1)
            betChips[lastBetChip - 1].interactable = true;

        lastBetChip = _chip;
        betChips[lastBetChip - 1].interactable = false;
    }

    /// <summary>
    /// Each button handler pairs a chip value with its betChips slot, for example 500 with slot 7.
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

    public void AddChip20()
    {
        AddChip(20, 4);
    }

    public void AddChip50()
    {
        AddChip(50, 5);
    }

    public void AddChip100()
    {
        AddChip(100, 6);
    }

    public void AddChip500()
    {
        AddChip(500, 7);
    }

    public void AddChip1k()
    {
        AddChip(1000, 8);
    }

    public void AddChip2k()
    {
        AddChip(2000, 9);
    }

    public void AddChip3k()
    {
        AddChip(3000, 10);
    }

    public void AddChip5k()
    {
        AddChip(5000, 11);
    }

    #endregion
    #endregion
    /// <summary>
    /// Destroys the chip objects of entry i but keeps the entry, which callers overwrite at the
    /// same index. An index out of range is caught and logged.
    /// </summary>
    private void removePlacedChips(List<betInfo> allBetsInfo, int i)
    {
        Debug.LogError("removePlacedChips: " + i + " | bets: " + allBetsInfo.Count);
        try
        {
            foreach (Transform item in allBetsInfo[i].chipsPlaced)
            {
                Destroy(item.gameObject);
            }
        }
        catch (Exception)
        {
            Debug.Log("while removing error");
        }
    }

    /// <summary>
    /// Destroys the chips of every entry tagged with this seat; the entries stay in the list.
    /// </summary>
    private void removeChipPlacedAtUserPos(List<betInfo> otherBetsInfo, int userPos)
    {
        foreach (betInfo info in otherBetsInfo)
        {
            if (userPos == info.userPosition)
            {
                foreach (Transform item in info.chipsPlaced)
                {
                    Destroy(item.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// The sprite is the one in SpriteChips whose name is the amount as text, so 500 looks for
    /// "500"; Enumerable.First throws when none matches. Each chip is placed at chipPos, and
    /// chipPos then moves up 3 units so successive chips stack.
    /// </summary>
    private Transform InstantiateChip(double betamt, Transform pfChip)
    {
        Transform chip = Instantiate(pfChip);
        chip.GetComponent<UnityEngine.UI.Image>().sprite = SpriteChips.First(x => x.name.Equals(betamt + ""));
        chip.SetParent(placement, false);
        chip.localScale = Vector3.one;
        chip.position = chipPos;
        chipPos.Set(chipPos.x, chipPos.y + 3f, chipPos.z);
        chip.localEulerAngles = Vector3.zero;
        return chip;
    }
    /// <summary>
    /// Works like InstantiateChip, but stacks from chipPos1 for other players' bets.
    /// </summary>
    private Transform InstantiateChipOther(double betamt, Transform pfChip)
    {
        Transform chip = Instantiate(pfChip);
        chip.GetComponent<UnityEngine.UI.Image>().sprite = SpriteChips.First(x => x.name.Equals(betamt + ""));
        chip.SetParent(placement, false);
        chip.localScale = Vector3.one;
        chip.position = chipPos1;
        chipPos1.Set(chipPos1.x, chipPos1.y + 3f, chipPos1.z);
        chip.localEulerAngles = Vector3.zero;
        return chip;
    }

    // Breaks a bet amount into chip denominations, largest first
    private List<double> FindChips(double betamt)
    {
        List<double> chips = new List<double>() { 10, 100, 500, 1000, 2000, 3000, 5000 };
        List<double> breakup = new List<double>();

        // Greedy loop: after taking a chip, i++ cancels the loop's i-- so the same denomination is
        // tried again. For 1600: 1000 leaves 600, 1000 fails, 500 leaves 100, 500 fails, 100
        // leaves 0 and the loop stops, giving 1000, 500, 100. Any remainder below 10 is left out
        // of the breakup.
        for (int i = chips.Count - 1; i >= 0; i--)
        {
            if (betamt >= chips[i])
            {
                breakup.Add(chips[i]);
                betamt -= chips[i];
                if (betamt == 0)
                {
                    break;
                }
                i++;
            }
        }
        // Sort then Reverse gives largest first, the same descending order the greedy loop
        // produces.
        if (breakup.Count > 0)
        {
            breakup.Sort();
            breakup.Reverse();
        }
        return breakup;
    }


    /// <summary>
    /// Every check runs and each failing one shows its own label, so one call can start several
    /// labels; the result is false if any check failed. The minimum is met by the region total plus
    /// this chip: with a minimum of 20 and 10 already placed, a chip of 10 passes.
    /// </summary>
    private bool checkValidness(int bettype, string betpos, int minBet, int maxBet, double betAmt)
    {
        bool checkFlag = true;

        if (bettype == 2 && anteAmtPlaced == false)
        {
            ShowTweenLabel("Please Place Ante Bet First!");
            checkFlag = false;
        }
        else if (bettype == 1 && anteAmtPlaced == false)
        {
            ShowTweenLabel("Please Place Ante Bet First!");
            checkFlag = false;
        }



        if (dBalance < anteAmt * 2 + 100)
        {
            ShowTweenLabel("Insufficient Balance To Place Bet");
            checkFlag = false;
        }

        if (totalBet >= maxTotalBetLimit)
        {
            ShowTweenLabel("Max Bet Limit Reached!");
            checkFlag = false;
        }

        if ((dBalance <= 0) || (betAmt > dBalance))
        {
            ShowTweenLabel("Insufficient Balance To Place Bet");
            checkFlag = false;
        }

        if ((getBetAmtOnPos(bettype, betpos) + betAmt) < (double)minBet)
        {
            if (dBalance < minBet)
            {
                ShowTweenLabel("Insufficient Balance To Place Bet");
            }
            else
            {
                ShowTweenLabel("Minimum Bet Amount is :" + minBet);
            }
            checkFlag = false;
        }

        if (getBetAmtOnPos(bettype, betpos) >= (double)maxBet)
        {
            ShowTweenLabel("Maximum Bet Amount is :" + maxBet);
            checkFlag = false;
        }

        return checkFlag;
    }

    //Get Total Bet on of a region
    public double getBetAmtOnPos(int bettype, string betPos)
    {
        double betAmtOnPos = 0;

        SFSObject placedBet = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            placedBet = (SFSObject)allBets.GetSFSObject(i);
            if ((betPos == placedBet.GetUtfString(betPosition)) && (bettype == placedBet.GetInt(betType)))
            {
                betAmtOnPos += placedBet.GetDouble(betAmount);
            }
        }

        return betAmtOnPos;
    }

    //set  ante bet
    private void AnteBetPlacement(int i)
    {

        try
        {
            int k = i * 3;
            MiniFlushBets betRegion = betRegions[k].GetComponent<MiniFlushBets>();

            betRegion.name = betRegions[k].name;
            betRegion.minBetLimit = 20;
            betRegion.maxBetLimit = 10000;
            AddSFSBetObject(betRegion);
        }
        catch (Exception e)
        {
            Debug.LogError("error: " + e);
        }
    }

    /// <summary>
    /// Draws a bet of 100 on seat 2's low region, which is index 7.
    /// </summary>
    public void testOtherBets()
    {
        Debug.LogError("testOtherBets");
        otherPlayersBets(2, 1, 100);
    }
    //others bets
    private void otherPlayersBets(int i, int type, double bets)
    {
        int mInd = (i * 3) + type;

        if (bets > 0)
        {

            if (activeMr.tableDetails.gameon == true || activeMr.tableDetails.msgType != (int)MiniFlushCode.MsgTypes.GAMEOVER)
            {

                MiniFlushBets betRegion = betRegions[mInd];

                UnityEngine.Debug.Log("name is :" + betRegion.name + " and i :" + i);
                betRegion.minBetLimit = (int)activeMr.tableDetails.minBet;
                betRegion.maxBetLimit = (int)activeMr.tableDetails.maxBet;

                UnityEngine.Debug.Log("ante bet type is :" + betRegion.betType);
                dummyAddSFSBetObject(betRegion, bets, i);
            }


        }
    }
    #region unused code for now
    /// <summary>
    /// Values not defined in BetType become -1. A result equal to NONE falls back to the region's
    /// own type.
    /// </summary>
    private MiniFlushBets.BetType getBetType(MiniFlushBets mini, int type)
    {
        MiniFlushBets.BetType btype= (MiniFlushBets.BetType)((System.Enum.IsDefined(typeof(MiniFlushBets.BetType), type)) ? type : -1);
        if (btype == MiniFlushBets.BetType.NONE)
        {
            UnityEngine.Debug.LogError("***** BetType is wrong - " + type + " *****");
            return mini.betType;
        }
        return btype;
    }

    #endregion

    public override bool BIsTableMaxBetLimit()
    {
        return bIsTableMaxBetLimit;
    }

    protected override void ClearAllBetOnTable()
    {

    }

    /// <summary>
    /// Sets the chip value that the five-argument AddSFSBetObject reads.
    /// </summary>
    public void setBetAmt(double amts)
    {
        betAmt = amts;
    }

    #region playerMovementAndAnimations

    /// <summary>
    /// Finds the bet text and the self player only when they are not already assigned, and hides
    /// every PlayerDeck object until enablePos turns one on. It also takes the card sprite atlas
    /// from otherScript, which cardRotation needs.
    /// </summary>
    private void initAnimationRelatedCode()
    {
        if (!betText)
        {
            betText = GameObject.Find("BetText").GetComponent<Text>();
        }
        if (!selfPlayer)
        {
            selfPlayer = GameObject.FindGameObjectWithTag("CardPlayer");
        }

        deckObj = GameObject.FindGameObjectsWithTag("PlayerDeck");

        foreach (GameObject gObj in deckObj)
        {
            gObj.SetActive(false);
        }

        availDeckList = new List<GameObject>();
        initBool = false;
        firstTime = false;
        bingoAtlas = otherScript.GetComponent<BingoAtlas>();
    }




    /// <summary>
    /// Moves the card with iTween and plays the card sound on the target's own AudioSource when it
    /// has one.
    /// </summary>
    private void TweenPosition(GameObject target, Vector3 targetPosition, float timeTakes)
    {
        iTween.MoveTo(target, targetPosition, timeTakes);

        AudioSource _audio1 = target.GetComponent<AudioSource>();
        if (_audio1 != null)
        {
            _audio1.clip = cardSound;

             _audio1.Play();
        }
    }

    private void TweenRotate(GameObject target, Vector3 targetRotation, float takeTime)
    {
        iTween.RotateTo(target, targetRotation, takeTime);

    }

    /// <summary>
    /// Activates a deck slot and records it in availDeckList; slots that are already active are not
    /// added again.
    /// </summary>
    private void enablePos(int pos)
    {
        Debug.Log("$$$ position to enable \t position " + pos);
        if (!(deckObj[pos].activeSelf) && (pos != -1))
        {
            deckObj[pos].SetActive(true);
            availDeckList.Add(deckObj[pos].gameObject);
        }
    }

    /// <summary>
    /// Clones the prefab under the object named by parentString, at local position (1,0,0) and unit
    /// scale; inPos does not affect placement.
    /// </summary>
    private GameObject GetCloneObject(GameObject initPrefab, Vector3 inPos, string parentString)
    {
        GameObject g_ = Instantiate(initPrefab);
        GameObject p_ = GameObject.Find(parentString);
        g_.transform.SetParent(p_.transform);
        g_.transform.localPosition = new Vector3(1, 0, 0);
        g_.transform.localScale = new Vector3(1, 1, 1);
        return g_.gameObject;
    }

    /// <summary>
    /// Starts the dealing animation. wasPlaying lets the RELAX handler replay it when the table
    /// reopens.
    /// </summary>
    public void Play()
    {
        StartCoroutine(RoundOne());
        wasPlaying = true;
        playTimeCount = 1;
    }

    IEnumerator RoundOne()
    {
        yield return new WaitForSeconds(0.0f);
        StartCoroutine(DistributeCardToDeck());

    }
    /// <summary>
    /// Returns the first user in the latest message with that seat, or null.
    /// </summary>
    User getUserByPosition(int position)
    {
        for (int i = 0; i < activeMr.tableDetails.users.Count; i++)
        {
            User obj = activeMr.tableDetails.users[i];

            if (obj.position == position)
            {
                Debug.Log("USER IS" + obj.cards + obj.name);
                return obj;
            }
        }
        return null;
    }
    void resetCards()
    {
        try
        {
            deckCards.Clear();
            player1Cards.Clear();
            player2Cards.Clear();
            player3Cards.Clear();
            player4Cards.Clear();
            player5Cards.Clear();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

    }
    /// <summary>
    /// Deals three rounds. In each round every anchor in availDeckArray gets one card, 0.1 seconds
    /// apart. Seats 0 to 4 get cards only for users in state 2, and anchor 5 uses the dealer string
    /// split on '|'. A missing name becomes xx; deckRotation does not use the name.
    /// </summary>
    IEnumerator DistributeCardToDeck()
    {
        Debug.LogError("DistributeCardToDeck");
        resetCards();
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < availDeckArray.Length; j++)
            {
                string[] cardsArr = null;
                if (j != 5)
                {
                    User obj = getUserByPosition(j);
                    if (obj != null && obj.state == 2)
                    {
                        cardsArr = obj.getCardsList();
                    }
                }
                else
                {
                    cardsArr = activeMr.tableDetails.mfDealerCards.Split('|');
                }
                if (cardsArr != null && cardsArr.Length != 0)
                {
                    string cardName = "xx";
                    if (cardsArr.Length > i)
                    {
                        cardName = cardsArr[i];
                    }

                    // Clones start under Table and fly to the anchor. The anchor is then shifted
                    // so the next card lands beside this one: the dealer anchor by the card width
                    // plus 5, seat anchors by 20.
                    GameObject obj = GetCloneObject(cardPrefab, betText.transform.localPosition, "Table");
                    RectTransform rt = (RectTransform)obj.transform;

                    TweenPosition(obj, availDeckArray[j].transform.position, cardDistributionTime);
                    Debug.Log("avail pos is " + availDeckArray[j].transform.position.ToString());
                    yield return new WaitForSeconds(0.1f);
                    if (availDeckArray[j].name.Equals("delear"))
                    {
                        StartCoroutine(deckRotation(obj, cardDistributionTime, cardName, false,i));
                        availDeckArray[j].transform.position = new Vector3(availDeckArray[j].transform.position.x + rt.rect.width + 5, availDeckArray[j].transform.position.y, availDeckArray[j].transform.position.z);
                        deckCards.Add(obj);
                    }
                    else
                    {
                        Debug.Log("card name is :" + cardName);
                        Debug.Log("only in play time");

                        StartCoroutine(deckRotation(obj, cardDistributionTime, cardName,true,i));
                        availDeckArray[j].transform.position = new Vector3(availDeckArray[j].transform.position.x + 20, availDeckArray[j].transform.position.y, availDeckArray[j].transform.position.z);


                        // Seat cards go into the list for anchor index j, keeping per-seat order
                        // for later reveals.
                        if (j == 0)
                        {

                            player1Cards.Add(obj);
                        }
                        else
                        if (j == 1)
                        {

                            player2Cards.Add(obj);

                        }
                        else
                        if (j == 2)
                        {

                            player3Cards.Add(obj);
                        }
                        else
                        if (j == 3)
                        {

                            player4Cards.Add(obj);
                        }
                        else
                        if (j == 4)
                        {

                            player5Cards.Add(obj);
                        }

                    }
                }
            }
        }
    }
    /// <summary>
    /// Seat chosen in takeSeat or found in updateUserDetails. It is compared with nextMovePos to
    /// decide whether it is the local turn.
    /// </summary>
    int userSelectedSeat;
    void setUserSelectedSeat(int seatNo)
    {
        userSelectedSeat = seatNo;
    }
    int getUserSelectedSeat()
    {
        return userSelectedSeat;
    }
    /// <summary>
    /// Only the third seat card (n == 2) does anything: after 3.5 seconds it sets isCardsPlaced. If
    /// the deal was already sent and it is the local seat's move, play options open now. Otherwise
    /// processMoveResponse opens them when a later message shows the local seat's turn.
    /// </summary>
    IEnumerator deckRotation(GameObject target, float rotTime, string card, bool flag, int n)
    {
        yield return new WaitForSeconds(0.5f);
        if (flag == true)
        {
            if (n == 2)
            {
                yield return new WaitForSeconds(3f);
                isCardsPlaced = true;

                Debug.LogError("Set isCardsPlaced - "+isCardsPlaced+" | dealSentFlag: "+dealSentFlag+" | userSelectedSeat: "+userSelectedSeat+" | nextMovePos: "+activeMr.moveInfo.nextMovePos);
                if (dealSentFlag == true && (userSelectedSeat == activeMr.moveInfo.nextMovePos))
                {
                    Debug.LogError("now play options called here");
                    enablePlayOptions();
                    isCardsPlaced = false;
                }
            }

        }
    }

    /// <summary>
    /// Turns the card edge-on over rotTime, swaps in the sprite for cardName after 1.2 seconds, and
    /// snaps back face up. About a second later, if the logged user is not in state 2 but had an
    /// ante, the win text is refreshed. historyCount lets only the first card to finish in a reset
    /// cycle add a history row.
    /// </summary>
    IEnumerator cardRotation(GameObject target, float rotTime, string cardName)
    {
        TweenRotate(target, new Vector3(0, 270, 0), rotTime);
        yield return new WaitForSeconds(1.2f);
        Debug.LogError("cardRotation: "+cardName);

        target.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(cardName) ?? bingoAtlas.GetSpriteOfName(cardName);
        TweenRotate(target, new Vector3(0, 0, 0), 0);
        yield return new WaitForSeconds(1.0f);
        rotationComplete = true;


        hisCame = false;
        if (loggedUserObj != null)
        {
            if (loggedUserObj.state != 2 && loggedUserObj.mfAnteBet > 0 && !hisCame)
            {
                Debug.LogError("updateWinText: "+cardName);
                updateWinText();
                if (historyCount == 0)
                {
                    HistoryContent();
                }
                historyCount++;
            }
        }
    }

    /// <summary>
    /// Mirror of cardRotation that turns the other way and ends at -360. Fold callers pass xx, so
    /// the cards end face down.
    /// </summary>
    IEnumerator cardRotationWhenFold(GameObject target, float rotTime, string cardName)
    {
        TweenRotate(target, new Vector3(0, -270, 0), rotTime);
        yield return new WaitForSeconds(1.2f);
        target.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(cardName);
        TweenRotate(target, new Vector3(0, -360, 0), 0);
        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Maps seats 0 to 4 to their card lists; any other value gives null.
    /// </summary>
    private List<GameObject> getPlayerDeckByPos(int i)
    {
        if (i == 0)
        {
            return player1Cards;

        }
        else
        if (i == 1)
        {

            return player2Cards;
        }
        else
      if (i == 2)
        {

            return player3Cards;
        }
        else
     if (i == 3)
        {
            return player4Cards;
        }
        else
        if (i == 4)
        {

            return player5Cards;

        }
        return null;

    }

    IEnumerator waitForSomeTime()
    {
        yield return new WaitForSeconds(2.0f);
    }

    /// <summary>
    /// StopCoroutine with a string stops only coroutines started by name, such as timerStart in
    /// test.
    /// </summary>
    void stopCoroutineMethod(string nameOfMethod)
    {
        StopCoroutine(nameOfMethod);
    }
    /// <summary>
    /// Reveals the local seat's cards once per round. The seat is added to UserRotationStateDict,
    /// and any later call returns early. Card j gets name j from the user's card string; an index
    /// error from fewer names than card objects is caught and logged.
    /// </summary>
    public void dealGameForSelf()
    {
            int k = currentUserPos;
            User obj = null;

            obj = getUserByPosition(k);

            string[] cardsArr = null;
            if (obj != null && obj.cards != "" && obj.position == currentUserPos)
            {
                if (UserRotationStateDict.ContainsKey(obj.position))
                {
                    return;
                }
                cardsArr = obj.getCardsList();
                UserRotationStateDict.Add(obj.position, true);
            }

            if (cardsArr != null && cardsArr.Length != 0)
            {
                List<GameObject> playerCardsList = getPlayerDeckByPos(k);
                Debug.LogError("dealGameForSelf - Rotate cardsdecks" + playerCardsList.Count);

                    for (int j = 0; j < playerCardsList.Count; j++)
                    {
                        //Rotate Card
                        try
                        {
                            StartCoroutine(cardRotation(playerCardsList[j], 5.0f, cardsArr[j]));
                        }
                        catch (Exception e)
                        {
                            Debug.LogError(e);
                        }
                    }
                
            }
    }
    /// <summary>
    /// Dealer cards are revealed once the first dealer name is not xx. If the previous move type
    /// was 4 and the round is still on, each seat with cards is revealed while foldedFlag is false.
    /// Otherwise that seat's card objects are removed, unless it is the local seat.
    /// </summary>
    public void dealGame()
    {

        string[] cards = activeMr.tableDetails.mfDealerCards.Split('|');

        if ((cards[0]).Equals("xx") == false)
        {

            Debug.LogError("dealGame - Rotate Dealer cards: " + activeMr.tableDetails.mfDealerCards);
            for (var j = 0; j < deckCards.Count; j++)
            {
                //Rotate Card

                if (cards[j] != "")
                {
                    try
                    {
                        Debug.LogError("milo first deal time cards called deal game: " + dealSentFlag + "and gameon:" + gameon);
                        StartCoroutine(cardRotation(deckCards[j], 5.0f, cards[j]));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        if (activeMr.moveInfo.prevMoveType == 4 && activeMr.tableDetails.gameon == true)
        {
            for (int k = 0; k < 5; k++)
            {
                User obj = null;

                obj = getUserByPosition(k);
                Debug.Log("Tobin deck temp name is i " + k + "\t" + obj + "json: " + JsonUtility.ToJson(activeMr));

                string[] cardsArr = null;
                if (obj != null && obj.cards != "")
                {

                    cardsArr = obj.getCardsList();
                }

                if (cardsArr != null && cardsArr.Length != 0 && foldedFlag == false)
                {
                    List<GameObject> playerCardsList = getPlayerDeckByPos(k);

                    Debug.Log("Decks is " + playerCardsList);
                    Debug.LogError("dealGame - Rotate cards: " + obj.cards);



                    for (var j = 0; j < playerCardsList.Count; j++)
                    {
                        //Rotate Card
                        try
                        {
                            Debug.LogError("milo play time cards called");
                            StartCoroutine(cardRotation(playerCardsList[j], 5.0f, cardsArr[j]));
                        }
                        catch (Exception e)
                        {
                            Debug.LogError(e);
                        }
                    }
                }
                else if (obj != null)
                {
                    if (obj.position != currentUserPos)
                    {
                        clearAllPlayerCardsByPosition(k);
                    }
                }
            }

        }
        statusMsg.text = "";
    }
    /// <summary>
    /// Makes two passes when the previous move type is 4 and the round is on. The first sets
    /// foldedFlag when any user has a negative play bet, and snapshots users whose cards are not
    /// all hidden for the game-over reveal. The second reveals seats with a positive play bet that
    /// are neither rotated nor folded.
    /// </summary>
    public void dealGameWhenPlay()
    {
        if (activeMr.moveInfo.prevMoveType == 4 && activeMr.tableDetails.gameon == true)
        {
            for (int k = 0; k < 5; k++)
            {
                User obj = null;

                obj = getUserByPosition(k);
                if (obj != null)
                {
                    if (obj.mfPlayBet < 0)
                    {
                        foldedFlag = true;
                    }
                    if (!GameOverUsersListDict.ContainsKey(k) && obj.cards!= "xx|xx|xx")
                    {
                        GameOverUsersListDict.Add(k, obj);
                    }

                    GameOverUsersList.Add(obj);
                }

            }
            for (int k = 0; k < 5; k++)
            {
                User obj = null;

                obj = getUserByPosition(k);
                Debug.Log("Tobin deck temp name is i " + k + "\t" + obj + "json: " + JsonUtility.ToJson(activeMr));

                string[] cardsArr = null;
                if (obj != null && obj.cards != "")
                {
                    cardsArr = obj.getCardsList();
                }

                if (cardsArr != null && cardsArr.Length != 0)
                {
                    if (!UserRotationStateDict.ContainsKey(obj.position) && obj.mfPlayBet>0 && (UserRotationStateDictWhenFold[obj.position] == false))
                    {
                        List<GameObject> playerCardsList = getPlayerDeckByPos(k);

                        Debug.Log("Decks is " + playerCardsList);
                        Debug.LogError("dealGame - Rotate cards: " + obj.cards);

                        // Copies the live play bet into the game-over snapshot.
                        GameOverUsersListDict[k].mfPlayBet = obj.mfPlayBet;

                        for (var j = 0; j < playerCardsList.Count; j++)
                        {
                            //Rotate Card
                            try
                            {
                                Debug.LogError("milo play time cards called");
                                StartCoroutine(cardRotation(playerCardsList[j], 5.0f, cardsArr[j]));
                                // Add runs for every card. After the first card the duplicate key
                                // throws and the catch logs it, while that card's rotation has
                                // already started.
                                UserRotationStateDict.Add(obj.position, true);
                            }
                            catch (Exception e)
                            {
                                Debug.LogError(e);
                            }
                        }
                        
                    }
                }
                else if (obj != null )
                {
                    if (obj.position != currentUserPos)
                    {
                        clearAllPlayerCardsByPosition(k);
                    }
                }
            }

        }
        statusMsg.text = "";
    }
    /// <summary>
    /// Runs when the round has ended. Card names come from the snapshot taken during PLAY, while
    /// the live user must still show a positive play bet. Seats already flipped or marked folded
    /// are skipped, and snapshot seats without cards are cleared unless they are the local seat.
    /// </summary>
    public void dealGameWhenGameover()
    {
        if (activeMr.moveInfo.prevMoveType == 4 && activeMr.tableDetails.gameon == !true)
        {
            for (int k = 0; k < 5; k++)
            {
                User obj = null;
                if (GameOverUsersListDict.ContainsKey(k))
                {
                    obj = GameOverUsersListDict[k];
                }
                User user =  getUserByPosition(k);
                Debug.Log("Tobin deck temp name is i " + k + "\t" + obj + "json: " + JsonUtility.ToJson(activeMr));

                string[] cardsArr = null;
                if (obj != null && obj.cards != "")
                {
                    
                        cardsArr = obj.getCardsList();
                    
                }

                if (cardsArr != null && cardsArr.Length != 0)
                {
                    if (!UserRotationStateDict.ContainsKey(obj.position) && UserRotationStateDictWhenFold[obj.position] == false && user.mfPlayBet > 0)
                    {
                        List<GameObject> playerCardsList = getPlayerDeckByPos(k);

                        Debug.Log("Decks is " + playerCardsList);
                        Debug.LogError("dealGame - Rotate cards: " + obj.cards);


                        for (var j = 0; j < playerCardsList.Count; j++)
                        {
                            //Rotate Card
                            try
                            {
                                Debug.LogError("milo play time cards called");
                                StartCoroutine(cardRotation(playerCardsList[j], 5.0f, cardsArr[j]));
                            }
                            catch (Exception e)
                            {
                                Debug.LogError(e);
                            }
                        }
                    }
                }
                else if (obj != null && obj.position != currentUserPos)
                {
                    clearAllPlayerCardsByPosition(k);
                }
            }

        }
        statusMsg.text = "";
    }
    #endregion playerMovementAndAnimations



    /// <summary>
    /// Empties allBets from the end and destroys every local chip. While bIsnewBet is still true
    /// the stake was never dealt, so totalBet goes back to the displayed balance: 1200 staked with
    /// a balance of 8800 shows 10000 again. The rotation and fold dictionaries and the snapshot are
    /// also cleared, so the next round reveals from scratch.
    /// </summary>
    public void clearAllBets()
    {
        int betIndex = allBets.Size() - 1;
        while (allBets.Size() != 0)
        {
            allBets.RemoveElementAt(betIndex);
            betIndex = allBets.Size() - 1;
        }

        foreach (betInfo info in allBetsInfo)
        {
            foreach (Transform item in info.chipsPlaced)
            {
                Destroy(item.gameObject);
            }
        }
        allBetsInfo.Clear();

        anteAmt = 0;
        anteAmtPlaced = false;

        if (bIsnewBet == true)
        {
            dBalance = dBalance + totalBet;
            clearButton.SetActive(false);
            pchips.text = string.Format("{0:00.00}", dBalance + fractdBalance).ToString();
        }
        Debug.Log("pchips.text"+pchips.text);

        GameOverUsersListDict.Clear();
        UserRotationStateDict.Clear();
        UserRotationStateDictWhenFold.Clear();
        betText.text = "";
        winText.text = "";
        totalBetLabel.text = "";
        totalBet = 0;
        handid.text = "";
        statusMsg.text = "";
        bIsnewBet = true;
    }

    private bool isplaycame = false;
    /// <summary>
    /// Set by deckRotation when the local dealing animation finishes, and consumed when play
    /// options open. It is cleared on PLAY_FOLD and at game over.
    /// </summary>
    private bool isCardsPlaced = false;
    /// <summary>
    /// Removes every drawn bet of other players; entries whose first chip is null are skipped when
    /// destroying.
    /// </summary>
    public void dummyClearAllBets()
    {
        int size = dummyAllBets.Size();
        Debug.Log("dummy clear all bets size:" + size);
        int betIndex = dummyAllBets.Size() - 1;
        while (dummyAllBets.Size() != 0)
        {
            dummyAllBets.RemoveElementAt(betIndex);
            betIndex = dummyAllBets.Size() - 1;
        }

        foreach (betInfo info in dummyAllBetsInfo)
        {
            if(info.chipsPlaced.FirstOrDefault()!= null)
            foreach (Transform item in info.chipsPlaced)
            {
                Destroy(item.gameObject);
            }
        }
        dummyAllBetsInfo.Clear();
    }
    /// <summary>
    /// Dealer and seat cards are destroyed by index inside one loop bounded by deckCards.Count,
    /// repeated for each seat. Per-index errors are caught and logged so one failure does not stop
    /// the rest. All six lists are emptied at the end.
    /// </summary>
    private void clearAllCards()
    {
        for (int k = 0; k < 5; k++)
        {
            List<GameObject> playerCardsList = getPlayerDeckByPos(k);
            for (var j = 0; j < deckCards.Count; j++)
            {
                try
                {
                    Destroy(deckCards[j]);
                }
                catch (Exception e)
                {
                    Debug.LogError("deckcards exception came :" + e.Message);
                }

                try
                {
                    if (playerCardsList.Count > 0)
                        Destroy(playerCardsList[j]);
                }
                catch (Exception e)
                {
                    Debug.LogError("player cards exception came :" + e.Message);
                }
            }
        }
        try
        {
            deckCards.Clear();
            player1Cards.Clear();
            player2Cards.Clear();
            player3Cards.Clear();
            player4Cards.Clear();
            player5Cards.Clear();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// Destroys the dealer card objects when any seated user has a card list, then empties
    /// deckCards.
    /// </summary>
    private void clearAllDelearCards()
    {
        Debug.Log("clear all Delear cards");
        for (int k = 0; k < 5; k++)
        {
            User obj = null;

            obj = getUserByPosition(k);
            string[] cardsArr = null;
            if (obj != null)
            {
                cardsArr = obj.getCardsList();
            }


            if (cardsArr != null && cardsArr.Length != 0)
            {
                for (var j = 0; j < deckCards.Count; j++)
                {
                    Destroy(deckCards[j]);
                }
            }
        }
        try
        {

            deckCards.Clear();

        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    //clear all cards when server says xx from a user.
    private void clearAllPlayerCardsByPosition(int i)
    {
        // Objects are destroyed only when that seat's user has a card list. The seat's list is
        // emptied in any case, and errors are logged with the seat number.
        try
        {
            User obj = null;

            obj = getUserByPosition(i);
            string[] cardsArr = null;
            if (obj != null)
            {
                cardsArr = obj.getCardsList();
            }


            if (cardsArr != null && cardsArr.Length != 0)
            {
                List<GameObject> playerCardsList = getPlayerDeckByPos(i);

                for (var j = 0; j < playerCardsList.Count; j++)
                {
                    Destroy(playerCardsList[j]);
                }
            }


            if (i == 0)
            {
                player1Cards.Clear();

            }
            else
           if (i == 1)
            {
                player2Cards.Clear();
            }
            else
           if (i == 2)
            {
                player3Cards.Clear();
            }
            else
           if (i == 3)
            {
                player4Cards.Clear();
            }
            else
           if (i == 4)
            {
                player5Cards.Clear();

            }
        }
        catch (Exception)
        {
            UnityEngine.Debug.LogError("Exception while Clearing user cards" + i);
        }
    }
    private void initailDeckArray()
    {
        Debug.Log("initail deck array pos ");
        duplicateDeckArray[0] = new Vector3(availDeckArray[0].transform.position.x, availDeckArray[0].transform.position.y, availDeckArray[0].transform.position.z);
    }
    /// <summary>
    /// Puts every anchor back at anchoredPosition zero, undoing the sideways shifts
    /// DistributeCardToDeck applies after each card.
    /// </summary>
    private void resetDeckArrayPos()
    {
        Debug.Log("reset deck array pos ");
        for (var x = 0; x < availDeckArray.Length; x++)
        {
            availDeckArray[x].GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
        }
    }




    /// <summary>
    /// Appends one row to the four history columns: the running count, the hand id, totalBet as the
    /// stake, and m_sWon. After the first row each column gets an extra line break first, so later
    /// rows are separated by a blank line. The won and hand strings are cleared after use.
    /// </summary>
    public void HistoryContent()
    {
        count++;
        if (hisFlag != 0)
        {
            m_lNoLabel.text += "\n";
            m_lHandIDLabel.text += "\n";
            m_lPlayLabel.text += "\n";
            m_lWonLabel.text += "\n";

        }

        m_lPlayLabel.text += "\n" + totalBet;
        m_lWonLabel.text += "\n" + m_sWon;
        m_lNoLabel.text += "\n" + count;
        m_lHandIDLabel.text += "\n" + m_sHandID;
        hisFlag = 1;
        m_sWon = "";
        m_sHandID = "";
        hisCame = true;
    }
    #region SendRequest
    /// <summary>
    /// The play amount sent is anteAmt, so a play equals the ante, and the balance is reduced
    /// locally before any reply. md is table id, seat, PLAY type, amount and user id, sent as R4.
    /// </summary>
    public void sendPlayRequest()
    {
        int msgtype = (int)MsgTypes.PLAY;
        double amt = anteAmt;
        dBalance = dBalance - amt;
        string md = networkManager.TableId + "," + playerPosition.ToString() + "," +
            msgtype + "," + amt + "," + networkManager.userID;
        ISFSObject obj = new SFSObject();

        obj.PutUtfString("md", md);
        Debug.LogError("[R4] Sending Play Request: " + md);
        sfxServer.Send(new ExtensionRequest("R4", obj, sfxServer.LastJoinedRoom));
        playSentFlag = true;
        disablePlayButtons(false);
        statusMsg.text = "";
        hisCame = false;
        UnityEngine.Debug.LogError("his came1" + hisCame);
        pchips.text = string.Format("{0:00.00}", dBalance + fractdBalance).ToString();
    }
    /// <summary>
    /// Fold and low-and-fold share R4 with play, differ only in message type, and send amount 0.
    /// playSentFlag keeps the deal controls from reappearing in processMoveResponse.
    /// </summary>
    public void sendFoldRequest()
    {
        int msgtype = (int)MsgTypes.FOLD;
        string md = networkManager.TableId + "," + playerPosition.ToString() + "," +
           msgtype + "," + 0 + "," + networkManager.userID;
        ISFSObject obj = new SFSObject();
        obj.PutUtfString("md", md);
        Debug.LogError("[R4] Sending Fold Request: " + md);
        sfxServer.Send(new ExtensionRequest("R4", obj, sfxServer.LastJoinedRoom));
        playSentFlag = true;
        disablePlayButtons(false);
        statusMsg.text = "";
    }
    public void sendLfRequest()
    {
        int msgtype = (int)MsgTypes.LF;
        string md = networkManager.TableId + "," + playerPosition.ToString() + "," +
           msgtype + "," + 0 + "," + networkManager.userID;
        ISFSObject obj = new SFSObject();
        obj.PutUtfString("md", md);
        Debug.LogError("[R4] Sending LF Request: " + md);
        sfxServer.Send(new ExtensionRequest("R4", obj, sfxServer.LastJoinedRoom));
        playSentFlag = true;
        disablePlayButtons(false);
        statusMsg.text = "";
    }
    /// <summary>
    /// The bet part of md is type`amount items joined by '-': the ante always, low and high only
    /// when positive. With ante 1000 and low 200 it reads 0`1000-1`200, and the full md is
    /// tableId,seat,DEAL type,0`1000-1`200,userId. Low and high totals are looked up under region
    /// names 1 and 2.
    /// </summary>
    public void sendDealRequest()
    {
        int msgtype = (int)MsgTypes.DEAL;
        string md = "0" + "`" + anteAmt;
        double lowpos = getBetAmtOnPos(1, "1");
        double highpos = getBetAmtOnPos(2, "2");

        if (lowpos > 0)
        {
            md += "-" + "1" + "`" + (lowpos).ToString();
        }
        if (highpos > 0)
        {
            md += "-" + "2" + "`" + (highpos).ToString();
        }

        dealSentFlag = true;

        SFSObject reqObj = new SFSObject();

        string md1 = networkManager.TableId + "," + playerPosition.ToString() + "," +
            msgtype + "," + md + "," + networkManager.userID;
        reqObj.PutUtfString("md", md1);
        Debug.LogError("[R2] sending deal request: " + md1);
        sfxServer.Send(new ExtensionRequest("R2", reqObj, sfxServer.LastJoinedRoom));
        disableDealButtons(false);
        // timerNgTot 0 clears the countdown until the next message sets it again.
        timerNgTot = 0;
        hisCame = false;
    }



    #endregion

    #region RESPONSE HANDLERS
    /// <summary>
    /// For each user in the message, shows the avatar unless the user has left. For the local user,
    /// it records the seat in playerPosition, currentUserPos and bettingUserPos and locks the other
    /// seats. For others, it sets bettingUserPos to their seat and draws their ante, low and high
    /// bets. bettingUserPos is left at the last user handled.
    /// </summary>
    private void updateUserDetails(MoveResponse mr)
    {
        for (int k = 0; k < mr.tableDetails.users.Count; k++)
        {
            User obj = mr.tableDetails.users[k];

            int pos = obj.position;
            if (obj.state != (int)User.UserState.LEFT)
            {
                showAvatar(true, pos, obj.state);
            }
           

            if (obj.name == networkManager.userID)
            {
                playerPosition = pos;
                currentUserPos = pos;
                bettingUserPos = currentUserPos;

                openSeatsButton(false, "Open Seat", pos);
                setUserSelectedSeat(pos);

                loggedUserObj = obj;
            }
            else
            {
                Debug.LogError("otherPlayersBets - assigining bet pos: " + pos + " | antebet: " + obj.mfAnteBet + " | playBet: " + obj.mfPlayBet + " | lowbet: " + obj.mfLowBet + " | highBet: " + obj.mfHighBet);
                bettingUserPos = pos;
                UnityEngine.Debug.LogError("anteAmt" + obj.mfAnteBet);
                otherPlayersBets(pos, 0, obj.mfAnteBet);

                otherPlayersBets(pos, 1, obj.mfLowBet);
                otherPlayersBets(pos, 2, obj.mfHighBet);
            }

            //setting player worth in avatar
            Text[] childTexts = avatars[pos].gameObject.GetComponentsInChildren<Text>();
            foreach (Text txt in childTexts)
            {
                if (txt.name.Equals("pname"))
                {
                    txt.text = obj.name;
                }
                else
                {
                    if (mr.tableDetails.msgType == (int)MiniFlushCode.MsgTypes.GAMEOVER ||
                        mr.tableDetails.msgType == (int)MiniFlushCode.MsgTypes.PLAY_FOLD ||
                        mr.tableDetails.msgType == (int)MiniFlushCode.MsgTypes.JOIN_TABLE ||
                        mr.tableDetails.msgType == (int)MiniFlushCode.MsgTypes.REJOIN_TABLE
                        )
                    {
                        txt.GetComponent<Text>().enabled = true;
                        txt.text = obj.playerWorth.ToString();
                    }
                    else if (mr.tableDetails.msgType == (int)MiniFlushCode.MsgTypes.GAMEOVER_RESPONSE ||
                             mr.tableDetails.msgType == (int)MiniFlushCode.MsgTypes.ANTE_RESPONSE ||
                             mr.tableDetails.msgType == (int)MiniFlushCode.MsgTypes.PLAY
                        )
                    {
                            txt.GetComponent<Text>().enabled = false;
                    }

                    Debug.Log("User player Worth" + obj.playerWorth);
                }
            }
        }
    }


    //when user leaves table
    private void removeUserFromPosition(int pos)
    {
        UnityEngine.Debug.LogError("REMOVE USER CALLED"+pos);
        // Seats outside 0 to 4 are logged instead of hidden.
        if (pos >= 0 && pos < 5)
        {
            showAvatar(false, pos,-1);
        }
        else
        {
            UnityEngine.Debug.LogError("nagative value came for left user");
        }
    }
    /// <summary>
    /// REJOIN_TABLE shows the end message while the rejoin button is visible; every other type maps
    /// to a start or reset message.
    /// </summary>
    private string GetAnnouncementMsg()
    {
        string msg = "";
        switch (activeMsgType)
        {
            case (int)MiniFlushCode.MsgTypes.GAMEOVER:
                msg = "Game will reset in:";
                break;
            case (int)MiniFlushCode.MsgTypes.TJ_ALLOWED:
                msg = "Game will start in:";
                break;
            case (int)MiniFlushCode.MsgTypes.JOIN_TABLE:
                msg = "Game will start in:";
                break;
            case (int)MiniFlushCode.MsgTypes.REJOIN_TABLE:
                msg = "Game will start in:";
                if (rejoinButton.activeSelf)
                {
                    msg = "Game will end in:";
                }
                break;
            default:
                msg = "Game will start in:";
                break;
        }
        return msg;
    }

    /// <summary>
    /// Static, so it is shared across instances of this component. The RELAX handler replays the
    /// deal only while it is false, and leaveGameScreen clears it.
    /// </summary>
    static bool tableOpened = false;
    bool tookSeat = false;
    bool wasPlaying = false;
    static int playTimeCount = 0;
    bool canUpdateAvatarChips = false;
    static bool activePlayerLeft=false;



    /// <summary>
    /// Runs after updateUserDetails on every E307 message, so seat and user data are current here.
    /// </summary>
    private void handleMsgType()
    {


        switch (activeMsgType)
        {
            case (int)MiniFlushCode.MsgTypes.GAMEOVER:
                statusMsg.text = "Game Over";
                // The reveal comes before resetFlagsOnGameOver, which hides the controls and
                // starts the reset countdown.
                dealGameWhenGameover();
               
                canUpdateAvatarChips = true;
                resetFlagsOnGameOver();
                break;

            case (int)MiniFlushCode.MsgTypes.ANTE_RESPONSE:
                statusMsg.text = "Ante Response Received";
                break;


            case (int)MiniFlushCode.MsgTypes.PLAY_FOLD:

                isCardsPlaced = false;
                // Builds the fold dictionary that the PLAY and GAMEOVER reveals index into.
                setUpFoldDictionary();
                break;

            case (int)MiniFlushCode.MsgTypes.PLAY:
                dealGameWhenPlay(); statusMsg.text = "Play/Fold Response Received";
                break;



            case (int)MiniFlushCode.MsgTypes.TJ_ALLOWED:
                statusMsg.text = "Reset Table";
                Debug.Log("reset table response came");

                resetTable();
                break;

            case (int)MiniFlushCode.MsgTypes.REJOIN_TABLE:
                UnityEngine.Debug.LogError("Rejoin Table - currentUserPos: " + currentUserPos);
                // A seated user keeps their own avatar while resetAvatarPositions hides the
                // others; an unseated client resets once more instead.
                resetTable();
                if (currentUserPos == -1)
                {
                    resetTable();
                }
                else
                {
                    resetAvatarPositions();
                }
                break;

            case (int)MiniFlushCode.MsgTypes.INITIAL_CARD:
                resetTable();
                break;


            case (int)MiniFlushCode.MsgTypes.JOIN_TABLE:
                if (tookSeat == false) {
                    statusMsg.text = "Took Seat Done";
                }
                tookSeat = true;
                tableOpened = true;

                for (int i = 0; i < 5; i++)
                {
                    timerFlag[i] = true;
                }
                break;

            case (int)MiniFlushCode.MsgTypes.RELAX:
                // On the first RELAX after opening, the dealing animation is replayed when the
                // first user in the list had previous state 2 and either wasPlaying is set or that
                // user has an ante.
                if (!tableOpened)
                {
                    statusMsg.text = "Table Opened";
                    if (activeMr.tableDetails.users.Count > 0)
                    {
                        if ((activeMr.tableDetails.users[0].prevState == 2 && wasPlaying == true) ||
                            (activeMr.tableDetails.users[0].mfAnteBet > 0 && activeMr.tableDetails.users[0].prevState == 2))
                        {
                            this.Play();
                        }
                    }
                }
                tableOpened = true;

                break;

            case (int)MiniFlushCode.MsgTypes.LEFT_TABLE:
                responseOnLeftTable();
                break;

            case (int)MiniFlushCode.MsgTypes.TIMED_OUT:
                statusMsg.text = "TIMED OUT";
                break;

            case (int)MiniFlushCode.MsgTypes.GAMEOVER_RESPONSE:
                statusMsg.text = "last Ante Response Received";
                break;

            case (int)MiniFlushCode.MsgTypes.DO_KICK:
                statusMsg.text = "Kickout User At" + activeMr.tableDetails.kickoutUserPos;
                removeUserFromPosition(activeMr.tableDetails.kickoutUserPos);

                Debug.LogError("kickout player called");
                break;
            case (int)MiniFlushCode.MsgTypes.GAME_CANNOT_START:
                statusMsg.text = "Game Can't Be Started";
                resetTable();
                ShowTweenLabel("Game Can't Be Started");
                break;
        }
    }
    private void responseOnLeftTable()
    {
        //Move All Users into same list
        for (int i = 0; i < activeMr.tableDetails.users.Count; i++)
        {
            if (activeMr.tableDetails.users[i].state != (int)User.UserState.LEFT)
            {
                newUserListAfterLeft.Add(activeMr.tableDetails.users[i]);
            }
        }
        // Names in the previous user list that are missing from the current one are treated as
        // having left. Example: previous A, B, C and current A, C leave B.
        var items = prevUserList.Concat(newUserListAfterLeft)
            .GroupBy(x => x.name)
            .Where(x => x.Count() == 1 && prevUserList.Contains(x.First()))
            .Select(x => x.FirstOrDefault())
            .ToList();

        //Iterate in left user list
        foreach (User item in items)
        {
            // For each leaver, their cards, their chips (found through cachBetinfo) and their
            // avatar are removed, and the local play buttons are hidden if they are showing.
            clearAllPlayerCardsByPosition(item.position);
            removeChipPlacedAtUserPos(cachBetinfo, item.position);
            removeUserFromPosition(item.position);
            if (playButton.activeInHierarchy)
            {
                disablePlayButtons(false);
            }

        }
        // An empty user list resets the whole table.
        if (activeMr.tableDetails.users.Count == 0)//all left
        {
            resetTable();
        }
        // Cleared so the next LEFT message starts from an empty list.
        newUserListAfterLeft.Clear();
    }
    /// <summary>
    /// Adds false for each occupied seat. clearAllBets empties the dictionary between rounds, and
    /// Add throws if a seat is already present.
    /// </summary>
    void setUpFoldDictionary()
    {
        for (int i = 0; i < 5; i++)
        {
            User user = getUserByPosition(i);
            if (user != null)
            {
                UserRotationStateDictWhenFold.Add(user.position, false);
            }
        }
    }
    /// <summary>
    /// A user's total is ante bonus plus high, low and play wins, so high 200 and play 100 give
    /// 300. Any positive total shows that seat's win effect and info panel. For the local user,
    /// dBalance is set to playerWorth minus the stored fraction so the shown value matches the
    /// server. The sound restarts for each user, so the clip left playing belongs to the last user
    /// in the list.
    /// </summary>
    private void updateWinText()
    {
        double wintotal = 0;
        double winlow = 0;
        for (int k = 0; k < activeMr.tableDetails.users.Count; k++)
        {
            string winningText = "";
            User player = activeMr.tableDetails.users[k];
            double totalWon = (player.mfAnteBonus + player.mfHighWinAmt + player.mfLowWinAmt + player.mfPlayWinAmt);
            Debug.Log("playwin is " + totalWon);
            if (totalWon > 0)
            {
                showAnimation(player.position);
                InfoStatus[player.position].gameObject.SetActive(true);
            }

            if (player.name.Equals(userid.text))
            {

                if (player.mfHighWinAmt > 0)
                {
                    winningText += " Won on High " + player.mfHighWinAmt;
                    wintotal += player.mfHighWinAmt;
                }
                if (player.mfLowWinAmt > 0)
                {
                    winningText += " Won on Low " + player.mfLowWinAmt;
                    wintotal += player.mfLowWinAmt;
                }
                if (player.mfPlayWinAmt > 0)
                {
                    winningText += " Won on Play " + player.mfPlayWinAmt;
                    wintotal += player.mfPlayWinAmt;
                }
                if (player.mfAnteBonus > 0)
                {
                    winningText += " Won on Ante Bonus " + player.mfAnteBonus;
                    wintotal += player.mfAnteBonus;
                }
                if (wintotal > 0)
                {
                    GetComponent<AudioSource>().clip = winSound;
                    GetComponent<AudioSource>().Play();
                }

                else
                {
                    GetComponent<AudioSource>().clip = trySound;
                    GetComponent<AudioSource>().Play();
                }
                UnityEngine.Debug.Log("wintotal1" + wintotal);
                winText.text = wintotal + "";
                dBalance = player.playerWorth;
                dBalance -= fractdBalance;
                pchips.text = string.Format("{0:00.00}", dBalance + fractdBalance).ToString();
                InfoStatusTxt[player.position].text = winningText;
                statusMsg.text = winningText;



            }
            else
            {
                if (player.mfHighWinAmt > 0)
                {
                    winningText += " Won on High " + player.mfHighWinAmt;
                    // winlow is declared outside the loop, so it sums the wins of all other users
                    // handled so far.
                    winlow += player.mfHighWinAmt;
                }
                if (player.mfLowWinAmt > 0)
                {
                    winningText += " Won on Low " + player.mfLowWinAmt;
                    winlow += player.mfLowWinAmt;
                }
                if (player.mfPlayWinAmt > 0)
                {
                    winningText += " Won on Play " + player.mfPlayWinAmt;
                    winlow += player.mfPlayWinAmt;
                }
                if (player.mfAnteBonus > 0)
                {
                    winningText += " Won on Ante Bonus " + player.mfAnteBonus;
                    winlow += player.mfAnteBonus;
                }
                if (winlow > 0)
                {
                    GetComponent<AudioSource>().clip = winSound;
                    GetComponent<AudioSource>().Play();
                }
                else
                {
                    GetComponent<AudioSource>().clip = trySound;
                    GetComponent<AudioSource>().Play();
                }
                UnityEngine.Debug.Log("wintotal2" + winlow);
                InfoStatusTxt[player.position].text = winningText;
            }






        }


        // m_sWon holds the local win for the next history row.
        m_sWon = wintotal + "";

        // After the label hides, the rejoin button is offered unless the logged user is in state
        // 2.
        ShowTweenLabel("Rejoin to Play Again", () =>
        {
            if (loggedUserObj.state != 2)
            {
                rejoinEnable(true);
            }
        });
    }

    private void showAnimation(int pos)
    {
        winEffect[pos].SetActive(true);
    }
    private void ClearAllAnimation()
    {
        for (var i = 0; i < 5; i++)
        {
            winEffect[i].SetActive(false);
            InfoStatus[i].SetActive(false);
        }
    }

    #region ApplicationPageMethods

    // Called in OnGameMoveResponse
    private void processMoveResponse(string md)
    {
        // JsonUtility fills a MoveResponse from md; the previous response is kept in prevMr.
        MoveResponse mr = JsonUtility.FromJson<MoveResponse>(md);

        if (mr == null)
        {
            Debug.LogError("No Correct MoveResponse received");
            return;
        }

        prevMr = activeMr;

        activeMr = mr;

        // mfMsg is used only for the log line; an undefined type becomes -1.
        MFMsg mfMsg = (MFMsg)(Enum.IsDefined(typeof(MFMsg), mr.tableDetails.msgType) ? mr.tableDetails.msgType : -1);

        string strMe = "";
        User posUser = getUserByPosition(activeMr.moveInfo.prevMovePos);
        if (posUser != null && posUser.name == networkManager.userID)
        {
            strMe = "Me - ";
        }
        Debug.LogError("[E307] " + strMe + mr.tableDetails.msgType + " - " + mfMsg + " | gameon: " +
            mr.tableDetails.gameon + " | timerNG: " + mr.tableDetails.timerNG + " | timebank: " +
            mr.tableDetails.timebank + " | timePend: " + mr.tableDetails.timePend + " | timeElapsed: " +
            mr.tableDetails.timeElapsed + " | gameStartExpTime: " + mr.tableDetails.gameStartExpTime + " | resetTO: " +
            mr.tableDetails.resetTO + ".\n" + md);

        // gameon must be set before checkAndSetInitialTimeBar, which picks a turn time only while
        // a round is on.
        gameon = mr.tableDetails.gameon;
        checkAndSetInitialTimeBar();
        // Hand ids -1 and 0 clear the label. Any other id is shown and stored for history only
        // after the local deal, when bIsnewBet is false.
        if (mr.handDetails.gameHandId.Equals("-1") || mr.handDetails.gameHandId.Equals("0"))
        {
            handid.text = "";
        }
        else if (bIsnewBet == false)
        {
            handid.text = mr.handDetails.gameHandId;
            m_sHandID = mr.handDetails.gameHandId;
        }
        dealerPosition = mr.tableDetails.dealerPosition;
        mfPlayerPosition = mr.tableDetails.MiniFlushPlayerPosition;



        // updateUserDetails runs before handleMsgType so that loggedUserObj, currentUserPos and
        // the avatars reflect this message.
        updateUserDetails(mr);
        handleMsgType();


        if (gameon)
        {
            rejoinEnable(false);
            // Deal controls open when no deal was sent yet, they are not already shown, the logged
            // user is in state 2, the next move is the local seat with nextMoveId 2, and no play
            // was sent.
            if (dealSentFlag == false && !isDealButtonVisible() && loggedUserObj != null
                && loggedUserObj.state == 2)
            {
                if (activeMr.moveInfo.nextMovePos == userSelectedSeat
                    && activeMr.moveInfo.nextMoveId == 2 && !playSentFlag)
                {
                    disableDealButtons(true);
                    allowTOBet(true, currentUserPos);
                }
            }
            else
            {
                dealerCards = mr.tableDetails.mfDealerCards;
                dealerCardsArray = dealerCards.Split('|');
       
                // After the deal, play options open when the dealing animation has finished and it
                // is the local seat's turn. isCardsPlaced is reset so they open only once.
                if (loggedUserObj != null && (isCardsPlaced == true) && (userSelectedSeat == activeMr.moveInfo.nextMovePos))
                {
                    Debug.LogError("ssssssssssssss:");

                    isCardsPlaced = false;
                    
                    enablePlayOptions();
                }
            }
            // All-hidden dealer cards with a DEAL message start the dealing animation.
            // dealCardsShownFlag limits it to once until resetTable or rejoinRequest clears the
            // flag.
            if (mr.tableDetails.mfDealerCards == "xx|xx|xx" && mr.tableDetails.msgType == (int)MsgDetail.DEAL)
            {
                Debug.LogError("dealCardShown is "+dealCardsShownFlag);
                if (dealCardsShownFlag == false)
                {
                    dealCardsShownFlag = true;
                    this.Play();
                }
            }
        }
        else
        {
            disablePlayButtons(false);
            disableDealButtons(false);
            // When a Play or Fold ends the round, cards are revealed and users are refreshed a
            // second time.
            if ((activeMr.tableDetails.lastMvStr == "Play" || activeMr.tableDetails.lastMvStr == "Fold"))
            {
                this.dealGame();
                updateUserDetails(mr);
            }
        }
    }

    public double getDBalance()
    {
        return dBalance;
    }

    /// <summary>
    /// Shows the play, fold and low-fold buttons and reveals the local seat's cards.
    /// </summary>
    private void enablePlayOptions()
    {
        disablePlayButtons(true);
        Debug.LogError("enablePlayOptions: " + timerNgTot);
        isplaycame = false;
        dealGameForSelf();

    }

    #endregion

    #region OTHER_METHODS

    /// <summary>
    /// Joins as an observer: seat -1 and message type 0, sent as RC. rcSentFlag records that a join
    /// has gone out.
    /// </summary>
    private void sendJoinTableRequest()
    {
        int msgtype = 0;
        string md = networkManager.TableId + ",-1," + msgtype + ",-1," + networkManager.userID;

        Debug.LogError(GetType().Name + "[RC] Sending Join table as Observer: " + md);

        SFSObject reqObj = new SFSObject();
        reqObj.PutUtfString("md", md);

        rcSentFlag = true;
        sfxServer.Send(new ExtensionRequest("RC", reqObj, sfxServer.LastJoinedRoom));
    }

    private void handleE309(ISFSObject dataObject)
    {
        string md = dataObject.GetUtfString("jmd");
        Debug.LogError("[E309] " + md);
    }
    /// <summary>
    /// E307 carries the move response JSON under jmd.
    /// </summary>
    private void handleE307(ISFSObject dataObject)
    {
        string md = dataObject.GetUtfString("jmd");

        processMoveResponse(md);

        Debug.LogError("Active Msg Type: " + activeMsgType);
        Debug.Log("md is " + md);
    }

    /// <summary>
    /// Shows "Leaving The Game" when a round is on, otherwise "Game Over". After the alert hides,
    /// the room is left, chips are requested, the listener is removed and the table is cleared.
    /// </summary>
    private void handleE105(ISFSObject dataObject)
    {
        string tableChngReason = gameon ? "Leaving The Game" : "Game Over";
        showAlertBox(tableChngReason, 1, () =>
        {
            sfxServer.Send(new LeaveRoomRequest());
            sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
            reset();
            resetTable();
        });
    }

    private void sendTablesRequest()
    {

        SFSObject reqObj = new SFSObject();
        Debug.LogError(GetType().Name + " - [R83] Sending Table Request");

        // flag is reset just before the check, so R83 is sent on every call.
        flag = false;
        if (flag == false)
        {
            sfxServer.Send(new ExtensionRequest("R83", reqObj, sfxServer.LastJoinedRoom));
            flag = true;
        }
    }
    bool flag = false;

    /// <summary>
    /// Later rules override earlier ones. timerNG above 0 gives timerNG + 1; otherwise an active
    /// round gives 30 - timePend. A positive timebank then gives timebank + 1 - timePend, and an
    /// active round with timePend of 0 or less forces 30. So a running round with timerNG 0,
    /// timePend 12 and timebank -1 gives 18, and timebank 20 with timePend 5 gives 16.
    /// </summary>
    void checkAndSetInitialTimeBar()
    {
        if (activeMr.tableDetails.timerNG > 0)
        {
            timerNgTot = activeMr.tableDetails.timerNG + 1;

            // The announcement text is not replaced while the rejoin button is shown.
            if (!rejoinButton.activeSelf)
            {
                announcementMsg.text = GetAnnouncementMsg();
            }
        }
        else
        {
            if (gameon == true)
            {
                timerNgTot = 30 - activeMr.tableDetails.timePend;
            }
            else
            {
                if (activeMr.moveInfo.prevMoveType == (int)MsgDetail.REJOIN_TABLE)
                {
                    Debug.LogError("********** prevMoveType: " + activeMr.moveInfo.prevMoveType + " **********");
                }
            }

        }
        if (activeMr.tableDetails.timebank > 0)
        {
            timebankTimerFlag = true;
            timerNgTot = activeMr.tableDetails.timebank + 1 - activeMr.tableDetails.timePend;
        }
        if (gameon == true && activeMr.tableDetails.timePend <= 0)   //INVALID TIMEOUT TIME
        {
            timerNgTot = 30;
            Debug.LogError("checkAndSetInitialTimeBar: " + (timerNgTot));
        }
    }

    #endregion
    /// <summary>
    /// Routes extension responses by cmd: E307 updates the game state, E309 is only logged, and
    /// E105 leaves the table. CHTBT is logged at normal level and every other command as an error;
    /// commands outside the three cases are ignored.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        string cmd = (string)evt.Params["cmd"];
        ISFSObject dataObject = (SFSObject)evt.Params["params"];
        if (cmd.Equals("CHTBT"))
            Debug.Log("Command Arrived: " + cmd);
        else
            Debug.LogError("MiniFlushGameLogic - Response: " + cmd);
        switch (cmd)
        {
            case "E309":
                handleE309(dataObject);
                break;

            case "E307":
                handleE307(dataObject);
                break;

            case "E105":
                handleE105(dataObject);
                break;
        }
    }

    public void playGame()
    {
        Debug.LogError("play game called");
    }

    #endregion

    #endregion
}
