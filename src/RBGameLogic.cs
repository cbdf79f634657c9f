/*
 * Runs a betting table with three kinds of spots: rashis, birthday numbers, and combo cells that
 * take the hundred of the tab shown. Each chip is charged against a local balance and recorded in
 * two lists that grow and shrink together, allBets for the server and allBetsInfo for the chip
 * objects. Spin sends allBets as "MD". The server's "MR" reply stores the result, win, hand id and
 * balance, then starts the result plane. Its reels report through OnSlotResult, and when all have
 * landed CheckIfWheelHasStop adopts the server balance and blocks new chips until Rebet or Spin
 * charges the same bets again. A "refreshChips" message either replaces the round's balance or
 * waits on the refresh button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rashi birthday table: chips on the rashis (type 2), on the birthday numbers (type 1) and on
/// the combo board (type 0), whose cells carry the hundred of the tab shown. Spin sends "MD"; the
/// server's "MR" gives the rashi and the birthday, the two result reels fall, and the round is
/// settled when both have landed.
/// </summary>
public class RBGameLogic : RBGameManager
{
    public bool IsPlacingBet { get; set; }
    /// <summary>
    /// While true, AddSFSBetObjectGroup drops every chip without a message.
    /// </summary>
    public bool maxBetCheckFlag;

    /// <summary>
    /// Static, so it holds the hash of the instance whose Start ran last; OnGameMoveResponse acts
    /// only in that instance, so an older one still listening does nothing.
    /// </summary>
    private static int HashId = -1;
    private string loadLevelLabel = "RashiBday";

    [SerializeField] private GameObject _clearButton;
    [SerializeField] private GameObject _rebetButton;
    [SerializeField] private GameObject _refreshButton;
    [SerializeField] private GameObject _alertBox;
    [SerializeField] private Text _alertLabel;
    [SerializeField] private TextMeshProUGUI _balanceLabel;
    [SerializeField] private TextMeshProUGUI _playerIdLabel;
    [SerializeField] private TextMeshProUGUI _winLabel;
    [SerializeField] private TextMeshProUGUI _handIdLabel;
    [SerializeField] private TextMeshProUGUI _resultLabel;
    [SerializeField] private RectTransform[] _birthdayBets;
    [SerializeField] private RectTransform[] _comboBets;
    [SerializeField] private Transform _betRegion;
    [SerializeField] private Transform _selectedTab;
    [SerializeField] private Image _numberBackground;
    [SerializeField] private RBResultPlaneAnimation _resultPlane;
    [SerializeField] private RBResults _lastResults;
    [SerializeField] private GameObject _otherScript;
    [SerializeField] private AudioClip _clipSound;

    private BingoAtlas bingoAtlas;
    private RBHistoryWindow historyWindow;
    /// <summary>
    /// Filled in Start in the order of _birthdayBets; getColliderByName looks colliders up by
    /// GameObject name and returns null when none matches.
    /// </summary>
    private List<Collider> birthdayColliders = new List<Collider>();
    private List<Collider> comboColliders = new List<Collider>();
    /// <summary>
    /// AddChip takes an index into this table; lastBetChip stores index + 1, so 0 means no chip
    /// chosen yet.
    /// </summary>
    private readonly int[] chipValues = { 2, 5, 10, 20, 50, 100, 500, 1000, 3000 };

    /// <summary>
    /// Atlas sprite name of the rashi in the last "MR"; GetRashiImage looks it up.
    /// </summary>
    private string rashiResult = "";
    /// <summary>
    /// Server string, rounded to two decimals when the reels land and reset to "0" afterwards.
    /// </summary>
    private string winAmt = "0";
    private string handId = "";
    private double dBalance;
    private double fractdBalance;
    /// <summary>
    /// Server balance from "MR", held until the reels land so the local balance does not jump
    /// mid-round.
    /// </summary>
    private double arrivedBalance;
    /// <summary>
    /// Balance from a "refreshChips" that came during a round; it replaces arrivedBalance at
    /// landing.
    /// </summary>
    private double tempDBalance;
    /// <summary>
    /// Sum of top-ups offered since the refresh button appeared; RefreshChips adds it and sets it
    /// to 0.
    /// </summary>
    private double refreshAmt;
    private bool isRefreshTaken;
    /// <summary>
    /// True while the table's stake was charged in the round being bet; StartWheelRotation clears
    /// it so ClearAllBetOnTable does not refund a stake the server has settled.
    /// </summary>
    private bool bIsnewBet = true;
    /// <summary>
    /// Set after each round: AddSFSBetObject refuses chips until Rebet or Spin charges the table
    /// again.
    /// </summary>
    private bool bIsRebetNSpinOn;
    /// <summary>
    /// False only while the result label blinks; HideResult uses it to stop the blink once.
    /// </summary>
    private bool isResultHigh = true;
    /// <summary>
    /// Landed reels of the current round, compared against _resultPlane.Slot.Length.
    /// </summary>
    private int numSlotLanded;

    public int BirthdayResult { get; private set; }
    public bool IsWheelRotating { get { return bIsWheelRotating; } }
    public bool IsRefreshChips { get; private set; }
    public bool IsWindowOpened { get; private set; }
    public GameObject RebetButton { get { return _rebetButton; } }

    /// <summary>
    /// The table has no auto-play, so no round waits to be played by itself.
    /// </summary>
    public bool AutoWaitTime { get { return false; } }

    protected override void Start()
    {
        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();
        maxTotalBetLimit = 300000;
        bingoAtlas = _otherScript.GetComponent<BingoAtlas>();
        historyWindow = _historyWindow.GetComponent<RBHistoryWindow>();
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        sfxServer = networkManager.SfxServer;
        // Removed again in OnDestroy and LevelSelect.
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        _historyWindow.SetActive(false);
        _rulesWindow.SetActive(false);
        hideAlertBox();
        _clearButton.SetActive(false);
        _rebetButton.SetActive(false);
        _refreshButton.SetActive(false);
        GetComponent<AudioSource>().clip = _clipSound;
        _playerIdLabel.text = networkManager.userID;
        HashId = this.GetHashCode();
        foreach (RectTransform t in _birthdayBets)
        {
            birthdayColliders.Add(t.GetComponentInChildren<Collider>());
        }
        foreach (RectTransform t in _comboBets)
        {
            comboColliders.Add(t.GetComponentInChildren<Collider>());
        }
        // Reads networkManager.DRealChips after a short delay rather than in Start.
        StartCoroutine(GetBalance());
    }

    void OnDestroy()
    {
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    public Collider getColliderByName(string name)
    {
        return birthdayColliders.Find(c => c.name == name);
    }

    public Collider getTripleColByName(string name)
    {
        return comboColliders.Find(c => c.name == name);
    }

    IEnumerator GetBalance()
    {
        yield return new WaitForSeconds(.01f);
        setBalance(networkManager.DRealChips);
    }

    /// <summary>
    /// The balance is kept as an integer part in dBalance plus a remainder in fractdBalance, as the
    /// triple wheel table keeps it; the label shows their sum.
    /// </summary>
    private void setBalance(double value)
    {
        // The cast truncates: 1234.56 gives dBalance 1234 and fractdBalance about 0.56; every bet
        // check uses dBalance only.
        dBalance = (int)value;
        fractdBalance = value - dBalance;
        showBalance();
    }

    private void showBalance()
    {
        // At least two integer digits: 5.5 shows as "05.50".
        _balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance);
    }

    public double getDBalance()
    {
        return dBalance;
    }

    /// <summary>
    /// Spin: a table left from the last round is charged again first; nothing goes out during a
    /// round, without a chip or with an empty table.
    /// </summary>
    public void sendBetsInfo()
    {
        if (IsRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        // Spin refuses while a round is running, with no chip chosen, or with an empty table.
        if (bIsWheelRotating || betAmt == 0 || allBetsInfo.Count == 0)
        {
            return;
        }
        // After a round the chips are still on the table with totalBet unchanged, so Spin charges
        // the same total again, as Rebet does.
        if (bIsRebetNSpinOn)
        {
            // prevBetTotal equals totalBet here, so checkNclearReBet clears the table. Example:
            // balance 80, stake 100, the table is cleared and the message shown.
            if (dBalance - totalBet < 0)
            {
                checkNclearReBet();
                ShowTweenLabel("Not Enough Balance To Rebet");
                return;
            }
            dBalance -= totalBet;
            showBalance();
            bIsRebetNSpinOn = false;
            _rebetButton.SetActive(false);
        }
        _winLabel.text = "";
        // Set before the request goes out, so repeated Spin presses return early until
        // CheckIfWheelHasStop clears it.
        bIsWheelRotating = true;
        SendBetDetails();
        HideResult();
        if (IsWindowOpened)
        {
            HideHistory();
            HideRules();
        }
        _clearButton.SetActive(false);
    }

    /// <summary>
    /// One entry per bet position, as the bets were placed.
    /// </summary>
    public override void SendBetDetails()
    {
        // Only type, position and amount are copied, in the order the spots were first bet; the
        // maxbetlimit kept in allBets is not sent.
        SFSArray dataBet = new SFSArray();
        for (int i = 0; i < allBets.Size(); i++)
        {
            ISFSObject bet = allBets.GetSFSObject(i);
            SFSObject element = new SFSObject();
            element.PutInt(betType, bet.GetInt(betType));
            element.PutUtfString(betPosition, bet.GetUtfString(betPosition));
            element.PutDouble(betAmount, bet.GetDouble(betAmount));
            dataBet.AddSFSObject(element);
        }
        SFSObject sendObj = new SFSObject();
        sendObj.PutSFSArray("MDOS", dataBet);
        sfxServer.Send(new ExtensionRequest("MD", sendObj, sfxServer.LastJoinedRoom));
    }

    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        string serverPacket = (string)evt.Params["cmd"];
        var data = (ISFSObject)evt.Params["params"];
        // Responses are ignored outside the RashiBday scene and in any instance but the one
        // started last.
        if (Application.loadedLevelName != loadLevelLabel || GetHashCode() != HashId)
        {
            return;
        }
        if (serverPacket.Equals("MR"))
        {
            rashiResult = data.GetUtfString("rashiresult");
            BirthdayResult = data.GetInt("birthdayresult");
            winAmt = data.GetUtfString("winamount");
            arrivedBalance = double.Parse(data.GetUtfString("realchips"));
            handId = data.GetUtfString("handid").Trim();
            // "0" shows as dashes in the hand id and history.
            if (handId == "0")
            {
                handId = "-----";
            }
            StartWheelRotation();
        }
        else if (serverPacket.Equals("refreshChips"))
        {
            // A refresh during the round replaces the round's balance when the reels land;
            // otherwise it waits for the player to take it.
            IsRefreshChips = true;
            // Arrives during the round: the full balance is kept for landing and no button is
            // shown.
            if (bIsWheelRotating)
            {
                tempDBalance = data.GetDouble("realchips");
            }
            else if (!isRefreshTaken)
            {
                refreshAmt = data.GetDouble("refreshAmount");
                _refreshButton.SetActive(true);
                isRefreshTaken = true;
            }
            else
            {
                refreshAmt += data.GetDouble("refreshAmount");
            }
        }
    }

    public void RefreshChips()
    {
        IsRefreshChips = false;
        _refreshButton.SetActive(false);
        // The whole balance plus the top-up is split again. Example: 100 + 0.25 + 50 gives
        // dBalance 150 and fractdBalance 0.25.
        setBalance(dBalance + fractdBalance + refreshAmt);
        refreshAmt = 0;
        isRefreshTaken = false;
    }

    /// <summary>
    /// The reels fall towards the rashi and the birthday of the result.
    /// </summary>
    public override void StartWheelRotation()
    {
        bIsWheelRotating = true;
        // prevBetTotal is what checkNclearReBet later compares the balance with.
        prevBetTotal = totalBet;
        // From here clearing the table refunds nothing.
        bIsnewBet = false;
        numSlotLanded = 0;
        _resultPlane.PlayButton();
    }

    public Sprite GetRashiImage()
    {
        return bingoAtlas.GetSpriteOfName(rashiResult);
    }

    /// <summary>
    /// Each reel reports once when it has landed; the round is settled when all have.
    /// </summary>
    public void OnSlotResult()
    {
        // The count is reset here when settling and in StartWheelRotation; with two reels, the
        // second call settles the round.
        numSlotLanded++;
        if (numSlotLanded == _resultPlane.Slot.Length)
        {
            CheckIfWheelHasStop();
        }
    }

    public override void CheckIfWheelHasStop()
    {
        numSlotLanded = 0;
        // "7.456" becomes "7.46"; the string is parsed again only for display and history.
        winAmt = Math.Round(double.Parse(winAmt), 2) + "";
        _winLabel.text = winAmt;
        _handIdLabel.text = handId;
        // totalBet still holds this round's stake, so the history records it.
        historyWindow.HistoryContent(handId, totalBet, winAmt, GetRashiImage(), BirthdayResult.ToString());
        _lastResults.AddResult(GetRashiImage(), BirthdayResult.ToString());
        // The local balance, with its deductions for this round, is replaced by the server's
        // figure.
        if (!IsRefreshChips)
        {
            setBalance(arrivedBalance);
        }
        else
        {
            setBalance(tempDBalance);
            tempDBalance = 0;
            IsRefreshChips = false;
        }
        _resultLabel.text = rashiResult + " " + BirthdayResult;
        // Started by name so HideResult can stop it with StopCoroutine("blinkLabel").
        StartCoroutine("blinkLabel", _resultLabel);
        isResultHigh = false;
        bIsWheelRotating = false;
        winAmt = "0";
        // From here the table takes no chip until Rebet (or Spin) plays the same bets again.
        bIsRebetNSpinOn = true;
        _rebetButton.SetActive(true);
        ShowTweenLabel("Please click on Rebet");
    }

    public void HideResult()
    {
        if (!isResultHigh)
        {
            // Does nothing when no result is blinking, so Spin and Rebet can call it freely.
            StopCoroutine("blinkLabel");
            _resultLabel.color = Color.white;
            _resultLabel.text = "";
            isResultHigh = true;
        }
    }

    IEnumerator blinkLabel(TextMeshProUGUI m_t)
    {
        // Never ends by itself; only HideResult stops it.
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
        // Integer division picks the hundred: 1250 gives "12BG", while 0 gives "0BG".
        _numberBackground.sprite = bingoAtlas.GetSpriteOfName(num == 0 ? "0BG" : (num / 100) + "BG");
    }

    public void SetTabPosition(Transform tab)
    {
        _selectedTab.position = tab.position;
    }

    /// <summary>
    /// Chips of combo bets show only while the board shows the tab they were placed in.
    /// </summary>
    public void toggleBetsBasedOnBetPos()
    {
        foreach (betInfo b in allBetsInfo)
        {
            // Rashi and birthday chips are left as they are; a combo chip shows only when its
            // stored range equals the current tab.
            if (b.bettype == (int)RBBets.BetType.COMBO)
            {
                b.chipsPlaced.gameObject.SetActive(b.range == RBChangeBetPositions.tripleRange);
            }
        }
    }

    /// <summary>
    /// A combo cell carries the tab's hundred: cell "25" under tab 1200 is bet as "1225".
    /// </summary>
    private string getBetPosition(int bettype, string pos)
    {
        if (bettype != (int)RBBets.BetType.COMBO)
        {
            return pos;
        }
        int position = 0;
        // A position that does not parse leaves 0, so the bet becomes the tab's hundred itself.
        int.TryParse(pos, out position);
        return (position + RBChangeBetPositions.tripleRange).ToString();
    }

    private int rangeOf(int bettype)
    {
        // Non-combo bets are stored with range -1, so findEntry matches them regardless of the
        // tab.
        return bettype == (int)RBBets.BetType.COMBO ? RBChangeBetPositions.tripleRange : -1;
    }

    private int findEntry(int _betType, string _betPos)
    {
        // One entry per type, position and range; the index is also valid in allBets.
        return allBetsInfo.FindIndex(b => b.bettype == _betType && b.betpos == _betPos && b.range == rangeOf(_betType));
    }

    public void AddSFSBetObjectGroup(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
    {
        if (!maxBetCheckFlag)
        {
            AddSFSBetObject(_betType, _betPos, _betPosition, ref _betCollider, _minBet, _maxBet);
        }
    }

    /// <summary>
    /// A spot takes at most 10000 on a rashi, 1000 on a birthday number and 100 on a combo cell;
    /// a chip that would pass that is cut down to fit.
    /// </summary>
    public override void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
    {
        // After a round, chips are refused until Rebet or Spin.
        if (bIsRebetNSpinOn)
        {
            ShowTweenLabel("Please Click on Rebet button");
            return;
        }
        _betPos = getBetPosition(_betType, _betPos);
        int entry = findEntry(_betType, _betPos);
        double onSpot = entry == -1 ? 0 : double.Parse(allBetsInfo[entry].betPlaced);
        // Example: a rashi holding 9800 and a 500 chip is cut to 200; a rashi at 10000 is cut to 0
        // and refused.
        double cap = _betType == (int)RBBets.BetType.RASHI ? 10000 : (_betType == (int)RBBets.BetType.BIRTHDAY ? 1000 : 100);
        double amt = betAmt;
        if (onSpot + amt > cap)
        {
            amt = cap - onSpot;
            if (amt <= 0)
            {
                ShowTweenLabel("Max Bet Limit Reached!");
                return;
            }
        }
        if (totalBet >= maxTotalBetLimit)
        {
            ShowTweenLabel("Max Bet Limit Reached!");
            return;
        }
        // This and the later checks use the amount after the cap has cut it.
        if (dBalance <= 0 || amt > dBalance)
        {
            ShowTweenLabel("Insufficient Balance To Place Bet");
            return;
        }
        // The caller's _maxBet may be lower than the cap; then the chip is refused, not cut.
        if (onSpot + amt > _maxBet)
        {
            ShowTweenLabel("Maximum play amount is " + _maxBet + " Board Bet position");
            return;
        }
        if (totalBet + amt > maxTotalBetLimit)
        {
            ShowTweenLabel("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
            return;
        }
        totalBet += amt;
        totalBetLabel.text = "" + totalBet;
        dBalance -= amt;
        showBalance();
        _winLabel.text = "";
        GetComponent<AudioSource>().clip = _clipSound;
        GetComponent<AudioSource>().Play();
        // The same index updates the chip text and the server entry, since both lists stay
        // aligned.
        if (entry != -1)
        {
            betInfo info = allBetsInfo[entry];
            info.updateBetPlaced("" + (onSpot + amt));
            allBetsInfo[entry] = info;
            setChipAmount(info.chipsPlaced, onSpot + amt);
            allBets.GetSFSObject(entry).PutDouble(betAmount, onSpot + amt);
        }
        else
        {
            // A new chip is placed at the centre of the spot's collider.
            Transform chip = Instantiate(chipPlacedPrefab) as Transform;
            chip.SetParent(_betRegion);
            chip.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            chip.position = _betCollider.bounds.center;
            setChipAmount(chip, amt);
            // The range is recorded so that combo bets of different tabs stay separate in
            // findEntry and toggleBetsBasedOnBetPos.
            allBetsInfo.Add(new betInfo(chip, _betCollider, _maxBet, "" + amt, _betType, _betPos, rangeOf(_betType)));
            SFSObject sendObj = new SFSObject();
            sendObj.PutInt(betType, _betType);
            sendObj.PutUtfString(betPosition, _betPos);
            sendObj.PutDouble(betAmount, amt);
            sendObj.PutInt(maxbetlimit, _maxBet);
            allBets.AddSFSObject(sendObj);
        }
        _clearButton.SetActive(true);
    }

    private void setChipAmount(Transform chip, double amount)
    {
        chip.GetComponentInChildren<Text>().text = "" + amount;
        // Picks the largest denomination not above the amount: 250 gets the "100" sprite, 3000
        // gets "1000", and anything below 5 gets "2".
        chip.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(amount >= 1000 ? "1000" : amount >= 500 ? "500" : amount >= 100 ? "100" : amount >= 50 ? "50" : amount >= 20 ? "20" : amount >= 10 ? "10" : amount >= 5 ? "5" : "2");
    }

    /// <summary>
    /// Takes the whole stake of one spot back (of the tab shown, for a combo cell).
    /// </summary>
    public void RemoveBet(int _betType, string _betPos)
    {
        // The caller passes the bare cell number; the tab's hundred is added here as in
        // AddSFSBetObject.
        int entry = findEntry(_betType, getBetPosition(_betType, _betPos));
        if (entry == -1)
        {
            return;
        }
        double amt = double.Parse(allBetsInfo[entry].betPlaced);
        totalBet -= amt;
        totalBetLabel.text = "" + totalBet;
        dBalance += amt;
        showBalance();
        Destroy(allBetsInfo[entry].chipsPlaced.gameObject);
        allBetsInfo.RemoveAt(entry);
        // Removing the same index from both lists keeps them aligned.
        allBets.RemoveElementAt(entry);
        if (allBets.Size() == 0)
        {
            _clearButton.SetActive(false);
        }
    }

    /// <summary>
    /// Random picks replace the bets of their kind: combo bets of the tab shown, birthday bets all.
    /// </summary>
    public void clearAllBetsByType(int type)
    {
        if (bIsWheelRotating)
        {
            ShowTweenLabel("Please wait");
            return;
        }
        // Runs backwards because RemoveBet deletes the entry at i; going forwards would skip the
        // entry after each removal.
        for (int i = allBetsInfo.Count - 1; i >= 0; i--)
        {
            betInfo b = allBetsInfo[i];
            if (b.bettype == type && b.range == rangeOf(type))
            {
                // Combo positions are stored with the hundred, and RemoveBet adds it again, so it
                // is subtracted first: "1225" in range 1200 is passed as "25".
                RemoveBet(type, type == (int)RBBets.BetType.COMBO ? (int.Parse(b.betpos) - b.range).ToString() : b.betpos);
            }
        }
    }

    public void ClearAllBet()
    {
        if (bIsWheelRotating)
        {
            ShowTweenLabel("Please wait");
        }
        else if (IsRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
        }
        else
        {
            ClearAllBetOnTable();
        }
    }

    /// <summary>
    /// Stakes go back to the balance only while they belong to the round being bet; after a round
    /// the server has settled them.
    /// </summary>
    protected override void ClearAllBetOnTable()
    {
        // Removed from the end until allBets is empty.
        while (allBets.Size() != 0)
        {
            allBets.RemoveElementAt(allBets.Size() - 1);
        }
        foreach (betInfo b in allBetsInfo)
        {
            Destroy(b.chipsPlaced.gameObject);
        }
        allBetsInfo.Clear();
        // After a round bIsnewBet is false, so the settled stake stays off the balance.
        if (bIsnewBet)
        {
            dBalance += totalBet;
            showBalance();
        }
        // Keeps the cleared total as prevBetTotal.
        prevBetTotal = totalBet;
        totalBet = 0;
        totalBetLabel.text = "";
        _winLabel.text = "";
        bIsnewBet = true;
        bIsRebetNSpinOn = false;
        HideResult();
        _clearButton.SetActive(false);
        _rebetButton.SetActive(false);
    }

    /// <summary>
    /// Returns true when the balance still covers the last round's stake; otherwise the table is
    /// cleared.
    /// </summary>
    private bool checkNclearReBet()
    {
        // Example: balance 90 and last stake 120 clears the table; balance 120 keeps it.
        if (dBalance < prevBetTotal)
        {
            ClearAllBetOnTable();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Charges the last round's bets again; Spin then plays them.
    /// </summary>
    public void Rebet()
    {
        if (IsRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (bIsWheelRotating)
        {
            return;
        }
        // The chips stayed on the table after the round, so totalBet is still last round's stake.
        // Example: balance 500, stake 120, leaves 380.
        if (dBalance - totalBet >= 0)
        {
            dBalance -= totalBet;
            showBalance();
            // The stake is now charged for this round, so clearing the table refunds it.
            bIsnewBet = true;
            bIsRebetNSpinOn = false;
            _rebetButton.SetActive(false);
            _clearButton.SetActive(true);
            _winLabel.text = "";
        }
        else
        {
            ShowTweenLabel("Insufficient Balance");
            // Neither guard of ClearAllBet holds here, so the table is cleared; bIsnewBet is still
            // false, so nothing is refunded.
            ClearAllBet();
        }
        _handIdLabel.text = "";
        HideResult();
    }

    private void AddChip(int _chip)
    {
        betAmt = chipValues[_chip];
        if (lastBetChip != 0)
        {
            // Re-enables the chip chosen before; the new one is disabled so it shows as selected.
            betChips[lastBetChip - 1].interactable = true;
        }
        lastBetChip = _chip + 1;
        betChips[_chip].interactable = false;
    }

    public void AddChip2()
    {
        AddChip(0);
    }

    public void AddChip5()
    {
        AddChip(1);
    }

    public void AddChip10()
    {
        AddChip(2);
    }

    public void AddChip20()
    {
        AddChip(3);
    }

    public void AddChip50()
    {
        AddChip(4);
    }

    public void AddChip100()
    {
        AddChip(5);
    }

    public void AddChip500()
    {
        AddChip(6);
    }

    public void AddChip1k()
    {
        AddChip(7);
    }

    public void AddChip3k()
    {
        AddChip(8);
    }

    public void ShowHistory()
    {
        if (IsRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        IsWindowOpened = true;
        _historyWindow.SetActive(true);
    }

    public void HideHistory()
    {
        _historyWindow.SetActive(false);
        // IsWindowOpened stays true while the rules window is still open.
        IsWindowOpened = _rulesWindow.activeSelf;
    }

    public void ShowRules()
    {
        if (IsRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        IsWindowOpened = true;
        _rulesWindow.SetActive(true);
    }

    public void HideRules()
    {
        _rulesWindow.SetActive(false);
        // IsWindowOpened stays true while the history window is still open.
        IsWindowOpened = _historyWindow.activeSelf;
    }

    public void ShowTweenLabel(string label)
    {
        _alertBox.SetActive(true);
        _alertLabel.text = label;
        // Each message hides itself 1.5 seconds later through HideAlert.
        StartCoroutine(HideAlert());
    }

    private void hideAlertBox()
    {
        _alertBox.SetActive(false);
        _alertLabel.text = "";
    }

    IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(1.5f);
        hideAlertBox();
    }

    public void LevelSelect()
    {
        // Leaves the room and asks for chips before removing the listener.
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
