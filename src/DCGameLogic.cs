/*
 * Runs the double chance betting board and the settling of each spin. A chip button sets betAmt;
 * clicking a spot calls AddSFSBetObject, which checks the amount in checkValidness, records it in
 * allBets (what Spin sends) and allBetsInfo (which chip object shows it), and takes it off the
 * local dBalance at once. The "MR" reply sets where each wheel stops; each wheel then calls
 * CheckIfWheelHasStop, and the second call replaces dBalance with the server's balance and leaves
 * the bets on the table for Rebet. The flags isWheelRotating, isRefreshChips and bIsRebetNSpinOn
 * are shared by most buttons and decide what each may do.
 */
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;
using Sfs2X.Core;
using Sfs2X.Requests;
using UnityEngine.UI;

/// <summary>
/// The plain double chance table: the player places chips and presses Spin, which sends "MD"; the
/// server's "MR" turns the outer wheel to the tens digit and the inner wheel to the units digit, and
/// the round is settled when both have stopped.
/// </summary>
public class DCGameLogic : DCGameManager
{
    /// <summary>
    /// Lowered as chips are placed; after a spin it is replaced by the server's balance.
    /// </summary>
    private double dBalance;
    /// <summary>
    /// Held from the "MR" reply until both wheels stop, so the balance does not change before the
    /// result is shown.
    /// </summary>
    private double arrivedBalance;
    /// <summary>
    /// Kept as the server's string; CheckIfWheelHasStop rounds it to two decimals.
    /// </summary>
    private string winAmt = "0";
    private string outerres, innerres;
    private string m_sHandID;
    /// <summary>
    /// Counts wheels that have reported a stop; numWheelCheck is 2, one for each wheel.
    /// </summary>
    private int numWheelStopMoving;
    private int numWheelCheck = 2;

    /// <summary>
    /// True after a settled round while that round's bets are still on the table and not yet
    /// charged again. Spin is refused and Clear gives no refund while it is set.
    /// </summary>
    private bool bIsRebetNSpinOn;
    /// <summary>
    /// Top-ups add up here until RefreshChips puts them into the balance.
    /// </summary>
    private double refreshAmt = 0;
    /// <summary>
    /// Cap per number, shared by straight, row and column bets.
    /// </summary>
    private double STRAIGHTMAX = 1000;

    /// <summary>
    /// Past outer digits in pr, inner digits in pr2; they are added and trimmed together, so both
    /// lists stay the same length.
    /// </summary>
    private LinkedList<string> pr = new LinkedList<string>();
    private LinkedList<string> pr2 = new LinkedList<string>();
    /// <summary>
    /// Row number shown in the history window.
    /// </summary>
    private int count = 0;

    private BingoAtlas bingoAtlas;
    private Transform placement;
    private GameObject m_gHistory;
    private List<Collider> doubleColliders = new List<Collider>();

    public GameObject clearButton;
    public GameObject rebetButton;
    public GameObject doubleButton;
    public GameObject RefreshButton;
    public Button ButtonHistory;
    public Button ButtonRules;
    public GameObject m_gRulesWindow;

    public Text balanceLabel;
    public Text playerIDLabel;
    public Text winLabel;
    public Text hid;
    public Text resultlabel;
    public Text OuterResultLabel;
    public Text InnerResultLabel;
    public Transform WinScreen;
    public Text LblWinScreen;

    public Text m_lBallPosLabel;
    public Text m_lPlayLabel;
    public Text m_lWonLabel;
    public Text m_lNoLabel;
    public Text m_lHandIDLabel;

    public DCTimerWheelSpin baseWheel;
    public DCTimerInnerWheelSpin baseInnerWheel;

    public AudioClip clipSound;
    public AudioClip trySound;
    public AudioClip winSound;

    public Transform pfChipPlaced;
    public GameObject otherScript;
    [SerializeField]
    private GameObject tooltip;
    public RectTransform[] dccolliders;

    public bool isWheelRotating;
    public bool isRefreshChips;
    public bool isWindowopend = false;

    public bool IsPlacingBet { get; set; }

    protected override void Start()
    {
        isRefreshChips = false;
        isWheelRotating = false;
        IsPlacingBet = false;
        bingoAtlas = otherScript.GetComponent<BingoAtlas>();

        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        sfxServer = networkManager.SfxServer;
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);

