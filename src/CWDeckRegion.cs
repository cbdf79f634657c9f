/*
 * Keeps the bets on one deck spot and draws their chips. CasinoWarLogic calls OnBetAdded and
 * OnBetRemoved, which update SDeckInfo's running total and its stack of amounts, then redraw
 * through UpdateChips. Start registers the region with CasinoWarLogic, whose deck array is indexed
 * by deckPos. The object's name must be an integer, since Awake parses it as the deck position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class CWDeckRegion : MonoBehaviour
{

    private CasinoWarLogic gameLogic;
    private Vector3 chipPos = Vector3.zero;

    #region Deck info
    /// <summary>
    /// State of one deck: its position, the running total, and a stack of individual amounts so the
    /// newest can be undone first.
    /// </summary>
    public class SDeckInfo
    {
        /// <summary>
        /// The deck position
        /// </summary>
        public int deckPos;
        public double totalBetPlaced;
        public Stack<double> betsStack;
        /// <summary>
        /// Store Chips placed by User
        /// </summary>
        public List<Transform> chipsPlaced;
        public Stack<double> betsStackDump;

        /// <summary>
        /// Store Chips placed by User
        /// </summary>
        public List<Transform> chipsPlacedDump;

        public SDeckInfo(int _deckpos)
        {
            deckPos = _deckpos;
            totalBetPlaced = 0;
            betsStack = new Stack<double>();
            betsStackDump = new Stack<double>();
            chipsPlaced = new List<Transform>();
        }

        /// <summary>
        /// Reset Deck when new round starts
        /// </summary>
        public void ResetDeck()
        {
            totalBetPlaced = 0;
            betsStack.Clear();
            chipsPlaced.Clear();
        }
        /// <summary>
        /// Same as ResetDeck but keeps totalBetPlaced.
        /// </summary>
        public void ResetDeckWitoutTotalBet()
        {
            betsStack.Clear();
            chipsPlaced.Clear();
        }
    }

    public SDeckInfo DeckInfo { get { return deckInfo; } }
    private SDeckInfo deckInfo;
    public Transform chipsPlacement;
    public GameObject panelChipsTotal;
    public Transform chipsInitPos;
    #endregion

    #region Remove bet
    /// <summary>
    /// The total drops before the redraw so the panel shows the new sum. Pop throws on an empty
    /// stack, so callers peek first, as RemoveLastBet does.
    /// </summary>
    public void OnBetRemoved(double betamt)
    {
        deckInfo.totalBetPlaced -= betamt;
        deckInfo.betsStack.Pop();
        UpdateChips(deckInfo.totalBetPlaced);
    }

    #endregion


    private void Awake()
    {
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<CasinoWarLogic>();
        deckInfo = new SDeckInfo(int.Parse(this.name));
    }

    // Use this for initialization
    void Start()
    {
        gameLogic.OnDeckRegionCreated(this);
    }

    #region Add new bet
    public void OnBetAdded(double betAmt) {
        deckInfo.totalBetPlaced += betAmt;
        deckInfo.betsStack.Push(betAmt);
        UpdateChips(deckInfo.totalBetPlaced);
    }

    /// <summary>
    /// A total of 0 or less clears the chips and hides the total panel.
    /// </summary>
    private void UpdateChips(double betamt) {
        if (betamt <= 0) {
            RemoveChips();
            ShowTotalChips(false);
            return;
        }

        if (!gameLogic.pfChipPlaced) {
            return;
        }

        chipPos = chipsPlacement.position;

        // In single-chip mode one chip stands for the whole bet and is made only once. In multiple
        // mode the pile is destroyed and rebuilt from the denominations of the new total.
        if (!gameLogic.MultipleChipsOnBetRegion) {
            if (deckInfo.chipsPlaced.Count == 0) {
                InstantiateChip(0, gameLogic.pfChipPlaced);
            }
        } else {
            RemoveChips();
            chipPos = chipsPlacement.position;
            foreach (double b in FindChips(betamt)) {
                InstantiateChip(b, gameLogic.pfChipPlaced);
            }
        }

        ShowTotalChips(true);
    }

    private void ShowTotalChips(bool show)
    {
        if (panelChipsTotal != null)
        {
            panelChipsTotal.gameObject.SetActive(show);
            if (show)
            {
                 panelChipsTotal.GetComponentInChildren<Text>().text = deckInfo.totalBetPlaced + "";
            }
        }
    }

    private void RemoveChips()
    {
        foreach(Transform c in deckInfo.chipsPlaced)
        {
            Destroy(c.gameObject);
        }
        deckInfo.chipsPlaced.Clear();
    }

    private Transform InstantiateChip(double betamt, Transform pfChip)
    {
        Transform ct = (Transform)Instantiate(pfChip);
        // LINQ First throws when no sprite is named after the amount's string form, so SpriteChips
        // needs one per chip value and one named 0 for single-chip mode.
        ct.GetComponent<Image>().sprite = gameLogic.SpriteChips.First(x => x.name.Equals(betamt.ToString()));
        ct.parent = chipsPlacement;
        ct.localScale = gameLogic.ChipScale;
        ct.position = chipPos;
        
        //For dynamic height of placed chips
        chipPos.Set(chipPos.x, chipPos.y + 3f, chipPos.z);

        ct.localEulerAngles = new Vector3(0, 0, 0);
        deckInfo.chipsPlaced.Add(ct);
        return ct;
    }

    #region Chips for Bet Amount
    /// <summary>
    /// Splits an amount greedily into values from GetChipsValue, which must be sorted ascending.
    /// The i++ cancels the loop's i-- so the same chip is tried again. Example with values 1, 5, 10
    /// and amount 17: 10, 5, 1, 1. A remainder smaller than every chip adds one smallest chip and
    /// stops, so 0.5 gives [1].
    /// </summary>
    private List<double> FindChips(double betamt) {
        double[] chipsvalue = gameLogic.GetChipsValue();
        List<double> chipsList = new List<double>();

        for (int i = chipsvalue.Length -1 ; i >= 0; i--) {
            if (betamt >= chipsvalue[ i ]) {
                chipsList.Add( chipsvalue[ i ] );
                betamt -= chipsvalue[ i ];

                if (betamt == 0) {
                    break;
                } else {
                    i++;
                }
            }else if (i == 0) {
                chipsList.Add(chipsvalue[ i ]);
                break;
            }
        }

        return chipsList;
    }

    #endregion

    #endregion

    // Update is called once per frame
    void Update()
    {

    }
}
