/*
 * Button handler for a bet spot that passes its bet type, object name, position, collider and
 * limits to CasinoWarLogic.placeBet1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class MakeBets : MonoBehaviour {

    public enum BetType { Tie, Bet };

    CasinoWarLogic gameLogic;
    public  BetType betType;


    public int maxBetLimit;
    public int minBetLimit;
    public Collider thisCollider;
    private string betPos;


	void Awake(){
		gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<CasinoWarLogic>();
	}

    
	// Use this for initialization
	void Start()
    {
        betPos = this.gameObject.name;
        thisCollider = GetComponent<Collider>();
        Debug.Log("calling in start");
    }
    public void OnClick() {
        // The enum casts to 0 for Tie and 1 for Bet; Start replaces any editor-set collider with
        // this object's own.
        gameLogic.placeBet1((int)betType,betPos, this.transform.position, ref thisCollider, minBetLimit, maxBetLimit);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
