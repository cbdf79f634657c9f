/*
 * One clickable bet spot on the roulette table. On a click it checks the game logic's state in a
 * fixed order, and each failed check either shows a message and stops or lets the click fall
 * through. If all checks pass, it adds a chip or, after a long press, removes this spot's bet.
 * Update times the first touch: holding it for half a second switches the spot into remove mode
 * for the click that follows.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SpAm18MiniTimerAllBets : MonoBehaviour 
{
	/// <summary>
	/// Cast to int and passed to the game logic as the bet type.
	/// </summary>
	public enum BetType
	{
		OTHER = 0,
		STRAIGHT = 1,
		SPLIT = 2 ,
		STREET = 3,
		CORNER = 4,
		ZERO = 5 ,
		LINE = 6,
		DOZEN = 7,
		COLUMN = 8,
		COLORUP = 9,
	}
	public BetType betType;
	public bool bIsRed = true;
	public int maxBetLimit;
	public int minBetLimit;

	private SpAm18MiniTimerGameLogic gameLogic;
	private string betPos;
	public Collider thisCollider;

	private bool m_bPressed;
	private bool m_bRemoveBet;
	private float m_fTimer;

	void Awake () 
	{
		// Needs an object tagged GameController that carries SpAm18MiniTimerGameLogic. Otherwise
		// gameLogic stays null and every click throws.
		gameLogic = GameObject.FindGameObjectWithTag ("GameController").GetComponent<SpAm18MiniTimerGameLogic> ();
	}

	void Start () 
	{
		// The object's name serves as the bet position, so the names of spot objects act as
		// identifiers.
		betPos = transform.gameObject.name;
		thisCollider = GetComponent<Collider>();
	}

	void OnClick()
	{
		if(gameLogic.isWheelRotating)
		{
			gameLogic.ShowTweenLabel("Please wait");
			return;
		}

		if (gameLogic.isRefreshChips) {
			gameLogic.ShowTweenLabel ("Accept Refresh Amount");
			return;
		}
		
		if(gameLogic.BetAcceptFlag)
		{
			if(gameLogic.rebetButton.active == true)
			{
				gameLogic.ShowTweenLabel("Please Click on Rebet button");
				return;
			}
						
			// A zero or negative balance only shows the message. The click still goes on to the
			// chip check and the add.
			if(gameLogic.getDBalance() <= 0)
			{
				gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
			}
	
			if(gameLogic.BetAmt() == 0)
			{
				gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
				return;
			}	

			// Set by Update after a long press. It stays true until the next touch begins, so
			// every click in that period removes the bet instead of adding one.
			if (m_bRemoveBet) 
			{
				gameLogic.RemoveBet((int) betType, betPos);
				return;
			}

			// Ignores the click when the spin has started or the table limit has been reached,
			// without showing a message.
			if(gameLogic.BIsWheelRotating() || gameLogic.BIsTableMaxBetLimit() )
			{
				return;
			}

			gameLogic.AddSFSBetObject((int) betType, betPos, transform.position, ref this.thisCollider, minBetLimit, maxBetLimit);		
		}
		else
		{
			gameLogic.ShowTweenLabel("No More Play Please");
		}
	}

	void Update()
	{
		// Reads only the first touch, so mouse input never sets remove mode.
		if (Input.touchCount > 0) 
		{
			Touch touch = Input.GetTouch(0);
			
			if(touch.phase == TouchPhase.Began)
			{
				m_bPressed = true;
				m_bRemoveBet = false;
			}
			
			if(touch.phase == TouchPhase.Ended)
			{
				m_bPressed = false;
				m_fTimer = 0;
			}
			
			if(m_bPressed)
			{
				m_fTimer += Time.deltaTime;
				
				// The timer adds up frame times while the touch is held. At 60 fps it reaches 0.5
				// s after about 30 frames.
				if(m_fTimer >= 0.5f)
				{
					m_bRemoveBet = true;
				}
			}
		}
	}
	
	IEnumerator TurnOffCollider()
	{
		yield return new WaitForSeconds(1.0f);
		thisCollider.enabled = false;
	}

	/// <summary>
	/// Passes the same gates as OnClick, but always removes the bet and skips the wheel and
	/// table-limit check.
	/// </summary>
	public void RCRemoveBet()
	{
		if (gameLogic.isWheelRotating) 
		{
			gameLogic.ShowTweenLabel ("Please wait");
			return;
		}
		
		if (gameLogic.isRefreshChips) 
		{
			gameLogic.ShowTweenLabel ("Accept Refresh Amount");
			return;
		}
		
		if (gameLogic.BetAcceptFlag) 
		{
			if (gameLogic.rebetButton.active == true) 
			{
				gameLogic.ShowTweenLabel ("Please Click on Rebet button");
				return;
			}
			
			if (gameLogic.getDBalance () <= 0) 
			{
				gameLogic.ShowTweenLabel ("Insufficient Balance To Place Bet ");
			}
			
			if (gameLogic.BetAmt () == 0) 
			{
				gameLogic.ShowTweenLabel ("Please select a Chip before placing bets!");
				return;
			}
			
			gameLogic.RemoveBet ((int)betType, betPos);
		}
	}

	/// <summary>
	/// Editor context menu action that copies the object's name into its child Text.
	/// </summary>
	[ContextMenu("ChangeLabel")]
	void ChangeLabel()
	{
		transform.GetComponentInChildren<Text> ().text = this.gameObject.name;
	}
}
