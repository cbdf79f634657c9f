/*
 * Spins and double-ups both go out through SendBet and SendBetDetails as one-bet "MD" requests,
 * and the "MR" reply is handled in OnGameMoveResponse. IsGameInProgress is set before each request
 * and blocks bet changes, another spin, double-up and leaving the room. StartShowCard clears it
 * after a double-up card is shown. isDoubleUp, set by Spin or DoubleUp, picks which half of the
 * reply is read. The wild data from a spin is kept in fields that the getters at the end hand back
 * to other components.
 */
using System.Collections;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MahaBharat slots: the stake is sent with the spin as "MD"; the "MR" reply fills the 15 face
/// symbols (row by row, cell = row * 5 + reel) that the reels stop on, and MSlotsResults shows the
/// winning lines, the wild replacement, the scatter win and the balance. A win can be doubled up on
/// one card.
/// </summary>
public class MSlotGameLogic : MSlotGameManager
{
    public MSlotAnimation m_SlotAnimation;
    /// <summary>
    /// Filled in order from the reply's slotslist, so the reply must carry at least 15 codes or the
    /// loop throws.
    /// </summary>
    public int[] slotsIndex = new int[15];
    public int[] portalIndices;
    public Image resLine;
    public GameObject[] lines;
    public bool m_bPayTable;
    public GameObject m_gClearBetbutton;
    public GameObject m_portalOpenButton;
    public GameObject m_gPayTablebutton;
    public GameObject movieFullScreen;
    public Text scatterlabel;
    public Text lblHandId;
    public Text winLabel;
    public Text balanceLabel;
    public Text betLabel;
    public Text playerLabel;
    public Text alertLabel;
    public MSlotsHistory historyPanel;
    public GameObject helpWindow;
    public GameObject portalWindow;
    public Button doubleButton;
    public Image doubleUpCard;

    public string HandId { get; set; }
    public bool IsGameInProgress { get; set; }

    /// <summary>
    /// Replies are dropped unless the loaded scene has this name.
    /// </summary>
    private string loadLevelLabel = "MahaBharatSlots";
    private MSlotsResults results;
    private CardsAtlas cardsAtlas;
    private double dBalance;
    private double winAmt;
    private bool isDoubleUp;
    /// <summary>
    /// These defaults mean no wild slots, no replacer and no wild scatter until the first spin
    /// reply arrives.
    /// </summary>
    private int[] wildSlots = new int[0];
    private string wildReplacer = "-1";
    private bool isWildScatter;

    protected override void Start()
    {
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        sfxServer = networkManager.SfxServer;
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        results = GetComponent<MSlotsResults>();
        cardsAtlas = GetComponent<CardsAtlas>();

        // The stake moves in steps of 10 between 10 and 1000 and starts at the minimum.
        minTotalBetLimit = 10;
        maxTotalBetLimit = 1000;
        totalBetAmt = minTotalBetLimit;
        dBalance = networkManager.DRealChips;
        playerLabel.text = networkManager.userID;
        balanceLabel.text = string.Format("{0:00.00}", dBalance);
        betLabel.text = totalBetAmt.ToString();
        HandId = "";
        resLine.enabled = false;
        doubleButton.interactable = false;
        historyPanel.gameObject.SetActive(false);
        ShowHelpWindow(false);
        ShowPortalSelectionWindow(false);
        alertLabel.gameObject.SetActive(false);

        m_SlotAnimation.PopulateReel();
    }

