/*
 * Base controller for the blackjack table. It owns the bet regions, the chip buttons and the
 * displayed balance, and routes betting to the BJDeckRegion of the same BetPos. A chip click
 * reaches PlaceBet for the selected region. PlaceBet checks game state, balance and the table
 * limit, debits the balance and adds the bet to that deck, and RemoveLastBet undoes a region's
 * latest bet. networkManager and DeckRegions are not assigned in this class, yet the betting and
 * removal paths use both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BJGameLogic : MonoBehaviour {
    /// <summary>
    /// Sum of bets on all regions this round; when it drops to 0 or less in RemoveBet, the deal
    /// button is hidden.
    /// </summary>
    protected double totalBetPlaced;

    #region Public
    public Text txtName;
    public Text txtBalance;
    public GameObject pfCard;
    public Transform pfChipPlaced;
    public Text txtHandId;
    public AudioClip cardflip;
    public AudioClip clipSound;
    public AudioClip trySound;
    public AudioClip winSound;
    public AudioClip takeSound;
    public AudioClip splitSound;
    public AudioClip hitSound;
    public AudioClip doubleSound;
    public AudioClip standSound;
    public AudioClip bjSound;

    public List<Sprite> SpriteChips;

    public Transform dealPos;
    public Transform cardFinalPos;
    public Transform dealerChipsPos;
    public Transform playerChipsPos;

    public BJHistory historyPanel;
    public BJGameRules rulesPanel;
    public GameObject panelWinning;
    public Text txtWinAmount;

    public bool MultipleChipsOnBetRegion = true;
    public Vector3 ChipScale = Vector3.one;

    public Transform highlight;

    public GameEnums.BJAction LastAction { get; set; }

    public Sprite[] resultSprites;

    public GameObject AlertBox;


    public Button BtnClear;
    #endregion


    #region Protected
    protected NetworkManager networkManager;

    protected double refreshAmt;

    protected bool IsWindowOpend { get; set; }

    protected bool IsRefreshChips { get; set; }

    protected List<BlackjackBetRegion> betsPlaced;
    private BJChipScript[] chips;

    protected BJDeckRegion[] DeckRegions;

    protected Dictionary<int, BJDeckRegion> dictDeckPositions;

    protected Dictionary<string, Sprite> dictCards;

    protected double minBetLimit = 2;
    #endregion

    public float cardOffset { get; set; }

    protected bool IsRebet { get; set; }

    protected bool IsGameInProgress { get; set; }

    protected bool IsRebetDone { get; set; }
    /// <summary>
    /// Null only when the index is -1; otherwise the index goes straight into betRegions.
    /// </summary>
    public BlackjackBetRegion BetRegionSelected {
        get {
            if (iBetRegionSelected == -1) {
                return null;
            }
            return betRegions[iBetRegionSelected];
        }
    }
    /// <summary>
    /// Starts at 0, not -1, so the first SelectBetRegion turns off the highlight of region 0 before
    /// choosing.
    /// </summary>
    private int iBetRegionSelected;

    protected BlackjackBetRegion[] betRegions;

    private double maxBetLimit = 25000;

    #region Unity Callbacks

    private void Awake() {
        betsPlaced = new List<BlackjackBetRegion>();
    }

    private void Update() {
    }

    #endregion

    #region Init things
    public void Init() {
        // Sorted ascending by BetPos; SelectBetRegion(3) then needs a region whose BetPos is 3.
        betRegions = GameObject.FindWithTag("BetRegion").GetComponentsInChildren<BlackjackBetRegion>();
        Array.Sort(betRegions, (script1, script2) => script1.BetPos.CompareTo(script2.BetPos));

        SelectBetRegion(3);

        chips = GameObject.FindWithTag("Chips").GetComponentsInChildren<BJChipScript>();
        // FindChips in BJDeckRegion walks these values from the largest down, so it relies on this
        // ascending order.
        Array.Sort(chips, (script1, script2) => script1.ChipValue.CompareTo(script2.ChipValue));

        IsGameInProgress = false;

        AlertBox.SetActive(false);
        panelWinning.SetActive(false);
        EnableHistoryWindow(false);
        EnableRulesWindow(false);
    }
    #endregion

    #region Virtual
    public virtual void OnDeckRegionCreated(BJDeckRegion deck) { }
    public virtual Texture GetCardTexture(string card) { return null; }
    public virtual Sprite GetCardSprite(string card) { return null; }
    #endregion

    #region Utilities
    protected BlackjackBetRegion GetBetRegion(int pos) {
        return betRegions.First(i => i.BetPos.Equals(pos));
    }
    #endregion

    #region Button Clicks
    public void ShowHistory() {
        Debug.Log("Show History");
        // History cannot open while a refresh amount waits to be accepted; the rules window has no
        // such check.
        if (IsRefreshChips) {
            ShowAlert("Accept Refresh Amount");
            return;
        }

        EnableHistoryWindow(true);
    }

    public void HideHistory() {
        EnableHistoryWindow(false);
        IsWindowOpend = false;
    }

    private void EnableHistoryWindow(bool enable) {
        historyPanel.gameObject.SetActive(enable);
        IsWindowOpend = enable;
    }

    protected virtual void UpdateHistory() {
    }

    public void ShowGameRules() {
        Debug.Log("Show Game Rules");
        EnableRulesWindow(true);
    }

    public void HideGameRules() {
        EnableRulesWindow(false);
        IsWindowOpend = false;
    }

    private void EnableRulesWindow(bool enable) {
        rulesPanel.gameObject.SetActive(enable);
        IsWindowOpend = enable;
    }

    public double[] GetChipsValue() {
        return chips.Select(x => x.ChipValue).ToArray();
    }

    public virtual void SelectBetRegion(int betPos) {
        if(iBetRegionSelected != -1) {
            BetRegionSelected.GetComponentInChildren<SpriteRenderer>().enabled = false;
        }

        // The highlight is the region's child SpriteRenderer, and only the selected region's one
        // is enabled.
        iBetRegionSelected = Array.FindIndex(betRegions, x => x.BetPos.Equals(betPos));

        BetRegionSelected.GetComponentInChildren<SpriteRenderer>().enabled = true;
    }

    public void OnChipClicked(double chipValue) {
        PlaceBet(BetRegionSelected, chipValue);
    }
    /// <summary>
    /// Checks run in order and stop at the first failure, each with an alert: game running, refresh
    /// pending, rebet pending, chip above balance, region at the limit, then a chip that would pass
    /// it. With maxBetLimit 25000 and 24900 on the region, a 100 chip is accepted, reaching exactly
    /// 25000, but a 500 chip is refused.
    /// </summary>
    public void PlaceBet(BlackjackBetRegion bet, double betAmt) {
        if (IsGameInProgress) {
            ShowAlert("Please wait!");
            return;
        }
        if (IsRefreshChips) {
            ShowAlert("Accept Refresh Amount");
            return;
        }

        if (IsRebet) {
            ShowAlert("Please Click On Rebet");
            return;
        }

        if (betAmt > networkManager.Player.GetBalance()) {
            ShowAlert("Not enough balance");
            return;
        }

        // DeckRegions is indexed by BetPos, so its order must match the region positions.
        if (DeckRegions[bet.BetPos].DeckInfo.totalBetPlaced >= maxBetLimit) {
            ShowAlert("Max bet limit reached");
            return;
        }

        if ((DeckRegions[bet.BetPos].DeckInfo.totalBetPlaced + betAmt) > maxBetLimit) {
            ShowAlert("With this chip it wil reach max bet try with another chip");
            return;
        }

        AddBet(bet, betAmt);

        // During a rebet, the click sound and deal button are skipped.
        if (!IsRebetDone) {
            PlayAudio(clipSound, false);
            ShowDealButton(true);
        }
    }

    protected virtual void ShowDealButton(bool show) { }

    public void RemoveLastBet(BlackjackBetRegion bet) {
        if (IsGameInProgress) {
            ShowAlert("Please wait");
            return;
        }
        if (IsRefreshChips) {
            ShowAlert("Accept Refresh Amount");
            return;
        }

        // Removes only the latest bet, taking its amount from the top of that deck's stack. The
        // Clear button hides once this region has no bets, whatever other regions hold.
        if (betsPlaced.Contains(bet)) {
            RemoveBet(bet, DeckRegions[bet.BetPos].DeckInfo.betsStack.Peek());
        }

        if (!betsPlaced.Contains(bet)) {
            BtnClear.gameObject.SetActive(false);
        }
    }

    protected void AddBet(BlackjackBetRegion bet, double betAmt) {
        if (!betsPlaced.Contains(bet)) {
            betsPlaced.Add(bet);
        }

        AddBetOnDeck(bet.BetPos, betAmt);
    }

    /// <summary>
    /// Debits the balance with bAdd false before the deck redraws its chips.
    /// </summary>
    protected void AddBetOnDeck(int betPos, double betAmt) {
        totalBetPlaced += betAmt;
        SetBalance(betAmt, false);

        DeckRegions[betPos].OnBetAdded(betAmt);
    }

    /// <summary>
    /// The round total and deal button follow all regions; the region leaves betsPlaced only when
    /// its own deck total reaches 0.
    /// </summary>
    private void RemoveBet(BlackjackBetRegion bet, double betAmt) {
        totalBetPlaced -= betAmt;

        if(totalBetPlaced <= 0) {
            ShowDealButton(false);
        }

        SetBalance(betAmt, true);

        var deck = DeckRegions[bet.BetPos];
        deck.OnBetRemoved(betAmt);
        if (deck.DeckInfo.totalBetPlaced <= 0) {
            betsPlaced.Remove(bet);
        }
    }
    #endregion

    #region Audio

    /// <summary>
    /// loop is set after Play; it still applies to the clip now playing.
    /// </summary>
    public void PlayAudio(AudioClip clip, bool loop) {
        GetComponent<AudioSource>().clip = clip;
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = loop;
    }

    protected void StopAudio() {
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().Stop();
    }

    #endregion

    public void ShowAlert(string msg) {
        // While an alert is shown, later ones are dropped, not queued; HideAlert clears the flag
        // after 1.5 s.
        if (!bMsgDirty) {
            bMsgDirty = true;
            AlertBox.SetActive(true);
            AlertBox.GetComponentInChildren<Text>().text = msg;
            StartCoroutine(HideAlert());
        }
    }

    bool bMsgDirty;

    IEnumerator HideAlert() {
        yield return new WaitForSeconds(1.5f);
        AlertBox.SetActive(false);
        bMsgDirty = false;
    }

    public void SetBalance(double amt, bool bAdd) {
        networkManager.Player.SetBalance(amt, bAdd);
        // The balance is read back after the update and shown with two decimals, e.g. 1234.5 as
        // "1234.50".
        txtBalance.text = string.Format("{0:0.00}", networkManager.Player.GetBalance()) ?? "";
    }
}
