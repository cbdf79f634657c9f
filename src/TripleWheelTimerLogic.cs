/*
 * Runs one client's triple wheel table. FixedUpdate drives a round clock from NetworkManager's
 * stopwatch and time offset, opens and closes betting, and sends the round's bets once at second
 * 54. The bet methods keep two records in step: allBets, the entries sent to the server, and
 * allBetsInfo, the chips on screen. They move totalBet and dBalance by the same amounts. The
 * server's "MR" packet sets where the three wheels stop and starts them, and the third
 * CheckIfWheelHasStop call settles win, history, balance and the result strip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The triple wheel table on a round clock: bets are taken until ten seconds before second 60,
/// sent by themselves at second 54, and the server's "MR" turns the three wheels. The round length
/// is NetworkManager's Tripletimervalue.
/// </summary>
public class TripleWheelTimerLogic : DCGameManager
{
    public bool IsPlacingBet { get; set; }

    public bool BetAcceptFlag { get; private set; }

    /// <summary>
    /// Static, so all instances share it. Start stores the hash of the instance that started last,
    /// and OnGameMoveResponse ignores packets on any other instance.
    /// </summary>
    private static int HashId = -1;
    public bool ShowOuterwheelResult;
    public bool ShowInner1wheelResult;
    public bool ShowInner0wheelResult;
    public bool StopRotation;
    public bool maxBetCheckFlag;
    public bool isRefreshChips;
    public bool isWindowopend;

    public TripleWheelOuterSpin baseWheel1;
    public TripleWheelInner1Spin baseWheel2;
    public TripleWheelInner0Spin baseWheel3;
    private ChangeBetPositions changeBetPos;
    private BingoAtlas bingoAtlas;
    public GameObject otherScript;

    public GameObject clearButton;
    public GameObject rebetButton;
    public GameObject doubleButton;
    public GameObject RefreshButton;
    public GameObject m_gRulesWindow;
    public GameObject AlertBox;
    private GameObject AlertLabel;
    private GameObject ClockTimer;
    private GameObject m_gHistory;
    public GameObject spriteName;
    public Button ButtonHistory;
    public Button ButtonRules;
    public Transform ChipObj;
    public RectTransform[] sample;
    public RectTransform[] tripleBets;

    public Text alert;
    public Text balanceLabel;
    public Text playerIDLabel;
    public Text winLabel;
    public Text hid;
    public Text resultlabel;
    public Text TimerLabel;
    public Text OuterResultLabel;
    public Text Inner1ResultLabel;
    public Text Inner2ResultLabel;
    public Text m_lBallPosLabel;
    public Text m_lPlayLabel;
    public Text m_lWonLabel;
    public Text m_lNoLabel;
    public Text m_lHandIDLabel;

    public AudioClip clipSound;

    private string winAmt = "0";
    private string m_sHandID = "";
    private string wheel1result = "";
    private string wheel2result = "";
    private string wheel3result = "";
    /// <summary>
    /// Whole part of the spendable balance; stakes are taken from and returned to it directly,
    /// while fractdBalance keeps the remainder.
    /// </summary>
    private double dBalance;
    private double fractdBalance;
    /// <summary>
    /// Balance from the last "MR" packet, applied by CheckIfWheelHasStop when the wheels stop.
    /// </summary>
    private double arrivedBalance;
    /// <summary>
    /// Balance from a "refreshChips" packet that came during the spin; it replaces arrivedBalance
    /// when the wheels stop.
    /// </summary>
    private double tempDBalance;
    /// <summary>
    /// Pending refresh credit, summed over packets until RefreshChips takes it.
    /// </summary>
    private double refreshAmt;
    /// <summary>
    /// Limit of the entry that stopped DoubleBet, kept for its alert text.
    /// </summary>
    private double betLimit;
    private bool isRefreshTaken;
    /// <summary>
    /// True while the bets on the table belong to the round still being bet. StartWheelRotation
    /// clears it, and ClearAllBetOnTable refunds stakes only while it is set.
    /// </summary>
    private bool bIsnewBet = true;
    private bool bIsRebet;
    /// <summary>
    /// Lets the second-54 send go out without Rebet. It is cleared once a non-empty move is sent
    /// and set again by ClearAllBetOnTable.
    /// </summary>
    private bool bIsInitbet = true;
    /// <summary>
    /// Set when a finished round leaves bets on the table. While it is set, new chips are refused
    /// and the rebet button shows, until Rebet or a clear.
    /// </summary>
    private bool bIsRebetNSpinOn;
    private bool bMsgDirty;
    private bool isResultHigh = true;
    private bool sendFlag;
    /// <summary>
    /// Keeps the send to one per round, since FixedUpdate runs many times within second 54; it is
    /// reset near the end of the round.
    /// </summary>
    private bool sentStatusFlag;
    private bool spinflag;
    /// <summary>
    /// Second of the round at which the bets are sent; FixedUpdate compares it with tot by equality
    /// on whole seconds.
    /// </summary>
    private int deltatime = 54;
    private int correction;
    private int numWheelStopMoving;
    /// <summary>
    /// Number of CheckIfWheelHasStop calls that make one finished spin, one per wheel.
    /// </summary>
    private int numWheelCheck = 3;
    private int count;
    /// <summary>
    /// Zero until the first history row is written; after that each row is preceded by an extra
    /// line break.
    /// </summary>
    private int flag;
    private float tot;

    /// <summary>
    /// Result history, newest first. pr holds whole results, pr1 the last two digits and pr2 the
    /// last digit, each padded so the three labels line up.
    /// </summary>
    LinkedList<String> pr = new LinkedList<String>();
    LinkedList<String> pr1 = new LinkedList<String>();
    LinkedList<String> pr2 = new LinkedList<String>();
    /// <summary>
    /// Static lists rebuilt by addColliders on each Start; the two lookups below search them by
    /// collider name.
    /// </summary>
    private static List<Collider> doubleColliders = new List<Collider>();
    private static List<Collider> tripleColliders = new List<Collider>();

    protected override void Start()
    {
        // Must be ready before any bet is placed, since AddSFSBetObject and the clear methods read
        // both collections.
        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();
        maxTotalBetLimit = 300000;
        bingoAtlas = otherScript.GetComponent<BingoAtlas>();
        changeBetPos = (ChangeBetPositions)FindObjectOfType(typeof(ChangeBetPositions));
        // networkManager has to be found before the server connection and the clock values are
        // read from it.
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        sfxServer = networkManager.SfxServer;
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        ClockTimer = GameObject.Find("pink_circle");
        m_gHistory = GameObject.Find("HistoryWindow");
        m_gHistory.SetActive(false);
        m_gRulesWindow.SetActive(false);
        // AlertLabel must be found before hideAlertBox, which writes its text.
        AlertLabel = GameObject.Find("AlertMsg");
        hideAlertBox();
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        rebetButton.SetActive(false);
        RefreshButton.SetActive(false);
        GetComponent<AudioSource>().clip = clipSound;
        playerIDLabel.text = networkManager.userID;
        // Marks this instance as the one that handles server packets.
        HashId = this.GetHashCode();
        StartCoroutine(GetBalance());
        addColliders();
    }

    void OnDestroy()
    {
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    private void addColliders()
    {
        // New lists on each call, so colliders of an earlier table are dropped from the static
        // lists.
        doubleColliders = new List<Collider>();
        tripleColliders = new List<Collider>();
        foreach (RectTransform t in sample)
        {
            doubleColliders.Add(t.GetComponentInChildren<Collider>());
        }
        foreach (RectTransform t in tripleBets)
        {
            tripleColliders.Add(t.GetComponentInChildren<Collider>());
        }
    }

    public Collider getColliderByName(string name)
    {
        // Returns the first collider with that name, or null when none matches.
        return doubleColliders.Find(c => c.name == name);
    }

    public Collider getTripleColByName(string name)
    {
        return tripleColliders.Find(c => c.name == name);
    }

    IEnumerator GetBalance()
    {
        yield return new WaitForSeconds(.01f);
        setBalance(networkManager.DRealChips);
    }

    /// <summary>
    /// The balance is kept as an integer part in dBalance plus a remainder in fractdBalance, as the
    /// plain table keeps it; the label shows their sum.
    /// </summary>
    private void setBalance(double value)
    {
        // The cast truncates toward zero: 125.75 gives 125 in dBalance and 0.75 in fractdBalance.
        dBalance = (int)value;
        fractdBalance = value - dBalance;
        showBalance();
    }

    private void showBalance()
    {
        // The format pads to at least two whole digits and two decimals: 5.5 shows as 05.50.
        balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
    }

    public double getDBalance()
    {
        return dBalance;
    }

    private void SetTime(int v)
    {
        // v minus the current round second, computed as tot is in FixedUpdate. With v = 60 and the
        // clock at second 58 the correction is 2, which is added to networkManager.timeValue.
        correction = (v - ((int)(NetworkManager.st.ElapsedMilliseconds / 1000) + networkManager.getTimeValue));
        networkManager.timeValue = networkManager.timeValue + correction;
        correction = 0;
    }

    /// <summary>
    /// tot is the second of the round: betting is open up to ten seconds before second 60, the
    /// bets go out at second 54, the result is due at 60 and the next round starts at
    /// Tripletimervalue.
    /// </summary>
    void FixedUpdate()
    {
        if (!networkManager.waitFlag)
        {
            // Nothing runs until NetworkManager sets waitFlag.
            return;
        }
        int int_time = (int)(NetworkManager.st.ElapsedMilliseconds / 1000);
        networkManager.setTripleTimeValue(int_time);
        // tot is a float but holds a whole number, so the equality tests with 54 and 60 below are
        // exact.
        tot = (int)(NetworkManager.st.ElapsedMilliseconds / 1000) + networkManager.getTimeValue;
        // sendFlag is raised on the first step of second 54 only; sentStatusFlag blocks repeats
        // within that second.
        if (tot == deltatime && !sentStatusFlag)
        {
            sendFlag = true;
            sentStatusFlag = true;
        }
        // totflag false means the round is still counting to 60; once it is true, the else branch
        // idles until the next round.
        if (!networkManager.totflag)
        {
            if (tot >= 0 && tot <= 60)
            {
                // Last ten seconds, tot 50 to 60: betting closes and the table controls are
                // hidden.
                if ((60 - tot) <= 10)
                {
                    // HideResult runs once, on the step that closes betting, since BetAcceptFlag
                    // is false after it.
                    if (BetAcceptFlag)
                    {
                        HideResult();
                    }
                    BetAcceptFlag = false;
                    ClockTimer.GetComponent<Image>().color = Color.red;
                    ButtonHistory.interactable = false;
                    ButtonRules.interactable = false;
                    // Open history or rules windows are closed as betting closes.
                    if (isWindowopend)
                    {
                        HideHistory();
                        HideRules();
                    }
                    if (rebetButton.activeSelf)
                    {
                        rebetButton.SetActive(false);
                    }
                    clearButton.SetActive(false);
                    doubleButton.SetActive(false);
                }
                else
                {
                    ButtonHistory.interactable = true;
                    ButtonRules.interactable = true;
                    BetAcceptFlag = true;
                    // Yellow from second 35, with 25 or fewer seconds left; green before that.
                    ClockTimer.GetComponent<Image>().color = (60 - tot) <= 25 ? Color.yellow : Color.green;
                    if (bIsRebetNSpinOn && !rebetButton.activeSelf)
                    {
                        rebetButton.SetActive(true);
                    }
                }
                // The ring empties as the round runs: at second 30 it is half full, at 60 empty.
                ClockTimer.GetComponent<Image>().fillAmount = (1f - (tot / 60f));
                // At 60 totflag is set, which moves later steps to the else branch below; this
                // class never clears it.
                if (tot == 60)
                {
                    networkManager.totflag = true;
                    BetAcceptFlag = false;
                }
                // Shows the seconds left, from 60 down to 0.
                TimerLabel.text = (60 - tot) + "";
            }
        }
        else
        {
            BetAcceptFlag = false;
            TimerLabel.text = " ";
            ClockTimer.GetComponent<Image>().fillAmount = 0;
            // The round is over: bets left from it are offered again as a rebet when the balance
            // covers them, and cleared otherwise.
            if (tot >= (networkManager.Tripletimervalue - 1))
            {
                // Re-arms the send for the next round's second 54.
                sentStatusFlag = false;
                checkNclearReBet();
                // checkNclearReBet leaves totalBet at zero when it clears, so the rebet state is
                // set only when the bets stay.
                if (totalBet > 0)
                {
                    bIsRebetNSpinOn = true;
                }
            }
        }
        // Handled on the same step that raised it.
        if (sendFlag)
        {
            sendFlag = false;
            // Bets carried over from the last round go out again only after Rebet; otherwise
            // they are cleared and the server gets an empty move.
            if (bIsRebet || bIsInitbet)
            {
                bIsRebet = false;
                if (totalBet > 0)
                {
                    // Cleared so that bets kept into the next round are not resent unless Rebet
                    // sets bIsRebet.
                    bIsInitbet = false;
                    SendBetDetails();
                }
                else
                {
                    SendEmptyBetDetails();
                }
            }
            else
            {
                ClearAllBetOnTable();
                SendEmptyBetDetails();
            }
        }
    }

    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        string serverPacket = (string)evt.Params["cmd"];
        var data = (ISFSObject)evt.Params["params"];
        // Packets reaching an instance other than the latest started one are ignored.
        if (GetHashCode() != HashId)
        {
            return;
        }
        if (serverPacket.Equals("MR"))
        {
            int r1 = data.GetInt("wheel1result");
            int r2 = data.GetInt("wheel2result");
            int r3 = data.GetInt("wheel3result");
            wheel1result = r1.ToString();
            wheel2result = r2.ToString();
            wheel3result = r3.ToString();
            // The stop numbers are set before StartWheelRotation, so each wheel has its target
            // when it starts.
            DestFinalWheelPosition(r1, r2, r3);
            winAmt = data.GetUtfString("winamount");
            // Held in arrivedBalance and applied by CheckIfWheelHasStop once all three wheels
            // stop, unless a refresh balance replaces it.
            arrivedBalance = double.Parse(data.GetUtfString("realchips"));
            m_sHandID = data.GetUtfString("handid").Trim();
            // A hand id of 0 is shown as dashes.
            if (m_sHandID == "0")
            {
                m_sHandID = "-----";
            }
            StartWheelRotation();
            // The clock is set so that the result arrives at second 60 of the round.
            SetTime(60);
        }
        else if (serverPacket.Equals("refreshChips"))
        {
            // A refresh during the spin replaces the round's balance when the wheels stop;
            // otherwise it waits for the player to take it.
            if (bIsWheelRotating)
            {
                tempDBalance = data.GetDouble("realchips");
                isRefreshChips = true;
            }
            else
            {
                isRefreshChips = true;
                // The first refresh shows the button; later ones before it is taken add to
                // refreshAmt, so 100 then 50 gives 150 taken at once.
                if (!isRefreshTaken)
                {
                    refreshAmt = data.GetDouble("refreshAmount");
                    RefreshButton.SetActive(true);
                    isRefreshTaken = true;
                }
                else
                {
                    refreshAmt += data.GetDouble("refreshAmount");
                }
            }
        }
    }

    public void RefreshChips()
    {
        isRefreshChips = false;
        RefreshButton.SetActive(false);
        // Adds the pending refresh to the whole balance, fraction included, and splits the sum
        // again through setBalance.
        setBalance(dBalance + fractdBalance + refreshAmt);
        refreshAmt = 0;
        isRefreshTaken = false;
    }

    public void DestFinalWheelPosition(int r1Pos, int r2Pos, int r3Pos)
    {
        baseWheel1.NumberToStop = r1Pos;
        baseWheel2.NumberToStop = r2Pos;
        baseWheel3.NumberToStop = r3Pos;
    }

    public override void StartWheelRotation()
    {
        bIsWheelRotating = true;
        baseWheel1.StartRotating();
        baseWheel2.StartRotating();
        baseWheel3.StartRotating();
        // prevBetTotal is what checkNclearReBet compares with the balance at the end of the round.
        prevBetTotal = totalBet;
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        // The stakes now belong to the server, so a later ClearAllBetOnTable does not refund them.
        bIsnewBet = false;
    }

    /// <summary>
    /// Each wheel reports once when it has stopped on its number; the round is settled when all
    /// three have.
    /// </summary>
    public override void CheckIfWheelHasStop()
    {
        // Counts reports. The first two return early, and the third settles the round and resets
        // the count.
        numWheelStopMoving++;
        if (numWheelStopMoving < numWheelCheck)
        {
            return;
        }
        numWheelStopMoving = 0;
        // Rounds the server's string to two decimals: "7.456" becomes "7.46".
        winAmt = Math.Round(double.Parse(winAmt), 2) + "";
        winLabel.text = winAmt;
        hid.text = m_sHandID;
        // History is written before winAmt is reset to "0" below, and it reads totalBet as still
        // staked.
        HistoryContent();
        if (!isRefreshChips)
        {
            // Uses arrivedBalance from "MR", or else the balance from a "refreshChips" packet that
            // came during the spin.
            setBalance(arrivedBalance);
        }
        else
        {
            setBalance(tempDBalance);
            tempDBalance = 0;
            isRefreshChips = false;
        }
        showResults();
        bIsWheelRotating = false;
        winAmt = "0";
    }

    void showResults()
    {
        pr.AddFirst(wheel1result + wheel2result + wheel3result);
        pr1.AddFirst(wheel2result + wheel3result + " ");
        pr2.AddFirst(wheel3result + "  ");
        OuterResultLabel.text = "";
        Inner1ResultLabel.text = "";
        Inner2ResultLabel.text = "";
        LinkedList<String>.Enumerator it = pr.GetEnumerator();
        LinkedList<String>.Enumerator it1 = pr1.GetEnumerator();
        LinkedList<String>.Enumerator it2 = pr2.GetEnumerator();
        // Shows at most the eight newest results, each label built from its own list.
        for (int i = 0; i < 8 && it.MoveNext() && it1.MoveNext() && it2.MoveNext(); i++)
        {
            OuterResultLabel.text = OuterResultLabel.text + " " + it.Current;
            Inner1ResultLabel.text = Inner1ResultLabel.text + "  " + it1.Current;
            Inner2ResultLabel.text = Inner2ResultLabel.text + "   " + it2.Current;
        }
        // The triple board turns to the hundred of the result, as on the plain table.
        int pos = (int.Parse(wheel1result + wheel2result + wheel3result) / 100) * 100;
        // Example: results "3", "4" and "7" give 347, so 300. A first digit of 0 gives 0 and
        // InitialBetsRange(0).
        if (pos == 0)
        {
            changeBetPos.InitialBetsRange(0);
        }
        else
        {
            changeBetPos.BetNumbersRange(pos);
        }
        resultlabel.text = wheel1result + wheel2result + wheel3result;
        // Started by name so HideResult can stop it with StopCoroutine under the same name.
        StartCoroutine("blinkLabel", resultlabel);
        // Marks the result as shown; HideResult acts only while this is false.
        isResultHigh = false;
    }

    public void HideResult()
    {
        if (!isResultHigh)
        {
            StopCoroutine("blinkLabel");
            resultlabel.color = Color.white;
            resultlabel.text = "";
            isResultHigh = true;
        }
    }

    IEnumerator blinkLabel(Text m_t)
    {
        // Loops until stopped, switching between green and white every 0.4 seconds.
        while (true)
        {
            m_t.color = Color.green;
            yield return new WaitForSeconds(0.4f);
            m_t.color = Color.white;
            yield return new WaitForSeconds(0.4f);
        }
    }

    public void changeNumberBG(int num)
    {
        // Picks the sprite by the hundreds digit: 347 uses "3BG", and 0 to 99 use "0BG".
        spriteName.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(num == 0 ? "0BG" : (num / 100) + "BG");
    }

    /// <summary>
    /// Chips of triple bets show only while the board shows the hundred they were placed in.
    /// </summary>
    public void toggleBetsBasedOnBetPos()
    {
        int range = ChangeBetPositions.tripleRange;
        foreach (betInfo b in allBetsInfo)
        {
            if (b.bettype >= 6)
            {
                b.chipsPlaced.gameObject.SetActive(b.range == range);
            }
        }
    }

    public void HistoryContent()
    {
        // count numbers the rows from 1.
        count++;
        // From the second row on, an extra line break leaves a blank line between rows.
        if (flag != 0)
        {
            m_lBallPosLabel.text += "\n";
            m_lPlayLabel.text += "\n";
            m_lWonLabel.text += "\n";
            m_lNoLabel.text += "\n";
            m_lHandIDLabel.text += "\n";
        }
        m_lBallPosLabel.text += "\n" + wheel1result + wheel2result + wheel3result;
        m_lPlayLabel.text += "\n" + totalBet;
        m_lWonLabel.text += "\n" + winAmt;
        m_lNoLabel.text += "\n" + count;
        m_lHandIDLabel.text += "\n" + m_sHandID;
        flag = 1;
    }

    /// <summary>
    /// Triple positions carry the board's hundred: cell "47" in the 300 range is bet as "347".
    /// </summary>
    private string getBetPosition(int bettype, string pos)
    {
        int position = 0;
        // A position that is not a number becomes 0.
        int.TryParse(pos, out position);
        // A range below 100 adds nothing, so positions in the 0 range stay as given.
        if (bettype >= 6 && ChangeBetPositions.tripleRange >= 100)
        {
            position += ChangeBetPositions.tripleRange;
        }
        return position.ToString();
    }

    /// <summary>
    /// The chip standing on a spot: straight, row and column bets of a number share the number's
    /// chip, and triple bets share it only within the range they were placed in.
    /// </summary>
    private int findChip(Collider col, int bettype)
    {
        // Non-triple bets are stored with range -1, so they match whatever board is shown. bettype
        // itself is not compared, so the match is by collider and range alone.
        int range = bettype >= 6 ? ChangeBetPositions.tripleRange : -1;
        // Returns the first match, or -1.
        return allBetsInfo.FindIndex(b => b.betCollider == col && b.range == range);
    }

    public double getValueChipValueOnThisRegion(int _betType, ref Collider _betCollider)
    {
        int i = findChip(_betCollider, _betType);
        // The value comes from the chip's label, which holds the sum of every bet sharing that
        // chip.
        return i == -1 ? 0 : double.Parse(allBetsInfo[i].chipsPlaced.GetComponentInChildren<Text>().text);
    }

    public void SBetObjectGroup(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
    {
        // While maxBetCheckFlag is set, no chip is placed through this method.
        if (!maxBetCheckFlag)
        {
            AddSFSBetObject(_betType, _betPos, _betPosition, ref _betCollider, _minBet, _maxBet);
        }
    }

    /// <summary>
    /// A spot takes at most 1000 (100 on the triple board, 10000 on the inner ring); a chip that
    /// would pass that is cut down to fit, and one that exceeds the balance stakes what is left.
    /// </summary>
    public override void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
    {
        // No new chips while last round's bets wait for Rebet or a clear.
        if (bIsRebetNSpinOn)
        {
            ShowAlert("Please Click on Repeat button");
            return;
        }
        if (_betType >= 6)
        {
            // The shown range is added before any lookup, so the matching below uses the full
            // position.
            _betPos = getBetPosition(_betType, _betPos);
        }
        int rng = _betType >= 6 ? ChangeBetPositions.tripleRange : -1;
        double amt = betAmt;
        int chip = findChip(_betCollider, _betType);
        // onSpot is the chip's current label, the total of all bets sharing that chip.
        double onSpot = chip == -1 ? 0 : double.Parse(allBetsInfo[chip].chipsPlaced.GetComponentInChildren<Text>().text);
        double cap = _betType == 2 ? 10000 : (_betType >= 6 ? 100 : 1000);
        // Example: 950 on a 1000 spot with a 100 chip stakes 50; with 1000 already there the chip
        // is refused.
        if (onSpot + amt > cap)
        {
            amt = cap - onSpot;
            if (amt <= 0)
            {
                ShowAlert("Max Bet Limit Reached!");
                return;
            }
        }
        // The checks from here refuse the chip in this order, and none of them changes any state.
        if (totalBet >= maxTotalBetLimit)
        {
            ShowAlert("Max Bet Limit Reached!");
            return;
        }
        // Compares amt, after the spot cap, with the whole part of the balance only.
        if (dBalance <= 0 || amt > dBalance)
        {
            ShowAlert("Insufficient Balance To Place Bet");
            return;
        }
        if (amt > _maxBet)
        {
            ShowAlert("Maximum play amount is " + _maxBet + " Board Bet position");
            return;
        }
        if (totalBet + amt > maxTotalBetLimit)
        {
            ShowAlert("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
            return;
        }
        int entry = -1;
        // Looks for an entry with the same position, type and range so the stake is added to it
        // instead of being listed twice.
        for (int i = 0; i < allBets.Size() && entry == -1; i++)
        {
            ISFSObject bet = allBets.GetSFSObject(i);
            if (bet.GetUtfString(betPosition) == _betPos && bet.GetInt(betType) == _betType && bet.GetInt("rng") == rng)
            {
                entry = i;
            }
        }
        // _maxBet limits the summed stake of one entry, not only this chip.
        if (entry != -1 && allBets.GetSFSObject(entry).GetDouble(betAmount) + amt > _maxBet)
        {
            ShowAlert("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
            return;
        }
        totalBet += amt;
        totalBetLabel.text = "" + totalBet;
        // The stake leaves the balance at once; removeEntry and ClearAllBetOnTable give it back,
        // and Rebet charges it again.
        dBalance -= amt;
        showBalance();
        GetComponent<AudioSource>().clip = clipSound;
        GetComponent<AudioSource>().Play();
        Transform placed;
        // A chip already on this spot is reused, even when it belongs to another bet type;
        // otherwise a new one is placed at the collider's centre.
        if (chip != -1)
        {
            placed = allBetsInfo[chip].chipsPlaced;
        }
        else
        {
            placed = Instantiate(ChipObj) as Transform;
            placed.SetParent(GameObject.Find("BetRegion").transform);
            placed.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            placed.position = _betCollider.bounds.center;
            // Starts at 0, and setChipAmount below writes the real total.
            placed.GetComponentInChildren<Text>().text = "0";
        }
        setChipAmount(placed, onSpot + amt);
        // A known entry only grows. A new one adds both records, keeping allBets and allBetsInfo
        // in step for removeEntry and DoubleBet.
        if (entry != -1)
        {
            allBets.GetSFSObject(entry).PutDouble(betAmount, allBets.GetSFSObject(entry).GetDouble(betAmount) + amt);
        }
        else
        {
            allBetsInfo.Add(new betInfo(placed, _betCollider, _maxBet, "" + amt, _betType, _betPos, rng));
            SFSObject sendObj = new SFSObject();
            sendObj.PutInt(betType, _betType);
            sendObj.PutUtfString(betPosition, _betPos);
            sendObj.PutDouble(betAmount, amt);
            sendObj.PutInt(maxbetlimit, _maxBet);
            sendObj.PutInt("rng", rng);
            allBets.AddSFSObject(sendObj);
        }
        clearButton.SetActive(true);
        doubleButton.SetActive(true);
    }

    private void setChipAmount(Transform chip, double amount)
    {
        chip.GetComponentInChildren<Text>().text = "" + amount;
        // The sprite is the largest step not above the amount: 750 shows the 500 chip, 20 the 10
        // chip, and anything under 5 the 2 chip.
        chip.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(amount >= 1000 ? "1000" : amount >= 500 ? "500" : amount >= 100 ? "100" : amount >= 50 ? "50" : amount >= 10 ? "10" : amount >= 5 ? "5" : "2");
    }

    /// <summary>
    /// Takes the whole stake of one bet back; a row or column bet takes back its ten numbers.
    /// </summary>
    public void RemoveBet(int _betType, string _betPos)
    {
        // Types 4 and 7 cover n*10 to n*10+9, and types 5 and 8 cover n, n+10 up to n+90. Types 7
        // and 8 add the shown range: type 4 with "3" removes 30 to 39, and type 8 with "2" in the
        // 300 range removes 302, 312 up to 392.
        if (_betType == 4 || _betType == 5 || _betType == 7 || _betType == 8)
        {
            int n = int.Parse(_betPos);
            int offset = _betType >= 7 ? ChangeBetPositions.tripleRange : 0;
            for (int i = 0; i < 10; i++)
            {
                removeEntry(_betType, "" + ((_betType == 4 || _betType == 7 ? n * 10 + i : i * 10 + n) + offset));
            }
        }
        else
        {
            // Type 6 positions get the shown range added; other types are matched as given.
            removeEntry(_betType, _betType == 6 ? getBetPosition(_betType, _betPos) : _betPos);
        }
        // When no entry is left, the clear and double buttons are hidden.
        if (allBets.Size() == 0)
        {
            clearButton.SetActive(false);
            doubleButton.SetActive(false);
        }
    }

    private void removeEntry(int _betType, string _betPos)
    {
        // For triple types only entries of the range now shown match; a position with no entry
        // does nothing.
        int rng = _betType >= 6 ? ChangeBetPositions.tripleRange : -1;
        for (int i = 0; i < allBets.Size(); i++)
        {
            ISFSObject bet = allBets.GetSFSObject(i);
            if (bet.GetInt(betType) == _betType && bet.GetUtfString(betPosition) == _betPos && bet.GetInt("rng") == rng)
            {
                double amt = bet.GetDouble(betAmount);
                totalBet -= amt;
                totalBetLabel.text = "" + totalBet;
                dBalance += amt;
                showBalance();
                // The method returns right after this removal, so the shifted indices are not
                // walked.
                allBets.RemoveElementAt(i);
                int info = allBetsInfo.FindIndex(b => b.bettype == _betType && b.betpos == _betPos && b.range == rng);
                Transform chip = allBetsInfo[info].chipsPlaced;
                allBetsInfo.RemoveAt(info);
                // The chip may be shared with other bets, so only this stake comes off its label;
                // the chip is destroyed when the label reaches zero.
                double left = double.Parse(chip.GetComponentInChildren<Text>().text) - amt;
                if (left <= 0)
                {
                    Destroy(chip.gameObject);
                }
                else
                {
                    setChipAmount(chip, left);
                }
                return;
            }
        }
    }

    /// <summary>
    /// Type 3 clears the straight, row and column bets of the board; any other type clears the
    /// triple bets of the range shown.
    /// </summary>
    public void clearAllBetsByType(int type)
    {
        if (bIsWheelRotating)
        {
            ShowAlert("Please wait");
            return;
        }
        // Walks backward because removeEntry deletes from allBets, so the lower indices stay
        // valid.
        for (int i = allBets.Size() - 1; i >= 0; i--)
        {
            ISFSObject bet = allBets.GetSFSObject(i);
            int bettype = bet.GetInt(betType);
            // Triple bets are cleared only for the range shown; triple bets of other ranges stay.
            if (type == 3 ? bettype >= 3 && bettype <= 5 : bettype >= 6 && bet.GetInt("rng") == ChangeBetPositions.tripleRange)
            {
                removeEntry(bettype, bet.GetUtfString(betPosition));
            }
        }
    }

    public void ClearAllBet()
    {
        // The checks run in order and the first that holds shows its message; the table clears
        // only when none hold.
        if (bIsWheelRotating)
        {
            ShowAlert("Please wait");
        }
        else if (!BetAcceptFlag)
        {
            ShowAlert("No More Play Please");
        }
        else if (isRefreshChips)
        {
            ShowAlert("Accept Refresh Amount");
        }
        else if (bIsRebetNSpinOn)
        {
            ShowAlert("Please Click on Rebet button");
        }
        else
        {
            ClearAllBetOnTable();
        }
    }

    /// <summary>
    /// Stakes go back to the balance only while they belong to the round being bet; after a spin
    /// the server has settled them.
    /// </summary>
    protected override void ClearAllBetOnTable()
    {
        while (allBets.Size() != 0)
        {
            allBets.RemoveElementAt(allBets.Size() - 1);
        }
        foreach (betInfo b in allBetsInfo)
        {
            if (b.chipsPlaced != null)
            {
                Destroy(b.chipsPlaced.gameObject);
            }
        }
        allBetsInfo.Clear();
        if (bIsnewBet)
        {
            dBalance += totalBet;
            showBalance();
        }
        prevBetTotal = totalBet;
        totalBet = 0;
        totalBetLabel.text = "";
        winLabel.text = "";
        hid.text = "";
        bIsRebetNSpinOn = false;
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        rebetButton.SetActive(false);
        // All round flags go back to their start values, so the next second-54 send carries
        // whatever is bet next.
        bIsnewBet = true;
        bIsInitbet = true;
        bIsRebet = false;
    }

    /// <summary>
    /// Returns true when the balance still covers the last round's stake; otherwise the table is
    /// cleared.
    /// </summary>
    private bool checkNclearReBet()
    {
        // Example: a balance of 80 against 100 staked last round clears the table.
        if (dBalance < prevBetTotal)
        {
            ClearAllBetOnTable();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Charges the last round's stake again, so that the same bets go out at second 54.
    /// </summary>
    public void Rebet()
    {
        if (!BetAcceptFlag)
        {
            ShowAlert("No More Play Please");
        }
        else if (isRefreshChips)
        {
            ShowAlert("Accept Refresh Amount");
        }
        else if (!bIsWheelRotating)
        {
            // The bets stayed on the table after the spin, and their total is charged again
            // without changing allBets.
            if ((dBalance - totalBet) >= 0)
            {
                dBalance -= totalBet;
                showBalance();
                bIsnewBet = true;
                // bIsRebet makes FixedUpdate send these bets at second 54, and bIsnewBet lets a
                // later clear refund them.
                bIsInitbet = false;
                bIsRebetNSpinOn = false;
                rebetButton.SetActive(false);
                clearButton.SetActive(true);
                doubleButton.SetActive(true);
                totalBetLabel.text = totalBet + "";
                bIsRebet = true;
                winLabel.text = "";
            }
            else
            {
                ShowAlert("Insufficient Balance");
                bIsRebetNSpinOn = false;
                // bIsRebetNSpinOn is cleared first so ClearAllBet passes its checks. After a spin
                // bIsnewBet is false, so nothing is refunded.
                ClearAllBet();
            }
            hid.text = "";
            HideResult();
        }
    }

    /// <summary>
    /// Doubles every bet, each capped at its spot's limit; refused when the doubled total would
    /// reach the table limit, a spot would pass its limit, or the balance does not cover it.
    /// </summary>
    public void DoubleBet()
    {
        if (bIsWheelRotating)
        {
            ShowAlert("Please wait");
        }
        else if (!BetAcceptFlag)
        {
            ShowAlert("No More Play Please");
        }
        else if (isRefreshChips)
        {
            ShowAlert("Accept Refresh Amount");
        }
        else if (bIsRebetNSpinOn)
        {
            ShowAlert("Please Click on Rebet button");
        }
        else if (totalBet + totalBet >= maxTotalBetLimit)
        {
            ShowAlert("Spot play Reached MaxBet ");
        }
        else if (isAnyBetReachedMaxBet())
        {
            ShowAlert("Spot play is exceeding maximum play amount  " + betLimit + " for Board Bets");
        }
        else if (totalBet > dBalance)
        {
            ShowAlert("Insufficient Balance!");
        }
        else
        {
            // Each entry adds its own amount again, and a shared chip's label grows by each
            // entry's share. Example: entries of 100 and 50 raise totalBet from 150 to 300 and
            // take 150 from the balance.
            for (int i = 0; i < allBets.Size(); i++)
            {
                ISFSObject bet = allBets.GetSFSObject(i);
                double d = bet.GetDouble(betAmount);
                int info = allBetsInfo.FindIndex(b => b.bettype == bet.GetInt(betType) && b.betpos == bet.GetUtfString(betPosition) && b.range == bet.GetInt("rng"));
                Transform chip = allBetsInfo[info].chipsPlaced;
                totalBet += d;
                dBalance -= d;
                bet.PutDouble(betAmount, d + d);
                setChipAmount(chip, double.Parse(chip.GetComponentInChildren<Text>().text) + d);
            }
            totalBetLabel.text = "" + totalBet;
            showBalance();
        }
    }

    public bool isAnyBetReachedMaxBet()
    {
        for (int j = 0; j < allBets.Size(); j++)
        {
            ISFSObject bet = allBets.GetSFSObject(j);
            // Stops at the first entry whose doubled stake passes its limit, and keeps that limit
            // for the alert text.
            if (bet.GetDouble(betAmount) * 2 > bet.GetInt(maxbetlimit))
            {
                betLimit = bet.GetInt(maxbetlimit);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// As on the plain table: row and column bets go out as straight bets (type 3) and triple row
    /// and column bets as triple bets (type 6), one summed amount per position.
    /// </summary>
    public override void SendBetDetails()
    {
        SFSArray groupedBets = new SFSArray();
        for (int i = 0; i < allBets.Size(); i++)
        {
            ISFSObject bet = allBets.GetSFSObject(i);
            // Types 0 to 2 go out one entry each, unchanged.
            if (bet.GetInt(betType) < 3)
            {
                addBet(groupedBets, bet.GetInt(betType), bet.GetUtfString(betPosition), bet.GetDouble(betAmount));
            }
        }
        addSums(groupedBets, 3);
        addSums(groupedBets, 6);
        SFSObject sendObj = new SFSObject();
        sendObj.PutSFSArray("MDOS", groupedBets);
        // Sent to the last joined room as command "MD", with the array under "MDOS".
        sfxServer.Send(new ExtensionRequest("MD", sendObj, sfxServer.LastJoinedRoom));
    }

    private void addSums(SFSArray bets, int sent)
    {
        List<string> positions = new List<string>();
        Dictionary<string, double> sums = new Dictionary<string, double>();
        for (int i = 0; i < allBets.Size(); i++)
        {
            ISFSObject bet = allBets.GetSFSObject(i);
            int bettype = bet.GetInt(betType);
            string pos = bet.GetUtfString(betPosition);
            // Maps types 6 and up to 6, 3 to 5 to 3, and lower types to 0; only entries of the
            // group being sent are summed.
            if ((bettype >= 6 ? 6 : bettype >= 3 ? 3 : 0) == sent)
            {
                // positions keeps first-seen order for the output. Example: a type 3 "35" of 10
                // and a type 4 "35" of 2 go out as one type 3 "35" of 12.
                if (!sums.ContainsKey(pos))
                {
                    sums[pos] = 0;
                    positions.Add(pos);
                }
                sums[pos] += bet.GetDouble(betAmount);
            }
        }
        foreach (string pos in positions)
        {
            addBet(bets, sent, pos, sums[pos]);
        }
    }

    private void addBet(SFSArray bets, int bettype, string pos, double amount)
    {
        SFSObject element = new SFSObject();
        element.PutInt(betType, bettype);
        element.PutUtfString(betPosition, pos);
        element.PutDouble(betAmount, amount);
        bets.AddSFSObject(element);
    }

    public void SendEmptyBetDetails()
    {
        SFSObject sendObj = new SFSObject();
        // The server still gets a move for the round, with no bets in it.
        sendObj.PutSFSArray("MDOS", new SFSArray());
        sfxServer.Send(new ExtensionRequest("MD", sendObj, sfxServer.LastJoinedRoom));
    }

    private void AddChip(int _amt, int _chip)
    {
        betAmt = _amt;
        // lastBetChip counts from 1, with 0 meaning none chosen. The chosen button is disabled to
        // mark it, and the previous one is enabled again.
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

    public void ShowHistory()
    {
        if (isRefreshChips)
        {
            ShowAlert("Accept Refresh Amount");
            return;
        }
        // spinflag remembers whether clear and double were showing so showTableButtons can bring
        // them back.
        spinflag = clearButton.activeSelf;
        isWindowopend = true;
        m_gHistory.SetActive(true);
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
    }

    public void HideHistory()
    {
        m_gHistory.SetActive(false);
        showTableButtons();
    }

    public void ShowRules()
    {
        if (isRefreshChips)
        {
            ShowAlert("Accept Refresh Amount");
            return;
        }
        // Recorded only when no window is open yet; a second window would otherwise record the
        // buttons the first one already hid.
        if (!isWindowopend)
        {
            spinflag = clearButton.activeSelf;
        }
        isWindowopend = true;
        m_gRulesWindow.SetActive(true);
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
    }

    public void HideRules()
    {
        m_gRulesWindow.SetActive(false);
        showTableButtons();
    }

    private void showTableButtons()
    {
        // The buttons return only if they were shown before and betting is still open.
        if (spinflag && BetAcceptFlag)
        {
            clearButton.SetActive(true);
            doubleButton.SetActive(true);
        }
        isWindowopend = false;
    }

    private void hideAlertBox()
    {
        alert.text = "";
        AlertBox.SetActive(false);
        AlertLabel.GetComponent<Text>().text = "";
        bMsgDirty = false;
    }

    /// <summary>
    /// One message at a time: while one is shown, later ones are dropped until it hides.
    /// </summary>
    public void ShowAlert(string label)
    {
        if (bMsgDirty)
        {
            return;
        }
        bMsgDirty = true;
        alert.text = "Alert !";
        AlertBox.SetActive(true);
        AlertLabel.GetComponent<Text>().text = label;
        // HideAlert clears the box after 1.5 seconds, and only then can another message show.
        StartCoroutine(HideAlert());
    }

    IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(1.5f);
        hideAlertBox();
    }

    public void LevelSelect()
    {
        // Leaves the room, asks for the chip balance, then stops listening for packets.
        sfxServer.Send(new LeaveRoomRequest());
        sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    public override double BetAmt()
    {
        return betAmt;
    }

    public override bool BIsWheelRotating()
    {
        return bIsWheelRotating;
    }

    public override bool BIsTableMaxBetLimit()
    {
        return bIsTableMaxBetLimit;
    }
}
