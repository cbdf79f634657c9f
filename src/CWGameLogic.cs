using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Concrete logic that registers decks into a fixed array of 16.
/// </summary>
public class CWGameLogic : CasinoWarLogic
{
	void Start () {

		Init();
    }

	#region Init
	/// ***************************************************
	/// Method:		Init
	/// FullName:	CWGameLogic.Init
	/// Access:		public 
	/// Returns:	void
	/// <summary>
	/// Get all game scene components and setup all data
	/// </summary>
	/// ***************************************************
	public void Init(){
		// base.Init runs first, which needs the BetRegion and Chips tagged objects.
		base.Init();

		dictDeckPositions = new Dictionary<int, CWDeckRegion>();
	}
	#endregion

    // Update is called once per frame
    void Update () {

    }

    #region Overrides
    /// <summary>
    /// Deck positions must be 0 to 15, or this index throws.
    /// </summary>
    public override void OnDeckRegionCreated (CWDeckRegion deck) {
        if (DeckRegions == null)
        {
            // Created on the first registration, since deck Start calls can run before Init.
            DeckRegions = new CWDeckRegion[ 16 ];
        }

        DeckRegions[ deck.DeckInfo.deckPos ] = deck;
        Debug.Log( "DeckRegions init of position " + deck.DeckInfo.deckPos );

    }
    #endregion
}