    void OnDestroy()
    {
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    /// <summary>
    /// The bet level goes up or down by the minimum stake, between the minimum and the maximum.
    /// </summary>
    public void BetUp()
    {
        // At 1000, 1000 + 10 = 1010 exceeds the maximum, so the stake stays at 1000.
        if (!IsGameInProgress && totalBetAmt + minTotalBetLimit <= maxTotalBetLimit)
        {
            totalBetAmt += minTotalBetLimit;
            betLabel.text = totalBetAmt.ToString();
        }
    }

    public void BetDown()
    {
        // At 10, 10 - 10 = 0 is under the minimum, so the stake never drops below 10.
        if (!IsGameInProgress && totalBetAmt - minTotalBetLimit >= minTotalBetLimit)
        {
            totalBetAmt -= minTotalBetLimit;
            betLabel.text = totalBetAmt.ToString();
        }
    }

    public void ClearBet()
    {
        if (!IsGameInProgress)
        {
            totalBetAmt = minTotalBetLimit;
            betLabel.text = totalBetAmt.ToString();
        }
    }

    /// <summary>
    /// The stake is taken from the balance at once; the reply's realchips replaces it when the
    /// reels stop.
    /// </summary>
    public void Spin()
    {
        if (IsGameInProgress)
        {
            return;
        }
        // The whole stake is compared with the balance before anything is deducted.
        if (totalBetAmt > dBalance)
        {
            ShowAlert("Insufficient Balance");
            return;
        }
        IsGameInProgress = true;
        isDoubleUp = false;
        m_SlotAnimation.StopBlinkLine();
        resLine.enabled = false;
        // The deducted balance is shown only until the reply's realchips overwrites dBalance.
        dBalance -= totalBetAmt;
        balanceLabel.text = string.Format("{0:00.00}", dBalance);
        winLabel.text = "";
        scatterlabel.text = "";
        results.WinLine.text = "";
        m_gClearBetbutton.SetActive(false);
        m_portalOpenButton.SetActive(false);
        m_gPayTablebutton.SetActive(false);
        doubleButton.interactable = false;
        SendBet(0, totalBetAmt);
    }

    /// <summary>
    /// Stakes the last win on one card; the reply's card and win are shown by StartShowCard.
    /// </summary>
    public void DoubleUp()
    {
        // A double-up needs a positive last win; winAmt comes from the latest reply, so a lost
        // double-up with winamount 0 stops further double-ups.
        if (IsGameInProgress || winAmt <= 0)
        {
            return;
        }
        IsGameInProgress = true;
        isDoubleUp = true;
        doubleButton.interactable = false;
        // Type 1 marks a double-up and type 0 a spin; the whole last win is staked.
        SendBet(1, winAmt);
    }

    void SendBet(int type, double amount)
    {
        // allBets is rebuilt on each call, so every request carries exactly one bet.
        allBets = new SFSArray();
        SFSObject bet = new SFSObject();
        bet.PutInt(bettype, type);
        bet.PutDouble(betAmount, amount);
        allBets.AddSFSObject(bet);
        SendBetDetails();
    }

    protected override void SendBetDetails()
    {
        SFSObject resObj = new SFSObject();
        // The server reads the bet array under the key "MDOS".
        resObj.PutSFSArray("MDOS", allBets);
        sfxServer.Send(new ExtensionRequest("MD", resObj, sfxServer.LastJoinedRoom));
    }

    /// <summary>
    /// "MR" answers the spin with slotslist (15 symbol codes, comma-separated), wononlist (line,
    /// winamount, lineindexes), scatterwinamt, scatterstring, iswildthere with wildslots (1-based),
    /// wildreplacer (the symbol code, "-1" for none) and iswildscatter, or the double-up with
    /// doubleupcard; both carry winamount, realchips and handid.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        string cmd = (string)evt.Params["cmd"];
        ISFSObject param = (SFSObject)evt.Params["params"];
        // Both the command and the current scene must match; other extension replies pass through
        // untouched.
        if (cmd != "MR" || Application.loadedLevelName != loadLevelLabel)
        {
            return;
        }
        HandId = param.GetUtfString("handid");
        // winamount and realchips arrive as strings and are parsed, while scatterwinamt further
        // down is read as a double.
        winAmt = double.Parse(param.GetUtfString("winamount"));
        dBalance = double.Parse(param.GetUtfString("realchips"));
        // A double-up reply skips the slot and wild fields, so the getters keep returning the last
        // spin's wild data.
        if (isDoubleUp)
        {
            results.ShowResultTwo(param.GetUtfString("doubleupcard"), winAmt);
            return;
        }
        string[] slotslist = param.GetUtfString("slotslist").Split(',');
        // getResult turns each symbol code into the reel index the reel stops on.
        for (int i = 0; i < slotsIndex.Length; i++)
        {
            slotsIndex[i] = m_SlotAnimation.getResult(slotslist[i]);
        }
        wildSlots = param.GetIntArray("wildslots");
        wildReplacer = param.GetUtfString("wildreplacer");
        isWildScatter = param.GetBool("iswildscatter");
        results.ShowResult(slotslist, param.GetDouble("scatterwinamt"), winAmt, param.GetUtfString("scatterstring"),
            (SFSArray)param.GetSFSArray("wononlist"), dBalance, param.GetBool("iswildthere"));
        // Doubling is offered only when the spin won something.
        doubleButton.interactable = winAmt > 0;
    }

    public void StartShowCard(string card, double win)
    {
        doubleUpCard.sprite = cardsAtlas.GetSpriteOfName(card);
        lblHandId.text = HandId;
        winLabel.text = string.Format("{0:00.00}", win);
        balanceLabel.text = string.Format("{0:00.00}", dBalance);
        // A won double-up can be doubled again; a lost one disables the button.
        doubleButton.interactable = win > 0;
        IsGameInProgress = false;
    }

    public void ShowHistory()
    {
        historyPanel.gameObject.SetActive(true);
    }

    public void HideHistory()
    {
        historyPanel.gameObject.SetActive(false);
    }

    public void ShowHelpWindow(bool bShow)
    {
        m_bPayTable = bShow;
        helpWindow.SetActive(bShow);
    }

    public void ShowPortalSelectionWindow(bool bShow)
    {
        portalWindow.SetActive(bShow);
    }

    public void SetPortalIndex(int[] indices)
    {
        portalIndices = indices;
    }

    public string GetWildReplacer()
    {
        return wildReplacer;
    }

    public int[] getWildSlots()
    {
        return wildSlots;
    }

    public bool getIswildScatter()
    {
        return isWildScatter;
    }

    public void ShowAlert(string msg)
    {
        alertLabel.text = msg;
        alertLabel.gameObject.SetActive(true);
        // Stopping by name restarts the two-second timer, so a new alert is not hidden early by an
        // older coroutine.
        StopCoroutine("HideAlert");
        StartCoroutine("HideAlert");
    }

    IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(2f);
        alertLabel.gameObject.SetActive(false);
    }

    public void LevelSelect()
    {
        if (!IsGameInProgress)
        {
            // The room is left and the chips are requested only when no spin or double-up is
            // pending.
            sfxServer.Send(new LeaveRoomRequest());
            sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
        }
    }
}
