/*
 * Represents one betting spot on the blackjack table. It keeps that spot's bets, cards, insurance
 * and result in an SDeckInfo, and builds and clears the chip and card objects shown for them. The
 * game logic drives it. Bets arrive through OnBetAdded and OnBetRemoved, which redraw the chip
 * pile from the running total. Cards arrive through AddCard for the data and InstantiateCard for
 * the animated object. OnGameComplete hides the panels and starts Reset, which sends cards and
 * chips away, clears the deck info and puts the placements back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BJDeckRegion : MonoBehaviour {
    public Image resultImage;
    public Transform cardsPlacement;
    public GameObject panelCardsTotal;
    public Transform chipsPlacement;
    public GameObject panelChipsTotal;
    public Transform insurancePlacement;
    public GameObject panelInsurance;
    public Transform cardsInitPos;
    public Transform cardsSplitPos;

    public Transform chipsInitPos;
    public Transform chipsSplitPos;

    /// <summary>
    /// The reference is read-only, but its fields are public, so callers can read and change the
    /// per-spot state directly.
    /// </summary>
    private SDeckInfo deckInfo;
    public SDeckInfo DeckInfo {
        get { return deckInfo; }
    }

    private BJGameLogic gameLogic;

    /// <summary>
    /// Next world position for a chip; each instantiated chip takes it and raises it by 0.1 in y,
    /// so it must be reset before a new pile starts.
    /// </summary>
    private Vector3 chipPos = Vector3.zero;
    private void Awake() {
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<BJGameLogic>();
        // The GameObject name must parse as an integer, e.g. "2", which becomes deckPos; any other
        // name throws a FormatException here.
        deckInfo = new SDeckInfo(Int32.Parse(name));
    }

    void Start () {
        // Without split targets, a split animation moves each placement onto its own start point,
        // so it stays where it is.
        if (cardsSplitPos == null) {
            cardsSplitPos = cardsInitPos;
        }
        if (chipsSplitPos == null) {
            chipsSplitPos = chipsInitPos;
        }

        ShowResultImage(false);
        ShowCardsTotal(false);
        ShowTotalChips(false);
        ShowInsurance(false);

        // Registration comes after the panels are hidden, so the game logic first sees the region
        // in its idle look.
        gameLogic.OnDeckRegionCreated(this);
    }

    public void OnBetAdded(double betAmt) {
        // totalBetPlaced stays equal to the sum of betsStack, and the chip pile is redrawn from
        // that total.
        deckInfo.totalBetPlaced += betAmt;
        deckInfo.betsStack.Push(betAmt);
        UpdateChips(deckInfo.totalBetPlaced);
    }

    public void OnBetRemoved(double betamt) {
        deckInfo.totalBetPlaced -= betamt;
        // Pops without comparing values; RemoveLastBet passes the peeked top, which keeps the
        // total equal to the stack's sum. Popping an empty stack throws.
        deckInfo.betsStack.Pop();
        UpdateChips(deckInfo.totalBetPlaced);
    }

    private void UpdateChips(double betamt) {
        // A zero or negative total clears the pile and hides the chips panel before the prefab
        // check, so removing the last bet still clears chips.
        if (betamt <= 0) {
            RemoveChips();
            return;
        }

        if(gameLogic.pfChipPlaced == null) {
            return;
        }

        chipPos = chipsPlacement.position;
        // Single-chip mode draws one chip the first time and then leaves it; the value passed is
        // 0, so a sprite named "0" must exist.
        if (!gameLogic.MultipleChipsOnBetRegion) {
            if (deckInfo.chipsPlaced.Count == 0) {
                InstantiateChip(0, gameLogic.pfChipPlaced);
            }
        } else {
            // Multiple-chip mode rebuilds the whole pile on every change. RemoveChips also
            // destroys insurance chips, because OnGetInsured adds them to the same chipsPlaced
            // list. After a double down with insurance, they are therefore drawn again at the
            // insurance spot.
            if(gameLogic.LastAction == GameEnums.BJAction.DOUBLEDOWN) {
                if(deckInfo.insuranceAmount > 0) {
                    RemoveChips();
                    OnReinitiateInsuranceChips(deckInfo.insuranceAmount);
                }
                else {
                    RemoveChips();
                }
            }
            else {
                RemoveChips();
            }
                

            // Set again because OnReinitiateInsuranceChips leaves chipPos on the insurance
            // placement.
            chipPos = chipsPlacement.position;
            foreach (double chipValue in FindChips(betamt)) {
                InstantiateChip(chipValue, gameLogic.pfChipPlaced);
            }
        }

        ShowTotalChips(true);
    }

    /// <summary>
    /// The sprite is the first SpriteChips entry whose name equals the value's ToString, e.g. 25
    /// gives "25"; First throws if none matches. Each chip is tracked in chipsPlaced and turns the
    /// Clear button on.
    /// </summary>
    private Transform InstantiateChip(double betamt, Transform pfChip) {
        Transform chip = Instantiate(pfChip);
        chip.GetComponent<Image>().sprite = gameLogic.SpriteChips.First(x => x.name.Equals(betamt.ToString()));
        chip.parent = chipsPlacement;
        chip.localScale = gameLogic.ChipScale;

        chip.position = chipPos;
        chipPos.Set(chipPos.x, chipPos.y + 0.1f, chipPos.z);

        chip.localEulerAngles = new Vector3(0, 0, 0);
        deckInfo.chipsPlaced.Add(chip);

        gameLogic.BtnClear.gameObject.SetActive(true);

        return chip;
    }

    public void RemoveChips() {
        foreach (Transform chip in deckInfo.chipsPlaced) {
            Destroy(chip.gameObject);
        }
        deckInfo.chipsPlaced.Clear();

        ShowTotalChips(false);
    }

    /// <summary>
    /// Greedy split of an amount into chip values, relying on GetChipsValue being sorted ascending.
    /// After a chip is taken, i++ cancels the loop's i-- so the same value is tried again. With
    /// chips 1, 5, 10 and 17, it takes 10 (7 left), skips 10, then takes 5, 1 and 1. A leftover
    /// below the smallest chip, such as 0.5, still adds one smallest chip, so the pile can exceed
    /// the amount. No chips gives an empty list.
    /// </summary>
    private List<double> FindChips(double betamt) {
        double[] availableChips = gameLogic.GetChipsValue();
        List<double> requiredChips = new List<double>();

        for (int i = availableChips.Length - 1; i >= 0; i--) {
            if (betamt >= availableChips[i]) {
                requiredChips.Add(availableChips[i]);
                betamt -= availableChips[i];

                if (betamt == 0)
                    break;
                i++;
            }
            else if (i == 0) {
                requiredChips.Add(availableChips[i]);
                break;
            }
        }

        return requiredChips;
    }

    /// <summary>
    /// Stores the data side of a card, separate from the object made by InstantiateCard. The total
    /// and result replace the earlier ones, and actions are rebuilt from validactions with zero
    /// entries skipped.
    /// </summary>
    public void AddCard(string card, string total, int[] validactions, GameEnums.BJResult result) {
        deckInfo.cards.Add(card);
        deckInfo.cardsTotal = total;
        deckInfo.result = result;

        deckInfo.actions.Clear();
        foreach (int action in validactions) {
            if (action != 0) {
                deckInfo.actions.Add((GameEnums.BJAction)action);
            }
        }
    }

    /// <summary>
    /// Parents the card under cardsPlacement at a local offset and half scale. It then animates the
    /// card from the deal position to the world point that offset gives. The transform goes into
    /// cardsPlaced, the list FlipCard, SplitDeck and Reset work from.
    /// </summary>
    public GameObject InstantiateCard(GameObject pfCard, string cardName, Sprite card, Vector3 offset) {
        GameObject placedCard = Instantiate(pfCard);
        placedCard.transform.parent = cardsPlacement;
        placedCard.name = cardName;
        placedCard.transform.localRotation = Quaternion.identity;
        placedCard.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        placedCard.transform.localPosition = offset;

        placedCard.GetComponent<BJCardScript>().PlayCardAnimation(this, gameLogic.dealPos.position, placedCard.transform.position, card, new Vector3(0.5f, 0.5f, 0.5f));
        deckInfo.cardsPlaced.Add(placedCard.transform);

        return placedCard;
    }

    /// <summary>
    /// Nothing is shown for deck position 15 or while the last action is DEAL; otherwise the total
    /// appears, plus the image for a bust or blackjack.
    /// </summary>
    public void OnCardAnimationComplete() {
        if (deckInfo.deckPos == 15 || gameLogic.LastAction == GameEnums.BJAction.DEAL) {
            return;
        }

        ShowCardsTotal(true);
        if (deckInfo.result == GameEnums.BJResult.BURST || deckInfo.result == GameEnums.BJResult.BLACKJACK) {
            ShowResultImage(true);

            if (deckInfo.result == GameEnums.BJResult.BLACKJACK) {
                gameLogic.PlayAudio(gameLogic.bjSound, false);
            }
        }
    }

    public void ShowStatus(bool show) {
        ShowCardsTotal(show);
        ShowResultImage(show);
    }

    public void FlipCard(string cardName, Sprite card) {
        // Acts on the second placed card, so at least two must be placed; setting a component's
        // name renames its GameObject.
        BJCardScript cardScript = deckInfo.cardsPlaced[1].GetComponent<BJCardScript>();
        cardScript.name = cardName;
        cardScript.FlipCard(card);
    }

    public void RemoveCards() {
        Debug.Log("Remove Cards - deckPos: " + deckInfo.deckPos);
        foreach (Transform card in deckInfo.cardsPlaced) {
            Destroy(card.gameObject);
        }
        deckInfo.cardsPlaced.Clear();
        deckInfo.cards.Clear();
    }

    private void SetCardsTotalScore(string score) {
        deckInfo.cardsTotal = score;
        ShowCardsTotal(true);
    }

    public void ShowCardsTotal(bool show) {
        if (panelCardsTotal != null) {
            panelCardsTotal.gameObject.SetActive(show);
            if (show) {
                panelCardsTotal.GetComponentInChildren<Text>().text = deckInfo.cardsTotal;
            }
        }
    }

    private void ShowTotalChips(bool show) {
        if (panelChipsTotal != null) {
            panelChipsTotal.gameObject.SetActive(show);
            if (show) {
                panelChipsTotal.GetComponentInChildren<Text>().text = deckInfo.totalBetPlaced.ToString();
            }
        }
    }

    private void ShowInsurance(bool show) {
        if (panelInsurance != null) {
            panelInsurance.gameObject.SetActive(show);
            if (show) {
                panelInsurance.GetComponentInChildren<Text>().text = deckInfo.insuranceAmount.ToString();
            }
        }
    }

    /// <summary>
    /// Showing is refused while the result is UNKNOWN, but hiding always works. The sprite index is
    /// the result's enum value, so resultSprites must follow the enum order.
    /// </summary>
    public void ShowResultImage(bool show) {
        if (show && deckInfo.result == GameEnums.BJResult.UNKNOWN) {
            return;
        }

        resultImage.gameObject.SetActive(show);
        if (show) {
            Debug.Log("Deck Result - deckpos: " + deckInfo.deckPos + " : " +deckInfo.result);
            resultImage.sprite = gameLogic.resultSprites[(int)deckInfo.result];
            resultImage.transform.position = cardsPlacement.position;
        }
    }

    /// <summary>
    /// Reset runs over several frames, so the panels hide and LastAction becomes NONE before cards
    /// and chips have moved away.
    /// </summary>
    public void OnGameComplete() {
        Debug.Log("DeckRegion - OnGameComplete - deckPos: " + deckInfo.deckPos);
        StartCoroutine(Reset());
        ShowCardsTotal(false);
        ShowTotalChips(false);
        ShowInsurance(false);
        ShowResultImage(false);
        gameLogic.LastAction = GameEnums.BJAction.NONE;
    }

    /// <summary>
    /// Sends each remaining card to cardFinalPos 0.03 s apart, skipping destroyed ones.
    /// </summary>
    IEnumerator Reset() {
        foreach(Transform card in deckInfo.cardsPlaced) {
            if(card != null) {
                card.GetComponent<BJCardScript>().ResetCard(gameLogic.cardFinalPos.position, gameLogic.GetCardSprite("emptyWLG"), new Vector3(0.35f, 0.35f, 0.35f));
                yield return new WaitForSeconds(0.03f);
            }
        }

        yield return new WaitForSeconds(0.1f);

        Vector3 chipMoveToPos;
        // winAmount must be read before ResetDeck sets it to 0; chips go to the player's stack on
        // a win and to the dealer otherwise.
        if (deckInfo.winAmount > 0) {
            chipMoveToPos = gameLogic.playerChipsPos.position;
        }
        else {
            chipMoveToPos = gameLogic.dealerChipsPos.position;
        }

        foreach (Transform chip in deckInfo.chipsPlaced) {
            chip.GetComponent<ChipAnimationScript>().ResetChip(chip.position, chipMoveToPos);
        }


        // Empties the lists without destroying the card and chip objects, which are left to their
        // reset animations. insuranceAmount survives ResetDeck, so OnEmptyInsured(0) clears it
        // below.
        deckInfo.ResetDeck();

        // Puts back placements moved by PlaySplitAnimation; a missing init transform leaves the
        // placement where it is.
        if (chipsInitPos) {
            chipsPlacement.position = chipsInitPos.position;
        }

        if (cardsInitPos) {
            cardsPlacement.position = cardsInitPos.position;
        }

        OnEmptyInsured(0);

        yield return null;
    }

    /// <summary>
    /// Insurance chips start at insurancePlacement but join chipsPlaced, so RemoveChips destroys
    /// them along with the bet chips.
    /// </summary>
    public void OnGetInsured (double amt) {
        deckInfo.insuranceAmount = amt;

        chipPos = insurancePlacement.position;
        List<double> chips = FindChips(amt);
        Debug.Log("chips found - " + chips.Count);
        foreach (double chipValue in chips) {
            InstantiateChip(chipValue, gameLogic.pfChipPlaced);
        }

        ShowInsurance(true);
    }

    public void OnEmptyInsured(double amt) {
        deckInfo.insuranceAmount = amt;
    }

    void OnReinitiateInsuranceChips(double amt) {
        chipPos = insurancePlacement.position;

        foreach (double chipValue in FindChips(amt)) {
            InstantiateChip(chipValue, gameLogic.pfChipPlaced);
        }

        // Zeroed after the redraw, so the next rebuild in UpdateChips removes these chips without
        // drawing them again.
        OnEmptyInsured(0);
    }

    public void UpdateDeck() {
        StartCoroutine(updateDeck());
    }

    /// <summary>
    /// After one second, deals the card stored at cards[1] one cardOffset along x, so cards needs
    /// at least two entries.
    /// </summary>
    IEnumerator updateDeck() {
        yield return new WaitForSeconds(1);

        Vector3 targetOffset = new Vector3(gameLogic.cardOffset, 0, 0);
        InstantiateCard(gameLogic.pfCard, deckInfo.cards[1], gameLogic.GetCardSprite(deckInfo.cards[1]), targetOffset);
    }

    /// <summary>
    /// Moves only the reference to the last placed card into nextDeck's list; the object stays put
    /// until the split animations run. If nextDeck's list was empty, the card becomes its
    /// cardsPlaced[0], the card its PlaySplitAnimation uses.
    /// </summary>
    public void SplitDeck(BJDeckRegion nextDeck) {
        Transform card = deckInfo.cardsPlaced[deckInfo.cardsPlaced.Count - 1];
        nextDeck.deckInfo.cardsPlaced.Add(card);
        deckInfo.cardsPlaced.Remove(card);

        PlaySplitAnimation();
        nextDeck.PlaySplitAnimation();
    }

    public void PlaySplitAnimation() {
        // Re-parents the first card under cardsPlacement, which keeps its world position. The card
        // then moves to the placement's point, and the placement moves to the card's old point,
        // carrying the card back. The card ends where it was, with the placement centred on it.
        // Both placements then slide to their split targets, and each needs a MoveAnimationScript.
        Transform card = deckInfo.cardsPlaced[0];
        Vector3 temp = card.position;
        card.parent = cardsPlacement;
        card.position = cardsPlacement.position;
        cardsPlacement.position = temp;

        cardsPlacement.GetComponent<MoveAnimationScript>().PlayAnimation(cardsPlacement.position, cardsSplitPos.position);
        chipsPlacement.GetComponent<MoveAnimationScript>().PlayAnimation(chipsPlacement.position, chipsSplitPos.position);
    }

    #region internal classes

    /// <summary>
    /// deckPos is fixed by the constructor and kept through both resets.
    /// </summary>
    public class SDeckInfo {
        public int deckPos;
        public List<string> cards;
        public List<GameEnums.BJAction> actions;
        public string cardsTotal;
        public GameEnums.DeckStatus currentStatus;
        public GameEnums.BJAction currentAction;

        public GameEnums.BJResult result;

        public double totalBetPlaced;
        public Stack<double> betsStack;
        public List<Transform> chipsPlaced;
        public List<Transform> cardsPlaced;

        public Stack<double> betsStackDump;
        public List<Transform> chipsPlacedDump;

        public double insuranceAmount;
        public double winAmount;

        public SDeckInfo(int _deckpos) {
            deckPos = _deckpos;

            currentStatus = GameEnums.DeckStatus.IN_LOOP;
            currentAction = GameEnums.BJAction.NONE;

            totalBetPlaced = 0;
            cardsTotal = "";
            result = GameEnums.BJResult.UNKNOWN;
            winAmount = 0;
            insuranceAmount = 0;

            cards = new List<string>();
            actions = new List<GameEnums.BJAction>();
            betsStack = new Stack<double>();
            betsStackDump = new Stack<double>();
            chipsPlaced = new List<Transform>();
            cardsPlaced = new List<Transform>();
        }

        /// <summary>
        /// Clears the round state but keeps deckPos and insuranceAmount; the lists only drop their
        /// references.
        /// </summary>
        public void ResetDeck() {
            currentStatus = GameEnums.DeckStatus.IN_LOOP;
            currentAction = GameEnums.BJAction.NONE;
            totalBetPlaced = 0;
            cardsTotal = "";
            result = GameEnums.BJResult.UNKNOWN;
            winAmount = 0;

            cards.Clear();
            actions.Clear();
            betsStack.Clear();
            chipsPlaced.Clear();
            cardsPlaced.Clear();
        }

        /// <summary>
        /// Same as ResetDeck except that totalBetPlaced is kept while betsStack is still emptied.
        /// </summary>
        public void ResetDeckWitoutTotalBet() {
            currentStatus = GameEnums.DeckStatus.IN_LOOP;
            currentAction = GameEnums.BJAction.NONE;
            cardsTotal = "";
            result = GameEnums.BJResult.UNKNOWN;
            winAmount = 0;

            cards.Clear();
            actions.Clear();
            betsStack.Clear();
            chipsPlaced.Clear();
            cardsPlaced.Clear();
        }
    }
    #endregion

}
