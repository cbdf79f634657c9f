/*
 * Sits on one betting spot and turns a tap into a bet request to the game logic. OnClick runs a
 * fixed chain of gates (wheel spinning, chip refresh pending, betting closed, rebet pending, no
 * chip chosen) and, if all pass, either removes this spot's bet or adds a chip. The choice depends
 * on Update, which times how long the first touch is held: at 0.5 s or more the next click removes
 * instead of adds. RCRemoveBet runs the same gates but always removes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine.UI;

public class Roulette12TimerAllBets : MonoBehaviour {
	/// <summary>
	/// Values run 0 to 9 in order and are passed to the game logic as ints.
	/// </summary>
	public enum BetType {OTHER = 0, STRAIGHT, SPLIT, STREET, CORNER, ZERO, LINE, DOZEN, COLUMN, COLORUP};
	public BetType 				  		  		betType;
	public int 							  		maxBetLimit;
	public int                            		minBetLimit;	
	private Roulette12TimerGameLogic      		gameLogic;

	/// <summary>
	/// Set in Start from the GameObject name, which serves as the spot's position key.
	/// </summary>
	private string 						  		betPos;
	public  Collider 					  		thisCollider;
	public bool 						  		bIsRed = true;

	private bool m_bPressed;
	private bool m_bRemoveBet;
	float m_fTimer;

	/// <summary>
	/// Done in Awake so gameLogic is ready before any Start or click on this spot.
	/// </summary>
	private void Awake() {
		//get gameLogic component
		gameLogic   = GameObject.FindGameObjectWithTag ("GameController").GetComponent<Roulette12TimerGameLogic> ();
	}

	void Start() {
		//get this transform name;
		betPos 		= this.gameObject.name;
		thisCollider = GetComponent <Collider> ();
	}

	void OnClick() {
		if (gameLogic.isWheelRotating) {
			gameLogic.ShowTweenLabel("Please wait");
			return;
		}

		//chip refresh scene
		if (gameLogic.isRefreshChips) {
			//chip refresh scene
			gameLogic.ShowTweenLabel("Accept Refresh Amount");
			return;
		}
	
		if (gameLogic.BetAcceptFlag) {
			if (gameLogic.rebetButton.active) {
				gameLogic.ShowTweenLabel("Please Click on Rebet button");
				return;	
			
			}

			//check for balance
			if (gameLogic.getDBalance () <= 0 ) {
				gameLogic.ShowTweenLabel ("Insufficient Balance To Place Bet ");
				
			}


			if (gameLogic.BetAmt () == 0) {
				gameLogic.ShowTweenLabel ("Please select a Chip before placing bets!");
				return;
			}
			//call the respective function to add chip object
			if (m_bRemoveBet) {
				gameLogic.RemoveBet((int)betType, betPos);

				return;

			}
			// Also rejected when the game logic reports the table limit reached.
			if (gameLogic.BIsWheelRotating () || gameLogic.BIsTableMaxBetLimit ()) {
				return;
			}
			gameLogic.AddSFSBetObject ((int)betType, betPos, transform.position, ref thisCollider, minBetLimit, maxBetLimit);


		}else{
			gameLogic.ShowTweenLabel("No More Play Please");
		}
	}

	IEnumerator TurnOffCollider() {
		yield return new WaitForSeconds (1);
		thisCollider.enabled = false;
	}
	/// <summary>
	/// Reads only the first touch and does so in every spot's instance, so the hold time is global
	/// rather than tied to this spot.
	/// </summary>
	void Update() {


		if (Input.touchCount > 0) {
			Touch t= Input.GetTouch(0);
			if (t.phase == TouchPhase.Began) {
				m_bPressed = true;
				m_bRemoveBet = false;
			}
			if (t.phase == TouchPhase.Ended) {
				m_bPressed = false;
				m_fTimer = 0;
			}

			if (m_bPressed) {
				m_fTimer += Time.deltaTime;
				// At 60 frames per second, 0.5 s is about 30 frames of holding.
				if (m_fTimer >= 0.5f) {
					m_bRemoveBet = true;	
				}
			}
		}
	}

	/// <summary>
	/// Same gates as OnClick, then removes without needing a long press.
	/// </summary>
	public void RCRemoveBet(){
		if (gameLogic.isWheelRotating) {
			gameLogic.ShowTweenLabel("Please wait");
			return;
		}
		
		//chip refresh scene
		if (gameLogic.isRefreshChips) {
			//chip refresh scene
			gameLogic.ShowTweenLabel("Accept Refresh Amount");
			return;
		}
		
		if (gameLogic.BetAcceptFlag) {
			if (gameLogic.rebetButton.active) {
				gameLogic.ShowTweenLabel("Please Click on Rebet button");
				return;	
				
			}
			
			//check for balance
			if (gameLogic.getDBalance () <= 0 ) {
				gameLogic.ShowTweenLabel ("Insufficient Balance To Place Bet ");
				
			}
			
			
			if (gameLogic.BetAmt () == 0) {
				gameLogic.ShowTweenLabel ("Please select a Chip before placing bets!");
				return;
			}
				gameLogic.RemoveBet((int)betType, betPos);
		}	
	}

	//print out the numbers in the child
	[ContextMenu ("ChangeLabel")]
	void ChangeLabel() {
		transform.GetComponentInChildren<Text> ().text = this.gameObject.name;
	}
}
