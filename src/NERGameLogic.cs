/*
 * Runs a single-player roulette table on top of NERGameManager. It turns chip clicks on bet
 * regions into bet records, checks them against balance and limits, draws chip stacks, sends the
 * bets to the game server and plays out the result that comes back. Each bet is kept twice, at the
 * same index: as an SFSObject in allBets (type, position, amount, cap) that is sent to the server,
 * and as a betInfo in allBetsInfo holding its chip transforms, so every edit must keep both lists
 * aligned. A round runs sendBetsInfo, then OnGameMoveResponse stores the reply and raises a flag
 * that Update turns into resultAction and the wheel spin, then CheckIfWheelHasStop settles win,
 * balance and history and leaves the layout in a rebet state. Auto-play repeats that loop through
 * startautoplay, sendAutoPlayBets and Rebet.
 */
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using Sfs2X.Core;
using Sfs2X.Requests;
public class NERGameLogic : NERGameManager
{
    public string num = "0";
    /// <summary>
    /// Win amount text of the current round. resultAction sets it from the reply, and
    /// CheckIfWheelHasStop rounds it, shows it, records it in history and then empties it.
    /// </summary>
    private string winAmt = "0";
    /// <summary>
    /// True while the chips on the table have been charged to dBalance in this round.
    /// StartWheelRotation sets it false once a spin starts, and ClearAllBetOnTable refunds totalBet
    /// only while it is true.
    /// </summary>
    private bool bIsnewBet = true;
    /// <summary>
    /// sendBetsInfo refuses to spin when the balance before bets (dBalance + totalBet) is below
    /// this value.
    /// </summary>
    private double minBetAmount = 2.0;
    /// <summary>
    /// Scene names in which server replies are acted on; resultAction and both branches of
    /// OnGameMoveResponse compare Application.loadedLevelName with them.
    /// </summary>
    string loadLevelLabel = "ERoulette";
    string loadLevelLabel2 = "RouletteNeighbours";
    /// <summary>
    /// Stake share per wheel number, indexes 0 to 37. Each bet spreads its amount evenly over the
    /// numbers getnos returns for it, and checkMaxBetForStraightBets and isStriaghtPlayReached test
    /// these shares against STRAIGHTMAX.
    /// </summary>
    private double[] doublearrbets = new double[38];
    /// <summary>
    /// Cap on the share any single number may carry, summed across all bets that cover it.
    /// </summary>
    private double STRAIGHTMAX = 10000.0;
    private double OUTSTRAIGHTMAX = 50000.0;
    /// <summary>
    /// Last "comment" value read from an MR reply, where "0" means success. It starts as "1", and
    /// if reading it throws, the previous value is kept and tested.
    /// </summary>
    string comment = "1";
    /// <summary>
    /// Full balance as received. GetBalance, CheckIfWheelHasStop and stopBlinkRefresh split it into
    /// the whole part dBalance and the fraction fractdBalance; every balance label shows their sum,
    /// while bets are checked and charged against dBalance only.
    /// </summary>
    private double double_dBalance;
    private double dBalance;
    private double fractdBalance;
    public Transform wheelPanel;
    public NERBaseRotation innerWheel, baseWheel;
    NERShowResults results;
    public GameObject spinButton;
    public GameObject clearButton;
    public GameObject rebetButton;
    public GameObject doubleButton;
    public Text paidAmt;
    public Text winLabel;
    public Text previousResultsLabel;
    public Text balanceLabel;
    public Text playerIDLabel;
    public Text ReloginLabel;
    /// <summary>
    /// realchips from the last successful MR reply; CheckIfWheelHasStop adopts it as the balance
    /// unless a chip refresh arrived during the spin.
    /// </summary>
    private double arrivedBalance;
    public Transform ballPosition;  
    private bool individualMaxFlag, totalMaxFlag;
    public AudioClip clipSound, SpinSounds;
    /// <summary>
    /// Neighbour table built by addNeighbourBets, mapping a key to a comma-separated list of wheel
    /// numbers; it is read only through getNumbersList.
    /// </summary>
    private IDictionary<int, string> numberNames = new Dictionary<int, string>();
    /// <summary>
    /// Ball start position, recorded by SetBallPosition after each wheel placement;
    /// StartWheelRotation puts the ball back here before every spin.
    /// </summary>
    protected Vector3 baseBallPosition;
    private NERBallSpeedManager ballManager;
    protected int numWheelStopMoving;
    private int nInnerWheel;
    LinkedList<string> pr = new LinkedList<string>();
    /// <summary>
    /// Every hand id settled so far, newest first. CheckIfWheelHasStop treats a hand id already in
    /// this list as a lost connection.
    /// </summary>
    LinkedList<string> handslist = new LinkedList<string>();
    private bool bIsRebet;
    public bool bIsSpAmRoulette;
    private float tot;
    private bool totflag;
    public bool isRefreshChips;
    private int noofautospins = 10;
    public GameObject RefreshButton;
    /// <summary>
    /// Refresh amount waiting for the player to accept it; stopBlinkRefresh adds it to dBalance and
    /// zeroes it.
    /// </summary>
    double refreshAmt;
    bool isRefreshTaken;
    public GameObject m_gRulesWindow; 
    GameObject AlertBox, AlertLabel;
    public Text alert;
    GameObject[] m_gDisableClick;
    GameObject[] m_gBetRegion;
    GameObject m_gHistory;
    public Text m_lBallPosLabel;
    public Text m_lPlayLabel;
    public Text m_lWonLabel;
    public Text m_lNoLabel;
    public Text m_lHandIDLabel;
    public string m_sBallPos;
    public string m_sWon;
    public string m_sHandID;
    /// <summary>
    /// HistoryContent uses count as the row number and flag to know whether any row has been
    /// written yet.
    /// </summary>
    private int flag = 0, count = 0;
    /// <summary>
    /// Set by AppendPrevResult after it records a result and cleared by resultAction, so each
    /// round's result is appended once.
    /// </summary>
    private bool clr = false;
    /// <summary>
    /// Bet type codes as stored in each bet's betType and switched on in getnos. NEIGHBOUR has no
    /// entry there; its value also serves as the count of ten in AppendPrevResult and as key 10 in
    /// numberNames.
    /// </summary>
    private const int OTHERBETS = 0;
    private const int STRAIGHT = 1;
    private const int SPLIT = 2;
    private const int STREET = 3;
    private const int CORNER = 4;
    private const int FIVE = 5;
    private const int LINE = 6;
    private const int DOZEN = 7;
    private const int COLUMN = 8;
    private const int NEIGHBOUR = 10;
    public GameObject m_gBalanceBet;
    public Transform ChipbetPos,ChipObj;
    private Transform placement;
    /// <summary>
    /// Indexed by wheel number when a neighbour bet is expanded: entry n supplies the type, name,
    /// position and limits of the spot placed for number n.
    /// </summary>
    [SerializeField] //Array : Make this visable in Inspector panel but not this : public
    private NERAllBets[] betRegions;
    public Button ButtonHistory, ButtonRules;
    /// <summary>
    /// True from the wheel stopping until the next bet change. The last layout then stays on the
    /// table uncharged; Rebet charges it again, and any chip click clears it first.
    /// </summary>
    private bool bIsRebetNSpinOn = false;
    public bool isWheelRotating;
    public GameObject m_CUICamera;
    public Text hid;
    public Transform pfChipPlaced;
    public GameObject otherScript;
    private BingoAtlas bingoAtlas;
    public Text payoutforstraight, payoutforsplit, payoutforstreet, payoutforcorner, payoutfordozen, payoutforevenodd, payoutforsix;
    public GameObject androidIcon;
    public Text appMessage;
    private double tempDBalance;
    public GameObject m_gUICam;
    /// <summary>
    /// Flags polled by Update. Update calls quitApplicationHere on every frame while isinvalidres
    /// is set.
    /// </summary>
    private bool isleavetable=false,isinvalidres=false,isleavetableClick=false;
    /// <summary>
    /// Raised by a refreshChips reply so that Update starts the blinking refresh button.
    /// </summary>
    private bool isrefreshcame=false;
    private Toggle m_Toggle;
    public Text autospinvalue;
    /// <summary>
    /// isautoplay marks a spin sent by auto-play, autowaittime blocks bet edits during the pause
    /// between auto spins, and isrebetforauto makes Rebet send the spin at once.
    /// </summary>
    public bool isautoplay = false;
    public bool autowaittime = false;
    private bool isrebetforauto = false;
    /// <summary>
    /// While true, Update moves the tooltip to the mouse each frame.
    /// </summary>
    private bool toolStatus = false;
    [SerializeField]
    private GameObject tooltip;
    public Canvas parentCanvas;
    /// <summary>
    /// Handoff from OnGameMoveResponse to Update. The reply's values are stored in wheelResult,
    /// winamount and handid, and Update passes them to resultAction on its next frame.
    /// </summary>
    bool resultArrivedFlag = false;
    /// <summary>
    /// Whether the spin button was showing when a window opened; HideHistory and HideRules bring
    /// back clear, double and spin only if it was.
    /// </summary>
    private bool spinflag = false;
    /// <summary>
    /// Last camera aspect seen. Starting at 0 makes the first Update place the wheel.
    /// </summary>
    private float aspect=0;
    private int countaspect=0;
    string wheelResult;
    string handid,winamount;
    /// <summary>
    /// Hash of the instance whose Start ran last. Because the field is static, only that instance
    /// acts on results in resultAction and in the MR branch.
    /// </summary>
    private static int HashId = -1;
    /// <summary>
    /// Position for the next chip InstantiateChip creates. Each chip raises it by 0.01 on y so a
    /// stack builds upward, and callers set it to the spot before building a stack.
    /// </summary>
    private Vector3 chipPos = Vector3.zero;
    /// <summary>
    /// True while the history or rules window is showing; opening one closes the other first.
    /// </summary>
    private bool isWindowopend = false;
    