        // GameObject.Find only finds active objects, so both windows must be active in the scene
        // and are hidden here after being found.
        m_gHistory = GameObject.Find("HistoryWindow");
        m_gHistory.SetActive(false);
        m_gRulesWindow = GameObject.Find("RulesWindow");
        m_gRulesWindow.SetActive(false);

        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();
        placement = GameObject.Find("BetRegion").transform;
        // Cap on the whole table's stake, checked on each chip and on Double.
        maxTotalBetLimit = 200000;

        WinScreen.gameObject.SetActive(false);
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        rebetButton.SetActive(false);
        RefreshButton.SetActive(false);
        tooltip.SetActive(false);

        GetComponent<AudioSource>().clip = clipSound;
        playerIDLabel.text = networkManager.userID;
        dBalance = networkManager.DRealChips;
        balanceLabel.text = string.Format("{0:00.00}", dBalance);

        // Builds the list that getColliderByName searches.
        foreach (RectTransform tr in dccolliders)
        {
            doubleColliders.Add(tr.GetComponentInChildren<Collider>());
        }
    }

    void OnDestroy()
    {
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    /// <summary>
    /// Returns the first collider with that exact name, or null.
    /// </summary>
    public Collider getColliderByName(string name)
    {
        foreach (Collider c in doubleColliders)
        {
            if (name.Equals(c.name))
            {
                return c;
            }
        }
        return null;
    }

    public double getDBalance()
    {
        return dBalance;
    }

    /// <summary>
    /// _chip is a 1-based index into betChips. A lastBetChip of 0 means no chip was chosen yet. The
    /// previous chip gets its normal size back and becomes clickable again, and the new one is
    /// enlarged and disabled to mark it as chosen.
    /// </summary>
    private void AddChip(int _amt, int _chip)
    {
        betAmt = _amt;
        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
            betChips[lastBetChip - 1].transform.localScale = new Vector3(1f, 1f, 1f);
        }
        lastBetChip = _chip;
        betChips[lastBetChip - 1].transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        betChips[lastBetChip - 1].interactable = false;
    }

    /// <summary>
    /// Each chip button passes its stake and its slot: AddChip2 gives betAmt 2 and slot 1, which is
    /// betChips[0].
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

    public void AddChip3k()
    {
        AddChip(3000, 9);
    }

    /// <summary>
    /// Linear search on type and position. Each pair appears at most once, because AddSFSBetObject
    /// adds to an existing entry instead of making a second one. Returns -1 when there is none.
    /// </summary>
    private int getBetIndex(int bettype, string betpos)
    {
        for (int i = 0; i < allBets.Size(); i++)
        {
            ISFSObject bet = allBets.GetSFSObject(i);
            if (bet.GetInt(betType) == bettype && bet.GetUtfString(betPosition) == betpos)
            {
                return i;
            }
        }
        return -1;
    }

    private double getBetAmtOnPos(int bettype, string betpos)
    {
        int i = getBetIndex(bettype, betpos);
        // A spot with no bet counts as 0.
        return i < 0 ? 0 : allBets.GetSFSObject(i).GetDouble(betAmount);
    }

    /// <summary>
    /// Straight (1), row (3) and column (4) bets all land on the number itself, so they share its
    /// cap of STRAIGHTMAX.
    /// </summary>
    private double getTotalBetOnNumber(string betpos)
    {
        return getBetAmtOnPos(1, betpos) + getBetAmtOnPos(3, betpos) + getBetAmtOnPos(4, betpos);
    }

    /// <summary>
    /// Returns the amount that may be placed, or -1 with the reason shown. A straight chip that
    /// would take its number over STRAIGHTMAX is trimmed to what is left: 900 placed and a chip of
    /// 500 stakes 100.
    /// </summary>
    private double checkValidness(int bettype, string betpos, int minBet, int maxBet)
    {
        // The checks run in this order: straight cap (which may trim the chip), spot maximum,
        // table limit, balance, spot minimum.
        double amt = betAmt;
        double onPos = getBetAmtOnPos(bettype, betpos);

        if (bettype == 1 || bettype == 3 || bettype == 4)
        {
            double onNumber = getTotalBetOnNumber(betpos);
            if ((onNumber + amt) > STRAIGHTMAX)
            {
                amt = STRAIGHTMAX - onNumber;
                if (amt <= 0)
                {
                    ShowTweenLabel("Max Bet Limit Will Reach!");
                    return -1;
                }
            }
        }
        if ((onPos + amt) > maxBet)
        {
            ShowTweenLabel("Maximum play amount is " + maxBet + " " + "Board Bet position");
            return -1;
        }
        if ((totalBet + amt) > maxTotalBetLimit)
        {
            ShowTweenLabel("Max Bet Limit Reached!");
            return -1;
        }
        // The balance here has already been lowered by the bets placed, so only the new amount is
        // compared.
        if (amt > dBalance)
        {
            ShowTweenLabel("Insufficient Balance To Place Bet");
            return -1;
        }
        // The minimum applies to the spot's total, not to the chip. With a minimum of 5, a chip of
        // 2 on an empty spot is refused, but a chip of 2 on a spot holding 5 is accepted, giving
        // 7.
        if ((onPos + amt) < minBet)
        {
            ShowTweenLabel("Minimum play amount is " + minBet + " " + "Board Bet position");
            return -1;
        }
        return amt;
    }

    /// <summary>
    /// Adds one bet unchanged; used where a group of spots is handled one by one.
    /// </summary>
    public void AddSFSBetObjectGroup(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
    {
        AddSFSBetObject(_betType, _betPos, _betPosition, ref _betCollider, _minBet, _maxBet);
    }

    public override void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
    {
        double amt = checkValidness(_betType, _betPos, _minBet, _maxBet);
        // Any amount of zero or less, including the -1 refusal, places nothing.
        if (amt <= 0)
        {
            return;
        }

        // The first bet on a pair creates both its allBets entry and its betInfo. Later chips only
        // raise the amount in allBets, which is where updateChip reads the running total.
        int index = getBetIndex(_betType, _betPos);
        if (index < 0)
        {
            SFSObject bet = new SFSObject();
            bet.PutInt(betType, _betType);
            bet.PutUtfString(betPosition, _betPos);
            bet.PutDouble(betAmount, amt);
            bet.PutInt(maxbetlimit, _maxBet);
            allBets.AddSFSObject(bet);
            // getChipOn gives this bet the chip already on the collider when another bet type uses
            // the same spot.
            allBetsInfo.Add(new betInfo(getChipOn(_betCollider), _betCollider, _maxBet, amt + "", _betType, _betPos));
        }
        else
        {
            allBets.GetSFSObject(index).PutDouble(betAmount, getBetAmtOnPos(_betType, _betPos) + amt);
        }

        // Charged locally right away; the server's balance replaces this after the spin.
        totalBet += amt;
        dBalance -= amt;
        totalBetLabel.text = totalBet + "";
        balanceLabel.text = string.Format("{0:00.00}", dBalance);
        updateChip(_betCollider);
        GetComponent<AudioSource>().clip = clipSound;
        GetComponent<AudioSource>().Play();

        // Only straight bets show the tooltip, with the number's combined stake.
        if (_betType == 1)
        {
            showToolTip(_betType, _betPos, _betPosition);
        }
        clearButton.SetActive(true);
        doubleButton.SetActive(true);
    }

    /// <summary>
    /// The chip already on this spot, or a new one: bets of several types on one number share the
    /// number's chip.
    /// </summary>
    private Transform getChipOn(Collider col)
    {
        foreach (betInfo info in allBetsInfo)
        {
            if (info.betCollider == col)
            {
                return info.chipsPlaced;
            }
        }
        // A new chip is parented to BetRegion at half scale and centred on the spot's collider.
        Transform chip = (Transform)Instantiate(pfChipPlaced);
        chip.SetParent(placement, false);
        chip.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        chip.position = col.bounds.center;
        return chip;
    }

    /// <summary>
    /// Sets the chip on a spot to the sum of the bets it carries, or takes it away when none is left.
    /// </summary>
    private void updateChip(Collider col)
    {
        // Adds the allBets amounts of every bet type on this collider. A straight bet of 10 and a
        // row bet of 20 on one number give a chip of 30 that shows the "20" sprite.
        double sum = 0;
        Transform chip = null;
        foreach (betInfo info in allBetsInfo)
        {
            if (info.betCollider == col)
            {
                sum += getBetAmtOnPos(info.bettype, info.betpos);
                chip = info.chipsPlaced;
            }
        }
        // No betInfo is left on the collider: its chip was already destroyed by the caller.
        if (chip == null)
        {
            return;
        }
        if (sum <= 0)
        {
            Destroy(chip.gameObject);
            allBetsInfo.RemoveAll(info => info.betCollider == col);
            return;
        }
        chip.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(getChipName(sum));
        chip.GetComponentInChildren<Text>().text = sum + "";
    }

    /// <summary>
    /// The largest standard chip that does not exceed the amount: 37 shows "20".
    /// </summary>
    string getChipName(double totbet)
    {
        // Checked from largest to smallest. The returned text is the sprite name looked up in the
        // atlas.
        double[] chips = { 1000, 500, 100, 50, 20, 10, 5 };
        foreach (double c in chips)
        {
            if (totbet >= c)
            {
                return c + "";
            }
        }
        // Amounts below 5 use the smallest chip, so 3 shows "2".
        return "2";
    }

    /// <summary>
    /// A right click takes the spot's bet back: a row or column spot takes back its ten numbers.
    /// </summary>
    public void RemoveBet(int _betType, string _betPos)
    {
        // Row and column bets are stored per number under their own type. A row with digit 3
        // removes "30" to "39". A column with digit 3 removes "3", "13" and so on up to "93",
        // because the number is built as an int and has no leading zero.
        if (_betType == 3 || _betType == 4)
        {
            int digit = int.Parse(_betPos);
            for (int i = 0; i < 10; i++)
            {
                removeOneBet(_betType, (_betType == 3 ? digit * 10 + i : i * 10 + digit) + "");
            }
        }
        else
        {
            removeOneBet(_betType, _betPos);
        }
        // Once the last bet is gone, neither Clear nor Double has anything to act on.
        if (allBets.Size() == 0)
        {
            clearButton.SetActive(false);
            doubleButton.SetActive(false);
        }
    }

    private void removeOneBet(int _betType, string _betPos)
    {
        int index = getBetIndex(_betType, _betPos);
        // Numbers of a row or column with no bet of that type are skipped.
        if (index < 0)
        {
            return;
        }
        double amt = allBets.GetSFSObject(index).GetDouble(betAmount);
        allBets.RemoveElementAt(index);
        totalBet -= amt;
        dBalance += amt;
        totalBetLabel.text = totalBet + "";
        balanceLabel.text = string.Format("{0:00.00}", dBalance);

        // allBets entries and their betInfo are added together in AddSFSBetObject and removed
        // together, so a bet that was found also has its info.
        int infoIndex = allBetsInfo.FindIndex(info => info.bettype == _betType && info.betpos == _betPos);
        Collider col = allBetsInfo[infoIndex].betCollider;
        Transform chip = allBetsInfo[infoIndex].chipsPlaced;
        allBetsInfo.RemoveAt(infoIndex);
        // The chip is destroyed only if no other bet type still uses the spot. Otherwise
        // updateChip repaints it with the remaining sum.
        if (!allBetsInfo.Exists(info => info.betCollider == col))
        {
            Destroy(chip.gameObject);
        }
        updateChip(col);
    }

    public void showToolTip(int _betType, string _betPos, Vector3 position)
    {
        // The tooltip appears only for amounts above 1.
        double tempAmt = _betType == 1 ? getTotalBetOnNumber(_betPos) : getBetAmtOnPos(_betType, _betPos);
        if (tempAmt > 1)
        {
            tooltip.SetActive(true);
            tooltip.transform.position = position;
            tooltip.GetComponentInChildren<Text>().text = tempAmt + "";
        }
    }

    public void hideToolTip()
    {
        tooltip.SetActive(false);
    }

    public void ClearAllBet()
    {
        // Bets cannot be cleared during a spin or while a top-up waits to be accepted.
        if (isWheelRotating)
        {
            ShowTweenLabel("Please wait");
        }
        else if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
        }
        else
        {
            ClearAllBetOnTable();
        }
    }

    /// <summary>
    /// Takes every chip off the table. The stake goes back to the balance unless the bets are the
    /// last round's, which the server has already settled.
    /// </summary>
    protected override void ClearAllBetOnTable()
    {
        foreach (betInfo info in allBetsInfo)
        {
            if (info.chipsPlaced != null)
            {
                Destroy(info.chipsPlaced.gameObject);
            }
        }
        allBetsInfo.Clear();
        // A new array replaces the old one; allBets is not emptied in place.
        allBets = new SFSArray();
        if (!bIsRebetNSpinOn)
        {
            dBalance += totalBet;
            balanceLabel.text = string.Format("{0:00.00}", dBalance);
        }
        totalBet = 0;
        totalBetLabel.text = "";
        // Reset here, so a later Clear of fresh bets gives their stake back.
        bIsRebetNSpinOn = false;
        rebetButton.SetActive(false);
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
    }

    /// <summary>
    /// After a round the bets stay on the table; Rebet charges them again for the next spin.
    /// </summary>
    public void Rebet()
    {
        // Does nothing during a spin, or when there is no settled round to repeat.
        if (isWheelRotating || !bIsRebetNSpinOn)
        {
            return;
        }
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
        }
        else if (dBalance < totalBet)
        {
            ShowTweenLabel("Insufficient Balance");
            // This runs while bIsRebetNSpinOn is still true, so nothing is refunded; the repeated
            // stake was never charged.
            ClearAllBetOnTable();
        }
        else
        {
            // Charges the whole stake at once. allBets is left as it was, so Spin sends the same
            // bets.
            dBalance -= totalBet;
            balanceLabel.text = string.Format("{0:00.00}", dBalance);
            bIsRebetNSpinOn = false;
            rebetButton.SetActive(false);
            clearButton.SetActive(true);
            doubleButton.SetActive(true);
            winLabel.text = "";
        }
    }

    /// <summary>
    /// Doubles every bet on the table, or none: refused when the balance, the table limit, a
    /// spot's limit or a number's straight cap would be passed.
    /// </summary>
    public void DoubleBet()
    {
        if (isWheelRotating)
        {
            ShowTweenLabel("Please wait");
            return;
        }
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        // Doubling costs totalBet once more, so the balance must cover that.
        if (totalBet > dBalance)
        {
            ShowTweenLabel("Insufficient Balance!");
            return;
        }
        // Reaching the limit exactly is also refused: a stake of 100000 cannot be doubled against
        // 200000.
        if ((totalBet + totalBet) >= maxTotalBetLimit)
        {
            ShowTweenLabel("Spot play Reached MaxBet ");
            return;
        }
        // Every bet is checked before any is changed, so a single refusal leaves all bets as they
        // were.
        for (int i = 0; i < allBets.Size(); i++)
        {
            ISFSObject bet = allBets.GetSFSObject(i);
            if (bet.GetDouble(betAmount) * 2 > bet.GetInt(maxbetlimit))
            {
                ShowTweenLabel("Spot play is exceeding maximum play amount  " + bet.GetInt(maxbetlimit) + " for Board Bets");
                return;
            }
            // Types 2 and 5 do not sit on a number, so the straight cap does not apply to them.
            if (bet.GetInt(betType) != 2 && bet.GetInt(betType) != 5 && getTotalBetOnNumber(bet.GetUtfString(betPosition)) * 2 > STRAIGHTMAX)
            {
                ShowTweenLabel("Max Straight Bet Reached ");
                return;
            }
        }
        for (int i = 0; i < allBets.Size(); i++)
        {
            ISFSObject bet = allBets.GetSFSObject(i);
            bet.PutDouble(betAmount, bet.GetDouble(betAmount) * 2);
        }
        dBalance -= totalBet;
        totalBet += totalBet;
        totalBetLabel.text = totalBet + "";
        balanceLabel.text = string.Format("{0:00.00}", dBalance);
        // Iterates over a copy because updateChip can remove items from allBetsInfo, and changing
        // a List inside its own foreach throws.
        foreach (betInfo info in allBetsInfo.ToArray())
        {
            updateChip(info.betCollider);
        }
    }

    /// <summary>
    /// The Spin button. Row and column bets are sent as straight bets on their numbers, and the
    /// straight bets of one number as one summed bet.
    /// </summary>
    public override void SendBetDetails()
    {
        if (isWheelRotating)
        {
            ShowTweenLabel("Please wait");
            return;
        }
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (bIsRebetNSpinOn)
        {
            ShowTweenLabel("Please Click on Rebet button");
            return;
        }
        if (totalBet <= 0)
        {
            ShowTweenLabel("Please Place The Bet");
            return;
        }

        SFSArray finalBetList = new SFSArray();
        List<string> straightPositions = new List<string>();
        for (int i = 0; i < allBets.Size(); i++)
        {
            ISFSObject bet = allBets.GetSFSObject(i);
            int kk = bet.GetInt(betType);
            string pos = bet.GetUtfString(betPosition);
            // Each number is listed once, however many bet types it holds. Its straight bet
            // carries their sum: a straight bet of 10, a row bet of 5 and a column bet of 5 on
            // "37" go out as one type-1 bet of 20.
            if (kk == 1 || kk == 3 || kk == 4)
            {
                if (!straightPositions.Contains(pos))
                {
                    straightPositions.Add(pos);
                }
            }
            else
            {
                SFSObject other = new SFSObject();
                other.PutInt(betType, kk);
                other.PutUtfString(betPosition, pos);
                other.PutDouble(betAmount, bet.GetDouble(betAmount));
                finalBetList.AddSFSObject(other);
            }
        }
        foreach (string pos in straightPositions)
        {
            SFSObject straight = new SFSObject();
            straight.PutInt(betType, 1);
            straight.PutUtfString(betPosition, pos);
            straight.PutDouble(betAmount, getTotalBetOnNumber(pos));
            finalBetList.AddSFSObject(straight);
        }

        // Set before the reply comes, so no bet can be changed while the request is in flight.
        isWheelRotating = true;
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        hideToolTip();
        winLabel.text = "";
        hid.text = "";
        resultlabel.text = "";

        SFSObject sfso = new SFSObject();
        // The server reads the bet list under the key "MDOS".
        sfso.PutSFSArray("MDOS", finalBetList);
        sfxServer.Send(new ExtensionRequest("MD", sfso, sfxServer.LastJoinedRoom));
    }

    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        string cmd = (string)evt.Params["cmd"];
        ISFSObject dt = (SFSObject)evt.Params["params"];

        if (cmd == "MR")
        {
            // The reply's numbers come as strings and are parsed here.
            outerres = dt.GetUtfString("outerwheelresult");
            innerres = dt.GetUtfString("innerwheelresult");
            winAmt = dt.GetUtfString("winamount");
            arrivedBalance = double.Parse(dt.GetUtfString("realchips"));
            m_sHandID = dt.GetUtfString("handid").Trim();

            baseWheel.NumberToStop = int.Parse(outerres);
            baseInnerWheel.NumberToStop = int.Parse(innerres);
            StartWheelRotation();
        }
        else if (cmd == "refreshChips")
        {
            // A top-up waits for the player to accept it with the Refresh button.
            isRefreshChips = true;
            // Added, so several top-ups before the player accepts them are added together.
            refreshAmt += dt.GetDouble("refreshAmount");
            RefreshButton.SetActive(true);
        }
    }

    public override void StartWheelRotation()
    {
        isWheelRotating = true;
        // History and Rules stay locked until both wheels have stopped.
        ButtonHistory.interactable = false;
        ButtonRules.interactable = false;
        baseWheel.StartRotating();
        baseInnerWheel.StartRotating();
    }

    /// <summary>
    /// Each wheel reports once when it stops; the round is settled when both have. A hand id of "0"
    /// means the server recorded no bet, and the table is cleared.
    /// </summary>
    public override void CheckIfWheelHasStop()
    {
        numWheelStopMoving++;
        if (numWheelStopMoving < numWheelCheck)
        {
            return;
        }
        // Reset so that the next spin again waits for two stops.
        numWheelStopMoving = 0;

        // The two digits are joined: "3" and "7" show as "37".
        resultlabel.text = outerres + innerres;
        showPastResults();
        // A win of "12.3456" becomes "12.35".
        winAmt = System.Math.Round(double.Parse(winAmt), 2) + "";
        if (double.Parse(winAmt) > 0)
        {
            ShowTweenLabel(winAmt);
            GetComponent<AudioSource>().clip = winSound;
        }
        else
        {
            GetComponent<AudioSource>().clip = trySound;
        }
        GetComponent<AudioSource>().Play();

        dBalance = arrivedBalance;
        balanceLabel.text = string.Format("{0:00.00}", dBalance);
        isWheelRotating = false;
        ButtonHistory.interactable = true;
        ButtonRules.interactable = true;

        if (m_sHandID.Equals("0"))
        {
            winLabel.text = "";
            hid.text = "-----";
            ClearAllBetOnTable();
            return;
        }
        winLabel.text = winAmt;
        hid.text = m_sHandID;
        HistoryContent();
        // totalBet is kept, so Rebet later charges exactly the same stake.
        if (totalBet > 0)
        {
            bIsRebetNSpinOn = true;
            rebetButton.SetActive(true);
            clearButton.SetActive(true);
        }
    }

    /// <summary>
    /// The last 13 digits of each wheel, oldest first.
    /// </summary>
    private void showPastResults()
    {
        pr.AddLast(outerres);
        pr2.AddLast(innerres);
        // Since both lists grow together, pr's count is enough to trim both and keep the columns
        // aligned.
        if (pr.Count > 13)
        {
            pr.RemoveFirst();
            pr2.RemoveFirst();
        }
        // Both labels are rebuilt in full each time.
        OuterResultLabel.text = "";
        InnerResultLabel.text = "";
        foreach (string s in pr)
        {
            OuterResultLabel.text += "  " + s;
        }
        foreach (string s in pr2)
        {
            InnerResultLabel.text += "  " + s;
        }
    }

    public void HistoryContent()
    {
        // Each round adds one line to every history column, numbered by count.
        count++;
        m_lBallPosLabel.text += "\n" + outerres + " , " + innerres;
        m_lPlayLabel.text += "\n" + totalBet;
        m_lWonLabel.text += "\n" + winAmt;
        m_lNoLabel.text += "\n" + count;
        m_lHandIDLabel.text += "\n" + m_sHandID;
    }

    public void ShowHistory()
    {
        openWindow(m_gHistory);
    }

    public void HideHistory()
    {
        closeWindow(m_gHistory);
    }

    public void ShowRules()
    {
        openWindow(m_gRulesWindow);
    }

    public void HideRules()
    {
        closeWindow(m_gRulesWindow);
    }

    private void openWindow(GameObject window)
    {
        // No window opens while a top-up waits to be accepted.
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        isWindowopend = true;
        window.SetActive(true);
    }

    private void closeWindow(GameObject window)
    {
        window.SetActive(false);
        isWindowopend = false;
    }

    public void RefreshChips()
    {
        // The top-ups are moved into the balance and their total is reset.
        dBalance += refreshAmt;
        refreshAmt = 0;
        isRefreshChips = false;
        RefreshButton.SetActive(false);
        balanceLabel.text = string.Format("{0:00.00}", dBalance);
    }

    /// <summary>
    /// Leaves the room and asks for the chips; the network manager loads the lobby when they come.
    /// </summary>
    public void LevelSelect()
    {
        sfxServer.Send(new LeaveRoomRequest());
        sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
        // The listener is removed here too, so no reply is handled after leaving.
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    /// <summary>
    /// Shows a message or a win for 1.5 seconds; a newer one takes its place.
    /// </summary>
    public void ShowTweenLabel(string label)
    {
        // The coroutine is started and stopped by name. Stopping by name only works for coroutines
        // that were started by name, and this cancels the previous hide timer.
        StopCoroutine("ResetWinScreen");
        WinScreen.gameObject.SetActive(true);
        LblWinScreen.text = label;
        StartCoroutine("ResetWinScreen");
    }

    IEnumerator ResetWinScreen()
    {
        yield return new WaitForSeconds(1.5f);
        LblWinScreen.text = "";
        WinScreen.gameObject.SetActive(false);
    }

    /// <summary>
    /// These let code that holds the base type read the chip value, the table-limit flag and the
    /// spin state.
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
        return isWheelRotating;
    }
}
