/*
 * Runs the client side of one Andar Bahar table on a SmartFoxServer connection: it reads the join
 * snapshot from NetworkManager, schedules the card deal, tracks the balance and the bets placed on
 * the two regions, and handles the server's PMR, MR and TIME replies. A bet flows from a chip
 * selection (AddChip sets the amount) through AddSFSBetObject, which checks limits, then either
 * starts a new chip stack or merges it into the side's existing stack through CheckOverRideBets.
 * Current bets live in allBets with their chip records; PreviousallBets and the previous lists
 * keep the last round for Rebet. Each MR reply credits winnings, logs history, schedules the next
 * deal and calls ClearAllBets(false), which moves this round's total into prevBetTotal. Other
 * components are told about timers, card details, winnings and clearing through the events
 * declared here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using System.Linq;
using UnityEngine.SceneManagement;
using HelperFunction;
using TMPro;
using UnityEngine.UI;
using Newtonsoft.Json;

public class AndharBaharGameManager : CoreGameManager
{
    /// <summary>
    /// Set in Awake from the scene instance; the Instance getter only logs when it is still null
    /// and returns it anyway.
    /// </summary>
    static AndharBaharGameManager _instance;

    /// <summary>
    /// Timer notifications carry the seconds value; SetTimerValue raises timerSubScription and the
    /// MR handler raises DelayTimerSubScription with the next-hand delay.
    /// </summary>
    public delegate void ProvideTimerValue(float timerValue);
    public delegate void ProvideDelayValue(float timerValue);
    /// <summary>
    /// The bool tells subscribers whether this deal follows a finished round (true) or is the first
    /// deal on joining with little time used (false).
    /// </summary>
    public delegate void ProvideHouseCardDetails(ISFSObject datObject, bool next);
    public event ProvideTimerValue timerSubScription;
    public event ProvideTimerValue DelayTimerSubScription;
    /// <summary>
    /// Static events keep their subscribers across instances, so listeners must unsubscribe
    /// themselves.
    /// </summary>
    public static event ProvideHouseCardDetails cardsDetailsSubScription;

    public delegate void ProvideCardsDetails(ISFSObject datObject);
    public event ProvideCardsDetails AndarBaharCardsDetailSubScription;

    public delegate void ProvideWinningDetails(ISFSObject datObject);
    static public event ProvideWinningDetails winningDetailsSubScription;

    public delegate void ClearCardDetails();
    public static event ClearCardDetails clearCardDetailsSubScription;

    public static AndharBaharGameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.Log("Instance is null");
            }
            return _instance;
        }
    }
    /// <summary>
    /// Balance split: double_dBalance is the full amount, dBalance its integer part, which is then
    /// raised and lowered by bets and wins, and fractdBalance the remaining fraction.
    /// </summary>
    public double double_dBalance { get; protected set; }
    public double dBalance { get; protected set; }
    public double fractdBalance { get; protected set; }
    public string playerName { get; protected set; }
    int tot;
    public int totv;
    string delay;
    string delayAtStart;
    /// <summary>
    /// Milliseconds until the next hand, parsed from the join data's "nextHandStart" string.
    /// </summary>
    public static int delayAtStartCount;
    int delayNo;
    public bool canUpdateTimer;
    NetworkManager _networkManager;

    public string totalBetLabel;
    public string previousTotalBetLabel;

    public float Tot
    {
        get { return tot; }
    }

    /// <summary>
    /// Past results shown in the history strip, newest first, each as "card-result".
    /// </summary>
    private List<string> splitAndarBaharRes = new List<string>();

    private bool iscorrectionTime;
    private bool isleavetableClick;
    int calsec;
    public bool canSendBetDetails;
    public bool handPlayed;
    /// <summary>
    /// Static, so the rebet state outlives this component; SendBetDetails, CheckValidness and the
    /// refund in ClearAllBets all branch on it.
    /// </summary>
    private static bool bIsRebet;
    public bool BisRebet
    {
        get { return bIsRebet; }
    }

    string loadLevelLabel = "AndarBaharTimer";

    private Vector2 chipsPos = new Vector2(0, 0);
    bool cardsDistributionDone;

    GameObject rebetButton;
    public bool isStarted;

    /// <summary>
    /// Bet position used last for a new stack; -1 means no position yet, and it is reset to -1
    /// after a clear.
    /// </summary>
    private int previousBetPos = -1;
    private SFSObject tempBet = new SFSObject();
    [SerializeField]
    public GameObject RaycastBlocker;
    /// <summary>
    /// Becomes true on any frame where no bet send is pending; AddSFSBetObject ignores bets until
    /// then.
    /// </summary>
    private bool gameOn = false;

    [SerializeField]
    private Transform pfChipPlaced = null;
    [SerializeField]
    private List<Transform> ActiveChips = null;
    [SerializeField]
    private List<Transform> andarBaharBetregion = null;
    public List<Sprite> SpriteChips = null;

    IEnumerator winningDetailsIenum;

    float outOFocusTime; //out of focus times
    int pauseCounter;
    
    private int count;
    private int counter;
    private bool isNormalRebetAndar;
    private bool isNormalRebetBahar;
    private string winamount;
    private bool isIntialBet;
    internal bool bettingTimesUp;
    private bool previousResultIsSet;
    private double findChipsBetAmtAndar;
    private double findChipsBetAmtBahar;
    private double tempChipsBetAmt;
    private double previousTempBetAmt;
    private bool betPosIsChanged;
    private bool isAndarPos;
    private bool isBaharPos;
    public bool isCleared;
    private bool isFirst;

    private void Awake()
    {
        _instance = this;
    }

    private void OnEnable()
    {
        // Chip selection sets the bet amount and the deal-finished signal releases WinningDetails;
        // both handlers are removed again in OnDisable.
        ChipsController.onSelectedChip += AddChip;
        CardsController.DistributionDone += DoneDistributing;
    }

    private void OnDisable()
    {
        ChipsController.onSelectedChip -= AddChip;
        CardsController.DistributionDone -= DoneDistributing;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Keeps the game running and the server timer in step while the window is out of focus.
        UnityEngine.Device.Application.runInBackground = true;
        _networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        sfxServer = _networkManager.SfxServer;
        // Every extension reply from the server is routed to OnGameMoveResponse.
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        tot = _networkManager.timeValue;
        dataObject = _networkManager.dataobject;
        delayAtStart = dataObject.GetUtfString("nextHandStart");
        Debug.Log("Delay at start :" + delayAtStart);
        iscorrectionTime = true;
        SetTimerValue(tot);

        // int.Parse throws if the join data lacks a numeric "nextHandStart".
        delayAtStartCount = int.Parse(delayAtStart);

        allBetsInfo = new List<betInfo>();
        allBetsInfoAndar = new List<betInfo>();
        allBetsInfoBahar = new List<betInfo>();

        allBets = new SFSArray();

        previousBetsInfo = new List<betInfo>();
        previousBetsInfoAndar = new List<betInfo>();
        previousBetsInfoBahar = new List<betInfo>();

        PreviousallBets = new SFSArray();


        // A timer above 40 means the table is joined late, so the deal is delayed. Example: tot 45
        // and delayAtStartCount 8000 give 8000 - (45000 - 40000) = 3000 ms before the cards are
        // shown, with input blocked meanwhile.
        if (tot > 40)
        {
            int delayValue = (delayAtStartCount - ((tot * 1000) - 40000));
            Debug.Log($"timerValue @ start {tot} & {delayAtStartCount} & {delayValue}");
            UiManager.Instance.ShowAlertBox("Please Wait!", 1);
            RaycastBlocker.SetActive(true);
            StartCoroutine(StartCardController(dataObject, true, delayValue));
            Debug.Log("tot above 40");
        }
        else
        {
            StartCoroutine(StartCardController(dataObject, false));
            // Between 37 and 40 seconds the deal starts at once, but input is still blocked until
            // StartCardController finishes.
            if (tot >= 37 && tot <= 40)
            {
                RaycastBlocker.SetActive(true);
            }
            Debug.Log($"{MethodBase.GetCurrentMethod().Name}was called first");
            Debug.Log("tot above !40");
        }
        isStarted = true;
        // Loads the balance before the history is shown and buttons are disabled; GetBalance does
        // its work before its first yield.
        StartCoroutine(GetBalance());
        GetPreviousResult(dataObject);
        UiManager.Instance.EnableDisableBtn(false, Buttons.All);
        HistoryWindow.SetActive(false);
        TurnInteractionOnandOff(true);

        Debug.Log("screen resolution" + UnityEngine.Device.Screen.height);
        Debug.Log("screen resolution" + UnityEngine.Device.Screen.width);
    }
    private void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            outOFocusTime = Time.realtimeSinceStartup;
            pauseCounter++;
        }
    }
    // Update is called once per frame
    void Update()
    {
        Debug.Log("biRebet :" + bIsRebet);
        // Another component sets canSendBetDetails; the bets go out once and the flag is cleared
        // so the next frame does not resend them.
        if (canSendBetDetails)
        {
            if (totalBet > 0)
            {
                SendBetDetails();
            }
            else
            {
                SendBetDetails(true);
            }
            canSendBetDetails = false;
        }
        else
        {
            gameOn = true;
        }

        // Close only sets this flag; the scene change happens here on the next frame, after the
        // leave request has been sent.
        if (isleavetableClick)
        {
            isleavetableClick = false;
            loadLobby();
        }
    }
    private void FixedUpdate()
    {
        ChechNetwork();
    }

    private void SetTimerValue(int tot)
    {
        timerSubScription?.Invoke(tot);
    }

    /// <summary>
    /// The chip's GameObject name is the amount, e.g. a chip named "500" sets betAmt to 500; a name
    /// that is not a number throws.
    /// </summary>
    private void AddChip(GameObject gameObject)
    {
        double betamt = System.Convert.ToDouble(gameObject.name);
        betAmt = betamt;
    }
    private void DoneDistributing()
    {
        cardsDistributionDone = true;
    }
    public void DisableRebetFlag(bool flag)
    {
        bIsRebet = flag;
    }
    public void TurnInteractionOnandOff(bool flag)
    {
    }
    /// <summary>
    /// Also marks a window as open through IsWindowOpened, which is never reset here.
    /// </summary>
    public void TurnHistoyWindowOn(bool flag)
    {
        HistoryWindow.SetActive(flag);
        IsWindowOpened = true;
    }

    #region MyRegion
    /// <summary>
    /// ActiveChips[0] holds the Andar chips and ActiveChips[1] the Bahar chips. Each inactive child
    /// triggers a full clear of the previous-round bets; active children only log, and empty
    /// containers do nothing.
    /// </summary>
    public void checkIfActiveOrNot()
    {
        Transform ActiveChipsAndar = ActiveChips[0];
        Transform ActiveChipsBahar = ActiveChips[1];
        foreach (Transform chip in ActiveChipsAndar)
        {
            if (chip.gameObject.activeSelf)
            {
                ClearPreviousBetInfo(false);
            }
            else
            {
                ClearPreviousBetInfo(true);
            }
        }
        foreach (Transform chip in ActiveChipsBahar)
        {
            if (chip.gameObject.activeSelf)
            {
                ClearPreviousBetInfo(false);
            }
            else
            {
                ClearPreviousBetInfo(true);
            }
        }
    }
    /// <summary>
    /// With true, empties PreviousallBets from the end and destroys the chip objects of the
    /// previous-round lists; the lists themselves keep their entries. With false it only logs the
    /// dump.
    /// </summary>
    private void ClearPreviousBetInfo(bool v)
    {
        Debug.Log($"PreviousBets{PreviousallBets.GetDump()}");
        if (v)
        {
            int j = PreviousallBets.Size() - 1;
            while (PreviousallBets.Size() != 0)
            {
                PreviousallBets.RemoveElementAt(j);
                j = PreviousallBets.Size() - 1;
            }

            #region Delete Chips stuff
            foreach (var item in previousBetsInfoAndar)
            {
                // Each record is skipped when its first chip is null; a record with an empty chip
                // list would throw here.
                if (item.chipsPlaced[0] != null)
                {
                    foreach (var chip in item.chipsPlaced)
                    {
                        Destroy(chip.gameObject);
                    }
                }
            }
            foreach (var item in previousBetsInfoBahar)
            {
                if (item.chipsPlaced[0] != null)
                {
                    foreach (var chip in item.chipsPlaced)
                    {
                        Destroy(chip.gameObject);
                    }
                }
            }
            #endregion
        }
    }
    #endregion

    /// <summary>
    /// Splits the NetworkManager balance, e.g. 1234.56 gives dBalance 1234 and fractdBalance 0.56
    /// (within floating-point rounding), and stores the player id.
    /// </summary>
    IEnumerator GetBalance()
    {
        float deltatime = Time.deltaTime;
        double_dBalance = _networkManager.DRealChips;
        Debug.Log("NetworkManagerRealChips" + _networkManager.DRealChips);
        dBalance = (int)double_dBalance;        
        fractdBalance = double_dBalance - dBalance;
        playerName = _networkManager.userID;
        yield return new WaitForSeconds(0.01f);
    }
    /// <summary>
    /// delayCount is in milliseconds, e.g. 3000 waits 3 s; the default 0 still waits one frame.
    /// </summary>
    public IEnumerator StartCardController(ISFSObject dataObj,bool next,int delayCount = default)
    {
        yield return new WaitForSeconds(delayCount / 1000f);
        cardsDetailsSubScription?.Invoke(dataObj, next);
        // When the last round had bets and a rebet was played, the player is prompted to rebet and
        // the blocker stays on until Rebet turns it off.
        if ((previousBetsInfoAndar.Count != 0 && handPlayed) || (previousBetsInfoBahar.Count != 0 && handPlayed))
        {
            UiManager.Instance.EnableDisableBtn(true, Buttons.Rebet);
            ShowAlert("Please click on Rebet", true, 1);
            RaycastBlocker.SetActive(true);
        }
        else
        {
            RaycastBlocker.SetActive(false);
            Debug.Log("DelayAfterBlock" + delayCount);
        }
        // Cleared here, so the rebet prompt appears again only after Rebet sets it.
        handPlayed = false;
    }

    /// <summary>
    /// The server string is split and added in reverse order, so its last entry becomes the first
    /// in the list.
    /// </summary>
    public void GetPreviousResult(ISFSObject dataObj)
    {
        string _pastResults = dataObj.GetUtfString("pastresults");
        Debug.Log($"pastResults{_pastResults}");
        string[] pastResultArray = HelperFunction.HelperFunction.SplitResult(_pastResults);
        for (int i = pastResultArray.Length - 1; i >= 0; i--)
        {
            splitAndarBaharRes.Add(pastResultArray[i]);
        }


        UiManager.Instance.SetPreviousResult(splitAndarBaharRes);
        previousResultIsSet = true;
        Debug.Log($"First call was {MethodBase.GetCurrentMethod().Name}");

    }
    /// <summary>
    /// delay is the next-hand delay in milliseconds, counted in real time so it runs regardless of
    /// timeScale.
    /// </summary>
    IEnumerator AppendCardToHistory(ISFSObject dataObj, float delay)
    {
        yield return new WaitForSecondsRealtime(delay / 1000);
        ISFSObject dataObject = dataObj;
        string _pastResultCard = dataObject.GetUtfString("dealerCard");
        Debug.Log($"PastResultCard{_pastResultCard}");
        string _pastResultTag = dataObject.GetUtfString("result");
        // Waits for the join history so that a result arriving early is not placed before the past
        // results are loaded.
        yield return new WaitUntil(() => previousResultIsSet == true);
        if (splitAndarBaharRes.Count <= 5)
        {
            splitAndarBaharRes.Add(_pastResultCard + "-" + _pastResultTag);
            yield return null;
        }
        // The oldest entry is dropped and the newest goes to the front, keeping the list length
        // constant.
        splitAndarBaharRes.RemoveAt(splitAndarBaharRes.Count - 1);

        splitAndarBaharRes.Insert(0, _pastResultCard + "-" + _pastResultTag);

        UiManager.Instance.SetPreviousResult(splitAndarBaharRes);
    }
    /// <summary>
    /// Waits for CardsController to report the deal as finished plus half a second, so winnings
    /// show after the cards land.
    /// </summary>
    IEnumerator WinningDetails(ISFSObject dataObj)
    {
        yield return new WaitUntil(() => cardsDistributionDone == true);
        yield return new WaitForSecondsRealtime(0.5f);
        winningDetailsSubScription?.Invoke(dataObj);
        UiManager.Instance.SetBalance(dBalance, double_dBalance, fractdBalance);

        // Reset so that the next round waits for its own deal signal.
        cardsDistributionDone = false;

        UiManager.Instance.EnableDisableBtn(true, Buttons.History);
        UiManager.Instance.EnableDisableBtn(true, Buttons.Exit);
    }




    /// <summary>
    /// The amount comes from the selected chip. A valid bet raises totalBet and lowers dBalance at
    /// once, even when it is merged into an existing stack.
    /// </summary>
    public override void AddSFSBetObject(IBetRegion betRegion)
    {
        AndharBaharBetRegion _betregion = (AndharBaharBetRegion)betRegion;
        int _betType = (int)_betregion.BetType;
        string _betPos = ((int)_betregion.BetPos).ToString();
        double _betAmt = Instance.BetAmt;

        Vector2 _betPosition = _betregion.gameObject.transform.position;

        // Bets made before the first Update frame are dropped.
        if (gameOn)
        {
            if (CheckValidness(_betType, _betPos, _betAmt))
            {
                if (BetAmt != 0)
                {
                    UiManager.Instance.EnableDisableBtn(true, Buttons.Clear);
                }
                totalBet += _betAmt;
                totalBetLabel = totalBet.ToString();
                dBalance -= _betAmt;

            }
            else return;

            // CheckOverRideBets returns true when it has merged the amount into the side's stack;
            // only a false result creates a new chip and a new server entry.
            if (!CheckOverRideBets(_betregion, _betPosition, _betAmt, bIsRebet, int.Parse(_betPos)))
            {
                Transform chipPlaced = InstantiateChips(_betregion, _betAmt, _betPosition);
                #region overriding chips code
                tempChipsBetAmt = _betAmt;

                int _betpos = int.Parse(_betPos);

                // Position 0 is Andar and 1 is Bahar. counter records which side got the first bet
                // of the round, which decides whether that side's entry sits at index 0 or 1 of
                // allBets.
                switch (_betpos)
                {
                    case 0:
                        allBetsInfoAndar.Add(new betInfo(chipPlaced, _betpos, 0, "", 0));
                        previousBetsInfoAndar.AddRange(allBetsInfoAndar);
                        findChipsBetAmtAndar = _betAmt;
                        if (counter == 0)
                        {
                            isAndarPos = true;
                            isBaharPos = false;
                        }
                        counter++;
                        break;
                    case 1:
                        allBetsInfoBahar.Add(new betInfo(chipPlaced, _betpos, 0, "", 0));
                        previousBetsInfoBahar.AddRange(allBetsInfoBahar);
                        findChipsBetAmtBahar = _betAmt;
                        if (counter == 0)
                        {
                            isBaharPos = true;
                            isAndarPos = false;
                        }
                        counter++;
                        break;
                    default:
                        break;
                }
                #endregion

                // Each new stack adds one entry to both allBets and PreviousallBets, so the two
                // arrays keep the same order for the override code.
                SFSObject _bet = new SFSObject();


                _bet.PutInt(betType, _betType);
                _bet.PutUtfString(betPosition, _betPos);
                _bet.PutDouble(betAmount, _betAmt);
                count++;
                Debug.Log($"allBetsCalled :{count}");
                allBets.AddSFSObject(_bet);
                PreviousallBets.AddSFSObject(_bet);
                Debug.Log($"Previous Bets :{PreviousallBets.GetDump()}");

                // Set after a stack is added so the next CheckOverRideBets does not reset the
                // previous-round lists.
                isCleared = false;
            }

        }
    }

    /// <summary>
    /// If isAndarPos is set, Bahar is cleared; otherwise isAndarPos is cleared, so the two flags
    /// are never both true afterward.
    /// </summary>
    private void checkPastStatus()
    {
        if (isAndarPos)
        {
            isBaharPos = false;
            return;
        }
        isAndarPos = false;
    }

    /// <summary>
    /// With updatePos the chip keeps its prefab anchored position inside the region and non-first
    /// chips of a stack are each raised 6.5 units; without it the chip goes to the given world
    /// position.
    /// </summary>
    private Transform InstantiateChips(AndharBaharBetRegion andharBaharBetRegion, double _betAmt, Vector2 _betPosition,
        bool updatePos = false, bool isMultiple = false)
    {
        var chipPlaced = Instantiate(pfChipPlaced);
        RectTransform chipRecTrans = chipPlaced.GetComponent<RectTransform>();
        // First throws when no sprite is named after the amount, e.g. an amount of 500 needs a
        // sprite named "500".
        chipPlaced.GetComponent<Image>().sprite = SpriteChips.First(x => x.name.Equals(_betAmt + ""));
        chipPlaced.SetParent(andharBaharBetRegion.transform, false);
        chipPlaced.localScale = new Vector3(1.3f, 1.3f, 1f);
        if (updatePos)
        {
            chipRecTrans.anchoredPosition = isMultiple ? new Vector2(chipRecTrans.anchoredPosition.x, chipRecTrans.anchoredPosition.y + 6.5f) : chipRecTrans.anchoredPosition;
        }
        else
        {
            chipPlaced.position = _betPosition;
        }
        chipPlaced.localEulerAngles = new Vector3(0, 0, 0);
        return chipPlaced;
    }
    public override void RemoveBet(int _betType, string _betPos)
    {
    }

    public override void SendBetDetails(bool bEmpty = false)
    {
        SFSObject sendObj = new SFSObject();

        // In rebet mode the last round's bets are sent instead of the current ones, under the key
        // "MDOS" with the "PLAY" command.
        SFSArray sendBets = bIsRebet ? PreviousallBets : allBets;
        Debug.Log($"bets :{sendBets.GetDump()}");
        sendObj.PutSFSArray("MDOS", sendBets);
        Debug.Log($"msdos :{sendObj.GetDump()}");
        sfxServer.Send(new ExtensionRequest("PLAY", sendObj, sfxServer.LastJoinedRoom));
    }

    /// <summary>
    /// Both checks run, so both alerts can show. Example: limit 5000, totalBet 4900 and a bet of
    /// 200 give 4900 &gt; 4800, which fails.
    /// </summary>
    public override bool CheckValidness(int bettype, string betpos, double betAmt, int minBet = 0, int maxBet = 0)
    {
        bool bcheck = true;

        if (totalBet > (maxTotalBetLimit - betAmt) || (bIsRebet && prevBetTotal > (maxTotalBetLimit - betAmt)))
        {
            ShowAlert("Max Bet Limit Reached!");
            bcheck = false;
        }

        // A failed balance check also zeroes the chosen amount, so the player must pick a chip
        // again.
        if (dBalance <= 0 || betAmt > dBalance)
        {
            this.betAmt = 0;
            ShowAlert("Insufficient Balance To Place Bet");
            bcheck = false;
        }
        return bcheck;
    }

    /// <summary>
    /// Merges a bet into a side that already has a stack: the old chips are destroyed, the side's
    /// running total grows and a new stack is built from the chip breakdown. Returns false when the
    /// bet should start a new stack instead.
    /// </summary>
    public override bool CheckOverRideBets(AndharBaharBetRegion betRegion, Vector2 BetPos, double BetAmt, bool isOverRidingRebet, int _betType)
    {
        // After a normal clear the previous-round lists and the first-side tracking are reset;
        // during a rebet they are kept.
        if (isCleared)
        {
            if (!bIsRebet)
            {
                previousBetsInfoAndar.Clear();
                previousBetsInfoBahar.Clear();
                counter = 0;
                previousBetPos = -1;
            }
        }

        // A bet on a new position starts a new stack while either side has no current and no
        // previous bets; the position is remembered for the next call.
        if (((previousBetPos != (int)betRegion.BetPos) && (allBetsInfoAndar.Count == 0)) || ((previousBetPos != (int)betRegion.BetPos) && (allBetsInfoBahar.Count == 0)))
        {
            if (((previousBetPos != (int)betRegion.BetPos) && (previousBetsInfoAndar.Count == 0)) || ((previousBetPos != (int)betRegion.BetPos) && (previousBetsInfoBahar.Count == 0)))
            {
                Debug.Log("it came");
                previousBetPos = (int)betRegion.BetPos;
                return false;
            }
        }

        // The first entry is used only as a check that a bet exists; an SFSObject with betType,
        // betPosition and betAmount has more than one key.
        tempBet = isOverRidingRebet ? (SFSObject)PreviousallBets.GetSFSObject(0) : (SFSObject)allBets.GetSFSObject(0);

        if (tempBet == null) tempBet = new SFSObject();
        for (int i = 0; i < tempBet.Size(); i++)
        {
            if (tempBet.Size() > 1)
            {
                // The body runs at most once, since it returns true. Outside rebet the stack at
                // index i, 0 at that point, is removed from the current list and both arrays are
                // updated; in rebet only the previous list and PreviousallBets change.
                if (!isOverRidingRebet)
                {
                    if (_betType == 1)
                    {
                        removePlacedChips(allBetsInfoBahar, i);
                        findChipsBetAmtBahar += BetAmt;
                        // The side that got the first bet owns index 0 of the bet arrays, and the
                        // other side owns index 1.
                        if (isBaharPos)
                        {
                            i = 0;
                        }
                        else
                        {
                            i = 1;
                        }
                        allBets.GetSFSObject(i).PutDouble(betAmount, findChipsBetAmtBahar);
                        PreviousallBets.GetSFSObject(i).PutDouble(betAmount, findChipsBetAmtBahar);
                    }
                    else
                    {
                        removePlacedChips(allBetsInfoAndar, i);
                        findChipsBetAmtAndar += BetAmt;
                        if (isAndarPos)
                        {
                            i = 0;
                        }
                        else
                        {
                            i = 1;
                        }
                        allBets.GetSFSObject(i).PutDouble(betAmount, findChipsBetAmtAndar);
                        PreviousallBets.GetSFSObject(i).PutDouble(betAmount, findChipsBetAmtAndar);
                    }
                }
                else
                {
                    if (_betType == 1)
                    {
                        removePlacedChips(previousBetsInfoBahar, i);
                        findChipsBetAmtBahar += BetAmt;
                        if (isBaharPos)
                        {
                            i = 0;
                        }
                        else
                        {
                            i = 1;
                        }
                        PreviousallBets.GetSFSObject(i).PutDouble(betAmount, findChipsBetAmtBahar);
                    }
                    else
                    {
                        removePlacedChips(previousBetsInfoAndar, i);
                        findChipsBetAmtAndar += BetAmt;
                        if (isAndarPos)
                        {
                            i = 0;
                        }
                        else
                        {
                            i = 1;
                        }
                        PreviousallBets.GetSFSObject(i).PutDouble(betAmount, findChipsBetAmtAndar);
                    }
                }
                BetAmt += tempBet.GetDouble(betAmount);
                tempChipsBetAmt = _betType == 1 ? findChipsBetAmtBahar : findChipsBetAmtAndar;
                chipsPos = BetPos;
                // Example: Andar holds 100 and 50 more is added, so findChipsBetAmtAndar is 150,
                // the entry's betAmount becomes 150 and FindChips gives 100 and 50 as two chips.
                List<double> chipsList = FindChips(tempChipsBetAmt);
                List<Transform> chips = new List<Transform>();
                List<Transform> chipPlaced = new List<Transform>();
                isFirst = true;
                foreach (var item in chipsList)
                {
                    // Only the first chip of a stack of two or more stays at the base position;
                    // single chips are not shifted.
                    bool isForUpdatePos = chipsList.Count <= 1 ? false : isFirst ? false : true;
                    chips.Add(InstantiateChips(betRegion, item, chipsPos, true, isForUpdatePos));
                    isFirst = false;
                }
                if (_betType == 1)
                {
                    allBetsInfoBahar.Add(new betInfo(chips, _betType, 0, "", 0));
                    previousBetsInfoBahar.AddRange(allBetsInfoBahar);

                }
                else
                {
                    allBetsInfoAndar.Add(new betInfo(chips, _betType, 0, "", 0));
                    previousBetsInfoAndar.AddRange(allBetsInfoAndar);
                }
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Breaks an amount into chip values, largest first. Example: 130 yields 100, 20, 10. Any
    /// remainder below 10, e.g. the 5 in 15, is not represented.
    /// </summary>
    List<double> FindChips(double amt)
    {
        List<double> chipsValue = new List<double>
        {
            10,
            20,
            50,
            100,
            500,
            1000,
            3000
        };
        List<double> chips = new List<double>();

        for (int i = chipsValue.Count - 1; i >= 0; i--)
        {
            if (amt >= chipsValue[i])
            {
                chips.Add(chipsValue[i]);
                amt -= chipsValue[i];
                if (amt == 0)
                {
                    break;
                }
                // Cancels the loop's decrement so the same value is tried again, allowing repeats
                // such as 20 and 20 for 40.
                i++;

            }
        }
        // The values are already collected in descending order; sorting and reversing keeps that
        // order.
        if (chips.Count > 0)
        {
            chips.Sort();
            chips.Reverse();
        }
        return chips;
    }

    public override void ShowAlert(string msg, bool temp = true, int type = 1)
    {
        UiManager.Instance.ShowAlertBox(msg, type);
    }
    /// <summary>
    /// With true (a player clear), the previous round is wiped and the staked amount refunded. With
    /// false (after a round result), previous chips are only hidden in rebet mode. Both paths empty
    /// the current bets and set isCleared.
    /// </summary>
    public void ClearAllBets(bool flag = true)
    {
        UiManager.Instance.EnableDisableBtn(false, Buttons.Clear);
        isIntialBet = flag;
        if (isIntialBet)
        {
            ClearPreviousBetInfo(true);
            isIntialBet = false;
            counter = 0;
            previousBetPos = -1;
            foreach (var item in previousBetsInfoAndar)
            {
                if (item.chipsPlaced[0] != null)
                {
                    foreach (var chip in item.chipsPlaced)
                    {
                        chip.gameObject.SetActive(false);
                    }
                }

            }
            foreach (var item in previousBetsInfoBahar)
            {
                if (item.chipsPlaced[0] != null)
                {
                    foreach (var chip in item.chipsPlaced)
                    {
                        chip.gameObject.SetActive(false);
                    }
                }

            }
            // Refunds whichever total was staked: e.g. totalBet 300 with no previous total returns
            // 300; in rebet with prevBetTotal 500 and nothing new, 500 is returned.
            if (totalBet != 0 && prevBetTotal == 0)
            {
                dBalance += totalBet;
            }
            else if (prevBetTotal != 0 && totalBet == 0)
            {
                dBalance += prevBetTotal;
            }
            else if (totalBet != 0 && prevBetTotal != 0)
            {
                dBalance += bIsRebet ? prevBetTotal : totalBet;
            }
            bIsRebet = false;

            UiManager.Instance.SetBalance(dBalance, double_dBalance, fractdBalance);

            totalBet = 0;
            prevBetTotal = 0;
            previousBetsInfoAndar.Clear();
            previousBetsInfoBahar.Clear();
        }
        else if (BisRebet)
        {
            // The counters i and j are advanced but never read.
            int i = 0;
            int j = 0;
            foreach (var item in previousBetsInfoAndar)
            {
                if (item.chipsPlaced[0] != null)
                {
                    foreach (var chip in item.chipsPlaced)
                    {
                        chip.gameObject.SetActive(false);
                    }
                }
                i++;
            }
            foreach (var item in previousBetsInfoBahar)
            {
                if (item.chipsPlaced[0] != null)
                {
                    foreach (var chip in item.chipsPlaced)
                    {
                        chip.gameObject.SetActive(false);
                    }
                }
                j++;
            }

        }

        // Removes from the end so each removal keeps the remaining indices valid.
        int index = allBets.Size() - 1;
        while (allBets.Size() != 0)
        {
            allBets.RemoveElementAt(index);
            index = allBets.Size() - 1;
        }


        foreach (var item in allBetsInfoAndar)
        {
            foreach (var chip in item.chipsPlaced)
            {
                if (chip != null)
                {
                    chip.gameObject.SetActive(false);
                }
            }

        }
        foreach (var item in allBetsInfoBahar)
        {
            foreach (var chip in item.chipsPlaced)
            {
                if (chip != null)
                {
                    chip.gameObject.SetActive(false);
                }
            }

        }

        allBetsInfoAndar.Clear();
        allBetsInfoBahar.Clear();
        // Outside rebet this round's total becomes the amount Rebet will charge next time; in
        // rebet the old total is kept.
        prevBetTotal = bIsRebet ? prevBetTotal : totalBet;
        Debug.Log($"prevTotalBet :{prevBetTotal}");
        totalBet = 0;
        totalBetLabel = "";
        previousTotalBetLabel = prevBetTotal.ToString();
        UiManager.Instance.SetPlayAmout(totalBetLabel);
        // Tells the next CheckOverRideBets that the table was cleared.
        isCleared = true;
    }

    public void ClearAllCards()
    {
        clearCardDetailsSubScription?.Invoke();
    }
    /// <summary>
    /// bIsRebet and handPlayed are set even when the balance is too low, in which case the player
    /// is sent out of the room.
    /// </summary>
    public void Rebet()
    {
        bIsRebet = true;
        handPlayed = true;
        // The full previous total is charged at once, e.g. balance 1000 and prevBetTotal 300 leave
        // 700.
        if (dBalance - prevBetTotal >= 0)
        {
            dBalance -= prevBetTotal;
            int i = 0;
            int j = 0;
            foreach (var item in previousBetsInfoAndar)
            {
                if (item.chipsPlaced[0] != null)
                {
                    foreach (var chip in item.chipsPlaced)
                    {
                        chip.gameObject.SetActive(true);
                    }
                }
                i++;
            }
            foreach (var item in previousBetsInfoBahar)
            {
                if (item.chipsPlaced[0] != null)
                {
                    foreach (var chip in item.chipsPlaced)
                    {
                        chip.gameObject.SetActive(true);
                    }
                }
                j++;
            }

            RaycastBlocker.SetActive(false);
            UiManager.Instance.EnableDisableBtn(false, Buttons.Rebet);
            UiManager.Instance.EnableDisableBtn(true, Buttons.Clear);
            UiManager.Instance.SetBalance(dBalance, double_dBalance, fractdBalance);
            UiManager.Instance.SetPlayAmout(previousTotalBetLabel);
            UiManager.Instance.SetWinAmount("");
        }
        else
        {

            ShowAlert("Insufficient Balance to Play ");
            Close();
        }


    }

    /// <summary>
    /// Destroys the chip objects of entry i and removes it; any exception, such as i out of range,
    /// is caught and only logged.
    /// </summary>
    private void removePlacedChips(List<betInfo> allBetsInfo, int i)
    {
        try
        {

            int j = 0;
            foreach (var chip in allBetsInfo[i].chipsPlaced)
            {
                j++;
                Debug.Log($"{j}::name is {chip.gameObject.name}");
                Destroy(chip.gameObject);
            }

            allBetsInfo.RemoveAt(i);
        }
        catch (Exception)
        {
            Debug.Log("while removing error");
        }
    }

    protected override void ClearAllBetOnTable()
    {
    }



    /// <summary>
    /// Set to 1 after the first call, so every later history row starts with an extra blank line.
    /// </summary>
    int flag = 0;

    string ClubedResult;

    string m_sHandID;

    [SerializeField] private Text m_Result;
    [SerializeField] private Text m_lPlayLabel;
    [SerializeField] private Text m_lWonLabel;
    [SerializeField] private Text m_lNoLabel;
    [SerializeField] private Text m_lHandIDLabel;
    int srNoCount = 0;

    

    /// <summary>
    /// Adds one history row across five Text columns; a hand id of "0" adds no row.
    /// </summary>
    private void HistoryContent()
    {
        if (flag != 0 && m_sHandID != "0")
        {
            m_Result.text += "\n";
            m_lPlayLabel.text += "\n";
            m_lWonLabel.text += "\n";
            m_lNoLabel.text += "\n";
            m_lHandIDLabel.text += "\n";
        }
        if (m_sHandID != "0")
        {
            srNoCount++;
            m_Result.text += "\n" + ClubedResult;
            // Called before ClearAllBets(false), so totalBetLabel still holds this round's total;
            // in rebet the previous total is shown instead.
            string m_sPlayLabel = bIsRebet ? previousTotalBetLabel : totalBetLabel;
            m_lPlayLabel.text += "\n" + m_sPlayLabel;
            m_lWonLabel.text += "\n" + winamount;
            m_lNoLabel.text += "\n" + srNoCount;
            m_lHandIDLabel.text += "\n" + m_sHandID;
        }

        flag = 1;
    }

    /// <summary>
    /// PMR carries card details, MR carries the round result and TIME corrects the timer. Any
    /// exception in the PMR or MR branch ends that branch without a message.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        string cmd = (string)evt.Params["cmd"];

        ISFSObject dataObj = (SFSObject)evt.Params["params"];

        if (cmd == "PMR")
        {
            try
            {
                AndarBaharCardsDetailSubScription?.Invoke(dataObj);
            }
            catch (Exception)
            {
            }
        }

        if (cmd == "MR")
        {
            try
            {
                winamount = dataObj.GetUtfString("winamount");
                delay = dataObj.GetUtfString("nextHandStart");
                Debug.Log("delay2 :" + delay);
                // nextHandStart is in milliseconds; it drives the history append and the next
                // deal.
                delayNo = int.Parse(delay);
                DelayTimerSubScription?.Invoke(delayNo);

                Debug.Log("delay1 :" + delay);

                winningDetailsIenum = WinningDetails(dataObj);
                StartCoroutine(winningDetailsIenum);

                // The win is credited to dBalance now, but the balance shown only updates once
                // WinningDetails has run after the deal.
                dBalance += double.Parse(winamount);
                StartCoroutine(AppendCardToHistory(dataObj, delayNo));

                // A result of "0" is tagged Andar "(A)", anything else Bahar "(B)".
                string tagName = int.Parse(dataObj.GetUtfString("result")) == 0 ? "(A)" : "(B)";
                ClubedResult = dataObj.GetUtfString("dealerCard") + " " + tagName;
                m_sHandID = dataObj.GetUtfString("handid");
                HistoryContent();
                // The next deal waits for the server's next-hand delay; ClearAllBets(false) then
                // moves this round's bets into the rebet state.
                StartCoroutine(StartCardController(dataObj, true, delayNo));
                ClearAllBets(false);
            }
            catch (Exception)
            {
            }
        }
        if (cmd == "TIME")
        {

            // Only timer messages for this game, compared case-insensitively after trimming,
            // change tot.
            if (dataObj.GetUtfString("game_name").Trim().Equals(loadLevelLabel, System.StringComparison.OrdinalIgnoreCase))
            {
                if (iscorrectionTime)
                {
                    int tim = dataObj.GetInt("timer");

                    int nexhand = dataObj.GetInt("nextHandStart");
                    Debug.Log("nextHand" + nexhand);

                    tot = tim;
                    canUpdateTimer = true;
                }
                else
                {
                    tot = dataObj.GetInt("timer");

                    iscorrectionTime = true;
                }
            }

        }

    }

    public void getTime()
    {
        SFSObject obj = new SFSObject();

        sfxServer.Send(new ExtensionRequest("GET_TIME", obj, sfxServer.LastJoinedRoom));
    }


    /// <summary>
    /// Sends the leave request; Update sees the flag on the next frame, loads the main menu and
    /// destroys this component.
    /// </summary>
    public void Close()
    {
        isleavetableClick = true;
        sfxServer.Send(new LeaveRoomRequest());
        _networkManager.LeaveRoom();
    }
    private void loadLobby()
    {
        SceneManager.LoadScene("MainMenu");
        Destroy(this);
    }

    /// <summary>
    /// Shows a type 2 alert whenever the SmartFoxServer client reports that it is disconnected.
    /// </summary>
    private void ChechNetwork()
    {
        if (!sfxServer.IsConnected)
        {
            ShowAlert("Please Wait Network is not Responding", true, 2);
        }
    }

    public void GoToLoginScreen()
    {
        _networkManager.reLoadLoginScreen();
    }
}