    /// <summary>
    /// Adds one row to the five history columns: ball position, the totalBet still held from the
    /// finished round, win, row number and hand id. After the first row, flag makes each column get
    /// an extra line break first, so rows are separated by a blank line. m_sBallPos and m_sWon are
    /// emptied so the next round fills them afresh.
    /// </summary>
    public void HistoryContent()
    {
        count++;
        if (flag != 0)
        {
            m_lBallPosLabel.text += "\n";
            m_lPlayLabel.text += "\n";
            m_lWonLabel.text += "\n";
            m_lNoLabel.text += "\n";
            m_lHandIDLabel.text += "\n";
        }
        m_lBallPosLabel.text += "\n" + m_sBallPos;
        m_lPlayLabel.text += "\n" + totalBet.ToString();
        m_lWonLabel.text += "\n" + m_sWon;
        m_lNoLabel.text += "\n" + count.ToString();
        m_lHandIDLabel.text += "\n" + m_sHandID;
        m_sBallPos = "";
        m_sWon = "";
        flag = 1;
    }
    /// <summary>
    /// Refused while a chip refresh waits for acceptance. An open rules window is closed first so
    /// only one window is up. spinflag remembers whether betting was open so HideHistory can
    /// restore it, and camera depth 2 puts the UI camera in front while the window shows. In the
    /// rebet state only the rebet button is hidden; otherwise clear, double and spin are hidden.
    /// </summary>
    public void ShowHistory()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if(isWindowopend)
        {
            HideRules();
        }
        if (spinButton.active)
        {
            spinflag = true;
        }
        else
        {
            spinflag = false;
        }
        isWindowopend = true;
        m_gHistory.SetActive(true);
        m_CUICamera.GetComponent<Camera>().depth = 2;
        if (bIsRebetNSpinOn)
        {
           rebetButton.SetActive(false);
        }
        else
        {
            clearButton.SetActive(false);
            doubleButton.SetActive(false);
            spinButton.SetActive(false);
        }
    }
    /// <summary>
    /// Undoes ShowHistory. In the rebet state the rebet button comes back; otherwise clear, double
    /// and spin come back only if spin was showing when the window opened.
    /// </summary>
    public void HideHistory()
    {
        m_gHistory.SetActive(false);
        if (bIsRebetNSpinOn)
        {
            rebetButton.SetActive(true);
        }
        else if (spinflag)
        {
            clearButton.SetActive(true);
            doubleButton.SetActive(true);
            spinButton.SetActive(true);
        }
        isWindowopend = false;
        m_CUICamera.GetComponent<Camera>().depth = 1;
    }
    /// <summary>
    /// Same gating as ShowHistory, except that the history window is closed first and
    /// updatePayoutsDetails runs before the rules window shows.
    /// </summary>
    public void ShowRules()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (isWindowopend)
        {
            HideHistory();
        }
        if (spinButton.active)
        {
            spinflag = true;
        }
        else
        {
            spinflag = false;
        }
        updatePayoutsDetails();
        isWindowopend = true;
        m_gRulesWindow.SetActive(true);
        m_CUICamera.GetComponent<Camera>().depth = 2;
        if (bIsRebetNSpinOn)
        {
            rebetButton.SetActive(false);
        }
        else
        {
            clearButton.SetActive(false);
            doubleButton.SetActive(false);
            spinButton.SetActive(false);
        }
    }
    public void HideRules()
    {
        m_gRulesWindow.SetActive(false);
        m_CUICamera.GetComponent<Camera>().depth = 1;
        if (bIsRebetNSpinOn)
        {
            rebetButton.SetActive(true);
        }
        else if (spinflag)
        {
            clearButton.SetActive(true);
            doubleButton.SetActive(true);
           spinButton.SetActive(true);
        }
        isWindowopend = false;
    }
    /// <summary>
    /// Used by sendBetsInfo when a window is open: hides rules if that window is active, otherwise
    /// history.
    /// </summary>
    private void closeWindows()
    {
        if(m_gRulesWindow.activeSelf)
        {
            HideRules();
        }
        else
        {
            HideHistory();
        }
    }
    void setIsAutoPlay(bool flag)
    {
        this.isautoplay = flag;
    }
    public bool getIsAutoPlay()
    {
        return this.isautoplay;
    }
    public double getDBalance()
    {
        return this.dBalance;
    }
    /// <summary>
    /// Forces full screen at the display's current resolution. Any exception from the call is
    /// swallowed so startup goes on.
    /// </summary>
    private void Awake()
    {
        try
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        catch (System.Exception ex)
        {
        }
    }
    protected override void Start()
    {
        results = (NERShowResults)FindObjectOfType(typeof(NERShowResults));
        bingoAtlas = otherScript.GetComponent<BingoAtlas>();
        // The EXTENSION_RESPONSE listener added here is removed again by reset when the player
        // leaves through LevelSelect.
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        sfxServer = networkManager.SfxServer;
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        // Tags gather the objects whose buttons DisableClick and EnableClick switch, and the bet
        // regions they hide and show.
        m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");
        m_gBetRegion = GameObject.FindGameObjectsWithTag("BetRegion");
        // GameObject.Find does not return inactive objects, so the history window is looked up
        // before it is hidden.
        m_gHistory = GameObject.Find("HistoryWindow");
        m_gHistory.SetActive(false);
        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();
        // Parent for every chip image created later by AddSFSBetObject and InstantiateChip.
        placement = GameObject.Find("BetRegion").transform; 
        ballManager = ballPosition.parent.GetComponent<NERBallSpeedManager>();
        maxTotalBetLimit = 1000000.0;
        bIsSpAmRoulette = true;
        try
        {
            // The Toggle is the auto-play switch. sendBetsInfo, CheckIfWheelHasStop,
            // sendAutoPlayBets, Rebet and the autoSpin buttons all read its isOn.
            m_Toggle = GameObject.Find("Toggle").GetComponent<Toggle>();
            m_Toggle.onValueChanged.AddListener((bool a) => { ToggleValueChanged(m_Toggle); });
        }
        catch (System.Exception ex)
        {
        }
        m_Toggle.isOn = false;
        autospinvalue.text = noofautospins.ToString();
        spinButton.SetActive(false);
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        GetComponent<AudioSource>().clip = clipSound;
        playerIDLabel.text = networkManager.userID;
        // GetBalance waits a short delay before reading the network manager's chip count.
        StartCoroutine(GetBalance());
        m_gRulesWindow.SetActive(false);
        // Marks this instance as the one that acts on server results.
        HashId = this.GetHashCode();
        RefreshButton.SetActive(false);
        rebetButton.SetActive(false);
        try
        {
            AlertBox = GameObject.Find("AlertBox");
            AlertLabel = GameObject.Find("AlertMsg");
        }
        catch (Exception)
        {
        }
        // hideAlertBox relies on AlertBox and AlertLabel having been found just above.
        hideAlertBox();
        initmaxbets();
        // addNeighbourBets uses Dictionary.Add, which throws on a repeated key, so it runs here
        // once per instance.
        addNeighbourBets();
    }
    /// <summary>
    /// Zeroes every per-number share. Used at start and whenever the table is cleared, so the
    /// shares always match the chips on the table.
    /// </summary>
    private void initmaxbets()
    {
        for (int w = 0; w < doublearrbets.Length; ++w)
        {
            doublearrbets[w] = 0.0;
        }
    }
    private void hideAlertBox()
    {
        alert.text = "";
        AlertBox.SetActive(false);
        AlertLabel.GetComponent<Text>().text = "";
    }
    /// <summary>
    /// Type 1 messages hide after two seconds through HideAlert; other types stay until something
    /// hides the box. Each type 1 call starts its own timer, so a timer left from an earlier
    /// message can hide a newer one before its own two seconds are up.
    /// </summary>
    private void showAlertBox(String msg,int type)
    {
        alert.text = "Alert !";
        AlertBox.SetActive(true);
        AlertLabel.GetComponent<Text>().text = msg;
        if (type == 1)
        {
            StartCoroutine(HideAlert());
        }
    }
    private IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(2f);
        hideAlertBox();
    }
    /// <summary>
    /// Turns Button components back on under every "Disable"-tagged object and reactivates all bet
    /// regions, undoing DisableClick.
    /// </summary>
    public void EnableClick()
    {
        foreach(GameObject item in m_gDisableClick)
        {
            Component[] btn = item.GetComponentsInChildren<Button>();           
            foreach (Button child in btn )
            {
                child.enabled = true;
            }
        }
        foreach(GameObject item in m_gBetRegion)
        {
            item.SetActive(true);
        }
    }
    /// <summary>
    /// Turns off Button components under every "Disable"-tagged object and deactivates all bet
    /// regions, so no chip can be placed.
    /// </summary>
    public void DisableClick()
    {
        foreach (GameObject item in m_gDisableClick)
        {
            Component[] btn = item.GetComponentsInChildren<Button>();
            foreach (Button child in btn)
            {
                child.enabled = false;
            }
        }
        foreach (GameObject item in m_gBetRegion)
        {
            item.SetActive(false);
        }
    }
    /// <summary>
    /// Keys 0 to 36 map to five numbers, with the key among them; key 10 is written as NEIGHBOUR,
    /// which has the same value. Keys 37 to 39 hold longer lists. NeighbourbetsList takes the key
    /// from a bet region's name, so neighbour regions must be named with these keys.
    /// </summary>
    private void addNeighbourBets()
    {
        numberNames.Add(0, "0,3,15,26,32");
        numberNames.Add(1, "1,14,16,20,33");
        numberNames.Add(2, "2,4,17,21,25");
        numberNames.Add(3, "0,3,12,26,35");
        numberNames.Add(4, "2,4,15,19,21");
        numberNames.Add(5, "5,10,16,23,24");
        numberNames.Add(6, "6,13,17,27,34");
        numberNames.Add(7, "7,12,18,28,29");
        numberNames.Add(8, "8,10,11,23,30");
        numberNames.Add(9, "9,14,18,22,31");
        numberNames.Add(NEIGHBOUR, "5,8,10,23,24");
        numberNames.Add(11, "8,11,13,30,36");
        numberNames.Add(12, "3,7,12,28,35");
        numberNames.Add(13, "6,11,13,27,36");
        numberNames.Add(14, "1,9,14,20,31");
        numberNames.Add(15, "0,4,15,19,32");
        numberNames.Add(16, "1,5,16,24,33");
        numberNames.Add(17, "2,6,17,25,34");
        numberNames.Add(18, "7,9,18,22,29");
        numberNames.Add(19, "4,15,19,21,32");
        numberNames.Add(20, "1,14,20,31,33");
        numberNames.Add(21, "2,4,19,21,25");
        numberNames.Add(22, "9,18,22,29,31");
        numberNames.Add(23, "5,8,10,23,30");
        numberNames.Add(24, "5,10,16,24,33");
        numberNames.Add(25, "2,17,21,25,34");
        numberNames.Add(26, "0,3,26,32,35");
        numberNames.Add(27, "6,13,27,34,36");
        numberNames.Add(28, "7,12,28,29,35");
        numberNames.Add(29, "7,18,22,28,29");
        numberNames.Add(30, "8,11,23,30,36");
        numberNames.Add(31, "9,14,20,22,31");
        numberNames.Add(32, "0,15,19,26,32");
        numberNames.Add(33, "1,16,20,24,33");
        numberNames.Add(34, "6,17,25,27,34");
        numberNames.Add(35, "3,12,26,28,35");
        numberNames.Add(36, "11,13,27,30,36");
        numberNames.Add(37, "5,10,8,11,13,16,23,24,27,30,33,36");
        numberNames.Add(38, "1,6,9,14,17,20,31,34");
        numberNames.Add(39, "0,2,3,4,7,12,15,18,19,21,22,25,26,28,29,32,35");
    }
    /// <summary>
    /// Scans the dictionary for the key rather than indexing it. A missing key returns "", which
    /// splits into one empty string and makes int.Parse in the callers throw FormatException.
    /// </summary>
    private String getNumbersList(int keyPos)
    {
        String names = "";
        foreach (KeyValuePair<int,String> kvp in numberNames)
        {
            if (kvp.Key == keyPos)
            {
                names = kvp.Value;
                break;
            }
        }
        return names;
    }
    /// <summary>
    /// Reads the balance after a 0.01 s wait. For 1234.56, dBalance becomes 1234 and fractdBalance
    /// about 0.56, and the label shows "1234.56". The format pads to at least two whole digits, so
    /// 5.5 shows as "05.50".
    /// </summary>
    IEnumerator GetBalance()
    {
        float time = 0f;
        yield return new WaitForSeconds(0.01f);
        time += Time.deltaTime;
        double_dBalance = networkManager.DRealChips;
        dBalance = (int)double_dBalance;
        fractdBalance = double_dBalance - dBalance;
        balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
    }
    public void downloadApp()
    {
       Application.OpenURL("http://downloads.example/unity/sfs/download/casino.apk");
    }

    /// <summary>
    /// Keyboard shortcuts act only when the matching button is showing, so they obey the same state
    /// as mouse clicks. Update also carries out the work OnGameMoveResponse flags, so results,
    /// lobby loading, refresh and quitting all run in the frame loop.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            if (clearButton.active)
            {
                ClearAllBet();
            }
        }
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            if (spinButton.active)
            {
                sendBetsInfo();
            }
        }
        // The wheel is placed again whenever the camera aspect changes, including on the first
        // frame.
        if(aspect!=(float)Camera.main.aspect)
        {
            countaspect++;
            aspect = (float)Camera.main.aspect;
            SetWheelPosition();
        }
       
        if (Input.GetKeyDown(KeyCode.D))
        {
            if (doubleButton.active)
            {
                DoubleBet();
            }
        }
        // Clearing the flag before resultAction makes each stored result start the wheel once.
        if(resultArrivedFlag)
        {
            resultArrivedFlag = false;
            resultAction(wheelResult,winamount,handid);
        }
        if (isleavetable)
        {
            isleavetable = false;
            loadLobby();
        }
        if (isrefreshcame)
        {
            isrefreshcame = false;
            strtBlinkRefresh();
        }
        if (isinvalidres)
        {
            quitApplicationHere();
        }
        // Converts the mouse position into the canvas's local space and back to world space so the
        // tooltip follows the pointer under the canvas camera.
        if (toolStatus)
        {
            Vector2 localPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition,
            parentCanvas.worldCamera, out localPos);
            Vector3 worldPos = parentCanvas.transform.TransformPoint(localPos);
            tooltip.transform.position = worldPos;
        }
    }
    /// <summary>
    /// Picks the wheel panel's x offset by aspect band. A 16:9 screen (about 1.78) gets 0.97, 16:10
    /// (1.6) gets 0.90, 3:2 (1.5) gets 0.86, and anything narrower, such as 4:3, gets 0.80. Each
    /// branch then records the ball's new start position.
    /// </summary>
    void SetWheelPosition()
    {
        float camaspectvalue = Camera.main.aspect;
        if (Camera.main.aspect >= 1.70)
        {
            wheelPanel.localPosition = new Vector3(0.97f, -3.8f, 1.2f);
            SetBallPosition();
            return;
        }
        if (Camera.main.aspect >= 1.60)
        {
            wheelPanel.localPosition = new Vector3(0.90f, -3.8f, 1.2f);
            SetBallPosition();
            return;
        }
        if (Camera.main.aspect >= 1.50)
        {
            wheelPanel.localPosition = new Vector3(0.86f, -3.8f, 1.2f);
            SetBallPosition();
            return;
        }
        wheelPanel.localPosition = new Vector3(0.80f, -3.8f, 1.2f);
        SetBallPosition();
    }
    void SetBallPosition()
    {
        baseBallPosition = ballPosition.position;
    }
   /// <summary>
   /// Runs each physics step: checks the connection, and clears the base wheel's final-rotation
   /// flag once it is raised.
   /// </summary>
   void FixedUpdate()
   {
        checkNetWork();
        if (baseWheel.getFinalRotationFlag())
        {
            baseWheel.setFinalRotationFlag(false);
        }
   }
   /// <summary>
   /// While disconnected this runs every physics step, showing a lasting alert and asking the
   /// network manager to reload the login screen each time.
   /// </summary>
   private void checkNetWork()
   {
       if(!sfxServer.IsConnected)
       {
           showAlertBox("Please Wait Network is not Responding",2);
           networkManager.reLoadLoginScreen();
       }
   }
   /// <summary>
   /// Shows the same lasting alert and reloads the login screen without checking the connection.
   /// resultAction, OnGameMoveResponse and CheckIfWheelHasStop use it when a reply cannot be read
   /// or a hand id repeats.
   /// </summary>
   private void checkNetWork1()
   {
        showAlertBox("Please Wait Network is not Responding", 2);
        networkManager.reLoadLoginScreen();
   }
   /// <summary>
   /// Shows a self-hiding alert and loads scene 0.
   /// </summary>
   private void reLoadLoginScreen()
   {
        showAlertBox("ReLogin Again",1);
        Application.LoadLevel(0);
   }
    /// <summary>
    /// Runs every check instead of stopping at the first failure; each failure shows its message,
    /// so the last one shown stays on screen. The checks are: table total already at its cap, no
    /// whole balance or a chip larger than it, spot still under minBet after the chip, and spot
    /// already at maxBet. Example: minBet 10, spot holding 5, chip 2 gives 7 &lt; 10, so "Minimum
    /// Bet Amount" shows, or the balance message if dBalance is under 10.
    /// </summary>
    private bool checkValidness(int bettype,string betpos,int minBet,int maxBet,double betAmt)
    {
        bool bet = true;
        if (totalBet >= maxTotalBetLimit)
        {
            ShowTweenLabel("Max Bet Limit Reached!");
            bet = false;
        }
        if (dBalance <= 0 || betAmt>dBalance)
        {
            ShowTweenLabel("Insufficient Balance To Place Bet");
            bet = false;
        }
        if (getBetAmtOnPos(bettype,betpos)+betAmt < minBet)
        {
            if (dBalance < minBet)
            {
                ShowTweenLabel("Insufficient Balance To Place Bet");
            }
            else
            {
                ShowTweenLabel("Minimum Bet Amount is :" + minBet.ToString());
            }
            bet = false;
        }
        if (getBetAmtOnPos(bettype, betpos) >= maxBet)
        {
            ShowTweenLabel("Maximum Bet Amount is :" + maxBet.ToString());
            bet = false;
        }
        return bet;
    }
    /// <summary>
    /// Sums the amounts of all entries whose type and position both match, and returns 0 when none
    /// do. Both must match because the same position string, such as "1", occurs under several bet
    /// types.
    /// </summary>
    private double getBetAmtOnPos(int bettype,string betPos)
    {
        double amtOnPosn = 0;
        SFSObject sobj = new SFSObject();
        for (int w = 0; w < allBets.Size(); w++)
        {
            sobj = (SFSObject)allBets.GetSFSObject(w);
            if (betPos==sobj.GetUtfString(betPosition) && bettype==sobj.GetInt(betType))
            {
                amtOnPosn += sobj.GetDouble(betAmount);
            }
        }
        return amtOnPosn;
    }
    /// <summary>
    /// Returns true when dBalance covers prevBetTotal. Otherwise it shows a message, clears the
    /// table and returns false.
    /// </summary>
    private bool checkNclearReBet()
    {
        bool flag = false;
        if (dBalance<prevBetTotal)
        {
            ShowTweenLabel("Insufficient Balance to Replay");
            ClearAllBetOnTable();
        }
        else
        {
            flag = true;
        }
        return flag;
    }
    public override void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
    {
    }
   //Add NEIGHBORS REGION BETS
    public override void AddSFSBetObject(NERAllBets betRegion)
    {
        // Each neighbour number is placed as its own bet with the type, name and limits of
        // betRegions[n]. Every number therefore runs the full checks separately, and some may be
        // placed while others are refused.
        string[] neighbors = NeighbourbetsList(betRegion);
        foreach (string neighbor in neighbors)
        {
            int pos = int.Parse(neighbor);
            AddSFSBetObject((int)betRegions[pos].betType, betRegions[pos].name, betRegions[pos].transform.position, betRegions[pos].minBetLimit, betRegions[pos].maxBetLimit);
        }
    }
    /// <summary>
    /// Total stake on all spots of a region's neighbour list; showToolTip shows it for neighbour
    /// regions.
    /// </summary>
    public double getNeighbourBetsAmt(NERAllBets betRegion)
    {
        string[] neighbors = NeighbourbetsList(betRegion);
        double betAmt = 0;
        foreach (string neighbor in neighbors)
        {
            int pos = int.Parse(neighbor);
            betAmt += getBetAmtOnPos((int)betRegions[pos].betType, betRegions[pos].name);
        }
        return betAmt;
    }
    /// <summary>
    /// The region's name is the numberNames key. A region named "0" yields "0","3","15","26","32".
    /// </summary>
    private string[] NeighbourbetsList(NERAllBets betRegion)
    {
        int itempos = int.Parse(betRegion.name);
        String neighborbets = getNumbersList(itempos);
        string[] neighborbetslist = neighborbets.Split(',');
        return neighborbetslist;
    }
    /// <summary>
    /// Places one chip of value betAmt on a spot. The order matters: it is blocked during the
    /// auto-play pause, an old rebet layout is cleared, and the per-number cap and checkValidness
    /// are tested. A pending previous layout is then charged, the chip is trimmed to the spot cap
    /// and the balance, merged into an existing bet if there is one, and otherwise added as a new
    /// bet.
    /// </summary>
    public void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, int _minBet,int _maxBet)
    {

        if (autowaittime)
        {
            return;
        }
        // The net effect on the balance is nil. Rebet charges totalBet and sets bIsnewBet, then
        // ClearAllBet refunds it while clearing, so the first chip after a round starts on an
        // empty table.
        if (bIsRebetNSpinOn)
        {
            Rebet();
            ClearAllBet();
        }
        // getnos must return an array for this type and position. The chip is spread over its
        // numbers and tested against STRAIGHTMAX before any other check.
        if (checkMaxBetForStraightBets(getnos(_betType, int.Parse(_betPos)), betAmt))
        {
            ShowTweenLabel("Straight play should be less than "+STRAIGHTMAX.ToString());
            return;
        }
        winLabel.text = "";
        if (checkValidness(_betType, _betPos, _minBet, _maxBet,betAmt))
        {
            // Reached only when bIsnewBet is false. If the balance covers prevBetTotal, that
            // layout is charged again and becomes totalBet; either way the table is marked as a
            // new bet.
            if (bIsnewBet == false)
            {
                if (checkNclearReBet())
                {
                    totalBet = prevBetTotal;
                    prevBetTotal = 0;
                    dBalance -= totalBet;
                    bIsnewBet = true;
                    bIsRebetNSpinOn = false;
                }
                else
                {
                    prevBetTotal = 0;
                    bIsnewBet = true;
                    bIsRebetNSpinOn = false;
                }
                
            }
            // The chip is trimmed first to the spot cap, then to the whole balance when that still
            // keeps the spot above minBet. Example: chip 100, cap 500, dBalance 60, empty spot and
            // minBet 10 give 0 + 60 > 10, so 60 is staked.
            double tempAmt = betAmt;
            if (tempAmt > _maxBet)
            {
                tempAmt = _maxBet;
                ShowTweenLabel("Max Bet Limit Reached!");
            }
            if (tempAmt > dBalance )
            {
                if (getBetAmtOnPos(_betType,_betPos)+dBalance>_minBet)
                {
                    tempAmt = dBalance;
                }
                else
                {
                    ShowTweenLabel("Insufficient balance to play");
                    return;
                }
            }
            // A true result means the chip was merged into, or refused by, an existing bet on the
            // same spot, and nothing more is done here.
            bool isoverride = CheckForOverrideBet(_betPos, _betType, tempAmt, _maxBet, _betPosition);
            if (isoverride)
            {
                return;
            }
            else
            {
                // A new spot must fit within the table total, otherwise it is refused without any
                // charge.
                if ((totalBet + tempAmt) > maxTotalBetLimit)
                {
                    ShowTweenLabel("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
                    return;
                }
                else
                {
                    totalBet += tempAmt;
                    if (totalBet > maxTotalBetLimit)
                    {
                        tempAmt = (double)(maxTotalBetLimit - (totalBet - tempAmt));
                        totalBet = (double)maxTotalBetLimit;
                        bIsTableMaxBetLimit = true;
                        ShowTweenLabel("Max Bet Limit Reached!");
                    }
                    GetComponent<AudioSource>().clip = clipSound;
                    GetComponent<AudioSource>().Play();
                    totalBetLabel.text = totalBet.ToString();
                    // The charge and the per-number shares are updated together so the share array
                    // matches the stake on the table.
                    dBalance -= tempAmt;
                    int[] clrson = getnos(_betType, int.Parse(_betPos));
                    updateBetamounts(clrson, tempAmt);
                    balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
                    Transform chip = Instantiate(pfChipPlaced);
                    // An amount cut to the balance or a cap that is not a chip value shows the
                    // largest chip that fits in it.
                    chip.GetComponent<Image>().sprite = SpriteChips.First(x => x.name.Equals(FindChips(tempAmt)[0].ToString()));
                    chip.SetParent(placement, false);
                    chip.localScale = new Vector3(1f, 1f, 1f);
                    chip.position = _betPosition;
                    chip.localEulerAngles = new Vector3(0f, 0f, 0f);
                    // The chip record and the server record are appended together, so index w
                    // names the same bet in allBetsInfo and allBets.
                    allBetsInfo.Add(new betInfo(chip, null, _maxBet));
                    SFSObject sob = new SFSObject();
                    sob.PutInt(betType,_betType);
                    sob.PutUtfString(betPosition,_betPos);
                    sob.PutDouble(betAmount,tempAmt);
                    sob.PutInt(maxbetlimit, _maxBet);
                    allBets.AddSFSObject(sob);
                    // The first chip of a layout brings up clear, spin and double and hides rebet.
                    if (!spinButton.active)
                    {
                        clearButton.SetActive(true);
                        spinButton.SetActive(true);
                        doubleButton.SetActive(true);
                        rebetButton.SetActive(false);
                    }
                }
            }
        }
    }
    //checkMaxBetForStraightBets
    private bool checkMaxBetForStraightBets(int[] betson,double betamt)
    {
        // Splits the chip evenly over the numbers and reports true if any number's share, rounded
        // to two places, would pass STRAIGHTMAX. Example: a split with chip 100 puts 50 on each
        // number; a number already holding 9960 gives 9960 + 50 − 10000 = 10 > 0, so the chip is
        // refused.
        bool status = false;
        double size = betson.Length;
        double amt = betamt / size;
        for (int i = 0;(i < betson.Length) && (status == false);i++)
        {
            double amoc = Utils.getCustomRoundedNumber(doublearrbets[betson[i]], 2) + Utils.getCustomRoundedNumber(amt, 2) - STRAIGHTMAX;
            if (amoc > 0)
            {
                status = true;
            }
        }
        return status;
    }
    //update
    private void updateBetamounts(int[] betson, double amt)
    { 
        // Adds an even share of amt to each covered number; a corner bet of 100 adds 25 to each of
        // its four numbers. clearBetamountsArray takes the same shares back.
        double len = amt / betson.Length;
        for (int i = 0; i < betson.Length; i++)
        {
            doublearrbets[betson[i]] += len;
        }
    }
    /// <summary>
    /// Looks for an existing bet with the same position and type and, if found, merges the new chip
    /// into it. True means the chip was handled, whether merged or refused; false means no such bet
    /// exists and the caller creates one.
    /// </summary>
    private bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet, Vector3 _betPosition)
    {
        double deductbalbance = 0;
        individualMaxFlag = false;
        totalMaxFlag = false;
        double tempTotalBet = totalBet;
        double holdAmount = 0;
        SFSObject sobj = new SFSObject();
        for (int w = 0; w < allBets.Size(); ++w)
        {
            holdAmount = 0;
            sobj = (SFSObject)allBets.GetSFSObject(w);
            if (_betPos == sobj.GetUtfString(betPosition) && _betType == sobj.GetInt(betType))
            {
                // A spot already at its cap, or a table already flagged at its total cap, refuses
                // every further chip here.
                if (sobj.GetDouble(betAmount) == _maxBet || bIsTableMaxBetLimit)
                {
                    ShowTweenLabel("Max Bet Limit Reached!");
                    return true;
                }
                double tempAmt = amt;
                holdAmount = sobj.GetDouble(betAmount);
                amt += sobj.GetDouble(betAmount);
                // amt now holds the merged spot total, while tempAmt keeps only the new chip. The
                // checks compare the chip plus the table total, then the merged total, with the
                // table and spot caps before anything is deducted.
                if((tempAmt+tempTotalBet)>maxTotalBetLimit)
                {
                    ShowTweenLabel("Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }
                else if (amt > maxTotalBetLimit)
                {
                    ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }
                else if (amt > _maxBet)
                {
                    ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }
                tempTotalBet = tempTotalBet + tempAmt;
                if (tempTotalBet > maxTotalBetLimit)
                {
                    if (individualMaxFlag == false)
                    {
                        deductbalbance = (int)_maxBet - totalBet;
                        amt = deductbalbance + holdAmount;
                    }
                    ShowTweenLabel("amt" + amt + "TempAmt" + tempAmt + "totalBet" + totalBet + "holdAmount" + holdAmount);
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                    totalMaxFlag = true;
                }
                else
                {
                    totalBet = tempTotalBet;
                }
                if (individualMaxFlag)
                {
                    dBalance -= tempAmt;
                    int[] clr = getnos(_betType, int.Parse(_betPos));
                    updateBetamounts(clr, tempAmt);
                }
                else if (totalMaxFlag)
                {
                    dBalance -= deductbalbance;
                    int[] clr = getnos(_betType, int.Parse(_betPos));
                    updateBetamounts(clr, deductbalbance);
                    amt = amt;
                }
                else
                {
                    // In the usual path only the new chip is charged and spread over the bet's
                    // numbers, while amt keeps the merged total used for the chip stack.
                    dBalance -= tempAmt;
                    int[] clr = getnos(_betType, int.Parse(_betPos));
                    updateBetamounts(clr, tempAmt);
                }
                balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
                totalBetLabel.text = totalBet.ToString();
                // The old stack is destroyed and a new one is built from FindChips(amt) at the
                // clicked position, then both list entries at w are replaced. Example: a spot
                // holding 100 plus a chip of 50 gives 150, which becomes the chips 100 and 50
                // stacked.
                removePlacedChips(allBetsInfo, w);
                chipPos = _betPosition;
                List<double> FoundedChips = FindChips(amt);
                List<Transform> transforms2 = new List<Transform>();
                foreach (double item in FoundedChips)
                {
                    transforms2.Add(InstantiateChip(item, pfChipPlaced));
                }
                allBetsInfo[w] = new betInfo(transforms2, null, _maxBet);
                allBets.GetSFSObject(w).PutDouble(betAmount, amt);
                GetComponent<AudioSource>().clip = clipSound;
                GetComponent<AudioSource>().Play();
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Destroys the chip objects of entry i but leaves the entry in place, so callers replace or
    /// remove it afterwards. Any failure is only logged.
    /// </summary>
    private void removePlacedChips(List<betInfo> allBetsInfo, int i)
    {
        try
        {
            int countofChips = 0;
            foreach (Transform chip in allBetsInfo[i].chipsPlaced)
            {
                countofChips++;
                Destroy(chip.gameObject);
            }
        }
        catch (Exception)
        {
            Debug.Log("while removing error");
        }
    }
    /// <summary>
    /// Builds a stack for amt starting at chipPos and stores it at index i; CheckForOverrideBet and
    /// DoubleBet write the same steps inline.
    /// </summary>
    private void addChipsStack(List<betInfo> allBetsInfo, int i, double amt,int _maxBet)
    {
        List<double> FoundedChips = FindChips(amt);
        List<Transform> transforms2 = new List<Transform>();
        foreach (double item in FoundedChips)
        {
            transforms2.Add(InstantiateChip(item, pfChipPlaced));
        }
        allBetsInfo[i] = new betInfo(transforms2, null, _maxBet);
    }
    /// <summary>
    /// The sprite is chosen by name, which must equal the amount's ToString, so 500 needs a sprite
    /// named "500"; First throws InvalidOperationException when no sprite matches. The chip is
    /// placed at chipPos, and chipPos is then raised by 0.01 for the next chip in the stack.
    /// </summary>
    private Transform InstantiateChip(double betamt, Transform pfChip)
    {
        Transform transform = (Transform)Instantiate(pfChip);
        transform.GetComponent<Image>().sprite = SpriteChips.First(x => x.name.Equals(betamt.ToString()));
        transform.SetParent(placement, false);
        transform.localScale = new Vector3(1f, 1f, 1f);
        transform.position = chipPos;
        chipPos.Set(chipPos.x,chipPos.y+0.01f,chipPos.z);
        transform.localEulerAngles = new Vector3(0f,0f,0f);
        return transform;
    }
    /// <summary>
    /// Breaks an amount into chip values, largest first, reusing a value while it still fits. For
    /// 3600 the result is 3000, 500, 100; for 7 it is 5, 2; for 3 it is 2, 2. Any amount under 2,
    /// including 0, yields a single 2.
    /// </summary>
    private List<double> FindChips(double betamt)
    {
        double[] chips = {2, 5, 10, 50, 100, 500, 1000,3000};
        List<double> denomination = new List<double>();
        for(int i = chips.Length - 1; i >= 0; i--)
        {
            if (betamt >= chips[i])
            {
                denomination.Add(chips[i]);
                betamt -= chips[i];
                if (betamt == 0)
                {
                    break;
                }
                else
                {
                    // Cancels the loop's decrement so the same chip value is tried again on the
                    // remainder.
                    i++;
                }
            }
            else if(i==0)
            {
                denomination.Add(chips[i]);
                break;
            }
        }
        return denomination;
    }
    /// <summary>
    /// Shows the stake on the hovered spot only when it is above 1. Neighbour regions show the
    /// combined stake of their numbers, and Update keeps the tooltip on the pointer while
    /// toolStatus is set.
    /// </summary>
    public void showToolTip(int _betType, string _betPos,Vector3 position,NERAllBets betRegion)
    {
        if (_betType != NEIGHBOUR)
        {
            double amt = getBetAmtOnPos(_betType, _betPos);
            if (amt > 1)
            {
                tooltip.SetActive(true);
                tooltip.transform.position = position;
                tooltip.GetComponentInChildren<Text>().text = amt.ToString();
                toolStatus = true;
            }
        }
        else
        {
            double amt = getNeighbourBetsAmt(betRegion);
            if (amt > 1)
            {
                tooltip.SetActive(true);
                tooltip.transform.position = position;
                tooltip.GetComponentInChildren<Text>().text = amt.ToString();
                toolStatus = true;
            }
        }
    }
    /// <summary>
    /// Hides and empties the tooltip only if showToolTip opened it.
    /// </summary>
    public void hideToolTip()
    {
        if (toolStatus)
        {
            tooltip.SetActive(false);
            tooltip.GetComponentInChildren<Text>(true).text = "";
            toolStatus = false;
        }
    }
    /// <summary>
    /// Called from Update once a result is flagged. It acts only in one of the two roulette scenes
    /// and only for the instance recorded in HashId, turning on the close-up camera and starting
    /// the spin.
    /// </summary>
    private void resultAction(string wheelresult, string winamount,string handid)
    {
        if ((Application.loadedLevelName == loadLevelLabel || Application.loadedLevelName == loadLevelLabel2) && this.GetHashCode() == HashId)
        {
            GetComponent<NERCloseCam>().camPosition.GetComponent<Camera>().enabled = true;
            StartWheelRotation();
            try
            {
                // If the result is not a whole number, checkNetWork1 sends the player back to the
                // login screen after the wheel has already started.
                DestFinalWheelPosition(wheelresult);
            }
            catch (Exception)
            {
                checkNetWork1();
            }
                wheelresult = "";
                winAmt = winamount;
                string str = "";
                try
                {
                    str = handid;
                    // A hand id of "0" is stored as "-----", which CheckIfWheelHasStop exempts
                    // from its repeated-hand check.
                    if (str != "0".Trim())
                    {
                        m_sHandID = str;
                    }
                    else
                    {
                        m_sHandID = "-----";
                    }
                }
                catch (Exception)
                {
                }
                // Clearing clr lets AppendPrevResult record this round's result.
                clr = false;
        }
    }
    /// <summary>
    /// Handles "MR" round results and "refreshChips" messages. It only stores values and sets
    /// flags; the wheel, labels and scene changes run later from Update or CheckIfWheelHasStop.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        string cmd = (string)evt.Params["cmd"];
        ISFSObject paramObj = (SFSObject)evt.Params["params"];
        if (cmd == "MR")
        {
            if ((Application.loadedLevelName == loadLevelLabel || Application.loadedLevelName == loadLevelLabel2) && this.GetHashCode() == HashId)
            {
                try
                {
                    comment = paramObj.GetUtfString("comment");
                }
                catch (Exception ex)
                {
                    Debug.Log("Exception while getting comment in response" + ex.Message);
                }
                // A comment of "0" marks a successful round: result, win, hand id and balance are
                // stored, and resultArrivedFlag hands them to Update.
                if ("0" == comment.Trim())
                {
                    try
                    {
                        wheelResult = paramObj.GetUtfString("wheelresult");
                        winamount = paramObj.GetUtfString("winamount");
                        resultArrivedFlag = true;
                    }
                    catch (Exception ex)
                    {
                        // If the result fields cannot be read, the player is sent back to login
                        // and isinvalidres makes Update quit the app.
                        checkNetWork1();
                        isinvalidres = true;
                    }
                    try
                    {
                        handid = paramObj.GetUtfString("handid").Trim();
                    }
                    catch (Exception ex)
                    {
                    }
                    // realchips arrives as text and is parsed with double.Parse, which uses the
                    // current culture.
                    arrivedBalance = double.Parse(paramObj.GetUtfString("realchips"));
                }
                else
                {
                    // A failed round is cancelled. bIsnewBet is set before ClearAllBet so the
                    // table is cleared with a full refund, and the spin flags are reset first so
                    // ClearAllBet is not blocked.
                    m_sHandID = "-----";
                    ShowTweenLabel("Internal server problem occured please try again");
                    bIsnewBet = true;
                    bIsWheelRotating = isWheelRotating = false;
                    ClearAllBet();
                    ButtonHistory.interactable = true;
                    ButtonRules.interactable = true;
                }
            }
        }
        else if (cmd == "refreshChips")
        {
            // Refresh messages are ignored during auto-play.
            if ((Application.loadedLevelName == loadLevelLabel || Application.loadedLevelName == loadLevelLabel2) && !getIsAutoPlay())
            {
                // While the wheel spins, the message's realchips becomes the balance
                // CheckIfWheelHasStop uses when the wheel stops. Otherwise refreshAmount is added
                // to the pending amount, or replaces it in the rebet state, and Update starts the
                // blinking button. In both cases isRefreshChips blocks spin, clear, rebet, double
                // and the windows until the refresh is resolved.
                if (bIsWheelRotating)
                {
                    tempDBalance = paramObj.GetDouble("realchips");
                    isRefreshChips = true;
                }
                else
                {
                    isRefreshChips = true;
                    try
                    {
                        if(bIsRebetNSpinOn==false)
                        {
                            double tep = paramObj.GetDouble("refreshAmount");
                            refreshAmt += tep;
                        }
                        else
                        {
                            refreshAmt = paramObj.GetDouble("refreshAmount");
                        }
                    isrefreshcame = true;
                    isRefreshTaken = true;
                    }
                    catch (Exception)
                    {
                        
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sends the whole allBets array under "MDOS" as the "MD" extension request to the last joined
    /// room; the result comes back as "MR" in OnGameMoveResponse.
    /// </summary>
    public override void SendBetDetails()
    {
        SFSObject sendBetObject = new SFSObject();
        sendBetObject.PutSFSArray("MDOS", allBets);
        Debug.Log("msdos :" + sendBetObject.GetDump());
        sfxServer.Send(new ExtensionRequest("MD", sendBetObject, sfxServer.LastJoinedRoom));
    }
    void sendPayoutRequest()
    {
    }
    /// <summary>
    /// Only r1Pos is used. It is parsed as the winning number, given to the inner wheel and the
    /// ball, and kept in m_sBallPos for history; a non-numeric value throws FormatException to the
    /// caller.
    /// </summary>
    public void DestFinalWheelPosition(string r1Pos, string r2Pos = "", string r3Pos = "")
    {
        nInnerWheel = int.Parse(r1Pos);
        innerWheel.SetResult(int.Parse(r1Pos));
        ballManager.SetPosition(int.Parse(r1Pos));
        m_sBallPos = r1Pos;
        r1Pos = "";
    }
    /// <summary>
    /// Runs once per round, guarded by clr. It keeps the last ten results in pr, using NEIGHBOUR as
    /// the count of ten and dropping the oldest, and rebuilds the label by joining them in order
    /// with no separator added here.
    /// </summary>
    void AppendPrevResult()
    {
        if(clr==false)
        {
        if (pr.Count >= NEIGHBOUR)
        {
            pr.RemoveFirst();
        }
        pr.AddLast(results.previewsResult);
        previousResultsLabel.text = "";
        int j = 0;
        foreach (string item in pr)
        {
            if (j < NEIGHBOUR)
            {
                previousResultsLabel.text += item;
            }
            ++j;
        }
        clr = true;
        }
    }
    /// <summary>
    /// Sends the current layout for a spin.
    /// </summary>
    public void sendBetsInfo()
    {
        if(isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        // In the rebet state the last layout is spun again, so it is charged here. If the balance
        // falls short, checkNclearReBet clears the table and nothing is sent.
        if (bIsRebetNSpinOn)
        {
            if ((dBalance - totalBet) >= 0)
            {
                dBalance -= totalBet;
                balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
                ShowTweenLabel("Please click on the Rebet");
            }
            else
            {
               checkNclearReBet();
                ShowTweenLabel("Not Enough Balance To Rebet");
                return;
            }
        }
        // Nothing is sent while the wheel spins, with no chip value chosen (betAmt 0), with an
        // empty table, or when the balance before bets is under minBetAmount.
        if (bIsWheelRotating || betAmt == 0 || allBetsInfo.Count == 0 || (dBalance + totalBet) < minBetAmount)
        {
            return;
        }
        results.ClearBet();
        winLabel.text = "";
        if (isWindowopend)
        {
            closeWindows();
        }
        // Both spin flags are set before sending, so a second press or Enter cannot send again
        // while the reply is pending.
        bIsWheelRotating = true;
        isWheelRotating = true;
        SendBetDetails();
        spinButton.SetActive(false);
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        ButtonHistory.interactable = false;
        ButtonRules.interactable = false;
        // Each spin made with auto-play on uses one of noofautospins.
        if (m_Toggle.isOn)
        {
            noofautospins--;
            autospinvalue.text = noofautospins.ToString();
            setIsAutoPlay(true);
            ButtonHistory.interactable = false;
            ButtonRules.interactable = false;
        }
    }
    /// <summary>
    /// Steps the auto-spin count down through 200, 100, 50, 25, 10. Values of 25 or less go to 10,
    /// and anything above 200 also resets to 10. Changes are locked while auto-play is on.
    /// </summary>
    public void autoSpinMinus()
    {
        if(m_Toggle.isOn)
        {
            return;
        }
        if (noofautospins<=25)
        {
            noofautospins = 10;
        }
        else if (noofautospins >25 && noofautospins <=50)
        {
            noofautospins = 25;
        }
        else if (noofautospins >50 && noofautospins <=100)
        {
            noofautospins = 50;
        }
        else if (noofautospins >100 && noofautospins <=200)
        {
            noofautospins = 100;
        }
        else
        {
            noofautospins = 10;
        }
        autospinvalue.text = noofautospins.ToString();
    }
    /// <summary>
    /// Steps the auto-spin count up through 10, 25, 50, 100, 200, and wraps from 200 or above back
    /// to 10. Changes are locked while auto-play is on.
    /// </summary>
    public void autoSpinPlus()
    {
        if (m_Toggle.isOn)
        {
            return;
        }
        if (noofautospins <10)
        {
            noofautospins = 10;
        }
        else if (noofautospins >=10 && noofautospins < 25)
        {
            noofautospins = 25;
        }
        else if (noofautospins >=25 && noofautospins <50)
        {
            noofautospins = 50;
        }
        else if (noofautospins >=50 && noofautospins <100)
        {
            noofautospins = 100;
        }
        else if (noofautospins >=100 && noofautospins <200)
        {
            noofautospins = 200;
        }
        else
        {
            noofautospins = 10;
        }
        autospinvalue.text = noofautospins.ToString();
    }
    void ToggleValueChanged(Toggle change)
    {
    }
    /// <summary>
    /// Resets the ball to its base position, starts the looping spin sound and sets ball and wheel
    /// moving. prevBetTotal keeps the staked total for rebet, and bIsnewBet goes false so later
    /// clears do not refund a stake that has already been sent.
    /// </summary>
    public override void StartWheelRotation()
    {
        GetComponent<NERCloseCam>().m_bGetBallPos = false;  
        NERBaseRotation.m_bkeepRotating = false;
        GetComponent<AudioSource>().clip = SpinSounds;
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = true;
        ballPosition.position = baseBallPosition;
        ballPosition.rotation = Quaternion.identity;
        ballManager.OnBallAddVelocity();
        baseWheel.StartRotating();
        prevBetTotal = totalBet;
        bIsnewBet = false;
    }
    /// <summary>
    /// Selects the 2 chip. betChips is indexed from 0 while lastBetChip counts from 1, so 0 means
    /// no chip is selected yet. The previous chip is restored to normal size and made clickable;
    /// the new one is enlarged to 1.3 and locked. Buttons are found again by name, so their names
    /// must be unique in the scene.
    /// </summary>
    public void AddChip2()
    {
        betAmt = 2;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1f, 1f, 1f);
        }
        lastBetChip = 1;
        GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        betChips[lastBetChip - 1].interactable = false;
    }
    /// <summary>
    /// Same as AddChip2 for the value 5. Across all the AddChip methods, lastBetChip runs from 1 to
    /// 8 in the same order as the values 2 to 3000.
    /// </summary>
    public void AddChip5()
    {
        betAmt = 5;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1f, 1f, 1f);
        }
        lastBetChip = 2;
        GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        betChips[lastBetChip - 1].interactable = false;
    }
    public void AddChip10()
    {
        betAmt = 10;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1f, 1f, 1f);
        }
        lastBetChip = 3;
        GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        betChips[lastBetChip - 1].interactable = false;
    }
    public void AddChip50()
    {
        betAmt = 50;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1f, 1f, 1f);
        }
        lastBetChip = 4;
        GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        betChips[lastBetChip - 1].interactable = false;
    }
    public void AddChip100()
    {
        betAmt = 100;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1f, 1f, 1f);
        }
        lastBetChip = 5;
        GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        betChips[lastBetChip - 1].interactable = false;
    }
    public void AddChip500()
    {
        betAmt = 500;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1f, 1f, 1f);
        }
        lastBetChip = 6;
        GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        betChips[lastBetChip - 1].interactable = false;
    }
    public void AddChip1k()
    {
        betAmt = 1000;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1f, 1f, 1f);
        }
        lastBetChip = 7;
        GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        betChips[lastBetChip - 1].interactable = false;
    }
    public void AddChip3k()
    {
        betAmt = 3000;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1f, 1f, 1f);
        }
        lastBetChip = 8;
        GameObject.Find(betChips[lastBetChip - 1].name).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        betChips[lastBetChip - 1].interactable = false;
    }
    /// <summary>
    /// Removes all bet records from the end, destroys every chip and empties the chip list, so both
    /// lists end empty together.
    /// </summary>
    protected override void ClearAllBetOnTable()
    {
        int size = allBets.Size();
        int indexnum =allBets.Size()-1;
        while (allBets.Size() != 0)
        {
            allBets.RemoveElementAt(indexnum);
            indexnum = allBets.Size() - 1;
        }
        foreach (betInfo allBetsInfo in allBetsInfo)
        {
            foreach (Transform item in allBetsInfo.chipsPlaced)
            {
                Destroy(item.gameObject);
            }
        }
        allBetsInfo.Clear();
        // After a spin bIsnewBet is false and the balance has already come from the server, so
        // there is no refund.
        if(bIsnewBet)
        {
            dBalance += totalBet;
            balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
        }
        // prevBetTotal keeps the cleared total before totalBet is zeroed.
        prevBetTotal = totalBet;
        totalBet = 0;
        bIsTableMaxBetLimit = false;
        totalBetLabel.text = "";
        paidAmt.text = "";
        winLabel.text = "";
        hid.text = "";
        results.ClearBet();
        bIsRebetNSpinOn = false;
        spinButton.SetActive(false);
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        bIsnewBet = true;
        initmaxbets();
    }
    /// <summary>
    /// Settles a finished spin.
    /// </summary>
    public override void CheckIfWheelHasStop()
    {
        // A hand id seen before, other than "-----", is taken as a lost connection, and the round
        // is not settled.
        if (m_sHandID.Trim() != "-----" && handslist.Contains(m_sHandID.Trim()))
        {
            ShowTweenLabel("Network Disconnected");
            checkNetWork1(); 
        }
        else
        {
            handslist.AddFirst(m_sHandID.Trim());
            numWheelStopMoving++;
            // With minFinalnum at 0, the settling block runs on every stop and resets the counter.
            int minFinalnum = 0;
            if (numWheelStopMoving >= minFinalnum)
            {
                if (bIsSpAmRoulette == true)
                {
                    GetComponent<NERCloseCam>().SetCamPosition();
                }
                numWheelStopMoving = 0;
                // winAmt must parse as a number; it is rounded to two places, so "10.126" shows as
                // 10.13. A win above 0 is shown in green.
                double actualWon = double.Parse(winAmt);
                winAmt = Math.Round(actualWon, 2).ToString();
                m_sWon = winAmt;
                if (actualWon > 0)
                {
                    winLabel.text = "<color=#11F02EFF>"+" You Won  : " + winAmt + "</color>";
                }
                else
                {
                    winLabel.text = " You Won  : " + winAmt;
                }
                HistoryContent();
                // The balance is taken from the MR reply, or from the refresh figure stored while
                // the wheel spun, which also ends the refresh hold.
                if (!isRefreshChips)
                {
                    double_dBalance = arrivedBalance;
                    dBalance = (int)double_dBalance;
                    fractdBalance = double_dBalance - dBalance;
                }
                else
                {
                    double_dBalance = tempDBalance;
                    dBalance = (int)double_dBalance;
                    fractdBalance = double_dBalance - dBalance;
                    tempDBalance = 0;
                    isRefreshChips = false;
                }
                balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
                AppendPrevResult();
                bIsWheelRotating = false;
                isWheelRotating = false;
                // The layout stays on the table uncharged in the rebet state. Outside auto-play
                // the player is prompted to press Rebet.
                bIsRebetNSpinOn = true;
                if (isautoplay == false)
                {
                    rebetButton.SetActive(true);
                    ShowTweenLabel("Please click on Rebet");
                }
                ButtonHistory.interactable = true;
                ButtonRules.interactable = true;
                hid.text = m_sHandID;
                m_sHandID = "";
                winAmt = "";
            }
            // With auto-play on, bet edits are locked and the next spin is sent after three
            // seconds. Otherwise a used-up count is reset to 10.
            if (m_Toggle.isOn)
            {
                autowaittime = true;
                StartCoroutine(startautoplay());
            }
            else
            {
                if (noofautospins == 0)
                {
                    noofautospins = 10;
                    autospinvalue.text = noofautospins.ToString();
                }
            }
        }
        // The coroutine is started by name so that stopCloseCamCR can stop it by name.
        StartCoroutine("stopCloseCam");
    }
    IEnumerator startautoplay()
    {
        yield return new WaitForSeconds(3f);
        sendAutoPlayBets();
    }
    /// <summary>
    /// After half a second the close-up camera is turned off.
    /// </summary>
    IEnumerator stopCloseCam()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<NERCloseCam>().camPosition.GetComponent<Camera>().enabled = false;
        stopCloseCamCR();
    }
    private void stopCloseCamCR()
    {
        StopCoroutine("stopCloseCam");
    }
    /// <summary>
    /// Every game message goes through a self-hiding type 1 alert.
    /// </summary>
    public void ShowTweenLabel(string label)
    {
        showAlertBox(label, 1);
    }
    /// <summary>
    /// Removes the bet on every number of a neighbour region, using the type and name of each
    /// number's entry in betRegions.
    /// </summary>
    public void RemoveBet(NERAllBets betRegion)
    {
        string[] neighbors = NeighbourbetsList(betRegion);
        foreach (string neighbor in neighbors)
        {
            int pos = int.Parse(neighbor);
            RemoveBet((int)betRegions[pos].betType, betRegions[pos].name);
        }
    }
    //Remove Individual Bet
    public void RemoveBet(int _betType, string _betPos)
    {
        if (autowaittime)
        {
            return;
        }
        // Removes the first entry matching both type and position. Outside the rebet state its
        // stake goes back to dBalance. In the rebet state the remaining layout is charged as a
        // fresh bet, because it was uncharged until now, and the betting buttons return.
        SFSObject sobj = new SFSObject();
        int i = 0;
        bool flag = false;
        for (int w = 0; w < allBets.Size(); ++w)
        {
            sobj = (SFSObject)allBets.GetSFSObject(w);
            if (sobj.GetInt(betType) == _betType && sobj.GetUtfString(betPosition) == _betPos)
            {
                if (!bIsRebetNSpinOn)
                {
                    double tempAmt = sobj.GetDouble(betAmount);
                    clearBetamountsArray(getnos(_betType, int.Parse(_betPos)), tempAmt);
                    totalBet -= tempAmt;
                    totalBetLabel.text = totalBet.ToString();
                    dBalance += tempAmt;
                    balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
                }
                else
                {
                    double tempAmt = sobj.GetDouble(betAmount);
                    clearBetamountsArray(getnos(_betType, int.Parse(_betPos)), tempAmt);
                    totalBet -= tempAmt;
                    if (bIsnewBet == false)
                    {
                        prevBetTotal = 0;
                        dBalance -= totalBet;
                        bIsnewBet = true;
                        bIsRebetNSpinOn = false;
                        rebetButton.SetActive(false);
                        clearButton.SetActive(true);
                        doubleButton.SetActive(true);
                        spinButton.SetActive(true);
                    }
                    totalBetLabel.text = totalBet.ToString();
                    prevBetTotal = totalBet;
                }
                balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
                foreach (Transform chip in allBetsInfo[w].chipsPlaced)
                {
                    Destroy(chip.gameObject);
                }
                i = w;
                flag = true;
                break;
            }
        }
        if (flag)
        {
            // Both lists lose the same index so they stay aligned. Any removal lifts the table-max
            // flag.
            allBets.RemoveElementAt(i);
            allBetsInfo.RemoveAt(i);
            if (bIsTableMaxBetLimit)
            {
                bIsTableMaxBetLimit = false;
            }
        }
        try
        {
            // An empty table hides spin, clear and double.
            if (allBets.Size() <= 0 || allBets==null)
            {
                spinButton.SetActive(false);
                clearButton.SetActive(false);
                doubleButton.SetActive(false);
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Refused while the wheel spins or a refresh waits for acceptance; otherwise zeroes the shares
    /// and clears the table.
    /// </summary>
    public void ClearAllBet()
    {
        if (isWheelRotating)
        {
            ShowTweenLabel("Please wait");
            return;
        }
        if(isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (!bIsWheelRotating)
        {
            initmaxbets();
            ClearAllBetOnTable();
        }
    }
    void AnimateChipClear()
    {
        StartCoroutine("WaitAndClear");
    }
    void RestorePreviousResults()
    {
        previousResultsLabel.text = "";
    }
    /// <summary>
    /// WaitForSeconds(0) defers the clear until after the yield.
    /// </summary>
    IEnumerator WaitAndClear()
    {
        yield return new WaitForSeconds(0.0f);
        ClearAllBetOnTable();
    }
    /// <summary>
    /// Called three seconds after an auto spin stops. While auto-play is on and spins remain, Rebet
    /// charges the layout and spins it. When the count reaches 0, it resets to 10 and the switch
    /// turns off, and the auto-play flags are cleared.
    /// </summary>
    void sendAutoPlayBets()
    {
            if (m_Toggle.isOn && noofautospins > 0)
            {
                autowaittime = false;
                isrebetforauto = true;
                Rebet();
                return;
            }
            if (noofautospins == 0)
            {
                noofautospins = 10;
                autospinvalue.text = noofautospins.ToString();
                m_Toggle.isOn = false;
            }
        autowaittime = false;
                    setIsAutoPlay(false);
                    isrebetforauto = false;
    }
    /// <summary>
    /// Charges the kept layout again and reopens betting. If the balance falls short, the table is
    /// cleared and auto-play switches off. When called for auto-play, it sends the spin at once.
    /// </summary>
    public void Rebet()
    {
        if (autowaittime)
        {
            return;
        }
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
            if (!bIsWheelRotating)
            {
                if ((dBalance - totalBet) >= 0)
                {
                    dBalance -= totalBet;
                    balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
                    bIsnewBet = true;
                    results.ClearBet();
                    bIsRebetNSpinOn = false;
                    rebetButton.SetActive(false);
                    clearButton.SetActive(true);
                    doubleButton.SetActive(true);
                    spinButton.SetActive(true);
                    winLabel.text = "";
                }
                else
                {
                    ShowTweenLabel("Insufficient Balance");
                    rebetButton.SetActive(false);
                    ClearAllBet();
                    isrebetforauto = false;
                    if (m_Toggle.isOn)
                    {
                        m_Toggle.isOn = false;
                    }
                    return;
                }
                hid.text = "";
                if (isrebetforauto)
                {
                    sendBetsInfo();
                    isrebetforauto = false;
                }
            }
    }
    //doubleOperation
    public bool isAnyBetReachedMaxBet()
    {
        // True when doubling any bet would pass its stored cap; maxValue stays 0, so the limit is
        // the bet's maxbetlimit. Example: 300 with cap 500 gives 600 > 500, so true, while 250
        // with cap 500 passes.
        bool flag = false;
        SFSObject sobj = new SFSObject();
        for (int w = 0; w < allBets.Size() && !flag; ++w)
        {
            double maxValue = 0;
            sobj = (SFSObject)allBets.GetSFSObject(w); double curamt = sobj.GetDouble(betAmount);
            double thisbetmaxval = maxValue + sobj.GetInt(maxbetlimit); 
            if ((curamt + curamt) > thisbetmaxval)
            {
                flag = true;
            }
        }
        return flag;
    }
    private bool isStriaghtPlayReached()
    {
        // True while every number's doubled share stays within STRAIGHTMAX; DoubleBet refuses to
        // act when it returns false.
        bool flag = true;
        for (int i = 0; i < doublearrbets.Length & flag == true; ++i)
        {
            if (doublearrbets[i] + doublearrbets[i] > STRAIGHTMAX)
            {
                flag = false;
            }
        }
        return flag;
    }
    /// <summary>
    /// Doubles every bet on the table after all limit checks pass. Checks run in order: auto-play
    /// pause, spinning wheel, pending refresh, per-number cap, table total, per-bet caps and
    /// balance.
    /// </summary>
    public void DoubleBet()
    {
        if (autowaittime)
        {
            return;
        }
        if(isWheelRotating)
        {
            ShowTweenLabel("Please wait");
            return;
        }
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (!isStriaghtPlayReached())
        {
            ShowTweenLabel("Max Straight Bet Reached ");
            return;
        }
        if((totalBet+totalBet)>=maxTotalBetLimit)
        {
            ShowTweenLabel("Spot play Reached MaxBet ");
            return;
        }
        if (isAnyBetReachedMaxBet())
        {
            ShowTweenLabel("SomeBets Will Reach MaxBet Limit, While Doing Double");
            return;
        }
        // When bIsnewBet is false the layout is not charged yet, so doubling needs twice totalBet
        // in the balance.
        if (totalBet > dBalance || (!bIsnewBet && totalBet + totalBet > dBalance))
        {
            ShowTweenLabel("Insufficient Balance!");
            return;
        }
        if (!bIsWheelRotating && ((dBalance - totalBet) >= 0))
        {
            // An uncharged layout is charged once here before its bets are doubled.
            if ((dBalance - totalBet) >= 0 && !bIsnewBet)
            {
                dBalance -= totalBet;
            }
            bIsnewBet = true;
            results.ClearBet();
            bIsRebetNSpinOn = false;
            SFSObject tempbetObject = new SFSObject();
            for (int i = 0; i < allBets.Size(); ++i)
            {
                double i_betAmout = ((SFSObject)allBets.GetSFSObject(i)).GetDouble(betAmount);
                
                if (totalBet >= maxTotalBetLimit)
                {
                    return;
                }
                else if (i_betAmout == allBetsInfo[i].maxBet)
                {
                    ShowTweenLabel("Max Bet Limit Reached!");
                }
                else
                {
                    double amtNeeded = i_betAmout;
                    // A bet that would reach its cap is raised only to the cap. Example: 250 with
                    // cap 500 gives 250 + 250 ≥ 500, so 250 more is charged and the bet becomes
                    // 500.
                    if (i_betAmout + i_betAmout >= allBetsInfo[i].maxBet)
                    {
                        amtNeeded = allBetsInfo[i].maxBet - i_betAmout;
                        totalBet += amtNeeded;
                        i_betAmout = allBetsInfo[i].maxBet;
                        dBalance -= amtNeeded;
                        if(dBalance<0)
                        {
                            return;
                        }
                        balanceLabel.text = string.Format("{0:00.00}",dBalance+fractdBalance);
                    }
                    else
                    {
                        totalBet += i_betAmout;
                        dBalance -= i_betAmout;
                        if (dBalance < 0)
                        {
                            return;
                        }
                        balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
                        i_betAmout += i_betAmout;
                    }
                    if (totalBet > maxTotalBetLimit)
                    {
                        i_betAmout = (double)(maxTotalBetLimit - (totalBet - i_betAmout));
                        totalBet = maxTotalBetLimit;
                        bIsTableMaxBetLimit = true;
                    }
                    totalBetLabel.text = totalBet.ToString();
                    List<Transform> item = allBetsInfo[i].chipsPlaced;
                    // The new stack is built where the bet's first chip stood.
                    chipPos = item[0].position;
                    removePlacedChips(allBetsInfo, i);
                    try
                    {
                        List<double> FoundedChips = FindChips(i_betAmout);
                        List<Transform> transforms2 = new List<Transform>();
                        foreach (double item2 in FoundedChips)
                        {
                            transforms2.Add(InstantiateChip(item2, pfChipPlaced));
                        }
                        allBetsInfo[i] = new betInfo(transforms2, null, allBetsInfo[i].maxBet);
                    }
                    catch (Exception)
                    {
                        Debug.Log("exception in double bet");
                    }
                    // The server record is updated in place so allBets matches the rebuilt chips.
                    allBets.GetSFSObject(i).PutDouble(betAmount, i_betAmout);
                }
            }
            // The per-number shares are doubled to match the doubled layout.
            doubleStriaghtBets();
        }
    }
    private void doubleStriaghtBets()
    {
        for (int i = 0; i < doublearrbets.Length; ++i)
        {
            doublearrbets[i] = doublearrbets[i] * 2;
        }
    }
    /// <summary>
    /// Accepts a pending chip refresh into the balance.
    /// </summary>
    public void RefreshChips()
    {
        stopBlinkRefresh();
    }
    private void strtBlinkRefresh()
    {
        RefreshButton.SetActive(true);
        StartCoroutine("blinkButton");
    } 
    /// <summary>
    /// Example: dBalance 100, fractdBalance 0.5 and refresh 20.25 give 120.75, which splits into
    /// 120 and 0.75.
    /// </summary>
    private void stopBlinkRefresh()
    {
        StopCoroutine("blinkButton");
        isRefreshChips = false;
        RefreshButton.SetActive(false);
        dBalance += refreshAmt;
        refreshAmt = 0;
        double_dBalance = dBalance + fractdBalance;
        dBalance = (int)double_dBalance;
        fractdBalance = double_dBalance - dBalance;
        balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
        isRefreshTaken = false;
    }
    /// <summary>
    /// Swaps between the two refresh sprites every 0.4 s and keeps looping until
    /// StopCoroutine("blinkButton") stops it.
    /// </summary>
    IEnumerator blinkButton()
    {
        float timer = 0f;
        timer += Time.deltaTime;
        while (timer > 0f)
        {
            RefreshButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("refresh");
            yield return new WaitForSeconds(0.4f);
            RefreshButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("refresh2");
            yield return new WaitForSeconds(0.4f);
        }
    }
    /// <summary>
    /// Leaves the room, asks the server for the chip count with "getchips" and detaches the
    /// response listener.
    /// </summary>
    public void LevelSelect()
    {
        isleavetableClick = true;
            sfxServer.Send(new LeaveRoomRequest());
            sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
            reset();
    }
    /// <summary>
    /// Shows a lasting alert, lets the network manager shut down and quits the application.
    /// </summary>
    public void quitApplicationHere()
    {
        showAlertBox("Please Wait Network is not Responding", 2);
        networkManager.OnApplicationQuit();
        Application.Quit();
    }
    private void sendLeaveTableCommand()
    {   
    }
    /// <summary>
    /// Loads the lobby scene and removes this component.
    /// </summary>
    private void loadLobby()
    {
        Application.LoadLevel("MainMenu"); 
        Destroy(this);
    }
    private void reset()
    {
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }
    /// <summary>
    /// Takes an even share back from each number, but only where the rounded share left there is at
    /// least the rounded amount to remove. Example: removing 100 from a split takes 50 from each
    /// number holding 50 or more, while a number holding 10 keeps its 10.
    /// </summary>
    private void clearBetamountsArray(int[] clearson,double betamt)
    {
        double len = betamt / clearson.Length;
        for (int i = 0; i < clearson.Length;++i)
        {
            if (Math.Round(doublearrbets[clearson[i]]) >= Math.Round(len))
            {
                doublearrbets[clearson[i]] -= len;
            }
        }
    }
    private void updatePayoutsDetails()
    {
    }
    /// <summary>
    /// Maps a bet type and position to the wheel numbers it covers. Null is returned for unknown
    /// types and for positions a type does not list.
    /// </summary>
    public int[] getnos(int bettype, int betpos)
    {
        switch (bettype)
        {
            case 0:
                // Position 1 covers 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34,
                // 36.
                switch (betpos)
                {
                    case 1:
                        int[] numsArray = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            if (i < 5)
                            {
                                numsArray[i] = (2 * i + 1);

                            }
                            else if (i >= 5 && i <= 8)
                            {
                                numsArray[i] = (2 * (i + 1));
                            }
                            else if (i >= 9 && (i < 14))
                            {
                                numsArray[i] = (2 * i + 1);
                            }
                            else
                            {
                                numsArray[i] = (2 * (i + 1));
                            }
                        }
                        return numsArray;
                    // Position 2 covers the other eighteen numbers from 1 to 36.
                    case 2:
                        int[] numsArray2 = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            if (i < 5)
                            {
                                numsArray2[i] = (2 * (i + 1));

                            }
                            else if (i >= 5 && i <= 8)
                            {
                                numsArray2[i] = (2 * i + 1);
                            }
                            else if (i >= 9 && (i < 14))
                            {
                                numsArray2[i] = (2 * (i + 1));
                            }
                            else
                            {
                                numsArray2[i] = (2 * i + 1);
                            }
                        }
                        return numsArray2;
                    // Positions 3 and 4 give the even and odd numbers; 5 and 6 give 1 to 18 and 19
                    // to 36.
                    case 3:
                        int[] numsArray3 = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            numsArray3[i] = (2 * (i + 1));
                        }
                        return numsArray3;
                    case 4:
                        int[] numsArray4 = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            numsArray4[i] = (2 * i + 1);
                        }
                        return numsArray4;
                    case 5:
                        int[] numsArray5 = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            numsArray5[i] = (i + 1);
                        }
                        return numsArray5;
                    case 6:
                        int[] numsArray6 = new int[18];
                        for (int i = 0; i < 18; i++)
                        {
                            numsArray6[i] = (i + 19);
                        }
                        return numsArray6;
                }
                // Any other even-money position falls through to null.
                break;
            case 1://STRAIGHT
                {
                    return new int[] { betpos };
                }
            case 2://SPLIT
                {
                    int[] numsArray = new int[2];
                    // Positions 1 to 11 pair n with n+3 starting at 1 (1 → 1 and 4), 12 to 22
                    // start at 2 (12 → 2 and 5), and 23 to 33 start at 3 (23 → 3 and 6). Positions
                    // 34 to 66 give vertical pairs: 34 → 1 and 2, 35 → 4 and 5, 46 → 2 and 3.
                    int temp = (betpos - 1) / 11;
                    switch (temp)
                    {
                        case 0:
                            numsArray[0] = (3 * betpos - 2);
                            numsArray[1] = (3 * betpos + 1);
                            return numsArray;
                        case 1:
                            numsArray[0] = (3 * (betpos - 11) - 1);
                            numsArray[1] = (3 * (betpos - 11) + 2);
                            return numsArray;
                        case 2:
                            numsArray[0] = (3 * (betpos - 22));
                            numsArray[1] = (3 * (betpos - 22) + 3);
                            return numsArray;
                        case 3:
                        case 4:
                        case 5:
                            numsArray[0] = (3 * ((betpos - 34) % 12) + 1 + (betpos - 34) / 12);
                            numsArray[1] = (3 * ((betpos - 34) % 12) + 2 + (betpos - 34) / 12);
                            return numsArray;
                    }
                    // Other positions return the array with both numbers left at 0.
                    return numsArray;
                }
            case 3://STREET
                {
                    // Position n gives 3n−2 to 3n, so 1 → 1, 2, 3.
                    return new int[] { (3 * betpos - 2), (3 * betpos - 1), (3 * betpos) };
                }
            case 4://CORNER
                {
                    int[] numsArray = new int[4];
                    // Positions below 12 give 3n−2, 3n−1, 3n+1, 3n+2 (1 → 1, 2, 4, 5). From 12 on,
                    // the base is (n+1) mod 12, so 12 → 2, 3, 5, 6 and 22 → 32, 33, 35, 36.
                    if (betpos < 12)
                    {
                        numsArray[0] = (3 * betpos - 2);
                        numsArray[1] = (3 * betpos - 1);
                        numsArray[2] = (3 * betpos + 1);
                        numsArray[3] = (3 * betpos + 2);
                    }
                    else
                    {
                        numsArray[0] = (3 * ((betpos + 1) % 12) - 1);
                        numsArray[1] = (3 * ((betpos + 1) % 12));
                        numsArray[2] = (3 * ((betpos + 1) % 12) + 2);
                        numsArray[3] = (3 * ((betpos + 1) % 12) + 3);
                    }
                    return numsArray;
                }
            case 5://FIVE
                switch (betpos)
                {
                    case 1:
                        return new int[] { 0, 37 };
                    case 2:
                        return new int[] { 0, 1 };
                    case 3:
                        return new int[] { 0, 2 };
                    case 5:
                        return new int[] { 3, 0 };
                    case 6:
                        return new int[] { 0, 1, 2 };
                    case 8:
                        return new int[] { 2, 0, 3 };
                    case 9:
                        return new int[] { 0, 1, 2, 3 };
                }
                break;
            case 6://LINE
                {
                    // Position n covers six numbers from 3n−2 to 3n+3, so 1 → 1 to 6.
                    return new int[] { (3 * betpos - 2), (3 * betpos - 1), (3 * betpos), (3 * betpos + 1), (3 * betpos + 2), (3 * betpos + 3) };
                }
            // Positions 1, 2 and 3 give 1–12, 13–24 and 25–36.
            case 7://DOZEN
                switch (betpos)
                {
                    case 1:
                        int[] numsArray1 = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            numsArray1[i] = (i + 1);
                        }
                        return numsArray1;
                    case 2:
                        int[] numsArray2 = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            numsArray2[i] = (12 + (i + 1));
                        }
                        return numsArray2;
                    case 3:
                        int[] numsArray3 = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            numsArray3[i] = (24 + (i + 1));
                        }
                        return numsArray3;
                }
                break;
            // Positions 1, 2 and 3 give every third number starting at 1, 2 and 3.
            case 8:
                switch (betpos)
                {
                    case 1:
                        int[] numsArray1 = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            numsArray1[i] = (3 * i + 1);
                        }
                        return numsArray1;
                    case 2:
                        int[] numsArray2 = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            numsArray2[i] = (3 * i + 2);
                        }
                        return numsArray2;
                    case 3:
                        int[] numsArray3 = new int[12];
                        for (int i = 0; i < 12; i++)
                        {
                            numsArray3[i] = (3 * i + 3);
                        }
                        return numsArray3;

                }
                break;
            // Types outside 0 to 8, NEIGHBOUR included, return null. Neighbour clicks reach here
            // only after being expanded into the bet types of their betRegions entries.
            default:
                return null;
        }
        return null;
    }
    /// <summary>
    /// These overrides return the chosen chip value and the inherited table-cap and spinning flags
    /// to callers of the base class.
    /// </summary>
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
