/*
 * Central controller for the casino war table. Init gathers the bet regions and chips, sorts both
 * ascending, then selects region 9. A chip click calls PlaceBet on the selected region, which
 * records the region in betsPlaced, adds to the total and forwards the amount to the deck region
 * at the same index. RemoveLastBet undoes the newest amount on a region's deck. Deck regions fill
 * DeckRegions through OnDeckRegionCreated, which subclasses override.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using TMPro;

public class CasinoWarLogic : MonoBehaviour {

    public bool MultipleChipsOnBetRegion = true;
    public Transform chipPlacedPrefab;
    public Transform pfChipPlaced;
    public Vector3 ChipScale = Vector3.one;

    private double chipamt;


    protected double minBetLimit = 2;
    private double maxBetLimit = 25000;


    #region Code to select Bet Region
    /// <summary>
    /// -1 means no selection; otherwise this is an index into the sorted betRegions array.
    /// </summary>
    public CWBetRegion BetRegionSelected { get {
            if (iBetRegionSelected == -1) {
                return null;
            } else {
                return betRegions[ iBetRegionSelected ];
            }
        } }
    #endregion

    //Store the coin images here. It will be set through editor
    public List<Sprite> SpriteChips;

    //Store the bet regions that hold bets.
    protected List<CWBetRegion> betsPlaced;

    protected double totalBetPlaced;

    #region Chips with their values
    private CWChip[] chips;
    #endregion

    #region List of all deck regions
    protected CWDeckRegion[] DeckRegions;
    #endregion

    //Map of card names to their sprite
    protected Dictionary<int , CWDeckRegion> dictDeckPositions;
    protected Dictionary<string, Sprite> dictCards;

    /// <summary>
    /// Starts at 0, not -1, so the first SelectBetRegion turns off the highlight of betRegions[0].
    /// </summary>
    private int iBetRegionSelected;
    protected CWBetRegion[] betRegions;


    private Vector3 chipPos = Vector3.zero;

    private void Awake () {
        betsPlaced = new List<CWBetRegion>();
    }

	// Use this for initialization
	void Start () {
		
	}

	public void Init(){
		betRegions = GameObject.FindWithTag("BetRegion").GetComponentsInChildren<CWBetRegion>();
        // Sorting by BetPos puts regions in position order; SelectBetRegion still finds a region
        // by BetPos rather than by index.
        System.Array.Sort(betRegions, ( script1, script2 ) => script1.BetPos.CompareTo( script2.BetPos ));
        
        SelectBetRegion(9);

		chips = GameObject.FindWithTag("Chips").GetComponentsInChildren<CWChip>();
        // Ascending order is required, because the deck region's chip breakdown walks this list
        // from the largest value down.
        System.Array.Sort(chips, ( script1, script2 ) => script1.ChipValue.CompareTo( script2.ChipValue ));
	}

    #region Chips on bet region
    public void OnChipClicked(double chipValue)
    {

        PlaceBet(BetRegionSelected, chipValue);
    }

    public void PlaceBet(CWBetRegion bet, double betAmt)
    {
        AddBet(bet, betAmt);
    }

    #region  To Add Bet
	private void UpdateChips(double betamt){
        chipamt += betamt;
    }

    public void placeBet1(int _betType,string _betPos, Vector3 _betPosition, ref  Collider _betCollider, int _minBet, int _maxBet ) {
        if (!CheckForOverrideBet(_betPos, _betType, chipamt, _maxBet)) {
            Transform _chipPlacedObj = ( Transform )Instantiate( chipPlacedPrefab );
            _chipPlacedObj.parent = GameObject.Find( "BetRegion" ).transform;
            _chipPlacedObj.localScale = new Vector3( 1.5f, 1.5f, 1.5f );
            _chipPlacedObj.position = _betCollider.bounds.center;
            _chipPlacedObj.localEulerAngles = new Vector3( 0, 0, 0 );
            Debug.Log("betamt is:"+chipamt);
            _chipPlacedObj.GetComponentInChildren<Text>().text = chipamt+"";

        }
    }

    /// <summary>
    /// The result depends only on chipamt: any value above 1 counts as an existing bet, and
    /// placeBet1 then places no chip.
    /// </summary>
    private bool CheckForOverrideBet( string _betPos, int _betType, double amt, int _maxBet ) {
        bool isMultipleBet = false;

        if (chipamt > 1) {
            isMultipleBet = true;
        }

        if (!isMultipleBet) {
            return false;
        } else {
            return true;
        }
    }
    #endregion

	#endregion

    public double[] GetChipsValue(){
        return chips.Select(x => x.ChipValue).ToArray();
    }

    #region Remove Bet
    public void RemoveLastBet(CWBetRegion bet) {
        if (betsPlaced.Contains(bet))
        {
            // The top of the deck's stack is the newest amount on that spot, so bets come off in
            // reverse order; the deck array is indexed by BetPos.
            RemoveBet(bet, DeckRegions[bet.BetPos].DeckInfo.betsStack.Peek());
        }
    }

    private void RemoveBet(CWBetRegion bet, double betAmt)
    {

        totalBetPlaced -= betAmt;
        CWDeckRegion deck = DeckRegions[bet.BetPos];
        deck.OnBetRemoved(betAmt);

        // Once the deck's total drops to 0 or below, the region leaves betsPlaced, so a further
        // remove is ignored.
        if (deck.DeckInfo.totalBetPlaced <= 0)
        {
            betsPlaced.Remove(bet);
        }
    }
    #endregion

    public virtual void SelectBetRegion(int betPos) {
        if (iBetRegionSelected != -1) {
            BetRegionSelected.GetComponentInChildren<SpriteRenderer>().enabled = false;
        }

        // With no region at this BetPos the index becomes -1, and BetRegionSelected returns null
        // on the next line.
        iBetRegionSelected = System.Array.FindIndex(betRegions, x => x.BetPos.Equals(betPos));

        BetRegionSelected.GetComponentInChildren<SpriteRenderer>().enabled = true;
    }

    public virtual void OnDeckRegionCreated(CWDeckRegion deck) {
    }

    #region To Add Bet on Game's zone
    protected void AddBet(CWBetRegion bet, double betAmt) {
        if (!betsPlaced.Contains(bet)) {
            betsPlaced.Add(bet);
        }

        AddBetOnDeck(bet.BetPos, betAmt);
    }

    /// <summary>
    /// DeckRegions[betPos] must already be set, so each deck region has to register in Start before
    /// any chip is clicked.
    /// </summary>
    protected void AddBetOnDeck(int betPos, double betAmt) {
        totalBetPlaced += betAmt;
        DeckRegions[betPos].OnBetAdded(betAmt);
    }
    #endregion

    // Update is called once per frame
    void Update () {
		
	}
}
