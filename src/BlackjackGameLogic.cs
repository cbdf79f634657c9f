using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

/// <summary>
/// The blackjack table: card sprites, the 16 deck positions, the history and the hand's buttons.
/// Sends the deal and each action, and plays the server's replies on the decks.
/// </summary>
public class BlackjackGameLogic : BJGameLogic {
    /// <summary>
    /// The card back; the dealer's second card is dealt with it until the dealer plays.
    /// </summary>
    private const string HoleCard = "emptyWLG";

    public Sprite[] cardSprites;

    public Button BtnDeal;
    public Button BtnHit;
    public Button BtnStand;
    public Button BtnDouble;
    public Button BtnSplit;
    public Button BtnSurrender;
    public Button BtnInsurance;
    public Button BtnRebet;

    private Dictionary<int, double> lastBets = new Dictionary<int, double>();
    private bool bHoleCardHidden;
    private string lastHandId;
    private double lastWin;

    void Start() {
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        networkManager.Player.SetBalance(networkManager.DRealChips);
        txtName.text = networkManager.userID;
        SetBalance(0, true);

        dictCards = new Dictionary<string, Sprite>();
        foreach (Sprite card in cardSprites) {
            dictCards.Add(card.name, card);
        }
        cardOffset = 20;

        Init();

        ShowDealButton(false);
        ShowActions(null);
        BtnClear.gameObject.SetActive(false);
        BtnRebet.gameObject.SetActive(false);

        networkManager.SfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    void OnDestroy() {
        networkManager.SfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    #region Overrides
    /// <summary>
    /// Deck positions must be 0 to 15, or this index throws.
    /// </summary>
    public override void OnDeckRegionCreated(BJDeckRegion deck) {
        if (DeckRegions == null) {
            // Created on the first registration, since deck Start calls can run before this Start.
            DeckRegions = new BJDeckRegion[16];
        }

        DeckRegions[deck.DeckInfo.deckPos] = deck;
    }

    public override Sprite GetCardSprite(string card) {
        return dictCards[card];
    }

    protected override void ShowDealButton(bool show) {
        BtnDeal.gameObject.SetActive(show);
    }

    /// <summary>
    /// One entry per history column: hand id, bet and win of the last hand.
    /// </summary>
    protected override void UpdateHistory() {
        historyPanel.UpdateHistory(new List<string> { lastHandId, totalBetPlaced.ToString(), lastWin.ToString() });
    }
    #endregion

    #region Button Clicks
    public void OnDealClicked() {
        IsGameInProgress = true;
        LastAction = GameEnums.BJAction.DEAL;
        ShowDealButton(false);
        BtnClear.gameObject.SetActive(false);

        lastBets.Clear();
        SFSArray bets = new SFSArray();
        foreach (BlackjackBetRegion bet in betsPlaced.OrderBy(x => x.BetPos)) {
            double betAmt = DeckRegions[bet.BetPos].DeckInfo.totalBetPlaced;
            lastBets[bet.BetPos] = betAmt;

            SFSObject betObj = new SFSObject();
            betObj.PutInt("bettype", 0);
            betObj.PutInt("betpos", bet.BetPos);
            betObj.PutDouble("betamount", betAmt);
            bets.AddSFSObject(betObj);
        }
        networkManager.SendBetDetails(bets);
    }

    public void OnHitClicked() {
        SendAction(CurrentDeck(), GameEnums.BJAction.HIT, hitSound);
    }

    public void OnStandClicked() {
        SendAction(CurrentDeck(), GameEnums.BJAction.STAND, standSound);
    }

    /// <summary>
    /// The bet is doubled on the deck before the server answers with the one card.
    /// </summary>
    public void OnDoubleClicked() {
        BJDeckRegion deck = CurrentDeck();
        LastAction = GameEnums.BJAction.DOUBLEDOWN;
        AddBetOnDeck(deck.DeckInfo.deckPos, deck.DeckInfo.totalBetPlaced);
        SendAction(deck, GameEnums.BJAction.DOUBLEDOWN, doubleSound);
    }

    /// <summary>
    /// The second card moves to the split position next to the deck, with a bet equal to the
    /// deck's.
    /// </summary>
    public void OnSplitClicked() {
        BJDeckRegion deck = CurrentDeck();
        BJDeckRegion splitDeck = DeckRegions[deck.DeckInfo.deckPos + 1];
        LastAction = GameEnums.BJAction.SPLIT;
        deck.SplitDeck(splitDeck);
        AddBetOnDeck(splitDeck.DeckInfo.deckPos, deck.DeckInfo.totalBetPlaced);
        SendAction(deck, GameEnums.BJAction.SPLIT, splitSound);
    }

    public void OnSurrenderClicked() {
        SendAction(CurrentDeck(), GameEnums.BJAction.SURRENDER, null);
    }

    /// <summary>
    /// Insurance costs half the deck's bet.
    /// </summary>
    public void OnInsuranceClicked() {
        BJDeckRegion deck = CurrentDeck();
        double insurance = deck.DeckInfo.totalBetPlaced / 2;
        totalBetPlaced += insurance;
        SetBalance(insurance, false);
        deck.OnGetInsured(insurance);
        SendAction(deck, GameEnums.BJAction.INSURANCE, null);
    }

    public void OnClearClicked() {
        foreach (BlackjackBetRegion bet in betsPlaced.ToArray()) {
            for (int i = DeckRegions[bet.BetPos].DeckInfo.betsStack.Count; i > 0; i--) {
                RemoveLastBet(bet);
            }
        }
    }

    /// <summary>
    /// Places the last hand's bets again; each goes through PlaceBet and its limits.
    /// </summary>
    public void OnRebetClicked() {
        IsRebet = false;
        BtnRebet.gameObject.SetActive(false);

        IsRebetDone = true;
        foreach (KeyValuePair<int, double> bet in lastBets) {
            PlaceBet(GetBetRegion(bet.Key), bet.Value);
        }
        IsRebetDone = false;

        if (totalBetPlaced > 0) {
            PlayAudio(clipSound, false);
            ShowDealButton(true);
        }
    }

    public void OnLeaveClicked() {
        if (IsGameInProgress) {
            ShowAlert("Please wait!");
            return;
        }
        networkManager.LeaveRoom();
    }
    #endregion

    #region Hand
    /// <summary>
    /// The deck that plays now: the first, by position, that the server offers actions.
    /// </summary>
    private BJDeckRegion CurrentDeck() {
        return DeckRegions.FirstOrDefault(deck => deck != null && deck.DeckInfo.actions.Count > 0);
    }

    /// <summary>
    /// Shows the buttons of the deck's actions, or none for no deck.
    /// </summary>
    private void ShowActions(BJDeckRegion deck) {
        // In the order of GameEnums.BJAction from HIT.
        Button[] buttons = { BtnHit, BtnStand, BtnDouble, BtnSplit, BtnSurrender, BtnInsurance };
        for (int i = 0; i < buttons.Length; i++) {
            buttons[i].gameObject.SetActive(deck != null && deck.DeckInfo.actions.Contains(GameEnums.BJAction.HIT + i));
        }
    }

    private void SendAction(BJDeckRegion deck, GameEnums.BJAction action, AudioClip clip) {
        LastAction = action;
        ShowActions(null);
        BtnClear.gameObject.SetActive(false);
        if (clip != null) {
            PlayAudio(clip, false);
        }

        SFSObject data = new SFSObject();
        data.PutInt("betpos", deck.DeckInfo.deckPos);
        networkManager.SfxServer.Send(new ExtensionRequest(action.ToString(), data, networkManager.SfxServer.LastJoinedRoom));
    }

    private void OnGameMoveResponse(BaseEvent evt) {
        string cmd = (string)evt.Params["cmd"];
        ISFSObject resObj = (SFSObject)evt.Params["params"];

        if (cmd == "MR") {
            StartCoroutine(PlayMoveResult(resObj));
        }
    }

    /// <summary>
    /// A reply lists each deck it changes with all its cards; the cards a deck does not show yet
    /// are dealt. A reply with realchips ends the hand.
    /// </summary>
    IEnumerator PlayMoveResult(ISFSObject resObj) {
        ISFSArray decks = resObj.GetSFSArray("decks");

        if (LastAction == GameEnums.BJAction.DEAL) {
            for (int i = 0; i < decks.Size(); i++) {
                DealDeck(decks.GetSFSObject(i));
            }
            // UpdateDeck deals the second card after one second.
            yield return new WaitForSeconds(2f);
            foreach (BJDeckRegion deck in DecksInPlay()) {
                deck.ShowStatus(true);
            }
        }

        for (int i = 0; i < decks.Size(); i++) {
            UpdateDeck(decks.GetSFSObject(i));
        }

        if (resObj.ContainsKey("realchips")) {
            StartCoroutine(CompleteHand(resObj));
        }
        else {
            ShowActions(CurrentDeck());
        }
    }

    private void DealDeck(ISFSObject deckObj) {
        BJDeckRegion deck = DeckRegions[deckObj.GetInt("deckpos")];
        string[] cards = deckObj.GetUtfStringArray("cards");
        string total = deckObj.GetUtfString("total");
        int[] validactions = deckObj.GetIntArray("validactions");
        GameEnums.BJResult result = (GameEnums.BJResult)deckObj.GetInt("result");

        bool dealer = deck.DeckInfo.deckPos == (int)GameEnums.BJDeckPosition.DEALER;
        deck.AddCard(cards[0], total, validactions, result);
        deck.AddCard(dealer ? HoleCard : cards[1], total, validactions, result);
        bHoleCardHidden |= dealer;

        deck.InstantiateCard(pfCard, cards[0], GetCardSprite(cards[0]), Vector3.zero);
        deck.UpdateDeck();
    }

    private void UpdateDeck(ISFSObject deckObj) {
        BJDeckRegion deck = DeckRegions[deckObj.GetInt("deckpos")];
        string[] cards = deckObj.GetUtfStringArray("cards");
        string total = deckObj.GetUtfString("total");
        int[] validactions = deckObj.GetIntArray("validactions");
        GameEnums.BJResult result = (GameEnums.BJResult)deckObj.GetInt("result");
        deck.DeckInfo.winAmount = deckObj.GetDouble("winamount");

        if (bHoleCardHidden && deck.DeckInfo.deckPos == (int)GameEnums.BJDeckPosition.DEALER && cards.Length > 1) {
            deck.FlipCard(cards[1], GetCardSprite(cards[1]));
            bHoleCardHidden = false;
        }

        int placed = deck.DeckInfo.cardsPlaced.Count;
        if (placed >= cards.Length) {
            deck.DeckInfo.cardsTotal = total;
            deck.DeckInfo.result = result;
            deck.DeckInfo.actions = validactions.Where(x => x != 0).Select(x => (GameEnums.BJAction)x).ToList();
            return;
        }

        for (int i = placed; i < cards.Length; i++) {
            deck.AddCard(cards[i], total, validactions, result);
            deck.InstantiateCard(pfCard, cards[i], GetCardSprite(cards[i]), new Vector3(cardOffset * i, 0, 0));
        }
    }

    private IEnumerable<BJDeckRegion> DecksInPlay() {
        return DeckRegions.Where(deck => deck != null && deck.DeckInfo.cardsPlaced.Count > 0).ToList();
    }

    /// <summary>
    /// Shows every deck's total and result, the win and the server's balance, then clears the
    /// table for the next hand, which starts with Rebet.
    /// </summary>
    IEnumerator CompleteHand(ISFSObject resObj) {
        yield return new WaitForSeconds(1f);
        foreach (BJDeckRegion deck in DecksInPlay()) {
            deck.ShowStatus(true);
        }

        lastHandId = resObj.GetUtfString("handid");
        lastWin = resObj.GetDouble("winamount");
        txtHandId.text = lastHandId;
        if (lastWin > 0) {
            panelWinning.SetActive(true);
            txtWinAmount.text = string.Format("{0:0.00}", lastWin);
            PlayAudio(winSound, false);
        }
        networkManager.Player.SetBalance(resObj.GetDouble("realchips"));
        SetBalance(0, true);
        UpdateHistory();

        yield return new WaitForSeconds(3f);
        panelWinning.SetActive(false);
        foreach (BJDeckRegion deck in DecksInPlay()) {
            deck.OnGameComplete();
        }
        // The decks reset their stakes once their cards and chips have left.
        yield return new WaitForSeconds(0.5f);
        totalBetPlaced = 0;
        betsPlaced.Clear();
        IsGameInProgress = false;
        IsRebet = true;
        BtnRebet.gameObject.SetActive(true);
    }
    #endregion
}
